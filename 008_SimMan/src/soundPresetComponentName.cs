/*
 * A row with a bold preset-name label and a text box limited to 25 characters, both in the
 * caller's font; the label text comes from resources, and callers read or replace the text box
 * through NameLabel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Summary description for soundPresetComponentName.
	/// </summary>
	public class soundPresetComponentName : System.Windows.Forms.UserControl{
		private System.Windows.Forms.Label presetNameLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private TextBox nameLabel;

		public soundPresetComponentName(Font _font){
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			nameLabel.Font = _font;
			presetNameLabel.Font = new Font(_font, FontStyle.Bold);
			// The text box starts 20 pixels before the label's right edge, using the label width
			// as it stands before the next line sets its text; with the designer label at x 8 and
			// width 81 that gives x = 69, y = 13.
			nameLabel.Location = new Point(presetNameLabel.Location.X + presetNameLabel.Width - 20, presetNameLabel.Location.Y);
			presetNameLabel.Text = midero_common_scenario_files.myResources.PresetNameLabel;
		}

		public TextBox NameLabel{
			get{
				return nameLabel;
			}
			set{
				nameLabel = value;
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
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
			this.presetNameLabel = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.TextBox();
			this.SuspendLayout();

			this.presetNameLabel.AutoSize = true;
			this.presetNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.presetNameLabel.Location = new System.Drawing.Point(8, 13);
			this.presetNameLabel.Margin = new System.Windows.Forms.Padding(0);
			this.presetNameLabel.Name = "presetNameLabel";
			this.presetNameLabel.Size = new System.Drawing.Size(81, 13);
			this.presetNameLabel.TabIndex = 0;
			this.presetNameLabel.Text = "Preset name:";
			this.presetNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nameLabel
			// 
			this.nameLabel.BackColor = System.Drawing.Color.White;
			this.nameLabel.Location = new System.Drawing.Point(100, 10);
			this.nameLabel.Margin = new System.Windows.Forms.Padding(0);
			this.nameLabel.MaxLength = 25;
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(100, 20);
			this.nameLabel.TabIndex = 4;
			this.nameLabel.Text = "default";
			// 
			// soundPresetComponentName
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.nameLabel,
																																 this.presetNameLabel});
			this.Name = "soundPresetComponentName";
			this.Size = new System.Drawing.Size(240, 39);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
