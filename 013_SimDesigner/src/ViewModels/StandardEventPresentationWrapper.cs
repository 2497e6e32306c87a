/*
 * Presents one standard event view item in a list, in one of three roles: a single event, a
 * composite container, or a sub-event listed under a container. The wrappers keep a per-id
 * reference count dictionary from the relay. The constructor and renames add references. Delete,
 * rename and sub-event cleanup remove them, and in the delete and edit paths a count at or below
 * zero also deletes the automatic responses for that id. A rename swaps the view item in the data,
 * rewrites matching condition ids in execution frames and automatic responses, then calls the
 * relay's trigger callback to refresh the views. The constructor registers EventViewChanged with
 * the relay, and Detach or a successful Delete unregisters it.
 */
namespace SimDesigner.ViewModels
{
    using Caliburn.Micro;
    using Zalrevel.ScenarioFileLib;
    using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
    using model = SimDesigner.DataModels;
    using SimDesigner.ApplicationEvents;
    using SimDesigner.DataModels;
    using SimDesigner.Resources;
    using SimDesigner.Views;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using unifiedtools = UnifiedTools;

    /// <summary>
    /// Special wrapper for standard events which have IDs that can't edited as normal events.
    /// This wrapper supports two types of standard events:
    /// 1. Event
    ///    Original is in Events.lib
    /// 2. CompositeEvent
    ///    This type wrapps an event (original in Events.lib) and sets the show as only only event to true
    /// </summary>
    public class StandardEventPresentationWrapper : EventPresentationWrapperBase
    {
        /// <summary>
        /// Reference counts per event id, taken from the relay in the constructor and fetched again
        /// in UpdateCurrentItem. A missing id is treated like a count of zero by the delete paths.
        /// </summary>
        private Dictionary<string, int> usedRefCount;

        /// <summary>
        /// Event ids the relay reports as used. EventChanged reads it to warn before renaming, and
        /// CanDelete and UpdateCurrentItem fetch it again before use.
        /// </summary>
        private IEnumerable<string> usedEvents;

        /// <summary>
        /// Refresh callback from the relay. True is passed after edits, renames and response
        /// deletions, and false after a non-move delete.
        /// </summary>
        private Action<bool> triggerEventViewChanged;

        /// <summary>
        /// Holds the wrapped view item and does the actual delete, replace, sub-replace and move
        /// operations on it.
        /// </summary>
        private EventPresentationData data;

        /// <summary>
        /// Set to null by Detach, after which CanDelete returns false.
        /// </summary>
        private WrapperRelay relay;

        /// <summary>
        /// For a composite sub-event, the wrapper of its container. Assigning it through
        /// CompositeContainer also switches itemType to CompositeEvent.
        /// </summary>
        private StandardEventPresentationWrapper compositeContainer;
        /// <summary>
        /// Role of this wrapper. SingleEvent is the default. CompositeEvent is set only by the
        /// CompositeContainer setter, and CompositeContainer is set by the IsCompositeContainer
        /// setter.
        /// </summary>
        private enum ItemType { SingleEvent, CompositeEvent, CompositeContainer }
        private ItemType itemType = ItemType.SingleEvent;

        /// <summary>
        /// Fetches the relay's shared state, registers for view changes, copies name and id from
        /// the view item, counts one more reference for the id, then builds the automatic response
        /// list.
        /// </summary>
        public StandardEventPresentationWrapper(WrapperRelay relay, StandardViewItemsCollectionWrapper parent, EventPresentationData data):base(relay, parent)
        {
            usedEvents = relay.GetUsedEvents();
            usedRefCount = relay.GetUsedEventRefCount();
            // Must be paired with the unregister call in Detach or in a successful Delete, or the
            // relay keeps calling this wrapper.
            relay.GetRegisterEventViewChanged(EventViewChanged);
            triggerEventViewChanged = relay.GetTriggerEventViewChanged;
            this.relay = relay;
            this.data = data;
            this.Event = data.ViewItem;
            if (data.ViewItem != null)
            {
                this.name = data.ViewItem.Name();
                this.id = data.ViewItem.EventId ();
            }
            // TryGetValue leaves count at 0 when the id is missing, so ++count adds it with 1. An
            // id already held twice goes from 2 to 3.
            int count = 0;
            if ( this.usedRefCount.TryGetValue(this.id, out count ))
            {
                this.usedRefCount[this.id] = ++count;
            }
            else
            {
                this.usedRefCount.Add(this.id, ++count);
            }
            // False means the list is rebuilt rather than only cleared. See EventViewChanged.
            this.EventViewChanged(false);
        }
        
        /// <summary>
        /// Unregisters the view-change callback and drops the relay. The null check lets Detach be
        /// called again without error.
        /// </summary>
        public override void Detach()
        {
            base.Detach();
            if (this.relay != null)
            {
                this.relay.GetUnregisterEventViewChanged(EventViewChanged);
                this.relay = null;
            }
        }

        /// <summary>
        /// Runs the whole delete cascade in one undo batch, so sub-events, counts and automatic
        /// responses come back together on undo.
        /// </summary>
        public override void Delete()
        {
            using (UndoManager.CreateBatch("Delete item"))
            {
                this.Delete(false);
            }
        }

        /// <summary>
        /// isMoved bypasses CanDelete and skips the final refresh. A composite sub-event passes
        /// neither the role test below nor the else branch, so Delete does nothing for it. The
        /// order is: assessment warning, data delete, container sub-event cleanup, removal from the
        /// parent list, reference count decrement, response deletion, refresh, and unregistering.
        /// </summary>
        public void Delete(bool isMoved)
        {
            if (isMoved || this.CanDelete)
            {
                // The warning appears only when the id occurs in the scenario assessment and more
                // than one instance with this id exists in the event view. Cancel returns before
                // anything has changed.
                if (Globals.Shell.GetScenario().StringFoundInAssessment( this.Id ))
                {
                    if (this.relay.GetLifeCycleViewModel().EventView.EnumerateEvents(DataModelHelpers.FindArg.All).Where(x => x.EventId() == this.Id).Select(y => y).Count() > 1)
                    {
                        if (Globals.MessageBox(Resources.Application.UsedInAssessment, Resources.Application.WindowTitle_Warning, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }
                }

                if (this.IsEventOrContainer)
                {
                    // Everything below runs only when the data layer reports that the item was
                    // removed.
                    bool deleted = this.data.Delete();
                    if (deleted)
                    {
                        // A container's sub-events sit directly after it in ItemsList. The loop
                        // walks forward from Index()+1 while items are composite. For example,
                        // with the container at 4 and subs at 5 and 6, it visits 5 and 6 and stops
                        // at 7 or at the end of the list.
                        if (this.IsCompositeContainer)
                        {
                            // Delete auto responses
                            int i = this.Index() + 1;
                            while((this.Collection.ItemsList.Count > i) && (this.Collection.ItemsList[i] as StandardEventPresentationWrapper).IsComposite)
                            {
                                StandardEventPresentationWrapper deleteSub = this.Collection.ItemsList[i] as StandardEventPresentationWrapper;
                                if (deleteSub == null || deleteSub.IsComposite == false)
                                {
                                    break;
                                }
                                else
                                {
                                    // Reduce the count for usedEvents
                                    int subCount = 0;
                                    if (this.usedRefCount.TryGetValue(deleteSub.Id, out subCount))
                                    {
                                        if (subCount > 0)
                                        {
                                            this.usedRefCount[deleteSub.Id] = --subCount;
                                        }
                                    }
                                    // subCount stays 0 when the id is not in the dictionary, so
                                    // the responses are deleted then as well. A count of 2 drops
                                    // to 1 and the responses are kept, while 1 drops to 0 and they
                                    // are deleted.
                                    if (subCount <= 0)
                                    {
                                        this.Collection.DeleteAutomaticResponses(this.lifeCycleVM.EventView, deleteSub);
                                    }
                                }
                                ++i;
                            }
                        }

                        // Counts, responses and registration are touched only if the parent
                        // collection actually removed this wrapper.
                        bool success = (this.parent as StandardViewItemsCollectionWrapper).DeleteItem(this, isMoved);

                        if (success)
                        {
                            int count = 0;
                            if (this.usedRefCount.TryGetValue(this.id, out count))
                            {
                                if (count > 0)
                                {
                                    this.usedRefCount[this.id] = --count;
                                }
                            }
                            // Same rule as for sub-events: an id missing from the dictionary or at
                            // zero after the decrement loses its automatic responses.
                            if (count <= 0)
                            {
                                // Delete auto responses
                                this.parent.DeleteAutomaticResponses(this.lifeCycleVM.EventView, this);
                            }

                            // A move does not refresh the wrapper list here. Only a real delete
                            // passes false to the trigger.
                            if (isMoved == false)
                            {
                                // Update the wrapper list
                                this.triggerEventViewChanged(false);
                            }

                            // Unregister eventView changed
                            this.relay.GetUnregisterEventViewChanged(EventViewChanged);
                        }
                    }
                }
            }
            // Isn't implemented for CompositeEvent (SingleEvent changes to CompositeEvent)
            else if (!IsComposite)
            {
                // Single events and containers that fail CanDelete get an explanation. Composite
                // sub-events get no message.
                LifeCycleViewModel.ShowCannotDeleteEventMessage(this.lifeCycleVM.EventView, this.Id);
            }
        }

        /// <summary>
        /// Scans consecutive composite wrappers from index. It returns true at the first one whose
        /// id has a reference count of exactly 1 and that has at least one automatic response. It
        /// returns false otherwise, and does not change any counts.
        /// </summary>
        bool SubEventsHaveOnlyAutoResponse(int index)
        {
            while ((this.Collection.ItemsList.Count > index) && (this.Collection.ItemsList[index] as StandardEventPresentationWrapper).IsComposite)
            {
                StandardEventPresentationWrapper withOnlyAutoResponse = this.Collection.ItemsList[index] as StandardEventPresentationWrapper;
                if (withOnlyAutoResponse != null && withOnlyAutoResponse.IsComposite)
                {
                    // Reduce the count for usedEvents
                    int subCount = 0;
                    if (this.usedRefCount.TryGetValue(withOnlyAutoResponse.Id, out subCount))
                    {
                        if (subCount == 1)
                        {
                            if (withOnlyAutoResponse.AutomaticResponses.Count > 0)
                            {
                                return true;
                            }
                        }
                    }
                    ++index;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// The base adds the response first, then the parent collection is told which wrapper
        /// gained it.
        /// </summary>
        public override void AddResponse()
        {
            base.AddResponse();
            this.parent.AddResponse(this);
        }

        /// <summary>
        /// Removes the response's frame from the lifecycle lookup, then from the collection and the
        /// base, all in one undo batch. The refresh runs after the batch is closed.
        /// </summary>
        public override void DeleteAutomaticResponse(AutomaticResponse response)
        {
            using (UndoManager.CreateBatch("Delete AutomaticResponse item"))
            {
                // Update the LifCycleVM lookup dictionary
                var es = response.Frame.Frame;
                // Nested automaticResponses must be handled
                if (es.Conditions.ConditionCol.FirstOrDefault() != null)
                {
                    // Only remove responses which belongs to this event
                    if (!this.lifeCycleVM.EventViewHandlers.RemoveFromList(response.Id, es))
                    {
                        // When the full response id is not found, the part before the first slash
                        // is tried, so "abc/2" falls back to "abc". A slash at position 0 is not
                        // treated this way.
                        if (response.Id.IndexOf("/") > 0)
                        {
                            var id = response.Id.Substring(0, response.Id.IndexOf("/"));
                            this.lifeCycleVM.EventViewHandlers.RemoveFromList(id, es);
                        }
                    }
                }

                this.Collection.DeleteAutomaticResponse(response);
                base.DeleteAutomaticResponse(response);
            }

            this.triggerEventViewChanged(true);
        }

        /// <summary>
        /// Renames this event to newName. It resolves the id, checks for clashes, picks or builds a
        /// replacement view item by id prefix, publishes EventRenamed, swaps the item in the data,
        /// then moves the reference count, instructor settings, conditions and automatic responses
        /// to the new id.
        /// </summary>
        public override void EventChanged(string newName)
        {
            // A null name becomes empty. An id without a recognised prefix is resolved through
            // FindExistingEventId.
            string newId = newName == null ? "" : newName.Trim();
            AnyViewItemType samForReplacement = null;
            if (!model.IdPrefix.HasValidPrefix(newId))
            {
                newId = newId.FindExistingEventId();
            }


            using (UndoManager.CreateBatch("EventChange"))
            {
                // Returning inside the using block still disposes the undo batch.
                if (data.ViewItem.EventId() == newId)
                {
                    return;
                }

                // Is the eventId already in use (On another event)?
                bool overwrite = false;
                // The match against accepted events ignores case, so "x" clashes with "X".
                bool createEnumEvent = this.parent.AcceptedEventsList.FirstOrDefault(e => (e.Id.ToLowerInvariant() == newId.ToLowerInvariant())) != null;

                if (createEnumEvent)
                {
                    overwrite = Globals.MessageBox(Resources.Application.Warning_EventWithNameAlreadyExistsAllowOverwrite, MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                }

                // The rename goes ahead when the user agreed to overwrite, or when there is no
                // clash and the parent accepts custom events and newId is custom. Otherwise,
                // including a cancelled overwrite, only the displayed name is reset.
                if (overwrite || (!createEnumEvent && this.parent.CanAcceptCustomEvents && IdPrefix.IsCustomEvent(newId)))
                {
                    // Renaming an id that appears in usedEvents needs confirmation. Cancel returns
                    // before the view item is touched.
                    if (this.usedEvents.Contains(this.Id))
                    {
                        // This event must only by changed when found in the executionFrame
                        if (Globals.MessageBox(Resources.Application.Warning_EventNameInUseConditionsWillBeChanged, MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                        {
                            return;
                        }
                    }

                    string orgId = this.Id;

                    samForReplacement = data.ViewItem;
                    // Check if new event ↴
                    if (IdPrefix.IsCustomEvent(newId))
                    {
                        // When the library already has the custom id, sub-events of the current
                        // item are removed from the list and a clone of the library item becomes
                        // the replacement.
                        if (Globals.EventLibrary[newId] != null)        // Event exist in lib ↴
                        {
                            // ↴ YES --> Use this as the new viewItem, remove sub events.
                            cleanupSubEvents(samForReplacement);
                            samForReplacement = (AnyViewItemType)Globals.EventLibrary[newId].AnyViewItem.Clone();
                        }
                        else                                        // Event doesn't exist in lib
                        {
                            // ↲ NO → Create a new event to add to lib (Copy the existing event and rename it ↴)
                            samForReplacement.EventId(newId);
                            // Handle unset events
                            if (samForReplacement.HasUnsetEvent())
                            {
                                // The unset event id is rebuilt: its prefix is stripped, the
                                // lower-cased old name is replaced with the new name, and the
                                // custom prefix is prepended. For example, "unset_foo" with old
                                // name "Foo" and new name "Bar" becomes "unset_Bar". Replace is
                                // case-sensitive, so "unset_Foo" would stay unchanged.
                                var nameOnly = model.IdPrefix.RemovePrefix(samForReplacement.UnsetEvent().Id);
                                string replaceValue = model.IdPrefix.CustomEvent + nameOnly.Replace(orgId.RemovePrefix().ToLowerInvariant(), newId.RemovePrefix());
                                samForReplacement.UnsetEvent().Id = replaceValue;
                            }
                            else if (samForReplacement.DrugEvent != null)
                            {
                                // Could be SET_EQUIPMENT_PROBLEM_UNLIMITED_SIMTIME changed to anything else.
                                samForReplacement = new AnyViewItemType();
                                // An item carrying a drug event is swapped for a fresh item
                                // holding an empty EventType with the new id, so no drug data goes
                                // into the library.
                                samForReplacement.event_ = new EventType();
                                samForReplacement.EventId(newId);
                            }

                            // The new custom event is stored in the library under the parent's
                            // category name.
                            Globals.EventLibrary.AddNewCustomEvent(this.parent.CategoryWrapper.Name, samForReplacement);
                        }
                    }
                    else if (IdPrefix.IsStandardEvent(newId))
                    {
                        // Standard ids, like drug and infusion-stop ids below, always take a clone
                        // of the library item after removing the old item's sub-events.
                        cleanupSubEvents(samForReplacement);
                        samForReplacement = (AnyViewItemType)Globals.EventLibrary[newId].AnyViewItem.Clone();
                    }
                    else if (IdPrefix.IsDrugEvent(newId) || IdPrefix.IsDrugInfusionStopEvent(newId))
                    {
                        cleanupSubEvents(samForReplacement);
                        samForReplacement = (AnyViewItemType)Globals.EventLibrary[newId].AnyViewItem.Clone();
                    }

                    // Announce that the event has been changed
                    Globals.EventAggregator.PublishOnCurrentThreadAsync(new EventRenamed(orgId, newId, this.lifeCycleVM.LifecycleIndex));
                }
                else if (data.ViewItem != null)
                {
                    // The rename was refused, so the displayed name goes back to the view item's
                    // current name.
                    Name = data.ViewItem.Name();
                }

                // samForReplacement is non-null only when the rename branch above ran.
                if (samForReplacement != null)
                {
                    // Update event in lifeCycle.EventView.ViewItems (Templates, Pre/Main/Post)
                    // The important parts is here right ( :-) )
                    if ((!this.IsComposite && data.Replace(samForReplacement)) || (this.IsComposite && this.CompositeContainer.ReplaceSub(Event, samForReplacement)))
                    {
                        // A composite replacement is forced to ShowAsSimple = true, which also
                        // affects IsVisible for its sub-events and the prefix symbol.
                        if (samForReplacement.IsComposite() && samForReplacement.CompositeViewItem != null)
                        {
                            // make sure ShowAsOnlyEvent is set to 'true'
                            if (!samForReplacement.CompositeViewItem.IsValidShowAsSimple || !samForReplacement.CompositeViewItem.ShowAsSimple)
                            {
                                samForReplacement.CompositeViewItem.ShowAsSimple = true;
                            }
                        }

                        // Everything inside this if only prepares values for UpdateLifeCycleVMConditions and triggerEventViewChanged()
                        // When triggerEventViewChanged is called LifeCycleEventViewWraper.Update() will be invoked plesae use debugger to check (set a breakpoint in triggerEventViewChanged(true/false)

                        // Update the currently used eventIds
                        int count = 0;
                        // Moves one reference away from the old id. An id missing from the
                        // dictionary is left alone.
                        if (this.usedRefCount.TryGetValue(this.id, out count))
                        {
                            this.usedRefCount[this.id] = --count;
                        }
                        // These getters read from Event, so they are saved before Event is
                        // switched and written onto the new item afterwards.
                        var saveHideTime = HideTime;
                        var saveBehavior = EventBehavior;
                        var saveInfo = EventInfo;

                        // And our event info ids
                        this.Event = this.data.ViewItem;
                        // The old id must be captured before id is overwritten, because the
                        // condition rewrite searches for it.
                        var oldID = this.id;
                        this.id = newId;

                        this.Name = samForReplacement.Name();

                        // The new id gains a reference, or is added with 1 if it is not present
                        // yet.
                        if (this.usedRefCount.TryGetValue(this.id, out count))
                        {
                            this.usedRefCount[this.id] = ++count;
                        }
                        else
                        {
                            this.usedRefCount.Add(this.id, ++count);
                        }

                        // Restore saved information
                        HideTime = saveHideTime;
                        EventBehavior = saveBehavior;
                        EventInfo = saveInfo;

                        // Rewrites every frame condition that tests oldID so that it tests newId,
                        // then syncs the reference count through UpdateCurrentItem.
                        this.UpdateLifeCycleVMConditions(oldID, newId, this.Event);

                        // Retargets the conditions inside this event's automatic responses to the
                        // new id.
                        this.UpdateAutomaticResponses();

                        // Update all tabs
                        this.triggerEventViewChanged(true);
                    }
                }
            }
        }

        /// <summary>
        /// Removes from the parent list every composite wrapper whose container's Event is the
        /// given item (reference equality), dropping one reference for each. Automatic responses
        /// are not deleted here.
        /// </summary>
        private void cleanupSubEvents(AnyViewItemType item)
        {
            // Make sure parent is StandardViewItemsCollectionWrapper
            if (this.parent is StandardViewItemsCollectionWrapper && (this.parent as StandardViewItemsCollectionWrapper).ItemsList != null && (this.parent as StandardViewItemsCollectionWrapper).ItemsList.Count > 0)
            {
                // Find subs item with container and Delete them
                foreach (var sub in (this.parent as StandardViewItemsCollectionWrapper).ItemsList
                                                            .Where(sub => (sub as StandardEventPresentationWrapper).IsComposite && (sub as StandardEventPresentationWrapper).CompositeContainer.Event == item)
                                                            .ToList<EventPresentationWrapperBase>().ToList())
                { 
                    // The query is materialised with ToList first, so removing items from
                    // ItemsList inside the loop does not break the enumeration.
                    int count = 0;
                    if (this.usedRefCount.TryGetValue(sub.Id, out count))
                    {
                        this.usedRefCount[sub.Id] = --count;
                    }
                    (this.parent as StandardViewItemsCollectionWrapper).ItemsList.Remove(sub);
                }
            }
        }

        // Update right side of the GUI with a ref to this event
        private void UpdateLifeCycleVMConditions(String oldId, String newId, AnyViewItemType viewItem)
        {
            // Walks every execution frame's conditions. Each condition whose IdToTest equals oldId
            // is rebuilt for newId and copied into the existing condition object, so the entry in
            // ConditionCol stays the same instance.
            if (lifeCycleVM.DataWrapper.EventView.Frames != null && lifeCycleVM.DataWrapper.EventView.Frames.ExecutionElementCol != null)
            {
                // Run through all frames
                foreach (ExecutionElementType item in (lifeCycleVM.DataWrapper.EventView.Frames.ExecutionElementCol as IEnumerable<ExecutionElementType>))
                {
                    if (item.Conditions != null)
                    {
                        // Run through all conditions in this frame
                        for (int i = 0; i < item.Conditions.ConditionCol.Count(); ++i)
                        {
                            var condition = (item.Conditions.ConditionCol[i]);
                            // The next storage id is read before the rebuild so the new condition
                            // jumps to the same execution element. For example, a condition on the
                            // old id leading to storage 7 becomes a condition on the new id still
                            // leading to 7.
                            uint nextStorageId = condition.NextExecutionElementStorageId ();
                            string oldIdToTest = condition.IdToTest ();
                            if (oldIdToTest != null && oldIdToTest == oldId)
                            {
                                AnyConditionType changedTo = model.ConditionFacade.CreateAnyCondition(newId, nextStorageId, null);

                                AnyConditionType oldCondition = item.Conditions.ConditionCol[i];
                                this.UpdateCondition(oldCondition, changedTo);
                            }
                        }
                    }
                }
            }

            // Runs even when no frames exist, so the reference count is synced in every case.
            this.UpdateCurrentItem(viewItem);
        }

        /// <summary>
        /// Clears the eleven listed condition kinds on oldCondition, then copies over whichever of
        /// them newCondition has set, so oldCondition ends up with exactly the new kind.
        /// </summary>
        private void UpdateCondition(AnyConditionType oldCondition, AnyConditionType newCondition)
        {
            // Clean old condition
            oldCondition.CompositeEventCondition = null;
            oldCondition.DrugAmountCondition = null;
            oldCondition.DrugInfusionCondition = null;
            oldCondition.EventCondition = null;
            oldCondition.EventCountCondition = null;
            oldCondition.EventValueCondition = null;
            oldCondition.EventValueSetCondition = null;
            oldCondition.ExpressionCondition = null;
            oldCondition.ParamValueCondition = null;
            oldCondition.TimeoutCondition = null;
            oldCondition.UserDefinedValueCondition = null;

            // Copy new condition values
            if (newCondition.CompositeEventCondition != null)
            {
                oldCondition.CompositeEventCondition = newCondition.CompositeEventCondition;
            }
            if (newCondition.DrugAmountCondition != null)
            {
                oldCondition.DrugAmountCondition = newCondition.DrugAmountCondition;
            }
            if (newCondition.DrugInfusionCondition != null)
            {
                oldCondition.DrugInfusionCondition = newCondition.DrugInfusionCondition;
            }
            if (newCondition.EventCondition != null)
            {
                oldCondition.EventCondition = newCondition.EventCondition;
            }
            if (newCondition.EventCountCondition != null)
            {
                oldCondition.EventCountCondition = newCondition.EventCountCondition;
            }
            if (newCondition.EventValueCondition != null)
            {
                oldCondition.EventValueCondition = newCondition.EventValueCondition;
            }
            if (newCondition.EventValueSetCondition != null)
            {
                oldCondition.EventValueSetCondition = newCondition.EventValueSetCondition;
            }
            if (newCondition.ExpressionCondition != null)
            {
                oldCondition.ExpressionCondition = newCondition.ExpressionCondition;
            }
            if (newCondition.ParamValueCondition != null)
            {
                oldCondition.ParamValueCondition = newCondition.ParamValueCondition;
            }
            if (newCondition.TimeoutCondition != null)
            {
                oldCondition.TimeoutCondition = newCondition.TimeoutCondition;
            }
            if (newCondition.UserDefinedValueCondition != null)
            {
                oldCondition.UserDefinedValueCondition = newCondition.UserDefinedValueCondition;
            }
        }

        // Update left site of the GUI with a ref to this event
        private void UpdateAutomaticResponses()
        {
            // Run through all AutomaticResponses for this event (We need ToList because when the List is changed a new copy of the list will be given to us, otherwice it will crash :-) )
            foreach (AutomaticResponse ar in this.automaticResponses.ToList<AutomaticResponse>())
            {
                // Is there an id to check (id is null if this is a non composite AutomaticResponse)
                if (ar.Frame != null && ar.Frame.Frame != null)
                {
                    // For each response with a frame, the first condition decides how to retarget
                    // it. A copy of the list is iterated because the lookup updates can change the
                    // list.
                    ExecutionElementType executionFrame = ar.Frame.Frame;
                    // Test if auto response has an sub event
                    if (executionFrame.Conditions.ConditionCol.FirstOrDefault() != null)
                    {
                        // Is the responding event a simple condition?
                        ISimpleConditionType simpleCondition = executionFrame.Conditions.ConditionCol.FirstOrDefault().GetBaseInterface<ISimpleConditionType>();
                        // A non-simple first condition that is an And or an Or is unregistered
                        // under the response id, rewritten recursively, then registered under
                        // this.id. The order matters because removal needs the old key.
                        if (simpleCondition == null)
                        {
                            // Is the responding event a AndCondition?
                            if (executionFrame.Conditions.ConditionCol.FirstOrDefault().AndCondition != null || executionFrame.Conditions.ConditionCol.FirstOrDefault().OrCondition != null)
                            {
                                // Remove to update the lookup dictionary
                                this.lifeCycleVM.EventViewHandlers.RemoveFromList(ar.Id, executionFrame);
                                this.UpdateAndOrCondition(executionFrame.Conditions.ConditionCol.FirstOrDefault(), ar.Id);
                                // Add to update the lookup dictionary
                                this.lifeCycleVM.EventViewHandlers.AddToList(this.id, executionFrame);
                            }
                        }

                        if (simpleCondition != null)
                        {
                            // A simple condition testing the response's old id is moved to
                            // this.id, with the lookup entry re-keyed the same way.
                            if (simpleCondition.IdToTest.Equals(ar.Id))
                            {
                                this.lifeCycleVM.EventViewHandlers.RemoveFromList(ar.Id, executionFrame);
                                simpleCondition.IdToTest = this.id;
                                this.lifeCycleVM.EventViewHandlers.AddToList(this.id, executionFrame);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursively replaces oldEventId with this.id in an And/Or tree. Simple terms are changed
        /// after both sides are handled, and nested And/Or terms are visited first. For (A and (A
        /// or B)) with old id A, both A terms change and B stays.
        /// </summary>
        private void UpdateAndOrCondition(AnyConditionType condition, string oldEventId)
        {
            // Get either Any[And/Or]Condition
            IConditionType conditionType = condition.ConditionType();

            AndConditionType andCondition = null;
            OrConditionType orCondition = null;

            // This is a And condition
            if (conditionType is AndConditionType)
            {
                andCondition = condition.AndCondition;
            }
            // This is a Or condition
            if (conditionType is OrConditionType)
            {
                orCondition = condition.OrCondition;
            }

            ISimpleConditionType leftSimCon = null;
            ISimpleConditionType rightSimCon = null;

            // And Condition
            if (andCondition != null)
            {
                // Left
                leftSimCon = andCondition.LeftTerm.GetBaseInterface<ISimpleConditionType>();
                if (leftSimCon == null)
                {
                    if (andCondition.LeftTerm.AndCondition != null || andCondition.LeftTerm.OrCondition != null)
                    {
                        this.UpdateAndOrCondition(andCondition.LeftTerm, oldEventId);
                    }
                }

                // Right
                rightSimCon = andCondition.RightTerm.GetBaseInterface<ISimpleConditionType>();
                if (rightSimCon == null)
                {
                    if (andCondition.RightTerm.AndCondition != null || andCondition.RightTerm.OrCondition != null)
                    {
                        this.UpdateAndOrCondition(andCondition.RightTerm, oldEventId);
                    }
                }
            }

            // Or Condition
            if (orCondition != null)
            {
                // Left
                leftSimCon = orCondition.LeftTerm.GetBaseInterface<ISimpleConditionType>();
                if (leftSimCon == null)
                {
                    if (orCondition.LeftTerm.AndCondition != null || orCondition.LeftTerm.OrCondition != null)
                    {
                        this.UpdateAndOrCondition(orCondition.LeftTerm, oldEventId);
                    }
                }

                // Right
                rightSimCon = orCondition.RightTerm.GetBaseInterface<ISimpleConditionType>();
                if (rightSimCon == null)
                {
                    if (orCondition.RightTerm.AndCondition != null || orCondition.RightTerm.OrCondition != null)
                    {
                        this.UpdateAndOrCondition(orCondition.RightTerm, oldEventId);
                    }
                }
            }


            // Only simple terms that match exactly (case-sensitive Equals) are changed.
            if (leftSimCon != null)
            {
                if (leftSimCon.IdToTest.Equals(oldEventId))
                {
                    leftSimCon.IdToTest = this.id;
                }
            }
            if (rightSimCon != null)
            {
                if (rightSimCon.IdToTest.Equals(oldEventId))
                {
                    rightSimCon.IdToTest = this.id;
                }
            }
        }

        /// <summary>
        /// Only a container replaces a sub-item, and only when both items are non-null. Otherwise
        /// it returns false, and EventChanged then skips its updates.
        /// </summary>
        public bool ReplaceSub(AnyViewItemType orgViewItem, AnyViewItemType newItem)
        {
            // Use the viewitem supplied in this wrapper to replace the conditions in the code.
            if (this.IsCompositeContainer && orgViewItem != null && newItem != null)
            {
                return this.data.ReplaceSub(orgViewItem, newItem);
            }
            return false;
        }

        public int Index()
        {
            // The position comes from the parent list. Delete relies on sub-events following at
            // Index()+1.
            return (this.parent as StandardViewItemsCollectionWrapper).ViewItemIndex(this);
        }

        public bool MoveUp()
        {
            // Composite sub-events report success without moving, since their place follows the
            // container. Other items delegate to the data layer. MoveDown does the same.
            return IsComposite || data.MoveUp();
        }

        public bool MoveDown()
        {
            return IsComposite || data.MoveDown();
        }

        public ViewItemsCollectionWrapperBase.ViewItemsCollectionType CollectionType
        {
            get
            {
                return this.parent.ViewItemsType;
            }
        }

        public StandardViewItemsCollectionWrapper Collection
        {
            get
            {
                // Null when the parent is another collection wrapper type.
                return this.parent as StandardViewItemsCollectionWrapper;
            }
        }

        // Is being hand in the view list?
        public override bool IsVisible
        {
            get
            {
                // A sub-event is visible when IncludeInView is valid and true, and its container
                // is not a composite shown as simple. For example, a container with ShowAsSimple
                // true hides all of its subs.
                if (IsComposite)
                {
                    bool containerShownAsSimple = this.compositeContainer != null && this.compositeContainer.Event.IsComposite() && (this.compositeContainer.Event.CompositeViewItem.IsValidShowAsSimple && this.compositeContainer.Event.CompositeViewItem.ShowAsSimple);
                    return this.Event.IsValidIncludeInView && this.Event.IncludeInView && !containerShownAsSimple;
                }
                return base.IsVisible;
            }

            set
            {
                // The setter passes the value to the base. For composites the getter ignores that
                // value.
                base.IsVisible = value;
            }
        }

        /// <summary>
        /// Get fixed language EventbehaviorList.
        /// </summary>
        /// <value>The event behavior list.</value>
        public String[] EventBehaviorList
        {
            get
            {
                // EventBehavior maps instructor flags to indices 0 to 3 of this list and compares
                // assigned values against the same entries.
                return Globals.EventLibraryViewModel.EventBehaviorList;
            }
        }

        public StandardEventPresentationWrapper CompositeContainer
        {
            get
            {
                return compositeContainer;
            }

            set
            {
                // Any assignment, even null, marks this wrapper as a composite sub-event.
                compositeContainer = value;
                this.itemType = ItemType.CompositeEvent;
            }
        }

        public override String Id
        {
            get
            {
                return this.id;
            }

            set
            {
                // Writes the id into the view item and keeps whatever EventId(value) returns.
                this.id = this.Event.EventId(value);
            }
        }

        public uint HideTime {
            get
            {
                // InstructorProperties(false) can give null, as the check shows. The setter calls
                // it with true before writing.
                InstructorPropertiesType instructorProps = Event.InstructorProperties(false);
                if (instructorProps != null && instructorProps.IsValidHideWhenTimeInView_Seconds)
                {
                    return instructorProps.HideWhenTimeInView_Seconds;
                }
                // With no properties or no valid hide time, 0 is reported.
                return 0;
            }

            set
            {
                this.Event.InstructorProperties(true).HideWhenTimeInView_Seconds = value;
                this.NotifyOfPropertyChange(() => HideTime);
            }
        }

        public String EventBehavior
        {
            get
            {
                // Index 0: shown once and not checkable. Index 1: shown once and checkable. Index
                // 2: not shown once and checkable. Index 3: no properties or any other mix. A flag
                // counts only when its IsValid flag is set, so a missing Checkable counts as not
                // checkable for index 0.
                var instructorProps = Event.InstructorProperties(false);
                if (instructorProps == null)
                {
                    return EventBehaviorList[3];
                }

                if (instructorProps == null || (instructorProps.IsValidShowOnceInView && instructorProps.ShowOnceInView && ((!instructorProps.IsValidCheckable) || (instructorProps.IsValidCheckable && !instructorProps.Checkable))))
                {
                    return EventBehaviorList[0];
                }
                else if ((instructorProps.IsValidShowOnceInView && instructorProps.ShowOnceInView && instructorProps.IsValidCheckable && instructorProps.Checkable))
                {
                    return EventBehaviorList[1];
                }
                else if ((instructorProps.IsValidShowOnceInView && !instructorProps.ShowOnceInView && instructorProps.IsValidCheckable && instructorProps.Checkable))
                {
                    return EventBehaviorList[2];
                }
                return EventBehaviorList[3];
            }

            set
            {
                var instructorProps = Event.InstructorProperties(true);

                // An unknown value changes no flag, but both properties are still notified.
                if (value == EventBehaviorList[0])
                {
                    instructorProps.ShowOnceInView = true;
                    instructorProps.Checkable = false;
                }
                else if (value == EventBehaviorList[1])
                {
                    instructorProps.ShowOnceInView = true;
                    instructorProps.Checkable = true;
                }
                else if (value == EventBehaviorList[2])
                {
                    instructorProps.ShowOnceInView = false;
                    instructorProps.Checkable = true;
                }
                else if (value == EventBehaviorList[3])
                {
                    instructorProps.ShowOnceInView = false;
                    instructorProps.Checkable = false;
                }
                NotifyOfPropertyChange(() => EventBehavior);
                // The short form shares the flags, so it is refreshed together with the long form.
                NotifyOfPropertyChange(() => EventBehaviorShort);
            }
        }

        public String EventBehaviorShort
        {
            get
            {
                // Uses the same four-way flag mapping as EventBehavior, taking the index from the
                // library view model's short texts.
                var instructorProps = Event.InstructorProperties(false);

                if (instructorProps == null)
                {
                    return Globals.EventLibraryViewModel.EventBehaviorShort (3);
                }

                if ((instructorProps.IsValidShowOnceInView && instructorProps.ShowOnceInView && ((!instructorProps.IsValidCheckable) || (instructorProps.IsValidCheckable && !instructorProps.Checkable))))
                {
                    return Globals.EventLibraryViewModel.EventBehaviorShort(0);
                }
                else if ((instructorProps.IsValidShowOnceInView && instructorProps.ShowOnceInView && instructorProps.IsValidCheckable && instructorProps.Checkable))
                {
                    return Globals.EventLibraryViewModel.EventBehaviorShort(1);
                }
                else if ((instructorProps.IsValidShowOnceInView && !instructorProps.ShowOnceInView && instructorProps.IsValidCheckable && instructorProps.Checkable))
                {
                    return Globals.EventLibraryViewModel.EventBehaviorShort(2);
                }
                return Globals.EventLibraryViewModel.EventBehaviorShort(3);
            }
        }

        public String EventInfo
        {
            set
            {
                Event.InstructorProperties(true).EventInfo = value;
            }
            get
            {
                var instructorProps = Event.InstructorProperties(false);

                if (instructorProps != null && instructorProps.IsValidEventInfo)
                {
                    return instructorProps.EventInfo;
                }
                // "-" stands in when no valid info is stored.
                return "-";
            }
        }

        public bool ShowEditCustomEvent
        {
            get
            {
                // Follows the base selection state directly.
                return this.IsSelectedAndShowSelected;
            }
        }

        /// <summary>
        /// Clears the automatic responses. With detach true they stay empty. Otherwise they are
        /// rebuilt from the lifecycle lookup keyed by id, numbered from 1, so two frames give
        /// responses numbered 1 and 2.
        /// </summary>
        public void EventViewChanged(bool detach)
        {
            this.automaticResponses.Clear();

            if (detach == true)
            {
                return;
            }
            List<ExecutionElementType> triggeredSimpleResponses;
            int nr = 1;       
            // The response-related properties are notified only when the id has lookup entries.
            // CanDelete, IsVisible and FullName are notified in every non-detach case.
            if (this.lifeCycleVM.EventViewHandlers.TryGetValue(this.id, out triggeredSimpleResponses))
            {
                foreach (ExecutionElementType ese in triggeredSimpleResponses)
                {
                    var name = string.Format(Resources.Application.Text_AutomaticResponseNumber_0_for_1, nr++, this.name);
                    this.automaticResponses.Add(this.lifeCycleVM.CreateAutomaticResponse(lifeCycleVM.Scenario, this.id, ese, lifeCycleVM, name));
                }

                this.NotifyOfPropertyChange(() => this.AutomaticResponses);
                this.NotifyOfPropertyChange(() => this.ShowAutoResponses);
                this.NotifyOfPropertyChange(() => this.NrAutoResponses);
            }

            this.NotifyOfPropertyChange(() => this.CanDelete);
            this.NotifyOfPropertyChange(() => this.IsVisible);
            this.NotifyOfPropertyChange(() => this.FullName);
        }

        public String PrefixSymbol
        {
            // The first matching branch wins. An unselected composite sub-event gets a dash. A
            // selected sub-event whose own item is a simple composite gets ◆, because that test
            // comes before the selected-item branch.
            get
            {
                if (IsNormalEvent)
                {
                    return "  ● ";
                }
                else if (!IsSelectedItem && IsComposite)      // If in the list and displayed as a composite event, show no symbol.
                {
                    return "    - ";
                }
                else if (IsCompositeContainer)      
                {
                    return "  ◇ ";
                }
                else if (IsSimpleComposite)         // Normal event in bold.
                {
                    return "  ◆ ";
                }
                else if (IsEnumEvent)         // Event can be used as an enum event.
                {
                    return "  ❖ ";
                }
                else if (IsSelectedItem)
                {
                    if (IsCompositeEnumEvent)
                    {
                        return "      ❖ ";
                    }
                    else if (IsCompositeNotEnumEvent)
                    {
                        return "      ● ";
                    }
                }
                else if (IsComposite)      // If in the list and displayed as a composite event, show no symbol.
                {
                    return "    - ";
                }
                return "BUG";
            }
        }

        protected override void IsSelectedItemChanged() 
        {
            // The symbol depends on IsSelectedItem, so it is refreshed when the selection changes.
            this.NotifyOfPropertyChange(() => this.PrefixSymbol);
        }

        public bool IsEvent
        {
            get
            {
                return this.itemType == ItemType.SingleEvent;
            }

            // The assigned value is ignored: any assignment makes this a single event.
            set
            {
                this.itemType = ItemType.SingleEvent;
            }
        }

        public bool IsCompositeContainer
        {
            get
            {
                return this.itemType == ItemType.CompositeContainer;
            }

            // The assigned value is ignored: any assignment, even false, makes this a container.
            set
            {
                this.itemType = ItemType.CompositeContainer;
            }
        }

        public bool IsComposite
        {
            get
            {
                // There is no setter. Assigning CompositeContainer is the way to enter this role.
                return this.itemType == ItemType.CompositeEvent;
            }
        }

        public bool IsCompositeOrContainer
        {
            get
            {
                return this.itemType == ItemType.CompositeContainer || this.itemType == ItemType.CompositeEvent;
            }
        }

        public bool IsEventOrComposite
        {
            get
            {
                return this.itemType == ItemType.SingleEvent || this.itemType == ItemType.CompositeEvent;
            }
        }

        public bool IsEventOrContainer
        {
            get
            {
                return this.itemType == ItemType.SingleEvent || this.itemType == ItemType.CompositeContainer;
            }
        }

        public bool IsSimpleComposite
        {
            get
            {
                // Reads the wrapped item, not itemType, so a sub-event can also be a simple
                // composite.
                return this.Event.IsComposite() && this.Event.CompositeViewItem.IsValidShowAsSimple && this.Event.CompositeViewItem.ShowAsSimple;
            }
        }

        public bool IsEnumEvent
        {
            get
            {
                // Enum items that are also composite sub-events are reported by
                // IsCompositeEnumEvent instead.
                return this.Event.EnumEvent != null && !IsComposite;
            }
        }

        public bool IsCompositeEnumEvent
        {
            get
            {
                return this.Event.EnumEvent != null && IsComposite;
            }
        }

        public bool IsCompositeNotEnumEvent
        {
            get
            {
                return IsComposite && this.Event.EnumEvent == null;
            }
        }

        public bool IsNormalEvent
        {
            get
            {
                // True when none of the other prefix categories apply. PrefixSymbol checks it
                // first.
                return !this.IsSimpleComposite && !IsCompositeContainer && !IsComposite && !IsEnumEvent;
            }
        }

        /// <summary>
        /// Edit event Command
        /// </summary>
        /// <value>The edit event command.</value>
        public ICommand EditEventCommand
        {
            get
            {
                // A new command object is created on each read.
                return new DelegateCommand((o => EditEvent(o)));
            }
        }

        /// <summary>
        /// Opens the edit dialog with undo recording paused. When the dialog closes, recording
        /// resumes before anything is applied, and an accepted edit is applied in one batch. It
        /// copies the edited item in, syncs counts and responses, drops references for container
        /// subs that are no longer present, updates the collection and refreshes all tabs.
        /// </summary>
        public void EditEvent(object data)
        {
            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PushIgnore();
            EditEventViewModel vm = new EditEventViewModel(lifeCycleVM.Scenario, lifeCycleVM.EventView, this.data.ViewItem, this.data.ViewItem.IsComposite(), this.data.IsSubEvent);
            vm.Closed = (sender, canceled) =>
                {
                    // Popped before the batch so that the applied changes are recorded, whether or
                    // not the dialog was cancelled.
                    Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PopIgnore();
                    if (!canceled)
                    {
                        using (UndoManager.CreateBatch("EditEvent"))
                        {
                            // Only an event name changed? Than we will add the event to the EnumEvents scenario list
                            if (!Globals.SettingsManager.Settings.ApplyEventChangeToScenario)
                            {
                                string oldEventId = this.data.ViewItem.EventId();

                                if (vm.AnyViewItem.EventId() != oldEventId)
                                {
                                    // Ok the name have been changed
                                    // Only add the event if the event id is used in a condition
                                    // A event id wont change unless we are changing a drug or infusion, or if editing a composite event then we are only able to change drugs and infusions id
                                    bool createEnumEvent = false;

                                    // When edits are not applied to the scenario and the old id is
                                    // still tested by conditions in the phase, the old id is added
                                    // back to the parent collection.
                                    if (DataModelHelpers.EventsInConditions(vm.Phase, false, true).ContainsKey(oldEventId))
                                    {
                                        createEnumEvent = true;
                                    }

                                    if (createEnumEvent)
                                    {
                                        this.parent.AddEvent(oldEventId, null);
                                    }
                                }
                            }

                            // The edited choice is copied into the existing view item, so other
                            // references to it keep seeing the same object.
                            Tools.CopyChoiceType(vm.AnyViewItem, this.data.ViewItem);
                            UpdateCurrentItem(this.data.ViewItem);
                            UpdateAutomaticResponses();

                            if (this.IsCompositeContainer)
                            {
                                // Remove from usedEvents list
                                foreach (var item in (parent as StandardViewItemsCollectionWrapper).ItemsList.Cast<StandardEventPresentationWrapper>().Where(i => i.CompositeContainer == this))
                                {
                                    // c is false when the edited composite no longer lists this
                                    // sub-event's id. That sub-event then loses a reference, and
                                    // its responses are deleted at zero or below.
                                    var c = vm.AnyViewItem.CompositeViewItem.ViewItems.ViewItemCol.Any(v => v.EventId () == item.Id);
                                    if (!c)
                                    {
                                        // Reduce the count for usedEvents
                                        int subCount = 0;
                                        if (this.usedRefCount.TryGetValue(item.Id, out subCount))
                                        {
                                            if (subCount > 0)
                                            {
                                                this.usedRefCount[item.Id] = --subCount;
                                            }
                                        }
                                        if (subCount <= 0)
                                        {
                                            parent.DeleteAutomaticResponses(this.relay.GetLifeCycleViewModel().EventView, item);
                                        }
                                    }
                                }
                            }

                            this.Collection.Update();
                            this.Event = this.data.ViewItem;

                            // Update all GUI tabs
                            triggerEventViewChanged(true);
                        }
                    }
                };
            // The dialog's result is handled in the Closed callback set above.
            Globals.WindowManager.ShowDialog(vm);
        }

        private void UpdateCurrentItem(AnyViewItemType anyViewItemType)
        {
            // Acts only when the view item's id differs from the wrapper's. It fetches the relay
            // state again, then moves one reference from the old id to the new one. For example,
            // {A:2} with new id B becomes {A:1, B:1}.
            if (this.Id != anyViewItemType.EventId())
            {
                // Check for changes
                this.usedEvents = this.relay.GetUsedEvents();
                this.usedRefCount = this.relay.GetUsedEventRefCount();

                // Update
                int count = 0;
                if (this.usedRefCount.TryGetValue(this.id, out count))
                {
                    // An old id missing from the dictionary is skipped, and count stays 0 before
                    // the new id is looked up.
                    this.usedRefCount[this.id] = --count;
                }

                // The new id is added with a count of 1 when it is not yet in the dictionary.
                // An id that is already present gains one more reference.
                if (this.usedRefCount.TryGetValue(anyViewItemType.EventId(), out count))
                {
                    this.usedRefCount[anyViewItemType.EventId()] = ++count;
                }
                else
                {
                    this.usedRefCount.Add(anyViewItemType.EventId(), ++count);
                }

                // Goes through the Id setter, which also writes the id into Event.
                this.Id = this.data.ViewItem.EventId();
            }
        }

        public override bool CanDelete
        {
            get
            {
                // Composite sub-events and detached wrappers cannot be deleted.
                if (IsComposite)
                {
                    return false;
                }

                if (this.relay == null)
                {
                    return false;
                }

                // Check for changes
                this.usedEvents = this.relay.GetUsedEvents();
                // Condition usage is recomputed on every read, since the delete button state
                // depends on it.
                var usedSimpleEvents = DataModelHelpers.EventsInConditions(this.relay.GetLifeCycleViewModel().EventView, true, false);
                bool extraInstanceExist = this.relay.GetLifeCycleViewModel().EventView.EnumerateEvents(DataModelHelpers.FindArg.All).Where(x => x.EventId() == this.id).Select(y => y).Count()>1;
                // Enable or disable the delete button
                return 
                    !(this.usedEvents.Any(e => e == this.id) || usedSimpleEvents.ContainsKey(this.id)) 
                    || extraInstanceExist;
            }
        }
    }
}
