/*
 * Drives the graphic buttons without real input. Reflection calls Control's protected On*
 * handlers, then each test checks the button's ButtonState and the Image it shows. Make gives
 * every button a 40x40 size and its own bitmap for each of the normal, over, pressed and disabled
 * states, so a state change always has a distinct image to switch to. The tests cover a paired
 * button copying state and Enabled, a toggle flipping on each release, a group keeping one button
 * active, clicks filtered by a click region, and a toggle refusing to work without a pressed
 * image.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GraphicControls;
using Xunit;

public class GraphicButtonTests
{
    /// <summary>
    /// Each call makes a new bitmap, so every state image is a separate object and Assert.Same can
    /// tell which one the button is showing.
    /// </summary>
    static Bitmap Img() => new Bitmap(4, 4);

    // Raises a WinForms event the way the framework does, through Control's protected On* method.
    static void Raise(Control c, string name, EventArgs e) =>
        typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
            .Invoke(c, new object[] { e });

    /// <summary>
    /// Left button, one click, no wheel delta; the point (5, 5) lies inside the 40x40 buttons that
    /// Make builds.
    /// </summary>
    static MouseEventArgs At(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

    static T Make<T>() where T : GraphicButtonBase, new()
    {
        var b = new T { Size = new Size(40, 40) };
        b.NormalImage = Img(); b.OverImage = Img(); b.PressedImage = Img(); b.DisabledImage = Img();
        return b;
    }

    [Fact]
    public void ButtonStatesFollowMouseAndEchoToPartner()
    {
        GraphicButton a = Make<GraphicButton>(), b = Make<GraphicButton>();
        // Once paired, every state change raised on a is expected on b as well, and so is a change
        // of Enabled.
        GraphicButtonBase.EnableEchoButtonPair(a, b);

        Raise(a, "OnMouseEnter", EventArgs.Empty);
        Assert.Equal((eButtonState.Over, eButtonState.Over), (a.ButtonState, b.ButtonState));
        Assert.Same(a.OverImage, a.Image);
        Raise(a, "OnMouseDown", At(5, 5));
        Assert.Equal((eButtonState.Pressed, eButtonState.Pressed), (a.ButtonState, b.ButtonState));
        Raise(a, "OnMouseUp", At(5, 5));
        Assert.Equal((eButtonState.Normal, eButtonState.Normal), (a.ButtonState, b.ButtonState));
        Assert.Same(a.NormalImage, a.Image);

        a.Enabled = false;
        Assert.False(b.Enabled);
        Assert.Equal((eButtonState.Disabled, eButtonState.Disabled), (a.ButtonState, b.ButtonState));
        Assert.Same(b.DisabledImage, b.Image);
    }

    [Fact]
    public void ToggleButtonTogglesOnReleaseAndRaisesToggled()
    {
        var t = Make<GraphicToggleButton>();
        int toggled = 0;
        t.Toggled += (s, e) => toggled++;

        // No MouseDown comes first: the release alone is expected to flip Active and put the
        // button in the Pressed state.
        Raise(t, "OnMouseUp", At(5, 5));
        Assert.True(t.Active);
        Assert.Equal(eButtonState.Pressed, t.ButtonState);
        Raise(t, "OnMouseUp", At(5, 5));
        Assert.False(t.Active);
        Assert.Equal(eButtonState.Normal, t.ButtonState);
        Assert.Equal(2, toggled);
    }

    [Fact]
    public void MultiButtonGroupLeavesOneActive()
    {
        var group = new[] { Make<GraphicMultiButtonPanelButton>(), Make<GraphicMultiButtonPanelButton>(), Make<GraphicMultiButtonPanelButton>() };
        // Every button gets the whole array, itself included.
        foreach (var b in group) b.AddPanelButtons(group);

        group[0].Active = true;
        Raise(group[2], "OnMouseUp", At(5, 5));
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(group, b => b.Active));
        Assert.Equal(eButtonState.Normal, group[0].ButtonState);
    }

    [Fact]
    public void ClickOutsideClickRegionIsSwallowed()
    {
        var b = Make<GraphicButton>();
        int clicks = 0;
        b.Click += (s, e) => clicks++;
        // The click regions are placed from the real mouse pointer, converted to client
        // coordinates. The first region is 50 pixels off on both axes, and the second sits at the
        // pointer.
        Point p = b.PointToClient(Cursor.Position);

        b.SetClickRegion(p.X + 50, p.Y + 50, 10);
        Raise(b, "OnClick", EventArgs.Empty);
        Assert.Equal(0, clicks);

        b.SetClickRegion(p.X, p.Y, 10);
        Raise(b, "OnClick", EventArgs.Empty);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void ToggleButtonWithoutPressedImageIsRefused()
    {
        var t = new GraphicToggleButton { NormalImage = Img() };
        // PressedImage was never set, so making the toggle active throws, and clearing
        // PressedImage is refused as well.
        Assert.Throws<ArgumentException>(() => t.Active = true);
        Assert.Throws<ArgumentException>(() => t.PressedImage = null);
    }
}
