/*
 * A panel with two rows, an area combo box and a volume combo box, each preceded by a bold label
 * and an icon. The constructor sets the area label text and applies the caller's font, bold for
 * the labels, while the volume label text comes from resources. Callers fill and read the combo
 * boxes through the two properties, and the Resize handler re-places every child around a fixed
 * column.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SimMan.midero_common_scenario_files;

namespace SimMan
{
	/// <summary>
	/// Summary description for soundPresetComponent.
	/// </summary>
	public class soundPresetComponent : System.Windows.Forms.UserControl	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label areaLabel;
		private System.Windows.Forms.ComboBox areaComboBox;
		private System.Windows.Forms.Label volumeLabel;
		private System.Windows.Forms.ComboBox volumeCombobox;
		private System.Windows.Forms.PictureBox speakerImage;
		private System.Windows.Forms.PictureBox volumeImage;

		/// <summary>
		/// Top offset of the first row and the gap added below the area combo box.
		/// </summary>
		private int margin = 5;

		public soundPresetComponent(String _name, Font _font){
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			areaLabel.Text = _name;
			areaLabel.Font = new Font(_font, FontStyle.Bold);
			areaComboBox.Font = _font;
			volumeCombobox.Font = _font;
			volumeLabel.Font = new Font(_font, FontStyle.Bold);
			volumeLabel.Text = myResources.VolumePresetLabel;
		}

		public ComboBox AreaComboBox{
			get{
				return areaComboBox;
			}
			set{
				areaComboBox = value;
			}
		}

		public ComboBox VolumeComboBox{
			get{
				return volumeCombobox;
			}
			set{
				volumeCombobox = value;
			}
		}
		
		private void soundPresetComponent_Resize(object sender, System.EventArgs e){
			// Both boxes start at x = 120, each label ends 15 (area) or 10 (volume) pixels past
			// its box's left edge, and each icon sits just left of its label. With the designer
			// sizes, area label width 74 gives x = 120 - 74 + 15 = 61, the 16-pixel speaker icon x
			// = 45, and the volume row y = 21 + 5 = 26.
			int _x = 120;
			areaComboBox.Location = new Point(_x, margin);
			volumeCombobox.Location = new Point(_x, areaComboBox.Height + margin);

			areaLabel.Location = new Point(areaComboBox.Location.X - areaLabel.Width + 15, margin);
			speakerImage.Location = new Point(areaLabel.Location.X - speakerImage.Width, margin + 2);

			volumeLabel.Location = new Point(volumeCombobox.Location.X - volumeLabel.Width + 10, volumeCombobox.Location.Y);
			volumeImage.Location = new Point(volumeLabel.Location.X - volumeImage.Width, volumeCombobox.Location.Y + 2);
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(soundPresetComponent));
			this.areaLabel = new System.Windows.Forms.Label();
			this.areaComboBox = new System.Windows.Forms.ComboBox();
			this.volumeLabel = new System.Windows.Forms.Label();
			this.volumeCombobox = new System.Windows.Forms.ComboBox();
			this.speakerImage = new System.Windows.Forms.PictureBox();
			this.volumeImage = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.speakerImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.volumeImage)).BeginInit();
			this.SuspendLayout();

			this.areaLabel.AutoSize = true;
			this.areaLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.areaLabel.Location = new System.Drawing.Point(45, 12);
			this.areaLabel.Margin = new System.Windows.Forms.Padding(0);
			this.areaLabel.Name = "areaLabel";
			this.areaLabel.Size = new System.Drawing.Size(74, 13);
			this.areaLabel.TabIndex = 2;
			this.areaLabel.Text = "XXXXX area:";
			this.areaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// areaComboBox
			// 
			this.areaComboBox.BackColor = System.Drawing.Color.White;
			this.areaComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.areaComboBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.areaComboBox.FormattingEnabled = true;
			this.areaComboBox.Location = new System.Drawing.Point(128, 7);
			this.areaComboBox.Margin = new System.Windows.Forms.Padding(0);
			this.areaComboBox.MaxDropDownItems = 30;
			this.areaComboBox.Name = "areaComboBox";
			this.areaComboBox.Size = new System.Drawing.Size(138, 21);
			this.areaComboBox.TabIndex = 3;
			// 
			// volumeLabel
			// 
			this.volumeLabel.AutoSize = true;
			this.volumeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.volumeLabel.Location = new System.Drawing.Point(70, 36);
			this.volumeLabel.Margin = new System.Windows.Forms.Padding(0);
			this.volumeLabel.Name = "volumeLabel";
			this.volumeLabel.Size = new System.Drawing.Size(52, 13);
			this.volumeLabel.TabIndex = 5;
			this.volumeLabel.Text = "Volume:";
			this.volumeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// volumeCombobox
			// 
			this.volumeCombobox.BackColor = System.Drawing.Color.White;
			this.volumeCombobox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.volumeCombobox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.volumeCombobox.FormattingEnabled = true;
			this.volumeCombobox.Location = new System.Drawing.Point(128, 33);
			this.volumeCombobox.Margin = new System.Windows.Forms.Padding(0);
			this.volumeCombobox.MaxDropDownItems = 30;
			this.volumeCombobox.Name = "volumeCombobox";
			this.volumeCombobox.Size = new System.Drawing.Size(63, 21);
			this.volumeCombobox.TabIndex = 6;
			// 
			// speakerImage
			// 
			this.speakerImage.Image = ((System.Drawing.Image)(resources.GetObject("speakerImage.Image")));
			this.speakerImage.Location = new System.Drawing.Point(24, 11);
			this.speakerImage.Margin = new System.Windows.Forms.Padding(0);
			this.speakerImage.Name = "speakerImage";
			this.speakerImage.Size = new System.Drawing.Size(16, 16);
			this.speakerImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.speakerImage.TabIndex = 7;
			this.speakerImage.TabStop = false;
			// 
			// volumeImage
			// 
			this.volumeImage.Image = ((System.Drawing.Image)(resources.GetObject("volumeImage.Image")));
			this.volumeImage.Location = new System.Drawing.Point(54, 37);
			this.volumeImage.Margin = new System.Windows.Forms.Padding(0);
			this.volumeImage.Name = "volumeImage";
			this.volumeImage.Size = new System.Drawing.Size(13, 10);
			this.volumeImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.volumeImage.TabIndex = 8;
			this.volumeImage.TabStop = false;
			// 
			// soundPresetComponent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.volumeImage,
			this.speakerImage,
			this.volumeCombobox,
			this.volumeLabel,
			this.areaComboBox,
			this.areaLabel});
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "soundPresetComponent";
			this.Size = new System.Drawing.Size(295, 63);
			this.Resize += new System.EventHandler(this.soundPresetComponent_Resize);
			((System.ComponentModel.ISupportInitialize)(this.speakerImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.volumeImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
