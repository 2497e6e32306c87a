/*
 * Presents one folder of the scenario's custom resources as a list of file names. CreateList makes
 * one view model per folder key, and also adds an empty lung-model folder when the equipment list
 * mentions IngMar but no such folder exists yet. Files reads the scenario's dictionary on every
 * access. Remove and Add pass the work on to the scenario and the resources dialog. IsListEmpty
 * notifications follow changes to the files collection. The instance subscribes to the event
 * aggregator and stays subscribed until Detach is called.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SimDesigner.ViewModels
{
    public class CustomResourcesFoldersViewModel : ViewModelBase, IEditViewable, IEditable
    {
        private readonly DataModels.Scenario scenario;
        private string folder;

        public CustomResourcesFoldersViewModel(DataModels.Scenario scenario, string aFolder)
        {
            this.scenario = scenario;
            folder = aFolder;
            IsEditable = false;
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
            // Files is read once here, so the handler is bound to the collection stored under this
            // folder at construction time.
            Files.CollectionChanged += delegate { NotifyOfPropertyChange(() => IsListEmpty); };
        }

        public override string DisplayNameEdit
        {
            get
            {
                return base.DisplayNameEdit;
            }
            set
            {
                base.DisplayNameEdit = value;
            }
        }

        /// <summary>
        /// Only the exact key "ASL_5000_LungModel" gets the translated label; every other folder
        /// shows its raw key. The setter writes to the base, so the getter ignores any value set.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (folder == "ASL_5000_LungModel")
                    return Localization.Translate("ResourcesDialogViewModel_IngMarLungModel");

                return folder;
            }
            set
            {
                base.DisplayName = value;
            }
        }

        /// <summary>
        /// The existing-folder check ignores case, so a key such as "asl_5000_lungmodel" counts as
        /// present and prevents a second lung-model folder from being added.
        /// </summary>
        public static List<IEditViewable> CreateList(DataModels.Scenario scenario)
        {
            bool havingReqForIngMarLungModelFolder = false;
            var list = new List<IEditViewable>();
            foreach (var kv in scenario.CustomResources)
            {
                havingReqForIngMarLungModelFolder |= kv.Key.Equals("ASL_5000_LungModel", StringComparison.InvariantCultureIgnoreCase);
                list.Add(new CustomResourcesFoldersViewModel(scenario, kv.Key));
            }

            // If any link in the null-conditional chain is null, the result is null, which does
            // not equal true, so no folder is added.
            if (!havingReqForIngMarLungModelFolder && scenario.ScenarioInfo?.ZalrevelEquipment?.ZalrevelEquipmentNeededCol?.Contains("IngMar") == true)
            {
                // Creating the list changes the scenario itself: an empty collection is stored
                // under the key, so later reads of Files find a real entry.
                scenario.CustomResources["ASL_5000_LungModel"] = new ObservableCollection<string>();
                var item = new CustomResourcesFoldersViewModel(scenario, "ASL_5000_LungModel");

                list.Add(item);
            }
            return list;
        }

        public bool IsOkEnabled { get { return true; } }

        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public IEditViewable Clone()
        {
            throw new NotSupportedException();
        }

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        // IValidatable
        public bool IsValid { get { return true; } }

        //IEditable
        public bool IsEditable { get; set; }

        //Files list
        public ObservableCollection<string> Files
        {
            get
            {
                ObservableCollection<string> scenarioFiles;
                // A missing folder yields a fresh empty collection that is not stored in the
                // scenario, so items added to it are not kept.
                if (!scenario.CustomResources.TryGetValue(folder, out scenarioFiles))
                    return new ObservableCollection<string>();
                return scenarioFiles;
            }
        }
        public bool IsListEmpty
        {
            get { return Files.Count <= 0; }
        }

        public void Remove(object o)
        {
            try
            {
                // A null argument is passed on as null; any exception from the scenario ends up in
                // the message box below.
                scenario.RemoveCustomResourcesResource(o == null ? null : o.ToString(), folder);
            }
            catch
            {
                Globals.MessageBox(Resources.Application.CustomResourcesFoldersViewModel_TheCustomResourceCantBeRemoved);
            }
        }

        public void Add()
        {
            // Uses the shell's current scenario, not the stored field, and targets this view
            // model's folder.
            ResourcesDialogViewModel.CustomResourcesBrowse(Globals.Shell.GetScenario(),null, folder);
        }
    }
}
