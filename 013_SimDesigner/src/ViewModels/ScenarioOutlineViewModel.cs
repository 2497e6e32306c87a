using Caliburn.Micro;
using SimDesigner.ApplicationEvents;
using System.Threading;
using System.Threading.Tasks;

namespace SimDesigner.ViewModels
{
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

/// <summary>
/// Class ScenarioOutlineViewModel. Used to edit the ShortDescription element of a scenario.
/// </summary>
public class ScenarioOutlineViewModel : ViewModelBase, IEditViewable, IHandle<UndoRedoEndEvent>
    {
		/// <summary>
		/// The scenario information
		/// </summary>
		private ScenarioInfo scenarioInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="ScenarioOutlineViewModel"/> class.
		/// </summary>
		/// <param name="scenarioInfo">The scenario information.</param>
		public ScenarioOutlineViewModel(ScenarioInfo scenarioInfo)
		{
            // The view model subscribes on construction, so Detach must be called to unsubscribe
            // it from the aggregator.
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
			this.scenarioInfo = scenarioInfo;
		}

        /// <summary>
        /// If this editing is valid.
        /// </summary>
        public bool IsOkEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Implements <see cref="IEditViewable.IsValid"/>. Always valid in ScenarioOutlineViewModel.
        /// </summary>
        /// <value><c>true</c> if valid, <c>false</c> otherwise.</value>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Implements <see cref="IEditViewable.Clear"/>. Not implemented;
        /// </summary>
        public void Clear()
        {
            throw new System.NotImplementedException();
        }

		/// <summary>
		/// Copy from <paramref name="source"/> object
		/// </summary>
		/// <param name="source">Source object.</param>
		public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            var s = source as ScenarioOutlineViewModel;
            // This throws if source is not a ScenarioOutlineViewModel.
            Text = s.Text;
        }

        public Task HandleAsync(UndoRedoEndEvent e, CancellationToken cancellationToken)
        {
            // After undo or redo the description may have changed under the view, so the binding
            // is refreshed.
            NotifyOfPropertyChange(() => Text);
            return Task.CompletedTask;
        }

        public IEditViewable Clone()
        {
            // The copy works on a clone of the scenario info, so edits to it do not touch the
            // scenario until copied back.
            return new ScenarioOutlineViewModel((ScenarioInfo)this.scenarioInfo.Clone());
        }

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        #region IEditViewable_needed_for_usercontrol_to_work


        /// <summary>
        /// Gets or sets Text
        /// </summary>
        /// <value> text.</value>
        public string Text
        {
            get
            {
                // A missing description reads as null, not as an empty string.
                if(scenarioInfo.ShortDescription == null)
                {
                    return null;
                }
                return scenarioInfo.ShortDescription.PrimitiveValue;
            }
            set
            {
                if(scenarioInfo.ShortDescription == null)
                {
                    // The description is created on first write, so setting Text always leaves a
                    // non-null ShortDescription.
                    scenarioInfo.ShortDescription = Localization.CreateDefaultTranslatableStringType("");
                }
                scenarioInfo.ShortDescription.PrimitiveValue = value;
                NotifyOfPropertyChange(() => Text);
            }
        }

        public bool IsEditable { get; } = true;
        #endregion // IEditViewable_needed_for_usercontrol_to_work

    }
}
