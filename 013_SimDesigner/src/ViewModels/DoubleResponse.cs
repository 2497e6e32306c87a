/*
 * Edits a numeric response whose stored value is a string holding either a number in the unified
 * format or an expression in braces. The constructor looks up the allowed range for this response,
 * platform and manikin, and falls back to a very wide unsupported range when none exists. It also
 * replaces an unparsable value that is not an expression with the range default. StringValue is
 * the single write path: Value converts numbers through it, and every write re-detects whether the
 * text is an expression, which switches Range to the wide fallback. Changing SetType away from
 * absolute replaces a zero value with a nonzero one from the range.
 */
using System;
using System.Collections.Generic;
using Zalrevel.ScenarioFileLib;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ManikinCapabilitiesLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    public class DoubleResponse : AdditionalSymptomResponseBase
    {
        /// <summary>
        /// Fallback range built from ±1e10 and 0 and marked not supported. It is used when the
        /// capabilities give no range and while an expression is being edited.
        /// </summary>
        private readonly Range missingOrInvalidRange = new Range(-1e+10, 1e+10, 0, SupportEnum.NotSupported);

        public DoubleResponse(PlatformNameEnum platform, ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, DeleteResponseDelegate delete)
                                                 : base(manikinName, responseData, displayName, delete)
        {
            var manikinCapabilities = DataModels.SimDesignerManikinCapabilitiesModel.get();
            var responseRangeData = manikinCapabilities.GetRange(responseData.IdEnum(), platform, manikinName); 
            this.range = (responseRangeData == null) ? this.missingOrInvalidRange : new Range(responseRangeData);

            // Must run before the parse check below, which leaves expressions alone.
            UseExpression = IsValidExpression(this.responseData.NewValue);
            
            double responseValue;
            // Only plain values that fail to parse are reset; an expression or a valid number is
            // kept as loaded. Writing Value also re-runs expression detection through StringValue.
            if (!useExpression && ! Tools.TryParseDouble(this.responseData.NewValue, out responseValue))
            {
                this.Value = range.Default;
            }
            this.setType = responseData.SetType;
        }

        public override bool CanSetTrend
        {
            get
            {
                return true;
            }
        }

        private bool useExpression;
        public bool UseExpression
        {
            get 
            { 
                return useExpression;
            }
            set
            {
                if (useExpression != value)
                {
                    useExpression = value;
                    NotifyOfPropertyChange(() => UseExpression);
                    // Range depends on useExpression, so it is notified whenever the flag flips.
                    NotifyOfPropertyChange(() => Range);
                }
            }
        }

        /// <summary>
        /// Accepts text only when it has at least one '{' and every brace closes in order;
        /// expression must not be null. Example: "{a}+1" goes to level 1 then back to 0, giving
        /// true. "}{" drops below zero at once, giving false. "12" has no brace and "{a" ends at
        /// level 1, so both give false.
        /// </summary>
        private bool IsValidExpression(string expression)
        {
            var bracerLevel = 0;
            var bracerFound = false;
            foreach (char c in expression)
            {
                if (c == '{')
                {
                    ++bracerLevel;
                    bracerFound = true;
                }
                else if (c == '}')
                {
                    if (--bracerLevel < 0)
                        return false;
                }
            }
            return bracerFound && bracerLevel == 0;
        }
        SetTypeEnum setType;
        public List<SetTypeEnum> SetTypeItems { get { return Tools.GetNames<SetTypeEnum>(); } }
        public SetTypeEnum SetType 
        {
            get { return this.responseData.SetType; }
            set
            {
                if (this.responseData.SetType == value)
                    return;
                this.responseData.SetType = value;

                // For a non-absolute set type, a zero plain value is replaced by the first nonzero
                // of the range default, minimum and maximum. Example: default 0, min 0, max 200
                // gives 200. Expressions are never replaced.
                if (this.responseData.SetType != SetTypeEnum.SET_ABSOLUTE && Tools.IsStringValueZero(this.StringValue) && !useExpression)
                {
                    if (range.Default != 0)
                        this.Value = range.Default;
                    else if (range.Min != 0)
                        this.Value = range.Min;
                    else
                        this.Value = range.Max;
                }

                NotifyOfPropertyChange(() => this.SetType);
                NotifyOfPropertyChange(() => this.ValueText);
            }
        }

        /// <summary>
        /// Capability range for this response; bindings read the Range property, which hides it
        /// while an expression is used.
        /// </summary>
        public Range range;
        public Range Range
        {
            get
            {
                if (this.useExpression)
                    return this.missingOrInvalidRange;
                else
                    return this.range;
            }
        }

        public bool RequiresUnitConversion
        {
            // True for the four responses that need some unit conversion: Nibp diastole and
            // systole, the capnometer reading and ICP. The three properties below split them by
            // kind.
            get { return this.Id == AllResponsesEnum.NibpDiastole || this.Id == AllResponsesEnum.NibpSystole || this.Id == AllResponsesEnum.CapnometerMeasured || this.Id == AllResponsesEnum.ICP; }
        }
        public bool RequiresTempUnitConversion
        {
            get { return this.Id == AllResponsesEnum.NibpDiastole || this.Id == AllResponsesEnum.NibpSystole; }
        }
        public bool RequiresCapnometerUnitConversion
        {
            get { return this.Id == AllResponsesEnum.CapnometerMeasured; }
        }
        public bool RequiresICPUnitConversion
        {
            get { return this.Id == AllResponsesEnum.ICP; }
        }

        public override string ValueText
        {
            get 
            {
                string prefix = "";
                // Example: a non-absolute set type adds its translated name and a space in front.
                // Expressions are then shown as stored text, and numbers via the Value conversion.
                if (this.SetType != SetTypeEnum.SET_ABSOLUTE)
                {
                    prefix = Localization.TranslateEnum(this.SetType) + " ";
                }
                
                if (this.useExpression)
                    return prefix + this.StringValue;
                else
                    return prefix + this.Value.ToString();
            }
        }

        public override string StringValue
        {
            get 
            { 
                return this.responseData.NewValue;
            }
            set 
            {
                // The expression flag is re-evaluated and the notification raised even when the
                // text is unchanged.
                if (this.responseData.NewValue != value)
                {
                    this.responseData.NewValue = value;
                }
                this.UseExpression = IsValidExpression(value);
                NotifyOfPropertyChange(() => this.StringValue); 
            }
        }

        public override bool HasNumericComparison
        {
            get { return true; }
        }

        public override bool HasStringComparison
        {
            get { return false; }
        }

        public double Value 
        {
            get
            {
                // Converts the stored string from the unified format on every read; nothing
                // numeric is cached.
                return Tools.FromUnifiedFormat(this.StringValue); 
            }
            set
            {
                this.StringValue = Tools.ToUnifiedFormat(value);

                NotifyOfPropertyChange(() => this.Value);
                NotifyOfPropertyChange(() => this.ValueText);
            }
        }
    }
}
