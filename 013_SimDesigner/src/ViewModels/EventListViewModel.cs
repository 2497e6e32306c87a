using Caliburn.Micro;
using SimDesigner.ApplicationEvents;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using SimDesigner.DataModels;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// View Model class for EventListView
	/// </summary>
	public partial class EventListViewModel : EventListViewModelBase, IEditViewable,
	IHandle<ConditionChanged>, IHandle<AliasChanged>, IHandle<EventLibraryChangedEvent>
	{
		/// <summary>
		/// Shared handler that owns the category wrappers; this view model only filters its
		/// collections by ItemsType and never keeps its own item list.
		/// </summary>
		private WrapperHandler wrapperHandler;

		#region Constructor
		/// <summary>
		/// Default Constructor
		/// </summary>
		public EventListViewModel(WrapperHandler wrapperHandler, ViewItemsCollectionWrapperBase.ViewItemsCollectionType eventItemsType)
		{
			this.wrapperHandler = wrapperHandler;
            // A method group is registered so the delegate passed in Detach compares equal to this one.
            wrapperHandler.RegisterEventViewChanged(OnEventViewChanged);
            ItemsType = eventItemsType;
			// Any type other than CorrectTreatment gets the related-events title, so only
			// CorrectTreatment counts as correct treatment.
			DisplayName = eventItemsType == ViewItemsCollectionWrapperBase.ViewItemsCollectionType.CorrectTreatment ? Resources.Application.WindowTitle_CorrectTreatment.ToUpper() : Resources.Application.WindowTitle_RelatedEvents.ToUpper();
			DisplayNameEdit = eventItemsType == ViewItemsCollectionWrapperBase.ViewItemsCollectionType.CorrectTreatment ? Resources.Application.WindowTitle_CorrectTreatment_Edit.ToUpper() : Resources.Application.WindowTitle_RelatedEvents_Edit.ToUpper();
			IsEditable = true;
			// Note that it is important to use SubscribeOnPublishedThread instead of just Subscribe. The EventHandler below
			// changes UI elements which is not allowed on a background thread.
			Globals.EventAggregator.SubscribeOnPublishedThread(this);
		}
        #endregion
        #region Properties
		/// <summary>
		/// Provides a collection of available enumerated event names
		/// </summary>
		public override List<EventId> EnumeratedLibrary
		{
			get
			{
				// The list is fetched again on every get, so raising a change notification for
				// this property is enough to show library edits.
				return Globals.EventLibraryViewModel.GetEventIdList(false, false);
			}
		}

		public bool IsOkEnabled
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region IEditViewable
		public void Clear()
		{
		}

		/// <summary>
		/// Clone and CopyFrom are left unsupported: no edit dialog gets an event list to copy and restore
		/// (the phase dialog edits the lists in place through the data wrapper), so nothing calls them.
		/// </summary>
		public IEditViewable Clone()
		{
			throw new NotSupportedException();
		}

		public void CopyFrom(IEditViewable source, bool nowrap = false)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region View Methods
		public override void Detach()
		{
			base.Detach();
            Globals.EventAggregator.Unsubscribe(this);
            wrapperHandler.UnregisterEventViewChanged(OnEventViewChanged);
        }

        private void OnEventViewChanged(bool detach)
        {
            this.NotifyEventChanged();
        }
        #endregion
        #region Zalrevel.Events.Models.Events
        /// <summary>
        /// Handle event list changes
        /// event.Id is not available here anymore, you're not able to check which Event has been changed
        /// You can get the Event-Id like this: "EVENT_" + event.MasterId.ToUpper()
        /// There is no good way of doing this, because you don't know what has been changed in the eventlibrary
        /// So you have to do an full Update
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public Task HandleAsync(EventLibraryChangedEvent message, CancellationToken cancellationToken)
        {
            // The library does not say which event changed, so everything is reloaded before the
            // bindings are told to re-read.
            Globals.EventLibraryViewModel.ReloadEvents(false);

			NotifyAll();
            this.NotifyOfPropertyChange(() => this.EnumeratedLibrary);

            return Task.CompletedTask;
        }
        #endregion
        #region EventHandler
        ///<inheritdoc/>
        public Task HandleAsync(ConditionChanged message, CancellationToken cancellationToken)
        {
            // Conditions can change how events nest, so the wrappers are rebuilt before the
            // bindings re-read EventList.
            wrapperHandler.WrapNested();
			NotifyAll();              // On title row changes
			return Task.CompletedTask;
		}
		///<inheritdoc/>
		public Task HandleAsync(AliasChanged message, CancellationToken cancellationToken)
	    {
			NotifyAll();              // On title row changes
			return Task.CompletedTask;
		}

		private void NotifyAll() // Task/536
		{
			this.NotifyOfPropertyChange(() => this.EventList);
			this.NotifyOfPropertyChange(() => this.IsEventListEmpty);
			this.NotifyOfPropertyChange(() => this.IsVisible);
		}
        #endregion
        #region Command Methods
        ///<inheritdoc/>
        public override void AddViewItem(string id)
        {
            // Special events live in the life cycle's special events list, so they go there and
            // never into this list's categories.
            if (IdPrefix.IsSpecialEvent(id))
            {
                wrapperHandler.Relay.GetLifeCycleViewModel().SpecialEvents.AddViewItem(id);
                return;
            }
            wrapperHandler.AddEvent(id, ItemsType,  ()=> this.NotifyEventChanged());
		}

		///<inheritdoc/>
		public override void DeleteViewItem()
        {
            if (CurrentViewItem != null)
            {
                var id = CurrentViewItem.EventId();
                // Maps event ids to the conditions that use them; any id found here is blocked
                // from deletion unless it appears more than once in the view.
                var eicd = DataModelHelpers.EventsInConditions(wrapperHandler.EventView, true);
                // Logic:
                // If the id is used by more than one <event> in this view or by conditions, we don't care
                //    what the name text is, as long as it's unique
                // Else:
                //   If the name exists as an alias either we're IN the alias editor and it's an internal usage
                //     OR we're NOT in the alias and it's an error
                bool usedTwiceInView = DataModelHelpers.EnumerateEvents(wrapperHandler.EventView, DataModelHelpers.FindArg.All).Where(x => x.EventId() == id).Select(y => y).Count() > 1;
                // The assessment lookup only runs when this is the last use in the view, because a
                // duplicate can go without touching the assessment.
                bool usedInCs = !usedTwiceInView && Globals.Shell.GetScenario().StringFoundInAssessment(id);
                if (usedInCs && Globals.MessageBox(Resources.Application.UsedInAssessment, Resources.Application.WindowTitle_Warning, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    return;
                }
				// The event may go if another copy remains or if no condition refers to it; a
				// single copy used by a condition is refused.
				if (usedTwiceInView || !eicd.ContainsKey(id))
				{
					// Delete selected event and remove empty categories (wrapper must not be accessed after delete, it is removed from the list)
					int eidx = EventList.ToList().IndexOf(CurrentViewItem);
					DeleteEventAndCategory(CurrentViewItem);
					// Workaround for Task 522
					if (eidx > -1)
					{
						CurrentViewItem = EventList.ElementAtOrDefault(eidx);
					}
					this.NotifyOfPropertyChange(() => this.EventList);
					this.NotifyOfPropertyChange(() => this.IsEventListEmpty);
					NotifyEventChanged();
				}
				else
				{
					LifeCycleViewModel.ShowCannotDeleteEventMessage(wrapperHandler.EventView, id);
				}
			}
		}

		public void NotifyEventChanged()
		{
			this.NotifyOfPropertyChange(() => this.EventList);
			this.NotifyOfPropertyChange(() => this.IsEventListEmpty);
			// Marks library usage as stale so the library view recomputes which events are in use.
			Globals.EventLibraryViewModel.EventUsageChanged = true;
        }
		#endregion

		#region Edit Mode
		/// <summary>
		/// Check whether the event list is valid
		/// </summary>
		public bool IsValid
		{
			get
			{
				// The final true checks every property, not only the Required ones; the null
				// results argument means errors are discarded and only the bool is returned.
				return Validator.TryValidateObject(wrapperHandler.EventView, new ValidationContext(wrapperHandler.EventView, null, null), null, true);
			}
		}

		/// <summary>
		/// Flag indicating that edit mode funtions allow editing
		/// </summary>
		private bool isEditable = true;
		/// <summary>
		/// The user must be able to empty the correct treatment event list in its entirety and/or delete the correct treatment class.
		/// However, the user mush not be allowed to empty the correct treatment event list in its entirety and/or delete the correct treatment class if
		/// some condition for a response is derived from the correct treatment state.
		/// </summary>
		public override bool IsEditable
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
		#endregion

		#region EventList properties
		/// <summary>
		/// Flag to indicate a "regular" or a special event list( used for having different behavior on some methods like delete) Task 522
		/// </summary>
		public ViewItemsCollectionWrapperBase.ViewItemsCollectionType ItemsType { get; private set; }

		/// <summary>
		/// Selects only standard event wrapper from wrapped view items and returns aggregated underlying event types
		/// </summary>
		public override IEnumerable<AnyViewItemType> EventList
		{
			get
			{
				// Categories can hold collections of several types; only the ones matching
				// ItemsType are flattened, and composite wrappers are skipped.
				return
					from
						e in (from cat in wrapperHandler.CategoryList from col in cat.Collection where col.ViewItemsType == ItemsType select col).Select(col => col.ItemsList).SelectMany(list => list.Cast<StandardEventPresentationWrapper>())
					where !e.IsComposite
					select
						e.Event;
			}
		}
		#endregion
		#region Helper methods

		/// <summary>
		/// Selects only standard event wrapper of appropriate type from wrapped view items
		/// </summary>
		protected IEnumerable<StandardEventPresentationWrapper> WrappedViewItems
		{
			get
			{
				// Cast throws if an item in a matching collection is not a
				// StandardEventPresentationWrapper.
				return from cat in wrapperHandler.CategoryList from col in cat.Collection where col.ViewItemsType == ItemsType from w in col.ItemsList.Cast<StandardEventPresentationWrapper>() select w;
			}
		}

		/// <summary>
		/// Adds family of input event types to the event view
		/// </summary>
		/// <param name="events"></param>
		protected void AddEventsToEventView(IEnumerable<string> events)
		{
			// One undo batch, so adding several events is undone in a single step; the change is
			// notified once after the batch closes.
			using (UndoManager.CreateBatch("AddEvents"))
				events.Apply(e => this.AddViewItem(e));
			NotifyEventChanged();
		}

		/// <summary>
		/// Deletes wrapped view item along with its category if empty
		/// </summary>
		/// <param name="item"></param>
		protected void DeleteEventAndCategory(AnyViewItemType item)
		{
			// Matches by reference against the wrapped event; an item not found in this list is
			// ignored.
			var itemWrapper = WrappedViewItems.FirstOrDefault(w => w.Event == item);
			if (itemWrapper != null)
			{
				// The category is taken before Delete because the wrapper is detached from its
				// collection afterwards.
				var catWrapper = itemWrapper.Collection.CategoryWrapper as StandardCategoryPresentationWrapper;
				itemWrapper.Delete();
				// Delete wrapping category if empty
				if (catWrapper.Collection.All(w => w.IsItemsListEmpty))
					catWrapper.Delete();
			}
		}
		#endregion
		#region Event handlers
		/// <summary>
		/// Process OK event from LibraryViewModel (multi-select)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventObjects"></param>
		protected override void OnBrowseManyOkEvent(object sender, ObservableCollection<object> eventObjects)
		{
			// The dialog hands back event ids as strings; any other item type makes Cast throw.
			AddEventsToEventView(eventObjects.Cast<string>());
		}
		#endregion
	}
}
