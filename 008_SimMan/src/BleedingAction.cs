/*
 * Provides the editor for a bleeding action that sets the manikin's upper and lower blood ports:
 * each port's valve on or off, its bleeding mode and its pulse strength, plus a blood-flow value.
 * The constructor registers seven integer elements in the inherited elementList, keyed by the
 * constants below, and then fills and translates the controls. UnPackAttributes lets the base
 * class fill elementList from a stored string and copies those values into radio buttons, combo
 * boxes and text boxes. getAttributes copies the controls back into elementList, marks unset
 * values as not in use, and lets the base class pack them. writeToUnifiedFormat and
 * getIdentification read the same controls, and event handlers keep each slider and its textbox in
 * step, with the text "--" meaning no value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SimMan.midero_common_scenario_files;

namespace SimMan
{
  /// <summary>
  /// This action is used to set different values that correlates to the internal bleeding system in the manikin.
  /// </summary>
  public class BleedingAction : GenericVariableAction
	{
     /// <summary>
     /// Each string is both the key into elementList and the name handed to that element's
     /// constructor, so every method below must use these same constants to reach the stored data.
     /// </summary>
     private const string PULSE_STRENGTH_LOWER = "Lower Port setBloodPulseStrength (percent)";
     private const string PULSE_STRENGTH_UPPER = "Upper Port setBloodPulseStrength (percent)";
     private const string ENABLE_PORT_LOWER = "enable lower port blood valve (bool)";
     private const string ENABLE_PORT_UPPER = "enable upper port blood valve (bool)";
     private const string BLEEDING_MODE_LOWER = "Lower Port setBleedingMode";
     private const string BLEEDING_MODE_UPPER = "Upper Port setBleedingMode";
     private const string BLOOD_FLOW = "MeasuredBloodFlow";

    /// <summary>
    /// Holds designer components; Dispose releases it when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox bleedingUpperGroupBox;
		/// <summary>
		/// Each percent slider is paired with the textbox beside it: a change in either one
		/// rewrites the other, and the equality checks in those handlers stop the two events from
		/// calling each other without end.
		/// </summary>
		private ZalrevelWidgets.SAPSslider percentUpperHScrollBar;
		private System.Windows.Forms.ComboBox bleedingModeUpperComboBox;
    private System.Windows.Forms.TextBox percentUpperTextBox;
		private System.Windows.Forms.GroupBox bleedingLowerGroupBox;
    private System.Windows.Forms.TextBox percentLowerTextBox;
    private ZalrevelWidgets.SAPSslider percentLowerHScrollBar;
    private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox bleedingModeLowerComboBox;
    private System.Windows.Forms.RadioButton upperPortOnRadioButton;
		private System.Windows.Forms.Label bleedingEnabledLowerLabel;
		private System.Windows.Forms.Label bleedingEnabledUpperLabel;
    private System.Windows.Forms.RadioButton lowerPortNoChangeRadioButton;
    private System.Windows.Forms.RadioButton lowerPortOffRadioButton;
    private System.Windows.Forms.RadioButton lowerPortOnRadioButton;
    private System.Windows.Forms.RadioButton upperPortNoChangeRadioButton;
    private System.Windows.Forms.RadioButton upperPortOffRadioButton;
		/// <summary>
		/// Blood flow in ml/min. The designer hides this box and its labels, but UnPackAttributes,
		/// getAttributes and getIdentification still read or write its text, and leaving it turns
		/// any non-integer text into "--".
		/// </summary>
		private System.Windows.Forms.TextBox bleedingTextBox;
		private System.Windows.Forms.Label mlminLabel;
		private System.Windows.Forms.Label bleedingLabel;
		private System.Windows.Forms.Label bleedingRateUpperLabel;
		private System.Windows.Forms.Label bleedingTypeUpperLabel;
		private System.Windows.Forms.Label bleedingRateLowerLabel;
		private System.Windows.Forms.Label bleedingTypeLowerLabel;

		/// <summary>
		/// Valid option for the bleeding mode
		/// </summary>
  	public enum BLEEDINGMODE
		{
      /// <summary>
      /// These numbers match the combo box indices, because the constructor adds Venous, Arterial
      /// and No change in that order. The stored attribute uses a different mapping; see
      /// UnPackAttributes.
      /// </summary>
      VENOUS      = 0,
      ARTERIAL    = 1,
      NOCHANGE = 2
		};

		/// <summary>
		/// Valid values for enable bleeding port
		/// </summary>
    public enum ENABLE_PORT
		{
      /// <summary>
      /// CLOSED and OPEN match the "0" and "1" that getAttributes writes for the port valves. No
      /// change is not written as a value; it is expressed by clearing inUse.
      /// </summary>
      CLOSED      = 0,
      OPEN        = 1,
      NOCHANGE = 2
		}

    /// <summary>
    /// intialize generic parameter variables
    /// </summary>
    public void initGenericVariableAction()
    {
     // Generic action variable
     //                                 Source  Type   Configname   
     //Add new row for each read variable
     elementList[PULSE_STRENGTH_LOWER] = new GenericVariableActionElement(Source.DOC, Type.INT, PULSE_STRENGTH_LOWER);
     // All seven entries are read from the document as integers. UnPackAttributes and
     // getAttributes index elementList with these keys, so they expect these entries to exist.
     elementList[PULSE_STRENGTH_UPPER] = new GenericVariableActionElement(Source.DOC, Type.INT, PULSE_STRENGTH_UPPER);
     elementList[ENABLE_PORT_LOWER]    = new GenericVariableActionElement(Source.DOC, Type.INT, ENABLE_PORT_LOWER);
     elementList[ENABLE_PORT_UPPER]    = new GenericVariableActionElement(Source.DOC, Type.INT, ENABLE_PORT_UPPER);
     elementList[BLEEDING_MODE_LOWER]  = new GenericVariableActionElement(Source.DOC, Type.INT, BLEEDING_MODE_LOWER);
     elementList[BLEEDING_MODE_UPPER]  = new GenericVariableActionElement(Source.DOC, Type.INT, BLEEDING_MODE_UPPER);

     elementList[BLOOD_FLOW]           = new GenericVariableActionElement(Source.DOC, Type.INT, BLOOD_FLOW);

     setActionName("BleedingAction");
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public BleedingAction()
		{
			// InitializeComponent must run first, because every later step sets text or values on
			// the controls it creates.
			InitializeComponent();
			initGenericVariableAction();
			AdjustLayout();

			#region Translate captions

			Text = Params.resTranslate("Bleeding menu");
			bleedingUpperGroupBox.Text = myResources.BleedingUpperLabel;
			bleedingLowerGroupBox.Text = myResources.BleedingLowerLabel;

			bleedingEnabledLowerLabel.Text = Params.resTranslate("Bleeding enabled:");
			bleedingEnabledUpperLabel.Text = Params.resTranslate("Bleeding enabled:");
			lowerPortOnRadioButton.Text    = Params.resTranslate("On");
			upperPortOnRadioButton.Text    = Params.resTranslate("On");
			lowerPortOffRadioButton.Text   = Params.resTranslate("Off");
			upperPortOffRadioButton.Text   = Params.resTranslate("Off");
			lowerPortNoChangeRadioButton.Text = Params.resTranslate("No change");
			upperPortNoChangeRadioButton.Text = Params.resTranslate("No change");
			bleedingRateUpperLabel.Text    = Params.resTranslate("Bleeding rate:");
			bleedingRateLowerLabel.Text    = Params.resTranslate("Bleeding rate:");
			bleedingTypeUpperLabel.Text    = Params.resTranslate("Bleeding type:");
			bleedingTypeLowerLabel.Text    = Params.resTranslate("Bleeding type:");
			bleedingLabel.Text = Params.resTranslate("Bleeding:");
			mlminLabel.Text = Params.resTranslate("ml/min");

      // The item order fixes what each index means everywhere else in this class: 0 is Venous, 1
      // is Arterial and 2 is No change.
      bleedingModeLowerComboBox.Items.Add(Params.resTranslate("Venous"));
      bleedingModeLowerComboBox.Items.Add(Params.resTranslate("Arterial"));
      bleedingModeLowerComboBox.Items.Add(Params.resTranslate("No change"));
      
      bleedingModeUpperComboBox.Items.Add(Params.resTranslate("Venous"));
      bleedingModeUpperComboBox.Items.Add(Params.resTranslate("Arterial"));
      bleedingModeUpperComboBox.Items.Add(Params.resTranslate("No change"));
			#endregion

			// Index 2 is No change, so a new action starts with both modes unset.
			bleedingModeLowerComboBox.SelectedIndex = 2;
			bleedingModeUpperComboBox.SelectedIndex = 2;

			// Setting a slider to 50 fires ValueChanged, which writes "50" into its textbox. The
			// lines below then overwrite that with "--", which the TextChanged handler leaves
			// alone, so each slider keeps 50 while its textbox shows no value.
			percentLowerHScrollBar.Value = 50;
			percentUpperHScrollBar.Value = 50;
			percentLowerHScrollBar.DisplayPlusMinusLabels = false;
			percentUpperHScrollBar.DisplayPlusMinusLabels = false;

			percentLowerTextBox.Text = "--";
			percentUpperTextBox.Text = "--";

			// Brings the enabled state of the rate and mode controls in line with the port radio
			// buttons.
			updateEnabledControls();
		}

    /// <summary>
    /// Specify whether this action is available as a manually triggered event or not
    /// </summary>
    /// <returns>Allways false</returns>
    public override bool isEventType()
    {
      return false;
    }
		/// <summary>
		/// Change the value shown in the lower bleeding intensity textbox depending on where the slider is positioned. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void percentLowerHScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			// The text is written only when it differs. This ends the round trip with
			// percentLowerTextBox_TextChanged, which sets the slider from the text.
			if (percentLowerTextBox.Text != percentLowerHScrollBar.Value.ToString())
			{
				percentLowerTextBox.Text = percentLowerHScrollBar.Value.ToString();
			}
		}
		/// <summary>
		/// Change the value shown in the upper bleeding intensity textbox depending on where the slider is positioned. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void percentUpperHScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			// Same guard as for the lower slider.
			if (percentUpperTextBox.Text != percentUpperHScrollBar.Value.ToString())
			{
				percentUpperTextBox.Text = percentUpperHScrollBar.Value.ToString();
			}
		}
		/// <summary>
		/// Set the lower bleeding intensity value if a valid value was entered in the lower bleeding intensity textbox.
		/// Otherwise set the textbox-value to the value in the slider. 
		/// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
		private void percentLowerTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// A parsed number moves the slider, whose ValueChanged then finds the text already
			// equal and stops. If parsing fails, empty text sets the slider to 0 and leaves the
			// text empty, "--" is kept as the no-value marker, and any other text, such as "5a",
			// is replaced by the slider's current value.
			try
			{
				percentLowerHScrollBar.Value = int.Parse(percentLowerTextBox.Text);
			}
			catch (Exception)
			{
				if (percentLowerTextBox.Text == "")
				{
					percentLowerHScrollBar.Value = 0;
				}
				else if (percentLowerTextBox.Text != "--")
				{
					percentLowerTextBox.Text = percentLowerHScrollBar.Value.ToString();
				}
			}
		}
		/// <summary>
		/// Set the upper bleeding intensity value if a valid value was entered in the upper bleeding intensity textbox.
		/// Otherwise set the textbox-value to the value in the slider. 
		/// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
		private void percentUpperTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Same rules as the lower textbox: empty text sets the slider to 0, "--" is kept, and
			// any other non-number reverts to the slider's value.
			try
			{
				percentUpperHScrollBar.Value = int.Parse(percentUpperTextBox.Text);
			}
			catch (Exception)
			{
				if (percentUpperTextBox.Text == "")
				{
					percentUpperHScrollBar.Value = 0;
				}
				else if (percentUpperTextBox.Text != "--")
				{
					percentUpperTextBox.Text = percentUpperHScrollBar.Value.ToString();
				}
			}
		}
	  /// <summary>
	  /// Update and change the status of the controls
	  /// </summary>
	  /// <param name="sender"></param>
	  /// <param name="e"></param>
		private void upperChangeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			updateEnabledControls();
    }
    /// <summary>
    /// Update and change the status of the controls
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
		private void lowerChangeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			updateEnabledControls();
		}


    /// <summary>
    /// Check if the state of the controls should be changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
		private void upperPortEnableChanged(object sender, System.EventArgs e)
		{
			// All three upper radio buttons are wired to this handler. Switching between them
			// calls it both for the button being cleared and for the one being checked.
			updateEnabledControls();
		}
    /// <summary>
    /// Check if the state of the controls should be changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
		private void lowerPortEnableChanged(object sender, System.EventArgs e)
		{
			updateEnabledControls();
		}

     /// <summary>
     /// Make sure that a valid number is used
     /// </summary>
     /// <param name="sender"></param>
     /// <param name="e"></param>
     private void checkNumericTextBox(object sender, System.EventArgs e)
     {
       // This is the Leave handler of both percent textboxes and of the blood-flow textbox, and
       // the cast expects the sender to be a TextBox.
       TextBox tb = (TextBox)sender;
       try
       {
         int.Parse(tb.Text);
       }
       catch(Exception)
       {
         // Empty or non-integer text becomes "--". For a percent textbox this fires TextChanged,
         // which keeps "--" as it is, so the slider holds its last value.
         tb.Text = "--";
       }
      }


    /// <summary>
    /// Update the enabled property of all controls depending on the values set by the radio buttons
    /// </summary>
		private void updateEnabledControls()
		{
      // A port's slider, textbox and mode combo are usable only while its On button is checked;
      // Off and No change both disable them.
      percentUpperHScrollBar.Enabled = upperPortOnRadioButton.Checked;
      percentUpperTextBox.Enabled = upperPortOnRadioButton.Checked;
      bleedingModeUpperComboBox.Enabled = upperPortOnRadioButton.Checked;

      percentLowerHScrollBar.Enabled = lowerPortOnRadioButton.Checked;
      percentLowerTextBox.Enabled = lowerPortOnRadioButton.Checked;
      bleedingModeLowerComboBox.Enabled = lowerPortOnRadioButton.Checked;


			
      // When a port is On, its textbox is rewritten from the slider. This replaces a "--" left
      // from No change with a number, for example "50" after construction.
      if (lowerPortOnRadioButton.Checked)
      {
        if (percentLowerTextBox.Text != percentLowerHScrollBar.Value.ToString())
        {
          percentLowerTextBox.Text = percentLowerHScrollBar.Value.ToString();
        }      
      }
      if (upperPortOnRadioButton.Checked)
      {
        if (percentUpperTextBox.Text != percentUpperHScrollBar.Value.ToString())
        {
          percentUpperTextBox.Text = percentUpperHScrollBar.Value.ToString();
        }      
      }
			
			// No change resets the percent text to "--" and the mode to index 2, so getAttributes
			// and writeToUnifiedFormat send neither value. Off disables the controls but keeps
			// their text and mode.
			if (lowerPortNoChangeRadioButton.Checked)
			{
        percentLowerTextBox.Text = "--";
        bleedingModeLowerComboBox.SelectedIndex = 2;
			}

			if (upperPortNoChangeRadioButton.Checked)
			{
				percentUpperTextBox.Text = "--";
				bleedingModeUpperComboBox.SelectedIndex = 2;
			}
		}


    /// <summary>
    /// Unpack the attributes string and set the textboxes etc. accordingly
    /// </summary>
    /// <param name="attributes">string that contain the attributes of the action</param>
    public override void UnPackAttributes(string attributes)
    {
      // The base call fills each element's data from the packed string. Each step below then
      // pushes one value into the controls inside its own try block, so one bad value does not
      // stop the rest.
      base.UnPackAttributes(attributes);

      //ENABLE_PORT
      try
      {
        // A value of 1 checks On and 0 checks Off. Any other integer, such as 2, sets both to
        // false and leaves No change alone. Data that does not parse as an integer selects No
        // change.
        lowerPortOnRadioButton.Checked  = int.Parse(elementList[ENABLE_PORT_LOWER].data) == 1;
        lowerPortOffRadioButton.Checked = int.Parse(elementList[ENABLE_PORT_LOWER].data) == 0;
      }
      catch(Exception)
      {
        lowerPortNoChangeRadioButton.Checked = true;
      }
      //ENABLE_PORT
      try
      {
        upperPortOnRadioButton.Checked  = int.Parse(elementList[ENABLE_PORT_UPPER].data) == 1;
        upperPortOffRadioButton.Checked = int.Parse(elementList[ENABLE_PORT_UPPER].data) == 0;
      }
      catch(Exception)
      {
        upperPortNoChangeRadioButton.Checked = true;
      }

      //BLEEDING_MODE_LOWER
      try
      {
        // This runs after the port buttons because their CheckedChanged calls
        // updateEnabledControls, which forces the mode to No change when No change is checked. The
        // stored value is inverted into an index: 1 becomes 0 (Venous) and 0 becomes 1 (Arterial).
        // A stored 2 gives -1, which clears the selection. A value such as 5 gives an index out of
        // range, the ComboBox throws, and the catch selects No change.
        bleedingModeLowerComboBox.SelectedIndex = 1 - int.Parse(elementList[BLEEDING_MODE_LOWER].data);
      }
      catch(Exception)
      {
        bleedingModeLowerComboBox.SelectedIndex = 2;
      }

      //BLEEDING_MODE_UPPER
      try
      {
        bleedingModeUpperComboBox.SelectedIndex = 1 - int.Parse(elementList[BLEEDING_MODE_UPPER].data);
      }
      catch(Exception)
      {
        bleedingModeUpperComboBox.SelectedIndex = 2;
      }

      try
      {
        // Non-empty data is copied as text, which fires TextChanged and moves the slider. Empty
        // data leaves whatever text the earlier radio-button handling put in the box.
        if (elementList[PULSE_STRENGTH_LOWER].data != "") {
          percentLowerTextBox.Text = elementList[PULSE_STRENGTH_LOWER].data;
        }
      }
      catch(Exception)
      {
        percentLowerTextBox.Text = "--";
      }

      try
      {
        if (elementList[PULSE_STRENGTH_UPPER].data != "") {
          percentUpperTextBox.Text = elementList[PULSE_STRENGTH_UPPER].data;
        }
      }
      catch(Exception)
      {
        percentUpperTextBox.Text = "--";
      }

      try
      {
        // Parsing and formatting again normalises the text, so "007" becomes "7"; anything that is
        // not an integer shows "--".
        bleedingTextBox.Text = int.Parse(elementList[BLOOD_FLOW].data).ToString();
      }
      catch(Exception)
      {
        bleedingTextBox.Text = "--";
      }
    }

    /// <summary>
    /// Parse the attributes of the dialog
    /// </summary>
    /// <returns>Return a string that packs the attributes of the dialog</returns>
    public override string getAttributes()
    {    
      // The valve is stored as "1" for On and "0" otherwise. With No change checked, "0" is still
      // stored but the element is marked not in use.
      elementList[ENABLE_PORT_LOWER].data = lowerPortOnRadioButton.Checked ? "1" : "0";
      elementList[ENABLE_PORT_LOWER].inUse = !lowerPortNoChangeRadioButton.Checked;

      elementList[ENABLE_PORT_UPPER].data = upperPortOnRadioButton.Checked ? "1" : "0";
      elementList[ENABLE_PORT_UPPER].inUse = !upperPortNoChangeRadioButton.Checked;

      // The mapping is the reverse of UnPackAttributes: Venous (index 0) is stored as "1" and
      // Arterial (index 1) as "0". Only the No change case sets inUse; in every other case inUse
      // keeps its earlier value, and an index of -1 leaves data as it was.
      if (bleedingModeLowerComboBox.SelectedIndex == 2)//No change
      {
        elementList[BLEEDING_MODE_LOWER].inUse = false;
      }
      else
      {
        if (bleedingModeLowerComboBox.SelectedIndex == 1) //Arterial
        {
          elementList[BLEEDING_MODE_LOWER].data = "0";
        }
        else if (bleedingModeLowerComboBox.SelectedIndex == 0) //Venous
        {
          elementList[BLEEDING_MODE_LOWER].data = "1";
        }
      }

      if (bleedingModeUpperComboBox.SelectedIndex == 2)//No change
      {
        elementList[BLEEDING_MODE_UPPER].inUse = false;
      }
      else
      {
        if (bleedingModeUpperComboBox.SelectedIndex == 1) //Arterial
        {
          elementList[BLEEDING_MODE_UPPER].data = "0";
        }
        else if (bleedingModeUpperComboBox.SelectedIndex == 0) //Venous
        {
          elementList[BLEEDING_MODE_UPPER].data = "1";
        }
      }

      try
      {
        // When the port is not On, the data becomes "--" and the element is not in use. When it is
        // On, text such as "--" makes int.Parse throw before data is assigned, so the catch clears
        // only inUse and data keeps its previous value.
        elementList[PULSE_STRENGTH_LOWER].data = !lowerPortOnRadioButton.Checked? "--": int.Parse(percentLowerTextBox.Text).ToString();
        elementList[PULSE_STRENGTH_LOWER].inUse = lowerPortOnRadioButton.Checked;
      }
      catch(Exception)
      {
        elementList[PULSE_STRENGTH_LOWER].inUse = false;
      }

      try
      {
        elementList[PULSE_STRENGTH_UPPER].data = !upperPortOnRadioButton.Checked? "--": int.Parse(percentUpperTextBox.Text).ToString();
        elementList[PULSE_STRENGTH_UPPER].inUse = upperPortOnRadioButton.Checked;
      }
      catch(Exception)
      {
        elementList[PULSE_STRENGTH_UPPER].inUse = false;
      }

      try
      {
        // A valid number is stored normalised. On failure only inUse is cleared, and a success
        // does not set inUse to true.
        elementList[BLOOD_FLOW].data = int.Parse(bleedingTextBox.Text).ToString();
      }
      catch(Exception)
      {
        elementList[BLOOD_FLOW].inUse = false;
      }

      // The base class packs the updated elementList into the returned string.
      return base.getAttributes();
    }
    #region Unified
    /// <summary>
    /// Adds single-value responses to responseGroup for the settings that are set. Each port's
    /// on/off is written unless No change is checked, each mode unless index 2 is selected, and
    /// each strength only while that port is On. The blood-flow value is not written here.
    /// </summary>
    public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
    {
      if (!this.lowerPortNoChangeRadioButton.Checked)
      {
        Zalrevel.ScenarioFileLib.SingleValueResponseType bloodOnOffLowerRadioButton = Unified.getSingleValueResponse(responseGroup);
        bloodOnOffLowerRadioButton.Id= Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.bloodonoff_lower);

        // NewValue is true for On and false for Off.
        bloodOnOffLowerRadioButton.NewValue = Unified.toUnifiedString(this.lowerPortOnRadioButton.Checked);
      }
      if (!this.upperPortNoChangeRadioButton.Checked)
      {
        Zalrevel.ScenarioFileLib.SingleValueResponseType bloodOnOffUpperRadioButton = Unified.getSingleValueResponse(responseGroup);
        bloodOnOffUpperRadioButton.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.bloodonoff_upper);

        bloodOnOffUpperRadioButton.NewValue = Unified.toUnifiedString(this.upperPortOnRadioButton.Checked);
      }
      if (bleedingModeLowerComboBox.SelectedIndex != 2)
      {
        Zalrevel.ScenarioFileLib.SingleValueResponseType bloodModeLowerSelected = Unified.getSingleValueResponse(responseGroup);
        bloodModeLowerSelected.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.BloodModeLower);
        // Arterial is written as false and Venous as true, the same polarity as the "0" and "1"
        // that getAttributes stores. A selection of -1 passes the != 2 test, so it gets a response
        // with an Id but no NewValue set here.
        if (this.bleedingModeLowerComboBox.SelectedIndex == 1)
        {
          bloodModeLowerSelected.NewValue = Unified.toUnifiedString(false);
        }
        else // Venous mode chosen
        {
          if (this.bleedingModeLowerComboBox.SelectedIndex == 0)
            bloodModeLowerSelected.NewValue = Unified.toUnifiedString(true);
        }
      }

      if (bleedingModeUpperComboBox.SelectedIndex != 2)
      {
        Zalrevel.ScenarioFileLib.SingleValueResponseType bloodModeUpperSelected = Unified.getSingleValueResponse(responseGroup);
        bloodModeUpperSelected.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.BloodModeUpper);
        if (this.bleedingModeUpperComboBox.SelectedIndex == 1)
        {
          bloodModeUpperSelected.NewValue = Unified.toUnifiedString(false);
        }
        else // Venous mode chosen
        {
          if (this.bleedingModeUpperComboBox.SelectedIndex == 0)
            bloodModeUpperSelected.NewValue = Unified.toUnifiedString(true);
        }
      }

      try
      {
        if (this.lowerPortOnRadioButton.Checked)
        {
          // Parsing happens before getSingleValueResponse, so text such as "--" throws before any
          // response is obtained, and the catch skips the strength without notice.
          int bleedPercentLower = int.Parse(this.percentLowerTextBox.Text);
          Zalrevel.ScenarioFileLib.SingleValueResponseType bloodStrengthLower = Unified.getSingleValueResponse(responseGroup);
          bloodStrengthLower.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.BloodStrengthLower);

          bloodStrengthLower.NewValue = Unified.toUnifiedString(bleedPercentLower);
        }
      }
      catch (Exception)
      {
      }
      try
      {
        if (this.upperPortOnRadioButton.Checked)
        {
          int bleedPercentUpper = int.Parse(this.percentUpperTextBox.Text);
          Zalrevel.ScenarioFileLib.SingleValueResponseType bloodStrengthUpper = Unified.getSingleValueResponse(responseGroup);
          bloodStrengthUpper.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.BloodStrengthUpper);

          bloodStrengthUpper.NewValue = Unified.toUnifiedString(bleedPercentUpper);
        }
      }
      catch (Exception)
      {
      }
    }
    #endregion


    /// <summary>
    /// Make a short Identification name using the parameter settings and return the string. 
    /// </summary>
    /// <returns>A short identification of the action </returns>
    public override string getIdentification()
		{
			// Every part ends with the separator "§  ". The saved copy of the opening lets the
			// method tell whether anything was added.
			string identificationstring = Params.resTranslate("Bleeding")+"§  ";
      string orgidentificationstring = identificationstring;

			if (lowerPortOffRadioButton.Checked)
			{
        identificationstring += Params.resTranslate("Lower port")+": "+Params.resTranslate("Off")+"§  ";
			}			
      if (lowerPortOnRadioButton.Checked)
			{
        identificationstring += Params.resTranslate("Lower port")+": "+Params.resTranslate("On")+"§  ";
			}			
      if (upperPortOffRadioButton.Checked)
			{
        identificationstring += Params.resTranslate("Upper port")+": "+Params.resTranslate("Off")+"§  ";
			}			
      if (upperPortOnRadioButton.Checked)
			{
        identificationstring += Params.resTranslate("Upper port")+": "+Params.resTranslate("On")+"§  ";
			}			
			if (bleedingModeLowerComboBox.SelectedIndex == 0)
			{
        identificationstring += Params.resTranslate("Lower mode")+": "+Params.resTranslate("Venous")+"§  ";
			}
			if (bleedingModeLowerComboBox.SelectedIndex == 1)
			{
        identificationstring += Params.resTranslate("Lower mode")+": "+Params.resTranslate("Arterial")+"§  ";
			}
			if (bleedingModeUpperComboBox.SelectedIndex == 0)
			{
        identificationstring += Params.resTranslate("Upper mode")+": "+Params.resTranslate("Venous")+"§  ";
			}
			if (bleedingModeUpperComboBox.SelectedIndex == 1)
			{
        identificationstring += Params.resTranslate("Upper mode")+": "+Params.resTranslate("Arterial")+"§  ";
			}
			// Strength is listed only for an On port whose textbox does not show "--", which
			// matches when getAttributes marks it in use.
			if (percentLowerTextBox.Text != "--" && lowerPortOnRadioButton.Checked )
			{
        identificationstring += Params.resTranslate("Lower strength: ")+percentLowerTextBox.Text+" %§  ";
      }				
			if (percentUpperTextBox.Text != "--" && upperPortOnRadioButton.Checked)
			{
        identificationstring += Params.resTranslate("Upper strength: ")+percentUpperTextBox.Text+" %§  ";
			}	
      if (bleedingTextBox.Text != "--")
      {
        identificationstring += Params.resTranslate("Blood flow: ")+" "+bleedingTextBox.Text+Params.resTranslate("ml/min")+"§  ";
      }
      // If nothing was added, the method returns an empty string instead of the bare title.
      if (identificationstring == orgidentificationstring)
        return "";

      // Removing two characters drops only the trailing spaces and keeps the last §, so "Bleeding§
      // Lower port: On§  " becomes "Bleeding§  Lower port: On§".
      if (identificationstring.EndsWith("§  "))
        identificationstring = identificationstring.Substring(0,identificationstring.Length-2);

      return identificationstring;
		}

	  #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Components are released only on an explicit dispose; the base call runs in both cases.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.label1 = new System.Windows.Forms.Label();
            this.bleedingUpperGroupBox = new System.Windows.Forms.GroupBox();
            this.bleedingRateUpperLabel = new System.Windows.Forms.Label();
            this.bleedingTypeUpperLabel = new System.Windows.Forms.Label();
            this.upperPortNoChangeRadioButton = new System.Windows.Forms.RadioButton();
            this.upperPortOffRadioButton = new System.Windows.Forms.RadioButton();
            this.upperPortOnRadioButton = new System.Windows.Forms.RadioButton();
            this.percentUpperTextBox = new System.Windows.Forms.TextBox();
            this.bleedingEnabledUpperLabel = new System.Windows.Forms.Label();
            this.percentUpperHScrollBar = new ZalrevelWidgets.SAPSslider();
            this.bleedingModeUpperComboBox = new System.Windows.Forms.ComboBox();
            this.bleedingLowerGroupBox = new System.Windows.Forms.GroupBox();
            this.bleedingRateLowerLabel = new System.Windows.Forms.Label();
            this.bleedingTypeLowerLabel = new System.Windows.Forms.Label();
            this.lowerPortNoChangeRadioButton = new System.Windows.Forms.RadioButton();
            this.bleedingEnabledLowerLabel = new System.Windows.Forms.Label();
            this.lowerPortOffRadioButton = new System.Windows.Forms.RadioButton();
            this.percentLowerTextBox = new System.Windows.Forms.TextBox();
            this.lowerPortOnRadioButton = new System.Windows.Forms.RadioButton();
            this.percentLowerHScrollBar = new ZalrevelWidgets.SAPSslider();
            this.label2 = new System.Windows.Forms.Label();
            this.bleedingModeLowerComboBox = new System.Windows.Forms.ComboBox();
            this.bleedingLabel = new System.Windows.Forms.Label();
            this.mlminLabel = new System.Windows.Forms.Label();
            this.bleedingTextBox = new System.Windows.Forms.TextBox();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.bleedingUpperGroupBox.SuspendLayout();
            this.bleedingLowerGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.bleedingTextBox);
            this.contentPanel.Controls.Add(this.mlminLabel);
            this.contentPanel.Controls.Add(this.bleedingLabel);
            this.contentPanel.Controls.Add(this.bleedingLowerGroupBox);
            this.contentPanel.Controls.Add(this.bleedingUpperGroupBox);
            this.contentPanel.Padding = new System.Windows.Forms.Padding(9, 9, 9, 9);
            this.contentPanel.Size = new System.Drawing.Size(524, 402);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Location = new System.Drawing.Point(0, 402);
            this.bottomPanel.Padding = new System.Windows.Forms.Padding(9, 0, 9, 9);
            this.bottomPanel.Size = new System.Drawing.Size(524, 112);
            // 
            // performWhenPanel
            // 
            this.performWhenPanel.Location = new System.Drawing.Point(9, 0);
            this.performWhenPanel.Size = new System.Drawing.Size(344, 103);
            // 
            // grpPerformWhen
            // 
            this.grpPerformWhen.Size = new System.Drawing.Size(344, 103);
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(17, 0);
            this.testButton.Size = new System.Drawing.Size(145, 74);
            // 
            // OKCancelPanel
            // 
            this.OKCancelPanel.Location = new System.Drawing.Point(353, 74);
            this.OKCancelPanel.Size = new System.Drawing.Size(162, 29);
            // 
            // OKButton
            // 
            this.OKButton.Size = new System.Drawing.Size(70, 25);
            // 
            // theCancelButton
            // 
            this.theCancelButton.Location = new System.Drawing.Point(92, 4);
            this.theCancelButton.Size = new System.Drawing.Size(70, 25);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(309, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(19, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "%";
            // 
            // bleedingUpperGroupBox
            // 
            this.bleedingUpperGroupBox.Controls.Add(this.bleedingRateUpperLabel);
            this.bleedingUpperGroupBox.Controls.Add(this.bleedingTypeUpperLabel);
            this.bleedingUpperGroupBox.Controls.Add(this.upperPortNoChangeRadioButton);
            this.bleedingUpperGroupBox.Controls.Add(this.upperPortOffRadioButton);
            this.bleedingUpperGroupBox.Controls.Add(this.upperPortOnRadioButton);
            this.bleedingUpperGroupBox.Controls.Add(this.percentUpperTextBox);
            this.bleedingUpperGroupBox.Controls.Add(this.bleedingEnabledUpperLabel);
            this.bleedingUpperGroupBox.Controls.Add(this.percentUpperHScrollBar);
            this.bleedingUpperGroupBox.Controls.Add(this.label1);
            this.bleedingUpperGroupBox.Controls.Add(this.bleedingModeUpperComboBox);
            this.bleedingUpperGroupBox.Location = new System.Drawing.Point(54, 18);
            this.bleedingUpperGroupBox.Name = "bleedingUpperGroupBox";
            this.bleedingUpperGroupBox.Size = new System.Drawing.Size(383, 153);
            this.bleedingUpperGroupBox.TabIndex = 1;
            this.bleedingUpperGroupBox.TabStop = false;
            this.bleedingUpperGroupBox.Text = "<Upper port>";
            // 
            // bleedingRateUpperLabel
            // 
            this.bleedingRateUpperLabel.AutoSize = true;
            this.bleedingRateUpperLabel.Location = new System.Drawing.Point(7, 60);
            this.bleedingRateUpperLabel.Name = "bleedingRateUpperLabel";
            this.bleedingRateUpperLabel.Size = new System.Drawing.Size(101, 14);
            this.bleedingRateUpperLabel.TabIndex = 11;
            this.bleedingRateUpperLabel.Text = "<Bleeding rate:>";
            // 
            // bleedingTypeUpperLabel
            // 
            this.bleedingTypeUpperLabel.AutoSize = true;
            this.bleedingTypeUpperLabel.Location = new System.Drawing.Point(7, 103);
            this.bleedingTypeUpperLabel.Name = "bleedingTypeUpperLabel";
            this.bleedingTypeUpperLabel.Size = new System.Drawing.Size(104, 14);
            this.bleedingTypeUpperLabel.TabIndex = 10;
            this.bleedingTypeUpperLabel.Text = "<Bleeding type:>";
            // 
            // upperPortNoChangeRadioButton
            // 
            this.upperPortNoChangeRadioButton.AutoSize = true;
            this.upperPortNoChangeRadioButton.Location = new System.Drawing.Point(260, 18);
            this.upperPortNoChangeRadioButton.Name = "upperPortNoChangeRadioButton";
            this.upperPortNoChangeRadioButton.Size = new System.Drawing.Size(90, 17);
            this.upperPortNoChangeRadioButton.TabIndex = 9;
            this.upperPortNoChangeRadioButton.TabStop = true;
            this.upperPortNoChangeRadioButton.Text = "<No change>";
            this.upperPortNoChangeRadioButton.UseVisualStyleBackColor = true;
            this.upperPortNoChangeRadioButton.CheckedChanged += new System.EventHandler(this.upperPortEnableChanged);
            // 
            // upperPortOffRadioButton
            // 
            this.upperPortOffRadioButton.AutoSize = true;
            this.upperPortOffRadioButton.Location = new System.Drawing.Point(188, 18);
            this.upperPortOffRadioButton.Name = "upperPortOffRadioButton";
            this.upperPortOffRadioButton.Size = new System.Drawing.Size(51, 17);
            this.upperPortOffRadioButton.TabIndex = 8;
            this.upperPortOffRadioButton.TabStop = true;
            this.upperPortOffRadioButton.Text = "<Off>";
            this.upperPortOffRadioButton.UseVisualStyleBackColor = true;
            this.upperPortOffRadioButton.CheckedChanged += new System.EventHandler(this.upperPortEnableChanged);
            // 
            // upperPortOnRadioButton
            // 
            this.upperPortOnRadioButton.AutoSize = true;
            this.upperPortOnRadioButton.Location = new System.Drawing.Point(123, 18);
            this.upperPortOnRadioButton.Name = "upperPortOnRadioButton";
            this.upperPortOnRadioButton.Size = new System.Drawing.Size(51, 17);
            this.upperPortOnRadioButton.TabIndex = 3;
            this.upperPortOnRadioButton.TabStop = true;
            this.upperPortOnRadioButton.Text = "<On>";
            this.upperPortOnRadioButton.UseVisualStyleBackColor = true;
            this.upperPortOnRadioButton.CheckedChanged += new System.EventHandler(this.upperPortEnableChanged);
            // 
            // percentUpperTextBox
            // 
            this.percentUpperTextBox.Location = new System.Drawing.Point(276, 54);
            this.percentUpperTextBox.Name = "percentUpperTextBox";
            this.percentUpperTextBox.Size = new System.Drawing.Size(34, 22);
            this.percentUpperTextBox.TabIndex = 2;
            this.percentUpperTextBox.TextChanged += new System.EventHandler(this.percentUpperTextBox_TextChanged);
            this.percentUpperTextBox.Leave += new System.EventHandler(this.checkNumericTextBox);
            // 
            // bleedingEnabledUpperLabel
            // 
            this.bleedingEnabledUpperLabel.AutoSize = true;
            this.bleedingEnabledUpperLabel.Location = new System.Drawing.Point(7, 22);
            this.bleedingEnabledUpperLabel.Name = "bleedingEnabledUpperLabel";
            this.bleedingEnabledUpperLabel.Size = new System.Drawing.Size(115, 14);
            this.bleedingEnabledUpperLabel.TabIndex = 7;
            this.bleedingEnabledUpperLabel.Text = "<Bleeding enable:>";
            // 
            // percentUpperHScrollBar
            // 
            this.percentUpperHScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.percentUpperHScrollBar.BarPenColor = System.Drawing.Color.Black;
            this.percentUpperHScrollBar.DisplayIncreaseDecrease = false;
            this.percentUpperHScrollBar.DisplayPlusMinusLabels = false;
            this.percentUpperHScrollBar.DisplayReversedThumb = false;
            this.percentUpperHScrollBar.LargeChange = ((uint)(5u));
            this.percentUpperHScrollBar.Location = new System.Drawing.Point(119, 48);
            this.percentUpperHScrollBar.MouseEffects = false;
            this.percentUpperHScrollBar.Name = "percentUpperHScrollBar";
            this.percentUpperHScrollBar.Size = new System.Drawing.Size(150, 32);
            this.percentUpperHScrollBar.SliderBarExtension = 0;
            this.percentUpperHScrollBar.SmallChange = ((uint)(1u));
            this.percentUpperHScrollBar.TabIndex = 2;
            this.percentUpperHScrollBar.ThumbPenColor = System.Drawing.Color.Black;
            this.percentUpperHScrollBar.ThumbSize = 10;
            this.percentUpperHScrollBar.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.percentUpperHScrollBar_ValueChanged);
            // 
            // bleedingModeUpperComboBox
            // 
            this.bleedingModeUpperComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bleedingModeUpperComboBox.FormattingEnabled = true;
            this.bleedingModeUpperComboBox.Location = new System.Drawing.Point(118, 100);
            this.bleedingModeUpperComboBox.Name = "bleedingModeUpperComboBox";
            this.bleedingModeUpperComboBox.Size = new System.Drawing.Size(185, 22);
            this.bleedingModeUpperComboBox.TabIndex = 2;
            // 
            // bleedingLowerGroupBox
            // 
            this.bleedingLowerGroupBox.Controls.Add(this.bleedingRateLowerLabel);
            this.bleedingLowerGroupBox.Controls.Add(this.bleedingTypeLowerLabel);
            this.bleedingLowerGroupBox.Controls.Add(this.lowerPortNoChangeRadioButton);
            this.bleedingLowerGroupBox.Controls.Add(this.bleedingEnabledLowerLabel);
            this.bleedingLowerGroupBox.Controls.Add(this.lowerPortOffRadioButton);
            this.bleedingLowerGroupBox.Controls.Add(this.percentLowerTextBox);
            this.bleedingLowerGroupBox.Controls.Add(this.lowerPortOnRadioButton);
            this.bleedingLowerGroupBox.Controls.Add(this.percentLowerHScrollBar);
            this.bleedingLowerGroupBox.Controls.Add(this.label2);
            this.bleedingLowerGroupBox.Controls.Add(this.bleedingModeLowerComboBox);
            this.bleedingLowerGroupBox.Location = new System.Drawing.Point(54, 188);
            this.bleedingLowerGroupBox.Name = "bleedingLowerGroupBox";
            this.bleedingLowerGroupBox.Size = new System.Drawing.Size(383, 153);
            this.bleedingLowerGroupBox.TabIndex = 2;
            this.bleedingLowerGroupBox.TabStop = false;
            this.bleedingLowerGroupBox.Text = "<Lower port>";
            // 
            // bleedingRateLowerLabel
            // 
            this.bleedingRateLowerLabel.AutoSize = true;
            this.bleedingRateLowerLabel.Location = new System.Drawing.Point(6, 66);
            this.bleedingRateLowerLabel.Name = "bleedingRateLowerLabel";
            this.bleedingRateLowerLabel.Size = new System.Drawing.Size(101, 14);
            this.bleedingRateLowerLabel.TabIndex = 14;
            this.bleedingRateLowerLabel.Text = "<Bleeding rate:>";
            // 
            // bleedingTypeLowerLabel
            // 
            this.bleedingTypeLowerLabel.AutoSize = true;
            this.bleedingTypeLowerLabel.Location = new System.Drawing.Point(8, 113);
            this.bleedingTypeLowerLabel.Name = "bleedingTypeLowerLabel";
            this.bleedingTypeLowerLabel.Size = new System.Drawing.Size(104, 14);
            this.bleedingTypeLowerLabel.TabIndex = 13;
            this.bleedingTypeLowerLabel.Text = "<Bleeding type:>";
            // 
            // lowerPortNoChangeRadioButton
            // 
            this.lowerPortNoChangeRadioButton.AutoSize = true;
            this.lowerPortNoChangeRadioButton.Location = new System.Drawing.Point(259, 20);
            this.lowerPortNoChangeRadioButton.Name = "lowerPortNoChangeRadioButton";
            this.lowerPortNoChangeRadioButton.Size = new System.Drawing.Size(90, 17);
            this.lowerPortNoChangeRadioButton.TabIndex = 12;
            this.lowerPortNoChangeRadioButton.TabStop = true;
            this.lowerPortNoChangeRadioButton.Text = "<No change>";
            this.lowerPortNoChangeRadioButton.UseVisualStyleBackColor = true;
            this.lowerPortNoChangeRadioButton.CheckedChanged += new System.EventHandler(this.lowerPortEnableChanged);
            // 
            // bleedingEnabledLowerLabel
            // 
            this.bleedingEnabledLowerLabel.AutoSize = true;
            this.bleedingEnabledLowerLabel.Location = new System.Drawing.Point(7, 22);
            this.bleedingEnabledLowerLabel.Name = "bleedingEnabledLowerLabel";
            this.bleedingEnabledLowerLabel.Size = new System.Drawing.Size(115, 14);
            this.bleedingEnabledLowerLabel.TabIndex = 3;
            this.bleedingEnabledLowerLabel.Text = "<Bleeding enable:>";
            // 
            // lowerPortOffRadioButton
            // 
            this.lowerPortOffRadioButton.AutoSize = true;
            this.lowerPortOffRadioButton.Location = new System.Drawing.Point(187, 20);
            this.lowerPortOffRadioButton.Name = "lowerPortOffRadioButton";
            this.lowerPortOffRadioButton.Size = new System.Drawing.Size(51, 17);
            this.lowerPortOffRadioButton.TabIndex = 11;
            this.lowerPortOffRadioButton.TabStop = true;
            this.lowerPortOffRadioButton.Text = "<Off>";
            this.lowerPortOffRadioButton.UseVisualStyleBackColor = true;
            this.lowerPortOffRadioButton.CheckedChanged += new System.EventHandler(this.lowerPortEnableChanged);
            // 
            // percentLowerTextBox
            // 
            this.percentLowerTextBox.Location = new System.Drawing.Point(278, 58);
            this.percentLowerTextBox.Name = "percentLowerTextBox";
            this.percentLowerTextBox.Size = new System.Drawing.Size(34, 22);
            this.percentLowerTextBox.TabIndex = 2;
            this.percentLowerTextBox.TextChanged += new System.EventHandler(this.percentLowerTextBox_TextChanged);
            this.percentLowerTextBox.Leave += new System.EventHandler(this.checkNumericTextBox);
            // 
            // lowerPortOnRadioButton
            // 
            this.lowerPortOnRadioButton.AutoSize = true;
            this.lowerPortOnRadioButton.Location = new System.Drawing.Point(122, 20);
            this.lowerPortOnRadioButton.Name = "lowerPortOnRadioButton";
            this.lowerPortOnRadioButton.Size = new System.Drawing.Size(51, 17);
            this.lowerPortOnRadioButton.TabIndex = 10;
            this.lowerPortOnRadioButton.TabStop = true;
            this.lowerPortOnRadioButton.Text = "<On>";
            this.lowerPortOnRadioButton.UseVisualStyleBackColor = true;
            this.lowerPortOnRadioButton.CheckedChanged += new System.EventHandler(this.lowerPortEnableChanged);
            // 
            // percentLowerHScrollBar
            // 
            this.percentLowerHScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.percentLowerHScrollBar.BarPenColor = System.Drawing.Color.Black;
            this.percentLowerHScrollBar.DisplayIncreaseDecrease = false;
            this.percentLowerHScrollBar.DisplayPlusMinusLabels = false;
            this.percentLowerHScrollBar.DisplayReversedThumb = false;
            this.percentLowerHScrollBar.LargeChange = ((uint)(5u));
            this.percentLowerHScrollBar.Location = new System.Drawing.Point(119, 53);
            this.percentLowerHScrollBar.MouseEffects = false;
            this.percentLowerHScrollBar.Name = "percentLowerHScrollBar";
            this.percentLowerHScrollBar.Size = new System.Drawing.Size(153, 32);
            this.percentLowerHScrollBar.SliderBarExtension = 0;
            this.percentLowerHScrollBar.SmallChange = ((uint)(1u));
            this.percentLowerHScrollBar.TabIndex = 2;
            this.percentLowerHScrollBar.ThumbPenColor = System.Drawing.Color.Black;
            this.percentLowerHScrollBar.ThumbSize = 10;
            this.percentLowerHScrollBar.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.percentLowerHScrollBar_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(311, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(19, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "%";
            // 
            // bleedingModeLowerComboBox
            // 
            this.bleedingModeLowerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bleedingModeLowerComboBox.FormattingEnabled = true;
            this.bleedingModeLowerComboBox.Location = new System.Drawing.Point(119, 105);
            this.bleedingModeLowerComboBox.Name = "bleedingModeLowerComboBox";
            this.bleedingModeLowerComboBox.Size = new System.Drawing.Size(185, 22);
            this.bleedingModeLowerComboBox.TabIndex = 2;
            // 
            // bleedingLabel
            // 
            this.bleedingLabel.AutoSize = true;
            this.bleedingLabel.Location = new System.Drawing.Point(70, 371);
            this.bleedingLabel.Name = "bleedingLabel";
            this.bleedingLabel.Size = new System.Drawing.Size(75, 14);
            this.bleedingLabel.TabIndex = 5;
            this.bleedingLabel.Text = "<Bleeding:>";
            this.bleedingLabel.Visible = false;
            // 
            // mlminLabel
            // 
            this.mlminLabel.AutoSize = true;
            this.mlminLabel.Location = new System.Drawing.Point(195, 372);
            this.mlminLabel.Name = "mlminLabel";
            this.mlminLabel.Size = new System.Drawing.Size(61, 14);
            this.mlminLabel.TabIndex = 6;
            this.mlminLabel.Text = "<ml/min>";
            this.mlminLabel.Visible = false;
            // 
            // bleedingTextBox
            // 
            this.bleedingTextBox.Location = new System.Drawing.Point(139, 364);
            this.bleedingTextBox.Name = "bleedingTextBox";
            this.bleedingTextBox.Size = new System.Drawing.Size(51, 22);
            this.bleedingTextBox.TabIndex = 7;
            this.bleedingTextBox.Visible = false;
            this.bleedingTextBox.Leave += new System.EventHandler(this.checkNumericTextBox);
            // 
            // BleedingAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 514);
            this.Name = "BleedingAction";
            this.Text = "<BleedingAction>";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.bleedingUpperGroupBox.ResumeLayout(false);
            this.bleedingUpperGroupBox.PerformLayout();
            this.bleedingLowerGroupBox.ResumeLayout(false);
            this.bleedingLowerGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
