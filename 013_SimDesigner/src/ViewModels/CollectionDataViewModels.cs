/*
 * Presents one category's correct-treatment or related-events list of view items as rows of an
 * event grid and applies grid edits back to the scenario. ViewItemsCollectionData reads and
 * changes the underlying list through Extensions, choosing the list by its isCorrect flag, and
 * calls Category.Handler.eventViewChanged after changes. EventPresentationData ties one view item
 * to that data and forwards delete, replace and move requests to it.
 * StandardViewItemsCollectionWrapper keeps a flat ItemsList in which an expanded composite row is
 * followed by one row per sub-event, keeps the CurrentItems selection in step, and groups scenario
 * changes into undo batches.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Caliburn.Micro;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using LiquidTechnologies.Runtime;
using System;

#endregion

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Pairs one view item with the collection data that owns it, so a grid row can delete, replace
    /// or move its item; results come straight from the ViewItemsCollectionData call.
    /// </summary>
    public class EventPresentationData
    {
        public EventPresentationData(ViewItemsCollectionData collection, AnyViewItemType viewItem, bool isSubEvent = false)
        {
            Collection = collection;
            ViewItem = viewItem;
            IsSubEvent = isSubEvent;
        }

        public ViewItemsCollectionData Collection { get; private set; }

        public AnyViewItemType ViewItem { get; set; } // Public set used during modification of event settings

        /// <summary>
        /// True for rows built from a composite's sub-event list rather than the collection's
        /// top-level list.
        /// </summary>
        public bool IsSubEvent { get; private set; }

        public bool Delete()
        {
            return Collection.DeleteViewItem(ViewItem);
        }

        public bool Replace(AnyViewItemType newViewItem)
        {
            // ViewItem is switched only after the collection accepted the swap, so on failure this
            // object still refers to the item that remains in the scenario.
            if (Collection.ReplaceViewItem(ViewItem, newViewItem))
            {
                ViewItem = newViewItem;
                return true;
            }
            return false;
        }

        public bool ReplaceSub(AnyViewItemType orgViewItem, AnyViewItemType newViewItem)
        {
            // Swaps a child inside this item's composite sub-list at the same index. It needs
            // ViewItem to be composite with a non-null sub-list holding orgViewItem, and it works
            // on the sub-list directly rather than through Collection, so no eventViewChanged call
            // is made here.
            if (ViewItem.IsComposite() &&
                orgViewItem != null &&
                ViewItem.CompositeViewItem.ViewItems != null &&
                ViewItem.CompositeViewItem.ViewItems.ViewItemCol.Contains(orgViewItem) &&
                newViewItem != null)
            {
                int ix = ViewItem.CompositeViewItem.ViewItems.ViewItemCol.IndexOf(orgViewItem);
                ViewItem.CompositeViewItem.ViewItems.ViewItemCol[ix] = newViewItem;
                return true;
            }
            return false;
        }




        public bool MoveUp()
        {
            return Collection.MoveViewItemUp(ViewItem);
        }

        public bool MoveDown()
        {
            return Collection.MoveViewItemDown(ViewItem);
        }
    }

    public class StandardViewItemsCollectionWrapper : ViewItemsCollectionWrapperBase
    {
        /// <summary>
        /// disableRelayDuringMove is true only while DropRows runs, so InsertViewItem skips
        /// relay.GetTriggerEventViewChanged for the drop.
        /// </summary>
        private WrapperRelay relay;
        private ViewItemsCollectionData data;
        private bool disableRelayDuringMove;
        public StandardViewItemsCollectionWrapper(WrapperRelay relay,
                                          StandardCategoryPresentationWrapper parent,
                                          ViewItemsCollectionData data,
                                          ViewItemsCollectionType type) : base(parent, type)
        {
            this.relay = relay;
            this.data = data;
            // Rows are built from the data once here; the first row, if any, starts out selected.
            itemsList = FlattenCategory(relay, data.ItemsType);
            if (!IsItemsListEmpty)
            {
                CurrentItems.Add(itemsList.First());
            }
        }

        /// <summary>
        /// Standard event ids from the global event library view model; AddEvent may append to this
        /// list.
        /// </summary>
        public override List<EventId> AcceptedEventsList => Globals.EventLibraryViewModel.StandardEventIdList;

        public override bool AddEvent(string _id, SimDesigner.DataModels.Scenario _scenario = null)
        {
            // Trims and resolves the id, then adds it inside one undo batch. Special events go to
            // the life cycle's special-events collection, and ret stays false for them. A standard
            // id is cloned from the scenario's first event view if it holds that event, else from
            // the library. A custom id is cloned from the library or newly created. True only when
            // a row was added to this collection.
            var id = _id.Trim();
            var ret = false;
            if (!string.IsNullOrEmpty(id))
            {
                id = DataModelHelpers.FindExistingEventId(id);
                using (UndoManager.CreateBatch("AddEvent"))
                {
                    if (IdPrefix.IsSpecialEvent(id))
                    {
                        relay.GetLifeCycleViewModel().DataWrapper.AddEvent(id, ViewItemsCollectionType.SpecialEvents);
                    }
                    else
                    {
                        // A library event not yet in the accepted list is appended to it when
                        // auto-complete is enabled, so the standard branch below can then take it.
                        if (!IdPrefix.IsCustomEvent(id) && !AcceptedEventsList.Any(e => e.Id == id) &&
                            Globals.EventLibraryViewModel.AllEvents.Any(e => e.EventId == id) &&
                            Globals.SettingsManager.Settings.EventAutoComplete != EventAutoCompleteEnum.None)
                        {
                            AcceptedEventsList.Add(
                                new EventId(new CategoryItem(id, "", false, "",
                                                             false, false, SimDesigner.DataModels.EventGroup.Standard, null, false)));
                        }

                        AnyViewItemType av = null;
                        if (!IdPrefix.IsCustomEvent(id) && AcceptedEventsList.FirstOrDefault(e => e.Id == id) != null)
                        {
                            //first check if this scenario has a setting
                            var avtEvent = DataModelHelpers.Library_FindEvent(Globals.Shell.GetScenario().ScenarioFile.EventViews.EventViewCol[0], id, DataModelHelpers.FindArg.All);
                            if (avtEvent != null)
                            {
                                av = (AnyViewItemType) avtEvent.Clone();
                            }
                            else
                            {
                                av = (AnyViewItemType)Globals.EventLibrary[id].AnyViewItem.Clone();
                            }

                            // Only a value event without a BoolEvent part gets
                            // AllowReportWithoutValue set, and the flag is set on the clone av.
                            if (av.ValueEvent() != null && av.BoolEvent == null)
                            {
                                av.ValueEvent().AllowReportWithoutValue = true;
                            }

                            ret = AddViewItem(av) != null;
                        }
                        else if (IdPrefix.IsCustomEvent(id) && CanAcceptCustomEvents)
                        {
                            var ecs = Globals.EventLibrary[id];
                            if(ecs != null)
                            {
                                av = (AnyViewItemType) ecs.AnyViewItem.Clone();
                            }
                            // When the library has no entry for the id, a fresh custom event is
                            // built and registered in the library under the parent category's
                            // name, but only after AddViewItem succeeded.
                            var isNewCustomEvent = av == null;
                            if (isNewCustomEvent)
                            {
                                av = DataModelHelpers.CreateCustomEvent(id);
                            }
                            if (AddViewItem(av) != null)
                            {
                                if (isNewCustomEvent)
                                    Globals.EventLibrary.AddNewCustomEvent(parent.Name, av);
                                ret = true;
                            }
                        }
                    }
                }
            }

            if (ret)
            {
                // The parent selects this collection only after a successful add; IsChecked is
                // raised on every call.
                parent.Select(this);
            }

            NotifyOfPropertyChange(() => IsChecked);
            return ret;
        }

        /// <summary>
        ///     Remove the item from the list of events.
        /// </summary>
        public bool DeleteItem(EventPresentationWrapperBase item, bool itemBeingMoved = false)
        {
            // Changes only the grid rows, not the scenario data. Removing a composite container
            // also removes every row whose CompositeContainer is that item, though ret reports
            // only the item's own removal. With itemBeingMoved true, as DropRows passes, the relay
            // trigger is skipped.
            bool ret = false;
            if (ItemsList.Contains(item))
            {
                if (CurrentItems.Contains(item))
                {
                    CurrentItems.Remove(item);
                }
     
                ret = ItemsList.Remove(item);
                if ((item as StandardEventPresentationWrapper).IsCompositeContainer)
                {
                    // ToList takes a snapshot of the child rows first, so ItemsList is not changed
                    // while Where is still walking it.
                    ItemsList.Where(sub => sub is StandardEventPresentationWrapper s
                                                                    && s.IsComposite
                                                                    && s.CompositeContainer == item)
                             .ToList()
                             .ForEach(sub => ItemsList.Remove(sub));
                }

                NotifyOfPropertyChange(() => CurrentItems);
                NotifyOfPropertyChange(() => ItemsList);
                // IsItemsListEmpty and CollectionName change only when the last row is gone.
                if (ItemsList.Count == 0)
                {
                    NotifyOfPropertyChange(() => IsItemsListEmpty);
                    NotifyOfPropertyChange(() => CollectionName); // Add "[Empty]" to [Collection Name] tag
                }
                if (!itemBeingMoved)
                    relay.GetTriggerEventViewChanged(false);
            }

            NotifyOfPropertyChange(() => IsChecked);
            return ret;
        }

        /// <summary>
        ///     Implements inserting an item into the items list vs inserting it into the scenario containing the list
        /// </summary>
        public bool InsertItem(EventPresentationWrapperBase item, int pos)
        {
            // Any position outside 0..Count-1 appends; AddViewItem passes -1, and pos equal to
            // Count also ends up at the end.
            if (pos >= 0 && pos < ItemsList.Count)
            {
                ItemsList.Insert(pos, item);
            }
            else
            {
                ItemsList.Add(item);
            }

            NotifyOfPropertyChange(() => ItemsList);
            // A count of one means the list has just left the empty state.
            if (ItemsList.Count == 1)
            {
                NotifyOfPropertyChange(() => IsItemsListEmpty);
                NotifyOfPropertyChange(() => CollectionName); // Remove "[Empty]" from [Collection Name] tag
            }

            return true;
        }

        public override void AddResponse(EventPresentationWrapperBase item)
        {
            // Builds a frame whose only condition is an any-condition on the row's event id and
            // opens it in an edit dialog; the scenario is changed in AddResponseDlgClosed, and
            // only if the dialog was not canceled.
            using (UndoManager.CreateBatch("AddResponse"))
            {
                var condition = ConditionFacade.CreateAnyCondition(item.Id);
                var frame =
                    new ExecutionElementType {
                        Conditions = new ConditionsType()
                    };
                frame.Conditions.ConditionCol.Add(condition);
                var viewModel =
                    new AutomaticResponseViewModel(relay.GetLifeCycleViewModel().Scenario, frame,
                        FrameViewModel.ResponseLocationEnum.Exit, relay.GetLifeCycleViewModel(),
                        Application.AutomaticResponseViewModel_NewResponse);
                var dialog = new EditDialogViewModel(viewModel, false);
                dialog.Closed = (sender, canceled) => AddResponseDlgClosed(sender, canceled, item);
                Globals.WindowManager.ShowDialog(dialog);
            }
        }

        protected void AddResponseDlgClosed(object sender, bool canceled, EventPresentationWrapperBase item)
        {
            // On confirm, makes sure the event view has a handlers list with at least one handler,
            // then adds a clone of the edited frame to the first handler and records it in
            // EventViewHandlers under the row's id.
            if (!canceled)
            {
                using (UndoManager.CreateBatch("AddAutoResponseStandard"))
                {
                    // Generate a unique storage ID for the response.
                    var newStorageId = relay.GetLifeCycleViewModel().Scenario.GetNextStorageID();

                    if (relay.GetLifeCycleViewModel().EventView.Handlers == null)
                    {
                        relay.GetLifeCycleViewModel().EventView.Handlers = new HandlersType();
                    }
                    if (relay.GetLifeCycleViewModel().EventView.Handlers.HandlerCol.Count == 0)
                    {
                        relay.GetLifeCycleViewModel().EventView.Handlers.HandlerCol.Add(new HandlerExecutionElementsType());
                    }
                    var parent = relay.GetLifeCycleViewModel().EventView.Handlers.HandlerCol[0];

                    var dialog = sender as EditDialogViewModel;
                    var autoviewModel = dialog.EditedObject as AutomaticResponseViewModel;

                    // CopyFromWrapper runs before Frame is cloned, so the clone is taken after
                    // that call's changes.
                    autoviewModel.CopyFromWrapper();

                    // Insert into the scenario.
                    var frame = (ExecutionElementType)autoviewModel.Frame.Clone();
                    // The clone, not the dialog's frame, gets the new storage id and goes into the
                    // scenario.
                    frame.StorageId = newStorageId;
                    parent.ExecutionElementCol.Add(frame);
                    relay.GetLifeCycleViewModel().EventViewHandlers.AddToList(item.Id, frame);
                    relay.GetTriggerEventViewChanged(true);// used for routines edited within a checklist
                }
            }
        }

        public bool DeleteAutomaticResponse(AutomaticResponse response)
        {
            // Uses the life cycle view model's event view as the owner of the response.
            return DeleteAutomaticResponse(relay.GetLifeCycleViewModel().EventView, response);
        }

        public override void DeleteRows()
        {
            // The selection is first widened to whole composite groups, then rows are deleted in
            // grid order.
            if (CurrentItems.Count > 0)
            {
                ExpandCurrentItems();
                var sortedItems = CurrentItems.OrderBy(epw => ItemsList.IndexOf(epw));
                foreach (EventPresentationWrapperBase selected in sortedItems)
                {
                    selected.Delete();
                }
            }
        }

        public override void MoveRowsUp()
        {
            // Selected rows are taken top-down. maxIndex is an exclusive lower bound: the index of
            // the last row placed or blocked, so no row passes a selected row above it. moveCount
            // steps over sub-rows above, so a row lands above a whole group. Example: [A, C, c1,
            // c2, B] with C a container and B selected at 4: moveCount goes -1, -2, -3, B moves to
            // index 1 giving [A, B, C, c1, c2], and maxIndex becomes 1.
            if (CurrentItems.Count > 0)
            {
                ExpandCurrentItems();
                var sortedItems = CurrentItems.OrderBy(epw => ItemsList.IndexOf(epw));
                var maxIndex = -1; // It's -1 rather than 0 so that we can tell when we're hitting the 0 item.
                foreach (EventPresentationWrapperBase selected in sortedItems)
                {
                    var index = ItemsList.IndexOf(selected);
                    var moveCount = -1;
                    while ((index + moveCount > maxIndex) && ((ItemsList[index + moveCount] as StandardEventPresentationWrapper).IsComposite)) moveCount--;
                    if (index + moveCount > maxIndex)
                    {
                        // A sub-event row is not in the top-level list, so MoveUp returns false
                        // for it; the IsComposite check still lets that row move in the grid along
                        // with its container.
                        if ((selected as StandardEventPresentationWrapper).MoveUp()  || (selected as StandardEventPresentationWrapper).IsComposite)
                        {
                            // By setting EnableCurrentItems to false we disable adding the moved-up item to CurrentItems
                            // allowing us to keep the same graph as being selected while deselecting the moved-up item.
                            // This is done so rapid pushes on the up button work the way people expect (i. e.
                            // only selected items move up or down.
                            EnableCurrentItems = false;
                            ItemsList.MoveRelative(moveCount, selected);
                            EnableCurrentItems = true;
                            maxIndex = index + moveCount;
                        }
                        else
                        {
                            // A row that did not move becomes the new bound, so the next selected
                            // row cannot jump above it.
                            maxIndex++;
                        }
                    }
                    else
                    {
                        maxIndex++;
                    }
                }
            }
        }

        public override void MoveRowsDown()
        {
            // Mirror of MoveRowsUp, bottom-up, with minIndex an exclusive upper bound starting at
            // Count. If the row below is a container, moveCount grows over its sub-rows. Example:
            // [B, C, c1, c2] with B selected at 0: moveCount reaches 3, B moves to give [C, c1,
            // c2, B], and minIndex becomes 3. Unlike moving up, a row moves only when MoveDown
            // succeeds in the data.
            if (CurrentItems.Count > 0)
            {
                ExpandCurrentItems();
                var sortedItems = CurrentItems.OrderBy(epw => ItemsList.IndexOf(epw)).Reverse();
                var minIndex = ItemsList.Count;
                foreach (EventPresentationWrapperBase selected in sortedItems)
                {
                    int index = ItemsList.IndexOf(selected);
                    var moveCount = 1;
                    if (index + moveCount < minIndex && (ItemsList[index + moveCount] as StandardEventPresentationWrapper).IsCompositeContainer)
                    {
                        // we need to move past composite items as well
                        // look ahead for all children
                        while (index + moveCount + 1 < minIndex && (ItemsList[index + moveCount + 1] as StandardEventPresentationWrapper).IsComposite)
                        {
                            moveCount++;
                        }
                    }
                    if (index + moveCount < minIndex && (selected as StandardEventPresentationWrapper).MoveDown())
                    {
                        EnableCurrentItems = false;
                        ItemsList.MoveRelative(moveCount, selected);
                        EnableCurrentItems = true;
                        minIndex = index + moveCount;
                    }
                    else
                    {
                        // A blocked row lowers the bound by one, so the rows above it stay below
                        // nothing they would have to pass.
                        minIndex--;
                    }
                }
            }
        }

        public override void DropRows(DataGridEx.DropInfo dropInfo)
        {
            // Only a standard, non-sub-event row can be dropped. Its event is cloned and inserted
            // at the drop index, pushed past any sub-rows there so it never lands inside a
            // composite group. For a Move drop the source row is then deleted. Everything is one
            // undo batch, with the relay trigger muted for the whole call.
            disableRelayDuringMove = true;
            if (dropInfo != null && dropInfo.Data is StandardEventPresentationWrapper && !(dropInfo.Data as StandardEventPresentationWrapper).IsComposite)
            {
                var selected = dropInfo.Data as StandardEventPresentationWrapper;
                int index = dropInfo.DropIndex;
                // skip past composite sub-items at the drop position
                while (index < ItemsList.Count && (ItemsList[index] as StandardEventPresentationWrapper).IsComposite)
                {
                    index++;
                }
                using (UndoManager.CreateBatch("AddEvents"))
                {
                    var av = (AnyViewItemType)selected.Event.Clone();

                    StandardEventPresentationWrapper newItem = null;
                    if (index >= ItemsList.Count)
                    {
                        newItem = AddViewItem(av);
                    }
                    else
                    {
                        newItem = InsertViewItem(av, index);
                    }
                    if (newItem != null)
                    {
                        index++;
                        if (dropInfo.Action == DataGridEx.DropInfo.DropAction.Move)
                        {
                            selected.Delete(true);
                        }
                    }
                    selected.NotifyOfPropertyChange("CanDelete");
                    newItem.NotifyOfPropertyChange("CanDelete");
                }
            }

            disableRelayDuringMove = false;
        }

        public int ViewItemIndex(StandardEventPresentationWrapper item)
        {
            // Index in the flat grid list, counting sub-event rows; -1 when absent.
            return ItemsList.IndexOf(item);
        }

        public StandardEventPresentationWrapper AddViewItem(AnyViewItemType v)
        {
            // Position -1 appends both in the grid and, as passed through InsertViewItem, in the
            // data.
            return InsertViewItem(v, -1);
        }

        public StandardEventPresentationWrapper InsertViewItem(AnyViewItemType v, int pos)
        {
            // pos is a grid row index, while the data list holds only top-level items, so
            // sub-event rows before pos are subtracted. Example: [A, C, c1, c2, B] with pos 4 has
            // two sub-rows before it, so the data position is 2, between C and B. For pos -1, Take
            // yields nothing and -1 goes through unchanged. The selection is replaced by the new
            // row and its sub-rows, and the new wrapper or null is returned.
            var ret = false; 
            // Need to deal woth the fact that pos may be for an Inserted Evet not part of the collection
            int eventCountChildren = ItemsList.Take(pos)
                                              .Where(item => (item as StandardEventPresentationWrapper).IsComposite).Count();
            StandardEventPresentationWrapper newItem = null;
            if (data.InsertViewItem(v, pos-eventCountChildren))
            {
                var pd = new EventPresentationData(data, v);
                newItem = new StandardEventPresentationWrapper(relay, this, pd);
                if (v.IsComposite())
                {
                    // Unlike FlattenCategory, ShowAsSimple is not checked here: every inserted
                    // composite gets container status and sub-rows.
                    newItem.IsCompositeContainer = true;
                }
                ret = InsertItem(newItem, pos);
                if (ret)
                {
                    // The selection is cleared so that only the new row, and any sub-rows added
                    // below, end up selected.
                    currentItems.Clear();
                    CurrentItems.Add(newItem);
                    if (v.IsComposite())
                    {
                        foreach (var element in v.CompositeViewItem.ViewItems.ViewItemCol)
                        {
                            if (ret)
                            {
                                var pdChild = new EventPresentationData(data, element, true);
                                var newItemChild = new StandardEventPresentationWrapper(relay, this, pdChild) { CompositeContainer = newItem };
                                if(pos>=0) 
                                {
                                    // Move insert location forward to ensure adding composite then correctly adds its children.
                                    pos++;
                                }
                                if (ret = InsertItem(newItemChild, pos))
                                {
                                    CurrentItems.Add(newItemChild);
                                }
                            }
                        }
                    }
                    // The relay trigger is skipped while DropRows has disableRelayDuringMove set.
                    if (!disableRelayDuringMove)
                        relay.GetTriggerEventViewChanged(false);
                }
            }
            NotifyOfPropertyChange(() => IsChecked);
            return ret ? newItem : null;
        }

        /// <summary>
        /// Generates a formatted CollectionName to use in the Checklist columns DataGrid header
        /// </summary>
        public override string CollectionName
        {
            get
            {
                // Uses the stored display name when there is one, else the default title for
                // correct treatment or related events. When the list is empty and the name is not
                // empty, the empty marker is appended after a space.
                var name =  string.Empty;
                if(data.ItemsType != null && data.ItemsType.DisplayName != null)
                    name = data.ItemsType.DisplayName.PrimitiveValue;
                else
                {
                    name = ViewItemsType == ViewItemsCollectionType.CorrectTreatment ? Application.WindowTitle_CorrectTreatment : Application.WindowTitle_RelatedEvents;
                }

                if (IsItemsListEmpty && !string.IsNullOrEmpty(name))
                {
                    name += " " + Application.ViewItemsCollectionWrapper_PemptyP;
                }
                return name;
            }
            set
            {
                // A collection that shows the default name may have no items data or display name
                // yet; storing it makes both, with the default name, as the getter shows.
                if (data.ItemsType == null || data.ItemsType.DisplayName == null)
                {
                    if (ViewItemsType == ViewItemsCollectionType.CorrectTreatment) { data.Category.Category.CorrectTreatmentData(data.ItemsType ?? new ViewItemsType()); }
                    else { data.Category.Category.RelatedEventsData(data.ItemsType ?? new ViewItemsType()); }
                }
                // Strips the empty marker the getter appends, plus trailing spaces, so a header
                // text read back and stored again does not keep the marker.
                if (value.EndsWith(Application.ViewItemsCollectionWrapper_PemptyP))
                {
                    data.ItemsType.DisplayName.PrimitiveValue =
                        value.Substring(0, value.Length - Application.ViewItemsCollectionWrapper_PemptyP.Length).TrimEnd(' ');
                }
                else
                {
                    data.ItemsType.DisplayName.PrimitiveValue = value;
                }
            }
        }

        public void Update()
        {
            // Each row, sub-event rows included, lowers its id's count by one in the dictionary
            // from GetUsedEventRefCount; ids the dictionary lacks are skipped. ItemsList is then
            // rebuilt from the data.
            var eventsUsed = relay.GetUsedEventRefCount();
            foreach (var epwb in ItemsList)
            {
                int count;
                if (eventsUsed.TryGetValue(epwb.Id, out count))
                    eventsUsed[epwb.Id] = --count;
            }

            ItemsList = FlattenCategory(relay, data.ItemsType);
        }

        private ObservableCollectionEx<EventPresentationWrapperBase> FlattenCategory(WrapperRelay relay, ViewItemsType flattee)
        {
            // Each top-level item becomes one row with IsEvent set. A composite is expanded,
            // marked as container and followed by one row per sub-event pointing back to it,
            // unless ShowAsSimple is both valid and true, in which case it stays a single row. A
            // null list gives an empty collection.
            var flattened = new List<StandardEventPresentationWrapper>();
            if (flattee != null)
            {
                foreach (var item in flattee.ViewItemCol)
                {
                    var pd = new EventPresentationData(data, item);
                    var itemWrapped = new StandardEventPresentationWrapper(relay, this, pd) { IsEvent=true };
                    flattened.Add(itemWrapped);

                    if (item.IsComposite()) 
                    {
                        // add the sub items in the item
                        if (!item.CompositeViewItem.IsValidShowAsSimple || ! item.CompositeViewItem.ShowAsSimple)
                        {
                            itemWrapped.IsCompositeContainer = true;
                            foreach (var subEvent in item.CompositeViewItem.ViewItems.ViewItemCol)
                            {
                                var pdChild = new EventPresentationData(data, subEvent, true);
                                flattened.Add(new StandardEventPresentationWrapper(relay, this, pdChild) {CompositeContainer = itemWrapped});
                            }
                        }
                    }
                }
            }
            return new ObservableCollectionEx<EventPresentationWrapperBase>(flattened);
        }
        private IEnumerable<EventPresentationWrapperBase> ExpandItems(IEnumerable<EventPresentationWrapperBase> items)
        {                    
            // Widens a selection to whole composite groups: a container adds its sub-rows and
            // itself, a sub-row adds its siblings and its container, any other row adds only
            // itself. Union and Distinct drop duplicates; the order is not grid order, so callers
            // sort by index.
            return items.Aggregate(Enumerable.Empty<EventPresentationWrapperBase>(), 
                (running, next) => running
                    .Union((next as StandardEventPresentationWrapper).IsCompositeContainer ? ItemsList.Where(epw => (epw as StandardEventPresentationWrapper).CompositeContainer == next).Union(Enumerable.Repeat(next, 1))
                          : (next as StandardEventPresentationWrapper).IsComposite ? ItemsList.Where(epw => ((epw as StandardEventPresentationWrapper).CompositeContainer == ((next as StandardEventPresentationWrapper).CompositeContainer))).Union(Enumerable.Repeat(((next as StandardEventPresentationWrapper).CompositeContainer),1)) : Enumerable.Repeat(next, 1))).Distinct();

        }
        /// <summary>
        /// Add child components of CI groups to select list
        /// </summary>
        private void ExpandCurrentItems()
        {
            // grab child items and add to CurrentItems
            foreach (EventPresentationWrapperBase item in ExpandItems(CurrentItems))
            {
                // Null entries are skipped; they come from a sub-row whose CompositeContainer is
                // null.
                if (item != null && !CurrentItems.Contains(item))
                    CurrentItems.Add(item);
            }
        }
    }

    /// <summary>
    /// Every operation acts on either the correct-treatment list or the related-events list of
    /// Category.Category, chosen once by isCorrect; successful changes call
    /// Category.Handler.eventViewChanged.
    /// </summary>
    public class ViewItemsCollectionData
    {
        private bool isCorrect;

        public ViewItemsCollectionData(CategoryPresentationData category, bool isCorrect)
        {
            Category = category;
            this.isCorrect = isCorrect;
        }

        public CategoryPresentationData Category { get; private set; }

        public ViewItemsType ItemsType
        {
            // Read anew from the category on each access; it can be null, which the methods below
            // check before use.
            get { 
                 if (!isCorrect)
                 {
                     return Extensions.RelatedEventsData(Category.Category);
                 }
                return Extensions.CorrectTreatmentData(Category.Category);
            }
        }

        public bool InsertViewItem(AnyViewItemType item, int pos)
        {
            // Any non-null item is inserted through Extensions, and true is returned without
            // checking the position; the wrapper passes -1 to append.
            if (item != null)
            {
                if (isCorrect)
                { 
                    Extensions.AddCorrectViewItem(Category.Category, item, pos);
                }
                else
                {
                    Extensions.AddRelatedViewItem(Category.Category, item, pos);
                }
                Category.Handler.eventViewChanged();
                return true;
            }
            return false;
        }

        public bool DeleteViewItem(AnyViewItemType item)
        {
            bool ret;
            // The Extensions result is passed through, and eventViewChanged fires only when an
            // item was removed.
            if (isCorrect)
            {
                ret = Extensions.DeleteCorrectViewItem(Category.Category, item);
            }
            else
            {
                ret = Extensions.DeleteRelatedViewItem(Category.Category, item);
            }
            if (ret)
            {
                Category.Handler.eventViewChanged();
            }
            return ret;
        }

        public bool ReplaceViewItem(AnyViewItemType oldViewItem, AnyViewItemType newViewItem)
        {
            // The new item takes the old one's index, so order is kept.
            if (ItemsType != null &&
                oldViewItem != null &&
                ItemsType.ViewItemCol.Contains(oldViewItem) &&
                newViewItem != null)
            {
                int ix = ItemsType.ViewItemCol.IndexOf(oldViewItem);
                ItemsType.ViewItemCol[ix] = newViewItem;
                Category.Handler.eventViewChanged();
                return true;
            }
            return false;
        }

        public bool MoveViewItemUp(AnyViewItemType item)
        {
            // Removes and reinserts one slot earlier; index 0 returns false. Example: [A, B, C]
            // with B at 1 gives [B, A, C]. If the delete fails, the && skips the insert. A
            // successful move fires eventViewChanged twice.
            if (ItemsType != null && item != null && ItemsType.ViewItemCol.Contains(item))
            {
                int ix = ItemsType.ViewItemCol.IndexOf(item);
                if (ix > 0)
                {
                    return (DeleteViewItem(item) && InsertViewItem(item, ix-1));
                }
            }
            return false;
        }

        public bool MoveViewItemDown(AnyViewItemType item)
        {
            // The last item returns false. Example: [A, B, C] with B at 1: deleting gives [A, C],
            // and reinserting at 2 gives [A, C, B].
            if (ItemsType != null && item != null && ItemsType.ViewItemCol.Contains(item))
            {
                int ix = ItemsType.ViewItemCol.IndexOf(item);
                if (ix < ItemsType.ViewItemCol.Count-1)
                {
                    return (DeleteViewItem(item) && InsertViewItem(item, ix+1));
                }
            }
            return false;
        }
    }
}
