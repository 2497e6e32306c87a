/*
 * Serves as the base for vital signs driven by one response. The constructor wraps responseId from
 * the shared response set, registers it, attaches a delay to it and subscribes to
 * OnResponsesChanged. ValueText defaults to the response's own text.
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public abstract class PrimaryVitalSignViewModel : VitalSignBaseViewModel
    {
        private SingleValueResponse sign;
        private SingleValueResponseDelay delay;

        public PrimaryVitalSignViewModel(string id, AllResponsesEnum responseId, SingleValueResponses signs)
            : base(id, signs)
        {
            sign = new SingleValueResponse(signs, responseId, false);
            Register(sign);
            delay = new SingleValueResponseDelay(sign);
            Signs.OnResponsesChanged += new System.EventHandler(Signs_OnResponsesChanged);
        }

        public SingleValueResponse PrimaryResponse { get { return sign; } }

        public SingleValueResponseDelay Delay { get { return delay; } }

        private void Signs_OnResponsesChanged(object sender, System.EventArgs e)
        {
            // Asks the existing response to refresh from the changed set. The delay's
            // self-assignment reruns its Value setter with the current value, and then Delay is
            // notified again.
            sign.OnChanged();
            delay.Value = delay.Value;
            NotifyOfPropertyChange(() => Delay);
        }

        public bool TransitionEnabled { get { return PrimaryResponse.IsTrend; } }

        public override void Changed()
        {
            PrimaryResponse.Closing();
            Delay.Closing();
            base.Changed();
            NotifyOfPropertyChange(() => Delay);
            NotifyOfPropertyChange(() => TransitionEnabled);
        }

        public override string ValueText { get { return PrimaryResponse.ValueText; } }
    }

}
