/*
 * Backs the dialog that creates a custom event, or edits an existing one, for the event library. A
 * caller first fills the state with PrepareNewEvent or PrepareEditEvent, and WPF bindings then
 * edit it. Validation runs through the IDataErrorInfo indexer, which records each failing property
 * in propertiesWithErrors; HasErrors reads that list. On OK, OKEvent calls GetEditedEvent, which
 * builds an AnyViewItemType of the chosen kind, passes it through OnCloseEvent and then closes the
 * view. Composite events collect sub-events from an autocomplete box; an unknown name opens a
 * category dialog and creates the event, and a custom sub-event can be edited in a nested instance
 * of this same view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Threading;
using Zalrevel.ScenarioFileLib;
using System.Windows.Input;
using Zalrevel.ScenarioFile;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;


namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Implements IDataErrorInfo, so each binding that validates asks the indexer for its own
    /// message. Error always returns an empty string, so no object-wide message ever appears.
    /// </summary>
    public class EventLibraryCreateNewEventViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Treats the event as a head event, which makes ValidateDefaultCategory require a
        /// non-blank DefaultCategory.
        /// </summary>
        public EventLibraryCreateNewEventViewModel()
        {
            Initialize(true);
        }

        /// <summary>
        /// EditSelectedSubEvent passes false here, so a nested sub-event editor does not demand a
        /// default category.
        /// </summary>
        public EventLibraryCreateNewEventViewModel(bool isHeadEvent)
        {
            Initialize(isHeadEvent);
        }

        /// <summary>
        /// Shared by both constructors. IsDialog starts true, so ValidateEventName gives the plain
        /// duplicate-name message unless a caller sets IsDialog to false afterwards.
        /// </summary>
        private void Initialize(bool isHeadEvent)
        {
            KeywordList = new ObservableCollection<string>();
            IsReadOnly = false;
            IsHeadEvent = isHeadEvent;
            IsDialog = true;
            ReplaceWithExistingEvent = false;
        }

        private bool editMode;
        /// <summary>
        /// PrepareEditEvent sets this true as its last step and InitCategoryList sets it false.
        /// GetEditedEvent copies it into EventEditorArgs.IsEdited, and HeaderText and
        /// EventCategoryText choose their text from it.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return editMode;
            }
            set
            {
                if (editMode == value)
                    return;
                editMode = value;
                NotifyOfPropertyChange(() => EditMode);
            }
        }

        /// <summary>
        /// False while the unset name is still the generated default. The UnsetEventName setter
        /// makes it true, and after that EventName edits no longer overwrite the unset name.
        /// InitProperties resets it.
        /// </summary>
        private bool unsetWasChanged;

        //---------------EventName

        private string eventName = "";
        public string EventName
        {
            get { return eventName; }
            set
            {
                if (eventName == value)
                    return;
                eventName = value;
                // For example, while nothing has set UnsetEventName, typing a name rebuilds the
                // unset name from the resource format with that name as its argument. The backing
                // field is written directly, so the flag stays false and the next keystroke
                // regenerates it again.
                if (!unsetWasChanged) // the unset name was initial default (to avoid two events with same name)
                {
                    unsetEventName = string.Format(Resources.Application.EventLibraryCreateNewEventViewModel_DefaultUnsetEventName, eventName);
                    NotifyOfPropertyChange(() => UnsetEventName);
                }
                NotifyOfPropertyChange(() => EventName);
                // These three comment texts embed EventName, so they are refreshed together with
                // it.
                NotifyOfPropertyChange(() => EnumEventUnsetComment);
                NotifyOfPropertyChange(() => BooleanEventSetComment);
                NotifyOfPropertyChange(() => BooleanEventUnsetComment);
            }
        }

        //---------------UnsetEventName

        private string unsetEventName = "";
        /// <summary>
        /// Any real change marks the unset name as user-chosen. Assigning the value it already has
        /// returns early and leaves the flag unchanged.
        /// </summary>
        public string UnsetEventName
        {
            get { return unsetEventName; }
            set
            {
                if (unsetEventName == value)
                    return;
                unsetWasChanged = true;
                unsetEventName = value;
                NotifyOfPropertyChange(() => UnsetEventName);
            }
        }

        //---------------Explanation

        private string explanation = "";
        public string Explanation
        {
            get { return explanation; }
            set
            {
                if (explanation == value) return;
                explanation = value;
                NotifyOfPropertyChange(() => Explanation);
            }
        }

        //---------------Unit

        private string unit = "";
        public string Unit
        {
            get { return unit; }
            set
            {
                if (unit == value) return;
                unit = value;
                NotifyOfPropertyChange(() => Unit);
            }
        }

        //---------------CategoryList

        private ObservableCollection<string> categoryList = new ObservableCollection<string>();
        /// <summary>
        /// InitProperties replaces this collection and InitCategoryList then fills it with
        /// translated, de-duplicated category names.
        /// </summary>
        public ObservableCollection<string> CategoryList
        {
            get { return categoryList; }
            set
            {
                if (categoryList == value) return;
                categoryList = value;
                var CategoryList = categoryList;
                NotifyOfPropertyChange(() => CategoryList);
            }
        }

        //---------------SubEventSource

        private ObservableCollection<CategoryItem> subEventSource = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Candidate events for the sub-event autocomplete box. PrepareEditEvent also searches it
        /// by EventId to recover the category, group and flags of each sub-event of a composite;
        /// when it is empty, those sub-events keep default values.
        /// </summary>
        public ObservableCollection<CategoryItem> SubEventSource
        {
            get { return subEventSource; }
            set
            {
                if (subEventSource == value) return;
                subEventSource = value;
                var SubEventSource = subEventSource;
                NotifyOfPropertyChange(() => SubEventSource);
            }
        }

        //---------------EventChoice

        private EventChoiceEnum eventChoice;
        /// <summary>
        /// UnsetEventName is notified as well because whether it needs a value depends on the event
        /// kind.
        /// </summary>
        public EventChoiceEnum EventChoice
        {
            get { return eventChoice; }
            set
            {
                if (eventChoice == value) return;
                eventChoice = value;
                NotifyOfPropertyChange(() => EventChoice);
                NotifyOfPropertyChange(() => UnsetEventName);
            }
        }

        public List<EventChoiceEnum> EventChoiceItems
        {
            // Builds a new list on every read.
            get { return Tools.GetNames<EventChoiceEnum>(); }
        }

        //---------------Category

        private string defaultCategory = "";
        public string DefaultCategory
        {
            get { return defaultCategory; }
            set
            {
                if (defaultCategory == value) return;
                defaultCategory = value;
                NotifyOfPropertyChange(() => DefaultCategory);
            }
        }

        //---------------IsMultipleEvent

        private bool isMultipleEvent; 
        public bool IsMultipleEvent
        {
            get
            {
                return isMultipleEvent;
            }
            set
            {
                if (isMultipleEvent == value)
                    return;
                isMultipleEvent = value;
                NotifyOfPropertyChange(() => IsMultipleEvent);
            }
        }

        private bool isCheckableEvent;
        public bool IsCheckableEvent
        {
            get
            {
                return isCheckableEvent;
            }
            set
            {
                if (isCheckableEvent == value)
                    return;
                isCheckableEvent = value;
                NotifyOfPropertyChange(() => IsCheckableEvent);
            }

        }

        public string[] EventBehaviorList
        {
            get { return Globals.EventLibraryViewModel.EventBehaviorList; }
        }

        // silly setter and getter, but it is only for wpf GUI
        public string EventBehavior
        {
            get 
            {
                if (!IsMultipleEvent && !IsCheckableEvent)
                    return EventBehaviorList[0];
                if (!IsMultipleEvent && IsCheckableEvent)
                    return EventBehaviorList[1];
                if (IsMultipleEvent && IsCheckableEvent)
                    return EventBehaviorList[2];
                return EventBehaviorList[3];
            }
            set
            {
                if (value == EventBehaviorList[0])
                {
                    IsMultipleEvent = false;
                    IsCheckableEvent = false;
                }
                else if (value == EventBehaviorList[1])
                {
                    IsMultipleEvent = false;
                    IsCheckableEvent = true;
                }
                else if (value == EventBehaviorList[2])
                {
                    IsMultipleEvent = true;
                    IsCheckableEvent = true;
                }
                else if (value == EventBehaviorList[3])
                {
                    IsMultipleEvent = true;
                    IsCheckableEvent = false;
                };
                NotifyOfPropertyChange(() => EventBehavior);
                NotifyOfPropertyChange(() => EventBehaviorShort);
            }
        }

        /// <summary>
        /// Uses the same four-way index as EventBehavior and asks the event library view model for
        /// the short text of that index.
        /// </summary>
        public string EventBehaviorShort
        {
            get
            {
                if (!IsMultipleEvent && !IsCheckableEvent)
                    return Globals.EventLibraryViewModel.EventBehaviorShort(0);
                if (!IsMultipleEvent && IsCheckableEvent)
                    return Globals.EventLibraryViewModel.EventBehaviorShort(1);
                if (IsMultipleEvent && IsCheckableEvent)
                    return Globals.EventLibraryViewModel.EventBehaviorShort(2);
                return Globals.EventLibraryViewModel.EventBehaviorShort(3);
            }
        }

        //---------------------------SubEvents 

        private ObservableCollection<CategoryItem> subEvents = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Sub-events chosen for a composite event. The instance is never replaced. InitProperties
        /// clears it, AddSubEvent, SubEventEntered and PrepareEditEvent append to it, and
        /// AddSelectedSubEvents copies it into the composite view item.
        /// </summary>
        public ObservableCollection<CategoryItem> SubEvents
        {
            get { return subEvents; }
        }

        private CategoryItem selectedSubEvent;       
        public CategoryItem SelectedSubEvent
        {
            get { return selectedSubEvent; }
            set
            {
                if (selectedSubEvent == value) return;
                selectedSubEvent = value;
                NotifyOfPropertyChange(() => SelectedSubEvent);
            }
        }

        /// <summary>
        /// -1 means nothing is selected. CanRemove is derived from it, so it is notified here.
        /// </summary>
        private int selectedSubEventIndex = -1;
        public int SelectedSubEventIndex
        {
            get { return selectedSubEventIndex; }
            set
            {
                if (selectedSubEventIndex == value) return;
                selectedSubEventIndex = value;
                NotifyOfPropertyChange(() => SelectedSubEventIndex);
                NotifyOfPropertyChange(() => CanRemove);
            }
        }

        /// <summary>
        /// Text typed in the autocomplete box. It becomes the name of a newly created custom event
        /// and is the name ValidateSubEventName checks for duplicates; CanAddSubEvent is true only
        /// while it is non-empty.
        /// </summary>
        private string acbSelectedText = "";

        public bool CanAddSubEvent
        {
            get { return acbSelectedText.Length > 0; }
        }

        public ICommand AddSelectedEventCmd
        {
            // A new command is created on each read. The parameter is cast with "as", so anything
            // that is not a CategoryItem arrives as null and sends AddSubEvent down its
            // create-new-event path.
            get { return new DelegateCommand((id) => AddSelectedEvent(id as CategoryItem)); }
        }

        /// <summary>
        /// A non-null item is appended if the typed text is not already a sub-event name. A null
        /// item opens the category dialog, which creates a custom event named after
        /// AcbSelectedText.
        /// </summary>
        public void AddSelectedEvent(CategoryItem item)
        {
            AcbSelectedEvent = item;
            AddSubEvent();
        }

        public string AcbSelectedText
        {
            get
            {
                return acbSelectedText;
            }
            set
            {
                if (acbSelectedText == value)
                    return;
                acbSelectedText = value;
                NotifyOfPropertyChange(() => AcbSelectedText);
                NotifyOfPropertyChange(() => CanAddSubEvent);
            }
        }

        private CategoryItem acbSelectedEvent;
        /// <summary>
        /// The setter raises no change notification; the value is only read by AddSubEvent.
        /// </summary>
        public CategoryItem AcbSelectedEvent
        {
            get
            {
                return acbSelectedEvent;
            }
            set
            {
                if (acbSelectedEvent == value)
                    return;
                acbSelectedEvent = value;
                var AcbSelectedEvent = acbSelectedEvent;
            }
        }

        //--------------

        private bool isHeadEvent;
        /// <summary>
        /// ValidateDefaultCategory reads the backing field, so a change here affects the next
        /// validation of DefaultCategory.
        /// </summary>
        public bool IsHeadEvent
        {
            get
            {
                return isHeadEvent;
            }
            set
            {
                if (isHeadEvent == value)
                    return;
                isHeadEvent = value;
                NotifyOfPropertyChange(() => IsHeadEvent);
            }
        }

        //Value event values-----------------------------

        // valuestring
        private bool valueEventAllowReportWithoutValue = true;
        /// <summary>
        /// Defaults to true and raises no notification. GetEditedEvent copies it into every
        /// value-event kind, and PrepareEditEvent loads it when the item is a value event.
        /// </summary>
        public bool ValueEventAllowReportWithoutValue
        {
            get { return valueEventAllowReportWithoutValue; }
            set { valueEventAllowReportWithoutValue = value; }
        }
        private string valueEventStringPreselectedValue = "";
        public string ValueEventStringPreselectedValue
        {
            get { return valueEventStringPreselectedValue; }
            set
            {
                if (valueEventStringPreselectedValue == value) return;
                valueEventStringPreselectedValue = value;
                NotifyOfPropertyChange(() => ValueEventStringPreselectedValue);
            }
        }

        private bool valueEventStringPreSelected;
        public bool ValueEventStringPreSelected
        {
            get { return valueEventStringPreSelected; }
            set
            {
                if (valueEventStringPreSelected == value) return;
                valueEventStringPreSelected = value;
                NotifyOfPropertyChange(() => ValueEventStringPreSelected);
            }
        }

        //valueint
        private bool valueEventIntegerPreSelected;
        public bool ValueEventIntegerPreSelected 
        {
            get {return valueEventIntegerPreSelected; }
            set
            {
                if (valueEventIntegerPreSelected == value) return;
                valueEventIntegerPreSelected = value;
                NotifyOfPropertyChange(() => ValueEventIntegerPreSelected);
            }
        }

        private int valueEventIntegerRangeFromValue =  0;
        public int ValueEventIntegerRangeFromValue
        {
            get { return valueEventIntegerRangeFromValue; }
            set
            {
                if (valueEventIntegerRangeFromValue == value) return;
                valueEventIntegerRangeFromValue = value;
                NotifyOfPropertyChange(() => ValueEventIntegerRangeFromValue);
            }
        }

        /// <summary>
        /// Upper and lower limits exposed to the bound integer input controls.
        /// </summary>
        public int MaxInt
        {
            get { return int.MaxValue; }
        }

        public int MinInt
        {
            get { return int.MinValue; }
        }

        private int valueEventIntegerRangeToValue = 100;
        public int ValueEventIntegerRangeToValue
        {
            get { return valueEventIntegerRangeToValue; }
            set
            {
                if (valueEventIntegerRangeToValue == value) return;
                valueEventIntegerRangeToValue = value;
                NotifyOfPropertyChange(() => ValueEventIntegerRangeToValue);
            }
        }

        private int valueEventIntegerStepSizeValue = 1;
        public int ValueEventIntegerStepSizeValue
        {
            get { return valueEventIntegerStepSizeValue; }
            set
            {
                if (valueEventIntegerStepSizeValue == value) return;
                valueEventIntegerStepSizeValue = value;
                NotifyOfPropertyChange(() => ValueEventIntegerStepSizeValue);
            }
        }

        /// <summary>
        /// GetEditedEvent writes this value only when ValueEventIntegerPreSelected is true.
        /// </summary>
        private int valueEventIntegerPreselectedValue = 50;
        public int ValueEventIntegerPreselectedValue
        {
            get { return valueEventIntegerPreselectedValue; }
            set
            {
                if (valueEventIntegerPreselectedValue == value) return;
                valueEventIntegerPreselectedValue = value;
                NotifyOfPropertyChange(() => ValueEventIntegerPreselectedValue);
            }
        }


        // valuedouble
        private bool valueEventDoublePreSelected;
        public bool ValueEventDoublePreSelected
        {
            get { return valueEventDoublePreSelected; }
            set
            {
                if (valueEventDoublePreSelected == value) return;
                valueEventDoublePreSelected = value;
                NotifyOfPropertyChange(() => ValueEventDoublePreSelected);
            }
        }

        /// <summary>
        /// Limits exposed to the bound double input controls.
        /// </summary>
        public double MinDouble
        {
            get { return -1e28; }
        }

        public double MaxDouble
        {
            get { return 1e28; }
        }

      
        /// <summary>
        /// Number of decimal places. Together with the step size it derives, it controls how the
        /// double values are entered and shown.
        /// </summary>
        private int valueEventDoubleDecimalSpacesValue = 1;
        public int ValueEventDoubleDecimalSpacesValue
        {
            get { return valueEventDoubleDecimalSpacesValue; }
            set
            {
                if (valueEventDoubleDecimalSpacesValue == value) return;
                valueEventDoubleDecimalSpacesValue = value;
                // The step size is derived as 10 to the power of minus the decimals: 2 gives 0.01
                // and 0 gives 1. The backing field is written directly and then notified,
                // bypassing the step-size setter.
                valueEventDoubleStepSizeValue = Math.Pow(10,-valueEventDoubleDecimalSpacesValue);
                NotifyOfPropertyChange(() => ValueEventDoubleDecimalSpacesValue);
                NotifyOfPropertyChange(() => ValueEventDoubleStepSizeValue);
                NotifyOfPropertyChange(() => ValueEventDoubleFormatString);

            }
        }
        /// <summary>
        /// Standard numeric format string: with 1 decimal place it is "F1", so 50 is shown as
        /// "50.0".
        /// </summary>
        public string ValueEventDoubleFormatString
        {
            get { return $"F{ValueEventDoubleDecimalSpacesValue}";  }
        }
        private double valueEventDoubleRangeFromValue = 0;
        public double ValueEventDoubleRangeFromValue
        {
            get { return valueEventDoubleRangeFromValue; }
            set
            {
                if (valueEventDoubleRangeFromValue == value) return;
                valueEventDoubleRangeFromValue = value;
                NotifyOfPropertyChange(() => ValueEventDoubleRangeFromValue);
            }
        }

        private double valueEventDoubleRangeToValue = 100;
        public double ValueEventDoubleRangeToValue
        {
            get { return valueEventDoubleRangeToValue; }
            set
            {
                if (valueEventDoubleRangeToValue == value) return;
                valueEventDoubleRangeToValue = value;
                NotifyOfPropertyChange(() => ValueEventDoubleRangeToValue);
            }
        }

        /// <summary>
        /// 0.1 matches the default of one decimal place.
        /// </summary>
        private double valueEventDoubleStepSizeValue = 0.1;
        public double ValueEventDoubleStepSizeValue
        {
            get { return valueEventDoubleStepSizeValue; }
            set
            {
                if (valueEventDoubleStepSizeValue == value) return;
                valueEventDoubleStepSizeValue = value;
                NotifyOfPropertyChange(() => ValueEventDoubleStepSizeValue);
            }
        }

        private double valueEventDoublePreselectedValue = 50;
        public double ValueEventDoublePreselectedValue
        {
            get { return valueEventDoublePreselectedValue; }
            set
            {
                if (valueEventDoublePreselectedValue == value) return;
                valueEventDoublePreselectedValue = value;
                NotifyOfPropertyChange(() => ValueEventDoublePreselectedValue);
            }
        }

        // valueboolean

        public string BooleanEventSetComment
        {
            // Text built from a resource format that takes EventName as its argument; the
            // EventName setter raises the refresh.
            get { return string.Format(Resources.Application.Eventlib_BooleanEventSetComment, EventName); }
        }

        public string BooleanEventUnsetComment
        {
            get { return string.Format(Resources.Application.Eventlib_BooleanEventUnsetComment, EventName); }
        }

        // valueenum
        private ObservableCollection<EnumValue> enumValueItems = new ObservableCollection<EnumValue>();
        public ObservableCollection<EnumValue> EnumValueItems
        {
            get { return enumValueItems; }
        }

        /// <summary>
        /// Collects the blank entries first and removes them afterwards, because removing from the
        /// collection inside its own foreach would throw. Text that is only whitespace counts as
        /// blank.
        /// </summary>
        private void RemoveAnyEmpty()
        {
            List<EnumValue> emptyvalues = new List<EnumValue>();
            foreach (EnumValue ev in enumValueItems)
            {
                if (String.IsNullOrWhiteSpace(ev.Value))
                    emptyvalues.Add(ev);
            }
            if (emptyvalues.Count == 0)
                return;

            foreach (EnumValue ev in emptyvalues)
                enumValueItems.Remove(ev);
        }

        private EnumValue selectedEnumValue;
        /// <summary>
        /// Pruning blank rows before the selection moves means that leaving a freshly added,
        /// still-empty row discards it.
        /// </summary>
        public EnumValue SelectedEnumValue
        {
            get { return selectedEnumValue; }
            set
            {
                if (selectedEnumValue == value)
                    return;

                RemoveAnyEmpty();
                
                selectedEnumValue = value;
                NotifyOfPropertyChange(() => SelectedEnumValue);
            }
        }

        private bool allowMultipleSelected;
        /// <summary>
        /// Selection rules are applied again only for enum events. For composite events the flag
        /// decides the CompositeType in GetEditedEvent instead.
        /// </summary>
        public bool AllowMultipleSelected
        {
            get 
            { 
                return allowMultipleSelected; 
            }
            set 
            {
                if (allowMultipleSelected == value)
                    return;

                allowMultipleSelected = value;
                // For example, turning multiple selection off with two rows checked keeps the
                // first and clears the second.
                if (EventChoice == EventChoiceEnum.ValueEventEnum)
                    SetEnumValueSelection();
                NotifyOfPropertyChange(() => AllowMultipleSelected); 
            }
        }

        /// <summary>
        /// Has no UI setter in this class. PrepareEditEvent loads it from the file and
        /// GetEditedEvent writes it back; for composites it may still be forced true when no
        /// sub-event is included in the view.
        /// </summary>
        private bool ShowAsSimple;

        /// <summary>
        /// While this is true, EnumValueSelectedChanged returns at once, so changes made by
        /// SetEnumValueSelection do not start the single-selection sweep.
        /// </summary>
        private bool updatingEnumValueSelection;

        /// <summary>
        /// Passes the multiple-selection flag to every row. In single mode only the first selected
        /// row survives: rows A (checked), B and C (checked) end as A checked, B and C unchecked.
        /// </summary>
        private void SetEnumValueSelection()
        {
            updatingEnumValueSelection = true;
            if (AllowMultipleSelected)
            {
                foreach (EnumValue item in EnumValueItems)
                {
                    item.AllowMultipleSelected = true;
                }
            }
            else // one is allowed
            {
                bool selected = false;
                foreach (EnumValue item in EnumValueItems)
                {
                    item.AllowMultipleSelected = false;
                    if (!selected && item.IsSelected)
                    {
                        selected = true;
                        continue;
                    }
                    item.IsSelected = false;
                }
            }
            updatingEnumValueSelection = false;
        }

        /// <summary>
        /// Callback handed to every EnumValue this class creates, called with the row that changed.
        /// In single-selection mode it unchecks every other row, so at most that row stays checked.
        /// </summary>
        private void EnumValueSelectedChanged(EnumValue e)
        {
            if (updatingEnumValueSelection)
                return;

            foreach (EnumValue item in EnumValueItems)
            {
                if (item == e)
                    continue;

                if (!AllowMultipleSelected)
                    item.IsSelected = false;
            }
        }

        /// <summary>
        /// Return on a new row that has not yet been confirmed confirms it and opens another blank
        /// row, so values can be typed one after another. Return on a row already confirmed only
        /// ends editing.
        /// </summary>
        public void HandleKeyInFilter(KeyEventArgs eventargs)
        {
            if (eventargs.Key == Key.Return && SelectedEnumValue != null)
            {
                // The event is not in edit mode, add new
                if (!SelectedEnumValue.IsInitialized)
                {
                    // Deselecting first marks the row as confirmed and removes blank rows, so
                    // pressing Return on an empty new row drops it before the next blank row is
                    // added.
                    DeselectEnumValue();
                    AddEnumValue();
                }
                else
                {
                    // Finished editing, remove focus
                    DeselectEnumValue();
                }
            }
        }

        public void AddEnumValue()
        {
            // Each new row starts empty and unchecked and takes the current multiple-selection
            // flag and the selection callback.
            enumValueItems.Add(new EnumValue("", false, AllowMultipleSelected, EnumValueSelectedChanged));
            // The field is set rather than the property because the property setter would remove
            // blank rows, including this one.
            selectedEnumValue = enumValueItems.Last();
            NotifyOfPropertyChange(() => SelectedEnumValue);
        }

        /// <summary>
        /// Marking the row as confirmed means a later Return on it ends editing instead of adding a
        /// row. Blank rows are removed before the selection is cleared.
        /// </summary>
        public void DeselectEnumValue()
        {
            if (SelectedEnumValue != null)
                SelectedEnumValue.IsInitialized = true;
           
            RemoveAnyEmpty();
            
            SelectedEnumValue = null;
        }

        /// <summary>
        /// Clears the selection field directly, without a change notification, when the deleted row
        /// was selected.
        /// </summary>
        public void DeleteEnumValue(EnumValue enumValue)
        {
            enumValueItems.Remove(enumValue);
            if (selectedEnumValue == enumValue)
                selectedEnumValue = null;
        }

        /// <summary>
        /// An index of 0 or below covers both the first row and a row not in the list (-1). For
        /// rows [A,B,C], MoveUp(C) finds index 2, removes C and inserts it at 1, giving [A,C,B].
        /// </summary>
        public void MoveUp(EnumValue enumValue)
        {
            int idx = enumValueItems.IndexOf(enumValue);
            if (idx <= 0)
                return;

            enumValueItems.RemoveAt(idx);
            enumValueItems.Insert(idx - 1, enumValue);
            // Selecting through the property keeps the moved row selected and also removes any
            // blank rows.
            this.SelectedEnumValue = enumValue;
        }

        /// <summary>
        /// For rows [A,B,C], MoveDown(A) removes A at 0 and inserts it at 1, giving [B,A,C]. The
        /// last row and unknown rows are left where they are.
        /// </summary>
        public void MoveDown(EnumValue enumValue)
        {
            int idx = enumValueItems.IndexOf(enumValue);
            if (idx < 0)
                return;

            if (idx == enumValueItems.Count - 1)
                return;

            enumValueItems.RemoveAt(idx);
            enumValueItems.Insert(idx + 1, enumValue);
            this.SelectedEnumValue = enumValue;
        }

        /// <summary>
        /// Passes the current multiple-selection flag to every row without changing which rows are
        /// checked, unlike SetEnumValueSelection.
        /// </summary>
        private void ResetSelectedEnumValues()
        {
            foreach (EnumValue e in enumValueItems)
            {
                e.AllowMultipleSelected = AllowMultipleSelected;
            }
        }

        public string EnumEventUnsetComment
        {
            get { return string.Format(Resources.Application.Eventlib_EnumEventUnsetComment, EventName); }
        }

        //-------New methods/properties KeyWords
        public ObservableCollection<KeyWord> SelectedKeywords
        {
            get { return selectedKeywords; }
        }

        private ObservableCollection<KeyWord> selectedKeywords = new ObservableCollection<KeyWord>();

        private string newKeywordText;
        /// <summary>
        /// Text of the keyword input box; AddKeywordButton adds it and then clears it to null.
        /// </summary>
        public string NewKeywordText
        {
            get
            {
                return newKeywordText;
            }
            set
            {
                if (newKeywordText == value)
                    return;
                newKeywordText = value;
                NotifyOfPropertyChange(() => NewKeywordText);
            }
        }

        private string newKeyword = "";
        public string NewKeyword
        {
            get { return newKeyword; }
            set
            {
                if (newKeyword == value)
                    return;
                newKeyword = value;
                NotifyOfPropertyChange(() => NewKeyword);
            }
        }

        private int selectedKeywordIndex = -1;
        /// <summary>
        /// -1 means no keyword is selected, and CanDeleteKeyword follows from it.
        /// </summary>
        public int SelectedKeywordIndex
        {
            get { return selectedKeywordIndex; }
            set
            {
                if (selectedKeywordIndex == value)
                    return;
                selectedKeywordIndex = value;
                NotifyOfPropertyChange(() => CanDeleteKeyword);
                NotifyOfPropertyChange(() => SelectedKeywordIndex);
            }
        }

        //-------------------------
        

        public ObservableCollection<String> KeywordList { get; private set; }

        public bool CanDeleteKeyword
        {
            get { return (selectedKeywordIndex > -1); }
        }

        public ICommand AddKeywordCommand
        {
            get { return new DelegateCommand((keyword) => AddKeyword(keyword as string)); }
        }

        /// <summary>
        /// Ignores null and blank input. The duplicate check is exact and case-sensitive, so "Pump"
        /// and "pump" can both be added. Keywords are stored as given, without trimming.
        /// </summary>
        public void AddKeyword(string keyword)
        {
            if (String.IsNullOrWhiteSpace(keyword))
                return;

            bool found = false;

            foreach (KeyWord kw in SelectedKeywords)
            {
                if (kw.Name == keyword)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                SelectedKeywords.Add(new KeyWord() { Name = keyword });
                // Only a keyword new to this event is offered to the shared list, and then only if
                // the list lacks it.
                if (!KeywordList.Contains(keyword))
                    KeywordList.Add(keyword);
            }
        }

        public void AddKeywordButton()
        {
            AddKeyword(NewKeywordText);
            // Clears the input even when the keyword was rejected as blank or duplicate.
            NewKeywordText = null;
        }

        public void RemoveKeywordButton()
        {
            // The bounds check covers an index of -1 or one past the end of the list.
            if (selectedKeywordIndex >= 0 && selectedKeywordIndex < SelectedKeywords.Count)
            {
                SelectedKeywords.RemoveAt(selectedKeywordIndex);
            }
        }

        //-----

        private bool canSave;
        public bool CanSave
        {
            get
            {
                return canSave;
            }
            set
            {
                if (canSave == value)
                    return;

                canSave = value;
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        

        //---- called from Activate
        private void InitProperties()
        {
            eventName =  "";   // to get error message initially
            unsetEventName = "";
            unsetWasChanged = false;
            explanation = "";
            categoryList = new ObservableCollection<string>();
            defaultCategory = "";
            isMultipleEvent = true;
            subEvents.Clear();
            acbSelectedEvent = null;
            acbSelectedText = "";
            selectedSubEvent = null;
            done = false;
        }

        // called from Initialize
        private void InitCategoryList(IEnumerable<String> clist)
        {
            InitProperties();

            categoryList.Clear();
            foreach (string str in clist)
            {
                 String ts = Localization.TranslateCategory(str);

                if (!categoryList.Contains(ts))
                    categoryList.Add(ts);
            }

            IEnumerable<String> dummy = categoryList.OrderByDescending(k => k);

            NotifyOfPropertyChange(() => CategoryList);

            EditMode = false;
        }
        
        /// <summary>
        /// Refills the existing collection rather than replacing it, so the instance the view is
        /// bound to stays the same.
        /// </summary>
        private void InitItemsSourceList(IEnumerable<CategoryItem> elist)
        {
            subEventSource.Clear();
            foreach (CategoryItem it in elist)
            {
                subEventSource.Add(it);
            }
            NotifyOfPropertyChange(() => SubEventSource);
        }

        /// <summary>
        /// Unlike AddSubEvent, SubEventEntered runs no duplicate-name check before appending.
        /// </summary>
        public ICommand SubEventEnteredCommand
        {
            get { return new DelegateCommand((o) => SubEventEntered(o as CategoryItem)); }
        }

        private void SubEventEntered(CategoryItem o)
        {
            // seems that this method is not used because AddSelectedEvent is always called from autocombobox item selected in the view
            // and then AddSubEvent() will be called.
            // second reason is that language is not known

            if (o != null)
            {
                subEvents.Add(o);
                AcbSelectedEvent = null;
                AcbSelectedText = "";
                NotifyOfPropertyChange(() => SubEvents);
                NotifyOfPropertyChange(() => CanRemove);
            }
        }
        
        /// <summary>
        /// A chosen existing item is appended only if ValidateSubEventName finds no sub-event named
        /// like the typed text, not like the item itself. On success, clearing the text also turns
        /// CanAddSubEvent off.
        /// </summary>
        public void AddSubEvent()
        {
            if (AcbSelectedEvent != null)
            {
                if (ValidateSubEventName() == null)
                {
                    subEvents.Add(AcbSelectedEvent);
                    AcbSelectedEvent = null;
                    AcbSelectedText = "";
                    NotifyOfPropertyChange(() => SubEvents);
                    NotifyOfPropertyChange(() => CanRemove);
                }
            }
            else
            {
                // new event is selected or entered in combobox, we have to ask for category and language

                // show category viewmodel
                ChooseCategoryViewModel chooseCat = Globals.Shell.ScenarioViewModel.CreateChooseCategoryViewModel();
                // The handler unsubscribes itself, so each dialog raises it at most once for this
                // view model.
                chooseCat.OnOkEvent += ChooseCategoryViewModel_OnOkEvent;
                chooseCat.DisplayName = Resources.Application.WindowTitle_ChooseCategoryViewModel;
                Globals.WindowManager.ShowDialog(chooseCat);
            }
        }

        /// <summary>
        /// Resolves the chosen category by its display name, or by ToString for any other object.
        /// It finds or creates that category and reuses an existing custom event with the typed
        /// name, or creates and registers one. It then makes that event the selection and calls
        /// AddSubEvent again, which now takes the append path.
        /// </summary>
        private void ChooseCategoryViewModel_OnOkEvent(Object sender, Object category)
        {
            (sender as ChooseCategoryViewModel).OnOkEvent -= ChooseCategoryViewModel_OnOkEvent;

            string cat = category is CategoryType ? (category as CategoryType).DisplayName.PrimitiveValue : category.ToString();
            
            // add to categories list
            AnyViewItemType viewItem = null;

            // search all custom events
            CategoryType customCategory = DataModelHelpers.FindCategory(Globals.EventLibrary.AllEvents.EventViewCol[0], cat, StringComparison.CurrentCulture);
            // The category is looked up in the first event view of the whole library with a
            // current-culture comparison, and a new one is created when none matches.
            if (customCategory == null)
                customCategory = DataModelHelpers.CreateCategory(cat);

            // search all events to see if the event already exists
            foreach (CategoryType catalleventcategory in Globals.EventLibrary.AllEvents.EventViewCol[0].Categories.CategoryCol)
                {
                    // The id comparison is exact: the custom-event prefix followed by the typed
                    // text. An existing custom event with exactly that name is reused rather than
                    // created a second time.
                    viewItem = catalleventcategory.CorrectViewItems().Where(v => v.EventId() == IdPrefix.CustomEvent + acbSelectedText).FirstOrDefault();
                    if (viewItem != null)
                        break;
                }

            // Only a new event is registered in the library, under the category's display name.
            if (viewItem == null) // if not found, create new event
            {
                viewItem = DataModelHelpers.CreateCustomEvent(acbSelectedText);
                Globals.EventLibrary.AddNewCustomEvent(customCategory.DisplayName.PrimitiveValue, viewItem);
            }

            customCategory.AddCorrectViewItem(viewItem);
            // The new item is built as a non-category, non-composite custom event with
            // ShowOnceInView and Checkable both false.
            CategoryItem cItem = new CategoryItem(IdPrefix.CustomEvent + acbSelectedText, acbSelectedText, false, // not categoryItem
                                                        cat, false, false, 
                                                        EventGroup.Custom,
                                                        viewItem, false, null);
            AcbSelectedEvent = cItem;

            // continue adding event to subevent
            AddSubEvent();
        }

        public bool CanRemove
        {
            get { return !(SelectedSubEventIndex == -1); }
        }

        /// <summary>
        /// An enum event gets an unset event only when this is true and UnsetEventName is not
        /// blank. UnsetEventName is notified so its validation, which depends on this flag, runs
        /// again.
        /// </summary>
        private bool isLinkedWithUnsetEvent;
        public bool IsLinkedWithUnsetEvent
        {
            get
            {
                return isLinkedWithUnsetEvent;
            }
            set
            {
                if (isLinkedWithUnsetEvent == value)
                    return;
                isLinkedWithUnsetEvent = value;
                NotifyOfPropertyChange(() => IsLinkedWithUnsetEvent);
                NotifyOfPropertyChange(() => UnsetEventName);
            }
        }

        /// <summary>
        /// Removes by index rather than by item, so both SelectedSubEvent and an in-range
        /// SelectedSubEventIndex are required.
        /// </summary>
        public void DeleteSelectedSubEvent()
        {
            if (SelectedSubEvent == null)
                return;

            if (SelectedSubEventIndex >= 0 && SelectedSubEventIndex < SubEvents.Count)
            {
                SubEvents.RemoveAt(SelectedSubEventIndex);
                NotifyOfPropertyChange(() => CanRemove);
            }
        }

        /// <summary>
        /// Kept so the close handler can unsubscribe and so the category dialog can follow the
        /// nested editor.
        /// </summary>
        public EventLibraryCreateNewEventViewModel EditEventViewModel { get; private set; }

        /// <summary>
        /// Only custom sub-events can be edited. The nested editor is built as a non-head event and
        /// never receives PrepareNewEvent, so its category list and sub-event source stay empty.
        /// </summary>
        public void EditSelectedSubEvent()
        {
            if (SelectedSubEvent == null || !SelectedSubEvent.IsCustomEvent)
                return;

            EditEventViewModel = new EventLibraryCreateNewEventViewModel(false);

            EditEventViewModel.OnCloseEvent += EditEventViewModel_OnClosedEvent;
            EditEventViewModel.PrepareEditEvent(SelectedSubEvent, true); // sub event true

            Globals.WindowManager.ShowDialog(EditEventViewModel);

        }
        /// <summary>
        /// On OK the user picks a category for the edited sub-event. The nested editor's result
        /// travels to the next handler in the dialog's Cookie; on Cancel nothing changes.
        /// </summary>
        protected void EditEventViewModel_OnClosedEvent(Object sender, MessageBoxResult result, EventEditorArgs e)
        {
            EditEventViewModel.OnCloseEvent -= EditEventViewModel_OnClosedEvent;
            if (result == MessageBoxResult.OK)
            {
                // show category viewmodel
                ChooseCategoryViewModel chooseCat = Globals.Shell.ScenarioViewModel.CreateChooseCategoryViewModel();
                chooseCat.OnOkEvent += ChooseCategoryViewModelFromSubeventEditor_OnOkEvent;
                chooseCat.DisplayName = Resources.Application.WindowTitle_ChooseCategoryViewModel;
                chooseCat.Cookie = e;
                Globals.WindowManager.ShowDialog(chooseCat);           
            }
        }

        /// <summary>
        /// Adds the edited event to the library under the chosen category and saves custom events
        /// only when AddEvent reports a change. It then replaces the selected sub-event entry with
        /// a new item built from the edited view item.
        /// </summary>
        private void ChooseCategoryViewModelFromSubeventEditor_OnOkEvent(Object sender, Object category)
        {
            (sender as ChooseCategoryViewModel).OnOkEvent -= ChooseCategoryViewModelFromSubeventEditor_OnOkEvent;

            string cat = category is CategoryType ? (category as CategoryType).DisplayName.PrimitiveValue : category.ToString();
           
            EventEditorArgs eargs = (sender as ChooseCategoryViewModel).Cookie as EventEditorArgs;

            // update event library categories if needed
            if (SimDesigner.DataModels.EventLibrary.AddEvent(cat, eargs.NewAnyViewItemType, true))
                SimDesigner.DataModels.EventLibrary.SaveCustomEvents();

            // SelectedSubEvent is CategoryItem

            if (SelectedSubEvent == null)
                return;

            if (SelectedSubEventIndex >= 0 && SelectedSubEventIndex < SubEvents.Count)
            { 
            // we need to replace with a new CategoryItem
                SelectedSubEvent = SubEvents[SelectedSubEventIndex] = new CategoryItem(eargs.NewAnyViewItemType.EventId(), eargs.NewAnyViewItemType.Name(),
                                                                                        SelectedSubEvent.IsCategory, eargs.NewCategoryName,
                                                                                        SelectedSubEvent.ShowOnceInView, SelectedSubEvent.Checkable, SelectedSubEvent.Group,
                                                                                        eargs.NewAnyViewItemType, eargs.NewAnyViewItemType.IsComposite(), null);

                NotifyOfPropertyChange(() => SubEvents);
                NotifyOfPropertyChange(() => SelectedSubEvent);
                NotifyOfPropertyChange(() => CanRemove);
            }
        }

        /// <summary>
        /// Set true only when the user confirms replacing a duplicate in GetEditedEvent, and reset
        /// only by Initialize or when that lookup fails. While it is true, GetEditedEvent returns
        /// the library's existing event instead of building a new one.
        /// </summary>
        private bool replaceWithExistingEvent;
        public bool ReplaceWithExistingEvent
        {
            get
            {
                return replaceWithExistingEvent;
            }
            private set
            {
                if (replaceWithExistingEvent == value)
                    return;
                replaceWithExistingEvent = value;
            }
        }

        //-----------------create new event or edit-------------------
        // -----Create event
        public void PrepareNewEvent(ObservableCollection<CategoryItem> allEvents)
        {
            isLinkedWithUnsetEvent = false;
            EnumValueItems.Clear();
            Unit = "";
            EventChoice = EventChoiceEnum.NormalEvent;
            // Distinct in LINQ to Objects keeps the first occurrence of each name, so the sorted
            // order survives de-duplication.
            IEnumerable<string> allCategoryNamesSorted = allEvents.OrderBy(p => p.Category).Select(p => p.Category).Distinct();
            InitCategoryList(allCategoryNamesSorted);

            IEnumerable<CategoryItem> allNamesSorted = allEvents.OrderBy(p => p.Name).Distinct().ToList();
            InitItemsSourceList(allNamesSorted);
        }

        //-------------validation of GUI------------
        
        public string Error
        {
            get { return ""; }
        }

        /// <summary>
        /// Names of the properties whose latest validation failed. The indexer adds and removes
        /// entries, and GetEditedEvent may remove EventName once the user accepts replacing an
        /// existing event.
        /// </summary>
        private List<string> propertiesWithErrors = new List<string>();
        public bool HasErrors
        {
            get
            {
                // A read-only instance always reports errors, so GetEditedEvent refuses to build a
                // result from it.
                return propertiesWithErrors.Count > 0 || IsReadOnly;
            }
        }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Validates five property names; EventChoice always passes. Any other name returns "not
        /// found" without touching propertiesWithErrors, so it has no effect on HasErrors.
        /// </summary>
        public string this[string propertyName]
        {

            get
            {
                string error = null;
                if (propertyName == Tools.PropertyName(() => EventName))
                {
                    error = ValidateEventName();
                }
                else if (propertyName == Tools.PropertyName(() => AcbSelectedText))
                {
                    error = ValidateSubEventName();
                }
                else if (propertyName == Tools.PropertyName(() => DefaultCategory))
                {
                    error = ValidateDefaultCategory();
                }
                else if (propertyName == Tools.PropertyName(() => EventChoice))
                {
                    error = null; 
                }
                else if (propertyName == Tools.PropertyName(() => UnsetEventName))
                {
                    error = ValidateUnsetEventName(); 
                }
                else
                    return "not found";


                // Keeps the error list in step with this result. For example, an empty EventName
                // adds "EventName" and refreshes all bindings, and a later valid name removes it.
                // HasErrors is notified on every query.
                bool contains = propertiesWithErrors.Contains(propertyName);
                if (error == null && contains)
                    propertiesWithErrors.Remove(propertyName);
                else if (error != null && !contains)
                {
                    propertiesWithErrors.Add(propertyName);
                    this.Refresh(); // added because maximized window for some reason did not refresh validation until any change was made.
                }
                    
                
                NotifyOfPropertyChange(() => HasErrors);


                return error;

            }
        }

        /// <summary>
        /// Needed only for boolean events, or enum events linked to an unset event; every other
        /// kind returns null. Within those kinds the name must not be blank and must not equal
        /// EventName exactly, so "Open" versus "open" passes this check.
        /// </summary>
        private string ValidateUnsetEventName()
        {
            if (EventChoice == EventChoiceEnum.ValueEventBoolean || (IsLinkedWithUnsetEvent && EventChoice == EventChoiceEnum.ValueEventEnum))
            {
                if (string.IsNullOrWhiteSpace(unsetEventName))
                    return Resources.Application.EventLibraryCreateNewEventViewModel_TheUnsetEventNameCantBeEmpty;
            }
            else
                return null;

            if (UnsetEventName == EventName)
                return Resources.Application.EventLibraryCreateNewEventViewModel_TheUnsetEventNameCantBeTheSameAsTheEventName;

            return null;
        }

        /// <summary>
        /// Runs its checks in order and returns the first message: empty name, reserved prefix,
        /// clash with a sub-event (composites only), equality with the unset name (booleans only),
        /// then an existing library event. GetEditedEvent recognises both duplicate-name messages
        /// and offers to replace.
        /// </summary>
        private string ValidateEventName()
        {
            if (string.IsNullOrWhiteSpace(eventName))
                return Resources.Application.EventLibraryCreateNewEventViewModel_TheEventNameCantBeEmpty;

            // must not start with the reserved built-in prefix
            if (eventName.StartsWith(IdPrefix.ZalrevelEvent))
                return string.Format(Resources.Application.EventLibraryCreateNewEventViewModel_TheEventNameCantStartWith_1, IdPrefix.ZalrevelEvent);

            if (EventChoice == EventChoiceEnum.CompositeEvent)
            {

                foreach (CategoryItem cic in subEvents)
                {
                    // For composites the comparison ignores case, so "Pump" clashes with a
                    // sub-event named "pump". The text still in the autocomplete box counts as a
                    // sub-event too.
                    if (cic.Name.ToLowerInvariant() == eventName.ToLowerInvariant())
                        return Resources.Application.EventLibraryCreateNewEventViewModel_TheEventNameIsTheSameAsOneOfTheSubEvents;
                }
                if (acbSelectedText.ToLowerInvariant() == eventName.ToLowerInvariant())
                    return Resources.Application.EventLibraryCreateNewEventViewModel_TheEventNameIsTheSameAsOneOfTheSubEvents;
            }

            // cant be same as unseteventname for bool event
            if (EventChoice == EventChoiceEnum.ValueEventBoolean && eventName == unsetEventName)
                return Resources.Application.EventLibraryCreateNewEventViewModel_TheEventNameCantBeTheSameAsTheUnsetEventName;


            if (Globals.EventLibrary.EventExists(eventName))
            {
                // An existing name is allowed only while editing an event whose original name
                // matches, ignoring case, either this name or the unset name. Editing "Pump"
                // without renaming passes; renaming it to an existing "Valve" fails.
                if (originalCategoryItem == null || 
                    (originalCategoryItem.Name.ToLowerInvariant() != this.eventName.ToLowerInvariant() && originalCategoryItem.Name.ToLowerInvariant() != this.unsetEventName.ToLowerInvariant()))
                {
                    if (IsDialog)
                        return Resources.Application.EventLibraryCreateNewEventViewModel_TheNameAlreadyExistPleaseChooseAnotherName;
                    else
                        return Resources.Application.EventLibraryCreateNewEventViewModel_TheNameAlreadyExistPleaseChooseAnotherNameOrReplaceWithExisting;
                }
            }

            return null;


        }

        /// <summary>
        /// Compares the autocomplete text with every chosen sub-event, ignoring case, so typing
        /// "pump" when "Pump" is already added gives an error.
        /// </summary>
        private string ValidateSubEventName()
        {
            foreach (CategoryItem so in subEvents)
            {
                if (so.Name.ToLowerInvariant() == acbSelectedText.ToLowerInvariant())
                    return Resources.Application.EventLibraryCreateNewEventViewModel_ASubEventWithTheSameNameHasAlreadyBeenAdded;
            }

            return null;
        }

        /// <summary>
        /// Only head events must have a default category; nested sub-event editors skip this rule.
        /// </summary>
        private string ValidateDefaultCategory()
        {
            if (isHeadEvent && string.IsNullOrWhiteSpace(defaultCategory))
                return Resources.Application.EventLibraryCreateNewEventViewModel_TheDefaultCategoryCantBeEmpty;

            return null;
        }

        /// --------------------------------------------------
        /// ///////////////////////////////////////////////////
        /// EVENT DIALOG DONE
        /// 

        public string HeaderText
        {
            // Chosen from EditMode on every read.
            get
            {
                if (EditMode)
                    return Resources.Application.EventLibraryCreateNewEventViewModel_EditEvent;
                return Resources.Application.EventLibraryCreateNewEventViewModel_CreateNewEvent;
            }
        }


        public string EventCategoryText
        {
            get
            {
                if (EditMode)
                    return Resources.Application.EventLibraryCreateNewEventViewModel_EnterDefaultCategoryForEvent;
                return Resources.Application.EventLibraryCreateNewEventViewModel_EnterDefaultCategoryForNewEvent;
            }
        }
        /// <summary>
        /// When false, the duplicate-name message also offers to replace with the existing event.
        /// </summary>
        public bool IsDialog { get; set; } // isdialog - used from event library

        /// <summary>
        /// Raised once per dialog: with OK and the built EventEditorArgs, or with Cancel and null.
        /// </summary>
        public delegate void CloseEventHandler(Object sender, MessageBoxResult result, EventEditorArgs e);
        public event CloseEventHandler OnCloseEvent;

        /// <summary>
        /// Returns null, after a message box where the user needs one, when an enum event has no
        /// values, when errors remain that cannot be resolved by replacing, when a composite has no
        /// sub-events, or when the replace lookup fails. Otherwise it builds a new view item of the
        /// chosen kind with Id set to the custom prefix plus EventName, then adds instructor
        /// properties, category and keywords.
        /// </summary>
        public EventEditorArgs GetEditedEvent()
        {
            // When editing, copies the original item's alias onto the new item so that rebuilding
            // it keeps the alias.
            Action<EventEditorArgs, IViewItemType> copyalias = (r, viewItem) =>
            {
                if (r.OriginalCategoryItem != null && r.OriginalCategoryItem.AnyViewItem != null)
                {
                    string alias = r.OriginalCategoryItem.AnyViewItem.Alias();

                    if (alias != null)
                        viewItem.Alias = alias;
                }
            };

            // --------
            if (EventChoice == EventChoiceEnum.ValueEventEnum && EnumValueItems.Count == 0)
            {
                Globals.MessageBox(Resources.Application.EventLibraryCreateNewEventViewModel_PleaseAddAtLeastOneEnumerationValue, MessageBoxButton.OK);
                return null;
            }
     
            if (HasErrors)
            {
                // Replacing is offered only when EventName is the sole failing property and its
                // current message is one of the two duplicate-name texts; any other error set goes
                // to the generic message.
                if( propertiesWithErrors.Count == 1 && propertiesWithErrors.Contains(Tools.PropertyName(() => EventName))
                    && (ValidateEventName() == Resources.Application.EventLibraryCreateNewEventViewModel_TheNameAlreadyExistPleaseChooseAnotherName
                        || ValidateEventName() == Resources.Application.EventLibraryCreateNewEventViewModel_TheNameAlreadyExistPleaseChooseAnotherNameOrReplaceWithExisting)) 
                {
                    if (Globals.MessageBox(Resources.Application.EventLibraryCreateNewEventViewModel_ReplaceWithExitingEvent, "Replace event", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                       ReplaceWithExistingEvent = true;
                       // Removing the entry lets the build continue, and the existing event is
                       // returned below instead of a new one.
                       propertiesWithErrors.Remove(Tools.PropertyName(() => EventName));
                    }
                    else
                        return null; // cancel
                }
                else
                {
                    Globals.MessageBox(Resources.Application.EventLibraryCreateNewEventViewModel_PleaseCorrectTheErrorsBeforeSaving, MessageBoxButton.OK);
                    return null;
                }
            }
            // --------
            EventEditorArgs r2 = new EventEditorArgs();
            r2.IsEdited = this.EditMode;
            if (r2.IsEdited)
                r2.OriginalCategoryItem = originalCategoryItem; // we need to find info properties when returned to the actual edit mode

            //--------
            if (ReplaceWithExistingEvent)
            {
                // The found event still passes through the instructor-property, category and
                // keyword steps below.
                r2.NewAnyViewItemType = Globals.EventLibrary.FindExistingEvent(EventName);
                if (r2.NewAnyViewItemType == null) // can not happen
                {
                    ReplaceWithExistingEvent = false;
                    return null;
                }
            }
            else if (EventChoice == EventChoiceEnum.NormalEvent)
            {
                // make a new viewitem from scratch
                r2.NewAnyViewItemType = new AnyViewItemType()
                {
                    event_ = new EventType()
                    {
                        Id = SimDesigner.DataModels.IdPrefix.CustomEvent + EventName,
                        Lang = Localization.DefaultLang
                    }
                };

                copyalias.Invoke(r2, r2.NewAnyViewItemType.event_);
                //------------------------
            }
            else if (EventChoice == EventChoiceEnum.CompositeEvent)
            {
                // A composite needs at least one sub-event.
                if (subEvents.Count == 0)
                {
                    Globals.MessageBox(Resources.Application.EventLibraryCreateNewEventViewModel_NoValidSubEventsWereFound, MessageBoxButton.OK);
                    return null;
                }
                // Multiple selection maps to ALL_SELECTED and single selection to ONE_SELECTED;
                // PrepareEditEvent reverses this through CategoryItem.CompositeType.
                r2.NewAnyViewItemType = new AnyViewItemType()
                {
                    CompositeViewItem = new CompositeViewItemType()
                    {
                        Id = SimDesigner.DataModels.IdPrefix.CustomEvent + EventName,
                        Lang = Localization.DefaultLang,
                        CompositeType = AllowMultipleSelected ? Zalrevel.ScenarioFileLib.Enumerations.CompositeTypeEnum.ALL_SELECTED : Zalrevel.ScenarioFileLib.Enumerations.CompositeTypeEnum.ONE_SELECTED,
                        ShowAsSimple = ShowAsSimple,
                    }
                };

                copyalias.Invoke(r2, r2.NewAnyViewItemType.CompositeViewItem);

                // Replaces the composite's children with the chosen sub-events in list order.
                AddSelectedSubEvents(r2.NewAnyViewItemType.CompositeViewItem.ViewItems.ViewItemCol);

                // make sure that not all viewitems are torn off, that would give drug options in ChooseDrugType to disappear
                if (!r2.NewAnyViewItemType.CompositeViewItem.ViewItems.ViewItemCol.Any(v => v.IsValidIncludeInView && v.IncludeInView))
                    r2.NewAnyViewItemType.CompositeViewItem.ShowAsSimple = true;

                // An empty Explanation is stored as no explanation at all rather than as an empty
                // translatable string.
                if (Explanation != "")
                {
                    r2.NewAnyViewItemType.CompositeViewItem.Explanation = Localization.CreateDefaultTranslatableStringType(Explanation);
                }
                else
                    r2.NewAnyViewItemType.CompositeViewItem.Explanation = null;

                GetEditedMediaEvent(r2.NewAnyViewItemType.CompositeViewItem);
            }
            else if (EventChoice == EventChoiceEnum.ValueEventString)
            {
                r2.NewAnyViewItemType = new AnyViewItemType()
                {
                    StringEvent = new StringEventType()
                    {
                        Id = SimDesigner.DataModels.IdPrefix.CustomEvent + EventName,
                        Lang = Localization.DefaultLang,
                    }
                };

                r2.NewAnyViewItemType.StringEvent.ShowAsSimple = ShowAsSimple;
                copyalias.Invoke(r2, r2.NewAnyViewItemType.StringEvent);

                // The preselected value is written only when its checkbox is set; otherwise the
                // field is left unset in the new item.
                if (ValueEventStringPreSelected)
                    r2.NewAnyViewItemType.StringEvent.PreselectedValue = ValueEventStringPreselectedValue;

                r2.NewAnyViewItemType.StringEvent.AllowReportWithoutValue = ValueEventAllowReportWithoutValue;

                if (Explanation != "")
                {
                    r2.NewAnyViewItemType.StringEvent.Explanation = Localization.CreateDefaultTranslatableStringType(Explanation);
                }
                else
                    r2.NewAnyViewItemType.StringEvent.Explanation = null;

                GetEditedMediaEvent(r2.NewAnyViewItemType.StringEvent);
            }
            else if (EventChoice == EventChoiceEnum.ValueEventInteger)
            {
                r2.NewAnyViewItemType = new AnyViewItemType()
                {
                    IntEvent = new IntEventType()
                    {
                        Id = SimDesigner.DataModels.IdPrefix.CustomEvent + EventName,
                        Lang = Localization.DefaultLang,
                    }
                };
                r2.NewAnyViewItemType.IntEvent.ShowAsSimple = ShowAsSimple;

                copyalias.Invoke(r2, r2.NewAnyViewItemType.IntEvent);

                if (ValueEventIntegerPreSelected)
                    r2.NewAnyViewItemType.IntEvent.PreselectedValue = ValueEventIntegerPreselectedValue;


                // Range and step are copied as entered, with Unit shared by the integer and double
                // kinds.
                r2.NewAnyViewItemType.IntEvent.Unit = Unit;
                r2.NewAnyViewItemType.IntEvent.MinValue = ValueEventIntegerRangeFromValue;
                r2.NewAnyViewItemType.IntEvent.MaxValue = ValueEventIntegerRangeToValue;
                r2.NewAnyViewItemType.IntEvent.StepSize = ValueEventIntegerStepSizeValue;
                r2.NewAnyViewItemType.IntEvent.AllowReportWithoutValue = ValueEventAllowReportWithoutValue;

                if (Explanation != "")
                {
                    r2.NewAnyViewItemType.IntEvent.Explanation = Localization.CreateDefaultTranslatableStringType(Explanation);
                }
                else
                    r2.NewAnyViewItemType.IntEvent.Explanation = null;


                GetEditedMediaEvent(r2.NewAnyViewItemType.IntEvent);
            }
            else if (EventChoice == EventChoiceEnum.ValueEventDouble)
            {
                r2.NewAnyViewItemType = new AnyViewItemType()
                {
                    DoubleEvent = new DoubleEventType()
                    {
                        Id = SimDesigner.DataModels.IdPrefix.CustomEvent + EventName,
                        Lang = Localization.DefaultLang,
                    }
                };

                r2.NewAnyViewItemType.DoubleEvent.ShowAsSimple = ShowAsSimple;
                copyalias.Invoke(r2, r2.NewAnyViewItemType.DoubleEvent);
                if (ValueEventDoublePreSelected)
                    r2.NewAnyViewItemType.DoubleEvent.PreselectedValue = ValueEventDoublePreselectedValue;


                r2.NewAnyViewItemType.DoubleEvent.Unit = Unit;
                r2.NewAnyViewItemType.DoubleEvent.MinValue = ValueEventDoubleRangeFromValue;
                r2.NewAnyViewItemType.DoubleEvent.MaxValue = ValueEventDoubleRangeToValue;
                // The step size here is the value derived from the decimal places, 10 to the power
                // of minus the decimals.
                r2.NewAnyViewItemType.DoubleEvent.StepSize = ValueEventDoubleStepSizeValue;
                r2.NewAnyViewItemType.DoubleEvent.AllowReportWithoutValue = ValueEventAllowReportWithoutValue;

                if (Explanation != "")
                {
                    r2.NewAnyViewItemType.DoubleEvent.Explanation = Localization.CreateDefaultTranslatableStringType(Explanation);
                }
                else
                    r2.NewAnyViewItemType.DoubleEvent.Explanation = null;


                GetEditedMediaEvent(r2.NewAnyViewItemType.DoubleEvent);
            }
            else if (EventChoice == EventChoiceEnum.ValueEventBoolean)
            {
                r2.NewAnyViewItemType = new AnyViewItemType();
                // Boolean events always get an unset event named from UnsetEventName and are
                // automatically set to true. Media fields are not written for this kind.
                r2.NewAnyViewItemType.BoolEvent = new BoolEventType()
                {
                    Id = SimDesigner.DataModels.IdPrefix.CustomEvent + EventName,
                    Lang = Localization.DefaultLang,
                    AutoSetTo = true,
                    UnsetEvent = new UnsetEventType()
                    {
                        Id = SimDesigner.DataModels.IdPrefix.CustomEvent + UnsetEventName,
                        ShowMainEvent = originalCategoryItem != null && originalCategoryItem.AnyViewItem.BoolEvent != null && originalCategoryItem.AnyViewItem.BoolEvent.UnsetEvent != null ?
                        originalCategoryItem.AnyViewItem.BoolEvent.UnsetEvent.ShowMainEvent : true
                    }
                };

                copyalias.Invoke(r2, r2.NewAnyViewItemType.BoolEvent);
                r2.NewAnyViewItemType.BoolEvent.AllowReportWithoutValue = ValueEventAllowReportWithoutValue;

                if (Explanation != "")
                {
                    r2.NewAnyViewItemType.BoolEvent.Explanation = Localization.CreateDefaultTranslatableStringType(Explanation);
                }
                else
                    r2.NewAnyViewItemType.BoolEvent.Explanation = null;


            }
            else if (EventChoice == EventChoiceEnum.ValueEventEnum)
            {
                EnumEventType enumEvent = new EnumEventType()
                {
                    Id = SimDesigner.DataModels.IdPrefix.CustomEvent + EventName,
                    Lang = Localization.DefaultLang,
                    AllowMultiple = AllowMultipleSelected,
                };

                r2.NewAnyViewItemType = new AnyViewItemType()
                {
                    EnumEvent = enumEvent
                };

                r2.NewAnyViewItemType.EnumEvent.ShowAsSimple = ShowAsSimple;
                copyalias.Invoke(r2, r2.NewAnyViewItemType.EnumEvent);
                r2.NewAnyViewItemType.EnumEvent.AllowReportWithoutValue = ValueEventAllowReportWithoutValue;

                // Blank rows are skipped, and each row's checked state becomes PreselectInView.
                foreach (EnumValue enumValue in EnumValueItems)
                {
                    if (!string.IsNullOrWhiteSpace(enumValue.Value))
                        enumEvent.EnumValueCol.Add(new EnumValueType { PrimitiveValue = enumValue.Value, PreselectInView = enumValue.IsSelected });
                }               

                if (this.IsLinkedWithUnsetEvent && !string.IsNullOrWhiteSpace(UnsetEventName)) // isLinkedWithUnsetEvent might have been set to false but Unset name might still be included - to let user select again
                {
                    enumEvent.UnsetEvent = new UnsetEventType()
                    {
                        Id = SimDesigner.DataModels.IdPrefix.CustomEvent + UnsetEventName,
                        ShowMainEvent = originalCategoryItem != null && originalCategoryItem.AnyViewItem.EnumEvent != null && originalCategoryItem.AnyViewItem.EnumEvent.UnsetEvent != null ?
                        originalCategoryItem.AnyViewItem.EnumEvent.UnsetEvent.ShowMainEvent : true
                    };
                }

                if (Explanation != "")
                {
                    enumEvent.Explanation = Localization.CreateDefaultTranslatableStringType(Explanation);
                }
                else
                    enumEvent.Explanation = null;

                GetEditedMediaEvent(r2.NewAnyViewItemType.EnumEvent);
            }
            else throw new Exception("Unhandled EventChoice");

            // finally set instructor properies
            uint? count = null;
            bool? critical = null;
            uint? hideWhenTimeInView_Seconds = null;
            bool? highlight = null;
            string eventInfo = null;
            uint? cindx = null;
            if (originalCategoryItem != null && originalCategoryItem.AnyViewItem != null && originalCategoryItem.AnyViewItem.InstructorProperties(false) != null)
            {
                InstructorPropertiesType ep = originalCategoryItem.AnyViewItem.InstructorProperties(false);
                if (ep.IsValidCount)
                    count = ep.Count;
                if (ep.IsValidCritical)
                    critical = ep.Critical;
                if (ep.IsValidHideWhenTimeInView_Seconds)
                    hideWhenTimeInView_Seconds = ep.HideWhenTimeInView_Seconds;
                if (ep.IsValidHighlight)
                    highlight = ep.Highlight;
                if (ep.IsValidEventInfo)
                    eventInfo = ep.EventInfo;
                if (ep.IsValidColorIndex)
                    cindx = ep.ColorIndex;
            }
            // IsMultipleEvent and ShowOnceInView is opposite, IsCheckableEvent and Checkable is the same
            AddInstructorProperties(r2.NewAnyViewItemType, count, critical, hideWhenTimeInView_Seconds, highlight, eventInfo, cindx, !IsMultipleEvent, IsCheckableEvent);

            // The category travels separately in the result rather than inside the view item.
            r2.NewCategoryName = DefaultCategory;

            // keywords
            if (SelectedKeywords.Count > 0)
            {
                var vt = r2.NewAnyViewItemType.ViewItemType();
                if (vt.Keywords == null)
                    vt.Keywords = new KeywordsType();
                vt.Keywords.KeywordCol.Clear();
                foreach (KeyWord keyword in SelectedKeywords)
                {
                    vt.Keywords.KeywordCol.Add(keyword.Name);
                }
            }
            else
            {
                var vt = r2.NewAnyViewItemType.ViewItemType();
                if (vt.Keywords != null)
                    vt.Keywords = null;
            }

            return r2;
        }

        private bool done; // if pressing ok twice... should not be needed but did happen

        // from view
        public void OKEvent() // EXIT DISPLAYVIEWMODEL IN CASCADE
        {
            if (done)
                return;
            else
                done = true;

            if (OnCloseEvent == null)
                throw new Exception("OnCloseEvent handler was not set");

            EventEditorArgs eea = GetEditedEvent();

            if (eea == null) // errors
            {
                done = false;
                return;
            }

            OnCloseEvent.Invoke(this, MessageBoxResult.OK, eea);
            TryCloseAsync();
        }

        // from view
        public void CancelEvent()
        {
            if (done)
                return;
            else
                done = true;

            OnCloseEvent.Invoke(this, MessageBoxResult.Cancel, null);
            TryCloseAsync();
        }

        /// <summary>
        /// Prefix stripped from ids in PrepareEditEvent and required on every edited custom event.
        /// </summary>
        private string EventPrefix
        {
            get { return IdPrefix.CustomEvent; }
        }

        /// <summary>
        /// Creates the instructor properties if the item has none. Each value that is null is
        /// marked not set rather than written, so an edit keeps only what the original had.
        /// ShowOnceInView and Checkable are always written.
        /// </summary>
        private void AddInstructorProperties(AnyViewItemType anyViewItemType, uint? count, bool? critical, uint? hideWhenTimInView_Seconds, bool? highlight, string eventInfo, uint? cindx, bool isSingleEvent, bool isCheckableEvent)
        {
            var vi = anyViewItemType.ViewItemType();
            if (vi.InstructorProperties == null)       
                vi.InstructorProperties = new InstructorPropertiesType();

            if (count != null)
                vi.InstructorProperties.Count = (uint)count;
            else
                vi.InstructorProperties.IsValidCount = false;

            if (critical != null)
                vi.InstructorProperties.Critical = (bool)critical;
            else
                vi.InstructorProperties.IsValidCritical = false;

            if (hideWhenTimInView_Seconds != null)
                vi.InstructorProperties.HideWhenTimeInView_Seconds = (uint)hideWhenTimInView_Seconds;
            else
                vi.InstructorProperties.IsValidHideWhenTimeInView_Seconds = false;

            if (highlight != null)
                vi.InstructorProperties.Highlight = (bool)highlight;
            else
                vi.InstructorProperties.IsValidHighlight = false;

            if (eventInfo != null)
                vi.InstructorProperties.EventInfo = eventInfo;
            else
                vi.InstructorProperties.IsValidEventInfo = false;
            if (cindx != null)
                vi.InstructorProperties.ColorIndex = cindx.Value;
            else
                vi.InstructorProperties.IsValidColorIndex = false;

            vi.InstructorProperties.ShowOnceInView = isSingleEvent;
            vi.InstructorProperties.Checkable = isCheckableEvent;
        }

        /// <summary>
        /// Clears the target first so that it holds exactly the current sub-events. A sub-event
        /// that is itself a composite gets ShowAsSimple set to true on the object InnerObject
        /// returns, before it is added.
        /// </summary>
        private void AddSelectedSubEvents(XmlObjectCollection<AnyViewItemType> xmlObjectCollection)
        {
            xmlObjectCollection.Clear();
            foreach (CategoryItem ci in SubEvents)
            {
                if (ci.AnyViewItem.IsComposite())
                    (ci.AnyViewItem.InnerObject() as CompositeViewItemType).ShowAsSimple = true;
                xmlObjectCollection.Add(ci.AnyViewItem);
            }
        }

        /// <summary>
        /// Case-insensitive linear search of a category's view items by name; returns null when
        /// nothing matches.
        /// </summary>
        private AnyViewItemType GetEventByName(CategoryType ct, string eventName)
        {
            foreach (var v in ct.CorrectViewItems())
            {
                if (v.Name().ToLowerInvariant() == eventName.ToLowerInvariant())
                    return v;
            }
            return null;
        }
        
        /// <summary>
        /// Null for a new event. PrepareEditEvent sets it, and validation, alias copying, unset
        /// ShowMainEvent, instructor properties and the returned EventEditorArgs read it.
        /// </summary>
        private CategoryItem originalCategoryItem;

        /// <summary>
        /// Loads an existing custom event into the dialog. EventName is set first, then one branch
        /// per kind sets EventChoice before its kind-specific fields, then category and behaviour
        /// flags, and EditMode last. For composite events SubEventSource should already be filled,
        /// since sub-event details are looked up there. Ids without the custom prefix, and unknown
        /// kinds, throw.
        /// </summary>
        public void PrepareEditEvent(CategoryItem customEvent, bool isSubEvent = false)
        {
            originalCategoryItem = customEvent; // save orignal for reference from subclasses

            // eventname and unsetname
            string id = customEvent.AnyViewItem.EventId(null, true); // this might be unset event id
            if (!id.StartsWith(EventPrefix))
                throw new Exception("Custom event does not start with the custom event prefix: " + EventPrefix);
            // With the custom prefix P, an id of P followed by "Pump" gives EventName "Pump". This
            // also regenerates the default unset name, which the boolean and enum branches may
            // then overwrite.
            EventName = id.Substring(EventPrefix.Length);

            // ValueEvent_Type
            if (customEvent.AnyViewItem.ValueEvent() != null)
                ValueEventAllowReportWithoutValue = customEvent.AnyViewItem.ValueEvent().AllowReportWithoutValue;

            if (customEvent.AnyViewItem.CompositeViewItem != null)
            {
                EventChoice = EventChoiceEnum.CompositeEvent;
                CompositeViewItemType compView = customEvent.AnyViewItem.CompositeViewItem;
                // The multiple-selection flag comes from the CategoryItem's CompositeType.
                // EventChoice is already CompositeEvent here, so the setter does not touch enum
                // rows.
                AllowMultipleSelected = customEvent.CompositeType == Zalrevel.ScenarioFileLib.Enumerations.CompositeTypeEnum.ALL_SELECTED;
                ShowAsSimple = customEvent.AnyViewItem.CompositeViewItem.IsValidShowAsSimple && customEvent.AnyViewItem.CompositeViewItem.ShowAsSimple;

                if (customEvent.AnyViewItem.CompositeViewItem.ViewItems != null)
                {
                    foreach (var viewitem in customEvent.AnyViewItem.CompositeViewItem.ViewItems.ViewItemCol)
                    {
                        string subitemeventId = viewitem.EventId();
                        CategoryItem subEvent = null;
                        // Takes the first source entry with the same event id, or none.
                        foreach (CategoryItem ci in SubEventSource)
                        {
                            if (ci.EventId == subitemeventId)
                            {
                                subEvent = ci;
                                break;
                            }
                        }

                        // have to create a new categoryitem for the three subtypes that only are shown in ShowAsSimple mode
                        bool isCategory = false;
                        string category = "";
                        bool showOnceInView = false;
                        bool checkable = false;
                        EventGroup group = EventGroup.Custom;

                        // The view item's own instructor properties take priority over the matched
                        // source entry; category, group and IsCategory can only come from the
                        // source entry.
                        if (viewitem.InstructorProperties(false) != null) // allowing undefined to come from custom state
                        {
                            showOnceInView = viewitem.InstructorProperties(false).ShowOnceInView;
                            checkable = viewitem.InstructorProperties(false).IsValidCheckable && viewitem.InstructorProperties(false).Checkable;
                        }
                        else if (subEvent != null)
                        {
                            showOnceInView = subEvent.ShowOnceInView;
                            checkable = subEvent.Checkable;
                        }

                        if (subEvent != null)
                        {
                            isCategory = subEvent.IsCategory;
                            category = subEvent.Category;
                            group = subEvent.Group;
                        }
                    
                        // Each entry wraps the view item read from the file, not the matched
                        // source entry.
                        SubEvents.Add(new CategoryItem(viewitem.EventId(), viewitem.Name(), isCategory, category, showOnceInView, checkable, group, viewitem, viewitem.IsComposite(), null));
                    }
                }
                if (compView.Explanation != null)
                    Explanation = compView.Explanation.PrimitiveValue;
                else
                    Explanation = "";

                PrepareMediaEvent(customEvent.AnyViewItem.CompositeViewItem);

                UpdateKeywords(compView);

            }
            else if (customEvent.AnyViewItem.BoolEvent != null)
            {
                EventChoice = EventChoiceEnum.ValueEventBoolean;
                BoolEventType boolEvent = customEvent.AnyViewItem.BoolEvent;
                if (boolEvent.UnsetEvent != null)
                {
                    string id2 = boolEvent.UnsetEvent.Id;
                    if (!id2.StartsWith(EventPrefix))
                        throw new Exception("Custom unset event does not start with the custom event prefix: " + EventPrefix);

                    // Setting the unset name through the property marks it as chosen, so later
                    // EventName edits keep it. Without an unset event the generated default
                    // remains.
                    UnsetEventName = id2.Substring(EventPrefix.Length);
                }      

                if (boolEvent.Explanation != null)
                    Explanation = customEvent.AnyViewItem.BoolEvent.Explanation.PrimitiveValue;
                else
                    Explanation = "";


                UpdateKeywords(boolEvent);
            }
            else if (customEvent.AnyViewItem.EnumEvent != null)
            {
                EventChoice = EventChoiceEnum.ValueEventEnum;
                EnumEventType enumEvent = customEvent.AnyViewItem.EnumEvent;

                // The field is written directly, so SetEnumValueSelection does not run and the
                // loaded checked states stay exactly as stored.
                allowMultipleSelected = enumEvent.AllowMultiple;
                ShowAsSimple = enumEvent.IsValidShowAsSimple && enumEvent.ShowAsSimple;

                EnumValueItems.Clear();
                foreach (EnumValueType enumValue in enumEvent.EnumValueCol)
                {
                    // Rows loaded here come from the file, so their values are not blank unless
                    // the file holds blanks.
                    EnumValueItems.Add(new EnumValue(enumValue.PrimitiveValue, enumValue.PreselectInView, AllowMultipleSelected, EnumValueSelectedChanged));
                }

                if (enumEvent.UnsetEvent != null)
                {
                    isLinkedWithUnsetEvent = true;
                    string id2 = enumEvent.UnsetEvent.Id;
                    if (!id2.StartsWith(EventPrefix))
                        throw new Exception("Custom unset event does not start with the custom event prefix: " + EventPrefix);

                    UnsetEventName = id2.Substring(EventPrefix.Length);
                }
                else
                {
                    isLinkedWithUnsetEvent = false;
                    // Assigning an empty unset name through the property also marks it as chosen,
                    // so later EventName edits do not fill it in again.
                    UnsetEventName = "";
                }


                if (enumEvent.Explanation != null)
                    Explanation = enumEvent.Explanation.PrimitiveValue;
                else
                    Explanation = "";


                PrepareMediaEvent(customEvent.AnyViewItem.EnumEvent);

                UpdateKeywords(enumEvent);
            }
            else if (customEvent.AnyViewItem.StringEvent != null)
            {
                EventChoice = EventChoiceEnum.ValueEventString;
                StringEventType stringEvent = customEvent.AnyViewItem.StringEvent;
                ShowAsSimple = stringEvent.IsValidShowAsSimple && stringEvent.ShowAsSimple;

                if (stringEvent.IsValidPreselectedValue)
                {
                    ValueEventStringPreSelected = true;
                    ValueEventStringPreselectedValue = stringEvent.PreselectedValue;
                }
                else
                {
                    ValueEventStringPreSelected = false;
                    ValueEventStringPreselectedValue = "";
                }

                if (stringEvent.Explanation != null)
                    Explanation = stringEvent.Explanation.PrimitiveValue;
                else
                    Explanation = "";

                PrepareMediaEvent(customEvent.AnyViewItem.StringEvent);

                UpdateKeywords(stringEvent);
            }
            else if (customEvent.AnyViewItem.IntEvent != null)
            {
                EventChoice = EventChoiceEnum.ValueEventInteger;
                IntEventType intEvent = customEvent.AnyViewItem.IntEvent;
                ShowAsSimple = intEvent.IsValidShowAsSimple && intEvent.ShowAsSimple;

                if (intEvent.IsValidPreselectedValue)
                {
                    ValueEventIntegerPreSelected = true;
                    ValueEventIntegerPreselectedValue = intEvent.PreselectedValue;
                }
                else
                {
                    ValueEventIntegerPreSelected = false;
                    // With no preselected value the field becomes 0, not the default of 50.
                    ValueEventIntegerPreselectedValue = 0;
                }

                Unit = intEvent.Unit;
                ValueEventIntegerRangeFromValue = intEvent.MinValue;
                ValueEventIntegerRangeToValue = intEvent.MaxValue;
                ValueEventIntegerStepSizeValue = intEvent.StepSize;

                if (intEvent.Explanation != null)
                    Explanation = intEvent.Explanation.PrimitiveValue;
                else
                    Explanation = "";

                PrepareMediaEvent(customEvent.AnyViewItem.IntEvent);

                UpdateKeywords(intEvent);
            }
            else if (customEvent.AnyViewItem.DoubleEvent != null)
            {
                EventChoice = EventChoiceEnum.ValueEventDouble;
                DoubleEventType doubleEvent = customEvent.AnyViewItem.DoubleEvent;
                ShowAsSimple = doubleEvent.IsValidShowAsSimple && doubleEvent.ShowAsSimple;

                if (doubleEvent.IsValidPreselectedValue)
                {
                    ValueEventDoublePreSelected = true;
                    ValueEventDoublePreselectedValue = doubleEvent.PreselectedValue;
                }
                else
                {
                    ValueEventDoublePreSelected = false;
                    ValueEventDoublePreselectedValue = 0;
                }

                Unit = doubleEvent.Unit;
                // The decimal places are rounded from the base-10 logarithm of the step: 0.01
                // gives 2 and so a step of 0.01, while 0.5 gives 0 and so a step of 1. The stored
                // step is never read back directly.
                ValueEventDoubleDecimalSpacesValue = (int)-Math.Round(Math.Log(doubleEvent.StepSize) / Math.Log(10));
                ValueEventDoubleRangeFromValue = doubleEvent.MinValue;
                ValueEventDoubleRangeToValue = doubleEvent.MaxValue;

                if (doubleEvent.Explanation != null)
                    Explanation = doubleEvent.Explanation.PrimitiveValue;
                else
                    Explanation = "";

                PrepareMediaEvent(customEvent.AnyViewItem.DoubleEvent);

                UpdateKeywords(doubleEvent);
            }
            else if (customEvent.AnyViewItem.event_ != null) // plain event
            {
                // Plain events load only their keywords; explanation, media and value fields keep
                // their current values.
                EventChoice = EventChoiceEnum.NormalEvent;

                IEventType ev = customEvent.AnyViewItem.event_;
               
                UpdateKeywords(ev);
            }
            else 
                throw new Exception("This viewitem type was not handled in the event library editor");

            // needs to happen after setting Eventchoice
            DefaultCategory = customEvent.Category;

            // ShowOnceInView is the inverse of IsMultipleEvent, and Checkable maps straight to
            // IsCheckableEvent.
            IsMultipleEvent = !customEvent.ShowOnceInView;
            IsCheckableEvent = customEvent.Checkable;

            // Set this last since its use may be affected by the lines above
            EditMode = true;
        }


        /// <summary>
        /// Copies only the fields marked valid; the rest keep their current values, null and 0 by
        /// default.
        /// </summary>
        private void PrepareMediaEvent(IViewItemType mediaEvent)
        {
            if (mediaEvent.IsValidMediaFileName)
                this.MediaFileName = mediaEvent.MediaFileName;
            if (mediaEvent.IsValidMediaHeight)
                this.MediaHeight = mediaEvent.MediaHeight;
            if (mediaEvent.IsValidMediaWidth)
                this.MediaWidth = mediaEvent.MediaWidth;
        }

        /// <summary>
        /// Media is written only when a file name exists, and each dimension only when it is
        /// positive, so a 0 leaves that dimension unset.
        /// </summary>
        private void GetEditedMediaEvent(IViewItemType mediaEvent)
        {
            if (this.MediaFileName != null)
            {
                mediaEvent.MediaFileName = this.MediaFileName;
                if (MediaHeight > 0)
                    mediaEvent.MediaHeight = this.MediaHeight;

                if (MediaWidth > 0)
                    mediaEvent.MediaWidth = this.MediaWidth;
            }
        }

        /// <summary>
        /// Not bound in this class; these fields carry media settings from PrepareEditEvent through
        /// to GetEditedEvent unchanged.
        /// </summary>
        private string MediaFileName;
        private uint MediaWidth;
        private uint MediaHeight;

        /// <summary>
        /// A null item keeps the current keywords. Otherwise SelectedKeywords is replaced by the
        /// item's keywords, or emptied when it has none. KeywordList is not changed here.
        /// </summary>
        private void UpdateKeywords(IViewItemType viewItem)
        {
            if (viewItem == null)
                return;

            SelectedKeywords.Clear();

            if (viewItem.Keywords != null)
            {
                foreach (string keyword in viewItem.Keywords.KeywordCol)
                {
                    SelectedKeywords.Add(new KeyWord() { Name = keyword });
                }
            }
        }
    }
}
