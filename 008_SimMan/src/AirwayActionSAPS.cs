/*
 * Edits one airway action of a scenario: resistance and compliance sliders, stomach-distension and
 * airway-closed radio groups, a delay and a preset list, with the remaining airway findings held
 * in manikinData. UnPackAttributes fills the controls and fields from a semicolon-separated
 * string, using the VitalSim parser in VitalSim mode and the SimMan parser otherwise, and
 * getAttributes writes the SimMan string back from the same state. setAttributes stores that
 * string so onCancel can reload it, getIdentification renders a readable summary, and
 * writeToUnifiedFormat turns the state into delayed single-value responses. Throughout, -1 marks a
 * value the action leaves unchanged, and manikin findings are kept as the complement (1 - x) of
 * the numbers in the SimMan string.
 */
using System;
using System.Windows.Forms;
using SimMan.midero_common_scenario_files.Airway;
using System.Globalization;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using ZalrevelWidgetsWPF;
using SimMan.midero_common_scenario_files;

namespace SimMan
{
    public partial class AirwayActionSAPS : ScenarioElement
    {
        /// <summary>
        /// The constructor adds the combo items in this same order, so each member's integer value
        /// equals its item index in presetComboBox, and the handlers cast SelectedIndex to this
        /// enum.
        /// </summary>
        public enum PRESETS
        {
            CUSTOM,
            NORMAL,
            CANNOT_INTUBATE,
            CANNOT_VENTILATE
        }

        /// <summary>
        /// Starts with -1 in all eight positions, so until a preset or an unpack replaces it,
        /// getSimManAttributes writes -1 for each finding and neither writeToUnifiedFormat nor
        /// getSimManIdentification emits anything for them.
        /// </summary>
        private ZalrevelWidgetsWPF.AirwayIssueEventArgs manikinData = new ZalrevelWidgetsWPF.AirwayIssueEventArgs(-1, -1, -1, -1, -1, -1, -1, -1);

        /// <summary>
        /// -1 means not set; unPackSimManAttributes maps a cyanosis value of 1 to 0 and 0 to 1, and
        /// the airway-block strings "0" and "1" to 0 and 1, so any other token keeps the previous
        /// value.
        /// </summary>
        private double cyanosis = -1, airwayblock = -1;
        /// <summary>
        /// Lung resistances on a 0 to 100 scale, -1 when unset; they are filled only while
        /// unpacking and read by writeToUnifiedFormat, not updated by the slider handlers.
        /// </summary>
        private double leftLungResistance = -1;
        private double rightLungResistance = -1;
        /// <summary>
        /// A 0 to 1 level used on the SimJunior paths: the unpack code stores 1, 0.5 or 0, and
        /// writeToUnifiedFormat sends a response only when the value is 0 or more.
        /// </summary>
        private float  stomachDistension = -1;
        /// <summary>
        /// Set only by the SimJunior tokens of UnPackVitalSimAttributes, to 0, 50 or 100;
        /// unPackSimManAttributes declares a local of the same name that hides this field.
        /// </summary>
        private double tongueEdema = -1;
        /// <summary>
        /// Set only by the SimNewB branch of UnPackVitalSimAttributes, from a token capped at 9, or
        /// to 9 when that token is absent.
        /// </summary>
        int brightness = -1; 

        /// <summary>
        /// Null until the SimNewB branch of UnPackVitalSimAttributes reads its third token: 0 gives
        /// true, 1 gives false, and an absent token gives false.
        /// </summary>
        private bool? lPneumo = null;

        /// <summary>
        /// Builds the controls, replaces their placeholder texts with values from
        /// Params.resTranslate, fills the preset list and puts the form in its neutral state:
        /// Custom preset, all three sliders at 3, both Change boxes cleared and both radio groups
        /// on no change.
        /// </summary>
        public AirwayActionSAPS()
        {
            InitializeComponent();
            AdjustLayout();
            this.Text = Params.resTranslate("Airway menu");
            stomachDistensionGroupBox.Text = Params.resTranslate("Stomach distension");
            onRadioButton.Text = Params.resTranslate("On");
            offRadioButton.Text = Params.resTranslate("Off");
            noChangeRadioButton.Text = Params.resTranslate("No change");
            airwayClosedGroupBox.Text = Params.resTranslate("AirwayClosedUnlessHeadIsTilted");
            airwayClosedOn.Text = Params.resTranslate("On");
            airwayClosedOff.Text = Params.resTranslate("Off");
            airwayClosedNoChange.Text = Params.resTranslate("No change");
            presetLabel.Text = Params.resTranslate("Preset:");
            resistanceGroupBox.Text = Params.resTranslate("Resistance");
            resistanceChangeCheckBox.Text = Params.resTranslate("Change");
            complianceGroupBox.Text = Params.resTranslate("Compliance");
            complianceChangeCheckBox.Text = Params.resTranslate("Change");
            delayBeforeActivationLabel.Text = Params.resTranslate("Delay before activation");
            minLabel.Text = Params.resTranslate("minuteText");
            secLabel.Text = Params.resTranslate("sec");

            // Fill options box
            presetComboBox.Items.Add(Params.resTranslate("Custom"));
            // Item order must match PRESETS, because the handlers compare SelectedIndex with the
            // enum values.
            presetComboBox.Items.Add(Params.resTranslate("Normal"));
            presetComboBox.Items.Add(Params.resTranslate("Can't intubate"));
            presetComboBox.Items.Add(Params.resTranslate("Can't ventilate"));

            presetComboBox.SelectedIndex = 0;
            resistanceLeftSlider.Value = 3;
            resistanceRightSlider.Value = 3;
            complianceSlider.Value = 3;
            // Assigning false to a box that is already unchecked raises no CheckedChanged, which
            // is why the two handlers are then called by hand; both ignore their arguments, so
            // null is accepted.
            resistanceChangeCheckBox.Checked = false;
            complianceChangeCheckBox.Checked = false;
            // Call events to update control state
            resistanceChangeCheckBox_CheckedChanged(null, null);
            complianceChangeCheckBox_CheckedChanged(null, null);

            // Radio buttons sharing a group box uncheck each other, so each group ends with
            // exactly this button selected and getSimManAttributes writes -1 for both groups.
            noChangeRadioButton.Checked = true;
            airwayClosedNoChange.Checked = true;

            // Replaces the Name assigned during InitializeComponent.
            this.Name = "AirwayAction";
        }

        /// <summary>
        /// Only stores the incoming values; the presets and UnPackAttributes call it with a null
        /// sender to install new manikin data.
        /// </summary>
        void manikin_AirwayIssueChange(object handler, ZalrevelWidgetsWPF.AirwayIssueEventArgs args)
        {
            manikinData = args;
        }

        /// <summary>
        /// Always false for this action.
        /// </summary>
        public override bool isEventType()
        {
            return false;
        }

        #region Event handlers
        /// <summary>
        /// Applies a preset by setting the Change box, sliders and manikinData, then puts the
        /// selection back. Calling the slider handlers moves the R and L labels, but each handler
        /// also switches the combo to Custom when the index is not Custom; that raises this handler
        /// again with index 0, which matches no case. The last three lines restore the saved index
        /// with the handler detached. Example: choosing Normal (1) ends with Normal shown and both
        /// labels beside the top of their sliders.
        /// </summary>
        private void presetComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Saved before the switch, because the slider handlers called below change
            // SelectedIndex to Custom.
            int i = presetComboBox.SelectedIndex;
            switch (presetComboBox.SelectedIndex)
            {
                // Normal turns resistance editing on with both resistance sliders and the
                // compliance slider at 3 and sets every manikin finding to 0;
                // complianceChangeCheckBox keeps its state, so compliance is written only if that
                // box was already checked.
                case ((int)PRESETS.NORMAL):
                    resistanceChangeCheckBox.Checked = true;
                    resistanceLeftSlider.Value = 3;
                    resistanceRightSlider.Value = 3;
                    complianceSlider.Value = 3;
                    manikinData = new AirwayIssueEventArgs(0, 0, 0, 0, 0, 0, 0, 0);
                    manikin_AirwayIssueChange(null, manikinData);
                    resistanceLeftSlider_ValueChanged(null, null);
                    resistanceRightSlider_ValueChanged(null, null);
                    break;
                // Going by the argument order used in unPackSimManAttributes, the three ones fall
                // on pharyngeal, tongue edema and cervical; resistance stays at 3 on both sides.
                case ((int)PRESETS.CANNOT_INTUBATE):
                    manikinData = new AirwayIssueEventArgs(0, 0, 0, 1, 1, 1, 0, 0);
                    manikin_AirwayIssueChange(null, manikinData);
                    resistanceChangeCheckBox.Checked = true;
                    resistanceLeftSlider.Value = 3;
                    resistanceRightSlider.Value = 3;
                    resistanceLeftSlider_ValueChanged(null, null);
                    resistanceRightSlider_ValueChanged(null, null);
                    break;
                // Same manikin findings as Can't intubate, but both resistance sliders go to 0,
                // the other end of the scale from the remaining presets.
                case ((int)PRESETS.CANNOT_VENTILATE):
                    resistanceChangeCheckBox.Checked = true;
                    resistanceLeftSlider.Value = 0;
                    resistanceRightSlider.Value = 0;
                    resistanceLeftSlider_ValueChanged(null, null);
                    resistanceRightSlider_ValueChanged(null, null);
                    manikinData = new AirwayIssueEventArgs(0, 0, 0, 1, 1, 1, 0, 0);
                    manikin_AirwayIssueChange(null, manikinData);
                    break;
            }
            // Detaching keeps the assignment below from raising this handler and running the
            // switch a second time.
            presetComboBox.SelectedValueChanged -= presetComboBox_SelectedValueChanged;
            presetComboBox.SelectedIndex = i;
            presetComboBox.SelectedValueChanged += presetComboBox_SelectedValueChanged;

        }

        /// <summary>
        /// Moves rLabel beside the slider thumb and switches the preset to Custom, because a
        /// hand-set value no longer matches a preset. Top is slider Top + (Height - 2 ×
        /// SliderBarExtension - 10) × (1 - Value / range) - half the label height +
        /// SliderBarExtension + 5. With Top 37, Height 120, extension 11, a range of 3 and a label
        /// 14 high: Value 3 gives 37 + 0 - 7 + 16 = 46, and Value 0 gives 37 + 88 - 7 + 16 = 134.
        /// </summary>
        private void resistanceRightSlider_ValueChanged(object sender, ScrollEventArgs e)
        {
            // The float cast makes Value / range fractional; integer division would give a factor
            // of 1 for every value below the maximum.
            rLabel.Top = (int)(resistanceRightSlider.Top + (resistanceRightSlider.Height - resistanceRightSlider.SliderBarExtension * 2 - 10) * (1.0 - ((float)resistanceRightSlider.Value / (resistanceRightSlider.Maximum - resistanceRightSlider.Minimum)))  - rLabel.Height / 2 + resistanceRightSlider.SliderBarExtension + 5);
            // Assigning Custom raises presetComboBox_SelectedValueChanged, which has no Custom
            // case and only restores the index.
            if (presetComboBox.SelectedIndex != (int)PRESETS.CUSTOM)
            {
                presetComboBox.SelectedIndex = (int)PRESETS.CUSTOM;
            }
        }

        /// <summary>
        /// Same placement formula and Custom switch as resistanceRightSlider_ValueChanged, using
        /// the left slider's own geometry to move lLabel.
        /// </summary>
        private void resistanceLeftSlider_ValueChanged(object sender, ScrollEventArgs e)
        {
            lLabel.Top = (int)(resistanceLeftSlider.Top + (resistanceLeftSlider.Height - resistanceLeftSlider.SliderBarExtension * 2 - 10) * (1.0 - ((float)resistanceLeftSlider.Value / (resistanceLeftSlider.Maximum - resistanceLeftSlider.Minimum))) - lLabel.Height / 2 + resistanceLeftSlider.SliderBarExtension + 5);
            if (presetComboBox.SelectedIndex != (int)PRESETS.CUSTOM)
            {
                presetComboBox.SelectedIndex = (int)PRESETS.CUSTOM;
            }
        }


        /// <summary>
        /// Enables both resistance sliders and the resistance ruler exactly when the box is
        /// checked; the arguments are not read, so the constructor can call it with nulls.
        /// </summary>
        private void resistanceChangeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            resistanceLeftSlider.Enabled = resistanceChangeCheckBox.Checked;
            resistanceRightSlider.Enabled = resistanceChangeCheckBox.Checked;
            resistanceRuler.Enabled = resistanceChangeCheckBox.Checked;
        }

        /// <summary>
        /// Enables the compliance slider with the box, while the compliance ruler is disabled in
        /// both states, unlike the resistance ruler.
        /// </summary>
        private void complianceChangeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            complianceSlider.Enabled = complianceChangeCheckBox.Checked;
            complianceRuler.Enabled = false;
        }


        #endregion

        #region Extra methods

        /// <summary>
        /// Snaps a 0 to 1 fraction to one of four steps: exactly 0 gives 1, below 0.34 gives 2,
        /// below 0.68 gives 3, anything else gives 4. A negative input such as -1 lands on 2, so
        /// the callers here test for -1 before converting. Example: 0.5 gives 3, and
        /// complianceConverter(3) gives back 0.67.
        /// </summary>
        public int complianceConverter(double comp)
        {
            if (comp == 0)
                return 1;
            else if (comp < 0.34)
                return 2;
            else if (comp < 0.68)
                return 3;
            else
                return 4;
        }

        /// <summary>
        /// Inverse step table: 1, 2 and 3 give 0, 0.33 and 0.67, and every other integer, including
        /// 0 and negatives, gives 1.
        /// </summary>
        public double complianceConverter(int comp)
        {
            if (comp == 1)
                return 0;
            else if (comp == 2)
                return 0.33;
            else if (comp == 3)
                return 0.67;
            else
                return 1;
        }

        /// <summary>
        /// Same four-step snapping as complianceConverter(double), applied to resistance;
        /// unPackSimManAttributes subtracts 1 from the step to get a slider value from 0 to 3.
        /// </summary>
        public int resistanceConverter(double res)
        {
            if (res == 0)
                return 1;
            else if (res < 0.34)
                return 2;
            else if (res < 0.68)
                return 3;
            else
                return 4;
        }

        /// <summary>
        /// Inverse step table for resistance; getSimManAttributes passes the slider value + 1, so
        /// slider 0 writes 0 and slider 3 writes 1.
        /// </summary>
        public double resistanceConverter(int res)
        {
            if (res == 1)
                return 0;
            else if (res == 2)
                return 0.33;
            else if (res == 3)
                return 0.67;
            else
                return 1;
        }
        #endregion

        #region Attributes
        /// <summary>
        /// Parses the SimMan string token by token in the fixed order listed below; each token is
        /// read only if present, so a short string leaves the later controls and fields as they
        /// were. Manikin findings are collected in locals, inverted to 1 - x and installed in
        /// manikinData at the end, while controls and the resistance, cyanosis and airway-block
        /// fields are set as their tokens are read. A parse error shows the exception in a message
        /// box; values set before the failing token stay set.
        /// </summary>
        private void unPackSimManAttributes(string attributes)
        {
            // An empty string returns before anything is reset, so the controls keep their current
            // values; UnPackAttributes still pushes the existing manikinData afterwards.
            if (attributes == "")
                return;

            // trismus; tongue edema; pharyngeal; laryngospasm; cervical; right res; left res; stomach; right pneumo; left pneumo; minutes; seconds; spo2; co2; rate; pulse; cyanosis; airway block; compliance; airway closed; fbao
            SupportClass.Tokenizer st = new SupportClass.Tokenizer(attributes, ";");
            int tmp;
            float tmpFloat;

            // These locals start at 0 rather than -1, so a finding whose token is absent becomes 1
            // - 0 = 1 in manikinData; fbao differs, being set to -1 below when absent.
            float trismus = 0;
            float tongueEdema = 0;
            float pharyngeal = 0;
            float laryngo = 0;
            float cervical = 0;
            float pneumoRight = 0;
            float pneumoLeft = 0;
            float fbao = 0;


            // The resistance branches below check this box again when the file sets a value.
            resistanceChangeCheckBox.Checked = false;

            // Major version of the scenario being loaded; only the stomach token depends on it.
            int version = RuntimeModeController.CurrentScenarioVersionMajor();

            try
            {
                if (st.HasMoreTokens())
                {
                    trismus = floatParser(st.NextToken());
                }
                if (st.HasMoreTokens())
                {
                    // In SimMan modes other than SimJunior and SimMom the token is a fraction;
                    // otherwise it is an integer mapped by NumericToMinMedMax, so 50 becomes 0.5
                    // and stays 0.5 after the inversion below, while 0 becomes 1 and ends as 0.
                    if (RuntimeModeController.IsSimManMode() && RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMJUNIOR && RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMMOM)
                    {
                        tongueEdema = floatParser(st.NextToken());
                    }
                    else
                    {
                        tmp = int.Parse(st.NextToken());
                        tongueEdema = NumericToMinMedMax(tmp);
                    }
                }
                if (st.HasMoreTokens())
                {
                    pharyngeal = floatParser(st.NextToken());
                }
                if (st.HasMoreTokens())
                {
                    laryngo = floatParser(st.NextToken());
                }
                if (st.HasMoreTokens())
                {
                    cervical = floatParser(st.NextToken());
                }
                if (st.HasMoreTokens())
                {
                    // In SimMan mode a -1 token leaves the slider, the Change box and the field
                    // untouched; any other fraction is snapped to a step, which both moves the
                    // slider and sets the field.
                    if (RuntimeModeController.IsSimManMode())
                    {
                        tmpFloat = floatParser(st.NextToken());
                        if (tmpFloat != -1)
                        {
                            // The -1 + 1 cancels, so the field is 100 minus the snapped fraction
                            // in percent. Token 0 snaps to step 1, giving slider 0 and field 100;
                            // token 1 snaps to step 4, giving slider 3 and field 0.
                            rightLungResistance = (int)(100 - 100 * resistanceConverter(resistanceConverter((double)tmpFloat) - 1 + 1));
                            resistanceChangeCheckBox.Checked = true;
                            resistanceRightSlider.Value = resistanceConverter((double)tmpFloat) - 1;
                        }
                    }
                    else
                    {
                        // Outside SimMan mode the token is read as an integer resistance;
                        // int.Parse throws on a fraction such as 0.5, which ends the parse in the
                        // catch below.
                        rightLungResistance = int.Parse(st.NextToken());
                    }
                }
                if (st.HasMoreTokens())
                {
                    if (RuntimeModeController.IsSimManMode())
                    {
                        tmpFloat = floatParser(st.NextToken());
                        if (tmpFloat != -1)
                        {
                            // Same conversion as the right side, applied to the left slider and
                            // left field.
                            leftLungResistance = (int)(100 - 100 * resistanceConverter(resistanceConverter((double)tmpFloat) - 1 + 1));
                            resistanceChangeCheckBox.Checked = true;
                            resistanceLeftSlider.Value = resistanceConverter((double)tmpFloat) - 1;
                        }
                    }
                    else
                    {
                        leftLungResistance = int.Parse(st.NextToken());
                    }
                }
                if (st.HasMoreTokens())
                {
                    // The stomach token is an integer in every mode; SimJunior keeps it as a 0 to
                    // 1 level in stomachDistension, SimMom ignores it, and the other modes show it
                    // in the radio group.
                    tmp = int.Parse(st.NextToken());

                    if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR)
                        stomachDistension = NumericToMinMedMax(tmp);
                    else if (RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMMOM)
                    {
                        // Attribute values have changed for 3G. Convert from old: (-1=NA, 0=OFF, 1=ON) to new: (-1=NA, 0=ON, 1=OFF)
                        if (version < 3)
                        {
                            // Only 0 and 1 swap; -1 and any other number pass through unchanged.
                            if (tmp == 0)
                                tmp = 1;
                            else if (tmp == 1)
                                tmp = 0;
                        }
                        // A value other than -1, 0 or 1 sets all three to false, leaving no button
                        // selected.
                        noChangeRadioButton.Checked = (tmp == -1);
                        onRadioButton.Checked = (tmp == 0);
                        offRadioButton.Checked = (tmp == 1);
                    }
                }
                if (st.HasMoreTokens())
                {
                    pneumoRight = floatParser(st.NextToken());
                }
                if (st.HasMoreTokens())
                {
                    pneumoLeft = floatParser(st.NextToken());
                }
                // NumericUpDown.Value throws ArgumentOutOfRangeException for numbers outside 0 to
                // 9 minutes or 0 to 59 seconds, which the catch below reports.
                if (st.HasMoreTokens())
                {
                    tmp = int.Parse(st.NextToken());
                    minUpDown.Value = tmp;
                }
                if (st.HasMoreTokens())
                {
                    tmp = int.Parse(st.NextToken());
                    secUpDown.Value = tmp;
                }
                // The next four tokens are parsed only to move past them; tmpFloat is overwritten
                // each time, but a token that fails to parse still ends the method in the catch.
                if (st.HasMoreTokens())
                {
                    tmpFloat = floatParser(st.NextToken());
                }
                if (st.HasMoreTokens())
                {
                    tmpFloat = floatParser(st.NextToken());
                }
                if (st.HasMoreTokens())
                {
                    tmpFloat = floatParser(st.NextToken());
                }
                if (st.HasMoreTokens())
                {
                    tmpFloat = floatParser(st.NextToken());
                }
                // Cyanosis is stored inverted: 1 in the string becomes 0 here and 0 becomes 1; any
                // other integer keeps the field as it was.
                if (st.HasMoreTokens())
                {
                    tmp = int.Parse(st.NextToken());
                    if (tmp == 1)
                    {
                        cyanosis = 0;
                    }
                    else if (tmp == 0)
                    {
                        cyanosis = 1;
                    }
                }
                // Only the exact strings "0" and "1" change airwayblock; "-1" and anything else
                // keep the current value.
                if (st.HasMoreTokens())
                {
                    string s = st.NextToken();
                    if( s.Equals("0"))
                        airwayblock = 0;
                    else if (s.Equals("1"))
                        airwayblock = 1;

                }

                // A -1 compliance token clears the Change box; otherwise SimMan mode stores 4
                // minus the snapped step, so 1 gives slider 0 and 0 gives slider 3, which
                // getSimManAttributes turns back into the same numbers by writing
                // complianceConverter(4 - slider).
                if (st.HasMoreTokens())
                {
                    if (RuntimeModeController.IsSimManMode())
                    {
                        tmpFloat = floatParser(st.NextToken());
                        if (tmpFloat == -1)
                        {
                            complianceChangeCheckBox.Checked = false;
                        }
                        else
                        {
                            complianceChangeCheckBox.Checked = true;
                            complianceSlider.Value = (int)(4 - complianceConverter(tmpFloat));
                        }
                    }
                    else
                    {
                        // Other modes read an integer: 0 moves the slider to 0 and any other value
                        // besides -1 moves it to 3.
                        tmp = int.Parse(st.NextToken());
                        if (tmp == -1)
                        {
                            complianceChangeCheckBox.Checked = false;
                        }
                        else
                        {
                            complianceChangeCheckBox.Checked = true;
                            complianceSlider.Value = (tmp == 0 ? 0 : 3);
                        }
                    }
                }
                // Only 3G scenarios carry the airway-closed and fbao tokens; for other scenarios
                // both are taken as -1, so the airway-closed group goes to no change.
                if (ScenEdit.CurrentInstance.Was3GScenario)
                {
                    if(st.HasMoreTokens())
                        tmp = int.Parse(st.NextToken());
                    else
                    {
                        Params.log("Airway Action: File had some unexpected format. 'Airway closed unless head is tilted' setting not found! Setting value 'no change'.");
                        tmp = -1;
                    }
                    if (st.HasMoreTokens())
                        fbao = floatParser(st.NextToken());
                    else
                        fbao = (float)-1;
                }
                else
                {
                    tmp = -1;
                    fbao = (float)-1;
                }
                // Same -1, 0, 1 mapping as the stomach group: no change, on, off.
                airwayClosedNoChange.Checked = (tmp == -1);
                airwayClosedOn.Checked = (tmp == 0);
                airwayClosedOff.Checked = (tmp == 1);

                // String values are complements of the stored manikin values, and
                // getSimManAttributes applies the same 1 - x on the way out, so a 1 read here is
                // stored as 0 and written back as 1. The -1 marker passes through untouched.
                if (tongueEdema != -1)
                    tongueEdema = 1 - tongueEdema;
                if (pharyngeal != -1)
                    pharyngeal = 1 - pharyngeal;
                if (laryngo != -1)
                    laryngo = 1 - laryngo;
                if (cervical != -1)
                    cervical = 1 - cervical;
                if (pneumoLeft != -1)
                    pneumoLeft = 1 - pneumoLeft;
                if (pneumoRight != -1)
                    pneumoRight = 1 - pneumoRight;
                if (trismus != -1)
                    trismus = 1 - trismus;
                if (fbao != -1)
                    fbao = 1 - fbao;


                // manikinData is replaced only after every token has parsed, so a failure above
                // leaves the earlier manikin data in place.
                manikinData = new AirwayIssueEventArgs((double)pneumoLeft, (double)pneumoRight, (double)laryngo, (double)pharyngeal, (double)tongueEdema, (double)cervical, (double)trismus, (double)fbao);

            }
            catch (Exception ex)
            {
                // The error is shown rather than rethrown, so UnPackAttributes carries on and
                // pushes manikinData.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Unpack attribute string into the action's values. 
        /// </summary>
        public void UnPackVitalSimAttributes(string attributes)
        {
            // Null is treated as empty, and a string with no tokens returns without changing
            // anything. The branch depends on the running mode: SimNewB reads up to five
            // positional tokens, SimJunior scans every token for letter codes, and every other
            // mode compares the whole string with single codes.
            const int lowNormalHigh = 2;
            const int noNormalHigh = 3;
            RuntimeModeController.RuntimeMode mode = RuntimeModeController.GetRunningMode();
            // Upper bound passed to extractValueForControlUpdate; it is 3 whenever the SimNewB
            // branch below reads it.
            int valueRange = mode == RuntimeModeController.RuntimeMode.SIMNEWB ? noNormalHigh : lowNormalHigh;

            if (attributes == null)
                attributes = string.Empty;

            SupportClass.Tokenizer tok = new SupportClass.Tokenizer(attributes, ";");
            if (tok.Count == 0)
            {
                return;
            }

            if (mode == RuntimeModeController.RuntimeMode.SIMNEWB)
            {

                if (tok.HasMoreTokens())
                {
                    double leftLungRes = -1;
                    // Tokens 0, 1 and 2 give 0, 50 and 100; 3, a dash, non-numeric text, anything
                    // above 3 and negative numbers match no case and leave -1, which
                    // writeToUnifiedFormat skips. An absent token sets 0 instead.
                    switch (extractValueForControlUpdate(tok.NextToken(), valueRange))
                    {
                        case 0:
                            leftLungRes = 0;
                            break;
                        case 1:
                            leftLungRes = 50;
                            break;
                        case 2:
                            leftLungRes = 100;
                            break;
                    }
                    this.leftLungResistance = leftLungRes;
                }
                else
                    this.leftLungResistance = 0;

                if (tok.HasMoreTokens())
                {
                    double rightLungRes = -1;
                    switch (extractValueForControlUpdate(tok.NextToken(), valueRange))
                    {
                        case 0:
                            rightLungRes = 0;
                            break;
                        case 1:
                            rightLungRes = 50;
                            break;
                        case 2:
                            rightLungRes = 100;
                            break;
                    }
                    this.rightLungResistance = rightLungRes;
                }
                else
                    this.rightLungResistance = 0;

                if (tok.HasMoreTokens())
                {
                    // This token uses the bound 2: 0 gives true and 1 gives false, while 2, a dash
                    // or unreadable text match no case and leave lPneumo as it was.
                    switch (extractValueForControlUpdate(tok.NextToken(), lowNormalHigh))
                    {
                        case 0:
                            this.lPneumo = true;
                            break;
                        case 1:
                            this.lPneumo = false;
                            break;
                    }
                }
                else
                    this.lPneumo = false;

                if (tok.HasMoreTokens())
                {
                    // Cyanosis 0 or 1 is taken as it stands here, unlike the inverted SimMan
                    // mapping; other values leave it unchanged and an absent token gives 0.
                    switch (extractValueForControlUpdate(tok.NextToken(), lowNormalHigh))
                    {
                        case 0:
                            this.cyanosis = 0;
                            break;
                        case 1:
                            this.cyanosis = 1;
                            break;
                    }
                }

                else
                    this.cyanosis = 0;

                // Capped at 9 by extractValueForControlUpdate and 9 when absent; negative numbers
                // pass through unchanged.
                if (tok.HasMoreTokens())
                    brightness = extractValueForControlUpdate(tok.NextToken(), 9);
                else
                    brightness = 9;
            }

            else
                if (mode == RuntimeModeController.RuntimeMode.SIMJUNIOR)
                {
                    // Each token is tested in turn against the codes, and a later token overrides
                    // an earlier one: "X;a" ends with right 0 and left 100.
                    while (tok.HasMoreTokens())
                    {
                        string val = tok.NextToken();
                        if (val.Equals("X"))
                        {
                            this.rightLungResistance = 0;
                            this.leftLungResistance = 0;
                        }
                        else
                            if (val.Equals("x"))
                            {
                                this.rightLungResistance = 100;
                                this.leftLungResistance = 100;
                            }
                            else
                                if (val.Equals("A"))
                                {
                                    this.leftLungResistance = 0;
                                }
                                else
                                    if (val.Equals("a"))
                                    {
                                        this.leftLungResistance = 100;
                                    }
                                    else
                                        if (val.Equals("B"))
                                        {
                                            this.rightLungResistance = 0;
                                        }
                                        else
                                            if (val.Equals("b"))
                                            {
                                                this.rightLungResistance = 100;
                                            }
                                            else
                                                if (val.Contains("TOST,") && val.Length > 5)
                                                {
                                                    // The level digit is the character at index 5, which
                                                    // follows the comma only when the token starts with
                                                    // the prefix, since Contains matches anywhere.
                                                    // Digits 0, 1 and 2 give tongue edema 0, 50 and 100;
                                                    // 3 passes the range check but has no case, so
                                                    // nothing changes.
                                                    int res = val[5] - '0';
                                                    if (res >= 0 && res <= 3)
                                                    {
                                                        switch (res)
                                                        {
                                                            case 0:
                                                                tongueEdema = 0;
                                                                break;
                                                            case 1:
                                                                tongueEdema = 50;
                                                                break;
                                                            case 2:
                                                                tongueEdema = 100;
                                                                break;
                                                        }
                                                    }
                                                }
                                                else
                                                    if (val.Contains("STOM,") && val.Length > 5)
                                                    {
                                                        // Same digit rule for the stomach, but reversed: 0
                                                        // gives 1, 1 gives 0.5 and 2 gives 0, which
                                                        // writeToUnifiedFormat later sends as no, partly and
                                                        // forced distension.
                                                        int res = val[5] - '0';
                                                        if (res >= 0 && res <= 3)
                                                        {
                                                            switch (res)
                                                            {
                                                                case 0:
                                                                    stomachDistension = 1;
                                                                    break;
                                                                case 1:
                                                                    stomachDistension = 0.5f;
                                                                    break;
                                                                case 2:
                                                                    stomachDistension = 0;
                                                                    break;
                                                            }
                                                        }
                                                    }
                    }
                }
                else
                {
                    // Other modes treat the whole string as one code: the same letter codes as
                    // SimJunior, plus "1" (right 100, left 0), "2" (right 0, left 100) and "-"
                    // (both 100); any other string changes nothing.
                    if (attributes.Equals("X"))
                    {
                        rightLungResistance = 0;
                        leftLungResistance = 0;
                    }
                    else if (attributes.Equals("x"))
                    {
                        rightLungResistance = 100;
                        leftLungResistance = 100;
                    }
                    else if (attributes.Equals("A"))
                    {
                        leftLungResistance = 0;
                    }
                    else if (attributes.Equals("a"))
                    {
                        leftLungResistance = 100;
                    }
                    else if (attributes.Equals("B"))
                    {
                        rightLungResistance = 0;
                    }
                    else if (attributes.Equals("b"))
                    {
                        rightLungResistance = 100;
                    }
                    else if (attributes.Equals("1"))
                    {
                        rightLungResistance = 100;
                        leftLungResistance = 0;
                    }
                    else if (attributes.Equals("2"))
                    {
                        rightLungResistance = 0;
                        leftLungResistance = 100;
                    }
                    else if (attributes.Equals("-"))
                    {
                        rightLungResistance = 100;
                        leftLungResistance = 100;
                    }
                }
        }


        /// <summary>
        /// Returns an integer not above max: "-" and non-numeric text give max, and larger numbers
        /// are logged and clipped to max. With max 3, "2" gives 2, "7" gives 3 and "-" gives 3.
        /// Negative numbers come back unchanged, and a number too large for Int32 raises
        /// OverflowException, which this method does not catch.
        /// </summary>
        private int extractValueForControlUpdate(String input, int max)
        {
            if (input.Equals("-"))
            {
                return max;
            }

            int test;
            try
            {
                test = Int32.Parse(input);
            }
            catch (FormatException f)
            {
                Unified.log(Unified.LogCategoryEnum.OtherError, "extractValueForControlUpdate() " + f);
                test = max;
            }
            if (test > max)
            {
                Unified.log(Unified.LogCategoryEnum.Conversion, "extractValueForControlUpdate() - value out of range");
                test = max;
            }
            return test;
        }


        private float floatParser(String str)
        {
            // Both separators are mapped to the current culture's decimal separator before
            // float.Parse, which also uses the current culture, so "0.5" and "0,5" both read as
            // 0.5; this accepts floats that getSimManAttributes formatted under either kind of
            // culture.
            str = str.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            str = str.Replace(",", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            // fix to avoid problems when used on both russian and english-anglish windows
            return (float.Parse(str));
        }


        /// <summary>
        /// Null becomes empty, VitalSim mode uses the VitalSim parser and every other mode the
        /// SimMan parser; manikinData is then handed to manikin_AirwayIssueChange, which stores it
        /// again.
        /// </summary>
        public override void UnPackAttributes(string attributes)
        {
            if (attributes == null)
                attributes = "";
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM) 
            { 
                UnPackVitalSimAttributes(attributes); 
            } 
            else 
            { 
                unPackSimManAttributes(attributes); 
            } 
            manikin_AirwayIssueChange(null, manikinData);
        }

        /// <summary>
        /// Builds the string unPackSimManAttributes reads: 21 semicolon-separated values and a
        /// trailing semicolon when one airway-closed button is selected. Manikin findings are
        /// inverted to 1 - x unless -1, resistance and compliance come from the sliders when their
        /// Change box is checked and are -1 otherwise, and both radio groups write 0 for on, 1 for
        /// off, -1 for no change. Floats are appended with current-culture formatting, so the
        /// decimal separator may be a comma.
        /// </summary>
        private string getSimManAttributes()
        {
            string attributes = "";
            float tongueEdemaTmp = 0;
            float pharyngealTmp = 0;
            float laryngoTmp = 0;
            float cervicalTmp = 0;
            float trismusTmp = 0;
            float pneumoRTmp = 0;
            float pneumoLTmp = 0;
            float fbaoTmp = 0;

            trismusTmp = (float)manikinData.trismus;
            tongueEdemaTmp = (float)manikinData.tongueEdema;
            pharyngealTmp = (float)manikinData.pharyngeal;
            laryngoTmp = (float)manikinData.laryngospasm;
            cervicalTmp = (float)manikinData.cervical;
            pneumoRTmp = (float)manikinData.pneumoRight;
            pneumoLTmp = (float)manikinData.pneumoLeft;
            fbaoTmp = (float)manikinData.fbao;
            if (pneumoLTmp != -1)
            {
                pneumoLTmp = 1 - pneumoLTmp;
            }
            if (pneumoRTmp != -1)
            {
                pneumoRTmp = 1 - pneumoRTmp;
            }
            if (laryngoTmp != -1)
            {
                laryngoTmp = 1 - laryngoTmp;
            }
            if (pharyngealTmp != -1)
            {
                pharyngealTmp = 1 - pharyngealTmp;
            }
            if (tongueEdemaTmp != -1)
            {
                tongueEdemaTmp = 1 - tongueEdemaTmp;
            }
            if (cervicalTmp != -1)
            {
                cervicalTmp = 1 - cervicalTmp;
            }
            if (trismusTmp != -1)
            {
                trismusTmp = 1 - trismusTmp;
            }
            if (fbaoTmp != -1)
            {
                fbaoTmp = 1 - fbaoTmp;
            }
            attributes += trismusTmp;
            attributes += ";" + tongueEdemaTmp;
            attributes += ";" + pharyngealTmp;
            attributes += ";" + laryngoTmp;
            attributes += ";" + cervicalTmp;

            // Slider 0 to 3 becomes step 1 to 4 and then a fraction: 0 writes 0, 1 writes 0.33, 2
            // writes 0.67, 3 writes 1, and reading back snaps each fraction to the same slider
            // value.
            if (resistanceChangeCheckBox.Checked)
                attributes += ";" + resistanceConverter(resistanceRightSlider.Value + 1);
            else
                attributes += ";-1";
            if (resistanceChangeCheckBox.Checked)
                attributes += ";" + resistanceConverter(resistanceLeftSlider.Value + 1);
            else
                attributes += ";-1";

            // Uses the 3G encoding (0 on, 1 off), which unPackSimManAttributes expects when the
            // scenario major version is 3 or more.
            if (onRadioButton.Checked)
                attributes += ";0";
            else if (offRadioButton.Checked)
                attributes += ";1";
            else
                attributes += ";-1";

            attributes += ";" + pneumoRTmp;
            attributes += ";" + pneumoLTmp;
            attributes += ";" + minUpDown.Value.ToString() + ";" + secUpDown.Value.ToString();
            attributes += ";-1"; // spo2
            attributes += ";-1"; // co2            
            attributes += ";-1"; // rate
            attributes += ";-1"; // pulse
            // Cyanosis and airway block are always -1 here, so reloading this string through
            // unPackSimManAttributes leaves those two fields unchanged.
            attributes += ";-1"; // cyanosis
            attributes += ";-1"; // airway block
            // Slider 0 writes 1 and slider 3 writes 0, and unPackSimManAttributes maps each back
            // to the same slider position.
            if (complianceChangeCheckBox.Checked)
                attributes += ";" + complianceConverter(4 - complianceSlider.Value);
            else
                attributes += ";-1";

            // Airway closed unless head is tilted:
            if (airwayClosedNoChange.Checked)
                attributes += ";-1";
            else if (airwayClosedOn.Checked)
                attributes += ";0";
            else if (airwayClosedOff.Checked)
                attributes += ";1";

            attributes += ";" + fbaoTmp;
            attributes += ";";

            return attributes;
        }

        /// <summary>
        /// Always the SimMan format, whatever mode is running; setAttributes stores this string for
        /// onCancel.
        /// </summary>
        public override string getAttributes()
        {
            return getSimManAttributes();
        }

        /// <summary>
        /// Adds one delayed single-value response for each setting the action changes; settings at
        /// -1 or on no change add nothing. Some response ids have two sources: lung resistance can
        /// come from the resistance fields or the pneumothorax values, and airway closed from the
        /// radio group or airwayblock, with the conditions picking one source for each.
        /// </summary>
        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            // Get response handling delay:
            uint delay = Convert.ToUInt32(60 * minUpDown.Value + secUpDown.Value);

            // The delay is 60 × minutes + seconds, from 0 to 599 given the up-down limits; 2 min
            // 30 s gives 150. On/off findings send true only when the stored value is exactly 1,
            // so 0.5 sends false.
            if (manikinData.trismus != -1)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_trismus);
                response.NewValue = Unified.toUnifiedString(manikinData.trismus == 1);
                response.Delay_Seconds = delay;
            }

            if (manikinData.tongueEdema != -1)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_tongueEdema);
                // Thresholds 0.25 and 0.75 give 0, 50 or 100; for example 0.5 sends 50 and 0.8
                // sends 100.
                if (manikinData.tongueEdema < 0.25)
                    response.NewValue = Unified.toUnifiedString(0);
                else if (manikinData.tongueEdema < 0.75)
                    response.NewValue = Unified.toUnifiedString(50);
                else
                    response.NewValue = Unified.toUnifiedString(100);
                response.Delay_Seconds = delay;
            }

            if (manikinData.pharyngeal != -1)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_pharyngeal);
                response.NewValue = Unified.toUnifiedString(manikinData.pharyngeal == 1);
                response.Delay_Seconds = delay;
            }

            if (manikinData.laryngospasm != -1)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_laryngospasm);
                response.NewValue = Unified.toUnifiedString(manikinData.laryngospasm == 1);
                response.Delay_Seconds = delay;
            }

            if (manikinData.cervical != -1)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                // The cervical finding is sent under the Airway_capillaryRefillMax id.
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_capillaryRefillMax);
                response.NewValue = Unified.toUnifiedString(manikinData.cervical == 1);
                response.Delay_Seconds = delay;
            }

            if (rightLungResistance != -1)
            {
                // Skipped only in SimMan mode for a non-3G scenario with a right pneumothorax
                // value set; the pneumothorax block below then sends the right resistance as 100
                // or 0, so exactly one right-resistance response is produced.
                if (manikinData.pneumoRight == -1 || RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMMAN || (ScenEdit.Get().Was3GScenario))
                {
                    SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                    response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_rightLungResistance);
                    response.NewValue = Unified.toUnifiedString((int)rightLungResistance);
                    response.Delay_Seconds = delay;
                }
            }

            if (leftLungResistance != -1)
            {
                // && binds tighter than ||, so the field is sent when there is no left
                // pneumothorax value, or when the mode is neither SimBaby nor SimMan with a non-3G
                // scenario; the left pneumothorax block uses the opposite condition, so exactly
                // one of the two sends left resistance.
                if (manikinData.pneumoLeft == -1 || (RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMMAN || ScenEdit.Get().Was3GScenario) && RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMBABY)
                {
                    SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                    response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_leftLungResistance);
                    response.NewValue = Unified.toUnifiedString((int)leftLungResistance);
                    response.Delay_Seconds = delay;
                }
            }

            // SimJunior sends the stomachDistension level: above 0.75 is no distension, above 0.25
            // partly, else forced, so 0.5 sends partly and -1 sends nothing. SimMom sends no
            // stomach response, and the other modes follow the radio group, with no change sending
            // nothing.
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR)
            {
                if (stomachDistension >= 0)
                {
                    SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                    response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_stomach);

                    if (stomachDistension > 0.75)
                        response.NewValue = Unified.toUnifiedString(StomachDistentionEnum.NO);
                    else if (stomachDistension > 0.25)
                        response.NewValue = Unified.toUnifiedString(StomachDistentionEnum.PARTLY);
                    else
                        response.NewValue = Unified.toUnifiedString(StomachDistentionEnum.FORCED);

                    response.Delay_Seconds = delay;
                }
            }
            else if (RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMMOM)
            {
                if (onRadioButton.Checked)
                {
                    SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                    response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_stomach);
                    response.NewValue = Unified.toUnifiedString(StomachDistentionEnum.PARTLY);
                    response.Delay_Seconds = delay;
                }
                else if (offRadioButton.Checked)
                {
                    SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                    response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_stomach);
                    response.NewValue = Unified.toUnifiedString(StomachDistentionEnum.NO);
                    response.Delay_Seconds = delay;
                }
            }

            // A value of exactly 1 sends bilateral; any other value besides -1 sends none.
            if (manikinData.pneumoRight != -1)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_rightPneumothorax);
                response.NewValue = Unified.toUnifiedString(manikinData.pneumoRight == 1 ? PneumothoraxEnum.BILATERAL : PneumothoraxEnum.NONE);
                response.Delay_Seconds = delay;

                // Right pneumothorax attribute also has impact on right-side lung resitance.
                if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMMAN && !ScenEdit.Get().Was3GScenario)
                {
                    SingleValueResponseType rrResponse = Unified.getSingleValueResponse(responseGroup);
                    rrResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_rightLungResistance);
                    rrResponse.NewValue = Unified.toUnifiedString(manikinData.pneumoRight == 1 ? 100 : 0);
                    rrResponse.Delay_Seconds = delay;
                }
            }

            if (manikinData.pneumoLeft != -1)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_leftPneumothorax);
                response.NewValue = Unified.toUnifiedString(manikinData.pneumoLeft == 1 ? PneumothoraxEnum.BILATERAL : PneumothoraxEnum.NONE);
                response.Delay_Seconds = delay;

                // Left pneumothorax attribute also has impact on left side lung resistance.
                if (((RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMMAN && !ScenEdit.Get().Was3GScenario) || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY))
                {
                    SingleValueResponseType lrResponse = Unified.getSingleValueResponse(responseGroup);
                    lrResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_leftLungResistance);
                    lrResponse.NewValue = Unified.toUnifiedString(manikinData.pneumoLeft == 1 ? 100 : 0);
                    lrResponse.Delay_Seconds = delay;
                }
            }

            // Sends 100 × complianceConverter(slider + 1) as an integer: slider 0 sends 0 and
            // slider 3 sends 100.
            if (complianceChangeCheckBox.Checked)
            {
                String complianceSliderValue = Unified.toUnifiedString((int)(100 * complianceConverter(complianceSlider.Value + 1)));
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_lungCompliance);
                response.NewValue = complianceSliderValue;
                response.Delay_Seconds = delay;
            }

            if (manikinData.fbao != -1)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_airwayBlock);
                response.NewValue = Unified.toUnifiedString(manikinData.fbao == 1);
                response.Delay_Seconds = delay;
            }

            // Cyanosis 1 sends spo2 0; cyanosis 0 sends 80, or 88 in SimBaby and SimNewB.
            if (cyanosis != -1)
            {
                int sats = 80; // default
                switch (RuntimeModeController.GetRunningMode())
                {
                    case RuntimeModeController.RuntimeMode.SIMBABY:
                        sats = 88;
                        break;
                    case RuntimeModeController.RuntimeMode.SIMNEWB:
                        sats = 88;
                        break;
                }

                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Circulation_spo2);
                response.NewValue = Unified.toUnifiedString(cyanosis == 1 ? 0 : sats);
                response.Delay_Seconds = delay;
            }

            // Airway closed unless head is tilted:
            if (airwayClosedOn.Checked)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_airwayClosed);
                response.NewValue = Unified.toUnifiedString(true);
                response.Delay_Seconds = delay;
            }
            else if (airwayClosedOff.Checked)
            {
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_airwayClosed);
                response.NewValue = Unified.toUnifiedString(false);
                response.Delay_Seconds = delay;
            }
            else if (airwayblock != -1)
            {
                // Reached only when the group is on no change: airwayblock 1 sends false and 0
                // sends true.
                SingleValueResponseType response = Unified.getSingleValueResponse(responseGroup);
                response.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Airway_airwayClosed);
                response.NewValue = Unified.toUnifiedString(!(airwayblock == 1));
                response.Delay_Seconds = delay;
            }
        }

        /// <summary>
        /// A single space for this action.
        /// </summary>
        public override string getAssociatedCode()
        {
            return " ";
        }
        #endregion


        #region ScenarioElement interface
        /// <summary>
        /// Builds the summary: a header, then one "name: value" segment for each changed setting,
        /// each ending in " §  ". With no segments the text is cleared; otherwise the end of the
        /// last separator is cut and a zero-padded delay is added when not zero, so 2 min 5 s shows
        /// "02" and "05". The airway-closed part is added after that check, so it can appear even
        /// when the rest was cleared.
        /// </summary>
        private string getSimManIdentification()
        {
            string identification = Params.resTranslate("airwayActionText") + "§  ";
            string action = "";

            if (manikinData.trismus != -1)
            {
                action = "";
                if (manikinData.trismus == 1)
                {
                    action = Params.resTranslate("On");
                }
                else
                {
                    action = Params.resTranslate("Off");
                }
                identification += Params.resTranslate("trismusActionText") + ": " + action + " §  ";
            }
            if (manikinData.tongueEdema != -1)
            {
                action = "";
                // Above 0 up to 0.5 shows Half, above 0.5 up to 1 shows Max, and 0 or any other
                // value shows the normal text.
                if (manikinData.tongueEdema > 0 && manikinData.tongueEdema <= 0.5)
                {
                    action = Params.resTranslate("Half");
                }
                else if (manikinData.tongueEdema > 0 && manikinData.tongueEdema <= 1)
                {
                    action = Params.resTranslate("Max");
                }
                else
                {
                    action = Params.resTranslate("NormalText");
                }
                identification += Params.resTranslate("tongueActionText") + ": " + action + " §  ";
            }
            if (manikinData.pharyngeal != -1)
            {
                action = "";
                if (manikinData.pharyngeal == 1)
                {
                    action = Params.resTranslate("On");
                }
                else
                {
                    action = Params.resTranslate("Off");
                }
                identification += Params.resTranslate("pharyngealActionText") + ": " + action + " §  ";
            }
            if (manikinData.cervical != -1)
            {
                action = "";
                if (manikinData.cervical == 1)
                {
                    action = Params.resTranslate("On");
                }
                else
                {
                    action = Params.resTranslate("Off");
                }
                identification += Params.resTranslate("decreasedCRMActionText") + ": " + action + " §  ";
            }
            if (manikinData.laryngospasm != -1)
            {
                action = "";
                if (manikinData.laryngospasm == 1)
                {
                    action = Params.resTranslate("On");
                }
                else
                {
                    action = Params.resTranslate("Off");
                }
                identification += Params.resTranslate("laryngoActionText") + ": " + action + " §  ";
            }
            if (manikinData.pneumoLeft != -1)
            {
                action = "";
                if (manikinData.pneumoLeft == 1)
                {
                    action = Params.resTranslate("pneumothoraxText");
                }
                else
                {
                    action = Params.resTranslate("NormalText");
                }
                identification += Params.resTranslate("leftPneumoActionText") + ": " + action + " §  ";
            }
            if (manikinData.pneumoRight != -1)
            {
                action = "";
                if (manikinData.pneumoRight == 1)
                {
                    action = Params.resTranslate("pneumothoraxText");
                }
                else
                {
                    action = Params.resTranslate("NormalText");
                }
                identification += Params.resTranslate("rightPneumoActionText") + ": " + action + " §  ";
            }
            if (manikinData.fbao != -1)
            {
                action = "";
                if (manikinData.fbao == 1)
                {
                    action = Params.resTranslate("On");
                }
                else
                {
                    action = Params.resTranslate("Off");
                }
                identification += Params.resTranslate("fbaoActionText") + ": " + action + " §  ";
            }
            // Added when on or off is selected; if no button in the group is selected the segment
            // is still added with an empty value.
            if (!noChangeRadioButton.Checked)
            {
                action = "";
                if (onRadioButton.Checked)
                {
                    action = Params.resTranslate("Enabled");
                }
                else if (offRadioButton.Checked)
                {
                    action = Params.resTranslate("Disabled");
                }
                identification += Params.resTranslate("stomachActionText") + ": " + action + " §  ";
            }
            // Resistance is shown as 3 - slider, so slider 3 shows 0 and slider 0 shows 3;
            // compliance below is shown as slider - 3, giving 0 for slider 3 and -3 for slider 0.
            if (resistanceChangeCheckBox.Checked)
            {
                identification += Params.resTranslate("Left lung resistance") + ": " + (3 - resistanceLeftSlider.Value).ToString() + " §  ";
                identification += Params.resTranslate("Right lung resistance") + ": " + (3 - resistanceRightSlider.Value).ToString() + " §  ";
            }
            if (complianceChangeCheckBox.Checked)
            {
                identification += Params.resTranslate("Lung compliance") + ": " + (complianceSlider.Value - 3).ToString() + " §  ";
            }
            // The text still ends with the header only when no segment was added.
            if (identification.EndsWith(Params.resTranslate("airwayActionText") + "§  "))
            {
                identification = "";
            }
            else
            {
                // Each segment ends in space, §, space, space; cutting three characters leaves the
                // space after the last value.
                identification = identification.Substring(0, identification.Length - 3);
                if (minUpDown.Value != 0 || secUpDown.Value != 0)
                {
                    identification += "§  " + Params.resTranslate("delayActionText") + ": ";
                    if (minUpDown.Value < 10)
                    {
                        identification += "0";
                    }
                    identification += minUpDown.Value.ToString() + " " + Params.resTranslate("minuteText") + " ";
                    if (secUpDown.Value < 10)
                    {
                        identification += "0";
                    }
                    identification += secUpDown.Value.ToString() + " " + Params.resTranslate("secText");
                }
            }
            // Airway closed unless head is tilted:
            if (airwayClosedOn.Checked)
                identification += "§ " + Params.resTranslate("AirwayClosedUnlessHeadIsTilted") + ": On";
            else if (airwayClosedOff.Checked)
                identification += "§ " + Params.resTranslate("AirwayClosedUnlessHeadIsTilted") + ": Off";

            return identification;
        }


        public override string getIdentification()
        {
            return getSimManIdentification();
        }

        /// <summary>
        /// Reloads the form from theCancelAttributes, the string setAttributes took from
        /// getAttributes.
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
        /// Forwards to the base Dispose.
        /// </summary>
        public void dispose()
        {
            base.Dispose();
        }


        /// <summary>
        /// Whatever state the form holds when this runs is what onCancel later restores.
        /// </summary>
        public override void setAttributes()
        {
            theCancelAttributes = getAttributes();
        }
        #endregion


        #region Converters
        /// <summary>
        /// Maps 0, 50 and 100 to 1, 0.5 and 0, in reverse order, and every other number to the -1
        /// marker.
        /// </summary>
        private float NumericToMinMedMax(int _numericValue)
        {
            switch (_numericValue)
            {
                case (0): return (float)1.0;
                case (50): return (float)0.5;
                case (100): return (float)0.0;
                default: return (float)-1.0;
            }
        }


        /// <summary>
        /// Passes 0, 1 and -1 through and maps every other integer to -1.
        /// </summary>
        private int NumericToOnOff(int _numericValue)
        {
            switch (_numericValue)
            {
                case (0): return 0;
                case (1): return 1;
                case (-1): return -1;
                default: return -1;
            }
        }
        #endregion
    }
}
