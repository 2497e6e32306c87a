/*
 * Displays the PAPSYS sign with a flatline option: fPAPSYS is the primary response and fPAPMEAN is
 * the flatline response. Clone rebuilds over Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class PAPSYSVitalSignViewModel : FlatlineVitalSignViewModel
    {
        public PAPSYSVitalSignViewModel(SingleValueResponses signs) : base("PAPSYS", AllResponsesEnum.fPAPSYS, AllResponsesEnum.fPAPMEAN, signs) { }

        public override VitalSignBaseViewModel Clone()
        {
            return new PAPSYSVitalSignViewModel(this.Signs.Clone());
        }
    }

}
