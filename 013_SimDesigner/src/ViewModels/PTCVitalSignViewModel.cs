/*
 * Shows the PTC sign, backed by the TCE response, through the primary base; Clone rebuilds from
 * Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class PTCVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public PTCVitalSignViewModel(SingleValueResponses signs) : base("PTC", AllResponsesEnum.TCE, signs) { }

        public override VitalSignBaseViewModel Clone()
        {
            return new PTCVitalSignViewModel(this.Signs.Clone());
        }
    }
}
