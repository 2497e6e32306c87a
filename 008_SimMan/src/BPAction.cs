/*
 * Provides the editor dialog for a scenario action that sets blood pressure, Korotkoff sound
 * volume, auscultation gap and monitor flatline, and converts its state to and from scenario
 * formats. Control values are the only state: getAttributes packs them into a semicolon-separated
 * string, UnPackAttributes restores them from one, and writeToUnifiedFormat, getAssociatedCode and
 * getIdentification read them to emit unified-file responses, simulator command text and a display
 * label. A "---" text in korotkoffValueLabel marks the volume as unset, and every output method
 * checks it. Cancel works by snapshotting getAttributes in setAttributes and unpacking that
 * snapshot in onCancel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using ZalrevelWidgets;  // SAPSslider


namespace SimMan
{
    /// <summary>
    /// Scenario element whose serialized token order must match between getAttributes and
    /// UnPackAttributes: systolic;diastolic;volume;gap;flatline.
    /// </summary>
    public class BPAction : ScenarioElement
    {
        private Label sysBPLabel;
        private Label diaBPLabel;
        private NumericUpDown sysBPUpDown;
        private NumericUpDown diaBPUpDown;
        private SAPSslider korotkoffTrackBar;
        private Label korotkoffLabel;
        private GroupBox ausGroup;
        private RadioButton gapButton;
        private RadioButton noGapButton;
        private RadioButton noChangeButton;
        private SimMan.midero_common_scenario_files.FlatlineControl flatLineControl;
        private GroupBox flatlineGroupBox;
        /// <summary>
        /// Besides showing the slider value, its "---" text is the flag that tells every output
        /// method to omit the volume.
        /// </summary>
        private Label korotkoffValueLabel;
        private IContainer components;

        /// <summary>
        /// Kept in a field so UnPackAttributes can detach and reattach the same delegate around
        /// programmatic value changes.
        /// </summary>
        private EventHandler upDownChangeListener;
        /// <summary>
        /// Set by UnPackAttributes to the parsed volume, or -1 for "-".
        /// </summary>
        private int BPVolume = -1;

        /// <summary>
        /// Pulse type read only in VITALSIM mode; -1 means none, and writeToUnifiedFormat maps 0, 1
        /// and 2 to infant, child and adult.
        /// </summary>
        private int pulseVS = -1;

        /// <summary>
        /// Handlers are attached before SetDefaultValues, so the default values already pass
        /// through the 10 mmHg spacing rule in OnUpDownChanged.
        /// </summary>
        public BPAction()
        {
            InitializeComponent();
            InitializeEventHandlers();
            AdjustLayout();
            TranslateGUIstrings();

            // Set default values
            SetDefaultValues();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeEventHandlers()
        {
            // One delegate serves both up-downs; OnUpDownChanged tells them apart by sender.
            this.upDownChangeListener = new EventHandler(this.OnUpDownChanged);

            // Event handler to follow korotkoff value changes
            this.korotkoffTrackBar.ValueChanged += new ScrollEventHandler(this.OnKorotkoffValueChanged);


            // Event handler to follow systolic value changes
            this.sysBPUpDown.ValueChanged += upDownChangeListener;

            // Event handler to follow diastolic value changes
            this.diaBPUpDown.ValueChanged += upDownChangeListener;
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BPAction));
            this.sysBPLabel = new System.Windows.Forms.Label();
            this.diaBPLabel = new System.Windows.Forms.Label();
            this.sysBPUpDown = new System.Windows.Forms.NumericUpDown();
            this.diaBPUpDown = new System.Windows.Forms.NumericUpDown();
            this.korotkoffLabel = new System.Windows.Forms.Label();
            this.ausGroup = new System.Windows.Forms.GroupBox();
            this.gapButton = new System.Windows.Forms.RadioButton();
            this.noGapButton = new System.Windows.Forms.RadioButton();
            this.noChangeButton = new System.Windows.Forms.RadioButton();
            this.korotkoffValueLabel = new System.Windows.Forms.Label();
            this.flatLineControl = new SimMan.midero_common_scenario_files.FlatlineControl();
            this.korotkoffTrackBar = new ZalrevelWidgets.SAPSslider();
            this.flatlineGroupBox = new System.Windows.Forms.GroupBox();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysBPUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.diaBPUpDown)).BeginInit();
            this.ausGroup.SuspendLayout();
            this.flatlineGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.flatlineGroupBox);
            this.contentPanel.Controls.Add(this.korotkoffTrackBar);
            this.contentPanel.Controls.Add(this.korotkoffValueLabel);
            this.contentPanel.Controls.Add(this.ausGroup);
            this.contentPanel.Controls.Add(this.korotkoffLabel);
            this.contentPanel.Controls.Add(this.diaBPUpDown);
            this.contentPanel.Controls.Add(this.sysBPUpDown);
            this.contentPanel.Controls.Add(this.diaBPLabel);
            this.contentPanel.Controls.Add(this.sysBPLabel);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            // 
            // performWhenPanel
            // 
            resources.ApplyResources(this.performWhenPanel, "performWhenPanel");
            // 
            // grpPerformWhen
            // 
            resources.ApplyResources(this.grpPerformWhen, "grpPerformWhen");
            // 
            // occursButton
            // 
            resources.ApplyResources(this.occursButton, "occursButton");
            // 
            // notOccursButton
            // 
            resources.ApplyResources(this.notOccursButton, "notOccursButton");
            // 
            // neverOccursButton
            // 
            resources.ApplyResources(this.neverOccursButton, "neverOccursButton");
            // 
            // secondUpDown
            // 
            resources.ApplyResources(this.secondUpDown, "secondUpDown");
            // 
            // minuteUpDown
            // 
            resources.ApplyResources(this.minuteUpDown, "minuteUpDown");
            // 
            // secondLabel
            // 
            resources.ApplyResources(this.secondLabel, "secondLabel");
            // 
            // minuteLabel
            // 
            resources.ApplyResources(this.minuteLabel, "minuteLabel");
            // 
            // testButton
            // 
            resources.ApplyResources(this.testButton, "testButton");
            // 
            // OKCancelPanel
            // 
            resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            // 
            // theCancelButton
            // 
            resources.ApplyResources(this.theCancelButton, "theCancelButton");
            // 
            // sysBPLabel
            // 
            resources.ApplyResources(this.sysBPLabel, "sysBPLabel");
            this.sysBPLabel.Name = "sysBPLabel";
            // 
            // diaBPLabel
            // 
            resources.ApplyResources(this.diaBPLabel, "diaBPLabel");
            this.diaBPLabel.Name = "diaBPLabel";
            // 
            // sysBPUpDown
            // 
            this.sysBPUpDown.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            resources.ApplyResources(this.sysBPUpDown, "sysBPUpDown");
            this.sysBPUpDown.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.sysBPUpDown.Name = "sysBPUpDown";
            this.sysBPUpDown.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
            // 
            // diaBPUpDown
            // 
            this.diaBPUpDown.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            resources.ApplyResources(this.diaBPUpDown, "diaBPUpDown");
            this.diaBPUpDown.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.diaBPUpDown.Name = "diaBPUpDown";
            this.diaBPUpDown.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // korotkoffLabel
            // 
            resources.ApplyResources(this.korotkoffLabel, "korotkoffLabel");
            this.korotkoffLabel.Name = "korotkoffLabel";
            // 
            // ausGroup
            // 
            this.ausGroup.Controls.Add(this.gapButton);
            this.ausGroup.Controls.Add(this.noGapButton);
            this.ausGroup.Controls.Add(this.noChangeButton);
            resources.ApplyResources(this.ausGroup, "ausGroup");
            this.ausGroup.Name = "ausGroup";
            this.ausGroup.TabStop = false;
            // 
            // gapButton
            // 
            resources.ApplyResources(this.gapButton, "gapButton");
            this.gapButton.Name = "gapButton";
            // 
            // noGapButton
            // 
            resources.ApplyResources(this.noGapButton, "noGapButton");
            this.noGapButton.Name = "noGapButton";
            // 
            // noChangeButton
            // 
            this.noChangeButton.Checked = true;
            resources.ApplyResources(this.noChangeButton, "noChangeButton");
            this.noChangeButton.Name = "noChangeButton";
            this.noChangeButton.TabStop = true;
            // 
            // korotkoffValueLabel
            // 
            resources.ApplyResources(this.korotkoffValueLabel, "korotkoffValueLabel");
            this.korotkoffValueLabel.Name = "korotkoffValueLabel";
            // 
            // flatLineControl
            // 
            resources.ApplyResources(this.flatLineControl, "flatLineControl");
            this.flatLineControl.Name = "flatLineControl";
            // 
            // korotkoffTrackBar
            //
            this.korotkoffTrackBar.BackColor = System.Drawing.Color.Transparent;
            this.korotkoffTrackBar.BarPenColor = System.Drawing.Color.Black;
            this.korotkoffTrackBar.DisplayIncreaseDecrease = false;
            this.korotkoffTrackBar.DisplayPlusMinusLabels = true;
            this.korotkoffTrackBar.DisplayReversedThumb = false;
            this.korotkoffTrackBar.LargeChange = ((uint)(1u));
            resources.ApplyResources(this.korotkoffTrackBar, "korotkoffTrackBar");
            this.korotkoffTrackBar.Maximum = 9;
            this.korotkoffTrackBar.MouseEffects = false;
            this.korotkoffTrackBar.Name = "korotkoffTrackBar";
            this.korotkoffTrackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.korotkoffTrackBar.SliderBarExtension = 0;
            this.korotkoffTrackBar.SmallChange = ((uint)(1u));
            this.korotkoffTrackBar.ThumbPenColor = System.Drawing.Color.Black;
            this.korotkoffTrackBar.ThumbSize = 10;
            this.korotkoffTrackBar.Value = 9;
            //
            // flatlineGroupBox
            //
            this.flatlineGroupBox.Controls.Add(this.flatLineControl);
            resources.ApplyResources(this.flatlineGroupBox, "flatlineGroupBox");
            this.flatlineGroupBox.Name = "flatlineGroupBox";
            this.flatlineGroupBox.TabStop = false;
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "BPAction";
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysBPUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.diaBPUpDown)).EndInit();
            this.ausGroup.ResumeLayout(false);
            this.flatlineGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        protected void OnKorotkoffValueChanged(object sender, ScrollEventArgs args)
        {
            // Writing a number here replaces any "---" text, so moving the slider makes the volume
            // count as set for all output methods.
            korotkoffValueLabel.Text = args.NewValue.ToString();
        }

        /// <summary>
        /// Keeps systolic at least 10 above diastolic by stepping the value just changed by its
        /// Increment of 2; each step sets Value, which raises ValueChanged again and repeats the
        /// check until the spacing holds. A diastolic of 0 turns the rule off.
        /// </summary>
        protected void OnUpDownChanged(System.Object sender, System.EventArgs e)
        {
            // Systolic change
            if (sender == sysBPUpDown)
            {
                int sysBPvalue = (int)sysBPUpDown.Value;

                // Example: diastolic 80, systolic set to 88; 80 > 78 raises systolic to 90, the
                // re-raised event finds 80 > 80 false and stops.
                if (((diaBPUpDown.Value > (sysBPvalue - 10)) &&
                    (diaBPUpDown.Value != 0)))
                {
                    sysBPUpDown.Value = sysBPUpDown.Value + sysBPUpDown.Increment;
                }
                return;
            }

            // Diastolic change
            if (sender == diaBPUpDown)
            {
                int diaBPvalue = (int)diaBPUpDown.Value;

                // Example: systolic 120, diastolic set to 114; 120 < 124 lowers it to 112, then
                // 120 < 122 to 110, then 120 < 120 is false and it stops.
                if (((sysBPUpDown.Value < (diaBPvalue + 10)) &&
                    (diaBPUpDown.Value != 0)))
                {
                    diaBPUpDown.Value = diaBPUpDown.Value - diaBPUpDown.Increment;
                }
                return;
            }
        }


        public override bool isEventType()
        {
            return false;
        }

        /// <summary>
        /// Reads up to five tokens in the order getAttributes writes them; a missing token leaves
        /// its control unchanged, and "-" means unset for that field. Numeric tokens go through
        /// int.Parse, so non-numeric text throws FormatException.
        /// </summary>
        public override void UnPackAttributes(string attributes)
        {
            SupportClass.Tokenizer theTokenizer = new SupportClass.Tokenizer(attributes,";");
            String theToken = "";
            if(theTokenizer.HasMoreTokens())
            {
                theToken = theTokenizer.NextToken();
                if(!theToken.Equals("-"))
                {
                    // The listener is detached so a stored pair is restored exactly, without
                    // OnUpDownChanged stepping the value because the other up-down still holds its
                    // old value.
                    sysBPUpDown.ValueChanged -= upDownChangeListener;
                    // NumericUpDown throws ArgumentOutOfRangeException for values outside its
                    // Minimum to Maximum range.
                    sysBPUpDown.Value = int.Parse(theToken);
                    sysBPUpDown.ValueChanged += upDownChangeListener;
                }
            }
            if(theTokenizer.HasMoreTokens())
            {
                theToken = theTokenizer.NextToken();
                if(!theToken.Equals("-"))
                {
                    diaBPUpDown.ValueChanged -= upDownChangeListener;
                    diaBPUpDown.Value = int.Parse(theToken);
                    diaBPUpDown.ValueChanged += upDownChangeListener;
                }
            }
            if(theTokenizer.HasMoreTokens())
            {
                
                theToken = theTokenizer.NextToken();
                if (theToken.Equals("-"))
                {
                    // A "-" volume resets BPVolume and marks korotkoffValueLabel as unset. The
                    // slider keeps whatever it showed before.
                    BPVolume = -1;
                    korotkoffValueLabel.Text = "---";

                }else{
                    // The label is set explicitly below rather than left to the slider's
                    // ValueChanged handler.
                    korotkoffTrackBar.Value = int.Parse(theToken);
                    BPVolume = int.Parse(theToken);
                    korotkoffValueLabel.Text = theToken;
                }
            
            }
            if(theTokenizer.HasMoreTokens())
            {
                theToken = theTokenizer.NextToken();
                // Matching is case-sensitive: "G" selects gap, "g" no gap, and "-" or any other
                // text selects no change.
                if(theToken.Equals("G"))
                    gapButton.Checked=true;
                else if(theToken.Equals("g"))
                    noGapButton.Checked=true;
                else
                    noChangeButton.Checked=true;
            }
            if(theTokenizer.HasMoreTokens())
            {

                theToken = theTokenizer.NextToken();
                
                // In VITALSIM mode the fifth token is read as the pulse type and the flatline
                // control is not touched; a token that fails to parse leaves pulseVS unchanged.
                if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
                {
                    if (!theToken.Equals("-"))
                    {
                        try
                        {
                            pulseVS = int.Parse(theToken);
                        }
                        catch (Exception) { }
                    }
                    
                }
                else
                {                
                    // Outside VITALSIM the fifth token is the integer value of a FlatLineID, with
                    // "-" meaning NO_CHANGE.
                    if (theToken.Equals("-"))
                        flatLineControl.SetFlatLine(SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.NO_CHANGE);
                    else
                        flatLineControl.SetFlatLine((SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID)int.Parse(theToken));
                }
            }
        }

        /// <summary>
        /// Example: 120/80, slider at 9, gap selected, flatline NO_CHANGE gives "120;80;9;G;-;".
        /// Every field, including the last, ends with a semicolon.
        /// </summary>
        public override string getAttributes()
        {
            String theAttributes = "";
            theAttributes = sysBPUpDown.Value.ToString() + ";" +
                            diaBPUpDown.Value.ToString() + ";";
            if(!korotkoffValueLabel.Text.Equals("---"))
                theAttributes = theAttributes + korotkoffTrackBar.Value.ToString() + ";";
            else
                theAttributes += "-;";
            if(noGapButton.Checked)
                theAttributes += "g;";
            else if(gapButton.Checked)
                theAttributes += "G;";
            else
                theAttributes += "-;";
            if(flatLineControl.GetFlatLine()==SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.NO_CHANGE) theAttributes += "-;"; else theAttributes = theAttributes + ((int)flatLineControl.GetFlatLine()).ToString() + ";";

            return theAttributes;
        }

        /// <summary>
        /// Each output is a new single-value response taken from responseGroup and then given an Id
        /// and NewValue; systolic and diastolic are always written, and the others only when set.
        /// </summary>
        public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
        {
            Zalrevel.ScenarioFileLib.SingleValueResponseType responseType;

            responseType = Unified.getSingleValueResponse(responseGroup);
            responseType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.SysBloodPressure);
            responseType.NewValue = Unified.toUnifiedString((int)sysBPUpDown.Value);
            responseType = Unified.getSingleValueResponse(responseGroup);
            responseType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.DiaBloodPressure);
            responseType.NewValue = Unified.toUnifiedString((int)diaBPUpDown.Value);
           
            // Unset volume, no-change gap and NO_CHANGE flatline write no response at all instead
            // of a value.
            if(!korotkoffValueLabel.Text.Equals("---"))
            {
                responseType = Unified.getSingleValueResponse(responseGroup);
                responseType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.VolumeLevel);
                responseType.NewValue = Unified.toUnifiedString(korotkoffTrackBar.Value);
            }
            
            if(noGapButton.Checked)
            {
                responseType = Unified.getSingleValueResponse(responseGroup);
                responseType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.AuscultationGap);
                responseType.NewValue = Unified.toUnifiedString(false);
            }
            else if(gapButton.Checked)
            {
                responseType = Unified.getSingleValueResponse(responseGroup);
                responseType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.AuscultationGap);
                responseType.NewValue = Unified.toUnifiedString(true);
            }
                        
            if(flatLineControl.GetFlatLine()!=SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.NO_CHANGE)
            {
                responseType = Unified.getSingleValueResponse(responseGroup);
                responseType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.MonitorFlatline);
                // Only FLATLINE and NORMAL assign NewValue.
                if(flatLineControl.GetFlatLine()==SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.FLATLINE)
                    responseType.NewValue = Unified.toUnifiedString(true);
                else if(flatLineControl.GetFlatLine()==SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.NORMAL)
                    responseType.NewValue = Unified.toUnifiedString(false);
            }

            // A pulseVS other than 0, 1 or 2 still writes a response, with an empty NewValue.
            if (pulseVS != -1)
            {
                String pulseType = "";
                if (pulseVS == 0)
                    pulseType = Unified.toUnifiedString(Zalrevel.ScenarioFileLib.Enumerations.PulseEnum.INFANTILE);

                if (pulseVS == 1)
                    pulseType = Unified.toUnifiedString(Zalrevel.ScenarioFileLib.Enumerations.PulseEnum.CHILD);

                if (pulseVS == 2)
                    pulseType = Unified.toUnifiedString(Zalrevel.ScenarioFileLib.Enumerations.PulseEnum.ADULT);
                
                responseType = Unified.getSingleValueResponse(responseGroup);
                // The response id depends on the VitalSim mode: MALE, ALSSIM and SIMJUNIOR_ALSSIM
                // use the ALS pulse type id, every other mode uses the VitalSim id.
                if ((Unified.vitalSimMode == Unified.VitalSimMode.MALE) || (Unified.vitalSimMode == Unified.VitalSimMode.ALSSIM) || (Unified.vitalSimMode == Unified.VitalSimMode.SIMJUNIOR_ALSSIM))
                {
                    responseType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.PulseTypeAlssim);
                }
                else
                {
                    responseType.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.PulseTypeVS);
                }
                responseType.NewValue = pulseType;
            }
        }

        /// <summary>
        /// Builds simulator command text. Example outside SimBaby mode with 120/80, volume 9 and
        /// gap on: "SendBloodPressureControl $RUNNING 120 80; SendSetSoundVolume 20 9; ;
        /// SendAuscultationGapControl $ON". The flatline setting is not part of this text.
        /// </summary>
        public override string getAssociatedCode()
        {
            String theAssociatedCode = "";
            
            // SimBaby mode sends systolic and diastolic as two separate trend parameters; other
            // modes send both in one blood pressure control command.
            if (RuntimeModeController.IsSimBabyMode())
            {
                theAssociatedCode = "SendGuiTrendParameter $BPSYS " + sysBPUpDown.Value.ToString() + " $OFF $OFF; ";
                theAssociatedCode = theAssociatedCode + "SendGuiTrendParameter $BPDIA " + diaBPUpDown.Value.ToString() + " $OFF $OFF; ";
            }
            else
            {
                theAssociatedCode = "SendBloodPressureControl $RUNNING " + sysBPUpDown.Value.ToString() + " " + diaBPUpDown.Value.ToString() + "; ";
            }

            if(!korotkoffValueLabel.Text.Equals("---"))
                theAssociatedCode = theAssociatedCode + "SendSetSoundVolume " + 20.ToString() + " " + korotkoffTrackBar.Value.ToString() + "; ";
            if (!noChangeButton.Checked)
            {
                theAssociatedCode = theAssociatedCode + "; SendAuscultationGapControl ";
                theAssociatedCode = theAssociatedCode + ((gapButton.Checked) ? "$ON" : "$OFF");
            }
            return theAssociatedCode;
        }


        public override String getIdentification()
        {
            // Example: the translated BloodPressureActionText followed by " 120/80", then volume,
            // gap and flatline parts only for values that are set.
            String retVal = Params.resTranslate("BloodPressureActionText") + " " + sysBPUpDown.Value.ToString() + "/" + diaBPUpDown.Value.ToString();
            if(!korotkoffValueLabel.Text.Equals("---"))
                retVal = retVal + "  " + Params.resTranslate("VolumeActionText") + " = " + korotkoffTrackBar.Value.ToString();
            if(gapButton.Checked)
                retVal = retVal + " " + Params.resTranslate("GapText");
            else if(noGapButton.Checked)
                retVal = retVal + " " + Params.resTranslate("NogapText");
            if(flatLineControl.GetFlatLine()==SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.FLATLINE)
                retVal = retVal + " " + Params.resTranslate("FlatlineTxt");
            else if(flatLineControl.GetFlatLine()==SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.NORMAL)
                retVal = retVal + " " + Params.resTranslate("NoflatlineTxt");
            return retVal;
        }

        /// <summary>
        /// Restores the snapshot taken by setAttributes, including the "---" volume marker.
        /// </summary>
        protected override void onCancel()
        {
            UnPackAttributes(theCancelAttributes);
        }

        public override void onExit()
        {
            base.onExit();
        }

        /// <summary>
        /// Must run before the user edits the dialog for Cancel to restore the values shown at that
        /// point.
        /// </summary>
        public override void setAttributes()
        {
            theCancelAttributes = getAttributes();
        }

        /// <summary>
        /// Runs after the designer's resource strings are applied, so these translations replace
        /// them.
        /// </summary>
        private void TranslateGUIstrings()
        {
            this.Text = Params.resTranslate("titleBPText");
            this.sysBPLabel.Text = Params.resTranslate("systolicLabelText");
            this.diaBPLabel.Text = Params.resTranslate("diastolicLabelText");
            this.korotkoffLabel.Text = Params.resTranslate("korotkoffVolumeText");
            this.ausGroup.Text = Params.resTranslate("auscultationgapText");
            this.noChangeButton.Text = Params.resTranslate("NochangeTxt");
            this.noGapButton.Text = Params.resTranslate("NogapText");
            this.gapButton.Text = Params.resTranslate("GapText");
            this.OKButton.Text = Params.resTranslate("labelOkText");
            this.theCancelButton.Text = Params.resTranslate("labelCancelText");
            this.flatlineGroupBox.Text = Params.resTranslate("FlatlineonpatientmonitorTxt");
        }

        /// <summary>
        /// SimMan mode uses 120/80 and other modes 94/66; flatline starts as NO_CHANGE in both.
        /// Systolic is set first, while diastolic still has the designer's 80: 80 &gt; 84 is false,
        /// so 94 is kept, and then 66 passes 94 &lt; 76 false.
        /// </summary>
        private void SetDefaultValues()
        {
            if (RuntimeModeController.IsSimManMode())
            {
                this.sysBPUpDown.Value = new System.Decimal(new int[] { 120, 0, 0, 0 });
                this.diaBPUpDown.Value = new System.Decimal(new int[] { 80, 0, 0, 0 });
                this.flatLineControl.SetFlatLine(SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.NO_CHANGE);
            }
            else
            {
                this.sysBPUpDown.Value = new System.Decimal(new int[] { 94, 0, 0, 0 });
                this.diaBPUpDown.Value = new System.Decimal(new int[] { 66, 0, 0, 0 });
                this.flatLineControl.SetFlatLine(SimMan.midero_common_scenario_files.FlatlineControl.FlatLineID.NO_CHANGE);
            }

        }
    }
}
