/*
 * Lets the user pick one of six prebuilt monitor layouts, assign parameters to its fields, and
 * move parameters between an available list and an unavailable list. It also sets each field's
 * initial state and saves or loads the whole setup as newline-separated, tab-delimited tag text.
 * The layout toggle buttons all route to OnToggleButtonClicked, which calls ShowLayoutPanel to
 * swap one prebuilt layout object into MonitorLayoutPanel. SelectedLayout and its LastClickedLabel
 * are the shared state that the list, radio button and combo handlers edit. Load reads the first
 * line to choose the layout, passes the rest to that layout, then reads the dialog's own tags;
 * Store writes the layout's text followed by the same tags, which files and sendDataToApp carry
 * onward.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

using GraphicControls;

namespace SimMan
{
	/// <summary>
	/// Summary description for MonitorSelection.
	/// </summary>
	public class MonitorSelection : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both native entry points use the Cdecl convention. Their string arguments are marshalled
		/// as single-byte ANSI (LPStr) strings, and the receiver and sender window handles travel
		/// as 32-bit ints.
		/// </summary>
		private const string WmCpyDta = "WmCpyDta.dll";
		[DllImport(WmCpyDta, CallingConvention = CallingConvention.Cdecl)] private static extern int WmCpyDta_SendMessage_sTagData(int hReceiver, int hSender, [MarshalAs(UnmanagedType.LPStr)] String _strTag, [MarshalAs(UnmanagedType.LPStr)] String _strData);
		[DllImport(WmCpyDta, CallingConvention = CallingConvention.Cdecl)] private static extern void WmCpyDta_SetEncrypt(char c);

		#region UI Elements

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// The unavailable items are kept in three lists split by field type (numeric, waveform,
		/// numeric-waveform) because Load, Store and the arrow buttons look items up and write tags
		/// per type. The moveUnavailable methods pull these MonitorItem objects out of itemListBox
		/// into unavailableListBox.
		/// </summary>
		public System.Collections.ArrayList unavailableNumericItems;
		public System.Collections.ArrayList unavailableWaveformItems;
		public System.Collections.ArrayList unavailableNumericWaveformItems;
		private System.Windows.Forms.TextBox selectedLayoutLabel;
		private System.Windows.Forms.Label selectedLayoutNameLabel;
		private System.Windows.Forms.Button selectParameterButton;
		private System.Windows.Forms.PictureBox helpPictureBox;
		private System.Windows.Forms.Label availableLabel;
		private System.Windows.Forms.Label unavailableLabel;
		private System.Windows.Forms.CheckBox ctgConnectedAtStart;
		private System.Windows.Forms.CheckBox ctgShowFhrNumeric;
		private System.Windows.Forms.GroupBox EFMGroup;
		private System.Windows.Forms.Panel manualOrAutoPanel;
		private System.Windows.Forms.ComboBox automaticIntervalCombo;
		private System.Windows.Forms.Label automaticIntervalLabel;
		private System.Windows.Forms.ComboBox manualOrAutoCombo;
		private System.Windows.Forms.Label manualOrAutoLabel;
		private System.Windows.Forms.Label efmToggleInfo;
		private System.Windows.Forms.Label defibLayoutLabel;
		private GraphicControls.GraphicToggleButton defibLayoutToggleButton;
		private System.Windows.Forms.Label aedLayoutLabel;
		private GraphicControls.GraphicToggleButton aedLayoutTogglebutton;
		private System.Windows.Forms.GroupBox defibGroupBox;
		private System.Windows.Forms.ComboBox defibModeCombo;
		private System.Windows.Forms.Label defibModeLabel;
		private System.Windows.Forms.Panel MonitorSelectionPanel;
		private System.Windows.Forms.Panel MonitorLayoutPanel;
		private GraphicControls.GraphicToggleButton graphicToggleButton1;
		private GraphicControls.GraphicToggleButton graphicToggleButton2;
		private GraphicControls.GraphicToggleButton graphicToggleButton3;
		private System.Windows.Forms.Panel panel1;
		private GraphicControls.GraphicToggleButton graphicToggleButton4;
		// Required designer variable.
		private System.ComponentModel.Container components = null;
		#endregion UI Elements
		// The currently selected monitor layout
		private MonitorLayoutPanel _selectedLayout;
		/// <summary>
		/// ShowLayoutPanel sets this, and every handler that edits a field goes through this
		/// layout's LastClickedLabel. It stays null only until the constructor's first
		/// ShowLayoutPanel call.
		/// </summary>
		public MonitorLayoutPanel SelectedLayout { get { return _selectedLayout; } set { _selectedLayout = value; } }


		// The monitor layouts will all be subLayouts of the MonitorLayoutPanel, and we will display
		// one of them at a time. No sense creating them each time, so create them all when this
		// dialog is first created, and then merely swap them for the correct layout.
		private Waveform5Layout wave5Layout;
		private Waveform4Layout wave4Layout;
		private Waveform3Layout wave3Layout;
		private BigNumLayout bigNumLayout;
		private WaveformDefibLayout defibLayout;
		private WaveformAEDLayout aedLayout;

		// Since all the buttons are identical, we will use the same event handler for each.
		// Put it in a member variable so that we can remove the handler if needed. We need to
		// remove the handler when we are simply making sure the toggle is pressed down.
		private System.EventHandler toggleHandler;

		private System.Windows.Forms.ListBox itemListBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.Button openLayout;
		private System.Windows.Forms.Button saveLayout;
		private System.Windows.Forms.GroupBox stateGroupBox;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ListBox unavailableListBox;
		private System.Windows.Forms.Button button3;
		/* This member is used to keep track of the currently pressed down button */
		private GraphicToggleButton toolPressedDown;
		/// <summary>
		/// Holds the target window handle as decimal text. sendDataToApp treats an empty string as
		/// "0" and sends nothing for a zero handle.
		/// </summary>
		public string strSimManHandle = "";
		/// <summary>
		/// This is a relative path. Path.GetFullPath resolves it against the process's current
		/// directory each time a file dialog opens, and the dialog starts there only if that folder
		/// exists.
		/// </summary>
		public string layoutFolder = @"..\profiles\";
		/// <summary>
		/// When this is non-empty, apply_Click also writes the stored layout text to this path
		/// before sending it.
		/// </summary>
		public string tmpLayoutFile = "";
		public static string DefaultMonitorDescription = "5 Waveforms Layout";
		
		/// <summary>
		/// Returns the text box contents, which Load and the open and save handlers overwrite with
		/// a LAYOUT_NAME value or a file's base name.
		/// </summary>
		public string getSelectedLayoutName(){return selectedLayoutLabel.Text;}

		public MonitorSelection()
		{
			// The designer controls must exist before the EFM visibility flags, toggle handlers
			// and translated texts below are applied to them.
			this.InitializeComponent();

			// Part of EFM Link -- 
			// Show and enable the EFM/CTG options only in SimMom mode ("Monit" legacy term where sometimes CTG was embedded)
			if( RuntimeModeController.IsSimMomMode() ) {
				EFMGroup.Visible = true;
				ctgConnectedAtStart.Visible = true;
				ctgShowFhrNumeric.Visible=true; 
			}

			unavailableNumericItems = new ArrayList();
			unavailableWaveformItems = new ArrayList();
			unavailableNumericWaveformItems = new ArrayList();

			wave5Layout = new Waveform5Layout(this);
			wave4Layout = new Waveform4Layout(this);
			wave3Layout = new Waveform3Layout(this);
			bigNumLayout = new BigNumLayout(this);
			defibLayout = new WaveformDefibLayout(this);
			// aedLayout must exist before TranslateGUIstrings runs. Setting
			// defibModeCombo.SelectedIndex there raises defibModeCombo_SelectedIndexChanged, which
			// calls aedLayout.SetECGVisibility.
			aedLayout = new WaveformAEDLayout(this);
			toggleHandler = new EventHandler(this.OnToggleButtonClicked);
			// All six buttons share one handler, which picks the layout by comparing the sender.
			// Any button it does not match falls through to the big numeric layout.
			graphicToggleButton1.Toggled += toggleHandler;
			graphicToggleButton2.Toggled += toggleHandler;
			graphicToggleButton3.Toggled += toggleHandler;
			graphicToggleButton4.Toggled += toggleHandler;
			defibLayoutToggleButton.Toggled += toggleHandler;
			aedLayoutTogglebutton.Toggled += toggleHandler;

			// We want our toggle buttons to behave as radio buttons. Trap KeyDown events and
			// simulate a new button being pressed.
			this.graphicToggleButton1.KeyDown += new KeyEventHandler(this.graphicToggleButton_KeyDown);
			this.graphicToggleButton2.KeyDown += new KeyEventHandler(this.graphicToggleButton_KeyDown);
			this.graphicToggleButton3.KeyDown += new KeyEventHandler(this.graphicToggleButton_KeyDown);
			this.graphicToggleButton4.KeyDown += new KeyEventHandler(this.graphicToggleButton_KeyDown);
			this.defibLayoutToggleButton.KeyDown += new KeyEventHandler(this.graphicToggleButton_KeyDown);
			this.aedLayoutTogglebutton.KeyDown += new KeyEventHandler(this.graphicToggleButton_KeyDown);

			// Show the 5-waveform layout initially
			graphicToggleButton1.Active = true;

			TranslateGUIstrings();
			// ShowLayoutPanel is called directly, so SelectedLayout is set before the constructor
			// returns, whatever the Active setter above does.
			ShowLayoutPanel(wave5Layout);
			// No field has been chosen yet, so the initial-state radio buttons stay disabled until
			// OnItemSelectionChanged enables them.
			enableRadioButtons(false);

			helpPictureBox.Visible=false;
			// Handling F1 press as well for DotNet implementation has been used by Structured Scenario. 
			// Hence, hooking the handler again to OnKeyDown
			this.KeyDown += new KeyEventHandler(this.OnKeyDown);
			// With KeyPreview on, the form's OnKeyDown sees F1 before the focused control does, so
			// help opens whichever control has focus.
			this.KeyPreview = true;
            // Focus is moved only once the form is shown, because a control on a form that is not
            // yet visible cannot take focus.
            this.Shown += new EventHandler(MonitorSelection_Shown);
		}

        private void MonitorSelection_Shown(object sender, EventArgs e)
        {
            // toolPressedDown stays null until OnToggleButtonClicked has accepted a button press.
            if (toolPressedDown != null) toolPressedDown.Focus();
        }

		/// <summary>
		/// This property is write-only. The constructor hides the icon, so callers set it to true
		/// to show it; clicking the icon and pressing F1 both call ScenEdit.ShowHelp.
		/// </summary>
		public bool EnableHelpIcon
		{
			set
			{
				this.helpPictureBox.Visible = value;
			}
		}

		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) 
		{
			if (e.KeyCode == System.Windows.Forms.Keys.F1)
			{
				// Marking the key handled stops F1 from also reaching the focused control's own
				// KeyDown handling.
				ScenEdit.ShowHelp();
                e.Handled = true;
			}
		}

		/// <summary>
		/// The key code is not checked, so any key pressed on a focused toggle button selects that
		/// button's layout. Setting Active and then calling the click handler directly makes the
		/// keyboard path match a mouse toggle.
		/// </summary>
		private void graphicToggleButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) 
		{
			// Simulate a button press and handle it
			((GraphicControls.GraphicToggleButton)sender).Active = true;
			// Set up the event info properly
			System.EventArgs eventArgs = new System.EventArgs();
			this.OnToggleButtonClicked(sender, eventArgs);
		}


		/// <summary>
		/// Sends a string to the SimMan app via 
		/// WmCpyDta and a LabVIEW DLL;
		/// SimMan must be listening for the tag "Layout"
		/// </summary>
		public void sendHandleToSimMan()
		{
			
			// The text is "DialogHandle" followed by the window handle in decimal, for example
			// "DialogHandle1234" for handle 1234. Reading Handle creates the window handle if it
			// does not exist yet.
			string strData = "DialogHandle";
			
			strData += this.Handle.ToString();

			sendDataToApp(strData);
		}

		/// <summary>
		/// When not called by SimMan, hides the Apply button and moves the OK button into its place.
		/// </summary>
		public void setLayoutMode(bool calledBySimMan)
		{
			// With false, OK moves to Apply's X position (550 in the designer) so the button row
			// has no gap, and apply_Click can no longer be reached through the UI.
			if (calledBySimMan == false)
			{
				// Called in ScenEdit  since simman = false.  Remove apply and move OK Btn over
				int location = this.applyButton.Location.X;
				this.applyButton.Hide();
				this.OKButton.Location = new System.Drawing.Point(location, this.OKButton.Location.Y);
			}
		}


		/// <summary>
		/// Reset our layout to factory defaults
		/// </summary>
		public void ResetToDefaults() 
		{
			// Resets all six layouts, not just the one on screen, so switching layouts afterwards
			// also shows defaults. button3_Click, by contrast, resets only SelectedLayout.
			wave3Layout.ResetToDefaults();
			wave4Layout.ResetToDefaults();
			wave5Layout.ResetToDefaults();
			bigNumLayout.ResetToDefaults();
			defibLayout.ResetToDefaults();
			aedLayout.ResetToDefaults();
		}

	#region Component Designer generated code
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

		public void ShowInitialStateIdle(bool show)
		{
			// This hides Idle rather than disabling it. enableIdleButton and disableOffButton
			// change only Enabled, so the visibility set here stays.
			radioButton3.Visible = show;
		}

		/// <summary>
		/// Actually display the given specific monitor layout into the monitor layout sub-area
		/// of this dialog.
		/// For now, only one layout at a time is displayed. We may wish to change that in the future.
		/// </summary>
		private void ShowLayoutPanel(MonitorLayoutPanel panel) 
		{
			// Within this class the defib group is only ever hidden, here on every layout switch
			// and resize.
			defibGroupBox.Visible = false;

			// Clear the old layout panel (if any)
			if ((SelectedLayout != null) && MonitorLayoutPanel.Contains(SelectedLayout)) 
			{
				MonitorLayoutPanel.Controls.Remove(SelectedLayout);
			}

			// Both list boxes are emptied on every switch and every resize, so their contents must
			// be put back afterwards through the fill and moveUnavailable methods.
			ClearList();

			// Center the specific layout panel within our subArea panel
			int xl = MonitorSelectionPanel.Right, xr = MonitorLayoutPanel.Right - itemListBox.Width - 16;
			int yt = 0, yb =  panel1.Top; 
			int x = ((xr - xl)-panel.Width)   / 2;
			int y = ((yb - yt)-panel.Height) / 2;
			panel.Location = new System.Drawing.Point(x, y);
			// Puts the layout next in tab order after the layout name text box.
			panel.TabIndex = selectedLayoutLabel.TabIndex + 1;

			// Display the new monitor layout panel
			SelectedLayout = panel;
			MonitorLayoutPanel.Controls.Add(SelectedLayout);

			SelectedLayout.Show();
			// Invalidate(true) repaints the host panel and all its children, and Update makes the
			// new layout paint at once instead of waiting for the message queue.
			MonitorLayoutPanel.Invalidate(true);
			SelectedLayout.Update();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorSelection));
			this.MonitorSelectionPanel = new System.Windows.Forms.Panel();
			this.aedLayoutLabel = new System.Windows.Forms.Label();
			this.aedLayoutTogglebutton = new GraphicControls.GraphicToggleButton();
			this.defibLayoutLabel = new System.Windows.Forms.Label();
			this.defibLayoutToggleButton = new GraphicControls.GraphicToggleButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.graphicToggleButton4 = new GraphicControls.GraphicToggleButton();
			this.graphicToggleButton3 = new GraphicControls.GraphicToggleButton();
			this.graphicToggleButton2 = new GraphicControls.GraphicToggleButton();
			this.graphicToggleButton1 = new GraphicControls.GraphicToggleButton();
			this.MonitorLayoutPanel = new System.Windows.Forms.Panel();
			this.defibGroupBox = new System.Windows.Forms.GroupBox();
			this.defibModeCombo = new System.Windows.Forms.ComboBox();
			this.defibModeLabel = new System.Windows.Forms.Label();
			this.EFMGroup = new System.Windows.Forms.GroupBox();
			this.efmToggleInfo = new System.Windows.Forms.Label();
			this.ctgShowFhrNumeric = new System.Windows.Forms.CheckBox();
			this.ctgConnectedAtStart = new System.Windows.Forms.CheckBox();
			this.unavailableLabel = new System.Windows.Forms.Label();
			this.unavailableListBox = new System.Windows.Forms.ListBox();
			this.availableLabel = new System.Windows.Forms.Label();
			this.selectParameterButton = new System.Windows.Forms.Button();
			this.helpPictureBox = new System.Windows.Forms.PictureBox();
			this.itemListBox = new System.Windows.Forms.ListBox();
			this.selectedLayoutNameLabel = new System.Windows.Forms.Label();
			this.selectedLayoutLabel = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.stateGroupBox = new System.Windows.Forms.GroupBox();
			this.manualOrAutoPanel = new System.Windows.Forms.Panel();
			this.automaticIntervalCombo = new System.Windows.Forms.ComboBox();
			this.automaticIntervalLabel = new System.Windows.Forms.Label();
			this.manualOrAutoCombo = new System.Windows.Forms.ComboBox();
			this.manualOrAutoLabel = new System.Windows.Forms.Label();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button3 = new System.Windows.Forms.Button();
			this.applyButton = new System.Windows.Forms.Button();
			this.saveLayout = new System.Windows.Forms.Button();
			this.openLayout = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.MonitorSelectionPanel.SuspendLayout();
			this.MonitorLayoutPanel.SuspendLayout();
			this.defibGroupBox.SuspendLayout();
			this.EFMGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.helpPictureBox)).BeginInit();
			this.stateGroupBox.SuspendLayout();
			this.manualOrAutoPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// MonitorSelectionPanel
			// 
			this.MonitorSelectionPanel.AutoScroll = true;
			this.MonitorSelectionPanel.BackColor = System.Drawing.Color.Transparent;
			this.MonitorSelectionPanel.Controls.Add(this.aedLayoutLabel);
			this.MonitorSelectionPanel.Controls.Add(this.aedLayoutTogglebutton);
			this.MonitorSelectionPanel.Controls.Add(this.defibLayoutLabel);
			this.MonitorSelectionPanel.Controls.Add(this.defibLayoutToggleButton);
			this.MonitorSelectionPanel.Controls.Add(this.label1);
			this.MonitorSelectionPanel.Controls.Add(this.label4);
			this.MonitorSelectionPanel.Controls.Add(this.label3);
			this.MonitorSelectionPanel.Controls.Add(this.label2);
			this.MonitorSelectionPanel.Controls.Add(this.graphicToggleButton4);
			this.MonitorSelectionPanel.Controls.Add(this.graphicToggleButton3);
			this.MonitorSelectionPanel.Controls.Add(this.graphicToggleButton2);
			this.MonitorSelectionPanel.Controls.Add(this.graphicToggleButton1);
			this.MonitorSelectionPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.MonitorSelectionPanel.Location = new System.Drawing.Point(0, 0);
			this.MonitorSelectionPanel.Name = "MonitorSelectionPanel";
			this.MonitorSelectionPanel.Size = new System.Drawing.Size(140, 598);
			this.MonitorSelectionPanel.TabIndex = 0;
			// 
			// aedLayoutLabel
			// 
			this.aedLayoutLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.aedLayoutLabel.Location = new System.Drawing.Point(-4, 554);
			this.aedLayoutLabel.Name = "aedLayoutLabel";
			this.aedLayoutLabel.Size = new System.Drawing.Size(134, 40);
			this.aedLayoutLabel.TabIndex = 7;
			this.aedLayoutLabel.Text = "<AED Layout>";
			this.aedLayoutLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// aedLayoutTogglebutton
			// 
			this.aedLayoutTogglebutton.Location = new System.Drawing.Point(16, 495);
			this.aedLayoutTogglebutton.Name = "aedLayoutTogglebutton";
			this.aedLayoutTogglebutton.NormalImage = ((System.Drawing.Image)(resources.GetObject("aedLayoutTogglebutton.NormalImage")));
			this.aedLayoutTogglebutton.OverImage = ((System.Drawing.Image)(resources.GetObject("aedLayoutTogglebutton.OverImage")));
			this.aedLayoutTogglebutton.PressedImage = ((System.Drawing.Image)(resources.GetObject("aedLayoutTogglebutton.PressedImage")));
			this.aedLayoutTogglebutton.Size = new System.Drawing.Size(96, 56);
			this.aedLayoutTogglebutton.TabIndex = 6;
			// 
			// defibLayoutLabel
			// 
			this.defibLayoutLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.defibLayoutLabel.Location = new System.Drawing.Point(-4, 462);
			this.defibLayoutLabel.Name = "defibLayoutLabel";
			this.defibLayoutLabel.Size = new System.Drawing.Size(134, 40);
			this.defibLayoutLabel.TabIndex = 5;
			this.defibLayoutLabel.Text = "<Defib Layout>";
			this.defibLayoutLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// defibLayoutToggleButton
			// 
			this.defibLayoutToggleButton.Location = new System.Drawing.Point(16, 403);
			this.defibLayoutToggleButton.Name = "defibLayoutToggleButton";
			this.defibLayoutToggleButton.NormalImage = ((System.Drawing.Image)(resources.GetObject("defibLayoutToggleButton.NormalImage")));
			this.defibLayoutToggleButton.OverImage = ((System.Drawing.Image)(resources.GetObject("defibLayoutToggleButton.OverImage")));
			this.defibLayoutToggleButton.PressedImage = ((System.Drawing.Image)(resources.GetObject("defibLayoutToggleButton.PressedImage")));
			this.defibLayoutToggleButton.Size = new System.Drawing.Size(96, 56);
			this.defibLayoutToggleButton.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(0, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(134, 40);
			this.label1.TabIndex = 0;
			this.label1.Text = "<5 Waveform Layout>";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(0, 369);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 40);
			this.label4.TabIndex = 0;
			this.label4.Text = "<Big Numeric Layout>";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(0, 270);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(134, 40);
			this.label3.TabIndex = 0;
			this.label3.Text = "<3 Waveform Layout>";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(3, 171);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(131, 40);
			this.label2.TabIndex = 0;
			this.label2.Text = "<4 Waveform Layout>";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// graphicToggleButton4
			// 
			this.graphicToggleButton4.Location = new System.Drawing.Point(16, 313);
			this.graphicToggleButton4.Name = "graphicToggleButton4";
			this.graphicToggleButton4.NormalImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton4.NormalImage")));
			this.graphicToggleButton4.OverImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton4.OverImage")));
			this.graphicToggleButton4.PressedImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton4.PressedImage")));
			this.graphicToggleButton4.Size = new System.Drawing.Size(96, 56);
			this.graphicToggleButton4.TabIndex = 3;
			// 
			// graphicToggleButton3
			// 
			this.graphicToggleButton3.Location = new System.Drawing.Point(16, 214);
			this.graphicToggleButton3.Name = "graphicToggleButton3";
			this.graphicToggleButton3.NormalImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton3.NormalImage")));
			this.graphicToggleButton3.OverImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton3.OverImage")));
			this.graphicToggleButton3.PressedImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton3.PressedImage")));
			this.graphicToggleButton3.Size = new System.Drawing.Size(96, 56);
			this.graphicToggleButton3.TabIndex = 2;
			// 
			// graphicToggleButton2
			// 
			this.graphicToggleButton2.Location = new System.Drawing.Point(16, 115);
			this.graphicToggleButton2.Name = "graphicToggleButton2";
			this.graphicToggleButton2.NormalImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton2.NormalImage")));
			this.graphicToggleButton2.OverImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton2.OverImage")));
			this.graphicToggleButton2.PressedImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton2.PressedImage")));
			this.graphicToggleButton2.Size = new System.Drawing.Size(96, 56);
			this.graphicToggleButton2.TabIndex = 1;
			// 
			// graphicToggleButton1
			// 
			this.graphicToggleButton1.Location = new System.Drawing.Point(16, 16);
			this.graphicToggleButton1.Name = "graphicToggleButton1";
			this.graphicToggleButton1.NormalImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton1.NormalImage")));
			this.graphicToggleButton1.OverImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton1.OverImage")));
			this.graphicToggleButton1.PressedImage = ((System.Drawing.Image)(resources.GetObject("graphicToggleButton1.PressedImage")));
			this.graphicToggleButton1.Size = new System.Drawing.Size(96, 56);
			this.graphicToggleButton1.TabIndex = 0;
			// 
			// MonitorLayoutPanel
			// 
			this.MonitorLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			this.MonitorLayoutPanel.Controls.Add(this.defibGroupBox);
			this.MonitorLayoutPanel.Controls.Add(this.EFMGroup);
			this.MonitorLayoutPanel.Controls.Add(this.unavailableLabel);
			this.MonitorLayoutPanel.Controls.Add(this.unavailableListBox);
			this.MonitorLayoutPanel.Controls.Add(this.availableLabel);
			this.MonitorLayoutPanel.Controls.Add(this.selectParameterButton);
			this.MonitorLayoutPanel.Controls.Add(this.helpPictureBox);
			this.MonitorLayoutPanel.Controls.Add(this.itemListBox);
			this.MonitorLayoutPanel.Controls.Add(this.selectedLayoutNameLabel);
			this.MonitorLayoutPanel.Controls.Add(this.selectedLayoutLabel);
			this.MonitorLayoutPanel.Controls.Add(this.button2);
			this.MonitorLayoutPanel.Controls.Add(this.button1);
			this.MonitorLayoutPanel.Controls.Add(this.stateGroupBox);
			this.MonitorLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MonitorLayoutPanel.Location = new System.Drawing.Point(140, 0);
			this.MonitorLayoutPanel.Name = "MonitorLayoutPanel";
			this.MonitorLayoutPanel.Size = new System.Drawing.Size(733, 598);
			this.MonitorLayoutPanel.TabIndex = 1;
			this.MonitorLayoutPanel.Resize += new System.EventHandler(this.MonitorLayoutPanel_Resize);
			// 
			// defibGroupBox
			// 
			this.defibGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.defibGroupBox.Controls.Add(this.defibModeCombo);
			this.defibGroupBox.Controls.Add(this.defibModeLabel);
			this.defibGroupBox.Location = new System.Drawing.Point(312, 430);
			this.defibGroupBox.Name = "defibGroupBox";
			this.defibGroupBox.Size = new System.Drawing.Size(236, 103);
			this.defibGroupBox.TabIndex = 24;
			this.defibGroupBox.TabStop = false;
			this.defibGroupBox.Text = "<Defib settings>";
			this.defibGroupBox.Visible = false;
			// 
			// defibModeCombo
			// 
			this.defibModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.defibModeCombo.Font = new System.Drawing.Font("Segoe UI", 8F);
			this.defibModeCombo.FormattingEnabled = true;
			this.defibModeCombo.ItemHeight = 13;
			this.defibModeCombo.Location = new System.Drawing.Point(100, 18);
			this.defibModeCombo.Name = "defibModeCombo";
			this.defibModeCombo.Size = new System.Drawing.Size(130, 21);
			this.defibModeCombo.TabIndex = 3;
			this.defibModeCombo.SelectedIndexChanged += new System.EventHandler(this.defibModeCombo_SelectedIndexChanged);
			// 
			// defibModeLabel
			// 
			this.defibModeLabel.AutoSize = true;
			this.defibModeLabel.Location = new System.Drawing.Point(7, 20);
			this.defibModeLabel.Name = "defibModeLabel";
			this.defibModeLabel.Size = new System.Drawing.Size(54, 15);
			this.defibModeLabel.TabIndex = 2;
			this.defibModeLabel.Text = "<mode>";
			// 
			// EFMGroup
			// 
			this.EFMGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.EFMGroup.Controls.Add(this.efmToggleInfo);
			this.EFMGroup.Controls.Add(this.ctgShowFhrNumeric);
			this.EFMGroup.Controls.Add(this.ctgConnectedAtStart);
			this.EFMGroup.Location = new System.Drawing.Point(309, 430);
			this.EFMGroup.Name = "EFMGroup";
			this.EFMGroup.Size = new System.Drawing.Size(236, 103);
			this.EFMGroup.TabIndex = 22;
			this.EFMGroup.TabStop = false;
			this.EFMGroup.Text = "<EFM settings>";
			this.EFMGroup.Visible = false;
			// 
			// efmToggleInfo
			// 
			this.efmToggleInfo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.efmToggleInfo.Location = new System.Drawing.Point(13, 56);
			this.efmToggleInfo.Name = "efmToggleInfo";
			this.efmToggleInfo.Size = new System.Drawing.Size(217, 32);
			this.efmToggleInfo.TabIndex = 22;
			this.efmToggleInfo.Text = "<efmToggleInfo>";
			// 
			// ctgShowFhrNumeric
			// 
			this.ctgShowFhrNumeric.AutoSize = true;
			this.ctgShowFhrNumeric.Location = new System.Drawing.Point(16, 20);
			this.ctgShowFhrNumeric.Name = "ctgShowFhrNumeric";
			this.ctgShowFhrNumeric.Size = new System.Drawing.Size(127, 19);
			this.ctgShowFhrNumeric.TabIndex = 21;
			this.ctgShowFhrNumeric.Text = "Show FHR numeric";
			this.ctgShowFhrNumeric.Visible = false;
			// 
			// ctgConnectedAtStart
			// 
			this.ctgConnectedAtStart.AutoSize = true;
			this.ctgConnectedAtStart.Location = new System.Drawing.Point(16, 37);
			this.ctgConnectedAtStart.Name = "ctgConnectedAtStart";
			this.ctgConnectedAtStart.Size = new System.Drawing.Size(136, 19);
			this.ctgConnectedAtStart.TabIndex = 21;
			this.ctgConnectedAtStart.Text = "Connect EFM at start";
			this.ctgConnectedAtStart.Visible = false;
			// 
			// unavailableLabel
			// 
			this.unavailableLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.unavailableLabel.AutoSize = true;
			this.unavailableLabel.Location = new System.Drawing.Point(568, 329);
			this.unavailableLabel.Name = "unavailableLabel";
			this.unavailableLabel.Size = new System.Drawing.Size(146, 15);
			this.unavailableLabel.TabIndex = 20;
			this.unavailableLabel.Text = "<Unavailable parameters>";
			// 
			// unavailableListBox
			// 
			this.unavailableListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.unavailableListBox.ColumnWidth = 140;
			this.unavailableListBox.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.unavailableListBox.ItemHeight = 15;
			this.unavailableListBox.Location = new System.Drawing.Point(571, 349);
			this.unavailableListBox.Name = "unavailableListBox";
			this.unavailableListBox.Size = new System.Drawing.Size(152, 184);
			this.unavailableListBox.Sorted = true;
			this.unavailableListBox.TabIndex = 0;
			// 
			// availableLabel
			// 
			this.availableLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.availableLabel.AutoSize = true;
			this.availableLabel.Location = new System.Drawing.Point(568, 73);
			this.availableLabel.Name = "availableLabel";
			this.availableLabel.Size = new System.Drawing.Size(133, 15);
			this.availableLabel.TabIndex = 19;
			this.availableLabel.Text = "<Available parameters>";
			// 
			// selectParameterButton
			// 
			this.selectParameterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selectParameterButton.BackColor = System.Drawing.SystemColors.Control;
			this.selectParameterButton.Location = new System.Drawing.Point(571, 238);
			this.selectParameterButton.Name = "selectParameterButton";
			this.selectParameterButton.Size = new System.Drawing.Size(152, 23);
			this.selectParameterButton.TabIndex = 1;
			this.selectParameterButton.Text = "<select parameter>";
			this.selectParameterButton.UseVisualStyleBackColor = true;
			this.selectParameterButton.Click += new System.EventHandler(this.OnItemSelectionChanged);
			// 
			// helpPictureBox
			// 
			this.helpPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.helpPictureBox.BackColor = System.Drawing.Color.Transparent;
			this.helpPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.helpPictureBox.Image = global::SimMan.Properties.Resources.Help;
			this.helpPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.helpPictureBox.InitialImage = null;
			this.helpPictureBox.Location = new System.Drawing.Point(706, 7);
			this.helpPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpPictureBox.Name = "helpPictureBox";
			this.helpPictureBox.Size = new System.Drawing.Size(16, 16);
			this.helpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.helpPictureBox.TabIndex = 17;
			this.helpPictureBox.TabStop = false;
			this.helpPictureBox.Click += new System.EventHandler(this.helpPictureBox_Click);
			// 
			// itemListBox
			// 
			this.itemListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.itemListBox.ColumnWidth = 140;
			this.itemListBox.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.itemListBox.ItemHeight = 15;
			this.itemListBox.Location = new System.Drawing.Point(571, 93);
			this.itemListBox.Name = "itemListBox";
			this.itemListBox.Size = new System.Drawing.Size(152, 139);
			this.itemListBox.Sorted = true;
			this.itemListBox.TabIndex = 0;
			this.itemListBox.DoubleClick += new System.EventHandler(this.OnItemSelectionChanged);
			// 
			// selectedLayoutNameLabel
			// 
			this.selectedLayoutNameLabel.Location = new System.Drawing.Point(16, 8);
			this.selectedLayoutNameLabel.Name = "selectedLayoutNameLabel";
			this.selectedLayoutNameLabel.Size = new System.Drawing.Size(660, 20);
			this.selectedLayoutNameLabel.TabIndex = 0;
			this.selectedLayoutNameLabel.Text = "<Layout name>";
			this.selectedLayoutNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// selectedLayoutLabel
			// 
			this.selectedLayoutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.selectedLayoutLabel.BackColor = System.Drawing.Color.White;
			this.selectedLayoutLabel.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.selectedLayoutLabel.Location = new System.Drawing.Point(12, 28);
			this.selectedLayoutLabel.Name = "selectedLayoutLabel";
			this.selectedLayoutLabel.Size = new System.Drawing.Size(711, 40);
			this.selectedLayoutLabel.TabIndex = 0;
			this.selectedLayoutLabel.Text = "<Default Layout Name>";
			this.selectedLayoutLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.Image = global::SimMan.Properties.Resources.arrow_up;
			this.button2.Location = new System.Drawing.Point(662, 273);
			this.button2.Margin = new System.Windows.Forms.Padding(0);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(40, 40);
			this.button2.TabIndex = 4;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.button1.Image = global::SimMan.Properties.Resources.arrow_down;
			this.button1.Location = new System.Drawing.Point(591, 273);
			this.button1.Margin = new System.Windows.Forms.Padding(0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(40, 40);
			this.button1.TabIndex = 3;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// stateGroupBox
			// 
			this.stateGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.stateGroupBox.Controls.Add(this.manualOrAutoPanel);
			this.stateGroupBox.Controls.Add(this.radioButton3);
			this.stateGroupBox.Controls.Add(this.radioButton2);
			this.stateGroupBox.Controls.Add(this.radioButton1);
			this.stateGroupBox.Location = new System.Drawing.Point(52, 430);
			this.stateGroupBox.Name = "stateGroupBox";
			this.stateGroupBox.Size = new System.Drawing.Size(251, 103);
			this.stateGroupBox.TabIndex = 6;
			this.stateGroupBox.TabStop = false;
			this.stateGroupBox.Text = "<Initial state>";
			// 
			// manualOrAutoPanel
			// 
			this.manualOrAutoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.manualOrAutoPanel.Controls.Add(this.automaticIntervalCombo);
			this.manualOrAutoPanel.Controls.Add(this.automaticIntervalLabel);
			this.manualOrAutoPanel.Controls.Add(this.manualOrAutoCombo);
			this.manualOrAutoPanel.Controls.Add(this.manualOrAutoLabel);
			this.manualOrAutoPanel.Location = new System.Drawing.Point(7, 39);
			this.manualOrAutoPanel.Name = "manualOrAutoPanel";
			this.manualOrAutoPanel.Size = new System.Drawing.Size(235, 58);
			this.manualOrAutoPanel.TabIndex = 3;
			this.manualOrAutoPanel.Visible = false;
			// 
			// automaticIntervalCombo
			// 
			this.automaticIntervalCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.automaticIntervalCombo.Font = new System.Drawing.Font("Segoe UI", 8F);
			this.automaticIntervalCombo.FormattingEnabled = true;
			this.automaticIntervalCombo.Location = new System.Drawing.Point(97, 22);
			this.automaticIntervalCombo.Name = "automaticIntervalCombo";
			this.automaticIntervalCombo.Size = new System.Drawing.Size(130, 21);
			this.automaticIntervalCombo.TabIndex = 3;
			this.automaticIntervalCombo.Visible = false;
			this.automaticIntervalCombo.SelectedIndexChanged += new System.EventHandler(this.automaticIntervalCombo_SelectedIndexChanged);
			// 
			// automaticIntervalLabel
			// 
			this.automaticIntervalLabel.AutoSize = true;
			this.automaticIntervalLabel.Location = new System.Drawing.Point(3, 22);
			this.automaticIntervalLabel.Name = "automaticIntervalLabel";
			this.automaticIntervalLabel.Size = new System.Drawing.Size(62, 15);
			this.automaticIntervalLabel.TabIndex = 2;
			this.automaticIntervalLabel.Text = "<interval>";
			this.automaticIntervalLabel.Visible = false;
			// 
			// manualOrAutoCombo
			// 
			this.manualOrAutoCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.manualOrAutoCombo.Font = new System.Drawing.Font("Segoe UI", 8F);
			this.manualOrAutoCombo.FormattingEnabled = true;
			this.manualOrAutoCombo.ItemHeight = 13;
			this.manualOrAutoCombo.Location = new System.Drawing.Point(97, 1);
			this.manualOrAutoCombo.Name = "manualOrAutoCombo";
			this.manualOrAutoCombo.Size = new System.Drawing.Size(130, 21);
			this.manualOrAutoCombo.TabIndex = 1;
			this.manualOrAutoCombo.SelectedIndexChanged += new System.EventHandler(this.manualOrAutoCombo_SelectedIndexChanged);
			// 
			// manualOrAutoLabel
			// 
			this.manualOrAutoLabel.AutoSize = true;
			this.manualOrAutoLabel.Location = new System.Drawing.Point(4, 3);
			this.manualOrAutoLabel.Name = "manualOrAutoLabel";
			this.manualOrAutoLabel.Size = new System.Drawing.Size(54, 15);
			this.manualOrAutoLabel.TabIndex = 0;
			this.manualOrAutoLabel.Text = "<mode>";
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(162, 16);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(95, 24);
			this.radioButton3.TabIndex = 2;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "<Idle>";
			this.radioButton3.Click += new System.EventHandler(this.radioButton3_Click);
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(83, 16);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(84, 24);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "<Off>";
			this.radioButton2.Click += new System.EventHandler(this.radioButton2_Click);
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(6, 16);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(72, 24);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "<On>";
			this.radioButton1.Click += new System.EventHandler(this.radioButton1_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.button3);
			this.panel1.Controls.Add(this.applyButton);
			this.panel1.Controls.Add(this.saveLayout);
			this.panel1.Controls.Add(this.openLayout);
			this.panel1.Controls.Add(this.cancelButton);
			this.panel1.Controls.Add(this.OKButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(140, 558);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(733, 40);
			this.panel1.TabIndex = 2;
			// 
			// button3
			// 
			this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button3.BackColor = System.Drawing.SystemColors.Control;
			this.button3.Location = new System.Drawing.Point(291, 3);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(143, 34);
			this.button3.TabIndex = 2;
			this.button3.Text = "<Set to Default Values>";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// applyButton
			// 
			this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.applyButton.BackColor = System.Drawing.SystemColors.Control;
			this.applyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.applyButton.Location = new System.Drawing.Point(550, 3);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(89, 34);
			this.applyButton.TabIndex = 4;
			this.applyButton.Text = "<Apply>";
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.apply_Click);
			// 
			// saveLayout
			// 
			this.saveLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.saveLayout.BackColor = System.Drawing.SystemColors.Control;
			this.saveLayout.Location = new System.Drawing.Point(155, 3);
			this.saveLayout.Name = "saveLayout";
			this.saveLayout.Size = new System.Drawing.Size(130, 34);
			this.saveLayout.TabIndex = 1;
			this.saveLayout.Text = "<Save Setup...>";
			this.saveLayout.UseVisualStyleBackColor = true;
			this.saveLayout.Click += new System.EventHandler(this.saveLayout_Click);
			// 
			// openLayout
			// 
			this.openLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.openLayout.BackColor = System.Drawing.SystemColors.Control;
			this.openLayout.Location = new System.Drawing.Point(6, 3);
			this.openLayout.Name = "openLayout";
			this.openLayout.Size = new System.Drawing.Size(143, 34);
			this.openLayout.TabIndex = 0;
			this.openLayout.Text = "<Open Setup...>";
			this.openLayout.UseVisualStyleBackColor = true;
			this.openLayout.Click += new System.EventHandler(this.openLayout_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.cancelButton.Location = new System.Drawing.Point(639, 3);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(83, 34);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "<Cancel>";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.BackColor = System.Drawing.SystemColors.Control;
			this.OKButton.Location = new System.Drawing.Point(465, 3);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(85, 34);
			this.OKButton.TabIndex = 3;
			this.OKButton.Text = "<OK>";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// MonitorSelection
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 16);
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = global::SimMan.Properties.Resources.DialogBackground;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(873, 598);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.MonitorLayoutPanel);
			this.Controls.Add(this.MonitorSelectionPanel);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MonitorSelection";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "<Monitor Setup>";
			this.MonitorSelectionPanel.ResumeLayout(false);
			this.MonitorLayoutPanel.ResumeLayout(false);
			this.MonitorLayoutPanel.PerformLayout();
			this.defibGroupBox.ResumeLayout(false);
			this.defibGroupBox.PerformLayout();
			this.EFMGroup.ResumeLayout(false);
			this.EFMGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.helpPictureBox)).EndInit();
			this.stateGroupBox.ResumeLayout(false);
			this.manualOrAutoPanel.ResumeLayout(false);
			this.manualOrAutoPanel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region selectedMonitorLayouts and list boxes

		/// <summary>
		/// This event handler specifically handles Monitor Layouts.
		/// We remove the specific monitor layout from the monitor subArea. We then create a new monitor
		/// layout based on which button was actually clicked.
		/// This event handler is called to handle the extra event that previously resulted from
		/// unchecking the currently pressed button and checking another button for a single
		/// radio-button work-alike
		/// </summary>
		private void OnToggleButtonClicked(object sender, System.EventArgs e)
		{
			// Makes the six toggle buttons act as one radio group. Pressing the already pressed
			// button re-asserts Active and stops. A new press releases the previous button,
			// records the new one in toolPressedDown and shows its layout.
			GraphicControls.GraphicToggleButton tb = (GraphicControls.GraphicToggleButton)sender;

			// Do the following step only if the currently pressed down button is pressed again
			// This step is needed to ensure that the user does not reset the currently pressed down
			// buttons to non-active state
			if ((toolPressedDown != null) && (toolPressedDown == tb))
			{
				// Prevent recursive handling of this event
				tb.Toggled -= toggleHandler;
				tb.Active = true;
				tb.Toggled += toggleHandler;
				return;
			}

			// A button that reports inactive still falls through to the layout switch below, but
			// toolPressedDown is left unchanged.
			if(tb.Active)
			{
				// Found a new button to be pressed, remove the current highlighting
				// Do only if one button has already been pressed down
				if (toolPressedDown != null)
				{
					toolPressedDown.Toggled -= this.toggleHandler;
					toolPressedDown.Active = false;
					toolPressedDown.Toggled += this.toggleHandler;
				}
				// Avoid recursion when handling the event
				tb.Toggled -= this.toggleHandler;
				tb.Active = true;
				tb.Toggled += this.toggleHandler;
				// Set highlighting for the new button
				toolPressedDown = tb;
			}
			// Buttons are compared by reference. graphicToggleButton4, and any other sender,
			// reaches the final else and shows bigNumLayout.
			if ( (GraphicControls.GraphicToggleButton)sender == graphicToggleButton1)
			{
				ShowLayoutPanel(wave5Layout);
			}
			else if ( (GraphicControls.GraphicToggleButton)sender == graphicToggleButton2)
			{
				ShowLayoutPanel(wave4Layout);
			}
			else if ( (GraphicControls.GraphicToggleButton)sender == graphicToggleButton3)
			{
				ShowLayoutPanel(wave3Layout);
			}
			else if ( (GraphicControls.GraphicToggleButton)sender == defibLayoutToggleButton)
			{
				ShowLayoutPanel(defibLayout);
			}
			else if ( (GraphicControls.GraphicToggleButton)sender == aedLayoutTogglebutton)
			{
				ShowLayoutPanel(aedLayout);
			}
			else
			{
				ShowLayoutPanel(bigNumLayout);
			}

			// Need to remove the unavailable numeric and/or waveform fields from this new panel.
			unavailableNumericItems.Clear();
			// All three lists are emptied first, so the move calls that follow only clear
			// unavailableListBox, and the newly shown layout starts with no unavailable
			// parameters.
			unavailableWaveformItems.Clear();
			unavailableNumericWaveformItems.Clear();
			moveUnavailableNumericItems();
			moveUnavailableWaveformItems();
			moveUnavailableNumericWaveformItems();
		}


		private void OnItemSelectionChanged(object sender, System.EventArgs e)
		{
			// Runs for a double-click on itemListBox and for selectParameterButton. Nothing
			// happens until both a list entry and a layout field have been chosen.
			if (itemListBox.SelectedIndex != -1 && SelectedLayout.LastClickedLabel != null) 
			{

				// This call clears out the currently displayed item in the monitor layout
				// and mayb puts it back into the item list if it is displayed in a different
				// monitor location.
				SelectedLayout.FindAndClearFieldByContentName((itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem).name);
				// Now gets the content in the lastclickedlabel or simply puts the new content to the
				// lastclickedlabel content
				this.SelectedLayout.LastClickedLabel.Content = (
					(itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem));

				// Disable buttons if user has selected No parameter for a label
				if ((itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem).name.Equals("NONE")
					|| (itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem).name.Equals("Secondary ECG Lead"))
				{
					// Picking "NONE" or "Secondary ECG Lead" disables all three state buttons, and
					// any other name enables them. The checks below may then disable Idle or Off
					// again, so this order must be kept.
					enableRadioButtons(false);
				}
				else
				{
					enableRadioButtons(true);
				}

				// disable the idle button if a numeric field is selected and the field is not a waveform type field
				if ((itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem).fieldType.Equals(SimMan.MonitorLayoutPanel.FieldTypes.NUMERIC) &&
					!(itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem).name.Equals("Pleth(SpO2)"))
				{
					// A numeric item other than "Pleth(SpO2)" cannot start in Idle. If Idle was
					// checked, enableIdleButton switches the field to On.
					enableIdleButton(false);
				}
				
				// When 3 waveform layout BigNumLayout and waveform selects, we need to disable the off button
				if ((SelectedLayout as BigNumLayout) != null && SelectedLayout.LastClickedLabel.Name == "waveForm3")
					disableOffButton();

				this.SelectedLayout.LastClickedLabel.Invalidate(); 
			}
		}

		public void fillWithItems(object[] o)
		{
			// Items are appended to whatever is already in the box; ClearList, called from
			// ShowLayoutPanel, is what empties it. Because Sorted is true, new entries are placed
			// alphabetically.
			this.itemListBox.Items.AddRange(o);
			this.itemListBox.PerformLayout();
			this.itemListBox.Invalidate();
		}

		public void fillWithNumericItems(object[] o1, object[] o2, int count)
		{
			this.itemListBox.Items.AddRange(o1);

			// Adds all of o1 but only the first count entries of o2, capped at o2.Length. For
			// example, count 3 with a two-element o2 adds both, and count 0 adds none from o2.
			for (int i = 0; i < count && i < o2.Length; i++)
				this.itemListBox.Items.Add(o2[i]);
			
			this.itemListBox.PerformLayout();
			this.itemListBox.Invalidate();
		}

		public void removeNoneItem()
		{
			// Items.Remove does nothing when the shared NONUM_MonitorItem is not in the list, so a
			// second call changes nothing.
			this.itemListBox.Items.Remove(SimMan.MonitorLayoutPanel.NONUM_MonitorItem);
			
		}

		public void moveUnavailableNumericItems()
		{
			// Each moveUnavailable method first empties unavailableListBox, so after a call the
			// box shows only that one list's items. moveUnavailableNumericAndWaveformItems is the
			// one that shows all three lists together.
			unavailableListBox.Items.Clear();
			foreach (MonitorItem m in unavailableNumericItems)
			{
				// in any given layout, if one layout has it unavailable, it should be
				// unavailable for the whole layout.  this way we can't have a 3 waveform layout
				// that has a temperature waveform in it, for example.
				this.itemListBox.Items.Remove(m);
				this.unavailableListBox.Items.Add(m);
			}
		}

		public void moveUnavailableWaveformItems()
		{
			unavailableListBox.Items.Clear();
			foreach (MonitorItem m in unavailableWaveformItems)
			{
				this.itemListBox.Items.Remove(m);
				unavailableListBox.Items.Add(m);
			}
		}

		public void moveUnavailableNumericWaveformItems()
		{
			unavailableListBox.Items.Clear();
			foreach (MonitorItem m in unavailableNumericWaveformItems)
			{
				this.itemListBox.Items.Remove(m);
				unavailableListBox.Items.Add(m);
			}
		}

		public void moveUnavailableNumericAndWaveformItems()
		{
			// Load calls this at its end, after the UNAVAILABLE block has filled all three lists.
			// It shows waveform items first in the loop, though the Sorted box orders them
			// alphabetically.
			unavailableListBox.Items.Clear();
			foreach (MonitorItem m in unavailableWaveformItems)
			{
				this.itemListBox.Items.Remove(m);
				unavailableListBox.Items.Add(m);
			}
			foreach (MonitorItem m in unavailableNumericItems)
			{
				this.itemListBox.Items.Remove(m);
				unavailableListBox.Items.Add(m);
			}
			foreach (MonitorItem m in unavailableNumericWaveformItems)
			{
				this.itemListBox.Items.Remove(m);
				unavailableListBox.Items.Add(m);
			}
		}

		/// <summary>
		/// Down-arrow button: moves the selected available parameter into the unavailable list and
		/// the matching type list.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (itemListBox.SelectedIndex == -1)
				return;
			// Items whose name starts with "USERDEF" can never be made unavailable.
			if ((itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem).name.StartsWith("USERDEF"))
				return;

			// Clearing the field runs before the displayName check below. An item whose
			// displayName is "NONE" is therefore still cleared from the layout but stays in the
			// available list.
			SelectedLayout.FindAndClearFieldByContentName((itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem).name);
			if (this.SelectedLayout.LastClickedLabel != null)
				this.SelectedLayout.LastClickedLabel.Invalidate(); 

			MonitorItem o = (itemListBox.Items[itemListBox.SelectedIndex] as MonitorItem);
			if (o.displayName.Equals("NONE"))
				return;


			this.unavailableListBox.Items.Add(o);
			// The field type decides which list the item joins, and so which tag Store writes for
			// it. NUMERIC and WAVEFORM go to their own lists; every other field type goes to the
			// numeric-waveform list.
			if (o.fieldType == SimMan.MonitorLayoutPanel.FieldTypes.NUMERIC) this.unavailableNumericItems.Add(o);
			else if (o.fieldType == SimMan.MonitorLayoutPanel.FieldTypes.WAVEFORM) this.unavailableWaveformItems.Add(o);
			else this.unavailableNumericWaveformItems.Add(o);
			
			itemListBox.Items.RemoveAt(itemListBox.SelectedIndex);
		}

		/// <summary>
		/// Up-arrow button, the reverse of button1_Click. It returns the selected unavailable
		/// parameter to itemListBox and removes it from its type list; ArrayList.Remove does
		/// nothing if the item is absent.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
            if (unavailableListBox.SelectedIndex == -1)
                return;
			MonitorItem o = (unavailableListBox.Items[unavailableListBox.SelectedIndex] as MonitorItem);

			itemListBox.Items.Add(o);
			
			if (o.fieldType == SimMan.MonitorLayoutPanel.FieldTypes.NUMERIC) this.unavailableNumericItems.Remove(o);
			else if (o.fieldType == SimMan.MonitorLayoutPanel.FieldTypes.WAVEFORM) this.unavailableWaveformItems.Remove(o);
			else this.unavailableNumericWaveformItems.Remove(o);

			// The item is removed from the box last, while SelectedIndex still points at it, since
			// only itemListBox and the type lists changed above.
			unavailableListBox.Items.RemoveAt(unavailableListBox.SelectedIndex);

		}	

		public void ClearList()
		{
			this.itemListBox.Items.Clear();
			this.unavailableListBox.Items.Clear();
		}

		public void selectItem(string s)
		{
			// FindStringExact matches the whole text without regard to case and returns -1 when
			// nothing matches, so an absent parameter leaves the selection unchanged.
			int i = this.itemListBox.FindStringExact(s);
			// the string might not be there if it's hidden, or it might be hidden somewhere.
			if (i >= 0 && i < this.itemListBox.Items.Count)
				this.itemListBox.SelectedIndex = i;
		}
		#endregion

		#region SaveRetrieveLayouts

		/// <summary>
		/// The display might get resized as this dialog opens. Be sure to re-center the layout
		/// within the subArea without changing the selected layout type.
		/// </summary>
		private void MonitorLayoutPanel_Resize(object sender, System.EventArgs e)
		{
			// Resize events can arrive while InitializeComponent lays out the form, before the
			// constructor has shown any layout; this guard covers them.
			if (SelectedLayout != null) 
			{
				ShowLayoutPanel(SelectedLayout);
			}
		}

		/// <summary>
		/// Handle OK and CANCEL buttons
		/// We return DialogResult.OK for the OK button and DialogResult.Cancel 
		/// for the cancel button, so that the calling application can process
		/// the dialog completion code without having to look at the button
		/// that was pressed to terminate the dialog.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e) {
			// Cancel is wired to this same handler, so the sender decides the result. Assigning
			// DialogResult closes a form that was shown modally.
			if (sender == OKButton) {
				DialogResult = DialogResult.OK;
			}
			else {
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Given a complete monitor layout, parse up front to find the description.
		/// </summary>
		public static string GetLayoutDescFromData(string layOutData) {
			// Returns "" for text shorter than two characters. Otherwise the first line picks a
			// translated layout type name, and any later LAYOUT_NAME line replaces it, with the
			// last one winning. For example, "Waveform4Layout\n...\nLAYOUT_NAME\tICU\n" yields
			// "ICU", while an unrecognised first line yields the big numeric text.
			string myString = "";
			if (layOutData.Length < 2) { return ""; }
			//first see which type of layout it is
			SupportClass.Tokenizer t = new SupportClass.Tokenizer(layOutData, "\n");

			if (t.HasMoreTokens()) 
			{
				String XString = t.NextToken();
				if (XString.StartsWith("Waveform3Layout")) myString = Params.resTranslate("Wave3LayoutText");
				else if (XString.StartsWith("Waveform4Layout")) myString = Params.resTranslate("Wave4LayoutText");
				else if (XString.StartsWith("Waveform5Layout")) myString = Params.resTranslate("Wave5LayoutText");
				else if (XString.StartsWith("WaveformDefibLayout")) myString = Params.resTranslate("WaveformDefibLayoutText");
				else if (XString.StartsWith("WaveformAEDLayout")) myString = Params.resTranslate("WaveformAEDLayoutText");
				else myString = Params.resTranslate("BigNumLayoutText");

			}
			while(t.HasMoreTokens()) 
			{
				String custName = t.NextToken();
				if (custName.StartsWith("LAYOUT_NAME")) 
				{
					// The LAYOUT_NAME line is split on tab, CR and LF; the first token is the tag
					// itself and the second is the name.
					SupportClass.Tokenizer tok = new SupportClass.Tokenizer(custName, "\t\r\n");
					tok.NextToken();
					myString = tok.NextToken();
				}
			}
			return myString;
		}

		/// <summary>
		/// Given a monitor layout, set up the monitor panels to whatever views are required by this
		/// layout.
		/// First determine what kind of panel to display, show it on the screen, then specialize
		/// anything unique to the custom layout. 
		/// </summary>
		/// <param name="s"></param>
		public void Load(string s) 
		{
			// The raw text is echoed to the console, and the part after the first line is echoed
			// again once the layout is chosen.
			System.Console.WriteLine("Loading monitor...");
			System.Console.WriteLine("-----------------------------------------------");
			System.Console.WriteLine(s);

			// Text shorter than two characters leaves the dialog unchanged. This includes the
			// empty string fileToString returns for a missing file.
			if (s.Length < 2) { return; }
			//first see which type of layout it is

			this.ctgConnectedAtStart.Checked = false;
			// The EFM check boxes are cleared first. They end up checked only when the text has
			// CONNECT_CTG or SHOW_FHR ending in "1" and IsSimMomMode returns true.
			this.ctgShowFhrNumeric.Checked = false;

			SupportClass.Tokenizer t = new SupportClass.Tokenizer(s, "\n");

			if (t.HasMoreTokens()) 
			{
				String XString = t.NextToken();
				// The first line's prefix selects the layout, using the same tests as
				// GetLayoutDescFromData. Setting Active and calling the click handler runs
				// ShowLayoutPanel, so SelectedLayout is already the new layout when its Load is
				// called below.
				if (XString.StartsWith("Waveform3Layout"))
				{
					this.graphicToggleButton3.Active = true;
					this.OnToggleButtonClicked(this.graphicToggleButton3, System.EventArgs.Empty);
				}
				else if (XString.StartsWith("Waveform4Layout"))
				{
					this.graphicToggleButton2.Active = true;
					this.OnToggleButtonClicked(this.graphicToggleButton2, System.EventArgs.Empty);
				}
				else if (XString.StartsWith("Waveform5Layout"))
				{
					this.graphicToggleButton1.Active = true;
					this.OnToggleButtonClicked(this.graphicToggleButton1, System.EventArgs.Empty);
				}
				else if (XString.StartsWith("WaveformDefibLayout"))
				{
					defibLayoutToggleButton.Active = true;
					this.OnToggleButtonClicked(defibLayoutToggleButton, System.EventArgs.Empty);
				}
				else if (XString.StartsWith("WaveformAEDLayout"))
				{
					this.aedLayoutTogglebutton.Active = true;
					this.OnToggleButtonClicked(aedLayoutTogglebutton, System.EventArgs.Empty);
				}
				else
				{
					this.graphicToggleButton4.Active = true;
					this.OnToggleButtonClicked(this.graphicToggleButton4, System.EventArgs.Empty);
				}

			}

			System.Console.WriteLine("-----------------------------------------------");
			if (s.IndexOf("\n") != -1)
				System.Console.WriteLine(s.Substring(s.IndexOf("\n")));

			// this will parse the monitor settings more accurately
			//List iterates through all of the info for each monitor
			// then the names are entered in the custom textboxes.

			if (s.IndexOf("\n") != -1) // has at least two lines
				SelectedLayout.Load(s.Substring(s.IndexOf("\n")));

			// SelectedLayout.Load receives everything from the first newline on, independently of
			// tokenizer t, which has consumed only the first line. The unavailable lists are then
			// rebuilt from this text alone.
			unavailableNumericItems.Clear();
			unavailableWaveformItems.Clear();
			unavailableNumericWaveformItems.Clear();

			// pending carries a line that the UNAVAILABLE loop read but could not use, so the
			// outer loop handles it next without calling NextToken again.
			String pending = null;
			while(pending != null || t.HasMoreTokens()) 
			{
				String custName = (pending != null) ? pending : t.NextToken();
				pending = null;
				if(custName.StartsWith("UNAVAILABLE")) {
					// This inner loop shares tokenizer t with the outer loop; a line that is not an
					// entry is handed back to the outer loop through pending and read as a tag.
					while(t.HasMoreTokens()) {
						String line = t.NextToken();
						SupportClass.Tokenizer unavailableThing = new SupportClass.Tokenizer(line, "\t\r\n");
						// A blank line or a line holding only a NUL character ends the UNAVAILABLE
						// block, so tags after it are still read by the outer loop.
						if (unavailableThing.getUnparsedSource() == "\x0" || unavailableThing.getUnparsedSource() == "")
						{
							break;
						}
						//first grab the layout Name
						string lay = unavailableThing.NextToken();
						// A line with no tab gives an empty type, and so ends the block as an
						// unknown line.
						string type = unavailableThing.HasMoreTokens() ? unavailableThing.NextToken() : "";
						MonitorItem m;
						// A line whose type is not WAVE, NUMERIC or NUMERICWAVE ends the block and
						// is read by the outer loop as a tag.
						if (type.Equals("WAVE"))
						{
							m = SelectedLayout.FindWaveformItemByName(lay); 
							if (m != null ) this.unavailableWaveformItems.Add(m);
						}
						else if (type.Equals("NUMERIC"))
						{
							// A name tagged NUMERIC that is not a numeric item is looked up among
							// the numeric-waveform items. A name found in neither is dropped
							// without notice.
							m = SelectedLayout.FindNumericItemByName(lay);
							if (m != null) 
								this.unavailableNumericItems.Add(m);
							else 
							{
								m = SelectedLayout.FindNumericWaveformItemByName(lay);
								if (m != null) this.unavailableNumericWaveformItems.Add(m);
							}
						}
						else if (type.Equals("NUMERICWAVE"))
						{
							m = SelectedLayout.FindNumericWaveformItemByName(lay);
							if (m != null) this.unavailableNumericWaveformItems.Add(m);
						}
						else
						{
							pending = line;
							break;
						}
					}
				}  else if(custName.StartsWith("LAYOUT_NAME")) {
					SupportClass.Tokenizer tok = new SupportClass.Tokenizer(custName, "\t\r\n");
					tok.NextToken();
					String name = tok.NextToken();
					// A LAYOUT_NAME tag overrides the translated default name. openLayout_Click
					// then replaces it with the file's base name.
					selectedLayoutLabel.Text = name;
				}else if(custName.StartsWith("SHOW_CTG\t")){
					// ctg of sim is not ready for us
				}else if(custName.StartsWith("CONNECT_CTG\t")){
					// 0 or 1
					if( RuntimeModeController.IsSimMomMode() && custName.EndsWith("1") )
						this.ctgConnectedAtStart.Checked = true;
					else
						this.ctgConnectedAtStart.Checked = false;
				}else if(custName.StartsWith("SHOW_FHR\t")){
					// 0 or 1
					if( RuntimeModeController.IsSimMomMode() && custName.EndsWith("1") )
						this.ctgShowFhrNumeric.Checked = true;
					else
						this.ctgShowFhrNumeric.Checked = false;
				}else if(custName.StartsWith("POWER_AT_START\t")) {
					// The layout is matched by its control Name, and ON is read without regard to
					// case. "POWER_AT_START\tON" powers on, while anything else, such as OFF,
					// means off. Other layouts ignore the tag.
					if(this.SelectedLayout.Name == "WaveformDefibLayout")
						(this.SelectedLayout as WaveformDefibLayout).SetIsPowerOnStart(
							custName.ToLower().EndsWith("on"));
					else if (this.SelectedLayout.Name == "WaveformAEDLayout")
						(this.SelectedLayout as WaveformAEDLayout).SetIsPowerOnStart(
							custName.ToLower().EndsWith("on"));
				}
				else if (custName.StartsWith("DEFIB_MODE\t"))
				{
					// The value after the first tab is trimmed and mapped SIMPLE to 0, ECG to 1
					// and ADVANCED to 2, the order in which TranslateGUIstrings fills
					// defibModeCombo. An unknown value leaves the selection as it was. A changed
					// index raises defibModeCombo_SelectedIndexChanged.
					Int32 tindex = custName.IndexOf("\t");
					string mod = custName.Substring(tindex + 1).Trim();
					if (mod.StartsWith("SIMPLE"))
						this.defibModeCombo.SelectedIndex = 0;
					if (mod.StartsWith("ECG"))
						this.defibModeCombo.SelectedIndex = 1;
					if (mod.StartsWith("ADVANCED"))
						this.defibModeCombo.SelectedIndex = 2;
				}
			}
			// The collected items are taken out of itemListBox and shown as unavailable only after
			// every tag has been read.
			moveUnavailableNumericAndWaveformItems();
		}

		/// <summary>
		/// Builds the text that Load reads: the layout's own Store output, then an optional
		/// LAYOUT_NAME line, the UNAVAILABLE block, the EFM tags, and the power and defib mode
		/// tags. For example, one unavailable numeric "HR" adds "UNAVAILABLE\nHR\tNUMERIC\n".
		/// </summary>
		public string Store()
		{
			string myString = "";
			myString = SelectedLayout.Store();
			// An empty name writes no LAYOUT_NAME line, so GetLayoutDescFromData falls back to the
			// layout type name.
			if (this.selectedLayoutLabel.Text.Length > 0)
				myString += "LAYOUT_NAME\t" + selectedLayoutLabel.Text + "\n";

			// now put in the unavailable parameters

			StringBuilder treeData = new StringBuilder();

			
			// Numeric entries are written first, then waveform, then numeric-waveform. Load
			// accepts these entries in any order within the block.
			if (unavailableNumericItems.Count > 0 ||
				unavailableWaveformItems.Count != 0 || unavailableNumericWaveformItems.Count != 0) {
				treeData.Append("UNAVAILABLE\n");
				foreach (MonitorItem m in unavailableNumericItems)
				{
					treeData.Append(m.name + "\t");
					treeData.Append("NUMERIC\n");
				}
				foreach (MonitorItem m in unavailableWaveformItems)
				{
					treeData.Append(m.name + "\t");
					treeData.Append("WAVE\n");
				}
				foreach (MonitorItem m in unavailableNumericWaveformItems)
				{
					treeData.Append(m.name + "\t");
					treeData.Append("NUMERICWAVE\n");
				}
				myString += treeData.ToString();
			}

			// Part of EFM Link - Store EFM/CTG check box values
			// Only for SimMom/hospital mode
			if( RuntimeModeController.IsSimMomMode() ) {
				myString += "CONNECT_CTG\t";
				if(this.ctgConnectedAtStart.Checked)
					myString += "1";
				else
					myString += "0";
				// SHOW_FHR starts with a newline because CONNECT_CTG is written without a trailing
				// one; a newline follows the last value so later tags start on their own line.
				myString += "\nSHOW_FHR\t";
				if(this.ctgShowFhrNumeric.Checked)
					myString += "1";
				else
					myString += "0";
				myString += "\n";
			}

			// Only the defib and AED layouts write POWER_AT_START, matched by control Name as in
			// Load. Only the AED layout also writes DEFIB_MODE, mapping index 0, 1 and 2 to
			// SIMPLE, ECG and ADVANCED; an index of -1 leaves the tag with no value.
			if(SelectedLayout.Name=="WaveformDefibLayout")
				myString += "POWER_AT_START\t" + ((this.SelectedLayout as WaveformDefibLayout).GetIsPowerOnStart()?"ON":"OFF");
			else if (SelectedLayout.Name == "WaveformAEDLayout")
			{
				myString += "POWER_AT_START\t" + ((this.SelectedLayout as WaveformAEDLayout).GetIsPowerOnStart() ? "ON" : "OFF");
				myString += "\nDEFIB_MODE\t";
				switch (this.defibModeCombo.SelectedIndex)
				{
					case 0: myString += "SIMPLE"; break;
					case 1: myString += "ECG"; break;
					case 2: myString += "ADVANCED"; break;
				}

			}

			return myString;
		}

		private void openLayout_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog d = new OpenFileDialog();
			// RestoreDirectory puts the process's current directory back after the dialog closes.
			// This matters because layoutFolder is relative to that directory.
			string dir = Path.GetFullPath(layoutFolder);
			if (Directory.Exists(dir))
			{
				d.RestoreDirectory = true ;
				d.InitialDirectory = dir;
			}
			d.FileName = this.selectedLayoutLabel.Text;
			d.Filter = Params.resTranslate("Monitor Layout Files") + "|*.monlt";
			d.Title = Params.resTranslate("Open layout file");
			if (d.ShowDialog() == DialogResult.Cancel) return;

			string fileName = d.FileName;

			string outString;
			fileToString(fileName, out outString);
			// Load runs before the label update below, so the file's base name replaces any
			// LAYOUT_NAME read from the file.
			Load(outString);
			// The base name is the text between the last backslash and the last period; for
			// example, "C:\profiles\ICU.monlt" gives "ICU".
			int firstSlash = fileName.LastIndexOf('\\');
			int lastPeriod = fileName.LastIndexOf('.');
			selectedLayoutLabel.Text = fileName.Substring(firstSlash + 1, lastPeriod - firstSlash - 1);

			// The state buttons are disabled again until OnItemSelectionChanged enables them for a
			// newly chosen parameter.
			enableRadioButtons(false);
		}

		/// <summary>
		/// reads and returns the contents of a file as a string
		/// </summary>
		public void fileToString(string fileName, out string myString)
		{
			// A missing file yields "", which Load ignores.
			myString = "";
			if (!File.Exists (fileName)) {
				Console.WriteLine("{0} does not exist.", fileName);
				return;
			}
		 
			StreamReader sr = File.OpenText(fileName);
			string input;
			// ReadLine strips CR and LF, and each line is put back with "\n" only, so Windows line
			// endings become "\n" and any non-empty result ends in "\n". For example, "A\r\nB"
			// becomes "A\nB\n".
			while((input = sr.ReadLine()) != null) {
				myString = myString + input + "\n";
			}
			sr.Close();
		}

		/// <summary>
		/// writes a string to a file
		/// </summary>
		public void stringToFile(string myString, string fileName)
		{
			// Creates the folder and an empty file first, then overwrites that file with the text.
			string folderName = Path.GetDirectoryName(fileName);

			if (!Directory.Exists(folderName)) { Directory.CreateDirectory(folderName); }

			if (!File.Exists(fileName)) { File.CreateText(fileName).Close(); }

			try 
			{
				using (StreamWriter sw = new StreamWriter(fileName))
				{
					sw.Write(myString);
					sw.Close();
				}
			} 
			catch 
			{
				// If writing to the requested path throws, the text goes instead to an LDTemp
				// folder under the local application data folder, named by
				// Params.monitorSetupTempFile. Failures on that path are swallowed, so the caller
				// is not told whether or where the text was written.
				string strDataPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\LDTemp";
				Directory.CreateDirectory(strDataPath);
				fileName = strDataPath + Params.monitorSetupTempFile;

				if (File.Exists(fileName)==false)
				{
					try{File.CreateText(fileName).Close();}
					catch{}
				}
				try 
				{
					using (StreamWriter sw = new StreamWriter(fileName))
					{
						sw.Write(myString);
						sw.Close();
					}
				}
				catch{}
			}
		}

		private void saveLayout_Click(object sender, System.EventArgs e) 
		{
			onSave();
		}


		private void onSave() 
		{
			// Asks for a target file, rejecting a preset name that contains a backslash and,
			// through extraUtil.isAscii, a non-ASCII name. It then writes the Store output to the
			// file and sets the name box to the file's base name.
			SaveFileDialog d = new SaveFileDialog();

			string dir = Path.GetFullPath(layoutFolder);
			if (Directory.Exists(dir))
			{
				d.RestoreDirectory = true ;
				d.InitialDirectory = dir;
			}
			d.Filter = Params.resTranslate("Monitor Layout Files") + "|*.monlt";
			d.Title = Params.resTranslate("Save layout file");
			d.OverwritePrompt = true;
			d.FileName = this.selectedLayoutLabel.Text;

			try {
				// The preset name comes from the name box. A backslash in it throws before the
				// dialog opens, and the catch shows the translated message, selects the name box
				// text and returns without saving.
				if (d.FileName.IndexOf("\\") != -1) { throw new ArgumentException("Incorrect filename."); }
				if (d.ShowDialog() == DialogResult.Cancel) return;
			} catch (Exception error) {
				error.ToString();
				MessageBox.Show(this, Params.resTranslate("invalidLayoutNameText1") + "\r\n" + 
					Params.resTranslate("invalidLayoutNameText2"), Params.resTranslate("invalidLayoutNameCaptionText"), MessageBoxButtons.OK);
				selectedLayoutLabel.Focus();
				selectedLayoutLabel.SelectAll();
				return;
			}
			// check for unicode chars: if found - don't accept filename & return to dialog window
			if(!extraUtil.isAscii((new FileInfo(d.FileName)).Name, this, true, true)) {
				// A rejected name reopens the save dialog by calling onSave again, so each refusal
				// adds one more nested call.
				onSave();
				return;
			}

			string fileName = d.FileName;

			// Uses the same base-name rule as openLayout_Click; for example, "D:\x\Ward.monlt"
			// gives "Ward".
			int firstSlash = fileName.LastIndexOf('\\');
			int lastPeriod = fileName.LastIndexOf('.');
			fileName = fileName.Substring(firstSlash + 1, lastPeriod - firstSlash - 1);
			selectedLayoutLabel.Text = fileName;
			// Store runs after the label update, so the saved LAYOUT_NAME is the file's base name.
			stringToFile(Store(), d.FileName);
			// The host is told "LayoutSaved" only when the target folder path equals the full
			// local profiles directory path, compared as plain strings.
			if( Path.GetDirectoryName(d.FileName) == Path.GetFullPath(FolderManager.get().getLocalProfilesDirectory()) )
				sendDataToApp("LayoutSaved");
		}

		/// <summary>
		/// Update SimMan's idea of the current monitor setup
		/// Usually the next step is to dismiss the dialog, requiring the user to
		/// re-enter the Monitor Dialog to "Apply" their changes.  Big and 
		/// cumbersome -- nothing to do about that right now.
		/// </summary>
		private void apply_Click(object sender, System.EventArgs e) 
		{
			// When set, the temporary file receives the same text that is then sent to the host;
			// Store runs once for each.
			if (this.tmpLayoutFile != "")
			  
				this.stringToFile(this.Store(), tmpLayoutFile);
				
			sendDataToApp(Store());		
		}
	#endregion
	
	#region RadioButtons for states

		/// <summary>
		/// Sets the chosen field's initial state to On. Only a field named "nbp" shows the
		/// manual/automatic measurement panel.
		/// </summary>
		private void radioButton1_Click(object sender, System.EventArgs e)
		{
			if (SelectedLayout != null && SelectedLayout.LastClickedLabel != null)
			{
				this.SelectedLayout.LastClickedLabel.InitialState = SimMan.MonitorLayoutPanel.InitialStates.ON;
				this.SelectedLayout.LastClickedLabel.Invalidate();
				if (this.SelectedLayout.LastClickedLabel.Name.Equals("nbp"))
				{
					manualOrAutoPanel.Visible = true;
					// The MeasurementMode value is used directly as the combo index, and the
					// handler treats index 0 as Manual and any other as Automatic. The handler is
					// called directly because assigning an unchanged SelectedIndex raises no
					// SelectedIndexChanged.
					manualOrAutoCombo.SelectedIndex = (int)this.SelectedLayout.LastClickedLabel.MeasurementMode;
					manualOrAutoCombo_SelectedIndexChanged(null, new System.EventArgs());
				}
				else
					manualOrAutoPanel.Visible = false;
			}
		}

		private void radioButton2_Click(object sender, System.EventArgs e)
		{
			if (SelectedLayout != null && SelectedLayout.LastClickedLabel != null)
			{
				this.SelectedLayout.LastClickedLabel.InitialState = SimMan.MonitorLayoutPanel.InitialStates.OFF;
				this.SelectedLayout.LastClickedLabel.Invalidate();

			}
			// Off hides the measurement panel even when no field is chosen.
			manualOrAutoPanel.Visible = false;
		}

		private void radioButton3_Click(object sender, System.EventArgs e)
		{
			if (SelectedLayout != null && SelectedLayout.LastClickedLabel != null)
			{
				this.SelectedLayout.LastClickedLabel.InitialState = SimMan.MonitorLayoutPanel.InitialStates.IDLE;
				this.SelectedLayout.LastClickedLabel.Invalidate();
			}
			manualOrAutoPanel.Visible = false;
		}

		/// <summary>
		/// Disabling Idle while it is checked switches to On and applies it through
		/// radioButton1_Click, whose null arguments are not read.
		/// </summary>
		public void enableIdleButton(bool val)
		{
			this.radioButton3.Enabled = val;
			if (val == false && radioButton3.Checked)
			{
				this.radioButton1.Checked = true;
				this.radioButton1_Click(null, null);
			}
		}

		// Disable Off button for 3 waveform, 5 waveform and BigNum layout
		public void disableOffButton()
		{
			// If Off is checked, it becomes Idle and is applied through radioButton3_Click.
			this.radioButton2.Enabled = false;
			if(this.radioButton2.Checked)
			{
				this.radioButton3.Checked = true;
				this.radioButton3_Click(null, null);
			}
		}

		public void enableRadioButtons(bool val)
		{
			// Each button's own Enabled flag is set too. Enabling the group therefore also undoes
			// an earlier enableIdleButton(false) or disableOffButton.
			this.stateGroupBox.Enabled = val;
			this.radioButton1.Enabled = val;
			this.radioButton2.Enabled = val;
			this.radioButton3.Enabled = val;
		}

		public void setInitialButton(MonitorLayoutPanel.InitialStates val)
		{
			// Checked is set and the Click handler is called by hand, because setting Checked in
			// code does not raise Click, and the handler is what writes InitialState to the field.
			// Any other state value changes nothing.
			if (val == SimMan.MonitorLayoutPanel.InitialStates.ON)
			{
				radioButton1.Checked = true;
				radioButton1_Click(null, new System.EventArgs());
			}
			else if (val == SimMan.MonitorLayoutPanel.InitialStates.OFF)
			{
				radioButton2.Checked = true;
				radioButton2_Click(null, new System.EventArgs());
			}
			else if (val == SimMan.MonitorLayoutPanel.InitialStates.IDLE)
			{
				radioButton3.Checked = true;
				radioButton3_Click(null, new System.EventArgs());
			}
		}

		public void setSelectedLayoutLabelText(string text)
		{
			this.selectedLayoutLabel.Text = text;
		}

	#endregion
	
		/// <summary>
		/// This method is used to communicate with SimMan.  This method sends a 
		/// string to the main simman window under the "Layout" tag, using
		/// WmCpyDta.dll to pass it on with WM_COPYDATA.
		/// </summary>
		/// <param name="strData">the string to be passed</param>
		public void sendDataToApp(string strData)
		{
		
			// An empty handle is treated as "0", and a zero handle skips the native call.
			// int.Parse throws FormatException for text that is not a decimal integer.
			if(strSimManHandle == "")
			{
				strSimManHandle = "0";
			}

			int mainHandle = int.Parse(strSimManHandle);
			IntPtr LVhwnd = new IntPtr(mainHandle);

			string strTag = "Layout";
			// SetEncrypt is called before every send, and also when nothing ends up being sent.
			WmCpyDta_SetEncrypt('d');

			if(LVhwnd.ToInt32() != 0 )
			{
				
				// The sender handle is passed as 0.
				WmCpyDta_SendMessage_sTagData(LVhwnd.ToInt32(), 0, strTag, strData);
				
			}
		}

		/// <summary>
		/// "Set to Default Values" empties the numeric and waveform unavailable lists and the
		/// unavailable box. It then resets only the shown layout and calls its ClearSelectionList.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			unavailableNumericItems.Clear();
			unavailableWaveformItems.Clear();
			this.moveUnavailableNumericItems();
			this.moveUnavailableWaveformItems();
			this.SelectedLayout.ResetToDefaults();
			SelectedLayout.ClearSelectionList();
		}

		#region Translate GUI strings

		private void TranslateGUIstrings() 
		{
			// Replaces each placeholder text in angle brackets from the designer with the
			// translated resource string for its key.
			Text = Params.resTranslate("titleMonitorSetupText");

			label1.Text = Params.resTranslate("Wave5LayoutText");
			label2.Text = Params.resTranslate("Wave4LayoutText");
			label3.Text = Params.resTranslate("Wave3LayoutText");
			label4.Text = Params.resTranslate("BigNumLayoutText");
			defibLayoutLabel.Text = Params.resTranslate("WaveformDefibLayoutText");
			aedLayoutLabel.Text = Params.resTranslate("WaveformAEDLayoutText");
			selectedLayoutLabel.Text = Params.resTranslate("DefaultLayoutNameText");
			selectedLayoutNameLabel.Text = Params.resTranslate("SelectedLayoutNameLabelText");

			selectParameterButton.Text = Params.resTranslate("SelectParamText");
			availableLabel.Text = Params.resTranslate("AvailParamText");

			unavailableLabel.Text = Params.resTranslate("UnavailParamText");

		

			stateGroupBox.Text = Params.resTranslate("MonitorInitialState");
			radioButton1.Text = Params.resTranslate("On");
			radioButton2.Text = Params.resTranslate("Off");
			radioButton3.Text = Params.resTranslate("Idle");
			
			manualOrAutoLabel.Text = Params.resTranslate("ManualOrAutoMode");
			automaticIntervalLabel.Text = Params.resTranslate("AutomaticModeInterval");
			// Manual is added first and Automatic second; manualOrAutoCombo_SelectedIndexChanged
			// and radioButton1_Click depend on index 0 being Manual.
			this.manualOrAutoCombo.Items.Clear();
			this.manualOrAutoCombo.Items.Add(Params.resTranslate("ManualMeasurementMode"));
			this.manualOrAutoCombo.Items.Add(Params.resTranslate("AutomaticMeasurementMode"));

			openLayout.Text = Params.resTranslate("openSetupDotsText");
			saveLayout.Text = Params.resTranslate("saveSetupDotsText");
			button3.Text = Params.resTranslate("SetToDefaultValuesText");
			OKButton.Text = Params.resTranslate("labelOkText");
			applyButton.Text = Params.resTranslate("labelApplyText");
			cancelButton.Text = Params.resTranslate("labelCancelText");

			this.ctgShowFhrNumeric.Text = Params.resTranslate("ctgShowFhrNumericText");
			this.EFMGroup.Text = Params.resTranslate("efmGroupText");
			this.ctgConnectedAtStart.Text = Params.resTranslate("ctgConnectedAtStartText");

			this.selectedLayoutLabel.Text = Params.resTranslate("DefaultLayoutNameText");
			this.stateGroupBox.Text = Params.resTranslate ("Initial State");

			this.efmToggleInfo.Text = Params.resTranslate("efmToggleInfo");

			this.defibGroupBox.Text = Params.resTranslate("defibGroupBoxTitle");
			this.defibModeLabel.Text = Params.resTranslate("defibModeLabelText");
			// The item order Simple, ECG, Advanced matches the indexes that Load and Store map to
			// DEFIB_MODE values.
			this.defibModeCombo.Items.Clear();
			this.defibModeCombo.Items.Add(Params.resTranslate("defibModeSimple"));
			this.defibModeCombo.Items.Add(Params.resTranslate("dfibModeECG"));
			this.defibModeCombo.Items.Add(Params.resTranslate("defibModeAdvanced"));
			// Selecting index 0 here raises defibModeCombo_SelectedIndexChanged, which calls
			// aedLayout.SetECGVisibility(false). Load later changes the index from a DEFIB_MODE
			// tag.
			this.defibModeCombo.SelectedIndex = 0;
		}

		#endregion

		private void helpPictureBox_Click(object sender, System.EventArgs e)
		{
			ScenEdit.ShowHelp();
		}

		private void manualOrAutoCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is Manual. It hides the interval controls and stores interval 0, which the
			// Automatic branch later turns back into 60 seconds.
			if (manualOrAutoCombo.SelectedIndex == 0)
			{
				automaticIntervalLabel.Visible = false;
				automaticIntervalCombo.Visible = false;
				if (SelectedLayout != null && SelectedLayout.LastClickedLabel != null)
				{
					SelectedLayout.LastClickedLabel.MeasurementMode = MonitorLabel.MeasurementModeType.Manual;
					SelectedLayout.LastClickedLabel.AutomaticMeasurementIntervalInSeconds = 0;
				}
			}
			else
			{
				if (SelectedLayout != null && SelectedLayout.LastClickedLabel != null)
				{
					SelectedLayout.LastClickedLabel.MeasurementMode = MonitorLabel.MeasurementModeType.Automatic;
					// The interval is read before DataSource is replaced, because
					// automaticIntervalCombo_SelectedIndexChanged writes the combo's selection
					// back into this same field whenever the selection changes.
					int interval = SelectedLayout.LastClickedLabel.AutomaticMeasurementIntervalInSeconds;
					automaticIntervalLabel.Visible = true;
					automaticIntervalCombo.Visible = true;
					automaticIntervalCombo.DisplayMember = "Key";
					automaticIntervalCombo.ValueMember = "Value";
					List<KeyValuePair<String, int>> publicDataSource = new List<KeyValuePair<string, int>>();
		
					// The interval list holds eight entries: 1 to 5 minutes (60 to 300 s) and 10,
					// 15 and 20 minutes (600, 900 and 1200 s). Each display text is the number, a
					// space and the translated minute word.
					for (int i = 1; i <= 5; i++)
					{
						publicDataSource.Add(new KeyValuePair<string, int>(i + " " + Params.resTranslate("minuteText"), (i * 60)));
					}
					for (int i = 10; i <= 20; i += 5)
					{
						publicDataSource.Add(new KeyValuePair<string, int>(i + " " + Params.resTranslate("minuteText"), (i * 60)));
					}

					automaticIntervalCombo.DataSource = publicDataSource;
					// A zero interval, as left by Manual mode, selects the 1-minute entry, value
					// 60.
					if (interval == 0) interval = 60;
					automaticIntervalCombo.SelectedValue = interval;
				}
			}
		}

		private void automaticIntervalCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (SelectedLayout != null && SelectedLayout.LastClickedLabel != null)
			{
				// Because ValueMember is "Value", SelectedValue is the pair's int value, so the
				// field stores seconds.
				this.SelectedLayout.LastClickedLabel.AutomaticMeasurementIntervalInSeconds = (int)this.automaticIntervalCombo.SelectedValue;
			}
		}

		private void defibModeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Mode index 0 hides the AED layout's ECG display, and indexes 1 and 2 show it.
			// aedLayout is updated even while another layout is on screen.
			this.aedLayout.SetECGVisibility(defibModeCombo.SelectedIndex != 0);
		}
	}
}
