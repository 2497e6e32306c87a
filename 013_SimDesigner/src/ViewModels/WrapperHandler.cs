/*
 * Keeps a list of category wrappers built from an event view, with the special-events category
 * placed after the standard ones, and keeps the event view's category collection in step when
 * categories are added, moved or dropped. The WrapperRelay built in the constructor gives child
 * wrappers delegates back into this handler and its LifeCycleViewModel, and
 * RegisterSpecialEventsCallSet adds the manual-event, drop and icon delegates to it. AddEvent
 * trims and resolves an id, then puts it in the special-events category or in a standard category
 * taken from the library map or picked in a dialog. The handler subscribes to the event aggregator
 * when constructed so that library changes refresh AcceptedEventsList, and Detach tells listeners
 * and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using Caliburn.Micro;

using Zalrevel.ScenarioFileLib;

using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.ViewModels;
using Serilog;

namespace SimDesigner.ViewModels {
    public class WrapperHandler : PropertyChangedBase, IHandle<EventLibraryChangedEvent> {
        /// <summary>
        /// The argument is true only when raised from Detach and false when raised from
        /// RaiseEventViewWasChanged.
        /// </summary>
        public delegate void EventViewChanged(bool detach);
        public event EventViewChanged OnEventViewChanged;

        public Action eventViewChanged;
        /// <summary>
        /// Starts empty and is handed to child wrappers as the same instance through
        /// Relay.GetUsedEventRefCount; this class never adds entries to it.
        /// </summary>
        Dictionary<string, int> usedRefCount;
        private LifeCycleViewModel lifeCycleVM;

        public WrapperHandler(LifeCycleViewModel lifeCycleVM, EventViewType eventView, Action eventViewChanged) {
            this.lifeCycleVM = lifeCycleVM;
            this.eventView = eventView;
            this.eventViewChanged = eventViewChanged;
            this.usedRefCount = new Dictionary<string, int>();
            SetupRelay();
            // Handlers run on the thread that publishes the event; Detach must be called to drop
            // this subscription.
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
        }

        /// <summary>
        /// Rebuilt from the event library view model on every read, so HandleAsync only has to
        /// raise a property change for bindings to pick up a changed library.
        /// </summary>
        public List<EventId> AcceptedEventsList => Globals.EventLibraryViewModel.GetEventIdList();

        /// <summary>
        /// Finishes synchronously, because the only work is the change notification.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(EventLibraryChangedEvent message, System.Threading.CancellationToken cancellationToken) {
            NotifyOfPropertyChange(() => AcceptedEventsList);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void SetupRelay() {
            // GetUsedEvents reads the event view at the lifecycle's current LifecycleIndex on each
            // call, not the eventView field, so it follows index changes without rebuilding the
            // relay.
            Relay = new WrapperRelay {
                GetUsedEvents = () => DataModelHelpers.EventsInConditions(lifeCycleVM.Scenario.ScenarioFile.EventViews.EventViewCol[lifeCycleVM.LifecycleIndex], false, true).Keys,
                GetUsedEventRefCount = () => usedRefCount,
                GetRegisterEventViewChanged = (EventViewChanged arg) => RegisterEventViewChanged(arg),
                GetUnregisterEventViewChanged = (EventViewChanged arg) => UnregisterEventViewChanged(arg),
                GetTriggerEventViewChanged = (bool arg) => { RaiseEventViewWasChanged(arg); },
                GetLifeCycleViewModel = () => this.lifeCycleVM
            };
        }

        /// <summary>
        /// Copies Relay into a local, sets the delegates and writes it back. The write-back matters
        /// if WrapperRelay is a value type; in that case wrappers created earlier hold a copy
        /// without these delegates, so call this before WrapNested.
        /// </summary>
        public void RegisterSpecialEventsCallSet(Func<ICollection<SpecialEventPresentationWrapper>> getManualEvents, Func<SpecialEventPresentationWrapper, bool> addManualEvent, Func<SpecialEventPresentationWrapper, bool> deleteManualEvent, Func<SpecialEventPresentationWrapper, bool> existManualEvent, Action refreshManualEvents) {
            WrapperRelay relay = Relay;
            relay.getManualEvents = getManualEvents;
            relay.addManualEvent = addManualEvent;
            relay.deleteManualEvent = deleteManualEvent;
            relay.existManualEvent = existManualEvent;
            relay.refreshManualEvents = refreshManualEvents;
            relay.getDropCategory = DropCategory;
            relay.browseIcons = IconBrowser;
            Relay = relay;
        }

        /// <summary>
        /// Throws away any existing wrappers and rebuilds the list, with standard categories in
        /// CategoryCol order followed by the special-events category, then selects the first entry.
        /// If Categories is null, the list holds only the special category.
        /// </summary>
        public void WrapNested() {
            categoryList = new ObservableCollectionEx<CategoryPresentationWrapperBase>();
            if (eventView.Categories != null) {
                eventView.Categories.CategoryCol.Apply(c => categoryList.Add(new StandardCategoryPresentationWrapper(Relay, this, new CategoryPresentationData(this, c))));
            }
            WrapSpecialEvents();
            NotifyOfPropertyChange(() => CategoryList);
            ItemsCountChanged();
            CurrentCategory = categoryList.FirstOrDefault();
        }

        /// <summary>
        /// Returns true in every case so the method fits the relay's delegate shape; there is no
        /// failure path.
        /// </summary>
        public bool RegisterEventViewChanged(EventViewChanged handler) {
            OnEventViewChanged += handler;
            return true;
        }

        public bool UnregisterEventViewChanged(EventViewChanged handler) {
            OnEventViewChanged -= handler;
            return true;
        }

        /// <summary>
        /// Passing update as false suppresses the notification, and listeners always receive detach
        /// = false from here.
        /// </summary>
        public void RaiseEventViewWasChanged(bool update = true) {
            if (update && OnEventViewChanged != null) {
                OnEventViewChanged(false);
            }
        }

        /// <summary>
        /// Removes only the UI wrapper and leaves the event view's categories untouched; the
        /// CategoryType overload below changes the model. Returns false when the wrapper is not in
        /// the list.
        /// </summary>
        public bool DeleteCategory(StandardCategoryPresentationWrapper category) {
            if (categoryList.Contains(category)) {
                categoryList.Remove(category);
                NotifyOfPropertyChange(() => CategoryList);
                ItemsCountChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates the model first, so when DataModelHelpers.AddCategory rejects the category,
        /// neither the list nor the selection changes.
        /// </summary>
        public bool AddCategory(CategoryType category) {
            if (DataModelHelpers.AddCategory(eventView, category)) {
                StandardCategoryPresentationWrapper catWrapper = new StandardCategoryPresentationWrapper(Relay, this, new CategoryPresentationData(this, category));
                // Keeps special events last, e.g. [A, B, Special] (Count 3) gets the new wrapper
                // at index 2, giving [A, B, New, Special].
                if ((categoryList.Count > 0) && (categoryList.Last() is SpecialEventsCategoryPresentationWrapper)) {
                    categoryList.Insert(categoryList.Count - 1, catWrapper);
                } else {
                    categoryList.Add(catWrapper);
                }
                NotifyOfPropertyChange(() => CategoryList);
                ItemsCountChanged();
                CurrentCategory = catWrapper;
                return true;
            }

            return false;
        }

        public bool DeleteCategory(CategoryType category) => DataModelHelpers.DeleteCategory(eventView, category);

        /// <summary>
        /// Returns true only when the event lands in a collection; the special-events path returns
        /// its own result without invoking completeCb, and the dialog path invokes completeCb from
        /// the dialog callback.
        /// </summary>
        public bool AddEvent(string _id, ViewItemsCollectionWrapperBase.ViewItemsCollectionType eventItemsType = ViewItemsCollectionWrapperBase.ViewItemsCollectionType.CorrectTreatment, Action completeCb = null, Scenario _scenario = null) {
            void complete() {
                completeCb?.Invoke();
            }

            // _id must be non-null; an empty or whitespace-only id falls through and returns
            // false.
            string id = _id.Trim();
            if (!string.IsNullOrEmpty(id)) {
                // An id without a recognised prefix is replaced by whatever existing library id
                // DataModelHelpers resolves it to.
                if (!IdPrefix.HasValidPrefix(id)) {
                    id = DataModelHelpers.FindExistingEventId(id);
                }

                // A non-custom id that exists in the full library but is not yet accepted is added
                // to the accepted list, but only when event auto-complete is enabled in the
                // settings.
                if (!IdPrefix.IsCustomEvent(id) && !AcceptedEventsList.Any(e => e.Id == id) && Globals.EventLibraryViewModel.AllEvents.Any(e => e.EventId == id) && Globals.SettingsManager.Settings.EventAutoComplete != EventAutoCompleteEnum.None) {
                    AcceptedEventsList.Add(new EventId(new CategoryItem(id, "")));
                }

                // Any id that is neither custom nor accepted skips everything below and returns
                // false.
                if (IdPrefix.IsCustomEvent(id) || AcceptedEventsList.Any(e => e.Id == id))  //Its a custom or pre-registered event
                {
                    if (IdPrefix.IsSpecialEvent(id)) {
                        // The special category's first collection receives the event; reading
                        // SpecialEventsCategory creates that category if it is missing.
                        bool ok = SpecialEventsCategory.Collection.FirstOrDefault().AddEvent(id, _scenario);
                        if (ok) {
                            ItemsCountChanged();
                        }
                        return ok;
                    } else {
                        Dictionary<string, CategoryType> lookupEventToCategory = Globals.EventLibrary.GetEventIdToCategoryMap();
                        string categoryName = string.Empty;
                        // When the library already maps the id to a category, that category's
                        // display name is used and no dialog is shown.
                        if (lookupEventToCategory.TryGetValue(id, out var category)) //Do we have a table with original categories for the event?
                        {
                            categoryName = category.DisplayName.PrimitiveValue;
                        } else //Find (or build) a table of event to category by selecting the category
                        {
                            ChooseCategoryViewModel selectCategory = new ChooseCategoryViewModel();

                            // Removing the handler before adding it ensures cb is attached exactly
                            // once.
                            selectCategory.OnOkEvent -= cb;
                            selectCategory.OnOkEvent += cb;

                            // Runs when the dialog confirms. The callback detaches itself,
                            // registers the event as a custom library event under the chosen name
                            // inside one undo batch, reuses the last standard category if its name
                            // matches or creates one, and then adds the id to the collection whose
                            // type matches eventItemsType.
                            void cb(object s, object c) {
                                using var _ = Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.CreateBatch("AddCategory");

                                (s as ChooseCategoryViewModel).OnOkEvent -= cb;
                                string eventName = (s as ChooseCategoryViewModel).EventName;
                                // The dialog can hand back either a CategoryType or a plain
                                // string; both are trimmed, and null becomes an empty name.
                                categoryName = c != null ? (c is CategoryType ? (c as CategoryType).DisplayName.PrimitiveValue.Trim() : (c as string).Trim()) : "";
                                Globals.EventLibrary.AddNewCustomEvent(categoryName, DataModelHelpers.CreateCustomEvent(eventName));

                                //Find the new category (if just created)
                                CategoryPresentationWrapperBase cat = CategoryList.LastOrDefault(cl => !(cl is SpecialEventsCategoryPresentationWrapper));
                                if (cat == null || cat.Name != categoryName) {
                                    AddCategory(DataModelHelpers.CreateCategory(categoryName));
                                    cat = CategoryList.LastOrDefault(cl => !(cl is SpecialEventsCategoryPresentationWrapper));
                                }

                                if (cat != null && cat.Name == categoryName) {
                                    ViewItemsCollectionWrapperBase col = cat.Collection.FirstOrDefault(col => col.ViewItemsType == eventItemsType);
                                    col?.AddEvent(id);
                                }
                                complete();
                            }

                            selectCategory.EventName = id;
                            selectCategory.DisplayName = Application.WindowTitle_ChooseCategoryViewModel;

                            // cb writes to the same captured categoryName local that the following
                            // block tests.
                            Globals.WindowManager.ShowDialog(selectCategory);
                        }

                        // An empty name, for example after a cancelled dialog, leaves the view
                        // unchanged and the method returns false.
                        if (!string.IsNullOrEmpty(categoryName)) {
                            //And create the event (if cancel we do nothing)
                            CategoryPresentationWrapperBase guessedCategory = CategoryList.LastOrDefault(c => !(c is SpecialEventsCategoryPresentationWrapper)); //Find last non-special category
                            string guessedCategoryName = string.Empty;  //We have no guess on a category
                            if (guessedCategory != null) {
                                // guessedCategoryName is filled from the Name of the last standard
                                // category.
                                guessedCategory.Name.EndingInt(out guessedCategoryName);
                            }

                            if (string.IsNullOrEmpty(guessedCategoryName) || guessedCategoryName != categoryName) //No category or it is not the same as guessed create the new one
                            {
                                // Sets both variables to the validated name so that the equality
                                // check below holds for the category just created.
                                guessedCategoryName = categoryName = DataModelHelpers.ValidateCategoryName(EventView, categoryName); //The last be sure of a valid category name
                                CategoryType newCat = DataModelHelpers.CreateCategory(guessedCategoryName);
                                AddCategory(newCat);
                                // AddCategory puts the new wrapper just before special events, so
                                // it is now the last standard category.
                                guessedCategory = CategoryList.LastOrDefault(c => !(c is SpecialEventsCategoryPresentationWrapper));
                            }

                            if (guessedCategory != null && guessedCategoryName == categoryName) {
                                // With the default CorrectTreatment, this picks the category's
                                // collection of that type; if no collection has the type, nothing
                                // is added.
                                ViewItemsCollectionWrapperBase col = guessedCategory.Collection.FirstOrDefault(col => col.ViewItemsType == eventItemsType);
                                if (col != null) {
                                    if (col.AddEvent(id)) {
                                        guessedCategory.CurrentCollection = col;
                                        CurrentCategory = guessedCategory;
                                        complete();
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Makes the category that owns the selected collection current and tells every category to
        /// select it; if no category owns it, CurrentCategory becomes null and no category is told.
        /// </summary>
        public void SelectionHandler(ViewItemsCollectionWrapperBase selected) {
            CurrentCategory = categoryList.Where(cat => cat.Collection.Any(col => col == selected)).FirstOrDefault();
            if (CurrentCategory != null) {
                categoryList.Apply(c => c.Select(selected));
            }
        }

        public EventViewType EventView {
            get {
                return eventView;
            }
            // Only stores the value and notifies; the category wrappers are not rebuilt until
            // WrapNested runs again.
            set {
                if (this.eventView != value) {
                    this.eventView = value;
                    NotifyOfPropertyChange(() => EventView);
                }
            }
        }

        public WrapperRelay Relay { get; private set; }

        /// <summary>
        /// Counts every category wrapper, the special one included, plus the items in the special
        /// category's first collection. For example, 3 standard categories and a special category
        /// with 5 items give 4 + 5 = 9. Reading SpecialEventsCategory here can create the special
        /// category.
        /// </summary>
        private int GetItemsCount() {
            int specialEvents = 0;
            if (SpecialEventsCategory != null && SpecialEventsCategory.Collection != null && SpecialEventsCategory.Collection.Count > 0) {
                specialEvents = SpecialEventsCategory.Collection.First().ItemsList.Count;
            }
            return this.CategoryList.Count + specialEvents;
        }

        /// <summary>
        /// Both flags are computed on read, so this must follow any change to the categories or to
        /// the special items.
        /// </summary>
        private void ItemsCountChanged() {
            NotifyOfPropertyChange(() => HasBetween1And40Items);
            NotifyOfPropertyChange(() => HasMoreThan40Items);
        }

        /// <summary>
        /// A count of 0 makes both flags false, 40 makes this flag true, and 41 switches over to
        /// HasMoreThan40Items.
        /// </summary>
        public bool HasBetween1And40Items => GetItemsCount() is > 0 and <= 40;

        public bool HasMoreThan40Items => GetItemsCount() > 40;

        public ObservableCollectionEx<CategoryPresentationWrapperBase> CategoryList {
            get {
                // Created lazily so that bindings reading the list before WrapNested get an empty
                // list rather than null.
                if (categoryList == null) {
                    categoryList = new ObservableCollectionEx<CategoryPresentationWrapperBase>();
                }
                return categoryList;
            }
            set {
                categoryList = value;
                NotifyOfPropertyChange(() => CategoryList);
                ItemsCountChanged();
            }
        }

        public CategoryPresentationWrapperBase CurrentCategory {
            get {
                return currentCategory;
            }
            // Each category is told to select the new category's current collection; a null value
            // skips that step but still raises the notification.
            set {
                this.currentCategory = value;
                if (currentCategory != null) {
                    categoryList.Apply(c => c.Select(currentCategory.CurrentCollection));
                }
                NotifyOfPropertyChange(() => CurrentCategory);
            }
        }

        private SpecialEventsCategoryPresentationWrapper GetSpecialEventsFromCategoryList() {
            // Returns the first special-events wrapper in the list, or null when there is none.
            return CategoryList.Where(x => x is SpecialEventsCategoryPresentationWrapper).FirstOrDefault() as SpecialEventsCategoryPresentationWrapper;
        }

        public SpecialEventsCategoryPresentationWrapper SpecialEventsCategory {
            get {
                var specialCategory = GetSpecialEventsFromCategoryList();
                // Creating the special category on demand means this getter does not return null.
                if (specialCategory == null) {
                    specialCategory = WrapSpecialEvents(); //Create it no UI
                }

                return specialCategory;
            }
        }

        public SpecialEventsCategoryPresentationWrapper WrapSpecialEvents() {
            var specialCategory = GetSpecialEventsFromCategoryList();
            // Only one special-events wrapper is created; if one already exists, it is returned
            // unchanged.
            if (specialCategory == null) //Create it no UI
            {
                // The lifecycle's own event view sits at LifecycleIndex in the scenario's
                // EventViewCol.
                EventViewType lifecycle = lifeCycleVM.Scenario.ScenarioFile.EventViews.EventViewCol[lifeCycleVM.LifecycleIndex];

                if (lifecycle != null && lifecycle.Frames != null && eventView != null && lifecycle != eventView) {
                    // When this handler wraps a view other than the lifecycle's own view, it takes
                    // a clone of the lifecycle's frames rather than the same Frames instance.
                    eventView.Frames = (IExecutionElementsType)((ICloneable)lifecycle.Frames).Clone();
                }
                CategoryList.Add(new SpecialEventsCategoryPresentationWrapper(Relay, this, eventView));
            }

            // Goes back through the getter, which now finds the wrapper that was just appended.
            return SpecialEventsCategory;
        }

        /// <summary>
        /// The parameter may be an EventId or a string, and it is trimmed either way. The batch
        /// groups every change AddEvent makes into one undo step, and a new command object is built
        /// on each read.
        /// </summary>
        public ICommand AddEventCommand => new DelegateCommand((id) => {
            using (var _ = Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.CreateBatch("AddEvent")) { AddEvent(id is EventId ? (id as EventId).Id.Trim() : (id as string).Trim(), completeCb: null, _scenario: lifeCycleVM.Scenario); };
        });

        public ICommand AddFromEventLibraryCommand => new DelegateCommand((s) => AddFromEventLibrary());

        public ICommand DropCategoryCommand => new DelegateCommand((sel) => { DropCategory(sel as ListBoxEx.DropInfo); });

        /// <summary>
        /// data must contain exactly one wrapper: more than one throws NotImplementedException, and
        /// an empty sequence makes First throw. A target that is not in the list means dropping at
        /// the end.
        /// </summary>
        public bool DropCategory(StandardCategoryPresentationWrapper target, IEnumerable<StandardCategoryPresentationWrapper> data) {
            // move targetItem into collection at targetIndex

            int targetIndex = categoryList.IndexOf(target);
            if (targetIndex < 0) {
                targetIndex = categoryList.Count;
            }

            if (data.Count() > 1) {
                throw new NotImplementedException();
            }

            DropCategory(targetIndex, data.First());
            return true;
        }

        /// <summary>
        /// Drops whose payload is not a standard category wrapper are ignored.
        /// </summary>
        public virtual void DropCategory(ListBoxEx.DropInfo dropInfo) {
            if (dropInfo.Data is StandardCategoryPresentationWrapper) {
                DropCategory(dropInfo.DropIndex, dropInfo.Data as StandardCategoryPresentationWrapper);
            }
        }

        public ICommand MoveCategoryUpCommand => new DelegateCommand((sel) => { MoveCategoryUp(sel as IEnumerable<object>); });

        /// <summary>
        /// Each selected category moves one place up in both the model and the UI list; at model
        /// index 0 the new index is -1, which Math.Max clamps back to 0. Names that FindCategory
        /// cannot match are skipped.
        /// </summary>
        public virtual void MoveCategoryUp(IEnumerable<object> categorySelection) {
            if (categorySelection != null) {
                foreach (var catObj in categorySelection.Cast<CategoryPresentationWrapperBase>().ToList()) {
                    CategoryType cat = eventView.FindCategory(catObj.Name, System.StringComparison.CurrentCulture);
                    if (cat != null) {
                        int index = eventView.Categories.CategoryCol.IndexOf(cat) - 1;
                        eventView.Categories.CategoryCol.Remove(cat);
                        eventView.Categories.CategoryCol.Insert(Math.Max(index, 0), cat);
                        categoryList.MoveRelative(-1, catObj);
                        CurrentCategory = catObj;
                    }
                }
            }
        }

        public ICommand MoveCategoryDownCommand => new DelegateCommand((sel) => { MoveCategoryDown(sel as IEnumerable<object>); });

        public virtual void MoveCategoryDown(IEnumerable<object> categorySelection) {
            if (categorySelection != null) {
                // The selection is processed in reverse so that the lowest category moves first
                // and neighbouring selected items do not swap past each other.
                foreach (var catObj in categorySelection.Cast<CategoryPresentationWrapperBase>().Reverse().ToList()) {
                    CategoryType cat = eventView.FindCategory(catObj.Name, System.StringComparison.CurrentCulture);
                    if (cat != null) {
                        int index = eventView.Categories.CategoryCol.IndexOf(cat) + 1;
                        // Stops the whole loop instead of skipping, e.g. with [A, B, Special],
                        // moving B gives index 2 >= 3 - 1 with Special last, so nothing moves.
                        if (index >= (categoryList.Count - 1) && categoryList.Last() is SpecialEventsCategoryPresentationWrapper) {
                            return;    //Would be after special events
                        }

                        eventView.Categories.CategoryCol.Remove(cat);
                        // An index at or past the end of the list appends the category to the
                        // model collection instead of inserting it.
                        if (index >= categoryList.Count) {
                            eventView.Categories.CategoryCol.Add(cat);
                        } else {
                            eventView.Categories.CategoryCol.Insert(index, cat);
                        }
                        categoryList.MoveRelative(1, catObj);
                        CurrentCategory = catObj;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the model entry first and then the wrapper, e.g. dropping A at index 1 in [A, B,
        /// C, Special] turns CategoryCol [A, B, C] into [B, A, C] and the list into [B, A, C,
        /// Special].
        /// </summary>
        private void DropCategory(int index, StandardCategoryPresentationWrapper category) {
            // remove dragged item from collection
            CategoryType cat = eventView.FindCategory(category.Name, System.StringComparison.CurrentCulture);
            if (cat != null) {
                eventView.Categories.CategoryCol.Remove(cat);
                if (index > eventView.Categories.CategoryCol.Count) {
                    eventView.Categories.CategoryCol.Add(cat);
                } else {
                    eventView.Categories.CategoryCol.Insert(index, cat);
                }
            }
            categoryList.Remove(category);

            // An index that would place the wrapper after the special-events category is moved
            // back one slot.
            if (index >= categoryList.Count && categoryList.Last() is SpecialEventsCategoryPresentationWrapper) {
                --index;
            }

            if (index >= categoryList.Count) {
                CategoryList.Add(category);
            } else {
                CategoryList.Insert(index, category);
            }

            CurrentCategory = category;
        }

        /// <summary>
        /// Every id picked in the library dialog is added inside one undo batch; the ids must be
        /// strings, and AddEvent results are not checked.
        /// </summary>
        private void AddFromEventLibrary() {
            Globals.EventLibraryViewModel.ShowDialog(null, true, true,
                delegate (object s, System.Collections.ObjectModel.ObservableCollection<object> ids) {
                    using var _ = Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.CreateBatch("AddEvents");
                    foreach (string id in ids) {
                        AddEvent(id,
                        completeCb: null, 
                        _scenario: lifeCycleVM.Scenario);
                    } //Passing the scenario will force the views to be synchronized initially for the new created frame
                });
        }

        /// <summary>
        /// Shows the dialog and returns true straight away. Only when the dialog closes without
        /// cancelling is the chosen icon stream written into the Icons storage folder under its
        /// selected name, and that name passed to callback.
        /// </summary>
        private bool IconBrowser(string iconName, Func<string, bool> callback) {
            IconBrowserDialogViewModel vm = new IconBrowserDialogViewModel(iconName, "SimDesigner.Resources.Images.CategoryIcons."); //Cant do much about the name "Image" still the resource name is Images'
            vm.Closed = delegate (object sender, bool canceled) {
                if (!canceled) {
                    var stream = vm.OpenSelectedFileNameStream();
                    var destination = vm.SelectedFileName;
                    Storage.WriteFile(destination, stream, RootFolder.Icons);
                    callback(destination);
                }
            };

            Globals.WindowManager.ShowDialog(vm);
            return true;
        }

        /// <summary>
        /// Listeners receive detach = true; clearing the event afterwards makes later
        /// RaiseEventViewWasChanged calls do nothing.
        /// </summary>
        public virtual void Detach() {
            if (OnEventViewChanged != null) {
                OnEventViewChanged(true);
            }
            OnEventViewChanged = null;
            Globals.EventAggregator.Unsubscribe(this);
        }

        private EventViewType eventView;
        /// <summary>
        /// Several methods use the field directly instead of going through the lazy CategoryList
        /// getter.
        /// </summary>
        private ObservableCollectionEx<CategoryPresentationWrapperBase> categoryList;
        private CategoryPresentationWrapperBase currentCategory;
    }
}
