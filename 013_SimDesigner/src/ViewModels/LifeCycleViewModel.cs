using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// One phase (life cycle) of the scenario: its event view in the scenario file, its place and
    /// colour in the phase list, the event lists shown for it (correct treatment, related events,
    /// special events) and the automatic responses, i.e. the handlers that one event triggers.
    /// </summary>
    public class LifeCycleViewModel : ViewModelBase, IEditViewable, IEditable
    {
        private readonly Scenario scenario;
        private EventViewType eventView;
        private int lifecycleIndex;
        private int lifecycleColor;
        private bool isViewExpanded;
        private bool canDelete = true;
        private PhaseEditDialogViewModel.EditToolStateEnum phaseEditToolState = PhaseEditDialogViewModel.EditToolStateEnum.NotActive;
        private Dictionary<string, List<ExecutionElementType>> eventViewHandlers = new Dictionary<string, List<ExecutionElementType>>();
        private readonly List<AutomaticResponse> automaticResponseCache = new List<AutomaticResponse>();
        private readonly List<AutomaticResponse> registeredForDetach = new List<AutomaticResponse>();

        public LifeCycleViewModel(Scenario scenario, EventViewType eventView, int lifecycleIndex, int colorIndex)
        {
            this.scenario = scenario;
            this.eventView = eventView;
            this.lifecycleIndex = lifecycleIndex;
            // A stored colour wins over the one the phase list offers.
            this.lifecycleColor = eventView != null && eventView.IsValidColorIndex ? (int)eventView.ColorIndex : colorIndex;
            IsEditable = true;

            UpdateEventViewHandlers();
            DataWrapper = new WrapperHandler(this, eventView, OnEventViewChanged);
            DataWrapper.RegisterEventViewChanged(detach => { if (!detach) UpdateEventViewHandlers(); });
            CorrectTreatment = new EventListViewModel(DataWrapper, ViewItemsCollectionWrapperBase.ViewItemsCollectionType.CorrectTreatment);
            RelatedEvents = new EventListViewModel(DataWrapper, ViewItemsCollectionWrapperBase.ViewItemsCollectionType.RelatedEvents);
            SpecialEvents = new SpecialEventsListViewModel(DataWrapper);
            DataWrapper.WrapNested();
        }

        #region Properties

        public Scenario Scenario => scenario;

        public EventViewType EventView => eventView;

        /// <summary>The lists and commands over the phase's categories and events.</summary>
        public WrapperHandler DataWrapper { get; private set; }

        /// <summary>The phase's categories as the lists show them.</summary>
        public ObservableCollectionEx<CategoryPresentationWrapperBase> CategoryList => DataWrapper.CategoryList;

        public EventListViewModel CorrectTreatment { get; private set; }

        public EventListViewModel RelatedEvents { get; private set; }

        public SpecialEventsListViewModel SpecialEvents { get; private set; }

        /// <summary>
        /// Event id to the handlers of this phase that are triggered by that event alone: the
        /// automatic responses of the event.
        /// </summary>
        public Dictionary<string, List<ExecutionElementType>> EventViewHandlers => eventViewHandlers;

        /// <summary>The phase's place in the scenario's event views (and in the phase picker).</summary>
        public int LifecycleIndex => lifecycleIndex;

        /// <summary>Index into Globals.ColorTable.</summary>
        public int LifecycleColor
        {
            get { return lifecycleColor; }
            set
            {
                if (lifecycleColor == value)
                    return;
                lifecycleColor = value;
                ForceColor();
                NotifyOfPropertyChange(() => LifecycleColor);
                Globals.EventAggregator.PublishAsync(new LifecycleColorChangedEvent(), f => f());
            }
        }

        public bool IsViewExpanded
        {
            get { return isViewExpanded; }
            set
            {
                isViewExpanded = value;
                NotifyOfPropertyChange(() => IsViewExpanded);
            }
        }

        /// <summary>A scenario keeps at least one phase.</summary>
        public bool CanDelete
        {
            get { return canDelete && scenario?.ScenarioFile?.EventViews?.EventViewCol.Count > 1; }
            set { canDelete = value; NotifyOfPropertyChange(() => CanDelete); }
        }

        public PhaseEditDialogViewModel.EditToolStateEnum PhaseEditToolState
        {
            get { return phaseEditToolState; }
            set
            {
                phaseEditToolState = value;
                NotifyOfPropertyChange(() => PhaseEditToolState);
            }
        }

        /// <summary>The phase name, kept in the event view.</summary>
        public override string DisplayName
        {
            get { return eventView?.DisplayName?.PrimitiveValue ?? base.DisplayName; }
            set
            {
                if (eventView == null)
                {
                    base.DisplayName = value;
                    return;
                }
                if (eventView.DisplayName.PrimitiveValue == value)
                    return;
                eventView.DisplayName.PrimitiveValue = value;
                NotifyOfPropertyChange(() => DisplayName);
                Globals.EventAggregator.PublishAsync(new LifecycleNameChangedEvent(), f => f());
            }
        }

        public bool IsValid => !string.IsNullOrWhiteSpace(DisplayName);

        public bool IsEditable { get; set; }

        public bool IsOkEnabled => IsValid;

        #endregion

        #region Phase list

        public void UpdateLifeCycleIndex(int index)
        {
            lifecycleIndex = index;
            NotifyOfPropertyChange(() => LifecycleIndex);
        }

        /// <summary>Stores the colour in the event view, so it stays with the phase when phases move.</summary>
        public void ForceColor()
        {
            if (eventView != null)
                eventView.ColorIndex = (uint)lifecycleColor;
        }

        #endregion

        #region Events and automatic responses

        void UpdateEventViewHandlers()
        {
            var handlers = new Dictionary<string, List<ExecutionElementType>>();
            if (eventView?.Handlers != null)
            {
                foreach (HandlerExecutionElementsType handler in eventView.Handlers.HandlerCol)
                {
                    foreach (ExecutionElementType element in handler.ExecutionElementCol)
                    {
                        if (element.Conditions == null)
                            continue;
                        var ids = element.Conditions.ConditionCol
                            .Aggregate<AnyConditionType, IEnumerable<string>>(Enumerable.Empty<string>(),
                                (running, next) => running.Union(ConditionFacade.GetEventIdsInCondition(next)))
                            .ToList();
                        if (ids.Count == 1)
                            handlers.AddToList(ids[0], element);
                    }
                }
            }
            eventViewHandlers = handlers;
        }

        void OnEventViewChanged()
        {
            UpdateEventViewHandlers();
            NotifyOfPropertyChange(() => EventViewHandlers);
        }

        /// <summary>
        /// The automatic response of a handler; one object per handler is kept while it lives, so
        /// repeated refreshes of the event lists reuse it.
        /// </summary>
        public AutomaticResponse CreateAutomaticResponse(Scenario scenario, string id, ExecutionElementType handler, LifeCycleViewModel lifeCycle, string displayName)
        {
            var cached = automaticResponseCache.FirstOrDefault(r => r.Handler == handler);
            if (cached != null)
            {
                cached.UpdateId(id);
                return cached;
            }
            var response = new AutomaticResponse(scenario, id, handler, lifeCycle, displayName);
            automaticResponseCache.Add(response);
            return response;
        }

        public void RegisterForDetach(AutomaticResponse response)
        {
            if (!registeredForDetach.Contains(response))
                registeredForDetach.Add(response);
        }

        public void RemoveAutomaticResponseFromCache(AutomaticResponse response)
        {
            automaticResponseCache.Remove(response);
            registeredForDetach.Remove(response);
        }

        /// <summary>An automatic response was edited: the handler map and the event lists are refreshed.</summary>
        public void RaiseAutomaticResponseChanged(AutomaticResponseViewModel response)
        {
            UpdateEventViewHandlers();
            NotifyOfPropertyChange(() => EventViewHandlers);
            CorrectTreatment?.NotifyOfPropertyChange(string.Empty);
            RelatedEvents?.NotifyOfPropertyChange(string.Empty);
        }

        /// <summary>
        /// Adds to the phase's lists the events that its states' conditions use but no list holds.
        /// </summary>
        public void AddMissingEvents()
        {
            var used = DataModelHelpers.EventsInConditions(eventView, false, true).Keys.ToList();
            foreach (var id in used)
            {
                if (DataModelHelpers.Library_FindEvent(eventView, id) == null)
                    DataWrapper.AddEvent(id);
            }
            DataWrapper.RaiseEventViewWasChanged(true);
        }

        /// <summary>Tells the user that the event cannot be deleted because states of the phase use it.</summary>
        public static void ShowCannotDeleteEventMessage(EventViewType eventView, string id)
        {
            List<ExecutionElementType> users;
            var inConditions = DataModelHelpers.EventsInConditions(eventView, true);
            string names = inConditions.TryGetValue(id, out users)
                ? string.Join(", ", users.Select(u => u.DisplayName?.PrimitiveValue).Where(n => !string.IsNullOrEmpty(n)))
                : string.Empty;
            Globals.MessageBox(string.Format(Resources.Application.LifeCycleViewModel_EventXIsUsedInConditionY, id, names), MessageBoxButton.OK);
        }

        #endregion

        #region IEditViewable

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public void CopyFrom(IEditViewable item, bool nowrap = false)
        {
            var other = item as LifeCycleViewModel;
            if (other == null || other == this)
                return;
            Tools.CopyProperties(other.EventView, eventView);
            lifecycleColor = other.LifecycleColor;
            PhaseEditToolState = other.PhaseEditToolState;
            if (!nowrap)
            {
                UpdateEventViewHandlers();
                DataWrapper.WrapNested();
                DataWrapper.RaiseEventViewWasChanged(true);
            }
            NotifyOfPropertyChange(string.Empty);
        }

        public IEditViewable Clone()
        {
            return new LifeCycleViewModel(scenario, (EventViewType)eventView.Clone(), lifecycleIndex, lifecycleColor)
            {
                LastWindowPosition = LastWindowPosition,
                LastWindowSize = LastWindowSize,
                PhaseEditToolState = PhaseEditToolState,
            };
        }

        public virtual void Detach()
        {
            foreach (var response in registeredForDetach.ToList())
                response.Detach();
            registeredForDetach.Clear();
            automaticResponseCache.Clear();
            CorrectTreatment?.Detach();
            RelatedEvents?.Detach();
            SpecialEvents?.Detach();
            DataWrapper?.Detach();
        }

        #endregion
    }
}
