/*
 * Provides the event dialog for the combined head-tilt/chin-lift input, where the user picks
 * whether the event fires on activation or on release. Which radio button is checked is the only
 * state. UnPackAttributes sets it from a one-character code and getAttributes writes it back.
 * getAssociatedCode, getIdentification and writeToUnifiedFormat all derive their output from it.
 * The constructor translates control texts only after InitializeComponent has created the buttons,
 * since the button fields are null before that call.
 */
using System;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{
    public class HeadTilt_ChinLift_Event : ScenarioElement
    {
        private System.Windows.Forms.RadioButton activatedButton;
        private System.Windows.Forms.RadioButton releasedButton;

        public HeadTilt_ChinLift_Event()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            AdjustLayout();
            this.Text = Params.resTranslate("headTiltChinLiftEventToolText");
            this.activatedButton.Text = Params.resTranslate("Activated");
            this.releasedButton.Text = Params.resTranslate("Released");
            this.OKButton.Text = Params.resTranslate("labelOkText");
            this.theCancelButton.Text = Params.resTranslate("labelCancelText");
        }

        /// <summary>
        /// Opens a modal help dialog explaining that this combined input triggers on either head
        /// tilt/chin lift or jaw thrust.
        /// </summary>
        public void show3Ginfo()
        {
            helpMessageBox infoBox=new helpMessageBox();
            infoBox.setText("SimMan 3G info",Params.resTranslate("The Head tilt/Jaw thrust input is now available as two separate inputs - 'Head tilt/chin lift' and 'Jaw thrust'. To use any of the new separated inputs instead of this one, please select them from the 'Automatic inputs' menu available in the input toolbox. However, this combined input will still work, but will trigger on either 'Head tilt/chin lift' or 'Jaw thrust'."));
            infoBox.ShowDialog();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeadTilt_ChinLift_Event));
            this.activatedButton = new System.Windows.Forms.RadioButton();
            this.releasedButton = new System.Windows.Forms.RadioButton();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.releasedButton);
            this.contentPanel.Controls.Add(this.activatedButton);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            // 
            // secondUpDown
            // 
            resources.ApplyResources(this.secondUpDown, "secondUpDown");
            // 
            // minuteUpDown
            // 
            resources.ApplyResources(this.minuteUpDown, "minuteUpDown");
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
            // activatedButton
            // 
            this.activatedButton.Checked = true;
            resources.ApplyResources(this.activatedButton, "activatedButton");
            this.activatedButton.Name = "activatedButton";
            this.activatedButton.TabStop = true;
            // 
            // releasedButton
            // 
            resources.ApplyResources(this.releasedButton, "releasedButton");
            this.releasedButton.Name = "releasedButton";
            // 
            // HeadTilt_ChinLift_Event
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "HeadTilt_ChinLift_Event";
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public override bool isEventType()
        {
            return true;
        }

        public override void setAttributes()
        {
            // Snapshots the current encoded choice ("H" or "h") into theCancelAttributes.
            theCancelAttributes = getAttributes();
        }

        public override void UnPackAttributes(string attributes)
        {
            // Null is treated as empty, which matches neither code, so the current selection stays
            // as it is (Activated, from the designer default).
            if(attributes==null)
            {
                attributes="";
            }
            // Whitespace around the code is ignored but case is not: "H" selects Activated, "h"
            // selects Released, and anything else changes nothing.
            if(attributes.Trim().Equals("H"))
            {
                this.activatedButton.Checked = true;
            }
            else if(attributes.Trim().Equals("h"))
            {
                this.releasedButton.Checked = true;
            }
        }

        public override string getAttributes()
        {
            // Returns exactly the two codes UnPackAttributes recognises, so encoding and decoding
            // preserve the choice.
            if(activatedButton.Checked)
            {
                return "H";
            }
            else
            {
                return "h";
            }
        }

        public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
        {
                // The flag passed is true when Released is selected. The helper returns the
                // wrapper added to conditions and, through the out parameter, the condition handed
                // back to the caller.
                AnyConditionType acondition=Unified.getConditionFromTag("Head tilt/chin lift",getIdentification(),!activatedButton.Checked,out IConditionType condition);
                conditions.ConditionCol.Add(acondition);
                return condition;
        }

        public override string getAssociatedCode()
        {
            // Activated fires when either signal reports its active position: jaw thrust ON or
            // head tilt T_Down.
            if (activatedButton.Checked)
            {
                return  "( ($SigNo == $S_JAWTHRUSTPOS) && (${JawThrustPos.JawThrustPos} == $ON) ) || " +
                             "( ($SigNo == $S_HEADTILTPOS) && (${HeadTiltPos.HeadTiltPos} == $T_Down) )";

            }
            // Released fires when either signal reports its released position: jaw thrust OFF or
            // head tilt T_Up.
            return   "( ($SigNo == $S_JAWTHRUSTPOS) && (${JawThrustPos.JawThrustPos} == $OFF) ) || "+
                            "( ($SigNo == $S_HEADTILTPOS) && (${HeadTiltPos.HeadTiltPos} == $T_Up) )";
        }

        public override string getIdentification()
        {
            // In scenario mode, Activated yields just the translated event name and Released puts
            // the word "Released" before it. Outside scenario mode, the state word always follows
            // the name.
            if (RuntimeModeController.IsScenarioMode())
            {
                if (this.activatedButton.Checked)
                    return Params.resTranslate("headTiltChinLiftEventText");
                else
                    return Params.resTranslate("Released") + " " + Params.resTranslate("headTiltChinLiftEventText");
            }
            else
            {
                if (this.activatedButton.Checked)
                    return Params.resTranslate("headTiltChinLiftEventText") + " " + Params.resTranslate("Activated");
                else
                    return Params.resTranslate("headTiltChinLiftEventText")  + " " + Params.resTranslate("Released");
            }
        }

        public override void onExit()
        {
            base.onExit();
        } 
    }
}
