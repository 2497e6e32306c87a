/*
 * Presents the ETN2O response through the primary vital sign base, which supplies editing, delay
 * and text; Clone builds a new instance from Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class ETN2OVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public ETN2OVitalSignViewModel(SingleValueResponses signs) : base("ETN2O", AllResponsesEnum.ETN2O, signs) { }
        public override VitalSignBaseViewModel Clone()
        {
            return new ETN2OVitalSignViewModel(this.Signs.Clone());
        }
    }

}
