/*
 * Builds the airway-action editor for a scenario. It is a form with one multi-state popup button
 * per airway or lung condition, laid over a torso picture, and it is configured differently for
 * each runtime mode. The constructor runs the designer setup, sends the torso picture back and
 * calls AdjustLayout. It then calls initCustomComponents, which gives the shared three-state setup
 * to every button in Obstructions. After that it applies per-mode overrides and calls one of the
 * two layout methods. The order matters: the mode branches overwrite values that the shared loop
 * set first. Finally it wires events and tooltips, keeping handler delegates in fields so the same
 * instances are attached to each event.
 */
using System;
using System.Drawing; 
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using OpenSaveLibrary;
using System.Resources;
using System.Reflection;


namespace SimMan { 
	
	public partial class AirwayAction : ScenarioElement  
	{
    	
		//Airway and action indexes (used to identify scenario data)
		const int TRISMUS_INDEX	= 0;
		const int TOUNGE_INDEX	= 1;
		const int PHARYNGEAL_INDEX = 2;
		const int LARYNGES_INDEX = 3;
		const int CRM_INDEX		= 4;
		const int RLUNG_INDEX	= 5;
		const int LLUNG_INDEX	= 6;
		const int STOMACH_INDEX	=7;
		const int RPNeumo_INDEX = 8;
		const int LPNeumo_INDEX	= 9;
		/// <summary>
		/// The indexes are not consecutive: 10 to 13 and others are skipped. Each value is a fixed
		/// identifier for one stored setting, so changing one changes which setting it refers to.
		/// </summary>
		const int COMPLIANCE_INDEX = 14;
		const int TONGUEBLOCK_INDEX = 18;
		const int CYANOSE_INDEX = 21;
		const int MUTE_INDEX = 22;


		//Values for numeric updown controls
		const int MIN_NUMERIC	= 0;
		const int MED_NUMERIC	= 50;
		const int MAX_NUMERIC	= 100;
		/// <summary>
		/// -1 lies outside the 0 to 100 numeric range, so it can mark "no change" without clashing
		/// with any real value.
		/// </summary>
		const int NOCHANGE_NUMERIC = -1;
		/// <summary>
		/// ON is 0 and OFF is 1, matching the popup state order: state 0 carries the On/Closed text
		/// and state 1 the Off/Open text.
		/// </summary>
		const int ON_NUMERIC	= 0;
		const int OFF_NUMERIC	= 1;
		const int COMPLIMIT = 35;

		
		//Trackbar values for (de)creasing compliance
		private const int NORMAL_COMP_TRACKBAR_VALUE = 50;
		/// <summary>
		/// A normal compliance maps to trackbar position 50, and a decreased one to 20.
		/// </summary>
		private const int DECREASED_COMP_TRACKBAR_VALUE = 20;
			

		/// <summary>
		/// Resistance values are meant to stay between 20 and 90, and 50 is the value used when
		/// resistance is switched on.
		/// </summary>
		const int RESMINLIMIT = 20; // Limits for resistance change
		const int RESMAXLIMIT = 90; 
		const int RESONLIMIT  = 50;
		
		//Values for SimBaby specific obstructions
		const int MIN_SIMBABY_STATE	= 0;
		const int MED_SIMBABY_STATE	= 1;
		const int MAX_SIMBABY_STATE	= 2;
		/// <summary>
		/// 3 is the "no change" state of the four-state SimBaby popups; it matches the State = 3
		/// default given to Tounge, RLung and LLung.
		/// </summary>
		const int NOCHANGE_SIMBABY_STATE = 3;

		//Values for cyanose
		const int CLOSED_SIMMAN_STATE = 0;
		const int OPEN_SIMMAN_STATE = 1;
		/// <summary>
		/// 2 is the "no change" state of a three-state popup; it matches the State = 2 default used
		/// for cyanose.
		/// </summary>
		const int NOCHANGE_SIMMAN_STATE = 2;

		System.Windows.Forms.PictureBox TorsoImage;
		private System.Windows.Forms.Label minuteLabel;
		private System.Windows.Forms.Label secondLabel;
		private System.Windows.Forms.Label delayLabel;
		private FormattedNumericUpDown minuteUpDown;
		private FormattedNumericUpDown secondUpDown;
		private System.Windows.Forms.ImageList checkImageList;
		private System.ComponentModel.IContainer components;
		OpenSaveLibrary.ButtonMultiStatePopup Trismus;
		OpenSaveLibrary.ButtonMultiStatePopup Pharyngeal;
		OpenSaveLibrary.ButtonMultiStatePopup CRM;
		OpenSaveLibrary.ButtonMultiStatePopup Larynges;
		OpenSaveLibrary.ButtonMultiStatePopup RLung;
		OpenSaveLibrary.ButtonMultiStatePopup LLung;
		OpenSaveLibrary.ButtonMultiStatePopup Stomach;
	    OpenSaveLibrary.ButtonMultiStatePopup RPNeumo;
		OpenSaveLibrary.ButtonMultiStatePopup LPNeumo;
		OpenSaveLibrary.ButtonMultiStatePopup Tounge;
		private ScaledImageButton NotVentNotIntub;
		private ScaledImageButton VentNotIntub;
		private System.Windows.Forms.Button Reset;
		private System.Windows.Forms.GroupBox cyanoseGroupBox;
		private System.Windows.Forms.RadioButton enableCyanose;
		private System.Windows.Forms.RadioButton disableCyanose;
		private System.Windows.Forms.RadioButton noChangeCyanose;
		private System.Windows.Forms.GroupBox tongueAirwayBlockGroupBox;
		private System.Windows.Forms.RadioButton noChangeTongueBlock;
		private System.Windows.Forms.RadioButton noBlockTongueBlock;
		private System.Windows.Forms.RadioButton automaticTongueBlock;
		private System.Windows.Forms.GroupBox complianceGroupBox;
        private System.Windows.Forms.RadioButton noChangeCompliance;
        private System.Windows.Forms.RadioButton decreasedCompliance;
        private System.Windows.Forms.RadioButton normalCompliance;
        private System.Windows.Forms.Panel extLeftLungPanel;
        private System.Windows.Forms.Label extLeftLungLabel;
        private System.Windows.Forms.Panel extRightLungPanel;
        private System.Windows.Forms.Label extRightLungLabel;
        private System.Windows.Forms.Panel SimBabySpecificPanel;
		private System.Windows.Forms.CheckBox resLockButton;
		private System.Windows.Forms.Label rlungResLabel;
		private System.Windows.Forms.Label rlungCompLabel;
		private System.Windows.Forms.Label llungCompLabel;
		private System.Windows.Forms.Label llungResLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private VolumeTrackBar llungCompTrackBar;
		private VolumeTrackBar llungResTrackBar;
		private VolumeTrackBar rlungCompTrackBar;
		private VolumeTrackBar rlungResTrackBar;
		private System.Windows.Forms.PictureBox simbabyTorsoImage;
		private ButtonMultiStatePopup cyanose;
		private ButtonMultiStatePopup RLungCompliance;
		private ButtonMultiStatePopup LLungCompliance;
		private System.Windows.Forms.Label infoLabel;
		//Container for obstructions
		ArrayList Obstructions;
		/// <summary>
		/// Kept in a field so the single delegate attached to both lung compliance popups is the
		/// same instance, which is what allows it to be detached later.
		/// </summary>
		ButtonMultiStatePopup.PopupEventHandler compliance_3_2_handler;

		/// <summary>
		/// The order is required: the custom setup and the handlers read controls that exist only
		/// after InitializeComponent. Layout sizes set by the mode branches then override the
		/// designer's values.
		/// </summary>
		public AirwayAction()
		{
			InitializeComponent();
			// Sends the torso picture to the back so that it does not hide the obstructions
			TorsoImage.SendToBack();
			// Runs before initCustomComponents, so the Width and Height that the mode layouts set
			// later take precedence.
			AdjustLayout();
			initCustomComponents();
            InitializeEventHandlers();
            InitializeToolTip();
    	}

        /// <summary>
        /// Creates one tooltip provider for the action buttons and for the SimBaby lung resistance
        /// and compliance controls.
        /// </summary>
        private void InitializeToolTip()
        {
            // Shows a tip after the pointer rests for 500 ms.
            ToolTip myToolTip = new System.Windows.Forms.ToolTip
                {
                    InitialDelay = 500
                };

            myToolTip.SetToolTip(VentNotIntub, Params.resTranslate("VentNotIntubText"));

            myToolTip.SetToolTip(NotVentNotIntub, Params.resTranslate("notVentNotIntubText"));

            myToolTip.SetToolTip(Reset, Params.resTranslate("resetAllText"));

            RuntimeModeController.IsSimManMode();

            // This should not be localized at this stage
            myToolTip.SetToolTip(resLockButton, "");

            // The labels and trackbars are registered with empty text, so no tip appears for them.
            myToolTip.SetToolTip(llungCompLabel, "");
            myToolTip.SetToolTip(rlungCompLabel, "");
            myToolTip.SetToolTip(llungResLabel, "");
            myToolTip.SetToolTip(rlungResLabel, "");
            myToolTip.SetToolTip(llungCompTrackBar, "");
            myToolTip.SetToolTip(rlungCompTrackBar, "");
            myToolTip.SetToolTip(llungResTrackBar, "");
            myToolTip.SetToolTip(rlungResTrackBar, "");
        }

        /// <summary>
        /// Connects the popup and button events to their handlers, storing each delegate in its
        /// field.
        /// </summary>
        private void InitializeEventHandlers()
        {
            // Lung compliance
            compliance_3_2_handler = OnComplianceStateChanged;
            // One handler serves both lungs, so it must decide from its sender which side changed.
            LLungCompliance.StateChanged += compliance_3_2_handler;
            RLungCompliance.StateChanged += compliance_3_2_handler;
           
            //Resetbutton
            resetHandler = OnResetClicked;
            Reset.Click += resetHandler;
            
            //VentNotIntubButton
            ventNotIntubHandler = OnVentNotIntubClicked;
            VentNotIntub.Click += ventNotIntubHandler;

            //NOT VentNotIntubButton
            notVentNotIntubHandler = OnNotVentNotIntubClicked;
            NotVentNotIntub.Click += notVentNotIntubHandler;
        }

		/// <summary>
		/// Initialization to be shared by all the different constructors 
		/// </summary>
		private void initCustomComponents()
		{
			// Texts come from Params.resTranslate with fixed resource keys, so the form follows
			// the current language.
			this.Text = Params.resTranslate("titleAirwayText");
			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText"); 
			// Textstring for trigger delay
			delayLabel.Text=Params.resTranslate("delayText");		
			minuteLabel.Text = Params.resTranslate("minuteText");		
			secondLabel.Text = Params.resTranslate("secText");		

			// SimMan mode gathers ten buttons. Any other mode gathers seven, leaving out Trismus,
			// CRM and RPNeumo, which then skip the shared setup below.
			Obstructions = new ArrayList();
			if(RuntimeModeController.IsSimManMode()){
				Obstructions.AddRange(new ButtonMultiStatePopup[]{Trismus, Tounge, Pharyngeal, Larynges, CRM, RLung, LLung, Stomach, RPNeumo, LPNeumo});
			}else{
				Obstructions.AddRange(new ButtonMultiStatePopup[] { Tounge, Pharyngeal, Larynges, RLung, LLung, Stomach, LPNeumo});
			}

				
			// The images are read by name from an embedded resource set and cast to Image. Any key
			// that is not found gives a null image for the buttons that use it.
			System.Resources.ResourceManager resman = new System.Resources.ResourceManager("SimMan.midero_common_scenario_files.AirwayButtonImagesNew", System.Reflection.Assembly.GetExecutingAssembly());
			Image myImageClose      = (Image)resman.GetObject("ClosedButtonImage");
			Image myImageOpen       = (Image)resman.GetObject("OpenButtonImage");		
			Image minImage          = (Image)resman.GetObject("minButtonImage");
	        Image medImage          = (Image)resman.GetObject("medButtonImage");
		    Image maxImage          = (Image)resman.GetObject("maxButtonImage");
			Image cyanoseOnImage	= (Image)resman.GetObject("cyanosisEnableImage");
			Image cyanoseOffImage	= (Image)resman.GetObject("cyanosisDisableImage");

			// Each popup takes the form's background colour so it blends with the form behind it.
			Trismus.BackColor			= BackColor;
			Pharyngeal.BackColor		= BackColor;
			CRM.BackColor				= BackColor;	
			Larynges.BackColor			= BackColor;
			RLung.BackColor				= BackColor;
			LLung.BackColor				= BackColor;
			Stomach.BackColor			= BackColor;
			RPNeumo.BackColor			= BackColor;
			LPNeumo.BackColor			= BackColor;
			Tounge.BackColor            = BackColor;
			cyanose.BackColor			= BackColor;
			RLungCompliance.BackColor	= BackColor;
			LLungCompliance.BackColor	= BackColor;

			
			// Every gathered button gets three states: 0 closed, 1 open and 2 no change. They
			// start at state 2, so a new action changes nothing until the user picks a value.
			foreach(ButtonMultiStatePopup Obstruction in Obstructions)
			{
				Obstruction.TimerDelay		= 500;
				Obstruction.Behaviour		= Behaviours.OpenList;
				Obstruction.Buttons[0].ButtonImage		= myImageClose;
				Obstruction.Buttons[1].ButtonImage		= myImageOpen;
				// The no-change entry has no image, so it gets the plain control colour instead.
				Obstruction.Buttons[2].BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);	

				Obstruction.ButtonTexts[0]					= Params.resTranslate("Closed");
				Obstruction.ButtonTexts[1]					= Params.resTranslate("Open");
				Obstruction.ButtonTexts[2]					= Params.resTranslate("noChange");

				Obstruction.NumStates					= 3;
				Obstruction.State						= 2;

				// A fixed item width of 65 keeps the popup entries aligned.
				Obstruction.ItemWidth					= 65;
			}
			// Only the texts of states 0 and 1 change for these buttons; state 2 keeps the
			// no-change text from the loop.
			Trismus.ButtonTexts[0]				= Params.resTranslate("On");
			Trismus.ButtonTexts[1]				= Params.resTranslate("Off");
			CRM.ButtonTexts[0]					= Params.resTranslate("On");
			CRM.ButtonTexts[1]					= Params.resTranslate("Off");
    		RPNeumo.ButtonTexts[0]              = Params.resTranslate("pneumothoraxTextSplit");
			RPNeumo.ButtonTexts[1]              = Params.resTranslate("NormalText");
    		LPNeumo.ButtonTexts[0]      		= Params.resTranslate("pneumothoraxTextSplit");
			LPNeumo.ButtonTexts[1]				= Params.resTranslate("NormalText");
			Stomach.ButtonTexts[0]				= Params.resTranslate("Enabled");
			Stomach.ButtonTexts[1]				= Params.resTranslate("Disabled");
			Pharyngeal.ButtonTexts[0]           = Params.resTranslate("On");
     		Pharyngeal.ButtonTexts[1]           = Params.resTranslate("Off");
			Larynges.ButtonTexts[0]             = Params.resTranslate("On");
			Larynges.ButtonTexts[1]             = Params.resTranslate("Off");	

			// This block must come after the shared loop, because it widens Tounge, RLung and
			// LLung from three states to four.
			if(RuntimeModeController.IsSimBabyMode())
			{
				//visibility
				Trismus.Visible = false;
				CRM.Visible	= false;
				RPNeumo.Visible = false;
				
				//Number of states for the trackbar types obstructions is different in simbaby and simman.
				Tounge.NumStates	= 4;
				// The four states are 0 normal/min, 1 medium/increased, 2 max/complete and 3 no
				// change.
				RLung.NumStates		= 4;
				LLung.NumStates		= 4;

				//States
				Tounge.State		= 3;
				// Index 3 is now the no-change entry, so the default moves from 2 to 3 to match
				// it.
				RLung.State			= 3;
				LLung.State			= 3;

				//Text width
				Tounge.ItemWidth	= 50;
				RLung.ItemWidth		= 60;
				LLung.ItemWidth		= 60;

				Tounge.ButtonTexts[0] = Params.resTranslate("ShortNormalText")+ "."; // "Norml" or "Normal" with a "." after
				Tounge.ButtonTexts[1] = Params.resTranslate("ShortMediumText") + "."; // "Med." og "Medium."

				Tounge.ButtonTexts[2] = Params.resTranslate("Max")+ ".";
				Tounge.ButtonTexts[3] = Params.resTranslate("noChange");

				//Resist
				RLung.ButtonTexts[0] = Params.resTranslate("NormalText");
				RLung.ButtonTexts[1] = Params.resTranslate("increasedText");
				RLung.ButtonTexts[2] = Params.resTranslate("completeText");
				RLung.ButtonTexts[3] = Params.resTranslate("noChange");

				LLung.ButtonTexts[0] = Params.resTranslate("NormalText");
				LLung.ButtonTexts[1] = Params.resTranslate("increasedText");
				LLung.ButtonTexts[2] = Params.resTranslate("completeText");
				LLung.ButtonTexts[3] = Params.resTranslate("noChange");

				// Images follow the state order, min to max, with the last entry left as plain
				// colour.
				Tounge.Buttons[0].ButtonImage				= minImage;
				Tounge.Buttons[1].ButtonImage				= medImage;
				Tounge.Buttons[2].ButtonImage				= maxImage;
				Tounge.Buttons[3].BackColor		= System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);

				RLung.Buttons[0].ButtonImage				= minImage;
				RLung.Buttons[1].ButtonImage				= medImage;
				RLung.Buttons[2].ButtonImage				= maxImage;
				RLung.Buttons[3].BackColor			= System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);

				LLung.Buttons[0].ButtonImage				= minImage;
				LLung.Buttons[1].ButtonImage				= medImage;
				LLung.Buttons[2].ButtonImage				= maxImage;
				LLung.Buttons[3].BackColor			= System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);

				//CYANOSE buttonMultistateoPopup
				cyanose.Buttons[0].ButtonImage				= cyanoseOnImage;
				cyanose.Buttons[1].ButtonImage				= cyanoseOffImage;
				cyanose.Buttons[2].BackColor		= System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
	
				cyanose.ButtonTexts[0]				= Params.resTranslate("enableText");
				cyanose.ButtonTexts[1]				= Params.resTranslate("disableText");
				cyanose.ButtonTexts[2]				= Params.resTranslate("noChange");

				cyanose.NumStates					= 3;
				cyanose.State						= 2;

				//Text width
				cyanose.ItemWidth					= 65;

			
				//Compliance
				LLungCompliance.Buttons[0].ButtonImage = myImageClose;
				LLungCompliance.Buttons[1].ButtonImage	= myImageOpen;
				LLungCompliance.Buttons[2].BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
	
				LLungCompliance.ButtonTexts[0]				= Params.resTranslate("Decreased");
				LLungCompliance.ButtonTexts[1]				= Params.resTranslate("NormalText");	
				LLungCompliance.ButtonTexts[2]				= Params.resTranslate("noChange");

				LLungCompliance.NumStates					= 3;
				LLungCompliance.State						= 2;

				//Text width
				LLungCompliance.ItemWidth					= 65;

				//Compliance
				RLungCompliance.Buttons[0].ButtonImage		= myImageClose;
				RLungCompliance.Buttons[1].ButtonImage		= myImageOpen;
				RLungCompliance.Buttons[2].BackColor		= System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
	
				RLungCompliance.ButtonTexts[0]				= Params.resTranslate("Decreased");
				RLungCompliance.ButtonTexts[1]				= Params.resTranslate("NormalText");
				RLungCompliance.ButtonTexts[2]				= Params.resTranslate("noChange");

				RLungCompliance.NumStates					= 3;
				RLungCompliance.State						= 2;

				//Text width
				RLungCompliance.ItemWidth					= 65;

				// The groupbox texts are translated here only; the SimMan branch disables these
				// boxes instead.
				tongueAirwayBlockGroupBox.Text				= Params.resTranslate("UpperAirwayObstructionText");
				automaticTongueBlock.Text					= Params.resTranslate("Automatic");
				noBlockTongueBlock.Text						= Params.resTranslate("No block");
				noChangeTongueBlock.Text					= Params.resTranslate("noChange");
				
				// The layout runs after the states are set, then Invalidate makes the form repaint
				// with the new positions.
				doSimBabyLayout();
				Invalidate();
			}
			
			if(RuntimeModeController.IsSimManMode())
			{
				//Translate
				//The increased and completed states have been switched visualy to match sim baby`s scale.
				//They are therefore translated differently in the simman config
				Tounge.ButtonTexts[0]               = Params.resTranslate("Max")+ ".";
			    // In SimMan, state 0 shows Max with the max image and state 1 shows normal with
			    // the min image. This is the reverse of the SimBaby order, so stored state numbers
			    // mean different levels in each mode.
			    Tounge.ButtonTexts[1]				= Params.resTranslate("ShortNormalText")+ ".";
				RLung.ButtonTexts[0]              = Params.resTranslate("completeText");
				RLung.ButtonTexts[1]              = Params.resTranslate("NormalText");
				LLung.ButtonTexts[0]              = Params.resTranslate("completeText");
				LLung.ButtonTexts[1]              = Params.resTranslate("NormalText");

				Tounge.Buttons[0].ButtonImage		= maxImage;
				Tounge.Buttons[1].ButtonImage		= minImage;
				RLung.Buttons[0].ButtonImage		= maxImage;
				RLung.Buttons[1].ButtonImage		= minImage;
				LLung.Buttons[0].ButtonImage		= maxImage;
				LLung.Buttons[1].ButtonImage		= minImage;

				// Only the SimMan reset button is given text; in SimBaby it is hidden.
				Reset.Text = Params.resTranslate("resetAllText");

				//Layout
				doSimManLayout();
				SimBabySpecificPanel.Visible	= false;
				SimBabySpecificPanel.Enabled	= false;
				// These groups apply only to SimBaby and are disabled so they cannot be edited in
				// SimMan.
				cyanoseGroupBox.Enabled			= false;
				tongueAirwayBlockGroupBox.Enabled = false;
				complianceGroupBox.Enabled		= false;

				cyanose.Visible					= false;
				// The form shrinks by the height of the hidden panel. doSimBabyLayout does the
				// same, so each mode shrinks the form once.
				Height -= SimBabySpecificPanel.Height;
				Invalidate();			
			}

			// Descriptions are set for every popup, including those the active mode hides.
			RLung.DescriptionText = Params.resTranslate("rightLungResistanceText");
			LLung.DescriptionText = Params.resTranslate("leftLungResistanceText");
			Tounge.DescriptionText = Params.resTranslate("tongueEdemaText");
			Larynges.DescriptionText = Params.resTranslate("laryngoText");
			Pharyngeal.DescriptionText = Params.resTranslate("pharyngealText");
			LPNeumo.DescriptionText = Params.resTranslate("leftPneumothoraxText");
			cyanose.DescriptionText = Params.resTranslate("cyanoseActionText");
			Stomach.DescriptionText = Params.resTranslate("stomachActionText");
			LLungCompliance.DescriptionText = Params.resTranslate("lungComplianceText");
			RLungCompliance.DescriptionText = Params.resTranslate("lungComplianceText");

			// Trismus, RPNeumo and CRM only take part in SimMan mode, so their descriptions are
			// set only there.
			if(RuntimeModeController.IsSimManMode())
			{
				Trismus.DescriptionText = Params.resTranslate("trismusText");
				RPNeumo.DescriptionText = Params.resTranslate("rightPneumothoraxText");
				CRM.DescriptionText = Params.resTranslate("decreasedCRMText");
			}

			// The value labels start from the trackbars' current positions, so they show matching
			// numbers before any change.
			llungCompLabel.Text = llungCompTrackBar.CurrentValue.ToString();
			rlungCompLabel.Text = rlungCompTrackBar.CurrentValue.ToString();
			llungResLabel.Text  = llungResTrackBar.CurrentValue.ToString();
			rlungResLabel.Text  = rlungResTrackBar.CurrentValue.ToString();
		}


		/// <summary>
		/// Sets up the SimMan layout: a fixed width, the SimMan torso and the three action buttons,
		/// placed in a column to the left of the torso.
		/// </summary>
		private void doSimManLayout()
		{
			Width = 564;

			// The next step uses the torso image's top-left pixel colour as its transparent
			// colour, so the image background does not hide the buttons over it. The image must be
			// a Bitmap for the cast.
			simbabyTorsoImage.Visible = false;

			((Bitmap) TorsoImage.Image).MakeTransparent(((Bitmap) TorsoImage.Image).GetPixel(0,0));
	
			//Delete these choises in sim man.
			tongueAirwayBlockGroupBox.Visible	= false;
	
			NotVentNotIntub.Visible	= true;
			VentNotIntub.Visible	= true;
			Reset.Visible			= true;

			// This centres the buttons in the space left of the torso. For example, a torso at
			// Left 200 and a button 80 wide give x = 100 - 40 = 60. A torso at Left 60 and a
			// button 160 wide give x = -50, which falls back to 20.
			int x = TorsoImage.Left/2 - NotVentNotIntub.Width/2;
			if(x <= 0) x = 20;

			// Only X changes; each button keeps the Y position it had.
			NotVentNotIntub.Location	= new System.Drawing.Point(x, NotVentNotIntub.Location.Y);
			VentNotIntub.Location		= new System.Drawing.Point(x, VentNotIntub.Location.Y);
			Reset.Location				= new System.Drawing.Point(x, Reset.Location.Y);
		}

		/// <summary>
		/// Sets up the SimBaby layout: it swaps in the SimBaby torso and places each popup at a
		/// fixed fraction of that picture's size.
		/// </summary>
		private void doSimBabyLayout()
		{
			// This width differs from the SimMan width of 564, because the SimBaby popups sit
			// further to the right.
			Width				= 588;
			
			//Hide the airway specific Panel.
			SimBabySpecificPanel.Visible	= false;
			SimBabySpecificPanel.Enabled	= false;

			// The form shrinks by the hidden panel's height, as in the SimMan branch.
			Height -= SimBabySpecificPanel.Height;

			//Bind the location of the simbaby layout to the SimMan torso
			simbabyTorsoImage.Location	= TorsoImage.Location;
			((Bitmap) simbabyTorsoImage.Image).MakeTransparent(((Bitmap) simbabyTorsoImage.Image).GetPixel(0,0));
			// The SimBaby torso takes the SimMan torso's position, so the SimMan torso is hidden
			// rather than moved. Its transparent colour comes from the top-left pixel, as in
			// doSimManLayout.
			TorsoImage.Visible		= false;

			// The SimMan-only action buttons are hidden in this mode.
			NotVentNotIntub.Visible	= false;
			VentNotIntub.Visible	= false;
			Reset.Visible			= false;
			
			//Scale factors for the obstructions compared to the torso image
			double RLungX		= 0.33;
			double RLungY		= 0.5;
			double LLungX		= 0.57;
			double LLungY		= 0.48;
			double PNeumoLX		= 0.66;
			double PNeumoLY		= 0.43;
			double ToungeX		= 0.65;
			double ToungeY		= 0.32;
			double LarinX		= 0.48;
			double LarinY		= 0.4;
			double PharyngealX	= 0.36;   
			double PharyngealY	= 0.29;
			double CyanoseX		= 0.87;
			double CyanoseY		= 0.29;
			double StomachX		= 0.5;
			double StomachY		= 0.75;
			double LComplianceX	= 0.7;	
			double LComplianceY	= 0.65;
			double RComplianceX	= 0.19;	
			double RComplianceY	= 0.65;

			//Set Obstruction locations related to the torso
			RLung.Location				= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (RLungX		* simbabyTorsoImage.Width),	simbabyTorsoImage.Location.Y + (int) (RLungY	* simbabyTorsoImage.Height));
			LLung.Location				= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (LLungX		* simbabyTorsoImage.Width),	simbabyTorsoImage.Location.Y + (int) (LLungY	* simbabyTorsoImage.Height));
			Tounge.Location				= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (ToungeX	* simbabyTorsoImage.Width),	simbabyTorsoImage.Location.Y + (int) (ToungeY	* simbabyTorsoImage.Height));
			Larynges.Location			= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (LarinX		* simbabyTorsoImage.Width),	simbabyTorsoImage.Location.Y + (int) (LarinY	* simbabyTorsoImage.Height));
			Pharyngeal.Location			= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (PharyngealX* simbabyTorsoImage.Width),	simbabyTorsoImage.Location.Y + (int) (PharyngealY  *simbabyTorsoImage.Height));
			LPNeumo.Location			= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (PNeumoLX	* simbabyTorsoImage.Width),	simbabyTorsoImage.Location.Y + (int) (PNeumoLY	* simbabyTorsoImage.Height));
			cyanose.Location			= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (CyanoseX	* simbabyTorsoImage.Width),	simbabyTorsoImage.Location.Y + (int) (CyanoseY	* simbabyTorsoImage.Height));
			Stomach.Location			= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (StomachX	* simbabyTorsoImage.Width),	simbabyTorsoImage.Location.Y + (int) (StomachY	* simbabyTorsoImage.Height));
			RLungCompliance.Location	= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (RComplianceX * simbabyTorsoImage.Width),simbabyTorsoImage.Location.Y + (int) (RComplianceY	* simbabyTorsoImage.Height));
			LLungCompliance.Location	= new System.Drawing.Point(simbabyTorsoImage.Location.X + (int) (LComplianceX * simbabyTorsoImage.Width),simbabyTorsoImage.Location.Y + (int) (LComplianceY	* simbabyTorsoImage.Height));

			// Sending the picture to the back keeps the positioned popups drawn on top of it.
			simbabyTorsoImage.SendToBack();
		}


        /// <summary>
        /// The handler delegates are stored in fields by InitializeEventHandlers, so the same
        /// instances stay reachable after being attached to the buttons' Click events.
        /// </summary>
        EventHandler resetHandler;

        EventHandler ventNotIntubHandler;

        EventHandler notVentNotIntubHandler;

	}
}
