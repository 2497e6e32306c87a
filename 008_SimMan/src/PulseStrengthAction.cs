/*
 * Edits a scenario action that sets pulse strengths. In SimMan mode five multi-state buttons
 * (CentralPulse, LeftRadBraPulse, RightRadBraPulse, LPedPulse, RPedPulse) are shown over a body
 * image; otherwise a single PulStrength button is shown over the SimBaby image. Each button state
 * is an integer (0 normal, 1 weak, 2 absent, 3 no change, 4 strong), saved in the attribute string
 * as the words good, weak, no, strong or "-", separated by semicolons. UnPackAttributes loads that
 * string into the buttons, and getAttributes and getIdentification read the buttons back out.
 * writeToUnifiedFormat turns every state other than "no change" into unified single-value
 * responses. setAttributes snapshots the attributes so that onCancel can restore them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using static Zalrevel.ScenarioFileLib.Enumerations;
using System.Resources;
using System.Reflection;

namespace SimMan
{
	public class PulseStrengthAction : ScenarioElement
	{
		/// <summary>
		/// Only one of the two body images stays visible; the layout method for the current mode
		/// hides the other.
		/// </summary>
		PictureBox SimManBodyImage;
		PictureBox SimBabyBodyImage;
		/// <summary>
		/// The only pulse button used outside SimMan mode; in SimMan mode it is hidden and left out
		/// of Obstructions.
		/// </summary>
		OpenSaveLibrary.ButtonMultiStatePopup PulStrength;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		OpenSaveLibrary.ButtonMultiStatePopup RightRadBraPulse;
		OpenSaveLibrary.ButtonMultiStatePopup CentralPulse;
		OpenSaveLibrary.ButtonMultiStatePopup LPedPulse;
		OpenSaveLibrary.ButtonMultiStatePopup RPedPulse;
		/// <summary>
		/// Resource keys passed to Params.resTranslate, both for the popup texts and for the labels
		/// built in getPulseValueName.
		/// </summary>
		private const String NORM_TEXT = "NormalText";
		private const String WEAK_TEXT = "WeakText";
		private const String ABSENT_TEXT = "AbsentText";
		private const String STANDARD_PULSE_TEXT = "StandardPulseText";
		private const String RIGHT_RADIAL_PULSE_TEXT = "RightRadBrachPulseText";
		private const String LEFT_RADIAL_PULSE_TEXT = "LeftRadBrachPulseText";
		private const String CENTRAL_PULSE_TEXT = "CentralPulseText";
		private const String LEFT_PEDAL_PULSE_TEXT = "LeftPedalPulseText";
		private const String RIGHT_PEDAL_PULSE_TEXT = "RightPedalPulseText";
		OpenSaveLibrary.ButtonMultiStatePopup LeftRadBraPulse;
		/// <summary>
		/// Holds the buttons active in the current mode, filled in initCustomComponents. Only these
		/// buttons get the four-state setup below.
		/// </summary>
		ArrayList Obstructions;
		/// <summary>
		/// Starts at 3 (no change), so no carotid response is written unless unpacked attributes
		/// set it. Only the ALS, SIMJUNIOR and SIMMOM modes read it, and getAttributes saves it in
		/// those modes.
		/// </summary>
		int carotid = 3;

		/// <summary>
		/// InitializeComponent must run first, because initCustomComponents reads and changes the
		/// controls it creates.
		/// </summary>
		public PulseStrengthAction()
		{
			InitializeComponent();
			AdjustLayout();
			initCustomComponents();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && this.components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the title and the mode-specific button list. It then configures each active button
		/// and runs the layout for the current mode.
		/// </summary>
		private void initCustomComponents()
		{
			Text = Params.resTranslate("PulseStrengthActionText");

			Obstructions = new ArrayList();

			// The mode decides which buttons are configured: the five site buttons for SimMan,
			// otherwise PulStrength alone.
			if (RuntimeModeController.IsSimManMode())
				Obstructions.AddRange(new OpenSaveLibrary.ButtonMultiStatePopup[] {LeftRadBraPulse, RightRadBraPulse, CentralPulse, RPedPulse, LPedPulse});
			else
				Obstructions.AddRange(new OpenSaveLibrary.ButtonMultiStatePopup[] {PulStrength});


			ResourceManager pulseButtonImages = new ResourceManager("SimMan.midero_common_scenario_files.PulseButtonImages", Assembly.GetExecutingAssembly());

			Image absentPulseButtonImage	= (System.Drawing.Image) pulseButtonImages.GetObject("absentPulseButtonImage");
			Image weakPulseButtonImage		= (System.Drawing.Image) pulseButtonImages.GetObject("weakPulseButtonImage");
			Image strongPulseButtonImage	= (System.Drawing.Image) pulseButtonImages.GetObject("strongPulseButtonImage");

			// All six buttons take the form's background, replacing the designer colour, whatever
			// the mode.
			RightRadBraPulse.BackColor	=	this.BackColor;
			LeftRadBraPulse.BackColor		=	this.BackColor;
			CentralPulse.BackColor		=	this.BackColor;
			LPedPulse.BackColor				=	this.BackColor;
			RPedPulse.BackColor				=	this.BackColor;
			PulStrength.BackColor			=	this.BackColor;

			// Each active button gets exactly four states: index 0 normal, 1 weak, 2 absent and 3
			// no change. A state of 4 (strong) can still come from PulseToNumeric, but the popup
			// offers no choice for it.
			foreach (OpenSaveLibrary.ButtonMultiStatePopup _pulseAttribute in Obstructions)
			{
				_pulseAttribute.TimerDelay = 500;
				_pulseAttribute.Behaviour = OpenSaveLibrary.Behaviours.MultiStates;
				_pulseAttribute.Buttons[0].ButtonImage	= strongPulseButtonImage;
				_pulseAttribute.Buttons[1].ButtonImage	= weakPulseButtonImage;
				_pulseAttribute.Buttons[2].ButtonImage	= absentPulseButtonImage;
				_pulseAttribute.Buttons[3].BackColor		= Color.FromKnownColor(KnownColor.Control);
				_pulseAttribute.ButtonTexts[0]					= Params.resTranslate(NORM_TEXT);
				_pulseAttribute.ButtonTexts[1]					= Params.resTranslate(WEAK_TEXT);
				_pulseAttribute.ButtonTexts[2]					= Params.resTranslate(ABSENT_TEXT);
				_pulseAttribute.ButtonTexts[3]					= Params.resTranslate("noChange");
				_pulseAttribute.NumStates = 4;
				// Starts every button at "no change", so a new action writes no responses until
				// the user picks a value.
				_pulseAttribute.State = 3;
				_pulseAttribute.ItemWidth	= 65;				}
			
			// The two modes are checked separately. If neither holds, no layout runs and every
			// button keeps its designer visibility.
			if (RuntimeModeController.IsSimBabyMode())
			{
				RightRadBraPulse.Visible =
				LeftRadBraPulse.Visible =
				CentralPulse.Visible =
				RPedPulse.Visible =
				LPedPulse.Visible =  false;

				doSimBabyLayout();
				
				this.Invalidate();
				PulStrength.DescriptionText = Params.resTranslate(STANDARD_PULSE_TEXT);
			}
			if (RuntimeModeController.IsSimManMode())
			{
				PulStrength.Visible = false;
				doSimManLayout();
				this.Invalidate();

				RightRadBraPulse.DescriptionText =	Params.resTranslate(RIGHT_RADIAL_PULSE_TEXT);
				LeftRadBraPulse.DescriptionText = Params.resTranslate(LEFT_RADIAL_PULSE_TEXT);
				CentralPulse.DescriptionText =	Params.resTranslate(CENTRAL_PULSE_TEXT);
				RPedPulse.DescriptionText =			Params.resTranslate(RIGHT_PEDAL_PULSE_TEXT);
				LPedPulse.DescriptionText =			Params.resTranslate(LEFT_PEDAL_PULSE_TEXT);
			}
		}

		/// <summary>
		/// Widens the form and adds 64 pixels of height for the five site buttons. The colour of
		/// the body image's top-left pixel becomes transparent.
		/// </summary>
		private void doSimManLayout()
		{
			this.Width	 = 498;
			this.Height += 64;
			((Bitmap)SimManBodyImage.Image).MakeTransparent(((Bitmap)SimManBodyImage.Image).GetPixel(0, 0));				
			SimBabyBodyImage.Visible = false;
		}
		/// <summary>
		/// Moves the baby image onto the man image's spot and shifts PulStrength by the same
		/// amount, so the button keeps its place relative to the image. For example, if the baby
		/// image Left is 300 and the man image Left is 100, PulStrength moves 200 pixels left. The
		/// offset must be taken before Location is assigned, because afterwards the two Left values
		/// are equal.
		/// </summary>
		private void doSimBabyLayout()
		{
			this.Width = 490;
			PulStrength.Left -= SimBabyBodyImage.Left - SimManBodyImage.Left;
			SimBabyBodyImage.Location = SimManBodyImage.Location;
			((Bitmap)SimBabyBodyImage.Image).MakeTransparent(((Bitmap)SimBabyBodyImage.Image).GetPixel(0, 0));				
			SimManBodyImage.Visible = false;
		}
		#region Report Form Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PulseStrengthAction));
			this.SimManBodyImage = new System.Windows.Forms.PictureBox();
			this.SimBabyBodyImage = new System.Windows.Forms.PictureBox();
			this.PulStrength = new OpenSaveLibrary.ButtonMultiStatePopup();
			this.RightRadBraPulse = new OpenSaveLibrary.ButtonMultiStatePopup();
			this.CentralPulse = new OpenSaveLibrary.ButtonMultiStatePopup();
			this.LPedPulse = new OpenSaveLibrary.ButtonMultiStatePopup();
			this.RPedPulse = new OpenSaveLibrary.ButtonMultiStatePopup();
			this.LeftRadBraPulse = new OpenSaveLibrary.ButtonMultiStatePopup();
			this.contentPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.performWhenPanel.SuspendLayout();
			this.grpPerformWhen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
			this.OKCancelPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SimManBodyImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SimBabyBodyImage)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.LeftRadBraPulse);
			this.contentPanel.Controls.Add(this.RPedPulse);
			this.contentPanel.Controls.Add(this.LPedPulse);
			this.contentPanel.Controls.Add(this.CentralPulse);
			this.contentPanel.Controls.Add(this.RightRadBraPulse);
			this.contentPanel.Controls.Add(this.PulStrength);
			this.contentPanel.Controls.Add(this.SimBabyBodyImage);
			this.contentPanel.Controls.Add(this.SimManBodyImage);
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
			// theCancelButton
			// 
			resources.ApplyResources(this.theCancelButton, "theCancelButton");
			// 
			// SimManBodyImage
			// 
			resources.ApplyResources(this.SimManBodyImage, "SimManBodyImage");
			this.SimManBodyImage.Name = "SimManBodyImage";
			this.SimManBodyImage.TabStop = false;
			// 
			// SimBabyBodyImage
			// 
			resources.ApplyResources(this.SimBabyBodyImage, "SimBabyBodyImage");
			this.SimBabyBodyImage.Name = "SimBabyBodyImage";
			this.SimBabyBodyImage.TabStop = false;
			// 
			// PulStrength
			// 
			this.PulStrength.AllowToggle = true;
			this.PulStrength.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(220)))));
			this.PulStrength.Behaviour = OpenSaveLibrary.Behaviours.MultiStates;
			this.PulStrength.ButtonSize = new System.Drawing.Size(16, 16);
			this.PulStrength.CloseOnPopupSelect = true;
			this.PulStrength.DescriptionText = "";
			this.PulStrength.ItemWidth = 50;
			resources.ApplyResources(this.PulStrength, "PulStrength");
			this.PulStrength.Name = "PulStrength";
			this.PulStrength.NumStates = 0;
			this.PulStrength.State = 0;
			this.PulStrength.TimerDelay = 200;
			// 
			// RightRadBraPulse
			// 
			this.RightRadBraPulse.AllowToggle = true;
			this.RightRadBraPulse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(220)))));
			this.RightRadBraPulse.Behaviour = OpenSaveLibrary.Behaviours.MultiStates;
			this.RightRadBraPulse.ButtonSize = new System.Drawing.Size(16, 16);
			this.RightRadBraPulse.CloseOnPopupSelect = true;
			this.RightRadBraPulse.DescriptionText = "";
			this.RightRadBraPulse.ItemWidth = 50;
			resources.ApplyResources(this.RightRadBraPulse, "RightRadBraPulse");
			this.RightRadBraPulse.Name = "RightRadBraPulse";
			this.RightRadBraPulse.NumStates = 0;
			this.RightRadBraPulse.State = 0;
			this.RightRadBraPulse.TimerDelay = 200;
			// 
			// CentralPulse
			// 
			this.CentralPulse.AllowToggle = true;
			this.CentralPulse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(220)))));
			this.CentralPulse.Behaviour = OpenSaveLibrary.Behaviours.MultiStates;
			this.CentralPulse.ButtonSize = new System.Drawing.Size(16, 16);
			this.CentralPulse.CloseOnPopupSelect = true;
			this.CentralPulse.DescriptionText = "";
			this.CentralPulse.ItemWidth = 50;
			resources.ApplyResources(this.CentralPulse, "CentralPulse");
			this.CentralPulse.Name = "CentralPulse";
			this.CentralPulse.NumStates = 0;
			this.CentralPulse.State = 0;
			this.CentralPulse.TimerDelay = 200;
			// 
			// LPedPulse
			// 
			this.LPedPulse.AllowToggle = true;
			this.LPedPulse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(220)))));
			this.LPedPulse.Behaviour = OpenSaveLibrary.Behaviours.MultiStates;
			this.LPedPulse.ButtonSize = new System.Drawing.Size(16, 16);
			this.LPedPulse.CloseOnPopupSelect = true;
			this.LPedPulse.DescriptionText = "";
			this.LPedPulse.ItemWidth = 50;
			resources.ApplyResources(this.LPedPulse, "LPedPulse");
			this.LPedPulse.Name = "LPedPulse";
			this.LPedPulse.NumStates = 0;
			this.LPedPulse.State = 0;
			this.LPedPulse.TimerDelay = 200;
			// 
			// RPedPulse
			// 
			this.RPedPulse.AllowToggle = true;
			this.RPedPulse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(220)))));
			this.RPedPulse.Behaviour = OpenSaveLibrary.Behaviours.MultiStates;
			this.RPedPulse.ButtonSize = new System.Drawing.Size(16, 16);
			this.RPedPulse.CloseOnPopupSelect = true;
			this.RPedPulse.DescriptionText = "";
			this.RPedPulse.ItemWidth = 50;
			resources.ApplyResources(this.RPedPulse, "RPedPulse");
			this.RPedPulse.Name = "RPedPulse";
			this.RPedPulse.NumStates = 0;
			this.RPedPulse.State = 0;
			this.RPedPulse.TimerDelay = 200;
			// 
			// LeftRadBraPulse
			// 
			this.LeftRadBraPulse.AllowToggle = true;
			this.LeftRadBraPulse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(220)))));
			this.LeftRadBraPulse.Behaviour = OpenSaveLibrary.Behaviours.MultiStates;
			this.LeftRadBraPulse.ButtonSize = new System.Drawing.Size(16, 16);
			this.LeftRadBraPulse.CloseOnPopupSelect = true;
			this.LeftRadBraPulse.DescriptionText = "";
			this.LeftRadBraPulse.ItemWidth = 50;
			resources.ApplyResources(this.LeftRadBraPulse, "LeftRadBraPulse");
			this.LeftRadBraPulse.Name = "LeftRadBraPulse";
			this.LeftRadBraPulse.NumStates = 0;
			this.LeftRadBraPulse.State = 0;
			this.LeftRadBraPulse.TimerDelay = 200;
			// 
			// PulseStrengthAction
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "PulseStrengthAction";
			this.contentPanel.ResumeLayout(false);
			this.bottomPanel.ResumeLayout(false);
			this.performWhenPanel.ResumeLayout(false);
			this.grpPerformWhen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
			this.OKCancelPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SimManBodyImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SimBabyBodyImage)).EndInit();
			this.ResumeLayout(false);

		}


		#endregion

		public override bool isEventType()	{ return false;}

		/// <summary>
		/// onCancel - restores the attributes saved by setAttributes.
		/// </summary>
		protected override void onCancel()
		{
			// theCancelAttributes holds the string captured by setAttributes when editing began.
			UnPackAttributes(theCancelAttributes);
		}
		public override void onExit()
		{
			base.onExit();
		}
		public void		dispose()
		{	
			base.Dispose();
		}

		/// <summary>
		/// Snapshot for onCancel. It must be taken before the user changes the buttons.
		/// </summary>
		public override void setAttributes()	
		{
			theCancelAttributes = getAttributes();
		}

		/// <summary>
		/// Reads only the first token, matching the "x;-;-;-" layout from getSimBabyAttributes. An
		/// empty string leaves the state unchanged, and an unknown word gives 3 (no change).
		/// </summary>
		private void unPackSimBabyAttributes(String attributes)
		{
			SupportClass.Tokenizer tok = new SupportClass.Tokenizer(attributes, ";");
			String val = "";

			if (tok.HasMoreTokens()) {
				val = tok.NextToken();
				PulStrength.State = PulseToNumeric(val);
			}
		}
		/// <summary>
		/// Token order is central, left radial, left pedal, right pedal, right radial, then
		/// carotid, the same order getSimManAttributes writes. A missing token leaves that button's
		/// state unchanged.
		/// </summary>
		private void unPackSimManAttributes(String attributes)
		{
			SupportClass.Tokenizer tok = new SupportClass.Tokenizer(attributes, ";");
			String val = "";

			if (tok.HasMoreTokens()) {
				val = tok.NextToken();
				// In VITALSIM the first token may be a plain state number or a pulse word. A token
				// that is not a number is read as a pulse word. The early return skips all
				// later tokens, so the other sites keep their current states.
				if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM) { // vitals sim
					try {
						CentralPulse.State = int.Parse(val);
					} catch (Exception) { CentralPulse.State = PulseToNumeric(val); }
					return;
				}else {
					CentralPulse.State = PulseToNumeric(val);
				}
			}
			if (tok.HasMoreTokens()) {
				val = tok.NextToken();
				LeftRadBraPulse.State = PulseToNumeric(val);
			}
			if (tok.HasMoreTokens()) {
				val = tok.NextToken();
				LPedPulse.State = PulseToNumeric(val);
			}
			if (tok.HasMoreTokens()) {
				val = tok.NextToken();
				RPedPulse.State = PulseToNumeric(val);
			}
			if (tok.HasMoreTokens()) {
                val = tok.NextToken();
                RightRadBraPulse.State = PulseToNumeric(val);
            }
            // Carotid is read only in these modes, matching the modes in which getSimManAttributes
            // appends it.
            if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR ||
                RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMMOM){ 
                if (tok.HasMoreTokens()) {
                    val = tok.NextToken();
                    carotid = PulseToNumeric(val);
                }
            }
		}
		
		public	override void UnPackAttributes(String attributes)	
		{
			// A null string becomes "" so that the tokenizer finds no tokens and no state changes.
			if (attributes == null)
				attributes = "";

			if (RuntimeModeController.IsSimManMode())
				unPackSimManAttributes(attributes);
			else
				unPackSimBabyAttributes(attributes);
		}

		/// <summary>
		/// Builds the title followed by one "§  label: value" part for each site not at 3, in the
		/// order left radial, right radial, central, left pedal, right pedal. For example, left
		/// radial weak with all others at 3 gives title + "§  " + left label + ": " + weak text.
		/// With every site at 3 the result is "". A state of 4 still adds the separator, but
		/// getPulseValueName returns "" for it.
		/// </summary>
		private String getSimManIdentification()
		{
			String retVal = Params.resTranslate("PulseStrengthActionText");
			bool allNoChangeSelected = true;
			if (LeftRadBraPulse.State != 3)
			{
				allNoChangeSelected = false;
				retVal += "§  " + getPulseValueName(LEFT_RADIAL_PULSE_TEXT, LeftRadBraPulse.State);
			}
			if (RightRadBraPulse.State != 3)
			{
				allNoChangeSelected = false;
				retVal += "§  " + getPulseValueName(RIGHT_RADIAL_PULSE_TEXT, RightRadBraPulse.State);
			}
			if (CentralPulse.State != 3)
			{
				allNoChangeSelected = false;
				retVal += "§  " + getPulseValueName(CENTRAL_PULSE_TEXT, CentralPulse.State);
			}
			if (LPedPulse.State != 3)
			{
				allNoChangeSelected = false;
				retVal += "§  " + getPulseValueName(LEFT_PEDAL_PULSE_TEXT, LPedPulse.State);
			}
			if (RPedPulse.State != 3)
			{
				allNoChangeSelected = false;
				retVal += "§  " + getPulseValueName(RIGHT_PEDAL_PULSE_TEXT, RPedPulse.State);
			}
			if (allNoChangeSelected)
			{
				retVal = "";
			}
			return retVal;
		}

		private String getSimBabyIdentification()
		{
			// "No change" gives an empty identification. Any other state gives the title directly
			// followed by getPulseValueName's text, with no separator.
			if (PulStrength.State == 3) return "";
			return Params.resTranslate("PulseStrengthActionText")  + getPulseValueName("", PulStrength.State);
		}
		
		public override String	getIdentification()	
		{
			if (RuntimeModeController.IsSimManMode())
				return getSimManIdentification();

			return getSimBabyIdentification();
		}

		/// <summary>
		/// Writes five words in a fixed order, then carotid in ALS, SIMJUNIOR and SIMMOM. For
		/// example, central normal, left radial weak, both pedals at 3 and right radial absent
		/// gives "good;weak;-;-;no". In ALS with carotid at 3, ";-" is added. Within this class
		/// carotid is set only by unpacking, so its value is carried through unchanged.
		/// </summary>
		private String getSimManAttributes()
		{
			int leftPedal = LPedPulse.State;
			int rightPedal = RPedPulse.State;
			String retVal = "";
			retVal += NumericToPulse(CentralPulse.State) + ";";
			retVal += NumericToPulse(LeftRadBraPulse.State) + ";";
			retVal += NumericToPulse(leftPedal) + ";";
			retVal += NumericToPulse(rightPedal) + ";";
			retVal += NumericToPulse(RightRadBraPulse.State);
			if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.ALS || RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMJUNIOR ||
				RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMMOM)
				retVal += ";" + NumericToPulse(carotid);
			return retVal;
		}

		private String getSimBabyAttributes()
		{
			String retVal = "";
			// Pads to four fields with "-"; unPackSimBabyAttributes reads only the first. State 0
			// gives "good;-;-;-", and state 3 gives "-;-;-;-".
			retVal += NumericToPulse(PulStrength.State) +  ";-;-;-";
			return retVal;
		}
		
		public override String	getAttributes()	
		{			
			if (RuntimeModeController.IsSimManMode())
				return getSimManAttributes();
				
			return getSimBabyAttributes();
		}

		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{
			
			// In SimBaby mode at most one response is written, and the method returns before any
			// per-site output. If the state is "no change", nothing is written.
			if (RuntimeModeController.IsSimBabyMode() && PulStrength.State != 3) //Different than DONT CHANGE
			{
				// In running mode SIMBABY, the pulse word is written under the carotid response
				// id. In other SimBaby-mode runs, a boolean absent flag is written instead.
				Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse = Unified.getSingleValueResponse(responseGroup);
				String PulseString = "";
				if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY)
				{
					if (PulStrength.State == 0)
					{
						PulseString = Unified.toUnifiedString(PulseEnum.Normal);
					}
					if (PulStrength.State == 1)
					{
						PulseString = Unified.toUnifiedString(PulseEnum.Weak);
					}
					if (PulStrength.State == 2)
					{
						PulseString = Unified.toUnifiedString(PulseEnum.Absent);
					}

					singleResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_Carotid_Pulse);
				}
				else
				{
					// The boolean is true only for absent (state 2); normal and weak both give
					// false.
					if (PulStrength.State == 0)
					{
						PulseString = Unified.toUnifiedString(false);
					}
					if (PulStrength.State == 1)
					{
						PulseString = Unified.toUnifiedString(false);
					}
					if (PulStrength.State == 2)
					{
						PulseString = Unified.toUnifiedString(true);
					}
					singleResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimBaby_Simple_Absent_Pulse);
				}
				singleResponse.NewValue = PulseString;
				return;
			}
			// In SimBaby mode with state 3 nothing has been written yet. The method still returns
			// here, so the site and carotid sections below run only outside SimBaby mode.
			if (RuntimeModeController.IsSimBabyMode()) return;

			// PulseString stays "" for state 4, because only 0–2 are mapped for the central site.
			if (CentralPulse.State != 3)
			{
				String PulseString = "";
				if (CentralPulse.State == 0)
				{
					PulseString = Unified.toUnifiedString(PulseEnum.Normal);
				}
				if (CentralPulse.State == 1)
				{
					PulseString = Unified.toUnifiedString(PulseEnum.Weak);
				}
				if (CentralPulse.State == 2)
				{
					PulseString =Unified.toUnifiedString(PulseEnum.Absent);
				}

				// Traced through the nested checks, VITALSIM writes a carotid-id response and
				// SIMBABY writes none. Every other mode writes one in the else branch.
				if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM ||
					RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY)
				{
					if (RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMMOM
						|| ScenEdit.Get().Was3GScenario) //no central pulse for simmom 4g yet.
					{
						if(RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMBABY &&
							RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMNEWB   )
						{
							Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse = Unified.getSingleValueResponse(responseGroup);
							singleResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_Carotid_Pulse);
							singleResponse.NewValue = PulseString;
						}
					}
				}
				else
				{
					Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse = Unified.getSingleValueResponse(responseGroup);
					singleResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_Carotid_Pulse);
					singleResponse.NewValue = PulseString;
				}
			}
			// Unlike the central site, state 4 maps to Strong here. The plain left radial id is
			// always written, and a second response with the 3G id follows when the scenario was
			// 3G.
			if (LeftRadBraPulse.State != 3)
			{
				String PulseString = "";
				if (LeftRadBraPulse.State == 4)
				{
					PulseString = Unified.toUnifiedString(PulseEnum.Strong);
				}

				if (LeftRadBraPulse.State == 0)
				{
					PulseString = Unified.toUnifiedString(PulseEnum.Normal);
				}
				if (LeftRadBraPulse.State == 1)
				{
					PulseString = Unified.toUnifiedString(PulseEnum.Weak);
				}
				if (LeftRadBraPulse.State == 2)
				{
					PulseString =Unified.toUnifiedString(PulseEnum.Absent);
				}
				
				Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse = Unified.getSingleValueResponse(responseGroup);
				singleResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_Left_Radial_Pulse);
				singleResponse.NewValue = PulseString;

				if (ScenEdit.Get().Was3GScenario)
				{
					Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse_3G = Unified.getSingleValueResponse(responseGroup);
					singleResponse_3G.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_3G_Left_Radial_Abnormal_Pulse);
					singleResponse_3G.NewValue = PulseString;
				}


			}
			// The response is obtained before its value is set. For state 4 no branch matches, so
			// this code does not assign NewValue.
			if (LPedPulse.State != 3)
			{
				Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse = Unified.getSingleValueResponse(responseGroup);
				singleResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_Left_Pedal_Pulse);
				
				if (LPedPulse.State == 0)
				{
					singleResponse.NewValue = Unified.toUnifiedString(PulseEnum.Normal);
				}
				if (LPedPulse.State == 1)
				{
					singleResponse.NewValue = Unified.toUnifiedString(PulseEnum.Weak);
				}
				if (LPedPulse.State == 2)
				{
					singleResponse.NewValue = Unified.toUnifiedString(PulseEnum.Absent);
				}
			}
			if (RPedPulse.State != 3)
			{
				Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse = Unified.getSingleValueResponse(responseGroup);
				singleResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_Right_Pedal_Pulse);

				if (RPedPulse.State == 0)
				{
					singleResponse.NewValue = Unified.toUnifiedString(PulseEnum.Normal);				
				}
				if (RPedPulse.State == 1)
				{
					singleResponse.NewValue = Unified.toUnifiedString(PulseEnum.Weak);
				}
				if (RPedPulse.State == 2)
				{
					singleResponse.NewValue = Unified.toUnifiedString(PulseEnum.Absent);
				}
			}
			// Right radial is skipped in ALS and SIMJUNIOR, and in SIMMOM unless the scenario was
			// 3G. Only one response is written: the 3G id for 3G scenarios, the plain id
			// otherwise.
			if (RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.ALS &&
            RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMJUNIOR)
			{
				if (RuntimeModeController.GetRunningMode() != RuntimeModeController.RuntimeMode.SIMMOM ||
					ScenEdit.Get().Was3GScenario)
				{
					if (RightRadBraPulse.State != 3) 
					{
						String PulseString_3G = "";
						if (RightRadBraPulse.State == 4) 
						{
							PulseString_3G = Unified.toUnifiedString(PulseEnum.Strong);
						}

						if (RightRadBraPulse.State == 0) {
							PulseString_3G = Unified.toUnifiedString(PulseEnum.Normal);
						}
						if (RightRadBraPulse.State == 1) {
							PulseString_3G = Unified.toUnifiedString(PulseEnum.Weak);
						}
						if (RightRadBraPulse.State == 2) {
							PulseString_3G =Unified.toUnifiedString(PulseEnum.Absent);
						}

						if(!ScenEdit.Get().Was3GScenario)
						{
							Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse_3G = Unified.getSingleValueResponse(responseGroup);
							singleResponse_3G.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_Right_Radial_Pulse);
							singleResponse_3G.NewValue = PulseString_3G;
						}
						else 
						{
							Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse_3G = Unified.getSingleValueResponse(responseGroup);
							singleResponse_3G.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_3G_Right_Radial_Abnormal_Pulse);
							singleResponse_3G.NewValue = PulseString_3G;
						}
					}
				}
			}
			// Unified response for carotid pulse
			if (carotid != 3) 
			{
				String PulseString_Carotid = "";
				if (carotid == 4 ) 
				{
					PulseString_Carotid = Unified.toUnifiedString(PulseEnum.Strong);
				}
				if (carotid == 0) 
				{
					PulseString_Carotid = Unified.toUnifiedString(PulseEnum.Normal);
				}
				if (carotid == 1) 
				{
					PulseString_Carotid = Unified.toUnifiedString(PulseEnum.Weak);
				}
				if (carotid == 2) 
				{
					PulseString_Carotid =Unified.toUnifiedString(PulseEnum.Absent);
				}

				Zalrevel.ScenarioFileLib.SingleValueResponseType singleResponse_Carotid = Unified.getSingleValueResponse(responseGroup);
				singleResponse_Carotid.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SimMan_Carotid_Pulse);
				singleResponse_Carotid.NewValue = PulseString_Carotid;
			}
		}
		/// <summary>
		/// Inverse of NumericToPulse for 0, 1, 2 and 4. Any other text, including "-" and "", gives
		/// 3 (no change). For example, "strong" gives 4 and "good" gives 0.
		/// </summary>
		private int PulseToNumeric(String _abstractState)
		{
			switch (_abstractState)
			{
				case "good":
				{
					return 0;
				}
				case "weak":
				{
					return 1;
				}
				case "no":
				{
					return 2;
				}
				case "strong":
				{
					return 4;
				}
				default:
				{
					return 3;
				}
			}
		}
		/// <summary>
		/// 3, and any value not listed, becomes "-", which PulseToNumeric reads back as 3.
		/// </summary>
		private String NumericToPulse(int _numericValue)
		{
			switch (_numericValue)
			{
				case 0:
				{
					return "good";
				}
				case 1:
				{
					return "weak";
				}
				case 2:
				{
					return "no";
				}
				case 4:
				{
					return "strong";
				}
				default:
				{
					return "-";
				}
			}
		}

		/// <summary>
		/// Returns "&lt;site label&gt;: &lt;value text&gt;" for states 0–2. For 3, 4 or any other
		/// value it returns "", dropping the site label too.
		/// </summary>
		public String getPulseValueName(String _pulseName, int _numericValue)
		{
			String labelText = Params.resTranslate(_pulseName) + ": ";

			switch (_numericValue)
			{
				case 0:
				{
					return labelText + Params.resTranslate(NORM_TEXT);
				}
				case 1:
				{
					return labelText + Params.resTranslate(WEAK_TEXT);
				}
				case 2:
				{
					return labelText + Params.resTranslate(ABSENT_TEXT);
				}
				default:
				{
					return "";
				}
			}
		}
	}
}
