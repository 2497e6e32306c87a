/*
 * Shows the PH sign from the fPH response using only base behaviour; Clone makes a new instance
 * over Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class PHVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public PHVitalSignViewModel(SingleValueResponses signs) : base("PH", AllResponsesEnum.fPH, signs) { }
        public override VitalSignBaseViewModel Clone()
        {
            return new PHVitalSignViewModel(this.Signs.Clone());
        }
    }
}
