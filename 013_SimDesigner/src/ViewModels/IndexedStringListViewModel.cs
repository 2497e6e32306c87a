/*
 * Base class for editable lists of strings kept as TranslatableStringType collections in scenario
 * data. Subclasses supply Data, AllocateData, FileLocation and Clone. Wrap copies Data into
 * IndexedStringItem rows and Unwrap writes the rows back. Rows come from Add, Paste and Browse,
 * where multi-line text becomes one row per non-empty line. After each change UpdateItems
 * renumbers the rows and marks the current one. An undo or redo end event rebuilds the rows from
 * Data.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Zalrevel.ScenarioFile;
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using System.IO;
using System.Windows;
using System.Security;
using System.ComponentModel.DataAnnotations;
using UnifiedTools;

namespace SimDesigner.ViewModels
{
    public abstract class IndexedStringListViewModel : ViewModelBase, IEditViewable, IEditable, IHandle<ApplicationEvents.UndoRedoEndEvent>
    {
        private IndexedStringItem currentItem;

        /// <summary>
        /// Implementations may return null from the getter when there is no storage.
        /// </summary>
        protected abstract XmlObjectCollection<TranslatableStringType> Data
        {
            get;
            set;
        }

        protected abstract void AllocateData();

        public abstract IEditViewable Clone();

        public abstract FileLocationEnum FileLocation
        {
            get;
        }


        private ObservableCollection<IndexedStringItem> items = new ObservableCollection<IndexedStringItem>();

        public IndexedStringListViewModel()
        {
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
        }

        public Task HandleAsync(ApplicationEvents.UndoRedoEndEvent e, CancellationToken cancellationToken)
        {
            // Refresh view on Undo/Redo events
            Wrap();
            return Task.CompletedTask;
        }

        #region IEditViewable

        public bool IsOkEnabled { get { return true; } }

        /// <summary>
        /// Setting Data to null lets the subclass drop its storage; CurrentItem is not reset here.
        /// </summary>
        public void Clear()
        {
            Data = null;
            items.Clear();
        }

        /// <summary>
        /// Ends by selecting the last row; with no data, CurrentItem becomes null.
        /// </summary>
        protected void Wrap()
        {
            items.Clear();
            if (Data != null)
            {
                foreach (TranslatableStringType t in Data)
                    Items.Add(new IndexedStringItem(t.PrimitiveValue));
            }
            UpdateItems();
            SelectLastEntry();
        }

        /// <summary>
        /// AllocateData runs first so that Data exists. Each row's text then becomes a new default
        /// translatable string, replacing the previous entries.
        /// </summary>
        private void Unwrap()
        {
            AllocateData();
            Data.Clear();
            foreach (IndexedStringItem item in Items)
            {
                // .Text is wrapped by Localization at AddString
                Data.Add(Localization.CreateDefaultTranslatableStringType(item.Text));
            }
        }

        /// <summary>
        /// The source must be an IndexedStringListViewModel, since t is used without a null check.
        /// Its rows are written into its own Data first, then passed through this object's Data
        /// setter. With nowrap, Items are not rebuilt and keep showing the old rows.
        /// </summary>
        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            IndexedStringListViewModel t = source as IndexedStringListViewModel;
            t.Unwrap();
            Data = t.Data;
            if (!nowrap)
            {
                Wrap();
            }
        }

        #endregion

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        //IEditable
        public bool IsEditable { get { return true; } }

        public void Add()
        {
            AddItem(new IndexedStringItem(""));
        }

        /// <summary>
        /// Needing more than one row keeps Delete from emptying the list; it is re-notified after
        /// each add and delete.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                return Items.Count > 1;
            }
        }

        /// <summary>
        /// For example, with three rows, deleting the last one (index 2) selects the new last row;
        /// deleting the first one selects Items[0], the row that moved up into its place.
        /// </summary>
        public void Delete()
        {
            int prevIndex = Items.IndexOf(CurrentItem);

            if (prevIndex >= 0)
            {
                Items.Remove(CurrentItem);
                UpdateItems();

                NotifyOfPropertyChange(() => CanDelete);

                // Select previous list entry if one exist, otherwise select last
                if (prevIndex + 1 > Items.Count)
                {
                    SelectLastEntry();
                }
                else
                {
                    CurrentItem = Items[prevIndex];
                }
            }
        }


        /// <summary>
        /// A SecurityException from the clipboard is ignored; any other exception propagates.
        /// </summary>
        public void Paste()
        {
            if (Clipboard.ContainsText())
            {
                try
                {
                    string data = Clipboard.GetText();
                    AddString(data);
                }
                catch (SecurityException)
                {
                    // Swallow crash
                }
            }
        }

        /// <summary>
        /// Only one file may be picked, and its whole text is split into rows by AddString.
        /// </summary>
        public void Browse()
        {
            CustomOpenFileDialog dlg = new CustomOpenFileDialog(FileLocation);
            dlg.Multiselect = false;
            if (dlg.ShowDialog() == true)
            {
                StreamReader reader = dlg.File.OpenText();
                string data = reader.ReadToEnd();
                reader.Close();
                AddString(data);
            }
        }

        public void OnGotFocus(IndexedStringItem item)
        {
            if (item != null && item != CurrentItem)
                CurrentItem = item;
        }

        /// <summary>
        /// Leaves CurrentItem null when the list is empty.
        /// </summary>
        public void SelectLastEntry()
        {
            IndexedStringItem last = null;
            foreach (var item in Items)
                last = item;

            CurrentItem = last;
        }

        //IValidatable
        public bool IsValid
        {
            // Depends on Error, which is set only by the Text indexer, so a row that has never
            // been validated counts as valid.
            get
            {
                foreach (var t in items)
                {
                    if (!string.IsNullOrEmpty(t.Error))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // ObservableCollection<IndexedStringItem>
        public ObservableCollection<IndexedStringItem> Items
        {
            get { return items; }
        }

        public IndexedStringItem CurrentItem
        {
            get
            {
                return currentItem;
            }
            set
            {
                // The outgoing item goes through data-annotation validation, with the results not
                // collected, before the switch.
                if (currentItem != null)
                    Validator.TryValidateObject(currentItem, new ValidationContext(currentItem), null, true);

                currentItem = value;

                NotifyOfPropertyChange(() => CurrentItem);
                UpdateItems();
            }
        }

        /// <summary>
        /// The order matters: indexes first, then all rows are cleared, then only the current row
        /// is marked, so at most one row ends up selected.
        /// </summary>
        private void UpdateItems()
        {
            Items.Apply(UpdateItemIndex);
            Items.Apply(ClearItemIsSelected);
            Items.Apply(SetItemIsSelected);
            NotifyOfPropertyChange(() => Items); // to refresh the DataGrid
        }

        private void AddString(string data)
        {
            if (data == "")
                return;

            // Removing "\r" lets CRLF and LF text split the same way; for example, "a\r\n\r\nb"
            // gives "a", "" and "b", and only "a" and "b" are added.
            string[] rows = data.Replace("\r", "").Split('\n');
            foreach (string row in rows)
            {
                if (row != "")
                {
                    AddItem(new IndexedStringItem(row));
                }
            }
        }

        private void AddItem(IndexedStringItem newItem)
        {
            Items.Add(newItem);
            UpdateItems();
            // Each added row becomes current, so after a multi-line paste the last new row is
            // selected.
            CurrentItem = newItem;
            NotifyOfPropertyChange(() => CanDelete);
        }

        private void UpdateItemIndex(IndexedStringItem item)
        {
            // Indexes are 1-based for display: the first row shows 1.
            item.Index = Items.IndexOf(item) + 1;
        }

        private void ClearItemIsSelected(IndexedStringItem item)
        {
            item.IsSelected = false;
        }

        private void SetItemIsSelected(IndexedStringItem item)
        {
            item.IsSelected = CurrentItem == item;
        }
    }
}
