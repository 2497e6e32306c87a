/*
 * Shows the INN2O sign, backed by the InN2O response, with base behaviour only; Clone makes a new
 * instance from Signs.Clone().
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class INN2OVitalSignViewModel : PrimaryVitalSignViewModel
    {
        public INN2OVitalSignViewModel(SingleValueResponses signs) : base("INN2O", AllResponsesEnum.InN2O, signs) { }
        public override VitalSignBaseViewModel Clone()
        {
            return new INN2OVitalSignViewModel(this.Signs.Clone());
        }
    }
}
