/*
 * Edits an event-registration response: the user picks an event from the event library and
 * supplies its value. That value is either one enum choice, several enum choices, typed text, or
 * nothing. The constructor copies the stored event values and builds a sorted list of all library
 * events keyed by translated id. It then selects the stored event through SelectedEvent, whose
 * setter resets the values to the event's presets, and finally writes the copied values back. The
 * editing mode is derived on each read from the selected event's kind. Event values live in the
 * response record's EventValue collection, which the multiple-choice mode edits directly.
 */
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SimDesigner.ViewModels
{
    using Resources = SimDesigner.Resources.Application;
    public class EventResponse : ResponseBase
    {
        private EventResponseType response;
        /// <summary>
        /// Enum choice texts of the selected event; this one collection instance is cleared and
        /// refilled on each selection.
        /// </summary>
        private ObservableCollection<string> enumItems = new ObservableCollection<string>();
        /// <summary>
        /// The same collection as response.EventValue while a multiple-choice enum event is
        /// selected, otherwise null.
        /// </summary>
        private XmlTypeCollection<string> selectedEnumItems;
        private AnyViewItemType selectedEvent;
        private bool isEditing;
        /// <summary>
        /// Translated id and library item pairs, filled once in the constructor in sorted order.
        /// </summary>
        List<KeyValuePair<string, AnyViewItemType>> allEvents = new List<KeyValuePair<string, AnyViewItemType>>();

        public EventResponse(EventResponseType response, DeleteResponseDelegate delete, BrowseResponseDelegate browse)
            : base(response, delete, browse)
        {
            this.response = response;

            if (IsMultipleEnumEvent)
            {
                this.selectedEnumItems = response.EventValue;
            }

            // Copied before the library scan, because selecting the stored event runs the
            // SelectedEvent setter, which clears response.EventValue and loads preset values.
            List<string> eventValues = new List<string>();
            foreach (string v in response.EventValue)
            {
                eventValues.Add(v);
            }

            Dictionary<string, AnyViewItemType> eventItems = new Dictionary<string, AnyViewItemType>();
            List<string> eventItemLangKeys = new List<string>();
            foreach (EventViewType view in Globals.EventLibrary.AllEvents.EventViewCol)
            {
                foreach (CategoryType category in view.Categories.CategoryCol)
                {
                    foreach (AnyViewItemType viewItem in category.CorrectViewItems())
                    {
                        string eventValue = Localization.TranslateEventId(viewItem.EventId());

                        // Keeps the first library item for each translated id and skips event ids
                        // with the special prefix. If two events translate to the same text, the
                        // later one is neither listed nor selectable.
                        if (!eventItems.ContainsKey(eventValue) && !viewItem.EventId().StartsWith("Zalrevel.Event.Special"))
                        {
                            eventItems.Add(eventValue, viewItem);
                            eventItemLangKeys.Add(eventValue);

                            if (viewItem.EventId() == response.EventId)
                            {
                                // Selecting here leaves EventId as it is but replaces the stored
                                // values with the event's presets.
                                this.SelectedEvent = viewItem;
                            }
                        }
                    }
                }
            }

            // Sorted by translated text with the default string comparison, so AllEvents lists
            // events alphabetically in the current language.
            eventItemLangKeys.Sort();
            foreach (string key in eventItemLangKeys)
            {
                this.allEvents.Add(new KeyValuePair<string, AnyViewItemType>(key, eventItems[key]));
            }


            // Restores the stored values over the presets: all of them for a multiple-choice
            // event, only the first one otherwise. When the stored event was not found in the
            // library, the single-value path is taken.
            if (eventValues.Count > 0)
            {
                if (IsMultipleEnumEvent)
                {
                    this.selectedEnumItems.Clear();
                    foreach (string v in eventValues)
                    {
                        this.selectedEnumItems.Add(v);
                    }
                    NotifyOfPropertyChange(() => SelectedEnumItems);
                }
                else
                    this.EventValue = eventValues[0];
            }
        }

        public override bool EqualsResponse(IResponseType obj)
        {
            return response == obj;
        }

        public override string ValueText
        {
            get
            {
                string eventValue = Localization.TranslateEventId(response.EventId);

                // Same trimming as comment responses: over 20 characters shows the first 20 plus
                // "...".
                if (eventValue.Length > 20)
                {
                    eventValue = eventValue.Substring(0, 20) + "...";
                }
                return eventValue;
            }
        }

        public override string DisplayName { get { return Resources.EventResponse_RegisterEvent; } }

        public string EventId
        {
            get { return response.EventId; }
            set
            {
                if (response.EventId == value)
                    return;
                // Null is stored as an empty event id.
                response.EventId = value == null ? "" : value;
                NotifyOfPropertyChange(() => this.EventId);
            }
        }

        public string EventValue
        {
            get
            {
                if (response.EventValue != null && response.EventValue.Count > 0)
                    return response.EventValue[0];
                return null;
            }
            set
            {
                // Returns early when nothing would change, that is, null with no stored values or
                // the same text as the first stored value. Otherwise all stored values are
                // replaced by at most one.
                if (value == null && (response.EventValue == null || response.EventValue.Count == 0))
                    return;
                if (value != null && response.EventValue != null && response.EventValue.Count > 0 && value == response.EventValue[0])
                    return;
                response.EventValue.Clear();
                if (value != null)
                {
                    response.EventValue.Add(value);
                }
                NotifyOfPropertyChange(() => EventValue);
            }
        }

        public bool ValueFromKeyboard
        {
            get
            {
                // Typed input applies to events that define a double, int or string value.
                return selectedEvent != null && (selectedEvent.DoubleEvent != null || selectedEvent.IntEvent != null || selectedEvent.StringEvent != null);
            }
        }

        public bool IsSingleEnumEvent
        {
            get
            {
                // An enum event counts only when it has no unset event or its unset event shows
                // the main event. AllowMultiple then separates single from multiple choice, so at
                // most one of these two modes is true.
                return selectedEvent != null && selectedEvent.EnumEvent != null && !selectedEvent.EnumEvent.AllowMultiple && (selectedEvent.EnumEvent.UnsetEvent == null || selectedEvent.EnumEvent.UnsetEvent.ShowMainEvent);
            }
        }
        public bool IsMultipleEnumEvent
        {
            get
            {
                return selectedEvent != null && selectedEvent.EnumEvent != null && selectedEvent.EnumEvent.AllowMultiple && (selectedEvent.EnumEvent.UnsetEvent == null || selectedEvent.EnumEvent.UnsetEvent.ShowMainEvent);
            }
        }

        public ObservableCollection<string> EnumItems
        {
            get { return this.enumItems; }
        }

        public XmlTypeCollection<string> SelectedEnumItems
        {
            get { return this.selectedEnumItems; }
        }

        public AnyViewItemType SelectedEvent
        {
            get
            {
                return this.selectedEvent;
            }
            set
            {
                if (this.selectedEvent == value)
                    return;
                this.selectedEvent = value;
                // The value must not be null. The event id is set first, and the mode checks below
                // read the new selectedEvent.
                this.EventId = this.selectedEvent.EventId();

                if(this.IsMultipleEnumEvent)
                {
                    this.selectedEnumItems = this.response.EventValue;
                }
                else
                {
                    this.selectedEnumItems = null;
                }

                if (IsSingleEnumEvent)
                {
                    // Set default enumeration value for single event
                    enumItems.Clear();
                    // The value is cleared first so it stays empty when no choice is preselected.
                    // When several choices are preselected, the last one wins.
                    EventValue = null;
                    foreach (EnumValueType et in this.selectedEvent.EnumEvent.EnumValueCol)
                    {
                        enumItems.Add(et.PrimitiveValue);
                        if (et.IsValidPreselectInView && et.PreselectInView)
                        {
                            this.EventValue = et.PrimitiveValue;
                        }
                    }
                }
                else if(IsMultipleEnumEvent)
                {
                    enumItems.Clear();
                    // This clears response.EventValue itself, since selectedEnumItems is that
                    // collection. Every preselected choice is then added.
                    this.selectedEnumItems.Clear();
                    // Set default selected enumeration values for multiple event
                    foreach (EnumValueType et in this.selectedEvent.EnumEvent.EnumValueCol)
                    {
                        enumItems.Add(et.PrimitiveValue);
                        if (et.IsValidPreselectInView && et.PreselectInView)
                        {
                            this.selectedEnumItems.Add(et.PrimitiveValue);
                        }
                    }

                }
                else if (ValueFromKeyboard)
                {
                    // The preselected value for typed events is taken in priority double, then
                    // int, then string, else empty text.
                    if (this.selectedEvent.DoubleEvent != null && this.selectedEvent.DoubleEvent.IsValidPreselectedValue)
                    {
                        this.EventValue = this.selectedEvent.DoubleEvent.PreselectedValue.ToString();
                    }
                    else if (this.selectedEvent.IntEvent != null && this.selectedEvent.IntEvent.IsValidPreselectedValue)
                    {
                        this.EventValue = this.selectedEvent.IntEvent.PreselectedValue.ToString();
                    }
                    else if (this.selectedEvent.StringEvent != null && this.selectedEvent.StringEvent.IsValidPreselectedValue)
                    {
                        this.EventValue = this.selectedEvent.StringEvent.PreselectedValue;
                    }
                    else
                        this.EventValue = "";
                }
                else
                {
                    // Events with no value input clear the stored value.
                    this.EventValue = null;
                }

                // A new event can change the mode, the choices and the values together, so every
                // dependent property is notified.
                NotifyOfPropertyChange(() => this.SelectedEvent);
                NotifyOfPropertyChange(() => this.IsSingleEnumEvent);
                NotifyOfPropertyChange(() => this.IsMultipleEnumEvent);
                NotifyOfPropertyChange(() => this.EnumItems);
                NotifyOfPropertyChange(() => this.ValueFromKeyboard);
                NotifyOfPropertyChange(() => this.ValueText);
                NotifyOfPropertyChange(() => this.EventValue);
                NotifyOfPropertyChange(() => this.SelectedEnumItems);
            }
        }

        public override bool IsEditing
        {
            get
            {
                return this.isEditing;
            }
            set
            {
                // Notifies on every write, even when the value is unchanged.
                this.isEditing = value;
                NotifyOfPropertyChange(() => this.IsEditing);
            }
        }

        public List<KeyValuePair<string, AnyViewItemType>> AllEvents
        {
            get { return this.allEvents; }
        }
    }
}
