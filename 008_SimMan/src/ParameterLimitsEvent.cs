/*
 * Edits one scenario event that fires when a monitored patient parameter crosses a limit: the user
 * picks a parameter, a comparison sign and a limit value in a dialog. The constructor fills the
 * parameter combo box with ParameterItem objects. Each item carries its range, step, decimal
 * places and current value. The selection handler copies these into the up-down control, and the
 * value handlers copy the value back. getAttributes writes the choice as "key;sign;value" in
 * storage units, and UnPackAttributes reads that string back into display units. setAttributes and
 * onCancel reuse that string as an undo snapshot, and checkForConflict compares two such strings
 * for overlapping conditions on one parameter.
 */
namespace SimMan
{
	using System;
	using System.Drawing;
	using System.Globalization;
	using System.Windows.Forms;
	using System.ComponentModel;
    
	public class ParameterLimitsEvent : ScenarioElement
	{
		#region ParameterItem nested class
		/// <summary>
		/// Class that deals with all necessary Parameter Limit events data.
		/// </summary>
		internal class ParameterItem
		{
			#region attributes

			protected internal string name;
			protected internal string abbreviation;
			/// <summary>
			/// The internal key is written first in the attribute string and matched by
			/// UnPackAttributes; the conversion helpers also branch on it.
			/// </summary>
			protected internal string internalName;
			protected internal decimal max;
			protected internal decimal min;
			protected internal decimal step;
			/// <summary>
			/// Sets the control's precision and the rounding applied when values are loaded or
			/// converted.
			/// </summary>
			protected internal int decimalPlaces;
			protected internal decimal defaultValue;
			/// <summary>
			/// Held in display units, which are Fahrenheit for temperatures when that option is on;
			/// InternalValue turns it into storage units.
			/// </summary>
			protected internal decimal currentValue;
			protected internal string unit;
			protected internal string variable;
			#endregion attributes

			#region properties
			internal virtual string Name
			{
				get
				{
					return name;
				}
				set
				{
					name = value;
				}
			}
			internal virtual string Abbrev
			{
				get
				{
					return abbreviation;
				}
				set
				{
					abbreviation = value;
				}
			}
			internal virtual string InternalName
			{
				get
				{
					return internalName;
				}
				set
				{
					internalName = value;
				}
			}
			internal virtual decimal Max
			{
				get
				{
					return max;
				}
				set
				{
					max = value;
					// Keeps max at or above min: with min 20, setting Max to 10 leaves max at 20.
					// The Min setter keeps the mirror rule, and the constructor writes the fields
					// directly, bypassing both clamps.
					if (max < min)
						max = min;
				}
			}
			internal virtual decimal Min
			{
				get
				{
					return min;
				}
				set
				{
					min = value;
					if (min > max)
						min = max;
				}
			}
			internal virtual decimal Step
			{
				get
				{
					return step;
				}
				set
				{
					step = value;
				}
			}
			internal virtual int DecimalPlaces
			{
				get
				{
					return decimalPlaces;
				}
				set
				{
					decimalPlaces = value;
				}
			}
			internal virtual decimal DefaultValue
			{
				get
				{
					return defaultValue;
				}
				set
				{
					defaultValue = value;
				}
			}
			internal virtual decimal CurrentValue
			{
				get
				{
					return currentValue;
				}
				set
				{
					currentValue = value;
					// Clamps to [min, max]: with min 0 and max 100, setting 120 stores 100 and
					// setting -5 stores 0.
					if (currentValue > max)
						currentValue = max;
					if (currentValue < min)
						currentValue = min;
				}
			}

			/// <summary>
			/// The value written to the attribute and unified output before convertFromGUIValues
			/// runs; the base item returns the displayed value unchanged and subclasses convert it.
			/// </summary>
			protected internal virtual decimal InternalValue
			{
				get
				{
					return currentValue;
				}
			}

			internal virtual string Variable
			{
				get
				{
					return variable;
				}
			}

			internal virtual string Unit
			{
				get
				{
					return unit;
				}
			}
			#endregion properties

			#region constructor
			/// <summary>
			/// Stores the arguments as given, without the Max, Min and CurrentValue clamps; note
			/// that max comes before min in the argument list.
			/// </summary>
			internal ParameterItem(string _name, string _abbrev, string _internalName, string _unit, string _variable, decimal _max, decimal _min, int _decimalPlaces, decimal _step, decimal _DefaultValue, decimal _CurrentValue)
			{
				name = _name;
				abbreviation = _abbrev;
				internalName = _internalName;
				unit = _unit;
				variable = _variable;
				max = _max;
				min = _min;
				step = _step;
				decimalPlaces = _decimalPlaces;
				defaultValue = _DefaultValue;
				currentValue = _CurrentValue;
			}
			#endregion constructor
			#region Functions
			/// <summary>
			/// The combo box shows each item through ToString, so the list text is the translated
			/// name.
			/// </summary>
			public override string ToString()
			{
				return Name;
			}
			#endregion Functions
		}
		#endregion ParameterItem nested class

		#region TemperatureInCelsiusParameterItem nested class
		internal class TemperatureInCelsiusParameterItem : ParameterLimitsEvent.ParameterItem
		{
			/// <summary>
			/// When true, the item holds and shows Fahrenheit while storage stays in Celsius.
			/// </summary>
			bool tempInFahrenheit;
			internal TemperatureInCelsiusParameterItem(bool _tempInFahrenheit, string _name, string _abbrev, string _internalName, string _unit, string _variable, decimal _max, decimal _min, int _decimalPlaces, decimal _step, decimal _DefaultValue, decimal _CurrentValue) :
				base(_name, _abbrev, _internalName, _unit, _variable, _max, _min, _decimalPlaces, _step, _DefaultValue, _CurrentValue)
			{
				tempInFahrenheit = _tempInFahrenheit;
				// Converts every range and value field once, so the control works in Fahrenheit
				// throughout: max 45 becomes 113, min 20 becomes 68, and 37.2 becomes 98.96,
				// rounded to one decimal as 99.0.
				if (_tempInFahrenheit)
				{
					max = convertToFahrenheit(max);
					min = convertToFahrenheit(min);
					currentValue = convertToFahrenheit(currentValue);
					defaultValue = convertToFahrenheit(defaultValue);
				}

			}
			protected internal override decimal InternalValue
			{
				get
				{
					// Turns the displayed Fahrenheit back into Celsius for storage: 99.0 gives (99
					// − 32) × 5 / 9 = 37.22…, rounded to 37.2.
					if (tempInFahrenheit)
					{
						return convertToCelsius(this.currentValue);
					}
					else
					{
						return this.currentValue;
					}
				}
			}
			private decimal convertToFahrenheit(decimal celsius)
			{
				decimal fahrenheit;
				// The arithmetic runs in float, and the result is rounded to the item's decimal
				// places before it is stored.
				fahrenheit = (decimal)((float)celsius * 9 / 5 + 32);
				return decimal.Round(fahrenheit, this.decimalPlaces);
			}
			private decimal convertToCelsius(decimal fahrenheit)
			{
				decimal celsius;
				celsius = (decimal)(((float)fahrenheit - 32) * 5 / 9);
				return decimal.Round(celsius, this.decimalPlaces);
			}
		}
		#endregion TemperatureInCelsiusParameterItem nested class

		#region PressureInmmHgParameterItem nested class
		internal class PressureInmmHgParameterItem : ParameterLimitsEvent.ParameterItem
		{
			internal PressureInmmHgParameterItem(string _name, string _abbrev, string _internalName, string _unit, string _variable, decimal _max, decimal _min, int _decimalPlaces, decimal _step, decimal _DefaultValue, decimal _CurrentValue) :
				base(_name, _abbrev, _internalName, _unit, _variable, _max, _min, _decimalPlaces, _step, _DefaultValue, _CurrentValue)
			{
			}
			protected internal override decimal InternalValue
			{
				get
				{
					// The displayed CO2 value goes through CO2Helper.presentationToStorage to get
					// the stored value; the unit, range, step and default also come from
					// CO2Helper.
					return CO2Helper.presentationToStorage(currentValue);
				}
			}
		}
		#endregion PressureInmmHgParameterItem nested class

		#region Members
		private Label parameterLabel;
		private ComboBox parameterComboBox;
		private ListBox signListBox;
		private Label unitLabel;
		private NumericUpDown limitUpDown;

		///<summary>
		/// Necessary components are collected by this container.
		///</summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// unSelectedFont is the form's own font and is not disposed here; selectedFont is created
		/// in InitializeCustomComponents at 1.5 times the size in bold and is disposed in Dispose.
		/// </summary>
		private System.Drawing.Font unSelectedFont;
		private System.Drawing.Font selectedFont;

		/// <summary>
		/// Set only by parameterComboBox_SelectedIndexChanged. InitializeCustomComponents selects
		/// index 0, so the field is non-null after construction; getAttributes,
		/// writeToUnifiedFormat and getIdentification read it without a null check.
		/// </summary>
		private ParameterItem selectedParameterItem;
		/// <summary>
		/// Kept as one delegate instance so the selection handler can detach and reattach the same
		/// subscription.
		/// </summary>
		private EventHandler limitValueChangeHandler;
		#endregion Members

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public ParameterLimitsEvent():base()
		{
			// The controls must exist before items are added and before InitializeCustomComponents
			// selects the first entry.
			InitializeComponent();
			decimal newDefault = 12;
			decimal newMax = 60;

			// SimBaby mode changes some defaults and maxima; respiratory rate has max 60 and
			// default 12 normally, and max 100 and default 28 in this mode.
			if(RuntimeModeController.IsSimBabyMode())
			{
				newDefault = 28;
				newMax = 100;
			}

			// Arguments are name, abbreviation, internal key, unit, variable, max, min, decimal
			// places, step, default and current. The order of Items only sets the list order and
			// which item is selected first, because UnPackAttributes finds items by internal key.
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("labelRespRateText"), Params.resTranslate("rrText"), "RR", Params.resTranslate("breathsPerMinuteText"), "RR", newMax, 0, 0, 1, newDefault, newDefault));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("SpO2Text"), Params.resTranslate("SpO2Text"), "SPO2", "%", "$SPO2", 100, 0, 0, 1, 98, 98));
			// newMax and newDefault are shared by the following items, so each block resets them
			// before its own mode check.
			newMax = 220;
			newDefault = 80;
			if(RuntimeModeController.IsSimBabyMode())
			{
				newDefault = 120;
				newMax = 320;
			}
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("heartRateText"), Params.resTranslate("hrText"), "HR", Params.resTranslate("beatsPerMinuteText"), "HR", newMax, 0, 0, 1, newDefault, newDefault));

            //BloodPressure Systolic
			newDefault = 120;
			if(RuntimeModeController.IsSimBabyMode())
			{
				newDefault = 94;
			}
			// Blood pressures use a step of 2 with no decimals, in the range 0 to 300.
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("bloodPressureSysText"), Params.resTranslate("bpSysText"), "BPSys", Params.resTranslate("mmHgText"), "BPSys", 300, 0,0,2,newDefault,newDefault));

			//BloodPressure Diastolic
			newDefault = 80;
			if(RuntimeModeController.IsSimBabyMode())
			{
				newDefault = 66;
			}
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("bloodPressureDiaText"), Params.resTranslate("bpDiaText"), "BPDia", Params.resTranslate("mmHgText"), "BPDia",300,0,0,2,newDefault, newDefault));

			//Pulmonary Artery pressures
			newDefault = 25;
			if(RuntimeModeController.IsSimBabyMode())
			{
				newDefault = 15;
			}
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("PAPSysTextLong"), Params.resTranslate("PAPSysText"), "PAPSys", Params.resTranslate("mmHgText"), "PAPSys",100, 0,0,1,newDefault,newDefault));
			
			newDefault = 10;
			if(RuntimeModeController.IsSimBabyMode())
			{
				newDefault = 5;
			}
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("PAPDiaTextLong"), Params.resTranslate("PAPDiaText"), "PAPDia", Params.resTranslate("mmHgText"), "PAPDia",100, 0,0,1,newDefault, newDefault));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("PAWPTextLong"), Params.resTranslate("PAWPText"), "PAWP", Params.resTranslate("mmHgText"), "PAWP",100, 0,0,1,9, 9));

			// The temperature step is 0.1 in Celsius and 0.2 when the items work in Fahrenheit.
			decimal temperatureDefault = new decimal(0.1);
			if (Params.TempInFahrenheit)
			{
				temperatureDefault = new decimal(0.2);
			}
			// The range 20–45 and the defaults are given in Celsius; the item converts them itself
			// when Fahrenheit is on.
			this.parameterComboBox.Items.Add(new TemperatureInCelsiusParameterItem(Params.TempInFahrenheit, Params.resTranslate("temperatureText"), Params.resTranslate("tempText"), "TEMP", Params.TempInFahrenheit ? Params.resTranslate("degreeFahrenheitText") : Params.resTranslate("degreeCelsiusText"), "$TEMP", 45, 20, 1, temperatureDefault, 37.2M, 37.2M));
			this.parameterComboBox.Items.Add(new TemperatureInCelsiusParameterItem(Params.TempInFahrenheit, Params.resTranslate("temperaturePeripheralText"), Params.resTranslate("PTempText"), "PTEMP", Params.TempInFahrenheit? Params.resTranslate("degreeFahrenheitText"): Params.resTranslate("degreeCelsiusText"), "$PTEMP", 45, 20, 1, temperatureDefault, 36.1M, 36.1M));
			this.parameterComboBox.Items.Add(new PressureInmmHgParameterItem(Params.resTranslate("etCO2Text"), Params.resTranslate("etCO2Text"), "CO2", CO2Helper.CO2UnitText, "$CO2", CO2Helper.Maximum, CO2Helper.Minimum, CO2Helper.DecimalPlaces, CO2Helper.Step, CO2Helper.DefaultValue, CO2Helper.DefaultValue));

			newDefault = new decimal(5.6);
			if(RuntimeModeController.IsSimBabyMode())
			{
				newDefault = new decimal(1.6);
			}
			
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("cardiacOutputText"), Params.resTranslate("COText"), "CO", Params.resTranslate("literPerMinText"), "$CO", 12, 0, 1, new decimal(0.1), newDefault, newDefault));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("centralVenousPressureText"), Params.resTranslate("CVPText"), "CVP", Params.resTranslate("mmHgText"), "$CVP", 100, 0, 1, new decimal(0.2), 6, 6));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("FiO2Text"), Params.resTranslate("FiO2Text"), "FIO2", "%", "$FIO2", 100, 0, 0, 1, 21, 21));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("ETO2Text"), Params.resTranslate("ETO2Text"), "ETO2", "%", "$ETO2", 100, 0, 0, 1, 16, 16));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("FiN2OText"), Params.resTranslate("FiN2OText"), "FIN2O", "%", "$FIN2O", 100, 0, 0, 2, 0, 0));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("ETN2OText"), Params.resTranslate("ETN2OText"), "ETN2O", "%", "$ETN2O", 100, 0, 0, 1, 0, 0));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("FiAnestText"), Params.resTranslate("FiAnestText"), "FIANES", "%", "$FIANES", 20, 0, 1, new decimal(0.1), 0, 0));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("ETAnestText"), Params.resTranslate("ETAnestText"), "ETANES", "%", "$ETANES", 20, 0, 1, new decimal(0.2), 0, 0));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("TO4Text"), Params.resTranslate("TO4Text"), "TOF", "", "$TOF", 4, 0, 0, new decimal(1), 4, 4));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("TO4FRText"), Params.resTranslate("TO4FRText"), "TOF4FR", "%", "$TOF4FR", 100, 0, 0, 1, 100, 100));

			// ICP limits are divided by Params.ICPConversionFactor; with a factor of 1 the range
			// is 5 to 95 and the default is floor(14) = 14.
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("IntracranialPressureText"), Params.resTranslate("ICPText"), "ICP", Params.resTranslate(Params.ICPUnit), "$ICP",(decimal)(95 / Params.ICPConversionFactor), (decimal)(5 / Params.ICPConversionFactor), 0, 1, (decimal)Math.Floor(14 / Params.ICPConversionFactor), (decimal)Math.Floor(14 / Params.ICPConversionFactor)));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("pHText"), Params.resTranslate("pHText"), "pH", "", "$pH", new decimal(7.8), new decimal(6.8), 2, new decimal(0.01), new decimal(7.4), new decimal(7.4)));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("PostTetanicCountText"), Params.resTranslate("PTCText"), "PTC", "", "$PTC", 15, 0, 0, 1, 15, 15));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("Bleeding flow"), Params.resTranslate("Bleeding flow"), "BLEEDINGFLOW", Params.resTranslate("ml/min"), "$BLEEDINGFLOW", 100000, 0, 0, 10, 0, 0));
			this.parameterComboBox.Items.Add(new ParameterItem(Params.resTranslate("Foreign Body Airway Obstruction"), Params.resTranslate("FBAO"), "FBAO", Params.resTranslate(""), "$FBAO", 1, 0, 0, 1, 0, 0));
            AdjustLayout();
            // Runs last because selecting index 0 fires the selection handler, which needs the
            // items to be present.
            InitializeCustomComponents();
		}

		/// <summary>
		/// Custom initalization of control, loads default values
		/// </summary>
		private void InitializeCustomComponents()
		{
			this.Text = Params.resTranslate("titleParameterLimitEvent");
			parameterLabel.Text = Params.resTranslate("selectParameterLabelText");

			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");

			this.selectedFont = new Font(this.Font.FontFamily.Name, (float)(1.5 * this.Font.Size), FontStyle.Bold);
			this.unSelectedFont = this.Font;
			limitValueChangeHandler = new EventHandler(limitUpDown_ValueChanged);
			// Attached before the first selection, so the selection handler's detach and reattach
			// leave exactly one subscription.
			limitUpDown.ValueChanged += limitValueChangeHandler;
			// Fires parameterComboBox_SelectedIndexChanged, which sets selectedParameterItem and
			// configures limitUpDown for the first parameter.
			parameterComboBox.SelectedIndex = 0;
			// The default sign is the first entry, which UnPackAttributes treats as "<".
			signListBox.SelectedIndex = 0;
		}
		#endregion Constructors

		/// <summary>
		/// The overriden Dispose, disposing
		/// the components container and the
		/// derived custom component.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			// Only selectedFont is owned by this form; unSelectedFont is the form's font, so it is
			// left alone.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (this.selectedFont != null)
				{
					this.selectedFont.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Creates the four editing controls, places them in contentPanel, applies resources and
		/// wires the combo box, list box and up-down handlers. UnPackAttributes maps each sign to a
		/// position among the four sign items loaded here.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterLimitsEvent));
            this.parameterLabel = new System.Windows.Forms.Label();
            this.parameterComboBox = new System.Windows.Forms.ComboBox();
            this.signListBox = new System.Windows.Forms.ListBox();
            this.limitUpDown = new System.Windows.Forms.NumericUpDown();
            this.unitLabel = new System.Windows.Forms.Label();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.limitUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.parameterComboBox);
            this.contentPanel.Controls.Add(this.unitLabel);
            this.contentPanel.Controls.Add(this.limitUpDown);
            this.contentPanel.Controls.Add(this.signListBox);
            this.contentPanel.Controls.Add(this.parameterLabel);
            resources.ApplyResources(this.contentPanel, "contentPanel");
            // 
            // bottomPanel
            // 
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            resources.ApplyResources(this.secondUpDown, "secondUpDown");
            resources.ApplyResources(this.minuteUpDown, "minuteUpDown");
            resources.ApplyResources(this.testButton, "testButton");
            // 
            // OKCancelPanel
            // 
            resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
            resources.ApplyResources(this.OKButton, "OKButton");
            resources.ApplyResources(this.theCancelButton, "theCancelButton");
            // 
            // parameterLabel
            // 
            resources.ApplyResources(this.parameterLabel, "parameterLabel");
            this.parameterLabel.Name = "parameterLabel";
            // 
            // parameterComboBox
            // 
            this.parameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parameterComboBox.DropDownWidth = 186;
            resources.ApplyResources(this.parameterComboBox, "parameterComboBox");
            this.parameterComboBox.Name = "parameterComboBox";
            this.parameterComboBox.SelectedIndexChanged += new System.EventHandler(this.parameterComboBox_SelectedIndexChanged);
            // 
            // signListBox
            // 
            resources.ApplyResources(this.signListBox, "signListBox");
            this.signListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.signListBox.Items.AddRange(new object[] {
            resources.GetString("signListBox.Items"),
            resources.GetString("signListBox.Items1"),
            resources.GetString("signListBox.Items2"),
            resources.GetString("signListBox.Items3")});
            this.signListBox.MultiColumn = true;
            this.signListBox.Name = "signListBox";
            this.signListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.signListBox_DrawItem);
            this.signListBox.SelectedIndexChanged += new System.EventHandler(this.signListBox_SelectedIndexChanged);
            // 
            // limitUpDown
            // 
            resources.ApplyResources(this.limitUpDown, "limitUpDown");
            this.limitUpDown.Name = "limitUpDown";
            this.limitUpDown.Leave += new System.EventHandler(this.limitUpDown_Leave);
            // 
            // unitLabel
            // 
            resources.ApplyResources(this.unitLabel, "unitLabel");
            this.unitLabel.Name = "unitLabel";
            // 
            // ParameterLimitsEvent
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ParameterLimitsEvent";
            this.contentPanel.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.limitUpDown)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		#region Events

		/// <summary>
		/// Lets us paint the selected item in style.
		/// </summary>
		private void signListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Because DrawMode is OwnerDrawFixed, each sign is drawn here, centered in its cell.
			// The selected sign is bold and larger on the highlight colour with a gold frame; the
			// others are gray on white.
			StringFormat sFormat = new StringFormat();
			sFormat.Alignment = StringAlignment.Center;
			sFormat.LineAlignment = StringAlignment.Center;
			
			Pen p = new Pen(Brushes.Gold, 3);
			Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);

			if ((this.signListBox.SelectedIndex == e.Index))
			{
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
				e.Graphics.DrawRectangle(p, e.Bounds);

				// The fonts are null only if drawing happens before InitializeCustomComponents; in
				// that case only the background is drawn.
				if(this.selectedFont != null)
				{
					e.Graphics.DrawString(this.signListBox.Items[e.Index].ToString(), this.selectedFont, SystemBrushes.HighlightText, signListBox.GetItemRectangle(e.Index), sFormat);
				}
			}

			else
			{
				e.Graphics.FillRectangle(Brushes.White, e.Bounds);

				if(this.unSelectedFont != null)
				{
					e.Graphics.DrawString(this.signListBox.Items[e.Index].ToString(), this.unSelectedFont, Brushes.Gray, signListBox.GetItemRectangle(e.Index), sFormat);
				}
			}
		}


		private void signListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selection only changes which item is drawn highlighted, so the list is repainted to
			// redraw both the old and the new item.
			signListBox.Invalidate();		
		}

		private void parameterComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, and then there is no item to load.
			if (parameterComboBox.SelectedIndex != -1)
			{
				// Detached while the control is reconfigured, because changing Maximum, Minimum or
				// Value can raise ValueChanged. That would write a clamped or stale value into the
				// newly selected item.
				limitUpDown.ValueChanged -= limitValueChangeHandler;
				this.selectedParameterItem = (ParameterItem)parameterComboBox.Items[parameterComboBox.SelectedIndex];
				// The range is set before Value, so the item's current value, already kept inside
				// [Min, Max] by the item, fits the control.
				limitUpDown.Maximum = selectedParameterItem.Max;
				limitUpDown.Minimum = selectedParameterItem.Min;
				limitUpDown.Increment = selectedParameterItem.Step;
				limitUpDown.DecimalPlaces = selectedParameterItem.DecimalPlaces;
				limitUpDown.Value = selectedParameterItem.CurrentValue;
				unitLabel.Text = selectedParameterItem.Unit;
				limitUpDown.ValueChanged += limitValueChangeHandler;
			}
		}

		/// <summary>
		/// Event handler for the value being changed.
		/// </summary>
		private void limitUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			if (this.selectedParameterItem != null)
			{
				// Keeps the item in step with the control; the item's own clamp also applies.
				selectedParameterItem.CurrentValue = limitUpDown.Value;
			}
		}

		/// <summary>
		/// To catch violation of non-numeric input when numeric
		/// mask is enabled.
		/// </summary>
		private void limitUpDown_Leave(object sender, System.EventArgs e)
		{
			if (this.selectedParameterItem != null)
			{
				// Copies the control's value into the item again when focus leaves, the same write
				// the ValueChanged handler makes.
				selectedParameterItem.CurrentValue = limitUpDown.Value ;
			}
		}

		#endregion Events

		#region Overrides
		/// <summary>
		/// Gets if element is an event.
		/// </summary>
		/// <returns>True if event</returns>
		public override bool isEventType()
		{
			return true;
		}
	
		/// <summary>
		/// Unpackattributes gets a string with semicolon seperated values
		/// just like getAttributes creates. Invalid values are ignored
		/// and the defaults are kept.
		/// </summary>
		public override void UnPackAttributes(String attributes)
		{
			// Null is treated as empty: the first parameter stays selected and nothing else
			// changes.
			if (attributes == null)
				attributes = "";

			// Resets to the first parameter, so an unknown key leaves RR selected. internalName
			// then stays empty, and convertToGUIValues passes the value through unchanged with 0
			// decimals.
			parameterComboBox.SelectedIndex = 0;

			SupportClass.Tokenizer tokz = new SupportClass.Tokenizer(attributes, ";" );
			string internalName="";
			string tmp="";
			int decimalPlaces = 0;

			try
			{
				if ( tokz.HasMoreTokens() )
				{
					tmp=tokz.NextToken();
					int i = 0;
					// Linear search by internal key; i counts the position because foreach gives
					// no index.
					foreach (ParameterItem pi in this.parameterComboBox.Items)
					{
						if (pi.InternalName.Equals(tmp))
						{
							parameterComboBox.SelectedIndex = i;
							internalName = tmp;
							decimalPlaces = pi.DecimalPlaces;
							break;
						}
						else i++;
					}
				}
				if ( tokz.HasMoreTokens() )
				{
					tmp = tokz.NextToken();
					// Maps each sign to a fixed list position; any other token keeps the current
					// sign.
					if( tmp.Equals(">") )
						this.signListBox.SelectedIndex = 1;
					else if ( tmp.Equals("<") )
						this.signListBox.SelectedIndex = 0;
					else if ( tmp.Equals("<=") )
						this.signListBox.SelectedIndex = 2;
					else if ( tmp.Equals(">=") )
						this.signListBox.SelectedIndex = 3;
				}
				if ( tokz.HasMoreTokens() )
				{
					tmp = tokz.NextToken();
					// Both '.' and ',' become the current culture's separator, so either stored
					// form parses; getAttributes writes ',' and writeToUnifiedFormat writes '.'.
					tmp = tmp.Replace(".",NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					tmp = tmp.Replace(",",NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					// Example "FIO2;>;0,21": 0.21 is multiplied by 100 to "21.00", parsed and
					// rounded to FIO2's 0 decimals as 21. It is then set on the control, whose
					// ValueChanged handler copies it into the item.
					decimal val = decimal.Parse(convertToGUIValues(internalName, tmp)); // No cultureInfo on parsing - might fail if used in a different culture.
					val=decimal.Round(val,decimalPlaces);
					// A value outside the control's range makes NumericUpDown throw; the catch
					// below logs it, and the parameter and sign applied before it stay.
					this.limitUpDown.Value = val; 
				}
			}
			catch(Exception ex)
			{
				// Failures are only logged to the console; whatever was applied before the failing
				// token remains.
				Console.WriteLine("Something went wrong in ParameterLimitsEvent.UnPackAttributes(string attr)");
				Console.WriteLine(ex.Message);
			}
		}
		/// <summary>
		/// This turns stored values into display values. FIO2, FIN2O, ETO2 and ETN2O are stored as
		/// fractions and shown as percent, e.g. 0.21 becomes 21. ICP is divided by
		/// Params.ICPConversionFactor. TEMP and PTEMP become Fahrenheit when Params.TempInFahrenheit
		/// is set. Other parameters pass through as they are.
		/// </summary>
		private string convertToGUIValues(string param, string val)
		{
			// Parsed in the current culture; callers have already normalised the separator.
			decimal ret = decimal.Parse(val);
			if (param.Equals("ETO2") || param.Equals("ETN2O") || param.Equals("FIO2")  || param.Equals("FIN2O") )
			{
				return decimal.Multiply(ret, new decimal(100)).ToString();
			}
			else if (param.Equals("ICP"))
			{
				// ICP is stored in base units and divided by the factor for display;
				// convertFromGUIValues multiplies it back.
				return ((decimal)((((double)ret) / Params.ICPConversionFactor))).ToString();
			}
			else if ((param.Equals("TEMP") || param.Equals("PTEMP")) && Params.TempInFahrenheit)
			{
				// Converts to Fahrenheit for display. convertFromGUIValues has no matching branch
				// because TemperatureInCelsiusParameterItem.InternalValue already returns Celsius.
				return (ret * 9 / 5 + 32).ToString();
			}
			else
				return val;
		}

		/// <summary>
		/// Reverses convertToGUIValues for the gases and ICP, so 21 becomes 0.21 for FIO2;
		/// temperatures and CO2 arrive already in storage units through InternalValue.
		/// </summary>
		private string convertFromGUIValues(string param, string val)
		{
			decimal ret = decimal.Parse(val);
			if (param.Equals("ETO2") || param.Equals("ETN2O") || param.Equals("FIO2")  || param.Equals("FIN2O") )
			{
				return decimal.Divide(ret, new decimal(100)).ToString();
			}
			else if (param.Equals("ICP"))
			{
				return ((decimal)((((double)ret) * Params.ICPConversionFactor))).ToString();
			}
			else
				return val;
		}

		/// <summary>
		/// Sets cancel attributes
		/// </summary>
		public override void setAttributes()
		{
			// Snapshot of the current state, replayed by onCancel to undo edits made in the
			// dialog.
			theCancelAttributes = this.getAttributes();
		}

		/// <summary>
		/// Event handler for cancel
		/// </summary>
		protected override void onCancel()
		{
			// Restores through the normal parser, so the snapshot gets the same conversions as a
			// loaded string.
			this.UnPackAttributes(theCancelAttributes);
		}

		public override void onExit()
		{
			base.onExit();
		}

		/// <summary>
		/// getAttributes returns the attribute string
		///		Parameterkey;sign;value
		///	where the value uses a comma as decimal separator.
		/// </summary>
		public override string getAttributes()
		{
			// Example: FIO2 showing 21 with sign ">" gives InternalValue 21, which is converted to
			// "0.21" and written as "FIO2;>;0,21"; the sign is the list item's text.
			string tmp = ((selectedParameterItem.InternalValue)).ToString(); 
			tmp=convertFromGUIValues(selectedParameterItem.InternalName, tmp);
			// This format uses a comma as decimal separator; checkForConflict turns it back into
			// '.' before parsing.
			tmp=tmp.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator,",");
			return selectedParameterItem.InternalName + ";" + (string)this.signListBox.SelectedItem + ";" + tmp;
		}

		public override Zalrevel.ScenarioFileLib.IConditionType writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ConditionsType conditions)
		{
			Zalrevel.ScenarioFileLib.SingleValueConditionType
				sCT = Unified.getParamValueCondition(conditions);

			// Same value path as getAttributes, but with '.' as decimal separator.
			string tmp = ((this.selectedParameterItem.InternalValue)).ToString();
			tmp=convertFromGUIValues(selectedParameterItem.InternalName, tmp);
			tmp=tmp.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator,".");
			sCT.IdToTest = Unified.getEventFromInternalName(this.selectedParameterItem.InternalName);
			// A sign other than these four leaves TestOperator unchanged.
			switch((string)this.signListBox.SelectedItem)
			{
				case "<": sCT.TestOperator =Zalrevel.ScenarioFileLib.Enumerations.ConditionOperatorEnum.LESS;
					break;
				case ">": sCT.TestOperator =Zalrevel.ScenarioFileLib.Enumerations.ConditionOperatorEnum.GREATER;
					break;
				case "<=":sCT.TestOperator =Zalrevel.ScenarioFileLib.Enumerations.ConditionOperatorEnum.LessEqual;
					break;
				case ">=":sCT.TestOperator =Zalrevel.ScenarioFileLib.Enumerations.ConditionOperatorEnum.GREATER_EQUAL;
					break;
			}
			sCT.StringValue = tmp;
			return sCT;
		}

		public override string getIdentification()
		{
			// Uses the displayed value and unit, so a temperature limit reads in Fahrenheit when
			// that option is on; the parts are abbreviation, sign, value and unit, separated by
			// spaces.
			string tmp = selectedParameterItem.CurrentValue.ToString();
			return selectedParameterItem.Abbrev + " " + (string)this.signListBox.SelectedItem + " " + tmp + " " + selectedParameterItem.Unit;
		}
		#endregion Overrides

		public override string getAssociatedCode()
		{
			return TCLCodeGenerator.TCLFalse();
		}

		public static bool checkForConflict(ScenarioElement se, MyCanvas eventObject)
		{
			// Both strings are read as "key;sign;value". x and y keep the key with its trailing
			// ';', so "HR;" matches only "HR;".
			string x = se.getAttributes().Substring(0, se.getAttributes().IndexOf(";")+1);
			string y = eventObject.OutputAttr.Substring(0,eventObject.OutputAttr.IndexOf(";")+1);
			// Takes the two characters after the first ';'. A one-character sign carries the
			// following ';', so ">" reads as ">;", while ">=" reads as ">=".
			string g1 = se.getAttributes().Substring(se.getAttributes().IndexOf(";")+1,2);
			string g2 = eventObject.OutputAttr.Substring(eventObject.OutputAttr.IndexOf(";")+1,2);
			// The value after the second ';' has ',' turned into '.' and is parsed invariantly;
			// OutputAttr is read with the same layout.
			float  f1 = float.Parse(se.getAttributes().Substring(se.getAttributes().IndexOf(";",se.getAttributes().IndexOf(";")+1)+1).Replace(",","."),System.Globalization.NumberFormatInfo.InvariantInfo);
			float  f2 = float.Parse(eventObject.OutputAttr.Substring(eventObject.OutputAttr.IndexOf(";",eventObject.OutputAttr.IndexOf(";")+1)+1).Replace(",","."),System.Globalization.NumberFormatInfo.InvariantInfo);

			// A conflict means both conditions are on the same parameter and can hold at once: the
			// same sign, the same direction, or opposite directions whose ranges overlap.
			if(x == y)
			{
				if(g1 == g2)
				{
					return true;
				}
				else if(g1 == ">=" && g2 == ">;")
				{
					return true;
				}
				else if(g1 == ">;" && g2 == ">=")
				{
					return true;
				}
				else if(g1 == "<=" && g2 == "<;")
				{
					return true;
				}
				else if(g1 == "<;" && g2 == "<=")
				{
					return true;
				}
				else if(g1 == ">;" && g2 == "<;" && f1 < f2)
				{
					return true;
				}
				else if(g1 == "<;" && g2 == ">;" && f1 > f2)
				{
					return true;
				}
				else if(g1 == ">=" && g2 == "<;" && f1 < f2)
				{
					return true;
				}
				else if(g1 == "<;" && g2 == ">=" && f1 > f2)
				{
					return true;
				}
				else if(g1 == "<=" && g2 == ">;" && f1 > f2)
				{
					return true;
				}
				else if(g1 == ">;" && g2 == "<=" && f1 < f2)
				{
					return true;
				}
				else if(g1 == "<=" && g2 == ">=" && f1 >= f2)
				{
					return true;
				}
				else if(g1 == ">=" && g2 == "<=" && f1 <= f2)
				{
					return true;
				}
				else
				{
					// Any other pairing, such as ">" 50 against "<" 40, cannot hold at once and is
					// not a conflict.
					return false;
				}
			}
			else
			{
				return false;
			}
		}
	}
}
