/*
 * Edits the list of reporter roles of a scenario. ReporterRoleItem is one bindable row with a
 * name, id, instructor flag and color choice. ReporterRolesViewModel converts between the stored
 * ReporterRolesType collection and its Items, where Wrap reads the data into Items and Unwrap
 * writes Items back. It keeps IsSelected on each row in step with CurrentItem. It refuses to
 * delete a role whose id appears anywhere in the scenario XML, and stored color indexes are
 * shifted by one to reserve index 0 for the default. The view model subscribes to undo/redo events
 * on construction and rewraps when one ends, so Detach must be called to unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Zalrevel.ScenarioFile;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ScenarioFileLib;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using UnifiedTools;
using System.ComponentModel.DataAnnotations;
using SimDesigner.Resources;
using Application = SimDesigner.Resources.Application;
using Enumerable = System.Linq.Enumerable;

namespace SimDesigner.ViewModels
{
    public class ReporterRoleItem : PropertyChangedBase, IDataErrorInfo
    {
        private uint id;
        private string name;
        private bool isSelected;
        private bool isInstructor;
        private int colorIndex;
        private string error;

        public ReporterRoleItem(uint id, string name, bool isInstructor, int colorIndex)
        {
            Id = id;
            Name = name;
            IsInstructor = isInstructor;
            ColorIndex = colorIndex;
            PopulateColorItems();
        }

        public uint Id
        {
            get => id;
            set
            {
                id = value;
                NotifyOfPropertyChange(() => Id);
            }
        }

        public string Name
        {
            get => name;
            set
            {
                name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public bool IsInstructor
        {
            get => isInstructor;
            set
            {
                isInstructor = value;
                NotifyOfPropertyChange(() => IsInstructor);
            }
        }

        public int ColorIndex
        {
            get => colorIndex;
            set
            {
                colorIndex = value;
                NotifyOfPropertyChange(() => ColorIndex);
            }
        }

        private void PopulateColorItems()
        {
            // Each entry pairs a 1-based label with a color from the global table. Entry 0 is
            // inserted afterwards as "Default"/Transparent, so ColorIndex 0 means default and
            // ColorIndex n means ColorTable[n-1].
            ColorItems = Globals.ColorTable.Select(x => new Tuple<string, string>((Globals.ColorTable.IndexOf(x) + 1).ToString(), x)).ToList();
            ColorItems.Insert(0, new Tuple<string, string>(Localization.TranslateGUI("Default"), "Transparent"));
        }
        public List<Tuple<string, string>> ColorItems { get; set; }

        public string Error
        {
            get => error;
            set => error = value;
        }

        public string this[string propertyName]
        {
            get
            {
                // Only Name is checked. For other property names, the indexer returns whatever
                // error the last Name check left.
                if (propertyName == "Name")
                {
                    error = null;
                    if (string.IsNullOrEmpty(Name))
                        error = Application.IndexedStringItem_ItemCannotBeEmpty;
                }

                return error;
            }
        }
    }

    public class ReporterRolesViewModel : ViewModelBase, IEditViewable, IEditable, IHandle<UndoRedoEndEvent>
    {
        private ReporterRolesType roles;
        private ScenarioFile scenario;
        /// <summary>
        /// Filled on the first Delete from the scenario XML and reused afterwards without being
        /// refreshed.
        /// </summary>
        private HashSet<uint> idsUsedInScenario;
        private ObservableCollection<ReporterRoleItem> items = new ObservableCollection<ReporterRoleItem>();
        private ReporterRoleItem currentItem;

        public ReporterRolesViewModel(ReporterRolesType roles, ScenarioFile scenario)
        {
            this.roles = roles;
            this.scenario = scenario;
            Wrap();
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
        }

        /// <summary>
        /// After undo or redo, Items are rebuilt from the stored roles, dropping item edits that
        /// were not yet unwrapped.
        /// </summary>
        public Task HandleAsync(UndoRedoEndEvent e, CancellationToken cancellationToken)
        {
            Wrap();
            return Task.CompletedTask;
        }

        public bool IsOkEnabled => true;

        protected XmlObjectCollection<ReporterRoleType> Data
        {
            get
            {
                if(roles == null)
                    return null;
                return roles.ReporterRoleCol;
            }
            set
            {
                // Null drops the roles object. Otherwise each incoming role is cloned into this
                // instance's own collection, which is cleared first.
                if (value == null)
                    roles = null;
                else
                {
                    AllocateData();
                    foreach (var item in value)
                        roles.ReporterRoleCol.Add((ReporterRoleType) item.Clone());
                }

                NotifyOfPropertyChange(() => Data);
            }
        }

        protected void AllocateData()
        {
            if (roles == null)
                roles = new ReporterRolesType();
            roles.ReporterRoleCol.Clear();
        }

        public void Clear()
        {
            // Leaves Data null so a later Wrap produces no items.
            Data = null;
            items.Clear();
        }

        protected void Wrap()
        {
            items.Clear();
            // When Data is null, Items stay empty. An empty collection instead gets a default
            // "Instructor" role, which becomes an instructor with id 1 because it is the first
            // item.
            if (Data != null)
            {
                if (Data.Count == 0) 
                    Add("Instructor");
                else
                {
                    foreach (var value in Data)
                    {
                        // For example, a stored index of 0 is shown as 1; an invalid stored index
                        // is shown as 0, the default.
                        int colorIndex = value.IsValidDefaultColorIndex ? value.DefaultColorIndex + 1 : 0;  // we subtract one when writing so we can use the 0 index for enum values and regular color indexes starting from 1
                        Items.Add(new ReporterRoleItem(value.Id, value.Name.PrimitiveValue, value.IsInstructorRole, colorIndex));
                    }
                }
            }

            UpdateItems();
            SelectLastEntry();
        }

        private void Unwrap()
        {
            // AllocateData already clears the collection. Items with ColorIndex 0 leave
            // DefaultColorIndex unset, so they round-trip back to the default.
            AllocateData();
            Data.Clear();
            foreach (var value in Items)
            {
                var item = new ReporterRoleType();
                item.Name.PrimitiveValue = value.Name;
                item.Id = value.Id;
                item.IsInstructorRole = value.IsInstructor;
                if (value.ColorIndex > 0)      // we subtract one when writing so we can use the 0 index for enum values and regular color indexes starting from 1
                    item.DefaultColorIndex = value.ColorIndex - 1;
                Data.Add(item);
            }
        }

        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            var src = source as ReporterRolesViewModel;
            // The source is unwrapped first so its Data reflects its current Items; the Data
            // setter then clones those roles into this instance. nowrap skips rebuilding this
            // instance's Items.
            src.Unwrap();
            Data = src.Data;
            if (!nowrap)
                Wrap();
        }

        public IEditViewable Clone()
        {
            // The clone gets its own copy of the roles but shares the same scenario.
            return new ReporterRolesViewModel((ReporterRolesType)roles.Clone(), scenario);
        }

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        public bool IsEditable => true;

        public void Add(string name = "")
        {
            // The first role added to an empty list is the instructor; later roles are not. New
            // roles start with the default color.
            AddItem(new ReporterRoleItem(GetNextId(), name, Items.Count == 0, 0));
        }

        public bool CanDelete => Items.Count > 0;

        public void Delete()
        {
            int index = Items.IndexOf(CurrentItem);
            // Nothing happens when the current item is not in the list, for example when it is
            // null.
            if (index < 0)
                return;

            if (idsUsedInScenario == null && scenario != null)
            {
                idsUsedInScenario = new HashSet<uint>();
                // Collects every numeric ReporterRoleId element value found in the serialized
                // scenario.
                string pattern = $"<ReporterRoleId>(\\d+)<\\/ReporterRoleId>";
                foreach (Match match in Regex.Matches(scenario.ToXml(), pattern))
                    idsUsedInScenario.Add(uint.Parse(match.Groups[1].Value));
            }

            if (idsUsedInScenario != null && idsUsedInScenario.Contains(CurrentItem.Id))
            {
                Globals.MessageBox(Application.ReporterRolesViewModel_TheRoleIsInUseCannotRemove, MessageBoxButton.OK);
                return;
            }

            Items.Remove(CurrentItem);
            UpdateItems();
            NotifyOfPropertyChange(() => CanDelete);
            // Selects the item that moved into the removed slot. If the last item was removed, the
            // new last item is selected. For example, deleting index 2 of three items leaves two,
            // so 3 > 2 selects the last one, or null if the list is now empty.
            if (index + 1 > Items.Count)
                SelectLastEntry();
            else
                CurrentItem = Items[index];
        }

        public void OnGotFocus(ReporterRoleItem item)
        {
            if (item != null && item != CurrentItem)
                CurrentItem = item;
        }

        public void SelectLastEntry()
        {
            ReporterRoleItem last = null;
            foreach (var item in Items)
                last = item;
            // Null when Items is empty.
            CurrentItem = last;
        }

        public bool IsValid
        {
            get
            {
                // Relies on each item's Error having been set by its indexer, which happens when
                // bindings query Name.
                foreach (var value in items)
                {
                    if (!string.IsNullOrEmpty(value.Error))
                        return false;
                }

                return true;
            }
        }

        public ObservableCollection<ReporterRoleItem> Items => items;

        public ReporterRoleItem CurrentItem
        {
            get { return currentItem; }
            set
            {
                // Runs the annotation checks on the outgoing item before switching; the result is
                // not used here.
                if (currentItem != null)
                    Validator.TryValidateObject(currentItem, new ValidationContext(currentItem, null, null), null, true);
                
                currentItem = value;
                NotifyOfPropertyChange(() => CurrentItem);
                UpdateItems();
            }
        }

        private void UpdateItems()
        {
            // Clearing every flag and then setting it by reference leaves exactly the current item
            // flagged, or none if it is null.
            Items.Apply(ClearItemIsSelected);
            Items.Apply(SetItemIsSelected);
            NotifyOfPropertyChange(() => Items);
        }

        private void AddItem(ReporterRoleItem newItem)
        {
            Items.Add(newItem);
            UpdateItems();
            CurrentItem = newItem;
            NotifyOfPropertyChange(() => CanDelete);
        }

        private uint GetNextId()
        {
            // The next id is the largest current id plus one; for example, ids 1 and 4 give 5, and
            // an empty list gives 1. After the highest role is deleted, its id can be handed out
            // again.
            uint maxId = 0;
            foreach (var value in items)
            {
                if (value.Id > maxId)
                    maxId = value.Id;
            }
            return maxId + 1;
        }

        private void ClearItemIsSelected(ReporterRoleItem item) => item.IsSelected = false;
        private void SetItemIsSelected(ReporterRoleItem item) => item.IsSelected = (CurrentItem == item);
    }
}
