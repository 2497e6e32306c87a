/*
 * Shows the scenario's input dialogs as a list and lets the user edit, remove or add them. The
 * list is a local copy of the scenario's input dialogs, rebuilt by Wrap whenever the scenario
 * raises InputDialogsChanged. Edits are made on a clone and copied back only when the edit dialog
 * closes without cancel. Removal is refused while the scenario still lists the dialog's name as in
 * use. Changes in the list count drive IsListEmpty notifications for the view.
 */
namespace SimDesigner.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using Caliburn.Micro;
    using Zalrevel.ScenarioFileLib;
    using SimDesigner.DataModels;
    using SimDesigner.Properties;
    using SimDesigner.Resources;
    using SimDesigner.ViewModels;

    public class InputDialogListViewModel : ViewModelBase, IEditViewable
    {
        private readonly Scenario scenario;
        /// <summary>
        /// Kept as a copy rather than handing out scenario.InputDialogs, so the view sees only what
        /// Wrap last loaded.
        /// </summary>
        private ObservableCollection<InputDialogType> dialogs = new ObservableCollection<InputDialogType>();

        public InputDialogListViewModel(Scenario scenario)
        {
            this.scenario = scenario;
            this.scenario.InputDialogsChanged += this.Scenario_InputDialogChanged;
            this.IsEditable = false;
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
            // Filled before the CollectionChanged handler below is attached, so the initial load
            // raises no IsListEmpty notifications.
            Wrap();
            this.Dialogs.CollectionChanged += (o, t) =>
            {
                this.NotifyOfPropertyChange(() => IsListEmpty);
            };
        }

        public bool IsOkEnabled => true;

        /// <summary>
        /// Reloads the whole list on any change the scenario reports, whatever the event args hold.
        /// </summary>
        private void Scenario_InputDialogChanged(object sender, Scenario.InputDialogTypeEventArgs e)
        {
            Wrap();
            this.NotifyOfPropertyChange(() => Dialogs);
        }

        private void Wrap()
        {
            // Clearing first keeps the copy from holding duplicates or stale dialogs after
            // repeated reloads.
            dialogs.Clear();
            foreach (var item in scenario.InputDialogs)
            {
                dialogs.Add(item);
            }
        }

        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public IEditViewable Clone()
        {
            throw new NotImplementedException();
        }

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        public bool IsValid => true;

        public bool IsEditable { get; set; }

        public ObservableCollection<InputDialogType> Dialogs
        {
            get { return this.dialogs; }
        }

        public bool IsListEmpty
        {
            get
            {
                return this.dialogs.Count <= 0;
            }
        }

        public void Edit(object o)
        {
            if (o != null && o is InputDialogType)
            {
                var dialog = o as InputDialogType;
                // The edit dialog works on the clone, so cancelling leaves the original dialog
                // untouched.
                var clone = (InputDialogType)dialog.Clone();
                var viewModel = new InputDialogDialogViewModel(this.scenario, clone, true);
                viewModel.Closed += (sender, canceled) =>
                {
                    if (!canceled)
                    {
                        // On OK the clone's properties are copied back onto the dialog in the
                        // list, and then the scenario rebuilds the UDVs tied to that dialog.
                        Tools.CopyProperties(clone, dialog);
                        this.scenario.RecreateInputDialogUDVs(dialog);
                    }
                };
                Globals.WindowManager.ShowDialog(viewModel);
            }
        }

        public void Remove(object o)
        {
            if (o != null && o is InputDialogType)
            {
                var dialog = o as InputDialogType;
                var clone = (InputDialogType)dialog.Clone();

                // is this dialog used anywhere?
                bool inUse = false;
                foreach (var dialogName in this.scenario.InputDialogsInUse)
                {
                    // The names are compared without regard to case, so "Vitals" in use blocks
                    // removal of a dialog named "VITALS".
                    if (dialogName.ToLowerInvariant() == dialog.DialogName.ToLowerInvariant())
                    {
                        inUse = true;
                        break;
                    }
                }

                if (inUse)
                {
                    Globals.MessageBox(SimDesigner.Resources.Application.InputDialogDialogViewModel_TheInputDialogIsInUseCannotRemove, MessageBoxButton.OK);
                }
                else
                {
                    // Deleted from the scenario first, then from the local copy.
                    this.scenario.DeleteInputDialog(dialog);
                    this.Dialogs.Remove(o as InputDialogType);
                }

            }
        }

        public void Add()
        {
            // Uses the shell's current scenario rather than the one held by this view model.
            ResourcesDialogViewModel.InputDialogsDialog(Globals.Shell.GetScenario());
        }
    }
}
