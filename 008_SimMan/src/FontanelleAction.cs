/*
 * Scenario editor dialog for one action that sets an on/off fontanelle state with two radio
 * buttons. The state lives only in radioButtonOn.Checked: getAttributes encodes it as "1" or "0",
 * UnPackAttributes reads that back, and the identification text, the command string and the
 * unified-format response are all built from it. Labels are swapped for translated strings once
 * the designer layout has run.
 */
using System;

namespace SimMan
{
	public class FontanelleAction : ScenarioElement
	{
		private System.Windows.Forms.RadioButton radioButtonOn;
		private System.Windows.Forms.RadioButton radioButtonOff;
		private System.ComponentModel.IContainer components;

		public FontanelleAction()
		{
			InitializeComponent();
      // The designer checks radioButtonOn, and checking radioButtonOff here clears it because both
      // sit in contentPanel, so a new action starts in the off state.
      radioButtonOff.Checked = true;
      AdjustLayout();
      TranslateGUIstrings();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontanelleAction));
      this.radioButtonOn = new System.Windows.Forms.RadioButton();
      this.radioButtonOff = new System.Windows.Forms.RadioButton();
      this.contentPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // contentPanel
      // 
      this.contentPanel.Controls.Add(this.radioButtonOff);
      this.contentPanel.Controls.Add(this.radioButtonOn);
      this.contentPanel.DockPadding.All = 8;
      resources.ApplyResources(this.contentPanel, "contentPanel");
      this.contentPanel.Name = "contentPanel";
      // 
      // bottomPanel
      // 
      this.bottomPanel.DockPadding.Bottom = 8;
      this.bottomPanel.DockPadding.Left = 8;
      this.bottomPanel.DockPadding.Right = 8;
      resources.ApplyResources(this.bottomPanel, "bottomPanel");
      this.bottomPanel.Name = "bottomPanel";
      // 
      // testButton
      // 
      resources.ApplyResources(this.testButton, "testButton");
      this.testButton.Name = "testButton";
      // 
      // OKButton
      // 
      resources.ApplyResources(this.OKButton, "OKButton");
      this.OKButton.Name = "OKButton";
      // 
      // theCancelButton
      // 
      resources.ApplyResources(this.theCancelButton, "theCancelButton");
      this.theCancelButton.Name = "theCancelButton";
      // 
      // radioButtonOn
      // 
      resources.ApplyResources(this.radioButtonOn, "radioButtonOn");
      this.radioButtonOn.Checked = true;
      this.radioButtonOn.Name = "radioButtonOn";
      this.radioButtonOn.TabStop = true;
      // 
      // radioButtonOff
      // 
      resources.ApplyResources(this.radioButtonOff, "radioButtonOff");
      this.radioButtonOff.Name = "radioButtonOff";
      // 
      // FontanelleAction
      // 
      resources.ApplyResources(this, "$this");
      this.Name = "FontanelleAction";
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
      // Null is handled like any other unrecognised text: after trimming surrounding whitespace,
      // only "1" or "0" change the selection, and anything else leaves it as it was.
      if (attributes == null) attributes = "";
			if (attributes.Trim().Equals("1"))
			{
        radioButtonOn.Checked = true;
        return;
      }
      if (attributes.Trim().Equals("0"))
      {
        this.radioButtonOn.Checked = false;
      }
		}
		
		public override void setAttributes()
		{
			// Stores the current "1"/"0" encoding in the inherited theCancelAttributes field.
			this.theCancelAttributes = getAttributes();
		}
		
		public override string getAttributes()
		{
			if (this.radioButtonOn.Checked) 
				return "1";
			return "0";	
		}

    public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
    {
      // Nothing is written in SimMan runtime mode; otherwise the response carries the Fontanelle
      // id and the on state.
      if (RuntimeModeController.IsSimManMode()) return;
      Zalrevel.ScenarioFileLib.SingleValueResponseType theResponse = Unified.getSingleValueResponse(responseGroup);
      theResponse.Id = Unified.toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.Fontanelle);
      theResponse.NewValue = Unified.toUnifiedString(this.radioButtonOn.Checked);
    }
    
		public override string getIdentification()
		{
			if (this.radioButtonOn.Checked) 
				return Params.resTranslate("Fontanelle")+": "+
				Params.resTranslate("FontanelleOn");
			return Params.resTranslate("Fontanelle")+": "+
				Params.resTranslate("NormalText");
		}
    
		public override string getAssociatedCode()
		{
			// The number is fixed, so the result is either "SendAirwayControl 20 $ON" or
			// "SendAirwayControl 20 $OFF".
			if (this.radioButtonOn.Checked) 
				return "SendAirwayControl "+20.ToString()+" $ON";
			return "SendAirwayControl "+20.ToString()+" $OFF";
		}

		private void TranslateGUIstrings()
		{
			this.radioButtonOn.Text = Params.resTranslate("FontanelleOn");
			this.radioButtonOff.Text = Params.resTranslate("NormalText");
			this.Text = Params.resTranslate("Fontanelle");
      this.OKButton.Text = Params.resTranslate("labelOkText");
      this.theCancelButton.Text = Params.resTranslate("labelCancelText");
    }
	}
}
