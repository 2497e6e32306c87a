using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan 
{
    public class AboutDialog : Form
    {
        private Bitmap logo = null;

        private System.ComponentModel.IContainer components = null;
        private HorizontalScroller horizontalScroll;
        private AboutCloseButton closeButton;
        private System.Windows.Forms.Label labelApplicationName;
        private System.Windows.Forms.Label labelVersion;

         public AboutDialog(string name, string version, DateTime buildDate)
         {
            InitializeComponent();

			// Initialize horisontal scrolling text
            string scrollText = Properties.Resources.AboutDialogText;
			if(scrollText != null) {
				horizontalScroll.MessageText = string.Format(scrollText, buildDate);
				horizontalScroll.start();
			}
			else {
				throw new Exception("Can't get AboutDialogText from resource");
			}

			// Setup labels
            labelApplicationName.Text = name;
            labelVersion.Text = version;
            positionLabels();

            logo = Properties.Resources.AboutLogo;
         }

        /// <summary>
        /// Positions the two labels with application name and version centered on the form by setting the Left value.
        /// </summary>
        private void positionLabels() {
            int totalWidth = labelApplicationName.Width + labelVersion.Width;
            int x0 = Convert.ToInt32((this.Width - totalWidth) / 2);
            labelApplicationName.Left = x0;
            labelVersion.Left = labelApplicationName.Right;
        }

        /// <summary>
        /// Can be called on runtime to set the presented application name.
        /// </summary>
        /// <param name="name">The name of the application</param>
        public void setApplicationName(string name) {
            labelApplicationName.Text = name;
                positionLabels();
        }

        /// <summary>
        /// Can be called on runtime to set the presented application version.
        /// </summary>
        /// <param name="version">The application version in text format (e.g. "2.14" or "Beta 0.1")</param>
        public void setApplicationVersion(string version) {
            labelVersion.Text = version;
            positionLabels();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
            horizontalScroll.stop();
        }

         private void closeButton1_Click(object sender, EventArgs e)
         {
            Close();
         }

         protected override void OnPaint(PaintEventArgs e)
         {
            base.OnPaint(e);
            e.Graphics.DrawImage(logo, new Point(Width / 2 - logo.Width / 2, 20));
         }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelApplicationName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.closeButton = new SimMan.AboutCloseButton();
            this.horizontalScroll = new SimMan.HorizontalScroller();
            this.SuspendLayout();
            // 
            // labelApplicationName
            // 
            this.labelApplicationName.AutoSize = true;
            this.labelApplicationName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelApplicationName.ForeColor = System.Drawing.Color.White;
            this.labelApplicationName.Location = new System.Drawing.Point(144, 78);
            this.labelApplicationName.Name = "labelApplicationName";
            this.labelApplicationName.Size = new System.Drawing.Size(136, 18);
            this.labelApplicationName.TabIndex = 2;
            this.labelApplicationName.Text = "Application name";
            this.labelApplicationName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(1)))));
            this.labelVersion.Location = new System.Drawing.Point(298, 78);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(71, 18);
            this.labelVersion.TabIndex = 3;
            this.labelVersion.Text = "Beta 0.1";
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(556, 12);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(23, 24);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "closeButton1";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton1_Click);
            // 
            // horizontalScroll
            // 
            this.horizontalScroll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.horizontalScroll.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.horizontalScroll.Location = new System.Drawing.Point(35, 106);
            this.horizontalScroll.MessageText = "";
            this.horizontalScroll.Name = "horizontalScroll";
            this.horizontalScroll.ScrollBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.horizontalScroll.ScrollFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.horizontalScroll.ScrollingEnabled = false;
            this.horizontalScroll.ScrollLineSpacing = 0.9F;
            this.horizontalScroll.ScrollMargins = 15F;
            this.horizontalScroll.ScrollTextColor = System.Drawing.Color.White;
            this.horizontalScroll.Size = new System.Drawing.Size(518, 205);
            this.horizontalScroll.TabIndex = 0;
            this.horizontalScroll.VerticalMargin = 15F;
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ClientSize = new System.Drawing.Size(591, 352);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelApplicationName);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.horizontalScroll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AboutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
