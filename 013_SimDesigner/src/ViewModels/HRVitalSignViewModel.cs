/*
 * Edits the HR sign, whose allowed range depends on the BasicRhythm and HR_Severity responses.
 * These are read through their own wrappers but are not registered. UpdateRange picks the range
 * from them and clamps the HR value into it. It runs at construction and whenever the response set
 * raises OnResponsesChanged, which rebuilds all the wrappers and the delay from Signs and then
 * calls Changed. Changed closes the response and the delay before the base handling runs.
 */
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class HRVitalSignViewModel : VitalSignBaseViewModel
    {
        private SingleValueResponse rhythm;
        private SingleValueResponse severity;
        private SingleValueResponse sign;
        protected SingleValueResponseDelay delay;

        public HRVitalSignViewModel(SingleValueResponses signs) : base("HR", signs)
        {
            rhythm = new SingleValueResponse(signs, AllResponsesEnum.BasicRhythm, true);
            severity = new SingleValueResponse(signs, AllResponsesEnum.HR_Severity, true);
            sign = new SingleValueResponse(signs, AllResponsesEnum.HR, false);
            Register(sign);
            delay = new SingleValueResponseDelay(sign);
            Signs.OnResponsesChanged += new System.EventHandler(Signs_OnResponsesChanged);
            UpdateRange();
        }

        /// <summary>
        /// The wrappers and the delay are recreated rather than refreshed, so Delay now returns a
        /// new object; the notifications let bindings pick it up.
        /// </summary>
        private void Signs_OnResponsesChanged(object sender, System.EventArgs e)
        {
            sign = new SingleValueResponse(Signs, AllResponsesEnum.HR, false);
            rhythm = new SingleValueResponse(Signs, AllResponsesEnum.BasicRhythm, true);
            severity = new SingleValueResponse(Signs, AllResponsesEnum.HR_Severity, true);
            delay = new SingleValueResponseDelay(sign);
            UpdateRange();
            NotifyOfPropertyChange(() => PrimaryResponse);
            NotifyOfPropertyChange(() => ValueText);
            NotifyOfPropertyChange(() => Delay);
            Changed();
        }

        public override void Changed()
        {
            PrimaryResponse.Closing();
            Delay.Closing();
            base.Changed();
            NotifyOfPropertyChange(() => Delay);
            NotifyOfPropertyChange(() => TransitionEnabled);
        }

        public SingleValueResponseDelay Delay { get { return delay; } }

        public bool TransitionEnabled { get { return PrimaryResponse.IsTrend; } }

        private void UpdateRange()
        {
            // Asystole with severity 3 allows 10 to 40, and any other severity pins the range to
            // 0. When no rhythm is set, only the minimum drops to 0, keeping the max, default and
            // decimals. Any other rhythm restores the response's own range.
            if (rhythm.Value == BasicRhythmEnumToString(BasicRhythmEnum.Asystole))
            {
                if (severity.DoubleValue == 3)
                {
                    sign.Range = new Range(10, 40, 10, 0);
                }
                else
                {
                    sign.Range = new Range(0, 0, 0, 0);
                }
            }
            else if (rhythm.Value == null)
            {
                sign.Range = new Range(0, sign.Range.Max, sign.Range.Default, sign.Range.Decimals);
            }
            else
            {
                sign.ResetRange();
            }
            // This clamps into the new range: Asystole at severity 1 turns an HR of 72 into 0. A
            // NaN value fails both tests and stays NaN.
            if (sign.DoubleValue >= sign.Range.Max)
            {
                sign.DoubleValue = sign.Range.Max;
            }
            if (sign.DoubleValue <= sign.Range.Min)
            {
                sign.DoubleValue = sign.Range.Min;
            }
        }

        public SingleValueResponse PrimaryResponse { get { return sign; } }

        public override string ValueText { get { return sign.ValueText; } }
        
        public override VitalSignBaseViewModel Clone()
        {
            return new HRVitalSignViewModel(this.Signs.Clone());
        }
    }
}
