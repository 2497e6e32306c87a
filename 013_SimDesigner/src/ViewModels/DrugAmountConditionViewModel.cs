/*
 * Backs the editor for a drug amount condition: the route a drug was given by and, optionally, a
 * dose with a tolerance, shown both as a dose and as an amount derived through the drug's
 * concentration. InitProperties gathers units, decimals, limits and defaults from the DrugLib
 * concentration for the chosen route and from the current phase's event views. It runs at
 * construction and again when RouteEnumId or ConcentrationValue change. Dose and tolerance are
 * stored in DrugAmountCondition.Amount after conversion by convertToGramPerKgPerSecond, and shown
 * in the concentration's rate unit. amountType records whether dose or amount was last edited and
 * picks the tolerance's unit, range and step.
 */
using Caliburn.Micro;
using DrugLib;
using static Zalrevel.DrugFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Concentration change messages for the same drug and route are pushed into
    /// ConcentrationValue, then FullDescription is refreshed.
    /// </summary>
    public class DrugAmountConditionViewModel : DrugConditionViewModel, IHandle<DrugConcentrationChanged>
    {
        /// <summary>
        /// Which field the user last edited. It decides whether Tolerance is read and written as a
        /// dose (WEIGHT) or as an amount (VOLUME).
        /// </summary>
        private enum AmountType
        {
            WEIGHT,
            VOLUME
        }

        /// <summary>
        /// Concentration chosen for the current route, or the drug's default one. It is only
        /// reassigned when the drug is found, so it stays null until then.
        /// </summary>
        private DrugLib.Concentration drugLibConcentration = null;
        /// <summary>
        /// Switched by the DoseValue and AmountValue setters, and reset to WEIGHT by InitProperties
        /// when defaults are not applied.
        /// </summary>
        private AmountType amountType = AmountType.WEIGHT;
        private double defaultDoseValue = 0;
        private double defaultDoseMin = 0;
        /// <summary>
        /// NaN means no limit is known yet, and DoseMax then falls back to ten times the current
        /// dose.
        /// </summary>
        private double defaultDoseMax = double.NaN; // calculated from drugLibConcentration or extracted from Phase
        /// <summary>
        /// NaN makes DoseIncrement fall back to a tenth of the current dose.
        /// </summary>
        private double defaultDoseIncrement = double.NaN;
        private double defaultAmountMin = 0;
        /// <summary>
        /// NaN makes AmountMax fall back to ten times the current amount. It stays NaN for
        /// ANY_ROUTE when no concentration exists.
        /// </summary>
        private double defaultAmountMax = double.NaN; // calculated from drugLibConcentration or extracted from Phase
        private double defaultAmountIncrement = double.NaN;
        private double defaultTolerance = 1;
        private bool defaultIsRelativePatientWeight = false;
        /// <summary>
        /// True only for a specific route of a found drug. HasDoseAndVolume uses it to decide
        /// whether the amount line appears.
        /// </summary>
        private bool hasVolume = false;

        /// <summary>
        /// The initial call forces nothing, so stored dose and concentration are kept unless the
        /// dose is NaN or zero. The handler is attached afterwards, so this first setup runs
        /// without it.
        /// </summary>
        public DrugAmountConditionViewModel(ConditionColumn container, AnyConditionType anyCondition) : base(container, anyCondition)
        {
            InitProperties(false, false);
            PropertyChanged += DrugAmountConditionViewModel_PropertyChanged;
        }

        private void DrugAmountConditionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A route change resets both the concentration and the dose defaults.
            if (e.PropertyName == Tools.PropertyName(() => RouteEnumId))
            {
                InitProperties(true, true);
            }
            else if (e.PropertyName == Tools.PropertyName(() => ConcentrationValue))
            {
                // A concentration change keeps the concentration. Defaults are reapplied only if
                // the dose is NaN or zero, because the test in InitProperties needs both flags for
                // a forced reset.
                InitProperties(true, false);
            }
        }

        /// <summary>
        /// Builds text such as "&lt;route&gt; where amount is 5 &lt;unit&gt;, dose is 2
        /// &lt;unit&gt;, tolerance is 0.5 &lt;unit&gt;; &lt;base properties&gt;". Each number is
        /// rounded to its decimal places. With any route only the base text is returned, and with
        /// any dose only the translated route is added.
        /// </summary>
        public override string FullDescription {
            get {
                string properties = base.FullDescription;

                if (IsAnyRoute)
                {
                    return properties;
                }
                if (IsAnyDose)
                {
                    return Localization.TranslateDrugRoute(RouteEnumId.ToString()) + (string.IsNullOrEmpty(properties) ? "" : "; " + properties);
                }

                var conditionValues = new List<string>();

                // The amount part appears only for a specific route with a dose set.
                if (HasDoseAndVolume)
                {
                    conditionValues.Add(Resources.Application.Text_amount + " " + Resources.Application.DrugAmountConditionViewModel_is + " " + Math.Round(AmountValue, AmountDecimalPlaces).ToString() + " " + AmountUnit);
                }

                if (IsDoseSpecified)
                {
                    conditionValues.Add(Resources.Application.DrugAmountConditionViewModel_dose + " " + Resources.Application.DrugAmountConditionViewModel_is + " " + Math.Round(DoseValue, DoseDecimalPlaces).ToString() + " " + DoseUnit);
                    conditionValues.Add(Resources.Application.DrugAmountConditionViewModel_tolerance + " " + Resources.Application.DrugAmountConditionViewModel_is + " " + Math.Round(Tolerance, ToleranceDecimalPlaces).ToString() + " " + ToleranceUnit);
                }

                string summary = Localization.TranslateDrugRoute(RouteEnumId.ToString()) + " " + Resources.Application.DrugAmountConditionViewModel_where + " " + string.Join(", ", conditionValues.ToArray());
                if (!string.IsNullOrEmpty(properties))
                {
                    return summary + "; " + properties;
                }
                return summary;
            }
        }

        /// <summary>
        /// forceDefaultValues together with forceDefaultConcentration resets the concentration and
        /// the dose to library defaults. Otherwise, existing values are kept and only limits, units
        /// and decimals are recomputed.
        /// </summary>
        private void InitProperties(bool forceDefaultValues, bool forceDefaultConcentration)
        {
            // The scenario's patient weight is handed to DrugAdminInfo before any concentration
            // conversions below run.
            DrugAdminInfo.setPatientWeight(Container.Scenario.GetPatientWeight());

            if (forceDefaultConcentration && DrugAmountCondition != null) // when Route changes, does reset Concentration
            {
                DrugAmountCondition.Concentration = null;
            }

            Drug drug = ConditionFacade.FindDrug(IdToTest);
            if (drug != null)
            {
                // drug has concentrations for specific routes
                IEnumerable<Concentration> eConcentration = drug.getConcentrations().Where(c => {
                    return c.getRoute() == RouteEnumId;
                });
                // Takes the first concentration whose route equals RouteEnumId. If there is none,
                // it uses the drug's default concentration.
                if (eConcentration.Count() > 0)
                {
                    drugLibConcentration = eConcentration.First();
                } else
                {
                    // vague route or no concentration for the specific route
                    drugLibConcentration = drug.getDefaultConcentration();
                }

                if (RouteEnumId != AdminTypeEnum.ANY_ROUTE)
                {
                    hasVolume = true;
                    // The stored concentration is rebuilt from the library only when a route
                    // change forced it or none is stored yet. This keeps a user-customized
                    // concentration across a concentration-only refresh.
                    if (DrugAmountCondition != null && (forceDefaultConcentration || DrugAmountCondition.Concentration == null))
                    {
                        DrugAmountCondition.Concentration = EventLibrary.InitializeDrugConcentration(drugLibConcentration);
                    }
                }
                else
                {
                    // no exact route: no volume
                    hasVolume = false;
                    // Setting this to false drops any Amount, because any route together with a
                    // specific dose is not allowed.
                    IsDoseSpecified = false; // no AnyRoute - AnyDose
                }

                if (drugLibConcentration.doseIsVolume())
                {
                    // dose is in volume, convert to weight
                    drugLibConcentration.convertVolumeToWeight();
                }

                defaultIsRelativePatientWeight = drugLibConcentration.getDefaultValueIsRelativeWeight();

                // One decimal more than the library gives is shown. For ANY_ROUTE the amount gets
                // a plain 2 and no unit, since no amount is shown.
                DoseDecimalPlaces = drugLibConcentration.getDoseDecimals() + 1;
                DoseUnit = drugLibConcentration.getDoseUnitName();
                AmountDecimalPlaces = RouteEnumId != AdminTypeEnum.ANY_ROUTE ? drugLibConcentration.getAmountDecimals() + 1 : 2;
                AmountUnit = RouteEnumId != AdminTypeEnum.ANY_ROUTE ? GetAmountUnitName(drugLibConcentration) : "";

                // Applies only to a fixed-dose drug whose stored concentration differs from the
                // library value. Then the default, tolerance and step all equal the concentration.
                // The maximum is the largest whole multiple of that step not above the library
                // maximum, and at least one step.
                if (drugLibConcentration.getHasFixedDose() && HasConcentration && DrugAmountCondition.Concentration.ConcentrationValue != drugLibConcentration.getValue())
                {
                    // Customized concentration of a fixed dose: dose steps follow the concentration
                    defaultDoseValue = defaultTolerance = defaultDoseIncrement = DrugAmountCondition.Concentration.ConcentrationValue;
                    // Example: concentration 2.5 and library max 12 give 2.5 × max(1, floor(4.8))
                    // = 10. A library max of 2 gives floor(0.8) = 0, which is raised to 1, so the
                    // maximum is 2.5.
                    defaultDoseMax = defaultDoseIncrement * Math.Max(1, Math.Floor(drugLibConcentration.getMaxDose() / defaultDoseIncrement));
                }
                else
                {
                    defaultDoseValue = drugLibConcentration.getDefaultDose();
                    defaultTolerance = drugLibConcentration.getDoseIncrement();
                    defaultDoseIncrement = drugLibConcentration.getDoseIncrement();
                    defaultDoseMax = drugLibConcentration.getMaxDose();
                }

                // maxvalue in phase
                double doseMaxFromPhase = Container.Lifecycle < 0 ? defaultDoseMax : GetDoseMaxFromPhase(Container.Lifecycle);
                double doseMinFromPhase = Container.Lifecycle < 0 ? defaultDoseMin : GetDoseMinFromPhase(Container.Lifecycle);
                // the phase max can be higher than default max
                if (defaultDoseMax < doseMaxFromPhase)
                {
                    defaultDoseMax = doseMaxFromPhase;
                }
                // The minimum always comes from the phase. The lookup yields 0 when the phase has
                // no matching route.
                defaultDoseMin = doseMinFromPhase;

                // With a stored concentration, the amount limits are the dose limits converted
                // through it. Otherwise, the library's own amount step and maximum are used.
                if (HasConcentration)
                {
                    defaultAmountIncrement = getAmountFromDose(defaultDoseIncrement);
                    defaultAmountMax = getAmountFromDose(defaultDoseMax);
                    defaultAmountMin = getAmountFromDose(defaultDoseMin);
                }
                else
                {
                    defaultAmountIncrement = RouteEnumId != AdminTypeEnum.ANY_ROUTE ? drugLibConcentration.getAmountIncrement() : double.NaN;
                    defaultAmountMax = RouteEnumId != AdminTypeEnum.ANY_ROUTE ? drugLibConcentration.getMaxAmount() : double.NaN;
                    defaultAmountMin = 0;
                }

                // The defaults are applied only when an amount object exists, and then either on a
                // route change or when the stored value is NaN or zero.
                if (((forceDefaultValues && forceDefaultConcentration) || double.IsNaN(DoubleValue) || DoubleValue == 0) && (DrugAmountCondition != null && DrugAmountCondition.Amount != null))
                {
                    setDefaultAmount();
                }
                else
                {
                    // Keeps the tolerance in dose units whenever existing values are kept.
                    amountType = AmountType.WEIGHT;
                }

                UpdatedAmount();
                UpdatedTolerance();

                // Updated every time
                NotifyOfPropertyChange(() => HasConcentration);
            }
            else
            {
                // An unknown drug gets blank units and 2 decimals. drugLibConcentration keeps
                // whatever it held before.
                hasVolume = false;
                DoseDecimalPlaces = 2;
                DoseUnit = "";
                AmountDecimalPlaces = 2;
                AmountUnit = "";
            }
        }

        /// <summary>
        /// Scans the phase's event view for drug events of this drug and, in each one, for the
        /// first administration with the current route. It returns the largest MaxValue or the
        /// smallest MinValue found. Example: ranges [1,5] and [0.5,3] give a max of 5 and a min of
        /// 0.5. An out-of-range phase index, missing categories or no matching event all give 0.
        /// </summary>
        private double GetDoseMaxFromPhase(int phaseIdx, bool getMinInsteadOfMax = false)
        {
            Zalrevel.ScenarioFileLib.EventViewsType eventLogViewsObject = Globals.Shell.GetScenario().ScenarioFile.EventViews;
            if (eventLogViewsObject != null)
            {
                // Example: phase index 2 needs at least 3 event views, otherwise the result is 0.
                if (eventLogViewsObject.EventViewCol.Count < phaseIdx + 1)
                {
                    return 0;
                }
                Zalrevel.ScenarioFileLib.EventViewType eventLogPhaseViewObject = eventLogViewsObject.EventViewCol[phaseIdx];
                if (eventLogPhaseViewObject.Categories != null && eventLogPhaseViewObject.Categories.CategoryCol != null)
                {
                    IEnumerable<Zalrevel.ScenarioFileLib.AnyViewItemType> anyViewItems =
                        eventLogPhaseViewObject.Categories.CategoryCol
                            .SelectMany(p => p.ViewItemsCol)
                            .SelectMany(q => q.ViewItemCol)
                            .Where(a => a.IsDrugEvent() && a.EventId() == IdToTest)
                            .Select(b => b);
                    if (anyViewItems.Count() > 0)
                    {
                        // Starting from 0 means a maximum is never below 0. The min starts at
                        // double.MaxValue so that any match replaces it.
                        double maxValue = 0;
                        double minValue = double.MaxValue;
                        foreach (AnyViewItemType anyViewItem in anyViewItems)
                        {
                            // Phase can have multiple routes
                            if (anyViewItem.DrugEvent.DrugAdminCol.Count() > 0)
                            {
                                Zalrevel.ScenarioFileLib.DrugAdminType route = anyViewItem.DrugEvent.DrugAdminCol
                                    .Where(route => route.RouteEnumId == RouteEnumId.ToString())
                                    .Select(route => route)
                                    .FirstOrDefault();
                                if (route != null && route.DoseOrRate.MaxValue > maxValue)
                                {
                                    maxValue = route.DoseOrRate.MaxValue;
                                }
                                if (route != null && route.DoseOrRate.MinValue < minValue)
                                {
                                    minValue = route.DoseOrRate.MinValue;
                                }
                            }
                        }
                        // No matching route in any event leaves the sentinel, which is reported as
                        // 0.
                        if (minValue == double.MaxValue)
                        {
                            minValue = 0;
                        }
                        return getMinInsteadOfMax ? minValue : maxValue;
                    }
                }
            }
            return 0;
        }

        private double GetDoseMinFromPhase(int phaseIdx)
        {
            return GetDoseMaxFromPhase(phaseIdx, true);
        }

        /// <summary>
        /// Always replaces any existing Amount with a fresh one. DoseValue is set before Tolerance,
        /// so amountType is already WEIGHT and the default tolerance is taken as a dose.
        /// </summary>
        private void setDefaultAmount()
        {
            if (DrugAmountCondition == null)
                return;

            DrugAmountCondition.Amount = new Zalrevel.ScenarioFileLib.DrugAmountType();
            IsRelativePatientWeight = defaultIsRelativePatientWeight;
            DoseValue = defaultDoseValue;
            Tolerance = defaultTolerance;

            NotifyOfPropertyChange(() => IsDoseSpecified);
            NotifyOfPropertyChange(() => IsAnyDose);
        }

        /// <summary>
        /// Refreshes every dose binding. The amount bindings are refreshed only for a specific
        /// route, since for ANY_ROUTE the amount is always 0.
        /// </summary>
        private void UpdatedAmount()
        {
            NotifyOfPropertyChange(() => DoseDecimalPlaces);
            NotifyOfPropertyChange(() => DoseFormatString);
            NotifyOfPropertyChange(() => DoseMax);
            NotifyOfPropertyChange(() => DoseMin);
            NotifyOfPropertyChange(() => DoseIncrement);
            NotifyOfPropertyChange(() => DoseUnit);
            NotifyOfPropertyChange(() => DoseValue);
            NotifyOfPropertyChange(() => HasDoseAndVolume);

            if (RouteEnumId != AdminTypeEnum.ANY_ROUTE)
            {
                NotifyOfPropertyChange(() => AmountDecimalPlaces);
                NotifyOfPropertyChange(() => AmountFormatString);
                NotifyOfPropertyChange(() => AmountMax);
                NotifyOfPropertyChange(() => AmountMin);
                NotifyOfPropertyChange(() => AmountIncrement);
                NotifyOfPropertyChange(() => AmountUnit);
                NotifyOfPropertyChange(() => AmountValue);
            }
        }

        private void UpdatedTolerance()
        {
            NotifyOfPropertyChange(() => Tolerance);
            NotifyOfPropertyChange(() => ToleranceMax);
            NotifyOfPropertyChange(() => ToleranceIncrement);
            NotifyOfPropertyChange(() => ToleranceDecimalPlaces);
            NotifyOfPropertyChange(() => ToleranceFormatString);
            NotifyOfPropertyChange(() => ToleranceUnit);
        }

        /// <summary>
        /// Converts a dose into an amount. The stored condition concentration is used first, then
        /// the library concentration. ANY_ROUTE always yields 0 because both branches require a
        /// specific route.
        /// </summary>
        private double getAmountFromDose(double v)
        {
            // Requires route to exist
            if (HasConcentration)
            {
                if (RouteEnumId != AdminTypeEnum.ANY_ROUTE)
                {
                    // The ML adjustment with the condition's concentration value turns the dose
                    // into an amount. getDoseFromAmount calls the inverse, ConvertToConcentration,
                    // with the same arguments.
                    return DrugHelper.ConvertFromConcentration(Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.ML, false, 0, DrugAmountCondition.Concentration.ConcentrationValue, v);
                }
            }
            if (drugLibConcentration != null && RouteEnumId != AdminTypeEnum.ANY_ROUTE) {
                // Default
                return drugLibConcentration.getAmountFromDose(v);
            }
            return 0;
        }

        /// <summary>
        /// Inverse of getAmountFromDose with the same order of sources. It is used when the amount
        /// or a tolerance in amount units is edited.
        /// </summary>
        private double getDoseFromAmount(double v)
        {
            if (HasConcentration)
            {
                if (RouteEnumId != AdminTypeEnum.ANY_ROUTE)
                {
                    return DrugHelper.ConvertToConcentration(Zalrevel.ScenarioFileLib.Enumerations.DoseAdjustEnum.ML, false, 0, DrugAmountCondition.Concentration.ConcentrationValue, v);
                }
            }
            if (drugLibConcentration != null && RouteEnumId != AdminTypeEnum.ANY_ROUTE)
            {
                return drugLibConcentration.getDoseFromAmount(v);
            }
            return 0;
        }

        public DrugAmountConditionType DrugAmountCondition
        {
            get { return AnyCondition.DrugAmountCondition; }
        }

        /// <summary>
        /// A dose is specified exactly when an Amount object exists. Setting true always replaces
        /// the current Amount with defaults. Setting false removes it.
        /// </summary>
        public bool IsDoseSpecified
        {
            get {
                if (DrugAmountCondition == null)
                {
                    return false;
                }
                return DrugAmountCondition.Amount != null;
            }
            set
            {
                if (DrugAmountCondition == null)
                    return;

                if (value)
                {
                    setDefaultAmount(); // sets WEIGHT base label instead of VOLUME based
                    UpdatedAmount();
                    UpdatedTolerance();
                }
                else
                {
                    DrugAmountCondition.Amount = null;
                }
                NotifyOfPropertyChange(() => IsDoseSpecified);
                NotifyOfPropertyChange(() => IsAnyDose);
                NotifyOfPropertyChange(() => HasDoseAndVolume);
            }
        }

        public bool IsAnyDose
        {
            get { return !IsDoseSpecified; }
            set { IsDoseSpecified = !value; }
        }

        /// <summary>
        /// Decides whether FullDescription and the view show the amount alongside the dose.
        /// </summary>
        public bool HasDoseAndVolume
        {
            get { return hasVolume && IsDoseSpecified; }
        }
        
        /// <summary>
        /// Wraps a value in the concentration's rate unit and converts it to the stored gram per kg
        /// per second basis. It needs drugLibConcentration set by InitProperties.
        /// </summary>
        private double GetValueInWeight(double value)
        {
            UnitValue uValue = new UnitValue(value, drugLibConcentration.getRateUnit());
            return drugLibConcentration.convertToGramPerKgPerSecond(uValue).value;
        }
        /// <summary>
        /// Converts a stored value back into the concentration's rate unit for display.
        /// </summary>
        private double Inverse_GetValueInWeight(double value)
        {
            return drugLibConcentration.convertFromGramPerKgPerSecond(value, drugLibConcentration.getRateUnit()).value;
        }

        /// <summary>
        /// The dose in the rate unit, read from and written to Amount in the stored basis. Without
        /// an Amount it reads 0 and ignores writes.
        /// </summary>
        public double DoubleValue
        {
            get { 
                if (DrugAmountCondition != null && DrugAmountCondition.Amount != null)
                {
                    return Inverse_GetValueInWeight(DrugAmountCondition.Amount.DoubleValue);
                }
                return 0;
            }
            set { 
                if (DrugAmountCondition.Amount != null)
                {
                    double original = DrugAmountCondition.Amount.DoubleValue;
                    double weight = GetValueInWeight(value);
                    // Notifications are raised only when the converted value really changes.
                    if (weight != original)
                    {
                        DrugAmountCondition.Amount.DoubleValue = weight;
                        UpdatedAmount();
                    }
                }
            }
        }

        /// <summary>
        /// Editing the dose directly switches the tolerance to dose units. The tolerance bindings
        /// are refreshed only when the mode actually changes.
        /// </summary>
        public double DoseValue
        {
            get { return DoubleValue; }
            set {
                DoubleValue = value;
                if (amountType != AmountType.WEIGHT)
                {
                    amountType = AmountType.WEIGHT;
                    UpdatedTolerance();
                }
            }
        }

        public int DoseDecimalPlaces
        {
            get;
            private set;
        }

        public string DoseFormatString
        {
            get { return string.Format("F{0}", DoseDecimalPlaces); }
        }

        public double DoseMax
        {
            get
            {
                // Example: with no known maximum and a dose of 3, the maximum is 30.
                return double.IsNaN(defaultDoseMax) ? 10 * DoseValue : defaultDoseMax;
            }
        }

        public double DoseMin
        {
            get
            {
                return defaultDoseMin;
            }
        }

        public double DoseIncrement
        {
            get
            {
                // The 0.000001 floor keeps the step positive when there is no increment and the
                // dose is 0.
                return Math.Max(0.000001, !double.IsNaN(defaultDoseIncrement) ? defaultDoseIncrement : DoseValue/10);
            }
        }

        public string DoseUnit
        {
            get;
            private set;
        }

        // Alternative representation of dose
        public double AmountValue
        {
            get
            {
                // Derived from the dose each time it is read. It is not stored separately.
                return getAmountFromDose(DoubleValue);
            }
            set
            {
                // Writing the amount stores the matching dose and switches the tolerance into
                // amount units.
                DoubleValue = getDoseFromAmount(value);
                if (amountType != AmountType.VOLUME)
                {
                    amountType = AmountType.VOLUME;
                    UpdatedTolerance();
                }
            }
        }

        public int AmountDecimalPlaces
        {
            get;
            private set;
        }

        public string AmountFormatString
        {
            get { return string.Format("F{0}", AmountDecimalPlaces); }
        }

        public double AmountMax
        {
            get
            {
                return double.IsNaN(defaultAmountMax) ? 10 * AmountValue : defaultAmountMax;
            }
        }

        public double AmountMin
        {
            get
            {
                return defaultAmountMin;
            }
        }

        public double AmountIncrement
        {
            get
            {
                // Example: with no default step, an amount of 0.05 gives max(0.01, 0.005) = 0.01.
                return double.IsNaN(defaultAmountIncrement) ? Math.Max(0.01, AmountValue / 10) : defaultAmountIncrement;
            }
        }

        public string AmountUnit
        {
            get;
            private set;
        }

        public bool IsRelativePatientWeight
        {
            get
            {
                return DrugAmountCondition != null && DrugAmountCondition.Amount != null && DrugAmountCondition.Amount.IsRelativePatientWeight;
            }
            set
            {
                if (DrugAmountCondition.Amount != null) { DrugAmountCondition.Amount.IsRelativePatientWeight = value; }
            }
        }

        /// <summary>
        /// The tolerance in dose units, stored in the same basis as the dose. Its setter always
        /// refreshes the tolerance bindings.
        /// </summary>
        public double EqualTolerance
        {
            get
            {
                if (DrugAmountCondition != null && DrugAmountCondition.Amount != null) {
                    return Inverse_GetValueInWeight(DrugAmountCondition.Amount.EqualTolerance);
                }
                return 0;
            }
            set
            {
                if (DrugAmountCondition.Amount != null)
                {
                    DrugAmountCondition.Amount.EqualTolerance = GetValueInWeight(value);
                    UpdatedTolerance();
                }
            }
        }

        /// <summary>
        /// Shown in whichever unit was last edited. In VOLUME mode the stored dose tolerance is
        /// converted into an amount.
        /// </summary>
        public double Tolerance
        {
            get
            {
                if (amountType == AmountType.WEIGHT)
                {
                    return EqualTolerance;
                }
                return getAmountFromDose(EqualTolerance);
            }
            set
            {
                double dose;
                if (amountType == AmountType.WEIGHT)
                {
                    dose = value;
                }
                else
                {
                    dose = getDoseFromAmount(value);
                }
                // Writes below 0.000000001 of difference are skipped. This keeps tiny round-trip
                // differences from the amount conversion from rewriting the value and refreshing
                // the bindings.
                if (Math.Abs(dose - EqualTolerance) > 0.000000001)
                {
                    EqualTolerance = dose;
                }
            }
        }

        public int ToleranceDecimalPlaces
        {
            get
            {
                if (amountType == AmountType.WEIGHT)
                {
                    return DoseDecimalPlaces;
                }
                return AmountDecimalPlaces;
            }
        }

        public string ToleranceFormatString
        {
            get { return string.Format("F{0}", ToleranceDecimalPlaces); }
        }

        /// <summary>
        /// Allows tolerances up to ten times the maximum dose or amount for the current mode.
        /// </summary>
        public double ToleranceMax
        {
            get
            {
                if (amountType == AmountType.WEIGHT)
                {
                    return 10 * DoseMax;
                }
                return 10 * AmountMax;
            }
        }

        public double ToleranceIncrement
        {
            get
            {
                if (amountType == AmountType.WEIGHT)
                {
                    return DoseIncrement;
                }
                return AmountIncrement;
            }
        }

        public string ToleranceUnit
        {
            get
            {
                if (amountType == AmountType.WEIGHT)
                {
                    return DoseUnit;
                }
                return AmountUnit;
            }
        }

        /// <summary>
        /// Fixed-dose drugs count doses with a translated label. Other drugs use the
        /// concentration's amount unit.
        /// </summary>
        protected string GetAmountUnitName(DrugLib.Concentration concentration)
        {
            return concentration.getHasFixedDose() ? Localization.TranslateDrug("Text_Doses") : concentration.getAmountUnit();
        }

        /// <summary>
        /// Updates the concentration when it changes for this drug and route
        /// </summary>
        public Task HandleAsync(DrugConcentrationChanged message, CancellationToken cancellationToken)
        {
            // Messages for another drug or route are ignored. The route is compared as the enum's
            // string name.
            if (message.DrugId != IdToTest || message.RouteId != RouteEnumId.ToString())
            {
                return Task.CompletedTask;
            }
            if (HasConcentration)
            {
                // Only a condition that already holds a concentration takes the new value. A
                // ConcentrationValue change notification reaches the handler above, which runs
                // InitProperties(true, false).
                ConcentrationValue = message.ConcentrationValue;
            }
            NotifyOfPropertyChange(() => FullDescription);
            return Task.CompletedTask;
        }
    }
}
