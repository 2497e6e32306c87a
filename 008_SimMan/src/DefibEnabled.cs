/*
 * A dialog that enables or disables the defibrillator and can clear the shock count.
 * UnPackAttributes sets the controls from the "enable;clear;" text, and getAttributes builds that
 * text back. setAttributes stores a snapshot that onCancel restores. writeToUnifiedFormat writes
 * only the counter reset, and getIdentification builds the display text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimMan
{
	/// <summary>
	/// Action dialog of the shock tool: enables or disables the defibrillator and may clear the
	/// count of shocks given. The attributes are "enable;clear;" with 1 or 0 for each; in the
	/// unified format clearing sets the shock counter variable back to 0.
	/// </summary>
	public class DefibEnabled : ScenarioElement
	{
		private System.ComponentModel.IContainer components = null;
		private GroupBox defibGroupBox;
		private RadioButton enableButton;
		private RadioButton disableButton;
		private CheckBox clearShocksCheckBox;

		public DefibEnabled()
		{
			InitializeComponent();
			AdjustLayout();
			Text = Params.resTranslate("titleDefibEnable");
			defibGroupBox.Text = Params.resTranslate("defibGroupBoxTitle");
			enableButton.Text = Params.resTranslate("defibEnableText");
			disableButton.Text = Params.resTranslate("defibDisableText");
			clearShocksCheckBox.Text = Params.resTranslate("defibCheckClrShockText");
			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.defibGroupBox = new GroupBox();
			this.enableButton = new RadioButton();
			this.disableButton = new RadioButton();
			this.clearShocksCheckBox = new CheckBox();
			this.contentPanel.SuspendLayout();
			this.defibGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.defibGroupBox);
			this.contentPanel.Padding = new Padding(9);
			this.contentPanel.Size = new Size(305, 130);
			// 
			// defibGroupBox
			// 
			this.defibGroupBox.Controls.Add(this.enableButton);
			this.defibGroupBox.Controls.Add(this.disableButton);
			this.defibGroupBox.Controls.Add(this.clearShocksCheckBox);
			this.defibGroupBox.Location = new Point(19, 13);
			this.defibGroupBox.Name = "defibGroupBox";
			this.defibGroupBox.Size = new Size(274, 105);
			this.defibGroupBox.TabStop = false;
			// 
			// enableButton
			// 
			this.enableButton.AutoSize = true;
			this.enableButton.Checked = true;
			this.enableButton.Location = new Point(16, 22);
			this.enableButton.Name = "enableButton";
			this.enableButton.TabIndex = 0;
			this.enableButton.TabStop = true;
			// 
			// disableButton
			// 
			this.disableButton.AutoSize = true;
			this.disableButton.Location = new Point(16, 46);
			this.disableButton.Name = "disableButton";
			this.disableButton.TabIndex = 1;
			// 
			// clearShocksCheckBox
			// 
			this.clearShocksCheckBox.AutoSize = true;
			this.clearShocksCheckBox.Location = new Point(16, 74);
			this.clearShocksCheckBox.Name = "clearShocksCheckBox";
			this.clearShocksCheckBox.TabIndex = 2;
			// 
			// DefibEnabled
			// 
			this.ClientSize = new Size(305, 250);
			this.Name = "DefibEnabled";
			this.defibGroupBox.ResumeLayout(false);
			this.defibGroupBox.PerformLayout();
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public override bool isEventType()
		{
			return false;
		}

		public override void UnPackAttributes(string attributes)
		{
			// Null attributes are treated as empty, which leaves both controls as they are.
			if (attributes == null)
			{
				attributes = "";
			}
			string[] fields = attributes.Split(';');
			if (fields.Length > 0 && fields[0].Trim().Length > 0)
			{
				// Any first field other than "0" enables: "0;1;" disables and clears, and "2;"
				// enables. A blank first field keeps the current choice, and a missing second
				// field keeps the checkbox.
				enableButton.Checked = fields[0].Trim() != "0";
				disableButton.Checked = !enableButton.Checked;
			}
			if (fields.Length > 1)
			{
				clearShocksCheckBox.Checked = fields[1].Trim() == "1";
			}
		}

		public override void setAttributes()
		{
			// This snapshot is what onCancel restores when the user cancels.
			theCancelAttributes = getAttributes();
		}

		public override string getAttributes()
		{
			// For example, enabled without clearing gives "1;0;".
			return (enableButton.Checked ? "1" : "0") + ";" + (clearShocksCheckBox.Checked ? "1" : "0") + ";";
		}

		protected override void onCancel()
		{
			UnPackAttributes(theCancelAttributes);
			base.onCancel();
		}

		public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
		{
			// Nothing is written unless clearing is checked; the counter is then set absolutely to
			// 0.
			if (clearShocksCheckBox.Checked)
			{
				SingleValueResponseType response = Unified.getUserDefinedVariableResponse(responseGroup);
				response.Id = Unified.getShockCountVariableName();
				response.SetType = SetTypeEnum.SET_ABSOLUTE;
				response.NewValue = Unified.toUnifiedString(0);
			}
		}

		public override string getIdentification()
		{
			string text = enableButton.Checked ? Params.resTranslate("defibEnableText") : Params.resTranslate("defibDisableText");
			if (clearShocksCheckBox.Checked)
			{
				// "§" separates the clear text from the enable or disable text.
				text += "§" + Params.resTranslate("defibClrShockText");
			}
			return text;
		}
	}
}
