/*
 * Binds the ETAGT response to the shared primary vital sign behaviour, and Clone rebuilds the same
 * kind of view model over Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class ETAGTVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public ETAGTVitalSignViewModel(SingleValueResponses signs) : base("ETAGT", AllResponsesEnum.ETAGT, signs) { }
        public override VitalSignBaseViewModel Clone()
        {
            return new ETAGTVitalSignViewModel(this.Signs.Clone());
        }
    }
}
