/*
 * Binds the CVP value and its flatline response to the flatline vital sign base under the label
 * CVP; Clone builds a new instance over cloned signs.
 */
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    public class CVPVitalSignViewModel : FlatlineVitalSignViewModel
    {
        public CVPVitalSignViewModel(SingleValueResponses signs) : base("CVP", AllResponsesEnum.CVP, AllResponsesEnum.FLATLINE_CVP, signs)
        {
        }

        public override VitalSignBaseViewModel Clone()
        {
            return new CVPVitalSignViewModel(Signs.Clone());
        }
    }
}
