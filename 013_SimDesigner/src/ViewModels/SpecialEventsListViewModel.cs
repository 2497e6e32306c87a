using Zalrevel.ScenarioFileLib;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// Keeps two lists: the events the user entered by hand, and everything shown, which is rebuilt
	/// from the wrapper handler's special events category.
	/// </summary>
	public class SpecialEventsListViewModel : EventListViewModelBase, IHandle<ConditionChanged>
	{
		private WrapperHandler wrapperHandler;
		private ObservableCollectionEx<SpecialEventPresentationWrapper> manualSpecialEvents = new ObservableCollectionEx<SpecialEventPresentationWrapper>();
		private ObservableCollectionEx<SpecialEventPresentationWrapper> allSpecialEvents = new ObservableCollectionEx<SpecialEventPresentationWrapper>();

		#region Constructor
		/// <summary>
		/// Default Constructor
		/// </summary>
		public SpecialEventsListViewModel(WrapperHandler wrapperHandler)
		{
			this.wrapperHandler = wrapperHandler;
			// Hands the handler callbacks so it can read and change the manual list without
			// referencing this class.
			wrapperHandler.RegisterSpecialEventsCallSet(() => ManualSpecialEvents, AddManualEvent, DeleteManualEvent, ExistManualEvent, RefreshList);
			DisplayName = Resources.Application.WindowTitle_SpecialEventsListViewModel.ToUpper();
			Globals.EventAggregator.SubscribeOnPublishedThread(this);
		}

		public void CopyFrom(SpecialEventsListViewModel other)
		{
			// Only Id, Reference, ResponseType and CanAddResponse are copied, into new wrappers
			// created with null for the remaining constructor arguments.
			manualSpecialEvents = new ObservableCollectionEx<SpecialEventPresentationWrapper>();
			foreach(var epw in other.ManualSpecialEvents)
			{
				var copy = new SpecialEventPresentationWrapper(wrapperHandler.Relay,null,null);
				copy.Id = epw.Id;
				copy.Reference = epw.Reference;
				copy.ResponseType = epw.ResponseType;
				copy.CanAddResponse = epw.CanAddResponse;
				manualSpecialEvents.Add(copy);
			}
		}
		#endregion
		
		///<inheritdoc/>
		public override void Detach()
		{
			base.Detach();
			Globals.EventAggregator.Unsubscribe(this);
		}

		#region EventHandlers
		/// <summary>
		/// Handler for condition changes
		/// </summary>
		/// <param name="message"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		public Task HandleAsync(ConditionChanged message, CancellationToken cancellationToken)
		{
			wrapperHandler.WrapSpecialEvents();	// to refresh in some special cases
			RefreshList();
			NotifyAll();
			return Task.CompletedTask;
		}

		/// <summary>
		/// Restore list from manually entered events and wrapped view items collection
		/// </summary>
		public void RefreshList()
		{
			if (wrapperHandler is null)
				return; // Workaround for MessageExprTreeModel.De/Initialize being called in unbalanced order.
			if (wrapperHandler.SpecialEventsCategory is null)
				return;
			allSpecialEvents.Clear();
			var ocollection = wrapperHandler.SpecialEventsCategory.Collection.FirstOrDefault();
			if (ocollection != null)
			{
				// The displayed list is rebuilt from the first collection of the category only.
				allSpecialEvents = new ObservableCollectionEx<SpecialEventPresentationWrapper>(ocollection.ItemsList.Cast<SpecialEventPresentationWrapper>());
				// Task 616
				manualSpecialEvents = (ObservableCollectionEx<SpecialEventPresentationWrapper>)manualSpecialEvents.Where(e => e.Condition == null || !allSpecialEvents.Any(epw => epw.Id == e.Id && epw.Reference == e.Reference)).ToList();
			}
			NotifyAll();
		}
		#endregion

		#region Command Methods
		///<inheritdoc/>
		public override void AddViewItem(string id)
		{
			// Note .202 allow witespaces to become part of attribute value (id)
			if (!(string.IsNullOrEmpty(id)) && IdPrefix.IsSpecialEvent(id) && !manualSpecialEvents.Any(sepw => sepw.Id == id))
			{
				wrapperHandler.AddEvent(id, ViewItemsCollectionWrapperBase.ViewItemsCollectionType.SpecialEvents);
				SortEvents();
				NotifyAll();
			}
		}

		///<inheritdoc/>
		public override void DeleteViewItem()
		{
			if (CurrentViewItem != null)
			{
				var id = CurrentViewItem.EventId();
				var eicd = DataModelHelpers.EventsInConditions(wrapperHandler.EventView, true);
				// Gather all special events wrappers based upon the selected event view item
				// Note that users can add a special event more than once (with different conditions hence different responses)
				var seProjection = manualSpecialEvents.Where(epw => epw.Event == CurrentViewItem ).ToList();
				// Nothing matched the selection by reference, so every wrapper with the same id is
				// removed, because one special event can appear more than once with different
				// conditions.
				if (!(seProjection.Count > 0))
				{
					// if that special event not found find all with the same id
					// Note that users can add a special event more than once (with different conditions hence different responses)
					seProjection = wrapperHandler.SpecialEventsCategory.Collection.FirstOrDefault().ItemsList.Cast<SpecialEventPresentationWrapper>().Where(epw => epw.Id == CurrentViewItem.EventId()).ToList();
				}
				// All matching copies are deleted inside one undo batch, but only when no
				// condition uses the id.
				if (seProjection.Count > 0 && !eicd.Keys.Contains(id))
				{
					using (UndoManager.CreateBatch("Delete ViewItem"))
						seProjection.ForEach(epw => epw.Delete());
					RefreshList();
					NotifyAll();
				}
                else
                {
                    if (eicd.Keys.Contains(id))
                    {
                        LifeCycleViewModel.ShowCannotDeleteEventMessage(wrapperHandler.EventView, id);
                    }
				}
			}
		}

		/// <summary>
		/// Add special event to manual events list
		/// </summary>
		/// <param name="epw"></param>
		public bool AddManualEvent(SpecialEventPresentationWrapper epw)
		{
			// Only ids starting with the special event prefix are accepted; anything else returns
			// false and changes nothing.
			if (epw != null && epw.Id.StartsWith(IdPrefix.ZalrevelEventSpecial))
			{
				manualSpecialEvents.Add(epw);
				allSpecialEvents.Add(epw);
				// Sorting swaps in a new collection instance, so the bindings only see it after a
				// property change notification.
				SortEvents();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Delete special event from manual events list
		/// </summary>
		/// <param name="epw"></param>
		public bool DeleteManualEvent(SpecialEventPresentationWrapper epw)
		{
			if (epw != null && epw.Id.StartsWith(IdPrefix.ZalrevelEventSpecial) && manualSpecialEvents.Contains(epw))
			{
				// Only the manual list is changed; the displayed list is left as is until the next
				// RefreshList.
				manualSpecialEvents.Remove(epw);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Check if manual event exists in manual list
		/// </summary>
		/// <param name="epw"></param>
		/// <returns></returns>
		public bool ExistManualEvent(SpecialEventPresentationWrapper epw)
		{
			if (epw != null && epw.Id.StartsWith(IdPrefix.ZalrevelEventSpecial) && manualSpecialEvents.Contains(epw))
			{
				return true;
			}
			return false;
		}
		///<inheritdoc/>
		public override void BrowseMany()
		{
			Globals.EventLibraryViewModel.ShowDialog(null, true, true, (s, events) => OnBrowseManyOkEvent(s, events), true);
		}

		///<inheritdoc/>
		public override bool IsVisible
		{
			get
			{
				// The special list is visible only when it has items, unlike the base class, which
				// uses a flag.
				return !IsEventListEmpty;
			}
		}
		#endregion
		#region SpecialEventList properties
		///<inheritdoc/>
		public override IEnumerable<AnyViewItemType> EventList
		{
			get
			{
				// One entry per name, so an event added several times with different conditions is
				// shown once.
				return allSpecialEvents.Distinct(s => s.Name).Select(epw => epw.Event);
			}
		}

		/// <summary>
		/// Manually entered special events view wrapper collection
		/// </summary>
		public IEnumerable<SpecialEventPresentationWrapper> ManualEventList
		{
			get
			{
				return manualSpecialEvents;
			}
		}
		#endregion
		#region SimpleSpecialEventProperties
		/// <summary>
		/// Exposes all special events properties
		/// </summary>
		public ObservableCollectionEx<SpecialEventPresentationWrapper> ManualSpecialEvents
		{
			get
			{
				return manualSpecialEvents;
			}
		}
		#endregion
		#region Event list properties
		///<inheritdoc/>
		public override List<EventId> EnumeratedLibrary
		{
			get
			{
				return Globals.EventLibraryViewModel.SpecialEventIdList;
			}
		}
		#endregion
		#region Event handlers
		/// <summary>
		/// Process OK event from LibraryViewModel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventObjects"></param>
		protected override void OnBrowseManyOkEvent(object sender, ObservableCollection<object> eventObjects)
		{
			if (eventObjects != null && eventObjects.Count > 0)
			{
				// One undo batch covers the whole selection; a null or empty selection does
				// nothing.
				using (UndoManager.CreateBatch("Add ViewItem"))
				{
					foreach (var item in eventObjects.Cast<string>())
					{
						AddViewItem(item);
					}
				}
			}
		}
		#endregion
		#region Helper methods
		/// <summary>
		/// Sort all special events by name
		/// </summary>
		protected void SortEvents()
		{
			var sorted = allSpecialEvents.OrderBy(e => e.Name);
			allSpecialEvents = new ObservableCollectionEx<SpecialEventPresentationWrapper>(sorted);
		}

		/// <summary>
		/// Notify all to refresh the event list
		/// </summary>
		private void NotifyAll() // Task 536
		{
			this.NotifyOfPropertyChange(() => this.EventList);
			this.NotifyOfPropertyChange(() => this.IsEventListEmpty);
			this.NotifyOfPropertyChange(() => this.IsVisible);
		}
		#endregion
	}
}
