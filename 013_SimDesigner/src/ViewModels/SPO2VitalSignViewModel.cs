/*
 * Shows the SPO2 sign, backed by the SpO2 response, through the primary base; Clone rebuilds from
 * Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class SPO2VitalSignViewModel : PrimaryVitalSignViewModel
    {
        public SPO2VitalSignViewModel(SingleValueResponses signs) : base("SPO2", AllResponsesEnum.SpO2, signs) { }

        public override VitalSignBaseViewModel Clone()
        {
            return new SPO2VitalSignViewModel(this.Signs.Clone());
        }
    }
}
