/*
 * Edits a scenario step that sets torso motion to off, slow or fast with three radio buttons; in
 * SIMNEWB running mode it keeps a muscle tone level instead. The setting is stored as a short
 * attribute string. UnPackAttributes reads that string into the buttons or the muscleTone field,
 * getAttributes writes it back, and setAttributes saves the current string as theCancelAttributes.
 * writeToUnifiedFormat, getIdentification and getAssociatedCode turn the same state into a unified
 * response, a translated label and a pair of SendAirwayControl commands.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimMan
{
	public class TorsoMotionAction : SimMan.ScenarioElement
	{
		private System.Windows.Forms.RadioButton offButton;
		private System.Windows.Forms.RadioButton slowButton;
		private System.Windows.Forms.RadioButton fastButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only read and written in SIMNEWB mode, where it replaces the radio buttons; this class
		/// sets it only in UnPackAttributes.
		/// </summary>
		private MuscleToneTypeEnum muscleTone;
		public TorsoMotionAction()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			AdjustLayout();

			// Runs after InitializeComponent so the translated texts overwrite the texts loaded
			// from the resource file.
			TranslateGUIstrings();
		}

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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TorsoMotionAction));
            this.offButton = new System.Windows.Forms.RadioButton();
            this.slowButton = new System.Windows.Forms.RadioButton();
            this.fastButton = new System.Windows.Forms.RadioButton();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.fastButton);
            this.contentPanel.Controls.Add(this.slowButton);
            this.contentPanel.Controls.Add(this.offButton);
            this.contentPanel.DockPadding.All = 8;
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = ((System.Drawing.Size)(resources.GetObject("contentPanel.Size")));
            // 
            // bottomPanel
            // 
            this.bottomPanel.DockPadding.Bottom = 8;
            this.bottomPanel.DockPadding.Left = 8;
            this.bottomPanel.DockPadding.Right = 8;
            this.bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("bottomPanel.Location")));
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("bottomPanel.Size")));
            // 
            // testButton
            // 
            this.testButton.Location = ((System.Drawing.Point)(resources.GetObject("testButton.Location")));
            this.testButton.Name = "testButton";
            // 
            // OKButton
            // 
            this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
            this.OKButton.Name = "OKButton";
            this.OKButton.Text = resources.GetString("OKButton.Text");
            // 
            // theCancelButton
            // 
            this.theCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("theCancelButton.Location")));
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Text = resources.GetString("theCancelButton.Text");
            // 
            // offButton
            // 
            this.offButton.AccessibleDescription = resources.GetString("offButton.AccessibleDescription");
            this.offButton.AccessibleName = resources.GetString("offButton.AccessibleName");
            this.offButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("offButton.Anchor")));
            this.offButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("offButton.Appearance")));
            this.offButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("offButton.BackgroundImage")));
            this.offButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("offButton.CheckAlign")));
            this.offButton.Checked = true;
            this.offButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("offButton.Dock")));
            this.offButton.Enabled = ((bool)(resources.GetObject("offButton.Enabled")));
            this.offButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("offButton.FlatStyle")));
            this.offButton.Font = ((System.Drawing.Font)(resources.GetObject("offButton.Font")));
            this.offButton.Image = ((System.Drawing.Image)(resources.GetObject("offButton.Image")));
            this.offButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("offButton.ImageAlign")));
            this.offButton.ImageIndex = ((int)(resources.GetObject("offButton.ImageIndex")));
            this.offButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("offButton.ImeMode")));
            this.offButton.Location = ((System.Drawing.Point)(resources.GetObject("offButton.Location")));
            this.offButton.Name = "offButton";
            this.offButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("offButton.RightToLeft")));
            this.offButton.Size = ((System.Drawing.Size)(resources.GetObject("offButton.Size")));
            this.offButton.TabIndex = ((int)(resources.GetObject("offButton.TabIndex")));
            this.offButton.TabStop = true;
            this.offButton.Text = resources.GetString("offButton.Text");
            this.offButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("offButton.TextAlign")));
            this.offButton.Visible = ((bool)(resources.GetObject("offButton.Visible")));
            // 
            // slowButton
            // 
            this.slowButton.AccessibleDescription = resources.GetString("slowButton.AccessibleDescription");
            this.slowButton.AccessibleName = resources.GetString("slowButton.AccessibleName");
            this.slowButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("slowButton.Anchor")));
            this.slowButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("slowButton.Appearance")));
            this.slowButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("slowButton.BackgroundImage")));
            this.slowButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("slowButton.CheckAlign")));
            this.slowButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("slowButton.Dock")));
            this.slowButton.Enabled = ((bool)(resources.GetObject("slowButton.Enabled")));
            this.slowButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("slowButton.FlatStyle")));
            this.slowButton.Font = ((System.Drawing.Font)(resources.GetObject("slowButton.Font")));
            this.slowButton.Image = ((System.Drawing.Image)(resources.GetObject("slowButton.Image")));
            this.slowButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("slowButton.ImageAlign")));
            this.slowButton.ImageIndex = ((int)(resources.GetObject("slowButton.ImageIndex")));
            this.slowButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("slowButton.ImeMode")));
            this.slowButton.Location = ((System.Drawing.Point)(resources.GetObject("slowButton.Location")));
            this.slowButton.Name = "slowButton";
            this.slowButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("slowButton.RightToLeft")));
            this.slowButton.Size = ((System.Drawing.Size)(resources.GetObject("slowButton.Size")));
            this.slowButton.TabIndex = ((int)(resources.GetObject("slowButton.TabIndex")));
            this.slowButton.Text = resources.GetString("slowButton.Text");
            this.slowButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("slowButton.TextAlign")));
            this.slowButton.Visible = ((bool)(resources.GetObject("slowButton.Visible")));
            // 
            // fastButton
            // 
            this.fastButton.AccessibleDescription = resources.GetString("fastButton.AccessibleDescription");
            this.fastButton.AccessibleName = resources.GetString("fastButton.AccessibleName");
            this.fastButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fastButton.Anchor")));
            this.fastButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("fastButton.Appearance")));
            this.fastButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fastButton.BackgroundImage")));
            this.fastButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fastButton.CheckAlign")));
            this.fastButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fastButton.Dock")));
            this.fastButton.Enabled = ((bool)(resources.GetObject("fastButton.Enabled")));
            this.fastButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("fastButton.FlatStyle")));
            this.fastButton.Font = ((System.Drawing.Font)(resources.GetObject("fastButton.Font")));
            this.fastButton.Image = ((System.Drawing.Image)(resources.GetObject("fastButton.Image")));
            this.fastButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fastButton.ImageAlign")));
            this.fastButton.ImageIndex = ((int)(resources.GetObject("fastButton.ImageIndex")));
            this.fastButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fastButton.ImeMode")));
            this.fastButton.Location = ((System.Drawing.Point)(resources.GetObject("fastButton.Location")));
            this.fastButton.Name = "fastButton";
            this.fastButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fastButton.RightToLeft")));
            this.fastButton.Size = ((System.Drawing.Size)(resources.GetObject("fastButton.Size")));
            this.fastButton.TabIndex = ((int)(resources.GetObject("fastButton.TabIndex")));
            this.fastButton.Text = resources.GetString("fastButton.Text");
            this.fastButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("fastButton.TextAlign")));
            this.fastButton.Visible = ((bool)(resources.GetObject("fastButton.Visible")));
            // 
            // TorsoMotionAction
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "TorsoMotionAction";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		public override bool isEventType()
		{
			return false;
		}
        
		public override void UnPackAttributes(string attributes)
		{
			// A null string is treated as empty, which checks Off in normal mode and leaves
			// muscleTone unchanged in SIMNEWB mode.
			if(attributes == null)
				attributes = "";
			// In SIMNEWB mode "0" to "3" map to Off, Low, Medium and High, and any other text
			// leaves muscleTone as it was; for example " 2 " trims to "2" and gives Medium.
			if(RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB){
				if(attributes.Trim().Equals("0"))
					muscleTone = MuscleToneTypeEnum.MuscleToneType_Off;
				else if(attributes.Trim().Equals("1"))
					muscleTone = MuscleToneTypeEnum.MuscleToneType_Low;
				else if(attributes.Trim().Equals("2"))
					muscleTone = MuscleToneTypeEnum.MuscleToneType_Medium;
				else if(attributes.Trim().Equals("3"))
					muscleTone = MuscleToneTypeEnum.MuscleToneType_High;
			}else{
				// In normal mode "0" is slow, "1" is fast, and anything else, including "-1" or
				// empty, checks Off; checking one radio button in the same panel clears the other
				// two.
				if(attributes.Trim().Equals("0"))
					slowButton.Checked = true;
				else if(attributes.Trim().Equals("1"))
					fastButton.Checked = true;
				else
					offButton.Checked = true;	// -1 is Off

			}
		}


		public override void setAttributes()
		{
			// Takes a snapshot of the current encoding in theCancelAttributes, a field of the base
			// class.
			theCancelAttributes = getAttributes();
		}

		public override string getAttributes()
		{
			// Encoding matches UnPackAttributes: "-1" is off, "0" is slow, "1" is fast. In SIMNEWB
			// mode it is the muscle tone level from "0" to "3".
			string returnString = "-1";
			if(RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB){
				if(muscleTone == MuscleToneTypeEnum.MuscleToneType_Off)
					returnString = "0";
				else if(muscleTone == MuscleToneTypeEnum.MuscleToneType_Low)
					returnString = "1";
				else if(muscleTone == MuscleToneTypeEnum.MuscleToneType_Medium)
					returnString = "2";
				else if(muscleTone == MuscleToneTypeEnum.MuscleToneType_High)
					returnString = "3";
				// Returns early so the radio buttons are ignored in SIMNEWB mode.
				return returnString;
			}
			// If neither slow nor fast is checked, the default "-1" is kept, and UnPackAttributes
			// reads it back as Off.
			if(slowButton.Checked)
				returnString = "0";
			if(fastButton.Checked)
				returnString = "1";
			return returnString;
		}

		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{
			SingleValueResponseType resp = Unified.getSingleValueResponse(responseGroup);
			if(RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB){
				resp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.MuscleToneLeftArmResponse);
				resp.NewValue = Enumerations.MuscleToneTypeEnumToString(muscleTone);

			}else{
				resp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.TorsoMotionMasterResponse);
				// Normal mode writes a number: 50 for slow, 100 for fast and 0 for off.
				if(slowButton.Checked)
					resp.NewValue = Unified.toUnifiedString(50);
				else if(fastButton.Checked)
					resp.NewValue = Unified.toUnifiedString(100);
				else
					resp.NewValue = Unified.toUnifiedString(0);
			}
		}

		public override string getIdentification()
		{
			// Reads only the radio buttons, so in SIMNEWB mode the label follows the button state
			// and not muscleTone.
			if(slowButton.Checked)
				return Params.resTranslate("TorsomotionText")+": "+Params.resTranslate("Slow");
			else if(fastButton.Checked)
				return Params.resTranslate("TorsomotionText")+": "+Params.resTranslate("Fast");
			else
				return Params.resTranslate("TorsomotionText")+": "+Params.resTranslate("Off");
		}

		public override string getAssociatedCode()
		{
			// Each setting sends the same value to the left and the right torso motion index as
			// two commands joined by "; ", for example "SendAirwayControl <left> $SLOW;
			// SendAirwayControl <right> $SLOW".
			if(slowButton.Checked)
				return "SendAirwayControl "+AirwayAction.TORSOMOTION_LEFT_INDEX.ToString()+" $SLOW; SendAirwayControl "+AirwayAction.TORSOMOTION_RIGHT_INDEX.ToString()+" $SLOW";
			if(fastButton.Checked)
				return "SendAirwayControl "+AirwayAction.TORSOMOTION_LEFT_INDEX.ToString()+" $FAST; SendAirwayControl "+AirwayAction.TORSOMOTION_RIGHT_INDEX.ToString()+" $FAST";
			return "SendAirwayControl "+AirwayAction.TORSOMOTION_LEFT_INDEX.ToString()+" $OFF; SendAirwayControl "+AirwayAction.TORSOMOTION_RIGHT_INDEX.ToString()+" $OFF";
		}

		private void TranslateGUIstrings()
		{
			this.Text = Params.resTranslate("TorsomotionText");
			offButton.Text = Params.resTranslate("Off");
			slowButton.Text = Params.resTranslate("Slow");
			fastButton.Text = Params.resTranslate("Fast");
			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");
		}

	}
}
