using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// View Model base class for EventListView
    /// </summary>
    public abstract class EventListViewModelBase : ViewModelBase, IEventListViewModel
    {
        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public EventListViewModelBase()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// List of enumerated event names
        /// </summary>
        public abstract List<EventId> EnumeratedLibrary
        {
            get;
        }
        #endregion

        /// <summary>
        /// View detach button
        /// </summary>
        public virtual void Detach()
        {
        }

        #region Commands (and their backing methods)
        /// <summary>
        /// This is only part of a persistent hack for deselecting a view item
        /// Based upon the idea that this command can be invoked by either a single or double click
        /// </summary>
        public ICommand DeselectViewItemCmd
        {
            get
            {
                // A new command is created on every get, so the binding always receives a fresh
                // instance.
                return new DelegateCommand((object o) => DeselectViewItem());
            }
        }
        /// <summary>
        /// Deselect by setting current item to null
        /// </summary>
		public virtual void DeselectViewItem()
        {
            CurrentViewItem = null;
        }

        /// <summary>
        /// Add selected item
        /// </summary>
        public ICommand AddViewItemCmd
        {
            get
            {
                return new DelegateCommand((object id) => AddViewItemObject(id));
            }
        }

        /// <summary>
        /// Accepts an EventId, a view item or a raw string, and turns each into a plain id string.
        /// </summary>
        private void AddViewItemObject(Object o)
        {
            // Extract text from either an event id or a type depending upon invocation
            // specify if "object has no function name"
            //     CodeBehindCommand
            //     MenuItemCodeBehindCommand
            //     BrowseMultipleCodeBehindCommand
            //     Alias Editor
            EventId eid = o as EventId;
            AnyViewItemType eventObject = o as AnyViewItemType;
            String id = o as string;
            if (eid != null)
            {
                id = eid.Id;
            }
            else if (eventObject != null)
            {
                id = eventObject.EventId();
            }
            // A null id, such as an unsupported object type, throws here before any add takes
            // place.
            id = id.Trim();
            // Normalises the typed id to a matching existing event id before adding, so different
            // spellings of the same id resolve to the same event.
            id = DataModelHelpers.FindExistingEventId(id);
            // Wraps the add in its own undo batch so one command is undone in one step.
            using (Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.CreateBatch("AddEvent"))
                AddViewItem(id);
        }

        public abstract void AddViewItem(string id);

        /// <summary>
        /// Delete selected item
        /// </summary>
        public ICommand DeleteViewItemCmd
        {
            get
            {
                return new DelegateCommand((object o) => DeleteViewItem());
            }
        }
        /// <summary>
        /// Delete currently selected item
        /// </summary>
        public abstract void DeleteViewItem();
        /// <summary>
        /// Launch ListEditor in Browse mode
        /// </summary>
        public ICommand BrowseManyCmd
        {
            get
            {
                return new DelegateCommand((object o) => BrowseMany());
            }
        }

        /// <summary>
        /// Invoke browse dialog to multi-select events
        /// </summary>
        public virtual void BrowseMany()
        {
            // The selection is reported to OnBrowseManyOkEvent, which each subclass implements
            // differently.
            Globals.EventLibraryViewModel.ShowDialog(null, true, true, OnBrowseManyOkEvent);
        }

        /// <summary>
        /// Dragging handler for a mouse swipe
        /// </summary>
        public ICommand ItemDragStartingCmd
        {
            get
            {
                return new DelegateCommand((object o) => ItemDragStarting(o));
            }
        }
        /// <summary>
        /// Drag starting code
        /// </summary>
        /// <param name="p"></param>
        public virtual void ItemDragStarting(object p)
        {
        }
        #endregion
        #region Flags
        /// <summary>
        /// Default the Visibility flag on
        /// </summary>
        protected bool isVisible = true; // Visible
        /// <summary>
        /// Flag determining whether event list view is visible/hidden
        /// </summary>
        public virtual bool IsVisible
        {
            get
            {
                return isVisible;
            }
        }

        /// <summary>
        /// Flag indicating that edit mode funtions allow editing
        /// Prevents erasing correct treatment or condition event(s) accidentally
        /// </summary>
        private bool isEditable = true;
        /// <summary>
        /// Flag determining whether event list is editable or not
        /// </summary>
        public virtual bool IsEditable
        {
            get
            {
                return isEditable;
            }
            set
            {
                isEditable = value;
            }
        }

        /// <summary>
        /// Check if the view item list is empty
        /// </summary>
        public virtual bool IsEventListEmpty
        {
            get
            {
                IEnumerable<AnyViewItemType> e = EventList;
                // Empty when EventList is null or has no first element; a null first element also
                // counts as empty.
                return e == null ? true : e.FirstOrDefault() == null;
            }
        }
        #endregion
        /// <summary>
        /// Exposes most of the viewitem objects
        /// </summary>
        public virtual IEnumerable<AnyViewItemType> EventList
        {
            get
            {
                // The base class exposes no items; subclasses override this to provide their list.
                return new AnyViewItemType[] { };
			}
		}

        private AnyViewItemType currentViewItem;
        /// <summary>
        /// Currently selected view item
        /// Workaround for Task 522
        /// </summary>
		public AnyViewItemType CurrentViewItem
        {
            get
            {
                return currentViewItem;
            }
            set
            {
                // Always raises the notification, even when the same item is set again.
                currentViewItem = value;
                this.NotifyOfPropertyChange(() => this.CurrentViewItem);
            }
        }
        #region Helper methods
        /// <summary>
        /// Multi-select event handler
        /// </summary>
        protected abstract void OnBrowseManyOkEvent(object sender, ObservableCollection<object> events);

		#endregion
	}
}
