/*
 * Implements a graphic push button's mouse and enable handling. Each handler swaps the displayed
 * image among the normal, over, pressed and disabled images and records the matching buttonState.
 * It assigns Image and repaints only when that state actually changes. The base constructor wires
 * these handlers to the control's own events, and mouse moves are routed back into OnMouseEnter,
 * OnMouseLeave and OnMouseDown so the click region is tested per pixel. Most mouse-driven changes
 * then raise the state echo so a paired button can mirror them, while enable changes raise none.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GraphicControls
{
    public class GraphicButton : GraphicButtonBase
    {
        public GraphicButton()
              : base()
        {
        }

        /// <summary>
        /// The cursor position is converted to client coordinates because the click region is
        /// tested in that space. A click outside the region is swallowed, so Click is raised only
        /// inside it, or anywhere when no region is set.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Clicking on the button INSIDE the click region will work, but clicking on the button OUTSIDE the click region won't work
            if (ClickRegionEnabled && !this.IsPointInClickRegion(this.PointToClient(Cursor.Position)))
                return;
            base.OnClick(e);
        }

        protected override void OnMouseLeave(object sender, EventArgs e)        // Over > Mouse Out, revert to Normal
        {
            // While enabled, the Normal echo is sent even when the state was already Normal, so a
            // paired button always drops its hover or pressed look.
            if (this.Enabled)
            {
                if (buttonState != eButtonState.Normal)
                {
                    this.Image = this.normalImage;
                    buttonState = eButtonState.Normal;
                    this.Cursor = Cursors.Default;
                    this.Invalidate();
                }
                NotifyButtonStateEcho(sender, eButtonState.Normal);	// Notify subscribers to echo this change
            }
            else // Not enabled so use disabled image to display if set
            {
                // A disabled image is switched in without any echo, because EchoButtonState does
                // not act on a Disabled state.
                if (disabledImageSet)
                {
                    if (buttonState != eButtonState.Disabled)
                    {
                        this.Image = this.disabledImage;
                        buttonState = eButtonState.Disabled;
                        this.Invalidate();
                    }
                }
                else if (buttonState != eButtonState.Normal)
                {
                    this.Image = this.normalImage;
                    buttonState = eButtonState.Normal;
                    this.Cursor = Cursors.Default;
                    this.Invalidate();
                    NotifyButtonStateEcho(sender, eButtonState.Normal);	// Notify subscribers to echo this change
                }
            }
        }

        protected override void OnMouseDown(object sender, MouseEventArgs e)    // Revert to Pressed
        {
            // Without a pressed image nothing changes on press. This also runs from OnMouseMove
            // while a mouse button is held, so dragging back into the region restores the pressed
            // look.
            if (this.Enabled && pressedImageSet)
            {
                if (this.IsPointInClickRegion(new Point(e.X, e.Y)))
                {
                    if (buttonState != eButtonState.Pressed)
                    {
                        this.Image = this.pressedImage;
                        buttonState = eButtonState.Pressed;
                        this.Invalidate();
                    }
                    NotifyButtonStateEcho(sender, eButtonState.Pressed);	// Notify subscribers to echo this change
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            if (!this.Enabled)
                this.Cursor = Cursors.Default;
        }

        protected override void OnMouseUp(object sender, MouseEventArgs e)     // Revert to Normal
        {
            // Reverts to Normal only when enabled, but the Normal echo goes out in every case. The
            // click itself is raised separately through OnClick.
            if (this.Enabled && buttonState != eButtonState.Normal)
            {
                this.Image = this.normalImage;
                buttonState = eButtonState.Normal;
                this.Invalidate();
            }
            NotifyButtonStateEcho(sender, eButtonState.Normal);	// Notify subscribers to echo this change
        }

        protected override void OnMouseEnter(object sender, EventArgs e)        // Normal > Over
        {
            // Hover needs an over image and a cursor inside the click region. Outside it the
            // cursor is reset, so the hand is not shown over a dead area of the control.
            if (this.Enabled && overImageSet)
            {
                if (this.IsPointInClickRegion(this.PointToClient(Cursor.Position)))
                {
                    if (buttonState != eButtonState.Over)
                    {
                        this.Image = this.overImage;
                        buttonState = eButtonState.Over;
                        this.Invalidate();
                    }
                    this.Cursor = Cursors.Hand;
                    NotifyButtonStateEcho(sender, eButtonState.Over);   // Notify subscribers to echo this change
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
            if (!this.Enabled)
                this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Only swaps images and sends no state echo, because paired buttons follow Enabled through
        /// their own EnabledChanged subscriptions.
        /// </summary>
        protected override void OnEnabledChanged(object sender, EventArgs e)
        {
            if (!this.Enabled)  // Now disabled
            {
                // Use disabled image if one provided
                if (disabledImageSet)
                {
                    if (buttonState != eButtonState.Disabled)
                    {
                        this.Image = this.disabledImage;
                        buttonState = eButtonState.Disabled;
                        this.Invalidate();
                    }
                }
                // Disabled but no image set so revert to normal image
                else if (buttonState != eButtonState.Normal)
                {
                    this.Image = this.normalImage;
                    buttonState = eButtonState.Normal;
                    this.Invalidate();
                }
            }
            else    // Now enabled
            {
                if (buttonState != eButtonState.Normal)
                {
                    this.Image = this.normalImage;
                    buttonState = eButtonState.Normal;
                    this.Invalidate();
                }
            }
        }
    }
}
