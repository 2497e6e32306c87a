/*
 * Presents the ETO2 response using only the primary base behaviour, and Clone constructs a fresh
 * instance from Signs.Clone() so that its wiring runs again.
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class ETO2VitalSignViewModel : PrimaryVitalSignViewModel
    {
        public ETO2VitalSignViewModel(SingleValueResponses signs) : base("ETO2", AllResponsesEnum.ETO2, signs) { }
        public override VitalSignBaseViewModel Clone()
        {
            return new ETO2VitalSignViewModel(this.Signs.Clone());
        }
    }

}
