/*
 * Abstract base for one group of event rows inside a category presentation, with the parent
 * category referenced through parent. It keeps the rows in ItemsList and a second collection in
 * CurrentItems. Its commands each forward to a virtual method, and the base versions of those
 * methods do nothing or return false so that subclasses can supply the behavior. Checkbox state is
 * combined across all rows and pushed up to the parent, and selection passes through the parent so
 * that only one group shows highlighting. DeleteAutomaticResponse removes handler conditions tied
 * to an automatic response and prunes whatever becomes empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using static SimDesigner.DataGridEx;
using Zalrevel.ScenarioFileLib;
using SimDesigner.Views;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;
using SimDesigner.Resources;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Base class for wrappers for collections of EventPresentationWrapper
    /// </summary>
    public abstract class ViewItemsCollectionWrapperBase : PropertyChangedBase
    {
        #region Data Members

        /// <summary>
        /// Parent category presentation
        /// </summary>
        protected CategoryPresentationWrapperBase parent;

        /// <summary>
        /// Is checkbox checked?
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// Whether to show selection (hightlighting) of entire group
        /// </summary>
        private bool showSelections = true;

        /// <summary>
        /// List of EventPresentatoinWrappers
        /// </summary>
        protected ObservableCollectionEx<EventPresentationWrapperBase> itemsList;

        /// <summary>
        /// Backing field for CurrentItems. It is read directly by Detach, so it must never be null.
        /// </summary>
        protected ObservableCollection<EventPresentationWrapperBase> currentItems;

        /// <summary>
        /// Whether to enable the CurrentItems collection
        /// </summary>
        private bool enableCurrentItems = true;
        /// <summary>
        /// Backing field for CanAcceptCustomEvents; it starts as true.
        /// </summary>
        private bool canAcceptCustomEvents = true;
        #endregion

        #region Constructor

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="parent">The CategoryPresentationWrapperBase which is creating this instance.</param>
        public ViewItemsCollectionWrapperBase(CategoryPresentationWrapperBase parent, ViewItemsCollectionType viewItemsType)
        {
            this.parent = parent;
            ViewItemsType = viewItemsType;
            // This goes through the property setter while enableCurrentItems is still at its
            // default of true, so the backing field receives a collection.
            CurrentItems = new ObservableCollection<EventPresentationWrapperBase>();
        }

        /// <summary>
        /// Remove notifications handlers
        /// </summary>
        public virtual void Detach()
        {
            // Uses the backing field, so rows are detached even if EnableCurrentItems has been
            // turned off.
            foreach (EventPresentationWrapperBase epw in currentItems)
            {
                epw?.Detach();
            }
        }

        #endregion

        #region Properties      
        /// <summary>
        /// Get/set checked status of checkbox.
        /// </summary>
        public virtual bool IsChecked
        {
            // The getter returns true only when every row is checked, and returns true for an
            // empty list. It also caches the result and notifies the parent when the combined
            // value changes.
            get
            {
                bool checkedVal = true;
                foreach (EventPresentationWrapperBase epw in ItemsList)
                {
                    checkedVal &= epw.IsChecked;
                }

                if (_isChecked != checkedVal)
                {
                    _isChecked = checkedVal;
                    parent.NotifyOfPropertyChange(() => IsChecked);
                }
                return checkedVal;
            }
            set
            {
                // Only rows whose value differs are written, which avoids needless change
                // notifications from each row.
                foreach (EventPresentationWrapperBase epw in ItemsList)
                {
                    if (epw.IsChecked != value)
                    {
                        epw.IsChecked = value;
                    }
                }
                _isChecked = value;
                NotifyOfPropertyChange(() => IsChecked);
                parent.NotifyOfPropertyChange(() => IsChecked);
            }
        }

        /// <summary>
        /// Default does nothing; subclasses override it.
        /// </summary>
        public virtual void AddResponse(EventPresentationWrapperBase item)
        {
        }
        
        /// <summary>
        /// Stops at the first automatic response that DeleteAutomaticResponse reports as not
        /// removed. With no automatic responses it returns false.
        /// </summary>
        public bool DeleteAutomaticResponses(EventViewType eventView, EventPresentationWrapperBase item)
        {
            bool bRes = false;

            foreach (var ar in item.AutomaticResponses)
            {
                bRes = DeleteAutomaticResponse(eventView, ar);
                if (!bRes)
                {
                    break;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Returns true only when a matching condition was removed. It returns false without
        /// changes when ar has no handler conditions or eventView has no Handlers.
        /// </summary>
        public bool DeleteAutomaticResponse(EventViewType eventView, AutomaticResponse ar)
        {
            bool bRes = false;
            // Delete any Handlers which test Conditions for the deleted automatic response
            if (ar.Handler != null && ar.Handler.Conditions != null && ar.Handler.Conditions.ConditionCol.Count > 0)
            {
                if (eventView.Handlers == null)
                {
                    return false;
                }

                foreach (HandlerExecutionElementsType hees in eventView.Handlers.HandlerCol)
                {
                    foreach (ExecutionElementType ee in hees.ExecutionElementCol)
                    {
                        if (ee.Conditions != null)
                        {
                            // Matching is by reference against the first condition of ar's
                            // handler, so only that exact object is removed, not conditions that
                            // are merely equal to it.
                            List<AnyConditionType> toRemove = ee.Conditions.ConditionCol
                            .Where(condition => condition == ar.Handler.Conditions.ConditionCol[0]).ToList();

                            if (toRemove.Count() > 0)
                            {
                                foreach (AnyConditionType cond in toRemove)
                                {
                                    ee.Conditions.ConditionCol.Remove(cond);
                                }
                                bRes = true;
                                // This break leaves only the execution-element loop of the current
                                // handler.
                                break;
                            }
                        }
                    }
                    // An execution element whose condition list has become empty is removed.
                    // Elements with null Conditions are kept.
                    List<ExecutionElementType> empties = hees.ExecutionElementCol
                    .Where(x => x.Conditions != null && x.Conditions.ConditionCol.Count <= 0).ToList();

                    if (empties.Count() > 0)
                    {
                        foreach (ExecutionElementType ee in empties)
                        {
                            hees.ExecutionElementCol.Remove(ee);
                        }
                        // Searching and pruning continue with the remaining handlers.
                    }
                }

                // Handlers left with no execution elements are dropped, and if none remain,
                // Handlers is set to null rather than left as an empty collection.
                List<HandlerExecutionElementsType> invalids = eventView.Handlers.HandlerCol
                    .Where(h => h.ExecutionElementCol.Count <= 0).ToList();

                if (invalids.Count() > 0)
                {
                    foreach (HandlerExecutionElementsType hees in invalids)
                    {
                        eventView.Handlers.HandlerCol.Remove(hees);
                    }
                }

                if (eventView.Handlers.HandlerCol.Count <= 0)
                {
                    eventView.Handlers = null;
                }
            }
           
            return bRes;
        }

        
        #endregion

        #region Commands

        /// <summary>
        /// Getter for AddEventCommand
        /// </summary>
        public ICommand AddEventCommand
        {
            get
            {
                // Each read of the property builds a new command object.
                return new DelegateCommand((e) =>
                {
                    // The parameter may be an EventId or a plain string id. Any other type yields
                    // a null id.
                    AddEvent(e is EventId ? (e as EventId).Id : e as string);
                });
            }
        }

        /// <summary>
        /// Add an event to the collection.
        /// </summary>
        /// <param name="eventId">Id of the event to add.</param>
        public virtual bool AddEvent(string eventId, Scenario _scenario = null)
        {
            // Default adds nothing and returns false.
            return false;
        }

        /// <summary>
        /// Getter for AddEventFromLibraryCommand
        /// </summary>
        public ICommand AddEventFromLibraryCommand
        {
            get
            {
                return new DelegateCommand((sel) =>
                {
                    AddEventsFromLibrary();
                });
            }
        }

        /// <summary>
        /// Displays the event library dialog, allowing the user to choose an event to add 
        /// </summary>
        public virtual void AddEventsFromLibrary()
        {
            Globals.EventLibraryViewModel.ShowDialog(null, true, true, (object sender, ObservableCollection<object> ids) =>
            {
                // Each id returned by the library dialog is treated as a string and added one at a
                // time through the overridable AddEvent.
                foreach (string id in ids)
                {
                    AddEvent(id);
                }
            }, false);
        }

        /// <summary>
        /// Event ID changed.
        /// </summary>
        /// <param name="epw">Item changed.</param>
        /// <param name="newId">New ID value.</param>
        public virtual void EventChanged(EventPresentationWrapperBase epw, string newId)
        {
        }

        /// <summary>
        /// Getter for DeleteRowsCommand
        /// </summary>
        public ICommand DeleteRowsCommand
        {
            get
            {
                return new DelegateCommand((sel) =>
                {
                    DeleteRows();
                });
            }
        }

        /// <summary>
        /// Remove selected events rows.
        /// </summary>
        public virtual void DeleteRows()
        {
        }

        /// <summary>
        /// Getter for MoveRowsUpCommand
        /// </summary>
        public ICommand MoveRowsUpCommand
        {
            get
            {
                return new DelegateCommand((sel) =>
                {
                    MoveRowsUp();
                });
            }
        }

        /// <summary>
        /// Move rows up one position.
        /// </summary>
        public virtual void MoveRowsUp()
        {

        }

        /// <summary>
        /// Getter for MoveRowsDownCommand
        /// </summary>
        public ICommand MoveRowsDownCommand
        {
            get
            {
                return new DelegateCommand((sel) =>
                {
                    MoveRowsDown();
                });
            }
        }

        /// <summary>
        /// Move rows down on position.
        /// </summary>
        public virtual void MoveRowsDown()
        {

        }

        /// <summary>
        /// Getter for DropRowsCommand
        /// </summary>
        public ICommand DropRowsCommand
        {
            get
            {
                return new DelegateCommand((sel) =>
                {
                    DropRows(sel as DropInfo);
                });
            }
        }


        /// <summary>
        /// Drop rows.
        /// </summary>
        /// <param name="dropInfo"></param>
        public virtual void DropRows(DropInfo dropInfo)
        {

        }
        
        /// <summary>
        /// Getter for SelectionCommand
        /// </summary>
        public ICommand SelectionCommand
        {
            get
            {
                return new DelegateCommand((sel) =>
                {
                    SelectionHandler(sel as ViewItemsCollectionWrapperBase);
                });
            }
        }

        /// <summary>
        /// Handler for selecting this item.
        /// </summary>
        /// <param name="selected">Item selected.</param>
        public virtual void SelectionHandler(ViewItemsCollectionWrapperBase selected)
        {
            // Selection goes up to the parent category, which decides the selected group for the
            // whole category.
            parent.SelectionHandler(selected);
        }

        /// <summary>
        /// Handler for selecting this item.
        /// </summary>
        /// <param name="selected">Item selected.</param>
        public virtual void Select(ViewItemsCollectionWrapperBase selected)
        {
            // Highlighting is on only for the selected group, and the rows are updated only when
            // that state changes. For example, selecting another group turns ShowSelect off on
            // every row here.
            if (ShowSelections != (selected == this))
            {
                ShowSelections = selected == this;
                foreach (EventPresentationWrapperBase epw in ItemsList)
                {
                    epw.ShowSelect = showSelections;
                }
            }
            EnsureOneItemSelected();
        }       

        /// <summary>
        /// Guarantees that a non-empty list always has a selected row by falling back to the first
        /// one.
        /// </summary>
        private void EnsureOneItemSelected()
        {
            if (ItemsList != null)
            {
                bool hasSelected = false;
                foreach (EventPresentationWrapperBase epw in ItemsList)
                {
                    if (epw.IsSelectedItem)
                    {
                        hasSelected = true;
                    }
                }

                // force 1st item to be selected
                if (!hasSelected && ItemsList.Count > 0)
                {
                    ItemsList[0].IsSelectedItem = true;
                }
            }
        }

        /// <summary>
        /// Clear IsSelectedItem of all EventPresentationWrappers in "ItemsList"
        /// </summary>
        public void ClearAllSelections()
        {
            // Only the row flags are cleared; ShowSelections is left unchanged.
            if (ItemsList != null)
            {
                foreach (EventPresentationWrapperBase epw in ItemsList)
                {
                    epw.IsSelectedItem = false;
                }
            }
        }

        public CategoryPresentationWrapperBase CategoryWrapper { get { return parent; } }

        public ViewItemsCollectionType ViewItemsType { get; private set; }

        /// <summary>
        /// Getter for AcceptedEventsList
        /// </summary>
        public abstract List<EventId> AcceptedEventsList { get; }

        /// <summary>
        /// Get/set for ItemsList
        /// </summary>
        public ObservableCollectionEx<EventPresentationWrapperBase> ItemsList
        {
            get
            {
                return itemsList;
            }
            set
            {
                itemsList = value;
                NotifyOfPropertyChange(() => ItemsList);
                NotifyOfPropertyChange(() => IsItemsListEmpty);
            }
        }

        /// <summary>
        /// Getter for IsItemsListEmpty;
        /// </summary>
        public bool IsItemsListEmpty
        {
            get
            {
                // True when the list is null or has no rows.
                return ObservableCollectionEx<EventPresentationWrapperBase>.IsNullOrEmpty(itemsList);
            }
        }

        /// <summary>
        /// Getter/Setter for ShowSelections
        /// </summary>
        public bool ShowSelections
        {
            get
            {
                return showSelections;
            }
            set
            {
                showSelections = value;
                NotifyOfPropertyChange(() => ShowSelections);
            }
        }

        /// <summary>
        /// Getter/Setter for CurrentItems
        /// </summary>
        public ObservableCollection<EventPresentationWrapperBase> CurrentItems
        {
            get
            {
                // While disabled, bindings see null. The backing field keeps its collection so
                // that it can be restored.
                return enableCurrentItems ? currentItems : null;
            }
            set
            {
                // Assignments made while disabled are dropped, not stored for later.
                if (enableCurrentItems)
                {
                    currentItems = value;
                    NotifyOfPropertyChange(() => CurrentItems);
                }
            }
        }

        /// <summary>
        /// Getter/Setter for EnableCurrentItems
        /// </summary>
        public bool EnableCurrentItems
        {
            get
            {
                return enableCurrentItems;
            }
            set
            {
                enableCurrentItems = value;
                // Raising CurrentItems, not EnableCurrentItems, makes bindings re-read the
                // collection or the null.
                NotifyOfPropertyChange(() => CurrentItems);
            }
        }

        public virtual string CollectionName { get; set; }

        /// <summary>
        /// Getter for AutoResponseHeader
        /// </summary>
        public string AutoResponseHeader
        {
            get
            {
                // Empty when the shell's IsTheme is set, otherwise the localized header text.
                return Globals.Shell.IsTheme ? "" :
                    Localization.TranslateGUI("Automatic responses");
            }
        }

        /// <summary>
        /// Get/set CanAcceptCustomEvents
        /// </summary>
        public bool CanAcceptCustomEvents
        {
            get
            {
                return canAcceptCustomEvents;
            }
            set
            {
                canAcceptCustomEvents = value;
                NotifyOfPropertyChange(() => CanAcceptCustomEvents);
            }
        }

        public virtual string ButtonContent
        {
            get
            {
                // Maps each collection type to its add-button caption; any other value gives an
                // empty string.
                switch (ViewItemsType)
                {
                    case ViewItemsCollectionType.CorrectTreatment:
                        return SimDesigner.Resources.Application.ButtonContent_ClickToAddEvent;
                    case ViewItemsCollectionType.RelatedEvents:
                        return SimDesigner.Resources.Application.ButtonContent_ClickToAddRelatedEvent;
                    case ViewItemsCollectionType.SpecialEvents:
                        return SimDesigner.Resources.Application.ButtonContent_ClickToAddSpecialEvent;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Always reflects the parent's IconName; assigning this property has no effect.
        /// </summary>
        public virtual string CategoryIconName
        {
            get
            {
                return parent.IconName;
            }
            set { }
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Kind of rows this group holds, fixed at construction through ViewItemsType.
        /// </summary>
        public enum ViewItemsCollectionType
        {
            CorrectTreatment,
            RelatedEvents,
            SpecialEvents
        }

        #endregion
    }
}
