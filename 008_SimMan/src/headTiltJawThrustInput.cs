/*
 * Provides an input dialog for one of two airway actions, head tilt/chin lift or jaw thrust,
 * chosen by the constructor's mode and fixed for the object's life. It is a GenericVariableEvent
 * on a boolean DOC variable. getAttributes fills eventElement with the document name for the mode
 * and with "1" or "0" from the Activated/Released buttons before the base class encodes it.
 * UnPackAttributes reads those elements back into eventElement and the buttons.
 * writeToUnifiedFormat uses eventElement.name, so it relies on one of those two methods having run
 * first.
 */
using LiquidTechnologies.Runtime;
using System;
using System.Windows.Forms;
using System.Drawing;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{
    public class headTiltJawThrustInput : GenericVariableEvent
    {

        public enum headTiltMode {HEAD_TILT,JAW_THRUST};
        /// <summary>
        /// Set once in the constructor; every switch in this class picks names and texts from it.
        /// </summary>
        private headTiltMode myMode;
        public const string headTiltString="Head tilt/chin lift";
        public const string jawThrustString="Jaw thrust";

        /// <summary>
        /// Document variable names written into eventElement.name, separate from the event names
        /// above that label the input.
        /// </summary>
        public const string jawThrustDocName= "Jaw thrust/main";
        public const string headTiltDocName = "Head-tilt/ chin-lift/main";

        private System.ComponentModel.IContainer components;
        private RadioButton releasedButton;
        private RadioButton activatedButton;

        public headTiltJawThrustInput(headTiltMode _mode)
        {
            this.myMode=_mode;
            //
            // Required for Windows Form Designer support
            //
            
            
            InitializeComponent();
            // The event name is chosen from the mode before the variable element exists.
            switch(myMode)
            {
                case headTiltMode.HEAD_TILT:
                    setEventName(headTiltString);
                    break;
                case headTiltMode.JAW_THRUST:
                    setEventName(jawThrustString);
                    break;
            }

            // Starts with a DOC source and BOOL type; name and data stay unset until getAttributes
            // or UnPackAttributes fills them.
            eventElement= new GenericVariableEvent.GenericVariableEventElement();
            eventElement.source=GenericVariableEvent.Source.DOC;
            eventElement.type=GenericVariableEvent.Type.BOOL;
            
            translateDialog();
            AdjustLayout();
        }

        public void translateDialog()
        {
            switch(myMode)
            {
                case headTiltMode.HEAD_TILT:
                    this.Text= Params.resTranslate(headTiltString);
                    break;
                case headTiltMode.JAW_THRUST:
                    this.Text= Params.resTranslate(jawThrustString);
                    break;
            }

            this.activatedButton.Text = Params.resTranslate("Activated");
            this.releasedButton.Text = Params.resTranslate("Released");
            this.OKButton.Text = Params.resTranslate("labelOkText");
            this.theCancelButton.Text = Params.resTranslate("labelCancelText");
        }

        public bool isHeadTilt()
        {
            return myMode==headTiltMode.HEAD_TILT;
        }

        public bool isJawThrust()
        {
            return myMode==headTiltMode.JAW_THRUST;
        }

        public override void setAttributes()
        {
                       
            base.setAttributes();
        }

        public override void UnPackAttributes(string attributes)
        {
            // Only the empty string is skipped; the element and buttons then keep their
            // constructor defaults.
            if(attributes=="")
            {
                return;
            }
            base.UnPackAttributes(attributes);
            
            // getElement reads the fields decoded by base.UnPackAttributes, so the base call must
            // come first.
            eventElement.name = getElement("name");
            String s = getElement("source");
            // Source and type are matched against enum names; a string that matches none leaves
            // the earlier value.
            if(s == GenericVariableEvent.Source.DOC.ToString()) eventElement.source = GenericVariableEvent.Source.DOC;
            if(s == GenericVariableEvent.Source.MODEL.ToString()) eventElement.source = GenericVariableEvent.Source.MODEL;
            s = getElement("type");
            if(s == GenericVariableEvent.Type.BOOL.ToString()) eventElement.type = GenericVariableEvent.Type.BOOL;
            if(s == GenericVariableEvent.Type.INT.ToString()) eventElement.type = GenericVariableEvent.Type.INT;
            if(s == GenericVariableEvent.Type.DOUBLE.ToString()) eventElement.type = GenericVariableEvent.Type.DOUBLE;
            if(s == GenericVariableEvent.Type.EVENT.ToString()) eventElement.type = GenericVariableEvent.Type.EVENT;

            eventElement.data = getElement("value");
            // A value of "1" selects Activated and any other integer selects Released. int.Parse
            // throws if the value is not integer text.
            this.activatedButton.Checked = (int.Parse(eventElement.data) ==1);
            // Sets the partner button explicitly so the two buttons always disagree.
            this.releasedButton.Checked = !activatedButton.Checked;
        }

        public override string getAttributes()
        {
            string docName=string.Empty;
            switch(myMode)
            {
                case headTiltMode.HEAD_TILT:
                    docName = headTiltDocName;
                    break;
                case headTiltMode.JAW_THRUST:
                    docName = jawThrustDocName;
                    break;
            }

            // All four fields are overwritten on every call, so the encoded form always reflects
            // the mode and the current button, whatever was unpacked before.
            this.eventElement.name = docName;
            this.eventElement.data = this.activatedButton.Checked ? "1": "0";
            this.eventElement.source = GenericVariableEvent.Source.DOC;
			this.eventElement.type = GenericVariableEvent.Type.BOOL;
            return base.getAttributes();
        }

        public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
        {
            // The last argument is true when Released is selected; the document name comes from
            // the last getAttributes or UnPackAttributes.
            return Unified.getConditionFromDocName(conditions,this.eventElement.name,getIdentification(),!activatedButton.Checked);
        }

        public override string getIdentification()
        {
            string idString=string.Empty;
            switch(myMode)
            {
                case headTiltMode.HEAD_TILT:
                    // Head tilt uses the shorter key "Head tilt"; the result is passed through
                    // resTranslate again below.
                    idString = Params.resTranslate("Head tilt");
                    break;
                case headTiltMode.JAW_THRUST:
                    idString = Params.resTranslate(jawThrustString);
                    break;
            }

            // Activated returns the translated id. Released uses a fixed key per mode, for example
            // jaw thrust gives the key "Jaw Thrust Released", and the generic "Released" wording
            // applies only to a value outside the two modes.
            if (RuntimeModeController.IsScenarioMode())
            {
                if (this.activatedButton.Checked)
                    return Params.resTranslate(idString);
                else
                {
                    if (myMode == headTiltMode.JAW_THRUST)
                        return Params.resTranslate("Jaw Thrust Released");
                    else if (myMode == headTiltMode.HEAD_TILT)
                        return Params.resTranslate("Head Tilt Released");
                    else
                        return Params.resTranslate("Released") + " " + Params.resTranslate(idString);

                }
            }
            else
            {
                if (this.activatedButton.Checked)
                    return Params.resTranslate(idString);
                else
                {
                    if (myMode == headTiltMode.JAW_THRUST)
                        return Params.resTranslate("Jaw Thrust Released");
                    else if (myMode == headTiltMode.HEAD_TILT)
                        return Params.resTranslate("Head Tilt Released");
                    else
                        return Params.resTranslate(idString) + " " + Params.resTranslate("Released");
                }

            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on an explicit dispose, before the base
            // class releases the form.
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
			this.releasedButton = new System.Windows.Forms.RadioButton();
			this.activatedButton = new System.Windows.Forms.RadioButton();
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
			// 
			// theCancelButton
			// 
			this.theCancelButton.Location = new System.Drawing.Point(62, 4);
			this.theCancelButton.Size = new System.Drawing.Size(66, 25);
			// 
			// releasedButton
			// 
			this.releasedButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.releasedButton.Location = new System.Drawing.Point(16, 50);
			this.releasedButton.Name = "releasedButton";
			this.releasedButton.Size = new System.Drawing.Size(168, 24);
			this.releasedButton.TabIndex = 3;
			this.releasedButton.Text = "<Released>";
			// 
			// activatedButton
			// 
			this.activatedButton.Checked = true;
			this.activatedButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.activatedButton.Location = new System.Drawing.Point(16, 18);
			this.activatedButton.Name = "activatedButton";
			this.activatedButton.Size = new System.Drawing.Size(168, 24);
			this.activatedButton.TabIndex = 2;
			this.activatedButton.TabStop = true;
			this.activatedButton.Text = "<Activated>";
			// 
			// headTiltJawThrustInput
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(488, 350);
			this.Name = "headTiltJawThrustInput";
			this.Text = "headTiltJawThrustInput";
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

  
    }
    
}
