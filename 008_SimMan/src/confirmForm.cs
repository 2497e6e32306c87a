/*
 * Two-button confirmation dialog whose caption, message and button captions all come from the
 * caller; the first button returns DialogResult.OK and the second DialogResult.Cancel, and Enter
 * and Escape trigger them through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan
{
#region Class confirmForm

public class confirmForm : System.Windows.Forms.Form
	{

#region Fields

	private System.Windows.Forms.Button OKButton;
	private System.Windows.Forms.Button cancelButton;
	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.Label message;

#endregion

#region Constructor

	public confirmForm(Color parentsColor, string title, string _message, string button1, string button2 )
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		// Replaces the fixed background set in InitializeComponent with the caller's color, so it
		// must run after that call.
		this.BackColor = parentsColor;

		this.Text = title;
		message.Text = _message;
		OKButton.Text = button1;
		cancelButton.Text = button2;
		cancelButton.Select();
	}

#endregion

#region Destructor


	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
				components.Dispose();
		}
		base.Dispose( disposing );
	}

#endregion

#region Private/Components

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.OKButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.message = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// OKButton
		// 
		this.OKButton.BackColor = System.Drawing.SystemColors.Control;
		this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.OKButton.Location = new System.Drawing.Point(144, 104);
		this.OKButton.Name = "OKButton";
		this.OKButton.Size = new System.Drawing.Size(64, 23);
		this.OKButton.TabIndex = 0;
		this.OKButton.Text = "<OK>";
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
		// 
		// message
		// 
		this.message.Font = new System.Drawing.Font("Arial Unicode MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.message.Location = new System.Drawing.Point(16, 8);
		this.message.Name = "message";
		this.message.Size = new System.Drawing.Size(264, 88);
		this.message.TabIndex = 2;
		this.message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// confirmForm
		// 
		this.AcceptButton = this.OKButton;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(292, 134);
		this.Controls.Add(this.message);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.OKButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "confirmRemoveForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "<Confirm>";
		this.TopMost = true;
		this.ResumeLayout(false);

	}
#endregion

  }
#endregion
}
