/*
 * Shows a fixed-size About dialog whose labels are filled at construction from the running
 * assembly's file version resource. The constructor builds the designer controls, translates the
 * caption and button text through Params.resTranslate, then parses the file version into a
 * major.minor string and a build date. If reading or parsing fails, a message box reports it and
 * the designer's default label texts stay in place. The single button closes the dialog and is
 * also its Accept and Cancel button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// AboutScenEdit - about box for scenario editor
	/// </summary>
	public class AboutScenEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label labelBuildDateTime;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label languageCodeLabel;
		private System.Windows.Forms.Label languageLabel;
		private System.Windows.Forms.Label buildLabel;
		private System.Windows.Forms.Label companyLabel;
		private System.Windows.Forms.Label copyrightLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.Label titleLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public AboutScenEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set after InitializeComponent, because that method assigns placeholder texts which
			// these translated strings replace.
			this.Text = Params.resTranslate("titleAboutDialog");
			button1.Text = Params.resTranslate("labelOkText");
			SetLabelStringsFromFileVersionInfo();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose(disposing);
		}

		private void SetLabelStringsFromFileVersionInfo()
		{
			// Get version number and build date and put into labels
			string fileName;
			fileName= System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
			if ((fileName.Length > 8) && (fileName.Substring(0,8) == "file:///"))
				fileName = fileName.Substring(8);
			try
			{
				System.Diagnostics.FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(fileName);
				if (fileVersionInfo != null)
				{
					string fileVersionString = fileVersionInfo.FileVersion;
					string buildString = fileVersionInfo.SpecialBuild;
					string major;
					string minor;
					string revision;
					string build;

					// Split the file version string into its parts
					int i = fileVersionString.LastIndexOf('.');
					// Peels the four dot-separated parts off from the right. For FileVersion
					// 1.2.3000.15000 this gives build 15000, revision 3000, minor 2 and major 1. A
					// version with fewer than three dots, or no FileVersion at all, throws, and
					// the catch below reports it.
					build = fileVersionString.Substring(i+1);
					fileVersionString = fileVersionString.Substring(0,i);
					i = fileVersionString.LastIndexOf('.');
					revision = fileVersionString.Substring(i+1);
					fileVersionString = fileVersionString.Substring(0,i);
					i = fileVersionString.LastIndexOf('.');
					minor = fileVersionString.Substring(i+1);
					major = fileVersionString.Substring(0,i);

					int buildNumberAsInt = 0;
					int hoursSince1997AsInt = 0;
					hoursSince1997AsInt = System.Convert.ToInt32(revision);
					buildNumberAsInt = System.Convert.ToInt32(build);
					// These label texts are set only after both numbers have parsed, so an earlier
					// exception leaves every label with its designer text.
					labelVersion.Text = major +  "." + minor;
					titleLabel.Text   = Params.resTranslate("Zalrevel Scenario Editor");
					versionLabel.Text = Params.resTranslate("Version");
					copyrightLabel.Text  = Params.resTranslate("Copyright");
					companyLabel.Text = Params.resTranslate("Company");
					buildLabel.Text = Params.resTranslate("Build");
					languageLabel.Text = Params.resTranslate("Language");

					// Build date: days since 1 january 2000 plus two-second units since midnight
					IFormatProvider provider = new System.Globalization.CultureInfo ("en-US", true);
					DateTime yearOne = DateTime.Parse ("1/1/2000 00:00:00", provider);
					// TimeSpan takes days, hours, minutes, seconds and milliseconds, so revision
					// counts days and build counts two-second steps. Revision 3000 and build 15000
					// give 1 Jan 2000 plus 3000 days and 30000 seconds, which is 8 h 20 min into
					// that day.
					TimeSpan ts = new TimeSpan (hoursSince1997AsInt,0,0,(buildNumberAsInt * 2),0);
					yearOne	+= ts;
					labelBuildDateTime.Text = yearOne.ToString();
				}
			}
			catch (Exception e)
			{
				// Errors are shown rather than thrown, so the dialog still opens.
				MessageBox.Show(Params.resTranslate("AboutErrReadFileText") + 
				System.Environment.NewLine + e.Message);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources =
                                new System.Resources.ResourceManager(typeof(AboutScenEdit));

			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelVersion = new System.Windows.Forms.Label();
			this.languageCodeLabel = new System.Windows.Forms.Label();
			this.languageLabel = new System.Windows.Forms.Label();
			this.labelBuildDateTime = new System.Windows.Forms.Label();
			this.buildLabel = new System.Windows.Forms.Label();
			this.companyLabel = new System.Windows.Forms.Label();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.versionLabel = new System.Windows.Forms.Label();
			this.titleLabel = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelVersion);
			this.groupBox1.Controls.Add(this.languageCodeLabel);
			this.groupBox1.Controls.Add(this.languageLabel);
			this.groupBox1.Controls.Add(this.labelBuildDateTime);
			this.groupBox1.Controls.Add(this.buildLabel);
			this.groupBox1.Controls.Add(this.companyLabel);
			this.groupBox1.Controls.Add(this.copyrightLabel);
			this.groupBox1.Controls.Add(this.pictureBox1);
			this.groupBox1.Controls.Add(this.versionLabel);
			this.groupBox1.Controls.Add(this.titleLabel);
			this.groupBox1.Location = new System.Drawing.Point(33, 10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(354, 163);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// labelVersion
			// 
			this.labelVersion.Font = new System.Drawing.Font("tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelVersion.Location = new System.Drawing.Point(169, 40);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(81, 13);
			this.labelVersion.TabIndex = 9;
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// languageCodeLabel
			// 
			this.languageCodeLabel.Location = new System.Drawing.Point(204, 136);
			this.languageCodeLabel.Name = "languageCodeLabel";
			this.languageCodeLabel.Text = "US";
			this.languageCodeLabel.Size = new System.Drawing.Size(140, 13);
			this.languageCodeLabel.TabIndex = 8;
			this.languageCodeLabel.Visible = false;
			// 
			// languageLabel
			// 
			this.languageLabel.Location = new System.Drawing.Point(107, 136);
			this.languageLabel.Name = "languageLabel";
            this.languageLabel.Text = "Language:";
			this.languageLabel.Size = new System.Drawing.Size(83, 13);
			this.languageLabel.TabIndex = 7;
			this.languageLabel.Visible = false;
			// 
			// labelBuildDateTime
			// 
			this.labelBuildDateTime.Location = new System.Drawing.Point(204, 109);
			this.labelBuildDateTime.Name = "labelBuildDateTime";
			this.labelBuildDateTime.Size = new System.Drawing.Size(141, 13);
			this.labelBuildDateTime.TabIndex = 6;
			// 
			// buildLabel
			// 
			this.buildLabel.Location = new System.Drawing.Point(107, 109);
			this.buildLabel.Name = "buildLabel";
			this.buildLabel.Size = new System.Drawing.Size(83, 13);
			this.buildLabel.TabIndex = 5;
			this.buildLabel.Text = "Build:";
			// 
			// companyLabel
			// 
			this.companyLabel.Location = new System.Drawing.Point(107, 86);
			this.companyLabel.Name = "companyLabel";
			this.companyLabel.Size = new System.Drawing.Size(224, 13);
			this.companyLabel.TabIndex = 4;
            this.companyLabel.Text = "Zalrevel Medical AS";
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.Location = new System.Drawing.Point(107, 63);
			this.copyrightLabel.Name = "copyrightLabel";
		    this.copyrightLabel.Size = new System.Drawing.Size(215, 13);
			this.copyrightLabel.TabIndex = 3;
            this.copyrightLabel.Text = "Copyright 1999-2006";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(19, 10);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(69, 74);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// versionLabel
			// 
			this.versionLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.versionLabel.Location = new System.Drawing.Point(107, 40);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(60, 13);
			this.versionLabel.TabIndex = 1;
            this.versionLabel.Text = "Version";
			this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleLabel.Location = new System.Drawing.Point(107, 14);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(215, 16);
			this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Zalrevel Scenario Editor";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button1.Location = new System.Drawing.Point(144, 180);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(133, 30);
			this.button1.TabIndex = 1;
			this.button1.Text = "<OK>";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// AboutScenEdit
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(420, 219);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutScenEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "<About>";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);


		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
    }
