/*
 * Adds a second, flatline response to a primary vital sign. The constructor wraps flatlineId,
 * registers it and syncs it with the shared delay, and HasChanges counts any non-null flatline
 * value as a change.
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public abstract class FlatlineVitalSignViewModel : PrimaryVitalSignViewModel
    {
        private SingleValueResponse flat;

        public FlatlineVitalSignViewModel(string id, AllResponsesEnum responseId, AllResponsesEnum flatlineId, SingleValueResponses signs)
            : base(id, responseId, signs)
        {
            flat = new SingleValueResponse(signs, flatlineId, true);
            Register(flat);
            Delay.SynchronizeWith(flat);
        }

        public override bool HasChanges
        {
            get { return PrimaryResponse.VitalSignChange || FlatlineResponse.Value != null; }
        }

        public SingleValueResponse FlatlineResponse { get { return flat; } }
    }
}
