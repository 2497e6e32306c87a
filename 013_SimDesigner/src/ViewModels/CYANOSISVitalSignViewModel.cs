/*
 * Binds the CYANOSIS response to the primary vital sign base under the label CYANOSIS; Clone
 * builds a new instance over a cloned set of signs.
 */
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    public class CYANOSISVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public CYANOSISVitalSignViewModel(SingleValueResponses signs) : base("CYANOSIS", AllResponsesEnum.CYANOSIS, signs)
        {
        }

        public override VitalSignBaseViewModel Clone()
        {
            return new CYANOSISVitalSignViewModel(Signs.Clone());
        }
    }
}
