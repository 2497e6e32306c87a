/*
 * Wraps one response entry, looked up by id in a SingleValueResponses collection, as a bindable
 * editor value: either numeric with a range or one of a list of enum choices. Initialize works out
 * the display name, unit, data type and either a range or the choice list, then OnChanged fetches
 * the current entry into sign. The value is stored as a string in NewValue; DoubleValue parses it
 * and uses NaN for unset or non-numeric values. Setters create the entry on demand and remove it
 * when cleared. Set type, brace expressions, delay and trend duration are exposed on the same
 * entry.
 */
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using ManikinCapabilitiesHelperCsNet;
using SimDesigner.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using static Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel;

namespace SimDesigner.DataModels
{
    public class SingleValueResponse : Caliburn.Micro.PropertyChangedBase
    {
        /// <summary>
        /// Owning collection, the response id and the current entry in it; sign is null while the
        /// response is not set.
        /// </summary>
        SingleValueResponses signs;
        AllResponsesEnum id;
        Zalrevel.ScenarioFileLib.SingleValueResponseType sign;
        bool canBeSetRelative;
        double defaultNumericValue;
        bool isOptional;
        bool useExpression;
        string displayName;
        string unit;
        bool hasRange;
        Range range;
        /// <summary>
        /// Range as loaded from the capabilities model, plus a separate copy kept so ResetRange can
        /// restore it after Range is replaced.
        /// </summary>
        Range defaultRange;

        public bool IsOptional { get { return isOptional; } }

        public bool UseExpression
        {
            get
            {
                return useExpression;
            }
            set
            {
                useExpression = value;
                this.NotifyOfPropertyChange(() => UseExpression);
            }
        }

        /// <summary>
        /// Default for non-numeric responses; Initialize replaces it with the model's default or
        /// the first choice.
        /// </summary>
        string defaultChoice = "0";

        /// <summary>
        /// Initialize ends with OnChanged, which loads sign; an existing entry with a nonzero set
        /// duration starts in transition editing, so IsTrend shows it.
        /// </summary>
        public SingleValueResponse(SingleValueResponses signs, AllResponsesEnum id, bool isOptional = false)
        {
            Initialize(signs, id, isOptional);
            if (sign != null)
            {
                IsEditingTransition = sign.SetDuration_Seconds != 0;
            }
        }
        public bool CanBeSetRelative { get { return canBeSetRelative; } }

        public string DisplayName { get { return displayName; } }

        public string Unit { get { return unit; } }

        public bool IsMultiplyType { get { return SetType == SetTypeEnum.Multiply || SetType == SetTypeEnum.Divide; } }

        public bool IsAddOrSubType { get { return SetType == SetTypeEnum.SET_ADD || SetType == SetTypeEnum.SET_SUB; } }

        /// <summary>
        /// Reads as absolute when the response is unset.
        /// </summary>
        public SetTypeEnum SetType
        {
            get
            {
                if (sign == null)
                {
                    return SetTypeEnum.SET_ABSOLUTE;
                }
                return sign.SetType;
            }
            // Changing the set type resets the value to the default of the Range for the new type:
            // 1 for multiply or divide, 0 for add or subtract, the loaded default for absolute.
            // The reset is skipped in expression mode, because the DoubleValue setter then returns
            // early.
            set
            {
                sign.SetType = value;
                this.DoubleValue = Range.Default;
                this.NotifyOfPropertyChange(() => Range);
                this.NotifyOfPropertyChange(() => SetType);
                this.NotifyOfPropertyChange(() => IsMultiplyType);
                this.NotifyOfPropertyChange(() => IsAddOrSubType);
            }
        }

        public List<SetTypeEnum> SetTypeItems { get { return Tools.GetNames<SetTypeEnum>(); } }

        /// <summary>
        /// Rounds to the current Range's decimals and prefixes by set type; subtraction and
        /// addition flip the sign of negative values, so SET_SUB with -5 reads "+5", SET_ADD with
        /// -2 reads "-2", and Multiply with 1.5 reads "*1.5".
        /// </summary>
        public string ValueText
        {
            get
            {
                if (double.IsNaN(DoubleValue))
                {
                    return NaN_Or_Expr;
                }
                double value = Math.Round(DoubleValue, Range.Decimals);
                if (SetType == SetTypeEnum.Multiply)
                {
                    return String.Format("*{0}", value);
                }
                else if (SetType == SetTypeEnum.Divide)
                {
                    return String.Format("/{0}", value);
                }
                else if (SetType == SetTypeEnum.SET_SUB)
                {
                    if (value >= 0)
                        return String.Format("-{0}", value);
                    else
                        return String.Format("+{0}", -value);
                }
                else if (SetType == SetTypeEnum.SET_ADD)
                {
                    if (value >= 0)
                        return String.Format("+{0}", value);
                    else
                        return String.Format("-{0}", -value);
                }
                else
                {
                    return String.Format("{0}", value);
                }
            }
        }

        /// <summary>
        /// Passed to the range lookup as a callback that returns another response's current value
        /// in the same collection, or null when that response is not set.
        /// </summary>
        static string GetDependencyValue(SingleValueResponses signs, AllResponsesEnum id)
        {
            var dependency = signs.GetResponse(id);
            if (dependency == null)
            {
                return null;
            }
            return dependency.NewValue;
        }

        /// <summary>
        /// Shared by all instances for multiply and divide, with the same argument order as the
        /// range built in Range: 0.1 to 10, default 1, two decimals, step 0.1.
        /// </summary>
        static Range multiplyRange = new Range(0.1, 10, 1, 2) {  Increment=0.1 };

        public void Initialize(SingleValueResponses signs, AllResponsesEnum id, bool isOptional = false)
        {
            // The two agent responses take labels keyed by the scenario's adjusted agent key, but
            // only when a shell exists; otherwise the generic response translation is used.
            if (Globals.Shell != null && id == AllResponsesEnum.INAGT)
            {
                displayName = Localization.Translate("VitalSign_" + Globals.Shell.GetScenario().AdjustKeyForAgentLabels("INAGT"));
            }
            else if (Globals.Shell != null && id == AllResponsesEnum.ETAGT)
            {
                displayName = Localization.Translate("VitalSign_" + Globals.Shell.GetScenario().AdjustKeyForAgentLabels("ETAGT"));
            }
            else
            {
                displayName = Localization.TranslateResponse(id);
            }

            unit = Localization.TranslateResponseUnit(id);

            this.isOptional = isOptional;

            ResponseRange signRange = null;

            bool enumMapFilesFound = false;
            // Also sets canBeSetRelative from the model.
            string dataType = SimDesignerManikinCapabilitiesModel.get().GetDataType(id, signs.ManikinName, out canBeSetRelative, out enumMapFilesFound);

            // Only numeric data types ask the model for a range; a numeric type that gets no range
            // falls through to the choice list like an enum.
            if (IsNumericDataType(dataType))
            {
                signRange = SimDesignerManikinCapabilitiesModel.get().GetRange(id, signs.Platform, signs.ManikinName, (dip) => { return GetDependencyValue(signs, dip); });
            }

            if (signRange != null)
            {
                isNumeric = true;
                hasRange = true;
                defaultNumericValue = signRange.Default;
                range = new Range(signRange);
            }
            else
            { // Enum
                string default_;
                var enums = SimDesignerManikinCapabilitiesModel.get().GetChoices(id, out default_, signs.Platform, signs.ManikinName);
                if (enums != null && enums.Count > 0)
                {
                    Items = new List<EnumReponseItem>();
                    foreach (var e in enums)
                    {
                        Items.Add(new EnumReponseItem(Localization.TranslateEnum(dataType, e), e));
                    }
                    // On construction sign is still null, because OnChanged runs at the end, so
                    // the default is computed then; when Initialize runs again with a stored
                    // value, the previous default stays.
                    if (string.IsNullOrEmpty(Value))
                    {
                        if (!string.IsNullOrEmpty(default_))
                        {
                            defaultChoice = default_;
                        }
                        else
                        {
                            defaultChoice = Items[0].Value;
                        }
                    }
                }
                else
                {
                    // A response with no choices at all defaults to the string "false".
                    defaultChoice = "false";
                }
            }
            // These must be stored before OnChanged, which looks up sign by them.
            this.signs = signs;
            this.id = id;
            if (signRange != null)
                defaultRange = new Range(signRange);
            else
                defaultRange = null;
            OnChanged();
        }
        public bool IsSet { get { return sign != null; } }

        /// <summary>
        /// Creates the entry if needed and overwrites its value with the default: the numeric
        /// default in the unified number format, or the default choice.
        /// </summary>
        public void CreateValue()
        {
            if (sign == null)
                sign = signs.CreateResponse(id);
            if (isNumeric)
            {
                sign.NewValue = Tools.ToUnifiedFormat( defaultNumericValue);
            }
            else
            {
                sign.NewValue = defaultChoice;
            }
        }

        /// <summary>
        /// Switches to expression mode when a numeric response holds text that doesn't parse but
        /// has balanced braces, for example "{HR}*2".
        /// </summary>
        public void OnChanged()
        {
            sign = signs.GetResponse(id);
            if (sign != null && this.IsNumeric  && double.IsNaN(DoubleValue) && IsValidString(sign.NewValue))
            {
                UseExpression = true;
            }
        }

        /// <summary>
        /// Value is still read from sign here, so the rhythm check sees the value being removed;
        /// sign is cleared only at the end.
        /// </summary>
        public void Remove()
        {
            signs.RemoveResponse(id);
            if (id == AllResponsesEnum.Rhythm)
            {
                // Removing an SVT or NSR rhythm also removes the irregularity artifact when its
                // value is "0"; any error from that cleanup is swallowed.
                if (Value == BasicRhythmEnumToString(BasicRhythmEnum.SVT) || Value == BasicRhythmEnumToString(BasicRhythmEnum.NSR))
                {
                    try
                    {
                        var irregularRhythm = signs.GetResponse(AllResponsesEnum.ArtifactCauseIrregularity);
                        if (irregularRhythm != null && irregularRhythm.NewValue == "0")
                            signs.RemoveResponse(AllResponsesEnum.ArtifactCauseIrregularity);
                    }
                    catch
                    {
                    }

                }
            }
            sign = null;

        }

        bool isNumeric;

        public bool IsNumeric { get { return isNumeric; } }

        /// <summary>
        /// Marks the response numeric without a range, so Value still demands a number or an
        /// expression but skips the min and max check.
        /// </summary>
        public void AddNumericValidation() { isNumeric = true; hasRange = false; }

        public List<EnumReponseItem> Items { get; private set; }


        /// <summary>
        /// True while in expression mode or holding a parsable number. Turning it on fills in the
        /// default only when the value is NaN; turning it off writes NaN through DoubleValue and
        /// then leaves expression mode.
        /// </summary>
        public bool VitalSignChange
        {
            get { return useExpression || !double.IsNaN(DoubleValue); }
            set
            {
                if (value)
                {
                    if (double.IsNaN(DoubleValue))
                    {
                        DoubleValue = defaultNumericValue;
                    }
                }
                else
                {
                    DoubleValue = double.NaN;
                    UseExpression = false;
                }
                this.NotifyOfPropertyChange(() => VitalSignChange);
            }
        }

        /// <summary>
        /// For controls that can't show NaN: an unset value reads as 0, and assigning NaN switches
        /// the change off.
        /// </summary>
        public double NullableDoubleValue
        {
            get
            {
                if (double.IsNaN(DoubleValue))
                {
                    return 0;
                }
                return DoubleValue;
            }
            set
            {
                if (double.IsNaN(value))
                {
                    VitalSignChange = false;
                    return;
                }
                DoubleValue = value;
            }
        }

        public string NaN_Or_Expr
        {
            get
            {
                if (UseExpression)
                {
                    return Resources.Application.VitalSign_Expr;
                }
                return Resources.Application.VitalSign_NA;
            }
        }
        
        /// <summary>
        /// Gets NaN for an unset entry or for a value that doesn't parse, such as an expression.
        /// </summary>
        public double DoubleValue
        {
            get
            {
                if (sign == null)
                {
                    return double.NaN;
                }
                double value;
                if (Tools.TryParseDouble(sign.NewValue, out value))
                {
                    return value;
                }
                return double.NaN;
            }
            // Ignored in expression mode. NaN on an optional response removes the entry; any other
            // value, NaN included on a required one, creates the entry if needed and stores the
            // value in the unified number format.
            set
            {
                if (useExpression)
                {
                    return;
                }
                if (double.IsNaN(value) && IsOptional)
                {
                    sign = null;
                    Remove();
                }
                else
                {
                    if (sign == null)
                    {
                        sign = signs.CreateResponse(id);
                    }
                    sign.NewValue = Tools.ToUnifiedFormat( value);
                }
                this.NotifyOfPropertyChange(() => DoubleValue);
                this.NotifyOfPropertyChange(() => NullableDoubleValue);
                this.NotifyOfPropertyChange(() => Value);
            }
        }

        /// <summary>
        /// True only when there is at least one "{", no "}" ever closes more than were opened, and
        /// the counts match at the end: "{a}" passes, while "}{", "{{a}" and plain "abc" fail.
        /// </summary>
        bool IsValidString(string expression)
        {
            int numOpen = 0;
            bool contained = false;
            foreach (var c in expression)
            {
                if (c=='{')
                {
                    numOpen++;
                    contained = true;
                }
                else if (c=='}')
                {
                    numOpen--;
                    if (numOpen<0)
                    {
                        return false;
                    }
                }
            }
            return contained && numOpen == 0;
        }
        public string Value
        {
            get
            {
                if (sign == null)
                {
                    return null;
                }
                return sign.NewValue;
            }
            // Numeric responses check non-empty text first: it must parse as a number or contain a
            // valid brace expression, or a ValidationException is thrown. With a range, a number
            // outside the loaded min and max throws, for example 350 against 0 to 300, while
            // expressions skip the check. The check uses the loaded range field, not the set-type
            // Range.
            set
            {
                if (isNumeric)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        bool containsExpression = false;
                        if (value.Count(c => c == '{') > 0 && IsValidString(value))
                        {
                            containsExpression = true;
                        }
                        double valueAsNumeric = 0;
                        if (!Tools.TryParseDouble(value, out valueAsNumeric) && !containsExpression)
                        {
                            throw new ValidationException(Resources.Application.Validation_ValueMustBeNumericValue);
                        }
                        if (hasRange)
                        {
                            if (valueAsNumeric < range.Min || valueAsNumeric > range.Max)
                            {
                                if (!containsExpression)
                                    throw new ValidationException(String.Format(Resources.Application.Validation_ValueMustBeBetween, range.Min, range.Max));
                            }
                        }
                    }
                }

                // Only null removes the entry; any other string, empty included, is stored as it
                // is.
                if (value == null)
                {
                    sign = null;
                    Remove();
                }
                else
                {
                    if (sign == null)
                    {
                        sign = signs.CreateResponse(id);
                    }
                    sign.NewValue = value;
                }
                this.NotifyOfPropertyChange(() => DoubleValue);
                this.NotifyOfPropertyChange(() => Value);
            }
        }

        public double DefaultValue
        {
            get
            {
                if (isNumeric)
                {
                    return defaultNumericValue;
                }
                return 0;
            }
        }

        public string DefaultChoice
        {
            get
            {
                if (isNumeric)
                    return "";
                return defaultChoice;
            }
        }
        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Multiply and divide use the shared range. Add and subtract get a range centred on 0 that
        /// spans the full width of the loaded one, so 20 to 200 becomes -180 to 180 with default 0
        /// and the same decimals.
        /// </summary>
        public Range Range
        {
            get
            {
                if (SetType == SetTypeEnum.Multiply || SetType == SetTypeEnum.Divide)
                {
                    return multiplyRange;
                }
                if (SetType == SetTypeEnum.SET_SUB || SetType == SetTypeEnum.SET_ADD)
                {
                    double range = Math.Abs(this.range.Max - this.range.Min);
                    return new Range(-range, range, 0, this.range.Decimals);
                }
                return range;
            }
            // Replaces the loaded range, from which the add and subtract range is also derived;
            // the multiply range is not affected.
            set
            {
                range = value;
                this.NotifyOfPropertyChange(() => Range);
            }
        }
        /// <summary>
        /// Restores the copy made in Initialize, which is null for non-numeric responses.
        /// </summary>
        public void ResetRange()
        {
            Range = defaultRange;
        }

        public bool IsDelayed { get { return sign != null && sign.Delay_Seconds != 0; } }

        public uint Delay_Seconds
        {
            get
            {
                if (sign == null)
                {
                    return 0;
                }
                return sign.Delay_Seconds;
            }
            // Writes only when an entry exists and the value differs; notifications are raised
            // either way.
            set
            {
                if (sign != null && sign.Delay_Seconds != value)
                    sign.Delay_Seconds = value;
                this.NotifyOfPropertyChange(() => Delay_Seconds);
                this.NotifyOfPropertyChange(() => IsDelayed);
            }
        }

        public void Closing()
        {
            IsEditingTransition = false;
        }

        bool isEditingTransition = false;

        /// <summary>
        /// Keeps IsTrend on while the trend is being edited even if the duration is 0; Closing
        /// clears it.
        /// </summary>
        bool IsEditingTransition
        {
            get
            {
                return isEditingTransition;
            }
            set
            {
                isEditingTransition = value;
            }
        }

        public bool IsTrend
        {
            get
            {
                return sign != null && (sign.SetDuration_Seconds > 0 || IsEditingTransition);
            }
            // Has no effect without an entry. Switching on sets a 60 second duration, and
            // switching off sets 0.
            set
            {
                if (sign == null)
                {
                    return;
                }
                IsEditingTransition = value;
                if (value)
                {
                    TrendDuration = 60;
                }
                else
                {
                    TrendDuration = 0;
                }
            }
        }

        public uint TrendDuration
        {
            get
            {
                if (sign == null)
                {
                    return 0;
                }
                return sign.SetDuration_Seconds;
            }
            set
            {
                if (sign != null && sign.SetDuration_Seconds != value)
                    sign.SetDuration_Seconds = value;
                this.NotifyOfPropertyChange(() => TrendDuration);
                this.NotifyOfPropertyChange(() => IsTrend);
            }
        }

        /// <summary>
        /// Reads as the enum's zero value when the response is unset.
        /// </summary>
        public TrendCurveEnum TrendCurve
        {
            get
            {
                if (sign == null)
                {
                    return 0;
                }
                return sign.SetDurationCurveType;
            }
            set
            {
                if (sign != null && sign.SetDurationCurveType != value)
                    sign.SetDurationCurveType = value;
                this.NotifyOfPropertyChange(() => TrendCurve);
            }
        }

        public List<TrendCurveEnum> TrendCurveItems { get { return Tools.GetNames<TrendCurveEnum>(); } }
    }
}
