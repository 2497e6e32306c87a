/*
 * Wraps a scenario SingleValueResponseType as a view-model row. The base class reads and writes
 * the trend duration, the trend curve and the string value straight through to the wrapped data,
 * and raises change notifications as it does. ActionResponse is a variant that carries no value.
 * The constructor sets the display name, unit and capability flags once, from the manikin
 * capabilities. The static IndexOf and Remove find a response in a scenario collection by matching
 * its Id through EqualsResponse.
 */
using System;
using System.Windows;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// A response with no value of its own: it clears the stored value when built, shows empty
    /// value text and offers neither numeric nor string comparison.
    /// </summary>
    public class ActionResponse : AdditionalSymptomResponseBase
    {
        public ActionResponse(ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, DeleteResponseDelegate delete)
            : base(manikinName, responseData,displayName,delete)
        {
            // This overwrites whatever NewValue the passed data held, so any earlier value is lost
            // as soon as the row is created.
            responseData.NewValue = "";
        }
        public override string ValueText
        {
            get { return ""; }
        }
        public override bool HasNumericComparison
        {
            get { return false; }
        }
        public override bool HasStringComparison
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Rows sort by display name through CompareTo, and a row matches scenario data by response Id
    /// only.
    /// </summary>
    public abstract class AdditionalSymptomResponseBase : ResponseBase, IComparable<AdditionalSymptomResponseBase>
    {

        protected SingleValueResponseType responseData;
        public abstract bool HasNumericComparison { get; }
        public abstract bool HasStringComparison { get; }

        bool isEditingTransition = false;
        bool canBeSetRelative, hasMapping;
        string displayName, unit;

        bool isEditing;

        public AdditionalSymptomResponseBase(ManikinNameEnum manikinName, SingleValueResponseType responseData, string displayName, DeleteResponseDelegate delete)
            : base(responseData, delete)
        {
          
            this.responseData = responseData;
            Id = responseData.IdEnum();
            this.displayName = displayName;
            // When the manikin lacks the feature, the row stays listed but its name gets the
            // not-supported postfix, which also changes where it sorts in CompareTo.
            if (!Globals.ManikinCapabilities.HasFeature(responseData.IdEnum(), manikinName))
            {
                this.displayName += Resources.Application.NOT_SUPPORTED_POSTFIX;
            }
            unit = Localization.TranslateResponseUnit(Id);
			// Heart-rate BPM shows no unit, which overrides the translated one.
			if (Id == AllResponsesEnum.ZalrevelResponseSimulation_CardiacRhythm_BPM)
			{
                unit = "";
            }

            // Fills canBeSetRelative and hasMapping from the capabilities data for this Id and
            // manikin.
            Globals.ManikinCapabilities.GetDataType(Id, manikinName, out canBeSetRelative, out hasMapping);
        }

        public int CompareTo(AdditionalSymptomResponseBase other)
        {
            // Orders rows by the display name, including any not-supported postfix, using
            // String.Compare's culture-sensitive ordering.
            return String.Compare(DisplayName, other.DisplayName);
        }


        bool IsEditingTransition
        {
            get
            {
                return isEditingTransition;
            }
            set
            {
                if (isEditingTransition == value)
                    return;
                isEditingTransition = value;
            }
        }
        /// <summary>
        /// Reads true while a transition is being edited, even before a duration above 0 is stored;
        /// with no data it is always false.
        /// </summary>
        public override bool IsTrend
        {
            get
            {
                if (responseData == null) return false;
                return (responseData.SetDuration_Seconds > 0 || IsEditingTransition);
            }
            set
            {
                if (responseData == null) return;
                // Setting true stores a default 60-second duration. Setting false stores 0 and
                // clears the editing flag, so IsTrend then reads false.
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
        public override uint TrendDuration
        {
            get
            {
                if (responseData == null) return 0;
                return responseData.SetDuration_Seconds;
            }
            // Both notifications fire even when the value is unchanged or there is no data,
            // because IsTrend depends on the duration.
            set
            {
                if (responseData != null)
                {
                    if (responseData.SetDuration_Seconds != value)
                    {
                        responseData.SetDuration_Seconds = value;
                    }
                }
                NotifyOfPropertyChange(() => TrendDuration);
                NotifyOfPropertyChange(() => IsTrend);
            }

        }
       
        public override TrendCurveEnum TrendCurve
        {
            get
            {
                // With no data the curve reads as LINEAR.
                if (responseData == null) return TrendCurveEnum.LINEAR;
                return responseData.SetDurationCurveType;
            }

            set
            {
                if (responseData != null)
                {
                    if (responseData.SetDurationCurveType != value)
                    {
                        responseData.SetDurationCurveType = value;
                    }
                }
                NotifyOfPropertyChange(() => TrendCurve);
            }
        }

        public virtual string StringValue
        {
            get { return responseData.NewValue; }
            // Writes NewValue directly, and the notification fires on every set, whether or not
            // the value changed.
            set
            {
                if (responseData.NewValue != value)
                {
                    responseData.NewValue = value;
                   
                }

                NotifyOfPropertyChange(() => StringValue);

            }
        }

       
        public virtual bool IsScenarioCtgPreset
        {
            get; set;
        }



        public AllResponsesEnum Id { get; private set; }


        /// <summary>
        /// Matching is by Id alone, so any SingleValueResponseType with the same Id counts as equal
        /// whatever its value; other response types never match.
        /// </summary>
        public override bool EqualsResponse(IResponseType response)
        {
            var thisResponse = response as SingleValueResponseType;
            if (thisResponse == null) return false;

            return Id == thisResponse.IdEnum();
        }

        /// <summary>
        /// Scans the collection in order and returns the zero-based position of the first item the
        /// response considers equal. It returns -1 when either argument is null or nothing matches.
        /// Items that are not IResponseType reach EqualsResponse as null.
        /// </summary>
        public static int IndexOf<R, B>(Zalrevel.ScenarioFile.XmlObjectCollection<R> col, B response) where R : LiquidTechnologies.Runtime.XmlObjectBase, new() where B : IResponseBase
        {
            if (col == null || response == null) return -1;
            int currIndex = 0;
            foreach (var curr in col)
            {
                if (response.EqualsResponse(curr as IResponseType))
                {
                    return currIndex;
                }
                currIndex++;
            }


            return -1;
        }
        /// <summary>
        /// Removes only the first matching item and reports whether one was found; a null
        /// collection returns false.
        /// </summary>
        public static bool Remove<R, B>(Zalrevel.ScenarioFile.XmlObjectCollection<R> col, B response) where R : LiquidTechnologies.Runtime.XmlObjectBase, new() where B : IResponseBase
        {
            if (col == null) return false;

            int foundIndex = -1;
            int currIndex = 0;

            foreach (var curr in col)
            {
                if (response.EqualsResponse(curr as IResponseType))
                {
                    foundIndex = currIndex;
                    break;
                }
                currIndex++;
            }

            if (foundIndex < 0) return false;
            col.RemoveAt(foundIndex);
            return true;
        }


        public override string DisplayName
        {
            get { return displayName; }
        }
        public override string Unit
        {
            get { return unit; }
        }

        /// <summary>
        /// Notifies on every set, even when the value is unchanged.
        /// </summary>
        public override bool IsEditing
        {
            get
            {
                return isEditing;
            }
            set
            {
                isEditing = value;
                NotifyOfPropertyChange(() => IsEditing);
            }
        }
    }
}
