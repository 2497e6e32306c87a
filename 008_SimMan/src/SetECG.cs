/*
 * Edits one ECG scenario action in a Windows Forms dialog: basic rhythm, extrasystole type and
 * frequency, heart rate, a rhythm-specific severity, artifacts, pulse, PEA and a start delay.
 * Choosing a rhythm runs UpdateGUIControls, which sets the heart-rate limits and default, rebuilds
 * the extrasystole list and reconfigures the severity slider from the EcgUtil table. The later
 * unpack steps and user edits override those defaults. The settings are saved as a
 * semicolon-separated attribute string by getAttributes and read back by UnPackAttributes, which
 * picks a parser by running mode and scenario file version. writeToUnifiedFormat turns either the
 * controls or, in VitalSim mode, the separately parsed *VS fields into unified response entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using ZalrevelWidgets;
using SapsCommonResources;
namespace SimMan
{
	/// <summary>
	/// The dialog keeps its state in its controls, so the serialised string, the identification
	/// text and the unified output are all read from the current control values. The VitalSim path
	/// is the exception and uses the *VS fields.
	/// </summary>
	public class SetECG : ScenarioElement
	{
		private System.Windows.Forms.Label delaySecondLabel;
		private System.Windows.Forms.Label delayMinuteLabel;
		private FormattedNumericUpDown delaySecondUpDown;
		private FormattedNumericUpDown delayMinuteUpDown;
		private System.Windows.Forms.Label delayLabel;
		private System.Windows.Forms.GroupBox ArtifactsGroup;
		private System.Windows.Forms.CheckBox Hz5060CheckBox;
        private System.Windows.Forms.CheckBox MuscularCheckBox;	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Loader handed in by the constructor. In the code shown it is only asked whether ECG
		/// options are loaded, before the cancel snapshot is taken.
		/// </summary>
		private ECGOptionsLoader ecgChannel;
        private System.Windows.Forms.ListBox RhythmChoice;
		private System.Windows.Forms.GroupBox HeartRateGroup;
		private ZalrevelWidgets.SAPSslider HeartRateChoice;
        private System.Windows.Forms.GroupBox ExtraSystoleGroup;
        private System.Windows.Forms.GroupBox RhythmGroup;		
      
        private System.Windows.Forms.GroupBox ExtraSysFreqGroup;
        private ZalrevelWidgets.SAPSslider ExtrasystoleFrequency;
        private System.Windows.Forms.Label HeartRateTxt;
        private System.Windows.Forms.ListBox ExtraSystChoice;
        private ZalrevelWidgets.SAPSslider SeveritySlider;
        private System.Windows.Forms.Label severityLowLabel;
        private System.Windows.Forms.Label severityHighLabel;
        private System.Windows.Forms.Label severityMidLabel;
        private System.Windows.Forms.GroupBox SeverityGroup;
        private System.Windows.Forms.CheckBox PulseEnabled;
        private System.Windows.Forms.GroupBox groupBoxPEAEMD;
        private System.Windows.Forms.RadioButton radioBtnPEAnoChange;
        private System.Windows.Forms.RadioButton radioBtnPEAnoPEA;
        private System.Windows.Forms.RadioButton radioBtnPEApea;
        private System.Windows.Forms.CheckBox ExtraSysNoChange;

        /// <summary>
        /// Sentinels outside the enum values, meaning "no rhythm" and "no extrasystole".
        /// writeToUnifiedFormat skips a response while its field still holds one of these.
        /// </summary>
        private const BasicRhythmEnum NoBasicRhythm = (BasicRhythmEnum)(-1);
        private const ExtraSystoleEnum NoExtraSystole = (ExtraSystoleEnum)(-1);

        /// <summary>
        /// Maps VitalSim rhythm names to enum values for the default branch of UnPackAttributesVS.
        /// Lookups are exact, case-sensitive string matches. Two different names map to svt, and
        /// "None" maps to the no-rhythm sentinel, so it produces no basic-rhythm response.
        /// </summary>
        private static readonly Dictionary<string, BasicRhythmEnum> _textRhythm = new Dictionary<string, BasicRhythmEnum>()
        {
            { "None", NoBasicRhythm },
            { "Sinus rhythm", BasicRhythmEnum.sinus },
            { "Atrial Tachycardia", BasicRhythmEnum.svt },
            { "Atrial Flutter", BasicRhythmEnum.aFlutter },
            { "Atrial Fibrillation", BasicRhythmEnum.aFib },
            { "Junctional Rhythm", BasicRhythmEnum.ectopicAtrial },
            { "Idioventricular", BasicRhythmEnum.asystoleIdeoventricular },
            { "Ventr. Tachycardia", BasicRhythmEnum.vt },
            { "Asystole", BasicRhythmEnum.asystole },
            { "1º AV Block", BasicRhythmEnum.avBlock1 },
            { "2º AV Block Type 1", BasicRhythmEnum.avBlock2I },
            { "2º AV Block Type 2", BasicRhythmEnum.avBlock2II },
            { "3º AV Block", BasicRhythmEnum.avBlock3 },
            { "Pacemaker", BasicRhythmEnum.pacerVVI },
            { "Torsade de Pointes", BasicRhythmEnum.torsadeDePoint },
            { "Supraventricular Tachycardia", BasicRhythmEnum.svt}
        };

        /// <summary>
        /// Rhythm table shared by most methods. A RhythmChoice list position is used directly as an
        /// index into this table for descriptions, type names, heart-rate limits and allowed
        /// extrasystoles.
        /// </summary>
        private EcgUtilFuncs EcgUtil = new EcgUtilFuncs();
        
        private void setMoldECG(
			string basicRhythm, 
			string QRStype, 
			string prematureComplex,
			int    PVCRate,
			bool electricalArtifacts, 
			bool muscularArtifacts,
			bool emdPEA )
		{
			double amplitudeSeverity = 1;		
			double dualRhythmPVC = 0;
			int    dualRhythmON = 0;
			double dualRhythmSVES = 0;
			int    dualRhythmSVESOn = 0;
			double couplePVC = 0;
			double coupleON = 0;		
			int    artifactSwitch = 0;
			double artifactSeverity = 0;
            String newRhythm = "";			
			if(basicRhythm == "Sinus") {
				if(QRStype == "A")
					newRhythm = "sinus";
				else if(QRStype == "B") 
					newRhythm = "sinusIschaemia";				
				else if(QRStype == "C")
					newRhythm = "sinusAMIAnterior";				
				else if(QRStype == "D")
					newRhythm = "sinusLBBB";				
				else if(QRStype == "E")
					newRhythm = "sinusLBBB";				
				else if(QRStype == "F")
					newRhythm = "sinusRBBB";				
				else if(QRStype == "G")
					newRhythm = "sinusRBBB";				
			} else if(basicRhythm == "A. tach.") {
				newRhythm = "svt";				
			} else if(basicRhythm == "A. flutt.") {
				newRhythm = "aFlutter";				
			} else if(basicRhythm == "A. fib.") {
				newRhythm = "aFib";				
			} else if(basicRhythm == "Junct.") {
				newRhythm = "ectopicAtrial";				
			} else if(basicRhythm == "Idiov.") {
				newRhythm = "asystoleIdeoventricular";				
			} else if(basicRhythm == "V.tach") {
				newRhythm = "vt";				
			} else if(basicRhythm == "Torsade de Pointes") {
				newRhythm = "torsadeDePoint";				
			} else if(basicRhythm == "V.fibr. very coarse") {
				newRhythm = "vf";
				amplitudeSeverity = 5;
			} else if(basicRhythm == "V.fibr. coarse ") {
				newRhythm = "vf";
				amplitudeSeverity = 4;
			} else if(basicRhythm == "V.fibr.") {
				newRhythm = "vf";
				amplitudeSeverity = 3;
			} else if(basicRhythm == "V.fibr. fine ") {
				newRhythm = "vf";
				amplitudeSeverity = 2;
			} else if(basicRhythm == "V.fibr. very fine ") {
				newRhythm = "vf";
				amplitudeSeverity = 1;
			} else if(basicRhythm == "Asystole") {
				newRhythm = "asystole";
			} else if(basicRhythm == "Agonal rhythm") {
				newRhythm = "asystoleIdeoventricular";
			} else if(basicRhythm == "Ventr. standstill") {
				newRhythm = "asystoleVentricular";
			} else if(basicRhythm == "1o AVB") {
				newRhythm = "avBlock1";
			} else if(basicRhythm == "2o AVB Type-I") {
				newRhythm = "avBlock2I";
			} else if(basicRhythm == "2o AVB Type-2") {
				newRhythm = "avBlock2II";
			} else if(basicRhythm == "3o AVB") {
				newRhythm = "avBlock3";					
			} else if(basicRhythm == "Pacemaker Atr.") {
				newRhythm = "pacerDDD";				
			} else if(basicRhythm == "Pacem. AV-seq.") {
				newRhythm = "pacerDDD";				
			} else if(basicRhythm == "Pacemaker LOC ") {
				newRhythm = "pacerVVIMalefunction";				
			} else if(basicRhythm == "Pacemaker No Ps") {
				newRhythm = "pacerVVI";				
			} else if(basicRhythm == "Pacemaker P=90 Q=80") {
				newRhythm = "pacerVVI";				
			} else if(basicRhythm == "Pacemaker P=90 Q=100") {
				newRhythm = "pacerVVI";				
			} else if(basicRhythm == "Pacemaker A.fib") {
				newRhythm = "pacerVVI";				
			} 			
			if( prematureComplex == "" || prematureComplex == " " ) {
				dualRhythmPVC = 0;
				dualRhythmON = 0;			
				// PVC
				couplePVC = 0;
				dualRhythmSVES = 0;
				dualRhythmSVESOn = 0;	
				coupleON = 0;				
			} else if( prematureComplex == "Unifocal PVC") {
				couplePVC = 0;
				if(PVCRate == 999) {					
					dualRhythmPVC = 1;
					dualRhythmON = 1;
				} else {
					dualRhythmPVC = PVCRate/60.0;
					dualRhythmON = 1;
				}				
			} else if( prematureComplex == "PJC") {
				if(PVCRate == 999) {
					dualRhythmSVES = 1;
					dualRhythmSVESOn = 1;
				} else {
					dualRhythmSVES = PVCRate/60.0;
					dualRhythmSVESOn = 1;
				}					
			} else if( prematureComplex == "PVC RonT") {
				couplePVC = 1;
				if(PVCRate == 999) {					
					dualRhythmPVC = 1;
					dualRhythmON = 1;
				} else {
					dualRhythmPVC = PVCRate/60.0;
					dualRhythmON = 1;
				}					
			} else if( prematureComplex == "Coupled PVC") {
				couplePVC = 0;
				if(PVCRate == 999) {
					dualRhythmPVC = 1;
					coupleON = 1;
					dualRhythmON = 1;
				} else {
					dualRhythmPVC = PVCRate/60.0;
					coupleON = 1;
					dualRhythmON = 1;
				}					
			}			
			if(electricalArtifacts) {
				// 20: 50/60 artifact
                artifactSwitch = 20;
				artifactSeverity = -0.10;
			} else if(muscularArtifacts) {
				// 10: muscular artifact
                artifactSwitch = 10;
				artifactSeverity = -0.05;
			} else {
				// 0: no artifact
                artifactSwitch = 0;
				artifactSeverity = 0;
			}
		}
		/// <summary>
		/// Values parsed only in VitalSim mode. They start at "not set" (sentinel, -1 or null) and
		/// are never reset by the parser, so a value from an earlier unpack stays when a later
		/// string lacks that token.
		/// </summary>
		private BasicRhythmEnum basicRhythmVS = NoBasicRhythm;
		private ExtraSystoleEnum extraSystoleVS = NoExtraSystole;
        private int heartRateVS = -1;
        private int amplitudeVS = -1;
        private System.Windows.Forms.Label ExtraSysRateTxt;
        /// <summary>
        /// True when the current rhythm has a severity that should be exported.
        /// updateSeverityControls sets it, and UnPackAttributes2X sets it again when it applies an
        /// amplitude.
        /// </summary>
        private bool hasSeverity;
        /// <summary>
        /// Null means the PEA setting is left unchanged, true means PEA on and false means PEA off.
        /// </summary>
        private bool? peaVS;

        /// <summary>
        /// The constructor sets things up in an order that matters: controls are created, the
        /// rhythm list is filled, the first rhythm is selected so its defaults apply, and then the
        /// layout and texts are adjusted.
        /// </summary>
        public SetECG(ECGOptionsLoader hcf) : base()
		{
			OKButton.Name = "OKButton";
			theCancelButton.Name = "theCancelButton";

			ecgChannel = hcf;
			// Controls must exist before the rhythm list is filled and any handler runs.
			InitializeComponent();
        	InitializeEventHandling();

			RhythmChoice.Items.Clear();
			// Filling the list in table order keeps list position and EcgUtil index the same.
			// getAttributes, getHR and the unpack methods rely on that.
			for(int i = 0; i < EcgUtil.numberEcgs(); i++)
				RhythmChoice.Items.Add(Params.resTranslate(EcgUtil.getEcgDesc(i)));
			
            // The list was just cleared, so this changes the selection and raises
            // SelectedIndexChanged. UpdateGUIControls then applies the first rhythm's heart-rate
            // limits, extrasystole list and severity setup.
            RhythmChoice.SelectedIndex = 0;
			// The unpack methods clamp or reject frequencies against this 10 to 100 range.
			ExtrasystoleFrequency.Minimum = 10;
			ExtrasystoleFrequency.Maximum = 100;
            AdjustLayout();
            // Placed after AdjustLayout so this fixed position is not moved again by it.
            PulseEnabled.Location = new System.Drawing.Point(450, 120);
            // Runs last so the translated texts replace the captions loaded from the resources in
            // InitializeComponent.
            TranslateGUIstrings();
		}

		/// <summary>
		/// Parameterless constructor. It builds no controls and leaves ecgChannel unset.
		/// </summary>
		private SetECG(){}

        //***************************************************************************

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer container; a finalizer call
			// (disposing false) goes straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        //***************************************************************************

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetECG));
			this.ArtifactsGroup = new System.Windows.Forms.GroupBox();
			this.Hz5060CheckBox = new System.Windows.Forms.CheckBox();
			this.MuscularCheckBox = new System.Windows.Forms.CheckBox();
			this.delaySecondLabel = new System.Windows.Forms.Label();
			this.delayMinuteLabel = new System.Windows.Forms.Label();
			this.delaySecondUpDown = new SimMan.FormattedNumericUpDown();
			this.delayMinuteUpDown = new SimMan.FormattedNumericUpDown();
			this.delayLabel = new System.Windows.Forms.Label();
			this.HeartRateGroup = new System.Windows.Forms.GroupBox();
			this.HeartRateTxt = new System.Windows.Forms.Label();
			this.HeartRateChoice = new ZalrevelWidgets.SAPSslider();
			this.ExtraSystoleGroup = new System.Windows.Forms.GroupBox();
			this.ExtraSystChoice = new System.Windows.Forms.ListBox();
			this.RhythmGroup = new System.Windows.Forms.GroupBox();
			this.RhythmChoice = new System.Windows.Forms.ListBox();
			this.SeverityGroup = new System.Windows.Forms.GroupBox();
			this.severityMidLabel = new System.Windows.Forms.Label();
			this.severityHighLabel = new System.Windows.Forms.Label();
			this.severityLowLabel = new System.Windows.Forms.Label();
			this.SeveritySlider = new ZalrevelWidgets.SAPSslider();
			this.ExtraSysFreqGroup = new System.Windows.Forms.GroupBox();
			this.ExtraSysRateTxt = new System.Windows.Forms.Label();
			this.ExtrasystoleFrequency = new ZalrevelWidgets.SAPSslider();
			this.ExtraSysNoChange = new System.Windows.Forms.CheckBox();
			this.PulseEnabled = new System.Windows.Forms.CheckBox();
			this.groupBoxPEAEMD = new System.Windows.Forms.GroupBox();
			this.radioBtnPEApea = new System.Windows.Forms.RadioButton();
			this.radioBtnPEAnoPEA = new System.Windows.Forms.RadioButton();
			this.radioBtnPEAnoChange = new System.Windows.Forms.RadioButton();
			this.contentPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.performWhenPanel.SuspendLayout();
			this.grpPerformWhen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.delaySecondUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.delayMinuteUpDown)).BeginInit();
			this.OKCancelPanel.SuspendLayout();
			this.ArtifactsGroup.SuspendLayout();
			this.HeartRateGroup.SuspendLayout();
			this.ExtraSystoleGroup.SuspendLayout();
			this.RhythmGroup.SuspendLayout();
			this.SeverityGroup.SuspendLayout();
			this.ExtraSysFreqGroup.SuspendLayout();
			this.groupBoxPEAEMD.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.groupBoxPEAEMD);
			this.contentPanel.Controls.Add(this.ExtraSysFreqGroup);
			this.contentPanel.Controls.Add(this.SeverityGroup);
			this.contentPanel.Controls.Add(this.RhythmGroup);
			this.contentPanel.Controls.Add(this.ExtraSystoleGroup);
			this.contentPanel.Controls.Add(this.HeartRateGroup);
			this.contentPanel.Controls.Add(this.delaySecondLabel);
			this.contentPanel.Controls.Add(this.delayMinuteLabel);
			this.contentPanel.Controls.Add(this.delaySecondUpDown);
			this.contentPanel.Controls.Add(this.delayMinuteUpDown);
			this.contentPanel.Controls.Add(this.delayLabel);
			this.contentPanel.Controls.Add(this.ArtifactsGroup);
			this.contentPanel.Controls.Add(this.PulseEnabled);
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
			// ArtifactsGroup
			// 
			this.ArtifactsGroup.Controls.Add(this.Hz5060CheckBox);
			this.ArtifactsGroup.Controls.Add(this.MuscularCheckBox);
			resources.ApplyResources(this.ArtifactsGroup, "ArtifactsGroup");
			this.ArtifactsGroup.Name = "ArtifactsGroup";
			this.ArtifactsGroup.TabStop = false;
			// 
			// Hz5060CheckBox
			// 
			resources.ApplyResources(this.Hz5060CheckBox, "Hz5060CheckBox");
			this.Hz5060CheckBox.Name = "Hz5060CheckBox";
			this.Hz5060CheckBox.CheckedChanged += new System.EventHandler(this.OnHz5060CheckChanged);
			// 
			// MuscularCheckBox
			// 
			resources.ApplyResources(this.MuscularCheckBox, "MuscularCheckBox");
			this.MuscularCheckBox.Name = "MuscularCheckBox";
			this.MuscularCheckBox.CheckedChanged += new System.EventHandler(this.OnMuscularCheckChanged);
			// 
			// delaySecondLabel
			// 
			resources.ApplyResources(this.delaySecondLabel, "delaySecondLabel");
			this.delaySecondLabel.Name = "delaySecondLabel";
			// 
			// delayMinuteLabel
			// 
			resources.ApplyResources(this.delayMinuteLabel, "delayMinuteLabel");
			this.delayMinuteLabel.Name = "delayMinuteLabel";
			// 
			// delaySecondUpDown
			// 
			resources.ApplyResources(this.delaySecondUpDown, "delaySecondUpDown");
			this.delaySecondUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.delaySecondUpDown.Name = "delaySecondUpDown";
			// 
			// delayMinuteUpDown
			// 
			resources.ApplyResources(this.delayMinuteUpDown, "delayMinuteUpDown");
			this.delayMinuteUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.delayMinuteUpDown.Name = "delayMinuteUpDown";
			// 
			// delayLabel
			// 
			resources.ApplyResources(this.delayLabel, "delayLabel");
			this.delayLabel.Name = "delayLabel";
			// 
			// HeartRateGroup
			// 
			this.HeartRateGroup.Controls.Add(this.HeartRateTxt);
			this.HeartRateGroup.Controls.Add(this.HeartRateChoice);
			resources.ApplyResources(this.HeartRateGroup, "HeartRateGroup");
			this.HeartRateGroup.Name = "HeartRateGroup";
			this.HeartRateGroup.TabStop = false;
			// 
			// HeartRateTxt
			// 
			resources.ApplyResources(this.HeartRateTxt, "HeartRateTxt");
			this.HeartRateTxt.Name = "HeartRateTxt";
			// 
			// HeartRateChoice
			// 
			this.HeartRateChoice.BackColor = System.Drawing.Color.Transparent;
			this.HeartRateChoice.BarPenColor = System.Drawing.Color.Black;
			this.HeartRateChoice.DisplayIncreaseDecrease = false;
			this.HeartRateChoice.DisplayPlusMinusLabels = true;
			this.HeartRateChoice.DisplayReversedThumb = false;
			resources.ApplyResources(this.HeartRateChoice, "HeartRateChoice");
			this.HeartRateChoice.LargeChange = ((uint)(5u));
			this.HeartRateChoice.MouseEffects = false;
			this.HeartRateChoice.Name = "HeartRateChoice";
			this.HeartRateChoice.SliderBarExtension = 0;
			this.HeartRateChoice.SmallChange = ((uint)(1u));
			this.HeartRateChoice.ThumbPenColor = System.Drawing.Color.Black;
			this.HeartRateChoice.ThumbSize = 10;
			this.HeartRateChoice.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.HeartRateChoice_Scroll);
			// 
			// ExtraSystoleGroup
			// 
			this.ExtraSystoleGroup.Controls.Add(this.ExtraSystChoice);
			resources.ApplyResources(this.ExtraSystoleGroup, "ExtraSystoleGroup");
			this.ExtraSystoleGroup.Name = "ExtraSystoleGroup";
			this.ExtraSystoleGroup.TabStop = false;
			// 
			// ExtraSystChoice
			// 
			resources.ApplyResources(this.ExtraSystChoice, "ExtraSystChoice");
			this.ExtraSystChoice.Name = "ExtraSystChoice";
			this.ExtraSystChoice.SelectedIndexChanged += new System.EventHandler(this.ExtraSystChoice_SelectedIndexChanged);
			// 
			// RhythmGroup
			// 
			this.RhythmGroup.Controls.Add(this.RhythmChoice);
			resources.ApplyResources(this.RhythmGroup, "RhythmGroup");
			this.RhythmGroup.Name = "RhythmGroup";
			this.RhythmGroup.TabStop = false;
			// 
			// RhythmChoice
			// 
			resources.ApplyResources(this.RhythmChoice, "RhythmChoice");
			this.RhythmChoice.Name = "RhythmChoice";
			this.RhythmChoice.SelectedIndexChanged += new System.EventHandler(this.RhythmChoice_SelectedIndexChanged);
			// 
			// SeverityGroup
			// 
			this.SeverityGroup.Controls.Add(this.severityMidLabel);
			this.SeverityGroup.Controls.Add(this.severityHighLabel);
			this.SeverityGroup.Controls.Add(this.severityLowLabel);
			this.SeverityGroup.Controls.Add(this.SeveritySlider);
			resources.ApplyResources(this.SeverityGroup, "SeverityGroup");
			this.SeverityGroup.Name = "SeverityGroup";
			this.SeverityGroup.TabStop = false;
			// 
			// severityMidLabel
			// 
			resources.ApplyResources(this.severityMidLabel, "severityMidLabel");
			this.severityMidLabel.Name = "severityMidLabel";
			// 
			// severityHighLabel
			// 
			resources.ApplyResources(this.severityHighLabel, "severityHighLabel");
			this.severityHighLabel.Name = "severityHighLabel";
			// 
			// severityLowLabel
			// 
			resources.ApplyResources(this.severityLowLabel, "severityLowLabel");
			this.severityLowLabel.Name = "severityLowLabel";
			// 
			// SeveritySlider
			// 
			this.SeveritySlider.BackColor = System.Drawing.Color.Transparent;
			this.SeveritySlider.BarPenColor = System.Drawing.Color.Black;
			this.SeveritySlider.DisplayIncreaseDecrease = false;
			this.SeveritySlider.DisplayPlusMinusLabels = true;
			this.SeveritySlider.DisplayReversedThumb = false;
			resources.ApplyResources(this.SeveritySlider, "SeveritySlider");
			this.SeveritySlider.LargeChange = ((uint)(1u));
			this.SeveritySlider.Maximum = 2;
			this.SeveritySlider.MouseEffects = false;
			this.SeveritySlider.Name = "SeveritySlider";
			this.SeveritySlider.SliderBarExtension = 0;
			this.SeveritySlider.SmallChange = ((uint)(1u));
			this.SeveritySlider.ThumbPenColor = System.Drawing.Color.Black;
			this.SeveritySlider.ThumbSize = 10;
			this.SeveritySlider.Value = 2;
			this.SeveritySlider.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.SeveritySlider_Scroll);
			// 
			// ExtraSysFreqGroup
			// 
			this.ExtraSysFreqGroup.Controls.Add(this.ExtraSysRateTxt);
			this.ExtraSysFreqGroup.Controls.Add(this.ExtrasystoleFrequency);
			this.ExtraSysFreqGroup.Controls.Add(this.ExtraSysNoChange);
			resources.ApplyResources(this.ExtraSysFreqGroup, "ExtraSysFreqGroup");
			this.ExtraSysFreqGroup.Name = "ExtraSysFreqGroup";
			this.ExtraSysFreqGroup.TabStop = false;
			// 
			// ExtraSysRateTxt
			// 
			resources.ApplyResources(this.ExtraSysRateTxt, "ExtraSysRateTxt");
			this.ExtraSysRateTxt.Name = "ExtraSysRateTxt";
			// 
			// ExtrasystoleFrequency
			// 
			this.ExtrasystoleFrequency.BackColor = System.Drawing.Color.Transparent;
			this.ExtrasystoleFrequency.BarPenColor = System.Drawing.Color.Black;
			this.ExtrasystoleFrequency.DisplayIncreaseDecrease = false;
			this.ExtrasystoleFrequency.DisplayPlusMinusLabels = true;
			this.ExtrasystoleFrequency.DisplayReversedThumb = false;
			resources.ApplyResources(this.ExtrasystoleFrequency, "ExtrasystoleFrequency");
			this.ExtrasystoleFrequency.LargeChange = ((uint)(5u));
			this.ExtrasystoleFrequency.MouseEffects = false;
			this.ExtrasystoleFrequency.Name = "ExtrasystoleFrequency";
			this.ExtrasystoleFrequency.SliderBarExtension = 0;
			this.ExtrasystoleFrequency.SmallChange = ((uint)(1u));
			this.ExtrasystoleFrequency.ThumbPenColor = System.Drawing.Color.Black;
			this.ExtrasystoleFrequency.ThumbSize = 10;
			this.ExtrasystoleFrequency.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.ExtrasystoleFrequency_ValueChanged);
			// 
			// ExtraSysNoChange
			// 
			resources.ApplyResources(this.ExtraSysNoChange, "ExtraSysNoChange");
			this.ExtraSysNoChange.Name = "ExtraSysNoChange";
			this.ExtraSysNoChange.CheckedChanged += new System.EventHandler(this.ExtraSysNoChange_CheckedChanged);
			// 
			// PulseEnabled
			// 
			resources.ApplyResources(this.PulseEnabled, "PulseEnabled");
			this.PulseEnabled.Name = "PulseEnabled";
			// 
			// groupBoxPEAEMD
			// 
			this.groupBoxPEAEMD.Controls.Add(this.radioBtnPEApea);
			this.groupBoxPEAEMD.Controls.Add(this.radioBtnPEAnoPEA);
			this.groupBoxPEAEMD.Controls.Add(this.radioBtnPEAnoChange);
			resources.ApplyResources(this.groupBoxPEAEMD, "groupBoxPEAEMD");
			this.groupBoxPEAEMD.Name = "groupBoxPEAEMD";
			this.groupBoxPEAEMD.TabStop = false;
			// 
			// radioBtnPEApea
			// 
			resources.ApplyResources(this.radioBtnPEApea, "radioBtnPEApea");
			this.radioBtnPEApea.Name = "radioBtnPEApea";
			// 
			// radioBtnPEAnoPEA
			// 
			resources.ApplyResources(this.radioBtnPEAnoPEA, "radioBtnPEAnoPEA");
			this.radioBtnPEAnoPEA.Name = "radioBtnPEAnoPEA";
			// 
			// radioBtnPEAnoChange
			// 
			this.radioBtnPEAnoChange.Checked = true;
			resources.ApplyResources(this.radioBtnPEAnoChange, "radioBtnPEAnoChange");
			this.radioBtnPEAnoChange.Name = "radioBtnPEAnoChange";
			this.radioBtnPEAnoChange.TabStop = true;
			// 
			// SetECG
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "SetECG";
			this.Load += new System.EventHandler(this.SetECG_Load);
			this.contentPanel.ResumeLayout(false);
			this.bottomPanel.ResumeLayout(false);
			this.performWhenPanel.ResumeLayout(false);
			this.grpPerformWhen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.delaySecondUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.delayMinuteUpDown)).EndInit();
			this.OKCancelPanel.ResumeLayout(false);
			this.ArtifactsGroup.ResumeLayout(false);
			this.HeartRateGroup.ResumeLayout(false);
			this.ExtraSystoleGroup.ResumeLayout(false);
			this.RhythmGroup.ResumeLayout(false);
			this.SeverityGroup.ResumeLayout(false);
			this.ExtraSysFreqGroup.ResumeLayout(false);
			this.groupBoxPEAEMD.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        //***************************************************************************
        public override bool isEventType()
		{
			// An ECG action is reported as not being an event type.
			return false;
		}

		//***************************************************************************

		// format of the attributes string [basic rhythm];[premature complex type];(frequency of the premature complex);
		//               (heart rate);(severity);(artifact M/E/-);(pulse P/-);(delay minutes);(delay seconds);(pea P/p/-)
		public override void UnPackAttributes(string attributes)
		{
			// A null string is treated as empty, so the parsers always get a non-null string.
			if(attributes == null)
				attributes = "";
            // VitalSim mode is checked before any version test, so VitalSim strings never reach
            // the versioned parsers.
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
            {
                UnPackAttributesVS(attributes);
                return;
            }

            // 4.0 follows the format of the switch below
            if (RuntimeModeController.CurrentScenarioVersionMajor() == 4)
            {
                // Major version 4 uses the same field order as 3.1 and 3.2.
                UnPackAttributes3X(attributes);
                return;
            }
			// tricky, this one can be HS/SM/BB 3.2 or 3.1, both have the same attributes
			// but 3.0 has a different set
			if((RuntimeModeController.CurrentScenarioVersionMajor() == 3)&&
				(RuntimeModeController.CurrentScenarioVersionMinor() >= 2)) {
				// Minor 2 or above of major 3 uses the newer format.
				UnPackAttributes3X(attributes);
				return;
			} 
			if((RuntimeModeController.CurrentScenarioVersionMajor() == 3)&&
				(RuntimeModeController.CurrentScenarioVersionMinor() == 1)) {
				UnPackAttributes3X(attributes);
				return;
			}
			if((RuntimeModeController.CurrentScenarioVersionMajor() == 3)&&
				(RuntimeModeController.CurrentScenarioVersionMinor() == 0)) {
				// Version 3.0, like 2.x, uses the older field order, which is parsed by
				// UnPackAttributes2X.
				UnPackAttributes2X(attributes);
				return;
			}
			if(RuntimeModeController.CurrentScenarioVersionMajor() == 2) {
				UnPackAttributes2X(attributes);
				return;
			}
			if((RuntimeModeController.CurrentScenarioVersionMajor() == 1)&&
				(RuntimeModeController.CurrentScenarioVersionMinor() == 0)&&
				(RuntimeModeController.IsSimBabyMode())) {
				// Version 1.0 is accepted only in SimBaby mode and is read with the 2.x parser.
				UnPackAttributes2X(attributes);
				return;
			}
			if((RuntimeModeController.CurrentScenarioVersionMajor() <2)&&
				(RuntimeModeController.IsSimManMode())) {
				// In SimMan mode, versions below 2 only show a translated message and leave the
				// controls as they are.
				MessageBox.Show(Params.resTranslate("OlderThan2xText"));
				return;  
			}
			// Version 4 returned earlier, so this message appears only for majors of 5 and above.
			// Combinations matched by none of the branches, such as 1.x outside SimMan and SimBaby
			// mode, change nothing.
			if((RuntimeModeController.CurrentScenarioVersionMajor() > 3)) {
				MessageBox.Show(Params.resTranslate("BackToFutureText"));
			}
		}
        
		public override void setAttributes()
		{			
			// Without loaded ECG options the cancel snapshot is not refreshed, so Cancel restores
			// whatever theCancelAttributes held before.
			if(!ecgChannel.IsECGOptionsLoaded()) {
				Console.WriteLine("SetWatingRhythm.setAttributes: No contact with HeartSim Host exception.");
				return;
			}
			// Snapshot of the current settings, restored by onCancel through UnPackAttributes.
			theCancelAttributes = getAttributes();
		}
		
		public override string getAttributes()
		{
			// Builds the string in the order that UnPackAttributes3X reads it back. For example,
			// with no rhythm or extrasystole selected, frequency 25, rate 80, severity 2, muscular
			// artifact, no pulse, 1 minute 5 seconds and PEA on, the result is "
			// ;None;25;80;2;M;-;1;5;P;".
			string result = "";
			if(RhythmChoice.SelectedIndex != -1) {                
                result += EcgUtil.getEcgType(RhythmChoice.SelectedIndex) + ";";
			} else {
				result += " ;";
			}
			if(ExtraSystChoice.SelectedIndex != -1) {
				// The list position is cast to EcgVesSvesType here. This only names the intended
				// type while the list positions line up with the enum order.
				result += EcgUtil.getVesSvesSystemName((EcgVesSvesType)ExtraSystChoice.SelectedIndex) + ";";
			} else {
				result += "None;";
			}
			// "-" means the extrasystole frequency is left unchanged. Any other value is the
			// slider number.
			if(ExtraSysNoChange.Checked) {
				result += "-;" ;
			} else {
				result += ExtrasystoleFrequency.Value.ToString() + ";" ;
			}
			result += HeartRateChoice.Value.ToString() + ";" ;
			result += SeveritySlider.Value.ToString() + ";";
			// The muscular artifact is checked first, so "M" wins if both boxes were checked. The
			// check handlers normally prevent that.
			if(MuscularCheckBox.Checked)
                result += "M;";
			else if(Hz5060CheckBox.Checked)
                result += "E;";
			else {
				result += "-;";
			}
			if(PulseEnabled.Checked) {
				result += "P;" ;
			} else {
				result += "-;" ;
			}
			// The delay is stored as two separate fields, whole minutes and seconds.
			result += delayMinuteUpDown.Value.ToString() + ";" + delaySecondUpDown.Value.ToString() + ";" ;
			// enabled / disabled emd pea option
			if(radioBtnPEApea.Checked) {
				result += "P;";
			} else if(radioBtnPEAnoPEA.Checked) {
                result += "p;";
			} else if(radioBtnPEAnoChange.Checked) {
				result += "-;";
			}
			return result;
		}

        /// <summary>
        /// In VitalSim mode only the *VS fields that are set are written, with no delay. Otherwise
        /// the responses are built from the controls, and each one carries the same delay in
        /// seconds.
        /// </summary>
        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
            {
                // A null peaVS means "no change", so no PEA response is added.
                if (peaVS != null)
                {
                    SingleValueResponseType pea = Unified.getSingleValueResponse(responseGroup);
                    pea.Id = Unified.toUnifiedResponseId(AllResponsesEnum.emdPea);
                    pea.NewValue = Unified.toUnifiedString(peaVS.Value);
                }
                if (basicRhythmVS != NoBasicRhythm)
                {
                    SingleValueResponseType basicRhythm = Unified.getSingleValueResponse(responseGroup);
                    basicRhythm.Id = Unified.toUnifiedResponseId(AllResponsesEnum.basicRhythm);
                    basicRhythm.NewValue = Unified.toUnifiedString((object)basicRhythmVS);
                }
                if (extraSystoleVS != NoExtraSystole)
                {
                    SingleValueResponseType extraSystole = Unified.getSingleValueResponse(responseGroup);
                    extraSystole.Id = Unified.toUnifiedResponseId(AllResponsesEnum.extraSystole);
                    extraSystole.NewValue = Unified.toUnifiedString((object)extraSystoleVS);
                }
                if (heartRateVS != -1)
                {
                    SingleValueResponseType heartRate = Unified.getSingleValueResponse(responseGroup);
                    heartRate.Id = Unified.toUnifiedResponseId(AllResponsesEnum.baseRateSetting);
                    heartRate.NewValue = Unified.toUnifiedString(heartRateVS);
                }
                if (amplitudeVS != -1)
                {
                    SingleValueResponseType amplitude = Unified.getSingleValueResponse(responseGroup);
                    amplitude.Id = Unified.toUnifiedResponseId(AllResponsesEnum.amplitudeSeverity);
                    amplitude.NewValue = Unified.toUnifiedString(amplitudeVS);
                }
                return;
            }
                       
            // Converts minutes and seconds into one delay. For example, 2 minutes and 5 seconds
            // gives 60*2+5 = 125.
            uint delay = (uint)((new decimal(60)*delayMinuteUpDown.Value) + delaySecondUpDown.Value);
			if (RhythmChoice.SelectedIndex != -1)
            {
                SingleValueResponseType basicRythm = Unified.getSingleValueResponse(responseGroup);
                basicRythm.Id = Unified.toUnifiedResponseId(AllResponsesEnum.basicRhythm);
                basicRythm.NewValue = Unified.toUnifiedString(
                    Unified.basicRhythm,
                    EcgUtil.getEcgType(this.RhythmChoice.SelectedIndex));
                basicRythm.Delay_Seconds = delay;
            }
            // Position 0 ("None") is also written, so choosing no extrasystole is exported as an
            // explicit value.
            if (ExtraSystChoice.SelectedIndex != -1)
            {
                SingleValueResponseType extraSystole = Unified.getSingleValueResponse(responseGroup);
                extraSystole.Id = Unified.toUnifiedResponseId(AllResponsesEnum.extraSystole);
                extraSystole.NewValue = Unified.toUnifiedString(
                    Unified.exstraSystole,
                    EcgUtil.getVesSvesSystemName((EcgVesSvesType)this.ExtraSystChoice.SelectedIndex));
                extraSystole.Delay_Seconds = delay;
            }
            if (!ExtraSysNoChange.Checked)
            {
                SingleValueResponseType extraSysP = Unified.getSingleValueResponse(responseGroup);
                extraSysP.Id = Unified.toUnifiedResponseId(AllResponsesEnum.extraSystoleProbability);
                extraSysP.NewValue = Unified.toUnifiedString(this.ExtrasystoleFrequency.Value);
                extraSysP.Delay_Seconds = delay;
            }
            // getHR may turn the slider rate into a ventricular rate for flutter and AV blocks. A
            // result of -1 means no valid severity, and then no heart-rate response is written.
            int hr = getHR();
			if (hr != -1)
            {
                SingleValueResponseType heartRate = Unified.getSingleValueResponse(responseGroup);
                heartRate.Id = Unified.toUnifiedResponseId(AllResponsesEnum.baseRateSetting);
                heartRate.NewValue = Unified.toUnifiedString(hr);
                heartRate.Delay_Seconds = delay;
            }
            // Only rhythms whose severity group is shown export an amplitude/severity response.
            if (hasSeverity)
            {
                SingleValueResponseType severity = Unified.getSingleValueResponse(responseGroup);
                severity.Id = Unified.toUnifiedResponseId(AllResponsesEnum.amplitudeSeverity);
                severity.NewValue = Unified.toUnifiedString(this.SeveritySlider.Value);
                severity.Delay_Seconds = delay;
            }
            // Both artifact responses are added on every non-VitalSim call, so an unchecked box is
            // exported as false rather than left out.
            SingleValueResponseType artifactMuscle = Unified.getSingleValueResponse(responseGroup);
            artifactMuscle.Id = Unified.toUnifiedResponseId(AllResponsesEnum.artifactMuscle);
            artifactMuscle.NewValue = Unified.toUnifiedString(this.MuscularCheckBox.Checked);
            artifactMuscle.Delay_Seconds = delay;

            SingleValueResponseType artifact1 = Unified.getSingleValueResponse(responseGroup);
            artifact1.Id = Unified.toUnifiedResponseId(AllResponsesEnum.artifactRadiation50_60Hz);
            artifact1.NewValue = Unified.toUnifiedString(this.Hz5060CheckBox.Checked);
            artifact1.Delay_Seconds = delay;

            // Pulse EMD
            if (!this.radioBtnPEAnoChange.Checked)
            {
                SingleValueResponseType pea = Unified.getSingleValueResponse(responseGroup);
                pea.Id = Unified.toUnifiedResponseId(AllResponsesEnum.emdPea);
                pea.Delay_Seconds = delay;
                if (this.radioBtnPEApea.Checked)
                    pea.NewValue = Unified.toUnifiedString(true);
                else if (this.radioBtnPEAnoPEA.Checked)
                    pea.NewValue = Unified.toUnifiedString(false); // Pulse EMD
            }
        }
        
        /// <summary>
        /// Works out the exported rate from the rhythm type and the severity slider. Flutter uses
        /// fixed rates. For example, AV block 2I at 60 bpm gives 40, 45 or 48 for severity 1, 2 or
        /// 3, and AV block 2II at 60 gives 30, 40 or 45. Any other rhythm returns the slider value
        /// unchanged.
        /// </summary>
        private int getHR()
        {
            string newRhythm = EcgUtil.getEcgType(RhythmChoice.SelectedIndex);
            int severity = SeveritySlider.Value;
            // Flutter ignores the heart-rate slider, which updateSeverityControls hides for this
            // rhythm. The conduction severity alone sets the rate.
            if (newRhythm == "aFlutter")
            {                
                if (severity == 1)
                    return 75; // conduction 4:1.
                else if (severity == 2)
                    return 100; // conduction 3:1.
                else if (severity == 3)
                    return 150; // conduction 2:1.
                else
                    Unified.log(Unified.LogCategoryEnum.Conversion, "Unknown severity");
            }
            else if (newRhythm == "avBlock2I")
            {
                // The ratios are conducted beats over atrial beats (2/3, 3/4, 4/5), matching the
                // 3:2, 4:3 and 5:4 labels on the severity slider.
                int heartRate = HeartRateChoice.Value;
                if (severity == 1)
                    return (int)Math.Round(heartRate * (2.0 / 3));
                else if (severity == 2)
                    return (int)Math.Round(heartRate * (3.0 / 4));
                else if (severity == 3)
                    return (int)Math.Round(heartRate * (4.0 / 5));
                else
                    Unified.log(Unified.LogCategoryEnum.Conversion, "Unknown severity");
            }
            else if (newRhythm == "avBlock2II")
            {
                // Same method with lower conduction ratios: 1/2, 2/3 and 3/4.
                int heartRate = HeartRateChoice.Value;
                if (severity == 1)
                    return (int)Math.Round(heartRate / 2.0);
                else if (severity == 2)
                    return (int)Math.Round(heartRate * (2.0 / 3));
                else if (severity == 3)
                    return (int)Math.Round(heartRate * (3.0 / 4));
                else
                    Unified.log(Unified.LogCategoryEnum.Conversion, "Unknown severity");
            }
            else
                return HeartRateChoice.Value;
            // Reached only when a flutter or AV-block rhythm has a severity outside 1 to 3. The
            // message was logged above, and -1 tells the caller to skip the heart rate.
            return -1;
        }

		/// <summary>
		/// No associated code; a single space is returned.
		/// </summary>
		public override string getAssociatedCode() 
		{
			return " ";
		}
		
		/// <summary>
		/// Builds the one-line summary text, for example "&lt;rhythm&gt;: 80 bpm,
		/// &lt;extrasystole&gt;:25, &lt;muscular&gt;, &lt;delay&gt;: 01 min 05 sec", using
		/// translated words. Flutter shows its conduction rate, and asystole shows its variant name
		/// instead of the rhythm description.
		/// </summary>
		public override string getIdentification()
		{
			string result = "";
			if(RhythmChoice.SelectedIndex != -1) 
            {
                result += EcgUtil.getEcgDesc(RhythmChoice.SelectedIndex);
                // For asystole the description is replaced by the name of the variant chosen on
                // the severity slider: asystole, P-waves or agonal.
                if (EcgUtil.getEcgType(RhythmChoice.SelectedIndex) == "asystole")
                {
                    if (this.SeveritySlider.Value == 1)
                        result = Params.resTranslate("Asystole");
                    else if (this.SeveritySlider.Value == 2)
                        result = Params.resTranslate("P-waves");
                    else if (this.SeveritySlider.Value == 3)
                        result = Params.resTranslate("AgonalText");
                }
                result += ": ";
			} 
			else
				result += Params.resTranslate("NoRhythmText");
            // For flutter the rate comes from the severity slider, like getHR. If the severity is
            // outside 1 to 3, no number is added before the unit.
            if (RhythmChoice.SelectedIndex != -1)
            {
                if (EcgUtil.getEcgType(RhythmChoice.SelectedIndex) == "aFlutter")
                {
                    if (this.SeveritySlider.Value == 1)
                        result += "75";
                    else if (this.SeveritySlider.Value == 2)
                        result += "100";
                    else if (this.SeveritySlider.Value == 3)
                        result += "150";
                }
                else
                    result += HeartRateChoice.Value.ToString();
            }
            else
                result += HeartRateChoice.Value.ToString();
			result += " "+Params.resTranslate("beatsPerMinuteText");
			// Position 0 is "None", so it adds nothing. An unchanged frequency leaves just a space
			// after the colon.
			if(ExtraSystChoice.SelectedIndex != -1 && ExtraSystChoice.SelectedIndex != 0) {
				result += ", ";
				result += ExtraSystChoice.SelectedItem.ToString();
				result += ":";
				if(ExtraSysNoChange.Checked) {
					result += " ";
				} else {
					result += ExtrasystoleFrequency.Value.ToString();
				}
			}
			// Both artifact texts and one PEA text can be added. "No change" for PEA adds nothing.
			result += (MuscularCheckBox.Checked ? ", " + Params.resTranslate("muscularText") : "") + 
				(Hz5060CheckBox.Checked ? ", " + Params.resTranslate("eaText") : "") +
				(this.radioBtnPEApea.Checked ? ", " + Params.resTranslate("EmdPeaFrameTextOn") : "") +
				(this.radioBtnPEAnoPEA.Checked ? ", " + Params.resTranslate("EmdPeaFrameTextOff") : "");
			// The delay appears only when it is not zero. Values under 10 get a leading zero, so 5
			// minutes and 3 seconds show as "05" and "03".
			if(delayMinuteUpDown.Value != 0 || delaySecondUpDown.Value != 0) {
				result += ", " + Params.resTranslate("delayActionText") + ": ";
				if(delayMinuteUpDown.Value < 10)
					result += "0";
				result += delayMinuteUpDown.Value.ToString() + " " + Params.resTranslate("minuteText") + " ";
				if(delaySecondUpDown.Value < 10) 
					result += "0";
				result += delaySecondUpDown.Value.ToString() + " " + Params.resTranslate("secText");
			}

			// Texts longer than 45 characters get "§ " inserted after the first colon, the one
			// after the rhythm name. If there is no colon, IndexOf gives -1 and the marker goes at
			// the very start.
			if(result.Length > 45) {
				string extraSysStringPart = result.Substring(0,result.IndexOf(":")+1) + "§ ";
				string restOfTheStringPart = result.Substring(result.IndexOf(":")+1);
				return extraSysStringPart + restOfTheStringPart;
			} else
				return result;
		}
        
        //***************************************************************************
		// Cancel button in bottom panel
		protected override void onCancel()
		{
			// Restores the snapshot taken by setAttributes through the normal versioned parser.
			UnPackAttributes(theCancelAttributes);
		}
		
        //***************************************************************************
		public override void onExit()
		{
			// The base class sets the label text.
			base.onExit(); // Calling the base function, will set the labelText
		}
		
        //***************************************************************************
		private void TranslateGUIstrings() {
            // Replaces the resource captions with translated texts. The constructor calls it after
            // the layout is set up.
            groupBoxPEAEMD.Text = Params.resTranslate("EmdPeaRadioGroup");
            radioBtnPEAnoChange.Text = Params.resTranslate("NochangeTxt");
            radioBtnPEAnoPEA.Text = Params.resTranslate("EmdPeaRadioOff");
            radioBtnPEApea.Text = Params.resTranslate("EmdPeaRadioOn");

			this.ExtraSysNoChange.Text = Params.resTranslate("NochangeTxt");
			this.Hz5060CheckBox.Text = Params.resTranslate("Hz5060labelText");
 			this.MuscularCheckBox.Text = Params.resTranslate("muscularLabelText");
			this.Text = Params.resTranslate("ecgActionToolText");
			this.OKButton.Text = Params.resTranslate("labelOkText");
			this.theCancelButton.Text = Params.resTranslate("labelCancelText");
			this.RhythmGroup.Text = Params.resTranslate("choiceBasicRhythmText");
			this.ExtraSystoleGroup.Text = Params.resTranslate("ExtraSystoleText");
			this.ExtraSysFreqGroup.Text = Params.resTranslate("ExtraSystFreqText");
			this.ArtifactsGroup.Text = Params.resTranslate("artifactsText");
			this.delayLabel.Text = Params.resTranslate("delayText");
			this.delaySecondLabel.Text = Params.resTranslate("secText");
			this.delayMinuteLabel.Text = Params.resTranslate("minuteText");
		}

		/// <summary>Extract the values from the attributes string (4.0, 3.2.x)</summary>
		private void UnPackAttributes3X(string attributes) {
			// Reads the fields in the order written by getAttributes. The rhythm is applied first
			// because UpdateGUIControls resets the heart-rate limits, extrasystole list and
			// severity, and every later token then overrides those defaults. A missing token
			// leaves its control as it is. A non-numeric number field makes int.Parse throw out of
			// this method.
			SupportClass.Tokenizer tk = new SupportClass.Tokenizer(attributes, ";");
			string tempStr = "", rhythm = "";				
			
			// DO NOT use the property "RhythmChoice.SelectedItem" for this don't work
			if(tk.HasMoreTokens()) {
 				rhythm = tk.NextToken(); 
				// An unknown rhythm name keeps the current selection, but UpdateGUIControls still
				// runs and resets the dependent controls to that rhythm's defaults.
				int ecgIndex = EcgUtil.findEcgIndex(rhythm);
				if(ecgIndex != -1) 
					RhythmChoice.SelectedIndex = ecgIndex;
            }
			UpdateGUIControls();

			if(tk.HasMoreTokens()) {
				tempStr = tk.NextToken();		
				// The stored system name is turned into the display name. The list holds
				// translated names, so the name is translated before matching. lastVesSvesType
				// marks an unknown name, and then the list is left as it is.
				EcgVesSvesType type = EcgUtil.getEcgVesSvesTypeFromSystemName(tempStr);
                if (type != EcgVesSvesType.lastVesSvesType)
                {
					string name = EcgUtil.getVesSvesName(type);
					setSelectedText(ExtraSystChoice, Params.resTranslate(name));
				}
			}
			if(tk.HasMoreTokens()) {
                tempStr = tk.NextToken();		
                // The frequency is set after the extrasystole type because selecting a type can
                // reset the slider to 25 when its group was hidden.
                if (tempStr.Equals("-"))
                {
                    ExtraSysNoChange.Checked = true;
                    ExtrasystoleFrequency.Enabled = false;
                }
                else
                {
                    ExtraSysNoChange.Checked = false;
                    ExtrasystoleFrequency.Enabled = true;
                    // A value outside the 10 to 100 range is ignored, but the "no change" box is
                    // still cleared.
                    int tmp = int.Parse(tempStr);
                    if ((tmp >= ExtrasystoleFrequency.Minimum) && (tmp <= ExtrasystoleFrequency.Maximum))
                    {
                        ExtrasystoleFrequency.Value = tmp;
                        ExtraSysRateTxt.Text = tmp.ToString();
                    }
                }
			}
			if(tk.HasMoreTokens()) {
				tempStr = tk.NextToken();
				// Checked against the limits that UpdateGUIControls just set for the rhythm. An
				// out-of-range rate keeps the rhythm's default.
				int tmp = int.Parse(tempStr);
				if((tmp >= HeartRateChoice.Minimum) && (tmp <= HeartRateChoice.Maximum)) {
					HeartRateChoice.Value = tmp;    
					HeartRateTxt.Text = tmp.ToString();
				}
			}
			if(tk.HasMoreTokens()) {
				tempStr = tk.NextToken();
				// An out-of-range severity keeps the default set by updateSeverityControls.
				int tmp = int.Parse(tempStr);
				if((tmp >= SeveritySlider.Minimum) && (tmp <= SeveritySlider.Maximum)) {
					SeveritySlider.Value = tmp;
				}
                // For asystole the severity chooses a fixed rate, which overrides the heart-rate
                // token read above. For example, severity 3 pins the rate at 8.
                if (rhythm == "asystole")
                    SetAsystoleHr(SeveritySlider.Value);
			}
			if(tk.HasMoreTokens()) {
				tempStr = tk.NextToken(); 
				// "-" clears both artifact boxes; any token other than M, E or "-" leaves them
				// unchanged.
				if(tempStr.Equals("M")) {
                    MuscularCheckBox.Checked = true;
                    Hz5060CheckBox.Checked = false;
				} else if(tempStr.Equals("E")) {
					Hz5060CheckBox.Checked = true;
                    MuscularCheckBox.Checked = false;
				} else if(tempStr.Equals("-")) {
					MuscularCheckBox.Checked = false;
					Hz5060CheckBox.Checked = false;
				}
			}
            if (tk.HasMoreTokens())
            {
                tempStr = tk.NextToken();
                // Only "P" turns the pulse box on. Any other token turns it off.
                if (tempStr.Equals("P"))
                {
                    PulseEnabled.Checked = true;
                }
                else
                {
                    PulseEnabled.Checked = false;
                }
            }
			if(tk.HasMoreTokens()) {
				tempStr = tk.NextToken(); 
				// Negative or too large minute and second values make the NumericUpDown throw,
				// because 999 and 59 are the designer maximums.
				delayMinuteUpDown.Value = int.Parse(tempStr);
			}
			if(tk.HasMoreTokens()) {
				tempStr = tk.NextToken(); 
				delaySecondUpDown.Value = int.Parse(tempStr);
			}
			if(tk.HasMoreTokens()) {
				tempStr = tk.NextToken();
				// Any PEA token other than P, p or "-" leaves the radio buttons as they are.
				if(tempStr.Equals("P")) {
					radioBtnPEApea.Checked = true;
				} else if(tempStr.Equals("p")) {
					radioBtnPEAnoPEA.Checked = true;
				} else if(tempStr.Equals("-")) {
					radioBtnPEAnoChange.Checked = true;
				}
			}
		}
        
        /// <summary>
        /// Reads the older field order: muscular artifact, electrical artifact, PEA, extrasystole
        /// frequency, basic rhythm, QRS morphology, premature complex, heart rate, one skipped
        /// field, delay minutes and delay seconds. The rhythm, morphology and rate are collected
        /// first and combined through getMapIndex before any rhythm-dependent control is set.
        /// </summary>
        private void UnPackAttributes2X(string attributes)
        {
            // Both artifact boxes are cleared first, because the tokens below can only turn them
            // on.
            MuscularCheckBox.Checked = false;
            Hz5060CheckBox.Checked = false;

            // default values for parameters in an 2.X.X action
            string resBasicRhythm = " ";
            string resQrsMorphology = " ";
            string resPcp = " ";
            int resRhythm = -1;
            int resExtrasystoleIndex = -1;
            int resHr = -1;

            // An empty string is replaced by the last ECG attributes, if any. These go back
            // through the versioned dispatch.
            if ((attributes == "") && (Params.LAST_ECG_ATTRIBUTES != null) && (Params.LAST_ECG_ATTRIBUTES != ""))
            {
                UnPackAttributes(Params.LAST_ECG_ATTRIBUTES);
                return;
            }
            else
            {

                SupportClass.Tokenizer aTokenizer = new SupportClass.Tokenizer( attributes, ";" );
                if (aTokenizer.HasMoreTokens())
                {              
                    string nextValue = aTokenizer.NextToken();
                    if (nextValue.Equals("M"))
                        MuscularCheckBox.Checked = true;
                    if (aTokenizer.HasMoreTokens())
                    {
                        nextValue = aTokenizer.NextToken();
                        if (nextValue.Equals("E"))
                            Hz5060CheckBox.Checked = true;
                    }
                    if (aTokenizer.HasMoreTokens())
                    {
                        nextValue = aTokenizer.NextToken();
                        if (nextValue.Equals("P"))
                        {
                            radioBtnPEApea.Checked = true;
                        }
                        else if (nextValue.Equals("p"))
                        {
                            radioBtnPEAnoPEA.Checked = true;
                        }
                        else if (nextValue.Equals("-"))
                        {
                            radioBtnPEAnoChange.Checked = true;
                        }
                    }
                    // extrasystole frequency
                    if (aTokenizer.HasMoreTokens())
                    {
                        nextValue = aTokenizer.NextToken();
						try {
							if(nextValue.Equals(" "))  {
								ExtraSysNoChange.Checked = true;
								ExtrasystoleFrequency.Enabled = false;
							} else {
								ExtraSysNoChange.Checked = false;
								ExtrasystoleFrequency.Enabled = true;
								// "bigem." takes the slider maximum (100) directly.
								if(nextValue.Equals("bigem.")) {
									resExtrasystoleIndex = ExtrasystoleFrequency.Maximum;
								} else {
									resExtrasystoleIndex = int.Parse(nextValue);
									int index = -1;
									// Turns the old frequency codes into slider values. For
									// example, 15 becomes 45, and an unknown code such as 7
									// becomes 10.
									switch(resExtrasystoleIndex) {
										case  2: index = 10;  break;// '1/50  '      2  '     1/30  '1/50',//2 
										case  5: index = 20; break;// '1/12  '     5  '     1/20  '1/12',//5
										case 10: index = 30; break;// '1/6   '     10 '     1/15  '1/5 ',//10
										case 15: index = 45; break;// '1/4   '     15 '     1/10  '1/3 ',//15
										case 20: index = 60; break;// '1/3   '     20 '     1/8   '1/2 ',//20
										case 30: index = 80; break;// 'bigem.'     30 '     1/5   '    ',//30
										default: index = 10; break;//                                 
									}
									// Keeps the value within the slider range (10 to 100) set in
									// the constructor.
									if (index > ExtrasystoleFrequency.Maximum)
										resExtrasystoleIndex = ExtrasystoleFrequency.Maximum;
									else 
										if (index < ExtrasystoleFrequency.Minimum)
										resExtrasystoleIndex = ExtrasystoleFrequency.Minimum;
									else
										resExtrasystoleIndex = index;
								}
							}
						} catch(ArgumentException exArg) {
							// An ArgumentException from this block is caught and dropped, and the
							// remaining tokens are still read.
							exArg.ToString();
						}
                    }
                    // save next three values we need before we can determine the rhythm index                    
                    if (aTokenizer.HasMoreTokens())
                        resBasicRhythm = aTokenizer.NextToken();
                    if (aTokenizer.HasMoreTokens())
                        resQrsMorphology = aTokenizer.NextToken();
                    if (aTokenizer.HasMoreTokens())
                        resPcp = aTokenizer.NextToken();
                    // heart rate
                    if (aTokenizer.HasMoreTokens())
                    {
                        nextValue = aTokenizer.NextToken();
                        if (nextValue.Equals(" "))
                        {
                            resHr = -1;
                        }
                        else
                        {
                            // The rate is only stored here. It is applied after the rhythm has
                            // been selected, because selecting the rhythm resets the slider.
                            resHr = int.Parse(nextValue);
                        }
                    }

                    // skip the next value
                    if (aTokenizer.HasMoreTokens())
                        aTokenizer.NextToken();
                    // delay minutes
                    if (aTokenizer.HasMoreTokens())
                    {
                        nextValue = aTokenizer.NextToken();
                        delayMinuteUpDown.Value = int.Parse(nextValue);
                    }                    
                    // delay seconds
                    if (aTokenizer.HasMoreTokens())
                    {
                        nextValue = aTokenizer.NextToken();
                        delaySecondUpDown.Value = int.Parse(nextValue);
                    }                    
                }
              
                // now set the ecg rhythm index, since we know everything we need
                resRhythm = EcgUtil.getMapIndex(resBasicRhythm, resQrsMorphology, resHr);
                int ecgIndex = -1;
                if (resRhythm != -1)
                {
                    ecgIndex = EcgUtil.findEcgIndex(EcgUtil.getBaseRhythm(resRhythm));
                    // Changing the index raises SelectedIndexChanged, so UpdateGUIControls runs
                    // once there and once more on the next line.
                    RhythmChoice.SelectedIndex = ecgIndex;
                }
                // Resets the heart-rate limits, extrasystole list and severity for the rhythm
                // before the stored values are put back.
                UpdateGUIControls();

                // now review severity and heart rate, normalize those values in the screen
                if ((resRhythm != -1) &&
                    (EcgUtil.getAmplitude(resRhythm) != -1) &&
                    (EcgUtil.getAmplitude(resRhythm) >= SeveritySlider.Minimum) &&
                    (EcgUtil.getAmplitude(resRhythm) <= SeveritySlider.Maximum))
                {
                    // The amplitude from the map is applied only if it is valid and fits the
                    // severity range of the selected rhythm.
                    SeveritySlider.Value = EcgUtil.getAmplitude(resRhythm);
                    hasSeverity = true;

                    if (EcgUtil.getBaseRhythm(resRhythm) == "asystole")
                        SetAsystoleHr(SeveritySlider.Value);
                }
                // The older PJC and PAC complexes are both shown as the SVES entry. Unlike the 3.x
                // parser, these names are matched without translation.
                if (resPcp == "PJC" || resPcp == "PAC")
                {
                    resPcp = "SVES";
                    EcgVesSvesType type = EcgUtil.getEcgVesSvesTypeFromSystemName(resPcp);
                    string str = EcgUtil.getVesSvesName(type);
                    setSelectedText(ExtraSystChoice, str);
                }
                else if (resPcp == "" || resPcp == " ")
                {
                    // A blank complex selects "None". Multifocal PVC is shown as unifocal PVC.
                    resPcp = "None";
                    setSelectedText(ExtraSystChoice, resPcp);
                }
                else if( resPcp == "Multifocal PVC") 
                {
                    resPcp = "Unifocal PVC";                    
                    setSelectedText(ExtraSystChoice, resPcp);
                }
                else
                {
                    EcgVesSvesType type = EcgUtil.getEcgVesSvesTypeFromSystemName(resPcp);
                    string str = EcgUtil.getVesSvesName(type);
                    setSelectedText(ExtraSystChoice, str);
                }

                // Set after the extrasystole type for the same reason as in the 3.x parser:
                // selecting a type can reset the slider to 25.
                if (resExtrasystoleIndex != -1)
                {
                    ExtrasystoleFrequency.Value = resExtrasystoleIndex;
                    ExtraSysRateTxt.Text = resExtrasystoleIndex.ToString();
                }
                // the HR is the HR requested by the action, so when we set the rhythm index the
                // HR could have been changed. Now that we have it settled, we must reset it in the
                // GUI of heart rate. Same thign with the severities
                if ((resHr != -1) && (resHr >= HeartRateChoice.Minimum) && (resHr <= HeartRateChoice.Maximum ))
                {
                    // Out-of-range rates are ignored and the rhythm's default stays.
                    HeartRateChoice.Value = resHr;
                    HeartRateTxt.Text = HeartRateChoice.Value.ToString();
                }
            }
        }
        
        /// <summary>
        /// Reads the VitalSim order: PEA flag, rhythm name, sinus QRS morphology letter and heart
        /// rate. The values go into the *VS fields only, not the controls. Any exception is logged,
        /// and fields already parsed keep their values.
        /// </summary>
        public void UnPackAttributesVS(string attributes)
        {
            if (attributes == null)
            {
                attributes = string.Empty;
            }

            try
            {
                SupportClass.Tokenizer aTokenizer = new SupportClass.Tokenizer(attributes, ";");
                // P means PEA on and p means PEA off. Any other token leaves peaVS as it was.
                if (aTokenizer.HasMoreTokens())
                {
                    string nextValue = aTokenizer.NextToken();
                    if (nextValue.Equals("P"))
                        peaVS = true;
                    else if (nextValue.Equals("p"))
                        peaVS = false;

                    if (aTokenizer.HasMoreTokens())
                    {
                        string newRhythm = aTokenizer.NextToken();
                        switch (newRhythm)
                        {
                            // The five VF grades set fixed amplitudes from 280 down to 20, all
                            // inside the 20 to 300 severity range used for vf in this dialog.
                            case "V.fib Very Coarse":
                                basicRhythmVS = BasicRhythmEnum.vf;
                                amplitudeVS = 280;
                                break;
                            case "V.fib Coarse":
                                basicRhythmVS = BasicRhythmEnum.vf;
                                amplitudeVS = 215;
                                break;
                            case "V.fib Medium":
                                basicRhythmVS = BasicRhythmEnum.vf;
                                amplitudeVS = 150;
                                break;
                            case "V.fib Fine":
                                basicRhythmVS = BasicRhythmEnum.vf;
                                amplitudeVS = 85;
                                break;
                            case "V.fib Very Fine":
                                basicRhythmVS = BasicRhythmEnum.vf;
                                amplitudeVS = 20;
                                break;
                            case "Sinus w/Unifocal PVCs":
                                basicRhythmVS = BasicRhythmEnum.sinus;
                                extraSystoleVS = ExtraSystoleEnum.ves;
                                break;
                            case "Sinus w/Couplet PVCs":
                                basicRhythmVS = BasicRhythmEnum.sinus;
                                extraSystoleVS = ExtraSystoleEnum.vesCouplets;
                                break;
                            case "Sinus w/Multif. PVCs":
                                basicRhythmVS = BasicRhythmEnum.sinus;
                                extraSystoleVS = ExtraSystoleEnum.ves;
                                break;
                            case "Sinus w/PACs":
                                basicRhythmVS = BasicRhythmEnum.sinus;
                                extraSystoleVS = ExtraSystoleEnum.sves;
                                break;
                            case "Sinus w/PJCs":
                                basicRhythmVS = BasicRhythmEnum.sinus;
                                extraSystoleVS = ExtraSystoleEnum.sves;
                                break;
                            // Names not listed here are looked up in _textRhythm. An unknown name
                            // leaves basicRhythmVS as it was.
                            default:
                                if (_textRhythm.ContainsKey(newRhythm))
                                {
                                    basicRhythmVS = _textRhythm[newRhythm];
                                }
                                break;
                        }
                    }

                    if (aTokenizer.HasMoreTokens())
                    {
                        nextValue = aTokenizer.NextToken();
                        // The morphology letter only refines sinus. For example, "C" turns sinus
                        // into sinusAMIAnterior. "A" and unknown letters keep plain sinus.
                        if (!nextValue.Equals(string.Empty) && basicRhythmVS == BasicRhythmEnum.sinus)
                        {
                            switch (nextValue)
                            {
                                case "B":
                                    basicRhythmVS = BasicRhythmEnum.sinusIschaemia;
                                    break;
                                case "C":
                                    basicRhythmVS = BasicRhythmEnum.sinusAMIAnterior;
                                    break;
                                case "D":
                                    basicRhythmVS = BasicRhythmEnum.sinusLBBB;
                                    break;
                                case "E":
                                case "F":
                                case "G":
                                    basicRhythmVS = BasicRhythmEnum.sinusRBBB;
                                    break;
                            }
                        }
                    }

                    if (aTokenizer.HasMoreTokens())
                    {
                        nextValue = aTokenizer.NextToken();
                        // A blank rate field sets the "not set" value, so no heart-rate response
                        // is written.
                        if (string.IsNullOrEmpty(nextValue.Trim()))
                        {
                            heartRateVS = -1;
                        }
                        else
                        {
                            // When parsing fails, TryParse sets heartRateVS to 0. That is not -1,
                            // so a rate of 0 would be exported.
                            int.TryParse(nextValue, out heartRateVS);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Also catches Tokenizer errors. The fields set before the failure stay set.
                Unified.log(Unified.LogCategoryEnum.Exception, "UnPackAttributes() " + ex);
            }
        }
		
		/// <summary>To set a value in the combo or list does not work with the property set, 
		/// since the boxes are loaded from the data resource</summary>
		private void setSelectedText(System.Windows.Forms.ComboBox c, string s) {
			int index = 0;            
			foreach(String item in c.Items) {
				if(item.Equals(s)) {
					c.SelectedIndex = index;
					return;
				}
				index++;
			}
			c.SelectedIndex = -1;
		}
		
		/// <summary>To set a value in the combo or list does not work with the property set, 
		/// since the boxes are loaded from the data resource</summary>
		private void setSelectedText(System.Windows.Forms.ListBox c, string s) {
			int index = 0;            
			foreach(String item in c.Items) {
				if(item.Equals(s)) {
					c.SelectedIndex = index;
					return;
				}
				index++;
			}
			c.SelectedIndex = -1;
		}

		///<summary>Make sure you can only select 0 or 1 of the (50/60 Hz) and (Muscle) checkboxes.</summary>
		private void OnMuscularCheckChanged(object sender, System.EventArgs e) {
			// Checking one artifact box clears the other. Clearing raises the other handler, which
			// does nothing because that box is now unchecked, so the two handlers do not loop.
			if(MuscularCheckBox.Checked)
				Hz5060CheckBox.Checked = false;
		}
        //***************************************************************************

		private void OnHz5060CheckChanged(object sender, System.EventArgs e)
		{
			// Same rule from the other side, so at most one artifact is checked.
			if(Hz5060CheckBox.Checked)
				MuscularCheckBox.Checked = false;
		}
		
        //***************************************************************************
		// Event causes frequency selection-box to disable/enable.
		
		private void ExtraSysNoChange_CheckedChanged(object sender, System.EventArgs e)
		{
			// When the frequency is left unchanged, the slider is disabled. The unpack methods set
			// Enabled themselves as well.
			if(ExtraSysNoChange.Checked) {
				ExtrasystoleFrequency.Enabled = false;
			} else {
				ExtrasystoleFrequency.Enabled = true;
			}
		}
		
        //***************************************************************************
		private void UpdateGUIControls() {

			// Do the Hr limits.
			int temp = EcgUtil.getMinHr(getCurrentEcgIndex());
			// The limits come from the table entry of the selected rhythm. getCurrentEcgIndex
			// falls back to 0 when nothing is selected.
			HeartRateChoice.Minimum = temp;		
			temp = EcgUtil.getMaxHr(getCurrentEcgIndex());
			HeartRateChoice.Maximum = temp;
			
			// Do the default hear rate setting
			int defHr = EcgUtil.getDefaultHr(getCurrentEcgIndex());
            HeartRateGroup.Enabled = true;
            HeartRateChoice.Enabled = true;
			// The sign of the default chooses the mode. 0 locks the slider at its minimum. A
			// positive value locks it at that value. A negative value is an editable default, so
			// -80 starts the slider at 80 and leaves it enabled.
			if(defHr == 0) {
				HeartRateChoice.Value = HeartRateChoice.Minimum;
				HeartRateChoice.Enabled = false;
                HeartRateGroup.Enabled = false;
			} else if(defHr > 0) {
				HeartRateChoice.Value = defHr; 
				HeartRateChoice.Enabled = false;	
                HeartRateGroup.Enabled = false;
			} else {
                HeartRateChoice.Value = -1 * defHr;
			}
			
			// Catch if the defaultHR is out of bounds (needed for prodekiserum torsade).
			if(HeartRateChoice.Value > HeartRateChoice.Maximum)
				HeartRateChoice.Value = HeartRateChoice.Maximum;
			else if(HeartRateChoice.Value < HeartRateChoice.Minimum)
				HeartRateChoice.Value = HeartRateChoice.Minimum;
			
			// The label is updated by hand, because setting Value in code may not raise the scroll
			// handler.
			HeartRateTxt.Text = HeartRateChoice.Value.ToString();
			
			// Update the extrasystole list.
			updateVesSvesListCtrl();
			
			// Updates the severity
			updateSeverityControls();
			
			// The table's atrial code sets the heart-rate group caption: heart rate, atrial rate
			// or rate. Other codes keep the previous caption.
			int atrial = EcgUtil.getAtrial(getCurrentEcgIndex());
			switch(atrial) {
			case 0:
				this.HeartRateGroup.Text = Params.resTranslate("heartRateText");
				break;
			case 1:
				this.HeartRateGroup.Text = Params.resTranslate("Atrial rate");
				break;
			case 2:
				this.HeartRateGroup.Text = Params.resTranslate("Rate");
				break;
			default:
				break;
			}			
		}
        //***************************************************************************

		private int getCurrentEcgIndex() {
			// Returns the first selected position. With no selection it returns 0, so callers then
			// get the first table entry.
			for (int i = 0; i < RhythmChoice.Items.Count; i++)
				if (RhythmChoice.GetSelected(i))
					return i;
			return 0;
		}
		
        //***************************************************************************

        // This function is called when a raw is changed.
		private void updateVesSvesListCtrl() {
			// Remember the last selected VES/SVES
			EcgVesSvesType lastSelected = (EcgVesSvesType)getSelectedVesSves();
			// The list is rebuilt on every rhythm change. The previously selected position is read
			// first so it can be selected again if it still exists.
			ExtraSystChoice.Items.Clear();
			
			int itemIndex = 0;
			int ecgIndex = getCurrentEcgIndex();
			bool ves = EcgUtil.allowVes(ecgIndex);
			bool sves = EcgUtil.allowSves(ecgIndex);
			bool multifocalPVC = EcgUtil.allowMultifocalPVC(ecgIndex);    // Added for backward compatibility
			// Goes through the first five extrasystole types and keeps those the rhythm allows. A
			// type is left out if it needs VES, SVES or multifocal PVC and the rhythm does not
			// allow it.
			for(int i = 0; i < 5; i ++) {
				EcgVesSvesType vesSvesType = (EcgVesSvesType)i; 
				bool itemVes = EcgUtil.haveVes(vesSvesType);
				bool itemSves = EcgUtil.haveSves(vesSvesType);
				bool itemMPVC = EcgUtil.haveMultifocalPVC(vesSvesType); // Added for backward compatibility
				bool enabled = true;
				if(itemVes && !ves) 
					enabled = false;
				if(itemSves && !sves) 
					enabled = false;
				if(itemMPVC && !multifocalPVC) // Added for backward compatibility
					enabled = false;
				// A rhythm that allows no extrasystoles at all keeps only the "None" entry.
				if(!ves && !sves && !multifocalPVC && (EcgUtil.getVesSvesName(vesSvesType) != "None"))
					enabled = false;
				if(enabled) {
					ExtraSystChoice.Items.Add(Params.resTranslate(EcgUtil.getVesSvesName(vesSvesType)));
					itemIndex ++;
				}
			}
			// After this, itemIndex is the position of the last item, that is the count minus one.
			itemIndex --;
			// The list is enabled only when it has at least three entries. With two or fewer, the
			// list is disabled, the frequency group is hidden and the first entry is deselected.
			if(itemIndex > 1) {
				ExtraSystChoice.Enabled = true;
				ExtraSysFreqGroup.Visible = true;
            }
			else {
				ExtraSystChoice.Enabled = false;
				ExtraSysFreqGroup.Visible = false;
				ExtraSystChoice.SetSelected(0, false);
			}
			
			// A previous position past the end of the new list is dropped. Otherwise that position
			// is selected again, which raises ExtraSystChoice_SelectedIndexChanged.
			if((int)lastSelected > itemIndex) {
				ExtraSystChoice.SetSelected(0, false);
			}
			else {
				ExtraSystChoice.SetSelected((int)lastSelected, true);
			}
		}
		
        //***************************************************************************
		// Used by UpdateGUIControls.

		private void updateSeverityControls() {
            // Each rhythm branch sets the slider range, default value and captions, then returns.
            // Any rhythm not listed hides the group and clears hasSeverity.
            string rhythm = EcgUtil.getEcgType(getCurrentEcgIndex());			

			// added labels to show severity level, if needed
			severityLowLabel.Text = " ";
			severityMidLabel.Text = " ";
			severityHighLabel.Text = " ";

            // Visibility is reset on every call so settings left by the previous rhythm do not
            // remain.
            HeartRateGroup.Visible = true;
            PulseEnabled.Visible = false;
            groupBoxPEAEMD.Visible = true;

            // Every rhythm below has a severity to export but the last, which hides the group.
            hasSeverity = true;

            // VF and asystole hide the PEA group.
            if (rhythm == "vf" || rhythm == "asystole")
            {
                groupBoxPEAEMD.Visible = false;
            }

			if(rhythm == "hyperKalemia") {
				SeverityGroup.Visible = true;
				SeverityGroup.Text = Params.resTranslate("Severity");
				SeveritySlider.Minimum = 1;
				SeveritySlider.Maximum = 4;
				SeveritySlider.Value = 1;
				return;
			} else if(rhythm == "asystole") {
				SeverityGroup.Visible = true;			
				SeverityGroup.Text = " ";
				SeveritySlider.Minimum = 1;
				SeveritySlider.Maximum = 3;
				SeveritySlider.Value = 1;
				severityLowLabel.Text = Params.resTranslate("Asystole");
				severityMidLabel.Text = Params.resTranslate("P-waves");
				severityHighLabel.Text = Params.resTranslate("AgonalText");
                SetAsystoleHr(this.SeveritySlider.Value);
				return;
			} else if(rhythm == "aFlutter") {
				HeartRateGroup.Visible = false;
				SeverityGroup.Visible = true;			
				SeverityGroup.Text = Params.resTranslate("heartrateConductionText");
				SeveritySlider.Minimum = 1;
				SeveritySlider.Maximum = 3;
                // In SimBaby mode flutter starts at severity 3 (150/2:1). Otherwise it starts at 1
                // (75/4:1).
                if (RuntimeModeController.IsSimBabyMode())
                {
                    // On the ClassicBaby model, value 1 , giev an error, it's not currently supported.
                    SeveritySlider.Value = 3;
                } 
                else 
                {
                    SeveritySlider.Value = 1;
                }
				severityLowLabel.Text = "75/4:1";
				severityMidLabel.Text = "100/3:1";
				severityHighLabel.Text = "150/2:1";
				return;
			} else if(rhythm == "avBlock2I"){
                SeverityGroup.Visible = true;
                SeverityGroup.Text = Params.resTranslate("conductionText");
                SeveritySlider.Minimum = 1;
                SeveritySlider.Maximum = 3;
                SeveritySlider.Value = 1;
                severityLowLabel.Text = "3:2";
                severityMidLabel.Text = "4:3";
                severityHighLabel.Text = "5:4";
                return;
            } else if(rhythm == "avBlock2II") {				
				SeverityGroup.Visible = true;			
				SeverityGroup.Text = Params.resTranslate("conductionText");
				SeveritySlider.Minimum = 1;
				SeveritySlider.Maximum = 3;
				SeveritySlider.Value = 1;
                severityLowLabel.Text = "";
                severityMidLabel.Text = "";
                severityHighLabel.Text = "";
				return;
            } else if ((rhythm == "sinusAMIInferior") || (rhythm == "sinusAMIAnterior")) {
                SeverityGroup.Visible = true;
                SeverityGroup.Text = Params.resTranslate("STElevationText");
				SeveritySlider.Minimum = 1;
				SeveritySlider.Maximum = 4;
				SeveritySlider.Value = 1;
				return;
			} else if(rhythm == "vf") {
				SeverityGroup.Visible = true;			
				SeverityGroup.Text = Params.resTranslate("AmplitudeText");
				// The VF amplitude range is 20 to 300, starting at 150. It covers the 20 to 280
				// values set by the VitalSim parser.
				SeveritySlider.Minimum = 20;
				SeveritySlider.Maximum = 300;
                SeveritySlider.Value = 150;
				return;
			} else {
				// Rhythms without a severity export none, because writeToUnifiedFormat checks
				// hasSeverity.
				SeverityGroup.Visible = false;	
				hasSeverity = false;
				return;
			}
		}
		
        //***************************************************************************
		// Fixes the heart rate to the rate that belongs to the selected asystole variant.
		private void SetAsystoleHr(int slidervalue) {
            // Minimum, maximum and value are set equal, which fixes the slider. Variants 1 and 2
            // and any unknown value give 0 bpm, and the agonal variant 3 gives 8 bpm.
            switch (slidervalue)
            {
                case 1://standstill
                case 2://p-waves
                    HeartRateTxt.Text = "0";
                    HeartRateChoice.Minimum = 0;
                    HeartRateChoice.Maximum = 0;
                    HeartRateChoice.Value = 0;
                    break;
                case 3://agonal
                    HeartRateTxt.Text = "8";
                    HeartRateChoice.Minimum = 8;
                    HeartRateChoice.Maximum = 8;
                    HeartRateChoice.Value = 8;
                    break;
                default:
                    HeartRateTxt.Text = "0";
                    HeartRateChoice.Minimum = 0;
                    HeartRateChoice.Maximum = 0;
                    HeartRateChoice.Value = 0;
                    break;
            }
        }

		private void RhythmChoice_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each rhythm change resets all rhythm-dependent controls to that rhythm's defaults.
			UpdateGUIControls();
		}

		private void HeartRateChoice_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// Keeps the rate label in step with the slider.
			HeartRateTxt.Text = HeartRateChoice.Value.ToString();
		}

        private void SetECG_Load(object sender, EventArgs e)
        {
        }
		
		private void ExtraSystChoice_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The selection position is compared with the noVesSves enum value. No selection also
            // counts as position 0.
            if (getSelectedVesSves() == (int)EcgVesSvesType.noVesSves)
            {
                ExtraSysFreqGroup.Visible = false;
            }
            else
            {
                // When the frequency group was hidden, showing it starts the slider at 25. When it
                // was already visible, the user's value stays.
                if (!ExtraSysFreqGroup.Visible)
                {
                    ExtrasystoleFrequency.Value = 25;
                    ExtraSysRateTxt.Text = ExtrasystoleFrequency.Value.ToString();
                }
                ExtraSysFreqGroup.Visible = true;
            }
        }
		
		private int getSelectedVesSves() {
			// Returns the first selected position, or 0 when nothing is selected.
			for(int i = 0; i < ExtraSystChoice.Items.Count; i++) {
				if(ExtraSystChoice.GetSelected(i))
					return i;
			}
			return 0;
		}

        private void SeveritySlider_Scroll(object sender, ScrollEventArgs e)
        {
            // Only asystole ties the heart rate to the severity slider. Moving the slider then
            // pins the rate to that variant.
            string rhythm = EcgUtil.getEcgType(getCurrentEcgIndex());
            if (rhythm == "asystole")
                SetAsystoleHr(SeveritySlider.Value);
        }

		private void getTheECGTable(String Rhythm){
			Rhythm = Params.Rhythm.retranslate(Rhythm); 
		}        
		     
        private void InitializeEventHandling()
        {
        }
       
        private void setHostChannelFilter(ECGOptionsLoader hcf)
        {
			ecgChannel = hcf;		
		}
		
		private void noDataAvailable() {
			OKButton.Enabled = false;
			SeveritySlider.Enabled = false;
			ExtrasystoleFrequency.Enabled = false;
			RhythmChoice.Enabled = false;
			ExtraSystChoice.Enabled = false;
			Hz5060CheckBox.Enabled = false;
			MuscularCheckBox.Enabled = false;
			HeartRateChoice.Enabled = false;
			delayMinuteUpDown.Enabled = false;
			delaySecondUpDown.Enabled = false;
			RhythmChoice.Items.Add(Params.resTranslate("NoDataAvailableText"));
			RhythmChoice.SelectedIndexChanged -= null;                                   
			RhythmChoice.SelectedIndex = 0;                                                        
		} 
		
		private void OnRhythmChoiceChanged(object sender, System.EventArgs e)
		{                                                    
			if(RhythmChoice.SelectedIndex != -1) {
				getTheECGTable(RhythmChoice.SelectedItem.ToString());
			} else
			{           
				// Get the "default" selection:
				if(RhythmChoice.Items.Count>0)
					RhythmChoice.SelectedIndex=0;
			}
		}
		
		private void updateComplexListCtrl() {
			int ecgIndex = getCurrentEcgIndex();

			ExtraSystChoice.Items.Clear();
			ExtraSystChoice.Items.Add(Params.resTranslate("None"));
			ExtraSystoleGroup.Enabled = false;
			ExtraSystChoice.Enabled = false;

			if(EcgUtil.allowVes(ecgIndex)) {
				ExtraSystoleGroup.Enabled = true;
				ExtraSystChoice.Enabled = true;
				ExtraSystChoice.Items.Add(Params.resTranslate("Unifocal PVC"));
				ExtraSystChoice.Items.Add(Params.resTranslate("Coupled PVC"));
				ExtraSystChoice.Items.Add(Params.resTranslate("PVC R on T"));
			}
			if(EcgUtil.allowSves(ecgIndex)) {
				ExtraSystoleGroup.Enabled = true;
				ExtraSystChoice.Enabled = true;
				ExtraSystChoice.Items.Add(Params.resTranslate("SVES"));			
			}
		}

		private void addItems(ComboBox c, string texts, bool skipEmpty) {
			string tempValue= "";
			SupportClass.Tokenizer chooseTk = new SupportClass.Tokenizer(texts,";");
			while(chooseTk.HasMoreTokens())
			{           
				tempValue = chooseTk.NextToken();
				if(!skipEmpty) {
					c.Items.Add(tempValue);
				} else if(tempValue.Trim().Length !=0 ) {
					c.Items.Add(tempValue);
				}
			}
		}
		
		private void ExtrasystoleFrequency_ValueChanged(object sender, ScrollEventArgs e)
		{
			// Keeps the frequency label in step with the slider.
			ExtraSysRateTxt.Text = ExtrasystoleFrequency.Value.ToString();
		}
	}
}
