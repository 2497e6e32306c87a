/*
 * Builds, walks and reads the scenario-file condition trees (AnyConditionType) that decide when a
 * scenario moves on to its next execution element. The eventId overload of CreateAnyCondition
 * picks the kind of condition by classifying the id in a fixed order: special-event prefix, then
 * drug stop or drug start, then composite event, then plain event. The viewItem overload and
 * CreateDefaultCondition both end up in that method. Drug ids go through FindDrug to the global
 * drug list, and composite detection reads Globals.EventLibrary and the event library view model,
 * so those globals must be loaded before any condition is created. The remaining methods recurse
 * through And/Or nodes, into both terms to flatten the tree or collect ids and events, or only
 * into the left term to reach the root and its description.
 */
using Zalrevel.DrugFileLib;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using static Zalrevel.ScenarioFileLib.Enumerations.ConditionOperatorEnum;
using static Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum;
using static Zalrevel.ScenarioFileLib.Enumerations.TransitionEnum;
using static Zalrevel.ScenarioFileLib.Enumerations.TrueWhenEnum;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// Stateless helpers; every method works only on its arguments and on the shared Globals
    /// libraries, so calls may come in any order once those libraries exist.
    /// </summary>
    public static class ConditionFacade
    {
        /// <summary>
        /// Finds a drug in the DrugLibrary.
        /// </summary>
        /// <param name="drugName"></param>
        /// <returns>NULL when the drug wasn't found in the library.</returns>
        public static DrugLib.Drug FindDrug(string drugName)
        {
            // Only ids carrying a drug-start or infusion-stop prefix count as drugs; the prefix is
            // cut off by its length so the rest can be matched as a drug enum string, and any
            // other id returns null without touching the drug list.
            if (IdPrefix.IsDrugStartEvent(drugName))
                // strip the marker
                drugName = drugName.Substring(IdPrefix.ZalrevelDrug.Length);
            else if (IdPrefix.IsDrugInfusionStopEvent(drugName))
                // strip the marker
                drugName = drugName.Substring(IdPrefix.ZalrevelInfusionStopDrug.Length);
            else
                return null;

            // May still return null when the stripped name is not in the drug list.
            return DrugLib.DrugList.get().getDrugFromDrugEnumString(drugName);
        }

        /// <summary>
        /// Create a condition used in programmatic control of scenarios.
        /// </summary>
        /// <param name="eventId">Id of the even to control</param>
        /// <param name="nextId">Id of the next performance element</param>
        /// <param name="drugAdmin">When the condition inspects a drug and route preconfigured in the UI, the route must be included, and a concentration must be present</param>
        /// <returns>The condition</returns>
        public static AnyConditionType CreateAnyCondition(string eventId, uint nextId = 0, DrugAdminType drugAdmin = null)
        {
            // Special events are handled first, so an id with this prefix never reaches the drug
            // or composite checks below.
            if (eventId.StartsWith(IdPrefix.ZalrevelEventSpecial))
            {
                // The text after the prefix is compared with enum member names, so an id built as
                // the special prefix followed by "Timer" selects the Timer branch.
                string id = eventId.Substring(IdPrefix.ZalrevelEventSpecial.Length);
                // Parameter limits become a value test with an empty IdToTest and StringValue,
                // left for the user to fill in later.
                if (id == SpecialEventId.ParameterLimits.ToString())
                    return new AnyConditionType()
                    {
                        ParamValueCondition = new SingleValueConditionType()
                        {
                            NextExecutionElementStorageId = nextId,
                            IdToTest = "",
                            TrueWhen = TrueWhenEnum.ExactlyOnce,
                            Timeout_Seconds = 0,
                            Transition = TransitionEnum.any,
                            StringValue = "",
                            TestOperator = ConditionOperatorEnum.EQUAL
                        }
                    };
                // The five timeout branches differ only in TypeOfTimeout: time in state uses
                // RELATIVE_EXECUTION_ELEMENT, and the following ones use RELATIVE_VIEW,
                // RELATIVE_HANDLER, RELATIVE_SCENARIO and RELATIVE_TIMER. Each starts at 0
                // seconds.
                if (id == SpecialEventId.TimeInState.ToString())
                    return new AnyConditionType()
                    {
                        TimeoutCondition = new TimeoutConditionType()
                        {
                            NextExecutionElementStorageId = nextId,
                            Transition = TransitionEnum.any,
                            TypeOfTimeout = TimeoutEnum.RELATIVE_EXECUTION_ELEMENT,
                            Seconds = 0
                        }
                    };
                // Time in phase is measured relative to the view.
                if (id == SpecialEventId.TimeInPhase.ToString())
                    return new AnyConditionType()
                    {
                        TimeoutCondition = new TimeoutConditionType()
                        {
                            NextExecutionElementStorageId = nextId,
                            Transition = TransitionEnum.any,
                            TypeOfTimeout = TimeoutEnum.RELATIVE_VIEW,
                            Seconds = 0
                        }
                    };
                // Time in handler is measured relative to the handler.
                if (id == SpecialEventId.TimeInHandler.ToString())
                    return new AnyConditionType()
                    {
                        TimeoutCondition = new TimeoutConditionType()
                        {
                            NextExecutionElementStorageId = nextId,
                            Transition = TransitionEnum.any,
                            TypeOfTimeout = TimeoutEnum.RELATIVE_HANDLER,
                            Seconds = 0
                        }
                    };
                // Time in scenario is measured relative to the whole scenario.
                if (id == SpecialEventId.TimeInScenario.ToString())
                    return new AnyConditionType()
                    {
                        TimeoutCondition = new TimeoutConditionType()
                        {
                            NextExecutionElementStorageId = nextId,
                            Transition = TransitionEnum.any,
                            TypeOfTimeout = TimeoutEnum.RELATIVE_SCENARIO,
                            Seconds = 0
                        }
                    };
                // A timer condition, counted relative to a timer; its TimerId is left unset here.
                if (id == SpecialEventId.Timer.ToString())
                    return new AnyConditionType()
                    {
                        TimeoutCondition = new TimeoutConditionType()
                        {
                            NextExecutionElementStorageId = nextId,
                            Transition = TransitionEnum.any,
                            TypeOfTimeout = TimeoutEnum.RELATIVE_TIMER,
                            Seconds = 0
                        },
                    };

                // Same shape as the parameter-limits condition, but stored as a
                // UserDefinedValueCondition so it tests a user-defined variable.
                if (id == SpecialEventId.TestUserDefinedVariable.ToString())
                    return new AnyConditionType()
                    {
                        UserDefinedValueCondition = new SingleValueConditionType()
                        {
                            NextExecutionElementStorageId = nextId,
                            IdToTest = "",
                            TrueWhen = TrueWhenEnum.ExactlyOnce,
                            Timeout_Seconds = 0,
                            Transition = TransitionEnum.any,
                            StringValue = "",
                            TestOperator = ConditionOperatorEnum.EQUAL
                        }
                    };

                // A generic expression starts with an empty Expression string that the user edits
                // afterwards.
                if (id == SpecialEventId.TestGenericExpression.ToString())
                    return new AnyConditionType()
                    {
                        ExpressionCondition = new ExpressionConditionType()
                        {
                            NextExecutionElementStorageId = nextId,
                            IdToTest = "",
                            TrueWhen = TrueWhenEnum.ExactlyOnce,
                            Timeout_Seconds = 0,
                            Transition = TransitionEnum.any,
                            Expression = ""
                        }
                    };

                // Any special id not listed above is an error and throws, instead of falling
                // through to the plain-event handling.
                throw new System.Exception("Unknown special event: " + id);
            }

            // Looked up before the stop check because the stop branch reads the drug's routes and
            // default concentration.
            DrugLib.Drug d = FindDrug(eventId);
            // An infusion-stop id always gives an infusion condition with WhenStarted false. The
            // route is IV when the drug allows it, otherwise IO, otherwise the route of its
            // default concentration.
            if (IdPrefix.IsDrugInfusionStopEvent(eventId))
                return new AnyConditionType()
                {
                    DrugInfusionCondition = new DrugInfusionConditionType()
                    {
                        NextExecutionElementStorageId = nextId,
                        WhenStarted = false,
                        // IV or IO drugs have a route
                        RouteEnumId = d.getAdminRoutes().Contains(Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.IV)
                                        ? Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.IV.ToString()
                                        : d.getAdminRoutes().Contains(Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.IO)
                                            ? Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.IO.ToString()
                                            : d.getDefaultConcentration().getRoute().ToString(),
                        IdToTest = eventId
                    }
                };
            // A drug-start id that resolves to a known drug gives one of two drug conditions; an
            // unknown drug falls through to the event handling below.
            if (d != null)
            {
                // Only an IV or IO administration becomes an infusion-start condition; any other
                // route drops to the amount condition.
                if (drugAdmin != null)
                {
                    // IV or IO drugs have a route
                    if ((drugAdmin.RouteEnumId == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.IV.ToString())
                        || (drugAdmin.RouteEnumId == Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum.IO.ToString()))
                        return new AnyConditionType()
                        {
                            DrugInfusionCondition = new DrugInfusionConditionType()
                            {
                                NextExecutionElementStorageId = nextId,
                                WhenStarted = true,
                                RouteEnumId = drugAdmin.RouteEnumId,
                                IdToTest = eventId
                            }
                        };                    
                }
                // Used when there is no administration or it is not IV/IO. Route and concentration
                // come from the administration when one is given, otherwise they are an empty
                // route and a null concentration; Amount stays null.
                return new AnyConditionType()
                {
                    DrugAmountCondition = new DrugAmountConditionType()
                    {
                        NextExecutionElementStorageId = nextId,
                        IdToTest = eventId,
                        TrueWhen = TrueWhenEnum.ExactlyOnce,
                        Timeout_Seconds = 0,
                        Transition = TransitionEnum.any,
                        RouteEnumId = drugAdmin != null ? drugAdmin.RouteEnumId : "",
                        Amount = null,
                        Concentration = drugAdmin != null ? drugAdmin.Concentration : null
                    }
                };
            }

            // Is it a compositeevent?
            bool compositeEvent = false;
            // First place to look: the main event library, where a non-null CompositeEvent marks a
            // composite.
            ViewItem evt = Globals.EventLibrary[eventId];
            // Once the event is found here, the two fallback searches are skipped.
            if (evt != null)
                compositeEvent = evt.CompositeEvent != null;
            // Second chance, in the scenario library then?
            if (evt == null)
            {
                // Find the CategoryItem id technically
                System.Collections.Generic.IEnumerator<CategoryItem> sevent = Globals.EventLibraryViewModel.ScenarioEventsAll.GetEnumerator();
                while (sevent.MoveNext() && sevent.Current != null && sevent.Current.EventId != eventId) ;
                // The enumerator stops on the first CategoryItem whose EventId matches, and the
                // item counts as composite only if it is flagged IsCompositeEvent.
                if (sevent.Current != null && sevent.Current.IsCompositeEvent)
                    compositeEvent = true;
            }
            // Third chance, event in the handler event library?
            if (evt == null)
            {
                // Find the CategoryItem id technically
                System.Collections.Generic.IEnumerator<CategoryItem> hevent = Globals.EventLibraryViewModel.HandlerEventsAll.GetEnumerator();
                while (hevent.MoveNext() && hevent.Current != null && hevent.Current.EventId != eventId) ;
                // Same search in the handler events, which can also set the flag when the scenario
                // list did not.
                if (hevent.Current != null && hevent.Current.IsCompositeEvent)
                    compositeEvent = true;
            }
            // A composite event in any of the three libraries gives a CompositeEventCondition;
            // every other id becomes a plain event condition.
            if (compositeEvent) 
                return new AnyConditionType()
                {
                    CompositeEventCondition = new CompositeEventConditionType()
                    {
                        NextExecutionElementStorageId = nextId,
                        IdToTest = eventId,
                        TrueWhen = TrueWhenEnum.ExactlyOnce,
                        Timeout_Seconds = 0,
                        Transition = TransitionEnum.any,
                    }
                };
            // ok, so it's a single event
            return CreateDefaultCondition(eventId, nextId);
        }

        /// <summary>
        /// Create a syntactically complete AnyConditionType, but one that is no-value.
        /// 
        /// When inserted in the Scenario without modification, the scenario is valid.
        /// </summary>
        /// <returns>The empty condition</returns>
        public static AnyConditionType CreateEmptyCondition()
        {
            // Unlike CreateDefaultCondition, the next element id is fixed at 1 and IdToTest is
            // empty, so the condition names no event.
            return new AnyConditionType()
            {
                EventCondition = new SimpleConditionType()
                {
                    NextExecutionElementStorageId = 1,
                    IdToTest = "",
                    TrueWhen = TrueWhenEnum.ExactlyOnce,
                    Timeout_Seconds = 0,
                    Transition = TransitionEnum.any
                }
            };
        }

        /// <summary>
        /// Create a condition used in programmatic control of scenarios.
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="nextId"></param>
        /// <returns>the AnyCondition to insert</returns>
        public static AnyConditionType CreateDefaultCondition(string eventId, uint nextId)
        {
            // The generic fallback: fires exactly once when the event with this id happens, with
            // no timeout.
            return new AnyConditionType()
            {
                EventCondition = new SimpleConditionType()
                {
                    NextExecutionElementStorageId = nextId,
                    IdToTest = eventId,
                    TrueWhen = TrueWhenEnum.ExactlyOnce,
                    Timeout_Seconds = 0,
                    Transition = TransitionEnum.any
                }
            };
        }

        /// <summary>
        /// Create a condition that can be inserted in a scenario transition.
        /// </summary>
        /// <param name="viewItem">The event (type, id, preselect)</param>
        /// <param name="nextId">The execution element to go to when it happens</param>
        /// <param name="isAdvancedCondition">Flag, true when it's a condition that won't change in-view specifics</param>
        /// <returns></returns>
        public static AnyConditionType CreateAnyCondition(AnyViewItemType viewItem, uint nextId, bool isAdvancedCondition = false)
        {
            // A zero nextId means there is no target element, so a normal condition is not created
            // and null is returned; advanced conditions are built even without a target.
            if (nextId == (uint)0 && !isAdvancedCondition)
                return null;
            // Is the view empty?
            if (viewItem.ChoiceSelectedElement == "")
                return null;
            // Of the drug administrations, only the first one both preselected in the view and
            // carrying a concentration is used; if none match, drugAdmin stays null and the amount
            // condition gets an empty route.
            DrugAdminType drugAdmin = null;
            // strictly speaking not necessary with the parameter, as sometimes the event id includes the admin route, but it doesn't matter
            if (viewItem.DrugEvent != null)
                drugAdmin = viewItem.DrugEvent.DrugAdminCol.FirstOrDefault(a => a.PreselectInView && a.Concentration != null);
            // Sends the view item's event id to the string overload, which makes all
            // classification decisions.
            return CreateAnyCondition(viewItem.EventId(), nextId, drugAdmin);
        }

        /// <summary>
        /// Flatten a scenario condition (an iterator).
        /// 
        /// This is used i.e. to find all the events in all conditions.
        /// Conditions represent trees, in search databases, and occasionally we need to flatten them.
        /// 
        /// </summary>
        /// <param name="condition">The scenario condition</param>
        /// <returns>All subconditions</returns>
        public static IEnumerable<AnyConditionType> FlattenCondition(AnyConditionType condition)
        {
            // Post-order walk: both terms of an And/Or node come before the node itself, so (a AND
            // b) OR c yields a, b, (a AND b), c, and then the whole OR.
            if (condition.AndCondition != null)
            {
                // The left subtree is fully yielded before the right one.
                foreach (AnyConditionType t in FlattenCondition(condition.AndCondition.LeftTerm))
                    yield return t;
                // The right term is walked the same way.
                foreach (AnyConditionType t in FlattenCondition(condition.AndCondition.RightTerm))
                    yield return t;
            }
            else if (condition.OrCondition != null)
            {
                // Or nodes are walked exactly like And nodes.
                foreach (AnyConditionType t in FlattenCondition(condition.OrCondition.LeftTerm))
                    yield return t;
                // Right term of the Or node.
                foreach (AnyConditionType t in FlattenCondition(condition.OrCondition.RightTerm))
                    yield return t;
            }
            // Reached for leaves and for inner nodes alike, so the result holds composite nodes as
            // well as leaves.
            yield return condition;
        }

        /// <summary>
        /// Extract the description of the condition(e.g. the left term if condition is of type AndCondition).
        /// For a SimpleConditionType it is the value of the property IdToTest,
        /// but for more advanced condition types, it is more complicated.
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="icondition"></param>
        /// <returns></returns>
        public static string ExtractRootConditionDescription(AnyConditionType condition, IConditionType icondition)
       {
            // And/Or nodes have no description of their own, so the left term is described in
            // their place, recursing until a leaf is reached.
            if (icondition is OrConditionType)
                return ExtractRootConditionDescription(condition.OrCondition.LeftTerm, condition.OrCondition.LeftTerm.ConditionType());
            // Same left-term rule for And nodes.
            if (icondition is AndConditionType)
                return ExtractRootConditionDescription(condition.AndCondition.LeftTerm, condition.AndCondition.LeftTerm.ConditionType());
            // Special events are checked before the typed branches, so a special timeout or value
            // condition is described by its special id.
            if (condition.IsSpecialEvent())
                return condition.SpecialEvent();
            // Timeouts are described by their TimerId and not by an event id.
            if (icondition is TimeoutConditionType)
                return (icondition as TimeoutConditionType).TimerId;
            // To be compatible at least a bit, we simply get the idtotest
            if (icondition is DrugConditionType)
                return (icondition as DrugConditionType).IdToTest;
            // Checks are tried in order and the first matching type wins, so a type that also
            // matches ISimpleConditionType is handled by its own branch.
            if (icondition is DrugInfusionConditionType)
                return (icondition as DrugInfusionConditionType).IdToTest;
            // Event-count conditions report the event they count.
            if (icondition is EventCountConditionType)
                return (icondition as EventCountConditionType).IdToTest;
            // Expressions are described by their full expression text.
            if (icondition is ExpressionConditionType)
                return (icondition as ExpressionConditionType).Expression;
            // Value-set conditions report the id they test.
            if (icondition is ValueSetConditionType)
                return (icondition as ValueSetConditionType).IdToTest;
            // Catch-all for the remaining simple condition types that expose IdToTest.
            if (icondition is ISimpleConditionType)
                return (icondition as ISimpleConditionType).IdToTest;
            // Returned for condition types that none of the checks above recognize.
            return "no description yet";
        }

        /// <summary>
        /// A condition is a tree in the syntax, e.g.
        /// ((a) and b) or c)
        /// 
        /// This function extracts a:
        /// 
        /// (((a) and b > or >c)
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="icondition"></param>
        /// <returns></returns>
        public static AnyConditionType GetRootCondition(AnyConditionType condition, IConditionType icondition)
        {
            // Follows only left terms, so ((a AND b) OR c) gives a; a leaf is returned as it is.
            if (condition.AndCondition != null)
                return GetRootCondition(condition.AndCondition.LeftTerm, condition.AndCondition.LeftTerm.ConditionType());
            // Or nodes also descend into their left term.
            if (condition.OrCondition != null)
                return GetRootCondition(condition.OrCondition.LeftTerm, condition.OrCondition.LeftTerm.ConditionType());
            // A leaf: nothing further to descend into.
            return condition;
        }


        /// <summary>
        /// Returns all ids used in the condition
        /// </summary>
        /// <param name="condition">The condition to extract ids from</param>
        /// <returns>An iterator of all event ids used in the condition</returns>
        public static IEnumerable<string> GetEventIdsInCondition(AnyConditionType condition)
        {
            // Collects ids from the leaves only, left before right, so (a AND b) OR c yields a, b,
            // c; the same id can appear more than once.
            if (condition.AndCondition != null)
            {
                // Left term of the And node first.
                foreach (string c in GetEventIdsInCondition(condition.AndCondition.LeftTerm))
                    yield return c;
                // Then the right term.
                foreach (string c in GetEventIdsInCondition(condition.AndCondition.RightTerm))
                    yield return c;
            }
            else if (condition.OrCondition != null)
            {
                // Or nodes are walked in the same order.
                foreach (string c in GetEventIdsInCondition(condition.OrCondition.LeftTerm))
                    yield return c;
                // Right term of the Or node.
                foreach (string c in GetEventIdsInCondition(condition.OrCondition.RightTerm))
                    yield return c;
            }

            else if (condition.CompositeEventCondition != null)
                yield return condition.CompositeEventCondition.IdToTest;
            else if (condition.DrugAmountCondition != null)
                yield return condition.DrugAmountCondition.IdToTest;
            else if (condition.DrugInfusionCondition != null)
            {
                // Default is the stored id, which is kept for start conditions and for ids that
                // already carry the stop prefix.
                string eventId = condition.DrugInfusionCondition.IdToTest;
                // A stop condition stored under a plain drug id is reported as the matching
                // infusion-stop id, so stop and start events of one drug give different ids.
                if (!IdPrefix.IsDrugInfusionStopEvent(condition.DrugInfusionCondition.IdToTest) && !condition.DrugInfusionCondition.WhenStarted)
                    eventId = IdPrefix.ConvertToInfusionStopEvent(condition.DrugInfusionCondition.IdToTest);
                else
                    eventId = condition.DrugInfusionCondition.IdToTest;
                // Exactly one id per infusion leaf.
                yield return eventId;
            }
            else if (condition.EventCondition != null)
                yield return condition.EventCondition.IdToTest;
            else if (condition.EventCountCondition != null)
                yield return condition.EventCountCondition.IdToTest;
            else if (condition.EventValueCondition != null)
                yield return condition.EventValueCondition.IdToTest;
            else if (condition.EventValueSetCondition != null)
                yield return condition.EventValueSetCondition.IdToTest;
            else if (condition.IsSpecialEvent())
                yield return condition.SpecialEvent();
        }

        /// <summary>
        /// Returns all events used in the process model, as <see cref="Zalrevel.ScenarioFileLib.AnyViewItemType"/>
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static IEnumerable<AnyViewItemType> GetEventsInCondition(this AnyConditionType condition)
        {
            // Mirrors GetEventIdsInCondition, but maps each leaf id to an event through
            // FindExistingEvent; being an extension method, it can be called straight on a
            // condition.
            if (condition.AndCondition != null)
            {
                // Left term of the And node first.
                foreach (AnyViewItemType b in GetEventsInCondition(condition.AndCondition.LeftTerm))
                    yield return b;
                // Then the right term.
                foreach (AnyViewItemType b in GetEventsInCondition(condition.AndCondition.RightTerm))
                    yield return b;
            }
            else if (condition.OrCondition != null)
            {
                // Or nodes are walked in the same order.
                foreach (AnyViewItemType b in GetEventsInCondition(condition.OrCondition.LeftTerm))
                    yield return b;
                // Right term of the Or node.
                foreach (AnyViewItemType b in GetEventsInCondition(condition.OrCondition.RightTerm))
                    yield return b;
            }
            else if (condition.CompositeEventCondition != null)
                yield return Globals.EventLibrary.FindExistingEvent(condition.CompositeEventCondition.IdToTest);
            else if (condition.DrugAmountCondition != null)
                yield return Globals.EventLibrary.FindExistingEvent(condition.DrugAmountCondition.IdToTest);
            else if (condition.DrugInfusionCondition != null)
            {
                // Same id choice as GetEventIdsInCondition, so the events found here match the ids
                // returned there.
                string eventId = condition.DrugInfusionCondition.IdToTest;
                // A stop condition under a plain drug id is looked up as the infusion-stop event.
                if (!IdPrefix.IsDrugInfusionStopEvent(condition.DrugInfusionCondition.IdToTest) && !condition.DrugInfusionCondition.WhenStarted)
                    eventId = IdPrefix.ConvertToInfusionStopEvent(condition.DrugInfusionCondition.IdToTest);
                else
                    eventId = condition.DrugInfusionCondition.IdToTest;
                // Yields whatever FindExistingEvent returns for this id.
                yield return Globals.EventLibrary.FindExistingEvent(eventId);
            }
            else if (condition.EventCondition != null)
                yield return Globals.EventLibrary.FindExistingEvent(condition.EventCondition.IdToTest);
            else if (condition.EventCountCondition != null)
                yield return Globals.EventLibrary.FindExistingEvent(condition.EventCountCondition.IdToTest);
            else if (condition.EventValueCondition != null)
                yield return Globals.EventLibrary.FindExistingEvent(condition.EventValueCondition.IdToTest);
            else if (condition.EventValueSetCondition != null)
                yield return Globals.EventLibrary.FindExistingEvent(condition.EventValueSetCondition.IdToTest);
            else if (condition.IsSpecialEvent())
                yield return Globals.EventLibrary.FindExistingEvent(condition.SpecialEvent());
        }

    }
}
