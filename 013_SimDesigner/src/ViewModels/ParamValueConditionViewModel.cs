/*
 * Edits a condition that compares one parameter value (a vital sign or an additional symptom)
 * against a string value using an operator. The constructor resolves IdToTest to a response object
 * from the ResponseFactory lists. If it finds none, it creates a response for that id or falls
 * back to the first vital sign. It then syncs StringValue in whichever direction has data. The
 * pick list shows vital signs alone or vital signs plus symptoms, depending on
 * IncludeAdditionalSymptoms. Rebuilding that list swaps paramValue for the matching list instance,
 * and GetAnyCondition copies the selected id and value back before the base class builds the
 * stored condition.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using SimDesigner.DataModels;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    // extra class for AllResponsesEnum because there are different names for the items in the ParamValueDialog and the item-tooltip
    public class ParamValue
    {
        AllResponsesEnum id;
        public ParamValue(AllResponsesEnum id)
        {
           this.id = id;
        }

        public AllResponsesEnum Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Lists and tooltips that call ToString show the translated enum name rather than the
        /// identifier.
        /// </summary>
        public override string ToString()
        {
            return Localization.TranslateEnum(id);
        }



    }

    public class ParamValueConditionViewModel : SingleValueConditionViewModel
    {
        /// <summary>
        /// Created once and only cleared and refilled, so views bound to it keep the same
        /// collection instance.
        /// </summary>
        private ObservableCollection<AdditionalSymptomResponseBase> paramValueItems = new ObservableCollection<AdditionalSymptomResponseBase>();
        private AdditionalSymptomResponseBase paramValue;  // the parameter under observance

        private bool includeAdditionalSymptoms;
        /// <summary>
        /// Reference lists loaded by SetupParamValueItems; the constructor clears them at its end,
        /// and later rebuilds reload them, which produces fresh response objects.
        /// </summary>
        private List<AdditionalSymptomResponseBase> vitalSigns, vitalSignsAndAdditionalSymptoms;

        public ParamValueConditionViewModel(ConditionColumn container, AnyConditionType anyCondition)
            : base(container, anyCondition)
        {
            includeAdditionalSymptoms = false;

            SetupParamValueItems();

            try
            {
                // Any exception in this block is caught below, leaving paramValue as it was found
                // so the fallback after the block can handle a null.
                AllResponsesEnum selection = Enumerations.AllResponsesEnumFromString(IdToTest);
                // see if this is one of the pre-existing enum-based exam values
                foreach (AdditionalSymptomResponseBase exam in vitalSignsAndAdditionalSymptoms)
                {
                    if (exam.Id == selection)
                    {
                        paramValue = exam;
                        break;
                    }
                }
                // not found, so create a "fake" exam which may contain different values than the default
                if (paramValue == null)
                {
                    // An id that is not in the lists is wrapped in a SingleValueResponseType so
                    // that ResponseFactory can build a response object for it.
                    SingleValueResponseType tempExam = new SingleValueResponseType();
                    tempExam.Id = Enumerations.AllResponsesEnumToString(selection);

                    paramValue = ResponseFactory.CreateResponse(Container.Scenario, tempExam);
                }

                // verify that we select the right check-box
                if (ResponseFactory.IsAdditionalSymptomResponse(selection))
                {
                    includeAdditionalSymptoms = true;
                }
            }
            catch (Exception )
            {
            }

            if (paramValue == null)
            {
                // internal logix problem is not found, default to the first valid exam in our list
                includeAdditionalSymptoms = false;
                // Uses the first vital sign after sorting; this requires the vital sign list to be
                // non-empty.
                paramValue = vitalSigns[0];
            }


            // copy over sent string value
            // or synchronize with inverse scenario
            if (StringValue.Length == 0)
            {
                StringValue = paramValue.StringValue;
            }
            else
            {
                paramValue.StringValue = StringValue;
            }

            // Update the list to contain all known values


            UpdateParamValueItems();

            // now that UpdateParamValueItems() is done, we can release this as we'll uses paramValueItems from now on
            vitalSigns = null;
            // With both lists null, the next UpdateParamValueItems call reloads them through
            // SetupParamValueItems.
            vitalSignsAndAdditionalSymptoms = null;
        }

        public override AnyConditionType GetAnyCondition()
        {
            // These copies must come before the base call, because edits made to paramValue reach
            // the built condition only through this step.
            this.IdToTest = paramValue.Id.AllResponsesEnumToString();

            this.StringValue = paramValue.StringValue;

            return base.GetAnyCondition();
        }

        public override string DefaultDescription
        {
            get { return Localization.TranslateEventId(IdPrefix.ZalrevelEventSpecial + SpecialEventId.ParameterLimits.ToString()); }
        }


        public override string FullDescription
        {
            get
            {
                // The four branches are tried in order. Temperature, capnometer and ICP values are
                // converted from their stored form and get the localized name of the configured
                // unit (or CO2UnitText). Other parameters append their own Unit only when it is
                // not blank.
                string paramText = ParamValue.ValueText;
                if (RequiresTempUnitConversion)
                {
                    paramText = Tools.TemperatureStorageToPresentation(paramText);
                    paramText += " " + Localization.TranslateEnum(Globals.SettingsManager.Settings.TemperatureUnit);
                }
                else if (RequiresCapnometerUnitConversion)
                {
                    paramText = CO2Helper.storageToPresentation(paramText);
                    paramText += " " + CO2Helper.CO2UnitText;
                }
                else if (RequiresICPUnitConversion)
                {
                    paramText = Tools.ICPStorageToPresentation(paramText);
                    paramText += " " + Localization.TranslateEnum(Globals.SettingsManager.Settings.ICPUnit);
                }
                else if (!String.IsNullOrWhiteSpace(ParamValue.Unit))
                {
                    paramText += " " + ParamValue.Unit;
                }

                string combined = String.Format(Resources.Application.Text_1_MustBe_2_3, ParamValue.DisplayName, Localization.TranslateEnum(TestOperator), paramText);

                string eventConditionDescription = base.FullDescription;
                if (!String.IsNullOrWhiteSpace(eventConditionDescription))
                {
                    combined += "; " + eventConditionDescription;
                }

                if (IsTrueForXSeconds)
                {
                    combined += "; " + String.Format(Resources.Application.EventValueConditionViewModel_IsTrueFor_1_InThisState, Tools.SecondsToMinutes(MustBeTrueFor_Seconds, true));
                }

                return combined;
            }
        }

        public bool HasNumericComparison
        {
            get
            {
                if (paramValue == null)
                    return false;
                return paramValue.HasNumericComparison;
            }
        }
        public bool HasStringComparison
        {
            get
            {
                if (paramValue == null)
                    return false;
                return paramValue.HasStringComparison;
            }
        }

        /// <summary>
        /// The same two operators are offered for every parameter; UpdateParameterValue also resets
        /// any other operator to EQUAL when the parameter has no numeric comparison.
        /// </summary>
        public List<ConditionOperatorEnum> TestOperatorChoiceItems
        {
            get
            {
                // from ParamValue
                return new List<ConditionOperatorEnum>
                {
                    ConditionOperatorEnum.EQUAL, 
                    ConditionOperatorEnum.NOT_EQUAL 
                };
            }
        }

        /// <summary>
        /// True exactly when one of the three specific checks below is true.
        /// </summary>
        public bool RequiresUnitConversion
        {
            get
            {
                return ((int)(ParamValue.Id) == 239 ||  // temp
                        (int)(ParamValue.Id) == 236 ||  // skin-temp
                         (int)(ParamValue.Id) == 129 ||   // capno
                         (int)(ParamValue.Id) == 158); // ICP
            }
        }
        public bool RequiresTempUnitConversion
        {
            get
            {
                return ((int)(ParamValue.Id) == 239 ||  // temp
                         (int)(ParamValue.Id) == 236);   // skin-temp
            }
        }
        public bool RequiresCapnometerUnitConversion
        {
            get
            {
                return ((int)(ParamValue.Id) == 129);   // capno
            }
        }
        public bool RequiresICPUnitConversion
        {
            get
            {
                return ((int)(ParamValue.Id) == 158);   // ICP
            }
        }

        public AdditionalSymptomResponseBase ParamValue
        {
            get { return paramValue; }
            set
            {
                // Null is ignored, and the comparison is by reference, so a different object with
                // the same id still counts as a change.
                if (value == paramValue || value == null) return;

                paramValue = value;

                UpdateParameterValue();
            }
        }

        private void UpdateParameterValue()
        {
            // Removing the handler before adding it keeps at most one subscription on the current
            // paramValue when this runs repeatedly for the same object.
            paramValue.PropertyChanged -= paramValue_PropertyChanged;
            paramValue.PropertyChanged += paramValue_PropertyChanged;

            if (!paramValue.HasNumericComparison && (TestOperator != ConditionOperatorEnum.EQUAL && TestOperator != ConditionOperatorEnum.NOT_EQUAL))
            {
                // ensure that we reset the operator automatically
                TestOperator = ConditionOperatorEnum.EQUAL;
            }

            // All properties that depend on the selected parameter are refreshed together,
            // including the unit flags that FullDescription uses.
            NotifyOfPropertyChange(() => ParamValue);
            NotifyOfPropertyChange(() => EnableIncludeAdditionalSymptoms);
            NotifyOfPropertyChange(() => HasNumericComparison);
            NotifyOfPropertyChange(() => HasStringComparison);

            NotifyOfPropertyChange(() => RequiresUnitConversion);
            NotifyOfPropertyChange(() => RequiresTempUnitConversion);
            NotifyOfPropertyChange(() => RequiresCapnometerUnitConversion);
            NotifyOfPropertyChange(() => RequiresICPUnitConversion);
        }

        void paramValue_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on the selected response, such as its StringValue, refreshes the
            // description.
            NotifyOfPropertyChange(() => FullDescription);
        }

        public bool IncludeAdditionalSymptoms
        {
            get { return includeAdditionalSymptoms; }
            set
            {
                if (value == includeAdditionalSymptoms) return;

                includeAdditionalSymptoms = value;
                // The rebuild can set includeAdditionalSymptoms back to true when a symptom is
                // selected, so the notification below reports the resulting value.
                UpdateParamValueItems();

                NotifyOfPropertyChange(() => IncludeAdditionalSymptoms);
            }
        }



        private void SetupParamValueItems()
        {
            // Vital signs are sorted on their own so that the list without symptoms is ordered
            // too; the combined list is sorted again after the symptoms are appended.
            if (vitalSignsAndAdditionalSymptoms == null)
            {
                // setup the reference list only once
                List<AdditionalSymptomResponseBase> symptoms;
                ResponseFactory.GetParamValueList(Container.Scenario, out vitalSigns, out symptoms);
                vitalSigns.Sort();

                vitalSignsAndAdditionalSymptoms = new List<AdditionalSymptomResponseBase>();
                vitalSignsAndAdditionalSymptoms.AddRange(vitalSigns);
                vitalSignsAndAdditionalSymptoms.AddRange(symptoms);
                vitalSignsAndAdditionalSymptoms.Sort();
            }
        }

        private void UpdateParamValueItems()
        {
            // used also when deserializing
            AllResponsesEnum selection = ParamValue.Id;

            // The field is set directly, without a notification. A selected symptom therefore
            // keeps the symptom list visible even when the user tries to turn it off.
            if (ResponseFactory.IsAdditionalSymptomResponse(selection))
                includeAdditionalSymptoms = true;

            // setup the items for the selection
            paramValueItems.Clear();

            if (vitalSigns == null || vitalSignsAndAdditionalSymptoms == null)
            {
                // ensure that this method can be called prior to SetupParamValueItems()
                SetupParamValueItems();
            }
            List<AdditionalSymptomResponseBase> source = includeAdditionalSymptoms ? vitalSignsAndAdditionalSymptoms : vitalSigns;

            // ensure that we display the correct unit in the description
            foreach (AdditionalSymptomResponseBase exam in source)
            {
                if (exam.Id == selection)
                {
                    // If no item matches, for example with a response created in the constructor,
                    // paramValue stays the unlisted object.
                    if (exam != paramValue) exam.StringValue = paramValue.StringValue;
                    paramValue = exam;  // this because comparison is reference based and not equality based
                }

                paramValueItems.Add(exam);
            }

            // update the bindings
            UpdateParameterValue();
            NotifyOfPropertyChange(() => ParamValueItems);
        }

        /// <summary>
        /// The toggle is disabled while a symptom is selected, because unchecking it could not
        /// remove the selected item from the list.
        /// </summary>
        public bool EnableIncludeAdditionalSymptoms
        {
            get
            {
                if (paramValue == null)
                    return true;
                return !ResponseFactory.IsAdditionalSymptomResponse(paramValue.Id);
            }
        }
        public ObservableCollection<AdditionalSymptomResponseBase> ParamValueItems
        {
            get
            {
                return paramValueItems;
            }
        }


        /// <summary>
        /// Fixed at 1 to match the lower bound of MustBeTrueFor_Seconds; assignments are ignored.
        /// </summary>
        public int Minimum
        {
            get
            {
                return 1;
            }

            set
            {

            }
        }

        public bool IsTrueForXSeconds
        {
            // Zero means off; these two properties work on SingleValueCondition in the same way as
            // the expression condition's pair.
            get { return SingleValueCondition.MustBeTrueFor_Seconds != 0; }
            set
            {
                if (value)
                {
                    // The value is unsigned, so this fires only at zero, and any existing nonzero
                    // duration is kept.
                    if (SingleValueCondition.MustBeTrueFor_Seconds <= 0)
                    {
                        SingleValueCondition.MustBeTrueFor_Seconds = 1;
                        NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
                    }
                }
                else if (SingleValueCondition.MustBeTrueFor_Seconds > 0)
                {
                    SingleValueCondition.MustBeTrueFor_Seconds = 0;
                    NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
                }
                NotifyOfPropertyChange(() => IsTrueForXSeconds);
            }
        }
        public uint MustBeTrueFor_Seconds
        {
            get { return SingleValueCondition.MustBeTrueFor_Seconds; }
            set
            {
                // Assigning 0 while the value is already 0 returns before the validation, so no
                // exception is thrown in that case.
                if (SingleValueCondition.MustBeTrueFor_Seconds == value) return;

                if (value < 1)
                {
                    throw new ValidationException(Resources.Application.Validation_ValueMustBeOneOrLarger);
                }

                SingleValueCondition.MustBeTrueFor_Seconds = value;

                NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
                // Going from 0 to a nonzero value flips IsTrueForXSeconds, so that binding is
                // refreshed too.
                NotifyOfPropertyChange(() => IsTrueForXSeconds);
            }
        }
    }
}
