/*
 * Provides the scenario editor's breathing action: a dialog that sets the respiration rate, CO2
 * exhalation and, for some manikin modes, breathing pattern and chest rise. The constructor builds
 * the designer controls and then replaces their texts, items and defaults according to the running
 * mode. The action is stored as a semicolon-separated attribute string: getAttributes writes it
 * and UnPackAttributes reads it back into the controls. setAttributes snapshots that string so
 * onCancel can restore it. writeToUnifiedFormat, getAssociatedCode and getIdentification read the
 * same controls to produce unified responses, command text and an outline label.
 */
using System;
using System.Windows.Forms;

namespace SimMan
{
    public class BreathingAction : ScenarioElement
	{
		#region Controls and non-Generated fields
		/// <summary>
		/// Respiration rate in breaths per minute; its maximum and starting value depend on the
		/// mode set in InitializeCustomComponents.
		/// </summary>
		private System.Windows.Forms.NumericUpDown rateUpDown;
		private System.Windows.Forms.GroupBox CO2GroupBox;
		private System.Windows.Forms.RadioButton disableButton;
		private System.Windows.Forms.RadioButton enableButton;
		/// <summary>
		/// Selected when the action leaves CO2 exhalation alone; it is written as "-" in the
		/// attribute string and produces no Capnography response.
		/// </summary>
		private System.Windows.Forms.RadioButton noChangeButton;
        /// <summary>
        /// Its items are StringPair values whose Second part is the stable key used in attribute
        /// strings and unified output.
        /// </summary>
        private System.Windows.Forms.ComboBox chestRiseComboBox;
        private System.Windows.Forms.ComboBox breathingPatternComboBox;
        private System.Windows.Forms.Label breathingPatternLabel;
        private System.Windows.Forms.Label chestRiseLabel;
        /// <summary>
        /// When checked, the rate is written as "-" and no BreathsPerMinute response is produced,
        /// whatever rateUpDown shows.
        /// </summary>
        private CheckBox respRateNoChangeCheckBox;
        private GroupBox respirationRateGroupBox;
        private System.ComponentModel.IContainer components;
        #endregion
		#region Standard Code
		/// <summary>
		/// The order matters: the designer must create the controls before AdjustLayout and
		/// InitializeCustomComponents can resize, relabel or repopulate them.
		/// </summary>
		public BreathingAction() : base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			AdjustLayout();
			InitializeCustomComponents();
		}
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Overrides the designer's texts and items with translated ones. It also picks per-mode
		/// visibility and defaults, so the designer's rate value of 30 never survives construction.
		/// </summary>
		private void InitializeCustomComponents() {
			enableButton.Text = Params.resTranslate("On");
			disableButton.Text = Params.resTranslate("Off");
			noChangeButton.Text = Params.resTranslate("noChange");
			CO2GroupBox.Text = Params.resTranslate("CO2ExhalationActionText");
			respirationRateGroupBox.Text = Params.resTranslate("breathsPerMinuteTextLong");
			respRateNoChangeCheckBox.Text = Params.resTranslate("noChange");
            breathingPatternLabel.Text = Params.resTranslate("breathingPatternLabelText");
            chestRiseLabel.Text = Params.resTranslate("chestRiseLabelText");

            // The designer loaded plain resource strings into both lists; clearing them lets only
            // StringPair items remain, which the casts in getAttributes and writeToUnifiedFormat
            // rely on.
            breathingPatternComboBox.Items.Clear();
            chestRiseComboBox.Items.Clear();

            // WARNING!!! All new entries in the comboboxes must be added at the end to maintain backwards unification compatibility.
            breathingPatternComboBox.Items.Add(new StringPair(Params.resTranslate("noChange"), "noChange"));
            breathingPatternComboBox.Items.Add(new StringPair(Params.resTranslate("Normal"), "Normal"));
            breathingPatternComboBox.Items.Add(new StringPair(Params.resTranslate("retraction"), "retraction"));
            breathingPatternComboBox.Items.Add(new StringPair(Params.resTranslate("seeSaw"), "seeSaw"));

            chestRiseComboBox.Items.Add(new StringPair(Params.resTranslate("noChange"), "noChange"));
            chestRiseComboBox.Items.Add(new StringPair(Params.resTranslate("shallow"), "shallow"));
            chestRiseComboBox.Items.Add(new StringPair(Params.resTranslate("Normal"), "Normal"));
            chestRiseComboBox.Items.Add(new StringPair(Params.resTranslate("deep"), "deep"));
            chestRiseComboBox.Items.Add(new StringPair(Params.resTranslate("irregular"), "irregular"));
            // This entry's display text is the literal "Off" rather than a translation, so lookups
            // for it use FindStringExact("Off") untranslated.
            chestRiseComboBox.Items.Add(new StringPair("Off", "Off"));
            
            
			// SimMan mode:
            if (RuntimeModeController.IsSimManMode())
            {
                // Hide Chest Rise label and combo box
                chestRiseLabel.Visible = false;
                chestRiseComboBox.Visible = false;
                breathingPatternLabel.Visible = false;
                breathingPatternComboBox.Visible = false;
                respRateNoChangeCheckBox.Visible = false;
                // SimMan uses only rate and CO2, so the hidden rows are closed up below: the rate
                // group, the CO2 group's top and the dialog each shrink by 30 pixels.
                this.Invalidate(true);

                // Set respiration rate from 0 to 60
                rateUpDown.Maximum = 60;
                rateUpDown.Value = 12;

                this.Width = 164;
                respirationRateGroupBox.Height -= 30;
                CO2GroupBox.Top -= 30;
                this.Height -= 30;
            }
            else
            {
                // Initialize the comboboxes
                if (breathingPatternComboBox != null && breathingPatternComboBox.Items.Count > 0)
                {
                    // Index 0 is the "noChange" entry, so a new action changes nothing until the
                    // user picks a value.
                    breathingPatternComboBox.SelectedIndex = 0;
                }
                else
                {
                    breathingPatternComboBox.Enabled = false;
                }

                if (chestRiseComboBox != null && chestRiseComboBox.Items.Count > 0)
                {
                    chestRiseComboBox.SelectedIndex = 0;
                }
                else
                {
                    chestRiseComboBox.Enabled = false;
                }

                // In these modes the default rate is 28, the same fallback UnPackAttributes uses
                // for an unparsable rate.
                rateUpDown.Value = 28;
            }

			this.Text = Params.resTranslate("titleBreathingText");
			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer-built layout: rateUpDown starts with step 2, maximum 100 and value 30; each
		/// decimal is given as its four-int low, mid, high and flags form. The combo box items
		/// added here are replaced in InitializeCustomComponents.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BreathingAction));
            this.rateUpDown = new System.Windows.Forms.NumericUpDown();
            this.CO2GroupBox = new System.Windows.Forms.GroupBox();
            this.disableButton = new System.Windows.Forms.RadioButton();
            this.enableButton = new System.Windows.Forms.RadioButton();
            this.noChangeButton = new System.Windows.Forms.RadioButton();
            this.chestRiseComboBox = new System.Windows.Forms.ComboBox();
            this.breathingPatternComboBox = new System.Windows.Forms.ComboBox();
            this.breathingPatternLabel = new System.Windows.Forms.Label();
            this.chestRiseLabel = new System.Windows.Forms.Label();
            this.respirationRateGroupBox = new System.Windows.Forms.GroupBox();
            this.respRateNoChangeCheckBox = new System.Windows.Forms.CheckBox();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rateUpDown)).BeginInit();
            this.CO2GroupBox.SuspendLayout();
            this.respirationRateGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.respirationRateGroupBox);
            this.contentPanel.Controls.Add(this.chestRiseLabel);
            this.contentPanel.Controls.Add(this.breathingPatternLabel);
            this.contentPanel.Controls.Add(this.breathingPatternComboBox);
            this.contentPanel.Controls.Add(this.chestRiseComboBox);
            this.contentPanel.Controls.Add(this.CO2GroupBox);
            this.contentPanel.DockPadding.All = 8;
            this.contentPanel.Name = "contentPanel";
            resources.ApplyResources(this.contentPanel, "contentPanel");
            // 
            // bottomPanel
            // 
            this.bottomPanel.DockPadding.Bottom = 8;
            this.bottomPanel.DockPadding.Left = 8;
            this.bottomPanel.DockPadding.Right = 8;
            this.bottomPanel.Name = "bottomPanel";
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            // 
            // testButton
            // 
            this.testButton.Name = "testButton";
            resources.ApplyResources(this.testButton, "testButton");
            // 
            // OKButton
            // 
            this.OKButton.Name = "OKButton";
            resources.ApplyResources(this.OKButton, "OKButton");
            // 
            // theCancelButton
            // 
            this.theCancelButton.Name = "theCancelButton";
            resources.ApplyResources(this.theCancelButton, "theCancelButton");
            // 
            // rateUpDown
            // 
            resources.ApplyResources(this.rateUpDown, "rateUpDown");
            this.rateUpDown.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.rateUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.rateUpDown.Name = "rateUpDown";
            this.rateUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // CO2GroupBox
            // 
            resources.ApplyResources(this.CO2GroupBox, "CO2GroupBox");
            this.CO2GroupBox.Controls.Add(this.disableButton);
            this.CO2GroupBox.Controls.Add(this.enableButton);
            this.CO2GroupBox.Controls.Add(this.noChangeButton);
            this.CO2GroupBox.Name = "CO2GroupBox";
            this.CO2GroupBox.TabStop = false;
            // 
            // disableButton
            // 
            resources.ApplyResources(this.disableButton, "disableButton");
            this.disableButton.Name = "disableButton";
            // 
            // enableButton
            // 
            resources.ApplyResources(this.enableButton, "enableButton");
            this.enableButton.Name = "enableButton";
            // 
            // noChangeButton
            // 
            resources.ApplyResources(this.noChangeButton, "noChangeButton");
            this.noChangeButton.Checked = true;
            this.noChangeButton.Name = "noChangeButton";
            this.noChangeButton.TabStop = true;
            // 
            // chestRiseComboBox
            // 
            resources.ApplyResources(this.chestRiseComboBox, "chestRiseComboBox");
            this.chestRiseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.chestRiseComboBox.Items.AddRange(new object[] {
            resources.GetString("chestRiseComboBox.Items"),
            resources.GetString("chestRiseComboBox.Items1"),
            resources.GetString("chestRiseComboBox.Items2"),
            resources.GetString("chestRiseComboBox.Items3")});
            this.chestRiseComboBox.Name = "chestRiseComboBox";
            // 
            // breathingPatternComboBox
            // 
            resources.ApplyResources(this.breathingPatternComboBox, "breathingPatternComboBox");
            this.breathingPatternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.breathingPatternComboBox.Items.AddRange(new object[] {
            resources.GetString("breathingPatternComboBox.Items"),
            resources.GetString("breathingPatternComboBox.Items1"),
            resources.GetString("breathingPatternComboBox.Items2")});
            this.breathingPatternComboBox.Name = "breathingPatternComboBox";
            // 
            // breathingPatternLabel
            // 
            resources.ApplyResources(this.breathingPatternLabel, "breathingPatternLabel");
            this.breathingPatternLabel.Name = "breathingPatternLabel";
            // 
            // chestRiseLabel
            // 
            resources.ApplyResources(this.chestRiseLabel, "chestRiseLabel");
            this.chestRiseLabel.Name = "chestRiseLabel";
            // 
            // respirationRateGroupBox
            // 
            resources.ApplyResources(this.respirationRateGroupBox, "respirationRateGroupBox");
            this.respirationRateGroupBox.Controls.Add(this.respRateNoChangeCheckBox);
            this.respirationRateGroupBox.Controls.Add(this.rateUpDown);
            this.respirationRateGroupBox.Name = "respirationRateGroupBox";
            this.respirationRateGroupBox.TabStop = false;
            // 
            // respRateNoChangeCheckBox
            // 
            resources.ApplyResources(this.respRateNoChangeCheckBox, "respRateNoChangeCheckBox");
            this.respRateNoChangeCheckBox.Name = "respRateNoChangeCheckBox";
            // 
            // BreathingAction
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "BreathingAction";
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rateUpDown)).EndInit();
            this.CO2GroupBox.ResumeLayout(false);
            this.respirationRateGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        #endregion

        #region Unpack/Convert/Create java code
        /// <summary>
        /// Marks the breathing action as something the scenario applies, not an event it waits for.
        /// </summary>
        public override bool isEventType()
		{
			return false;
		}
		/// <summary>
		/// Reads a string such as "30;X;Normal;deep;" back into the controls, one token per field
		/// in the same order getAttributes writes them. Which later tokens are read depends on the
		/// running mode. A null string is treated as empty, and a string with no tokens returns
		/// before any control is changed.
		/// </summary>
		public override void UnPackAttributes( string attributes ) {
            if (attributes == null)
			{
				attributes = "";
			}
			SupportClass.Tokenizer st = new SupportClass.Tokenizer(attributes, ";");
			if (st.Count == 0)
			{
				return;
			}
			// 1st parameter: Rate
			string s = "";
			if (st.HasMoreTokens())
			{
				s = st.NextToken();
				// A "-" token or one that Int32.Parse rejects leaves i at 28, so the rate control
				// is reset to 28 in both cases. For example, "abc" yields 28 and "40" yields 40.
				int i = 28;
				try
				{
					if (s.Equals("-"))
					{
						respRateNoChangeCheckBox.Checked = true;
					}
					else
					{
						respRateNoChangeCheckBox.Checked = false;
						i = System.Int32.Parse(s);
					}
				}
				catch (Exception ee)
				{
                    ee.ToString();
				}
				rateUpDown.Value = (decimal)i;
			}
            // VitalSim specific attribute(s)
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
            {
                try
                {
                    // In VitalSim the second token holds both CO2 and chest rise, so it goes to
                    // the dedicated reader instead of the CO2 branch below. A failure there is
                    // only written to the console.
                    UnPackVitalSimSpecificAttributes(ref st);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("Exception in BreathingAction.UnPackVitalSimSpecificAttributes: " + e.Message);
                }
            }
            else
            {
                // 2nd parameter: ExhaleCO2
                if (st.HasMoreTokens())
                {
                    s = st.NextToken();
                    // The case of the letter matters: "X" means CO2 on, "x" means off, and
                    // anything else, such as "-", means no change.
                    if (s.Equals("X"))
                    {
                        enableButton.Checked = true;
                    }
                    else if (s.Equals("x"))
                    {
                        disableButton.Checked = true;
                    }
                    else
                    {
                        noChangeButton.Checked = true;
                    }
                }
            }
			// SimBaby specific attribute(s)
			if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY)
			{
				try
				{
					// Reads the third and fourth tokens, which come after the rate and CO2 tokens
					// consumed above.
					UnPackSimBabySpecificAttributes(ref st);
				}
				catch (Exception e)
				{
					System.Console.WriteLine("Exception in BreathingAction.UnPackSimBabySpecificAttributes: " + e.Message);
				}
			}
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB
                || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS
                || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR)
            {
                try
                {
                    // These modes read only one more token, treated as chest rise.
                    UnPackSimNewBSpecificAttributes(ref st);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("Exception in BreathingAction.UnpackSimNewBSpecificAttributes: " + e.Message);
                }
            }
		}

		/// <summary>
		/// Sets breathing pattern and then chest rise from the next two tokens, matching each
		/// against the translated list text. Scenarios from version 3.2 or later, or strings with
		/// exactly two tokens, are read this way. Older scenarios with extra tokens ignore their
		/// contents and set both lists to Normal. For example, version 3.1 with
		/// "30;X;retraction;deep" gives Normal and Normal.
		/// </summary>
		private void UnPackSimBabySpecificAttributes(ref SupportClass.Tokenizer _st)
		{
			// 3rd, 4th parameter: Breathing pattern, chest rise
			string s;
            int major = RuntimeModeController.CurrentScenarioVersionMajor();
            int minor = RuntimeModeController.CurrentScenarioVersionMinor();
            if (major > 3 || (major == 3 && minor >= 2) || _st.Count == 2)
            {
                if (_st.HasMoreTokens())
                {
                    s = _st.NextToken();
                    int j = breathingPatternComboBox.FindStringExact(Params.resTranslate(s), -1);
                    // FindStringExact returns -1 when nothing matches, so an unknown token leaves
                    // the earlier selection and is only logged if nothing is selected.
                    if (j >= 0 && j < breathingPatternComboBox.Items.Count)
                    {
                        breathingPatternComboBox.SelectedIndex = j;
                    }
                    if (breathingPatternComboBox.SelectedItem == null)
                    {
                        Unified.log(Unified.LogCategoryEnum.Conversion, "Could not convert breathing pattern: " + s);
                    }
                }
                if (_st.HasMoreTokens())
                {
                    s = _st.NextToken();
                    int j = chestRiseComboBox.FindStringExact(Params.resTranslate(s), -1);
                    if (j >= 0 && j < chestRiseComboBox.Items.Count)
                    {
                        chestRiseComboBox.SelectedIndex = j;
                    }
                    if (chestRiseComboBox.SelectedItem == null)
                    {
                        Unified.log(Unified.LogCategoryEnum.Conversion, "Could not convert chest rise value: " + s);
                        return;
                    }
                }
            }
            else
            {
                if (_st.HasMoreTokens())
                {
                    chestRiseComboBox.SelectedIndex = chestRiseComboBox.FindStringExact(Params.resTranslate("Normal"));
                    breathingPatternComboBox.SelectedIndex = breathingPatternComboBox.FindStringExact(Params.resTranslate("Normal"));
                }
            }
		}

        /// <summary>
        /// Maps the token "On" to Normal chest rise and "Off" to Off, and any other token to no
        /// change.
        /// </summary>
        private void UnPackSimNewBSpecificAttributes(ref SupportClass.Tokenizer _st)
        {           
            // 3rd paramater: ChestRise value. 
            if (_st.HasMoreTokens())
            {
                string s = _st.NextToken();
                if (s.Equals("On"))
                    chestRiseComboBox.SelectedIndex = chestRiseComboBox.FindStringExact(Params.resTranslate("Normal"));
                else if (s.Equals("Off"))
                    chestRiseComboBox.SelectedIndex = chestRiseComboBox.FindStringExact("Off");
                else
                    chestRiseComboBox.SelectedIndex = chestRiseComboBox.FindStringExact(Params.resTranslate("noChange"));
            }
        }
        private void UnPackVitalSimSpecificAttributes(ref SupportClass.Tokenizer _st)
        {
            // 2nd parameter: ExhaleCO2, which in VitalSim also gives the chest rise value.
            if (_st.HasMoreTokens())
            {
                string s = _st.NextToken();
                // The CO2 buttons get the token back, so that getAttributes writes it again.
                enableButton.Checked = s.Equals("X");
                disableButton.Checked = s.Equals("x");
                noChangeButton.Checked = !enableButton.Checked && !disableButton.Checked;
                // VitalSim reads chest rise from the same "X" and "x" letters used for CO2.
                if (s.Equals("X"))
                    chestRiseComboBox.SelectedIndex = chestRiseComboBox.FindStringExact(Params.resTranslate("Normal"));
                else if (s.Equals("x"))
                    chestRiseComboBox.SelectedIndex = chestRiseComboBox.FindStringExact("Off");
                else
                    chestRiseComboBox.SelectedIndex = chestRiseComboBox.FindStringExact(Params.resTranslate("noChange"));
            }
        }

		/// <summary>
		/// Snapshots the current controls as the cancel state. onCancel unpacks this string, so it
		/// must be called before the user edits for cancel to restore those values.
		/// </summary>
		public override void setAttributes() {
			theCancelAttributes = getAttributes();
		}
		/// <summary>
		/// Builds the attribute string that UnPackAttributes reads: rate or "-", then "X", "x" or
		/// "-" for CO2. SimBaby, ALS and SimJunior also append the pattern and chest rise keys.
		/// Example: rate 30 with CO2 on gives "30;X;". In SimBaby with Normal and deep selected it
		/// gives "30;X;Normal;deep;".
		/// </summary>
		public override string getAttributes() {
			string s = rateUpDown.Value.ToString() + ";";
			if (respRateNoChangeCheckBox.Checked)
			{
				// Replaces the rate rather than appending to it, so the numeric value is dropped
				// when no change is wanted.
				s = "-;";
			}
			if (enableButton.Checked)
			{
				s = s + "X;";
			}
			else if (disableButton.Checked)
			{
				s = s + "x;";
			}
			else
			{
				s = s + "-;";
			}
            if (RuntimeModeController.IsSimBabyMode() || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR)
				s = AddSimBabySpecificAttributes(s);
			return s;
		}
		/// <summary>
		/// Adds one single-value response to responseGroup for each setting that is not "no
		/// change": rate, Capnography true or false, and, in the listed modes, breathing pattern
		/// and chest rise. Settings left at no change add nothing.
		/// </summary>
		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{
            if (!respRateNoChangeCheckBox.Checked)
            {
                Zalrevel.ScenarioFileLib.SingleValueResponseType SVtmp1 = Unified.getSingleValueResponse(responseGroup);
                SVtmp1.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.BreathsPerMinute);
                SVtmp1.NewValue = Unified.toUnifiedString((int)this.rateUpDown.Value);
            }

            if (enableButton.Checked)
            {
                Zalrevel.ScenarioFileLib.SingleValueResponseType SVtmp2 = Unified.getSingleValueResponse(responseGroup);
                SVtmp2.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.Capnography);
                SVtmp2.NewValue = Unified.toUnifiedString(true);
            }
            else if (disableButton.Checked)
            {
                Zalrevel.ScenarioFileLib.SingleValueResponseType SVtmp3 = Unified.getSingleValueResponse(responseGroup);
                SVtmp3.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.Capnography);
                SVtmp3.NewValue = Unified.toUnifiedString(false);
            }

			if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY
                || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB
                || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS
                || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR)
			{
				if (breathingPatternComboBox.SelectedItem != null)
				{
					// Compares the upper-cased StringPair key, not the translated text, so the
					// switch works in any UI language; "seeSaw" becomes "SEESAW".
					string val = ((StringPair)breathingPatternComboBox.SelectedItem).Second.ToUpper();
					if (val != "NOCHANGE")
					{
                        Zalrevel.ScenarioFileLib.SingleValueResponseType SVtmp5 = Unified.getSingleValueResponse(responseGroup);
                        SVtmp5.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.BreathingPattern);

						switch (val)
						{
							case "NORMAL":
                                SVtmp5.NewValue = Zalrevel.ScenarioFileLib.Enumerations.BreathingPatternEnumToString(Zalrevel.ScenarioFileLib.Enumerations.BreathingPatternEnum.Normal);
								break;
							case "RETRACTION":
                                SVtmp5.NewValue = Zalrevel.ScenarioFileLib.Enumerations.BreathingPatternEnumToString(Zalrevel.ScenarioFileLib.Enumerations.BreathingPatternEnum.Retraction);
								break;
							case "SEESAW":
                                SVtmp5.NewValue = Zalrevel.ScenarioFileLib.Enumerations.BreathingPatternEnumToString(Zalrevel.ScenarioFileLib.Enumerations.BreathingPatternEnum.SeeSaw);
								break;
							default:
								Unified.log(Unified.LogCategoryEnum.Conversion, "Could not convert breathing pattern value: " + val);
								break;
						}
					}
				}
			}
            // Chest rise is also written for VitalSim, but only when Unified.vitalSimMode is
            // ALSSIM.
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY 
                || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB
                || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS
                || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR
                || (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM && Unified.vitalSimMode == Unified.VitalSimMode.ALSSIM))
            {
				if (chestRiseComboBox.SelectedItem != null)
				{
					string val = ((StringPair)chestRiseComboBox.SelectedItem).Second.ToUpper();
					if (val != "NOCHANGE")
					{
                        Zalrevel.ScenarioFileLib.SingleValueResponseType SVtmp6 = Unified.getSingleValueResponse(responseGroup);
                        SVtmp6.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.ChestRise);
						switch (val)
						{
							case "SHALLOW":
                                SVtmp6.NewValue = Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnumToString(Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnum.Shallow);break;
							case "NORMAL":
                                SVtmp6.NewValue = Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnumToString(Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnum.Normal);break;
							case "DEEP":
                                SVtmp6.NewValue = Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnumToString(Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnum.Deep);break;
							case "IRREGULAR":
                                SVtmp6.NewValue = Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnumToString(Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnum.Irregular);break;
							case "OFF":
                                SVtmp6.NewValue = Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnumToString(Zalrevel.ScenarioFileLib.Enumerations.ChestRiseEnum.Off);break;
							default:  break;
						}
					}
				}
            }
		}
		/// <summary>
		/// Appends the Second key of each selected StringPair; it expects both lists to hold a
		/// StringPair selection, as the constructor sets up outside SimMan mode.
		/// </summary>
		private string AddSimBabySpecificAttributes(string s)
		{
			s = s + ((StringPair)breathingPatternComboBox.SelectedItem).Second + ";";
			s = s + ((StringPair)chestRiseComboBox.SelectedItem).Second + ";";
			return s;
		}
		/// <summary>
		/// Produces the command text for the action, e.g. rate 30 with CO2 on gives
		/// "SendSetBreathRate 30; SendExhaleCO2 $ON". The CO2 command is left out when no change is
		/// selected, and SimBaby gets TCLCodeGenerator.TCLNothing() instead.
		/// </summary>
		public override string getAssociatedCode()
		{
			if (RuntimeModeController.IsSimBabyMode())
				return TCLCodeGenerator.TCLNothing();
			string s = "";
			s = "SendSetBreathRate " + rateUpDown.Value.ToString();
			if (!noChangeButton.Checked)
			{
				s = s + "; SendExhaleCO2 " + (enableButton.Checked ? "$ON" : "$OFF");
			}
			return s;
		}
		private string AddSimBabySpecificCode(string s)
		{
			return s;
		}
		#endregion
        #region Identifications for the scenario outline view
        /// <summary>
        /// Builds the outline label from the translated rate caption and value, then the CO2 state
        /// when it changes, e.g. "&lt;caption&gt;: 30 §  &lt;CO2 text&gt;On". SimMan joins parts
        /// with plain spaces instead of the " §  " separator.
        /// </summary>
        public override string getIdentification()
		{
			string s = Params.resTranslate("breathingRateActionText") + ": ";
			if (respRateNoChangeCheckBox.Checked)
			{
				s += Params.resTranslate("noChange");
			}
			else
			{
				s += rateUpDown.Value.ToString();
			}
			if (!noChangeButton.Checked)
			{
                if (RuntimeModeController.IsSimManMode())
                {
                    s = s + "  " + Params.resTranslate("CO2ExhalationActionText") + (enableButton.Checked ? Params.resTranslate("On") : Params.resTranslate("Off"));
                }
                else
                {
                    s = s + " §  " + Params.resTranslate("CO2ExhalationActionText") + (enableButton.Checked ? Params.resTranslate("On") : Params.resTranslate("Off"));
                }
			}
			if (RuntimeModeController.IsSimBabyMode())
				s = getSimBabySpecificIdentification(s);
			return s;
		}
		/// <summary>
		/// SelectedIndex greater than 0 skips the "noChange" item at index 0 and unselected lists
		/// (-1), so only real choices appear in the label.
		/// </summary>
		private string getSimBabySpecificIdentification(string s)
		{
			if (breathingPatternComboBox.SelectedIndex > 0)
				s = s + " §  " + Params.resTranslate("Breathing pattern") + ": " + breathingPatternComboBox.SelectedItem.ToString();
			if (chestRiseComboBox.SelectedIndex > 0)
				s = s + " §  " + Params.resTranslate("Chest rise") + ": " + chestRiseComboBox.SelectedItem.ToString();
			return s;
		}
        #endregion

        #region Cancel the current settings
        /// <summary>
        /// Restores the controls from the string saved by setAttributes, discarding edits made
        /// since then.
        /// </summary>
        protected override void onCancel() 
        {
            UnPackAttributes(theCancelAttributes);
        }

        public override void onExit()
        {
            base.onExit();
        }
        #endregion
    }
}
