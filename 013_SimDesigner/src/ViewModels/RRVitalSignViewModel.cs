/*
 * Shows the RR sign from the RR response with base behaviour only; Clone makes a new instance over
 * Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class RRVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public RRVitalSignViewModel(SingleValueResponses signs) : base("RR", AllResponsesEnum.RR, signs) { }

        public override VitalSignBaseViewModel Clone()
        {
            return new RRVitalSignViewModel(this.Signs.Clone());
        }
    }
}
