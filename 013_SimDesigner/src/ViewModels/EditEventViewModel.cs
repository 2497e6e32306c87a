/*
 * Drives a two-tab dialog that edits one event view item. The appearance tab is backed by
 * EventAppearanceDialogViewModel, and the settings tab, which exists only for custom events, is
 * backed by EventLibraryCreateNewEventViewModel. The constructor clones the passed item so all
 * edits happen on a copy, builds both child view models, and decides which apply checkboxes to
 * offer. Switching tabs or pressing OK first writes the active tab's child view model back into
 * the clone, so each tab is rebuilt from the other's saved state. On OK the clone is pushed onto
 * matching items in the scenario's phases and, when chosen, into the custom event library.
 */
using Zalrevel.ScenarioFileLib;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace SimDesigner.ViewModels
{
    public class EditEventViewModel : DialogViewModelBase
        , IEnterKey
        , IEscapeKey
    {
        /// <summary>
        /// Backing field for AnyViewItem, the working copy that both tabs write into; assign
        /// through the property so the child view models are rebuilt.
        /// </summary>
        protected AnyViewItemType anyViewItem = null;
        /// <summary>
        /// Last tab successfully entered: 0 is appearance, 1 is settings. OnOk uses it to decide
        /// which tab still holds unsaved edits.
        /// </summary>
        int tabIndex = 0;

        public bool ApplyEventChangeToScenario { get; set; }
        public bool ApplyEventChangeToLibrary { get; set; }
        /// <summary>
        /// The item as passed in. Its event id is the key for finding the occurrences to update in
        /// the scenario and the library, so it has to keep the pre-edit id.
        /// </summary>
        protected AnyViewItemType orgViewItem = null;
        protected EventAppearanceDialogViewModel EventAppearanceDialogViewModel;
        protected EventLibraryCreateNewEventViewModel EventLibraryCreateNewEventViewModel;
        /// <summary>
        /// Passed through to the CategoryItem built in LoadSettings.
        /// </summary>
        protected bool isCompositeEvent = false;
        /// <summary>
        /// Passed to the appearance view model each time it is rebuilt.
        /// </summary>
        protected bool isSubEvent = false;

        public override string DisplayName
        {
            // Non-custom events have no settings tab, so the title is the appearance tab's name.
            get { return IsCustomEvent ? base.DisplayName : AppearanceTabName; }
            set { base.DisplayName = value; }
        }

        public string AppearanceTabName { get { return Localization.Translate("WindowTitle_EventAppearanceDialogViewModel"); } }

        public string SettingsTabName { get { return Localization.Translate("WindowTitle_EventSettings"); } }

        public EventViewType Phase { get; private set; }
        public Scenario Scenario { get; private set; }

        /// <summary>
        /// Yields both the correct and the related view items from every category of the phase; a
        /// phase without categories yields nothing.
        /// </summary>
        public static IEnumerable<AnyViewItemType> AllViewItemsInPhase(EventViewType phase)
        {
            return (phase.Categories == null ? Enumerable.Empty<CategoryType>()
                                             : phase.Categories.CategoryCol)
                    .SelectMany(cat => cat.CorrectViewItems().Concat(cat.RelatedViewItems()));
        }

        /// <summary>
        /// Collects every condition attached to the phase's frame execution elements, flattened by
        /// ConditionFacade so nested conditions count individually. Missing frames or condition
        /// lists contribute nothing.
        /// </summary>
        public static IEnumerable<AnyConditionType> AllConditionsInPhase(EventViewType phase)
        {
            if (phase.Frames == null)
            {
                return Enumerable.Empty<AnyConditionType>();
            }

            return phase.Frames
                        .ExecutionElementCol
                        .SelectMany(ee => ee.Conditions == null ? Enumerable.Empty<AnyConditionType>()
                                                                : ee.Conditions
                                                                    .ConditionCol
                                                                    .SelectMany(c => DataModels.ConditionFacade.FlattenCondition(c)));
        }

        /// <summary>
        /// Same as AllConditionsInPhase, but over the execution elements of every handler in the
        /// phase.
        /// </summary>
        public static IEnumerable<AnyConditionType> AllHandlerConditionsInPhase(EventViewType phase)
        {
            if (phase.Handlers == null)
            {
                return Enumerable.Empty<AnyConditionType>();
            }

            return phase.Handlers
                        .HandlerCol
                        .SelectMany(h => h.ExecutionElementCol
                                             .SelectMany(ee => ee.Conditions == null ? Enumerable.Empty<AnyConditionType>()
                                                                                     : ee.Conditions
                                                                                         .ConditionCol
                                                                                         .SelectMany(c => DataModels.ConditionFacade.FlattenCondition(c))));
        }

        public EditEventViewModel(Scenario scenario, EventViewType phase, AnyViewItemType anyViewItem, bool isCompositeEvent, bool isSubEvent)
            : base()
        {
            this.Scenario = scenario;
            this.Phase = phase;
            this.orgViewItem = anyViewItem;
            // Edits go to a clone; setting the property also runs LoadSource to build the child
            // view models.
            this.AnyViewItem = (AnyViewItemType)anyViewItem.Clone();
            this.isCompositeEvent = isCompositeEvent;
            this.isSubEvent = isSubEvent;
            // Offers the scenario-wide apply box only when the event id occurs more than once
            // across all phases. Both view items and simple conditions whose IdToTest names the id
            // are counted, compared case-insensitively.
            if (scenario != null && scenario.ScenarioFile != null && scenario.ScenarioFile.EventViews != null)
            {
                var eventId = this.orgViewItem.EventId();
                var phases = scenario.ScenarioFile.EventViews.EventViewCol.AsEnumerable();

                // The edited phase may not be in the scenario file's list, so it is appended to be
                // counted too.
                if (!phases.Contains(phase))
                {
                    phases = phases.Concat(Enumerable.Repeat(phase, 1));
                }
                // Running total across phases, so the loop can stop as soon as a second occurrence
                // shows up anywhere. For example, one view item in the first phase plus one
                // condition testing the id in the second gives 2 after the second phase, and the
                // box is shown.
                int ctn = 0;
                foreach (var p in phases)
                {
                    ctn = (ctn + AllViewItemsInPhase(p).Count(vi => eventId.Equals(vi.EventId(), StringComparison.CurrentCultureIgnoreCase))
                               + AllConditionsInPhase(p).Count(c => c.GetBaseInterface<ISimpleConditionType>() != null && eventId.Equals(c.GetBaseInterface<ISimpleConditionType>().IdToTest, StringComparison.CurrentCultureIgnoreCase))
                               + AllHandlerConditionsInPhase(p).Count(c => c.GetBaseInterface<ISimpleConditionType>() != null && eventId.Equals(c.GetBaseInterface<ISimpleConditionType>().IdToTest, StringComparison.CurrentCultureIgnoreCase)));
                    ShowApplyScenario = ctn > 1;
                    if (ShowApplyScenario)
                    {
                        break;
                    }
                }
            }
            // Library updates are offered only for custom events and not when the scenario is a
            // handler; a null scenario counts as not a handler.
            ShowApplyLibrary = (scenario == null || !scenario.IsHandler) && IsCustomEvent;
            ApplyEventChangeToScenario = Globals.SettingsManager.Settings.ApplyEventChangeToScenario;
            // The stored preference is honoured only for custom events, so OnOk never touches the
            // library for other events.
            ApplyEventChangeToLibrary = IsCustomEvent && Globals.SettingsManager.Settings.ApplyEventChangeToLibrary;
            // The AnyViewItem setter already ran LoadSource before isCompositeEvent and isSubEvent
            // were assigned; this second call rebuilds the child view models with the real flags.
            LoadSource();
        }



        /// <summary>
        /// Replacing the working item rebuilds both child view models, discarding any edits not yet
        /// saved from a tab.
        /// </summary>
        public AnyViewItemType AnyViewItem
        {
            get { return anyViewItem; }
            set
            {
                anyViewItem = value;
                LoadSource();
            }
        }

        public EventAppearanceDialogViewModel AppearanceVM { get { return this.EventAppearanceDialogViewModel; } }

        public EventLibraryCreateNewEventViewModel EditVM { get { return this.EventLibraryCreateNewEventViewModel; } }

        public string ApplyScenarioText
        {
            get
            {
                if (!Scenario.IsHandler)
                {
                    return Localization.Translate("EditEventViewModel_ApplyToScenario");
                }
                else
                {
                    return Localization.Translate("EditEventViewModel_ApplyToHandler");
                }
            }
        }

        public string ApplyLibraryText { get { return Localization.Translate("EditEventViewModel_ApplyToLibrary"); } }

        /// <summary>
        /// Setting the tab first saves the tab being left: entering 0 saves settings, entering 1
        /// saves appearance. If that save fails, the old index is kept and a change notification
        /// makes the bound tab control snap back. On success the target tab is rebuilt from the
        /// working item so it shows the other tab's edits. Any other value is stored without
        /// saving.
        /// </summary>
        public int TabIndex
        {
            set
            {
                if (value == 0)
                {
                    if (!SaveSettings())
                    {
                        NotifyOfPropertyChange(() => TabIndex);
                        return;
                    }
                    LoadApperance();
                }
                else if (value == 1)
                {
                    string error;
                    if (!SaveAppearance(out error))
                    {
                        NotifyOfPropertyChange(() => TabIndex);
                        return;
                    }
                    LoadSettings();
                }

                tabIndex = value;
            }
            get { return tabIndex; }
        }

        public bool IsCustomEvent
        {
            get
            {
                if (this.AnyViewItem == null)
                {
                    return false;
                }

                return IdPrefix.IsCustomEvent(this.AnyViewItem.EventId());
            }
        }

        public bool ShowApplyScenario { get; private set; }
        public bool ShowApplyLibrary { get; private set; }

        public bool ShowApplyBoxes { get { return ShowApplyLibrary || ShowApplyScenario; } }

        public bool IsShowXmlVisible { get { return false; } }

        #region Events

        /// <summary>
        /// Only the currently shown tab is validated and saved, because the other tab's edits were
        /// already written back when it was left. A failed settings save reports an empty error
        /// string, while a failed appearance save passes on its own message. Application settings
        /// are saved before any validation, so they are written even when OK is refused.
        /// </summary>
        protected override bool OnOk(out string error)
        {
            Globals.SettingsManager.Save(false);

            if (TabIndex == 0)
            {
                if (!SaveAppearance(out error))
                {
                    return false;
                }
            }
            else if (TabIndex == 1)
            {
                if (!SaveSettings())
                {
                    error = string.Empty;
                    return false;
                }
            }
            // The library is searched by the pre-edit id, since the edit may have changed it.
            var gameId = this.orgViewItem.EventId();

            // Always runs. With the flag off, only items in the edited phase get the new alias;
            // with it on, every phase's matching items receive the full edited item.
            ApplyChangesToScenario(ApplyEventChangeToScenario);
            if (ApplyEventChangeToLibrary)
            {
                ApplyChangesToLibrary(gameId);
            }

            error = null;
            return true;

        }

        #endregion

        #region Functions

        /// <summary>
        /// Appearance is built before settings; both read AnyViewItem.
        /// </summary>
        protected void LoadSource()
        {
            LoadApperance();
            LoadSettings();
        }

        protected void LoadApperance()
        {
            if (this.AnyViewItem != null)
            {
                this.EventAppearanceDialogViewModel = new EventAppearanceDialogViewModel(this.AnyViewItem, isSubEvent);
                NotifyOfPropertyChange(() => AppearanceVM);
            }
        }

        /// <summary>
        /// A missing EventAppearance counts as success; otherwise its Save validates and may return
        /// an error message. The appearance item is then handed to CopyChoiceType together with
        /// AnyViewItem, moving the edits into the working copy.
        /// </summary>
        protected bool SaveAppearance(out string error)
        {
            if (this.EventAppearanceDialogViewModel.EventAppearance != null && !this.EventAppearanceDialogViewModel.EventAppearance.Save(out error))
            {
                return false;
            }

            this.EventAppearanceDialogViewModel.AnyViewItem.CopyChoiceType(AnyViewItem);

            error = null;
            return true;
        }

        /// <summary>
        /// Only custom events get a settings view model; for other events EditVM keeps whatever it
        /// already held.
        /// </summary>
        protected void LoadSettings()
        {
            if (IsCustomEvent)
            {
                this.EventLibraryCreateNewEventViewModel = new EventLibraryCreateNewEventViewModel(orgViewItem.IsComposite());
                this.EventLibraryCreateNewEventViewModel.IsDialog = false;

                // Every keyword used by any custom library event is offered as a choice.
                var keywords = Globals.EventLibraryViewModel.CustomEvents.Where(ci => ci.AnyViewItem.ViewItemType().Keywords != null)
                                                                         .SelectMany(i => i.AnyViewItem.ViewItemType().Keywords.KeywordCol.AsEnumerable());
                foreach (var keyword in keywords)
                {
                    this.EventLibraryCreateNewEventViewModel.AddKeyword(keyword);
                }

                EventLibraryCreateNewEventViewModel.PrepareNewEvent(Globals.EventLibraryViewModel.AllEvents);

                // The category name shown in settings comes from the first category holding the
                // event. It is searched for in the custom library first, then the edited phase,
                // then all scenario phases. Ids are compared with ==, so case matters here, unlike
                // in the constructor.
                CategoryType category = null;
                if (Globals.EventLibrary.CustomEvents != null && Globals.EventLibrary.CustomEvents.Categories != null)
                {
                    category = Globals.EventLibrary.CustomEvents.Categories.CategoryCol.FirstOrDefault(c => c.CorrectViewItems().Any(cv => cv.EventId() == this.AnyViewItem.EventId()) || c.RelatedViewItems().Any(rv => rv.EventId() == this.AnyViewItem.EventId()));
                }
                if (category == null && Phase.Categories != null)
                {
                    category = Phase.Categories.CategoryCol.FirstOrDefault(c => c.CorrectViewItems().Any(cv => cv.EventId() == this.AnyViewItem.EventId()) || c.RelatedViewItems().Any(rv => rv.EventId() == this.AnyViewItem.EventId()));
                }
                if (category == null)
                {
                    category = Scenario.ScenarioFile.EventViews.EventViewCol.SelectMany(p => p.Categories == null ? Enumerable.Empty<CategoryType>()
                                                                                                                 : p.Categories.CategoryCol.AsEnumerable())
                                                                            .FirstOrDefault(c => c.CorrectViewItems().Any(cv => cv.EventId() == this.AnyViewItem.EventId()) || c.RelatedViewItems().Any(rv => rv.EventId() == this.AnyViewItem.EventId()));
                }

                // ShowOnceInView and Checkable fall back to false when the instructor properties
                // mark them invalid, and a missing category gives an empty category name.
                var categoryItem = new CategoryItem(this.AnyViewItem.EventId(),
                                                    this.AnyViewItem.Name(),
                                                    false,
                                                    category != null ? category.DisplayName.PrimitiveValue : string.Empty,
                                                    this.AnyViewItem.InstructorProperties(true).IsValidShowOnceInView ? this.AnyViewItem.InstructorProperties().ShowOnceInView : false,
                                                    this.AnyViewItem.InstructorProperties(true).IsValidCheckable ? this.AnyViewItem.InstructorProperties().Checkable : false,
                                                    EventGroup.Custom,
                                                    AnyViewItem,
                                                    this.isCompositeEvent);
                EventLibraryCreateNewEventViewModel.PrepareEditEvent(categoryItem, false);

                NotifyOfPropertyChange(() => EditVM);
            }
        }

        /// <summary>
        /// Non-custom events have no settings to save and always succeed. A null edited event from
        /// the settings view model makes the save fail, which keeps the dialog on the current tab
        /// or refuses OK.
        /// </summary>
        protected bool SaveSettings()
        {
            if (IsCustomEvent)
            {
                var result = EventLibraryCreateNewEventViewModel.GetEditedEvent();
                if (result == null)
                {
                    return false;
                }

                result.NewAnyViewItemType.CopyChoiceType(AnyViewItem);
            }

            return true;
        }

        /// <summary>
        /// Writes the working item's changes onto scenario items that share the original event id,
        /// compared case-sensitively. When all is false, only the edited phase is touched and only
        /// the alias is copied, with a change notification fired when the alias differs. When all
        /// is true, every phase's matching items receive the whole item. index is the phase's
        /// position in the list, including an appended phase, and is passed to the shell's
        /// SetAlias.
        /// </summary>
        protected void ApplyChangesToScenario(bool all)
        {
            if (Scenario != null && Scenario.ScenarioFile != null && Scenario.ScenarioFile.EventViews != null)
            {
                var phases = Scenario.ScenarioFile.EventViews.EventViewCol.AsEnumerable();

                if (!phases.Contains(Phase))
                {
                    phases = phases.Concat(Enumerable.Repeat(Phase, 1));
                }
                var orgEventID = this.orgViewItem.EventId();
                var eventID = this.AnyViewItem.EventId();
                int index = 0;

                foreach (var p in phases)
                {
                    if (all || p == this.Phase)
                    {


                        foreach (var vi in AllViewItemsInPhase(p)
                            .Where(vi => orgEventID.Equals(vi.EventId())))
                        {
                            // Drug events are updated only where their routes match the edited
                            // item.
                            if (!vi.IsDrugEvent() || vi.HasSameRoutes(this.AnyViewItem))
                            {
                                bool changed = vi.Alias() != this.AnyViewItem.Alias();
                                vi.SetAlias(this.AnyViewItem.Alias());

                                if (all)
                                {
                                    this.AnyViewItem.CopyChoiceType(vi);
                                }
                                else if (changed)
                                {
                                    vi.ForceChangeNotification();
                                }

                                Globals.Shell.GetScenario().SetAlias(vi, index, this.AnyViewItem.Alias(), all);
                            }
                        }
                    }
                    // A changed id is published once per phase whose EventView has a lifecycle in
                    // the scenario view model, carrying the old id, the new id and that
                    // lifecycle's index.
                    if (all)
                    {
                        if (eventID != orgEventID)
                        {
                            var lifeCycle = Globals.Shell.ScenarioViewModel.LifeCycleCol.Lifecycles.FirstOrDefault(ph => ph.EventView == p);
                            if (lifeCycle != null)
                            {
                                var args = new EventRenamed(orgEventID, eventID, lifeCycle.LifecycleIndex);
                                Globals.EventAggregator.PublishAsync(args, f => f.Invoke());
                            }
                        }
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Moves the edited event within the custom library. The original entry is matched
        /// case-insensitively among correct view items only and deleted, and its category is
        /// dropped if left empty. A clone of the working item is then added to the category named
        /// in settings, which is created if no existing name matches case-insensitively. If no
        /// entry matches, nothing moves, but the custom events are still saved.
        /// </summary>
        protected void ApplyChangesToLibrary(string orgEventId)
        {
            var eventViewType = Globals.EventLibrary.CustomEvents;
            if (eventViewType != null && eventViewType.Categories != null && EventLibraryCreateNewEventViewModel != null)
            {
                AnyViewItemType orgVI = null;
                // The lambda records the matching item as a side effect. Because FirstOrDefault
                // stops at the first hit, orgVI belongs to the returned category, or is null when
                // none matched.
                var category = eventViewType.Categories.CategoryCol.FirstOrDefault(cat =>
                {
                    orgVI = cat.CorrectViewItems().FirstOrDefault(cv => cv.EventId().Equals(orgEventId, StringComparison.CurrentCultureIgnoreCase));
                    return orgVI != null;
                });

                if (orgVI != null && category.DeleteCorrectViewItem(orgVI))
                {
                    if (category.IsEmpty())
                    {
                        eventViewType.Categories.CategoryCol.Remove(category);
                    }

                    var newCategoryName = EventLibraryCreateNewEventViewModel.GetEditedEvent().NewCategoryName;

                    var newCategory = eventViewType.Categories.CategoryCol.FirstOrDefault(cat => cat.DisplayName.PrimitiveValue.Equals(newCategoryName, StringComparison.CurrentCultureIgnoreCase));
                    if (newCategory == null)
                    {
                        newCategory = new CategoryType() { DisplayName = Localization.CreateDefaultTranslatableStringType(newCategoryName) };
                        eventViewType.Categories.CategoryCol.Add(newCategory);
                    }
                    // A clone is stored rather than the working item itself.
                    newCategory.AddCorrectViewItem((AnyViewItemType)this.AnyViewItem.Clone());
                }

                Globals.EventLibraryViewModel.SaveCustomEvents();

            }
        }

        #endregion

        /// <summary>
        /// Enter acts as the OK button and Escape as Cancel.
        /// </summary>
        public void OnEnterKey()
        {
            Ok();
        }

        public void OnEscapeKey()
        {
            Cancel();
        }
    }
}
