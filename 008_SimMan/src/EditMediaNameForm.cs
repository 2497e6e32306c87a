/*
 * Modal dialog for renaming a media item: the text box starts with the current name, and MediaName
 * changes only when OK passes every check. The checks reject blank or spaces-only names, any of
 * "$", ";" or "*", and names longer than 20 characters. Each failure shows a translated message
 * and returns without setting DialogResult, so the dialog stays open. Cancel sets
 * DialogResult.Cancel and leaves MediaName as passed in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Summary description for EditMediaName.
	/// </summary>
	public class EditMediaNameForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Also used as the text box MaxLength, which limits typing; the explicit length check in
        /// OKButton_Click still covers text set from code, such as the initial name.
        /// </summary>
        private const int maxNumberOfChar = 20;

        private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.TextBox editNameTextBox;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Result read by the caller; it equals the constructor's argument unless OK succeeded.
		/// </summary>
		public string MediaName;

		public EditMediaNameForm(string mediaName, System.Drawing.Color parentColor)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.BackColor = parentColor;
			editNameTextBox.Text = mediaName;
			TranslateGUIstrings();
            this.MediaName = mediaName;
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
			this.OKButton = new System.Windows.Forms.Button();
			this.editNameTextBox = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.BackColor = System.Drawing.SystemColors.Control;
			this.OKButton.Location = new System.Drawing.Point(144, 104);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(64, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "<OK>";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// editNameTextBox
			// 
			this.editNameTextBox.Location = new System.Drawing.Point(40, 32);
			this.editNameTextBox.MaxLength = maxNumberOfChar;
			this.editNameTextBox.Name = "editNameTextBox";
			this.editNameTextBox.Size = new System.Drawing.Size(208, maxNumberOfChar);
			this.editNameTextBox.TabIndex = 2;
			this.editNameTextBox.Text = "";
			// 
			// cancelButton
			// 
			this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(216, 104);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(64, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "<Cancel>";
			this.cancelButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// EditMediaNameForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(292, 134);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.editNameTextBox);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditMediaNameForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "<Edit Media Name>";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		private void TranslateGUIstrings(){
            this.OKButton.Text = Params.resTranslate("labelOkText");
            this.cancelButton.Text = Params.resTranslate("labelCancelText");
            this.Text = Params.resTranslate("EditMediaNameText");
		}

		/// <summary>
		/// Both buttons are wired to this handler, so sender decides between accepting and
		/// cancelling.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			if(sender == OKButton) {
                string tryName = editNameTextBox.Text;
                extraUtil.isAscii(tryName, this, true);
                string error;
                string errorText;
                // The empty test is repeated here although onlySpaces("") already returns true.
                if (tryName == String.Empty || onlySpaces(tryName))
                {
                    error = Params.resTranslate("nameError");
                    errorText = Params.resTranslate("blankNameMessage");
                    MessageBox.Show(this, errorText, error);
                    return;
                }

                if (tryName.IndexOfAny("$;*".ToCharArray()) != -1)
                {
                    error = Params.resTranslate("nameError");
                    errorText = Params.resTranslate("invalidNameMessage");
                    MessageBox.Show(this, errorText, error);
                    return;
                }

                if (tryName.Length > maxNumberOfChar)
                {
                    error = Params.resTranslate("nameToLong");
                    errorText = Params.resTranslate("nameToLongMessage");
                    MessageBox.Show(this, errorText + " " + maxNumberOfChar, error);
                    return;
                }

                MediaName = tryName;
				// Assigning DialogResult closes the modal dialog and makes ShowDialog return OK.
				DialogResult = DialogResult.OK;
			} else {
				DialogResult = DialogResult.Cancel;
			}
		}
		
		/// <summary>
		/// Recursive check that every character is a space; "  " gives true, " a" gives false at
		/// 'a'. Only the space character counts, not tabs, and recursion depth equals the string
		/// length.
		/// </summary>
		bool onlySpaces(string data) {			
			if (data == String.Empty)
			{
				return true;
			}
			
			return data.Substring(0, 1) == " " && onlySpaces(data.Substring(1));
		}
	}
}
