/*
 * Builds a dialog where the user sets a new maximum and minimum for each trend curve, or leaves a
 * curve at "no change", and turns those settings into scenario data. The constructor gets the
 * curve list from a shared TrendParamReader and builds one label, unit label and MaxMinControl row
 * per curve. If any curve's rows are missing, it falls back to the fixed controls laid out by
 * InitializeComponent. All later work goes through maxMinControlArray, indexed by curve id.
 * UnPackAttributes fills it from a "max;min;" string, and getAttributes writes it back in the same
 * shape. writeToUnifiedFormat turns it into paired lower and upper bound responses, and
 * getIdentification turns it into a readable summary. Display values are converted to and from
 * storage units for temperature, CO2 pressure, ICP and curves stored times 100.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using MaxMinControl;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using System.Data;


namespace SimMan
{
    public class TrendMaxMinAction : ScenarioElement
    {
        /// <summary>
        /// Shared by every instance of the dialog, so the trend XML is parsed once and reused until
        /// the configured path changes.
        /// </summary>
        private static TrendParamReader myTrendReader = null;
        /// <summary>
        /// Path that myTrendReader was built from; the constructor compares it with
        /// Params.TrendParamXmlPath to decide whether to re-read.
        /// </summary>
        private static string myLastReadTrendParam = "";

        
        /// <summary>
        /// Slot i holds the control for curve id i, from 1 to NumOfCurves. Slot 0 is never filled
        /// and stays null, which is why FindControl checks for null.
        /// </summary>
        private MaxMinControl.MaxMinControl[] maxMinControlArray;
		private System.Windows.Forms.Label maxLabel;
		private System.Windows.Forms.Label minLabel;
		private System.Windows.Forms.Label SpO2Label;
		private System.Windows.Forms.Label CO2Label;
		private System.Windows.Forms.Label TempLabel;
		private System.Windows.Forms.Label BPLabel;
		private System.Windows.Forms.Label BRLabel;
		private System.Windows.Forms.Label BPDiaLabel;
		private System.Windows.Forms.Label COLabel;
		private System.Windows.Forms.Label CVPLabel;
		private System.Windows.Forms.Label HRLabel;
		private System.Windows.Forms.Label PAWPLabel;
		private System.Windows.Forms.Label PAPSysLabel;
		private System.Windows.Forms.Label PAPDiaLabel;
		private System.Windows.Forms.Label SpO2Unit;
		private System.Windows.Forms.Label CO2Unit;
		private System.Windows.Forms.Label TempUnit;
		private System.Windows.Forms.Label BPUnit;
		private System.Windows.Forms.Label BPDiaUnit;
		private System.Windows.Forms.Label HRUnit;
		private System.Windows.Forms.Label CVPUnit;
		private System.Windows.Forms.Label COUnit;
		private System.Windows.Forms.Label BRUnit;
		private System.Windows.Forms.Label PAWPUnit;
		private System.Windows.Forms.Label PAPSysUnit;
		private System.Windows.Forms.Label PAPDiaUnit;
		/// <summary>
		/// These fixed controls are only placed on the panel by InitializeComponentsManually, but
		/// TranslateGUIstrings sets their texts in both cases.
		/// </summary>
		private MaxMinControl.MaxMinControl SPO2Control;
		private MaxMinControl.MaxMinControl CO2Control;
		private MaxMinControl.MaxMinControl TempControl;
		private MaxMinControl.MaxMinControl BPSysControl;
		private MaxMinControl.MaxMinControl BPDiaControl;
		private MaxMinControl.MaxMinControl HRControl;
		private MaxMinControl.MaxMinControl BRControl;
		private MaxMinControl.MaxMinControl COControl;
		private MaxMinControl.MaxMinControl CVPControl;
		private MaxMinControl.MaxMinControl PAPSysControl;
		private MaxMinControl.MaxMinControl PAPDiaControl;
		private MaxMinControl.MaxMinControl PAWPControl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Steps run in a fixed order: reader, array, designer controls, curve rows, layout,
		/// translation. The array must be sized before rows are stored in it, and the controls
		/// created by InitializeComponent must exist before TranslateGUIstrings uses them.
		/// </summary>
		public TrendMaxMinAction() : base()
		{
			// Rebuilds the shared reader when none exists yet or when the configured path differs
			// from the one last read. Otherwise it keeps the cached reader.
			if (myTrendReader == null || Params.TrendParamXmlPath != myLastReadTrendParam)
			{
				myTrendReader = new TrendParamReader(Params.TrendParamXmlPath);
				myLastReadTrendParam = Params.TrendParamXmlPath;
			}

			// One extra slot so the array index equals the 1-based curve id. For example, 12
			// curves give a length of 13, with indices 1 to 12 in use.
			maxMinControlArray = new MaxMinControl.MaxMinControl[myTrendReader.NumOfCurves + 1];
			// Zero this array
			maxMinControlArray.Initialize();
			
			// Creates the fixed labels and controls and sizes contentPanel from the resources,
			// before any curve rows are added to it.
			InitializeComponent();

			// A false result can come part way through the loop, so rows built for earlier curves
			// stay on the panel when the manual controls are added.
			if (!InitializeComponentsFromXmlFile())
			{
				InitializeComponentsManually();
			}
			
			AdjustLayout();

			TranslateGUIstrings();
		}

		/// <summary>
		/// Maps the curve "name" column of the trend XML to a resource key and returns its
		/// translated text. Any name not listed returns "", so its row label reads just ":" and its
		/// entry in getIdentification has no name.
		/// </summary>
		string translateParameterName(string orgName)
		{
			switch (orgName)
			{
				case "SpO2":
					return Params.resTranslate("SpO2Text");
				case "CO2":
					return Params.resTranslate("etCO2Text");
				case "Tblood":
					return Params.resTranslate("tempText");
				case "BPSys":
					return Params.resTranslate("bpSysText");
				case "BPDia":
					return Params.resTranslate("bpDiaText");
				case "HR":
					return Params.resTranslate("hrText");
				case "RR":
					return Params.resTranslate("rrText");
				case "CO":
					return Params.resTranslate("COText");
				case "pH":
					return Params.resTranslate("pHText");
				case "CVP":
					return Params.resTranslate("CVPText");
				case "PAPSys":
					return Params.resTranslate("PAPSysText");
				case "PAPDia":
					return Params.resTranslate("PAPDiaText");
				case "PAWP":
					return Params.resTranslate("PAWPText");
				case "inO2-etO2":
					return Params.resTranslate("absorbedOxygenText");
				case "inN2O-etN2O":
					return Params.resTranslate("absorbedNitrousText");
				case "inAGT-etAGT":
					return Params.resTranslate("absorbedAnAgentText");
				case "ICP":
					return Params.resTranslate("ICPText");
				case "TOF":
					return Params.resTranslate("TO4Text");
				case "TOF %":
					return Params.resTranslate("TO4FRText");
				case "PTC":
					return Params.resTranslate("PTCText");		
				default:
					return "";
			}
		}

		/// <summary>
		/// Converts in float, then rounds to whole degrees. For example, 37 °C gives 98.6, which
		/// rounds to 99, and 20 °C gives exactly 68.
		/// </summary>
		decimal convertToFahrenheit(decimal celsius)
		{
			return decimal.Round((decimal)((((float)celsius)*9f/5f) + 32), 0);
		}

		/// <summary>
		/// Builds one row per curve from two XML rows: the unique-curve row (name, savename,
		/// absmin, absmax) and the trend row (ylabel, increment). It returns false as soon as
		/// either row is missing for any curve, and true once every curve has a row.
		/// </summary>
		private bool InitializeComponentsFromXmlFile()
		{	
			bool etCO2Flag = false;
			// A fixed "." separator, so increment and limit strings from the XML parse the same
			// whatever the current culture is.
			System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
			nfi.NumberDecimalSeparator = ".";
			
			for (int i=1;i<=(myTrendReader.NumOfCurves);i++)
			{
					DataRow dr = myTrendReader.ReadUniqueCurveDataRow(Convert.ToString(i));
					DataRow drTrend = myTrendReader.ReadTrendRowFromUniqueCurveId(Convert.ToString(i));
					// Both rows are needed: the label and limits come from dr, and the unit and
					// step come from drTrend.
					if ( (dr == null) || (drTrend == null) )
					{
						return false;
					}
				
					
					// Row i sits at y = 28 + 32*(i-1). For curve 3 that is 92 for the labels; the
					// control is placed 4 px higher, at 88, and at x = 184.
					int xPos1 = 20;
					int yPos1 = 28;
					int xPos2 = 124;
					int yDelta = 32;
				
					
					Label label = new Label();
					// Label and unit names carry the savename, so each row's controls can be told
					// apart by name on the panel.
					label.Name = "label" + (string)dr["savename"];
					label.Location = new System.Drawing.Point(xPos1,yPos1+(yDelta*(i-1)));
					label.Size = new System.Drawing.Size(104, 16);
					label.Text = (translateParameterName((string) dr["name"])) + ":";
					label.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Bold);
					this.contentPanel.Controls.Add(label);

					Label unitLabel = new Label();
					unitLabel.Name = "unit" + (string)dr["savename"];
					unitLabel.Location = new System.Drawing.Point(xPos2,yPos1+(yDelta*(i-1)));
					unitLabel.Size = new System.Drawing.Size(56, 16);
					// The unit text starts as the raw ylabel. The checks below replace the known
					// values with translated text, and any other value is shown as it is.
					unitLabel.Text = (string)drTrend["ylabel"];
					if (unitLabel.Text.Equals("temperature"))
					{
						if (Params.TempInFahrenheit)
							unitLabel.Text = Params.resTranslate("degreeFahrenheitText");
						else
							unitLabel.Text = Params.resTranslate("degreeCelsiusText");
					}
					// etCO2Flag is set again for every curve, so the CO2 conversion further down
					// only applies to the row whose ylabel is "pressure".
					if (unitLabel.Text.Equals("pressure"))
					{
						unitLabel.Text = CO2Helper.CO2UnitText;
						etCO2Flag = true;
					}
					else
						etCO2Flag = false;
					if (unitLabel.Text.Equals("mmHg"))
					{
						unitLabel.Text = Params.resTranslate("mmHgText");
					}
					if (unitLabel.Text.Equals("l/min"))
					{
						unitLabel.Text = Params.resTranslate("literPerMinText");
					}
					if (unitLabel.Text.Equals("BPM"))
					{
						unitLabel.Text = Params.resTranslate("beatsPerMinText");
					}
					this.contentPanel.Controls.Add(unitLabel);

					MaxMinControl.MaxMinControl trendMinMaxControl = new MaxMinControl.MaxMinControl();
					trendMinMaxControl.Change = false;
					// IdText takes the savename. FindControl, getAttributes and
					// writeToUnifiedFormat all look up curves by this value, such as "BPSys" or
					// "ICP".
					trendMinMaxControl.IdText = (string)dr["savename"];
					trendMinMaxControl.CheckBoxWidth = 129;
					trendMinMaxControl.CheckText = Params.resTranslate("changeText");
					trendMinMaxControl.NoChangeText = Params.resTranslate("NochangeTxt");
					trendMinMaxControl.CurrentMaximum = 8;
					trendMinMaxControl.CurrentMinimum = 0;
					// The increment sets both the step and the decimal places. 0.05 gives 2
					// places, 0.1 or 0.5 give 1, and 1 or more give 0.
					decimal step = Convert.ToDecimal((string)drTrend["increment"], nfi);
					trendMinMaxControl.Step = step;
					if (step < 1.0M)
					{
						if (step < 0.1M)
							trendMinMaxControl.DecimalPlaces = 2;
						else
							trendMinMaxControl.DecimalPlaces = 1;
					}
					else
					{
						trendMinMaxControl.DecimalPlaces = 0;
					}
					trendMinMaxControl.Delimiter = '.';
					trendMinMaxControl.Location = new System.Drawing.Point(xPos1+164, yPos1-4+((i-1)*yDelta));

					// Whole-number limits parse directly. A string such as "37.5" makes
					// Convert.ToInt32 throw, and then the catch parses both limits as decimals
					// with the "." separator.
					try
					{
						trendMinMaxControl.Maximum = Convert.ToInt32(dr["absmax"]);
						trendMinMaxControl.Minimum = Convert.ToInt32(dr["absmin"]);
					}
					catch (Exception)
					{
						trendMinMaxControl.Maximum = Convert.ToDecimal((string)dr["absmax"], nfi);
						trendMinMaxControl.Minimum = Convert.ToDecimal((string)dr["absmin"], nfi);
					}

					// saved as celcius in xml file but displayed in fahrenheit
					if (unitLabel.Text == Params.resTranslate("degreeFahrenheitText"))
					{
						decimal min =convertToFahrenheit(trendMinMaxControl.Minimum);
						decimal max = convertToFahrenheit(trendMinMaxControl.Maximum);
						trendMinMaxControl.Maximum = max;
						trendMinMaxControl.Minimum = min;
						trendMinMaxControl.Step = trendMinMaxControl.Step * 2;
					}
					else if (trendMinMaxControl.IdText == "ICP")
					{
						// ICP limits are divided by Params.ICPConversionFactor into the display
						// unit. getAttributes and writeToUnifiedFormat multiply by the same factor
						// to go back.
						decimal min = (decimal)((double)trendMinMaxControl.Minimum / Params.ICPConversionFactor);
						decimal max = (decimal)(((double)trendMinMaxControl.Maximum) / Params.ICPConversionFactor);
						trendMinMaxControl.Maximum = max;
						trendMinMaxControl.Minimum = min;
						unitLabel.Text = Params.ICPUnit;
					}
					// The CO2 conversion runs last for pressure rows, so its step and decimal
					// places replace the ones derived from the XML increment.
					if (etCO2Flag)
					{
						trendMinMaxControl.Maximum = CO2Helper.storageToPresentation(trendMinMaxControl.Maximum);
						trendMinMaxControl.Minimum = CO2Helper.storageToPresentation(trendMinMaxControl.Minimum);
						trendMinMaxControl.DecimalPlaces = CO2Helper.DecimalPlaces;
						trendMinMaxControl.Step = CO2Helper.Step;
					}
					trendMinMaxControl.NoChangeText = Params.resTranslate("NochangeTxt");
					trendMinMaxControl.Padding = 20;
					trendMinMaxControl.Size = new Size(340, 20);
					this.contentPanel.Controls.Add(trendMinMaxControl);

					// Every row shares one handler, which decides from the control's IdText
					// whether it belongs to a coupled pair.
					trendMinMaxControl.OnChange = new System.EventHandler(ValidateCoupledMinMax);
								
					// store for later reference
					maxMinControlArray[i] = trendMinMaxControl;

			}  // for-loop over parameters

			return true;
		}

		/// <summary>
		/// The sender is a child control inside a MaxMinControl, so its Parent is the row that
		/// changed. For a BP or PAP row, it copies that row's checked state to both halves of the
		/// pair. It then keeps systolic at least 10 (BP) or 5 (PAP) above diastolic. For example,
		/// with BPSys max 120 and BPDia max 115, 120 &lt; 125, so diastolic max becomes 110.
		/// </summary>
		private void ValidateCoupledMinMax(object sender, EventArgs e)
		{
			MaxMinControl.MaxMinControl activeControl = ((MaxMinControl.MaxMinControl)((Control)sender).Parent);

			if(activeControl.IdText.StartsWith("PAP"))
			{
				MaxMinControl.MaxMinControl diaControl = FindControl("PAPDia");
				MaxMinControl.MaxMinControl sysControl = FindControl("PAPSys");

				diaControl.SetChecked(activeControl.Checked());
				sysControl.SetChecked(activeControl.Checked());

				if(diaControl.CurrentMaximum > (decimal)0.0 && sysControl.CurrentMaximum < (diaControl.CurrentMaximum + 5))
					diaControl.CurrentMaximum = sysControl.CurrentMaximum - 5;
				// The minimum is fixed by raising systolic, not by lowering diastolic. For
				// example, with PAPDia min 20 and PAPSys min 22, 25 > 22, so systolic min becomes
				// 25. Each adjustment only runs when the diastolic value is above zero.
				if(diaControl.CurrentMinimum > (decimal)0.0 && (diaControl.CurrentMinimum + 5) > sysControl.CurrentMinimum)
					sysControl.CurrentMinimum = diaControl.CurrentMinimum + 5;
			}
			// IdText values starting with "PAP" do not start with "BP", so at most one of the two
			// blocks runs for a given row.
			if(activeControl.IdText.StartsWith("BP"))
			{
				MaxMinControl.MaxMinControl diaControl = FindControl("BPDia");
				MaxMinControl.MaxMinControl sysControl = FindControl("BPSys");

				diaControl.SetChecked(activeControl.Checked());
				sysControl.SetChecked(activeControl.Checked());

				if(diaControl.CurrentMaximum > (decimal)0.0 && sysControl.CurrentMaximum < (diaControl.CurrentMaximum + 10))
					diaControl.CurrentMaximum = sysControl.CurrentMaximum - 10;
				if(diaControl.CurrentMinimum > (decimal)0.0 && (diaControl.CurrentMinimum + 10) > sysControl.CurrentMinimum)
					sysControl.CurrentMinimum = diaControl.CurrentMinimum + 10;
			}
		}
		/// <summary>
		/// Linear scan over the array that returns the first control whose IdText matches exactly,
		/// or null if none does. Slot 0 and other null slots are skipped.
		/// </summary>
		private MaxMinControl.MaxMinControl FindControl(string name)
		{
			for(int i = 0; i < maxMinControlArray.Length; i++)
			{
				if(maxMinControlArray[i] != null && maxMinControlArray[i].IdText == name)
					return maxMinControlArray[i];
			}
			return null;
		}

		/// <summary>
		/// Fallback used when the XML rows cannot be built. It places the fixed controls on the
		/// panel, but does not store them in maxMinControlArray.
		/// </summary>
		private void InitializeComponentsManually()
		{
			contentPanel.Controls.Add(this.PAPDiaControl);
			contentPanel.Controls.Add(this.PAPDiaUnit);
			contentPanel.Controls.Add(this.PAPDiaLabel);
			contentPanel.Controls.Add(this.PAWPControl);
			contentPanel.Controls.Add(this.PAPSysControl);
			contentPanel.Controls.Add(this.PAWPUnit);
			contentPanel.Controls.Add(this.PAPSysUnit);
			contentPanel.Controls.Add(this.PAWPLabel);

			contentPanel.Controls.Add(this.PAPSysLabel);
			contentPanel.Controls.Add(this.CVPControl);
			contentPanel.Controls.Add(this.COControl);
			contentPanel.Controls.Add(this.BRControl);
			contentPanel.Controls.Add(this.HRControl);
			contentPanel.Controls.Add(this.BPDiaControl);
			contentPanel.Controls.Add(this.BPSysControl);
			contentPanel.Controls.Add(this.TempControl);
			contentPanel.Controls.Add(this.CO2Control);
			contentPanel.Controls.Add(this.SPO2Control);
			contentPanel.Controls.Add(this.CVPUnit);
			contentPanel.Controls.Add(this.COUnit);
			contentPanel.Controls.Add(this.BRUnit);
			contentPanel.Controls.Add(this.HRUnit);
			contentPanel.Controls.Add(this.BPDiaUnit);
			contentPanel.Controls.Add(this.BPUnit);
			contentPanel.Controls.Add(this.TempUnit);
			contentPanel.Controls.Add(this.CO2Unit);
			contentPanel.Controls.Add(this.SpO2Unit);
			contentPanel.Controls.Add(this.HRLabel);
			contentPanel.Controls.Add(this.CVPLabel);
			contentPanel.Controls.Add(this.COLabel);

			contentPanel.Controls.Add(this.BRLabel);
			contentPanel.Controls.Add(this.BPDiaLabel);
			contentPanel.Controls.Add(this.BPLabel);
			contentPanel.Controls.Add(this.TempLabel);
			contentPanel.Controls.Add(this.CO2Label);
			contentPanel.Controls.Add(this.SpO2Label);

			// Curves left without a generated row get a control that is not shown, so the
			// per-curve loops find one for every curve.
			for (int i = 1; i < maxMinControlArray.Length; i++)
				if (maxMinControlArray[i] == null) maxMinControlArray[i] = new MaxMinControl.MaxMinControl();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on an explicit dispose does it release the designer component container, and
			// then always passes on to the base class.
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
		/// Creates the fixed labels and MaxMinControls and loads their positions, sizes and texts
		/// from the resources for this type. The decimal constructors take raw bits, so a last
		/// element of 65536 sets scale 1: {2,0,0,65536} is 0.2 and {1,0,0,65536} is 0.1.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TrendMaxMinAction));
			this.SpO2Label = new System.Windows.Forms.Label();
			this.CO2Label = new System.Windows.Forms.Label();
			this.TempLabel = new System.Windows.Forms.Label();
			this.BPLabel = new System.Windows.Forms.Label();
			this.BPDiaLabel = new System.Windows.Forms.Label();
			this.BRLabel = new System.Windows.Forms.Label();
			this.COLabel = new System.Windows.Forms.Label();
			this.CVPLabel = new System.Windows.Forms.Label();
			this.HRLabel = new System.Windows.Forms.Label();
			this.SpO2Unit = new System.Windows.Forms.Label();
			this.CO2Unit = new System.Windows.Forms.Label();
			this.TempUnit = new System.Windows.Forms.Label();
			this.BPUnit = new System.Windows.Forms.Label();
			this.BPDiaUnit = new System.Windows.Forms.Label();
			this.HRUnit = new System.Windows.Forms.Label();
			this.CVPUnit = new System.Windows.Forms.Label();
			this.COUnit = new System.Windows.Forms.Label();
			this.BRUnit = new System.Windows.Forms.Label();
			this.maxLabel = new System.Windows.Forms.Label();
			this.minLabel = new System.Windows.Forms.Label();
			this.SPO2Control = new MaxMinControl.MaxMinControl();
			this.CO2Control = new MaxMinControl.MaxMinControl();
			this.TempControl = new MaxMinControl.MaxMinControl();
			this.BPSysControl = new MaxMinControl.MaxMinControl();
			this.BPDiaControl = new MaxMinControl.MaxMinControl();
			this.HRControl = new MaxMinControl.MaxMinControl();
			this.BRControl = new MaxMinControl.MaxMinControl();
			this.COControl = new MaxMinControl.MaxMinControl();
			this.CVPControl = new MaxMinControl.MaxMinControl();
			this.PAWPControl = new MaxMinControl.MaxMinControl();
			this.PAPSysControl = new MaxMinControl.MaxMinControl();
			this.PAWPUnit = new System.Windows.Forms.Label();
			this.PAPSysUnit = new System.Windows.Forms.Label();
			this.PAWPLabel = new System.Windows.Forms.Label();
			this.PAPSysLabel = new System.Windows.Forms.Label();
			this.PAPDiaControl = new MaxMinControl.MaxMinControl();
			this.PAPDiaUnit = new System.Windows.Forms.Label();
			this.PAPDiaLabel = new System.Windows.Forms.Label();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.minLabel);
			this.contentPanel.Controls.Add(this.maxLabel);
			this.contentPanel.DockPadding.All = 8;
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = ((System.Drawing.Size)(resources.GetObject("contentPanel.Size")));
			// 
			// bottomPanel
			// 
			this.bottomPanel.DockPadding.Bottom = 8;
			this.bottomPanel.DockPadding.Left = 8;
			this.bottomPanel.DockPadding.Right = 8;
			this.bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("bottomPanel.Location")));
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("bottomPanel.Size")));
			// 
			// testButton
			// 
			this.testButton.Location = ((System.Drawing.Point)(resources.GetObject("testButton.Location")));
			this.testButton.Name = "testButton";
			// 
			// OKButton
			// 
			this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
			this.OKButton.Name = "OKButton";
			// 
			// theCancelButton
			// 
			this.theCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("theCancelButton.Location")));
			this.theCancelButton.Name = "theCancelButton";
			// 
			// SpO2Label
			// 
			this.SpO2Label.AccessibleDescription = resources.GetString("SpO2Label.AccessibleDescription");
			this.SpO2Label.AccessibleName = resources.GetString("SpO2Label.AccessibleName");
			this.SpO2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpO2Label.Anchor")));
			this.SpO2Label.AutoSize = ((bool)(resources.GetObject("SpO2Label.AutoSize")));
			this.SpO2Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpO2Label.Dock")));
			this.SpO2Label.Enabled = ((bool)(resources.GetObject("SpO2Label.Enabled")));
			this.SpO2Label.Font = ((System.Drawing.Font)(resources.GetObject("SpO2Label.Font")));
			this.SpO2Label.Image = ((System.Drawing.Image)(resources.GetObject("SpO2Label.Image")));
			this.SpO2Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpO2Label.ImageAlign")));
			this.SpO2Label.ImageIndex = ((int)(resources.GetObject("SpO2Label.ImageIndex")));
			this.SpO2Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpO2Label.ImeMode")));
			this.SpO2Label.Location = ((System.Drawing.Point)(resources.GetObject("SpO2Label.Location")));
			this.SpO2Label.Name = "SpO2Label";
			this.SpO2Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpO2Label.RightToLeft")));
			this.SpO2Label.Size = ((System.Drawing.Size)(resources.GetObject("SpO2Label.Size")));
			this.SpO2Label.TabIndex = ((int)(resources.GetObject("SpO2Label.TabIndex")));
			this.SpO2Label.Text = resources.GetString("SpO2Label.Text");
			this.SpO2Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpO2Label.TextAlign")));
			this.SpO2Label.Visible = ((bool)(resources.GetObject("SpO2Label.Visible")));
			// 
			// CO2Label
			// 
			this.CO2Label.AccessibleDescription = resources.GetString("CO2Label.AccessibleDescription");
			this.CO2Label.AccessibleName = resources.GetString("CO2Label.AccessibleName");
			this.CO2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CO2Label.Anchor")));
			this.CO2Label.AutoSize = ((bool)(resources.GetObject("CO2Label.AutoSize")));
			this.CO2Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CO2Label.Dock")));
			this.CO2Label.Enabled = ((bool)(resources.GetObject("CO2Label.Enabled")));
			this.CO2Label.Font = ((System.Drawing.Font)(resources.GetObject("CO2Label.Font")));
			this.CO2Label.Image = ((System.Drawing.Image)(resources.GetObject("CO2Label.Image")));
			this.CO2Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CO2Label.ImageAlign")));
			this.CO2Label.ImageIndex = ((int)(resources.GetObject("CO2Label.ImageIndex")));
			this.CO2Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CO2Label.ImeMode")));
			this.CO2Label.Location = ((System.Drawing.Point)(resources.GetObject("CO2Label.Location")));
			this.CO2Label.Name = "CO2Label";
			this.CO2Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CO2Label.RightToLeft")));
			this.CO2Label.Size = ((System.Drawing.Size)(resources.GetObject("CO2Label.Size")));
			this.CO2Label.TabIndex = ((int)(resources.GetObject("CO2Label.TabIndex")));
			this.CO2Label.Text = resources.GetString("CO2Label.Text");
			this.CO2Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CO2Label.TextAlign")));
			this.CO2Label.Visible = ((bool)(resources.GetObject("CO2Label.Visible")));
			// 
			// TempLabel
			// 
			this.TempLabel.AccessibleDescription = resources.GetString("TempLabel.AccessibleDescription");
			this.TempLabel.AccessibleName = resources.GetString("TempLabel.AccessibleName");
			this.TempLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TempLabel.Anchor")));
			this.TempLabel.AutoSize = ((bool)(resources.GetObject("TempLabel.AutoSize")));
			this.TempLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TempLabel.Dock")));
			this.TempLabel.Enabled = ((bool)(resources.GetObject("TempLabel.Enabled")));
			this.TempLabel.Font = ((System.Drawing.Font)(resources.GetObject("TempLabel.Font")));
			this.TempLabel.Image = ((System.Drawing.Image)(resources.GetObject("TempLabel.Image")));
			this.TempLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TempLabel.ImageAlign")));
			this.TempLabel.ImageIndex = ((int)(resources.GetObject("TempLabel.ImageIndex")));
			this.TempLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TempLabel.ImeMode")));
			this.TempLabel.Location = ((System.Drawing.Point)(resources.GetObject("TempLabel.Location")));
			this.TempLabel.Name = "TempLabel";
			this.TempLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TempLabel.RightToLeft")));
			this.TempLabel.Size = ((System.Drawing.Size)(resources.GetObject("TempLabel.Size")));
			this.TempLabel.TabIndex = ((int)(resources.GetObject("TempLabel.TabIndex")));
			this.TempLabel.Text = resources.GetString("TempLabel.Text");
			this.TempLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TempLabel.TextAlign")));
			this.TempLabel.Visible = ((bool)(resources.GetObject("TempLabel.Visible")));
			// 
			// BPLabel
			// 
			this.BPLabel.AccessibleDescription = resources.GetString("BPLabel.AccessibleDescription");
			this.BPLabel.AccessibleName = resources.GetString("BPLabel.AccessibleName");
			this.BPLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BPLabel.Anchor")));
			this.BPLabel.AutoSize = ((bool)(resources.GetObject("BPLabel.AutoSize")));
			this.BPLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BPLabel.Dock")));
			this.BPLabel.Enabled = ((bool)(resources.GetObject("BPLabel.Enabled")));
			this.BPLabel.Font = ((System.Drawing.Font)(resources.GetObject("BPLabel.Font")));
			this.BPLabel.Image = ((System.Drawing.Image)(resources.GetObject("BPLabel.Image")));
			this.BPLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BPLabel.ImageAlign")));
			this.BPLabel.ImageIndex = ((int)(resources.GetObject("BPLabel.ImageIndex")));
			this.BPLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BPLabel.ImeMode")));
			this.BPLabel.Location = ((System.Drawing.Point)(resources.GetObject("BPLabel.Location")));
			this.BPLabel.Name = "BPLabel";
			this.BPLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BPLabel.RightToLeft")));
			this.BPLabel.Size = ((System.Drawing.Size)(resources.GetObject("BPLabel.Size")));
			this.BPLabel.TabIndex = ((int)(resources.GetObject("BPLabel.TabIndex")));
			this.BPLabel.Text = resources.GetString("BPLabel.Text");
			this.BPLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BPLabel.TextAlign")));
			this.BPLabel.Visible = ((bool)(resources.GetObject("BPLabel.Visible")));
			// 
			// BPDiaLabel
			// 
			this.BPDiaLabel.AccessibleDescription = resources.GetString("BPDiaLabel.AccessibleDescription");
			this.BPDiaLabel.AccessibleName = resources.GetString("BPDiaLabel.AccessibleName");
			this.BPDiaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BPDiaLabel.Anchor")));
			this.BPDiaLabel.AutoSize = ((bool)(resources.GetObject("BPDiaLabel.AutoSize")));
			this.BPDiaLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BPDiaLabel.Dock")));
			this.BPDiaLabel.Enabled = ((bool)(resources.GetObject("BPDiaLabel.Enabled")));
			this.BPDiaLabel.Font = ((System.Drawing.Font)(resources.GetObject("BPDiaLabel.Font")));
			this.BPDiaLabel.Image = ((System.Drawing.Image)(resources.GetObject("BPDiaLabel.Image")));
			this.BPDiaLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BPDiaLabel.ImageAlign")));
			this.BPDiaLabel.ImageIndex = ((int)(resources.GetObject("BPDiaLabel.ImageIndex")));
			this.BPDiaLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BPDiaLabel.ImeMode")));
			this.BPDiaLabel.Location = ((System.Drawing.Point)(resources.GetObject("BPDiaLabel.Location")));
			this.BPDiaLabel.Name = "BPDiaLabel";
			this.BPDiaLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BPDiaLabel.RightToLeft")));
			this.BPDiaLabel.Size = ((System.Drawing.Size)(resources.GetObject("BPDiaLabel.Size")));
			this.BPDiaLabel.TabIndex = ((int)(resources.GetObject("BPDiaLabel.TabIndex")));
			this.BPDiaLabel.Text = resources.GetString("BPDiaLabel.Text");
			this.BPDiaLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BPDiaLabel.TextAlign")));
			this.BPDiaLabel.Visible = ((bool)(resources.GetObject("BPDiaLabel.Visible")));
			// 
			// BRLabel
			// 
			this.BRLabel.AccessibleDescription = resources.GetString("BRLabel.AccessibleDescription");
			this.BRLabel.AccessibleName = resources.GetString("BRLabel.AccessibleName");
			this.BRLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BRLabel.Anchor")));
			this.BRLabel.AutoSize = ((bool)(resources.GetObject("BRLabel.AutoSize")));
			this.BRLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BRLabel.Dock")));
			this.BRLabel.Enabled = ((bool)(resources.GetObject("BRLabel.Enabled")));
			this.BRLabel.Font = ((System.Drawing.Font)(resources.GetObject("BRLabel.Font")));
			this.BRLabel.Image = ((System.Drawing.Image)(resources.GetObject("BRLabel.Image")));
			this.BRLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BRLabel.ImageAlign")));
			this.BRLabel.ImageIndex = ((int)(resources.GetObject("BRLabel.ImageIndex")));
			this.BRLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BRLabel.ImeMode")));
			this.BRLabel.Location = ((System.Drawing.Point)(resources.GetObject("BRLabel.Location")));
			this.BRLabel.Name = "BRLabel";
			this.BRLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BRLabel.RightToLeft")));
			this.BRLabel.Size = ((System.Drawing.Size)(resources.GetObject("BRLabel.Size")));
			this.BRLabel.TabIndex = ((int)(resources.GetObject("BRLabel.TabIndex")));
			this.BRLabel.Text = resources.GetString("BRLabel.Text");
			this.BRLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BRLabel.TextAlign")));
			this.BRLabel.Visible = ((bool)(resources.GetObject("BRLabel.Visible")));
			// 
			// COLabel
			// 
			this.COLabel.AccessibleDescription = resources.GetString("COLabel.AccessibleDescription");
			this.COLabel.AccessibleName = resources.GetString("COLabel.AccessibleName");
			this.COLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("COLabel.Anchor")));
			this.COLabel.AutoSize = ((bool)(resources.GetObject("COLabel.AutoSize")));
			this.COLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("COLabel.Dock")));
			this.COLabel.Enabled = ((bool)(resources.GetObject("COLabel.Enabled")));
			this.COLabel.Font = ((System.Drawing.Font)(resources.GetObject("COLabel.Font")));
			this.COLabel.Image = ((System.Drawing.Image)(resources.GetObject("COLabel.Image")));
			this.COLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("COLabel.ImageAlign")));
			this.COLabel.ImageIndex = ((int)(resources.GetObject("COLabel.ImageIndex")));
			this.COLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("COLabel.ImeMode")));
			this.COLabel.Location = ((System.Drawing.Point)(resources.GetObject("COLabel.Location")));
			this.COLabel.Name = "COLabel";
			this.COLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("COLabel.RightToLeft")));
			this.COLabel.Size = ((System.Drawing.Size)(resources.GetObject("COLabel.Size")));
			this.COLabel.TabIndex = ((int)(resources.GetObject("COLabel.TabIndex")));
			this.COLabel.Text = resources.GetString("COLabel.Text");
			this.COLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("COLabel.TextAlign")));
			this.COLabel.Visible = ((bool)(resources.GetObject("COLabel.Visible")));
			// 
			// CVPLabel
			// 
			this.CVPLabel.AccessibleDescription = resources.GetString("CVPLabel.AccessibleDescription");
			this.CVPLabel.AccessibleName = resources.GetString("CVPLabel.AccessibleName");
			this.CVPLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CVPLabel.Anchor")));
			this.CVPLabel.AutoSize = ((bool)(resources.GetObject("CVPLabel.AutoSize")));
			this.CVPLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CVPLabel.Dock")));
			this.CVPLabel.Enabled = ((bool)(resources.GetObject("CVPLabel.Enabled")));
			this.CVPLabel.Font = ((System.Drawing.Font)(resources.GetObject("CVPLabel.Font")));
			this.CVPLabel.Image = ((System.Drawing.Image)(resources.GetObject("CVPLabel.Image")));
			this.CVPLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CVPLabel.ImageAlign")));
			this.CVPLabel.ImageIndex = ((int)(resources.GetObject("CVPLabel.ImageIndex")));
			this.CVPLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CVPLabel.ImeMode")));
			this.CVPLabel.Location = ((System.Drawing.Point)(resources.GetObject("CVPLabel.Location")));
			this.CVPLabel.Name = "CVPLabel";
			this.CVPLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CVPLabel.RightToLeft")));
			this.CVPLabel.Size = ((System.Drawing.Size)(resources.GetObject("CVPLabel.Size")));
			this.CVPLabel.TabIndex = ((int)(resources.GetObject("CVPLabel.TabIndex")));
			this.CVPLabel.Text = resources.GetString("CVPLabel.Text");
			this.CVPLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CVPLabel.TextAlign")));
			this.CVPLabel.Visible = ((bool)(resources.GetObject("CVPLabel.Visible")));
			// 
			// HRLabel
			// 
			this.HRLabel.AccessibleDescription = resources.GetString("HRLabel.AccessibleDescription");
			this.HRLabel.AccessibleName = resources.GetString("HRLabel.AccessibleName");
			this.HRLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HRLabel.Anchor")));
			this.HRLabel.AutoSize = ((bool)(resources.GetObject("HRLabel.AutoSize")));
			this.HRLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HRLabel.Dock")));
			this.HRLabel.Enabled = ((bool)(resources.GetObject("HRLabel.Enabled")));
			this.HRLabel.Font = ((System.Drawing.Font)(resources.GetObject("HRLabel.Font")));
			this.HRLabel.Image = ((System.Drawing.Image)(resources.GetObject("HRLabel.Image")));
			this.HRLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HRLabel.ImageAlign")));
			this.HRLabel.ImageIndex = ((int)(resources.GetObject("HRLabel.ImageIndex")));
			this.HRLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HRLabel.ImeMode")));
			this.HRLabel.Location = ((System.Drawing.Point)(resources.GetObject("HRLabel.Location")));
			this.HRLabel.Name = "HRLabel";
			this.HRLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HRLabel.RightToLeft")));
			this.HRLabel.Size = ((System.Drawing.Size)(resources.GetObject("HRLabel.Size")));
			this.HRLabel.TabIndex = ((int)(resources.GetObject("HRLabel.TabIndex")));
			this.HRLabel.Text = resources.GetString("HRLabel.Text");
			this.HRLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HRLabel.TextAlign")));
			this.HRLabel.Visible = ((bool)(resources.GetObject("HRLabel.Visible")));
			// 
			// SpO2Unit
			// 
			this.SpO2Unit.AccessibleDescription = resources.GetString("SpO2Unit.AccessibleDescription");
			this.SpO2Unit.AccessibleName = resources.GetString("SpO2Unit.AccessibleName");
			this.SpO2Unit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SpO2Unit.Anchor")));
			this.SpO2Unit.AutoSize = ((bool)(resources.GetObject("SpO2Unit.AutoSize")));
			this.SpO2Unit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SpO2Unit.Dock")));
			this.SpO2Unit.Enabled = ((bool)(resources.GetObject("SpO2Unit.Enabled")));
			this.SpO2Unit.Font = ((System.Drawing.Font)(resources.GetObject("SpO2Unit.Font")));
			this.SpO2Unit.Image = ((System.Drawing.Image)(resources.GetObject("SpO2Unit.Image")));
			this.SpO2Unit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpO2Unit.ImageAlign")));
			this.SpO2Unit.ImageIndex = ((int)(resources.GetObject("SpO2Unit.ImageIndex")));
			this.SpO2Unit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SpO2Unit.ImeMode")));
			this.SpO2Unit.Location = ((System.Drawing.Point)(resources.GetObject("SpO2Unit.Location")));
			this.SpO2Unit.Name = "SpO2Unit";
			this.SpO2Unit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SpO2Unit.RightToLeft")));
			this.SpO2Unit.Size = ((System.Drawing.Size)(resources.GetObject("SpO2Unit.Size")));
			this.SpO2Unit.TabIndex = ((int)(resources.GetObject("SpO2Unit.TabIndex")));
			this.SpO2Unit.Text = resources.GetString("SpO2Unit.Text");
			this.SpO2Unit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SpO2Unit.TextAlign")));
			this.SpO2Unit.Visible = ((bool)(resources.GetObject("SpO2Unit.Visible")));
			// 
			// CO2Unit
			// 
			this.CO2Unit.AccessibleDescription = resources.GetString("CO2Unit.AccessibleDescription");
			this.CO2Unit.AccessibleName = resources.GetString("CO2Unit.AccessibleName");
			this.CO2Unit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CO2Unit.Anchor")));
			this.CO2Unit.AutoSize = ((bool)(resources.GetObject("CO2Unit.AutoSize")));
			this.CO2Unit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CO2Unit.Dock")));
			this.CO2Unit.Enabled = ((bool)(resources.GetObject("CO2Unit.Enabled")));
			this.CO2Unit.Font = ((System.Drawing.Font)(resources.GetObject("CO2Unit.Font")));
			this.CO2Unit.Image = ((System.Drawing.Image)(resources.GetObject("CO2Unit.Image")));
			this.CO2Unit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CO2Unit.ImageAlign")));
			this.CO2Unit.ImageIndex = ((int)(resources.GetObject("CO2Unit.ImageIndex")));
			this.CO2Unit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CO2Unit.ImeMode")));
			this.CO2Unit.Location = ((System.Drawing.Point)(resources.GetObject("CO2Unit.Location")));
			this.CO2Unit.Name = "CO2Unit";
			this.CO2Unit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CO2Unit.RightToLeft")));
			this.CO2Unit.Size = ((System.Drawing.Size)(resources.GetObject("CO2Unit.Size")));
			this.CO2Unit.TabIndex = ((int)(resources.GetObject("CO2Unit.TabIndex")));
			this.CO2Unit.Text = resources.GetString("CO2Unit.Text");
			this.CO2Unit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CO2Unit.TextAlign")));
			this.CO2Unit.Visible = ((bool)(resources.GetObject("CO2Unit.Visible")));
			// 
			// TempUnit
			// 
			this.TempUnit.AccessibleDescription = resources.GetString("TempUnit.AccessibleDescription");
			this.TempUnit.AccessibleName = resources.GetString("TempUnit.AccessibleName");
			this.TempUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TempUnit.Anchor")));
			this.TempUnit.AutoSize = ((bool)(resources.GetObject("TempUnit.AutoSize")));
			this.TempUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TempUnit.Dock")));
			this.TempUnit.Enabled = ((bool)(resources.GetObject("TempUnit.Enabled")));
			this.TempUnit.Font = ((System.Drawing.Font)(resources.GetObject("TempUnit.Font")));
			this.TempUnit.Image = ((System.Drawing.Image)(resources.GetObject("TempUnit.Image")));
			this.TempUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TempUnit.ImageAlign")));
			this.TempUnit.ImageIndex = ((int)(resources.GetObject("TempUnit.ImageIndex")));
			this.TempUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TempUnit.ImeMode")));
			this.TempUnit.Location = ((System.Drawing.Point)(resources.GetObject("TempUnit.Location")));
			this.TempUnit.Name = "TempUnit";
			this.TempUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TempUnit.RightToLeft")));
			this.TempUnit.Size = ((System.Drawing.Size)(resources.GetObject("TempUnit.Size")));
			this.TempUnit.TabIndex = ((int)(resources.GetObject("TempUnit.TabIndex")));
			this.TempUnit.Text = resources.GetString("TempUnit.Text");
			this.TempUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("TempUnit.TextAlign")));
			this.TempUnit.Visible = ((bool)(resources.GetObject("TempUnit.Visible")));
			// 
			// BPUnit
			// 
			this.BPUnit.AccessibleDescription = resources.GetString("BPUnit.AccessibleDescription");
			this.BPUnit.AccessibleName = resources.GetString("BPUnit.AccessibleName");
			this.BPUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BPUnit.Anchor")));
			this.BPUnit.AutoSize = ((bool)(resources.GetObject("BPUnit.AutoSize")));
			this.BPUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BPUnit.Dock")));
			this.BPUnit.Enabled = ((bool)(resources.GetObject("BPUnit.Enabled")));
			this.BPUnit.Font = ((System.Drawing.Font)(resources.GetObject("BPUnit.Font")));
			this.BPUnit.Image = ((System.Drawing.Image)(resources.GetObject("BPUnit.Image")));
			this.BPUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BPUnit.ImageAlign")));
			this.BPUnit.ImageIndex = ((int)(resources.GetObject("BPUnit.ImageIndex")));
			this.BPUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BPUnit.ImeMode")));
			this.BPUnit.Location = ((System.Drawing.Point)(resources.GetObject("BPUnit.Location")));
			this.BPUnit.Name = "BPUnit";
			this.BPUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BPUnit.RightToLeft")));
			this.BPUnit.Size = ((System.Drawing.Size)(resources.GetObject("BPUnit.Size")));
			this.BPUnit.TabIndex = ((int)(resources.GetObject("BPUnit.TabIndex")));
			this.BPUnit.Text = resources.GetString("BPUnit.Text");
			this.BPUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BPUnit.TextAlign")));
			this.BPUnit.Visible = ((bool)(resources.GetObject("BPUnit.Visible")));
			// 
			// BPDiaUnit
			// 
			this.BPDiaUnit.AccessibleDescription = resources.GetString("BPDiaUnit.AccessibleDescription");
			this.BPDiaUnit.AccessibleName = resources.GetString("BPDiaUnit.AccessibleName");
			this.BPDiaUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BPDiaUnit.Anchor")));
			this.BPDiaUnit.AutoSize = ((bool)(resources.GetObject("BPDiaUnit.AutoSize")));
			this.BPDiaUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BPDiaUnit.Dock")));
			this.BPDiaUnit.Enabled = ((bool)(resources.GetObject("BPDiaUnit.Enabled")));
			this.BPDiaUnit.Font = ((System.Drawing.Font)(resources.GetObject("BPDiaUnit.Font")));
			this.BPDiaUnit.Image = ((System.Drawing.Image)(resources.GetObject("BPDiaUnit.Image")));
			this.BPDiaUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BPDiaUnit.ImageAlign")));
			this.BPDiaUnit.ImageIndex = ((int)(resources.GetObject("BPDiaUnit.ImageIndex")));
			this.BPDiaUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BPDiaUnit.ImeMode")));
			this.BPDiaUnit.Location = ((System.Drawing.Point)(resources.GetObject("BPDiaUnit.Location")));
			this.BPDiaUnit.Name = "BPDiaUnit";
			this.BPDiaUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BPDiaUnit.RightToLeft")));
			this.BPDiaUnit.Size = ((System.Drawing.Size)(resources.GetObject("BPDiaUnit.Size")));
			this.BPDiaUnit.TabIndex = ((int)(resources.GetObject("BPDiaUnit.TabIndex")));
			this.BPDiaUnit.Text = resources.GetString("BPDiaUnit.Text");
			this.BPDiaUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BPDiaUnit.TextAlign")));
			this.BPDiaUnit.Visible = ((bool)(resources.GetObject("BPDiaUnit.Visible")));
			// 
			// HRUnit
			// 
			this.HRUnit.AccessibleDescription = resources.GetString("HRUnit.AccessibleDescription");
			this.HRUnit.AccessibleName = resources.GetString("HRUnit.AccessibleName");
			this.HRUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HRUnit.Anchor")));
			this.HRUnit.AutoSize = ((bool)(resources.GetObject("HRUnit.AutoSize")));
			this.HRUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HRUnit.Dock")));
			this.HRUnit.Enabled = ((bool)(resources.GetObject("HRUnit.Enabled")));
			this.HRUnit.Font = ((System.Drawing.Font)(resources.GetObject("HRUnit.Font")));
			this.HRUnit.Image = ((System.Drawing.Image)(resources.GetObject("HRUnit.Image")));
			this.HRUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HRUnit.ImageAlign")));
			this.HRUnit.ImageIndex = ((int)(resources.GetObject("HRUnit.ImageIndex")));
			this.HRUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HRUnit.ImeMode")));
			this.HRUnit.Location = ((System.Drawing.Point)(resources.GetObject("HRUnit.Location")));
			this.HRUnit.Name = "HRUnit";
			this.HRUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HRUnit.RightToLeft")));
			this.HRUnit.Size = ((System.Drawing.Size)(resources.GetObject("HRUnit.Size")));
			this.HRUnit.TabIndex = ((int)(resources.GetObject("HRUnit.TabIndex")));
			this.HRUnit.Text = resources.GetString("HRUnit.Text");
			this.HRUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("HRUnit.TextAlign")));
			this.HRUnit.Visible = ((bool)(resources.GetObject("HRUnit.Visible")));
			// 
			// CVPUnit
			// 
			this.CVPUnit.AccessibleDescription = resources.GetString("CVPUnit.AccessibleDescription");
			this.CVPUnit.AccessibleName = resources.GetString("CVPUnit.AccessibleName");
			this.CVPUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CVPUnit.Anchor")));
			this.CVPUnit.AutoSize = ((bool)(resources.GetObject("CVPUnit.AutoSize")));
			this.CVPUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CVPUnit.Dock")));
			this.CVPUnit.Enabled = ((bool)(resources.GetObject("CVPUnit.Enabled")));
			this.CVPUnit.Font = ((System.Drawing.Font)(resources.GetObject("CVPUnit.Font")));
			this.CVPUnit.Image = ((System.Drawing.Image)(resources.GetObject("CVPUnit.Image")));
			this.CVPUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CVPUnit.ImageAlign")));
			this.CVPUnit.ImageIndex = ((int)(resources.GetObject("CVPUnit.ImageIndex")));
			this.CVPUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CVPUnit.ImeMode")));
			this.CVPUnit.Location = ((System.Drawing.Point)(resources.GetObject("CVPUnit.Location")));
			this.CVPUnit.Name = "CVPUnit";
			this.CVPUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CVPUnit.RightToLeft")));
			this.CVPUnit.Size = ((System.Drawing.Size)(resources.GetObject("CVPUnit.Size")));
			this.CVPUnit.TabIndex = ((int)(resources.GetObject("CVPUnit.TabIndex")));
			this.CVPUnit.Text = resources.GetString("CVPUnit.Text");
			this.CVPUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CVPUnit.TextAlign")));
			this.CVPUnit.Visible = ((bool)(resources.GetObject("CVPUnit.Visible")));
			// 
			// COUnit
			// 
			this.COUnit.AccessibleDescription = resources.GetString("COUnit.AccessibleDescription");
			this.COUnit.AccessibleName = resources.GetString("COUnit.AccessibleName");
			this.COUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("COUnit.Anchor")));
			this.COUnit.AutoSize = ((bool)(resources.GetObject("COUnit.AutoSize")));
			this.COUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("COUnit.Dock")));
			this.COUnit.Enabled = ((bool)(resources.GetObject("COUnit.Enabled")));
			this.COUnit.Font = ((System.Drawing.Font)(resources.GetObject("COUnit.Font")));
			this.COUnit.Image = ((System.Drawing.Image)(resources.GetObject("COUnit.Image")));
			this.COUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("COUnit.ImageAlign")));
			this.COUnit.ImageIndex = ((int)(resources.GetObject("COUnit.ImageIndex")));
			this.COUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("COUnit.ImeMode")));
			this.COUnit.Location = ((System.Drawing.Point)(resources.GetObject("COUnit.Location")));
			this.COUnit.Name = "COUnit";
			this.COUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("COUnit.RightToLeft")));
			this.COUnit.Size = ((System.Drawing.Size)(resources.GetObject("COUnit.Size")));
			this.COUnit.TabIndex = ((int)(resources.GetObject("COUnit.TabIndex")));
			this.COUnit.Text = resources.GetString("COUnit.Text");
			this.COUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("COUnit.TextAlign")));
			this.COUnit.Visible = ((bool)(resources.GetObject("COUnit.Visible")));
			// 
			// BRUnit
			// 
			this.BRUnit.AccessibleDescription = resources.GetString("BRUnit.AccessibleDescription");
			this.BRUnit.AccessibleName = resources.GetString("BRUnit.AccessibleName");
			this.BRUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BRUnit.Anchor")));
			this.BRUnit.AutoSize = ((bool)(resources.GetObject("BRUnit.AutoSize")));
			this.BRUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BRUnit.Dock")));
			this.BRUnit.Enabled = ((bool)(resources.GetObject("BRUnit.Enabled")));
			this.BRUnit.Font = ((System.Drawing.Font)(resources.GetObject("BRUnit.Font")));
			this.BRUnit.Image = ((System.Drawing.Image)(resources.GetObject("BRUnit.Image")));
			this.BRUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BRUnit.ImageAlign")));
			this.BRUnit.ImageIndex = ((int)(resources.GetObject("BRUnit.ImageIndex")));
			this.BRUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BRUnit.ImeMode")));
			this.BRUnit.Location = ((System.Drawing.Point)(resources.GetObject("BRUnit.Location")));
			this.BRUnit.Name = "BRUnit";
			this.BRUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BRUnit.RightToLeft")));
			this.BRUnit.Size = ((System.Drawing.Size)(resources.GetObject("BRUnit.Size")));
			this.BRUnit.TabIndex = ((int)(resources.GetObject("BRUnit.TabIndex")));
			this.BRUnit.Text = resources.GetString("BRUnit.Text");
			this.BRUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("BRUnit.TextAlign")));
			this.BRUnit.Visible = ((bool)(resources.GetObject("BRUnit.Visible")));
			// 
			// maxLabel
			// 
			this.maxLabel.AccessibleDescription = resources.GetString("maxLabel.AccessibleDescription");
			this.maxLabel.AccessibleName = resources.GetString("maxLabel.AccessibleName");
			this.maxLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("maxLabel.Anchor")));
			this.maxLabel.AutoSize = ((bool)(resources.GetObject("maxLabel.AutoSize")));
			this.maxLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("maxLabel.Dock")));
			this.maxLabel.Enabled = ((bool)(resources.GetObject("maxLabel.Enabled")));
			this.maxLabel.Font = ((System.Drawing.Font)(resources.GetObject("maxLabel.Font")));
			this.maxLabel.Image = ((System.Drawing.Image)(resources.GetObject("maxLabel.Image")));
			this.maxLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("maxLabel.ImageAlign")));
			this.maxLabel.ImageIndex = ((int)(resources.GetObject("maxLabel.ImageIndex")));
			this.maxLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("maxLabel.ImeMode")));
			this.maxLabel.Location = ((System.Drawing.Point)(resources.GetObject("maxLabel.Location")));
			this.maxLabel.Name = "maxLabel";
			this.maxLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("maxLabel.RightToLeft")));
			this.maxLabel.Size = ((System.Drawing.Size)(resources.GetObject("maxLabel.Size")));
			this.maxLabel.TabIndex = ((int)(resources.GetObject("maxLabel.TabIndex")));
			this.maxLabel.Text = resources.GetString("maxLabel.Text");
			this.maxLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("maxLabel.TextAlign")));
			this.maxLabel.Visible = ((bool)(resources.GetObject("maxLabel.Visible")));
			// 
			// minLabel
			// 
			this.minLabel.AccessibleDescription = resources.GetString("minLabel.AccessibleDescription");
			this.minLabel.AccessibleName = resources.GetString("minLabel.AccessibleName");
			this.minLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("minLabel.Anchor")));
			this.minLabel.AutoSize = ((bool)(resources.GetObject("minLabel.AutoSize")));
			this.minLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("minLabel.Dock")));
			this.minLabel.Enabled = ((bool)(resources.GetObject("minLabel.Enabled")));
			this.minLabel.Font = ((System.Drawing.Font)(resources.GetObject("minLabel.Font")));
			this.minLabel.Image = ((System.Drawing.Image)(resources.GetObject("minLabel.Image")));
			this.minLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("minLabel.ImageAlign")));
			this.minLabel.ImageIndex = ((int)(resources.GetObject("minLabel.ImageIndex")));
			this.minLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("minLabel.ImeMode")));
			this.minLabel.Location = ((System.Drawing.Point)(resources.GetObject("minLabel.Location")));
			this.minLabel.Name = "minLabel";
			this.minLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("minLabel.RightToLeft")));
			this.minLabel.Size = ((System.Drawing.Size)(resources.GetObject("minLabel.Size")));
			this.minLabel.TabIndex = ((int)(resources.GetObject("minLabel.TabIndex")));
			this.minLabel.Text = resources.GetString("minLabel.Text");
			this.minLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("minLabel.TextAlign")));
			this.minLabel.Visible = ((bool)(resources.GetObject("minLabel.Visible")));
			// 
			// SPO2Control
			// 
			this.SPO2Control.AccessibleDescription = resources.GetString("SPO2Control.AccessibleDescription");
			this.SPO2Control.AccessibleName = resources.GetString("SPO2Control.AccessibleName");
			this.SPO2Control.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SPO2Control.Anchor")));
			this.SPO2Control.AutoScroll = ((bool)(resources.GetObject("SPO2Control.AutoScroll")));
			this.SPO2Control.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("SPO2Control.AutoScrollMargin")));
			this.SPO2Control.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("SPO2Control.AutoScrollMinSize")));
			this.SPO2Control.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SPO2Control.BackgroundImage")));
			this.SPO2Control.Change = false;
			this.SPO2Control.CheckBoxWidth = 154;
			this.SPO2Control.CheckText = "Change";
			this.SPO2Control.CurrentMaximum = new decimal(new int[] {
																		10,
																		0,
																		0,
																		0});
			this.SPO2Control.CurrentMinimum = new decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.SPO2Control.DecimalPlaces = 0;
			this.SPO2Control.Delimiter = '.';
			this.SPO2Control.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SPO2Control.Dock")));
			this.SPO2Control.Enabled = ((bool)(resources.GetObject("SPO2Control.Enabled")));
			this.SPO2Control.Font = ((System.Drawing.Font)(resources.GetObject("SPO2Control.Font")));
			this.SPO2Control.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SPO2Control.ImeMode")));
			this.SPO2Control.Location = ((System.Drawing.Point)(resources.GetObject("SPO2Control.Location")));
			this.SPO2Control.Maximum = new decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			this.SPO2Control.Minimum = new decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			this.SPO2Control.Name = "SPO2Control";
			this.SPO2Control.NoChangeText = "No change";
			this.SPO2Control.Padding = 20;
			this.SPO2Control.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SPO2Control.RightToLeft")));
			this.SPO2Control.Size = ((System.Drawing.Size)(resources.GetObject("SPO2Control.Size")));
			this.SPO2Control.Step = new decimal(new int[] {
															  1,
															  0,
															  0,
															  0});
			this.SPO2Control.TabIndex = ((int)(resources.GetObject("SPO2Control.TabIndex")));
			this.SPO2Control.Visible = ((bool)(resources.GetObject("SPO2Control.Visible")));
			// 
			// CO2Control
			// 
			this.CO2Control.AccessibleDescription = resources.GetString("CO2Control.AccessibleDescription");
			this.CO2Control.AccessibleName = resources.GetString("CO2Control.AccessibleName");
			this.CO2Control.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CO2Control.Anchor")));
			this.CO2Control.AutoScroll = ((bool)(resources.GetObject("CO2Control.AutoScroll")));
			this.CO2Control.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("CO2Control.AutoScrollMargin")));
			this.CO2Control.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("CO2Control.AutoScrollMinSize")));
			this.CO2Control.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CO2Control.BackgroundImage")));
			this.CO2Control.Change = false;
			this.CO2Control.CheckBoxWidth = 154;
			this.CO2Control.CheckText = "Change";
			this.CO2Control.CurrentMaximum = new decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.CO2Control.CurrentMinimum = new decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			this.CO2Control.DecimalPlaces = 1;
			this.CO2Control.Delimiter = '.';
			this.CO2Control.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CO2Control.Dock")));
			this.CO2Control.Enabled = ((bool)(resources.GetObject("CO2Control.Enabled")));
			this.CO2Control.Font = ((System.Drawing.Font)(resources.GetObject("CO2Control.Font")));
			this.CO2Control.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CO2Control.ImeMode")));
			this.CO2Control.Location = ((System.Drawing.Point)(resources.GetObject("CO2Control.Location")));
			this.CO2Control.Maximum = new decimal(new int[] {
																150,
																0,
																0,
																0});
			this.CO2Control.Minimum = new decimal(new int[] {
																0,
																0,
																0,
																0});
			this.CO2Control.Name = "CO2Control";
			this.CO2Control.NoChangeText = "No change";
			this.CO2Control.Padding = 20;
			this.CO2Control.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CO2Control.RightToLeft")));
			this.CO2Control.Size = ((System.Drawing.Size)(resources.GetObject("CO2Control.Size")));
			this.CO2Control.Step = new decimal(new int[] {
															 1,
															 0,
															 0,
															 0});
			this.CO2Control.TabIndex = ((int)(resources.GetObject("CO2Control.TabIndex")));
			this.CO2Control.Visible = ((bool)(resources.GetObject("CO2Control.Visible")));
			// 
			// TempControl
			// 
			this.TempControl.AccessibleDescription = resources.GetString("TempControl.AccessibleDescription");
			this.TempControl.AccessibleName = resources.GetString("TempControl.AccessibleName");
			this.TempControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("TempControl.Anchor")));
			this.TempControl.AutoScroll = ((bool)(resources.GetObject("TempControl.AutoScroll")));
			this.TempControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("TempControl.AutoScrollMargin")));
			this.TempControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("TempControl.AutoScrollMinSize")));
			this.TempControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TempControl.BackgroundImage")));
			this.TempControl.Change = false;
			this.TempControl.CheckBoxWidth = 154;
			this.TempControl.CheckText = "Change";
			this.TempControl.CurrentMaximum = new decimal(new int[] {
																		20,
																		0,
																		0,
																		0});
			this.TempControl.CurrentMinimum = new decimal(new int[] {
																		20,
																		0,
																		0,
																		0});
			this.TempControl.DecimalPlaces = 1;
			this.TempControl.Delimiter = '.';
			this.TempControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("TempControl.Dock")));
			this.TempControl.Enabled = ((bool)(resources.GetObject("TempControl.Enabled")));
			this.TempControl.Font = ((System.Drawing.Font)(resources.GetObject("TempControl.Font")));
			this.TempControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("TempControl.ImeMode")));
			this.TempControl.Location = ((System.Drawing.Point)(resources.GetObject("TempControl.Location")));
			this.TempControl.Maximum = new decimal(new int[] {
																 45,
																 0,
																 0,
																 0});
			this.TempControl.Minimum = new decimal(new int[] {
																 20,
																 0,
																 0,
																 0});
			this.TempControl.Name = "TempControl";
			this.TempControl.NoChangeText = "No change";
			this.TempControl.Padding = 20;
			this.TempControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("TempControl.RightToLeft")));
			this.TempControl.Size = ((System.Drawing.Size)(resources.GetObject("TempControl.Size")));
			this.TempControl.Step = new decimal(new int[] {
															  2,
															  0,
															  0,
															  65536});
			this.TempControl.TabIndex = ((int)(resources.GetObject("TempControl.TabIndex")));
			this.TempControl.Visible = ((bool)(resources.GetObject("TempControl.Visible")));
			// 
			// BPSysControl
			// 
			this.BPSysControl.AccessibleDescription = resources.GetString("BPSysControl.AccessibleDescription");
			this.BPSysControl.AccessibleName = resources.GetString("BPSysControl.AccessibleName");
			this.BPSysControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BPSysControl.Anchor")));
			this.BPSysControl.AutoScroll = ((bool)(resources.GetObject("BPSysControl.AutoScroll")));
			this.BPSysControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("BPSysControl.AutoScrollMargin")));
			this.BPSysControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("BPSysControl.AutoScrollMinSize")));
			this.BPSysControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BPSysControl.BackgroundImage")));
			this.BPSysControl.Change = false;
			this.BPSysControl.CheckBoxWidth = 154;
			this.BPSysControl.CheckText = "Change";
			this.BPSysControl.CurrentMaximum = new decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
			this.BPSysControl.CurrentMinimum = new decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.BPSysControl.DecimalPlaces = 0;
			this.BPSysControl.Delimiter = '.';
			this.BPSysControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BPSysControl.Dock")));
			this.BPSysControl.Enabled = ((bool)(resources.GetObject("BPSysControl.Enabled")));
			this.BPSysControl.Font = ((System.Drawing.Font)(resources.GetObject("BPSysControl.Font")));
			this.BPSysControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BPSysControl.ImeMode")));
			this.BPSysControl.Location = ((System.Drawing.Point)(resources.GetObject("BPSysControl.Location")));
			this.BPSysControl.Maximum = new decimal(new int[] {
																  300,
																  0,
																  0,
																  0});
			this.BPSysControl.Minimum = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			this.BPSysControl.Name = "BPSysControl";
			this.BPSysControl.NoChangeText = "No change";
			this.BPSysControl.Padding = 20;
			this.BPSysControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BPSysControl.RightToLeft")));
			this.BPSysControl.Size = ((System.Drawing.Size)(resources.GetObject("BPSysControl.Size")));
			this.BPSysControl.Step = new decimal(new int[] {
															   1,
															   0,
															   0,
															   0});
			this.BPSysControl.TabIndex = ((int)(resources.GetObject("BPSysControl.TabIndex")));
			this.BPSysControl.Visible = ((bool)(resources.GetObject("BPSysControl.Visible")));
			// 
			// BPDiaControl
			// 
			this.BPDiaControl.AccessibleDescription = resources.GetString("BPDiaControl.AccessibleDescription");
			this.BPDiaControl.AccessibleName = resources.GetString("BPDiaControl.AccessibleName");
			this.BPDiaControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BPDiaControl.Anchor")));
			this.BPDiaControl.AutoScroll = ((bool)(resources.GetObject("BPDiaControl.AutoScroll")));
			this.BPDiaControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("BPDiaControl.AutoScrollMargin")));
			this.BPDiaControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("BPDiaControl.AutoScrollMinSize")));
			this.BPDiaControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BPDiaControl.BackgroundImage")));
			this.BPDiaControl.Change = false;
			this.BPDiaControl.CheckBoxWidth = 154;
			this.BPDiaControl.CheckText = "Change";
			this.BPDiaControl.CurrentMaximum = new decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
			this.BPDiaControl.CurrentMinimum = new decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.BPDiaControl.DecimalPlaces = 0;
			this.BPDiaControl.Delimiter = '.';
			this.BPDiaControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BPDiaControl.Dock")));
			this.BPDiaControl.Enabled = ((bool)(resources.GetObject("BPDiaControl.Enabled")));
			this.BPDiaControl.Font = ((System.Drawing.Font)(resources.GetObject("BPDiaControl.Font")));
			this.BPDiaControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BPDiaControl.ImeMode")));
			this.BPDiaControl.Location = ((System.Drawing.Point)(resources.GetObject("BPDiaControl.Location")));
			this.BPDiaControl.Maximum = new decimal(new int[] {
																  300,
																  0,
																  0,
																  0});
			this.BPDiaControl.Minimum = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			this.BPDiaControl.Name = "BPDiaControl";
			this.BPDiaControl.NoChangeText = "No change";
			this.BPDiaControl.Padding = 20;
			this.BPDiaControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BPDiaControl.RightToLeft")));
			this.BPDiaControl.Size = ((System.Drawing.Size)(resources.GetObject("BPDiaControl.Size")));
			this.BPDiaControl.Step = new decimal(new int[] {
															   1,
															   0,
															   0,
															   0});
			this.BPDiaControl.TabIndex = ((int)(resources.GetObject("BPDiaControl.TabIndex")));
			this.BPDiaControl.Visible = ((bool)(resources.GetObject("BPDiaControl.Visible")));
			// 
			// HRControl
			// 
			this.HRControl.AccessibleDescription = resources.GetString("HRControl.AccessibleDescription");
			this.HRControl.AccessibleName = resources.GetString("HRControl.AccessibleName");
			this.HRControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("HRControl.Anchor")));
			this.HRControl.AutoScroll = ((bool)(resources.GetObject("HRControl.AutoScroll")));
			this.HRControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("HRControl.AutoScrollMargin")));
			this.HRControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("HRControl.AutoScrollMinSize")));
			this.HRControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HRControl.BackgroundImage")));
			this.HRControl.Change = false;
			this.HRControl.CheckBoxWidth = 154;
			this.HRControl.CheckText = "Change";
			this.HRControl.CurrentMaximum = new decimal(new int[] {
																	  10,
																	  0,
																	  0,
																	  0});
			this.HRControl.CurrentMinimum = new decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			this.HRControl.DecimalPlaces = 0;
			this.HRControl.Delimiter = '.';
			this.HRControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("HRControl.Dock")));
			this.HRControl.Enabled = ((bool)(resources.GetObject("HRControl.Enabled")));
			this.HRControl.Font = ((System.Drawing.Font)(resources.GetObject("HRControl.Font")));
			this.HRControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("HRControl.ImeMode")));
			this.HRControl.Location = ((System.Drawing.Point)(resources.GetObject("HRControl.Location")));
			this.HRControl.Maximum = new decimal(new int[] {
															   300,
															   0,
															   0,
															   0});
			this.HRControl.Minimum = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			this.HRControl.Name = "HRControl";
			this.HRControl.NoChangeText = "No change";
			this.HRControl.Padding = 20;
			this.HRControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("HRControl.RightToLeft")));
			this.HRControl.Size = ((System.Drawing.Size)(resources.GetObject("HRControl.Size")));
			this.HRControl.Step = new decimal(new int[] {
															1,
															0,
															0,
															0});
			this.HRControl.TabIndex = ((int)(resources.GetObject("HRControl.TabIndex")));
			this.HRControl.Visible = ((bool)(resources.GetObject("HRControl.Visible")));
			// 
			// BRControl
			// 
			this.BRControl.AccessibleDescription = resources.GetString("BRControl.AccessibleDescription");
			this.BRControl.AccessibleName = resources.GetString("BRControl.AccessibleName");
			this.BRControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("BRControl.Anchor")));
			this.BRControl.AutoScroll = ((bool)(resources.GetObject("BRControl.AutoScroll")));
			this.BRControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("BRControl.AutoScrollMargin")));
			this.BRControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("BRControl.AutoScrollMinSize")));
			this.BRControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BRControl.BackgroundImage")));
			this.BRControl.Change = false;
			this.BRControl.CheckBoxWidth = 154;
			this.BRControl.CheckText = "Change";
			this.BRControl.CurrentMaximum = new decimal(new int[] {
																	  10,
																	  0,
																	  0,
																	  0});
			this.BRControl.CurrentMinimum = new decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			this.BRControl.DecimalPlaces = 0;
			this.BRControl.Delimiter = '.';
			this.BRControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("BRControl.Dock")));
			this.BRControl.Enabled = ((bool)(resources.GetObject("BRControl.Enabled")));
			this.BRControl.Font = ((System.Drawing.Font)(resources.GetObject("BRControl.Font")));
			this.BRControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("BRControl.ImeMode")));
			this.BRControl.Location = ((System.Drawing.Point)(resources.GetObject("BRControl.Location")));
			this.BRControl.Maximum = new decimal(new int[] {
															   60,
															   0,
															   0,
															   0});
			this.BRControl.Minimum = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			this.BRControl.Name = "BRControl";
			this.BRControl.NoChangeText = "No change";
			this.BRControl.Padding = 20;
			this.BRControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("BRControl.RightToLeft")));
			this.BRControl.Size = ((System.Drawing.Size)(resources.GetObject("BRControl.Size")));
			this.BRControl.Step = new decimal(new int[] {
															1,
															0,
															0,
															0});
			this.BRControl.TabIndex = ((int)(resources.GetObject("BRControl.TabIndex")));
			this.BRControl.Visible = ((bool)(resources.GetObject("BRControl.Visible")));
			// 
			// COControl
			// 
			this.COControl.AccessibleDescription = resources.GetString("COControl.AccessibleDescription");
			this.COControl.AccessibleName = resources.GetString("COControl.AccessibleName");
			this.COControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("COControl.Anchor")));
			this.COControl.AutoScroll = ((bool)(resources.GetObject("COControl.AutoScroll")));
			this.COControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("COControl.AutoScrollMargin")));
			this.COControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("COControl.AutoScrollMinSize")));
			this.COControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("COControl.BackgroundImage")));
			this.COControl.Change = false;
			this.COControl.CheckBoxWidth = 154;
			this.COControl.CheckText = "Change";
			this.COControl.CurrentMaximum = new decimal(new int[] {
																	  10,
																	  0,
																	  0,
																	  0});
			this.COControl.CurrentMinimum = new decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			this.COControl.DecimalPlaces = 1;
			this.COControl.Delimiter = '.';
			this.COControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("COControl.Dock")));
			this.COControl.Enabled = ((bool)(resources.GetObject("COControl.Enabled")));
			this.COControl.Font = ((System.Drawing.Font)(resources.GetObject("COControl.Font")));
			this.COControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("COControl.ImeMode")));
			this.COControl.Location = ((System.Drawing.Point)(resources.GetObject("COControl.Location")));
			this.COControl.Maximum = new decimal(new int[] {
															   12,
															   0,
															   0,
															   0});
			this.COControl.Minimum = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			this.COControl.Name = "COControl";
			this.COControl.NoChangeText = "No change";
			this.COControl.Padding = 20;
			this.COControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("COControl.RightToLeft")));
			this.COControl.Size = ((System.Drawing.Size)(resources.GetObject("COControl.Size")));
			this.COControl.Step = new decimal(new int[] {
															1,
															0,
															0,
															65536});
			this.COControl.TabIndex = ((int)(resources.GetObject("COControl.TabIndex")));
			this.COControl.Visible = ((bool)(resources.GetObject("COControl.Visible")));
			// 
			// CVPControl
			// 
			this.CVPControl.AccessibleDescription = resources.GetString("CVPControl.AccessibleDescription");
			this.CVPControl.AccessibleName = resources.GetString("CVPControl.AccessibleName");
			this.CVPControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CVPControl.Anchor")));
			this.CVPControl.AutoScroll = ((bool)(resources.GetObject("CVPControl.AutoScroll")));
			this.CVPControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("CVPControl.AutoScrollMargin")));
			this.CVPControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("CVPControl.AutoScrollMinSize")));
			this.CVPControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CVPControl.BackgroundImage")));
			this.CVPControl.Change = false;
			this.CVPControl.CheckBoxWidth = 154;
			this.CVPControl.CheckText = "Change";
			this.CVPControl.CurrentMaximum = new decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.CVPControl.CurrentMinimum = new decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			this.CVPControl.DecimalPlaces = 1;
			this.CVPControl.Delimiter = '.';
			this.CVPControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CVPControl.Dock")));
			this.CVPControl.Enabled = ((bool)(resources.GetObject("CVPControl.Enabled")));
			this.CVPControl.Font = ((System.Drawing.Font)(resources.GetObject("CVPControl.Font")));
			this.CVPControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CVPControl.ImeMode")));
			this.CVPControl.Location = ((System.Drawing.Point)(resources.GetObject("CVPControl.Location")));
			this.CVPControl.Maximum = new decimal(new int[] {
																20,
																0,
																0,
																0});
			this.CVPControl.Minimum = new decimal(new int[] {
																0,
																0,
																0,
																0});
			this.CVPControl.Name = "CVPControl";
			this.CVPControl.NoChangeText = "No change";
			this.CVPControl.Padding = 20;
			this.CVPControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CVPControl.RightToLeft")));
			this.CVPControl.Size = ((System.Drawing.Size)(resources.GetObject("CVPControl.Size")));
			this.CVPControl.Step = new decimal(new int[] {
															 1,
															 0,
															 0,
															 65536});
			this.CVPControl.TabIndex = ((int)(resources.GetObject("CVPControl.TabIndex")));
			this.CVPControl.Visible = ((bool)(resources.GetObject("CVPControl.Visible")));
			// 
			// PAWPControl
			// 
			this.PAWPControl.AccessibleDescription = resources.GetString("PAWPControl.AccessibleDescription");
			this.PAWPControl.AccessibleName = resources.GetString("PAWPControl.AccessibleName");
			this.PAWPControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAWPControl.Anchor")));
			this.PAWPControl.AutoScroll = ((bool)(resources.GetObject("PAWPControl.AutoScroll")));
			this.PAWPControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PAWPControl.AutoScrollMargin")));
			this.PAWPControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PAWPControl.AutoScrollMinSize")));
			this.PAWPControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PAWPControl.BackgroundImage")));
			this.PAWPControl.Change = false;
			this.PAWPControl.CheckBoxWidth = 163;
			this.PAWPControl.CheckText = "Change";
			this.PAWPControl.CurrentMaximum = new decimal(new int[] {
																		10,
																		0,
																		0,
																		0});
			this.PAWPControl.CurrentMinimum = new decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.PAWPControl.DecimalPlaces = 0;
			this.PAWPControl.Delimiter = '.';
			this.PAWPControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAWPControl.Dock")));
			this.PAWPControl.Enabled = ((bool)(resources.GetObject("PAWPControl.Enabled")));
			this.PAWPControl.Font = ((System.Drawing.Font)(resources.GetObject("PAWPControl.Font")));
			this.PAWPControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAWPControl.ImeMode")));
			this.PAWPControl.Location = ((System.Drawing.Point)(resources.GetObject("PAWPControl.Location")));
			this.PAWPControl.Maximum = new decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			this.PAWPControl.Minimum = new decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			this.PAWPControl.Name = "PAWPControl";
			this.PAWPControl.NoChangeText = "No change";
			this.PAWPControl.Padding = 20;
			this.PAWPControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAWPControl.RightToLeft")));
			this.PAWPControl.Size = ((System.Drawing.Size)(resources.GetObject("PAWPControl.Size")));
			this.PAWPControl.Step = new decimal(new int[] {
															  1,
															  0,
															  0,
															  0});
			this.PAWPControl.TabIndex = ((int)(resources.GetObject("PAWPControl.TabIndex")));
			this.PAWPControl.Visible = ((bool)(resources.GetObject("PAWPControl.Visible")));
			// 
			// PAPSysControl
			// 
			this.PAPSysControl.AccessibleDescription = resources.GetString("PAPSysControl.AccessibleDescription");
			this.PAPSysControl.AccessibleName = resources.GetString("PAPSysControl.AccessibleName");
			this.PAPSysControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAPSysControl.Anchor")));
			this.PAPSysControl.AutoScroll = ((bool)(resources.GetObject("PAPSysControl.AutoScroll")));
			this.PAPSysControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PAPSysControl.AutoScrollMargin")));
			this.PAPSysControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PAPSysControl.AutoScrollMinSize")));
			this.PAPSysControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PAPSysControl.BackgroundImage")));
			this.PAPSysControl.Change = false;
			this.PAPSysControl.CheckBoxWidth = 163;
			this.PAPSysControl.CheckText = "Change";
			this.PAPSysControl.CurrentMaximum = new decimal(new int[] {
																		  10,
																		  0,
																		  0,
																		  0});
			this.PAPSysControl.CurrentMinimum = new decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.PAPSysControl.DecimalPlaces = 0;
			this.PAPSysControl.Delimiter = '.';
			this.PAPSysControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAPSysControl.Dock")));
			this.PAPSysControl.Enabled = ((bool)(resources.GetObject("PAPSysControl.Enabled")));
			this.PAPSysControl.Font = ((System.Drawing.Font)(resources.GetObject("PAPSysControl.Font")));
			this.PAPSysControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAPSysControl.ImeMode")));
			this.PAPSysControl.Location = ((System.Drawing.Point)(resources.GetObject("PAPSysControl.Location")));
			this.PAPSysControl.Maximum = new decimal(new int[] {
																   200,
																   0,
																   0,
																   0});
			this.PAPSysControl.Minimum = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.PAPSysControl.Name = "PAPSysControl";
			this.PAPSysControl.NoChangeText = "No change";
			this.PAPSysControl.Padding = 20;
			this.PAPSysControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAPSysControl.RightToLeft")));
			this.PAPSysControl.Size = ((System.Drawing.Size)(resources.GetObject("PAPSysControl.Size")));
			this.PAPSysControl.Step = new decimal(new int[] {
																1,
																0,
																0,
																0});
			this.PAPSysControl.TabIndex = ((int)(resources.GetObject("PAPSysControl.TabIndex")));
			this.PAPSysControl.Visible = ((bool)(resources.GetObject("PAPSysControl.Visible")));
			// 
			// PAWPUnit
			// 
			this.PAWPUnit.AccessibleDescription = resources.GetString("PAWPUnit.AccessibleDescription");
			this.PAWPUnit.AccessibleName = resources.GetString("PAWPUnit.AccessibleName");
			this.PAWPUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAWPUnit.Anchor")));
			this.PAWPUnit.AutoSize = ((bool)(resources.GetObject("PAWPUnit.AutoSize")));
			this.PAWPUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAWPUnit.Dock")));
			this.PAWPUnit.Enabled = ((bool)(resources.GetObject("PAWPUnit.Enabled")));
			this.PAWPUnit.Font = ((System.Drawing.Font)(resources.GetObject("PAWPUnit.Font")));
			this.PAWPUnit.Image = ((System.Drawing.Image)(resources.GetObject("PAWPUnit.Image")));
			this.PAWPUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAWPUnit.ImageAlign")));
			this.PAWPUnit.ImageIndex = ((int)(resources.GetObject("PAWPUnit.ImageIndex")));
			this.PAWPUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAWPUnit.ImeMode")));
			this.PAWPUnit.Location = ((System.Drawing.Point)(resources.GetObject("PAWPUnit.Location")));
			this.PAWPUnit.Name = "PAWPUnit";
			this.PAWPUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAWPUnit.RightToLeft")));
			this.PAWPUnit.Size = ((System.Drawing.Size)(resources.GetObject("PAWPUnit.Size")));
			this.PAWPUnit.TabIndex = ((int)(resources.GetObject("PAWPUnit.TabIndex")));
			this.PAWPUnit.Text = resources.GetString("PAWPUnit.Text");
			this.PAWPUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAWPUnit.TextAlign")));
			this.PAWPUnit.Visible = ((bool)(resources.GetObject("PAWPUnit.Visible")));
			// 
			// PAPSysUnit
			// 
			this.PAPSysUnit.AccessibleDescription = resources.GetString("PAPSysUnit.AccessibleDescription");
			this.PAPSysUnit.AccessibleName = resources.GetString("PAPSysUnit.AccessibleName");
			this.PAPSysUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAPSysUnit.Anchor")));
			this.PAPSysUnit.AutoSize = ((bool)(resources.GetObject("PAPSysUnit.AutoSize")));
			this.PAPSysUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAPSysUnit.Dock")));
			this.PAPSysUnit.Enabled = ((bool)(resources.GetObject("PAPSysUnit.Enabled")));
			this.PAPSysUnit.Font = ((System.Drawing.Font)(resources.GetObject("PAPSysUnit.Font")));
			this.PAPSysUnit.Image = ((System.Drawing.Image)(resources.GetObject("PAPSysUnit.Image")));
			this.PAPSysUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAPSysUnit.ImageAlign")));
			this.PAPSysUnit.ImageIndex = ((int)(resources.GetObject("PAPSysUnit.ImageIndex")));
			this.PAPSysUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAPSysUnit.ImeMode")));
			this.PAPSysUnit.Location = ((System.Drawing.Point)(resources.GetObject("PAPSysUnit.Location")));
			this.PAPSysUnit.Name = "PAPSysUnit";
			this.PAPSysUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAPSysUnit.RightToLeft")));
			this.PAPSysUnit.Size = ((System.Drawing.Size)(resources.GetObject("PAPSysUnit.Size")));
			this.PAPSysUnit.TabIndex = ((int)(resources.GetObject("PAPSysUnit.TabIndex")));
			this.PAPSysUnit.Text = resources.GetString("PAPSysUnit.Text");
			this.PAPSysUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAPSysUnit.TextAlign")));
			this.PAPSysUnit.Visible = ((bool)(resources.GetObject("PAPSysUnit.Visible")));
			// 
			// PAWPLabel
			// 
			this.PAWPLabel.AccessibleDescription = resources.GetString("PAWPLabel.AccessibleDescription");
			this.PAWPLabel.AccessibleName = resources.GetString("PAWPLabel.AccessibleName");
			this.PAWPLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAWPLabel.Anchor")));
			this.PAWPLabel.AutoSize = ((bool)(resources.GetObject("PAWPLabel.AutoSize")));
			this.PAWPLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAWPLabel.Dock")));
			this.PAWPLabel.Enabled = ((bool)(resources.GetObject("PAWPLabel.Enabled")));
			this.PAWPLabel.Font = ((System.Drawing.Font)(resources.GetObject("PAWPLabel.Font")));
			this.PAWPLabel.Image = ((System.Drawing.Image)(resources.GetObject("PAWPLabel.Image")));
			this.PAWPLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAWPLabel.ImageAlign")));
			this.PAWPLabel.ImageIndex = ((int)(resources.GetObject("PAWPLabel.ImageIndex")));
			this.PAWPLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAWPLabel.ImeMode")));
			this.PAWPLabel.Location = ((System.Drawing.Point)(resources.GetObject("PAWPLabel.Location")));
			this.PAWPLabel.Name = "PAWPLabel";
			this.PAWPLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAWPLabel.RightToLeft")));
			this.PAWPLabel.Size = ((System.Drawing.Size)(resources.GetObject("PAWPLabel.Size")));
			this.PAWPLabel.TabIndex = ((int)(resources.GetObject("PAWPLabel.TabIndex")));
			this.PAWPLabel.Text = resources.GetString("PAWPLabel.Text");
			this.PAWPLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAWPLabel.TextAlign")));
			this.PAWPLabel.Visible = ((bool)(resources.GetObject("PAWPLabel.Visible")));
			// 
			// PAPSysLabel
			// 
			this.PAPSysLabel.AccessibleDescription = resources.GetString("PAPSysLabel.AccessibleDescription");
			this.PAPSysLabel.AccessibleName = resources.GetString("PAPSysLabel.AccessibleName");
			this.PAPSysLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAPSysLabel.Anchor")));
			this.PAPSysLabel.AutoSize = ((bool)(resources.GetObject("PAPSysLabel.AutoSize")));
			this.PAPSysLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAPSysLabel.Dock")));
			this.PAPSysLabel.Enabled = ((bool)(resources.GetObject("PAPSysLabel.Enabled")));
			this.PAPSysLabel.Font = ((System.Drawing.Font)(resources.GetObject("PAPSysLabel.Font")));
			this.PAPSysLabel.Image = ((System.Drawing.Image)(resources.GetObject("PAPSysLabel.Image")));
			this.PAPSysLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAPSysLabel.ImageAlign")));
			this.PAPSysLabel.ImageIndex = ((int)(resources.GetObject("PAPSysLabel.ImageIndex")));
			this.PAPSysLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAPSysLabel.ImeMode")));
			this.PAPSysLabel.Location = ((System.Drawing.Point)(resources.GetObject("PAPSysLabel.Location")));
			this.PAPSysLabel.Name = "PAPSysLabel";
			this.PAPSysLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAPSysLabel.RightToLeft")));
			this.PAPSysLabel.Size = ((System.Drawing.Size)(resources.GetObject("PAPSysLabel.Size")));
			this.PAPSysLabel.TabIndex = ((int)(resources.GetObject("PAPSysLabel.TabIndex")));
			this.PAPSysLabel.Text = resources.GetString("PAPSysLabel.Text");
			this.PAPSysLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAPSysLabel.TextAlign")));
			this.PAPSysLabel.Visible = ((bool)(resources.GetObject("PAPSysLabel.Visible")));
			// 
			// PAPDiaControl
			// 
			this.PAPDiaControl.AccessibleDescription = resources.GetString("PAPDiaControl.AccessibleDescription");
			this.PAPDiaControl.AccessibleName = resources.GetString("PAPDiaControl.AccessibleName");
			this.PAPDiaControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAPDiaControl.Anchor")));
			this.PAPDiaControl.AutoScroll = ((bool)(resources.GetObject("PAPDiaControl.AutoScroll")));
			this.PAPDiaControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("PAPDiaControl.AutoScrollMargin")));
			this.PAPDiaControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("PAPDiaControl.AutoScrollMinSize")));
			this.PAPDiaControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PAPDiaControl.BackgroundImage")));
			this.PAPDiaControl.Change = false;
			this.PAPDiaControl.CheckBoxWidth = 163;
			this.PAPDiaControl.CheckText = "Change";
			this.PAPDiaControl.CurrentMaximum = new decimal(new int[] {
																		  10,
																		  0,
																		  0,
																		  0});
			this.PAPDiaControl.CurrentMinimum = new decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.PAPDiaControl.DecimalPlaces = 0;
			this.PAPDiaControl.Delimiter = '.';
			this.PAPDiaControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAPDiaControl.Dock")));
			this.PAPDiaControl.Enabled = ((bool)(resources.GetObject("PAPDiaControl.Enabled")));
			this.PAPDiaControl.Font = ((System.Drawing.Font)(resources.GetObject("PAPDiaControl.Font")));
			this.PAPDiaControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAPDiaControl.ImeMode")));
			this.PAPDiaControl.Location = ((System.Drawing.Point)(resources.GetObject("PAPDiaControl.Location")));
			this.PAPDiaControl.Maximum = new decimal(new int[] {
																   200,
																   0,
																   0,
																   0});
			this.PAPDiaControl.Minimum = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.PAPDiaControl.Name = "PAPDiaControl";
			this.PAPDiaControl.NoChangeText = "No change";
			this.PAPDiaControl.Padding = 20;
			this.PAPDiaControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAPDiaControl.RightToLeft")));
			this.PAPDiaControl.Size = ((System.Drawing.Size)(resources.GetObject("PAPDiaControl.Size")));
			this.PAPDiaControl.Step = new decimal(new int[] {
																1,
																0,
																0,
																0});
			this.PAPDiaControl.TabIndex = ((int)(resources.GetObject("PAPDiaControl.TabIndex")));
			this.PAPDiaControl.Visible = ((bool)(resources.GetObject("PAPDiaControl.Visible")));
			// 
			// PAPDiaUnit
			// 
			this.PAPDiaUnit.AccessibleDescription = resources.GetString("PAPDiaUnit.AccessibleDescription");
			this.PAPDiaUnit.AccessibleName = resources.GetString("PAPDiaUnit.AccessibleName");
			this.PAPDiaUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAPDiaUnit.Anchor")));
			this.PAPDiaUnit.AutoSize = ((bool)(resources.GetObject("PAPDiaUnit.AutoSize")));
			this.PAPDiaUnit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAPDiaUnit.Dock")));
			this.PAPDiaUnit.Enabled = ((bool)(resources.GetObject("PAPDiaUnit.Enabled")));
			this.PAPDiaUnit.Font = ((System.Drawing.Font)(resources.GetObject("PAPDiaUnit.Font")));
			this.PAPDiaUnit.Image = ((System.Drawing.Image)(resources.GetObject("PAPDiaUnit.Image")));
			this.PAPDiaUnit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAPDiaUnit.ImageAlign")));
			this.PAPDiaUnit.ImageIndex = ((int)(resources.GetObject("PAPDiaUnit.ImageIndex")));
			this.PAPDiaUnit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAPDiaUnit.ImeMode")));
			this.PAPDiaUnit.Location = ((System.Drawing.Point)(resources.GetObject("PAPDiaUnit.Location")));
			this.PAPDiaUnit.Name = "PAPDiaUnit";
			this.PAPDiaUnit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAPDiaUnit.RightToLeft")));
			this.PAPDiaUnit.Size = ((System.Drawing.Size)(resources.GetObject("PAPDiaUnit.Size")));
			this.PAPDiaUnit.TabIndex = ((int)(resources.GetObject("PAPDiaUnit.TabIndex")));
			this.PAPDiaUnit.Text = resources.GetString("PAPDiaUnit.Text");
			this.PAPDiaUnit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAPDiaUnit.TextAlign")));
			this.PAPDiaUnit.Visible = ((bool)(resources.GetObject("PAPDiaUnit.Visible")));
			// 
			// PAPDiaLabel
			// 
			this.PAPDiaLabel.AccessibleDescription = resources.GetString("PAPDiaLabel.AccessibleDescription");
			this.PAPDiaLabel.AccessibleName = resources.GetString("PAPDiaLabel.AccessibleName");
			this.PAPDiaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PAPDiaLabel.Anchor")));
			this.PAPDiaLabel.AutoSize = ((bool)(resources.GetObject("PAPDiaLabel.AutoSize")));
			this.PAPDiaLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PAPDiaLabel.Dock")));
			this.PAPDiaLabel.Enabled = ((bool)(resources.GetObject("PAPDiaLabel.Enabled")));
			this.PAPDiaLabel.Font = ((System.Drawing.Font)(resources.GetObject("PAPDiaLabel.Font")));
			this.PAPDiaLabel.Image = ((System.Drawing.Image)(resources.GetObject("PAPDiaLabel.Image")));
			this.PAPDiaLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAPDiaLabel.ImageAlign")));
			this.PAPDiaLabel.ImageIndex = ((int)(resources.GetObject("PAPDiaLabel.ImageIndex")));
			this.PAPDiaLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PAPDiaLabel.ImeMode")));
			this.PAPDiaLabel.Location = ((System.Drawing.Point)(resources.GetObject("PAPDiaLabel.Location")));
			this.PAPDiaLabel.Name = "PAPDiaLabel";
			this.PAPDiaLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PAPDiaLabel.RightToLeft")));
			this.PAPDiaLabel.Size = ((System.Drawing.Size)(resources.GetObject("PAPDiaLabel.Size")));
			this.PAPDiaLabel.TabIndex = ((int)(resources.GetObject("PAPDiaLabel.TabIndex")));
			this.PAPDiaLabel.Text = resources.GetString("PAPDiaLabel.Text");
			this.PAPDiaLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PAPDiaLabel.TextAlign")));
			this.PAPDiaLabel.Visible = ((bool)(resources.GetObject("PAPDiaLabel.Visible")));
			// 
			// $this
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TrendMaxMinAction";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		public override bool isEventType()
		{
			// Always false for this action.
			return false;
		}

		/// <summary>
		/// Reads the string written by getAttributes: for each curve in id order, a max token then
		/// a min token, each followed by ";", with "-" meaning no change. For example,
		/// "3750;3600;-;-;" gives curve 1 the values 3750 and 3600 before conversion and leaves
		/// curve 2 unchanged.
		/// </summary>
		public override void UnPackAttributes(string attributes)
		{
			SupportClass.Tokenizer stok = new SupportClass.Tokenizer(attributes, ";");
			DataRow dr;
			string retval = "";
            // Uses the current culture so decimal.Parse below accepts tokens written with either
            // separator.
            NumberFormatInfo numberFormat = NumberFormatInfo.CurrentInfo; 
			int i = 1;
			while (stok.HasMoreTokens())
			{
				retval = stok.NextToken();
				dr = myTrendReader.ReadTrendRowFromUniqueCurveId(Convert.ToString(i));
				// Reading stops at the first curve with no trend row. Later tokens are ignored,
				// and the controls already set keep their values.
				if (dr == null)
				{
					return;
				}
				if (retval.Equals("-"))
					maxMinControlArray[i].Change = false;
				else
				{
					maxMinControlArray[i].Change = true;
					// Swaps the other separator for the culture's own. Under a culture using ",",
					// "37.5" becomes "37,5"; under one using ".", "37,5" becomes "37.5".
					decimal maximum = decimal.Parse(retval.Replace(numberFormat.NumberDecimalSeparator == "," ? "." : ",", numberFormat.NumberDecimalSeparator));
					if ("pressure" == (string)dr["ylabel"])
					{
						maximum = CO2Helper.storageToPresentation(maximum);
					}
					if ("temperature" == (string)dr["ylabel"])
					{
						if (Params.TempInFahrenheit)
						{
							// The 3200 offset is 32 times 100, matching a stored value scaled by
							// 100. For example, 3750 × 9/5 = 6750, plus 3200 gives 9950, which
							// becomes 99.5 if this curve is also divided by 100 below.
							maximum = (maximum * 9/5) + 3200M;
							maximum = decimal.Round(maximum, 1);
						}
					}
						// Curves 2, 3, 8, 9 and 16 are stored multiplied by 100, so "3750" reads
						// back as 37.5. Curve 16 is rounded to two decimals.
						if ( (i == 2) || (i == 3) || (i == 8) || (i == 9)  || (i == 16))
					{
						maximum = (maximum/100);			
						if(i == 16)
							maximum = decimal.Round(maximum, 2);
						else
							maximum = decimal.Round(maximum, 1);			
					}
					maxMinControlArray[i].CurrentMaximum = maximum;
				}
				retval = stok.NextToken();
				if (retval.Equals("-"))
					maxMinControlArray[i].Change = false;
				else
				{
					maxMinControlArray[i].Change = true;
					// The min token is converted the same way as the max token: separator swap,
					// CO2 and Fahrenheit conversion, then the divide by 100 for the scaled curves.
					decimal minimum = decimal.Parse(retval.Replace(numberFormat.NumberDecimalSeparator == "," ? "." : ",", numberFormat.NumberDecimalSeparator));
					if ("pressure" == (string)dr["ylabel"])
					{
						minimum = CO2Helper.storageToPresentation(minimum);
					}
					if ("temperature" == (string)dr["ylabel"])
					{
						if (Params.TempInFahrenheit)
						{
							minimum = (minimum * 9/5) + 3200M;
							minimum = decimal.Round(minimum, 1);
						}
					}
							// Same scaled-curve list as for the maximum. For example, "3600"
							// becomes 36.0 on curve 2, and "725" becomes 7.25 on curve 16.
							if ( (i == 2) || (i == 3) || (i == 8) || (i == 9)  || (i == 16))
						{
							minimum = (minimum/100);
							if(i == 16)
								minimum = decimal.Round(minimum, 2);
							else
								minimum = decimal.Round(minimum, 1);
						}
					maxMinControlArray[i].CurrentMinimum = minimum;
				}
				// The tokenizer and the curve id advance together, so the string's position alone
				// decides which curve each pair belongs to.
				i++;
			}
		}
		
		public override void setAttributes()
		{
			// Saves the current settings in the same string format that UnPackAttributes reads, so
			// they can be restored later.
			theCancelAttributes = getAttributes();
		}
		
		/// <summary>
		/// Reverses the display conversions and joins each curve's values as "max;min;", or "-;-;"
		/// for curves left unchanged. For example, curve 2 at 37.5 and 36.0 becomes "3750;3600;".
		/// Returns "" if any changed curve has no trend row.
		/// </summary>
		public override string getAttributes()
		{
			string retval = "";
			DataRow dr;
			for (int i =1;i<=myTrendReader.NumOfCurves;i++)
			{
				if (maxMinControlArray[i].Change)
				{
					dr = myTrendReader.ReadTrendRowFromUniqueCurveId(Convert.ToString(i));
					if (dr == null)
					{
						return "";
					}
					decimal maximum = maxMinControlArray[i].CurrentMaximum;
					decimal minimum = maxMinControlArray[i].CurrentMinimum;
					if ("pressure" == (string)dr["ylabel"])
					{
						maximum = CO2Helper.presentationToStorage(maximum);
						minimum = CO2Helper.presentationToStorage(minimum);
					}
					if ("temperature" == (string)dr["ylabel"])
					{
						if (Params.TempInFahrenheit)
						{
							// Fahrenheit back to Celsius, rounded to two places. For example, 99.5
							// gives 37.5, which becomes 3750 on a scaled curve.
							maximum = ((maximum - 32.0M) * 5/9);
							maximum = decimal.Round(maximum, 2);
							minimum = ((minimum - 32.0M) * 5/9);
							minimum = decimal.Round(minimum, 2);
						}
					}
						// ICP display values are multiplied back by the same factor that
						// InitializeComponentsFromXmlFile divided by.
						if (maxMinControlArray[i].IdText == "ICP")
						{
						minimum = (decimal)((double) minimum * Params.ICPConversionFactor);
						maximum = (decimal)(((double)maximum) * Params.ICPConversionFactor);
						}
						// Curves 2, 3, 8, 9 and 16 are multiplied by 100 and rounded, matching the
						// divide in UnPackAttributes.
						if ( (i == 2) || (i == 3) || (i == 8) || (i == 9) || (i == 16) )
					{
						maximum = (maximum * 100);
						maximum = decimal.Round(maximum);
						minimum = (minimum * 100);
						minimum = decimal.Round(minimum);
					}
					// F0 writes whole numbers only, so any fraction left on curves outside the
					// scaled list is rounded away in the string.
					retval+=maximum.ToString("F0")+";"+minimum.ToString("F0")+";";
				}
				else 
					retval+="-;-;";
			}
			return retval;
		}
		
		/// <summary>
		/// Applies the same storage conversions as getAttributes, without the times-100 scaling.
		/// For each changed curve it adds a lower and an upper bound response, chosen by IdText.
		/// Curves whose IdText matches no case add nothing. It stops at the first changed curve
		/// with no trend row, after the earlier curves have already been added.
		/// </summary>
		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{
			for (int i =1;i<=myTrendReader.NumOfCurves;i++)
			{
				if (maxMinControlArray[i].Change)
				{
					DataRow dr = myTrendReader.ReadTrendRowFromUniqueCurveId(Convert.ToString(i));
					if (dr == null)
					{
						return;
					}
					decimal maximum = maxMinControlArray[i].CurrentMaximum;
					decimal minimum = maxMinControlArray[i].CurrentMinimum;
					if ("pressure" == (string)dr["ylabel"])
					{
						maximum = CO2Helper.presentationToStorage(maximum);
						minimum = CO2Helper.presentationToStorage(minimum);
					}
					if ("temperature" == (string)dr["ylabel"])
					{
						if (Params.TempInFahrenheit)
						{
							maximum = ((maximum - 32.0M) * 5/9);
							maximum = decimal.Round(maximum, 2);

							minimum = ((minimum - 32.0M) * 5/9);
							minimum = decimal.Round(minimum, 2);
						}
					}
					if (maxMinControlArray[i].IdText == "ICP")
					{
						minimum = (decimal)((double)minimum * Params.ICPConversionFactor);
						maximum = (decimal)(((double)maximum) * Params.ICPConversionFactor);
					}
					MaxMinControl.MaxMinControl control = maxMinControlArray[i];
					if (control.IdText == "SpO2")
					{
						SingleValueResponseType spo2LowerLimit = Unified.getSingleValueResponse(responseGroup);
						spo2LowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SatLowerBound);
						// The cast to int drops any fraction toward zero, so a limit of 97.9 is
						// written as 97. The types sent as double keep their decimals.
						spo2LowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType spo2UpperLimit = Unified.getSingleValueResponse(responseGroup);
						spo2UpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SatUpperBound);
						spo2UpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "CO2")
					{
						SingleValueResponseType co2LowerLimit = Unified.getSingleValueResponse(responseGroup);
						co2LowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PartialPressureEtCO2LowerBound);
						co2LowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType co2UpperLimit = Unified.getSingleValueResponse(responseGroup);
						co2UpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PartialPressureEtCO2UpperBound);
						co2UpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "Temp")
					{
						SingleValueResponseType BodyTempLowerLimit = Unified.getSingleValueResponse(responseGroup);
						BodyTempLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.BodyTemperatureLowerBound);
						BodyTempLowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType BodyTempUpperLimit = Unified.getSingleValueResponse(responseGroup);
						BodyTempUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.BodyTemperatureUpperBound);
						BodyTempUpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
					if (control.IdText == "BPSys")
					{
						SingleValueResponseType SysBPLowerLimit = Unified.getSingleValueResponse(responseGroup);
						SysBPLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SystolicNonInvasiveBPLowerBound);
						SysBPLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType SysBPUpperLimit = Unified.getSingleValueResponse(responseGroup);
						SysBPUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SystolicNonInvasiveBPUpperBound);
						SysBPUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "BPDia")
					{
						SingleValueResponseType DiaBPLowerLimit = Unified.getSingleValueResponse(responseGroup);
						DiaBPLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.DiastolicNonInvasiveBPLowerBound);
						DiaBPLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType DiaBPUpperLimit = Unified.getSingleValueResponse(responseGroup);
						DiaBPUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.DiastolicNonInvasiveBPUpperBound);
						DiaBPUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "HR")
					{
						SingleValueResponseType HrLowerLimit = Unified.getSingleValueResponse(responseGroup);
						HrLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.HeartRateLowerBound);
						HrLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType HrUpperLimit = Unified.getSingleValueResponse(responseGroup);
						HrUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.HeartRateUpperBound);
						HrUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "BR")
					{
						SingleValueResponseType breathingRateLowerLimit = Unified.getSingleValueResponse(responseGroup);
						breathingRateLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.BreathingRateLowerBound);
						breathingRateLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType breathingRateUpperLimit = Unified.getSingleValueResponse(responseGroup);
						breathingRateUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.BreathingRateUpperBound);
						breathingRateUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "CO")
					{
						SingleValueResponseType COLowerLimit = Unified.getSingleValueResponse(responseGroup);
						COLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CrdLowerBound);
						COLowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType COUpperLimit = Unified.getSingleValueResponse(responseGroup);
						COUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CrdUpperBound);
						COUpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
					if (control.IdText == "CVP")
					{
						SingleValueResponseType CVPLowerLimit = Unified.getSingleValueResponse(responseGroup);
						CVPLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CvpLowerBound);
						CVPLowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType CVPUpperLimit = Unified.getSingleValueResponse(responseGroup);
						CVPUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.CvpUpperBound);
						CVPUpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
					if (control.IdText == "PAPSys")
					{
						SingleValueResponseType SysPAPLowerLimit = Unified.getSingleValueResponse(responseGroup);
						SysPAPLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAPSysLowerBound);
						SysPAPLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType SysPAPUpperLimit = Unified.getSingleValueResponse(responseGroup);
						SysPAPUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAPSysUpperBound);
						SysPAPUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "PAPDia")
					{
						SingleValueResponseType DiaPAPLowerLimit = Unified.getSingleValueResponse(responseGroup);
						DiaPAPLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAPDiaLowerBound);
						DiaPAPLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType DiaPAPUpperLimit = Unified.getSingleValueResponse(responseGroup);
						DiaPAPUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAPDiaUpperBound);
						DiaPAPUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "PAWP")
					{
						SingleValueResponseType PAWPLowerLimit = Unified.getSingleValueResponse(responseGroup);
						PAWPLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAWPLowerBound);
						PAWPLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType PAWPUpperLimit = Unified.getSingleValueResponse(responseGroup);
						PAWPUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PAWPUpperBound);
						PAWPUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "ABO2")
					{
						SingleValueResponseType absO2LowerLimit = Unified.getSingleValueResponse(responseGroup);
						absO2LowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AbsroptionO2LowerBound);
						absO2LowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType absO2UpperLimit = Unified.getSingleValueResponse(responseGroup);
						absO2UpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AbsroptionO2UpperBound);
						absO2UpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
					if (control.IdText == "ABN2O")
					{
						SingleValueResponseType absN2OLowerLimit = Unified.getSingleValueResponse(responseGroup);
						absN2OLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AbsorptionN2OLowerBound);
						absN2OLowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType absN2OUpperLimit = Unified.getSingleValueResponse(responseGroup);
						absN2OUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AbsorptionN2OUpperBound);
						absN2OUpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
					if (control.IdText == "ABAGT")
					{
						SingleValueResponseType absAgentLowerLimit = Unified.getSingleValueResponse(responseGroup);
						absAgentLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AbsorptionAATLowerBound);
						absAgentLowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType absAgentUpperLimit = Unified.getSingleValueResponse(responseGroup);
						absAgentUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.AbsorptionAATUpperBound);
						absAgentUpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
					if (control.IdText == "pH")
					{
						SingleValueResponseType pHLowerLimit = Unified.getSingleValueResponse(responseGroup);
						pHLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PHLowerBound);
						pHLowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType pHUpperLimit = Unified.getSingleValueResponse(responseGroup);
						pHUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PHUpperBound);
						pHUpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
					if (control.IdText == "ICP")
					{
						SingleValueResponseType ICPLowerLimit = Unified.getSingleValueResponse(responseGroup);
						ICPLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.ICPLowerBound);
						ICPLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType ICPUpperLimit = Unified.getSingleValueResponse(responseGroup);
						ICPUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.ICPUpperBound);
						ICPUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "TOF")
					{
						SingleValueResponseType TOFLowerLimit = Unified.getSingleValueResponse(responseGroup);
						TOFLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.TOFLowerBound);
						TOFLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType TOFUpperLimit = Unified.getSingleValueResponse(responseGroup);
						TOFUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.TOFUpperBound);
						TOFUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "TOFRATIO")
					{
						SingleValueResponseType TOFPercentLowerLimit = Unified.getSingleValueResponse(responseGroup);
						TOFPercentLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.TOFPercentLowerBound);
						TOFPercentLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType TOFPercentUpperLimit = Unified.getSingleValueResponse(responseGroup);
						TOFPercentUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.TOFPercentUpperBound);
						TOFPercentUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "PTC")
					{
						SingleValueResponseType PTCLowerLimit = Unified.getSingleValueResponse(responseGroup);
						PTCLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PTCLowerBound);
						PTCLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType PTCUpperLimit = Unified.getSingleValueResponse(responseGroup);
						PTCUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.PTCUpperBound);
						PTCUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "FHR")
					{
						SingleValueResponseType FHRLowerLimit = Unified.getSingleValueResponse(responseGroup);
						FHRLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.FHRLowerBound);
						FHRLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType FHRUpperLimit = Unified.getSingleValueResponse(responseGroup);
						FHRUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.FHRUpperBound);
						FHRUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "ContractionDuration")
					{
						SingleValueResponseType PPDurationLowerLimit = Unified.getSingleValueResponse(responseGroup);
						PPDurationLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.ContractionDurationLowerBound);
						PPDurationLowerLimit.NewValue = Unified.toUnifiedString((int)minimum);
						SingleValueResponseType PPDurationUpperLimit = Unified.getSingleValueResponse(responseGroup);
						PPDurationUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.ContractionDurationUpperBound);
						PPDurationUpperLimit.NewValue = Unified.toUnifiedString((int)maximum);
					}
					if (control.IdText == "ContractionInterval")
					{
						SingleValueResponseType PPIntervalLowerLimit = Unified.getSingleValueResponse(responseGroup);
						PPIntervalLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.ContractionIntervalLowerBound);
						// Multiplied by 60 before writing. For example, an interval set to 2 is
						// written as 120.
						PPIntervalLowerLimit.NewValue = Unified.toUnifiedString((double)minimum * 60.0);
						SingleValueResponseType PPIntervalUpperLimit = Unified.getSingleValueResponse(responseGroup);
						PPIntervalUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.ContractionIntervalUpperBound);
						PPIntervalUpperLimit.NewValue = Unified.toUnifiedString((double)maximum * 60.0);
					}
					if (control.IdText == "FHRLTVGain")
					{
						SingleValueResponseType FHRLTVGainLowerLimit = Unified.getSingleValueResponse(responseGroup);
						FHRLTVGainLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.LTVGainLowerBound);
						FHRLTVGainLowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType FHRLTVGainUpperLimit = Unified.getSingleValueResponse(responseGroup);
						FHRLTVGainUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.LTVGainUpperBound);
						FHRLTVGainUpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
					if (control.IdText == "FHRLTVFreq")
					{
						SingleValueResponseType FHRLTVFreqLowerLimit = Unified.getSingleValueResponse(responseGroup);
						FHRLTVFreqLowerLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.LTVFrequencyLowerBound);
						FHRLTVFreqLowerLimit.NewValue = Unified.toUnifiedString((double)minimum);
						SingleValueResponseType FHRLTVFreqUpperLimit = Unified.getSingleValueResponse(responseGroup);
						FHRLTVFreqUpperLimit.Id = Unified.toUnifiedResponseId(AllResponsesEnum.LTVFrequencyUpperBound);
						FHRLTVFreqUpperLimit.NewValue = Unified.toUnifiedString((double)maximum);
					}
				}
			}
		}

		public override string getAssociatedCode()
		{
			// Always returns a single space.
			return " ";
		}
		
		public override string getIdentification()
		{
			// Builds the title followed by one " name : max/min§" entry per changed curve, such as
			// " HR : 120/60§". If no curve changed, only the title and "§" are left, and the check
			// at the end turns that into "".
			string retval = Params.resTranslate("trendMaxMinActionText") + "§";
			DataRow dr;
			decimal minimum, maximum;
			for (int i =1;i<=myTrendReader.NumOfCurves;i++)
			{
				if (maxMinControlArray[i].Change)
				{
					dr = myTrendReader.ReadUniqueCurveDataRow(Convert.ToString(i));
					minimum = maxMinControlArray[i].CurrentMinimum;
					maximum = maxMinControlArray[i].CurrentMaximum;
					// Rows with no decimal places are rounded to whole numbers here. Math.Round on
					// a decimal rounds halves to even, so 120.5 is shown as 120.
					if (maxMinControlArray[i].DecimalPlaces == 0) 
					{
						minimum = Math.Round(minimum, 0);
						maximum = Math.Round(maximum, 0);
					}
					retval +=" "+translateParameterName((string)dr["name"])+" : "+maximum.ToString()+"/"+minimum.ToString()+"§";
				}
			}
			if (retval.Equals(Params.resTranslate("trendMaxMinActionText")+"§"))
				retval = "";
			return retval;
		}
		
		/// <summary>
		/// Nothing to undo here.
		/// </summary>
		protected override void onCancel()
		{}

		/// <summary>
		/// Sets the window, button and Max/Min header texts from the resources. The fixed controls
		/// get their "no change" text here, while XML-built rows get theirs when they are created.
		/// </summary>
		private void TranslateGUIstrings()
		{
			this.Text = Params.resTranslate("titleTrendMaxMinText");
			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");

			maxLabel.Text = Params.resTranslate("Max");
			minLabel.Text = Params.resTranslate("Min");

			string noChange = Params.resTranslate("NochangeTxt");
			SPO2Control.NoChangeText = noChange;
			CO2Control.NoChangeText = noChange;
			TempControl.NoChangeText = noChange;
			BPSysControl.NoChangeText = noChange;
			BPDiaControl.NoChangeText = noChange;
			HRControl.NoChangeText = noChange;
			BRControl.NoChangeText = noChange;
			COControl.NoChangeText = noChange;
			CVPControl.NoChangeText = noChange;
			PAWPControl.NoChangeText = noChange;
			PAPSysControl.NoChangeText = noChange;
			PAPDiaControl.NoChangeText = noChange;
		}
	}
}
