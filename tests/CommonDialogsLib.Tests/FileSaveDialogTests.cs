/*
 * Tests FileSaveDialog. CanShowDialog must report true. SaveFileDialog must return an empty string
 * when its window is closed without a choice. The second test runs the dialog on its own STA
 * thread. A WinForms timer, ticking inside the dialog's message loop, closes every open form and
 * counts them.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommonDialogsLib;
using Xunit;

public class FileSaveDialogTests
{
    [Fact]
    public void CanShowDialogUnderXvfb()
    {
        Assert.True(FileSaveDialog.CanShowDialog());
    }

    [Fact]
    public void SaveFileDialogClosedWithoutChoiceGivesEmpty()
    {
        string result = null;
        // Written from the UI thread and read only after Join. A count above zero shows the timer
        // really closed a form while the dialog was up.
        int closed = 0;
        var ui = new Thread(() =>
        {
            // Closes the dialog's form from the dialog's own message loop, as a user closing the window would.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // ToList copies OpenForms first, because closing a form removes it from that
                // collection during the loop.
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Close();
                    closed++;
                }
            };
            timer.Start();
            result = FileSaveDialog.SaveFileDialog("Save", System.IO.Path.GetTempPath(), "scenario", "xml", "XML files|*.xml");
            timer.Dispose();
        });
        // WinForms common dialogs need a single-threaded apartment.
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        // The 30 s bound makes a dialog that never closes fail the test instead of hanging it.
        Assert.True(ui.Join(30000), "dialog was not closed");
        Assert.True(closed > 0);
        Assert.Equal("", result);
    }
}
