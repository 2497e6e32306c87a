/*
 * Keeps the list of special events shown for one lifecycle event view and handles adding, deleting
 * and attaching automatic responses to them. The constructor builds the list from three sources:
 * special-event conditions found in the view's frames, those in its handlers, and the manual
 * events held by the relay. The list is then sorted by name and reference. AddEvent and
 * DeleteEvent change the list and the relay's manual events inside undo batches, and refresh
 * through the relay. AddResponse opens an editor whose close callback writes the new response into
 * the first handler entry of the event view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;

namespace SimDesigner.ViewModels
{
    public class SpecialEventsCollectionWrapper : ViewItemsCollectionWrapperBase
    {
        /// <summary>
        /// Shared link used to register, look up, delete and refresh manual events and to reach the
        /// lifecycle view model; the same instance is given to every wrapper this class creates.
        /// </summary>
        WrapperRelay relay;
        /// <summary>
        /// Event view whose frames and handlers are scanned for special events, and into which new
        /// automatic responses are written.
        /// </summary>
        EventViewType eventView;

        /// <param name="eventView">Lifecycle event view. This are either frames, or frame handlers. At this level we don't distinguish the two. this contain flattened any conditions
        /// that can be used by the CollectionWrapper</param>
        public SpecialEventsCollectionWrapper(WrapperRelay relay,
                                              SpecialEventsCategoryPresentationWrapper parent,
                                              EventViewType eventView) : base(parent, ViewItemsCollectionType.SpecialEvents)
        {
            this.relay = relay;
            this.eventView = eventView;
            // Frame and handler events come first, and manual events are appended after them;
            // manual events are not checked for duplicates at this step.
            itemsList = FlattenHandlers(relay, eventView);
            itemsList = AddManualEvents(itemsList);
            // Sorts by Name, then by Reference, so entries with the same name stay grouped. The
            // cast means every item in the list must be a SpecialEventPresentationWrapper.
            itemsList = new ObservableCollectionEx<EventPresentationWrapperBase>(itemsList.OrderBy(epw => epw.Name).ThenBy(r => ((SpecialEventPresentationWrapper)r).Reference));
            // Select first item
            if (!IsItemsListEmpty)
            {
                // Preselects the first entry after sorting, so the view opens with a selection
                // whenever the list has items.
                CurrentItems.Add(this.itemsList.First());
            }
            // Only events from the special event library can be added here.
            CanAcceptCustomEvents = false;
        }

        /// <summary>
        /// The ids offered for this collection come from the global event library's special event
        /// list.
        /// </summary>
        public override List<EventId> AcceptedEventsList
        {
            get { return Globals.EventLibraryViewModel.SpecialEventIdList; }
        }

        public override string CollectionName
        {
            // The setter does nothing, so the name always comes from the resource string.
            set { }
            get { return Resources.Application.WindowTitle_SpecialEventsListViewModel; }
        }

        /// <summary>
        /// Returns false when the current scenario already has user defined variables. Otherwise it
        /// opens a dialog to create one and returns true right away. The callback runs later, and
        /// only if the dialog is confirmed.
        /// </summary>
        bool CheckForEmptyUserDefinedVariable(SimDesigner.DataModels.Scenario _scenario , Action callbackIfUserDefinedVariableIsCreated)
        {
            if (Globals.Shell.GetScenario().UserDefinedVariables != null &&
                Globals.Shell.GetScenario().UserDefinedVariables.Count > 0)
            {
                return false;
            }

            var vm = new UserDefinedVariableDialogViewModel(Globals.Shell.GetScenario().ScenarioFile.UserDefinedVariables) ;
            vm.Closed += (sender, canceled) => {
                if (!canceled) {                    
                    Globals.Shell.GetScenario().AddUserDefinedVariable(vm.Variable);
                    // When the caller passed a different scenario object, the new variable is
                    // added there as well, so both scenarios end up with it.
                    if (_scenario != null && ! ReferenceEquals( _scenario , Globals.Shell.GetScenario () ))
                    {
                        _scenario.AddUserDefinedVariable(vm.Variable) ;
                    }
                    callbackIfUserDefinedVariableIsCreated.Invoke();
                }
            };
            Globals.WindowManager.ShowDialog(vm);
            return true;
        }

        public override bool AddEvent(string _id, SimDesigner.DataModels.Scenario _scenario = null)
        {
            // Prevent two events of the same event

            using (UndoManager.CreateBatch("Add Special Event"))
            {

                // The id is trimmed and then mapped to an existing event id before any of the
                // comparisons below.
                string id = _id.Trim();
            id = DataModelHelpers.FindExistingEventId(id);

            // Time-in-handler, time-in-phase, time-in-scenario, time-in-state and timer events may
            // appear only once. For example, adding a Timer event when one is already listed shows
            // the "already added" message and returns false.
            if ((id == IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInHandler.ToString() ||
                 id == IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInPhase.ToString() ||
                 id == IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInScenario.ToString() ||
                 id == IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInState.ToString() ||
                 id == IdPrefix.ZalrevelEventSpecial + SpecialEventId.Timer.ToString()) &&
                parent.CurrentCollection.ItemsList.Where(i => ((SpecialEventPresentationWrapper)i).Id == id).Count() > 0)
            {
                Globals.MessageBox(SimDesigner.Resources.Application.SpecialEvent_EventAlreadyAdded, MessageBoxButton.OK);
                return false;
            }

            // Stays empty unless a free user defined variable is found below; only the
            // user-defined-variable event uses it.
            string userdefinedReference = "";
            string _specialID = IdPrefix.ZalrevelEventSpecial + SpecialEventId.TestUserDefinedVariable;
            if (id == _specialID)
            {
                // When no variable exists yet, this call returns false at once. AddEvent(_id) is
                // then run again from the dialog callback after a variable has been created.
                if (CheckForEmptyUserDefinedVariable(_scenario , ()=> {                    
                    AddEvent(_id);
                }))
                {
                    return false;
                }

                // Candidate references are the names of the scenario's user defined variables,
                // leaving out timer variables.
                IEnumerable<string> styledUserDefinedVariables = Globals.Shell.GetScenario().UserDefinedVariables.Where(t => !t.IsTimer()).Select(x => x.Name.PrimitiveValue);

                // The checks below also run when the list is empty, so a free variable is always
                // chosen as the reference.
                if (parent.CurrentCollection != null && parent.CurrentCollection.ItemsList != null)
                {
                    // Collects the references already used by user-defined-variable events, both
                    // in the list and in the relay's manual events, so that each variable gets at
                    // most one such event.
                    IEnumerable<string> styledUserdefinedVariablesAlreadyUserDefinedInSpecialEvents = parent.CurrentCollection.ItemsList.Where(
                         i => ((SpecialEventPresentationWrapper)i).Id == IdPrefix.ZalrevelEventSpecial + SpecialEventId.TestUserDefinedVariable).Select(
                         x => ((SpecialEventPresentationWrapper)x).Reference);
                    //add the manual event count
                    styledUserdefinedVariablesAlreadyUserDefinedInSpecialEvents = styledUserdefinedVariablesAlreadyUserDefinedInSpecialEvents.Concat(
                        relay.getManualEvents().Where(x => x.Id == _specialID).Select(y => y.Reference));

                    if (styledUserDefinedVariables.Count() == 0)
                    {
                        Globals.MessageBox(SimDesigner.Resources.Application.SpecialEvent_NoUserdefinedVariables, MessageBoxButton.OK);
                        return false;
                    }

                    // With variables {a, b} and distinct used references {a, b}, 2 <= 2 holds, so
                    // the "all used" message is shown.
                    if (styledUserDefinedVariables.Count() <= styledUserdefinedVariablesAlreadyUserDefinedInSpecialEvents.Distinct().Count())
                    {
                        Globals.MessageBox(SimDesigner.Resources.Application.SpecialEvent_AllUserdefinedVariablesUsed, MessageBoxButton.OK);
                        return false;
                    }

                    // Picks the first variable that is not used yet. For example, with {a, b, c}
                    // and {a} in use, the reference is b.
                    userdefinedReference = styledUserDefinedVariables.Except(styledUserdefinedVariablesAlreadyUserDefinedInSpecialEvents).FirstOrDefault();
                }
            }

            // Parses the string name of Any back into the enum, so the default response type is
            // Any.
            var responseType = ((Enumerations.AllResponsesEnum)Enum.Parse(typeof(Enumerations.AllResponsesEnum),
                                                                 (Enumerations.AllResponsesEnum.Any).ToString()));

            string _ParameterLimits = IdPrefix.ZalrevelEventSpecial + SpecialEventId.ParameterLimits;
            // Runs only when the list already has items; when it is empty the parameter-limits
            // event keeps Any.
            if (id == _ParameterLimits &&
                parent.CurrentCollection != null && parent.CurrentCollection.ItemsList != null && parent.CurrentCollection.ItemsList.Count() > 0)
            {

                // Every known response type, minus those already taken by parameter-limits events,
                // gives the free types. The first free one is used, so each response type is used
                // by at most one parameter-limits event.
                List<Enumerations.AllResponsesEnum> allLimits = new List<Enumerations.AllResponsesEnum>();
                foreach (var t in Tools.AllResponseTypes)
                {
                    allLimits.Add(t);
                }

                IEnumerable<Enumerations.AllResponsesEnum> definedLimits = parent.CurrentCollection.ItemsList.Where(
                     i => ((SpecialEventPresentationWrapper)i).Id == _ParameterLimits).Select(
                      x => ((SpecialEventPresentationWrapper)x).ResponseType);

                IEnumerable<Enumerations.AllResponsesEnum> freeLimits = allLimits.Except(definedLimits);
                if (freeLimits.Count() == 0)
                {
                    Globals.MessageBox(SimDesigner.Resources.Application.SpecialEvent_AllResponseTypesUsed, MessageBoxButton.OK);
                    return false;
                }

                responseType = freeLimits.FirstOrDefault();
            }

            string _GenericExpression = IdPrefix.ZalrevelEventSpecial + SpecialEventId.TestGenericExpression;
            // Only one generic-expression event is allowed in a non-empty list; a second one is
            // refused without a message.
            if (id == _GenericExpression &&
                parent.CurrentCollection != null && parent.CurrentCollection.ItemsList != null && parent.CurrentCollection.ItemsList.Count() > 0)
            {
                IEnumerable<Enumerations.AllResponsesEnum> definedGenericExpression = parent.CurrentCollection.ItemsList.Where(
                     i => ((SpecialEventPresentationWrapper)i).Id == _GenericExpression).Select(
                      x => ((SpecialEventPresentationWrapper)x).ResponseType);

                if (definedGenericExpression.Count() > 0)
                {
                    return false;
                }
            }

            // Only ids with the special-event prefix create an entry; any other id falls through
            // to return false.
            if (!string.IsNullOrEmpty(id) &&
                id.StartsWith(IdPrefix.ZalrevelEventSpecial))
            {
                SpecialEventPresentationWrapper epw = null;

                if (id == IdPrefix.ZalrevelEventSpecial + SpecialEventId.TestUserDefinedVariable)
                {
                    // The user-defined-variable event is keyed by its variable reference, while
                    // every other special event is keyed by its response type.
                    epw = new SpecialEventPresentationWrapper(relay, this, null)
                    {
                        Id = id,
                        CanDelete = true,
                        Reference = userdefinedReference,
                    };
                }
                else
                {
                    epw = new SpecialEventPresentationWrapper(relay, this, null)
                    {
                        Id = id,
                        CanDelete = true,
                        ResponseType = responseType
                    };
                }


                // The list is changed only when the relay accepts the new manual event; otherwise
                // the method returns false.
                if (relay.addManualEvent(epw))
                {
                    //this should not trigger anything since it does not make sense to put this in the current view.
                    itemsList.Add(epw);
                    
                    // Sorts again so the new entry lands in name and reference order, then shows
                    // the category and selects only the new entry.
                    ItemsList = new ObservableCollectionEx<EventPresentationWrapperBase>(ItemsList.OrderBy(w => w.Name).ThenBy(r => ((SpecialEventPresentationWrapper)r).Reference));
                    parent.Visible = true;
                    relay.refreshManualEvents();
                    currentItems.Clear();
                    CurrentItems.Add(epw);
                    parent.Select(this);
                    return true;
                }
            }
            }

            return false;

        }

        /// <summary>
        /// This function allows event view to get whatever multi event library is wired to this collection
        /// to query the user to have some user defined selection.
        /// </summary>
        public override void AddEventsFromLibrary()
        {
            // Each id chosen in the library dialog goes through AddEvent in turn, so every
            // duplicate and free-slot check above applies to each one.
            Globals.EventLibraryViewModel.ShowDialog(null, true, true, (EventLibraryViewModel.OkEventHandler)((s, ids) =>
            {
                foreach (string v in ids)
                    AddEvent(v) ;
            }) , true);
        }

        #region Delete
        /// <summary>
        /// Deletes an item only when no condition in the event view still tests the same variant of
        /// the event. If one does, a message is shown and nothing is removed. All changes are made
        /// in one undo batch.
        /// </summary>
        public bool DeleteEvent(SpecialEventPresentationWrapper item)
        {
            using (UndoManager.CreateBatch("Delete Special Event"))
            {

                string _id = item.Id;
                string _reference = item.Reference;
                // Timer conditions are compared by timeout type, so the reference used for the
                // comparison becomes the Expired value's name.
                if (_id == IdPrefix.ZalrevelEventSpecial + SpecialEventId.Timer.ToString())
                {
                    _reference = Enumerations.TimeoutEnum.Expired.ToString();
                }

                Enumerations.AllResponsesEnum _responseType = item.ResponseType;

                bool triggerResponsesDeleted = false;
                bool deletedSomething = false;

                //check is event is used in any condition where manual events can  not be added. This can not happen for the user defined events, hence we can keep these :)

                Dictionary<string, List<ExecutionElementType>> events = DataModelHelpers.EventsInConditions(this.eventView, true);

                bool sameEventTypeFound = false;


                // Looks only at the execution elements whose conditions use this event id. Each
                // condition is flattened so that nested And/Or leaves are checked as well.
                foreach (List<ExecutionElementType> elementList in events.Where(x => x.Key == _id).Select(y => y.Value))
                {
                    foreach (ExecutionElementType e in elementList)
                    {
                        if (e.Conditions != null)
                        {
                            foreach (AnyConditionType condition in e.Conditions.ConditionCol)
                            {
                                foreach (AnyConditionType newCondition in ConditionFacade.FlattenCondition(condition).Where(x => x.SpecialEvent() == _id).Select(y => y))
                                {
                                    // Only leaf conditions are compared; And/Or nodes themselves
                                    // are skipped.
                                    if (newCondition.OrCondition == null && newCondition.AndCondition == null)
                                    {
                                        if (newCondition.ParamValueCondition != null)
                                        {
                                            // A parameter-value leaf blocks deletion when it tests
                                            // this item's response type; a user-defined-value leaf
                                            // blocks it when it tests this item's reference.
                                            sameEventTypeFound = sameEventTypeFound || newCondition.IdToTest() == Enumerations.AllResponsesEnumToString(_responseType);
                                        }
                                        else if (newCondition.UserDefinedValueCondition != null)
                                        {
                                            sameEventTypeFound = sameEventTypeFound || newCondition.IdToTest() == _reference;
                                        }
                                        else if (newCondition.TimeoutCondition != null)
                                        {
                                            sameEventTypeFound = sameEventTypeFound || newCondition.TimeoutCondition.TypeOfTimeout == Enumerations.TimeoutEnumFromString(_reference);
                                        }
                                        else if (newCondition.ExpressionCondition != null)
                                        {
                                            // Any expression leaf for this id blocks deletion,
                                            // whatever it tests.
                                            sameEventTypeFound  = true;
                                        }
                                        else
                                        {
                                            sameEventTypeFound = sameEventTypeFound || newCondition.IdToTest() == _id;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Deletion goes ahead when the id appears in no condition, or when none of its
                // conditions matched this item's variant.
                bool doDelete = (!events.ContainsKey(_id) || !sameEventTypeFound);
                if (doDelete)
                {
                    /* Delete manual */
                    if (relay.existManualEvent(item))
                    {
                        // Manual events are removed from the relay first. When none was removed,
                        // the automatic responses for the item in the lifecycle view's event view
                        // are deleted instead, and the view is marked for refresh.
                        deletedSomething = relay.deleteManualEvent(item);
                    }              
                    if (!deletedSomething)
                    {                        
                        deletedSomething = DeleteAutomaticResponses(relay.GetLifeCycleViewModel().EventView, item);
                        triggerResponsesDeleted = deletedSomething;
                    }
                }
                if (!doDelete)
                {
                    LifeCycleViewModel.ShowCannotDeleteEventMessage(eventView, _id);
                }
                if (doDelete)
                {
                    // Removing the last entry hides the category and forces the refresh below.
                    deletedSomething = ItemsList.Remove(item);
                    if (IsItemsListEmpty)
                    {
                        parent.Visible = false;
                        triggerResponsesDeleted = true; // to trigger update
                    }
                    NotifyOfPropertyChange(() => ItemsList);
                    NotifyOfPropertyChange(() => IsItemsListEmpty);
                }


                // Only deletions that touched automatic responses, or that emptied the list,
                // notify the event view and reload the manual events.
                if (triggerResponsesDeleted)
                {
                    TriggerEventViewChanged(false);
                    relay.refreshManualEvents();
                }

                return deletedSomething;
            }
        }
        #endregion


        #region Add Automatic Responses
        /// <summary>
        /// Passes the update flag on to the relay's event-view-changed notification, then reloads
        /// the manual events.
        /// </summary>
        public void TriggerEventViewChanged(bool update)
        {
            relay.GetTriggerEventViewChanged(update);
            relay.refreshManualEvents();
        }
        /// <summary>
        /// Builds a single-condition frame that tests this item and opens it in the automatic
        /// response editor at the exit location. The response is stored only if the dialog is
        /// confirmed.
        /// </summary>
        public override void AddResponse(EventPresentationWrapperBase item)
        {
            AnyConditionType anyConditionType = ConditionFacade.CreateAnyCondition(item.Id, 0);

            if (anyConditionType.UserDefinedValueCondition != null)
            {
                string _reference = ((SpecialEventPresentationWrapper)item).Reference;
                // A user-defined-value event with an empty reference has nothing to test, so no
                // dialog is opened.
                if (_reference.Length <= 0)
                {
                    return;
                }
                anyConditionType.UserDefinedValueCondition.IdToTest = _reference;
            }
            else if (anyConditionType.ParamValueCondition != null)
            {
                // Parameter-value conditions test the item's response type, written as its string
                // form.
                anyConditionType.ParamValueCondition.IdToTest = Enumerations.AllResponsesEnumToString(((SpecialEventPresentationWrapper)item).ResponseType);

                _ = ((SpecialEventPresentationWrapper)item).Condition;
            }

            // A new execution element holding only the prepared condition is the starting frame
            // for the editor.
            ExecutionElementType storedE = new ExecutionElementType();
            storedE.Conditions = new ConditionsType();
            storedE.Conditions.ConditionCol.Add(anyConditionType);

            EditDialogViewModel vme = new EditDialogViewModel(
                new AutomaticResponseViewModel(relay.GetLifeCycleViewModel().Scenario,
                                               storedE,
                                               FrameViewModel.ResponseLocationEnum.Exit,
                                               relay.GetLifeCycleViewModel(),
                                               Resources.Application.AutomaticResponseViewModel_NewResponse),
                false);
            // The item is captured here so the close handler can link the saved condition back to
            // it.
            vme.Closed = (sender, canceled) => AddResponseDlgClosed(sender, canceled, (SpecialEventPresentationWrapper)item);
            Globals.WindowManager.ShowDialog(vme);

        }

        void AddResponseDlgClosed(object sender, Boolean canceled, SpecialEventPresentationWrapper item)
        {
            if (!canceled)
            {
                using (UndoManager.CreateBatch("AddAutoResponseSpecial"))
                {
                    // Takes a fresh storage id from the scenario for the stored copy of the
                    // response.
                    uint _id = relay.GetLifeCycleViewModel().Scenario.GetNextStorageID();
                    // Creates the handlers container and one handler entry when missing; new
                    // responses are always appended to the first handler entry.
                    if (eventView.Handlers == null)
                    {
                        eventView.Handlers = new HandlersType();
                    }
                    if (eventView.Handlers.HandlerCol.Count == 0)
                    {
                        eventView.Handlers.HandlerCol.Add(new HandlerExecutionElementsType());
                    }
                    HandlerExecutionElementsType hee = eventView.Handlers.HandlerCol[0] ;
                    HandlerExecutionElementsType newhee = new HandlerExecutionElementsType();
                    AutomaticResponseViewModel arvm = ((EditDialogViewModel)sender).EditedObject as AutomaticResponseViewModel;

                    // Runs before the frame is cloned, so the clone is taken after this call has
                    // run.
                    arvm.CopyFromWrapper();

                    // A clone of the edited frame, not the editor's own object, is stored in the
                    // handler.
                    ExecutionElementType eCopy = (ExecutionElementType) arvm.Frame.Clone();
                    eCopy.StorageId = _id;
                    hee.ExecutionElementCol.Add(eCopy);
                    // Links the item to the first condition of the stored copy, which then becomes
                    // the condition this item refers to.
                    item.Condition = eCopy.Conditions.ConditionCol.FirstOrDefault();

                    // Registers the copy under the item's id in the lifecycle view's handler
                    // index, then refreshes the event view.
                    relay.GetLifeCycleViewModel().EventViewHandlers.AddToList(item.Id, eCopy);
                    TriggerEventViewChanged(true);
                }




            }
        }
        #endregion

        #region AutomaticResponses
        /// <summary>
        /// Interface to delete automatic responses from cockpit menus
        /// </summary>
        public bool DeleteAutomaticResponse(AutomaticResponse response)
        {
            // Deletes through the overload with this wrapper's event view, then always refreshes,
            // whether or not anything was deleted.
            bool retval = DeleteAutomaticResponse(eventView, response);
            TriggerEventViewChanged(true);
            return retval;
        }
        #endregion

        /// <summary>
        /// Frame conditions are fully flattened and give entries that cannot be deleted. Handler
        /// conditions are checked only at the top level, or through their root when they are
        /// And/Or, and give entries that can be deleted. A null event view gives an empty list.
        /// </summary>
        private ObservableCollectionEx<EventPresentationWrapperBase> FlattenHandlers(WrapperRelay relay, EventViewType eventView)
        {
            List<SpecialEventPresentationWrapper> itemsList = new List<SpecialEventPresentationWrapper>();
            if (eventView != null)
            {
                if (eventView.Frames != null)
                {
                    foreach (ExecutionElementType exElement in eventView.Frames.ExecutionElementCol)
                    {
                        if (exElement.Conditions != null)
                        {
                            foreach (AnyConditionType conditionModel in exElement.Conditions.ConditionCol)
                            {
                                foreach (AnyConditionType newConditionModel in ConditionFacade.FlattenCondition(conditionModel))
                                {
                                    if (newConditionModel.IsSpecialEvent())
                                    {
                                        SpecialEventPresentationWrapper newEpw = new SpecialEventPresentationWrapper(relay, this, newConditionModel) { CanDelete = false };                                        
                                        
                                        // An entry is added only when no existing entry has both
                                        // the same Id and the same Reference. Frames are scanned
                                        // first, so when a frame and a handler test the same
                                        // event, the non-deletable frame entry is kept.
                                        if (itemsList.All(epw => epw.Reference != newEpw.Reference || epw.Id != newEpw.Id))
                                        {
                                            itemsList.Add(newEpw);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Also flatten handlers
                if (eventView.Handlers != null)
                {
                    foreach (HandlerExecutionElementsType heeColEntry in eventView.Handlers.HandlerCol)
                    {
                        foreach (ExecutionElementType exElement in heeColEntry.ExecutionElementCol)
                        {
                            if (exElement.Conditions != null)
                            {
                                foreach (AnyConditionType conditionModel in exElement.Conditions.ConditionCol)
                                {
                                    if (conditionModel.IsSpecialEvent())
                                    {
                                        SpecialEventPresentationWrapper newEpw = new SpecialEventPresentationWrapper(relay, this, conditionModel) { CanDelete = true };
                                        if (itemsList.All(epw => epw.Reference != newEpw.Reference || epw.Id != newEpw.Id))
                                        {
                                            itemsList.Add(newEpw);
                                        }

                                    }
                                    else if (conditionModel.AndCondition != null || conditionModel.OrCondition != null)
                                    {
                                        // For an And/Or handler condition, only the root condition
                                        // returned for its condition type is checked, not each
                                        // nested leaf.
                                        AnyConditionType cond = ConditionFacade.GetRootCondition(conditionModel, conditionModel.ConditionType());
                                        if (cond.IsSpecialEvent())
                                        {
                                            SpecialEventPresentationWrapper newEpw = new SpecialEventPresentationWrapper(relay, this, cond) { CanDelete = true };
                                            if (itemsList.All(epw => epw.Reference != newEpw.Reference || epw.Id != newEpw.Id))
                                            {
                                                itemsList.Add(newEpw);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return new ObservableCollectionEx<EventPresentationWrapperBase>(itemsList);
        }

        private ObservableCollectionEx<EventPresentationWrapperBase> AddManualEvents(ObservableCollectionEx<EventPresentationWrapperBase> itemsList)
        {
            // Each manual event from the relay is attached to this wrapper when it has no ancestor
            // yet. Manual events are always deletable and are added to the given list itself,
            // which is then returned.
            foreach (SpecialEventPresentationWrapper item in relay.getManualEvents())
            {
                if (item.Ancestor == null)
                {
                    item.Ancestor = this ;
                }
                item.CanDelete = true ; 
                itemsList.Add(item);
            }
            return itemsList;
        }

    }
}
