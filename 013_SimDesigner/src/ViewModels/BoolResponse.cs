/*
 * Wraps a single-value response whose value is stored as the text "true" or "false" and exposes it
 * as a bool. Unparsable stored text is replaced with "true"; a timing-event-start response created
 * from the UI is forced on, and a prolonged-decel response on the GoodBaby manikin is forced off.
 * Those two kinds cannot be edited.
 */
using Caliburn.Micro;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.Resources;
using System;

namespace SimDesigner.ViewModels
{
    public class BoolResponse : AdditionalSymptomResponseBase
    {
        public BoolResponse(
            ManikinNameEnum manikinName,
            string displayName,
            SingleValueResponseType responseData,
            DeleteResponseDelegate delete,
            bool createFromUI)
            : base(manikinName, responseData, displayName, delete)
        {
            bool pbool;
            // Anything Boolean.TryParse rejects, including null or empty text, becomes "true";
            // parsed text such as "False" is kept as it is.
            if (!Boolean.TryParse(this.responseData.NewValue, out pbool))
            {
                this.responseData.NewValue = true.ToString().ToLower();
            }

            IsOnOnlyResponse = responseData.IdEnum() == AllResponsesEnum.ZalrevelResponseTimingEventStart;
            IsOffOnlyResponse = responseData.IdEnum() == AllResponsesEnum.DelayerEnableProlongedDecel && manikinName == ManikinNameEnum.GoodBaby;
            // Forced values apply only to new responses from the UI; values loaded from a file
            // keep what they hold.
            if (IsOnOnlyResponse && createFromUI)
            {
                this.responseData.NewValue = true.ToString().ToLower();
            }
            if (IsOffOnlyResponse && createFromUI)
            {
                this.responseData.NewValue = false.ToString().ToLower();
            }
            CanEditBoolResponse = !IsOffOnlyResponse && !IsOnOnlyResponse;
        }

        public override string ValueText
        {
            get
            {
                // Produces the resource key "Response_TRUE" or "Response_FALSE" for translation.
                return Localization.Translate("Response_" + Value.ToString().ToUpper());
            }
        }

        public override bool HasNumericComparison
        {
            get
            {
                return false;
            }
        }

        public override bool HasStringComparison
        {
            get
            {
                return false;
            }
        }

        public bool Value
        {
            get
            {
                // Empty text reads as true, matching the constructor's default.
                if (String.IsNullOrEmpty(StringValue))
                {
                    return true;
                }
                return Boolean.Parse(StringValue);
            }
            set
            {
                // Stored in lower case, and ValueText is notified as well since it depends on this
                // value.
                StringValue = value.ToString().ToLower();
                NotifyOfPropertyChange(() => Value);
                NotifyOfPropertyChange(() => ValueText);
            }
        }

        public bool IsOnOnlyResponse { get; private set; }

        public bool IsOffOnlyResponse { get; private set; }

        public bool CanEditBoolResponse { get; private set; }
    }
}
