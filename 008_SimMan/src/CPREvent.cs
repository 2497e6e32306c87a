/*
 * A dialog for a scenario event that fires when ventilations, compressions or CPR are started, are
 * stopped, or have accumulated past a number of seconds. The user picks one detect type in the
 * group box and one mode from started, stopped and accumulated. getEventType reduces the detect
 * choice to 1, 2 or 3, and getAttributes, getAssociatedCode, getIdentification and
 * writeToUnifiedFormat each branch on that code together with the checked mode. UnPackAttributes
 * reads the short strings that getAttributes writes, such as "VA60" or "S", so settings round-trip
 * between them. setAttributes keeps a copy of the current string so onCancel can put it back, and
 * onExit refuses to finish while no detect type is chosen or the seconds are above 1000.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{
    /// <summary>
    /// Summary description for CPREvent.
    /// </summary>
    public class CPREvent : ScenarioElement
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds the three detect radio buttons. Because they share this container, checking one
        /// clears the others, so getEventType can test them one after another and find at most one
        /// checked.
        /// </summary>
        private System.Windows.Forms.GroupBox detectBox;
        private System.Windows.Forms.RadioButton ventButton;
        private System.Windows.Forms.RadioButton compButton;
        /// <summary>
        /// The started, stopped and accumulated buttons sit together in contentPanel, so they form
        /// their own exclusive group, separate from the detect group.
        /// </summary>
        private System.Windows.Forms.RadioButton startedButton;
        private System.Windows.Forms.RadioButton stoppedButton;
        private System.Windows.Forms.RadioButton accButton;
        private System.Windows.Forms.Label secondsLabel;
        /// <summary>
        /// Seconds threshold for accumulated mode. The designer sets a step of 5, a maximum of 1000
        /// and a default of 60, and the control is enabled only while accButton is checked.
        /// </summary>
        private FormattedNumericUpDown secondsUpDown;
        /// <summary>
        /// One delegate is shared by all three mode buttons, so any change of mode re-evaluates the
        /// seconds controls.
        /// </summary>
        private System.EventHandler checkHandler;

        /// <summary>
        /// Detect codes returned by getEventType. The value 0 means no detect button is checked;
        /// onExit rejects it, and the other methods fall back to compressions started for it.
        /// </summary>
        private int Vent = 1;
        private int Comp = 2;
        private System.Windows.Forms.RadioButton CPRButton;


        private int CPR = 3;

        public CPREvent()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Handlers are attached only after InitializeComponent has created the buttons.
            // Because the designer sets startedButton.Checked before this point, that first check
            // does not call OnCheckStateChanged.
            InitializeEventHandling();
            TranslateGUIstrings();
            // Layout is adjusted last, after every control has received its translated text.
            AdjustLayout();

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, and the base class is
			// disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        private void InitializeEventHandling()
        {
            // Only the mode buttons are wired; the detect buttons have no handler because they do
            // not affect which controls are enabled.
            checkHandler = new EventHandler(OnCheckStateChanged);
            startedButton.CheckedChanged +=  checkHandler;
            stoppedButton.CheckedChanged += checkHandler;
            accButton.CheckedChanged += checkHandler;
        }
        #region Windows Form Designer generated code
	    /// <summary>
	    /// Required method for Designer support - do not modify
	    /// the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPREvent));
            this.detectBox = new System.Windows.Forms.GroupBox();
            this.compButton = new System.Windows.Forms.RadioButton();
            this.ventButton = new System.Windows.Forms.RadioButton();
            this.startedButton = new System.Windows.Forms.RadioButton();
            this.stoppedButton = new System.Windows.Forms.RadioButton();
            this.accButton = new System.Windows.Forms.RadioButton();
            this.secondsUpDown = new SimMan.FormattedNumericUpDown();
            this.secondsLabel = new System.Windows.Forms.Label();
            this.CPRButton = new System.Windows.Forms.RadioButton();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.detectBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondsUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.secondsLabel);
            this.contentPanel.Controls.Add(this.secondsUpDown);
            this.contentPanel.Controls.Add(this.accButton);
            this.contentPanel.Controls.Add(this.stoppedButton);
            this.contentPanel.Controls.Add(this.startedButton);
            this.contentPanel.Controls.Add(this.detectBox);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            resources.ApplyResources(this.secondUpDown, "secondUpDown");
            resources.ApplyResources(this.minuteUpDown, "minuteUpDown");
            resources.ApplyResources(this.testButton, "testButton");
            resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
            resources.ApplyResources(this.theCancelButton, "theCancelButton");
            // 
            // detectBox
            // 
            this.detectBox.Controls.Add(this.CPRButton);
            this.detectBox.Controls.Add(this.compButton);
            this.detectBox.Controls.Add(this.ventButton);
            resources.ApplyResources(this.detectBox, "detectBox");
            this.detectBox.Name = "detectBox";
            this.detectBox.TabStop = false;
            // 
            // compButton
            // 
            resources.ApplyResources(this.compButton, "compButton");
            this.compButton.Name = "compButton";
            // 
            // ventButton
            // 
            this.ventButton.Checked = true;
            resources.ApplyResources(this.ventButton, "ventButton");
            this.ventButton.Name = "ventButton";
            this.ventButton.TabStop = true;
            // 
            // startedButton
            // 
            this.startedButton.Checked = true;
            resources.ApplyResources(this.startedButton, "startedButton");
            this.startedButton.Name = "startedButton";
            this.startedButton.TabStop = true;
            // 
            // stoppedButton
            // 
            resources.ApplyResources(this.stoppedButton, "stoppedButton");
            this.stoppedButton.Name = "stoppedButton";
            // 
            // accButton
            // 
            resources.ApplyResources(this.accButton, "accButton");
            this.accButton.Name = "accButton";
            // 
            // secondsUpDown
            // 
            resources.ApplyResources(this.secondsUpDown, "secondsUpDown");
            this.secondsUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.secondsUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.secondsUpDown.Name = "secondsUpDown";
            this.secondsUpDown.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // secondsLabel
            // 
            resources.ApplyResources(this.secondsLabel, "secondsLabel");
            this.secondsLabel.Name = "secondsLabel";
            // 
            // CPRButton
            // 
            resources.ApplyResources(this.CPRButton, "CPRButton");
            this.CPRButton.Name = "CPRButton";
            // 
            // CPREvent
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "CPREvent";
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.detectBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondsUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Switching between two radio buttons raises CheckedChanged on both the button being
        /// cleared and the one being set. The handler reads accButton's current state instead of
        /// the sender, so every call gives the same result for the same state.
        /// </summary>
        protected void OnCheckStateChanged(object sender, EventArgs e)
        {
            if (!accButton.Checked)
            {
                secondsUpDown.Enabled = false;
                secondsLabel.Enabled = false;

            }
            else
            {
                secondsUpDown.Enabled = true;
                secondsLabel.Enabled = true;

            }
        }
        /// <summary>
        /// Replaces each designer caption with text looked up by key, including the inherited OK
        /// and Cancel buttons.
        /// </summary>
        private void TranslateGUIstrings()
        {
            this.Text = Params.resTranslate("titleCPREventText");
            detectBox.Text = Params.resTranslate("DetectText");
            ventButton.Text = Params.resTranslate("VentilationsText");
            compButton.Text = Params.resTranslate("CompressionsText");
            CPRButton.Text = Params.resTranslate("CPRText");            
            startedButton.Text = Params.resTranslate("startedCheckboxText");
            stoppedButton.Text = Params.resTranslate("stoppedCheckboxText");
            accButton.Text = Params.resTranslate("performAccumulatedCheckboxText");
            secondsLabel.Text = Params.resTranslate("secText");

            OKButton.Text = Params.resTranslate("labelOkText");
            theCancelButton.Text = Params.resTranslate("labelCancelText");
        }

        public override bool isEventType()
        {
            return true;
        }

        /// <summary>
        /// Decodes the strings written by getAttributes. The leading letters pick the detect type:
        /// no prefix means CPR, "V" means ventilations and "C" means compressions. The next letter
        /// picks the mode: "A" is accumulated followed by the seconds, "S" is stopped and "B" is
        /// started. For example, "CA45" checks compButton and accButton and sets the seconds to 45.
        /// </summary>
        public override void UnPackAttributes(String attributes)
        {

            // The mode buttons are all cleared first so that the matching branch sets exactly one.
            // A string that matches no branch leaves all three unchecked. Detect buttons are not
            // cleared here, so they keep their earlier state unless a branch sets one.
            startedButton.Checked = false;
            stoppedButton.Checked = false;
            accButton.Checked = false;
            secondsUpDown.Enabled = false;
            secondsLabel.Enabled = false;

            // Set appropriate defaults
            if(attributes == null)
                attributes = "";

            // The seconds reset to 60, so a bare "A", "VA" or "CA", or any mode other than
            // accumulated, ends with the default value.
            secondsUpDown.Value = 60;

            // Start values
            if(attributes.Length < 1)
            {
                // Null or empty input falls back to started mode, and the detect choice is left as
                // it was.
                startedButton.Checked = true;
            }
            else
            {
                // Acc values
                if(attributes.StartsWith("A"))
                {
                    // This test comes before "VA" and "CA" without conflict, because those do not
                    // begin with "A". Substring(1) drops the one-letter code, so "A90" gives 90. A
                    // suffix that is not numeric makes Int32.Parse throw.
                    CPRButton.Checked = true;
                    accButton.Checked = true;
                    secondsUpDown.Enabled = true;
                    if (attributes.Length > 1)
                        secondsUpDown.Value = Int32.Parse(attributes.Substring(1));
                }
                else if(attributes.StartsWith("VA"))
                {
                    // Two-letter prefix, so the number starts at index 2; "VA120" gives 120.
                    ventButton.Checked = true;
                    accButton.Checked = true;
                    secondsUpDown.Enabled = true;
                    if (attributes.Length > 2)
                        secondsUpDown.Value = Int32.Parse(attributes.Substring(2));
                }
                else if(attributes.StartsWith("CA"))
                {
                    compButton.Checked = true;
                    accButton.Checked = true;
                    secondsUpDown.Enabled = true;
                    if (attributes.Length > 2)
                        secondsUpDown.Value = Int32.Parse(attributes.Substring(2));
                }
                    // Stopped values
                else if(attributes.StartsWith("S"))
                {
                    // This can precede the "VS" and "CS" tests because those begin with V or C,
                    // not S.
                    CPRButton.Checked = true;
                    stoppedButton.Checked = true;
                }
                else if(attributes.StartsWith("VS"))
                {
                    ventButton.Checked = true;
                    stoppedButton.Checked = true;
                }
                else if(attributes.StartsWith("CS"))
                {
                    compButton.Checked = true;
                    stoppedButton.Checked = true;
                }
                    // Started values
                else if(attributes.StartsWith("B") || attributes.StartsWith("X") || attributes.StartsWith("c"))
                {
                    // Besides "B", strings beginning with "X" or a lowercase "c" are also read as
                    // CPR started.
                    CPRButton.Checked = true;
                    startedButton.Checked = true;
                }
                else if (attributes.StartsWith("VB") || attributes.StartsWith("V"))
                {
                    // The VA and VS tests come earlier, so the plain "V" test here catches "VB"
                    // and every other V-string, all read as ventilations started.
                    ventButton.Checked = true;
                    startedButton.Checked = true;
                }
                else if (attributes.StartsWith("CB") || attributes.StartsWith("C"))
                {
                    // In the same way, after the CA and CS tests, any remaining string starting
                    // with "C" is read as compressions started.
                    compButton.Checked = true;
                    startedButton.Checked = true;
                }

            }

            // Keeps the label in step with the up-down whichever branch ran, including the path
            // where nothing matched.
            secondsLabel.Enabled = secondsUpDown.Enabled;
            return;
        }


        public override void setAttributes()
        {
            // This saved string is what onCancel restores, so it must be taken before the user
            // edits the dialog.
            theCancelAttributes = getAttributes();
        }

        private int getEventType()
        {
            // Starts at 0 so the result stays 0 when no detect button is checked.
            int eventType = 0;
            if (ventButton.Checked)
                eventType = Vent;
            else if (compButton.Checked)
                eventType = Comp;
            else if (CPRButton.Checked)
                eventType = CPR;
            return eventType;
        }

        /// <summary>
        /// Encodes the detect type and mode into the short string that UnPackAttributes reads.
        /// Stopped is tested before accumulated, and anything else counts as started. Seconds are
        /// appended with decimal ToString, as in "A60". With no detect choice the result is "CB",
        /// which reads back as compressions started.
        /// </summary>
        public override String getAttributes()
        {
            int eventType = getEventType();
            if (eventType == Vent)
            {
                if (stoppedButton.Checked)
                    return "VS";
                else if (accButton.Checked)
                    return "VA" + secondsUpDown.Value.ToString();
                else
                    return "VB";
            }
            else if (eventType == Comp)
            {
                if (stoppedButton.Checked)
                    return "CS";
                else if (accButton.Checked)
                    return "CA" + secondsUpDown.Value.ToString();
                else
                    return "CB";
            }
            else if (eventType == CPR)
            {
                if (stoppedButton.Checked)
                    return "S";
                else if (accButton.Checked)
                    return "A" + secondsUpDown.Value.ToString();
                else
                    return "B";
            }
            else
                return "CB";
        }

        /// <summary>
        /// Builds the unified-format condition. Stopped and started modes get a wrapper and an
        /// inner condition from Unified.getConditionFromTag by tag name, passing true for stopped
        /// and false for started. Accumulated mode registers a timer variable and builds a timeout
        /// condition wrapped in a new AnyConditionType. The wrapper is appended to conditions and
        /// the inner condition is returned. When the event type is 0, nothing is appended and null
        /// is returned.
        /// </summary>
        public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
        {
            Zalrevel.ScenarioFileLib.IConditionType theCondition = null;
            Zalrevel.ScenarioFileLib.AnyConditionType TheAnyStopComp = null;
            Zalrevel.ScenarioFileLib.AnyConditionType TheAnyStopVent = null;
            Zalrevel.ScenarioFileLib.AnyConditionType TheAnyStopCPR = null;

            // The three ifs below are independent, but at most one runs because eventType holds a
            // single code.
            int eventType = this.getEventType();
            {
                // Write the conditions
                if (eventType == Vent)
                {
                    if (stoppedButton.Checked)
                    {
                        IConditionType outIcondition = null;
                        TheAnyStopVent = Unified.getConditionFromTag("Ventilations", true, out outIcondition);
                        theCondition = outIcondition;
                    }
                    else if (accButton.Checked)
                    {
                        // Registers the ventilation timer as an int user variable starting at "0".
                        // The timeout condition below points to it through the same id.
                        Unified.addUserDefinedVariable(Unified.VENTILATIONS_TIMER, Zalrevel.ScenarioFileLib.Enumerations.VariableTypeEnum.int_, "0");

                        Zalrevel.ScenarioFileLib.TimeoutConditionType timeoutConditionType = new Zalrevel.ScenarioFileLib.TimeoutConditionType();
                        TheAnyStopVent = new Zalrevel.ScenarioFileLib.AnyConditionType();
                        TheAnyStopVent.TimeoutCondition = timeoutConditionType;

                        timeoutConditionType.TimerId = Unified.VENTILATIONS_TIMER;
                        // The GREATER comparison against Seconds matches the ">" test that
                        // getAssociatedCode writes for accumulated mode.
                        timeoutConditionType.TestOperator = Zalrevel.ScenarioFileLib.Enumerations.TimeoutOperatorEnum.GREATER;
                        timeoutConditionType.TypeOfTimeout = Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.ActionWaitWhenElapsed;
                        // The decimal value is cast to uint. The control's range of 0 to 1000
                        // keeps it within uint.
                        timeoutConditionType.Seconds = (uint)secondsUpDown.Value;

                        theCondition = timeoutConditionType;
                    }
                    else
                    {
                        IConditionType outIcondition = null;
                        TheAnyStopVent = Unified.getConditionFromTag("Ventilations", false, out outIcondition);
                        theCondition = outIcondition;
                    }
                }
                if (eventType == Comp)
                {
                    if (stoppedButton.Checked)
                    {
                        IConditionType outIcondition = null;
                        TheAnyStopComp = Unified.getConditionFromTag("Compressions", true, out outIcondition); 
                        theCondition = outIcondition;
                    }
                    else if (accButton.Checked)
                    {
                        Unified.addUserDefinedVariable(Unified.COMPRESSIONS_TIMER, Zalrevel.ScenarioFileLib.Enumerations.VariableTypeEnum.int_, "0");

                        Zalrevel.ScenarioFileLib.TimeoutConditionType timeoutConditionType = new Zalrevel.ScenarioFileLib.TimeoutConditionType();
                        TheAnyStopComp = new Zalrevel.ScenarioFileLib.AnyConditionType();
                        TheAnyStopComp.TimeoutCondition = timeoutConditionType;

                        timeoutConditionType.TimerId = Unified.COMPRESSIONS_TIMER;
                        timeoutConditionType.TestOperator = Zalrevel.ScenarioFileLib.Enumerations.TimeoutOperatorEnum.GREATER;
                        timeoutConditionType.TypeOfTimeout = Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.ActionWaitWhenElapsed;
                        timeoutConditionType.Seconds = (uint)secondsUpDown.Value;

                        theCondition = timeoutConditionType;
                    }
                    else
                    {
                        IConditionType outIcondition = null;
                        TheAnyStopComp = Unified.getConditionFromTag("Compressions", false, out outIcondition);
                        theCondition = outIcondition;
                    }
                }
                if (eventType == CPR)
                {
                    if (stoppedButton.Checked)
                    {
                        IConditionType outIcondition = null;
                        // Stopped CPR uses the tag "Stop CPR" while started CPR uses "CPR".
                        // Ventilations and compressions use the same tag for both and differ only
                        // in the flag.
                        TheAnyStopCPR = Unified.getConditionFromTag("Stop CPR", true, out outIcondition);
                        theCondition = outIcondition;
                    }
                    else if (accButton.Checked)
                    {
                        Unified.addUserDefinedVariable(Unified.CPR_TIMER, Zalrevel.ScenarioFileLib.Enumerations.VariableTypeEnum.int_, "0");

                        Zalrevel.ScenarioFileLib.TimeoutConditionType timeoutConditionType = new Zalrevel.ScenarioFileLib.TimeoutConditionType();
                        TheAnyStopCPR = new Zalrevel.ScenarioFileLib.AnyConditionType();
                        TheAnyStopCPR.TimeoutCondition = timeoutConditionType;

                        timeoutConditionType.TimerId = Unified.CPR_TIMER;
                        timeoutConditionType.TestOperator = Zalrevel.ScenarioFileLib.Enumerations.TimeoutOperatorEnum.GREATER;
                        timeoutConditionType.TypeOfTimeout = Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.ActionWaitWhenElapsed;
                        timeoutConditionType.Seconds = (uint)secondsUpDown.Value;

                        theCondition = timeoutConditionType;
                    }
                    else
                    {
                        IConditionType outIcondition = null;
                        TheAnyStopCPR = Unified.getConditionFromTag("CPR", false, out outIcondition);
                        theCondition = outIcondition;
                    }
                }
            }

            // Exactly one wrapper, the one for the chosen type, is appended per call.
            if (eventType == Vent )
            {
                conditions.ConditionCol.Add(TheAnyStopVent);
            }
            else if (eventType == Comp)
            {
                conditions.ConditionCol.Add(TheAnyStopComp);
            }
            else if (eventType == CPR)
            {
                conditions.ConditionCol.Add(TheAnyStopCPR);
            }

            return theCondition;
        }

        /// <summary>
        /// Returns a condition expression as text, testing the mode first and the type second.
        /// Stopped and started compare the signal number and the mode variable with $STOP or
        /// $START. Accumulated compares the progress time with the seconds, for example
        /// "${CPRProgress.Time} &gt; 60".
        /// </summary>
        public override String getAssociatedCode()
        {
            int eventType = getEventType();
            if (stoppedButton.Checked)
            {
                if (eventType == Vent)
                    return "($SigNo == $S_VENT_MODE) && (${VentMode.Mode} == $STOP)";
                else if (eventType == Comp)
                    return "($SigNo == $S_COMP_MODE) && (${CompMode.Mode} == $STOP)";
                else if (eventType == CPR)
                    return "($SigNo == $S_CPR_MODE) && (${CPRMode.Mode} == $STOP)";
            }
            else if (accButton.Checked)
            {
                if (eventType == Vent)
                    return "${VentProgress.Time} > " + secondsUpDown.Value.ToString();
                else if (eventType == Comp)
                    return "${CompProgress.Time} > " + secondsUpDown.Value.ToString();
                else if (eventType == CPR)
                    return "${CPRProgress.Time} > " + secondsUpDown.Value.ToString();
            }
            else if (startedButton.Checked)
            {
                if (eventType == Vent)
                    return "($SigNo == $S_VENT_MODE) && (${VentMode.Mode} == $START)";
                else if (eventType == Comp)
                    return "($SigNo == $S_COMP_MODE) && (${CompMode.Mode} == $START)";
                else if (eventType == CPR)
                    return "($SigNo == $S_CPR_MODE) && (${CPRMode.Mode} == $START)";
            }
            // Reached when no detect type is chosen, or when no mode button is checked. It gives
            // the compressions-started expression, matching the "CB" fallback of getAttributes.
            return "($SigNo == $S_COMP_MODE) && (${CompMode.Mode} == $START)";
        }

    

        /// <summary>
        /// Builds a translated display label. For accumulated compressions at 60 seconds, it joins
        /// the translated prefix, "60", a space and the translated time unit.
        /// </summary>
        public override String getIdentification()
        {
            int eventType = getEventType();
            if (eventType == Vent)
            {
                if (stoppedButton.Checked)
                    return Params.resTranslate("VentStoppedText");
                else if (accButton.Checked)
                    return Params.resTranslate("VentAccumulatedText") + secondsUpDown.Value.ToString() + " " + Params.resTranslate("shortForCPRTime");
                else
                    return Params.resTranslate("VentStartedText");
            }
            else if (eventType == Comp)
            {
                if (stoppedButton.Checked)
                    return Params.resTranslate("CompStoppedText");
                else if (accButton.Checked)
                    return Params.resTranslate("CompAccumulatedText") + secondsUpDown.Value.ToString() + " " + Params.resTranslate("shortForCPRTime");
                else
                    return Params.resTranslate("CompStartedText");
            }
            else if (eventType == CPR)
            {
                if (stoppedButton.Checked)
                    return Params.resTranslate("CPRstoppedText");
                else if (accButton.Checked)
                    return Params.resTranslate("CPRaccumulatedText") + secondsUpDown.Value.ToString() + " " + Params.resTranslate("shortForCPRTime");
                else
                    return Params.resTranslate("CPRstartedText");
            }
            return Params.resTranslate("CompStartedText");
        }


        protected override void onCancel()
        {
            // Resets every control from the copy saved by setAttributes; if none was saved,
            // UnPackAttributes treats null as empty input.
            UnPackAttributes(theCancelAttributes);
        }

        public override void onExit()
        {
            // The detect choice is checked before the range. Each early return skips base.onExit,
            // so the base exit steps do not run.
            if (getEventType() == 0)
            {
                InvalidExit(Params.resTranslate("CPRWarningMessageText"));
                return;
            }
            else if (secondsUpDown.Value > 1000)
            {
                InvalidExit(Params.resTranslate("valueOutOfRangeText"));
                return;
            }

            base.onExit();
        }
    }
}
