/*
 * A dialog where a scenario author picks one airway or oxygen device, an optional Venturi
 * percentage and an optional oxygen flow, and turns the choice into a scenario event. The
 * constructors build the controls, hide the Venturi panel and call initDialog, which checks the
 * matching radio button and then clears the initializing flag so later clicks run
 * Mask_CheckedChanged. updateStatus reads the buttons back into the oxygenTherapy field and the
 * log text, at the end of initDialog and again on closing. getAttributes and writeToUnifiedFormat
 * serialize that field, and UnPackAttributes maps a stored name back to a device and re-runs
 * initDialog.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using Zalrevel.ScenarioFileLib; // scenario file library v 2.0


namespace SimMan
{
   public class VentilationAndOxygenTherapyEvent
      : GenericVariableEvent
   {
      // *** START functions related to GenericVariableEvent (base class) ***
      // ********************************************************************
      public VentilationAndOxygenTherapyEvent()
      {
         // Starting the double-click clock here gives MaskMouseClick a valid time to subtract on
         // the very first click; lastClickedName is still null then, so that first click can never
         // count as a double click.
         lastClickedTick = DateTime.Now;
         InitializeComponent();
         // Checking the placeholder first makes the next showVenturies(true) pick Venturi36 as the
         // default percentage.
         VenturiNotSelected.Checked = true;
         // The controls are built with the Venturi panel visible and venturies_show starts true,
         // so this call really hides the panel and shrinks the form by the panel height.
         showVenturies(false);
         // The oxygenTherapy field still holds its enum default at this point, so a new event
         // opens on that device with DEFAULT_FLOW litres per minute and the flow box checked.
         initDialog(oxygenTherapy, DEFAULT_FLOW);
         this.setEventName("OxygenTherapyEvent");
         eventElement = new GenericVariableEventElement();

         // A freshly created event is marked as coming from the document and as a plain event;
         // UnPackAttributes can overwrite both later.
         eventElement.source = Source.DOC;
         eventElement.type = Type.EVENT;
         AdjustLayout();
      }

      /// <summary>
      /// Seeds the dialog from a known device and flow; a flow of -1 opens it with the oxygen flow
      /// box unchecked and the track bar at 0.
      /// </summary>
      public VentilationAndOxygenTherapyEvent(OxygenTherapy oxygenTherapy, int flow)
      {
         lastClickedTick = DateTime.Now;
         InitializeComponent();
         VenturiNotSelected.Checked = true;
         showVenturies(false);
         initDialog(oxygenTherapy, flow);
      }


      public override void UnPackAttributes(String attributes)
      {
         // An empty attribute string leaves the dialog exactly as the constructor set it up.
         if (attributes == "") return;
         base.UnPackAttributes(attributes);
         /* This function unpacks attributes from string form to
          * this.VentilationAndOxygenTherapy internal structure.
          * Function must be used after functions setInt, setReal and setBool
          * has been called since this function overrides all
          * attributes defined by those functions
          */
         eventElement.name = getElement("name");
         string sourceString = getElement("source");
         // Each comparison is against the enum member's name, so a source or type string that
         // matches none of them leaves the earlier value in eventElement untouched.
         if (sourceString == GenericVariableEvent.Source.DOC.ToString())
            eventElement.source = GenericVariableEvent.Source.DOC;
         if (sourceString == GenericVariableEvent.Source.MODEL.ToString())
            eventElement.source = GenericVariableEvent.Source.MODEL;
         string typeString = getElement("type");
         if (typeString == GenericVariableEvent.Type.BOOL.ToString())
            eventElement.type = GenericVariableEvent.Type.BOOL;
         if (typeString == GenericVariableEvent.Type.INT.ToString())
            eventElement.type = GenericVariableEvent.Type.INT;
         if (typeString == GenericVariableEvent.Type.DOUBLE.ToString())
            eventElement.type = GenericVariableEvent.Type.DOUBLE;
         if (typeString == GenericVariableEvent.Type.EVENT.ToString())
            eventElement.type = GenericVariableEvent.Type.EVENT;
         eventElement.data = getElement("value");

         // Only the stored name decides which device is shown; the flow is not read back from the
         // attributes and is reset to DEFAULT_FLOW. Because initializing is already false by now,
         // the radio changes made by initDialog also fire Mask_CheckedChanged this time.
         OxygenTherapy oxygenTherapy = oxygenTherapyParameters.getOxygenTherapyByParameterName(eventElement.name);
         initDialog(oxygenTherapy, DEFAULT_FLOW);
      }


      public override void setAttributes()
      {
         // Used by Scenario editor during editing
         base.setAttributes();
      }


      public override string getAttributes()
      {
         // Used by ScenarioFileHandler to write tags to scenario file
         // Used also when event is logged during editing (SaveLogger)
         eventElement.name = oxygenTherapyParameters.getParameterName(getOxygenTherapy());
         // The name and type come from the device currently held in oxygenTherapy, so updateStatus
         // must have run (it does at the end of initDialog and on closing) for the saved event to
         // match the dialog.
         eventElement.type = oxygenTherapyParameters.getParameterType(getOxygenTherapy());
         // The value is always "1"; the device itself is carried in the parameter name rather than
         // in the data.
         eventElement.data = "1";

         return base.getAttributes();
      }

      public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
      {
         // The unified condition is looked up by a tag built from a fixed prefix plus the device's
         // parameter name.
         return Unified.getConditionFromTag(conditions, "IntubationVentilation." + oxygenTherapyParameters.getParameterName(getOxygenTherapy()));
      }


      // *** END functions related to GenericVariableEvent (base class) ***
      // ******************************************************************

      public override string getIdentification()
      {
         // Returns the localized label text, unlike getLogString, which uses the fixed English
         // names from getOxygenMaskNameByType.
         return getMaskText(getOxygenTherapy());
      }

      // function to provide a list of all keywords used in dialog that should always be indexed in rag!
      public static List<string> getKeywords()
      {
         // Collects the 14 label texts in a fixed order; each lookup goes through
         // checkLabelNotChanged so a renamed resource key fails loudly instead of adding null.
         var ls = new List<string>();
         var resources = new System.ComponentModel.ComponentResourceManager(typeof(VentilationAndOxygenTherapyEvent));

         ls.Add(checkLabelNotChanged(resources.GetString("Mask_w_BVMLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("Mask_w_nebulizerLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("MaskCPAPLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("MaskBiPAPLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("Mask_w_reservoirLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("MaskNasalLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("MaskPartialRebreathingLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("MaskSimpleLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("MaskVenturiLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("MouthToMouthLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("PocketMaskLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("BVMLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("VentilatorLabel.Text")));
         ls.Add(checkLabelNotChanged(resources.GetString("MaskNoMaskLabel.Text"))); 

         return ls;
      }

      public static OxygenTherapy getDefaultVentilationMask()
      {
         return defaultVentilationMask;
      }

      private static string checkLabelNotChanged(string labelText)
      {
         // ResourceManager.GetString returns null when the key is missing, which is the only case
         // this guard catches.
         if (labelText == null)
            throw new Exception("Coding error: Label has changed name, please update method getKeywords!");
         
         return labelText;
      }

      // the "single source of truth" for getting a text description of a given mask type
      public static string getMaskText(OxygenTherapy mask)
      {
         var resources = new System.ComponentModel.ComponentResourceManager(typeof(VentilationAndOxygenTherapyEvent));

         // Example: MaskVenturi40 yields the Venturi label text followed by " 40%". MaskBVM and
         // MaskBag share one label, and any value not listed gives null.
         switch (mask)
         {
            case OxygenTherapy.MaskSimple:
               return resources.GetString("MaskSimpleLabel.Text");

            case OxygenTherapy.MaskVenturi24:
               return resources.GetString("MaskVenturiLabel.Text") + " 24%";
               // yes, a percent sign is added here - this mimics what happens in HSL.
               // hence the need for the setting in scenario.properties

            case OxygenTherapy.MaskVenturi28:
               return resources.GetString("MaskVenturiLabel.Text") + " 28%";

            case OxygenTherapy.MaskVenturi36:
               return resources.GetString("MaskVenturiLabel.Text") + " 36%";

            case OxygenTherapy.MaskVenturi40:
               return resources.GetString("MaskVenturiLabel.Text") + " 40%";

            case OxygenTherapy.MaskVenturi60:
               return resources.GetString("MaskVenturiLabel.Text") + " 60%";

            case OxygenTherapy.MaskPartialRebreathing:
               return resources.GetString("MaskPartialRebreathingLabel.Text");

            case OxygenTherapy.Mask_w_reservoir:
               return resources.GetString("Mask_w_reservoirLabel.Text");

            case OxygenTherapy.Mask_w_nebulizer:
               return resources.GetString("Mask_w_nebulizerLabel.Text");

            case OxygenTherapy.MaskCPAP:
               return resources.GetString("MaskCPAPLabel.Text");

            case OxygenTherapy.MaskBiPAP:
               return resources.GetString("MaskBiPAPLabel.Text");

            case OxygenTherapy.MaskNasal:
               return resources.GetString("MaskNasalLabel.Text");

            case OxygenTherapy.MaskVentilator:
               return resources.GetString("VentilatorLabel.Text");

            case OxygenTherapy.MaskMouth_to_mouth:
               return resources.GetString("MouthToMouthLabel.Text");

            case OxygenTherapy.MaskPocketmask:
               return resources.GetString("PocketMaskLabel.Text");

            case OxygenTherapy.MaskBVM:
            case OxygenTherapy.MaskBag:
               return resources.GetString("Mask_w_BVMLabel.Text");
               
            case OxygenTherapy.MaskNoMask:
               return resources.GetString("MaskNoMaskLabel.Text"); 

            default:
               return null;
         }
      }

      private string lastClickedName;
      private DateTime lastClickedTick;

      /// <summary>
      /// flow must lie within the track bar range of 0 to 15 set in InitializeComponent, or setting
      /// Value throws; any negative flow is treated as no oxygen.
      /// </summary>
      void initDialog(OxygenTherapy oxygenTherapy, int flow)
      {
         if (flow > -1)
         {
            this.OxygenTrackBar.Value = flow;
            this.O2FlowCheckBox.Checked = true;
         }
         else
         {
            this.OxygenTrackBar.Value = 0;
            this.O2FlowCheckBox.Checked = false;
         }

         switch (oxygenTherapy)
         {
            case OxygenTherapy.MaskMouth_to_mouth:
               this.MaskMouthToMouth.Checked = true;
               break;
            case OxygenTherapy.MaskPocketmask:
               this.MaskPocketmask.Checked = true;
               break;
            case OxygenTherapy.MaskBVM:
               this.MaskBVM.Checked = true;
               break;
            case OxygenTherapy.MaskBag:
               this.MaskBag.Checked = true;
               break;
            case OxygenTherapy.MaskSimple:
               this.MaskNormal.Checked = true;
               break;
            case OxygenTherapy.MaskVenturi24:
               // The panel is shown before the percentage is checked; showVenturies may first
               // check Venturi36 as a default, and the next line then replaces it with the
               // requested percentage.
               this.showVenturies(true);
               this.MaskVenturi.Checked = true;
               this.Venturi24.Checked = true;
               break;
            case OxygenTherapy.MaskVenturi28:
               this.showVenturies(true);
               this.MaskVenturi.Checked = true;
               this.Venturi28.Checked = true;
               break;
            case OxygenTherapy.MaskVenturi36:
               this.showVenturies(true);
               this.MaskVenturi.Checked = true;
               this.Venturi36.Checked = true;
               break;
            case OxygenTherapy.MaskVenturi40:
               this.showVenturies(true);
               this.MaskVenturi.Checked = true;
               this.Venturi40.Checked = true;
               break;
            case OxygenTherapy.MaskVenturi60:
               this.showVenturies(true);
               this.MaskVenturi.Checked = true;
               this.Venturi60.Checked = true;
               break;
            case OxygenTherapy.MaskPartialRebreathing:
               this.MaskPartialRebreathing.Checked = true;
               break;
            case OxygenTherapy.Mask_w_reservoir:
               this.MaskReservoir.Checked = true;
               break;
            case OxygenTherapy.MaskNasal:
               this.MaskNasal.Checked = true;
               break;
            case OxygenTherapy.MaskVentilator:
               this.MaskVentilator.Checked = true;
               break;
            case OxygenTherapy.Mask_w_nebulizer:
               this.MaskNebulizer.Checked = true;
               break;
            case OxygenTherapy.MaskCPAP:
               this.MaskCPAP.Checked = true;
               break;
            case OxygenTherapy.MaskBiPAP:
               this.MaskBiPAP.Checked = true;
               break;
            case OxygenTherapy.MaskNoMask:
               this.MaskNoMask.Checked = true;
               break;
         }
         // Flow controls follow the checkbox state set above, then updateStatus records the chosen
         // device and log text before initializing is cleared.
         this.enableOxygenControls(this.O2FlowCheckBox.Checked);
         this.updateStatus();
         this.initializing = false;
      }

      /// <summary>
      /// Shared by all Venturi buttons: checking one darkens its back colour by 20 on each channel
      /// and unchecking lightens it by 20, so a check followed by an uncheck restores the original
      /// colour.
      /// </summary>
      private void VenturiCheckedChanged(object sender, EventArgs e)
      {
         RadioButton radiobutton = (RadioButton)sender;
         if (radiobutton.Checked)
         {
            Color unchecked_color = radiobutton.BackColor;
            Color new_checked_color = Color.FromArgb(unchecked_color.R - 20, unchecked_color.G - 20, unchecked_color.B - 20);
            radiobutton.BackColor = new_checked_color;
         }
         else
         {
            Color checked_color = radiobutton.BackColor;
            Color new_unchecked_color = Color.FromArgb(checked_color.R + 20, checked_color.G + 20, checked_color.B + 20);
            radiobutton.BackColor = new_unchecked_color;
         }
      }

      private void Mask_CheckedChanged(object sender, EventArgs e)
      {
         // Skipped while initDialog is still running, so setting buttons from code does not force
         // the oxygen flow checkbox on or off.
         if (this.initializing)
         {
            return;
         }

         // A radio group raises CheckedChanged on both the button losing and the one gaining the
         // check; this handler reads the current state each time, so both calls end with the same
         // result.
         if(this.MaskVenturi.Checked)
         {
            this.showVenturies(true);
         }
         else
         {
            this.showVenturies(false);
         }

         // Mouth to mouth clears and locks the flow checkbox; clearing it also fires
         // O2FlowCheckBox_CheckedChanged, which disables the track bar and warm-oxygen box.
         if (this.MaskMouthToMouth.Checked)
         {
            this.O2FlowCheckBox.Checked = false;
            this.enableOxygen(false);
         }
         else if (this.MaskPocketmask.Checked)
	    {
		    // Pocket mask, BVM and bag unlock the flow checkbox but keep whatever state it already
		    // had.
		    this.enableOxygen(true);
	    }
         else if (this.MaskBVM.Checked)
	    {
		    this.enableOxygen(true);
	    }
         else if (this.MaskBag.Checked)
	    {
		    this.enableOxygen(true);
	    }
         else 
         {
            // Every other device turns oxygen flow on by default.
            this.O2FlowCheckBox.Checked = true;
            this.enableOxygen(true);
         }
        
      }


      private void enableOxygen(bool enable)
      {
         this.O2FlowCheckBox.Enabled = enable;
      }

      /// <summary>
      /// Only the flow controls are switched here; the checkbox itself is governed separately by
      /// enableOxygen.
      /// </summary>
      private void enableOxygenControls(bool enable)
      {
         this.OxygenTrackBar.Enabled = enable;
         this.WarmOxygenCheckBox.Enabled = enable;
         this.OxygenFlowLevelLabel.Enabled = enable;
      }

      private void showVenturies(bool show)
      {
         // The guard keeps repeated calls from growing or shrinking the form more than once.
         if (show == this.venturies_show)
         {
            return;
         }
         if (show == true)
         {
            this.VenturiPanel.Visible = true;
            if (this.VenturiNotSelected.Checked)
            {
               this.Venturi36.Checked = true;
            }
            // The form grows by exactly the panel height on show and shrinks by the same amount on
            // hide, so a show followed by a hide returns it to its earlier height.
            this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + this.VenturiPanel.Bounds.Height);
         }
         else
         {
            this.VenturiPanel.Visible = false;
            this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - this.VenturiPanel.Bounds.Height);
         }
         this.venturies_show = show;
      }

      private void OxygenTrackBar_ValueChanged(object sender, EventArgs e)
      {
         // Example: a track bar value of 12 shows "12 L/min".
         string s = this.OxygenTrackBar.Value.ToString() + " L/min";
         this.OxygenFlowLevelLabel.Text = s;
      }

      private void CancelButton_Click(object sender, EventArgs e)
      {
         // Setting DialogResult on a modal form closes it, which still runs the FormClosing
         // handler below.
         DialogResult = DialogResult.Cancel;
      }

      private void RemoveButton_Click(object sender, EventArgs e)
      {
         // Selecting the no-mask device and accepting makes the closing updateStatus record
         // MaskNoMask, so removal is saved as an ordinary event.
         this.MaskNoMask.Checked = true;
         DialogResult = DialogResult.OK;
         Close();
      }

      private void OxygenTherapyDialog_FormClosing(object sender, FormClosingEventArgs e)
      {
         // Refreshes oxygenTherapy and logString on every close, whether the user accepted,
         // cancelled or removed, so the getters reflect the final selection.
         this.updateStatus();
      }

      public OxygenTherapy getOxygenTherapy()
      {
         return this.oxygenTherapy;
      }

      public String getLogString()
      {
         return this.logString;
      }

      public int getFlow()
      {
         // Uses the same convention as initDialog: -1 means no oxygen flow, otherwise the track
         // bar value in litres per minute.
         int flow = -1;
         if (this.O2FlowCheckBox.Checked)
         {
            flow = this.OxygenTrackBar.Value;
         }
         return flow;
      }

      public void updateStatus()
      {
         String flowString = this.OxygenTrackBar.Value.ToString() + " L/min";
         // The checks run in a fixed order and the first checked button wins; if no device button
         // is checked the result falls back to MaskNoMask.
         if (MaskMouthToMouth.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskMouth_to_mouth; }
         else if (MaskPocketmask.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskPocketmask; }
         else if (MaskBVM.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskBVM; }
         else if (MaskBag.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskBag; }
         else if (MaskNormal.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskSimple; }
         else if (MaskVenturi.Checked == true)
         {
            // These are separate ifs, so if none of the five percentages is checked oxygenTherapy
            // keeps the value it already had.
            if (this.Venturi24.Checked == true)
            { oxygenTherapy = OxygenTherapy.MaskVenturi24; }
            if (this.Venturi28.Checked == true)
            { oxygenTherapy = OxygenTherapy.MaskVenturi28; }
            if (this.Venturi36.Checked == true)
            { oxygenTherapy = OxygenTherapy.MaskVenturi36; }
            if (this.Venturi40.Checked == true)
            { oxygenTherapy = OxygenTherapy.MaskVenturi40; }
            if (this.Venturi60.Checked == true)
            { oxygenTherapy = OxygenTherapy.MaskVenturi60; }
         }
         else if (MaskPartialRebreathing.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskPartialRebreathing; }
         else if (MaskReservoir.Checked == true)
         { oxygenTherapy = OxygenTherapy.Mask_w_reservoir; }
         else if (MaskNebulizer.Checked == true)
         { oxygenTherapy = OxygenTherapy.Mask_w_nebulizer; }
         else if (MaskCPAP.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskCPAP; }
         else if (MaskBiPAP.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskBiPAP; }
         else if (MaskNasal.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskNasal; }
         else if (MaskVentilator.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskVentilator; }
         else if(MaskNoMask.Checked == true)
         { oxygenTherapy = OxygenTherapy.MaskNoMask; }
         else
         { oxygenTherapy = OxygenTherapy.MaskNoMask; }

         this.popupString = getOxygenMaskNameByType(this.oxygenTherapy);

         logString = popupString;
         // Example: a simple mask with flow checked at 6 gives "Oxygen therapy: Simple mask, Flow:
         // 6 L/min"; with no mask or flow unchecked the log text is just the device name.
         if (O2FlowCheckBox.Checked && oxygenTherapy != OxygenTherapy.MaskNoMask)
         { 
            logString = "Oxygen therapy: " + logString + ", Flow: " + flowString; 
         }
      }

      /// <summary>
      /// Returns fixed English text; MaskNoMask reads "Oxygen removed", while a value not listed
      /// reads "No mask".
      /// </summary>
      public static string getOxygenMaskNameByType(OxygenTherapy maskType)
      {
         string popupString = "";

         switch (maskType)
         {
            case OxygenTherapy.MaskSimple:
               popupString = "Simple mask";
               break;
            case OxygenTherapy.MaskVenturi24:
               popupString = "Venturi mask 24%";
               break;
            case OxygenTherapy.MaskVenturi28:
               popupString = "Venturi mask 28%";
               break;
            case OxygenTherapy.MaskVenturi36:
               popupString = "Venturi mask 36%";
               break;
            case OxygenTherapy.MaskVenturi40:
               popupString = "Venturi mask 40%";
               break;
            case OxygenTherapy.MaskVenturi60:
               popupString = "Venturi mask 60%";
               break;
            case OxygenTherapy.MaskPartialRebreathing:
               popupString = "Partial rebreathing mask";
               break;
            case OxygenTherapy.Mask_w_reservoir:
               popupString = "Mask w/ reservoir";
               break;
            case OxygenTherapy.Mask_w_nebulizer:
               popupString = "Mask w/ nebulizer";
               break;
            case OxygenTherapy.MaskCPAP:
               popupString = "CPAP";
               break;
            case OxygenTherapy.MaskBiPAP:
               popupString = "BiPAP";
               break;
            case OxygenTherapy.MaskNasal:
               popupString = "Nasal cannula";
               break;
            case OxygenTherapy.MaskVentilator:
               popupString = "Ventilator";
               break;
            case OxygenTherapy.MaskMouth_to_mouth:
               popupString = "Mouth to mouth"; 
               break;
            case OxygenTherapy.MaskPocketmask:
               popupString = "Pocketmask";
               break;
            case OxygenTherapy.MaskBVM:
               popupString = "BVM";
               break;
            case OxygenTherapy.MaskBag:
               popupString = "Bag";
               break;
            case OxygenTherapy.MaskNoMask:
               popupString = "Oxygen removed"; 
               break;
            default:
               popupString = "No mask";
               break;
         }
         return popupString;
      }

      public static System.Drawing.Image getOxygenMaskImage(OxygenTherapy maskType)
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VentilationAndOxygenTherapyEvent));
         // All five Venturi percentages share one image, and BVM and bag share the bag image; a
         // value not listed returns null.
         switch (maskType)
         {
            case OxygenTherapy.MaskSimple:
               return ((System.Drawing.Image)(resources.GetObject("MaskNormal.Image")));
            case OxygenTherapy.MaskVenturi24:
            case OxygenTherapy.MaskVenturi28:
            case OxygenTherapy.MaskVenturi36:
            case OxygenTherapy.MaskVenturi40:
            case OxygenTherapy.MaskVenturi60:
               return ((System.Drawing.Image)(resources.GetObject("MaskVenturi.Image")));
            case OxygenTherapy.MaskPartialRebreathing:
               return ((System.Drawing.Image)(resources.GetObject("MaskPartialRebreathing.Image")));
            case OxygenTherapy.Mask_w_reservoir:
               return ((System.Drawing.Image)(resources.GetObject("MaskReservoir.Image")));
            case OxygenTherapy.Mask_w_nebulizer:
               return ((System.Drawing.Image)(resources.GetObject("MaskNebulizer.Image")));
            case OxygenTherapy.MaskCPAP:
               return ((System.Drawing.Image)(resources.GetObject("MaskCPAP.Image")));
            case OxygenTherapy.MaskBiPAP:
               return ((System.Drawing.Image)(resources.GetObject("MaskBiPAP.Image")));
            case OxygenTherapy.MaskNasal:
               return ((System.Drawing.Image)(resources.GetObject("MaskNasal.Image")));
            case OxygenTherapy.MaskVentilator:
               return ((System.Drawing.Image)(resources.GetObject("MaskVentilator.Image")));
            case OxygenTherapy.MaskMouth_to_mouth:
               return ((System.Drawing.Image)(resources.GetObject("MaskMouthToMouth.Image")));
            case OxygenTherapy.MaskPocketmask:
               return ((System.Drawing.Image)(resources.GetObject("MaskPocketmask.Image")));
            case OxygenTherapy.MaskBVM:
            case OxygenTherapy.MaskBag:
               return ((System.Drawing.Image)(resources.GetObject("MaskBag.Image")));
            case OxygenTherapy.MaskNoMask:
               return ((System.Drawing.Image)(resources.GetObject("MaskNoMask.Image")));
         }
         return null;
      }

      private void O2FlowCheckBox_CheckedChanged(object sender, EventArgs e)
      {
         this.enableOxygenControls(this.O2FlowCheckBox.Checked);
      }

      /// <summary>
      /// Treats two clicks on the same button within 500 ms as a double click that accepts the
      /// dialog. Example: clicks on Venturi28 at 0 ms and 300 ms close it with OK; a second click
      /// after 600 ms, or on another button, only restarts the timer.
      /// </summary>
      private void MaskMouseClick(object sender, MouseEventArgs e)
      {
         // The elapsed time is taken before the sender check so it measures from the previous
         // click's recorded time.
         TimeSpan ts = DateTime.Now - lastClickedTick;

         var radioButton = sender as RadioButton;
         if(radioButton == null) return;

         if (ts.TotalMilliseconds < 500 && lastClickedName == radioButton.Name)
         {
            DialogResult = DialogResult.OK;
            this.Close();
         }
         else
         {
            lastClickedTick = DateTime.Now;
            lastClickedName = radioButton.Name;
         }
      }


      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #region Windows Form Designer generated code

      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VentilationAndOxygenTherapyEvent));
         this.SelectMaskLabel = new System.Windows.Forms.Label();
         this.MaskPartialRebreathingLabel = new System.Windows.Forms.Label();
         this.MaskNormal = new System.Windows.Forms.RadioButton();
         this.MaskPartialRebreathing = new System.Windows.Forms.RadioButton();
         this.MaskSimpleLabel = new System.Windows.Forms.Label();
         this.MaskReservoir = new System.Windows.Forms.RadioButton();
         this.Mask_w_reservoirLabel = new System.Windows.Forms.Label();
         this.Mask_w_nebulizerLabel = new System.Windows.Forms.Label();
         this.MaskNebulizer = new System.Windows.Forms.RadioButton();
         this.Mask_w_BVMLabel = new System.Windows.Forms.Label();
         this.MaskBag = new System.Windows.Forms.RadioButton();
         this.MaskNasalLabel = new System.Windows.Forms.Label();
         this.MaskNasal = new System.Windows.Forms.RadioButton();
         this.SelectVenturiLabel = new System.Windows.Forms.Label();
         this.VenturiNotSelected = new System.Windows.Forms.RadioButton();
         this.Venturi24 = new System.Windows.Forms.RadioButton();
         this.Venturi28 = new System.Windows.Forms.RadioButton();
         this.Venturi36 = new System.Windows.Forms.RadioButton();
         this.Venturi40 = new System.Windows.Forms.RadioButton();
         this.Venturi60 = new System.Windows.Forms.RadioButton();
         this.OxygenTrackBar = new System.Windows.Forms.TrackBar();
         this.panel1 = new System.Windows.Forms.Panel();
         this.OxygenFlowLevelLabel = new System.Windows.Forms.Label();
         this.VenturiPanel = new System.Windows.Forms.Panel();
         this.OxygenPanel = new System.Windows.Forms.Panel();
         this.O2FlowCheckBox = new System.Windows.Forms.CheckBox();
         this.label1 = new System.Windows.Forms.Label();
         this.WarmOxygenCheckBox = new System.Windows.Forms.CheckBox();
         this.MaskVenturi = new System.Windows.Forms.RadioButton();
         this.MaskVenturiLabel = new System.Windows.Forms.Label();
         this.MaskNoMask = new System.Windows.Forms.RadioButton();
         this.MaskNoMaskLabel = new System.Windows.Forms.Label();
         this.BVMLabel = new System.Windows.Forms.Label();
         this.PocketMaskLabel = new System.Windows.Forms.Label();
         this.MaskMouthToMouth = new System.Windows.Forms.RadioButton();
         this.MaskPocketmask = new System.Windows.Forms.RadioButton();
         this.MouthToMouthLabel = new System.Windows.Forms.Label();
         this.MaskBVM = new System.Windows.Forms.RadioButton();
         this.label3 = new System.Windows.Forms.Label();
         this.VentilatorLabel = new System.Windows.Forms.Label();
         this.MaskVentilator = new System.Windows.Forms.RadioButton();
         this.MaskCPAPLabel = new System.Windows.Forms.Label();
         this.MaskCPAP = new System.Windows.Forms.RadioButton();
         this.MaskBiPAPLabel = new System.Windows.Forms.Label();
         this.MaskBiPAP = new System.Windows.Forms.RadioButton();
         this.contentPanel.SuspendLayout();
         this.bottomPanel.SuspendLayout();
         this.performWhenPanel.SuspendLayout();
         this.grpPerformWhen.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
         this.OKCancelPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.OxygenTrackBar)).BeginInit();
         this.panel1.SuspendLayout();
         this.VenturiPanel.SuspendLayout();
         this.OxygenPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // contentPanel
         // 
         this.contentPanel.Controls.Add(this.MaskBiPAPLabel);
         this.contentPanel.Controls.Add(this.MaskBiPAP);
         this.contentPanel.Controls.Add(this.MaskCPAPLabel);
         this.contentPanel.Controls.Add(this.MaskCPAP);
         this.contentPanel.Controls.Add(this.VentilatorLabel);
         this.contentPanel.Controls.Add(this.MaskVentilator);
         this.contentPanel.Controls.Add(this.BVMLabel);
         this.contentPanel.Controls.Add(this.PocketMaskLabel);
         this.contentPanel.Controls.Add(this.MaskMouthToMouth);
         this.contentPanel.Controls.Add(this.MaskPocketmask);
         this.contentPanel.Controls.Add(this.MouthToMouthLabel);
         this.contentPanel.Controls.Add(this.MaskBVM);
         this.contentPanel.Controls.Add(this.label3);
         this.contentPanel.Controls.Add(this.MaskNoMask);
         this.contentPanel.Controls.Add(this.MaskNoMaskLabel);
         this.contentPanel.Controls.Add(this.MaskVenturi);
         this.contentPanel.Controls.Add(this.MaskVenturiLabel);
         this.contentPanel.Controls.Add(this.MaskNasalLabel);
         this.contentPanel.Controls.Add(this.MaskNasal);
         this.contentPanel.Controls.Add(this.Mask_w_BVMLabel);
         this.contentPanel.Controls.Add(this.MaskBag);
         this.contentPanel.Controls.Add(this.Mask_w_nebulizerLabel);
         this.contentPanel.Controls.Add(this.MaskNebulizer);
         this.contentPanel.Controls.Add(this.Mask_w_reservoirLabel);
         this.contentPanel.Controls.Add(this.MaskReservoir);
         this.contentPanel.Controls.Add(this.MaskPartialRebreathingLabel);
         this.contentPanel.Controls.Add(this.MaskNormal);
         this.contentPanel.Controls.Add(this.MaskPartialRebreathing);
         this.contentPanel.Controls.Add(this.MaskSimpleLabel);
         this.contentPanel.Controls.Add(this.SelectMaskLabel);
         this.contentPanel.Controls.Add(this.VenturiPanel);
         this.contentPanel.Controls.Add(this.OxygenPanel);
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
         resources.ApplyResources(this.OKButton, "OKButton");
         this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
         // 
         // theCancelButton
         // 
         resources.ApplyResources(this.theCancelButton, "theCancelButton");
         // 
         // SelectMaskLabel
         // 
         resources.ApplyResources(this.SelectMaskLabel, "SelectMaskLabel");
         this.SelectMaskLabel.Name = "SelectMaskLabel";
         // 
         // MaskPartialRebreathingLabel
         // 
         resources.ApplyResources(this.MaskPartialRebreathingLabel, "MaskPartialRebreathingLabel");
         this.MaskPartialRebreathingLabel.Name = "MaskPartialRebreathingLabel";
         // 
         // MaskNormal
         // 
         resources.ApplyResources(this.MaskNormal, "MaskNormal");
         this.MaskNormal.Name = "MaskNormal";
         this.MaskNormal.UseVisualStyleBackColor = true;
         this.MaskNormal.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskNormal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // MaskPartialRebreathing
         // 
         resources.ApplyResources(this.MaskPartialRebreathing, "MaskPartialRebreathing");
         this.MaskPartialRebreathing.ForeColor = System.Drawing.Color.Crimson;
         this.MaskPartialRebreathing.Name = "MaskPartialRebreathing";
         this.MaskPartialRebreathing.UseVisualStyleBackColor = true;
         this.MaskPartialRebreathing.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskPartialRebreathing.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // MaskSimpleLabel
         // 
         resources.ApplyResources(this.MaskSimpleLabel, "MaskSimpleLabel");
         this.MaskSimpleLabel.Name = "MaskSimpleLabel";
         // 
         // MaskReservoir
         // 
         resources.ApplyResources(this.MaskReservoir, "MaskReservoir");
         this.MaskReservoir.Name = "MaskReservoir";
         this.MaskReservoir.UseVisualStyleBackColor = true;
         this.MaskReservoir.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskReservoir.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // Mask_w_reservoirLabel
         // 
         resources.ApplyResources(this.Mask_w_reservoirLabel, "Mask_w_reservoirLabel");
         this.Mask_w_reservoirLabel.Name = "Mask_w_reservoirLabel";
         // 
         // Mask_w_nebulizerLabel
         // 
         resources.ApplyResources(this.Mask_w_nebulizerLabel, "Mask_w_nebulizerLabel");
         this.Mask_w_nebulizerLabel.Name = "Mask_w_nebulizerLabel";
         // 
         // MaskNebulizer
         // 
         resources.ApplyResources(this.MaskNebulizer, "MaskNebulizer");
         this.MaskNebulizer.Name = "MaskNebulizer";
         this.MaskNebulizer.UseVisualStyleBackColor = true;
         this.MaskNebulizer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // Mask_w_BVMLabel
         // 
         resources.ApplyResources(this.Mask_w_BVMLabel, "Mask_w_BVMLabel");
         this.Mask_w_BVMLabel.Name = "Mask_w_BVMLabel";
         // 
         // MaskBag
         // 
         resources.ApplyResources(this.MaskBag, "MaskBag");
         this.MaskBag.Name = "MaskBag";
         this.MaskBag.UseVisualStyleBackColor = true;
         this.MaskBag.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskBag.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // MaskNasalLabel
         // 
         resources.ApplyResources(this.MaskNasalLabel, "MaskNasalLabel");
         this.MaskNasalLabel.Name = "MaskNasalLabel";
         // 
         // MaskNasal
         // 
         resources.ApplyResources(this.MaskNasal, "MaskNasal");
         this.MaskNasal.Name = "MaskNasal";
         this.MaskNasal.UseVisualStyleBackColor = true;
         this.MaskNasal.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskNasal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // SelectVenturiLabel
         // 
         resources.ApplyResources(this.SelectVenturiLabel, "SelectVenturiLabel");
         this.SelectVenturiLabel.Name = "SelectVenturiLabel";
         // 
         // VenturiNotSelected
         // 
         resources.ApplyResources(this.VenturiNotSelected, "VenturiNotSelected");
         this.VenturiNotSelected.BackColor = System.Drawing.SystemColors.ButtonFace;
         this.VenturiNotSelected.Name = "VenturiNotSelected";
         this.VenturiNotSelected.UseVisualStyleBackColor = false;
         this.VenturiNotSelected.CheckedChanged += new System.EventHandler(this.VenturiCheckedChanged);
         // 
         // Venturi24
         // 
         this.Venturi24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(151)))), ((int)(((byte)(231)))));
         this.Venturi24.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(151)))), ((int)(((byte)(231)))));
         resources.ApplyResources(this.Venturi24, "Venturi24");
         this.Venturi24.Name = "Venturi24";
         this.Venturi24.UseVisualStyleBackColor = false;
         this.Venturi24.CheckedChanged += new System.EventHandler(this.VenturiCheckedChanged);
         this.Venturi24.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // Venturi28
         // 
         this.Venturi28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(234)))));
         this.Venturi28.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(151)))), ((int)(((byte)(231)))));
         resources.ApplyResources(this.Venturi28, "Venturi28");
         this.Venturi28.Name = "Venturi28";
         this.Venturi28.UseVisualStyleBackColor = false;
         this.Venturi28.CheckedChanged += new System.EventHandler(this.VenturiCheckedChanged);
         this.Venturi28.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // Venturi36
         // 
         this.Venturi36.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(241)))), ((int)(((byte)(141)))));
         this.Venturi36.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(151)))), ((int)(((byte)(231)))));
         resources.ApplyResources(this.Venturi36, "Venturi36");
         this.Venturi36.Name = "Venturi36";
         this.Venturi36.UseVisualStyleBackColor = false;
         this.Venturi36.CheckedChanged += new System.EventHandler(this.VenturiCheckedChanged);
         this.Venturi36.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // Venturi40
         // 
         this.Venturi40.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(123)))), ((int)(((byte)(115)))));
         this.Venturi40.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(151)))), ((int)(((byte)(231)))));
         resources.ApplyResources(this.Venturi40, "Venturi40");
         this.Venturi40.Name = "Venturi40";
         this.Venturi40.UseVisualStyleBackColor = false;
         this.Venturi40.CheckedChanged += new System.EventHandler(this.VenturiCheckedChanged);
         this.Venturi40.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // Venturi60
         // 
         this.Venturi60.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(221)))), ((int)(((byte)(149)))));
         this.Venturi60.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(151)))), ((int)(((byte)(231)))));
         resources.ApplyResources(this.Venturi60, "Venturi60");
         this.Venturi60.Name = "Venturi60";
         this.Venturi60.UseVisualStyleBackColor = false;
         this.Venturi60.CheckedChanged += new System.EventHandler(this.VenturiCheckedChanged);
         this.Venturi60.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // OxygenTrackBar
         // 
         resources.ApplyResources(this.OxygenTrackBar, "OxygenTrackBar");
         this.OxygenTrackBar.Maximum = 15;
         this.OxygenTrackBar.Name = "OxygenTrackBar";
         this.OxygenTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
         this.OxygenTrackBar.Value = 12;
         this.OxygenTrackBar.ValueChanged += new System.EventHandler(this.OxygenTrackBar_ValueChanged);
         // 
         // panel1
         // 
         this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Controls.Add(this.OxygenFlowLevelLabel);
         this.panel1.Controls.Add(this.OxygenTrackBar);
         this.panel1.Name = "panel1";
         // 
         // OxygenFlowLevelLabel
         // 
         resources.ApplyResources(this.OxygenFlowLevelLabel, "OxygenFlowLevelLabel");
         this.OxygenFlowLevelLabel.Name = "OxygenFlowLevelLabel";
         // 
         // VenturiPanel
         // 
         this.VenturiPanel.Controls.Add(this.Venturi60);
         this.VenturiPanel.Controls.Add(this.VenturiNotSelected);
         this.VenturiPanel.Controls.Add(this.Venturi24);
         this.VenturiPanel.Controls.Add(this.Venturi28);
         this.VenturiPanel.Controls.Add(this.Venturi36);
         this.VenturiPanel.Controls.Add(this.SelectVenturiLabel);
         this.VenturiPanel.Controls.Add(this.Venturi40);
         resources.ApplyResources(this.VenturiPanel, "VenturiPanel");
         this.VenturiPanel.Name = "VenturiPanel";
         // 
         // OxygenPanel
         // 
         resources.ApplyResources(this.OxygenPanel, "OxygenPanel");
         this.OxygenPanel.Controls.Add(this.O2FlowCheckBox);
         this.OxygenPanel.Controls.Add(this.label1);
         this.OxygenPanel.Controls.Add(this.WarmOxygenCheckBox);
         this.OxygenPanel.Controls.Add(this.panel1);
         this.OxygenPanel.Name = "OxygenPanel";
         // 
         // O2FlowCheckBox
         // 
         resources.ApplyResources(this.O2FlowCheckBox, "O2FlowCheckBox");
         this.O2FlowCheckBox.Name = "O2FlowCheckBox";
         this.O2FlowCheckBox.UseVisualStyleBackColor = true;
         this.O2FlowCheckBox.CheckedChanged += new System.EventHandler(this.O2FlowCheckBox_CheckedChanged);
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // WarmOxygenCheckBox
         // 
         resources.ApplyResources(this.WarmOxygenCheckBox, "WarmOxygenCheckBox");
         this.WarmOxygenCheckBox.Name = "WarmOxygenCheckBox";
         this.WarmOxygenCheckBox.UseVisualStyleBackColor = true;
         // 
         // MaskVenturi
         // 
         resources.ApplyResources(this.MaskVenturi, "MaskVenturi");
         this.MaskVenturi.Name = "MaskVenturi";
         this.MaskVenturi.UseVisualStyleBackColor = true;
         this.MaskVenturi.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskVenturi.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // MaskVenturiLabel
         // 
         resources.ApplyResources(this.MaskVenturiLabel, "MaskVenturiLabel");
         this.MaskVenturiLabel.Name = "MaskVenturiLabel";
         // 
         // MaskNoMask
         // 
         resources.ApplyResources(this.MaskNoMask, "MaskNoMask");
         this.MaskNoMask.Name = "MaskNoMask";
         this.MaskNoMask.UseVisualStyleBackColor = true;
         this.MaskNoMask.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         // 
         // MaskNoMaskLabel
         // 
         resources.ApplyResources(this.MaskNoMaskLabel, "MaskNoMaskLabel");
         this.MaskNoMaskLabel.Name = "MaskNoMaskLabel";
         // 
         // BVMLabel
         // 
         resources.ApplyResources(this.BVMLabel, "BVMLabel");
         this.BVMLabel.Name = "BVMLabel";
         // 
         // PocketMaskLabel
         // 
         resources.ApplyResources(this.PocketMaskLabel, "PocketMaskLabel");
         this.PocketMaskLabel.Name = "PocketMaskLabel";
         // 
         // MaskMouthToMouth
         // 
         resources.ApplyResources(this.MaskMouthToMouth, "MaskMouthToMouth");
         this.MaskMouthToMouth.Name = "MaskMouthToMouth";
         this.MaskMouthToMouth.UseVisualStyleBackColor = true;
         this.MaskMouthToMouth.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskMouthToMouth.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // MaskPocketmask
         // 
         resources.ApplyResources(this.MaskPocketmask, "MaskPocketmask");
         this.MaskPocketmask.Name = "MaskPocketmask";
         this.MaskPocketmask.UseVisualStyleBackColor = true;
         this.MaskPocketmask.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskPocketmask.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // MouthToMouthLabel
         // 
         resources.ApplyResources(this.MouthToMouthLabel, "MouthToMouthLabel");
         this.MouthToMouthLabel.Name = "MouthToMouthLabel";
         // 
         // MaskBVM
         // 
         resources.ApplyResources(this.MaskBVM, "MaskBVM");
         this.MaskBVM.Name = "MaskBVM";
         this.MaskBVM.UseVisualStyleBackColor = true;
         this.MaskBVM.CheckedChanged += new System.EventHandler(this.Mask_CheckedChanged);
         this.MaskBVM.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MaskMouseClick);
         // 
         // label3
         // 
         resources.ApplyResources(this.label3, "label3");
         this.label3.Name = "label3";
         // 
         // VentilatorLabel
         // 
         resources.ApplyResources(this.VentilatorLabel, "VentilatorLabel");
         this.VentilatorLabel.Name = "VentilatorLabel";
         // 
         // MaskVentilator
         // 
         resources.ApplyResources(this.MaskVentilator, "MaskVentilator");
         this.MaskVentilator.Name = "MaskVentilator";
         this.MaskVentilator.UseVisualStyleBackColor = true;
         // 
         // MaskCPAPLabel
         // 
         resources.ApplyResources(this.MaskCPAPLabel, "MaskCPAPLabel");
         this.MaskCPAPLabel.Name = "MaskCPAPLabel";
         // 
         // MaskCPAP
         // 
         resources.ApplyResources(this.MaskCPAP, "MaskCPAP");
         this.MaskCPAP.Name = "MaskCPAP";
         this.MaskCPAP.UseVisualStyleBackColor = true;
         // 
         // MaskBiPAPLabel
         // 
         resources.ApplyResources(this.MaskBiPAPLabel, "MaskBiPAPLabel");
         this.MaskBiPAPLabel.Name = "MaskBiPAPLabel";
         // 
         // MaskBiPAP
         // 
         resources.ApplyResources(this.MaskBiPAP, "MaskBiPAP");
         this.MaskBiPAP.Name = "MaskBiPAP";
         this.MaskBiPAP.UseVisualStyleBackColor = true;
         // 
         // VentilationAndOxygenTherapyEvent
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
         this.Name = "VentilationAndOxygenTherapyEvent";
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OxygenTherapyDialog_FormClosing);
         this.contentPanel.ResumeLayout(false);
         this.contentPanel.PerformLayout();
         this.bottomPanel.ResumeLayout(false);
         this.performWhenPanel.ResumeLayout(false);
         this.grpPerformWhen.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
         this.OKCancelPanel.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.OxygenTrackBar)).EndInit();
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.VenturiPanel.ResumeLayout(false);
         this.VenturiPanel.PerformLayout();
         this.OxygenPanel.ResumeLayout(false);
         this.OxygenPanel.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion


      // Private helper
      private static OxygenTherapy defaultVentilationMask = OxygenTherapy.MaskBag; 

      /// <summary>
      /// Flow in litres per minute used by the default constructor and by UnPackAttributes; it must
      /// stay within the track bar range.
      /// </summary>
      private const int DEFAULT_FLOW = 6;

      /// <summary>
      /// Both strings are rebuilt by updateStatus; logString is what getLogString returns.
      /// </summary>
      private string logString = "";
      private string popupString = "";

      /// <summary>
      /// Starts true because the designer builds the Venturi panel visible; showVenturies compares
      /// against it to decide whether to resize.
      /// </summary>
      private bool venturies_show = true;
      /// <summary>
      /// Cleared at the end of the first initDialog call and never set again, so only the first
      /// initialization suppresses Mask_CheckedChanged.
      /// </summary>
      private bool initializing = true;
      /// <summary>
      /// Holds the device last read from the buttons by updateStatus; getAttributes,
      /// writeToUnifiedFormat and getIdentification all read it.
      /// </summary>
      private OxygenTherapy oxygenTherapy;

      /// <summary>
      /// Converts between a device and its scenario parameter name and type, both when saving in
      /// getAttributes and when loading in UnPackAttributes.
      /// </summary>
      private OxygenTherapyParameters oxygenTherapyParameters = new OxygenTherapyParameters();

      private System.Windows.Forms.Label SelectMaskLabel;
      private System.Windows.Forms.Label MaskPartialRebreathingLabel;
      private System.Windows.Forms.RadioButton MaskNormal;
      private System.Windows.Forms.RadioButton MaskPartialRebreathing;
      private System.Windows.Forms.Label MaskSimpleLabel;
      private System.Windows.Forms.RadioButton MaskReservoir;
      private System.Windows.Forms.Label Mask_w_reservoirLabel;
      private System.Windows.Forms.Label Mask_w_nebulizerLabel;
      private System.Windows.Forms.RadioButton MaskNebulizer;
      private System.Windows.Forms.Label Mask_w_BVMLabel;
      private System.Windows.Forms.RadioButton MaskBag;
      private System.Windows.Forms.Label MaskNasalLabel;
      private System.Windows.Forms.RadioButton MaskNasal;
      private System.Windows.Forms.Label SelectVenturiLabel;
      private System.Windows.Forms.RadioButton VenturiNotSelected;
      private System.Windows.Forms.RadioButton Venturi24;
      private System.Windows.Forms.RadioButton Venturi28;
      private System.Windows.Forms.RadioButton Venturi36;
      private System.Windows.Forms.RadioButton Venturi40;
      private System.Windows.Forms.RadioButton Venturi60;
      private System.Windows.Forms.TrackBar OxygenTrackBar;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Label OxygenFlowLevelLabel;
      private System.Windows.Forms.Panel VenturiPanel;
      private System.Windows.Forms.RadioButton MaskVenturi;
      private System.Windows.Forms.Label MaskVenturiLabel;
      private System.Windows.Forms.Panel OxygenPanel;
      private System.Windows.Forms.CheckBox WarmOxygenCheckBox;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.RadioButton MaskNoMask;
      private System.Windows.Forms.Label MaskNoMaskLabel;
      private System.Windows.Forms.Label BVMLabel;
      private System.Windows.Forms.Label PocketMaskLabel;
      private System.Windows.Forms.RadioButton MaskMouthToMouth;
      private System.Windows.Forms.RadioButton MaskPocketmask;
      private System.Windows.Forms.Label MouthToMouthLabel;
      private System.Windows.Forms.RadioButton MaskBVM;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.CheckBox O2FlowCheckBox;
      private System.Windows.Forms.Label VentilatorLabel;
      private System.Windows.Forms.RadioButton MaskVentilator;
      private System.Windows.Forms.Label MaskBiPAPLabel;
      private System.Windows.Forms.RadioButton MaskBiPAP;
      private System.Windows.Forms.Label MaskCPAPLabel;
      private System.Windows.Forms.RadioButton MaskCPAP;      
   }
}
