/*
 * Shows the TOF sign, backed by the TOFC response, through the primary base; Clone rebuilds from
 * Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class TOFVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public TOFVitalSignViewModel(SingleValueResponses signs) : base("TOF", AllResponsesEnum.TOFC, signs) { }

        public override VitalSignBaseViewModel Clone()
        {
            return new TOFVitalSignViewModel(this.Signs.Clone());
        }
    }

}
