/*
 * Borderless 300 by 120 form that shows a SmoothProgressBar and exposes its value as Progress,
 * while Title and Message read and write the text of two text boxes the constructor creates. Each
 * property passes straight through to its control, so any range check on Progress is whatever
 * SmoothProgressBar.Value applies.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan
{
	public class ProgressWindow : System.Windows.Forms.Form
	{
        private SmoothProgressBar progBar;

        private System.Windows.Forms.TextBox title;
		private System.Windows.Forms.TextBox message;

        public string Message
        {
            get { return message.Text; }
            set { message.Text = value; }
        }
        public string Title
        {
            get { return title.Text; }
            set { title.Text = value; }
        }
        public int Progress
        {
            get { return progBar.Value; }
            set { progBar.Value = value; }
        }
		public ProgressWindow()
		{
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Size = new Size(300, 120);

            title = new System.Windows.Forms.TextBox();
            title.Text = "";
            title.Location = new System.Drawing.Point(0, 0);
            title.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            title.Width = 300;
			
			message = new System.Windows.Forms.TextBox();
            message.Text = "";
            message.Location = new System.Drawing.Point(80, 0);
            message.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            message.Width = 300;

            progBar = new SmoothProgressBar();
            progBar.BackColor = System.Drawing.Color.Red;
            progBar.Location = new System.Drawing.Point(0, 0);
            progBar.Size = new System.Drawing.Size(300, 40);
            // Anchored top, bottom and right but not left, so when the form resizes the bar keeps
            // its right edge and stretches vertically.
            progBar.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);

            this.Controls.Add(progBar);
		}
	}
}
