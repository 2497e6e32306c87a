/*
 * Lists the scenario's monitor layouts and offers edit, remove and add actions on them. Files is
 * the scenario's own MonitorLayouts collection, so any change to it raises an IsListEmpty
 * notification. Editing opens the shell's layout editor, removal goes through the scenario, and
 * adding opens the layout browse dialog.
 */
namespace SimDesigner.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using Caliburn.Micro;
    using Zalrevel.ScenarioFileLib;
    using SimDesigner.DataModels;
    using SimDesigner.ViewModels;
    using Resources;

    public class MonitorLayoutListViewModel : ViewModelBase, IEditViewable
    {
        private readonly Scenario scenario;
        
        public MonitorLayoutListViewModel(Scenario scenario)
        {
            this.scenario = scenario;
            this.IsEditable = false;

            Globals.EventAggregator.SubscribeOnPublishedThread(this);
            this.Files.CollectionChanged += (o, t) =>
            {
                this.NotifyOfPropertyChange(() => IsListEmpty);
            };
        }

        public bool IsOkEnabled => true;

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

        public ObservableCollection<string> Files
        {
            // Returns the scenario's collection itself, so the view and the scenario share one
            // list.
            get { return this.scenario.MonitorLayouts; }
        }

        public bool IsListEmpty
        {
            get
            {
                return Files.Count <= 0;
            }
        }

        public void Edit(object o)
        {
            // Only string items open the editor, and the shell is passed null rather than the
            // selected name.
            if (o != null && o is string)
            {
                Globals.Shell.EditMonitorLayout(null);
            }
        }

        public void Remove(object o)
        {
            try
            {
                // Any exception from the scenario during removal is shown as a message box.
                scenario.RemoveLayout();
            }
            catch
            {
                Globals.MessageBox(SimDesigner.Resources.Application.MonitorLayoutListViewModel_TheMonitorLayoutCantBeRemoved, MessageBoxButton.OK);
            }
        }

        public void Add()
        {
            // Browses on the shell's current scenario with no callback.
            ResourcesDialogViewModel.MonitorLayoutsBrowse(Globals.Shell.GetScenario(), null);
        }
    }
}
