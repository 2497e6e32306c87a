/*
 * Provides the shared machinery for image-based buttons. It holds the state images, flags
 * recording which optional ones are set, the current display state, an optional hit-test path that
 * narrows where the button reacts, and a state echo event. The constructor hooks the control's own
 * mouse, enable and paint events to handlers that subclasses implement to move between states and
 * raise the echo. EnableEchoButtonPair cross-subscribes two buttons so a state raised by one is
 * applied to the other through EchoButtonState. That method raises nothing itself, so echoes do
 * not bounce back. Painting stretches whichever image the state selected over the whole control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace GraphicControls
{
	public abstract class GraphicButtonBase : Button
	{
		/// <summary>
		/// The hit-test path and the window Graphics it is tested against are created by a
		/// SetClickRegion call. They are used only while clickRegionEnabled is true.
		/// </summary>
		protected GraphicsPath pathData;
        protected Graphics graphics;
        protected bool clickRegionEnabled;  // Enables use of clickable region, default = FALSE
        /// <summary>
        /// The setters keep each flag in step with whether its image field is non-null, and
        /// handlers test the flag instead of the image.
        /// </summary>
        protected bool overImageSet;
        protected bool disabledImageSet;
        protected bool pressedImageSet;
        /// <summary>
        /// Holds which image is currently shown. Handlers compare against it so they only assign
        /// Image and repaint on a real change.
        /// </summary>
        protected eButtonState buttonState;

        protected Image overImage;
        protected Image disabledImage;
        protected Image pressedImage;
        protected Image normalImage;

        [Description("Notifies subscribers that a state change in the button has occurred, typically another GraphicControls button")]
        [Category("Echo")]
        public event GraphicButtonStateChangedHandler GraphicButtonStateEcho;

        #region Public Properties
        [Browsable(false)]
        public eButtonState ButtonState { get { return buttonState; } }

        [Description("Image displayed when the user places the mouse over the button")]
        [Category("Appearance")]
        [DefaultValue(null)]
        public Image OverImage
        {
            get { return overImage; }
            // A non-null image is shown at once if the button is already hovering. Null clears the
            // flag but leaves whatever image is displayed.
            set
            {
                if (value != null)
                {
                    overImage = value;
                    overImageSet = true;
                    if (buttonState == eButtonState.Over)
                    {
                        this.Image = overImage;
                    }
                }
                else
                {
                    overImage = null;
                    overImageSet = false;
                }
            }
        }

        [Description("Image displayed when the button is disabled")]
        [Category("Appearance")]
        [DefaultValue(null)]
        public Image DisabledImage
        {
            get { return disabledImage; }
            // Follows the same pattern: the displayed image is refreshed only when the button is
            // currently in the Disabled state.
            set
            {
                if (value != null)
                {
                    disabledImage = value;
                    disabledImageSet = true;
                    if (buttonState == eButtonState.Disabled)
                    {
                        this.Image = disabledImage;
                    }
                }
                else
                {
                    disabledImage = null;
                    disabledImageSet = false;
                }
            }
        }

        [Description("Image displayed when the user presses the button")]
        [Category("Appearance")]
        [DefaultValue(null)]
        public Image PressedImage
        {
            get { return pressedImage; }
            // Refreshes the displayed image only while the button is in the Pressed state.
            set
            {
                if (value != null)
                {
                    pressedImage = value;
                    pressedImageSet = true;
                    if (buttonState == eButtonState.Pressed)
                    {
                        this.Image = pressedImage;
                    }
                }
                else
                {
                    pressedImage = null;
                    pressedImageSet = false;
                }
            }
        }

        /// <summary>
        /// The inherited image and style properties are hidden from the designer and not
        /// serialized, because Image is driven by the state images and the constructor forces
        /// FlatStyle.Flat.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Image Image
        {
            get { return base.Image; }
            set { base.Image = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FlatStyle FlatStyle
        {
            get { return base.FlatStyle; }
            set { base.FlatStyle = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ImageList ImageList
        {
            get { return base.ImageList; }
            set { base.ImageList = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int ImageIndex
        {
            get { return base.ImageIndex; }
            set { base.ImageIndex = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Description("Image displayed when the button is enabled or other images are not set")]
        [Category("Appearance")]
        public Image NormalImage
        {
            get { return normalImage; }
            // Null throws, so this image cannot be cleared. Any button text is removed because the
            // control is drawn from the image alone.
            set
            {
                if (value == null)
                {
                    throw new ArgumentException("Mandatory image property 'NormalImage' for GraphicButton can not be null");
                }
                normalImage = value;
                if (buttonState == eButtonState.Normal)
                    this.Image = normalImage;
                // Remove the button text as we are now using an image for display
                if (this.Text != null && this.Text.Length > 0)
                    this.Text = null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ClickRegionEnabled
        {
            get { return clickRegionEnabled; }
            // Only false can be assigned; true is reached through a SetClickRegion overload, which
            // builds the path first. Turning an active region off disposes its path and Graphics.
            set
            {
                if (value == true)
                    throw new InvalidOperationException("ClickRegionEnabled can only be set to true by calling setClickRegion");
                else
                {
                    if (clickRegionEnabled == true)
                        DestroyClickRegion();

                    clickRegionEnabled = false;
                }
            }
        }
        #endregion Public Properties

        public GraphicButtonBase()
        {
            this.FlatStyle = FlatStyle.Flat;
            clickRegionEnabled = false;

            // Subscribing to its own events routes each mouse, enable and paint event to the
            // handler methods below, most of which subclasses must implement.
            this.MouseLeave += OnMouseLeave;
            this.MouseDown += OnMouseDown;
            this.MouseUp += OnMouseUp;
            this.MouseEnter += OnMouseEnter;
            this.MouseMove += OnMouseMove;
            this.EnabledChanged += OnEnabledChanged;
            this.Paint += OnPaint;

            buttonState = eButtonState.Normal;
            this.SetStyle(ControlStyles.UserPaint, true);       // Use custom paint routine to paint control
        }

        #region Public Methods
        /// <summary>
        /// Echos the button state provided to this instance of the button.  This can only be an eButtonState.Normal,
        /// eButtonState.Over or eButtonState.Pressed state otherwise behaviour of the button is left unchanged.
        /// </summary>
        /// <param name="newButtonState">eButtonState.Normal, eButtonState.Over or eButtonState.Pressed</param>
        public virtual void EchoButtonState(eButtonState newButtonState)
        {
            // Acts only while enabled and never raises an echo, so a paired button cannot loop. A
            // Pressed or Over request without the matching image is downgraded to Normal. For
            // example, an Over echo sent to a pressed button with no over image returns it to
            // Normal. A Disabled request matches no branch and changes nothing.
            if (this.Enabled)
            {
                if (newButtonState == eButtonState.Pressed)
                {
                    if (pressedImageSet)
                    {
                        if (buttonState != eButtonState.Pressed)
                        {
                            this.Image = this.pressedImage;
                            buttonState = eButtonState.Pressed;
                            this.Invalidate();
                        }
                    }
                    else
                    {
                        newButtonState = eButtonState.Normal;   // Where pressed image not set, internal state should remain as normal and no further updates need to be made
                    }
                }

                if (newButtonState == eButtonState.Over)
                {
                    if (overImageSet)
                    {
                        if (buttonState != eButtonState.Over)
                        {
                            this.Image = this.overImage;
                            buttonState = eButtonState.Over;
                            this.Invalidate();
                        }
                    }
                    else
                    {
                        newButtonState = eButtonState.Normal;   // Where Over image not set, internal state should remain as normal and no further updates need to be made
                    }
                }

                // No need for test to ensure NOT pressed or not over as we have eliminated those states above where there
                // is no image to be displayed and will always be displayed when there is an image to set
                if (newButtonState == eButtonState.Normal && buttonState != eButtonState.Normal)
                {
                    this.Image = this.normalImage;
                    buttonState = eButtonState.Normal;
                    this.Invalidate();
                }
            }
        }
        #endregion Public Methods

        /// <summary>
        /// The partner receives this button as the event sender. ButtonItem carries the sender of
        /// the mouse event that caused the change.
        /// </summary>
        protected void NotifyButtonStateEcho(object sender, eButtonState buttonStateEcho)
        {
            if (this.GraphicButtonStateEcho != null)
            {
                this.GraphicButtonStateEcho(this, new GraphicButtonStateEventArgs(sender, buttonStateEcho, EventArgs.Empty));
            }
        }

        #region Private/Protected Methods
        private void CreateClickRegion()
        {
            // A fresh path is made on every SetClickRegion call, so hit testing uses only the
            // latest single figure rather than adding to earlier ones. Winding fill mode counts
            // areas of a self-intersecting polygon as inside.
            pathData = new GraphicsPath();
            pathData.FillMode = FillMode.Winding;

            // Reading Handle creates the window handle if it does not exist yet. This Graphics is
            // the one IsVisible uses for hit testing.
            graphics = Graphics.FromHwnd(this.Handle);  // Future use for hit testing
        }

        private void DestroyClickRegion()
        {
            pathData.Dispose();
            graphics.Dispose();
        }

        /// <summary>
        /// Without a region every point counts as inside, so the whole control is clickable. The
        /// point must be in client coordinates, like the mouse positions callers pass.
        /// </summary>
        protected bool IsPointInClickRegion(Point point)
        {
            if (clickRegionEnabled == true)
                return pathData.IsVisible(point, graphics);
            else
                return true;
        }

        public void SetClickRegion(Point center, int radius)
        {
            SetClickRegion(center.X, center.Y, radius);
        }

        public void SetClickRegion(int x, int y, int width, int height)
        {
            SetClickRegion(new Rectangle(x, y, width, height));
        }

        /// <summary>
        /// The circle is stored as its bounding box: center (50, 40) with radius 20 gives an
        /// ellipse at (30, 20) sized 40 by 40. The flag is set last, after the path holds the
        /// figure.
        /// </summary>
        public void SetClickRegion(int x, int y, int radius)
        {
            CreateClickRegion();
            pathData.AddEllipse(x - radius, y - radius, radius * 2, radius * 2);
            pathData.CloseFigure();
            clickRegionEnabled = true;
        }

        public void SetClickRegion(Rectangle rectangle)
        {
            CreateClickRegion();
            pathData.AddRectangle(rectangle);
            pathData.CloseFigure();
            clickRegionEnabled = true;
        }

        /// <summary>
        /// Points are in client coordinates. IsPointInClickRegion tests against this outline with
        /// the winding fill rule.
        /// </summary>
        public void SetClickRegion(Point[] points)
        {
            CreateClickRegion();
            pathData.AddPolygon(points);
            pathData.CloseFigure();
            clickRegionEnabled = true;
        }

        protected abstract void OnMouseLeave(object sender, EventArgs e);   // Over > Mouse Out, revert to Normal

        /// <summary>
        /// Stretches the current Image to the full control size. The focus rectangle is inset 4
        /// pixels on every side, so a 100 by 40 button gets one at (4, 4) sized 92 by 32. It is
        /// left out whenever a click region is set.
        /// </summary>
        protected virtual void OnPaint(object sender, PaintEventArgs e)
        {
            if (!DesignMode)    // REQUIRED to prevent designer error
            {
                e.Graphics.DrawImage(this.Image, 0, 0, this.Size.Width, this.Size.Height);
            }
            if (this.Focused && !ClickRegionEnabled)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(4, 4, this.Size.Width - 8, this.Size.Height - 8));
            }
        }

        /// <summary>
        /// MouseEnter and MouseLeave fire only at the control's rectangular bounds, so each move
        /// re-tests the click region. With no button held it chooses between hover and leave, and
        /// with a button held it repeats the press logic.
        /// </summary>
        protected virtual void OnMouseMove(object sender, MouseEventArgs e)     // HACK !  Required to help .NET determine we are no longer inside the graphic control region and to prevent multiple button display states where geometrics overlap
        {
            if (this.Enabled)
            {
                if (e.Button == MouseButtons.None)
                {
                    if (this.IsPointInClickRegion(new Point(e.X, e.Y)))
                        this.OnMouseEnter(sender, e);
                    else
                        this.OnMouseLeave(sender, e);
                }
                else
                    this.OnMouseDown(sender, e);
            }
        }
        
        protected abstract void OnMouseDown(object sender, MouseEventArgs e);   // Revert to Pressed
        protected abstract void OnMouseUp(object sender, MouseEventArgs e);     // Revert to Normal
        protected abstract void OnMouseEnter(object sender, EventArgs e);       // Normal > Over
        
        /// <summary>
        /// Applies a partner's echoed state to this button through EchoButtonState.
        /// </summary>
        protected void OnGraphicButtonStateEchoHandler(object sender, GraphicButtonStateEventArgs e)
        {
            GraphicButtonBase echoButton = (GraphicButtonBase)e.ButtonItem;
            
            this.EchoButtonState(e.ButtonState);
        }

        /// <summary>
        /// Copies the partner's Enabled value. The comparison ends the chain when this button's own
        /// EnabledChanged reaches the partner, which already has the same value.
        /// </summary>
        protected void OnGraphicButtonEnabledChangedEchoHandler(object sender, EventArgs e)
        {
            GraphicButtonBase echoButton = (GraphicButtonBase)sender;

            if (this.Enabled != echoButton.Enabled)
            {
                this.Enabled = echoButton.Enabled;
            }
        }
        
        protected abstract void OnEnabledChanged(object sender, EventArgs e);
        #endregion Private/Protected Methods

        /// <summary>
        /// Disposes the state images this button holds, using the set flags and a null check to
        /// skip empty ones, and the click region objects only when a region is enabled.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)  // release managed and unmanaged resources
            {
                if (normalImage != null)
                    normalImage.Dispose();
                if (pressedImageSet == true)
                    pressedImage.Dispose();
                if (disabledImageSet == true)
                    disabledImage.Dispose();
                if (overImageSet == true)
                    overImage.Dispose();
                if (clickRegionEnabled == true)     // Do not access destroyClickRegion unless clickRegionEnabled == true as CreateClickRegion was NOT called otherwise
                    DestroyClickRegion();
            }
            // else only unmanaged resources are released

            // release unmanaged resources in either case
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each button subscribes to the other's state echo and EnabledChanged, so mouse states and
        /// enabling follow in both directions. Calling it twice for the same pair subscribes the
        /// handlers twice.
        /// </summary>
        public static void EnableEchoButtonPair(GraphicButtonBase buttonA, GraphicButtonBase buttonB)
        {
            // These echo events cause button state changes but state change events are NOT propagated
            buttonA.GraphicButtonStateEcho += buttonB.OnGraphicButtonStateEchoHandler;
            buttonB.GraphicButtonStateEcho += buttonA.OnGraphicButtonStateEchoHandler;

            buttonA.EnabledChanged += buttonB.OnGraphicButtonEnabledChangedEchoHandler;
            buttonB.EnabledChanged += buttonA.OnGraphicButtonEnabledChangedEchoHandler;
        }

        /// <summary>
        /// Removes one subscription of each kind that EnableEchoButtonPair added.
        /// </summary>
        public static void DisableEchoButtonPair(GraphicButtonBase buttonA, GraphicButtonBase buttonB)
        {
            buttonA.GraphicButtonStateEcho -= buttonB.OnGraphicButtonStateEchoHandler;
            buttonB.GraphicButtonStateEcho -= buttonA.OnGraphicButtonStateEchoHandler;

            buttonA.EnabledChanged -= buttonB.OnGraphicButtonEnabledChangedEchoHandler;
            buttonB.EnabledChanged -= buttonA.OnGraphicButtonEnabledChangedEchoHandler;
        }
    }
}
