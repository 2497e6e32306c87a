/*
 * Binds the CO response to the primary vital sign base under the label CO; Clone builds a new
 * instance over a cloned set of signs.
 */
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    public class COVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public COVitalSignViewModel(SingleValueResponses signs) : base("CO", AllResponsesEnum.CO, signs)
        {
        }

        public override VitalSignBaseViewModel Clone()
        {
            return new COVitalSignViewModel(Signs.Clone());
        }
    }
}
