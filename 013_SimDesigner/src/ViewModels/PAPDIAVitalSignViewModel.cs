/*
 * Displays the PAPDIA sign through the primary base, backed by the fPAPDIA response id; Clone
 * creates a fresh instance over Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class PAPDIAVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public PAPDIAVitalSignViewModel(SingleValueResponses signs) : base("PAPDIA", AllResponsesEnum.fPAPDIA, signs) { }

        public override VitalSignBaseViewModel Clone()
        {
            return new PAPDIAVitalSignViewModel(this.Signs.Clone());
        }
    }

}
