using System;
using System.Windows.Forms;
using System.Drawing;

namespace SimMan
{
    public class AboutCloseButton : Button
    {
        private Cursor savedCursor;
        private Bitmap crossBitmap;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor
        /// Call createBitmap to create the bitmap used to draw the button
        /// Add eventhandler to respond to when the mouse enters the button area
        /// </summary>
        public AboutCloseButton()
            : base()
        {
            // This call is required by the designer
             InitializeComponent();

            this.MouseEnter += new EventHandler(AboutCloseButton_MouseEnter);
            this.MouseLeave += new EventHandler(AboutCloseButton_MouseLeave);

            createBitmap();
        }

        #region Normal methods
        private void createBitmap()
        {
            // The button takes the size of the cross bitmap, so changing the resource resizes the
            // button.
            crossBitmap = Properties.Resources.AboutCloseCross;
            Width = crossBitmap.Width;
            Height = crossBitmap.Height;
        }

        private void AboutCloseButton_MouseLeave(object sender, EventArgs e)
        {
            Cursor = savedCursor;
        }

        /// <summary>
        /// Saves the cursor before showing the hand so MouseLeave can put it back.
        /// </summary>
        private void AboutCloseButton_MouseEnter(object sender, EventArgs e)
        {
            savedCursor = this.Cursor;
            Cursor = Cursors.Hand;
        }

        // Redefines the paint function to do the drawing on our own
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            pe.Graphics.DrawImage(crossBitmap, new Point(0, 0));
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
