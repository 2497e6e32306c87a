/*
 * Backs an event-picker dialog: it turns the global event library's groups, plus events read from
 * the current scenario and from handler files, into filtered per-tab lists, merges them into one
 * all-events list and derives the id lists GetEventIdList returns. ShowDialog reloads and opens
 * the window, activation's Init clears the done flag, and OkEvent or CancelEvent sets it again,
 * writes ShowOnceInView edits back and closes, OkEvent first passing clones or ids to the caller's
 * delegate. Custom event changes go to EventLibrary, after which SaveCustomEvents refreshes the
 * lists. UndoManager.PushIgnore and PopIgnore bracket library walks and edits; NewOrEditEvent's
 * push is popped only by the editor's close handler.
 */
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using Caliburn.Micro;
using static SimDesigner.ViewModels.EventLibraryTools;
using System.Collections.ObjectModel;
using static SimDesigner.ViewModels.EventLibraryViewModel;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Receives EventLibraryChangedEvent through HandleAsync once Initialize has subscribed it to
    /// the global event aggregator. Every per-tab list is rebuilt by clearing and refilling it, so
    /// bound views keep the same collection instances.
    /// </summary>
    public class EventLibraryViewModel : ViewModelBase, IHandle<SimDesigner.ApplicationEvents.EventLibraryChangedEvent>
    {
        #region DiveDeepFunctions
        /// <summary>
        /// The body is empty, so the trace calls across the class print nothing, although their
        /// String.Format arguments are still built before the call.
        /// </summary>
        private void DebugOut(string txt)
        {
        }
        #endregion

        #region ScenarioEvents
        /// <summary>
        /// Set by ShowDialog to the window the window manager returns; DeleteEvent reads its
        /// Content to find the data grids, so DeleteEvent depends on ShowDialog having run first.
        /// </summary>
        private Window _childWindow = null;
        /// <summary>
        /// The scenario whose events were last loaded. ReloadEvents compares it with the shell's
        /// current scenario to decide whether LoadScenarioEvents must run again.
        /// </summary>
        private Scenario scenario = null;
        /// <summary>
        /// When true, UpdateAllEventsCollection puts the filtered scenario and handler events at
        /// the front of the merged all-events list. Only ReloadEvents changes it, and a change
        /// forces a refilter.
        /// </summary>
        private bool includeScenarioEvents = false;
        /// <summary>
        /// Setting this true makes the next ReloadEvents reload scenario and handler events even
        /// when the scenario is unchanged; ReloadEvents clears it afterwards.
        /// </summary>
        public bool EventUsageChanged = false;

        /// <summary>
        /// Adds one CategoryItem per event id. A new id is appended. For a known id, any entry with
        /// an empty category is swapped for one under categoryName, but only when categoryName is
        /// non-empty; in every other case the new item is dropped. Composite items then recurse
        /// into their children with an empty category. The return value is true on every path.
        /// </summary>
        private static bool AddScenarioEvent(string categoryName, AnyViewItemType item, ObservableCollection<CategoryItem> _scenarioEvents)
        {
            object obj = item.ViewItemType();
            string id = item.EventId();
            string name = item.Name();
            var ip = item.InstructorProperties();
            bool showe = false;
            // ShowOnceInView and Checkable are copied only when their IsValid flag is set;
            // otherwise both default to false.
            if (ip != null && ip.IsValidShowOnceInView) showe = ip.ShowOnceInView;
            bool checkable = false;
            if (ip != null && ip.IsValidCheckable) checkable = ip.Checkable;
            CategoryItem ci = new CategoryItem(id, name, false, categoryName, showe, checkable, EventGroup.Scenario, item, item.IsComposite(), item.Keywords());
            // Matches on the exact, case-sensitive EventId; entries without an AnyViewItem are
            // never matched. ToList takes a snapshot, so removing entries from the collection
            // below does not disturb the loop.
            var sameIdItems = _scenarioEvents.Where(w => w.AnyViewItem != null && w.AnyViewItem.EventId() == item.EventId()).Select(e => e).ToList();
            if (sameIdItems.Count() == 0)
            {
                _scenarioEvents.Add(ci);
            }
            else
            {
                // Example: a composite's child is first added with category "" through the
                // recursion, then met again directly under "Vitals"; the "" entry is removed and a
                // "Vitals" entry added. If the first entry already had a category, the second one
                // is dropped.
                if (!String.IsNullOrEmpty(categoryName))
                {
                    // we have a collection of events. Lets remove the default category, if there are other categories
                    foreach (var ev in sameIdItems)
                    {
                        if (string.IsNullOrEmpty(ev.Category))
                        {
                            _scenarioEvents.Remove(ev);
                            ci = new CategoryItem(id, name, false, categoryName, showe, checkable, EventGroup.Scenario, item, item.IsComposite());
                            _scenarioEvents.Add(ci);
                        }
                    }
                }
            }

            // Children go in with an empty category, so a child listed only inside composites
            // stays uncategorized, while one also listed on its own ends up under that category
            // whichever order the two are met in.
            if (item.IsComposite())
            {
                foreach (AnyViewItemType child in item.CompositeViewItem.ViewItems.ViewItemCol)
                {
                    AddScenarioEvent("", child, _scenarioEvents);
                }
            }
            return true;
        }

        /// <summary>
        /// This method is used to load any events marked with <CategoryName>Scenario</CategoryName>. These
        /// events can be used instead of custom events for scenario events. The events must be defined in
        /// event views in the Scenario File.
        /// </summary>
        public void LoadScenarioEvents(Scenario scenario)
        {
            // Both full collections are cleared before refilling, so old scenario and handler
            // events never survive a reload. The filtered per-tab lists are not touched here;
            // ReloadEvents refilters afterwards when needed.
            ScenarioEventsAll.Clear();
            HandlerEventsAll.Clear();

            if (scenario != null
                && scenario.ScenarioFile != null
                && scenario.ScenarioFile.EventViews != null)
            {
                // Scenario events come from the EventViews of the scenario passed in, not from the
                // shell directly; a null scenario or missing views leave scenarioEventsAll empty.
                scenario.ScenarioFile.EventViews.ForEach(AddScenarioEvent, ref scenarioEventsAll);
            }
            // Handler files are the files under the handler root, searched recursively, whose
            // suffix matches the sdh file type.
            string[] handlers = Storage.GetFileNamesRecursive(UnifiedTools.FileLocationFilter.GetSuffices(UnifiedTools.FileSuffixEnum.sdh), Storage.HandlerRoot); 
            if (handlers != null && handlers.Count() > 0)
            {
                foreach (string handlerFile in handlers)
                {
                    Stream stream = null;
                    // Each handler file is copied into the temp folder and read from there. If the
                    // copy or the read fails, that file is skipped with no message and the loop
                    // moves on.
                    if (Storage.CopyToFolder(handlerFile, RootFolder.Handler, RootFolder.Temp) &&
                        Storage.ReadFile(handlerFile, ref stream, RootFolder.Temp) == Result.Ok)
                    {
                        FileInfo fi = new FileInfo(handlerFile);
                        Scenario scene = new Scenario();
                        // The file is parsed into a fresh Scenario; only a Result.Ok load with
                        // event views adds its events to handlerEventsAll. Handler items are built
                        // by AddScenarioEvent, so they carry EventGroup.Scenario.
                        if (Scenario.LoadHandler(handlerFile, stream, ref scene) == Result.Ok)
                        {
                            if (scene.ScenarioFile != null && scene.ScenarioFile.EventViews != null)
                            {
                                scene.ScenarioFile.EventViews.ForEach(AddScenarioEvent, ref handlerEventsAll);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Data holders - ViewModel Data Holders
        // ViewModel Data Holders
        private ObservableCollection<CategoryItem> allEventsSelected = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Merged list rebuilt by UpdateAllEventsCollection from the filtered group lists;
        /// PopulateEventIdList reads it to refill the three EventId lists.
        /// </summary>
        private ObservableCollection<CategoryItem> allEvents = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Every kept event of allEvents as an EventId; specialEventIdList and standardEventIdList
        /// split the same entries by IsSpecialEvent. All three are cleared and refilled in place,
        /// never replaced.
        /// </summary>
        private List<EventId> eventIdList = new List<EventId>();
        private List<EventId> specialEventIdList = new List<EventId>();
        private List<EventId> standardEventIdList = new List<EventId>();
        /// Standard
        private ObservableCollection<CategoryItem> standardEventsSelected = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Filtered standard events shown in the Standard tab; UpdateChanges walks this list to
        /// write ShowOnceInView edits back into the library.
        /// </summary>
        private ObservableCollection<CategoryItem> standardEvents = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Moves the selected standard event to its new category in the global library when its
        /// category differs from the one recorded in OriginalStandardEventSelectedItem. Both items
        /// must be non-null. modifiedItems stays zero, so the method returns true.
        /// </summary>
        private bool EventLibraryModified()
        {
            DebugOut("Enter: EventLibraryModified();");
            int modifiedItems = 0;

            DebugOut(String.Format("==== Before: {0}", DateTime.Now.ToString("mm:ss:fff")));
            if (OriginalStandardEventSelectedItem.Category != StandardEventSelectedItem.Category)
            {
                Globals.EventLibrary.MoveEvent(EventGroup.Standard, StandardEventSelectedItem.AnyViewItem, StandardEventSelectedItem.Category);
            }

            DebugOut(String.Format("==== After: {0}", DateTime.Now.ToString("mm:ss:fff")));

            DebugOut("Exit: EventLibraryModified();");
            return (modifiedItems == 0);
        }
        /// <summary>
        /// Drug event list and its selection; both are cleared by each FilterEvents pass over the
        /// library's drug events.
        /// </summary>
        private ObservableCollection<CategoryItem> drugEventsSelected = new ObservableCollection<CategoryItem>();
        private ObservableCollection<CategoryItem> drugEvents = new ObservableCollection<CategoryItem>();

        /// Custom
        private ObservableCollection<CategoryItem> customEventsSelected = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Filtered custom events; besides the My tab, GetCustomUniqueName checks new ids against
        /// it and ExtractKeywords gathers editor keywords from it.
        /// </summary>
        private ObservableCollection<CategoryItem> customEvents = new ObservableCollection<CategoryItem>();

        /// Special
        private ObservableCollection<CategoryItem> specialEventsSelected = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Filtered special events; FilterAllEvents rebuilds it unless only scenario events are
        /// being updated.
        /// </summary>
        private ObservableCollection<CategoryItem> specialEvents = new ObservableCollection<CategoryItem>();

        /// Scenario
        private ObservableCollection<CategoryItem> scenarioEventsSelected = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// scenarioEventsAll holds everything LoadScenarioEvents read; scenarioEvents is the part
        /// that passes the current search text. The same pairing holds for the handler collections
        /// below.
        /// </summary>
        private ObservableCollection<CategoryItem> scenarioEventsAll = new ObservableCollection<CategoryItem>();
        private ObservableCollection<CategoryItem> scenarioEvents = new ObservableCollection<CategoryItem>();

        /// handler
        private ObservableCollection<CategoryItem> handlerEventsSelected = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Full list of events read from handler files; the filtered handlerEvents below is what
        /// the Handler tab and the all-events merge use.
        /// </summary>
        private ObservableCollection<CategoryItem> handlerEventsAll = new ObservableCollection<CategoryItem>();
        private ObservableCollection<CategoryItem> handlerEvents = new ObservableCollection<CategoryItem>();

        /// Autodetected
        private ObservableCollection<CategoryItem> autodetectedEventsSelected = new ObservableCollection<CategoryItem>();
        /// <summary>
        /// Filtered autodetected events. This group has its own tab but UpdateAllEventsCollection
        /// does not add it to the merged list.
        /// </summary>
        private ObservableCollection<CategoryItem> autodetectedEvents = new ObservableCollection<CategoryItem>();
        #endregion

        #region EventSelectedEventHandlers
        /// All events

        object allEventSelectedItem = null;
        /// <summary>
        /// Last standard event picked in the Standard tab; EventLibraryModified compares its
        /// category with OriginalStandardEventSelectedItem's.
        /// </summary>
        CategoryItem standardEventSelectedItem = null;
        CategoryItem OriginalStandardEventSelectedItem = null;
        private bool standardEventModified = false;
        /// <summary>
        /// Only the SelectedTabIndex setter assigns this, always to false, before notifying the
        /// read-only property.
        /// </summary>
        private bool showExportStandardEventsButton = false;
        /// <summary>
        /// Like the other item setters, this copies the picked event's name into the search text
        /// through UpdateSelectedEvents, which does not refilter the lists.
        /// </summary>
        public CategoryItem AutodetectedEventSelectedItem
        {
            get { return autodetectedEventSelectedItem; }
            set
            {
                DebugOut("AutodetectedEventSelectedItem");
                if (autodetectedEventSelectedItem == value) return;

                autodetectedEventSelectedItem = value;
                NotifyOfPropertyChange(() => AutodetectedEventSelectedItem);

                // A null selection writes an empty string, which clears the search box text shown.
                UpdateSelectedEvents(value != null ? value.Name : "");
            }
        }

        /// Standard events
        public bool StandardEventModified
        {
            get { return standardEventModified; }
            set
            {
                DebugOut("standardEventModified");
                if (standardEventModified == value) return;
                standardEventModified = value;
                NotifyOfPropertyChange(() => StandardEventModified);
            }
        }
        /// <summary>
        /// Read-only; its value changes only through the backing field in SelectedTabIndex, which
        /// raises the notification.
        /// </summary>
        public bool ShowExportStandardEventsButton
        {
            get { return showExportStandardEventsButton; }
        }
        /// Drug events
        object drugEventSelectedItem = null;

        /// Custom events
        private bool customEventSelected = false;
        /// <summary>
        /// Set by the grids of the My tab; NewOrEditEvent and DeleteEvent fall back to it when no
        /// item is selected in the All tab.
        /// </summary>
        object customEventSelectedItem = null;

        /// Special events
        object specialEventSelectedItem = null;

        /// Scenario events
        private bool scenarioEventSelected = false;
        /// <summary>
        /// Read by GetSelectedScenarioEvent when the Scenario tab is active and
        /// ScenarioEventSelected is true.
        /// </summary>
        object scenarioEventSelectedItem = null;

        /// Handler events
        private bool handlerEventSelected = false;
        /// <summary>
        /// Read by GetSelectedScenarioEvent when the Handler tab is active and HandlerEventSelected
        /// is true.
        /// </summary>
        object handlerEventSelectedItem = null;

        /// Autodetected events
        CategoryItem autodetectedEventSelectedItem = null;
        #endregion

        #region Properties
        /// Hints
        private const int minHintHeight = 0;
        /// <summary>
        /// Hint height used while multiple selection is on; AllowMultiple sets it back to 0
        /// otherwise.
        /// </summary>
        private const int maxHintHeight = 20;
        private int hintHeight = 0;

        /// Event List
        private const int minGridHeight = 410;
        /// <summary>
        /// AllowMultiple switches the grid between these heights: 410 plus a 20 hint gives 430, the
        /// same total as 430 with no hint.
        /// </summary>
        private const int maxGridHeight = 430;
        private int gridHeight = maxGridHeight;
        private bool allowMultiple = false;

        /// <summary>
        /// Compared as ints with SelectedTabIndex, so members count from AllEvents = 0 up to
        /// Handler = 7; reordering them changes which tab every check refers to.
        /// </summary>
        private enum EventsTabIndex
        {
            AllEvents = 0,
            Standard,
            Drugs,
            My,
            Special,
            AutoDetected,
            Scenario,
            Handler
        };

        /// <summary>
        /// Substring matched case-insensitively against event names and category names; an empty
        /// string matches every event, because Contains("") is true.
        /// </summary>
        private string filterText = "";
        /// <summary>
        /// True while no dialog result is pending. ShowDialog returns at once unless it is true,
        /// Init clears it on activation, and OkEvent or CancelEvent act only once before setting it
        /// again.
        /// </summary>
        private bool done = true;
        /// <summary>
        /// Time and object of the last Select click, used to turn a quick second click on the same
        /// row into OkEvent.
        /// </summary>
        private DateTime lastFrameClick = DateTime.MinValue;
        private object lastResponseId = null;
        private bool returnEventIDs;
        /// <summary>
        /// Stored tab index; the public getter reports Special instead while ShowSpecialEventsOnly
        /// is on.
        /// </summary>
        private int selectedTabIndex = (int)EventsTabIndex.AllEvents;
        private bool isEditing = false;
        private bool isEdited = false;
        private string[] eventBehaviorList = null;
        #endregion

        #region ViewModel Constructors
        /// <summary>
        /// Setup happens in Initialize, which must be called before the dialog is used.
        /// </summary>
        public EventLibraryViewModel(Globals instance)
        {
            // empty constructor
        }

        /// <summary>
        /// Default EventLibraryViewModel Constructor.
        /// </summary>
        private EventLibraryViewModel()
        {
            // empty constructor
        }

        /// <summary>
        /// Builds the per-tab lists with all=true, creates the editor view model that
        /// NewOrEditEvent reuses, then subscribes to library change events. Scenario and handler
        /// lists stay empty until ReloadEvents loads them.
        /// </summary>
        public void Initialize()
        {
            InitEventLibraryView();
            EventLibraryCreateNewEventViewModel = new EventLibraryCreateNewEventViewModel();
            // A changed library (a custom event added) reaches HandleAsync.
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
        }

        public EventLibraryCreateNewEventViewModel EventLibraryCreateNewEventViewModel { get; private set; }
        #endregion String memmbers


        #region OnActivate / OnDeactivate
        /// <summary>
        /// Each activation runs Init, giving the dialog fresh selection collections, an empty
        /// filter and done set to false.
        /// </summary>
        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            base.OnActivateAsync(cancellationToken);
            Init();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Setting done here lets the next ShowDialog run even if the window was closed without OK
        /// or Cancel. Clearing special-only mode also restores SelectedTabIndex and
        /// ShowHandlerEvents through the notifications in its setter.
        /// </summary>
        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            done = true;

            ShowSpecialEventsOnly = false;
            return base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <summary>
        /// Replaces every selection collection with a new, empty one; later FilterEvents passes
        /// clear these new instances. Clearing FilterText refilters only when text was present,
        /// since the setter ignores an unchanged value.
        /// </summary>
        public void Init()
        {
            DebugOut("Initializing EventLibrary");

            allEventsSelected = new ObservableCollection<CategoryItem>();
            standardEventsSelected = new ObservableCollection<CategoryItem>();
            drugEventsSelected = new ObservableCollection<CategoryItem>();
            customEventsSelected = new ObservableCollection<CategoryItem>();
            specialEventsSelected = new ObservableCollection<CategoryItem>();
            scenarioEventsSelected = new ObservableCollection<CategoryItem>();
            handlerEventsSelected = new ObservableCollection<CategoryItem>();
            autodetectedEventsSelected = new ObservableCollection<CategoryItem>();

            FilterText = "";
            done = false;
        }
        #endregion

        #region Events
        /// <summary>
        /// Reloads through the global instance with the default argument, so includeScenarioEvents
        /// becomes false. Example: with the dialog opened by ShowDialog (scenario events included),
        /// a library change drops scenario and handler events from the merged list and refilters.
        /// </summary>
        public Task HandleAsync(ApplicationEvents.EventLibraryChangedEvent message, CancellationToken cancellationToken)
        {
            Globals.EventLibraryViewModel.ReloadEvents();
            return Task.CompletedTask;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Passes all=true, so the library groups are listed without regard to the search text.
        /// </summary>
        private void InitEventLibraryView()
        {
            FilterAllEvents(true);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Rebuilds the three EventId lists from allEvents in its current order, so it must run
        /// after allEvents is refilled, as UpdateAllEventsCollection does.
        /// </summary>
        private void PopulateEventIdList()
        {
            eventIdList.Clear();
            specialEventIdList.Clear();
            standardEventIdList.Clear();

            foreach (var e in allEvents)
            {
                // AllEvents keeps every event; OnlyCustom and OnlyStandard keep custom or
                // non-custom events only, so any other setting value leaves all three lists empty.
                if (Globals.SettingsManager.Settings.EventAutoComplete == EventAutoCompleteEnum.AllEvents ||
                    (Globals.SettingsManager.Settings.EventAutoComplete == EventAutoCompleteEnum.OnlyCustom && e.IsCustomEvent) ||
                    (Globals.SettingsManager.Settings.EventAutoComplete == EventAutoCompleteEnum.OnlyStandard && !e.IsCustomEvent))
                {
                    // Each kept event goes into eventIdList and into exactly one of the special or
                    // standard lists, chosen by the new EventId's IsSpecialEvent.
                    EventId ei = new EventId(e);
                    eventIdList.Add(ei);

                    if (ei.IsSpecialEvent)
                        specialEventIdList.Add(ei);
                    else
                        standardEventIdList.Add(ei);
                }
            }
        }

        /// <summary>
        /// Returns the live field, not a copy, so a caller's reference sees later refills. With
        /// forceReloadEvents, ReloadEvents runs first and may also change whether scenario events
        /// are merged.
        /// </summary>
        public List<EventId> GetEventIdList(bool forceReloadEvents = false, bool includeScenarioEvents = false)
        {
            if (forceReloadEvents) ReloadEvents(includeScenarioEvents);

            return eventIdList;
        }
        public List<EventId> SpecialEventIdList
        {
            get { return specialEventIdList; }
        }

        public List<EventId> StandardEventIdList
        {
            get { return standardEventIdList; }
        }
        /// <summary>
        /// Clears the selection flags, the search text and every selected item and collection. The
        /// FilterText setter refilters only when text was present; the explicit notification
        /// refreshes the view either way. The item fields are reset without their own change
        /// notifications.
        /// </summary>
        private void UnselectAll()
        {
            #region reset state
            CustomEventSelected = false;
            ScenarioEventSelected = false;
            HandlerEventSelected = false;
            FilterText = "";
            NotifyOfPropertyChange(() => FilterText);

            autodetectedEventSelectedItem = null;
            AutodetectedEventsSelected.Clear();

            allEventSelectedItem = null;
            allEventsSelected.Clear();

            standardEventSelectedItem = null;
            standardEventsSelected.Clear();

            customEventSelectedItem = null;
            customEventsSelected.Clear();

            drugEventSelectedItem = null;
            drugEventsSelected.Clear();

            specialEventSelectedItem = null;
            specialEventsSelected.Clear();

            scenarioEventSelectedItem = null;
            scenarioEventsSelected.Clear();

            handlerEventSelectedItem = null;
            handlerEventsSelected.Clear();

            #endregion
        }
        public ObservableCollection<CategoryItem> AllEventsSelected
        {
            get { return allEventsSelected; }
        }

        public ObservableCollection<CategoryItem> AllEvents
        {
            get { return allEvents; }
        }
        /// <summary>
        /// Casts the value to CategoryItem. CustomEventSelected follows the selection only when it
        /// is cleared or is a custom event; picking a standard event after a custom one leaves
        /// CustomEventSelected true.
        /// </summary>
        public object AllEventSelectedItem
        {
            get { return allEventSelectedItem; }
            set
            {
                DebugOut("allEventSelectedItem");
                if (allEventSelectedItem == value) return;
                allEventSelectedItem = value;
                if (value == null || (value != null && (value as CategoryItem).Group == EventGroup.Custom))
                {
                    CustomEventSelected = (value != null);
                }

                if (allEventSelectedItem != null)
                {
                    DebugOut(String.Format("SelectedAllEvent ID: {0}", value is CategoryItem ? (value as CategoryItem).EventId : ""));
                }
                NotifyOfPropertyChange(() => AllEventSelectedItem);

                UpdateSelectedEvents(value != null ? (value as CategoryItem).Name : "");
            }
        }
        /// <summary>
        /// Replacing the collection only swaps the field and notifies; it does not refilter.
        /// </summary>
        public ObservableCollection<CategoryItem> StandardEventsSelected
        {
            get { return standardEventsSelected; }
            set
            {
                DebugOut("StandardEventsSelected");
                if (standardEventsSelected == value) return;
                standardEventsSelected = value;
                if (standardEventsSelected != null)
                {
                    DebugOut(String.Format("Number of StandardEvents Selected: {0}", standardEventsSelected.Count.ToString()));
                }
                NotifyOfPropertyChange(() => StandardEventsSelected);
            }
        }
        public ObservableCollection<CategoryItem> StandardEvents
        {
            get { return standardEvents; }
        }
        /// <summary>
        /// Besides storing and notifying, copies the item's name into the search text without
        /// refiltering.
        /// </summary>
        public CategoryItem StandardEventSelectedItem
        {
            get { return standardEventSelectedItem; }
            set
            {
                DebugOut("standardEventSelectedItem");
                if (standardEventSelectedItem == value) return;
                standardEventSelectedItem = value;
                NotifyOfPropertyChange(() => StandardEventSelectedItem);

                UpdateSelectedEvents(value != null ? value.Name : "");
            }
        }

        /// Drug events
        public ObservableCollection<CategoryItem> DrugEventsSelected
        {
            get { return drugEventsSelected; }
            set
            {
                DebugOut("drugEventsSelected");
                if (drugEventsSelected == value) return;
                drugEventsSelected = value;
                if (drugEventsSelected != null)
                {
                    DebugOut(String.Format("Number of Drug Events Selected: {0}", drugEventsSelected.Count.ToString()));
                }
                NotifyOfPropertyChange(() => DrugEventsSelected);
            }
        }
        public ObservableCollection<CategoryItem> DrugEvents
        {
            get { return drugEvents; }
        }
        /// <summary>
        /// Same shape as the other item setters: store, notify, then show the item's name in the
        /// search box.
        /// </summary>
        public object DrugEventSelectedItem
        {
            get { return drugEventSelectedItem; }
            set
            {
                DebugOut("drugEventSelectedItem");
                if (drugEventSelectedItem == value) return;
                drugEventSelectedItem = value;
                if (drugEventSelectedItem != null)
                {
                    DebugOut(String.Format("drugEventSelectedItem ID: {0}", value is CategoryItem ? (value as CategoryItem).EventId : ""));
                }
                NotifyOfPropertyChange(() => DrugEventSelectedItem);

                UpdateSelectedEvents(value != null ? (value as CategoryItem).Name : "");
            }
        }

        /// Custom events
        public ObservableCollection<CategoryItem> CustomEventsSelected
        {
            get { return customEventsSelected; }
            set
            {
                DebugOut("customEventsSelected");
                if (customEventsSelected == value) return;
                customEventsSelected = value;
                if (customEventsSelected != null)
                {
                    DebugOut(String.Format("Number of CustomEvents Selected: {0}", customEventsSelected.Count.ToString()));
                }
                NotifyOfPropertyChange(() => CustomEventsSelected);
            }
        }
        /// <summary>
        /// Raised or lowered by AllEventSelectedItem and CustomEventSelectedItem for custom items
        /// or a cleared selection, and reset by UnselectAll.
        /// </summary>
        public bool CustomEventSelected
        {
            get { return customEventSelected; }
            set
            {
                DebugOut("customEventSelected");
                if (customEventSelected == value) return;
                customEventSelected = value;
                DebugOut(String.Format("CustomEventSelected: {0}", customEventSelected.ToString()));
                NotifyOfPropertyChange(() => CustomEventSelected);
            }
        }

        public ObservableCollection<CategoryItem> CustomEvents
        {
            get { return customEvents; }
        }
        /// <summary>
        /// Like AllEventSelectedItem, updates CustomEventSelected only for null or custom items,
        /// then shows the name in the search box.
        /// </summary>
        public object CustomEventSelectedItem
        {
            get { return customEventSelectedItem; }
            set
            {
                DebugOut("CustomEventSelectedItem");
                if (customEventSelectedItem == value) return;
                customEventSelectedItem = value;
                if (value == null || (value != null && (value as CategoryItem).Group == EventGroup.Custom))
                {
                    CustomEventSelected = (value != null);
                }

                if (customEventSelectedItem != null)
                {
                    DebugOut(String.Format("CustomEventSelectedItem ID: {0}", value is CategoryItem ? (value as CategoryItem).EventId : ""));
                }
                NotifyOfPropertyChange(() => CustomEventSelectedItem);

                UpdateSelectedEvents(value != null ? (value as CategoryItem).Name : "");
            }
        }

        /// Special events
        public ObservableCollection<CategoryItem> SpecialEventsSelected
        {
            get { return specialEventsSelected; }
            set
            {
                DebugOut("specialEventsSelected");
                if (specialEventsSelected == value) return;
                specialEventsSelected = value;
                if (specialEventsSelected != null)
                {
                    DebugOut(String.Format("Number of SpecialEvents Selected: {0}", specialEventsSelected.Count.ToString()));
                }
                NotifyOfPropertyChange(() => SpecialEventsSelected);
            }
        }
        public ObservableCollection<CategoryItem> SpecialEvents
        {
            get { return specialEvents; }
        }
        /// <summary>
        /// Stores the special event selection, notifies, then puts the item's name in the search
        /// text.
        /// </summary>
        public object SpecialEventSelectedItem
        {
            get { return specialEventSelectedItem; }
            set
            {
                DebugOut("drugEventSelectedItem");
                if (specialEventSelectedItem == value) return;
                specialEventSelectedItem = value;
                if (specialEventSelectedItem != null)
                {
                    DebugOut(String.Format("specialEventSelectedItem ID: {0}", value is CategoryItem ? (value as CategoryItem).EventId : ""));
                }
                NotifyOfPropertyChange(() => SpecialEventSelectedItem);

                UpdateSelectedEvents(value != null ? (value as CategoryItem).Name : "");
            }
        }

        /// Scenario events
        public ObservableCollection<CategoryItem> ScenarioEventsSelected
        {
            get { return scenarioEventsSelected; }
            set
            {
                DebugOut("scenarioEventsSelected");
                if (scenarioEventsSelected == value) return;
                scenarioEventsSelected = value;
                if (scenarioEventsSelected != null)
                {
                    DebugOut(String.Format("Number of ScenarioEventsSelected: {0}", scenarioEventsSelected.Count.ToString()));
                }
                NotifyOfPropertyChange(() => ScenarioEventsSelected);
            }
        }
        /// <summary>
        /// Set by ScenarioEventSelectedItem; GetSelectedScenarioEvent requires it true on the
        /// Scenario tab.
        /// </summary>
        public bool ScenarioEventSelected
        {
            get { return scenarioEventSelected; }
            set
            {
                DebugOut("scenarioEventSelected");
                if (scenarioEventSelected == value) return;
                scenarioEventSelected = value;
                DebugOut(String.Format("ScenarioEventSelected: {0}", scenarioEventSelected.ToString()));
                NotifyOfPropertyChange(() => ScenarioEventSelected);
            }
        }
        public ObservableCollection<CategoryItem> ScenarioEventsAll
        {
            get { return scenarioEventsAll; }
        }
        public ObservableCollection<CategoryItem> ScenarioEvents
        {
            get { return scenarioEvents; }
        }
        /// <summary>
        /// Raises CanCopyToCustomEvents as well, because that property is computed from this
        /// selection.
        /// </summary>
        public object ScenarioEventSelectedItem
        {
            get { return scenarioEventSelectedItem; }
            set
            {
                DebugOut("ScenarioEventSelectedItem");
                if (scenarioEventSelectedItem == value) return;
                scenarioEventSelectedItem = value;
                if (value == null || (value != null && (value as CategoryItem).Group == EventGroup.Scenario))
                {
                    ScenarioEventSelected = (value != null);
                }

                if (scenarioEventSelectedItem != null)
                {
                    DebugOut(String.Format("ScenarioEventSelectedItem ID: {0}", value is CategoryItem ? (value as CategoryItem).EventId : ""));
                }
                NotifyOfPropertyChange(() => ScenarioEventSelectedItem);

                UpdateSelectedEvents(value != null ? (value as CategoryItem).Name : "");

                NotifyOfPropertyChange(() => CanCopyToCustomEvents);
            }
        }
        /// Scenario events for the HANDLER folder
        public ObservableCollection<CategoryItem> HandlerEventsSelected
        {
            get { return handlerEventsSelected; }
            set
            {
                DebugOut("handlerEventsSelected");
                if (handlerEventsSelected == value) return;
                handlerEventsSelected = value;
                if (handlerEventsSelected != null)
                {
                    DebugOut(String.Format("Number of HandlerEvents Selected: {0}", handlerEventsSelected.Count.ToString()));
                }
                NotifyOfPropertyChange(() => HandlerEventsSelected);
            }
        }
        /// <summary>
        /// Set by HandlerEventSelectedItem; GetSelectedScenarioEvent requires it true on the
        /// Handler tab.
        /// </summary>
        public bool HandlerEventSelected
        {
            get { return handlerEventSelected; }
            set
            {
                DebugOut("handlerEventSelected");
                if (handlerEventSelected == value) return;
                handlerEventSelected = value;
                DebugOut(String.Format("HandlerEventSelected: {0}", handlerEventSelected.ToString()));
                NotifyOfPropertyChange(() => HandlerEventSelected);
            }
        }
        public ObservableCollection<CategoryItem> HandlerEventsAll
        {
            get { return handlerEventsAll; }
        }
        public ObservableCollection<CategoryItem> HandlerEvents
        {
            get { return handlerEvents; }
        }
        /// <summary>
        /// Handler items are built by AddScenarioEvent with EventGroup.Scenario, so this Scenario
        /// test is what matches them.
        /// </summary>
        public object HandlerEventSelectedItem
        {
            get { return handlerEventSelectedItem; }
            set
            {
                DebugOut("HandlerEventSelectedItem");
                if (handlerEventSelectedItem == value) return;
                handlerEventSelectedItem = value;
                if (value == null || (value != null && (value as CategoryItem).Group == EventGroup.Scenario))
                {
                    HandlerEventSelected = (value != null);
                }

                if (handlerEventSelectedItem != null)
                {
                    DebugOut(String.Format("HandlerEventSelectedItem ID: {0}", value is CategoryItem ? (value as CategoryItem).EventId : ""));
                }
                NotifyOfPropertyChange(() => HandlerEventSelectedItem);

                UpdateSelectedEvents(value != null ? (value as CategoryItem).Name : "");

                NotifyOfPropertyChange(() => CanCopyToCustomEvents);
            }
        }

        /// <summary>
        /// Case-insensitive comparison of ids; an empty collection yields false.
        /// </summary>
        static private bool EventExists(string eventId, ObservableCollection<CategoryItem> items)
        {
            foreach (CategoryItem ci in items)
            {
                if (eventId.ToLowerInvariant() == ci.EventId.ToLowerInvariant()) return true;
            }
            return false;
        }
        /// <summary>
        /// Strips the id prefix, prepends the localized Custom word unless the name is already a
        /// custom event, then adds the custom prefix. While that id exists in items, it tries
        /// CopyName with copy numbers 0, 1, 2 and so on; the post-increment makes 0 the first
        /// number tried.
        /// </summary>
        static private string GetCustomUniqueName(string name, ObservableCollection<CategoryItem> items)
        {
            string newName = IdPrefix.RemovePrefix(name);
            if (!IdPrefix.IsCustomEvent(name)) newName = Resources.Application.EventLibraryViewModel_Custom + " " + newName;
            string customStandard = IdPrefix.CustomEvent + newName;
            string tentativeName = customStandard;
            uint copyNumber = 0;
            while (EventExists(tentativeName, items))
            {
                tentativeName = CopyName(customStandard, copyNumber++);
            }
            return tentativeName;
        }

        /// <summary>
        /// Returns the selected item of the Scenario or Handler tab, and only when that tab's flag
        /// is set and an item is held; any other tab, including the forced Special tab of
        /// special-only mode, gives null.
        /// </summary>
        private CategoryItem GetSelectedScenarioEvent()
        {
            if ((SelectedTabIndex == (int)EventsTabIndex.Scenario && ScenarioEventSelected) ||
                (SelectedTabIndex == (int)EventsTabIndex.Handler && HandlerEventSelected))
            {
                if ((SelectedTabIndex == (int)EventsTabIndex.Scenario && ScenarioEventSelectedItem != null) ||
                    (SelectedTabIndex == (int)EventsTabIndex.Handler && handlerEventSelectedItem != null))
                {
                    return ((SelectedTabIndex == (int)EventsTabIndex.Scenario) ? ScenarioEventSelectedItem : HandlerEventSelectedItem) as CategoryItem;
                }
            }
            return null;
        }
        /// <summary>
        /// Works on a clone so the scenario's own view item is not renamed, then saves the custom
        /// library and refreshes the custom and merged lists.
        /// </summary>
        public void CopyToCustomEvents()
        {
            CategoryItem selectedScenarioEvent = GetSelectedScenarioEvent();
            if (selectedScenarioEvent == null) return;
            AnyViewItemType cloneViewItem = (AnyViewItemType)(selectedScenarioEvent.AnyViewItem).Clone();
            CopyToCustomEvents(selectedScenarioEvent, cloneViewItem);
            SaveCustomEvents();
        }

        /// <summary>
        /// Gives the view item, and its unset event if present, a unique custom id, adds it to the
        /// library under the source item's category, then repeats for clones of composite children.
        /// CustomEvents is refreshed only by SaveCustomEvents after the whole recursion.
        /// </summary>
        protected void CopyToCustomEvents(CategoryItem categoryItem, AnyViewItemType viewItem)
        {
            IViewItemType vi = viewItem.ViewItemType();
            string customName = GetCustomUniqueName(vi.Id, CustomEvents);
            vi.Id = customName;
            IValueEventType ipi = viewItem.ValueEvent();
            if (ipi != null && ipi.UnsetEvent != null) ipi.UnsetEvent.Id = GetCustomUniqueName(ipi.UnsetEvent.Id, CustomEvents);
            EventLibrary.AddEvent(categoryItem.Category, viewItem, false);
            if (viewItem.CompositeViewItem != null && viewItem.CompositeViewItem.ViewItems != null && viewItem.CompositeViewItem.ViewItems.ViewItemCol != null)
            {
                foreach (AnyViewItemType childViewItemType in viewItem.CompositeViewItem.ViewItems.ViewItemCol)
                {
                    CopyToCustomEvents(categoryItem, (AnyViewItemType)childViewItemType.Clone());
                }
            }
        }
        /// <summary>
        /// Copying needs a selected scenario or handler event whose id carries neither the drug nor
        /// the special prefix.
        /// </summary>
        public bool CanCopyToCustomEvents
        {
            get
            {
                CategoryItem selectedScenarioEvent = GetSelectedScenarioEvent();
                if (selectedScenarioEvent == null) return false;
                if (IdPrefix.IsDrugEvent(selectedScenarioEvent.EventId)) return false;
                if (IdPrefix.IsSpecialEvent(selectedScenarioEvent.EventId)) return false;
                return true;
            }
        }

        /// Autodetected
        public ObservableCollection<CategoryItem> AutodetectedEventsSelected
        {
            get { return autodetectedEventsSelected; }
            set
            {
                DebugOut("AutodetectedEventsSelected");
                if (autodetectedEventsSelected == value) return;
                autodetectedEventsSelected = value;
                if (autodetectedEventsSelected != null)
                {
                    DebugOut(String.Format("Number of AutodetectedEvents Selected: {0}", autodetectedEventsSelected.Count.ToString()));
                }
                NotifyOfPropertyChange(() => AutodetectedEventsSelected);
            }
        }
        public ObservableCollection<CategoryItem> AutodetectedEvents
        {
            // The getter only traces the count before returning the field.
            get { DebugOut(String.Format("Number of Autodetected Events: {0}", autodetectedEvents.Count.ToString())); return autodetectedEvents; }
            set
            {
                DebugOut("autodetectedEvent");
                if (autodetectedEvents == value) return;
                autodetectedEvents = value;
                if (autodetectedEvents != null)
                {
                    DebugOut(String.Format("Number of Autodetected Events: {0}", autodetectedEvents.Count.ToString()));
                }
                NotifyOfPropertyChange(() => AutodetectedEvents);
            }
        }

        /// Hints
        public int HintHeight
        {
            get { return hintHeight; }
            set
            {
                if (hintHeight == value) return;
                hintHeight = value;
                DebugOut(String.Format("HintHeight: {0}", hintHeight.ToString()));
                NotifyOfPropertyChange(() => GridHeight);
            }
        }

        /// Event List
        public int GridHeight
        {
            get { return gridHeight; }
            set
            {
                if (gridHeight == value) return;
                gridHeight = value;
                DebugOut(String.Format("GridHeight: {0}", gridHeight.ToString()));

                NotifyOfPropertyChange(() => GridHeight);
            }
        }
        /// <summary>
        /// On means a 410 grid and a 20 hint, off means 430 and 0, keeping the total at 430.
        /// </summary>
        public bool AllowMultiple
        {
            get { return allowMultiple; }
            set
            {
                DebugOut("allowMultiple");
                if (allowMultiple == value) return;
                allowMultiple = value;
                if (allowMultiple)
                {
                    GridHeight = minGridHeight;
                    HintHeight = maxHintHeight;
                }
                else
                {
                    GridHeight = maxGridHeight;
                    HintHeight = 0;
                }
                DebugOut(String.Format("AllowMultiple: {0}", allowMultiple.ToString()));

                NotifyOfPropertyChange(() => AllowMultiple);
            }
        }
        /// <summary>
        /// When true, OkEvent hands the delegate event id strings instead of configured view item
        /// clones.
        /// </summary>
        public bool ReturnEventIDs
        {
            get { return returnEventIDs; }
            set
            {
                returnEventIDs = value;
            }
        }

        /// Search text
        public string FilterText
        {
            get { return filterText; }
            set
            {
                if (filterText == value) return;
                filterText = value;
                FilterAllEvents(false);
                if (filterText != null)
                {
                    DebugOut(String.Format("Text in FilterTextBox: {0}", filterText));
                }
            }
        }

        /// Tab selection
        public int SelectedTabIndex
        {
            get { return ShowSpecialEventsOnly ? (int)EventsTabIndex.Special : selectedTabIndex; }
            set
            {
                if (selectedTabIndex == value) return;
                selectedTabIndex = value;
                showExportStandardEventsButton = false;
                UnselectAll();
                DebugOut(string.Format("Tab #{0} is selected", selectedTabIndex));
                NotifyOfPropertyChange(() => SelectedTabIndex);
                NotifyOfPropertyChange(() => ShowExportStandardEventsButton);
                NotifyOfPropertyChange(() => CanCopyToCustomEvents);
            }
        }
        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                if (isEditing == value) return;
                isEditing = value;
                NotifyOfPropertyChange(() => IsEditing);
            }
        }
        public bool IsEdited
        {
            get { return isEdited; }
            set
            {
                if (isEdited == value) return;
                isEdited = value;
                NotifyOfPropertyChange(() => IsEdited);
            }
        }


        /// <summary>
        /// Built once on first read from four resource strings; EventBehaviorShort indexes it from
        /// 0 to 3.
        /// </summary>
        public string[] EventBehaviorList
        {
            get
            {
                if (eventBehaviorList == null)
                {
                    eventBehaviorList = new string[]
                    {
                        Resources.Application.EventPresentationWrapper_HideCount0
                        , Resources.Application.EventPresentationWrapper_HideClicked
                        , Resources.Application.EventPresentationWrapper_DisableClicked
                        , Resources.Application.EventPresentationWrapper_ShowCount
                    };
                }
                return eventBehaviorList;
            }
        }

        /// <summary>
        /// Returns the translated text before the first hyphen, with trailing spaces trimmed, or
        /// the whole translated string when there is no hyphen; for "A - B" the text translated is
        /// "A". An index outside 0 to 3 throws.
        /// </summary>
        public string EventBehaviorShort(int index)
        {
            string str = EventBehaviorList[index];
            if (str.Contains('-'))
            {
                return Localization.TranslateGUI(str.Split('-')[0].TrimEnd(' '));
            }
            else
            {
                return Localization.TranslateGUI(str);
            }
        }

        private bool showSpecialEventsOnly = false;
        /// <summary>
        /// The setter is private, so only ShowDialog and OnDeactivateAsync change it;
        /// SelectedTabIndex and ShowHandlerEvents are notified because both read it.
        /// </summary>
        public bool ShowSpecialEventsOnly
        {
            get { return showSpecialEventsOnly; }
            private set
            {
                showSpecialEventsOnly = value;
                NotifyOfPropertyChange(() => ShowSpecialEventsOnly);
                NotifyOfPropertyChange(() => SelectedTabIndex);
                NotifyOfPropertyChange(() => ShowHandlerEvents);
            }
        }

        /// <summary>
        /// The Handler tab is shown only outside special-only mode and when the shell is not in
        /// theme mode.
        /// </summary>
        public bool ShowHandlerEvents
        {
            get { return !ShowSpecialEventsOnly && !Globals.Shell.IsTheme; }
        }
        #endregion

        #region Startup
        public delegate void OkEventHandler(object sender, ObservableCollection<object> e);
        /// <summary>
        /// Supplied by ShowDialog and called once by OkEvent with the chosen ids or view item
        /// clones; when null, OkEvent skips straight to closing.
        /// </summary>
        public OkEventHandler OnOkEventDelegate = null;
        #endregion

        /// <summary>
        /// Does nothing while a previous dialog's result is pending (done false). Reloads with
        /// scenario events included, stores the options, and sets special-only mode before showing
        /// so the forced Special tab applies from the start.
        /// </summary>
        public void ShowDialog(Scenario scenario, bool _allowMultiple, bool _returnEventIds, OkEventHandler handler, bool _showSpecialEventsOnly = false)
        {
            if (!done) return;

            Globals.UIState.SetWaitState();
            ReloadEvents(true);
            AllowMultiple = _allowMultiple;
            ReturnEventIDs = _returnEventIds;
            OnOkEventDelegate = handler;
            ShowSpecialEventsOnly = _showSpecialEventsOnly;

            _childWindow = Globals.WindowManager.ShowDialog(this);
        }
        /// <summary>
        /// reload events
        /// </summary>
        public void ReloadEvents(bool _includeScenarioEvents = false)
        {
            UndoManager.PushIgnore();

            bool filter = false;
            bool AlwaysUpdateCustomEvents = false;
            if (!string.IsNullOrEmpty(FilterText))
            {
                // Clearing the text through the setter already runs a full FilterAllEvents pass
                // before the checks below.
                FilterText = "";
                filter = true;
            }

            if (_includeScenarioEvents != includeScenarioEvents)
            {
                includeScenarioEvents = _includeScenarioEvents;
                filter = true;
            }

            // The library's flag is consumed here, and it is the only way the scenario-only pass
            // below also rebuilds the custom list.
            if (Globals.EventLibrary.CustomEventAdded)
            {
                filter = true;
                AlwaysUpdateCustomEvents = true;
                Globals.EventLibrary.CustomEventAdded = false;
            }

            // Reloads when nothing is loaded yet, when the shell's scenario is a different one by
            // the != comparison, or when EventUsageChanged was set.
            if (scenario == null || scenario != Globals.Shell.GetScenario() || EventUsageChanged)
            {
                scenario = Globals.Shell.GetScenario();
                LoadScenarioEvents(scenario);
                if (includeScenarioEvents) filter = true;
                EventUsageChanged = false;
            }

            if (filter)
            {
                // The true second argument limits this pass to scenario and handler lists, plus
                // custom events when one was added; the standard, drug, special and autodetected
                // lists keep their last filtering.
                FilterAllEvents(true, true, AlwaysUpdateCustomEvents);
            }

            UndoManager.PopIgnore();
        }

        /// <summary>
        /// Collects each keyword once in order of first appearance; Contains compares exactly, so
        /// keywords differing only in case are both kept.
        /// </summary>
        private static void ExtractKeywords(ObservableCollection<string> keywords, ObservableCollection<CategoryItem> events)
        {
            keywords.Clear();
            foreach (CategoryItem ci in events)
            {
                IViewItemType vi = ci.AnyViewItem.ViewItemType();
                if (vi.Keywords != null)
                {
                    foreach (string keyword in vi.Keywords.KeywordCol)
                    {
                        if (!keywords.Contains(keyword)) keywords.Add(keyword);
                    }
                }
            }
        }

        /// <summary>
        /// Acts once per opening. The four calls build the view item list from the merged
        /// selections; if neither that list nor the selections have anything, the user is told to
        /// pick an item and the dialog stays open with done reset to false.
        /// </summary>
        public void OkEvent()
        {
            if (done) return;
            done = true;

            if (OnOkEventDelegate != null)
            {
                ObservableCollection<CategoryItem> tempSelected = GetSelectedCategoryItems();
                ObservableCollection<AnyViewItemType> viewItems = new ObservableCollection<AnyViewItemType>();

                ObservableCollection<AnyViewItemType> result = new ObservableCollection<AnyViewItemType>();

                // order is important
                GetSelectedViewItems(tempSelected, viewItems, Globals.EventLibrary.StandardEvents);
                // Each call appends the selected items' view items, once each and in selection
                // order, provided that library group has at least one view item in some category.
                GetSelectedViewItems(tempSelected, viewItems, Globals.EventLibrary.DrugEvents);
                GetSelectedViewItems(tempSelected, viewItems, Globals.EventLibrary.CustomEvents);
                GetSelectedViewItems(tempSelected, viewItems, Globals.EventLibrary.SpecialEvents);

                foreach (var item in viewItems)
                {
                    // Clones are made so the caller never receives the library's own view item
                    // objects.
                    result.Add((AnyViewItemType)item.Clone());
                }

                if (result.Count == 0 && tempSelected.Count == 0)
                {
                    Globals.MessageBox(Resources.Application.EventLibraryViewModel_PleaseSelectAnItem, MessageBoxButton.OK);
                    done = false;
                    return;
                }

                // In single mode only the first entry is passed on: the first selected id, or the
                // first view item after AddAnyViewItemType configures it. Selection order is
                // standard, drug, custom, special, scenario, handler, autodetected, then all.
                if (!allowMultiple)
                {
                    if (ReturnEventIDs)
                    {
                        ObservableCollection<object> tmp = new ObservableCollection<object>();
                        foreach (var item in tempSelected)
                        {
                            tmp.Add(item.EventId);
                            break;
                        }
                        OnOkEventDelegate(this, tmp);
                    }
                    else
                    {
                        ObservableCollection<object> tmp = new ObservableCollection<object>();

                        foreach (var item in result)
                        {
                            AddAnyViewItemType(ref tmp, item);
                            break;
                        }

                        OnOkEventDelegate(this, tmp);
                    }

                }
                else
                {
                    // Multiple mode passes every selected id, or every view item configured
                    // through AddAnyViewItemType.
                    ObservableCollection<object> tmp = new ObservableCollection<object>();
                    if (ReturnEventIDs)
                    {
                        foreach (var item in tempSelected)
                        {
                            tmp.Add(item.EventId);
                        }
                    }
                    else
                    {
                        foreach (var item in result)
                        {
                            AddAnyViewItemType(ref tmp, item);
                        }
                    }
                    OnOkEventDelegate(this, tmp);
                }
            }
            // Runs after the delegate, writing edited ShowOnceInView values into the library
            // before the search text is cleared and the window closes.
            UpdateChanges();
            FilterText = "";

            TryCloseAsync();
        }
        /// Clones item and sets Instructor Properties accordingly
        private void AddAnyViewItemType(ref ObservableCollection<object> src, AnyViewItemType item)
        {
            AnyViewItemType tmp = (AnyViewItemType)item.Clone();
            if (tmp.InstructorProperties() == null)
            {
                ((tmp.InnerObject() as IEventType)
                    as IViewItemType).InstructorProperties = new InstructorPropertiesType();
            }

            // set show event occurances based on the event registration behavior dropdown
            if (Globals.SettingsManager.Settings.EventRegistrationBehavior != ShowEventOccurrencesEnum.LibraryDefault)
            {
                tmp.InstructorProperties().ShowOnceInView =
                    Globals.SettingsManager.Settings.EventRegistrationBehavior == ShowEventOccurrencesEnum.Single ||
                    Globals.SettingsManager.Settings.EventRegistrationBehavior == ShowEventOccurrencesEnum.HideThis;

                tmp.InstructorProperties().Checkable =
                    Globals.SettingsManager.Settings.EventRegistrationBehavior == ShowEventOccurrencesEnum.HideThis ||
                    Globals.SettingsManager.Settings.EventRegistrationBehavior == ShowEventOccurrencesEnum.StrikeThrough;
            }
            else
            {
                InstructorPropertiesType ipt = item.InstructorProperties();
                tmp.InstructorProperties().ShowOnceInView = ipt != null && ipt.IsValidShowOnceInView ? ipt.ShowOnceInView : false;
                tmp.InstructorProperties().Checkable = ipt != null && ipt.IsValidCheckable ? ipt.Checkable : false;

            }
            src.Add(tmp);
        }

        /// <summary>
        /// Same closing steps as OkEvent without calling the delegate, so ShowOnceInView edits in
        /// the standard list are still written to the library on cancel.
        /// </summary>
        public void CancelEvent()
        {
            if (done) return;
            done = true;

            UpdateChanges();
            FilterText = "";

            TryCloseAsync();
        }
        /// <summary>
        /// Opens the create/edit dialog. The PushIgnore here is popped in
        /// EventLibraryCreateNewEventViewModel_OnClosedEvent, which also removes the subscription
        /// added below, so every opening must end by raising OnCloseEvent. Keywords come from the
        /// filtered custom list.
        /// </summary>
        void NewOrEditEvent(bool edit)
        {
            UndoManager.PushIgnore();
            ExtractKeywords(EventLibraryCreateNewEventViewModel.KeywordList, CustomEvents);
            EventLibraryCreateNewEventViewModel.PrepareNewEvent(allEvents);
            EventLibraryCreateNewEventViewModel.OnCloseEvent += EventLibraryCreateNewEventViewModel_OnClosedEvent;

            // Editing prefers the All tab's selection, then the My tab's; with neither set the
            // editor keeps the new-event preparation.
            if (edit)
            {
                if (allEventSelectedItem != null)
                    EventLibraryCreateNewEventViewModel.PrepareEditEvent(allEventSelectedItem as CategoryItem);
                else if (customEventSelectedItem != null)
                    EventLibraryCreateNewEventViewModel.PrepareEditEvent(customEventSelectedItem as CategoryItem);
            }
            // The editor opens read-only when the selected event id appears in the full scenario
            // list or in the filtered handler list.
            EventLibraryCreateNewEventViewModel.IsReadOnly =
                edit &&
                (
                    scenarioEventsAll.Any(ci =>
                        (allEventSelectedItem != null && ci.EventId == (allEventSelectedItem as CategoryItem).EventId)
                        ||
                        (customEventSelectedItem != null && ci.EventId == (customEventSelectedItem as CategoryItem).EventId)
                        ) ||
                    handlerEvents.Any(ci =>
                        (allEventSelectedItem != null && ci.EventId == (allEventSelectedItem as CategoryItem).EventId)
                        ||
                        (customEventSelectedItem != null && ci.EventId == (customEventSelectedItem as CategoryItem).EventId)
                        )
                );
            // The message only informs; the editor still opens, in read-only mode.
            if (EventLibraryCreateNewEventViewModel.IsReadOnly)
            {
                Globals.MessageBox(Resources.Application.EventLibraryViewModel_EventInUse, Localization.PatchScenarioToTheme(Resources.Application.EventLibraryCreateNewEventViewModel_EditEvent), MessageBoxButton.OK);
            }
            Globals.WindowManager.ShowDialog(EventLibraryCreateNewEventViewModel);
        }

        public void NewEvent()
        {
            NewOrEditEvent(false);
        }
        public void EditEvent()
        {
            NewOrEditEvent(true);
        }
        /// <summary>
        /// Needs the window from ShowDialog and a selected event from the All or My tab. Events
        /// with an unset partner ask first, and Cancel stops the delete. The grid position is
        /// saved, the event deleted and saved, then the position restored, with any failure of that
        /// restore ignored.
        /// </summary>
        public void DeleteEvent()
        {
            FrameworkElement myElement = (FrameworkElement)_childWindow.Content;
            DataGrid dataGridAll = (DataGrid)myElement.FindName("AllEventsGrid");
            DataGrid dataGridCustom = (DataGrid)myElement.FindName("CustomEventsGrid");


            CategoryItem si = null;

            if (allEventSelectedItem != null) si = allEventSelectedItem as CategoryItem;
            else if (customEventSelectedItem != null) si = customEventSelectedItem as CategoryItem;
            if (si.AnyViewItem.UnsetEvent() != null && Globals.MessageBox(Resources.Application.EventLibraryViewModel_DeleteBothEvents, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            // save current selected row
            int selectedIndex = -1;
            System.ComponentModel.ICollectionView view = null;
            // A position is kept only when the grid's ItemsSource is itself an ICollectionView;
            // otherwise view stays null and no row is restored.
            if (allEventSelectedItem != null && dataGridAll != null)
                view = dataGridAll.ItemsSource as System.ComponentModel.ICollectionView;
            else if (dataGridCustom != null)
                view = dataGridCustom.ItemsSource as System.ComponentModel.ICollectionView;
            if (view != null)
                selectedIndex = view.CurrentPosition;

            // SaveCustomEvents refilters the custom and merged lists right after the delete,
            // before the saved position is reapplied.
            EventLibrary.DeleteEvent(si.Category, si.AnyViewItem);
            SaveCustomEvents();

            // reset selected index

            if (view != null && selectedIndex >= 0)
            {
                try
                {
                    view.MoveCurrentToPosition(selectedIndex);
                }
                catch
                {
                    // fail success
                }
            }
        }
        /// <summary>
        /// Writes ShowOnceInView edits back, removes categories with no events, then exports the
        /// library's standard events as an XML stream to the sseb location.
        /// </summary>
        public void ExportEvents()
        {
            DebugOut("Enter: Exporting StandardEvents.xml");
            string outputString = "";

            foreach (CategoryItem item in StandardEvents)
            {
                outputString += item.Name + ";";
                outputString += item.Category + ";";
                outputString += item.ShowOnceInView ? "Single" : "Multiple;";
                outputString += item.Keywords;
                outputString += "\r\n";
            }

            // Before saving, remove unused categories
            UpdateChanges();
            Globals.EventLibrary.RemoveUnusedCategories();

            Storage.ExportEvents(UnifiedTools.FileLocationEnum.sseb, Globals.EventLibrary.StandardEvents.ToXmlStream());

            DebugOut("Exit:  Exporting StandardEvents.xml");
        }
        #region Helpers

        /// <summary>
        /// For each category and each of its view items, appends every selected item's view item
        /// not already present; vi and category play no part in the match, so the result follows
        /// tmpSelected order.
        /// </summary>
        private void GetSelectedViewItems(ObservableCollection<CategoryItem> tmpSelected, ObservableCollection<AnyViewItemType> tmp, EventViewType eventViewType)
        {
            if (eventViewType == null || eventViewType.Categories == null) return;

            foreach (CategoryType ct in eventViewType.Categories.CategoryCol)
            {
                string category = ct.DisplayName.PrimitiveValue.ToLowerInvariant();
                foreach (AnyViewItemType vi in ct.CorrectViewItems())
                {
                    foreach (CategoryItem ci in tmpSelected)
                    {
                        if (!tmp.Contains(ci.AnyViewItem)) tmp.Add(ci.AnyViewItem);
                    }
                }
            }
        }

        /// <summary>
        /// Concatenates all eight selection collections in a fixed order without removing
        /// duplicates; that order decides which entry OkEvent takes in single mode.
        /// </summary>
        private ObservableCollection<CategoryItem> GetSelectedCategoryItems()
        {
            ObservableCollection<CategoryItem> selected = new ObservableCollection<CategoryItem>();
            foreach (CategoryItem ci in standardEventsSelected) selected.Add(ci);
            foreach (CategoryItem ci in drugEventsSelected) selected.Add(ci);
            foreach (CategoryItem ci in customEventsSelected) selected.Add(ci);
            foreach (CategoryItem ci in specialEventsSelected) selected.Add(ci);
            foreach (CategoryItem ci in scenarioEventsSelected) selected.Add(ci);
            foreach (CategoryItem ci in handlerEventsSelected) selected.Add(ci);
            foreach (CategoryItem ci in autodetectedEventsSelected) selected.Add(ci);
            foreach (CategoryItem ci in allEventsSelected) selected.Add(ci);
            return selected;
        }

        /// <summary>
        /// Double-click detection: a second call with the same object, compared by reference,
        /// within three quarters of DoubleClickSpeed confirms the dialog. For a speed of 500 the
        /// window is 375 ms. A slower repeat restarts the timer; a different object becomes the new
        /// candidate.
        /// </summary>
        public void Select(object x)
        {
            DebugOut(x.ToString());
            if (lastResponseId == x)
            {
                if (lastFrameClick != DateTime.MinValue)
                {
                    // response twice -> select
                    if (DateTime.Now.Subtract(lastFrameClick).TotalMilliseconds < Constants.DoubleClickSpeed / 4 * 3)
                    {
                        DebugOut(String.Format("1 - Select({0}): lastFrameClick:{1}", x.ToString(), lastFrameClick.ToString("dd/MM/yyyy HH:mm:ss:fff")));
                        lastFrameClick = DateTime.MinValue;
                        lastResponseId = null;
                        OkEvent();
                        return;
                    }
                }
                // response once or 1/4 Fast of 4 times
                lastFrameClick = DateTime.Now;

                // moved here if 1/4 fast of 4 times
                DebugOut(String.Format("2 - Select({0}): lastFrameClick:{1}", x.ToString(), lastFrameClick.ToString("dd/MM/yyyy HH:mm:ss:fff")));
            }
            else
            {
                lastResponseId = x;
                lastFrameClick = DateTime.Now;
                DebugOut(String.Format("3 - Select({0}): lastFrameClick:{1}", x.ToString(), lastFrameClick.ToString("dd/MM/yyyy HH:mm:ss:fff")));
            }
        }
        #endregion

        #region DiveDeepFunctions


        #region OnClosed
        /// <summary>
        /// Unsubscribes itself so each opening handles its close once. On OK an edited event's
        /// original is deleted before the new one is added, then the custom list is saved and the
        /// new event selected. PopIgnore runs on every result, balancing NewOrEditEvent.
        /// </summary>
        protected void EventLibraryCreateNewEventViewModel_OnClosedEvent(object sender, MessageBoxResult result, EventEditorArgs e)
        {
            EventLibraryCreateNewEventViewModel.OnCloseEvent -= EventLibraryCreateNewEventViewModel_OnClosedEvent;

            if (result == MessageBoxResult.OK)
            {
                if (e.IsEdited) EventLibrary.DeleteEvent(e.OriginalCategoryItem.Category, e.OriginalCategoryItem.AnyViewItem);
                EventLibrary.AddEvent(e.NewCategoryName, e.NewAnyViewItemType, false);
                SaveCustomEvents();

                SelectNewlyAddedEvent(e.NewCategoryName, e.NewAnyViewItemType.Name());
            }
            UndoManager.PopIgnore();
        }

        /// <summary>
        /// Wraps the view item in a new category whose display name is a default translatable
        /// string built from categoryName.
        /// </summary>
        static private CategoryType AddNewCustomEvent(string categoryName, AnyViewItemType anyViewItemType)
        {
            //can only add custom events in assigned language
            CategoryType categoryType = new CategoryType() { DisplayName = Localization.CreateDefaultTranslatableStringType(categoryName) };
            categoryType.AddCorrectViewItem(anyViewItemType);
            return categoryType;
        }

        #endregion

        /// <summary>
        /// For each item in the filtered StandardEvents list, finds the library event by id and
        /// category, creates missing instructor properties, and writes ShowOnceInView when the
        /// library value is unset or differs. Events hidden by the search text are not visited.
        /// Exceptions are swallowed, and PopIgnore still runs after the catch.
        /// </summary>
        private void UpdateChanges()
        {
            UndoManager.PushIgnore();

            try
            {
                // Go through all standard event to see if the user has edited Showonce value

                foreach (CategoryItem item in StandardEvents)
                {
                    AnyViewItemType avit = DataModelHelpers.Library_FindEvent(Globals.EventLibrary.StandardEvents, item.EventId, item.Category, DataModelHelpers.FindArg.All);

                    if (avit != null && avit.ViewItemType().InstructorProperties == null) avit.ViewItemType().InstructorProperties = new InstructorPropertiesType();
                    if (avit != null && avit.ViewItemType().InstructorProperties != null)
                    {
                        if (!avit.ViewItemType().InstructorProperties.IsValidShowOnceInView || (avit.ViewItemType().InstructorProperties.IsValidShowOnceInView && avit.ViewItemType().InstructorProperties.ShowOnceInView != item.ShowOnceInView))
                        {
                            avit.ViewItemType().InstructorProperties.ShowOnceInView = item.ShowOnceInView;
                        }
                    }
                }
            }
            catch
            {
                DebugOut("Error updating eventlib before saving.");
            }
            UndoManager.PopIgnore();
        }

        /// <summary>
        /// Writes the field directly, so the search box shows the name without refiltering; going
        /// through FilterText would rebuild the lists and clear the selection just made.
        /// </summary>
        private void UpdateSelectedEvents(string selectedEventName)
        {
            filterText = selectedEventName;
            NotifyOfPropertyChange(() => FilterText);
        }

        /// <summary>
        /// Scenario and handler lists are always refiltered; the library groups only on a full
        /// pass, and custom events on a full pass or when AlwaysUpdateCustomEvents is set. The
        /// merged list and id lists are rebuilt last in every case.
        /// </summary>
        public void FilterAllEvents(bool all, bool UpdateScenarioEventsOnly = false, bool AlwaysUpdateCustomEvents = false)
        {
            DebugOut(String.Format("Applying filter: {0} to all events", filterText));

            FilterEvents(ScenarioEventsAll, scenarioEvents, scenarioEventsSelected, all, EventGroup.Scenario);
            FilterEvents(HandlerEventsAll, handlerEvents, handlerEventsSelected, all, EventGroup.Handler);

            if (!UpdateScenarioEventsOnly)
            {
                FilterEvents(Globals.EventLibrary.StandardEvents, standardEvents, standardEventsSelected, all, EventGroup.Standard);
                FilterEvents(Globals.EventLibrary.DrugEvents, drugEvents, drugEventsSelected, all, EventGroup.Drug);
                FilterEvents(Globals.EventLibrary.SpecialEvents, specialEvents, specialEventsSelected, all, EventGroup.Special);
                FilterEvents(Globals.EventLibrary.AutodetectedEvents, autodetectedEvents, autodetectedEventsSelected, all, EventGroup.Autodetected);
            }

            if (!UpdateScenarioEventsOnly | AlwaysUpdateCustomEvents)
            {
                FilterEvents(Globals.EventLibrary.CustomEvents, customEvents, customEventsSelected, all, EventGroup.Custom);
            }

            UpdateAllEventsCollection();
        }

        /// <summary>
        /// Overload for already-built CategoryItems: all and group are ignored and the search text
        /// always applies. The same item instances are reused. An item is skipped when a kept one
        /// has the same name, and, for items with unset events, also the same ShowMainEvent.
        /// </summary>
        private void FilterEvents(ObservableCollection<CategoryItem> source, ObservableCollection<CategoryItem> coll,
            ObservableCollection<CategoryItem> selectedColl, bool all, EventGroup group)
        {
            selectedColl.Clear();
            coll.Clear();

            if (source != null && source.Count > 0)
            {
                foreach (CategoryItem ci in source)
                {
                    // Matching is by name or category, so "card" keeps every event in a category
                    // whose name contains it, whatever the event names are.
                    if (ci.Name.ToLowerInvariant().Contains(filterText.ToLowerInvariant()) ||
                       ci.Category.ToLowerInvariant().Contains(filterText.ToLowerInvariant()))
                    {

                        CategoryItem c = null;

                        // check descendants unset=false
                        if (ci.AnyViewItem.UnsetEvent() != null)
                        {
                            c = coll.FirstOrDefault(x => x.Name == ci.Name
                                && x.AnyViewItem.UnsetEvent().ShowMainEvent == ci.AnyViewItem.UnsetEvent().ShowMainEvent);
                        }
                        else
                        {
                            c = coll.FirstOrDefault(x => x.Name == ci.Name);
                        }

                        if (c == null)
                        {
                            coll.Add(ci);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Overload that builds new CategoryItems from a library event view, tagged with group.
        /// With all true the search text is ignored. Duplicates are dropped only when a kept item
        /// has the same name and both have unset events with equal ShowMainEvent, so two same-named
        /// events without unset events are both kept.
        /// </summary>
        private void FilterEvents(
            EventViewType source,
            ObservableCollection<CategoryItem> coll,
            ObservableCollection<CategoryItem> selectedColl,
            bool all, EventGroup group)
        {
            selectedColl.Clear();
            coll.Clear();

            if (source != null && source.Categories != null)
            {
                // The paired PopIgnore is in the finally block, so the bracket is closed even when
                // a category throws.
                UndoManager.PushIgnore();
                try
                {
                    foreach (CategoryType ct in source.Categories.CategoryCol)
                    {
                        DebugOut(String.Format("    category: {0}", ct.DisplayName != null ? ct.DisplayName.PrimitiveValue : " Unknown"));
                        // Check for null
                        if (ct.ViewItemsCol != null)
                        {
                            // use helper method to merge ViewItemCol's (Legacy)
                            List<AnyViewItemType> viewItems = ct.CorrectViewItems().ToList();
                            string category = ct.DisplayName.PrimitiveValue;


                            foreach (AnyViewItemType vi in ct.CorrectViewItems())
                            {
                                string id = vi.EventId();
                                string name = vi.Name();
                                if (all ||
                                    category.ToLowerInvariant().Contains(filterText.ToLowerInvariant()) ||
                                    name.ToLowerInvariant().Contains(filterText.ToLowerInvariant()))
                                {
                                    var ip = vi.InstructorProperties();
                                    bool showe = false;
                                    if (ip != null && ip.IsValidShowOnceInView) showe = ip.ShowOnceInView;
                                    bool checkable = false;
                                    if (ip != null && ip.IsValidCheckable) checkable = ip.Checkable;

                                    // ShowOnceInView and Checkable fall back to false when the
                                    // library item has no valid values, as in AddScenarioEvent.
                                    CategoryItem ci = new CategoryItem(id, name, false, category, showe, checkable, group, vi, vi.IsComposite(), vi.Keywords());
                                    if (coll.FirstOrDefault(x => x.Name == ci.Name
                                        && x.AnyViewItem.UnsetEvent() != null && ci.AnyViewItem.UnsetEvent() != null
                                        && (x.AnyViewItem.UnsetEvent().ShowMainEvent == ci.AnyViewItem.UnsetEvent().ShowMainEvent)
                                        ) == null)
                                    {
                                        coll.Add(ci);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    UndoManager.PopIgnore();
                }
            }
        }
        /// <summary>
        /// Merges the filtered lists in the order scenario and handler (when included), standard,
        /// drug, custom, special, dropping any item the CategoryItemComparer finds already present,
        /// so earlier groups win. Autodetected events are not merged. The id lists are refreshed at
        /// the end.
        /// </summary>
        private void UpdateAllEventsCollection()
        {
            allEvents.Clear();
            if (includeScenarioEvents)
            {

                foreach (CategoryItem crov in scenarioEvents.Where(x => !allEvents.Contains(x, new Tools.CategoryItemComparer())))
                {
                    allEvents.Add(crov);
                }
                foreach (CategoryItem crov in handlerEvents.Where(x => !allEvents.Contains(x, new Tools.CategoryItemComparer())))
                {
                    allEvents.Add(crov);
                }

            }

            foreach (CategoryItem crov in standardEvents.Where(x => !allEvents.Contains(x, new Tools.CategoryItemComparer())))
            {
                allEvents.Add(crov);
            }
            foreach (CategoryItem crov in drugEvents.Where(x => !allEvents.Contains(x, new Tools.CategoryItemComparer())))
            {
                allEvents.Add(crov);
            }
            foreach (CategoryItem crov in customEvents.Where(x => !allEvents.Contains(x, new Tools.CategoryItemComparer())))
            {
                allEvents.Add(crov);
            }
            foreach (CategoryItem crov in specialEvents.Where(x => !allEvents.Contains(x, new Tools.CategoryItemComparer())))
            {
                allEvents.Add(crov);
            }

            PopulateEventIdList();
        }

        /// <summary>
        /// Switching to the My tab clears every selection and the search text first. The first
        /// custom item matching both category and name is then selected, which writes its name into
        /// the search box.
        /// </summary>
        private void SelectNewlyAddedEvent(string categoryName, string eventName)
        {
            DebugOut("Setting Custom Event Tab Active!");
            SelectedTabIndex = (int)EventsTabIndex.My;
            for (int x = 0; x < CustomEvents.Count; x++)
            {
                if (CustomEvents[x].Category == categoryName && CustomEvents[x].Name == eventName)
                {
                    CustomEventsSelected.Add(CustomEvents[x]);
                    CustomEventSelectedItem = CustomEvents[x];
                    break;
                }
            }
        }

        /// <summary>
        /// Persists the library's custom events, then rebuilds the custom list with all=true,
        /// ignoring the search text and clearing its selection, and rebuilds the merged and id
        /// lists.
        /// </summary>
        public void SaveCustomEvents()
        {
            EventLibrary.SaveCustomEvents();
            FilterEvents(Globals.EventLibrary.CustomEvents, customEvents, customEventsSelected, true, EventGroup.Custom);
            UpdateAllEventsCollection();
        }

        #endregion
    }
}
