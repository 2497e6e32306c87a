/*
 * Presents one special event of an event view as an editable item, and rebuilds its automatic
 * responses from the handlers that the life-cycle view model holds for its id. The constructor
 * stores the scenario-file condition, sets Id (which derives Name and Event), registers
 * EventViewChanged with the relay and runs it once to fill the response list. Reference and
 * ResponseType choose what the event tests: a user-defined variable, a response type or a timeout.
 * Their setters rewrite the ids and nested conditions of the existing automatic responses, then
 * ask the parent collection to refresh the event view. Detach and Delete unregister the callback
 * from the relay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using S = SimDesigner.Resources.Application;
using Zalrevel.ScenarioFileLib;
using System.Windows.Automation.Peers;
using Caliburn.Micro;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Security.Policy;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;

namespace SimDesigner.ViewModels {
    /// <summary>
    /// Several members cast parent to SpecialEventsCollectionWrapper to reach DeleteEvent,
    /// DeleteAutomaticResponse and TriggerEventViewChanged.
    /// </summary>
    public class SpecialEventPresentationWrapper : EventPresentationWrapperBase {

        /// <summary>
        /// Kept so the EventViewChanged callback can be unregistered later; it is null after Detach
        /// or when no relay was passed in.
        /// </summary>
        WrapperRelay relay;
        /// <summary>
        /// Backing value of Reference, used when the condition supplies none; it starts empty, so a
        /// new TestUserDefinedVariable event begins with responses disabled until a variable is
        /// chosen.
        /// </summary>
        string reference = String.Empty;

        public SpecialEventPresentationWrapper(WrapperRelay relay, SpecialEventsCollectionWrapper parent, AnyConditionType condition) : base(relay, parent) {
            if (relay!=null) {
                this.relay = relay;
                // From here on the response list is rebuilt each time the relay signals a change
                // of event view.
                relay.GetRegisterEventViewChanged(EventViewChanged);
            }

            // Condition is assigned before the rebuild at the end of the constructor, because that
            // rebuild filters handlers by it.
            if (condition != null) {
                this.Condition = condition;
                // The condition yields the event id; the Id setter then derives Name and Event
                // from it.
                this.Id = condition.SpecialEvent();
            }

            // Passing false clears the list and then refills it from the handlers registered for
            // id.
            this.EventViewChanged(false);
        }

        public override void Detach() {			
			base.Detach();
			// Unregistering and then clearing relay means a later Detach or Delete does not touch
			// the relay again.
			if (relay != null) {
				relay.GetUnregisterEventViewChanged(EventViewChanged);
				relay = null;
			}
		}

        public override void Delete() {
            // The parent removes the item inside one undo batch, so the removal reverts as a
            // single step.
            using (UndoManager.CreateBatch("Delete Item")) {
                (parent as SpecialEventsCollectionWrapper).DeleteEvent(this);
            }
            if (relay != null) {
                relay.GetUnregisterEventViewChanged(EventViewChanged);
            }
        }

        /// <summary>
        /// An ApplicationException from either step is reported instead of propagating; if
        /// base.AddResponse throws, the parent is not asked to add the response.
        /// </summary>
        public override void AddResponse() {
			try {				
				base.AddResponse();
				parent.AddResponse(this);
			} catch (ApplicationException e) {
				Tools.ReportApplicationException(e);
			}
		}

        /// <summary>
        /// Removes the response's execution element from the handler lists, the parent and the base
        /// list inside one undo batch, then refreshes the event view with responses enabled.
        /// </summary>
        public override void DeleteAutomaticResponse(AutomaticResponse response) {
            using (UndoManager.CreateBatch("Delete AutomaticResponse item")) {
                ExecutionElementType el = response.Frame.Frame;
                // Only elements with at least one condition are looked up in the handler lists.
                if (el.Conditions.ConditionCol.FirstOrDefault() != null) {
                    // Response ids have the form id/reference (see EventViewChanged). If removal
                    // under the full id fails, it is retried with the part before the first slash,
                    // so 'evt/Speed' falls back to 'evt'.
                    if (!lifeCycleVM.EventViewHandlers.RemoveFromList(response.Id, el)) {
                        if (response.Id.IndexOf("/") > 0) {
                            lifeCycleVM.EventViewHandlers.RemoveFromList(response.Id.Substring(0, response.Id.IndexOf("/")), el);
                        }
                    }
                }
                (parent as SpecialEventsCollectionWrapper).DeleteAutomaticResponse(response);
                base.DeleteAutomaticResponse(response);
            }

            (parent as SpecialEventsCollectionWrapper).TriggerEventViewChanged(true);
        }


        #region property (Id)

        /// <summary>
        /// Setting Id also recomputes Name through localization and replaces Event with a new
        /// double-event item that carries the same id.
        /// </summary>
        public override string Id {
            get {
                return base.id;
            }
            set {
                id = value;
                Name = Localization.TranslateEventId(id);
                this.Event = new AnyViewItemType { DoubleEvent = new DoubleEventType { Id = id } };
                // A TestUserDefinedVariable event with no chosen variable cannot take responses;
                // other ids leave CanAddResponse as it was.
                if (DataModels.IdPrefix.ToEnum(id) == DataModels.SpecialEventId.TestUserDefinedVariable) {
                    if (string.IsNullOrEmpty(reference)) {
                        CanAddResponse = false;
                    }
                }
            }
        }

        #endregion

        #region property (condition)

        /// <summary>
        /// Holds the condition from the scenario file, or null for an event added in the designer;
        /// EventViewChanged may replace it with the left term of an And or Or condition.
        /// </summary>
        public AnyConditionType Condition {
            get; set;
        }

        #endregion

        

        #region property (reference)

        /// <summary>
        /// The getter checks the condition in a fixed order: timeout type, user-defined variable
        /// id, parameter id, then empty for expressions. Only when none of these applies does it
        /// fall back to the stored reference.
        /// </summary>
        public string Reference {
            get {
                if (Condition != null) {
                    if (Condition.TimeoutCondition != null) {
                        return Condition.TimeoutCondition.TypeOfTimeout.ToString();
                    } else if (Condition.UserDefinedValueCondition != null) {
                        // Reading a user-defined variable condition also enables adding responses,
                        // so this getter has a side effect.
                        CanAddResponse = true;
                        return Condition.UserDefinedValueCondition.IdToTest;
                    }
                    else if (Condition.ParamValueCondition != null) {
                        return Condition.ParamValueCondition.IdToTest;
                    }
                    else if (Condition.ExpressionCondition != null) {
                        return string.Empty;
                    }
                }
                // For a TestUserDefinedVariable event with no variable, the getter picks a free
                // variable and enables responses once it has one; if none is free, the reference
                // stays empty.
                if (string.IsNullOrEmpty(reference)) {
                    if (DataModels.IdPrefix.RemovePrefix(Id) == DataModels.SpecialEventId.TestUserDefinedVariable.ToString()) {
                        // For example, with available variables A, B and C, and A in use in the
                        // event view's phase, delta is B, C and B becomes the reference.
                        IEnumerable<string> delta = AvailableUserDefinedVars.Except(lifeCycleVM.Scenario.UserDefinedVariablesInUseInPhase(lifeCycleVM.EventView));
                        if (delta.FirstOrDefault() != null) {
                            reference = delta.FirstOrDefault();
                        }
                        if (!string.IsNullOrEmpty(reference)) {
                            CanAddResponse = true;
                        }
                    }
                }
                return reference;
            }
            set {
                // An unchanged or null value is ignored, and only TestUserDefinedVariable events
                // accept a new reference.
                if (reference == value) {
                    return;
                }
                if (value != null) {
                    if (DataModels.IdPrefix.RemovePrefix(Id) == DataModels.SpecialEventId.TestUserDefinedVariable.ToString()) {
                        // With a loaded condition, the old variable id is read from the condition
                        // and then overwritten. The id is also replaced in each response's id and
                        // in its handler and embedded conditions.
                        if (Condition != null) { // condition from scenariofile
                            if (Condition.UserDefinedValueCondition != null) {
                                string oldRef = Condition.UserDefinedValueCondition.IdToTest;
                                Condition.UserDefinedValueCondition.IdToTest = value;
                                CanAddResponse = true;

                                foreach (AutomaticResponse r in AutomaticResponses) {
                                    // Replace substitutes every occurrence of the old id in the
                                    // response id, so 'evt/A' becomes 'evt/B' when the variable
                                    // changes from A to B.
                                    r.UpdateId(r.Id.Replace(oldRef, value));
                                    if (r.Handler != null && r.Handler.Conditions != null) {
                                        foreach (AnyConditionType condt in r.Handler.Conditions.ConditionCol) {
                                            Tools.UpdateCondition_IdToTest(condt, oldRef, value);
                                        }
                                    }
                                    if (r.Frame != null && r.Frame.HasEmbeddedCondition) {
                                        AnyConditionType cond = r.Frame.EmbeddedCondition.GetRootCondition();
                                        if (cond != null) {
                                            Tools.UpdateCondition_IdToTest(cond, oldRef, value);
                                        }
                                    }
                                }
                            }
                        }
                        else if(!string.IsNullOrEmpty(reference)) { // new Condition, AutomaticResponse(s) already supplied
                            // Without a condition, the previously stored reference is the old id;
                            // when it is empty, no response is renamed.
                            foreach(AutomaticResponse r in AutomaticResponses) {
                                r.UpdateId(r.Id.Replace(reference, value));                                
                                {
                                    if (r.Handler != null && r.Handler.Conditions != null) {
                                        foreach (AnyConditionType condt in r.Handler.Conditions.ConditionCol) {
                                            Tools.UpdateCondition_IdToTest(condt, reference, value);
                                        }
                                    }
                                    if (r.Frame != null && r.Frame.HasEmbeddedCondition) {
                                        AnyConditionType cond = r.Frame.EmbeddedCondition.GetRootCondition();
                                        if (cond != null) {
                                            Tools.UpdateCondition_IdToTest(cond, reference, value);
                                        }
                                    }

                                }
                            }
                        }
                        // The new reference is stored whichever branch ran, and responses are
                        // enabled only when it is non-empty.
                        reference = value;
                        CanAddResponse = string.IsNullOrEmpty(reference) == false;
                        if (parent != null) {
                            // The parent refresh is told whether any automatic responses exist.
                            bool enableResponse = AutomaticResponses.Count() > 0;
                            (parent as SpecialEventsCollectionWrapper).TriggerEventViewChanged(enableResponse);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Lists the names of non-timer user-defined variables that no TestUserDefinedVariable
        /// sibling tests yet. This item's own reference is kept in the list so that its current
        /// choice stays selectable.
        /// </summary>
        public IEnumerable<string> AvailableUserDefinedVars {
            get {
                IEnumerable<string> all = lifeCycleVM.Scenario.UserDefinedVariables.Where(v => { return v.IsTimer() == false; }).Select(v => v.Name.PrimitiveValue);
                // With no non-timer variables, the empty sequence is returned before any siblings
                // are examined.
                if (all.Count() == 0) {
                    return all.AsEnumerable();
                }

                IEnumerable<string> current = null;
                if (parent.ItemsList != null) {
                    // Siblings are matched by the prefixed TestUserDefinedVariable id, and their
                    // stored reference field is read, not the Reference getter; this item is among
                    // them.
                    current = parent.ItemsList.Where(x => x.Id == DataModels.IdPrefix.ZalrevelEventSpecial + DataModels.SpecialEventId.TestUserDefinedVariable.ToString()).
                        Where(z => z is SpecialEventPresentationWrapper).Select(y => (y as SpecialEventPresentationWrapper).reference).Distinct();
                }
                
                var filtered = all.Except(current).ToList();
                // For example, all is A, B, C; the siblings, this one included, hold A and C; this
                // item's reference is C. Filtered is B, then C is added back and sorting gives B,
                // C.
                if (string.IsNullOrEmpty(reference) == false  && !filtered.Contains(reference)) {
                    filtered.Add(reference);
                    filtered.Sort();
                }
                return filtered.AsEnumerable();
            }
        }

        #endregion

        #region property (ResponseType)

        /// <summary>
        /// Used only when the condition has no parameter condition.
        /// </summary>
        Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum responseType;

        /// <summary>
        /// For a parameter condition, the type is parsed from the condition's tested id. Otherwise
        /// the stored value is returned, reset to the first of Tools.AllResponseTypes when it is
        /// not in that list.
        /// </summary>
        public Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum ResponseType {
            get {
                if (Condition != null && Condition.ParamValueCondition != null) {
                    return Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumFromString(Condition.ParamValueCondition.IdToTest);
                }

                if (Tools.AllResponseTypes.Contains(responseType) == false) {
                    responseType = Tools.AllResponseTypes.FirstOrDefault();
                }
                return responseType;
            }
            set {
                if (responseType == value) {
                    return;
                }
                // This local shadows the reference field and holds the string form of the new
                // type.
                string reference = Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(value);
                if (Condition != null) {
                    if (Condition.ParamValueCondition != null) {
                        // The old id comes from the condition's root, so responses are renamed
                        // from what the scenario file held.
                        string oldRef = Tools.ConditionGetRootCondition_IdToTest(Condition);
                        // The new string goes into both the condition and the reference field.
                        Condition.ParamValueCondition.IdToTest = this.reference = reference;
                        CanAddResponse = true;

                        foreach (AutomaticResponse r in AutomaticResponses) {
                            r.UpdateId(r.Id.Replace(oldRef, reference));
                            if (r.Handler != null && r.Handler.Conditions != null) {
                                foreach (AnyConditionType condt in r.Handler.Conditions.ConditionCol) {
                                    Tools.UpdateCondition_IdToTest(condt, oldRef, reference);
                                }
                            }
                            if (r.Frame != null && r.Frame.HasEmbeddedCondition) {
                                AnyConditionType cond = r.Frame.EmbeddedCondition.GetRootCondition();
                                if (cond != null) {
                                    Tools.UpdateCondition_IdToTest(cond, oldRef, reference);
                                }
                            }
                        }
                    }
                    if (parent != null) {
                        bool enableResponse = AutomaticResponses.Count() > 0;
                        (parent as SpecialEventsCollectionWrapper).TriggerEventViewChanged(enableResponse);
                    }
                }
                else {
                    // Without a condition, the old id is the string form of the previously stored
                    // type, and it is replaced in each response in the same way.
                    string oldRef = Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(responseType);
                    foreach (AutomaticResponse r in AutomaticResponses) {
                        r.UpdateId(r.Id.Replace(oldRef, reference));
                        if (r.Handler != null && r.Handler.Conditions != null) {
                            foreach (AnyConditionType condt in r.Handler.Conditions.ConditionCol) {
                                Tools.UpdateCondition_IdToTest(condt, oldRef, reference);
                            }
                        }
                        if (r.Frame != null && r.Frame.HasEmbeddedCondition) {
                            AnyConditionType cond = r.Frame.EmbeddedCondition.GetRootCondition();
                            if (cond != null) {
                                Tools.UpdateCondition_IdToTest(cond, oldRef, reference);
                            }
                        }
                    }
                }
                responseType = value;

                // ParameterLimits events can take responses once a type is set.
                if (DataModels.IdPrefix.RemovePrefix(Id) == DataModels.SpecialEventId.ParameterLimits.ToString()) {                    
                    CanAddResponse = true;
                }
                
                if (parent != null) {
                    bool enableResponse = AutomaticResponses.Count() > 0;
                    (parent as SpecialEventsCollectionWrapper).TriggerEventViewChanged(enableResponse);
                }
            }
        }

        /// <summary>
        /// Starts from every response type and removes those already chosen by ParameterLimits
        /// siblings. This item's own type is first taken off the exclusions: with all X, Y, Z,
        /// siblings holding X and Y, and this item Y, the result is Y, Z.
        /// </summary>
        public List<Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum> AvailableResponseTypes {
            get {
                var all = new List<Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum>();
                foreach(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum item in Tools.AllResponseTypes) {
                    all.Add(item);
                }
                // Each list item is cast to this type before its Id is compared.
                var available = parent.ItemsList.Where(i => (i as SpecialEventPresentationWrapper).Id == DataModels.IdPrefix.ZalrevelEventSpecial + DataModels.SpecialEventId.ParameterLimits.ToString())
                    .Select(x => (x as SpecialEventPresentationWrapper).ResponseType).ToList();
                // List.Remove drops only one occurrence, so a type chosen by another sibling as
                // well stays excluded.
                available.Remove(this.ResponseType);
                foreach (var item in available) {
                    all.Remove(item);
                }
                return all;
            }
        }

        #endregion

        #region property (Ancestor)
        /// <summary>
        /// Typed view of parent; setting it replaces parent directly.
        /// </summary>
        public SpecialEventsCollectionWrapper Ancestor {
            get { return parent as SpecialEventsCollectionWrapper; }
            set { parent = value; }
        }
        #endregion

        #region method (EventViewChanged)

        /// <summary>
        /// Clears automaticResponses and rebuilds them from the handlers registered for id,
        /// numbering them from 1 in the order found; with detach true it only clears. The bound
        /// list, its visibility, count and ResponseType are then announced as changed.
        /// </summary>
        private void EventViewChanged(bool detach) {
            automaticResponses.Clear();

            if (detach) {
                return;
            }
            // Without a life-cycle view model or an id, nothing is rebuilt, but the change
            // notifications still fire.
            if (lifeCycleVM != null && id != null) {
                List<ExecutionElementType> innerResponses;
                int i = 1;
                if (lifeCycleVM.EventViewHandlers.TryGetValue(id, out innerResponses)) {
                    foreach (ExecutionElementType response in innerResponses) {
                        bool match = false;
                        if (Condition != null) {
                            // The narrowing to the left term is stored back in Condition, so later
                            // rebuilds see the narrowed condition.
                            if (Condition.AndCondition != null) {
                                Condition = Condition.AndCondition.LeftTerm;
                            }
                            else if (Condition.OrCondition != null) {
                                Condition = Condition.OrCondition.LeftTerm;
                            }

                            // All conditions of the handler are flattened and combined with Union,
                            // which drops duplicates, so nested terms can be matched against the
                            // reference.
                            IEnumerable<AnyConditionType> filteredCond = response.Conditions.ConditionCol.AsEnumerable().Aggregate(Enumerable.Empty<AnyConditionType>(),
                                (running, next) => running.Union(DataModels.ConditionFacade.FlattenCondition(next)));

                            if (Condition.UserDefinedValueCondition != null) {
                                filteredCond = filteredCond.Where(c => c.UserDefinedValueCondition != null);
                                // A handler is skipped when none of its user-defined variable
                                // conditions tests the current reference; All is true on an empty
                                // set, so a handler with no such condition is skipped too.
                                if (filteredCond.All(c => c.UserDefinedValueCondition.IdToTest != Reference)) {
                                    continue;
                                }
                                match = true;
                            }
                            else if (Condition.ParamValueCondition != null) {
                                filteredCond = filteredCond.Where(c => c.ParamValueCondition != null);
                                if (filteredCond.All(c => c.ParamValueCondition.IdToTest != Reference)) {
                                    continue;
                                }
                                match = true;
                            }
                            else if (Condition.ExpressionCondition != null) {
                                // An expression condition matches every handler.
                                match = true;
                            }
                            else if (Condition.TimeoutCondition != null) {
                                // A timeout event matches only when its reference names TotalTime
                                // or one of Phase1 to Phase4.
                                if (Reference == Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.TotalTime.ToString() || Reference == Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.Phase1.ToString() || Reference == Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.Phase2.ToString() || Reference == Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.Phase3.ToString() || Reference == Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum.Phase4.ToString()) {
                                    match = true;
                                }
                            }

                            if (match) {
                                // Response ids are built as id/Reference, the form that
                                // DeleteAutomaticResponse splits on.
                                automaticResponses.Add(lifeCycleVM.CreateAutomaticResponse(lifeCycleVM.Scenario, id + "/" + Reference, response, lifeCycleVM, string.Format(S.Text_AutomaticResponseNumber_0_for_1, i++, name)));
                            }
                            // When a condition exists, the checks below are never reached for this
                            // handler.
                            continue; // next item in list
                        }


                        // SpecialEventId.TestUserDefinedVariable or Parameter limits
                        if (response.Conditions.ConditionCol.Select(x => x).Where(x => x.UserDefinedValueCondition != null && x.UserDefinedValueCondition.IdToTest == Reference).Select(y => y).Count() > 0) {
                            // Without a condition, one handler can add several responses: a direct
                            // variable test, each matching And or Or left term, and a parameter
                            // test each add one. A handler that tests the reference both directly
                            // and inside an And therefore adds two.
                            automaticResponses.Add(lifeCycleVM.CreateAutomaticResponse(lifeCycleVM.Scenario, id + "/" + Reference, response, lifeCycleVM, string.Format(S.Text_AutomaticResponseNumber_0_for_1, i++, name)));
                        }

                        var andConditions = response.Conditions.ConditionCol.Select(x => x).Where(x => x.AndCondition != null).Select(y => y);
                        if (andConditions.Count() > 0) {
                            foreach (var item in andConditions) {
                                if (item.AndCondition.LeftTerm != null) {
                                    // The left term's root id is compared first with the
                                    // reference, then with the string form of the stored type; a
                                    // match on the type uses the enum name in the response id.
                                    string s = Tools.ConditionGetRootCondition_IdToTest(item.AndCondition.LeftTerm);
                                    if (s == Reference) {
                                        automaticResponses.Add(lifeCycleVM.CreateAutomaticResponse(lifeCycleVM.Scenario, id + "/" + Reference, response, lifeCycleVM, string.Format(S.Text_AutomaticResponseNumber_0_for_1, i++, name)));
                                    }
                                    else if (s == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(responseType)) {
                                        automaticResponses.Add(lifeCycleVM.CreateAutomaticResponse(lifeCycleVM.Scenario, id + "/" + ResponseType.ToString(), response, lifeCycleVM, string.Format(S.Text_AutomaticResponseNumber_0_for_1, i++, name)));
                                    }
                                }
                            }
                        }

                        var orConditions = response.Conditions.ConditionCol.Select(x => x).Where(x => x.OrCondition != null).Select(y => y);
                        if (orConditions.Count() > 0) {
                            foreach (var item in orConditions) {
                                if (item.OrCondition.LeftTerm != null) {                                    
                                    string s = Tools.ConditionGetRootCondition_IdToTest(item.OrCondition.LeftTerm);
                                    if (s == Reference) {
                                        automaticResponses.Add(lifeCycleVM.CreateAutomaticResponse(lifeCycleVM.Scenario, id + "/" + Reference, response, lifeCycleVM, string.Format(S.Text_AutomaticResponseNumber_0_for_1, i++, name)));
                                    }
                                    else if (s == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(responseType)) {
                                        automaticResponses.Add(lifeCycleVM.CreateAutomaticResponse(lifeCycleVM.Scenario, id + "/" + ResponseType.ToString(), response, lifeCycleVM, string.Format(S.Text_AutomaticResponseNumber_0_for_1, i++, name)));
                                    }
                                }
                            }
                        }

                        // This check reads ResponseType through the getter, which may reset the
                        // stored type, while the And and Or checks above read the field.
                        if (response.Conditions.ConditionCol.Select(x => x).Where(x => x.ParamValueCondition != null && x.ParamValueCondition.IdToTest == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(ResponseType)).Select(y => y).Count() > 0) {
                            automaticResponses.Add(lifeCycleVM.CreateAutomaticResponse(lifeCycleVM.Scenario, id + "/" + ResponseType.ToString(), response, lifeCycleVM, string.Format(S.Text_AutomaticResponseNumber_0_for_1, i++, name)));
                        }
                    }
                }
                // Bound views refresh the list, its visibility and count, and the selected type.
                NotifyOfPropertyChange(() => AutomaticResponses);
                NotifyOfPropertyChange(() => ShowAutoResponses);
                NotifyOfPropertyChange(() => NrAutoResponses);
                NotifyOfPropertyChange(() => ResponseType);
            }
        }

        #endregion
    }
}
