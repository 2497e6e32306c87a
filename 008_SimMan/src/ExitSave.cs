/*
 * Yes/No/Cancel dialog asking whether to save changes, titled for scenario mode or handler mode.
 * Each button carries its own DialogResult. The shared click handler copies that value onto the
 * form, which closes it and becomes the value ShowDialog returns to the caller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Summary description for ExitSave.
	/// </summary>
	public class ExitSave : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button theCancelButton;
		private System.Windows.Forms.Button theNoButton;
		private System.Windows.Forms.Button theYesButton;

		public ExitSave()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
			StartPosition = FormStartPosition.CenterParent;
			// Title text depends on the runtime mode; every other string is the same in both
			// modes.
			if(RuntimeModeController.IsScenarioMode())
			{
                this.Text = Params.resTranslate("Scenario Editor");
			} else {
                this.Text = Params.resTranslate("Handler Editor");
			}

			this.label1.Text = Params.resTranslate("saveChangesText");
			this.theNoButton.Text = Params.resTranslate("noText");
			this.theYesButton.Text = Params.resTranslate("yesText");
			this.theCancelButton.Text = Params.resTranslate("labelCancelText");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.theCancelButton = new System.Windows.Forms.Button();
			this.theNoButton = new System.Windows.Forms.Button();
			this.theYesButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("tahoma", 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 72);
			this.label1.TabIndex = 0;
			this.label1.Text = "<Do you want to save changes?>";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// theCancelButton
			// 
			this.theCancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.theCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.theCancelButton.Location = new System.Drawing.Point(168, 88);
			this.theCancelButton.Name = "theCancelButton";
			this.theCancelButton.Size = new System.Drawing.Size(72, 24);
			this.theCancelButton.TabIndex = 1;
			this.theCancelButton.Text = "<Cancel>";
			this.theCancelButton.Click += new System.EventHandler(this.OnButtonClicked);
			// 
			// theNoButton
			// 
			this.theNoButton.BackColor = System.Drawing.SystemColors.Control;
			this.theNoButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.theNoButton.Location = new System.Drawing.Point(88, 88);
			this.theNoButton.Name = "theNoButton";
			this.theNoButton.Size = new System.Drawing.Size(72, 24);
			this.theNoButton.TabIndex = 2;
			this.theNoButton.Text = "<No>";
			this.theNoButton.Click += new System.EventHandler(this.OnButtonClicked);
			// 
			// theYesButton
			// 
			this.theYesButton.BackColor = System.Drawing.SystemColors.Control;
			this.theYesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.theYesButton.Location = new System.Drawing.Point(8, 88);
			this.theYesButton.Name = "theYesButton";
			this.theYesButton.Size = new System.Drawing.Size(72, 24);
			this.theYesButton.TabIndex = 3;
			this.theYesButton.Text = "<Yes>";
			this.theYesButton.Click += new System.EventHandler(this.OnButtonClicked);
			// 
			// ExitSave
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
			this.ClientSize = new System.Drawing.Size(250, 120);
			this.Controls.Add(this.theYesButton);
			this.Controls.Add(this.theNoButton);
			this.Controls.Add(this.theCancelButton);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExitSave";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "<Scenario Editor>";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// All three buttons share this handler; the sender's preset DialogResult is what
		/// ShowDialog returns.
		/// </summary>
		private void OnButtonClicked(object sender, EventArgs e) 
		{
			this.DialogResult = ((Button)sender).DialogResult;
		}
	}
}
