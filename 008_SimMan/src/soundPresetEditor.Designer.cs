using System;


using System.Windows.Forms;

using System.ComponentModel;

using System.Drawing;

using SimMan.midero_common_scenario_files;



namespace SimMan

{
	public partial class soundPresetEditor : System.Windows.Forms.Form

	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button heartSpeakersButton;
		private System.Windows.Forms.Button rightLungSpeakersButton;
		private System.Windows.Forms.Button bowelSpeakersButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.Button importPresetsButton;
		private System.ComponentModel.IContainer components;	// Required designer variable.
		private System.Windows.Forms.Button leftLungSpeakersButton;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(soundPresetEditor));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.heartSpeakersButton = new System.Windows.Forms.Button();
            this.rightLungSpeakersButton = new System.Windows.Forms.Button();
            this.bowelSpeakersButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.importPresetsButton = new System.Windows.Forms.Button();
            this.leftLungSpeakersButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(24, 43);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(94, 157);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // heartSpeakersButton
            // 
            this.heartSpeakersButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.heartSpeakersButton.Image = ((System.Drawing.Image)(resources.GetObject("heartSpeakersButton.Image")));
            this.heartSpeakersButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.heartSpeakersButton.Location = new System.Drawing.Point(102, 53);
            this.heartSpeakersButton.Margin = new System.Windows.Forms.Padding(0);
            this.heartSpeakersButton.Name = "heartSpeakersButton";
            this.heartSpeakersButton.Size = new System.Drawing.Size(135, 36);
            this.heartSpeakersButton.TabIndex = 1;
            this.heartSpeakersButton.Text = "Heart speakers";
            this.heartSpeakersButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.heartSpeakersButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.heartSpeakersButton.UseVisualStyleBackColor = true;
            this.heartSpeakersButton.Click += new System.EventHandler(this.heartSpeakersButton_Click);
            // 
            // rightLungSpeakersButton
            // 
            this.rightLungSpeakersButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rightLungSpeakersButton.Image = ((System.Drawing.Image)(resources.GetObject("rightLungSpeakersButton.Image")));
            this.rightLungSpeakersButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rightLungSpeakersButton.Location = new System.Drawing.Point(104, 101);
            this.rightLungSpeakersButton.Margin = new System.Windows.Forms.Padding(0);
            this.rightLungSpeakersButton.Name = "rightLungSpeakersButton";
            this.rightLungSpeakersButton.Size = new System.Drawing.Size(133, 36);
            this.rightLungSpeakersButton.TabIndex = 2;
            this.rightLungSpeakersButton.Text = "Right lung speakers";
            this.rightLungSpeakersButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rightLungSpeakersButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.rightLungSpeakersButton.UseVisualStyleBackColor = true;
            this.rightLungSpeakersButton.Click += new System.EventHandler(this.rightLungSpeakersButton_Click);
            // 
            // bowelSpeakersButton
            // 
            this.bowelSpeakersButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.bowelSpeakersButton.Image = ((System.Drawing.Image)(resources.GetObject("bowelSpeakersButton.Image")));
            this.bowelSpeakersButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bowelSpeakersButton.Location = new System.Drawing.Point(104, 151);
            this.bowelSpeakersButton.Margin = new System.Windows.Forms.Padding(0);
            this.bowelSpeakersButton.Name = "bowelSpeakersButton";
            this.bowelSpeakersButton.Size = new System.Drawing.Size(133, 36);
            this.bowelSpeakersButton.TabIndex = 3;
            this.bowelSpeakersButton.Text = "Bowel speakers";
            this.bowelSpeakersButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bowelSpeakersButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bowelSpeakersButton.UseVisualStyleBackColor = true;
            this.bowelSpeakersButton.Click += new System.EventHandler(this.bowelSpeakersButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.okButton.Location = new System.Drawing.Point(300, 224);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 26);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "Close";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.Transparent;
            this.infoLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.infoLabel.Location = new System.Drawing.Point(11, 9);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(292, 23);
            this.infoLabel.TabIndex = 5;
            this.infoLabel.Text = "Please select which speakers you want to make preset for?";
            // 
            // importPresetsButton
            // 
            this.importPresetsButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.importPresetsButton.Location = new System.Drawing.Point(104, 214);
            this.importPresetsButton.Margin = new System.Windows.Forms.Padding(0);
            this.importPresetsButton.Name = "importPresetsButton";
            this.importPresetsButton.Size = new System.Drawing.Size(133, 36);
            this.importPresetsButton.TabIndex = 4;
            this.importPresetsButton.Text = "Import presets...";
            this.importPresetsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.importPresetsButton.UseVisualStyleBackColor = true;
            this.importPresetsButton.Click += new System.EventHandler(this.importPresetsButton_Click);
            // 
            // leftLungSpeakersButton
            // 
            this.leftLungSpeakersButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.leftLungSpeakersButton.Image = ((System.Drawing.Image)(resources.GetObject("leftLungSpeakersButton.Image")));
            this.leftLungSpeakersButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.leftLungSpeakersButton.Location = new System.Drawing.Point(242, 101);
            this.leftLungSpeakersButton.Margin = new System.Windows.Forms.Padding(0);
            this.leftLungSpeakersButton.Name = "leftLungSpeakersButton";
            this.leftLungSpeakersButton.Size = new System.Drawing.Size(133, 36);
            this.leftLungSpeakersButton.TabIndex = 6;
            this.leftLungSpeakersButton.Text = "Left lung speakers";
            this.leftLungSpeakersButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.leftLungSpeakersButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.leftLungSpeakersButton.UseVisualStyleBackColor = true;
            this.leftLungSpeakersButton.Click += new System.EventHandler(this.leftLungSpeakersButton_Click);
            // 
            // soundPresetEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 267);
            this.Controls.Add(this.leftLungSpeakersButton);
            this.Controls.Add(this.importPresetsButton);
            this.Controls.Add(this.rightLungSpeakersButton);
            this.Controls.Add(this.heartSpeakersButton);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.bowelSpeakersButton);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "soundPresetEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select speakers";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.soundPresetEditor_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
