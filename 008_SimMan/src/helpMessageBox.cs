/*
 * Shows a small fixed tool window with an icon and a text label over a diagonal gradient from
 * light gray to white. A caller sets the caption and message through setText, which may make the
 * window taller, and the Paint handler wired in InitializeComponent redraws the gradient across
 * the whole form on each paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Summary description for helpMessageBox.
	/// </summary>
	public class helpMessageBox : System.Windows.Forms.Form{
		private System.Windows.Forms.Label helpText;
		private System.Windows.Forms.PictureBox helpImage;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		private Color gradientBackgroundColor1 = Color.LightGray;
		private Color gradientBackgroundColor2 = Color.White;

		public helpMessageBox(){
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void setText(String captionText, String message){
			this.Text = captionText;
			this.helpText.Text = message;

			// Calculate panel height
			int h = 0;
			if(message.Length > 0){
				// Height is a rough estimate from the character count: a 400-character message
				// gives 400/2 + 20 = 220 pixels, and an empty message leaves h at 0.
				h = message.Length/2 + 20;
			}

			// The form only grows here; a shorter message never shrinks it.
			if(this.Height < h){
				this.Height = h;
			}
		}

		private void helpMessageBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			Rectangle _rect = new Rectangle(0, 0, this.Width, this.Height);
			System.Drawing.Drawing2D.LinearGradientBrush _brush = new System.Drawing.Drawing2D.LinearGradientBrush(_rect, gradientBackgroundColor1, 
				gradientBackgroundColor2, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
			e.Graphics.FillRectangle(_brush, _rect);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(helpMessageBox));
			this.helpText = new System.Windows.Forms.Label();
			this.helpImage = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.helpImage)).BeginInit();
			this.SuspendLayout();

			this.helpText.Anchor =(System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.helpText.BackColor = System.Drawing.Color.Transparent;
			this.helpText.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.helpText.Location = new System.Drawing.Point(29, 9);
			this.helpText.Name = "helpText";
			this.helpText.Size = new System.Drawing.Size(229, 217);
			this.helpText.TabIndex = 0;
			this.helpText.Text = "add_text";
			// 
			// helpImage
			// 
			this.helpImage.BackColor = System.Drawing.Color.Transparent;
			this.helpImage.Image = ((System.Drawing.Image)(resources.GetObject("helpImage.Image")));
			this.helpImage.Location = new System.Drawing.Point(7, 9);
			this.helpImage.Name = "helpImage";
			this.helpImage.Size = new System.Drawing.Size(16, 16);
			this.helpImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.helpImage.TabIndex = 5;
			this.helpImage.TabStop = false;
			// 
			// helpMessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(270, 235);
			this.Controls.Add(this.helpImage);
			this.Controls.Add(this.helpText);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "helpMessageBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "helpMessageBox";
			this.Paint += new System.Windows.Forms.PaintEventHandler(helpMessageBox_Paint);
			((System.ComponentModel.ISupportInitialize)(this.helpImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
