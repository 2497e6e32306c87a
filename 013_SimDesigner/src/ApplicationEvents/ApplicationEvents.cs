/*
 * Defines message classes that describe editor changes: lifecycles renamed, recoloured, moved or
 * deleted, undo/redo boundaries, scenario loading, and changes to selection, conditions, event
 * ids, drug concentrations and aliases. Classes without members carry meaning by their type alone.
 * The others take all their data in the constructor and expose it through properties with private
 * setters, so receivers cannot reassign it after the message is created.
 */
using Zalrevel.ScenarioFileLib;
using System.Collections.Generic;

namespace SimDesigner.ApplicationEvents
{
    public class EventLibraryChangedEvent
    {
    }

    public class LifecycleNameChangedEvent
    {
    }

    public class LifecycleColorChangedEvent
    {
    }

    public class LifecycleMovedEvent
    {
    }

    /// <summary>
    /// Carries the deleted lifecycle as the view object itself rather than as an index.
    /// </summary>
    public class LifecycleDeletedEvent
    {
        public LifecycleDeletedEvent(EventViewType lifecycle)
        {
            Lifecycle = lifecycle;
        }

        public EventViewType Lifecycle
        {
            get;
            private set;
        }
    }

    public class UndoRedoBeginEvent
    {
    }

    public class UndoRedoEndEvent
    {
    }

    public class ScenarioLoaded
    {
    }

    public class SelectionChanged
    {
        /// <summary>
        /// The list reference is stored as given, so later changes the sender makes to that list
        /// are visible to receivers.
        /// </summary>
        public SelectionChanged(List<object> items)
        {
            Items = items;
        }

        public List<object> Items
        {
            get;
            private set;
        }
    }

    public class ConditionChanged
    {
        /// <summary>
        /// Lifecycle here is an index, unlike LifecycleDeletedEvent, which passes the lifecycle
        /// object.
        /// </summary>
        public ConditionChanged(List<AnyViewItemType> events, int lifecycle)
        {
            Events = events;
            Lifecycle = lifecycle;
        }

        public List<AnyViewItemType> Events
        {
            get;
            private set;
        }

        public int Lifecycle
        {
            get;
            private set;
        }
    }

    public class EventRenamed
    {
        /// <summary>
        /// Carries both ids together with the lifecycle index, so a receiver knows which id was
        /// replaced and by which.
        /// </summary>
        public EventRenamed(string oldId, string newId, int lifecycle)
        {
            OldId = oldId;
            NewId = newId;
            Lifecycle = lifecycle;
        }

        public string OldId { get; private set; }
        public string NewId { get; private set; }
        public int Lifecycle { get; private set; }
    }

    public class DrugConcentrationChanged
    {
        public DrugConcentrationChanged(string drugId, string routeId, double concentrationValue)
        {
            DrugId = drugId;
            RouteId = routeId;
            ConcentrationValue = concentrationValue;
        }

        public string DrugId { get; private set; }
        public string RouteId { get; private set; }
        public double ConcentrationValue { get; private set; }
    }

    public class AliasChanged
    {
        /// <summary>
        /// The phaseIdx argument is stored as Phase; UpdateScenario is passed through unchanged for
        /// receivers to act on.
        /// </summary>
        public AliasChanged(AnyViewItemType viewItem, int phaseIdx, string newAlias, bool updateScenario)
        {
            ViewItem = viewItem;
            UpdateScenario = updateScenario;
            Phase = phaseIdx;
            NewAlias = newAlias;
        }

        public AnyViewItemType ViewItem { get; private set; }
        public bool UpdateScenario { get; private set; }
        public int Phase { get; private set; }
        public string NewAlias { get; private set; }

    }
}
