/*
 * Shows the INAGT sign, backed by the InAGT response, through the primary base; Clone makes a new
 * instance over Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class INAGTVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public INAGTVitalSignViewModel(SingleValueResponses signs) : base("INAGT", AllResponsesEnum.InAGT, signs) { }
        public override VitalSignBaseViewModel Clone()
        {
            return new INAGTVitalSignViewModel(this.Signs.Clone());
        }
    }
}
