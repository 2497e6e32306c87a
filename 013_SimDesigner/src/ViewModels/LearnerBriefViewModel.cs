/*
 * Edits the learner brief of a scenario patient: its text and the ShowAtStart and
 * AvailableAtSimulation flags. Each property reads and writes the patient directly and raises a
 * change notification only when a value actually changes. After an undo or redo ends, all three
 * properties are re-announced so the view rereads the patient.
 */
namespace SimDesigner.ViewModels
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Zalrevel.ScenarioFileLib;
    using SimDesigner.ApplicationEvents;
    using SimDesigner.Resources;
    using SimDesigner.ViewModels;

    public class LearnerBriefViewModel : ViewModelBase, IEditViewable, IHandle<UndoRedoEndEvent>
    {
        private ScenarioPatient scenarioPatient;

        public LearnerBriefViewModel(ScenarioPatient scenarioPatient)
        {
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
            this.scenarioPatient = scenarioPatient;
        }

        public bool ShowAtStart
        {
            get
            {
                return this.scenarioPatient.ShowAtStart;
            }
            set
            {
                // An unchanged value returns early, so setting the same flag raises no
                // notification.
                if (this.scenarioPatient.ShowAtStart == value)
                {
                    return;
                }
                this.scenarioPatient.ShowAtStart = value;
                this.NotifyOfPropertyChange(() => ShowAtStart);
            }
        }

        public bool AvailableAtSimulation
        {
            get
            {
                return this.scenarioPatient.AvailableAtSimulation;
            }
            set
            {
                if (this.scenarioPatient.AvailableAtSimulation == value)
                {
                    return;
                }
                this.scenarioPatient.AvailableAtSimulation = value;
                this.NotifyOfPropertyChange(() => AvailableAtSimulation);
            }
        }

        public bool IsOkEnabled => true;

        public bool IsValid => true;

        public void Clear()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The source must be a LearnerBriefViewModel; any other type leaves vm null and the first
        /// property access throws.
        /// </summary>
        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            var vm = source as LearnerBriefViewModel;

            this.Text = vm.Text;
            this.AvailableAtSimulation = vm.AvailableAtSimulation;
            this.ShowAtStart = vm.ShowAtStart;
        }

        /// <summary>
        /// Undo or redo may change the patient without passing through these setters, so every
        /// bound property is re-announced.
        /// </summary>
        public Task HandleAsync(UndoRedoEndEvent e, CancellationToken cancellationToken)
        {
            this.NotifyOfPropertyChange(() => this.Text);
            this.NotifyOfPropertyChange(() => this.AvailableAtSimulation);
            this.NotifyOfPropertyChange(() => this.ShowAtStart);
            return Task.CompletedTask;
        }

        public IEditViewable Clone()
        {
            // The new view model wraps the patient's clone, so edits on it go to the clone and not
            // to this view model's patient.
            return new LearnerBriefViewModel((ScenarioPatient)scenarioPatient.Clone());
        }

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        public bool IsEditable => true;

        public string Text
        {
            get
            {
                // Returns null when the patient has no learner brief yet.
                return this.scenarioPatient.LearnerBrief?.PrimitiveValue;
            }
            set
            {
                if (scenarioPatient.LearnerBrief == null)
                {
                    // The brief is created on first write with an empty default text, so the value
                    // can then be stored in it.
                    scenarioPatient.LearnerBrief = Localization.CreateDefaultTranslatableStringType("");
                }
                scenarioPatient.LearnerBrief.PrimitiveValue = value;
                this.NotifyOfPropertyChange(() => Text);
            }
        }
    }
}
