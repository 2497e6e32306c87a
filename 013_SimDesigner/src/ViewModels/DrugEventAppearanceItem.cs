/*
 * A view model for one drug administration entry. It lets a user set the concentration and the
 * dose or rate range through several unit-specific sliders, all backed by the same Admin record.
 * The constructor records the patient weight and then calls ResetSliders, which builds one nested
 * slider item per DoseAdjustEnum value. Each slider converts the stored DoseOrRate default, min
 * and max into its own unit on every read and converts back on write. After a write,
 * ReCalculateAll refreshes the other sliders and rebuilds the display name. Enabling and default
 * selection flow through CheckSliderCount, SliderEnableChanged and SliderDefaultChanged, which end
 * in UpdateSliderOrder. UpdateSliderOrder writes the enabled units back into AllowAdjustingCol,
 * with the default unit first.
 */
using Caliburn.Micro;
using DrugLib;
using Zalrevel.DrugFileLib;
using SimDesigner.DataModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SimDesigner.ViewModels
{
    public class DrugEventAppearanceItem : PropertyChangedBase
    {
        /// <summary>
        /// Used by the item-level IsDefault setter to clear the default flag on the sibling entries
        /// that the parent holds.
        /// </summary>
        private DrugEventAppearanceViewModel parent;

        public DrugEventAppearanceItem(DrugEventAppearanceViewModel parent, Drug drugDef, Zalrevel.ScenarioFileLib.DrugAdminType admin)
        {
            this.parent = parent;

            this.DrugDef = drugDef;
            this.Admin = admin;

            // Infusions allow only one adjustable unit at a time, so enabling one slider turns the
            // others off; other administrations allow up to three.
            this.maxEnabledCount = this.Admin.IsInfusion() ? 1 : 3;
            this.Route = Zalrevel.DrugFileLib.Enumerations.AdminTypeEnumFromString(this.Admin.RouteEnumId);
            
            // The weight must be set before ResetSliders runs, because the slider constructors
            // read MaxValue, and the converters take PatientWeight. A NaN or zero weight becomes
            // 75 so that the later divisions by weight stay finite; a negative weight is kept as
            // it is.
            UnitValue weight = Globals.Shell.GetScenario().GetPatientWeight();
            this.PatientWeight = weight.value;
            if (double.IsNaN(this.PatientWeight) || this.PatientWeight == 0)
            {
                this.PatientWeight = 75;
            }
            this.WeightUnit = weight.unit.toString();

            this.ResetSliders();
        }

        private Random random = new Random();

        /// <summary>
        /// Keeps at most one slider marked as default. Setting a sibling to false goes through its
        /// IsDefault setter, which also calls SliderDefaultChanged, but that method does nothing
        /// for a slider that is not default.
        /// </summary>
        public void UnsetIsDefaultForAllOtherItems(DrugEventSliderApperanceItem item)
        {
            foreach (DrugEventSliderApperanceItem i in this.Sliders)
            {
                if (i != item && i.IsDefault)
                {
                    i.IsDefault = false;
                }
            }
        }

        /// <summary>
        /// Always replaces Sliders with a new collection, so callers must raise a change
        /// notification for Sliders afterwards. When sliders are hidden, the collection stays
        /// empty.
        /// </summary>
        private void ResetSliders(bool concentrationHasChanged = false)
        {
            this.Sliders = new ObservableCollection<DrugEventSliderApperanceItem>();
            // Sliders are shown only for a positive concentration, and not for an administration
            // that is a valid stop entry with StopAdmin set.
            this.ShowSliders = (this.Admin.Concentration != null && this.Admin.Concentration.ConcentrationValue > 0 && (!this.Admin.IsValidStopAdmin || !this.Admin.StopAdmin));

            if (this.ShowSliders)
            {
                // RateTimeUnit is only overwritten when the rate unit is valid; otherwise it keeps
                // its earlier value (null at first), and UnitString then adds no time suffix.
                if (this.Admin.DoseOrRate.IsValidInfusionRateUnit)
                {
                    this.RateTimeUnit = this.Admin.DoseOrRate.InfusionRateUnit;
                }

                this.ConcentrationUnitString = this.Admin.Concentration.DividendUnit + "/" + this.Admin.Concentration.DivisorUnit;

                // Prefers the drug concentration whose route matches this administration's route,
                // and falls back to the drug's default concentration when none matches.
                Concentration co = this.DrugDef.getConcentrations().FirstOrDefault((Concentration co_) => co_.getRoute() == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnumFromString(this.Admin.RouteEnumId));
                if (co == null)
                {
                    co = this.DrugDef.getDefaultConcentration();
                }
                double stepSize = co.getDoseIncrement();

                // For a fixed-dose drug, the slider step becomes one whole concentration unit.
                // After a concentration change, min, max and default are all pinned to it: with a
                // concentration of 5, all three become 5.
                if (co.getHasFixedDose())
                {
                    double conc = this.Admin.Concentration.ConcentrationValue;
                    stepSize = conc;

                    if (concentrationHasChanged)
                    {
                        this.Admin.DoseOrRate.MinValue = conc;
                        this.Admin.DoseOrRate.MaxValue = conc;
                        this.Admin.DoseOrRate.DefaultValue = conc;
                    }
                }

                // One slider per DoseAdjustEnum value returned by Tools.GetNames, in that order.
                // The order matters later, because the first slider supplies the display-name
                // decimals, and collection order decides ties in CheckSliderCount and
                // SliderEnableChanged.
                Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum[] doseAdjustEnums =
                    Tools.GetNames<Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum>().ToArray();

                foreach (Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum p in doseAdjustEnums)
                {
                    double decimals;
                    // Volume-based units (ml/min and ml/kg/min) use the concentration's amount
                    // precision, and the others use its dose precision; both get one extra
                    // decimal.
                    if (p == Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlMin || p == Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlKgMin)
                    {
                        decimals = co.getAmountDecimals() + 1;
                    }
                    else
                    {
                        decimals = co.getDoseDecimals() + 1;
                    }

                    DrugEventSliderApperanceItem item = new DrugEventSliderApperanceItem(this, p, stepSize, decimals, co.getHasFixedDose());
                    this.Sliders.Add(item);

                }
            }
        }

        #region bindable properties
        public ObservableCollection<DrugEventSliderApperanceItem> Sliders { get; private set; }

        public bool ShowSliders { get; private set; }

        public Drug DrugDef { get; private set; }

        public Zalrevel.ScenarioFileLib.DrugAdminType Admin { get; private set; }

        public Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum Route { get; private set; }

        public double PatientWeight { get; private set; }

        public string WeightUnit { get; private set; }

        public string RateTimeUnit { get; private set; }

        /// <summary>
        /// Bound numeric concentration. Zero, negative and unchanged values are ignored.
        /// </summary>
        public double ConcentrationValue
        {
            get
            {
                return this.Admin.Concentration.ConcentrationValue;
            }
            set
            {
                if (value > 0 && value != this.Admin.Concentration.ConcentrationValue)
                {
                    this.Admin.Concentration.ConcentrationValue = value;

                    // Stretches the stored dose range so that it still contains the new
                    // concentration: with min 2 and max 10, a new concentration of 1 lowers min to
                    // 1, and 12 raises max to 12. Only one bound can change per set.
                    if (this.Admin.DoseOrRate.MinValue > value)
                    {
                        this.Admin.DoseOrRate.MinValue = value;
                    }
                    else if (this.Admin.DoseOrRate.MaxValue < value)
                    {
                        this.Admin.DoseOrRate.MaxValue = value;
                    }


                    this.NotifyOfPropertyChange(() => this.ConcentrationValueString);
                    // Rebuilding the sliders with the changed flag pins fixed-dose ranges to the
                    // new concentration and recomputes step sizes. Sliders must then be
                    // re-notified because the collection object is new.
                    this.ResetSliders(true);
                    this.NotifyOfPropertyChange(() => this.Sliders);

                    this.GenerateVSIIDisplayName();
                }
            }
        }

        public double ConcentrationValueMax
        {
            // Upper bound for the concentration input, 1000 times the current value: 0.5 gives
            // 500.
            get { return 1000 * this.ConcentrationValue; }
        }

        public double ConcentrationValueIncrement
        {
            get { return DrugHelper.getDefaultIncrement(this.ConcentrationValue); }
        }

        public int ConcentrationValueDecimalPlaces
        {
            get { return DrugHelper.getDefaultDecimalPlaces(this.ConcentrationValue); }
        }

        public string ConcentrationValueFormatString
        {
            // Yields a numeric format such as "F2" for two decimal places.
            get { return string.Format("F{0}", this.ConcentrationValueDecimalPlaces); }
        }

        /// <summary>
        /// Text-bound twin of ConcentrationValue with the same acceptance and range-stretching
        /// rules. Text that double.TryParse (current culture) cannot read is ignored.
        /// </summary>
        public string ConcentrationValueString
        {
            get
            {
                return this.Admin.Concentration.ConcentrationValue.ToString(); ;
            }
            set
            {
                double d;
                bool parsed = double.TryParse(value, out d);
                if (parsed && d > 0 && d != this.Admin.Concentration.ConcentrationValue)
                {
                    this.Admin.Concentration.ConcentrationValue = d;

                    if (this.Admin.DoseOrRate.MinValue > d)
                    {
                        this.Admin.DoseOrRate.MinValue = d;
                    }
                    else if (this.Admin.DoseOrRate.MaxValue < d)
                    {
                        this.Admin.DoseOrRate.MaxValue = d;
                    }


                    this.NotifyOfPropertyChange(() => this.ConcentrationValueString);
                    this.ResetSliders(true);
                    this.NotifyOfPropertyChange(() => this.Sliders);

                    this.GenerateVSIIDisplayName();
                }
            }
        }

        public string ConcentrationUnitString { get; private set; }

        public string SliderCaptionLine1
        {
            get
            {
                // The caption shows how many sliders may be enabled at once, 1 or 3.
                return string.Format(Resources.Application.DrugEventAppearanceViewModel_SliderCaptionLine1, maxEnabledCount);
            }
        }

        public string SliderCaptionLine2
        {
            get
            {
                // The caption says rate for infusions and dose otherwise, chosen by
                // Admin.IsInfusion rather than by the IsInfusion property below.
                return string.Format(Resources.Application.DrugEventAppearanceViewModel_SliderCaptionLine2, this.Admin.IsInfusion() ?
                    Resources.Application.DrugEventAppearanceViewModel_rate : Resources.Application.DrugEventAppearanceViewModel_dose);
            }
        }
        #endregion

        #region SimBoxDrugStuff
        /// <summary>
        /// Maps directly onto the Admin's IncludeInView flag.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.Admin.IncludeInView;
            }
            set
            {
                this.Admin.IncludeInView = value;
                this.NotifyOfPropertyChange(() => this.IsEnabled);
            }
        }

        public bool IsInfusion
        {
            // Unlike Admin.IsInfusion, this is derived from whether DoseOrRate exists and has a
            // valid infusion rate unit.
            get { return this.Admin.DoseOrRate != null && this.Admin.DoseOrRate.IsValidInfusionRateUnit; }
        }

        public bool IsDefault
        {
            get
            {
                // Reads as false unless the preselect flag is marked valid, even if
                // PreselectInView itself is true.
                return this.Admin.IsValidPreselectInView && this.Admin.PreselectInView;
            }
            set
            {
                // Setting true asks the parent to clear the flag on its other entries.
                // OnDefaultRouteChanged is raised on every set, whether true or false.
                this.Admin.PreselectInView = value;

                if (value)
                {
                    this.parent.UnsetIsDefaultForAllOtherItems(this);
                }

                if (this.OnDefaultRouteChanged != null)
                {
                    this.OnDefaultRouteChanged();
                }

                this.NotifyOfPropertyChange(() => this.IsDefault);
            }
        }

        public delegate void DefaultRouteChanged();
        public event DefaultRouteChanged OnDefaultRouteChanged;
        #endregion

        #region Logic for switching off/on sliders
        private int maxEnabledCount;
        private DrugEventSliderApperanceItem prevEnabled;
        /// <summary>
        /// Called by a slider that has just been enabled, and only then. Setting IsEnabled here
        /// goes through the property, not through EnabledChangedCmd, so the sliders it turns off do
        /// not call back into this method.
        /// </summary>
        public void CheckSliderCount(DrugEventSliderApperanceItem caller)
        {
            //Special case MaxCount == 1
            if (this.maxEnabledCount == 1 && caller.IsEnabled)
            {
                // With a limit of one, every other enabled slider is turned off, and the caller is
                // made default. That triggers SliderDefaultChanged and the storage conversion.
                foreach (DrugEventSliderApperanceItem s in this.Sliders)
                {
                    if (s != caller && s.IsEnabled)
                    {
                        s.IsEnabled = false;
                    }
                }
                caller.IsDefault = true;
                return;
            }

            // On the first call, prevEnabled is taken as the last enabled slider in collection
            // order.
            if (this.prevEnabled == null)
            {
                prevEnabled = this.Sliders.LastOrDefault((DrugEventSliderApperanceItem s) => s.IsEnabled);
            }

            if (this.prevEnabled != null)
            {
                int count = this.Sliders.Count((DrugEventSliderApperanceItem s) => s.IsEnabled);
                // When the limit is exceeded, the slider enabled just before the caller is turned
                // off. With the limit at 3 and A, B, C enabled in that order, enabling D gives a
                // count of 4, so C is turned off and D becomes prevEnabled.
                if (count > this.maxEnabledCount)
                {
                    prevEnabled.IsEnabled = false;
                }
            }

            this.prevEnabled = caller;
        }
        #endregion

        /// <summary>
        /// The caller is excluded because its own setter has already raised its notifications. The
        /// display name is rebuilt because the stored values it draws on may have changed.
        /// </summary>
        public void ReCalculateAll(DrugEventSliderApperanceItem caller)
        {
            this.Sliders.Except(new DrugEventSliderApperanceItem[] { caller }).Apply(s => s.ReCalculate());
            this.GenerateVSIIDisplayName();
        }

        private void GenerateVSIIDisplayName()
        {
            // The display-name precision comes from the first slider's Decimals, which
            // Convert.ToInt32 rounds to a whole number; with no sliders it is 0.
            DrugEventSliderApperanceItem item = this.Sliders.FirstOrDefault();
            int decimals = 0;
            if (item != null)
            {
                decimals = Convert.ToInt32(item.Decimals);
            }

            this.Admin.VSIITmpDisplayName = EventLibrary.InitializeVSIITmpDisplayName(this.DrugDef, this.Admin, this.Route, decimals);

            this.OnDefaultRouteChanged();  // Trigger a change in eventmenu, so the new name will be listed.
        }

        protected string VSIITempName;

        /// <summary>
        /// Runs after any enable toggle. When no enabled slider is default, it picks prevEnabled if
        /// that slider is still enabled, or else the first enabled slider. Setting IsDefault runs
        /// SliderDefaultChanged and reorders, and UpdateSliderOrder then runs once more. With
        /// nothing enabled, no slider becomes default.
        /// </summary>
        public void SliderEnableChanged()
        {
            if (this.Admin != null)
            {
                if (!(this.Sliders.Any((DrugEventSliderApperanceItem i) => i.IsEnabled && i.IsDefault)))
                {
                    if (this.prevEnabled != null && this.prevEnabled.IsEnabled)
                    {
                        this.prevEnabled.IsDefault = true;
                    }
                    else
                    {
                        DrugEventSliderApperanceItem item = this.Sliders.FirstOrDefault((DrugEventSliderApperanceItem s) => s.IsEnabled);
                        if (item != null) { item.IsDefault = true; }
                    }
                }

                this.UpdateSliderOrder();
            }
        }

        public void SliderDefaultChanged(DrugEventSliderApperanceItem caller)
        {
            // Runs only for a slider that became default while the weight is a positive number.
            // Clearing a default does nothing here.
            if (caller.IsDefault && !double.IsNaN(this.PatientWeight) && this.PatientWeight > 0)
            {
                // The stored values are rescaled only when the weight-relative setting actually
                // flips. With weight 75, a default of 150 becomes 2 when switching to a per-weight
                // unit, and back to 150 when switching away.
                if (this.Admin.DoseOrRate.IsRelativePatientWeight != caller.IsWeightUnit)
                {
                    this.Admin.DoseOrRate.IsRelativePatientWeight = caller.IsWeightUnit;

                    if (caller.IsWeightUnit)
                    {
                        this.Admin.DoseOrRate.DefaultValue /= this.PatientWeight;
                        this.Admin.DoseOrRate.MinValue /= this.PatientWeight;
                        this.Admin.DoseOrRate.MaxValue /= this.PatientWeight;
                    }
                    else
                    {
                        this.Admin.DoseOrRate.DefaultValue *= this.PatientWeight;
                        this.Admin.DoseOrRate.MinValue *= this.PatientWeight;
                        this.Admin.DoseOrRate.MaxValue *= this.PatientWeight;
                    }

                    this.ReCalculateAll(caller);
                }

                this.UpdateSliderOrder();
            }
        }

        /// <summary>
        /// Rewrites AllowAdjustingCol only while at least one slider is enabled; otherwise the
        /// saved list is left untouched.
        /// </summary>
        private void UpdateSliderOrder()
        {
            if (this.Sliders.Any((DrugEventSliderApperanceItem i) => i.IsEnabled))
            {
                this.Admin.AllowAdjustingCol.Clear();

                // OrderBy on !IsDefault puts the default slider first and keeps the others in
                // collection order. The slider constructor relies on this rule, because it treats
                // the first saved entry as the default.
                IOrderedEnumerable<DrugEventSliderApperanceItem> sorted = this.Sliders.OrderBy(s => !s.IsDefault);
                sorted.Apply(s =>
                {
                    if (s.IsEnabled)
                    {
                        this.Admin.AllowAdjustingCol.Add(s.Unit);
                    }
                });

                DrugEventSliderApperanceItem d = sorted.FirstOrDefault((DrugEventSliderApperanceItem s) => s.IsDefault);
                if (d != null)
                {
                    // The weight-relative setting follows the default slider's unit, and is false
                    // when no slider is default.
                    this.Admin.DoseOrRate.IsRelativePatientWeight = d.IsWeightUnit;
                }
                else
                {
                    this.Admin.DoseOrRate.IsRelativePatientWeight = false;
                }
            }
        }
        #region DrugEventSliderApperanceItem

        /// <summary>
        /// One adjustable unit view of the parent's dose or rate. It holds no dose values of its
        /// own: Value, MinValue and MaxValue are converted on each read from the parent's
        /// Admin.DoseOrRate, and writes are converted back into it.
        /// </summary>
        public class DrugEventSliderApperanceItem : PropertyChangedBase
        {
            protected DrugEventAppearanceItem parent;
            private bool fixedDose;
            /// <summary>
            /// These two flags drive MinValueHack and ValueHack. Each is cleared after one read or
            /// after the user edits the matching value.
            /// </summary>
            private bool MinValueAndValueWereInitiallyEqual;
            private bool MaxValueAndValueWereInitiallyEqual;
            private bool isEnabled;
            private double stepSize;
            private bool isDefault;
            private double decimals;

            public DrugEventSliderApperanceItem(DrugEventAppearanceItem parent, Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum unit, double stepSize, double decimals, bool fixedDose)
            {
                this.parent = parent;
                this.Unit = unit;
                this.IsWeightUnit = (unit == Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.KgMin || unit == Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlKgMin);

                this.StepSize = stepSize;
                this.MinSetValue = 0;
                // MinSetValue and MaxSetValue are the hard limits for the min and max handles. The
                // max limit is fixed at construction, as ten times the max converted into this
                // unit.
                this.MaxSetValue = this.MaxValue * 10;

                if (this.parent.Admin.IsInfusion())
                {
                    // For an infusion, a slider is enabled, and is also default, only if its unit
                    // is first in AllowAdjustingCol, so at most one slider starts enabled. For an
                    // empty list, FirstOrDefault returns the enum's zero value, which then matches
                    // the slider of that unit.
                    this.isEnabled = this.isDefault = this.parent.Admin.AllowAdjustingCol.FirstOrDefault() == unit;
                }
                else
                {
                    // For other administrations, a slider is enabled if its unit appears anywhere
                    // in the list, and is default if it appears first.
                    this.isEnabled = this.parent.Admin.AllowAdjustingCol.Any(a => a == unit);
                    this.isDefault = this.parent.Admin.AllowAdjustingCol.FirstOrDefault() == unit;
                }
                this.Decimals = decimals;
                this.fixedDose = fixedDose;
                // The equality checks run after Decimals and fixedDose are set, and compare the
                // converted values in this slider's unit.
                this.MinValueAndValueWereInitiallyEqual = this.Value == this.MinValue;
                this.MaxValueAndValueWereInitiallyEqual = this.Value == this.MaxValue;
            }

            public Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum Unit { get; private set; }
            public bool IsWeightUnit { get; private set; }

            public bool IsEnabled
            {
                get
                {
                    return this.isEnabled;
                }
                set
                {
                    this.isEnabled = value;
                    this.NotifyOfPropertyChange(() => this.IsEnabled);
                }
            }
            /// <summary>
            /// Each read creates a new command. Only this command path, not a plain IsEnabled set,
            /// runs the count limit and default selection logic.
            /// </summary>
            public ICommand EnabledChangedCmd
            {
                get
                {
                    return new DelegateCommand(delegate (object e)
                    {
                        this.EnabledChanged();
                    },
                    null);
                }
            }

            public double Value
            {
                get
                {
                    return DrugHelper.ConvertFromConcentration(
                        this.Unit,
                        this.parent.Admin.DoseOrRate.IsRelativePatientWeight,
                        this.parent.PatientWeight,
                        this.parent.Admin.Concentration.ConcentrationValue,
                        this.parent.Admin.DoseOrRate.DefaultValue);
                }
                set
                {
                    // Any user edit of the value ends the MinValueHack offset, and MinValueHack is
                    // re-notified so the min handle shows its real value.
                    this.MinValueAndValueWereInitiallyEqual = false;
                    this.NotifyOfPropertyChange(() => this.MinValueHack);

                    // The new value must not be below this slider's MinValue. After conversion to
                    // stored units, it must differ from the stored default and lie within the
                    // stored min and max; otherwise nothing changes.
                    if (value >= this.MinValue)
                    {
                        double v = DrugHelper.ConvertToConcentration(
                            this.Unit,
                            this.parent.Admin.DoseOrRate.IsRelativePatientWeight,
                            this.parent.PatientWeight,
                            this.parent.Admin.Concentration.ConcentrationValue,
                            value);

                        if (v != this.parent.Admin.DoseOrRate.DefaultValue &&
                            v >= this.parent.Admin.DoseOrRate.MinValue &&
                            v <= this.parent.Admin.DoseOrRate.MaxValue)  // If not an illegal value...
                        {
                            this.parent.Admin.DoseOrRate.DefaultValue = v;

                            this.NotifyOfPropertyChange(() => this.Value);
                            this.NotifyOfPropertyChange(() => this.ValueHack); // Needed to trigger decimals recalc
                            // Decimals and FormatString depend on Value only for fixed-dose ml/min
                            // sliders, so they are re-notified only in the fixed-dose case.
                            if (this.fixedDose)
                            {
                                this.NotifyOfPropertyChange(() => this.Decimals);
                                this.NotifyOfPropertyChange(() => this.FormatString);
                            }

                            this.parent.ReCalculateAll(this);
                        }
                    }
                }
            }

            /// <summary>
            /// For the first read after construction, when Value equaled MinValue, returns 90% of
            /// MinValue (a min of 10 reads as 9). Later reads return MinValue.
            /// </summary>
            public double MinValueHack
            {
                get
                {
                    if (this.MinValueAndValueWereInitiallyEqual)
                    {
                        this.MinValueAndValueWereInitiallyEqual = false;
                        return this.MinValue * 0.9; // Small hack to be able to show content of min range slider in stead of Value Slider when statrting.
                    }
                    else
                        return this.MinValue;
                }
            }

            /// <summary>
            /// Same one-time offset as MinValueHack, but applied when Value equaled MaxValue; it
            /// then returns 90% of Value.
            /// </summary>
            public double ValueHack
            {
                get
                {
                    if (this.MaxValueAndValueWereInitiallyEqual)
                    {
                        this.MaxValueAndValueWereInitiallyEqual = false;
                        return this.Value * 0.9; // Small hack to be able to show content of min range slider in stead of Value Slider when statrting.
                    }
                    else
                        return this.Value;
                }
            }

            public double MinValue
            {
                get
                {
                    return DrugHelper.ConvertFromConcentration(
                        this.Unit,
                        this.parent.Admin.DoseOrRate.IsRelativePatientWeight,
                        this.parent.PatientWeight,
                        this.parent.Admin.Concentration.ConcentrationValue,
                        this.parent.Admin.DoseOrRate.MinValue);
                }
                set
                {
                    // The min must stay between the hard limit of 0 and the current Value, both in
                    // this slider's unit.
                    if (value <= this.Value && value >= this.MinSetValue)
                    {
                        double v = DrugHelper.ConvertToConcentration(
                            this.Unit,
                            this.parent.Admin.DoseOrRate.IsRelativePatientWeight,
                            this.parent.PatientWeight,
                            this.parent.Admin.Concentration.ConcentrationValue,
                            value);

                        if (v != this.parent.Admin.DoseOrRate.MinValue)
                        {
                            this.parent.Admin.DoseOrRate.MinValue = v;

                            this.NotifyOfPropertyChange(() => this.MinValue);
                            this.NotifyOfPropertyChange(() => this.MinValueHack); // Needed to trigger decimals recalc
                            if (this.fixedDose)
                            {
                                this.NotifyOfPropertyChange(() => this.MinValueDecimals);
                            }

                            this.parent.ReCalculateAll(this);
                        }
                    }
                }
            }

            public double MaxValue
            {
                get
                {
                    return DrugHelper.ConvertFromConcentration(
                        this.Unit,
                        this.parent.Admin.DoseOrRate.IsRelativePatientWeight,
                        this.parent.PatientWeight,
                        this.parent.Admin.Concentration.ConcentrationValue,
                        this.parent.Admin.DoseOrRate.MaxValue);
                }
                set
                {
                    this.MaxValueAndValueWereInitiallyEqual = false;
                    this.NotifyOfPropertyChange(() => this.ValueHack);

                    // The max must stay between the current Value and MaxSetValue, both in this
                    // slider's unit.
                    if (value >= this.Value && value <= this.MaxSetValue)
                    {
                        double v = DrugHelper.ConvertToConcentration(
                            this.Unit,
                            this.parent.Admin.DoseOrRate.IsRelativePatientWeight,
                            this.parent.PatientWeight,
                            this.parent.Admin.Concentration.ConcentrationValue,
                            value);

                        if (v != this.parent.Admin.DoseOrRate.MaxValue)
                        {
                            this.parent.Admin.DoseOrRate.MaxValue = v;

                            this.NotifyOfPropertyChange(() => this.MaxValue);
                            if (this.fixedDose)
                            {
                                this.NotifyOfPropertyChange(() => this.MaxValueDecimals);
                            }

                            this.parent.ReCalculateAll(this);
                        }
                    }
                }
            }

            /// <summary>
            /// Scales the base step into this slider's unit. With a step of 1, a concentration of 5
            /// and a weight of 75: MgMl gives 1, MlMin gives 0.2, KgMin gives about 0.0133 and
            /// MlKgMin about 0.00267. Any other unit throws.
            /// </summary>
            public double StepSize
            {
                get
                {
                    switch (this.Unit)
                    {
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MgMl: // Dose
                            return this.stepSize;
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlMin: // Ml/min
                            return this.stepSize / DrugHelper.DeNaNify(this.parent.Admin.Concentration.ConcentrationValue);
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.KgMin: // Mg/kg
                            return this.stepSize / this.parent.PatientWeight;
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlKgMin: // ml/kg/min
                            return this.stepSize / DrugHelper.DeNaNify(this.parent.Admin.Concentration.ConcentrationValue) / this.parent.PatientWeight;
                        default:
                            throw new Exception("Invalid unit");
                    }
                }
                set
                {
                    this.stepSize = value;
                }
            }
            public double MinSetValue { get; private set; }
            public double MaxSetValue { get; private set; }

            public bool IsDefault
            {
                get
                {
                    return this.isDefault;
                }
                // Setting true clears the other sliders' defaults before notifying.
                // SliderDefaultChanged is called for true and false alike, and returns at once for
                // false.
                set
                {
                    this.isDefault = value;
                    if (value)
                    {
                        this.parent.UnsetIsDefaultForAllOtherItems(this);
                    }
                    this.NotifyOfPropertyChange(() => this.IsDefault);
                    this.parent.SliderDefaultChanged(this);
                }
            }

            /// <summary>
            /// Display precision in this unit. Weight-based units add the character length of the
            /// weight's text: a base of 3 with weight 75 gives 5, and with weight 72.5 gives 7.
            /// Fixed-dose ml/min derives it from the current value.
            /// </summary>
            public double Decimals
            {
                get
                {
                    switch (this.Unit)
                    {
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MgMl: // Dose
                            return this.decimals;
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlMin: // Ml/min
                            return this.fixedDose ? this.GetFixedDoseDecimals(this.Value) : this.decimals;
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.KgMin: // Mg/kg
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlKgMin: // ml/kg/min
                            return this.decimals + this.parent.PatientWeight.ToString().Length;
                        default:
                            throw new Exception("Invalid unit");
                    }
                }
                set
                {
                    this.decimals = value;
                }
            }

            /// <summary>
            /// Gets the format string.
            /// </summary>
            /// <seealso cref="Decimals"/>
            public string FormatString
            {
                get
                {
                    return string.Format("F{0}", this.Decimals);
                }
            }

            /// <summary>
            /// Min precision differs from Decimals only for fixed-dose ml/min sliders, where it
            /// comes from MinValue.
            /// </summary>
            public double MinValueDecimals
            {
                get
                {
                    return (this.Unit == Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlMin && this.fixedDose) ?
                        this.GetFixedDoseDecimals(this.MinValue) : this.Decimals;
                }
            }

            public string MinValueFormatString
            {
                get
                {
                    return string.Format("F{0}", this.MinValueDecimals);
                }
            }

            /// <summary>
            /// Max precision differs from Decimals only for fixed-dose ml/min sliders, where it
            /// comes from MaxValue.
            /// </summary>
            public double MaxValueDecimals
            {
                get
                {
                    return (this.Unit == Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlMin && this.fixedDose) ?
                        this.GetFixedDoseDecimals(this.MaxValue) : this.Decimals;
                }
            }

            public string MaxValueFormatString
            {
                get
                {
                    return string.Format("F{0}", this.MaxValueDecimals);
                }
            }

            private double GetFixedDoseDecimals(double v)
            {
                // Uses the negated, rounded base-2 logarithm of the fractional part. 2.5 gives 1,
                // 2.25 gives 2 and 2.125 gives 3. A whole number has a fractional part of 0, whose
                // logarithm is negative infinity, so the result is infinity and falls to 0. A
                // fraction of 0.01 gives 7, which also falls to 0.
                double decimals = -System.Math.Round(System.Math.Log(v - System.Math.Floor(v), 2));
                if (decimals > 3)
                {
                    decimals = 0;
                }

                return decimals;
            }

            /// <summary>
            /// Builds the label from the concentration units, the weight unit and the rate time
            /// unit: with mg, kg and min, the KgMin slider reads mg/kg/min. Any other unit throws.
            /// </summary>
            public string UnitString
            {
                get
                {
                    string unitstring = string.Empty;

                    switch (this.Unit)
                    {
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MgMl:
                            unitstring = this.parent.Admin.Concentration.DividendUnit;
                            break;
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlMin:
                            unitstring = this.parent.Admin.Concentration.DivisorUnit;
                            break;
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.KgMin:
                            unitstring = string.Format("{0}/{1}", this.parent.Admin.Concentration.DividendUnit, this.parent.WeightUnit);
                            break;
                        case Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.MlKgMin:
                            unitstring = string.Format("{0}/{1}", this.parent.Admin.Concentration.DivisorUnit, this.parent.WeightUnit);
                            break;
                        default:
                            throw new Exception("Invalid unit");
                    }

                    if (!string.IsNullOrEmpty(this.parent.RateTimeUnit))
                    {
                        unitstring += "/" + this.parent.RateTimeUnit;
                    }

                    return unitstring;
                }
            }

            /// <summary>
            /// Refreshes every value-dependent binding after a sibling or the parent changes the
            /// shared stored values. Decimal and format bindings change with the values only for
            /// fixed-dose sliders, so only those sliders re-notify them.
            /// </summary>
            public void ReCalculate()
            {
                this.NotifyOfPropertyChange(() => this.Value);
                this.NotifyOfPropertyChange(() => this.ValueHack);
                this.NotifyOfPropertyChange(() => this.MinValue);
                this.NotifyOfPropertyChange(() => this.MinValueHack);
                this.NotifyOfPropertyChange(() => this.MaxValue);
                if (this.fixedDose)
                {
                    this.NotifyOfPropertyChange(() => this.Decimals);
                    this.NotifyOfPropertyChange(() => this.MinValueDecimals);
                    this.NotifyOfPropertyChange(() => this.MaxValueDecimals);
                    this.NotifyOfPropertyChange(() => this.FormatString);
                    this.NotifyOfPropertyChange(() => this.MinValueFormatString);
                    this.NotifyOfPropertyChange(() => this.MaxValueFormatString);
                }
            }

            /// <summary>
            /// Only enabling goes through the count limit. Both enabling and disabling then ensure
            /// that a default exists and rewrite the saved unit order.
            /// </summary>
            private void EnabledChanged()
            {
                if (this.IsEnabled)
                {
                    this.parent.CheckSliderCount(this);
                }
                this.parent.SliderEnableChanged();
            }
        }
        #endregion
    }

}
