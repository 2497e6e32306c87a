/*
 * A dialog that edits one scenario action setting monitor vital signs. Each parameter is a spin
 * box whose Change flag marks it as set or left unchanged, and there are also flatline and CO2
 * waveform-slope controls. UnPackAttributes fills the controls from a semicolon-separated string,
 * and getAttributes writes them back in the same field order, so the two must change together.
 * writeToUnifiedFormat, getAssociatedCode and getIdentification read the same control state to
 * build unified responses, command text and a display summary. Temperatures may be shown in
 * Fahrenheit but always leave in Celsius.
 */
using System;
using System.Globalization;
using SimMan.midero_common_scenario_files;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MySpinBoxControl;
using OpenSaveLibrary;
using Indigo;
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimMan;

namespace SimMan
{
	/// <summary>
	/// Summary description for VitalSigns.
	/// </summary>
	public class VitalSignsAction : ScenarioElement 
	{
		/// <summary>
		/// Spin boxes for the individual parameters. Each box's Change flag decides whether every
		/// output method writes that parameter, and CurrentValue holds the value in display units.
		/// </summary>
		private MySpinBoxControl.MySpinBoxControl SPO2;
		private MySpinBoxControl.MySpinBoxControl Temp;
		private MySpinBoxControl.MySpinBoxControl PTemp;
		private MySpinBoxControl.MySpinBoxControl CO;
		private MySpinBoxControl.MySpinBoxControl CVP;
		private MySpinBoxControl.MySpinBoxControl FIO2;
		private MySpinBoxControl.MySpinBoxControl ETO2;
		private MySpinBoxControl.MySpinBoxControl FIN2O;
		private MySpinBoxControl.MySpinBoxControl ETN2O;
		private MySpinBoxControl.MySpinBoxControl FIAnaest;
		private MySpinBoxControl.MySpinBoxControl ETAnaest;
		private MySpinBoxControl.MySpinBoxControl TOF;
		private MySpinBoxControl.MySpinBoxControl TOFPercent;
		private MySpinBoxControl.MySpinBoxControl PAWP;
		private MySpinBoxControl.MySpinBoxControl PAPSys;
		private MySpinBoxControl.MySpinBoxControl PAPDia;
		private MySpinBoxControl.MySpinBoxControl CO2;
		/// <summary>
		/// Collapsible containers. UnPackAttributes expands the box of any parameter it reads a
		/// value for, and clicking a box's collapse control triggers a relayout of the whole form.
		/// </summary>
		private Indigo.CollapsibleGroupBox SpO2GroupBox;
		private Indigo.CollapsibleGroupBox CO2GroupBox;
		private System.Windows.Forms.GroupBox CO2FlatLineGroupBox;
		private System.Windows.Forms.GroupBox WaveFormSlopeGroupBox;
		private Indigo.CollapsibleGroupBox PAPGroupBox;
		private System.Windows.Forms.GroupBox PAPFlatLineGroupBox;
		private Indigo.CollapsibleGroupBox CVPGroupBox;
		private System.Windows.Forms.GroupBox CVPFlatLineGroupBox;
		private Indigo.CollapsibleGroupBox COGroupBox;
		private Indigo.CollapsibleGroupBox BloodGroupBox;
		private Indigo.CollapsibleGroupBox O2GroupBox;
		private Indigo.CollapsibleGroupBox N2OGroupBox;
		private Indigo.CollapsibleGroupBox AGTGroupBox;
		private Indigo.CollapsibleGroupBox TOFGroupBox;
		/// <summary>
		/// Flatline selectors for CO2, PAP and CVP. Their NO_CHANGE state plays the same role as a
		/// cleared Change flag on a spin box.
		/// </summary>
		private SimMan.midero_common_scenario_files.FlatlineControl CVPFlatLineControl;
		private SimMan.midero_common_scenario_files.FlatlineControl PAPFlatLineControl;
		/// <summary>
		/// Holds a single Change flag that is shared by both the expiration slope and the
		/// inspiration slope.
		/// </summary>
		private SimMan.midero_common_scenario_files.WaveFormSlopeControl waveFormSlopeControl1;
		private SimMan.midero_common_scenario_files.FlatlineControl CO2FlatLineControl;
		private MySpinBoxControl.MySpinBoxControl pH;
		private Indigo.CollapsibleGroupBox PHGroupBox;
		private MySpinBoxControl.MySpinBoxControl CyanosisLimit;
		private Indigo.CollapsibleGroupBox ICPGroupBox;
		private MySpinBoxControl.MySpinBoxControl ICP;
		/// <summary>
		/// Filled in the constructor with 19 spin boxes in a fixed order. pH and CyanosisLimit are
		/// not part of it.
		/// </summary>
		private MySpinBoxControl.MySpinBoxControl[] theUpDowns;
		private MySpinBoxControl.MySpinBoxControl PTC;

		/// <summary>
		/// Designer setup runs first because every later step dereferences the controls it creates.
		/// Defaults, ranges and translated texts are applied after that, and the collapse handlers
		/// are attached last.
		/// </summary>
		public VitalSignsAction()
		{
			InitializeComponent();
			CollapseGroupBoxes();
			AdjustLayout();
			InitializeCustomComponents();
			TranslateGUIStrings();
			// The array is built only after InitializeComponent, because the fields are still null
			// before that call.
			theUpDowns = new MySpinBoxControl.MySpinBoxControl[] {SPO2, CO2, Temp, PTemp, CO, CVP, FIO2, ETO2, FIN2O, ETN2O, FIAnaest, ETAnaest, TOF, TOFPercent, PAWP, PAPSys, PAPDia, ICP, PTC};
			InitializeEventHandlers();
		}

		/// <summary>
		/// Replaces the designer's DefaultValue of 0 with per-parameter defaults, then adjusts
		/// units and ranges for the running mode and user settings. Order matters: the mode and
		/// Fahrenheit blocks overwrite defaults assigned just above. The ICP conversion divides the
		/// designer's range of 5 to 95, so it must run after InitializeComponent.
		/// </summary>
		private void InitializeCustomComponents()
		{
			SPO2.DefaultValue = 98;
			CO2.DefaultValue = 34;
			Temp.DefaultValue = 37.2m;
			PTemp.DefaultValue = 36.1m;
			CO.DefaultValue = 1.6m;
			CVP.DefaultValue = 6;
			FIO2.DefaultValue = 21;
			ETO2.DefaultValue = 16;
			FIN2O.DefaultValue = 0;
			ETN2O.DefaultValue = 0;
			FIAnaest.DefaultValue = 0;
			ETAnaest.DefaultValue = 0;
			TOF.DefaultValue = 4;
			TOFPercent.DefaultValue = 100;
			PAWP.DefaultValue = 9;
			PAPSys.DefaultValue = 15;
			PAPDia.DefaultValue = 5;
			pH.DefaultValue = 7.4m;
			ICP.DefaultValue = 14;
			PTC.DefaultValue = 15;

			// When RuntimeModeController.IsSimManMode() is true, the cardiac output and PAP
			// defaults are raised. For example, CO goes from 1.6 to 5.6 l/min and PAP systolic
			// from 15 to 25.
			if (RuntimeModeController.IsSimManMode())
			{
				CO.DefaultValue = 5.6m;
				PAPSys.DefaultValue = 25;
				PAPDia.DefaultValue = 10;
			}


			// In Fahrenheit mode both temperature boxes get a range of 70 to 110, a step of 0.2,
			// and defaults of 99 and 97. Otherwise the designer's Celsius range of 20 to 45
			// applies. Stored and emitted values stay in Celsius; UnPackAttributes and the output
			// methods convert them.
			if (Params.TempInFahrenheit)
			{
				Temp.UnitLabel = Params.resTranslate("degreeFahrenheitText");
				PTemp.UnitLabel = Params.resTranslate("degreeFahrenheitText");
				Temp.Maximum = 110;
				Temp.Minimum = 70;
				Temp.Step = 0.2m;
				Temp.DefaultValue = 99;
				PTemp.Maximum = 110;
				PTemp.Minimum = 70;
				PTemp.Step = 0.2m;
				PTemp.DefaultValue = 97;
			}

			// CO2 unit, range, step, precision and default all come from CO2Helper, so this
			// default replaces the 34 assigned above. CO2Helper.storageToPresentation and
			// presentationToStorage convert between this display unit and the stored form.
			CO2.UnitLabel = CO2Helper.CO2UnitText;
			CO2.Minimum = CO2Helper.Minimum;
			CO2.Maximum = CO2Helper.Maximum;
			CO2.DefaultValue = CO2Helper.DefaultValue;
			CO2.Step = CO2Helper.Step;
			CO2.DecimalPlaces = CO2Helper.DecimalPlaces;

			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");
			this.Text = Params.resTranslate("titleVitalSignsText");

			// ICP range and default are divided by Params.ICPConversionFactor, so the box works in
			// the translated ICP unit; the output methods multiply by the same factor. Because the
			// division goes through double, the bounds need not be whole numbers when the factor
			// is not 1.
			ICP.UnitLabel = Params.resTranslate(Params.ICPUnit);
			ICP.Minimum = (decimal)((double)ICP.Minimum / Params.ICPConversionFactor);
			ICP.Maximum = (decimal)((double)ICP.Maximum / Params.ICPConversionFactor);
			ICP.DefaultValue = (decimal)((double)ICP.DefaultValue / Params.ICPConversionFactor);

			// CyanosisLimit is not in theUpDowns and gets its default of 80 percent here.
			CyanosisLimit.DefaultValue = 80;
		}

		/// <summary>
		/// Starts every group box collapsed except SpO2, CO2, PAP and Blood. UnPackAttributes later
		/// expands any group that receives a value.
		/// </summary>
		private void CollapseGroupBoxes()
		{
			CVPGroupBox.IsCollapsed = true;
			COGroupBox.IsCollapsed = true;
			O2GroupBox.IsCollapsed = true;
			N2OGroupBox.IsCollapsed = true;
			AGTGroupBox.IsCollapsed = true;
			TOFGroupBox.IsCollapsed = true;
			PHGroupBox.IsCollapsed = true;
			ICPGroupBox.IsCollapsed = true;
		}

		/// <summary>
		/// Applies translated texts once defaults are set. A label ending in a colon is translated
		/// without the colon, which is then re-added. For example, 'ICP:' is looked up as 'ICP' and
		/// shown as the translation followed by ':'.
		/// </summary>
		private void TranslateGUIStrings()
		{
			this.Text = Params.resTranslate("titleVitalSignsText");
			string changeText = Params.resTranslate("changeText");

			SPO2.CheckText = changeText;
			CO2.CheckText = changeText;
			Temp.CheckText = changeText;
			PTemp.CheckText = changeText;
			CO.CheckText = changeText;
			CVP.CheckText = changeText;
			FIO2.CheckText = changeText;
			ETO2.CheckText = changeText;
			FIN2O.CheckText = changeText;
			ETN2O.CheckText = changeText;
			FIAnaest.CheckText = changeText;
			ETAnaest.CheckText = changeText;
			TOF.CheckText = changeText;
			TOFPercent.CheckText = changeText;
			PAWP.CheckText = changeText;
			PAPSys.CheckText = changeText;
			PAPDia.CheckText = changeText;
			pH.CheckText = changeText;
			ICP.CheckText = changeText;
			PTC.CheckText = changeText;
			CyanosisLimit.CheckText = changeText;

			changeText = Params.resTranslate("NochangeTxt");

			SPO2.NoChangeText = changeText;
			CO2.NoChangeText = changeText;
			Temp.NoChangeText = changeText;
			PTemp.NoChangeText = changeText;
			CO.NoChangeText = changeText;
			CVP.NoChangeText = changeText;
			FIO2.NoChangeText = changeText;
			ETO2.NoChangeText = changeText;
			FIN2O.NoChangeText = changeText;
			ETN2O.NoChangeText = changeText;
			FIAnaest.NoChangeText = changeText; 
			ETAnaest.NoChangeText = changeText;
			TOF.NoChangeText = changeText;
			TOFPercent.NoChangeText = changeText;
			PAWP.NoChangeText = changeText;
			PAPSys.NoChangeText = changeText;
			PAPDia.NoChangeText = changeText;
			pH.NoChangeText = changeText;
			ICP.NoChangeText = changeText;
			PTC.NoChangeText = changeText;
			CyanosisLimit.NoChangeText = changeText;

			// Translates the designer's label text for each listed spin box. The null check skips
			// any entry that is not set.
			foreach (MySpinBoxControl.MySpinBoxControl sbc in new MySpinBoxControl.MySpinBoxControl[] { SPO2, CO2, Temp, PTemp, CO, CVP, FIO2, ETO2, FIO2, ETO2, FIAnaest, ETAnaest, TOF, PAWP, PAPSys, PAPDia, pH, ICP, PTC, CyanosisLimit }) 
			{
				if (sbc != null)
				{
					if (sbc.TextLabel.EndsWith(":"))
						sbc.TextLabel = Params.resTranslate(sbc.TextLabel.Substring(0, sbc.TextLabel.Length-1)) + ":";
					else
						sbc.TextLabel = Params.resTranslate(sbc.TextLabel);
				}
			}

			// Only direct children of contentPanel that are GroupBox instances are translated
			// here. Nested boxes such as the flatline and slope groups get their texts assigned
			// explicitly below.
			foreach (Control c in this.contentPanel.Controls)
			{
				GroupBox g = c as GroupBox;
				if (g != null) 
				{
					if (g.Text.EndsWith(":"))
						g.Text = Params.resTranslate(g.Text.Substring(0, g.Text.Length-1)) + ":";
					else
						g.Text = Params.resTranslate(g.Text);
				}
			}

			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");

			string textFlatline = Params.resTranslate("FlatlineonpatientmonitorTxt");
			this.CO2FlatLineGroupBox.Text = textFlatline;
			this.PAPFlatLineGroupBox.Text = textFlatline;
			this.CVPFlatLineGroupBox.Text = textFlatline;
			this.WaveFormSlopeGroupBox.Text = Params.resTranslate("WaveformslopeTxt");

			// These assignments run after the loops, so for these five boxes they replace whatever
			// the generic label translation produced with keyed translations.
			PAPSys.TextLabel = Params.resTranslate("PAPSysText");
			PAPDia.TextLabel = Params.resTranslate("PAPDiaText");

			this.Temp.TextLabel = Params.resTranslate("tempText");
			this.PTemp.TextLabel = Params.resTranslate("PTempText");

			this.CyanosisLimit.TextLabel = Params.resTranslate("CyanosisLimitText");
		}



		/// <summary>
		/// Every collapsible group box shares one click handler, so collapsing or expanding any of
		/// them relayouts the whole form.
		/// </summary>
		private void InitializeEventHandlers()
		{
			SpO2GroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			CO2GroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			PAPGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			CVPGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			COGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			BloodGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			O2GroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			N2OGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			AGTGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			TOFGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			PHGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
			ICPGroupBox.CollapseBoxClickedEvent += new Indigo.CollapsibleGroupBox.CollapseBoxClickedEventHandler(this.SpO2GroupBox_CollapseBoxClickedEvent);
		}

		/// <summary>
		/// Relayouts after the clicked box has changed height, then returns focus to that box.
		/// </summary>
		private void SpO2GroupBox_CollapseBoxClickedEvent(object sender)
		{
			AdjustLayout();
			((Control)sender).Focus();
		}

		/// <summary>
		/// Runs the base layout, then fits the form to the screen and its content. On a screen at
		/// most 800 pixels tall, the form is moved to y = 4 to gain room. Scrolling turns on only
		/// when contentPanel's AutoScrollMinSize height is positive and exceeds the client height.
		/// For example, a client height of 700 with content of 900 turns it on; a content height of
		/// 0 turns it off. The height is reapplied last with the width unchanged.
		/// </summary>
		protected override void AdjustLayout()
		{
			base.AdjustLayout();

			if (Screen.FromControl(this).Bounds.Height <= 800)
			{
				this.Location = new Point(this.Location.X, 4);
			}

			// recalculate size (num) 
			int num = this.ClientSize.Height;
			if (0 < this.contentPanel.AutoScrollMinSize.Height && num < this.contentPanel.AutoScrollMinSize.Height)
			{
				contentPanel.AutoScroll = true;
			}
			else
			{
				contentPanel.AutoScroll = false;
			}
			// With scrolling on, the height is capped at the content's minimum height so no empty
			// space is left below the content.
			if (contentPanel.AutoScroll)
			{
				// if console > contentPanel -> remove the redundant space.
				if (num > this.contentPanel.AutoScrollMinSize.Height)
				{
					num = this.contentPanel.AutoScrollMinSize.Height;
				}
			}
			this.ClientSize = new Size(this.ClientSize.Width , num);
		} 

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VitalSignsAction));
			this.ICPGroupBox = new Indigo.CollapsibleGroupBox();
			this.ICP = new MySpinBoxControl.MySpinBoxControl();
			this.PHGroupBox = new Indigo.CollapsibleGroupBox();
			this.pH = new MySpinBoxControl.MySpinBoxControl();
			this.TOFGroupBox = new Indigo.CollapsibleGroupBox();
			this.PTC = new MySpinBoxControl.MySpinBoxControl();
			this.TOFPercent = new MySpinBoxControl.MySpinBoxControl();
			this.TOF = new MySpinBoxControl.MySpinBoxControl();
			this.AGTGroupBox = new Indigo.CollapsibleGroupBox();
			this.FIAnaest = new MySpinBoxControl.MySpinBoxControl();
			this.ETAnaest = new MySpinBoxControl.MySpinBoxControl();
			this.N2OGroupBox = new Indigo.CollapsibleGroupBox();
			this.FIN2O = new MySpinBoxControl.MySpinBoxControl();
			this.ETN2O = new MySpinBoxControl.MySpinBoxControl();
			this.O2GroupBox = new Indigo.CollapsibleGroupBox();
			this.FIO2 = new MySpinBoxControl.MySpinBoxControl();
			this.ETO2 = new MySpinBoxControl.MySpinBoxControl();
			this.BloodGroupBox = new Indigo.CollapsibleGroupBox();
			this.PTemp = new MySpinBoxControl.MySpinBoxControl();
			this.Temp = new MySpinBoxControl.MySpinBoxControl();
			this.COGroupBox = new Indigo.CollapsibleGroupBox();
			this.CO = new MySpinBoxControl.MySpinBoxControl();
			this.CVPGroupBox = new Indigo.CollapsibleGroupBox();
			this.CVPFlatLineGroupBox = new System.Windows.Forms.GroupBox();
			this.CVPFlatLineControl = new SimMan.midero_common_scenario_files.FlatlineControl();
			this.CVP = new MySpinBoxControl.MySpinBoxControl();
			this.PAPGroupBox = new Indigo.CollapsibleGroupBox();
			this.PAPFlatLineGroupBox = new System.Windows.Forms.GroupBox();
			this.PAPFlatLineControl = new SimMan.midero_common_scenario_files.FlatlineControl();
			this.PAPSys = new MySpinBoxControl.MySpinBoxControl();
			this.PAWP = new MySpinBoxControl.MySpinBoxControl();
			this.PAPDia = new MySpinBoxControl.MySpinBoxControl();
			this.CO2GroupBox = new Indigo.CollapsibleGroupBox();
			this.WaveFormSlopeGroupBox = new System.Windows.Forms.GroupBox();
			this.waveFormSlopeControl1 = new SimMan.midero_common_scenario_files.WaveFormSlopeControl();
			this.CO2FlatLineGroupBox = new System.Windows.Forms.GroupBox();
			this.CO2FlatLineControl = new SimMan.midero_common_scenario_files.FlatlineControl();
			this.CO2 = new MySpinBoxControl.MySpinBoxControl();
			this.SpO2GroupBox = new Indigo.CollapsibleGroupBox();
			this.SPO2 = new MySpinBoxControl.MySpinBoxControl();
			this.CyanosisLimit = new MySpinBoxControl.MySpinBoxControl();
			this.contentPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.performWhenPanel.SuspendLayout();
			this.grpPerformWhen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
			this.OKCancelPanel.SuspendLayout();
			this.ICPGroupBox.SuspendLayout();
			this.PHGroupBox.SuspendLayout();
			this.TOFGroupBox.SuspendLayout();
			this.AGTGroupBox.SuspendLayout();
			this.N2OGroupBox.SuspendLayout();
			this.O2GroupBox.SuspendLayout();
			this.BloodGroupBox.SuspendLayout();
			this.COGroupBox.SuspendLayout();
			this.CVPGroupBox.SuspendLayout();
			this.CVPFlatLineGroupBox.SuspendLayout();
			this.PAPGroupBox.SuspendLayout();
			this.PAPFlatLineGroupBox.SuspendLayout();
			this.CO2GroupBox.SuspendLayout();
			this.WaveFormSlopeGroupBox.SuspendLayout();
			this.CO2FlatLineGroupBox.SuspendLayout();
			this.SpO2GroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			resources.ApplyResources(this.contentPanel, "contentPanel");
			this.contentPanel.Controls.Add(this.ICPGroupBox);
			this.contentPanel.Controls.Add(this.PHGroupBox);
			this.contentPanel.Controls.Add(this.TOFGroupBox);
			this.contentPanel.Controls.Add(this.AGTGroupBox);
			this.contentPanel.Controls.Add(this.N2OGroupBox);
			this.contentPanel.Controls.Add(this.O2GroupBox);
			this.contentPanel.Controls.Add(this.COGroupBox);
			this.contentPanel.Controls.Add(this.CVPGroupBox);
			this.contentPanel.Controls.Add(this.BloodGroupBox);
			this.contentPanel.Controls.Add(this.PAPGroupBox);
			this.contentPanel.Controls.Add(this.CO2GroupBox);
			this.contentPanel.Controls.Add(this.SpO2GroupBox);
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
			// secondUpDown1
			// 
			resources.ApplyResources(this.secondUpDown, "secondUpDown");
			// 
			// minuteUpDown1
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
			// ICPGroupBox
			// 
			this.ICPGroupBox.Controls.Add(this.ICP);
			resources.ApplyResources(this.ICPGroupBox, "ICPGroupBox");
			this.ICPGroupBox.Name = "ICPGroupBox";
			this.ICPGroupBox.TabStop = false;
			// 
			// ICP
			// 
			this.ICP.Change = false;
			this.ICP.CheckText = "Change";
			this.ICP.CurrentValue = 14m;
			this.ICP.DecimalPlaces = 0;
			this.ICP.DefaultValue = 0;
			this.ICP.Delimiter = '.';
			resources.ApplyResources(this.ICP, "ICP");
			this.ICP.Maximum = 95;
			this.ICP.Minimum = 5;
			this.ICP.Name = "ICP";
			this.ICP.NoChangeText = "No Change";
			this.ICP.Step = 1;
			this.ICP.TextLabel = "ICP:";
			this.ICP.UnitLabel = "mmHg";
			// 
			// PHGroupBox
			// 
			this.PHGroupBox.Controls.Add(this.pH);
			resources.ApplyResources(this.PHGroupBox, "PHGroupBox");
			this.PHGroupBox.Name = "PHGroupBox";
			this.PHGroupBox.TabStop = false;
			// 
			// pH
			// 
			this.pH.Change = false;
			this.pH.CheckText = "Change";
			this.pH.CurrentValue = 7.4m;
			this.pH.DecimalPlaces = 2;
			this.pH.DefaultValue = 0;
			this.pH.Delimiter = '.';
			resources.ApplyResources(this.pH, "pH");
			this.pH.Maximum = 7.8m;
			this.pH.Minimum = 6.8m;
			this.pH.Name = "pH";
			this.pH.NoChangeText = "No Change";
			this.pH.Step = 0.01m;
			this.pH.TextLabel = "pH:";
			this.pH.UnitLabel = "";
			// 
			// TOFGroupBox
			// 
			this.TOFGroupBox.Controls.Add(this.PTC);
			this.TOFGroupBox.Controls.Add(this.TOFPercent);
			this.TOFGroupBox.Controls.Add(this.TOF);
			resources.ApplyResources(this.TOFGroupBox, "TOFGroupBox");
			this.TOFGroupBox.Name = "TOFGroupBox";
			this.TOFGroupBox.TabStop = false;
			// 
			// PTC
			// 
			this.PTC.Change = false;
			this.PTC.CheckText = "Change";
			this.PTC.CurrentValue = 15m;
			this.PTC.DecimalPlaces = 0;
			this.PTC.DefaultValue = 0;
			this.PTC.Delimiter = '.';
			resources.ApplyResources(this.PTC, "PTC");
			this.PTC.Maximum = 15;
			this.PTC.Minimum = 0;
			this.PTC.Name = "PTC";
			this.PTC.NoChangeText = "No Change";
			this.PTC.Step = 1;
			this.PTC.TextLabel = "PTC:";
			this.PTC.UnitLabel = "";
			// 
			// TOFPercent
			// 
			this.TOFPercent.Change = false;
			this.TOFPercent.CheckText = "Change";
			this.TOFPercent.CurrentValue = 100m;
			this.TOFPercent.DecimalPlaces = 0;
			this.TOFPercent.DefaultValue = 0;
			this.TOFPercent.Delimiter = '.';
			resources.ApplyResources(this.TOFPercent, "TOFPercent");
			this.TOFPercent.Maximum = 100;
			this.TOFPercent.Minimum = 0;
			this.TOFPercent.Name = "TOFPercent";
			this.TOFPercent.NoChangeText = "No Change";
			this.TOFPercent.Step = 1;
			this.TOFPercent.TextLabel = "TOF %:";
			this.TOFPercent.UnitLabel = "";
			// 
			// TOF
			// 
			this.TOF.Change = false;
			this.TOF.CheckText = "Change";
			this.TOF.CurrentValue = 4m;
			this.TOF.DecimalPlaces = 0;
			this.TOF.DefaultValue = 0;
			this.TOF.Delimiter = '.';
			resources.ApplyResources(this.TOF, "TOF");
			this.TOF.Maximum = 4;
			this.TOF.Minimum = 0;
			this.TOF.Name = "TOF";
			this.TOF.NoChangeText = "No Change";
			this.TOF.Step = 1;
			this.TOF.TextLabel = "TOF:";
			this.TOF.UnitLabel = "";
			// 
			// AGTGroupBox
			// 
			this.AGTGroupBox.Controls.Add(this.FIAnaest);
			this.AGTGroupBox.Controls.Add(this.ETAnaest);
			resources.ApplyResources(this.AGTGroupBox, "AGTGroupBox");
			this.AGTGroupBox.Name = "AGTGroupBox";
			this.AGTGroupBox.TabStop = false;
			// 
			// FIAnaest
			// 
			this.FIAnaest.Change = false;
			this.FIAnaest.CheckText = "Change";
			this.FIAnaest.CurrentValue = 0m;
			this.FIAnaest.DecimalPlaces = 1;
			this.FIAnaest.DefaultValue = 0;
			this.FIAnaest.Delimiter = '.';
			resources.ApplyResources(this.FIAnaest, "FIAnaest");
			this.FIAnaest.Maximum = 20;
			this.FIAnaest.Minimum = 0;
			this.FIAnaest.Name = "FIAnaest";
			this.FIAnaest.NoChangeText = "No Change";
			this.FIAnaest.Step = 0.1m;
			this.FIAnaest.TextLabel = "inAGT:";
			this.FIAnaest.UnitLabel = "%";
			// 
			// ETAnaest
			// 
			this.ETAnaest.Change = false;
			this.ETAnaest.CheckText = "Change";
			this.ETAnaest.CurrentValue = 0m;
			this.ETAnaest.DecimalPlaces = 1;
			this.ETAnaest.DefaultValue = 0;
			this.ETAnaest.Delimiter = '.';
			resources.ApplyResources(this.ETAnaest, "ETAnaest");
			this.ETAnaest.Maximum = 20;
			this.ETAnaest.Minimum = 0;
			this.ETAnaest.Name = "ETAnaest";
			this.ETAnaest.NoChangeText = "No Change";
			this.ETAnaest.Step = 0.1m;
			this.ETAnaest.TextLabel = "etAGT:";
			this.ETAnaest.UnitLabel = "%";
			// 
			// N2OGroupBox
			// 
			this.N2OGroupBox.Controls.Add(this.FIN2O);
			this.N2OGroupBox.Controls.Add(this.ETN2O);
			resources.ApplyResources(this.N2OGroupBox, "N2OGroupBox");
			this.N2OGroupBox.Name = "N2OGroupBox";
			this.N2OGroupBox.TabStop = false;
			// 
			// FIN2O
			// 
			this.FIN2O.Change = false;
			this.FIN2O.CheckText = "Change";
			this.FIN2O.CurrentValue = 0m;
			this.FIN2O.DecimalPlaces = 0;
			this.FIN2O.DefaultValue = 0;
			this.FIN2O.Delimiter = '.';
			resources.ApplyResources(this.FIN2O, "FIN2O");
			this.FIN2O.Maximum = 100;
			this.FIN2O.Minimum = 0;
			this.FIN2O.Name = "FIN2O";
			this.FIN2O.NoChangeText = "No Change";
			this.FIN2O.Step = 1;
			this.FIN2O.TextLabel = "inN2O:";
			this.FIN2O.UnitLabel = "%";
			// 
			// ETN2O
			// 
			this.ETN2O.Change = false;
			this.ETN2O.CheckText = "Change";
			this.ETN2O.CurrentValue = 0m;
			this.ETN2O.DecimalPlaces = 0;
			this.ETN2O.DefaultValue = 0;
			this.ETN2O.Delimiter = '.';
			resources.ApplyResources(this.ETN2O, "ETN2O");
			this.ETN2O.Maximum = 100;
			this.ETN2O.Minimum = 0;
			this.ETN2O.Name = "ETN2O";
			this.ETN2O.NoChangeText = "No Change";
			this.ETN2O.Step = 1;
			this.ETN2O.TextLabel = "etN2O:";
			this.ETN2O.UnitLabel = "%";
			// 
			// O2GroupBox
			// 
			this.O2GroupBox.Controls.Add(this.FIO2);
			this.O2GroupBox.Controls.Add(this.ETO2);
			resources.ApplyResources(this.O2GroupBox, "O2GroupBox");
			this.O2GroupBox.Name = "O2GroupBox";
			this.O2GroupBox.TabStop = false;
			// 
			// FIO2
			// 
			this.FIO2.Change = false;
			this.FIO2.CheckText = "Change";
			this.FIO2.CurrentValue = 0m;
			this.FIO2.DecimalPlaces = 0;
			this.FIO2.DefaultValue = 0;
			this.FIO2.Delimiter = '.';
			resources.ApplyResources(this.FIO2, "FIO2");
			this.FIO2.Maximum = 100;
			this.FIO2.Minimum = 0;
			this.FIO2.Name = "FIO2";
			this.FIO2.NoChangeText = "No Change";
			this.FIO2.Step = 1;
			this.FIO2.TextLabel = "inO2:";
			this.FIO2.UnitLabel = "%";
			// 
			// ETO2
			// 
			this.ETO2.Change = false;
			this.ETO2.CheckText = "Change";
			this.ETO2.CurrentValue = 16m;
			this.ETO2.DecimalPlaces = 0;
			this.ETO2.DefaultValue = 0;
			this.ETO2.Delimiter = '.';
			resources.ApplyResources(this.ETO2, "ETO2");
			this.ETO2.Maximum = 100;
			this.ETO2.Minimum = 0;
			this.ETO2.Name = "ETO2";
			this.ETO2.NoChangeText = "No Change";
			this.ETO2.Step = 1;
			this.ETO2.TextLabel = "etO2:";
			this.ETO2.UnitLabel = "%";
			// 
			// BloodGroupBox
			// 
			this.BloodGroupBox.Controls.Add(this.PTemp);
			this.BloodGroupBox.Controls.Add(this.Temp);
			resources.ApplyResources(this.BloodGroupBox, "BloodGroupBox");
			this.BloodGroupBox.Name = "BloodGroupBox";
			this.BloodGroupBox.TabStop = false;
			// 
			// PTemp
			// 
			this.PTemp.Change = false;
			this.PTemp.CheckText = "Change";
			this.PTemp.CurrentValue = 20m;
			this.PTemp.DecimalPlaces = 1;
			this.PTemp.DefaultValue = 0;
			this.PTemp.Delimiter = '.';
			resources.ApplyResources(this.PTemp, "PTemp");
			this.PTemp.Maximum = 45;
			this.PTemp.Minimum = 20;
			this.PTemp.Name = "PTemp";
			this.PTemp.NoChangeText = "No Change";
			this.PTemp.Step = 0.1m;
			this.PTemp.TextLabel = "Tperi:";
			this.PTemp.UnitLabel = "°C";
			this.PTemp.Validated += new System.EventHandler(this.PTemp_Validated);
			// 
			// Temp
			// 
			this.Temp.Change = false;
			this.Temp.CheckText = "Change";
			this.Temp.CurrentValue = 37.2m;
			this.Temp.DecimalPlaces = 1;
			this.Temp.DefaultValue = 0;
			this.Temp.Delimiter = '.';
			resources.ApplyResources(this.Temp, "Temp");
			this.Temp.Maximum = 45;
			this.Temp.Minimum = 20;
			this.Temp.Name = "Temp";
			this.Temp.NoChangeText = "No Change";
			this.Temp.Step = 0.1m;
			this.Temp.TextLabel = "Tblood:";
			this.Temp.UnitLabel = "°C";
			this.Temp.Validated += new System.EventHandler(this.Temp_Validated);
			// 
			// COGroupBox
			// 
			this.COGroupBox.Controls.Add(this.CO);
			resources.ApplyResources(this.COGroupBox, "COGroupBox");
			this.COGroupBox.Name = "COGroupBox";
			this.COGroupBox.TabStop = false;
			// 
			// CO
			// 
			this.CO.Change = false;
			this.CO.CheckText = "Change";
			this.CO.CurrentValue = 5.5m;
			this.CO.DecimalPlaces = 1;
			this.CO.DefaultValue = 0;
			this.CO.Delimiter = '.';
			resources.ApplyResources(this.CO, "CO");
			this.CO.Maximum = 12;
			this.CO.Minimum = 0;
			this.CO.Name = "CO";
			this.CO.NoChangeText = "No Change";
			this.CO.Step = 0.1m;
			this.CO.TextLabel = "C.O.:";
			this.CO.UnitLabel = "l/min";
			// 
			// CVPGroupBox
			// 
			this.CVPGroupBox.Controls.Add(this.CVPFlatLineGroupBox);
			this.CVPGroupBox.Controls.Add(this.CVP);
			resources.ApplyResources(this.CVPGroupBox, "CVPGroupBox");
			this.CVPGroupBox.Name = "CVPGroupBox";
			this.CVPGroupBox.TabStop = false;
			// 
			// CVPFlatLineGroupBox
			// 
			this.CVPFlatLineGroupBox.Controls.Add(this.CVPFlatLineControl);
			resources.ApplyResources(this.CVPFlatLineGroupBox, "CVPFlatLineGroupBox");
			this.CVPFlatLineGroupBox.Name = "CVPFlatLineGroupBox";
			this.CVPFlatLineGroupBox.TabStop = false;
			// 
			// CVPFlatLineControl
			// 
			resources.ApplyResources(this.CVPFlatLineControl, "CVPFlatLineControl");
			this.CVPFlatLineControl.Name = "CVPFlatLineControl";
			// 
			// CVP
			// 
			this.CVP.Change = false;
			this.CVP.CheckText = "Change";
			this.CVP.CurrentValue = 6.0m;
			this.CVP.DecimalPlaces = 1;
			this.CVP.DefaultValue = 0;
			this.CVP.Delimiter = '.';
			resources.ApplyResources(this.CVP, "CVP");
			this.CVP.Maximum = 100;
			this.CVP.Minimum = 0;
			this.CVP.Name = "CVP";
			this.CVP.NoChangeText = "No Change";
			this.CVP.Step = 0.1m;
			this.CVP.TextLabel = "CVP:";
			this.CVP.UnitLabel = "mmHg";
			// 
			// PAPGroupBox
			// 
			this.PAPGroupBox.Controls.Add(this.PAPFlatLineGroupBox);
			this.PAPGroupBox.Controls.Add(this.PAPSys);
			this.PAPGroupBox.Controls.Add(this.PAWP);
			this.PAPGroupBox.Controls.Add(this.PAPDia);
			resources.ApplyResources(this.PAPGroupBox, "PAPGroupBox");
			this.PAPGroupBox.Name = "PAPGroupBox";
			this.PAPGroupBox.TabStop = false;
			// 
			// PAPFlatLineGroupBox
			// 
			this.PAPFlatLineGroupBox.Controls.Add(this.PAPFlatLineControl);
			resources.ApplyResources(this.PAPFlatLineGroupBox, "PAPFlatLineGroupBox");
			this.PAPFlatLineGroupBox.Name = "PAPFlatLineGroupBox";
			this.PAPFlatLineGroupBox.TabStop = false;
			// 
			// PAPFlatLineControl
			// 
			resources.ApplyResources(this.PAPFlatLineControl, "PAPFlatLineControl");
			this.PAPFlatLineControl.Name = "PAPFlatLineControl";
			// 
			// PAPSys
			// 
			this.PAPSys.Change = false;
			this.PAPSys.CheckText = "Change";
			this.PAPSys.CurrentValue = 0m;
			this.PAPSys.DecimalPlaces = 0;
			this.PAPSys.DefaultValue = 0;
			this.PAPSys.Delimiter = '.';
			resources.ApplyResources(this.PAPSys, "PAPSys");
			this.PAPSys.Maximum = 100;
			this.PAPSys.Minimum = 0;
			this.PAPSys.Name = "PAPSys";
			this.PAPSys.NoChangeText = "No Change";
			this.PAPSys.Step = 1;
			this.PAPSys.TextLabel = "PAP Sys:";
			this.PAPSys.UnitLabel = "mmHg";
			// 
			// PAWP
			// 
			this.PAWP.Change = false;
			this.PAWP.CheckText = "Change";
			this.PAWP.CurrentValue = 0m;
			this.PAWP.DecimalPlaces = 0;
			this.PAWP.DefaultValue = 0;
			this.PAWP.Delimiter = '.';
			resources.ApplyResources(this.PAWP, "PAWP");
			this.PAWP.Maximum = 100;
			this.PAWP.Minimum = 0;
			this.PAWP.Name = "PAWP";
			this.PAWP.NoChangeText = "No Change";
			this.PAWP.Step = 1;
			this.PAWP.TextLabel = "WP:";
			this.PAWP.UnitLabel = "mmHg";
			// 
			// PAPDia
			// 
			this.PAPDia.Change = false;
			this.PAPDia.CheckText = "Change";
			this.PAPDia.CurrentValue = 0m;
			this.PAPDia.DecimalPlaces = 0;
			this.PAPDia.DefaultValue = 0;
			this.PAPDia.Delimiter = '.';
			resources.ApplyResources(this.PAPDia, "PAPDia");
			this.PAPDia.Maximum = 100;
			this.PAPDia.Minimum = 0;
			this.PAPDia.Name = "PAPDia";
			this.PAPDia.NoChangeText = "No Change";
			this.PAPDia.Step = 1;
			this.PAPDia.TextLabel = "PAP Dia:";
			this.PAPDia.UnitLabel = "mmHg";
			// 
			// CO2GroupBox
			// 
			this.CO2GroupBox.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(192)), ((byte)(220)));
			this.CO2GroupBox.Controls.Add(this.WaveFormSlopeGroupBox);
			this.CO2GroupBox.Controls.Add(this.CO2FlatLineGroupBox);
			this.CO2GroupBox.Controls.Add(this.CO2);
			resources.ApplyResources(this.CO2GroupBox, "CO2GroupBox");
			this.CO2GroupBox.Name = "CO2GroupBox";
			this.CO2GroupBox.TabStop = false;
			// 
			// WaveFormSlopeGroupBox
			// 
			this.WaveFormSlopeGroupBox.Controls.Add(this.waveFormSlopeControl1);
			resources.ApplyResources(this.WaveFormSlopeGroupBox, "WaveFormSlopeGroupBox");
			this.WaveFormSlopeGroupBox.Name = "WaveFormSlopeGroupBox";
			this.WaveFormSlopeGroupBox.TabStop = false;
			// 
			// waveFormSlopeControl1
			// 
			resources.ApplyResources(this.waveFormSlopeControl1, "waveFormSlopeControl1");
			this.waveFormSlopeControl1.Name = "waveFormSlopeControl1";
			// 
			// CO2FlatLineGroupBox
			// 
			this.CO2FlatLineGroupBox.Controls.Add(this.CO2FlatLineControl);
			resources.ApplyResources(this.CO2FlatLineGroupBox, "CO2FlatLineGroupBox");
			this.CO2FlatLineGroupBox.Name = "CO2FlatLineGroupBox";
			this.CO2FlatLineGroupBox.TabStop = false;
			// 
			// CO2FlatLineControl
			// 
			resources.ApplyResources(this.CO2FlatLineControl, "CO2FlatLineControl");
			this.CO2FlatLineControl.Name = "CO2FlatLineControl";
			// 
			// CO2
			// 
			this.CO2.Change = false;
			this.CO2.CheckText = "Change";
			this.CO2.CurrentValue = 34.0m;
			this.CO2.DecimalPlaces = 0;
			this.CO2.DefaultValue = 0;
			this.CO2.Delimiter = '.';
			resources.ApplyResources(this.CO2, "CO2");
			this.CO2.Maximum = 150;
			this.CO2.Minimum = 0;
			this.CO2.Name = "CO2";
			this.CO2.NoChangeText = "No Change";
			this.CO2.Step = 1;
			this.CO2.TextLabel = "etCO2:";
			this.CO2.UnitLabel = "mmHg";
			// 
			// SpO2GroupBox
			// 
			this.SpO2GroupBox.Controls.Add(this.SPO2);
			this.SpO2GroupBox.Controls.Add(this.CyanosisLimit);
			resources.ApplyResources(this.SpO2GroupBox, "SpO2GroupBox");
			this.SpO2GroupBox.Name = "SpO2GroupBox";
			this.SpO2GroupBox.TabStop = false;
			// 
			// SPO2
			// 
			this.SPO2.Change = false;
			this.SPO2.CheckText = "Change";
			this.SPO2.CurrentValue = 0m;
			this.SPO2.DecimalPlaces = 0;
			this.SPO2.DefaultValue = 0;
			this.SPO2.Delimiter = '.';
			resources.ApplyResources(this.SPO2, "SPO2");
			this.SPO2.Maximum = 100;
			this.SPO2.Minimum = 0;
			this.SPO2.Name = "SPO2";
			this.SPO2.NoChangeText = "No Change";
			this.SPO2.Step = 1;
			this.SPO2.TextLabel = "SpO2:";
			this.SPO2.UnitLabel = "%";
			// 
			// CyanosisLimit
			// 
			this.CyanosisLimit.Change = false;
			this.CyanosisLimit.CheckText = "Change";
			this.CyanosisLimit.CurrentValue = 0m;
			this.CyanosisLimit.DecimalPlaces = 0;
			this.CyanosisLimit.DefaultValue = 0;
			this.CyanosisLimit.Delimiter = '.';
			resources.ApplyResources(this.CyanosisLimit, "CyanosisLimit");
			this.CyanosisLimit.Maximum = 100;
			this.CyanosisLimit.Minimum = 0;
			this.CyanosisLimit.Name = "CyanosisLimit";
			this.CyanosisLimit.NoChangeText = "No Change";
			this.CyanosisLimit.Step = 1;
			this.CyanosisLimit.TextLabel = "Cyanosis threshold:";
			this.CyanosisLimit.UnitLabel = "%";
			// 
			// VitalSignsAction
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "VitalSignsAction";
			this.Load += new System.EventHandler(this.VitalSignsAction_Load);
			this.Shown += new System.EventHandler(this.VitalSignsAction_Shown);
			this.contentPanel.ResumeLayout(false);
			this.bottomPanel.ResumeLayout(false);
			this.performWhenPanel.ResumeLayout(false);
			this.grpPerformWhen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
			this.OKCancelPanel.ResumeLayout(false);
			this.ICPGroupBox.ResumeLayout(false);
			this.PHGroupBox.ResumeLayout(false);
			this.TOFGroupBox.ResumeLayout(false);
			this.AGTGroupBox.ResumeLayout(false);
			this.N2OGroupBox.ResumeLayout(false);
			this.O2GroupBox.ResumeLayout(false);
			this.BloodGroupBox.ResumeLayout(false);
			this.COGroupBox.ResumeLayout(false);
			this.CVPGroupBox.ResumeLayout(false);
			this.CVPFlatLineGroupBox.ResumeLayout(false);
			this.PAPGroupBox.ResumeLayout(false);
			this.PAPFlatLineGroupBox.ResumeLayout(false);
			this.CO2GroupBox.ResumeLayout(false);
			this.WaveFormSlopeGroupBox.ResumeLayout(false);
			this.CO2FlatLineGroupBox.ResumeLayout(false);
			this.SpO2GroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A fixed en-US culture used to parse the waveform slope values regardless of the user's
		/// locale.
		/// </summary>
		IFormatProvider format = new CultureInfo("en-US", true);

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Reports false for every instance of this element.
		/// </summary>
		public override bool isEventType()
		{
			return false;
		}

		/// <summary>
		/// Parses the string produced by getAttributes: semicolon-separated fields in a fixed
		/// order, where '-' means leave the parameter unchanged. A field is read only if a token
		/// remains, so a shorter string leaves the remaining controls in their designer state with
		/// Change false. A field that carries a value also sets Change and expands the matching
		/// group box. Int32.Parse and Decimal.Parse throw on a malformed token; only the two slope
		/// fields catch that.
		/// </summary>
		public override void UnPackAttributes(String attributes)
		{
			#region Set codegen valid for old versions


			// The scenario's code-generation version decides which trailing fields are read. An
			// empty version, or one starting with '#', is treated as the current version for the
			// running mode.
			string codeGenScenario = ScenEdit.Get().getLoadedScenarioCodeGenVersionString();
			if (codeGenScenario == "" || codeGenScenario.StartsWith("#"))
			{
				//Target SimBaby
				codeGenScenario = RuntimeModeController.IsSimBabyMode() ?
					TCLCodeGenerator.CurrentCodeGenVersion_SimBaby :
					TCLCodeGenerator.CurrentCodeGenVersion_SimMan;
			}

			int codeGenMajorScenario = 0;
			int codeGenMinorScenario = 0;

			// The default major version is the first character of the current version string for
			// the running mode, and the minor version defaults to 0.
			if (RuntimeModeController.IsSimManMode())
				codeGenMajorScenario = Int32.Parse(TCLCodeGenerator.CurrentCodeGenVersion_SimMan.Substring(0, 1));
			else
				codeGenMajorScenario = Int32.Parse(TCLCodeGenerator.CurrentCodeGenVersion_SimBaby.Substring(0, 1));

			// For any version string other than 'NoVersion', major and minor are single digits
			// read at positions 0 and 2. For example, '3.7' gives major 3 and minor 7.
			if (codeGenScenario != "NoVersion")
			{
				codeGenMajorScenario = Int32.Parse(codeGenScenario.Substring(0, 1));
				codeGenMinorScenario = Int32.Parse(codeGenScenario.Substring(2, 1));
			}
			#endregion

			SupportClass.Tokenizer tok = new SupportClass.Tokenizer(attributes,";");
			String token = "";

			// Field 1: SpO2 as an integer percent.
			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					SPO2.Change = false;
				else
				{
					SPO2.Change = true;
					SPO2.CurrentValue = Int32.Parse(token);
					SpO2GroupBox.IsCollapsed = false;
				}
			}

			// Field 2: CO2 in hundredths of the storage form. It is converted with
			// CO2Helper.storageToPresentation, divided by 100 and rounded to one decimal.
			// getAttributes reverses this in the opposite order: presentationToStorage, then times
			// 100.
			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					CO2.Change = false;
				else
				{
					CO2.Change = true;
                    decimal storageValue = decimal.Parse(token);
					storageValue = CO2Helper.storageToPresentation(storageValue);
					storageValue = storageValue / 100.0m; // to mmHg
					CO2.CurrentValue = Decimal.Round(storageValue, 1);
					CO2GroupBox.IsCollapsed = false;
				}
			}

			// Fields 3 and 4: temperatures in hundredths of a degree Celsius. For example, '3720'
			// gives 37.20 °C. In Fahrenheit mode, 37.2 × 9/5 + 32 = 98.96, which is rounded to
			// 99.0.
			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					Temp.Change = false;
				else
				{
					Temp.Change = true;
					Decimal v = Decimal.Parse(token);
					v = v / 100;
					if (Params.TempInFahrenheit)
					{
						// to fahrenheit
						v = v * 9 / 5 + 32;
						v = Math.Round(v, 1);
					}					
					Temp.CurrentValue = v;
					BloodGroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					PTemp.Change = false;
				else
				{
					PTemp.Change = true;
					Decimal v = Decimal.Parse(token);
					v = v / 100;
					if (Params.TempInFahrenheit)
					{
						// to fahrenheit
						v = v * 9 / 5 + 32;
						v = Math.Round(v, 1);
					}					
					PTemp.CurrentValue = v;
					BloodGroupBox.IsCollapsed = false;
				}
			}

			// Fields 5 and 6: cardiac output and CVP in hundredths. For example, '160' gives 1.6.
			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					CO.Change = false;
				else
				{
					CO.Change = true;
					Decimal v = Decimal.Parse(token);
					v = v / 100;
					CO.CurrentValue = v;
					COGroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					CVP.Change = false;
				else
				{
					CVP.Change = true;
					Decimal v = Decimal.Parse(token);
					v = v / 100;
					CVP.CurrentValue = v;
					CVPGroupBox.IsCollapsed = false;
				}
			}

			// Fields 7 to 10: inspired and expired O2 and N2O as whole percent. Both values of a
			// pair expand the same group box.
			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					FIO2.Change = false;
				else
				{
					FIO2.Change = true;
					FIO2.CurrentValue = Int32.Parse(token);
					O2GroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					ETO2.Change = false;
				else
				{
					ETO2.Change = true;
					ETO2.CurrentValue = Int32.Parse(token);
					O2GroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					FIN2O.Change = false;
				else
				{
					FIN2O.Change = true;
					FIN2O.CurrentValue = Int32.Parse(token);
					N2OGroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					ETN2O.Change = false;
				else
				{
					ETN2O.Change = true;
					ETN2O.CurrentValue = Int32.Parse(token);
					N2OGroupBox.IsCollapsed = false;
				}
			}

			// Fields 11 and 12: inspired and expired anaesthetic agent in hundredths of a percent.
			// For example, '150' gives 1.5. The division is done in double before the cast to
			// decimal.
			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					FIAnaest.Change = false;
				else
				{
					FIAnaest.Change = true;
					FIAnaest.CurrentValue = (Decimal)(Int32.Parse(token) / 100.0);
					AGTGroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					ETAnaest.Change = false;
				else
				{
					ETAnaest.Change = true;
					ETAnaest.CurrentValue = (Decimal)(Int32.Parse(token) / 100.0);
					AGTGroupBox.IsCollapsed = false;
				}
			}

			// Fields 13 and 14: TOF count and TOF percent as integers.
			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					TOF.Change = false;
				else
				{
					TOF.Change = true;
					TOF.CurrentValue = Int32.Parse(token);
					TOFGroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					TOFPercent.Change = false;
				else
				{
					TOFPercent.Change = true;
					TOFPercent.CurrentValue = Int32.Parse(token);
					TOFGroupBox.IsCollapsed = false;
				}
			}

			// Fields 15 to 17: PAP systolic, WP and PAP diastolic, in that order, as whole mmHg.
			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					PAPSys.Change = false;
				else
				{
					PAPSys.Change = true;
					PAPSys.CurrentValue = Int32.Parse(token);
					PAPGroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					PAWP.Change = false;
				else
				{
					PAWP.Change = true;
					decimal value = Int32.Parse(token);
					PAWP.CurrentValue = value;
					PAPGroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextToken();
				if (token.Equals("-"))
					PAPDia.Change = false;
				else
				{
					PAPDia.Change = true;
					PAPDia.CurrentValue = Int32.Parse(token);
					PAPGroupBox.IsCollapsed = false;
				}
			}

			// Fields 18 to 20: flatline states for CO2, PAP and CVP, each stored as the integer
			// value of FlatlineControl.FlatLineID. These fields and the slope fields are read with
			// NextLine rather than NextToken.
			if (tok.HasMoreTokens())
			{
				token = tok.NextLine();
				if (token.Equals("-"))
					CO2FlatLineControl.SetFlatLine(FlatlineControl.FlatLineID.NO_CHANGE);
				else
				{
					CO2FlatLineControl.SetFlatLine((FlatlineControl.FlatLineID)Int32.Parse(token));
					CO2GroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextLine();
				if (token.Equals("-"))
					PAPFlatLineControl.SetFlatLine(FlatlineControl.FlatLineID.NO_CHANGE);
				else
				{
					PAPFlatLineControl.SetFlatLine((FlatlineControl.FlatLineID)Int32.Parse(token));
					PAPGroupBox.IsCollapsed = false;
				}
			}

			if (tok.HasMoreTokens())
			{
				token = tok.NextLine();
				if (token.Equals("-"))
					CVPFlatLineControl.SetFlatLine(FlatlineControl.FlatLineID.NO_CHANGE);
				else
				{
					CVPFlatLineControl.SetFlatLine((FlatlineControl.FlatLineID)Int32.Parse(token));
					CVPGroupBox.IsCollapsed = false;
				}
			}

			// Fields 21 and 22: expiration and inspiration slopes as decimals written with a dot.
			// Both fields call SetChange on the one shared flag, so the second field's '-' or
			// value decides the final flag. Each '.' is replaced with the en-US separator, itself
			// a dot, before parsing with that culture.
			if (tok.HasMoreTokens())
			{
				token = tok.NextLine();
				if (token.Equals("-"))
				{
					waveFormSlopeControl1.SetChange(false);
				}
				else
				{
					waveFormSlopeControl1.SetChange(true);
					CO2GroupBox.IsCollapsed = false;
					// If a slope fails to parse, a message box shows the token and the error text.
					// The flag set just above stays true.
					try
					{
						waveFormSlopeControl1.SetExpiration (Decimal.Parse(token.Replace(".", ((CultureInfo)format).NumberFormat.NumberDecimalSeparator), format));
					}
					catch (Exception e)
					{
						MessageBox.Show("Error when drawing slopes" + Environment.NewLine + token + Environment.NewLine + e.Message, "Error");
					}
				}
			}

			if (tok.HasMoreTokens())
			{
                token = tok.NextLine();
				if (token.Equals("-"))
				{
					waveFormSlopeControl1.SetChange(false);
				}
				else
				{
					waveFormSlopeControl1.SetChange(true);
					CO2GroupBox.IsCollapsed = false;
					try
					{
						waveFormSlopeControl1.SetInspiration (Decimal.Parse(token.Replace(".", ((CultureInfo)format).NumberFormat.NumberDecimalSeparator), format));
					}
					catch (Exception e)
					{
						MessageBox.Show("Error when drawing slopes" + Environment.NewLine + token + Environment.NewLine + e.Message, "Error");
					}
				}
			}

			// Fields 23 onward depend on the scenario version. Major 4 and above read cyanosis
			// limit, ICP, pH and PTC. Version 3.7 reads only cyanosis limit and ICP. Any other
			// version below 4 reads none of them, leaving those controls as they were.
			if (codeGenMajorScenario < 4)
			{
				if (codeGenMajorScenario == 3 && codeGenMinorScenario == 7)
				{
					if (tok.HasMoreTokens())
					{

						token = tok.NextToken();
						if (token.Equals("-"))
						{
							CyanosisLimit.Change = false;
						}
						else
						{
							CyanosisLimit.Change = true;
							CyanosisLimit.CurrentValue = Int32.Parse(token);
							SpO2GroupBox.IsCollapsed = false;
						}
					}

					if (tok.HasMoreTokens())
					{
						token = tok.NextToken();
						if (token.Equals("-"))
							ICP.Change = false;
						else
						{
							ICP.Change = true;
							// The stored ICP value is divided by Params.ICPConversionFactor to
							// give the display value, the reverse of the multiplication in
							// getAttributes.
							ICP.CurrentValue = (decimal)(Int32.Parse(token) / Params.ICPConversionFactor);
							ICPGroupBox.IsCollapsed = false;
						}
					}
				}
			}
			else
			{
				if (tok.HasMoreTokens())
				{

					token = tok.NextToken();
					if (token.Equals("-"))
					{
						CyanosisLimit.Change = false;
					}
					else
					{
						CyanosisLimit.Change = true;
						CyanosisLimit.CurrentValue = Int32.Parse(token);
						SpO2GroupBox.IsCollapsed = false;
					}
				}

				if (tok.HasMoreTokens())
				{
					token = tok.NextToken();
					if (token.Equals("-"))
						ICP.Change = false;
					else
					{
						ICP.Change = true;
						ICP.CurrentValue = (decimal)(Int32.Parse(token) / Params.ICPConversionFactor);
						ICPGroupBox.IsCollapsed = false;
					}
				}

				if (tok.HasMoreTokens())
				{
					token = tok.NextLine();
					if (token.Equals("-"))
						pH.Change = false;
					else
					{
						pH.Change = true;
						// pH is stored in hundredths. For example, '740' gives 7.40.
						pH.CurrentValue = (decimal)((double)(Int32.Parse(token)) / 100);
						PHGroupBox.IsCollapsed = false;
					}
				}

				if (tok.HasMoreTokens())
				{
					token = tok.NextToken();
					if (token.Equals("-"))
						PTC.Change = false;
					else
					{
						PTC.Change = true;
						PTC.CurrentValue = Int32.Parse(token);
						TOFGroupBox.IsCollapsed = false;
					}
				}
			}
		}

		/// <summary>
		/// Snapshots the current getAttributes string into theCancelAttributes.
		/// </summary>
		public override void setAttributes()
		{
			this.theCancelAttributes = getAttributes();
		}

		/// <summary>
		/// Serializes the controls into the 26-field string that UnPackAttributes reads back. Each
		/// field ends with ';', and '-' marks an unchanged parameter. Fractional values are stored
		/// as hundredths truncated by (int) casts; for example, CO 1.6 becomes 160. The field order
		/// here and in UnPackAttributes must stay identical.
		/// </summary>
		public override String getAttributes()
		{
			String attributes = "";

			// SpO2, and further down the cyanosis limit, are written as the decimal's own text
			// rather than through an int cast.
			if (SPO2.Change)
				attributes += SPO2.CurrentValue + ";";
			else
				attributes += "-;";

			if (CO2.Change)
			{
				string co2Storage = "";
				// CO2 is converted to its storage form first, then scaled by 100 and truncated.
				co2Storage = ((int)(CO2Helper.presentationToStorage(CO2.CurrentValue) * 100.0m)).ToString();
				attributes += co2Storage + ";";
			}
			else
				attributes += "-;";

			// convert back to celcius
			if (Temp.Change)
			{
				string tempStorage = "";
				// In Fahrenheit mode the value is converted back to Celsius before scaling. For
				// example, 99.0 °F gives (99 − 32) × 5/9 = 37.222…, which times 100 is 3722.2 and
				// is truncated to 3722.
				double temp = (double) Temp.CurrentValue;
				if (Params.TempInFahrenheit)
				{
					// (°F - 32) × 5/9 = °C × 9/5 + 32 
					temp = (temp - 32) * 5/9;
				}
				temp = temp * 100;
				tempStorage = ((int) temp).ToString();
				attributes += tempStorage + ";";
			}
			else
				attributes += "-;";

			if (PTemp.Change)
			{
				string tempStorage = "";
				double temp = (double) PTemp.CurrentValue;
				if (Params.TempInFahrenheit)
				{
					// (°F - 32) × 5/9 = °C × 9/5 + 32 
					temp = (temp - 32) * 5/9;
				}
				temp = temp * 100;
				tempStorage = ((int) temp).ToString();
				attributes += tempStorage + ";";
			}
			else
				attributes += "-;";


			// Example: CO 5.6 gives 560 and CVP 6.0 gives 600.
			if (CO.Change)
				attributes += ((int)(CO.CurrentValue*100)) + ";";
			else
				attributes += "-;";

			if (CVP.Change)
				attributes += ((int)(CVP.CurrentValue*100)) + ";";
			else
				attributes += "-;";
			
			if (FIO2.Change)
				attributes += ((int)FIO2.CurrentValue) + ";";
			else
				attributes += "-;";

			if (ETO2.Change)
				attributes += ((int)ETO2.CurrentValue) + ";";
			else
				attributes += "-;";

			if (FIN2O.Change)
				attributes += ((int)FIN2O.CurrentValue) + ";";
			else
				attributes += "-;";

			if (ETN2O.Change)
				attributes += ((int)ETN2O.CurrentValue) + ";";
			else
				attributes += "-;";

			// Agent concentrations are truncated to hundredths. For example, 1.5 % gives 150,
			// matching the division by 100 when they are read back.
			if (FIAnaest.Change)
				attributes += ((int)(FIAnaest.CurrentValue*100)) + ";";
			else
				attributes += "-;";

			if (ETAnaest.Change)
				attributes += ((int)(ETAnaest.CurrentValue*100)) + ";";
			else
				attributes += "-;";

			if (TOF.Change)
				attributes += ((int)TOF.CurrentValue) + ";";
			else
				attributes += "-;";

			if (TOFPercent.Change)
				attributes += ((int)TOFPercent.CurrentValue) + ";";
			else
				attributes += "-;";

			if (PAPSys.Change)
				attributes += ((int)PAPSys.CurrentValue) + ";";
			else
				attributes += "-;";

			if (PAWP.Change)
				attributes += ((int)PAWP.CurrentValue) + ";";
			else
				attributes += "-;";

			if (PAPDia.Change)
				attributes += ((int)PAPDia.CurrentValue) + ";";
			else
				attributes += "-;";

			// Each flatline state is written as its FlatLineID integer, or as '-' for NO_CHANGE.
			if (CO2FlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.NO_CHANGE)
				attributes += "-;";
			else
				attributes += (int) CO2FlatLineControl.GetFlatLine() + ";";

			if (PAPFlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.NO_CHANGE)
				attributes += "-;";
			else
				attributes += (int) PAPFlatLineControl.GetFlatLine() + ";";

			if (CVPFlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.NO_CHANGE)
				attributes += "-;";
			else
				attributes += (int) CVPFlatLineControl.GetFlatLine() + ";";

            // Both slope fields depend on the single shared change flag, so they are either both
            // numbers or both '-'. A comma produced by the current culture's decimal format is
            // turned into a dot, so UnPackAttributes can parse the value with en-US.
            if (waveFormSlopeControl1.GetChange())
				attributes += waveFormSlopeControl1.GetExpiration().ToString().Replace(",", ".") + ";";
			else
				attributes += "-;";

			if (waveFormSlopeControl1.GetChange())
				attributes += waveFormSlopeControl1.GetInspiration().ToString().Replace(",", ".") + ";";
			else
				attributes += "-;";

			if (CyanosisLimit.Change)
				attributes += CyanosisLimit.CurrentValue + ";";
			else
				attributes += "-;";

			// ICP is multiplied back by Params.ICPConversionFactor and truncated.
			if (ICP.Change)
				attributes += ((int)((double)ICP.CurrentValue * Params.ICPConversionFactor)) + ";";
			else
				attributes += "-;";

			if (pH.Change)
				attributes += ((int)(pH.CurrentValue * 100)) + ";";
			else
				attributes += "-;";

			if (PTC.Change)
				attributes += ((int)(PTC.CurrentValue)) + ";";
			else
				attributes += "-;";

			return attributes;
		}

		/// <summary>
		/// Adds one single-value response to responseGroup for each changed parameter. Each
		/// response comes from Unified.getSingleValueResponse and is keyed by an AllResponsesEnum
		/// id. Unlike getAttributes, values are written in their natural scale rather than as
		/// hundredths: temperatures, CO, CVP and agent concentrations as doubles, most others as
		/// ints.
		/// </summary>
		public override void writeToUnifiedFormat (ResponseGroupType responseGroup)
		{
			if (SPO2.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SpO2InPercent);
				svResp.NewValue = Unified.toUnifiedString((int)SPO2.CurrentValue);
			}

			if (CO2.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CO2PartialPressureInMmHg);
				// The unified CO2 value is the storage form truncated to an int, without the
				// times-100 scaling used in getAttributes.
				svResp.NewValue = Unified.toUnifiedString((int)CO2Helper.presentationToStorage(CO2.CurrentValue));
			}

			if (Temp.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.BloodTemperatureInDegreeCelcius);
				// Fahrenheit input is converted to Celsius but not rounded. For example, 99.0 °F
				// is written as 37.222…
				double temp = (double) Temp.CurrentValue;

				if (Params.TempInFahrenheit)
				{
					// (°F - 32) × 5/9 = °C × 9/5 + 32 
					temp = (temp - 32) * 5/9;
				}

				svResp.NewValue = Unified.toUnifiedString(temp);
			}

			if (PTemp.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PeripheralTemperatureInDegreeCelcius);
				double temp = (double) PTemp.CurrentValue;

				if (Params.TempInFahrenheit)
				{
					// (°F - 32) × 5/9 = °C × 9/5 + 32 
					temp = (temp - 32) * 5/9;
				}

				svResp.NewValue = Unified.toUnifiedString(temp);
			}

			if (CO.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CardiacOutputInLitersPerMinute);
				svResp.NewValue = Unified.toUnifiedString((double)CO.CurrentValue);
			}

			if (CVP.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CentralVenousPressureInMmHg);
				svResp.NewValue = Unified.toUnifiedString((double)CVP.CurrentValue);
			}

			if (FIO2.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.O2ConcentrationInspiredInPercent);
				svResp.NewValue = Unified.toUnifiedString((int)FIO2.CurrentValue);
			}

			if (ETO2.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.O2ConcentrationExpiredInPercent);
				svResp.NewValue = Unified.toUnifiedString((int)ETO2.CurrentValue);
			}

			if (FIN2O.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.N2OConcentrationInspiredInPercent);
				svResp.NewValue = Unified.toUnifiedString((int)FIN2O.CurrentValue);
			}

			if (ETN2O.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.N2OConcentrationExpiredInPercent);
				svResp.NewValue = Unified.toUnifiedString((int)ETN2O.CurrentValue);
			}

			if (FIAnaest.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AnestheticAgentConcentrationInspiredInPercent);
				svResp.NewValue = Unified.toUnifiedString((double)FIAnaest.CurrentValue);
			}

			if (ETAnaest.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AnestheticAgentConcentrationExpiredInPercent);
				svResp.NewValue = Unified.toUnifiedString((double)ETAnaest.CurrentValue);
			}

			if (TOF.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.TOFCount);
				svResp.NewValue = Unified.toUnifiedString((int)TOF.CurrentValue);
			}

			if (TOFPercent.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.TOFRatioInPercent);
				svResp.NewValue = Unified.toUnifiedString((int)TOFPercent.CurrentValue);
			}

			if (PAPSys.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAP_SystolicInMmHg);
				svResp.NewValue = Unified.toUnifiedString((int)PAPSys.CurrentValue);
			}

			if (PAWP.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.WP_InMmHg);
				svResp.NewValue = Unified.toUnifiedString((int)PAWP.CurrentValue);
			}

			if (PAPDia.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAP_DiastolicInMmHg);
				svResp.NewValue = Unified.toUnifiedString((int)PAPDia.CurrentValue);
			}

			//flatline
			if (CO2FlatLineControl.GetFlatLine() != FlatlineControl.FlatLineID.NO_CHANGE)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.EtCO2Flatline);
				// FLATLINE maps to true and WAVEFORM to false. Any other state besides NO_CHANGE
				// leaves NewValue unset.
				if (CO2FlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.FLATLINE)
					svResp.NewValue = Unified.toUnifiedString(true);
				else if (CO2FlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.WAVEFORM)
					svResp.NewValue = Unified.toUnifiedString(false);
			}

			//flatline
			if (PAPFlatLineControl.GetFlatLine() != FlatlineControl.FlatLineID.NO_CHANGE)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAP_Flatline);
				if (PAPFlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.FLATLINE)
					svResp.NewValue = Unified.toUnifiedString(true);
				else if (PAPFlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.WAVEFORM)
					svResp.NewValue = Unified.toUnifiedString(false);
			}

			//flatline
			if (CVPFlatLineControl.GetFlatLine() != FlatlineControl.FlatLineID.NO_CHANGE)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CVP_Flatline);
				if (CVPFlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.FLATLINE)
					svResp.NewValue = Unified.toUnifiedString(true);
				else if (CVPFlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.WAVEFORM)
					svResp.NewValue = Unified.toUnifiedString(false);
			}

			// Each slope is bucketed to one of three levels: at most 0.25 gives 4, at most 0.75
			// gives 50, and anything above gives 100. For example, 0.5 gives 50 and 0.8 gives 100.
			if (waveFormSlopeControl1.GetChange())
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Expiration);
				if (waveFormSlopeControl1.GetExpiration() <=  0.25m)
					svResp.NewValue = Unified.toUnifiedString(4);
				else if (waveFormSlopeControl1.GetExpiration() <= 0.75m)
					svResp.NewValue = Unified.toUnifiedString(50);
				else
					svResp.NewValue = Unified.toUnifiedString(100);
			}

			if (waveFormSlopeControl1.GetChange())
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Inspiration);
				if (waveFormSlopeControl1.GetInspiration() <= 0.25m)
					svResp.NewValue = Unified.toUnifiedString(4);
				else if (waveFormSlopeControl1.GetInspiration() <= 0.75m)
					svResp.NewValue = Unified.toUnifiedString(50);
				else
					svResp.NewValue = Unified.toUnifiedString(100);
			}

			// The threshold written depends on context. In the SIMBABY running mode and for
			// scenarios flagged Was3GScenario, an offset is added and the result is capped at 100.
			// Otherwise the value is written unchanged.
			if (CyanosisLimit.Change)
			{
				// In SIMBABY mode, the first CyanosisRestPositionThreshold response already in the
				// group is updated to the value plus 8, unless its value is the unified form of 0.
				// The scan stops at that first match either way.
				if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY)
				{
					//If this was a SimMan scenario edited as a SimBaby, this should set Cyanosis to the value set for the original SimMan scenario +8.
					//This is stored in the Responses up until reloading the scenario
					if (responseGroup.Responses != null && responseGroup.Responses.SingleValueResponses != null)
					{
						foreach (SingleValueResponseType svResp in responseGroup.Responses.SingleValueResponses.SingleValueResponseCol)
						{
							if (svResp.Id == Unified.toUnifiedResponseId(AllResponsesEnum.CyanosisRestPositionThreshold))
							{
								//No edit in this action = no change
								if (svResp.NewValue == Unified.toUnifiedString(0))
									break;
								svResp.NewValue = Unified.toUnifiedString(Math.Min((int)CyanosisLimit.CurrentValue + 8, 100));
								break;
							}
						}
					}

					//Else if the Cyanosis-value hasn't been set in this scenario, set it to the current value +8
					SingleValueResponseType svResp2 = Unified.getSingleValueResponse(responseGroup);
					// After the scan a new response with the same capped value is always added.
					// For example, 95 + 8 = 103 is capped to 100.
					svResp2.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CyanosisRestPositionThreshold);
					svResp2.NewValue = Unified.toUnifiedString(Math.Min((int)CyanosisLimit.CurrentValue + 8, 100));
				}
				//This was a 3G scenario - use an internal correction offset
				else if (ScenEdit.Get().Was3GScenario)
				{
					// For a Was3GScenario scenario the offset is 7, capped at 100. For example, 90
					// gives 97.
					SingleValueResponseType svResp2 = Unified.getSingleValueResponse(responseGroup);
					svResp2.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CyanosisRestPositionThreshold);
					svResp2.NewValue = Unified.toUnifiedString(Math.Min((int)CyanosisLimit.CurrentValue + 7, 100));
				}
				else
				{
					SingleValueResponseType svResp2 = Unified.getSingleValueResponse(responseGroup);
					svResp2.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CyanosisRestPositionThreshold);
					svResp2.NewValue = Unified.toUnifiedString((int)CyanosisLimit.CurrentValue);
				}
			}

			if (ICP.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.ICP_InTenthsMmHg);
				// ICP is converted back with Params.ICPConversionFactor and truncated, as in
				// getAttributes.
				svResp.NewValue = Unified.toUnifiedString((int)((double)ICP.CurrentValue * Params.ICPConversionFactor));
			}

			if (pH.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.pHInHundreds);
				// pH is written in hundredths. For example, 7.40 gives 740.
				svResp.NewValue = Unified.toUnifiedString((int)(pH.CurrentValue * 100));
			}

			if (PTC.Change)
			{
				SingleValueResponseType svResp = Unified.getSingleValueResponse(responseGroup);
				svResp.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PTC_InPercent);
				svResp.NewValue = Unified.toUnifiedString((int)PTC.CurrentValue);
			}
		}

		/// <summary>
		/// Builds command text joined by '; '. When RuntimeModeController.IsSimManMode() is true,
		/// SpO2, CO2, temperatures, CO and CVP go out as SendMonitorControl with values in
		/// hundredths, except SpO2 as is. Otherwise they go out as SendGuiTrendParameter, rounded
		/// to three decimals with a dot separator and ' $OFF $OFF' appended. Gas, agent, TOF, ICP
		/// and PTC values always use SendMonitorControl. PAP, WP, pH, cyanosis, flatline and slope
		/// settings add nothing here.
		/// </summary>
		public override String getAssociatedCode()
		{
			String attributes = "SendMonitorControl ";
			String attributesGraphs = "SendGuiTrendParameter ";
			String code = "";

			// SpO2 assigns code instead of appending to it. Every later item starts with '; ', so
			// the result begins with that separator whenever SpO2 is unchanged.
			if (SPO2.Change)
			{
				if (RuntimeModeController.IsSimManMode())
					code = attributes + "$SPO2 " + SPO2.CurrentValue;
				else
					code = attributesGraphs + "$SPO2 " + SPO2.CurrentValue + " $OFF $OFF";
			}

			if (CO2.Change)
			{
				string co2Storage = "";
				decimal co2 = CO2Helper.presentationToStorage(CO2.CurrentValue);
				string co2ForGraph = Decimal.Round(co2, 3).ToString().Replace(",", ".");
				// Decimal.ToInt32 truncates toward zero, so the monitor value is a whole number of
				// hundredths.
				co2Storage = Decimal.ToInt32(Decimal.Multiply(co2, 100)).ToString();

				if (RuntimeModeController.IsSimManMode())
					code += "; " + attributes + "$CO2 " + (co2Storage);
				else
					code += "; " + attributesGraphs + "$CO2 " + (co2ForGraph) + " $OFF $OFF";
			}

			if (Temp.Change)
			{
				string tempStorage = "";
				string tempForGraph = "";

				// Example in Fahrenheit mode: 99.0 °F becomes 37.2222…, which gives '37.222' for
				// the trend command and 3722 for the monitor command.
				Decimal temp = Temp.CurrentValue;
				if (Params.TempInFahrenheit)
				{
					// (°F - 32) × 5/9 = °C × 9/5 + 32 
					temp = ((temp - 32) * 5/9);
				}
				tempForGraph = Decimal.Round(temp, 3).ToString().Replace(",", ".");
				temp = Decimal.Multiply(temp, 100);

				tempStorage = Decimal.ToInt32(temp).ToString();

				if (RuntimeModeController.IsSimManMode())
					code += "; " + attributes + "$TEMP " + tempStorage;
				else
					code += "; " + attributesGraphs + "$TEMP " + tempForGraph + " $OFF $OFF";
			}

			if (PTemp.Change)
			{
				string tempStorage = "";
				string tempForGraph = "";

				Decimal temp = PTemp.CurrentValue;
				if (Params.TempInFahrenheit)
				{
					// (°F - 32) × 5/9 = °C × 9/5 + 32 
					temp = ((temp - 32) * 5/9);
				}
				tempForGraph = Decimal.Round(temp, 3).ToString().Replace(",", ".");
				temp = Decimal.Multiply(temp, 100);

				tempStorage = Decimal.ToInt32(temp).ToString();

				if (RuntimeModeController.IsSimManMode())
					code += "; " + attributes + "$PTEMP " + tempStorage;
				else
					code += "; " + attributesGraphs + "$PTEMP " + tempForGraph + " $OFF $OFF";
			}


			if(CO.Change)
			{
				String cO = "";
				decimal itemp = CO.CurrentValue;
				String cOForGraph = Decimal.Round(itemp, 3).ToString().Replace(",", ".");
				cO = Decimal.ToInt32(Decimal.Multiply(itemp, 100)).ToString();

				if (RuntimeModeController.IsSimManMode())
					code += "; " + attributes +  "$CO " + cO;
				else
					code += "; " + attributesGraphs +  "$CO " + cOForGraph + " $OFF $OFF";
			}

			if(CVP.Change)
			{
				String cVP = "";
				decimal itemp = CVP.CurrentValue;
				String cVPForGraph = Decimal.Round(itemp, 3).ToString().Replace(",", ".");
				cVP = Decimal.ToInt32(Decimal.Multiply(itemp, 100)).ToString();

				if (RuntimeModeController.IsSimManMode())
					code += "; " + attributes + "$CVP " + cVP;
				else
					code += "; " + attributesGraphs + "$CVP " + cVPForGraph + " $OFF $OFF";
			}

			if(FIO2.Change)
			{
				String FIo2 = "";
				// Gas and agent concentrations are sent in hundredths of a percent. For example,
				// 21 % becomes 2100 and 1.5 % becomes 150.
				FIo2 = Decimal.ToInt32(Decimal.Multiply(FIO2.CurrentValue, 100)).ToString();
				code += "; "+attributes+"$FIO2 " + FIo2;
			}

			if(ETO2.Change)
			{
				String EtO2 = "";
				EtO2 = Decimal.ToInt32(Decimal.Multiply(ETO2.CurrentValue, 100)).ToString();
				code += "; "+attributes+"$ETO2 " + EtO2;
			}

			if(FIN2O.Change)
			{
				String FIn2O = "";
				FIn2O = Decimal.ToInt32(Decimal.Multiply(FIN2O.CurrentValue, 100)).ToString();
				code += "; "+attributes+"$FIN2O " + FIn2O;
			}

			if(ETN2O.Change)
			{
				String EtN2O = "";
				EtN2O = Decimal.ToInt32(Decimal.Multiply(ETN2O.CurrentValue, 100)).ToString();
				code += "; "+attributes+"$ETN2O " + EtN2O;
			}

			if(FIAnaest.Change)
			{
				String FIAnes = "";
				FIAnes = Decimal.ToInt32(Decimal.Multiply(FIAnaest.CurrentValue, 100)).ToString();
				code += "; "+attributes+"$FIANES " + FIAnes;
			}

			if(ETAnaest.Change)
			{
				String Etanes = "";
				Etanes =Decimal.ToInt32(Decimal.Multiply(ETAnaest.CurrentValue, 100)).ToString();
				code += "; "+attributes+"$ETANES " + Etanes;
			}

			if(TOF.Change)
				code += "; "+attributes+"$TO4 " + TOF.CurrentValue;

			if(TOFPercent.Change)
				code += "; "+attributes+"$TO4FR " + TOFPercent.CurrentValue;

			// ICP and PTC are sent as the displayed current values, with no scaling applied.
			if (ICP.Change)
				code += "; " + attributes + "$ICP " + ICP.CurrentValue;

			if (PTC.Change)
				code += "; " + attributes + "$PTC " + PTC.CurrentValue;

			return code;
		}

		/// <summary>
		/// Builds a summary separated by '§': the translated title, then one entry ending in ' § '
		/// for each changed parameter or flatline setting. Numbers are rounded to each parameter's
		/// display precision and followed by the control's unit label.
		/// </summary>
		public override String getIdentification()
		{
			String identification = Params.resTranslate("titleVitalSignsText")+"§ ";

			if (SPO2.Change)
			{
				identification += Params.resTranslate("SpO2Text") + " = " + Decimal.Round(SPO2.CurrentValue, 0) + " %";
				identification = identification + " § ";
			}

			if (CyanosisLimit.Change)
			{
				identification += Params.resTranslate("CyanosisLimitText") + " = ";
				if (CyanosisLimit.Change)
				{
					identification += CyanosisLimit.CurrentValue + " %";
				}
				else
					identification += "-";
				identification = identification + " § ";
			}

			// CO2 is rounded to the box's own DecimalPlaces, which CO2Helper sets.
			if (CO2.Change)
				identification += Params.resTranslate("etCO2Text") + " = " + Decimal.Round(CO2.CurrentValue, CO2.DecimalPlaces) + " " + CO2.UnitLabel + " § ";

			if (CO2FlatLineControl.GetFlatLine() != FlatlineControl.FlatLineID.NO_CHANGE)
				identification += Params.resTranslate("CO2Text") + " " + (CO2FlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.FLATLINE ? Params.resTranslate("FlatlineTxt") : Params.resTranslate("NoflatlineTxt")) + " § ";

			// Slopes are shown as 1 minus the stored value. For example, an expiration of 0.25 is
			// shown as 0.75.
			if (waveFormSlopeControl1.GetChange())
			{
				identification += Params.resTranslate("CO2WaveformText") + " = (" + (1 - waveFormSlopeControl1.GetExpiration()).ToString()  + "),(" + (1 - waveFormSlopeControl1.GetInspiration()).ToString()  + ") § ";
			}

			if (Temp.Change)
				identification += Params.resTranslate("tempText") + " = " + Decimal.Round(Temp.CurrentValue, 1) + " " + Temp.UnitLabel + " § ";

			if (PTemp.Change)
				identification += Params.resTranslate("PTempText") + " = " + Decimal.Round(PTemp.CurrentValue, 1) + " " + PTemp.UnitLabel + " § ";

			if (CO.Change)
				identification += Params.resTranslate("COText") + " = " + Decimal.Round(CO.CurrentValue, 1) + " " + CO.UnitLabel + " § ";

			if (CVP.Change)
				identification += Params.resTranslate("CVPText") + " = " + Decimal.Round(CVP.CurrentValue, 1) + " " + CVP.UnitLabel + " § ";

			if (CVPFlatLineControl.GetFlatLine() != FlatlineControl.FlatLineID.NO_CHANGE)
				identification += Params.resTranslate("CVPText") + " " + (CVPFlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.FLATLINE ? Params.resTranslate("FlatlineTxt") : Params.resTranslate("NoflatlineTxt")) + " § ";

			if (PAPSys.Change)
				identification += Params.resTranslate("PAPSysText") + " = " + Decimal.Round(PAPSys.CurrentValue, 0) + " " + PAPSys.UnitLabel + " § ";

			if (PAPDia.Change)
				identification += Params.resTranslate("PAPDiaText") + " = " + Decimal.Round(PAPDia.CurrentValue, 0) + " " + PAPDia.UnitLabel + " § ";

			if (PAWP.Change)
				identification += Params.resTranslate("PAWPText") + " = " + Decimal.Round(PAWP.CurrentValue, 0) + " " + PAWP.UnitLabel + " § ";

			if (PAPFlatLineControl.GetFlatLine() != FlatlineControl.FlatLineID.NO_CHANGE)
				identification += Params.resTranslate("PAPText") + " " + (PAPFlatLineControl.GetFlatLine() == FlatlineControl.FlatLineID.FLATLINE ? Params.resTranslate("FlatlineTxt") : Params.resTranslate("NoflatlineTxt")) + " § ";

			// Gas and agent values are rounded to two decimals, even where the box shows whole
			// numbers.
			if (FIO2.Change)
				identification += Params.resTranslate("FiO2Text") + " = " + Decimal.Round(FIO2.CurrentValue, 2) + " " + FIO2.UnitLabel + " § ";

			if (ETO2.Change)
				identification += Params.resTranslate("ETO2Text") + " = " + Decimal.Round(ETO2.CurrentValue, 2) + " " + ETO2.UnitLabel + " § ";

			if (FIN2O.Change)
				identification += Params.resTranslate("FiN2OText") + " = " + Decimal.Round(FIN2O.CurrentValue, 2) + " " + FIN2O.UnitLabel + " § ";

			if (ETN2O.Change)
				identification += Params.resTranslate("ETN2OText") + " = " + Decimal.Round(ETN2O.CurrentValue, 2) + " " + ETN2O.UnitLabel + " § ";

			if (FIAnaest.Change)
				identification += Params.resTranslate("FiAnestText") + " = " + Decimal.Round(FIAnaest.CurrentValue, 2) + " " + FIAnaest.UnitLabel + " § ";

			if (ETAnaest.Change)
				identification += Params.resTranslate("ETAnestText") + " = " + Decimal.Round(ETAnaest.CurrentValue, 2) + " " + ETAnaest.UnitLabel + " § ";

			if (TOF.Change)
				identification += Params.resTranslate("TO4Text") + " = " + Decimal.Round(TOF.CurrentValue, 0) + " " + TOF.UnitLabel + " § ";

			if (TOFPercent.Change)
				identification += Params.resTranslate("TO4FRText") + " = " + Decimal.Round(TOFPercent.CurrentValue, 0) + " " + TOFPercent.UnitLabel + " § ";

			if (ICP.Change)
				identification += Params.resTranslate("ICPText") + " = " + Decimal.Round(ICP.CurrentValue, 1) + " " + ICP.UnitLabel + " § ";

			if (pH.Change)
				identification += Params.resTranslate("pHText") + " = " + Decimal.Round(pH.CurrentValue, 2) + " § ";

			if (PTC.Change)
				identification += Params.resTranslate("PTCText") + " = " + Decimal.Round(PTC.CurrentValue, 0) + " " + PTC.UnitLabel + " § ";

			// If nothing was added after the title, the result is an empty string. Otherwise the
			// trailing ' § ' is removed by cutting the last three characters.
			if (identification.Equals(Params.resTranslate("titleVitalSignsText") + "§ "))
				identification = "";
			else
				identification = identification.Substring(0, identification.Length - 3);

			return identification;
		}

		protected override void onCancel()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void Temp_Validated(object sender, System.EventArgs e)
		{
			checkTbloodTperiRelation();
		}

		private void PTemp_Validated(object sender, System.EventArgs e)
		{
			checkTbloodTperiRelation();
		}

		private void checkTbloodTperiRelation()
		{
		}

		/// <summary>
		/// Reruns the layout at load, so the form's size reflects which group boxes are collapsed
		/// at that moment.
		/// </summary>
		private void VitalSignsAction_Load(object sender, EventArgs e)
		{
			AdjustLayout();
		}

		/// <summary>
		/// Puts the cursor in the SpO2 box when the dialog first appears.
		/// </summary>
		private void VitalSignsAction_Shown(object sender, EventArgs e)
		{
			SPO2.Focus();
		}
	}
}
