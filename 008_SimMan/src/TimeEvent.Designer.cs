namespace SimMan
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	public class TimeEvent : SimMan.ScenarioElement
	{
		private System.Windows.Forms.RadioButton PatientTimeButton;
		private System.Windows.Forms.RadioButton TimeInFrameButton;
		private System.Windows.Forms.Label secondLabel;
		private System.Windows.Forms.Label minuteLabel;
		private FormattedNumericUpDown secondUpDown;
		private FormattedNumericUpDown minuteUpDown;
		private System.ComponentModel.IContainer components;

		public TimeEvent()
		{
			InitializeComponent();
			InitializeEventHandlers();

			TranslateGUIstrings();

			if(!RuntimeModeController.IsScenarioMode())
				removeFrameTimeControls();
      
			AdjustLayout();
		}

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

		EventHandler checkHandler;

		void InitializeEventHandlers()
		{
			checkHandler = new EventHandler(OnCheckStateChanged);
			PatientTimeButton.CheckedChanged += checkHandler;
			TimeInFrameButton.CheckedChanged += checkHandler;
		}

		protected void OnCheckStateChanged(object sender,EventArgs e)
		{
			if(PatientTimeButton.Checked == true || TimeInFrameButton.Checked == true)
			{
				secondUpDown.Enabled = minuteUpDown.Enabled = true;
			}
			else
			{
				secondUpDown.Enabled = minuteUpDown.Enabled = false;
			}
		}

		protected void removeFrameTimeControls()
		{
			OnCheckStateChanged(this.PatientTimeButton, EventArgs.Empty);
			this.TimeInFrameButton.Visible=false;
			this.TimeInFrameButton.Top = this.PatientTimeButton.Top;
			this.minuteUpDown.Top = this.PatientTimeButton.Top;
			this.minuteLabel.Top = this.PatientTimeButton.Top;
			this.secondUpDown.Top = this.PatientTimeButton.Top;
			this.secondLabel.Top = this.PatientTimeButton.Top;
		}
		
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimeEvent));
			this.PatientTimeButton = new System.Windows.Forms.RadioButton();
			this.TimeInFrameButton = new System.Windows.Forms.RadioButton();
			this.secondLabel = new System.Windows.Forms.Label();
			this.minuteLabel = new System.Windows.Forms.Label();
			this.secondUpDown = new SimMan.FormattedNumericUpDown();
			this.minuteUpDown = new SimMan.FormattedNumericUpDown();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.secondLabel);
			this.contentPanel.Controls.Add(this.minuteLabel);
			this.contentPanel.Controls.Add(this.secondUpDown);
			this.contentPanel.Controls.Add(this.minuteUpDown);
			this.contentPanel.Controls.Add(this.TimeInFrameButton);
			this.contentPanel.Controls.Add(this.PatientTimeButton);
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
			// PatientTimeButton
			// 
			this.PatientTimeButton.AccessibleDescription = resources.GetString("PatientTimeButton.AccessibleDescription");
			this.PatientTimeButton.AccessibleName = resources.GetString("PatientTimeButton.AccessibleName");
			this.PatientTimeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PatientTimeButton.Anchor")));
			this.PatientTimeButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("PatientTimeButton.Appearance")));
			this.PatientTimeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PatientTimeButton.BackgroundImage")));
			this.PatientTimeButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PatientTimeButton.CheckAlign")));
			this.PatientTimeButton.Checked = true;
			this.PatientTimeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PatientTimeButton.Dock")));
			this.PatientTimeButton.Enabled = ((bool)(resources.GetObject("PatientTimeButton.Enabled")));
			this.PatientTimeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PatientTimeButton.FlatStyle")));
			this.PatientTimeButton.Font = ((System.Drawing.Font)(resources.GetObject("PatientTimeButton.Font")));
			this.PatientTimeButton.Image = ((System.Drawing.Image)(resources.GetObject("PatientTimeButton.Image")));
			this.PatientTimeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PatientTimeButton.ImageAlign")));
			this.PatientTimeButton.ImageIndex = ((int)(resources.GetObject("PatientTimeButton.ImageIndex")));
			this.PatientTimeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PatientTimeButton.ImeMode")));
			this.PatientTimeButton.Location = ((System.Drawing.Point)(resources.GetObject("PatientTimeButton.Location")));
			this.PatientTimeButton.Name = "PatientTimeButton";
			this.PatientTimeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PatientTimeButton.RightToLeft")));
			this.PatientTimeButton.Size = ((System.Drawing.Size)(resources.GetObject("PatientTimeButton.Size")));
			this.PatientTimeButton.TabIndex = ((int)(resources.GetObject("PatientTimeButton.TabIndex")));
			this.PatientTimeButton.TabStop = true;
			this.PatientTimeButton.Text = resources.GetString("PatientTimeButton.Text");
			this.PatientTimeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PatientTimeButton.TextAlign")));
			this.PatientTimeButton.Visible = ((bool)(resources.GetObject("PatientTimeButton.Visible")));
			// 
			// TimeInFrameButton
			// 
			this.TimeInFrameButton.AccessibleDescription = resources.GetString("TimeInFrameButton.AccessibleDescription");
			this.TimeInFrameButton.AccessibleName = resources.GetString("TimeInFrameButton.AccessibleName");
			this.TimeInFrameButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TimeInFrameButton.Anchor")));
			this.TimeInFrameButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("TimeInFrameButton.Appearance")));
			this.TimeInFrameButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TimeInFrameButton.BackgroundImage")));
			this.TimeInFrameButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TimeInFrameButton.CheckAlign")));
			this.TimeInFrameButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TimeInFrameButton.Dock")));
			this.TimeInFrameButton.Enabled = ((bool)(resources.GetObject("TimeInFrameButton.Enabled")));
			this.TimeInFrameButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("TimeInFrameButton.FlatStyle")));
			this.TimeInFrameButton.Font = ((System.Drawing.Font)(resources.GetObject("TimeInFrameButton.Font")));
			this.TimeInFrameButton.Image = ((System.Drawing.Image)(resources.GetObject("TimeInFrameButton.Image")));
			this.TimeInFrameButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TimeInFrameButton.ImageAlign")));
			this.TimeInFrameButton.ImageIndex = ((int)(resources.GetObject("TimeInFrameButton.ImageIndex")));
			this.TimeInFrameButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TimeInFrameButton.ImeMode")));
			this.TimeInFrameButton.Location = ((System.Drawing.Point)(resources.GetObject("TimeInFrameButton.Location")));
			this.TimeInFrameButton.Name = "TimeInFrameButton";
			this.TimeInFrameButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TimeInFrameButton.RightToLeft")));
			this.TimeInFrameButton.Size = ((System.Drawing.Size)(resources.GetObject("TimeInFrameButton.Size")));
			this.TimeInFrameButton.TabIndex = ((int)(resources.GetObject("TimeInFrameButton.TabIndex")));
			this.TimeInFrameButton.Text = resources.GetString("TimeInFrameButton.Text");
			this.TimeInFrameButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TimeInFrameButton.TextAlign")));
			this.TimeInFrameButton.Visible = ((bool)(resources.GetObject("TimeInFrameButton.Visible")));
			// 
			// secondLabel
			// 
			this.secondLabel.AccessibleDescription = resources.GetString("secondLabel.AccessibleDescription");
			this.secondLabel.AccessibleName = resources.GetString("secondLabel.AccessibleName");
			this.secondLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("secondLabel.Anchor")));
			this.secondLabel.AutoSize = ((bool)(resources.GetObject("secondLabel.AutoSize")));
			this.secondLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("secondLabel.Dock")));
			this.secondLabel.Enabled = ((bool)(resources.GetObject("secondLabel.Enabled")));
			this.secondLabel.Font = ((System.Drawing.Font)(resources.GetObject("secondLabel.Font")));
			this.secondLabel.Image = ((System.Drawing.Image)(resources.GetObject("secondLabel.Image")));
			this.secondLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("secondLabel.ImageAlign")));
			this.secondLabel.ImageIndex = ((int)(resources.GetObject("secondLabel.ImageIndex")));
			this.secondLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("secondLabel.ImeMode")));
			this.secondLabel.Location = ((System.Drawing.Point)(resources.GetObject("secondLabel.Location")));
			this.secondLabel.Name = "secondLabel";
			this.secondLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("secondLabel.RightToLeft")));
			this.secondLabel.Size = ((System.Drawing.Size)(resources.GetObject("secondLabel.Size")));
			this.secondLabel.TabIndex = ((int)(resources.GetObject("secondLabel.TabIndex")));
			this.secondLabel.Text = resources.GetString("secondLabel.Text");
			this.secondLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("secondLabel.TextAlign")));
			this.secondLabel.Visible = ((bool)(resources.GetObject("secondLabel.Visible")));
			// 
			// minuteLabel
			// 
			this.minuteLabel.AccessibleDescription = resources.GetString("minuteLabel.AccessibleDescription");
			this.minuteLabel.AccessibleName = resources.GetString("minuteLabel.AccessibleName");
			this.minuteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("minuteLabel.Anchor")));
			this.minuteLabel.AutoSize = ((bool)(resources.GetObject("minuteLabel.AutoSize")));
			this.minuteLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("minuteLabel.Dock")));
			this.minuteLabel.Enabled = ((bool)(resources.GetObject("minuteLabel.Enabled")));
			this.minuteLabel.Font = ((System.Drawing.Font)(resources.GetObject("minuteLabel.Font")));
			this.minuteLabel.Image = ((System.Drawing.Image)(resources.GetObject("minuteLabel.Image")));
			this.minuteLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("minuteLabel.ImageAlign")));
			this.minuteLabel.ImageIndex = ((int)(resources.GetObject("minuteLabel.ImageIndex")));
			this.minuteLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("minuteLabel.ImeMode")));
			this.minuteLabel.Location = ((System.Drawing.Point)(resources.GetObject("minuteLabel.Location")));
			this.minuteLabel.Name = "minuteLabel";
			this.minuteLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("minuteLabel.RightToLeft")));
			this.minuteLabel.Size = ((System.Drawing.Size)(resources.GetObject("minuteLabel.Size")));
			this.minuteLabel.TabIndex = ((int)(resources.GetObject("minuteLabel.TabIndex")));
			this.minuteLabel.Text = resources.GetString("minuteLabel.Text");
			this.minuteLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("minuteLabel.TextAlign")));
			this.minuteLabel.Visible = ((bool)(resources.GetObject("minuteLabel.Visible")));
			// 
			// secondUpDown
			// 
			this.secondUpDown.AccessibleDescription = resources.GetString("secondUpDown.AccessibleDescription");
			this.secondUpDown.AccessibleName = resources.GetString("secondUpDown.AccessibleName");
			this.secondUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("secondUpDown.Anchor")));
			this.secondUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("secondUpDown.Dock")));
			this.secondUpDown.Enabled = ((bool)(resources.GetObject("secondUpDown.Enabled")));
			this.secondUpDown.Font = ((System.Drawing.Font)(resources.GetObject("secondUpDown.Font")));
			this.secondUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("secondUpDown.ImeMode")));
			this.secondUpDown.Location = ((System.Drawing.Point)(resources.GetObject("secondUpDown.Location")));
			this.secondUpDown.Maximum = new System.Decimal(new int[] {
            59,
            0,
            0,
            0});
			this.secondUpDown.Name = "secondUpDown";
			this.secondUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("secondUpDown.RightToLeft")));
			this.secondUpDown.Size = ((System.Drawing.Size)(resources.GetObject("secondUpDown.Size")));
			this.secondUpDown.TabIndex = ((int)(resources.GetObject("secondUpDown.TabIndex")));
			this.secondUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("secondUpDown.TextAlign")));
			this.secondUpDown.ThousandsSeparator = ((bool)(resources.GetObject("secondUpDown.ThousandsSeparator")));
			this.secondUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("secondUpDown.UpDownAlign")));
			this.secondUpDown.Visible = ((bool)(resources.GetObject("secondUpDown.Visible")));
			// 
			// minuteUpDown
			// 
			this.minuteUpDown.AccessibleDescription = resources.GetString("minuteUpDown.AccessibleDescription");
			this.minuteUpDown.AccessibleName = resources.GetString("minuteUpDown.AccessibleName");
			this.minuteUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("minuteUpDown.Anchor")));
			this.minuteUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("minuteUpDown.Dock")));
			this.minuteUpDown.Enabled = ((bool)(resources.GetObject("minuteUpDown.Enabled")));
			this.minuteUpDown.Font = ((System.Drawing.Font)(resources.GetObject("minuteUpDown.Font")));
			this.minuteUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("minuteUpDown.ImeMode")));
			this.minuteUpDown.Location = ((System.Drawing.Point)(resources.GetObject("minuteUpDown.Location")));
			this.minuteUpDown.Maximum = new System.Decimal(new int[] {
            99,
            0,
            0,
            0});
			this.minuteUpDown.Name = "minuteUpDown";
			this.minuteUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("minuteUpDown.RightToLeft")));
			this.minuteUpDown.Size = ((System.Drawing.Size)(resources.GetObject("minuteUpDown.Size")));
			this.minuteUpDown.TabIndex = ((int)(resources.GetObject("minuteUpDown.TabIndex")));
			this.minuteUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("minuteUpDown.TextAlign")));
			this.minuteUpDown.ThousandsSeparator = ((bool)(resources.GetObject("minuteUpDown.ThousandsSeparator")));
			this.minuteUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("minuteUpDown.UpDownAlign")));
			this.minuteUpDown.Visible = ((bool)(resources.GetObject("minuteUpDown.Visible")));
			// 
			// TimeEvent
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
			this.Name = "TimeEvent";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
			this.ResumeLayout(false);

		}

		public override bool isEventType()
		{
			return true;
		}

		public override void UnPackAttributes(string attributes)
		{
			PatientTimeButton.Checked = false;
			TimeInFrameButton.Checked = true;
			if(attributes == null)
			{
				attributes = "";
			}
			minuteUpDown.Value = 0;
			secondUpDown.Value = 0;
			if (attributes.Length >= 1 && !attributes.StartsWith("#"))
			{
				if(attributes.Substring(0,1).Equals("T"))
				{
					PatientTimeButton.Checked = false;
					TimeInFrameButton.Checked = true;
				}
				else if(attributes.Substring(0,1).Equals("P"))
				{
					PatientTimeButton.Checked = true;
					TimeInFrameButton.Checked = false;
				}
				if(attributes.Length > 1)
				{
					minuteUpDown.Value = (decimal) (int.Parse(attributes.Substring(1))/60);
					secondUpDown.Value = (decimal) (int.Parse(attributes.Substring(1))%60);
				}
			}
			if(PatientTimeButton.Checked==false && TimeInFrameButton.Checked==false)
			{
				secondUpDown.Enabled=false;
				minuteUpDown.Enabled=false;
			}
		}

		public override void setAttributes()
		{
			theCancelAttributes = getAttributes();
			this.Location = new Point(100,100);
		}

		public override String getAttributes()
		{
			string sekunnit = ((int) (secondUpDown.Value + minuteUpDown.Value * 60)).ToString();
			if(PatientTimeButton.Checked)
			{
				return "P" + sekunnit;
			}
			else if(TimeInFrameButton.Checked)
			{
				return "T" + sekunnit;
			}
			else
			{
				return "#Checkbox error";
			}
		}

		public override Zalrevel.ScenarioFileLib.IConditionType writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ConditionsType conditions)
		{
			if(this.PatientTimeButton.Checked == true)
			{
				//Create the variable if not (it will be shared with courses and times)
				Unified.addUserDefinedVariable(Unified.PATIENT_TIME, Zalrevel.ScenarioFileLib.Enumerations.VariableTypeEnum.TIME, null);
				Zalrevel.ScenarioFileLib.TimeoutConditionType newTime = Unified.getTimeoutCondition(conditions);
				newTime.Seconds = (uint) (this.secondUpDown.Value + this.minuteUpDown.Value * 60);
				newTime.TypeOfTimeout = Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.PatientTimeTimeoutType;
				newTime.TestOperator = Zalrevel.ScenarioFileLib.Enumerations.TimeoutOperatorEnum.LESS_EQUAL;
				newTime.TimerId = Unified.PATIENT_TIME;
				return newTime;
			}
			else if(this.TimeInFrameButton.Checked == true)
			{
				Zalrevel.ScenarioFileLib.TimeoutConditionType newTime = new Zalrevel.ScenarioFileLib.TimeoutConditionType();
				Zalrevel.ScenarioFileLib.AnyConditionType specialWrap = new Zalrevel.ScenarioFileLib.AnyConditionType();
				specialWrap.TimeoutCondition = newTime;
				conditions.ConditionCol.Add(specialWrap);
				newTime.Seconds = (uint) (this.secondUpDown.Value + this.minuteUpDown.Value * 60);
				newTime.TypeOfTimeout = Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.RELATIVE_EXECUTION_ELEMENT;
				newTime.TestOperator = Zalrevel.ScenarioFileLib.Enumerations.TimeoutOperatorEnum.GREATER_EQUAL;
				return newTime;
			}
			else
			{
				//No button is checked! Not supposed to happen
				return null;
			}
		}

		public override string getAssociatedCode()
		{
			String the_code;
			string sekunnit = ((int) (secondUpDown.Value + minuteUpDown.Value * 60)).ToString();
			if(PatientTimeButton.Checked==true)
			{
				the_code = "$PatientTime <=" + sekunnit;
				return(the_code);
			}
			else if(TimeInFrameButton.Checked==true)
			{
				the_code = "$StateTime >=" + sekunnit;
				return(the_code);
			}
			else
			{
				return "#Error TimeEvent: No checkbox selected!";
			}
		}

		public override String getIdentification()
		{
			String sec;
			if(secondUpDown.Value < 10)
			{
				sec = "0" + secondUpDown.Value.ToString();
			}
			else
			{
				sec = secondUpDown.Value.ToString();
			}

			if (PatientTimeButton.Checked)
				return(Params.resTranslate("pTText") + "=" + minuteUpDown.Value.ToString() + ":" + sec);
			return(Params.resTranslate("fTText") + "=" + minuteUpDown.Value.ToString() + ":" + sec);
		}

		protected override void onCancel()
		{
			UnPackAttributes(theCancelAttributes);
		}

		public override void onExit()
		{
			if((int) (secondUpDown.Value + minuteUpDown.Value * 60) > 6000) {
				InvalidExit(Params.resTranslate("valueOutOfRangeText"));
			} else if(TimeInFrameButton.Checked == true || PatientTimeButton.Checked == true) {
				base.onExit();
			} else {
				InvalidExit(Params.resTranslate("timeEventWarningMessageText"));
			}
		}

		/// <summary>
		/// Translates all the strings in the screen.
		/// </summary>
		private void TranslateGUIstrings()
		{
			this.Text = Params.resTranslate("timeText");
			this.PatientTimeButton.Text = Params.resTranslate("patienttimeText") + " (" + Params.resTranslate("pTText") + ") <=";
			this.TimeInFrameButton.Text = Params.resTranslate("timeInThisFrameText") + " (" + Params.resTranslate("fTText") + ") =";
			this.minuteLabel.Text = Params.resTranslate("minuteText");
			this.secondLabel.Text = Params.resTranslate("secText");
			this.OKButton.Text = Params.resTranslate("labelOkText");
			this.theCancelButton.Text = Params.resTranslate("labelCancelText");
		}
	}
}
