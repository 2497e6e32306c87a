/*
 * Holds a Windows Forms dialog where the user picks which airway tube is inserted, or none, as a
 * scenario event, plus a helper class mapping each tube to its parameter name. On load,
 * UnPackAttributes reads the stored name, maps it back to a tube through IntubationParameters, and
 * checks the matching radio button. The checked button is copied into the intubation and logString
 * fields by updateStatus. getAttributes and writeToUnifiedFormat then turn that field back into a
 * parameter name for saving. Clicking the same button twice within 500 ms confirms the dialog
 * without pressing OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;


namespace SimMan
{
	public class IntubationEvent : GenericVariableEvent
	{
        /// <summary>
        /// Name and time of the previous radio-button click; Tube_Click compares them with the
        /// current click to detect a double click.
        /// </summary>
        private string lastClickedName = null;
        private DateTime lastClickedTick = DateTime.Now;
 
        /// <summary>
        /// Current tube as last copied from the radio buttons by updateStatus, not live; starts as
        /// Extubated so a fresh dialog checks the no-tube button.
        /// </summary>
        private Intubation intubation = Intubation.Extubated;
        private String logString = "";
        
        /// <summary>
        /// Each dialog owns its own map instance; getAttributes and UnPackAttributes both go
        /// through it, so saving and loading use the same names.
        /// </summary>
        private IntubationParameters intubationParameters = new IntubationParameters();
		

		// Required designer variable.
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.RadioButton TubeCombitube;
        private System.Windows.Forms.Label TubeCombitubeLabel;
        private System.Windows.Forms.Label TubeNasopharyngealLabel;
        private System.Windows.Forms.RadioButton TubeNasopharyngeal;
        private System.Windows.Forms.Label TubeOropharyngealLabel;
        private System.Windows.Forms.RadioButton TubeOropharyngeal;
        private System.Windows.Forms.Label TubeLMAFastrachLabel;
        private System.Windows.Forms.RadioButton TubeLMAFastrach;
        private System.Windows.Forms.Label TubeLMALabel;
        private System.Windows.Forms.RadioButton TubeEndotracheal;
        private System.Windows.Forms.RadioButton TubeLMA;
        private System.Windows.Forms.Label TubeEndotrachealLabel;
        private System.Windows.Forms.Label SelectTubeLabel;
        private System.Windows.Forms.RadioButton TubeNoTube;
        private System.Windows.Forms.Label TubeNoTubeLabel;


        public IntubationEvent()
        {
            lastClickedTick = DateTime.Now;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Checks the button for the default Extubated and runs updateStatus, so intubation and
            // logString are set before any attributes are loaded.
            initDialog(intubation);

            setEventName("IntubationEvent");
            // A new event starts as a document-sourced EVENT; UnPackAttributes or getAttributes
            // overwrite these fields later.
            base.eventElement = new GenericVariableEvent.GenericVariableEventElement();
            base.eventElement.source = GenericVariableEvent.Source.DOC;
            base.eventElement.type = GenericVariableEvent.Type.EVENT;

            AdjustLayout();
        }
        public override void UnPackAttributes(string attributes)
        {
            // An empty attribute string leaves the constructor defaults, so the dialog stays on no
            // tube.
            if (attributes == "")
            {
                return;
            }

            base.UnPackAttributes(attributes);
            base.eventElement.name = getElement("name");
            String source = getElement("source");
            // A source or type string that matches none of the listed values leaves the previous
            // setting unchanged rather than failing.
            if (source == GenericVariableEvent.Source.DOC.ToString())
            {
                base.eventElement.source = GenericVariableEvent.Source.DOC;
            }
            else if (source == GenericVariableEvent.Source.MODEL.ToString())
            {
                base.eventElement.source = GenericVariableEvent.Source.MODEL;
            }
            String type = getElement("type");
            if (type == GenericVariableEvent.Type.BOOL.ToString())
            {
                base.eventElement.type = GenericVariableEvent.Type.BOOL;
            }
            else if (type == GenericVariableEvent.Type.INT.ToString())
            {
                base.eventElement.type = GenericVariableEvent.Type.INT;
            }
            else if (type == GenericVariableEvent.Type.DOUBLE.ToString())
            {
                base.eventElement.type = GenericVariableEvent.Type.DOUBLE;
            }
            else if (type == GenericVariableEvent.Type.EVENT.ToString())
            {
                base.eventElement.type = GenericVariableEvent.Type.EVENT;
            }
            base.eventElement.data = getElement("value");

            // The tube comes only from the stored name, e.g. "Combitube/main" gives Combitube; the
            // type and value read above do not affect which button is checked.
            Intubation tube = intubationParameters.getIntubationByParameterName(base.eventElement.name);
            initDialog(tube);
        }
        public override void setAttributes()
        {
            base.setAttributes();
        }

        public override string getAttributes()
        {
            base.eventElement.name = intubationParameters.getParameterName(getIntubation());

            // Any inserted tube is written as BOOL with value "1", while removal is written as an
            // EVENT, also with "1"; the name alone tells the tubes apart.
            if (getIntubation() != Intubation.Extubated)
            {
                base.eventElement.type = GenericVariableEvent.Type.BOOL;
                base.eventElement.data = "1";
            }
            else
            {
                base.eventElement.type = GenericVariableEvent.Type.EVENT;
                base.eventElement.data = "1";
            }

            return base.getAttributes();
        }

        public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
        {
            string intubationName = intubationParameters.getParameterName(getIntubation());
			// The tag is the parameter name prefixed with "IntubationVentilation.", e.g.
			// Endotracheal gives "IntubationVentilation.Intubate/main".
			return Unified.getConditionFromTag(conditions, "IntubationVentilation." + intubationName, false, null, uint.MaxValue);
        }
        public override string getIdentification()
        {
            return getTubeText(getIntubation());        
        }

        /// <summary>
        /// Returns the six tube label texts from the form's resources, in a fixed order; the
        /// no-tube label is not included.
        /// </summary>
        public static List<String> getKeywords()
        {
            List<string> keywords = new List<string>();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntubationEvent));
            keywords.Add(checkLabelNotChanged(resources.GetString("TubeCombitubeLabel.Text")));
            keywords.Add(checkLabelNotChanged(resources.GetString("TubeEndotrachealLabel.Text")));
            keywords.Add(checkLabelNotChanged(resources.GetString("TubeLMAFastrachLabel.Text")));
            keywords.Add(checkLabelNotChanged(resources.GetString("TubeLMALabel.Text")));
            keywords.Add(checkLabelNotChanged(resources.GetString("TubeNasopharyngealLabel.Text")));
            keywords.Add(checkLabelNotChanged(resources.GetString("TubeOropharyngealLabel.Text")));
            return keywords;

        }
        /// <summary>
        /// ResourceManager.GetString returns null for a missing key, so a renamed label makes
        /// getKeywords throw instead of adding null.
        /// </summary>
        private static String checkLabelNotChanged(String labelText)
        {
            if (labelText == null)
            {
                throw new Exception("Coding error: Label has changed name, please update method getKeywords!");
            }
            return labelText;
        }


        /// <summary>
        /// Reads label text straight from the resources, so it works without creating a dialog;
        /// each of the seven tubes, including Extubated, has a label.
        /// </summary>
        public static String getTubeText(Intubation tube)
        {

            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntubationEvent));
            switch (tube)
            {
                case Intubation.Combitube :
                    return resources.GetString("TubeCombitubeLabel.Text");
                case Intubation.Endotracheal :
                    return resources.GetString("TubeEndotrachealLabel.Text");
                case Intubation.LMA :
                    return resources.GetString("TubeLMALabel.Text");
                case Intubation.LMAFastrach :
                    return resources.GetString("TubeLMAFastrachLabel.Text");
                case Intubation.Nasopharyngeal :
                    return resources.GetString("TubeNasopharyngealLabel.Text");
                case Intubation.Oropharyngeal :
                    return resources.GetString("TubeOropharyngealLabel.Text");
                case Intubation.Extubated :
                    return resources.GetString("TubeNoTubeLabel.Text");
                // Reached only for an Intubation value outside the seven listed cases.
                default :
                    return null;
            }
        }

        /// <summary>
        /// Extubated has no image, so it falls to the default case and returns null, as does any
        /// value not listed.
        /// </summary>
        public static Image getTubeImage(Intubation tube)
        {

            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntubationEvent));
            switch (tube)
            {
                case Intubation.Combitube :
                    return (Image) resources.GetObject("TubeCombitube.Image");
                case Intubation.Endotracheal :
                    return (Image)resources.GetObject("TubeEndotracheal.Image"); 
                case Intubation.LMA :
                    return (Image)resources.GetObject("TubeLMA.Image"); 
                case Intubation.LMAFastrach :
                    return (Image) resources.GetObject("TubeLMAFastrach.Image"); 
                case Intubation.Nasopharyngeal :
                    return (Image)resources.GetObject("TubeNasopharyngeal.Image"); 
                case Intubation.Oropharyngeal :
                    return (Image)resources.GetObject("TubeOropharyngeal.Image");
                default :
                    return null;
            }
        }


        public Intubation getIntubation()
        {
            return intubation;
        }
        /// <summary>
        /// Checking one button unchecks the others in the same container, so one switch case is
        /// enough; updateStatus then copies the choice back into the fields.
        /// </summary>
        private void initDialog(Intubation intubation)
        {
            switch (intubation)
            {
                case Intubation.Endotracheal :
                    this.TubeEndotracheal.Checked = true;
                    break;
                case Intubation.Combitube :
                    this.TubeCombitube.Checked = true;
                    break;
                case Intubation.LMA :
                    this.TubeLMA.Checked = true;
                    break;
                case Intubation.LMAFastrach :
                    this.TubeLMAFastrach.Checked = true;
                    break;
                case Intubation.Oropharyngeal :
                    this.TubeOropharyngeal.Checked = true;
                    break;
                case Intubation.Nasopharyngeal :
                    this.TubeNasopharyngeal.Checked = true;
                    break;
                case Intubation.Extubated :
                    this.TubeNoTube.Checked = true;
                    break;
            }
            updateStatus();
        }
        /// <summary>
        /// The no-tube button can be chosen only while some tube is checked, so removal is offered
        /// only when there is something to remove.
        /// </summary>
        public void Show()
        {
            this.TubeNoTube.Enabled = GetAnyTubeSelected();
            base.Show();
        }

        private bool GetAnyTubeSelected()
        {
            return this.TubeEndotracheal.Checked || this.TubeCombitube.Checked || this.TubeLMA.Checked || this.TubeLMAFastrach.Checked
                  || this.TubeOropharyngeal.Checked ||
                  this.TubeNasopharyngeal.Checked;
        }
       
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Checking the no-tube button before closing makes the FormClosing handler's updateStatus
        /// record Extubated with an OK result.
        /// </summary>
        private void RemoveButton_Click(object sender, System.EventArgs e)
        {
            this.TubeNoTube.Checked = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The first click on a button only records its name and time; a second click on the same
        /// button within 500 ms confirms the dialog. For example, clicks at 0 ms and 300 ms on
        /// TubeLMA confirm, but a click at 600 ms just restarts the timing.
        /// </summary>
        private void Tube_Click(object sender, System.EventArgs e)
        {
            TimeSpan clickDiff = DateTime.Now - lastClickedTick;
            
            RadioButton senderRadiobutton = (sender as RadioButton);
            if (senderRadiobutton == null)
            {
                return;
            }
            
            // Check if last click on this radio button was "immediately" before this one
            if (clickDiff.TotalMilliseconds < 500 && (lastClickedName == senderRadiobutton.Name) )
            {
                // updateStatus runs before fireOK so getIntubation and getLogString already
                // reflect the double-clicked tube at that point.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                updateStatus();
                this.fireOK();
                base.Dispose(true);
            } 
            else
            {
                // Only a click that does not confirm updates the stored name and time.
                lastClickedTick = DateTime.Now;
                lastClickedName = senderRadiobutton.Name;
            }
        }
        private void IntubationDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The selection is copied into intubation and logString only here, in initDialog and
            // before a double-click OK, so getIntubation can be stale while the dialog is open.
            updateStatus();
        }
        public string getLogString()
        {
            return logString;
        }
        /// <summary>
        /// Buttons are tested in a fixed order and the first checked one wins; if none is checked,
        /// the result is Extubated with the "Extubation" log text.
        /// </summary>
        public void updateStatus()
        {
            if (TubeEndotracheal.Checked)
            {
                intubation = Intubation.Endotracheal;
                logString = "Endotracheal tube inserted";
            }
            else if (TubeCombitube.Checked)
            {
                intubation = Intubation.Combitube;
                logString = "Combitube inserted";
            }
            else if (TubeLMA.Checked)
            {
                intubation = Intubation.LMA;
                logString = "LMA inserted";
            }
            else if (TubeLMAFastrach.Checked)
            {
                intubation = Intubation.LMAFastrach;
                logString = "LMA Fastrach inserted";
            }
            else if (TubeOropharyngeal.Checked)
            {
                intubation = Intubation.Oropharyngeal;
                logString = "Oropharyngeal tube inserted";
            }
            else if (TubeNasopharyngeal.Checked)
            {
                intubation = Intubation.Nasopharyngeal;
                logString = "Nasopharyngeal tube inserted";
            }
            else
            {
                intubation = Intubation.Extubated;
                logString = "Extubation";
            }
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntubationEvent));
            this.TubeCombitube = new System.Windows.Forms.RadioButton();
            this.TubeCombitubeLabel = new System.Windows.Forms.Label();
            this.TubeNasopharyngealLabel = new System.Windows.Forms.Label();
            this.TubeNasopharyngeal = new System.Windows.Forms.RadioButton();
            this.TubeOropharyngealLabel = new System.Windows.Forms.Label();
            this.TubeOropharyngeal = new System.Windows.Forms.RadioButton();
            this.TubeLMAFastrachLabel = new System.Windows.Forms.Label();
            this.TubeLMAFastrach = new System.Windows.Forms.RadioButton();
            this.TubeLMALabel = new System.Windows.Forms.Label();
            this.TubeEndotracheal = new System.Windows.Forms.RadioButton();
            this.TubeLMA = new System.Windows.Forms.RadioButton();
            this.TubeEndotrachealLabel = new System.Windows.Forms.Label();
            this.SelectTubeLabel = new System.Windows.Forms.Label();
            this.TubeNoTube = new System.Windows.Forms.RadioButton();
            this.TubeNoTubeLabel = new System.Windows.Forms.Label();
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
            this.contentPanel.Controls.Add(this.TubeCombitube);
            this.contentPanel.Controls.Add(this.TubeCombitubeLabel);
            this.contentPanel.Controls.Add(this.TubeNasopharyngeal);
            this.contentPanel.Controls.Add(this.TubeNasopharyngealLabel);
            this.contentPanel.Controls.Add(this.TubeOropharyngeal);
            this.contentPanel.Controls.Add(this.TubeOropharyngealLabel);
            this.contentPanel.Controls.Add(this.TubeLMAFastrach);
            this.contentPanel.Controls.Add(this.TubeLMAFastrachLabel);
            this.contentPanel.Controls.Add(this.TubeLMA);
            this.contentPanel.Controls.Add(this.TubeLMALabel);
            this.contentPanel.Controls.Add(this.TubeEndotracheal);
            this.contentPanel.Controls.Add(this.TubeEndotrachealLabel);
            this.contentPanel.Controls.Add(this.SelectTubeLabel);
            this.contentPanel.Controls.Add(this.TubeNoTube);
            this.contentPanel.Controls.Add(this.TubeNoTubeLabel);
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
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OKButton, "OKButton");
            // 
            // theCancelButton
            // 
            resources.ApplyResources(this.theCancelButton, "theCancelButton");
            // 
            // TubeCombitube
            // 
            resources.ApplyResources(this.TubeCombitube, "TubeCombitube");
            this.TubeCombitube.Name = "TubeCombitube";
            this.TubeCombitube.UseVisualStyleBackColor = true;
            this.TubeCombitube.Click += new System.EventHandler(this.Tube_Click);
            // 
            // TubeCombitubeLabel
            // 
            resources.ApplyResources(this.TubeCombitubeLabel, "TubeCombitubeLabel");
            this.TubeCombitubeLabel.Name = "TubeCombitubeLabel";
            // 
            // TubeNasopharyngealLabel
            // 
            resources.ApplyResources(this.TubeNasopharyngealLabel, "TubeNasopharyngealLabel");
            this.TubeNasopharyngealLabel.Name = "TubeNasopharyngealLabel";
            // 
            // TubeNasopharyngeal
            // 
            resources.ApplyResources(this.TubeNasopharyngeal, "TubeNasopharyngeal");
            this.TubeNasopharyngeal.Name = "TubeNasopharyngeal";
            this.TubeNasopharyngeal.UseVisualStyleBackColor = true;
            this.TubeNasopharyngeal.Click += new System.EventHandler(this.Tube_Click);
            // 
            // TubeOropharyngealLabel
            // 
            resources.ApplyResources(this.TubeOropharyngealLabel, "TubeOropharyngealLabel");
            this.TubeOropharyngealLabel.Name = "TubeOropharyngealLabel";
            // 
            // TubeOropharyngeal
            // 
            resources.ApplyResources(this.TubeOropharyngeal, "TubeOropharyngeal");
            this.TubeOropharyngeal.Name = "TubeOropharyngeal";
            this.TubeOropharyngeal.UseVisualStyleBackColor = true;
            this.TubeOropharyngeal.Click += new System.EventHandler(this.Tube_Click);
            // 
            // TubeLMAFastrachLabel
            // 
            resources.ApplyResources(this.TubeLMAFastrachLabel, "TubeLMAFastrachLabel");
            this.TubeLMAFastrachLabel.Name = "TubeLMAFastrachLabel";
            // 
            // TubeLMAFastrach
            // 
            resources.ApplyResources(this.TubeLMAFastrach, "TubeLMAFastrach");
            this.TubeLMAFastrach.Name = "TubeLMAFastrach";
            this.TubeLMAFastrach.UseVisualStyleBackColor = true;
            this.TubeLMAFastrach.Click += new System.EventHandler(this.Tube_Click);
            // 
            // TubeLMALabel
            // 
            resources.ApplyResources(this.TubeLMALabel, "TubeLMALabel");
            this.TubeLMALabel.Name = "TubeLMALabel";
            // 
            // TubeEndotracheal
            // 
            resources.ApplyResources(this.TubeEndotracheal, "TubeEndotracheal");
            this.TubeEndotracheal.ForeColor = System.Drawing.Color.Crimson;
            this.TubeEndotracheal.Name = "TubeEndotracheal";
            this.TubeEndotracheal.UseVisualStyleBackColor = true;
            this.TubeEndotracheal.Click += new System.EventHandler(this.Tube_Click);
            // 
            // TubeLMA
            // 
            resources.ApplyResources(this.TubeLMA, "TubeLMA");
            this.TubeLMA.ForeColor = System.Drawing.Color.Crimson;
            this.TubeLMA.Name = "TubeLMA";
            this.TubeLMA.UseVisualStyleBackColor = true;
            this.TubeLMA.Click += new System.EventHandler(this.Tube_Click);
            // 
            // TubeEndotrachealLabel
            // 
            resources.ApplyResources(this.TubeEndotrachealLabel, "TubeEndotrachealLabel");
            this.TubeEndotrachealLabel.Name = "TubeEndotrachealLabel";
            // 
            // SelectTubeLabel
            // 
            resources.ApplyResources(this.SelectTubeLabel, "SelectTubeLabel");
            this.SelectTubeLabel.Name = "SelectTubeLabel";
            // 
            // TubeNoTube
            // 
            resources.ApplyResources(this.TubeNoTube, "TubeNoTube");
            this.TubeNoTube.ForeColor = System.Drawing.Color.Crimson;
            this.TubeNoTube.Name = "TubeNoTube";
            this.TubeNoTube.UseVisualStyleBackColor = true;
            this.TubeNoTube.Click += new System.EventHandler(this.Tube_Click);
            // 
            // TubeNoTubeLabel
            // 
            resources.ApplyResources(this.TubeNoTubeLabel, "TubeNoTubeLabel");
            this.TubeNoTubeLabel.Name = "TubeNoTubeLabel";
            // 
            // IntubationEvent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "IntubationEvent";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IntubationDialog_FormClosing);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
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

  /// <summary>
  /// Two-way lookup between tube values and the parameter-name strings used in saved attributes and
  /// unified tags.
  /// </summary>
  public  class IntubationParameters
    {
    
      /// <summary>
      /// Holds one entry per tube value, all seven filled in the constructor; the names must stay
      /// unique for the reverse lookup to be unambiguous.
      /// </summary>
      public Dictionary<Intubation, String> intubationParameterMap = new Dictionary<Intubation, String>() ;

        public IntubationParameters()
        {
             intubationParameterMap.Add(Intubation.Endotracheal, "Intubate/main");
             intubationParameterMap.Add(Intubation.Combitube, "Combitube/main");
             intubationParameterMap.Add(Intubation.LMA, "Laryngeal mask airway/main");
             intubationParameterMap.Add(Intubation.LMAFastrach, "LMA-Fastrach(TM)/main");
             intubationParameterMap.Add(Intubation.Oropharyngeal, "Oropharyngeal airway/main");
             intubationParameterMap.Add(Intubation.Nasopharyngeal, "Nasopharyngeal airway/main");
             intubationParameterMap.Add(Intubation.Extubated, "Remove airway(s)/main");
            
        }
       public String getParameterName(Intubation tube)
        {
            String name = "";
            // TryGetValue sets its out parameter to null when the key is missing, so an unmapped
            // tube returns null, not the empty string set above.
            intubationParameterMap.TryGetValue(tube, out name);
            return name;
        }
      /// <summary>
      /// Linear search over the seven entries, comparing values with ordinal string equality.
      /// </summary>
      public Intubation getIntubationByParameterName(String name)
        {
            foreach (KeyValuePair<Intubation, String> pair in this.intubationParameterMap)
            {
                if (pair.Value == name)
                {
                    return pair.Key;
                }
            }
            // A name that matches no entry, including null or an empty string, maps to
            // Endotracheal.
            return Intubation.Endotracheal;
        }

    }
}
