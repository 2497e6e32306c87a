using System.Collections.ObjectModel;
using Caliburn.Micro;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
using System.Linq;

using Zalrevel.ScenarioFileLib;
    using static Zalrevel.ScenarioFileLib.Enumerations;
    using SimDesigner.ApplicationEvents;

	/// <summary>
	/// This class is used by the dependent windows application to show a list of all timers in use in the Scenario.
	/// </summary>
	public class TimerListViewModel : ViewModelBase, IEditViewable
	{
        #region Declarations
        /// <summary>
        /// Used to store the current scenario.
        /// </summary>
        private readonly Scenario scenario;
        /// <summary>
        /// A observable collection of all timers defined in the current scenario.
        /// </summary>
        private ObservableCollection<VariableDefinitionType> timers = new ObservableCollection<VariableDefinitionType>();
        #endregion // Declarations

        /// <summary>
        /// Contructor. 
        /// </summary>
        /// <param name="scenario"></param>
        public TimerListViewModel(Scenario scenario)
		{
            this.scenario = scenario;
            // The list is rebuilt each time the scenario's variables change. This handler is never
            // removed, so the scenario keeps this view model alive.
            this.scenario.UserDefinedVariablesChanged += Scenario_UserDefinedVariablesChanged;

			IsEditable = false;
            Globals.EventAggregator.SubscribeOnPublishedThread(this);

            // The list is filled before the CollectionChanged handler is attached, so that first
            // fill raises no IsListEmpty change.
            Wrap();

            Timers.CollectionChanged += (o, t) =>
            {
                NotifyOfPropertyChange(() => IsListEmpty);
            };
        }

        /// <summary>
        /// If this editing is valid.
        /// </summary>
        public bool IsOkEnabled
        {
            get { return true; }
        }
        /// <summary>
        /// Implements the UserDefinedVariablesChanged event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Scenario_UserDefinedVariablesChanged(object sender, Scenario.VariableDefinitionTypeEventArgs e)
        {
            Wrap();
            NotifyOfPropertyChange(() => Timers);
        }

        /// <summary>
        /// Creates items for the Timers collection from the timer variables of the scenario.
        /// </summary>
        private void Wrap()
        {
            // The same collection is cleared and refilled, so bindings to Timers keep working.
            timers.Clear();

            foreach (var v in scenario.UserDefinedVariables)
            {
                // Both Timer and FixTimer variables count as timers; other user variables are left
                // out.
                if (v.Type == VariableTypeEnum.TIMER_UP || v.Type == VariableTypeEnum.FixTimer)
                {
                    timers.Add(v);
                }
            }
        }

        /// <summary>
        /// Copy from <paramref name="Source"/> object
        /// </summary>
        /// <param name="Source">Source object.</param>
        public void CopyFrom(IEditViewable Source, bool nowrap = false)
		{
            throw new System.NotImplementedException();
        }

		/// <summary>
		/// Implements the IEditViewable.Clear interface. Not implemented.
		/// </summary>
        public void Clear()
		{
            throw new System.NotImplementedException();
        }

        public IEditViewable Clone()
        {
            throw new System.NotImplementedException();
        }

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Gets if this Textbox shows valid data. If this statement evaluates to false then text is 
        /// shown with background in red color. 
        /// </summary>
        public bool IsValid
		{
			get { return true; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is editable.
		/// </summary>
		/// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
		public bool IsEditable { get; set; }

		/// <summary>
		/// Gets the timer items.
		/// </summary>
		/// <value>The timers.</value>
		public ObservableCollection<VariableDefinitionType> Timers
		{
			get
			{
				return timers;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is list empty.
		/// </summary>
		/// <value><c>true</c> if this instance is list empty; otherwise, <c>false</c>.</value>
		public bool IsListEmpty
		{
			get
			{
				return timers.Count <= 0;
			}
		}

        /// <summary>
        /// Called when edit in lisview.
        /// </summary>
        /// <param name="o">The object. VariableDefinitionType</param>
        public void Edit(object o)
        {
            if (o != null && o is VariableDefinitionType)
            {
                VariableDefinitionType v = o as VariableDefinitionType;
				// The dialog edits a clone, and the changes are copied back only on OK, so
				// canceling leaves the variable unchanged.
				VariableDefinitionType clone = (VariableDefinitionType)v.Clone();

				// The real variable list is passed so renames are checked for duplicates against
				// every user variable.
				TimerDialogViewModel dlg = new TimerDialogViewModel(this.scenario.ScenarioFile.UserDefinedVariables, clone, true);

				dlg.Closed += (sender, canceled) =>
				{
					if (!canceled)
					{
						Tools.CopyProperties(clone, v);
					}
				};

                Globals.WindowManager.ShowDialog(dlg);
            }
        }

        /// <summary>
        /// Called when remove item in listview.
        /// </summary>
        /// <param name="o">The object. VariableDefinitionType</param>
        public void Remove(object o)
        {
            if (o != null && o is VariableDefinitionType)
            {
                VariableDefinitionType v = o as VariableDefinitionType;

				bool isInUse = false;

				// Names are matched without regard to case; a timer referenced anywhere in the
				// scenario cannot be removed.
				foreach (string s in scenario.TimerVariablesInUse)
				{
					if (s.ToLowerInvariant() == v.Name.PrimitiveValue.ToLowerInvariant())
					{
						isInUse = true;
						break;
					}
				}

				if (isInUse)
				{
					Globals.MessageBox(Resources.Application.TimerListViewModel_TheTimerIsInUseCannotRemove, System.Windows.MessageBoxButton.OK);
					return;
				}


				// The first variable whose name matches without case is deleted, and the loop
				// stops there.
				foreach (VariableDefinitionType var in this.scenario.UserDefinedVariables)
				{
					if (var.Name.PrimitiveValue.ToLowerInvariant() == v.Name.PrimitiveValue.ToLowerInvariant())
					{
						this.scenario.DeleteUserDefinedVariable(var);
						this.Timers.Remove(o as VariableDefinitionType);
						return;
					}
				}
            }
        }

        /// <summary>
        /// Called when add new timer.
        /// </summary>
        public void Add()
        {
            // The timer is added to the shell's current scenario, not necessarily this.scenario;
            // the list updates through the UserDefinedVariablesChanged event.
            ResourcesDialogViewModel.TimerDialog(Globals.Shell.GetScenario());
        }
	}


}
