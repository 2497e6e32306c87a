/*
 * Holds the airway action's settings in a set of multi-state popups and converts them three ways:
 * to and from a semicolon-separated attribute string, into a script of SendAirwayControl commands,
 * and into a translated summary text. Almost every step branches on
 * RuntimeModeController.IsSimManMode(), and the two modes use different string layouts, state
 * meanings and labels. A string must be unpacked in the same mode it was written in, because it
 * carries no mode marker. For Cancel, setAttributes stores getAttributes() in theCancelAttributes,
 * and onCancel feeds that string back through UnPackAttributes. The left and right compliance
 * popups are kept equal by handlers that are detached while one copies into the other.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using OpenSaveLibrary;
using System.Xml.Serialization;

namespace SimMan
{
	public partial class AirwayAction : ScenarioElement
	{
        /// <summary>
        /// Public static fields rather than constants, so any code with access can reassign them at
        /// run time. The numbering skips 14 and 18.
        /// </summary>
        public static int STOMACHRISE_INDEX = 10;
        public static int RETRACTION_INDEX = 11; 
        public static int CHESTRISE_LEFT_INDEX = 12; 
        public static int CHESTRISE_RIGHT_INDEX = 13; 
        public static int TORSOMOTION_LEFT_INDEX = 15; 
        public static int TORSOMOTION_RIGHT_INDEX = 16; 
        public static int SEESAWBREATHING_INDEX = 17;
        public static int IRREGULARBREATHING_INDEX = 19;

        /// <summary>
        /// Restores the default pose for the current mode. These are exactly the values that the
        /// allReset checks in getSimManIdentification and getSimBabyIdentification look for, so
        /// after a reset the summary collapses to a single reset entry.
        /// </summary>
        private void OnResetClicked(object sender, EventArgs e)
        {
            if(RuntimeModeController.IsSimManMode())
            {
                // Every obstruction popup goes to 1 first. Stomach is then set back to 0, because
                // the SimMan reset check expects entry 7 (the stomach slot in the attribute
                // layout) to be 0 and all others 1.
                foreach (Object obJ in Obstructions)
                {
                    ((ButtonMultiStatePopup)obJ).State = 1;
                }

                Stomach.State = 0;
            }
            else
            {
                Tounge.State=0;
                LLung.State=0;
                RLung.State=0;
                Pharyngeal.State=1;
                Larynges.State=1;
                LPNeumo.State=1;
                Stomach.State = 0;
                cyanose.State = 0;
                // Both compliance popups are set here, even though the baby-mode reset check and
                // the command script read only the left one.
                LLungCompliance.State = 1;
                RLungCompliance.State = 1;
            }
        }

        /// <summary>
        /// Preset button. It overwrites only the popups listed for the current mode and leaves all
        /// others unchanged. In SimMan mode both lungs go to 1; in the other mode Tounge goes to 2,
        /// which the baby script sends as $MAX.
        /// </summary>
        private void OnVentNotIntubClicked(object sender, EventArgs e)
        {
            if(RuntimeModeController.IsSimManMode())
            {
                Tounge.State=0;
                Pharyngeal.State=0;
                CRM.State=0;
                LLung.State=1;
                RLung.State=1;
            }
            else
            {
                Tounge.State=2;
                Larynges.State=1;
                LLung.State=0;
                RLung.State=0;
                Pharyngeal.State=0;
            }
        }

        /// <summary>
        /// Same preset shape as OnVentNotIntubClicked. In SimMan mode it differs only in setting
        /// both lungs to 0. In the other mode it sets Larynges to 0 and both lungs to 2 (baby-mode
        /// $MAX) instead of 1 and 0.
        /// </summary>
        private void OnNotVentNotIntubClicked(object sender, EventArgs e)
        {
            if(RuntimeModeController.IsSimManMode())
            {
                Tounge.State=0;
                Pharyngeal.State=0;
                CRM.State=0;
                LLung.State=0;
                RLung.State=0;
            }
            else
            {
                Tounge.State=2;
                Larynges.State=0;
                LLung.State=2;
                RLung.State=2;
                Pharyngeal.State=0;
            }
        }

        private void contentPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Mirrors one compliance popup onto the other, so both always carry the same state. A
        /// sender that is neither popup changes nothing.
        /// </summary>
        public void OnComplianceStateChanged(Control sender, int state)
        {
            if (sender == RLungCompliance)
            {
                // The handlers are detached first so that assigning the partner's State does not
                // raise compliance_3_2_handler again and bounce the change back. They must be
                // reattached afterwards, or later user changes would stop being mirrored.
                __disableCompliancePopupEvents();
                LLungCompliance.State = state;
                __enableCompliancePopupEvents();
            }
            else if (sender == LLungCompliance)
            {
                __disableCompliancePopupEvents();
                RLungCompliance.State = state;
                __enableCompliancePopupEvents();
            }
        }

        /// <summary>
        /// Only the transition to checked copies anything. It copies the right-lung compliance and
        /// resistance values into the left trackbars, and unchecking leaves both sides as they are.
        /// </summary>
        private void OnLockCheckChanged(Object sender, System.EventArgs e)
        {
            if (resLockButton.Checked)
            {
                llungCompTrackBar.CurrentValue = rlungCompTrackBar.CurrentValue;
                llungResTrackBar.CurrentValue = rlungResTrackBar.CurrentValue;

                // Invalidate forces the left trackbars to repaint so the copied values appear at
                // once.
                llungCompTrackBar.Invalidate();
                llungResTrackBar.Invalidate();
            }
        }


        /// <summary>
        /// Must be paired with __enableCompliancePopupEvents. Two enables in a row would subscribe
        /// the handler twice, and each change would then be handled twice.
        /// </summary>
        private void __disableCompliancePopupEvents()
        {
            LLungCompliance.StateChanged -= compliance_3_2_handler;
            RLungCompliance.StateChanged -= compliance_3_2_handler;
        }

        private void __enableCompliancePopupEvents()
        {
            LLungCompliance.StateChanged += compliance_3_2_handler;
            RLungCompliance.StateChanged += compliance_3_2_handler;
        }

    /// <summary>
    /// Turns a three-level popup state into the number written in the baby-mode attribute string: 0
    /// becomes 0, 1 becomes 50, 2 becomes MAX_NUMERIC, and any other state, such as 3, becomes -1.
    /// </summary>
    private int MinMedMaxToNumeric(int _abstractState)
    {
        switch(_abstractState)
        {
            case 0:
                return 0;
            case 1:
                return 50;
            case 2:
                return MAX_NUMERIC;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Reverse of MinMedMaxToNumeric for reading baby-mode strings: 0, 50 and 100 become states 0,
    /// 1 and 2. Every other number, including the -1 written for state 3, becomes 3. The summary
    /// and command script treat 3 as "leave unchanged".
    /// </summary>
    private int NumericToMinMedMax(int _numericValue)
    {
        switch(_numericValue)
        {
            case 0:
                return 0;
            case 50:
                return 1;
            case 100:
                return 2;
            default:
                return 3;
        }
    }

    /// <summary>
    /// Reads a two-state field. 0 and 1 keep their value, and every other number, including -1,
    /// becomes state 2. The summary and command script skip state 2.
    /// </summary>
    private int NumericToOnOff(int _numericValue)
    {
        switch(_numericValue)
        {
            case 0:
                return 0;
            case 1:
                return 1;
            case -1:
                return 2;
            default:
                return 2;
        }
    }

    /// <summary>
    /// Writes a two-state popup: states 0 and 1 pass through, and state 2 or anything else becomes
    /// -1. So 2 becomes -1 on save and -1 becomes 2 on load, which makes the round trip lossless
    /// for states 0 to 2.
    /// </summary>
    private int OnOffToNumeric(int _abstractState)
    {
        switch(_abstractState)
        {
            case 0:
                return 0;
            case 1:
                return 1;
            case 2:
                return -1;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Parses the baby-mode layout written by getSimBabyAttributes, reading fields by position.
    /// Field 0, field 4 and field 8 are placeholders and are skipped. Every read is guarded by
    /// HasMoreTokens, so a shorter string stops early and leaves the controls after that point
    /// unchanged.
    /// </summary>
    private void unPackSimBabyAttributes(string attributes)
    {
        SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(attributes, ";");
        try
        {
            int numericValue;
            // The lung values start at 3. If a string ends before fields 5 or 6,
            // NumericToMinMedMax maps the 3 to state 3 and that lung is left unchanged.
            int rightLungValue = 3;
            int leftLungValue = 3;

            if (tokenizer.HasMoreTokens())
            {
                // Skips field 0, the Trismus placeholder that baby mode always writes as -1.
                tokenizer.NextToken();
            }
            if (tokenizer.HasMoreTokens())
            {
                numericValue = int.Parse(tokenizer.NextToken());
                Tounge.State = NumericToMinMedMax(numericValue);
            }
            if (tokenizer.HasMoreTokens())
            {
                numericValue = int.Parse(tokenizer.NextToken());
                Pharyngeal.State = NumericToOnOff(numericValue);
            }
            if (tokenizer.HasMoreTokens())
            {
                numericValue = int.Parse(tokenizer.NextToken());
                Larynges.State = NumericToOnOff(numericValue);
            }
            if (tokenizer.HasMoreTokens())
            {
                // Skips field 4, the CRM placeholder. The two lung fields that follow are only
                // stored here and applied at the very end.
                tokenizer.NextToken();
            }
            if (tokenizer.HasMoreTokens())
            {
                rightLungValue = int.Parse(tokenizer.NextToken());
            }
            if (tokenizer.HasMoreTokens())
            {
                leftLungValue = int.Parse(tokenizer.NextToken());
            }
            if (tokenizer.HasMoreTokens())
            {
                // Field 7 is the stomach. For scenarios whose major version is below 3, values 0
                // and 1 are swapped before mapping; -1 is left alone.
                numericValue = int.Parse(tokenizer.NextToken());
                //scenario from versions 2.0 and before put stomach open on 0 and closed on 1
                if (RuntimeModeController.CurrentScenarioVersionMajor() < 3)
                {
                    // Example: an older file holding "0" becomes 1, which NumericToOnOff maps to
                    // state 1.
                    if (numericValue == 0) numericValue = 1;
                    else if (numericValue == 1) numericValue = 0;
                }

                Stomach.State = NumericToOnOff(numericValue);
            }
            if (tokenizer.HasMoreTokens())
            {
                // Skips field 8, the RPNeumo placeholder.
                tokenizer.NextToken();
            }
            if (tokenizer.HasMoreTokens())
            {
                numericValue = int.Parse(tokenizer.NextToken());
                LPNeumo.State = NumericToOnOff(numericValue);
            }
            if (tokenizer.HasMoreTokens())
            {
                numericValue = int.Parse(tokenizer.NextToken());
                // Fields 10 and 11 hold the delay's minutes and seconds. If the control rejects a
                // value, the exception lands in the general catch below, and the remaining fields
                // and the lung states are not applied.
                minuteUpDown.Value = numericValue;
            }
            if (tokenizer.HasMoreTokens())
            {
                numericValue = int.Parse(tokenizer.NextToken());
                secondUpDown.Value = numericValue;
            }

            if (tokenizer.HasMoreTokens())
            {
                int rightResistance = int.Parse(tokenizer.NextToken());
            }

            if (tokenizer.HasMoreTokens())
            {
                int rCompliance = int.Parse(tokenizer.NextToken());
            }
            if (tokenizer.HasMoreTokens())
            {
                int leftResistance = int.Parse(tokenizer.NextToken());
            }
            if (tokenizer.HasMoreTokens())
            {
                int lCompliance = int.Parse(tokenizer.NextToken());
            }
            if (tokenizer.HasMoreTokens())
            {
                // Field 16 is cyanosis, and its numbers are inverted against the popup states: "1"
                // selects state 0 and "0" selects state 1. Any other number, such as -1, selects
                // state 2. getSimBabyAttributes writes the same inverse, so the round trip holds.
                numericValue = int.Parse(tokenizer.NextToken());

                if (numericValue == 1)
                {
                    cyanose.State = 0; // on
                } 
                else if (numericValue == 0)
                {
                    cyanose.State = 1; // off
                }
                else 
                {
                    cyanose.State = 2; // no change
                }
            }

            if (tokenizer.HasMoreTokens())
            {
                // Field 17 is compared as text, not parsed: "0" selects the automatic block and
                // "1" selects no block. Anything else, including the -1 that the writer uses,
                // selects no change.
                string value = tokenizer.NextToken();
                if (value.Equals("0"))
                {
                    automaticTongueBlock.Checked = true;
                }
                else if (value.Equals("1"))
                {
                    noBlockTongueBlock.Checked = true;
                }
                else 
                {
                    noChangeTongueBlock.Checked = true;
                }
            }

            if (tokenizer.HasMoreTokens())
            {
                // Field 18 sets only the left compliance popup. Any mirroring to the right popup
                // depends on the StateChanged handlers that are attached at that moment.
                numericValue = int.Parse(tokenizer.NextToken());
                LLungCompliance.State = NumericToOnOff(numericValue);
            }

            // These tail steps run only when no field failed to parse. On success the lock is
            // always cleared, and both lungs take their stored values, or state 3 if those fields
            // were absent.
            resLockButton.Checked = false;
            RLung.State = NumericToMinMedMax(rightLungValue);
            LLung.State = NumericToMinMedMax(leftLungValue);
        }
        catch (FormatException fe)
        {
            // A non-numeric token makes int.Parse throw, which ends parsing at that field.
            // Controls already set keep their new values, and the message is written to the
            // console.
            string sError = fe.StackTrace;
            Console.WriteLine("Exception in AirwayAction.UnpackSimBabySpecificAttributes(): " + fe.Message);
        }
        catch (Exception e)
        {
            string sError = e.StackTrace;
            Console.WriteLine("Exception in AirwayAction.UnpackSimBabySpecificAttributes(): " + e.Message);
        }
    }

    /// <summary>
    /// Parses the SimMan layout. The first Obstructions.Count fields map, in list order, onto the
    /// obstruction popups, followed by minutes and seconds. These reads are not guarded by
    /// HasMoreTokens. The lock is cleared before the try block, so it is cleared even when parsing
    /// stops partway.
    /// </summary>
    private void unPackSimManAttributes(string attributes)
    {
        SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(attributes, ";");
        resLockButton.Checked = false;
        try
        {
            int numericValue;
            for (int i=0; i<Obstructions.Count; i++)
            {
                numericValue = int.Parse(tokenizer.NextToken());
                int scenarioMajorVersion = RuntimeModeController.CurrentScenarioVersionMajor();
                // Entry 7 of Obstructions is the stomach slot. Scenarios with a major version
                // below 3 stored it with 0 and 1 swapped, so the value is flipped back before
                // mapping.
                if (i == 7 && scenarioMajorVersion < 3) //scenario 0,1,2 stomachrise off = 1 on = 0
                {
                    if (numericValue == 0) numericValue = 1;
                    else if (numericValue == 1) numericValue = 0;
                }

                ((ButtonMultiStatePopup)Obstructions[i]).State = NumericToOnOff(numericValue);
            }
            // The delay fields directly follow the last obstruction field. Their position
            // therefore depends on Obstructions.Count matching the ten on/off fields that
            // getSimManAttributes writes.
            numericValue = int.Parse(tokenizer.NextToken());
            minuteUpDown.Value = numericValue;
            numericValue = int.Parse(tokenizer.NextToken());
            secondUpDown.Value = numericValue;

            if (tokenizer.HasMoreTokens())
            {
                int rightResistance = int.Parse(tokenizer.NextToken());
            }

            if (tokenizer.HasMoreTokens())
            {
                int rCompliance = int.Parse(tokenizer.NextToken());
            }
            if (tokenizer.HasMoreTokens())
            {
                int leftResistance = int.Parse(tokenizer.NextToken());
            }
            if (tokenizer.HasMoreTokens())
            {
                int lCompliance = int.Parse(tokenizer.NextToken());
            }

            resLockButton.Checked = false;
        }
        catch (Exception e)
        {
            e.ToString();
        }
    }

    /// <summary>
    /// A null string is replaced with "" so the tokenizer always receives a string. The layout is
    /// then chosen by the current mode, not by anything stored in the string.
    /// </summary>
    public override void UnPackAttributes(string attributes)
    {
            if (attributes == null)
            {
                attributes = "";
            }

        if (RuntimeModeController.IsSimManMode())
        {
            unPackSimManAttributes(attributes);
        }
        else
        {
            unPackSimBabyAttributes(attributes);
        }
		}

        /// <summary>
        /// Writes ten on/off fields from Trismus to LPNeumo, then minutes and seconds, then four
        /// lung numbers. The unpack side reads the first ten by index into Obstructions, so this
        /// order must match that list. Example: after a reset with no delay, the string is
        /// "1;1;1;1;1;1;1;0;1;1;0;0;10;50;10;50".
        /// </summary>
        private string getSimManAttributes()
        {
            string tempA = "";
            tempA += OnOffToNumeric(Trismus.State).ToString();
            tempA += ";" + OnOffToNumeric(Tounge.State).ToString();
            tempA += ";" + OnOffToNumeric(Pharyngeal.State).ToString();
            tempA += ";" + OnOffToNumeric(Larynges.State).ToString();
            tempA += ";" + OnOffToNumeric(CRM.State).ToString();
            tempA += ";" + OnOffToNumeric(RLung.State).ToString();
            tempA += ";" + OnOffToNumeric(LLung.State).ToString();
            tempA += ";" + OnOffToNumeric(Stomach.State).ToString();
            tempA += ";" + OnOffToNumeric(RPNeumo.State).ToString();
            tempA += ";" + OnOffToNumeric(LPNeumo.State).ToString();
            tempA += ";" + minuteUpDown.Value.ToString() +
                     ";" + secondUpDown.Value.ToString();

            // Left lung state 1 writes 10, state 0 writes 100 and any other state writes 10. A
            // fixed 50 follows. The right lung then repeats the same pattern.
            if (LLung.State == 1) tempA += ";" + 10.ToString(); 
            else if (LLung.State == 0) tempA += ";" + 100.ToString();
            else tempA += ";" + 10.ToString();

            tempA += ";" + 50.ToString();

            if (RLung.State == 1) tempA += ";" + 10.ToString();
            else if (RLung.State == 0) tempA += ";" + 100.ToString();
            else tempA += ";" + 10.ToString();
            
            tempA += ";" + 50.ToString();

            return tempA;
        }

        /// <summary>
        /// Writes nineteen fields. The -1 placeholders at fields 0, 4 and 8 keep Tounge, the lungs,
        /// Stomach and LPNeumo at the same positions they hold in the SimMan layout.
        /// </summary>
        private string getSimBabyAttributes()
        {
            string tempA = "";

            //empty spot where Trismus belongs
            tempA += "-1";

            //load in Tounge value
            tempA += ";" + MinMedMaxToNumeric(Tounge.State).ToString();

            tempA += ";" + OnOffToNumeric(Pharyngeal.State).ToString();
            tempA += ";" + OnOffToNumeric(Larynges.State).ToString();

            //empty spot where CRM belongs
            tempA += ";-1";

            // The lungs use the three-level mapping here, whereas SimMan mode writes them as
            // on/off. For example, RLung state 2 writes MAX_NUMERIC and state 3 writes -1.
            tempA += ";" + MinMedMaxToNumeric(RLung.State).ToString();
            tempA += ";" + MinMedMaxToNumeric(LLung.State).ToString();
            tempA += ";" + OnOffToNumeric(Stomach.State).ToString();

            //empty spot where RPNeumo belongs
            tempA += ";-1";

            tempA += ";" + OnOffToNumeric(LPNeumo.State).ToString();
            tempA += ";" + minuteUpDown.Value.ToString() +
                         ";" + secondUpDown.Value.ToString();

            //Left Lung resistance
            if (LLung.State == 0) tempA += ";" + 10.ToString();
            else if (LLung.State == 1) tempA += ";" + 50.ToString();
            else if (LLung.State == 2) tempA += ";" + 100.ToString();
            else tempA += ";" + 10.ToString();

            //Left Lung compliance
            if (LLungCompliance.State == 0)
            {
                // Only state 0 writes 20; states 1 and 2 both write 50.
                tempA += ";" + 20.ToString();
            }
            else
            {
                tempA += ";" + 50.ToString();
            }

            //Right Lung resistance
            if (RLung.State == 0) tempA += ";" + 10.ToString();
            else if (RLung.State == 1) tempA += ";" + 50.ToString();
            else if (RLung.State == 2) tempA += ";" + 100.ToString();
            else tempA += ";" + 10.ToString(); 

            //Right Lung compliance
            if (RLungCompliance.State == 0)
            {
                tempA += ";" + 20.ToString();
            }
            else
            {
                tempA += ";" + 50.ToString();
            }


            //cyanose
            if (cyanose.State == 0) // on
            {
                // Inverse of the cyanosis mapping in unPackSimBabyAttributes: state 0 writes 1,
                // state 1 writes 0, and any other state writes -1.
                tempA += ";" + 1.ToString();
            } 
            else if (cyanose.State == 1) // off
            {
                tempA += ";" + 0.ToString();
            }
            else // no change
            {
                tempA += ";" + (-1).ToString();
            }

            // The automatic block writes 0 and no block writes 1. Otherwise -1 is written, which
            // reads back as no change.
            if (automaticTongueBlock.Checked)
            {
                tempA += ";" + (0).ToString();
            } 
            else if (noBlockTongueBlock.Checked)
            {
                tempA += ";" + (1).ToString();
            }
            else 
            {
            tempA += ";" + (-1).ToString();
            }
            
            // lung compliance
            tempA += ";" + OnOffToNumeric(LLungCompliance.State).ToString();

        return tempA;
        }

        /// <summary>
        /// Both getAttributes and UnPackAttributes choose their layout by the current mode, so a
        /// string saved in one mode should not be unpacked in the other.
        /// </summary>
        public override string getAttributes()
        {
            if (RuntimeModeController.IsSimManMode())
            {
                return getSimManAttributes();
            }
            else
            {
                return getSimBabyAttributes();
            }
        }
        
		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup) 
		{
		}

        /// <summary>
        /// Builds one "; [after N ]SendAirwayControl &lt;index&gt; $VALUE" command for each SimMan
        /// popup in state 0 or 1, and none for state 2. Every command starts with "; ", so a
        /// non-empty result begins with a separator, and the result is "" when every popup is set
        /// to no change.
        /// </summary>
        private string getSimManAssociatedCode()
        {
			string associatedCode = "";
			string delayTime="";
			int delayValue;

			// The delay is converted to milliseconds and repeated before every command, so all
			// commands share it. Example: 1 minute 30 seconds gives (60 + 30) × 1000 = 90000,
			// which produces "after 90000 ". A zero delay adds no prefix.
			delayValue = ((int)minuteUpDown.Value * 60 + (int)secondUpDown.Value) * 1000;
			if(delayValue!=0)
				delayTime="after "+delayValue.ToString()+" ";

			if (Trismus.State == 0) // on
			{
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (TRISMUS_INDEX).ToString() + @" $ON";
			} 
			else if (Trismus.State == 1) // off
			{
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (TRISMUS_INDEX).ToString() + @" $OFF";
			}
			else
			{
				(0).ToString();
			}

            // In SimMan mode, Tounge and both lungs send $MAX for state 0 and $MIN for state 1.
            // Baby mode sends $MIN for state 0, so the same state number means opposite levels in
            // the two modes.
            if (Tounge.State == 0) // max
			{
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (TOUNGE_INDEX).ToString() + @" $MAX";
			} 
			else if (Tounge.State == 1) // min
			{
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (TOUNGE_INDEX).ToString() + @" $MIN";
			}
			else
			{
				(0).ToString();
			}

			if (Pharyngeal.State == 0) // on
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (PHARYNGEAL_INDEX).ToString() + @" $ON";
			} 
			else if (Pharyngeal.State == 1) // off
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (PHARYNGEAL_INDEX).ToString() + @" $OFF";
			}
			else
			{
				(0).ToString();
			}


			if (Larynges.State == 0) // on
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LARYNGES_INDEX).ToString() + @" $ON";
			} 
			else if (Larynges.State == 1) // off
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LARYNGES_INDEX).ToString() + @" $OFF";
			}
			else
			{
				(0).ToString();
			}

			if (CRM.State == 0) // on
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (CRM_INDEX).ToString() + @" $ON";
			} 
			else if (CRM.State == 1) // off
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (CRM_INDEX).ToString() + @" $OFF";
			}
			else
			{
				(0).ToString();
			}

            if (RLung.State == 0) // max
			{
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (RLUNG_INDEX).ToString() + @" $MAX";
			} 
			else if (RLung.State == 1) // min
			{
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (RLUNG_INDEX).ToString() + @" $MIN";
			}
			else
			{
				(0).ToString();
			}
			
			if (LLung.State == 0) // max
			{
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LLUNG_INDEX).ToString() + @" $MAX";
			} 
			else if (LLung.State == 1) // min
			{
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LLUNG_INDEX).ToString() + @" $MIN";
			}
			else
			{
				(0).ToString();
			}
			// Stomach state 0 sends $ON. This is the state OnResetClicked gives the stomach,
			// unlike the other on/off popups, whose reset state 1 sends $OFF.
			if (Stomach.State == 0) // on
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (STOMACH_INDEX).ToString() + @" $ON";
			} 
			else if (Stomach.State == 1) // off
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (STOMACH_INDEX).ToString() + @" $OFF";
			}
			else
			{
				(0).ToString();
			}
			if (RPNeumo.State == 0) // on
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (RPNeumo_INDEX).ToString() + @" $ON";
			} 
			else if (RPNeumo.State == 1) // off
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (RPNeumo_INDEX).ToString() + @" $OFF";
			}
			else
			{
				(0).ToString();
			}

			if (LPNeumo.State == 0) // on
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LPNeumo_INDEX).ToString() + @" $ON";
			} 
			else if (LPNeumo.State == 1) // off
			{
				associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LPNeumo_INDEX).ToString() + @" $OFF";
			}
			else
			{
				(0).ToString();
			}

			return associatedCode;
		}

        /// <summary>
        /// Builds the baby-mode command script with the same prefix and delay rules as the SimMan
        /// version. Trismus, CRM and RPNeumo are never sent, matching their placeholder fields.
        /// Tounge and the lungs have three levels, and states outside 0 to 2 send nothing.
        /// </summary>
        private string getSimBabyAssociatedCode()
        {
            string associatedCode = "";
            string delayTime="";
            int delayValue;

            delayValue= ((int)minuteUpDown.Value*60 + (int)secondUpDown.Value)*1000;
            if(delayValue!=0)
                delayTime="after " + delayValue.ToString() + " ";

            if (Tounge.State == 0) // min
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (TOUNGE_INDEX).ToString() + @" $MIN";
            } 
            else if (Tounge.State == 1) // med
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (TOUNGE_INDEX).ToString() + @" $MED";
            } 
            else if (Tounge.State == 2) // max
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (TOUNGE_INDEX).ToString() + @" $MAX";
            } 

            if (Pharyngeal.State == 0) // on
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (PHARYNGEAL_INDEX).ToString() + @" $ON";
            } 
            else if (Pharyngeal.State == 1) // off
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (PHARYNGEAL_INDEX).ToString() + @" $OFF";
            }
            else
            {
                (0).ToString();
            }


            if (Larynges.State == 0) // on
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LARYNGES_INDEX).ToString() + @" $ON";
            } 
            else if (Larynges.State == 1) // off
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LARYNGES_INDEX).ToString() + @" $OFF";
            }
            else
            {
                (0).ToString();
            }

            // State 3, which comes from a missing or -1 lung field, matches none of the command
            // branches, so no command is sent for that lung.
            if (RLung.State == 0) // min
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (RLUNG_INDEX).ToString() + @" $MIN";
            } 
            else if (RLung.State == 1) // med
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (RLUNG_INDEX).ToString() + @" $MED";
            } 
            else if (RLung.State == 2) // max
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (RLUNG_INDEX).ToString() + @" $MAX";
            }
            else if (RLung.State == 3)
            {
                (0).ToString();
            }
			
            if (LLung.State == 0) // min
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LLUNG_INDEX).ToString() + @" $MIN";
            } 
            else if (LLung.State == 1) // med
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LLUNG_INDEX).ToString() + @" $MED";
            } 
            else if (LLung.State == 2) // max
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LLUNG_INDEX).ToString() + @" $MAX";
            }
            else if (LLung.State == 3)
            {
                (0).ToString();
            }

            if (Stomach.State == 0) // on
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (STOMACH_INDEX).ToString() + @" $ON";
            } 
            else if (Stomach.State == 1) // off
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (STOMACH_INDEX).ToString() + @" $OFF";
            }
            else
            {
                (0).ToString();
            }


            if (LPNeumo.State == 0) // on
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LPNeumo_INDEX).ToString() + @" $ON";
            } 
            else if (LPNeumo.State == 1) // off
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (LPNeumo_INDEX).ToString() + @" $OFF";
            }
            else
            {
                (0).ToString();
            }

            // Cyanosis state 1 sends $OFF and state 0 sends $ON. Any other state, the no-change
            // choice, sends nothing.
            if (cyanose.State == (1)) // off
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (CYANOSE_INDEX).ToString() + @" $OFF";
            } 
            else if (cyanose.State == (0)) // on
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (CYANOSE_INDEX).ToString() + @" $ON";
            }
            else // no change
            {
                (0).ToString();
            }

            // A single command covers lung compliance and is driven by the left popup only.
            // Setting RLungCompliance without the left popup following it has no effect on the
            // script.
            if (LLungCompliance.State == 0) // decreased
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (COMPLIANCE_INDEX).ToString() + @" $DECREASED";
            }
            else if (LLungCompliance.State == 1)
            {
                associatedCode += @"; " + delayTime + @"SendAirwayControl " + (COMPLIANCE_INDEX).ToString() + @" $NORMAL";
            }
            else // no change
            {
                (0).ToString();
            }

            return associatedCode;
        }

        /// <summary>
        /// Like getAttributes, this chooses the SimMan or baby script by the mode at call time.
        /// </summary>
        public override string getAssociatedCode()
        {
            if (RuntimeModeController.IsSimManMode())
            {
                return getSimManAssociatedCode();
            }
            else
            {
                return getSimBabyAssociatedCode();
            }
        }

        /// <summary>
        /// Builds the summary as a translated header followed by one "label: value §  " entry for
        /// each popup not in state 2. A reset pose replaces the list, and an empty list yields "".
        /// The entries are read by fixed state numbers, so the labels here must be changed together
        /// with the commands and presets.
        /// </summary>
        private string getSimManIdentification()
        {
            string tempA = Params.resTranslate("airwayActionText") + "§  ";
			
            string tempB = "";

			if (Trismus.State != 2)
			{
				tempB = "";

				if (Trismus.State == 0)
				{
					tempB = Params.resTranslate("On");
				}
				else if (Trismus.State == 1)
				{
					tempB = Params.resTranslate("Off");
				}

				tempA += Params.resTranslate("trismusActionText") + ": " + tempB + " §  ";
			}

            if (Tounge.State != 2)
            {
                tempB = "";

                if (Tounge.State == 0)
                {
                    tempB = Params.resTranslate("Max") + ".";
                }
                else if (Tounge.State == 1)
                {
                    tempB = Params.resTranslate("NormalText");
                }

                tempA += Params.resTranslate("tongueActionText") + ": " + tempB + " §  ";
            }

			if (Pharyngeal.State != 2)
			{
				tempB = "";

                if (Pharyngeal.State == 0)
                {
                    tempB = Params.resTranslate("On");
                }
                else if (Pharyngeal.State == 1)
                {
                    tempB = Params.resTranslate("Off");
                }

                tempA += Params.resTranslate("pharyngealActionText") + ": " + tempB + " §  ";
			}
            if (CRM.State != 2)
            {
                tempB = "";

                if (CRM.State == 0)
                {
                    tempB = Params.resTranslate("On");
                }
                else if (CRM.State == 1)
                {
                    tempB = Params.resTranslate("Off");
                }

                tempA += Params.resTranslate("decreasedCRMActionText") + ": " + tempB + " §  ";
            }

			if (Larynges.State != 2)
			{
				tempB = "";

                if (Larynges.State == 0)
                {
                    tempB = Params.resTranslate("On");
                }
                else if (Larynges.State == 1)
                {
                    tempB = Params.resTranslate("Off");
                }

                tempA += Params.resTranslate("laryngoActionText") + ": " + tempB + " §  ";
			}

			if (LPNeumo.State != 2)
			{
				tempB = "";

                if (LPNeumo.State == 0)
                {
                    tempB = Params.resTranslate("pneumothoraxText");
                }
                else if (LPNeumo.State == 1)
                {
                    tempB = Params.resTranslate("NormalText");
                }

                tempA += Params.resTranslate("leftPneumoActionText") + ": " + tempB + " §  ";
			}

            if (RPNeumo.State != 2)
            {
                tempB = "";

                if (RPNeumo.State == 0)
                {
                    tempB = Params.resTranslate("pneumothoraxText");
                }
                else if (RPNeumo.State == 1)
                {
                    tempB = Params.resTranslate("NormalText");
                }

                tempA += Params.resTranslate("rightPneumoActionText") + ": " + tempB + " §  ";
            }

			if (LLung.State != 2)
			{
				tempB = "";

				if (LLung.State == 0)
				{
					tempB = Params.resTranslate("completeText");
				}
				else if (LLung.State == 1)
				{
					tempB = Params.resTranslate("NormalText");
				}

				tempA += Params.resTranslate("lLungResistanceActionText") + ": " + tempB + " §  ";
			}

			if (RLung.State != 2)
			{
				tempB = "";

				if (RLung.State == 0)
				{
					tempB = Params.resTranslate("completeText");
				}
				else if (RLung.State == 1)
				{
					tempB = Params.resTranslate("NormalText");
				}

				tempA += Params.resTranslate("rLungResistanceActionText") + ": " + tempB + " §  ";
			}

            if (Stomach.State != 2)
            {
                tempB = "";

                if (Stomach.State == 0)
                {
                    tempB = Params.resTranslate("Enabled");
                }
                if (Stomach.State == 1)
                {
                    tempB = Params.resTranslate("Disabled");
                }

                tempA += Params.resTranslate("stomachActionText") + ": " + tempB + " §  ";
            }

			// Reset is recognized when Obstructions entry 7 is 0 and every other entry is 1, which
			// is exactly what OnResetClicked sets in this mode. The whole list built so far is
			// then replaced by one reset entry.
			bool allReset = true;

			for (int i=0; i<Obstructions.Count; i++)
			{
                if (i == 7) // stomach is reset to '0'
                {
                    if (((ButtonMultiStatePopup)Obstructions[i]).State != 0)
                    {
                        allReset = false;
                    }
                }
                else
                {
                    if (((ButtonMultiStatePopup)Obstructions[i]).State != 1)
                    {
                        allReset = false;
                    }
                }
            }
            if (allReset == true)
            {
                tempA = Params.resTranslate("airwayActionText") + "§ " + Params.resTranslate("resetAllActionText") + " § ";
            }

            //fix for null string
            if (tempA.EndsWith(Params.resTranslate("airwayActionText") + "§  "))
            {
                tempA = "";
            }
            else
            {
                // Drops the last three characters, "§  ". An item list keeps a trailing space
                // after its last value, while the reset text " § " loses its separator entirely.
                tempA = tempA.Substring(0, (tempA.Length - 3));

                if (minuteUpDown.Value != 0 || secondUpDown.Value != 0)
                {
                    tempA = tempA + "§  " + Params.resTranslate("delayActionText") + ": ";

                    // Minutes and seconds below 10 are padded to two digits. Example: 5 minutes 7
                    // seconds gives "05 <minuteText> 07 <secText>" after the delay label. The
                    // delay part is skipped when both values are 0.
                    if (minuteUpDown.Value < 10)
                    {
                        tempA += "0";
                    }

                    tempA = tempA + minuteUpDown.Value.ToString() + " " +
                        Params.resTranslate("minuteText") + " ";

                    if (secondUpDown.Value < 10)
                    {
                        tempA += "0";
                    }

                    tempA = tempA + secondUpDown.Value.ToString() + " " +
                        Params.resTranslate("secText");
                }
            }

            return tempA;
        }

        /// <summary>
        /// Builds the baby-mode summary with the same header, separator, trimming and delay rules
        /// as the SimMan version. Cyanosis comes first. Tounge and the lungs are left out only at
        /// state 3, the two-state popups only at state 2, and the tongue block only when no change
        /// is checked.
        /// </summary>
        private string getSimBabyIdentification()
        {
            string tempA = Params.resTranslate("airwayActionText") + "§  ";
			
            string tempB = "";

            if (cyanose.State != 2)
            {
                tempB = "";

                if (cyanose.State == 0)
                {
                    tempB = Params.resTranslate("Enabled");
                }
                else if (cyanose.State == 1)
                {
                    tempB = Params.resTranslate("Disabled");
                }

                tempA += Params.resTranslate("cyanoseActionText") + ": " + tempB + " §  ";
            }

			// The three-level Tounge labels are Normal for state 0, medium for state 1 and Max for
			// state 2.
			if (Tounge.State != 3)
			{
				if (Tounge.State == 0)
				{
					tempB = Params.resTranslate("NormalText");
				}
                if (Tounge.State == 1)
                {
                    tempB = Params.resTranslate("ShortMediumText") + ".";
                }
                if (Tounge.State == 2)
                {
                    tempB = Params.resTranslate("Max") + ".";
                }
				tempA += Params.resTranslate("tongueActionText") + ": " + tempB + " §  ";
			}

			if (Pharyngeal.State != 2)
			{
				tempB = "";

				if (Pharyngeal.State == 0)
				{
					tempB = Params.resTranslate("On");
				}
				else if (Pharyngeal.State == 1)
				{
					tempB = Params.resTranslate("Off");
				}

				tempA += Params.resTranslate("pharyngealActionText") + ": " + tempB + " §  ";
			}

			if (Larynges.State != 2)
			{
				tempB = "";

				if (Larynges.State == 0)
				{
					tempB = Params.resTranslate("On");
				}
				else if (Larynges.State == 1)
				{
					tempB = Params.resTranslate("Off");
				}

				tempA += Params.resTranslate("laryngoActionText") + ": " + tempB + " §  ";
			}

			if (LPNeumo.State != 2)
			{
				tempB = "";
				
				if (LPNeumo.State == 0)
				{
					tempB = Params.resTranslate("pneumothoraxText");
				}
				else if (LPNeumo.State == 1)
				{
					tempB = Params.resTranslate("NormalText");
				}

				tempA += Params.resTranslate("leftPneumoActionText") + ": " + tempB + " §  ";
			}

            // Lung resistance labels follow the three written levels: state 0 (10) is Normal,
            // state 1 (50) is increased and state 2 (100) is complete.
            if (LLung.State != 3)
            {
                if (LLung.State == 0)
                {
                    tempB = Params.resTranslate("NormalText");
                }
                if (LLung.State == 1)
                {
                    tempB = Params.resTranslate("increasedText");
                }
                if (LLung.State == 2)
                {
                    tempB = Params.resTranslate("completeText");
                }

                tempA += Params.resTranslate("lLungResistanceActionText") + ": " + tempB + " §  ";
            }

			if (RLung.State != 3)
			{
				if (RLung.State == 0)
				{
                    tempB = Params.resTranslate("NormalText");
				}
				if (RLung.State == 1)
				{
                    tempB = Params.resTranslate("increasedText");
				}
                if (RLung.State == 2)
                {
                    tempB = Params.resTranslate("completeText");
                }

				tempA += Params.resTranslate("rLungResistanceActionText") + ": " + tempB + " §  ";
			}

            if (LLungCompliance.State != 2)
            {
                tempB = "";

                if (LLungCompliance.State == 0)
                {
                    tempB = Params.resTranslate("Decreased");
                }
                else if (LLungCompliance.State == 1)
                {
                    tempB = Params.resTranslate("NormalText");
                }

                tempA += Params.resTranslate("lungComplianceText") + ": " + tempB + " §  ";
            }

            if (Stomach.State != 2)
            {
                tempB = "";

                if (Stomach.State == 0)
                {
                    tempB = Params.resTranslate("Enabled");
                }
                else if (Stomach.State == 1)
                {
                    tempB = Params.resTranslate("Disabled");
                }

                tempA += Params.resTranslate("stomachActionText") + ": " + tempB + " §  ";
            }

            // The upper-airway entry appears only when the automatic block or no block is chosen.
            if (!noChangeTongueBlock.Checked)
            {
                tempB = "";

                if (automaticTongueBlock.Checked)
                {
                    tempB = Params.resTranslate("Automatic");
                }
                else if (noBlockTongueBlock.Checked)
                {
                    tempB = Params.resTranslate("No block");
                }

                tempA += Params.resTranslate("UpperAirwayObstructionText") + ": " + tempB + " §  ";
            }


			// Compares nine popups against the values OnResetClicked sets in baby mode.
			// RLungCompliance and the tongue block choice are not part of this check.
			bool allReset = true;
            if (LLungCompliance.State != 1) allReset = false;
            if (cyanose.State != 0) allReset = false;
            if (Stomach.State != 0) allReset = false;
            if (Tounge.State != 0) allReset = false;
            if (LLung.State != 0) allReset = false;
            if (RLung.State != 0) allReset = false;
            if (Larynges.State != 1) allReset = false;
            if (Pharyngeal.State != 1) allReset = false;
            if (LPNeumo.State != 1) allReset = false;
          

            if (allReset == true)
            {
                tempA = Params.resTranslate("airwayActionText") + "§ " + Params.resTranslate("resetAllActionText") + " § ";
            }

            //fix for null string
            if (tempA.EndsWith(Params.resTranslate("airwayActionText") + "§  "))
            {
                tempA = "";
            }
            else
            {
                tempA = tempA.Substring(0, (tempA.Length - 3));

                if (minuteUpDown.Value != 0 || secondUpDown.Value != 0)
                {
                    tempA = tempA + "§  " + Params.resTranslate("delayActionText") + ": ";

                    if (minuteUpDown.Value < 10)
                    {
                        tempA += "0";
                    }

                    tempA = tempA + minuteUpDown.Value.ToString() + " " +
                        Params.resTranslate("minuteText") + " ";

                    if (secondUpDown.Value < 10)
                    {
                        tempA += "0";
                    }

                    tempA = tempA + secondUpDown.Value.ToString() + " " +
                        Params.resTranslate("secText");
                }
            }

            return tempA;
        }


        /// <summary>
        /// The summary follows the same mode choice as the attribute string and the command script.
        /// </summary>
        public override string getIdentification()
        {
            if (RuntimeModeController.IsSimManMode())
            {
                return getSimManIdentification();
            }
            else
            {
                return getSimBabyIdentification();
            }
        }
		

		/// <summary>
		/// Always false for this element, whatever its settings.
		/// </summary>
		public override bool isEventType()
		{
			return false;
		}


		/// <summary>
		/// Restores the controls from the snapshot taken by setAttributes. If no snapshot was taken
		/// and theCancelAttributes is null, UnPackAttributes treats it as "". In SimMan mode, the
		/// unguarded first read then fails, the exception is caught, and only the lock is cleared.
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
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose( bool disposing )
	    {
            // Owned components are released only on an explicit dispose, not from a finalizer, and
            // the base class always gets its turn afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }           
            }

		    base.Dispose( disposing );
	    }

	    public void dispose()
	    {
            // Component's public Dispose() calls the virtual Dispose(true), which reaches the
            // override above.
            base.Dispose();
	    }

        /// <summary>
        /// Takes the snapshot that onCancel restores. It must run before the user edits the
        /// controls, or Cancel restores the edited values.
        /// </summary>
        public override void setAttributes()
		{
            theCancelAttributes = getAttributes();
		}
	} // end Class AirwayAction
}
