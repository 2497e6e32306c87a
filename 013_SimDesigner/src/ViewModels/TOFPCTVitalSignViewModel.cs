/*
 * Shows the TOFPCT sign from the TOFPCT response using base behaviour only; Clone builds a new
 * instance over Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class TOFPCTVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public TOFPCTVitalSignViewModel(SingleValueResponses signs) : base("TOFPCT", AllResponsesEnum.TOFPCT, signs) { }

        public override VitalSignBaseViewModel Clone()
        {
            return new TOFPCTVitalSignViewModel(this.Signs.Clone());
        }
    }
}
