/*
 * Shows the INO2 sign, backed by the InO2 response, through the primary base; Clone rebuilds it
 * over Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class INO2VitalSignViewModel : PrimaryVitalSignViewModel
    {
        public INO2VitalSignViewModel(SingleValueResponses signs) : base("INO2", AllResponsesEnum.InO2, signs) { }
        public override VitalSignBaseViewModel Clone()
        {
            return new INO2VitalSignViewModel(this.Signs.Clone());
        }
    }
}
