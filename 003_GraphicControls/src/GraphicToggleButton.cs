/*
 * Turns the graphic button into a two-state toggle. A mouse release inside the click region flips
 * Active, and the Active setter shows the pressed image while active and the normal image
 * otherwise. The setter also raises Toggled and a toggle echo for the change. The mouse handlers
 * keep an active button in its pressed look instead of hovering or reverting, and Click is
 * suppressed so Toggled is the notification consumers get. A pressed image is required: its
 * setters reject null and several handlers throw if none is set. EnableEchoButtonPair here also
 * mirrors Active between two toggle buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GraphicControls
{
    public class GraphicToggleButton : GraphicButton
    {
        private bool active;
        /// <summary>
        /// When false, Toggled is raised only on activation; the toggle echo is sent on every
        /// change either way.
        /// </summary>
        protected bool notifyOnInactive;

        [Description("Occurs when the control is toggled to/from 'Active'")]
        [Category("Action")]
        public event EventHandler Toggled;

        [Description("Notifies subscribers that a GraphicToggleButton toggle state has been changed, typically another GraphicToggleButton")]
        [Category("Echo")]
        public event EventHandler GraphicButtonToggleEcho;

        #region Public Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Active
        {
            get { return active; }
            set
            {
                // The new value is stored even while the button is disabled. Events and image
                // changes happen only while enabled, and only a change of the stored value raises
                // the events.
                bool isActiveOrig = active;
                active = value;

                if (this.Enabled && active != isActiveOrig)
                {
                    if ((!active && notifyOnInactive) || active)
                        this.NotifyButtonToggled();
                    this.NotifyButtonToggleEcho();
                }

                // The image update also raises a state echo so a paired button shows the same
                // pressed or normal look. When the state already matches, nothing is repainted or
                // echoed.
                if (this.Enabled && pressedImageSet)
                {
                    if (active == true)
                    {
                        if (this.buttonState != eButtonState.Pressed)
                        {
                            this.Image = this.pressedImage;
                            this.buttonState = eButtonState.Pressed;
                            this.NotifyButtonStateEcho(this, eButtonState.Pressed);
                            this.Invalidate();
                        }
                    }
                    else if (buttonState != eButtonState.Normal)
                    {
                        this.Image = this.normalImage;
                        this.buttonState = eButtonState.Normal;
                        this.NotifyButtonStateEcho(this, eButtonState.Normal);
                        this.Invalidate();
                    }
                }
                // This check runs after the assignment, notifications and image update above.
                if (!pressedImageSet)
                {
                    throw new ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image ActiveImage
        {
            get { return pressedImage; }
            // Sets the same pressed image as PressedImage but does not refresh the displayed
            // image. Null throws rather than clearing the image.
            set
            {
                if (value == null)
                {
                    throw new ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "ActiveImage");
                }
                else
                {
                    pressedImageSet = true;
                    pressedImage = value;
                }
            }
        }

        [Description("Image displayed when the user presses the button or it is toggled 'Active'")]
        [Category("Appearance")]
        public new Image PressedImage
        {
            get { return pressedImage; }
            // Hides the base setter so a pressed image cannot be cleared through this type. Unlike
            // the base setter, it does not refresh the displayed image.
            set
            {
                if (value == null)
                {
                    throw new ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");
                }
                else
                {
                    pressedImageSet = true;
                    pressedImage = value;
                }
            }
        }
        #endregion

        //
        // Constructors
        //
        public GraphicToggleButton()
            : base()
        {
            active = false;
            notifyOnInactive = true;
        }

        #region Methods
        protected void NotifyButtonToggleEcho()
        {
            if (this.GraphicButtonToggleEcho != null)
            {
                this.GraphicButtonToggleEcho(this, EventArgs.Empty);
            }
        }

        protected void NotifyButtonToggled()
        {
            if (this.Toggled != null)
            {
                this.Toggled(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// With OnClick suppressed, Click is not raised through it, including by PerformClick.
        /// Toggling happens in OnMouseUp instead.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Prevent base class behaviour
            // Do NOT call: base.OnClick();
        }

        /// <summary>
        /// Copies the partner's field directly, bypassing the Active setter, so no Toggled event,
        /// echo or repaint follows and the pair cannot echo each other endlessly. The matching
        /// pressed or normal look arrives separately through the state echo.
        /// </summary>
        protected void OnGraphicButtonToggleEchoHandler(object sender, EventArgs e)
        {
            GraphicToggleButton echoButton = (GraphicToggleButton)sender;

            this.active = echoButton.active;
        }

        /// <summary>
        /// An active, enabled button keeps its pressed image when the mouse leaves, while an
        /// inactive one reverts to Normal and echoes that. The cursor is reset at the end in every
        /// case that does not throw.
        /// </summary>
        protected override void OnMouseLeave(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                if (active)
                {
                    if (pressedImageSet && buttonState != eButtonState.Pressed)
                    {
                        this.Image = this.pressedImage;
                        this.buttonState = eButtonState.Pressed;
                        this.NotifyButtonStateEcho(sender, eButtonState.Pressed);
                        this.Invalidate();
                    }
                }
                else if (buttonState != eButtonState.Normal)
                {
                    this.Image = this.normalImage;
                    this.buttonState = eButtonState.Normal;
                    this.Cursor = Cursors.Default;
                    this.NotifyButtonStateEcho(sender, eButtonState.Normal);
                    this.Invalidate();
                }
            }
            // Else not enabled so use disabled image if it has been supplied
            else if (disabledImageSet)
            {
                if (buttonState != eButtonState.Disabled)
                {
                    this.Image = this.disabledImage;
                    this.buttonState = eButtonState.Disabled;
                    this.Invalidate();
                }
            }
            else if (buttonState != eButtonState.Normal)
            {
                this.Image = this.normalImage;
                this.buttonState = eButtonState.Normal;
                this.Cursor = Cursors.Default;
                this.NotifyButtonStateEcho(sender, eButtonState.Normal);
                this.Invalidate();
            }

            if (!pressedImageSet)
            {
                throw new ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// An active button skips hover so it stays pressed; only inactive buttons get the over
        /// image.
        /// </summary>
        protected override void OnMouseEnter(object sender, EventArgs e)
        {
            if (!this.Active)
                base.OnMouseEnter(sender, e);
            if (!pressedImageSet)
            {
                throw new ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");
            }
        }

        /// <summary>
        /// Shows the pressed image while the mouse is held on an inactive button; an active one
        /// already shows it.
        /// </summary>
        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            {
                if (!this.Active)
                    base.OnMouseDown(sender, e);
                if (!pressedImageSet)
                {
                    throw new ArgumentException("Mandatory image property for GraphicToggleButton can not be null", "PressedImage");
                }
            }
        }

        /// <summary>
        /// Does not call the base handler, so the Active setter picks the image. An inactive button
        /// pressed and released inside the region stays Pressed and becomes active, while releasing
        /// an active one returns it to Normal. Releasing outside the region changes nothing here.
        /// </summary>
        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (this.Enabled)
            {
                if (this.IsPointInClickRegion(new Point(e.X, e.Y)))
                    this.Active = !this.Active;
            }
        }

        /// <summary>
        /// A disabled button shows its disabled image if it has one. Otherwise, including when
        /// re-enabled, the image follows Active: pressed when active and normal when not.
        /// </summary>
        protected override void OnEnabledChanged(object sender, EventArgs e)
        {
            // Use disabled image if disabled and one provided
            if (!this.Enabled && disabledImageSet)
            {
                if (buttonState != eButtonState.Disabled)
                {
                    this.Image = this.disabledImage;
                    this.buttonState = eButtonState.Disabled;
                    this.Invalidate();
                }
            }
            else if (active)
            {
                if (pressedImageSet && buttonState != eButtonState.Pressed)
                {
                    this.Image = this.pressedImage;
                    buttonState = eButtonState.Pressed;
                    this.Invalidate();
                }
            }
            else if (buttonState != eButtonState.Normal)
            {
                this.Image = this.normalImage;
                this.buttonState = eButtonState.Normal;
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Overloads the base pairing for toggle buttons: besides the state and enable echoes, each
        /// button copies the other's Active value through the toggle echo.
        /// </summary>
        public static void EnableEchoButtonPair(GraphicToggleButton buttonA, GraphicToggleButton buttonB)
        {
            // These echo events cause button state changes but state change events are NOT propagated
            buttonA.GraphicButtonStateEcho += buttonB.OnGraphicButtonStateEchoHandler;
            buttonB.GraphicButtonStateEcho += buttonA.OnGraphicButtonStateEchoHandler;

            buttonA.EnabledChanged += buttonB.OnGraphicButtonEnabledChangedEchoHandler;
            buttonB.EnabledChanged += buttonA.OnGraphicButtonEnabledChangedEchoHandler;

            // This echo event causes GraphicToggleButton active state changes
            buttonA.GraphicButtonToggleEcho += buttonB.OnGraphicButtonToggleEchoHandler;
            buttonB.GraphicButtonToggleEcho += buttonA.OnGraphicButtonToggleEchoHandler;
        }

        /// <summary>
        /// Removes one of each subscription added by the toggle overload of EnableEchoButtonPair.
        /// </summary>
        public static void DisableEchoButtonPair(GraphicToggleButton buttonA, GraphicToggleButton buttonB)
        {
            buttonA.GraphicButtonStateEcho -= buttonB.OnGraphicButtonStateEchoHandler;
            buttonB.GraphicButtonStateEcho -= buttonA.OnGraphicButtonStateEchoHandler;

            buttonA.EnabledChanged -= buttonB.OnGraphicButtonEnabledChangedEchoHandler;
            buttonB.EnabledChanged -= buttonA.OnGraphicButtonEnabledChangedEchoHandler;

            buttonA.GraphicButtonToggleEcho -= buttonB.OnGraphicButtonToggleEchoHandler;
            buttonB.GraphicButtonToggleEcho -= buttonA.OnGraphicButtonToggleEchoHandler;
        }
    }
}
