/*
 * A bordered, pale-yellow user control holding one auto-sized label, used as a tooltip that starts
 * hidden; setText replaces the label text and showMe shows or hides it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan.customToolTip
{
	public class customToolTip : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label tooltipText;
		public customToolTip()
		{
			InitializeComponent();
			// It is hidden from construction, so it appears only after showMe(true).
			showMe(false);
		}

		public void setText(string _text) {
			tooltipText.Text = _text;
			// Update redraws the label at once instead of waiting for the next paint message.
			tooltipText.Update();
		}
		// end func setText()

		public void showMe(bool _show) {
			this.Visible = _show;
			if (_show) {
				this.Show();
				this.BringToFront();
			} else {
				this.Hide();
				this.SendToBack();
			}
		}
		// end func showMe()

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
		private void InitializeComponent()
		{
			this.tooltipText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tooltipText
			// 
			this.tooltipText.AutoSize = true;
			this.tooltipText.Location = new System.Drawing.Point(4, 2);
			this.tooltipText.Name = "tooltipText";
			this.tooltipText.Size = new System.Drawing.Size(67, 13);
			this.tooltipText.TabIndex = 0;
			this.tooltipText.Text = "ToolTip Text";
			this.tooltipText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// customToolTip
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.tooltipText);
			this.Name = "customToolTip";
			this.Size = new System.Drawing.Size(74, 15);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
