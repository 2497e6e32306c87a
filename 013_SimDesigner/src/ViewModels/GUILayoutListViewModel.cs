/*
 * Shows the scenario's GUI layout files and controls whether another layout may be added.
 * CanClickLLEAPGUILayout is true only while there is no layout yet, unless the app setting allows
 * several. The constructor subscribes to the event aggregator and to the layout collection, then
 * runs the collection handler once to set the first value. Remove and Add pass the work on to the
 * scenario and the resources dialog.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Configuration;

namespace SimDesigner.ViewModels
{
    public class GUILayoutListViewModel : ViewModelBase, IEditViewable, IEditable
    {
        private readonly DataModels.Scenario scenario;

        public GUILayoutListViewModel(DataModels.Scenario scenario)
        {
            this.scenario = scenario;
            IsEditable = false;
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
            Files.CollectionChanged += delegate { NotifyOfPropertyChange(() => IsListEmpty); };
            scenario.GUILayouts.CollectionChanged += GUILayouts_CollectionChanged;
            // Called with nulls only to compute the starting flag; the handler uses neither
            // argument.
            GUILayouts_CollectionChanged(null, null);
        }

        ~GUILayoutListViewModel()
        {
            scenario.GUILayouts.CollectionChanged -= GUILayouts_CollectionChanged;
        }

        private void GUILayouts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // For example, one existing layout with the setting missing gives false; the same
            // layout with the setting "True" gives true.
            CanClickLLEAPGUILayout = scenario.GUILayouts.Count < 1 || IsMultipleGUILayoutAllowed;
            NotifyOfPropertyChange("CanClickLLEAPGUILayout");
        }

        #region IEditViewable

        public bool IsOkEnabled { get { return true; } }

        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            throw new System.NotSupportedException();
        }

        public void Clear()
        {
            throw new System.NotSupportedException();
        }

        public IEditViewable Clone()
        {
            throw new System.NotSupportedException();
        }

        #endregion

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        public bool CanClickLLEAPGUILayout { get; private set; }

        /// <summary>
        /// Read from the app settings on every access; the comparison ignores case, and a missing
        /// key gives false.
        /// </summary>
        public static bool IsMultipleGUILayoutAllowed
        {
            get
            {
                return (ConfigurationManager.AppSettings["IsMultipleGUILayoutAllowed"]?.ToLowerInvariant() == "true");
            }
        }

        // IValidatable
        public bool IsValid { get { return true; } }

        //IEditable
        public bool IsEditable { get; set; }

        //Files list
        public ObservableCollection<string> Files
        {
            get { return scenario.GUILayouts; }
        }
        public bool IsListEmpty
        {
            get { return Files.Count <= 0; }
        }

        public void Remove(object o)
        {
            try
            {
                // Removes the passed layout from the scenario.
                // A failure is reported by the message box.
                scenario.RemoveGUILayoutResource((string)o);
            }
            catch
            {
                Globals.MessageBox(Resources.Application.GUILayoutListViewModel_TheGUILayoutCantBeRemoved);
            }
        }

        public void Add()
        {
            // The flag is passed along so the browse dialog follows the same single-layout rule.
            ResourcesDialogViewModel.LLEAPGUILayoutsBrowse(Globals.Shell.GetScenario(), IsMultipleGUILayoutAllowed);
        }
    }
}
