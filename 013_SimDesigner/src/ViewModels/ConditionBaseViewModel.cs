/*
 * Base view model for one condition term inside an AND column. It keeps the AnyConditionType it
 * was built from and the column that holds it, and it hands removal, replacement, event entry and
 * event-library browsing to that column. Any property change raised on it makes the container
 * refresh its composed description. NameWithFullDescription combines the DefaultDescription and
 * FullDescription that derived types supply. The constructor subscribes the instance to the global
 * event aggregator, and Detach unsubscribes it; EventRenamed messages rebuild the matching simple
 * conditions in the column with the new event id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using System.Windows.Input;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.ApplicationEvents;

namespace SimDesigner.ViewModels
{
	//---------------------------------------------------------------------
	public abstract class ConditionBaseViewModel : ViewModelBase,  IEquatable<ConditionBaseViewModel>, IHandle<EventRenamed>
	{
		/// <summary>
		/// The owning column; Container, IsFirst, ValidationScope and every structural change go
		/// through it for the lifetime of this instance.
		/// </summary>
		private readonly ConditionColumn column;
		//----------------------------------------
		public ConditionBaseViewModel(ConditionColumn column, AnyConditionType anyCondition)
		{
			this.column 			= column;
			this.anyCondition 		= anyCondition;

			// Hooking its own PropertyChanged means every notification, including those raised by
			// derived classes, reaches the container as a description change.
			this.PropertyChanged += ConditionBaseViewModel_PropertyChanged;

			// From here on this instance receives EventRenamed messages until Detach is called.
			Globals.EventAggregator.SubscribeOnPublishedThread(this);
		}
		//----------------------------------------
		void ConditionBaseViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Container is resolved through the column and row at call time, so both must be set
			// before any property notification fires.
			Container.OnFullDescriptionChanged();
		}
		//----------------------------------------
		public bool IsWithinFrame
		{
			get { return Container.IsWithinFrame; }
		}
		//---------------------------------------
		public bool IsWithinHandler
		{
			get { return Container.Scenario.IsHandler; }
		}
		//----------------------------------------  
		public IConditionContainer Container
		{
			get { return column.Container; }
		}
		//----------------------------------------
		private AnyConditionType anyCondition;
		//----------------------------------------
		public AnyConditionType AnyCondition
		{
			get { return anyCondition; }
		}

		//----------------------------------------
		public virtual AnyConditionType GetAnyCondition()
		{
			return anyCondition;
		}

		//----------------------------------------
		public virtual string ConditionTypeName
		{
			// The resource key is "ConditionName_" followed by the name of the selected choice
			// element of the wrapped condition; derived types may override.
			get { return Localization.Translate("ConditionName_" + anyCondition.ChoiceSelectedElement); }
		}
		
		//----------------------------------------
		public void LocationChanged()
		{
			// Called by the column after its list changes, so bindings re-query IsFirst.
			NotifyOfPropertyChange(() => IsFirst);
		}
		//----------------------------------------
		public void RemoveCondition()
		{
			// Possibly has to be overridden in derived. If so, remember to call base.

			column.Remove(this);
		}
		//----------------------------------------
		public bool CanRemove { get { return true; } }
		//----------------------------------------
		public bool CanChangeConditionType
		{
			get { return column.Container.CanChangeConditionType; }
		}
		//----------------------------------------
		public bool IsFirst
		{
			// True only when this instance sits at index 0 of its column; an empty column gives
			// false.
			get { return column.IsFirstChild(this); }
		}
		//----------------------------------------
        public string NameWithFullDescription
        {
            get
            {
				// An empty default description short-circuits to an empty string, so no full
				// description is shown without it.
				string defaultDescription = DefaultDescription;
                if (string.IsNullOrEmpty(defaultDescription))
                {
                    // do not propogate drug information downstream until an event is consumed
                    // for example: add a new order condition must be blank until an event is connected.
                    return "";
                }
				string fullDescription = FullDescription;
                // When the default text already ends with the stop-infusion phrase in parentheses,
                // that phrase is removed from the full text so it is not shown twice.
                if (defaultDescription.IndexOf(" (" + Localization.TranslateDrug("Drug_StopInfusionDescription") + ")") > -1)
                {
                    // strip the stop apollo description from conditions when displaying expressions
                    fullDescription = fullDescription.Replace(Localization.TranslateDrug("Drug_StopInfusionDescription"), "");
                }
                // A full text that is empty or whitespace after stripping leaves the default text
                // unchanged.
                if (!string.IsNullOrWhiteSpace(fullDescription))
                {
                    // Example: default "A" and full " B" give "A (B)", because the full text is
                    // trimmed at the start before being wrapped.
                    defaultDescription += string.Format(" ({0})", fullDescription.TrimStart());
                }
                return defaultDescription;
            }
        }
        //----------------------------------------
        public abstract string DefaultDescription
        {
            get;
        }

        //----------------------------------------
        public abstract string FullDescription
        {
            get;
        }

        //----------------------------------------
        public virtual void Detach()
        //----------------------------------------
        {
            // Deregister from the event bus
            Globals.EventAggregator.Unsubscribe(this);
        }
        //----------------------------------------
        public bool Equals(ConditionBaseViewModel other)
        {
            // Compares the wrapped conditions with ==; other must not be null, since it is
            // dereferenced.
            return (other.AnyCondition == AnyCondition);
        }
        //----------------------------------------
        #region Events stuff
        //----------------------------------------
        public ValidationScope ValidationScope { get { return column.Container.ValidationScope; } }
        //----------------------------------------
        public void BrowseEventLibrary()
        //----------------------------------------
        {
            column.BrowseEventLibrary(this);
        }
        //----------------------------------------
        private void EventEntered(EventId id)
        //----------------------------------------
        {
            column.EventEntered(this, id);
        }
        //----------------------------------------
        public void Replace(AnyConditionType condition)
        {
            column.Replace(this, condition);
        }
        //----------------------------------------
        public ICommand EventEnteredCommand
        {
            get
            {
                // A new command is created on each read; a parameter that is not an EventId is
                // passed on as null.
                return new DelegateCommand(o => EventEntered(o as EventId), null);
            }
        }
        //----------------------------------------
        public string SelectedText
        {
            get
            {
                // Shows the chosen event's display name once one is set, otherwise the derived
                // default description.
                if (SelectedEvent == null)
                    return DefaultDescription;
                else
                    return SelectedEvent.DisplayName;
            }
        }
        //----------------------------------------
        private EventId selectedEvent;
        //----------------------------------------
        public EventId SelectedEvent
        {
            get { return selectedEvent; }
            set
            {
                selectedEvent = value;
                // Notifies on every set, even when the value is unchanged.
                NotifyOfPropertyChange(() => SelectedEvent);
            }
        }
        //----------------------------------------
        public List<EventId> EventList
        {
            get { return Container.EventList; }
        }

        //----------------------------------------
        public string FindEventName(string id)
        {
            // Linear search by Id over the container's event list; the first match wins.
            foreach (EventId v in EventList)
            {
                if (v.Id == id)
                    return v.DisplayName;
            }

            // With no match, the id itself is returned, so an empty id gives an empty string.
            if (id == "")
                return "";
            else
                return id;
        }
        //----------------------------------------
        public string FindAutoDetectImageSource(string id)
        {
            foreach (EventId v in EventList)
            {
                // Same lookup as FindEventName, returning the event's image source; an unmatched
                // id is returned as it is.
                if (v.Id == id)
                    return v.AutoDetectImageSource;
            }

            if (id == "")
                return "";
            else
                return id;
        }
        #endregion Events stuff
        //----------------------------------------
        // event EventRenamed
        public System.Threading.Tasks.Task HandleAsync(EventRenamed message, System.Threading.CancellationToken cancellationToken)
        {
			// Reading Container and its lifecycle is guarded, so any exception there just ends
			// handling. Automatic-response conditions skip the lifecycle filter and process
			// renames from every lifecycle.
			try
			{
				// don't update conditions for an event in this lifecycle when message is for a different lifecycle
				// example: Init CPR renamed but this condition is in a CPR Conditional
				if ((!Container.IsAutomaticResponseCondition &&
					   message.Lifecycle != Container.Lifecycle))
				{
					return System.Threading.Tasks.Task.CompletedTask;
				}
			} 
			catch
			{
                // something is wrong, but we can ignore our way through it....
				// example: context is null, container is null
				return System.Threading.Tasks.Task.CompletedTask;
			}
            // Only simple conditions carry an IdToTest; other kinds return here without raising
            // description notifications.
            var simpleCondition = this as SimpleConditionViewModel;
			if (simpleCondition == null)
			{
                // Not the right kind of Condition to worry about the Rename
                return System.Threading.Tasks.Task.CompletedTask;
            }
			
            // Do the rename of the event occurrence - but only once
			// ok we are the ConditionBaseViewModel that was connected to this event
            if (message.OldId == simpleCondition.IdToTest)
			{
				// Maps each affected view model to its rebuilt condition, so the column is changed
				// only after the scan over column.Conditions ends.
				Dictionary<ConditionBaseViewModel, AnyConditionType> changes = new Dictionary<ConditionBaseViewModel, AnyConditionType>();

				// The scan covers the whole column, including this instance, so every term testing
				// the old id is rebuilt; other columns are not touched here.
				foreach (ConditionBaseViewModel condVM in column.Conditions)
				{
					// find all other conditions that are connected to this, and replace the IdToTest

					SimpleConditionViewModel cond = condVM as SimpleConditionViewModel;
					if (cond != null && cond.IdToTest == message.OldId)
					{
						// Replace condition with new condition based on new id
						var condition = SimDesigner.DataModels.ConditionFacade.CreateAnyCondition(message.NewId, Container.NextId);
						changes.Add(condVM, condition);
					}
				}

				// loop over our new replacements - add them, but don't remove from within enumeration
				foreach (var change in changes)
					column.Replace(change.Key, change.Value);
			}
			// Raised on this instance even when it has just been replaced; through the
			// PropertyChanged hook this also refreshes the container's description.
			NotifyOfPropertyChange(() => DefaultDescription);
			NotifyOfPropertyChange(() => FullDescription);

			return System.Threading.Tasks.Task.CompletedTask;
		}
    }
}
