/*
 * Wraps one scenario condition model (AnyConditionType) for the designer UI, keeping a
 * ConditionRow editor, cached responses, a custom description and a next-element id in step with
 * that model. Data comes in through SetRootCondition, which stores or copies a condition into the
 * held model and calls Wrap. Wrap pushes the model into the row and reads the responses,
 * description and next id back out. CopyFromWrapper runs the other way, rebuilding the model from
 * the row and writing those cached values back. Edit and EditAdvancedCondition sync the model and
 * open a dialog, then vm_Closed publishes ConditionChanged; drops, comments and event renames
 * reuse the same sync paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// The lifecycle it works in comes from the frame's selected lifecycle when there is one,
    /// otherwise from the lifecycle id given at construction.
    /// </summary>
    public class ConditionViewModel :
        ViewModelBase,
        SimDesigner.Toolbar.IEdit,
        IEditViewable,
        IEditable,
        IConditionContainer,
        IHandle<EventRenamed>
    {
        /// <summary>
        /// Read by IsValid, which validates this scope and reports its result; the same scope is
        /// exposed through ValidationScope.
        /// </summary>
        private readonly ValidationScope validationScope = new ValidationScope();
        /// <summary>
        /// Root condition model. After the first SetRootCondition the reference is not reassigned;
        /// later updates copy their content into this same object.
        /// </summary>
        protected AnyConditionType anyCondition;
        private bool hasAdvancedCondition = false;
        private bool isHovering = false;
        private bool isEditing = false;
        /// <summary>
        /// Set by the constructor and by EditAdvancedCondition, and overwritten whenever
        /// HasAdvancedCondition changes.
        /// </summary>
        private bool isAdvancedCondition = false;
        /// <summary>
        /// Edit and EditAdvancedCondition set this to true while their dialog is open, and
        /// vm_Closed sets it to false on both OK and cancel; ShowAdvancedConditionButton is its
        /// inverse.
        /// </summary>
        private bool canChangeConditionType = true;
        /// <summary>
        /// Cached responses of the root condition: Wrap picks them up from the model and
        /// CopyFromWrapper writes them back, so a set created by EditComment reaches the model only
        /// at the next CopyFromWrapper.
        /// </summary>
        private ResponsesType responses;
        private bool isSelected = false;
        /// <summary>
        /// Storage id of the execution element that follows this condition; Wrap reloads it from
        /// the model, while CopyFromWrapper, ChangeNextId and vm_Closed write it back.
        /// </summary>
        private uint nextId;
        private FrameViewModel frame;
        private ConditionRow conditionRow;
        private bool isEventAssigned;
        private string description;
        /// <summary>
        /// Returned by Lifecycle when there is no frame or no selected lifecycle; the constructor
        /// replaces the -1 default with its argument.
        /// </summary>
        private int NonFramedLifeCycle = -1;
        private bool isOkEnabled;

        public bool IsWithinFrame { get; private set; }

        public bool HasAdvancedCondition
        {
            get
            {
                return this.hasAdvancedCondition;
            }
            set
            {
                // An equal value returns early without notifications; a change is also copied into
                // IsAdvancedCondition before OnChanged notifies bindings about both.
                if (value == this.hasAdvancedCondition)
                {
                    return;
                }

                this.hasAdvancedCondition = value;
                this.IsAdvancedCondition = this.hasAdvancedCondition;

                this.OnChanged();
            }
        }
        public bool IsHovering
        {
            get
            {
                return isHovering;
            }
            set
            {
                isHovering = value;
                NotifyOfPropertyChange(() => IsHovering);
            }
        }
        public bool IsAdvancedCondition
        {
            get
            {
                return isAdvancedCondition;
            }
            // The private setter raises no notification; OnChanged is what tells bindings the
            // value changed.
            private set
            {
                isAdvancedCondition = value;
            }
        }

        public bool IsAutomaticResponseCondition
        {
            // True when there is no frame (including after WasRemoved), when the frame is an
            // AutomaticResponseViewModel, or when it has no selected lifecycle; DropEvent then
            // skips the event-view category lookup.
            get { return frame == null || frame is AutomaticResponseViewModel || frame.SelectedLifecycle == null; }
        }

        public bool ShowAsAdvancedCondition
        {
            get
            {
                return this.HasAdvancedCondition;
            }
        }

        public bool ShowAdvancedConditionButton
        {
            get
            {
                // Visible only once the type can no longer be changed, that is after an edit
                // dialog has closed or when constructed with canChangeConditionType false.
                return !this.canChangeConditionType;
            }
        }

        public bool CanChangeConditionType
        {
            get
            {
                return this.canChangeConditionType;
            }
        }

        public ValidationScope ValidationScope
        {
            get
            {
                return this.validationScope;
            }
        }

        public bool HasLogComment
        {
            get
            {
                // ClearComment and the comment dialog set CommentResponses to null when they empty
                // it, which reads here as no comment.
                if (responses == null || responses.CommentResponses == null)
                {
                    return false;
                }

                return (responses.CommentResponses.CommentResponseCol.Count > 0);
            }
        }

        public void ClearComment()
        {
            // Clears the collection and also nulls its container, so HasLogComment returns false
            // and Comment null; with no container nothing happens and nothing is notified.
            if (responses != null && responses.CommentResponses != null)
            {
                responses.CommentResponses.CommentResponseCol.Clear();
                responses.CommentResponses = null;
                NotifyOfPropertyChange(() => Comment);
                NotifyOfPropertyChange(() => HasLogComment);
            }
        }

        public void EditComment()
        {
            // Created here so the dialog always has a response set to edit.
            if (responses == null)
            {
                responses = new ResponsesType();
            }

            var vm = new CommentDialogViewModel(Scenario);
            // Stays -1 when there is no existing comment; 0 points the dialog at the first
            // comment, the only one Comment and HasLogComment read.
            var responseIndex = -1;
            if (this.responses.CommentResponses != null && this.responses.CommentResponses.CommentResponseCol.Count > 0)
            {
                responseIndex = 0;
            }

            vm.SetResponses(this.responses, responseIndex);

            // An empty comment is prefilled from the descriptions: CustomDescription "Start" with
            // FullDescription "Valve opened" gives "Start - Valve opened", and without a custom
            // description only the full text is used.
            if (String.IsNullOrEmpty(vm.Response.Comment))
            {
                vm.Response.Comment = (this.CustomDescription != null ? this.CustomDescription + " - " : "") + this.FullDescription;
            }

            vm.Closed = (sender, canceled) =>
            {
                // A canceled dialog changes nothing here; on OK a first comment whose text is
                // blank or whitespace is removed along with its container, so no empty comment is
                // kept.
                if (!canceled)
                {
                    // Remove Comment Response if no comment exists
                    if (this.responses.CommentResponses != null && this.responses.CommentResponses.CommentResponseCol.Count > 0)
                    {
                        TranslatableStringType comment = this.responses.CommentResponses.CommentResponseCol[0].Comment;
                        if (comment != null && string.IsNullOrWhiteSpace(comment.PrimitiveValue))
                        {
                            this.responses.CommentResponses.CommentResponseCol.Clear();
                            this.responses.CommentResponses = null;
                        }
                    }

                    NotifyOfPropertyChange(() => Comment);
                    NotifyOfPropertyChange(() => HasLogComment);
                }
            };

            // Closed is assigned before the dialog is shown, so the handler is in place when it
            // closes.
            Globals.WindowManager.ShowDialog(vm);
        }

        public bool IsShowXmlVisible => false;
        /// <summary>
        /// Text of the first comment response only, or null when there is none.
        /// </summary>
        public string Comment => responses != null && responses.CommentResponses != null && responses.CommentResponses.CommentResponseCol.Count > 0 ?
                                        responses.CommentResponses.CommentResponseCol[0].Comment.PrimitiveValue :
                                        null;
        public uint NextId
        {
            get { return this.nextId; }
            set { this.nextId = value; }
        }
        public Scenario Scenario { get; private set; }
        public FrameViewModel Frame
        {
            get { return this.frame; }
        }
        /// <summary>
        /// The frame's selected lifecycle wins; with no frame and a constructor argument of 2, this
        /// returns 2.
        /// </summary>
        public int Lifecycle
        {
            get
            {
                if (this.frame == null || this.frame.SelectedLifecycle == null)
                {
                    return this.NonFramedLifeCycle;
                }

                return this.frame.SelectedLifecycle.Value;
            }
        }
        /// <summary>
        /// Stored on the model itself; CopyFromWrapper copies it onto each rebuilt model so it is
        /// not lost. Notifies only on a real change.
        /// </summary>
        public Point Location
        {
            get
            {
                return this.anyCondition.Location;
            }
            set
            {
                if (value == this.anyCondition.Location)
                {
                    return;
                }

                this.anyCondition.Location = value;
                this.NotifyOfPropertyChange(() => this.Location);
            }
        }

        /// <summary>
        /// Order matters: the ConditionRow must exist before SetRootCondition, because Wrap pushes
        /// the model into it and reads back from it; subscribing to the event aggregator comes
        /// after all setup.
        /// </summary>
        public ConditionViewModel(
            Scenario scenario,
            FrameViewModel frame,
            int nonFramedLifeCycleId,
            AnyConditionType anyCondition,
            uint nextId = 0,
            bool canChangeConditionType = true,
            bool isWithinFrame = false,
            bool isAdvancedCondition = false)
        {
            this.NonFramedLifeCycle = nonFramedLifeCycleId;
            this.frame = frame;
            this.Scenario = scenario;
            this.IsWithinFrame = isWithinFrame;
            this.IsAdvancedCondition = isAdvancedCondition;
            this.canChangeConditionType = canChangeConditionType;
            this.conditionRow = new ConditionRow(this);
            this.SetRootCondition(anyCondition, nextId);

            Globals.EventAggregator.SubscribeOnPublishedThread(this);
        }

        public AnyConditionType GetRootCondition()
        {
            return this.anyCondition;
        }

        /// <summary>
        /// nextId is assigned first, but Wrap then overwrites it with the model's
        /// NextExecutionElementStorageId, so the model's value is the one that stays.
        /// </summary>
        public void SetRootCondition(AnyConditionType anyCondition, uint nextId = 0)
        {
            this.nextId = nextId;

            // The first call keeps the passed object; later calls copy its choice into the held
            // model, so the ConditionRow and other holders of that reference see the new content.
            if (this.anyCondition == null)
            {
                this.anyCondition = anyCondition;
            }
            else
            {
                anyCondition.CopyChoiceType(this.anyCondition);
            }

            // False only when the root is an event condition whose IdToTest equals the empty
            // string (see IsEmpty); any other condition type counts as assigned.
            this.IsEventAssigned = !IsEmpty;

            this.Wrap();
        }

        private bool IsEmpty =>
            anyCondition.EventCondition != null && anyCondition.EventCondition.IdToTest == "";

        public void DropEvent(DragEventArgs e)
        {
            // A drop that is already handled is not processed again.
            if (e.Handled)
            {
                return;
            }

            e.Handled = true;

            var data = e.Data.GetData(typeof(AnyViewItemType));

            // Handled is set before this check, so a payload that is not an AnyViewItemType is
            // swallowed and ignored.
            if (!(data is AnyViewItemType eventViewItem))
            {
                return;
            }

            // One undo batch covers adding the item to a category and replacing the condition, so
            // both are undone together.
            using (UndoManagerAccess.UndoManager.CreateBatch("DropEvent"))
            {
                // The current lifecycle's entry in EventViewCol, used only for non-automatic
                // conditions and only when that index exists.
                var eventView = 
                    !IsAutomaticResponseCondition && Scenario.ScenarioFile.EventViews.EventViewCol.Count > Lifecycle 
                        ? Scenario.ScenarioFile.EventViews.EventViewCol[Lifecycle] 
                        : null;

                if (eventView != null)
                {
                    var category = DataModelHelpers.FindCategoryForItem(eventView, eventViewItem, DataModelHelpers.FindArg.All);

                    // Item not yet in this lifecycle's view: every view's categories are searched,
                    // first among correct items (context View), then among related items (context
                    // Related).
                    if (category == null)
                    {
                        var all = Scenario.ScenarioFile.EventViews.EventViewCol.SelectMany(ev => ev.Categories == null ? Enumerable.Empty<CategoryType>() : ev.Categories.CategoryCol);

                        var context = DataModelHelpers.FindArg.View;
                        var original = all.FirstOrDefault(cat => cat.CorrectViewItems().Contains(eventViewItem));

                        if (original == null)
                        {
                            original = all.FirstOrDefault(cat => cat.RelatedViewItems().Contains(eventViewItem));
                            context = DataModelHelpers.FindArg.Related;
                        }

                        if (original != null)
                        {
                            // The category is matched by display name in the current view and
                            // created if absent, so the item lands under the same category name
                            // where it was found.
                            category = eventView.FindCategory(original.DisplayName.PrimitiveValue, StringComparison.CurrentCulture);

                            if (category == null)
                            {
                                category = DataModelHelpers.CreateCategory(original.DisplayName.PrimitiveValue);
                                eventView.AddCategory(category);
                            }

                            // The item is cloned before it is added, so the current view gets its
                            // own copy and the condition below is built from that copy.
                            eventViewItem = (AnyViewItemType)eventViewItem.Clone();
                            category.AddEvent(eventViewItem, context);
                            // Announces the added item for this lifecycle; the f => f() marshaller
                            // runs handlers directly on the publishing thread.
                            Globals.EventAggregator.PublishAsync(
                                new ConditionChanged(new List<AnyViewItemType>(1) { eventViewItem }, Lifecycle), 
                                f => f(), default(System.Threading.CancellationToken));
                        }
                    }
                }

                // Built with the current nextId so the dropped event keeps the existing link to
                // the following element.
                var condition = DataModels.ConditionFacade.CreateAnyCondition(eventViewItem, this.nextId, false);
                this.SetRootCondition(condition, this.nextId);
            }

            // For a parameter-value, timeout, user-defined-value or expression condition, the edit
            // dialog opens right away, after the undo batch has closed.
            if (this.anyCondition.ParamValueCondition != null || this.anyCondition.TimeoutCondition != null ||
                this.anyCondition.UserDefinedValueCondition != null || this.anyCondition.ExpressionCondition != null)
            {
                this.Edit();
            }
        }

        public ConditionRow ConditionRow
        {
            get { return this.conditionRow; }
        }

        /// <summary>
        /// Expects a ConditionViewModel source. The source is first synced from its row, then its
        /// choice, next id and changeability are copied here; with nowrap the row and cached fields
        /// here stay stale until Wrap runs.
        /// </summary>
        public virtual void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            var condition = source as ConditionViewModel;
            condition.CopyFromWrapper();

            canChangeConditionType = condition.CanChangeConditionType;
            nextId = condition.NextId;

            condition.anyCondition.CopyChoiceType(anyCondition);

            if (!nowrap)
            {
                this.Wrap();
            }
        }

        public void ChangeNextId(uint newId)
        {
            // Field and model are updated together inside one undo batch, so a later Wrap, which
            // reloads nextId from the model, keeps the new value.
            using (UndoManagerAccess.UndoManager.CreateBatch("ChangeConnection"))
            {
                nextId = newId;
                anyCondition.ConditionType().NextExecutionElementStorageId = newId;
            }
        }

        /// <summary>
        /// Left empty: nothing calls Clear on an IEditViewable (the edit dialogs only clone, copy back and detach).
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Passes a cloned model and the current settings to a new view model, which builds its own
        /// ConditionRow and subscribes to the event aggregator like any other instance.
        /// </summary>
        public IEditViewable Clone()
        {
            return new ConditionViewModel(Scenario, frame, NonFramedLifeCycle, (AnyConditionType)anyCondition.Clone(), nextId, canChangeConditionType, IsWithinFrame, IsAdvancedCondition);
        }

        public virtual void Detach()
        {
            if (this.conditionRow != null)
            {
                this.conditionRow.Detach();
            }
        }

        /// <summary>
        /// Builds a fresh model from the row with the current nextId, stamps location and
        /// description onto it, and copies it into the held model. Responses and nextId are then
        /// written onto the held model. The fresh object is returned, not the held one.
        /// </summary>
        public AnyConditionType CopyFromWrapper()
        {
            var anyCondition = this.conditionRow.GetAnyCondition(this.nextId);
            //copy location
            anyCondition.Location = this.Location;

            var condition = anyCondition.ConditionType();

            // A null CustomDescription clears the model description, so the generated text is used
            // instead.
            condition.Description = this.CustomDescription != null ? Localization.CreateDefaultTranslatableStringType(this.CustomDescription) : null;
            anyCondition.CopyChoiceType(this.anyCondition);
            // Re-read from the held model so the responses below go onto it rather than onto the
            // fresh copy.
            condition = this.anyCondition.ConditionType();

            // Cached responses are attached, creating a ResponseGroupType if needed; with none
            // cached, an existing response group is kept but its Responses are cleared.
            if (this.responses != null)
            {
                if (condition.Response == null)
                {
                    condition.Response = new ResponseGroupType();
                }

                condition.Response.Responses = this.responses;
            }
            else if (condition.Response != null)
            {
                condition.Response.Responses = null;
            }

            condition.NextExecutionElementStorageId = nextId;

            return anyCondition;
        }

        /// <summary>
        /// Reverse of CopyFromWrapper: loads the row from the model, then reads responses,
        /// description and next id from it. Responses are only replaced when the model has some, so
        /// earlier cached responses survive a model without any.
        /// </summary>
        private void Wrap()
        {
            this.conditionRow.SetRootCondition(this.anyCondition);
            var condition = this.anyCondition.ConditionType();
            if (condition.Response != null && condition.Response.Responses != null)
            {
                this.responses = condition.Response.Responses;
            }

            this.CustomDescription = condition.Description != null ? condition.Description.PrimitiveValue : null;
            this.nextId = condition.NextExecutionElementStorageId;

            this.OnChanged();
        }

        public void Edit()
        {
            // Prevents a second dialog while one is open; isEditing is reset only in vm_Closed.
            if (this.isEditing)
            {
                return;
            }

            this.IsHovering = false;

            this.isEditing = true;
            // Lets the type be changed while the dialog is open; vm_Closed sets it back to false
            // whether or not the dialog was canceled.
            this.canChangeConditionType = true;

            // Syncing the model before the dialog is wrapped in PushIgnore/PopIgnore so it leaves
            // no undo entry.
            UndoManagerAccess.UndoManager.PushIgnore();
            this.CopyFromWrapper();
            UndoManagerAccess.UndoManager.PopIgnore();

            // The dialog edits this instance directly; vm_Closed is hooked before ShowDialog.
            var evm = new EditDialogViewModel(this, true);
            evm.Closed += new ClosedEventHandler(this.vm_Closed);

            Globals.WindowManager.ShowDialog(evm);
        }

        public void EditAdvancedCondition()
        {
            if (this.isEditing)
            {
                return;
            }

            // Same flow as Edit, but the condition is marked advanced first and IsHovering is left
            // as it is.
            this.IsAdvancedCondition = true;
            this.canChangeConditionType = true;
            this.isEditing = true;

            UndoManagerAccess.UndoManager.PushIgnore();
            this.CopyFromWrapper();
            UndoManagerAccess.UndoManager.PopIgnore();

            var evm = new EditDialogViewModel(this, true);
            evm.Closed += new ClosedEventHandler(this.vm_Closed);

            Globals.WindowManager.ShowDialog(evm);
        }

        /// <summary>
        /// Runs on both OK and cancel: editing ends and the type is locked. Only OK stamps nextId,
        /// marks And/Or roots as advanced, publishes the events the condition uses and refreshes
        /// IsEventAssigned, the last two under PushIgnore.
        /// </summary>
        private void vm_Closed(object sender, bool canceled)
        {
            this.isEditing = false;
            this.canChangeConditionType = false;

            if (!canceled)
            {
                var condition = anyCondition.ConditionType();
                if (condition != null)
                {
                    condition.NextExecutionElementStorageId = nextId;
                }

                // An And or Or root sets HasAdvancedCondition, which also sets
                // IsAdvancedCondition; this method only ever sets it to true.
                if (condition is AndConditionType || condition is OrConditionType)
                {
                    this.HasAdvancedCondition = true;
                }

                UndoManagerAccess.UndoManager.PushIgnore();

                Globals.EventAggregator.PublishAsync(
                    new ConditionChanged(new List<AnyViewItemType>(anyCondition.GetEventsInCondition()), Lifecycle),
                    f => f(), default(System.Threading.CancellationToken));
                IsEventAssigned = !IsEmpty;

                UndoManagerAccess.UndoManager.PopIgnore();
            }

            // Raised on both paths, since canChangeConditionType has just changed and
            // ShowAdvancedConditionButton depends on it.
            this.NotifyOfPropertyChange(() => this.Description);
            this.NotifyOfPropertyChange(() => this.ShowAsAdvancedCondition);
            this.NotifyOfPropertyChange(() => this.ShowAdvancedConditionButton);
        }

        /// <summary>
        /// A null callback throws before the dialog opens. The selection handler wraps the first
        /// selected id in a StringEvent item and hands it to the callback; exceptions there are
        /// reported through Tools, ApplicationException separately, instead of being rethrown.
        /// </summary>
        public void BrowseEventLibrary(Action<AnyViewItemType> okCallback)
        {
            if (okCallback == null)
            {
                throw new Exception("BrowseEventLibrary callback was not set");
            }

            Globals.EventLibraryViewModel.ShowDialog(Scenario,
                                                        false,
                                                        true,
                                                        delegate (object sender, System.Collections.ObjectModel.ObservableCollection<object> eventList)
                                                        {
                                                            try
                                                            {
                                                                var eventViewItem = new AnyViewItemType();
                                                                eventViewItem.StringEvent = new StringEventType();
                                                                // Only the first selected entry is used, cast to
                                                                // string.
                                                                eventViewItem.StringEvent.Id = (string)eventList[0];

                                                                okCallback(eventViewItem);
                                                                this.OnChanged();
                                                            }
                                                            catch (ApplicationException ae)
                                                            {
                                                                Tools.ReportApplicationException(ae);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                Tools.ReportException(ex, "Unable to add event to condition", null);
                                                            }
                                                        },
                                                        false);
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (this.isSelected == value)
                {
                    return;
                }

                this.isSelected = value;
                this.NotifyOfPropertyChange(() => this.IsSelected);
            }
        }

        /// <summary>
        /// The setter notifies even when the value is unchanged, and also raises Description and
        /// ConditionEditText.
        /// </summary>
        public bool IsEventAssigned
        {
            get
            {
                return isEventAssigned;
            }
            set
            {
                this.isEventAssigned = value;
                NotifyOfPropertyChange(() => this.IsEventAssigned);
                NotifyOfPropertyChange(() => this.Description);
                NotifyOfPropertyChange(() => this.ConditionEditText);
            }
        }

        public string ConditionEditText
        {
            get
            {
                if (this.IsEventAssigned)
                {
                    return SimDesigner.Resources.Application.ConditionViewModel_ClickToEditCondition;
                }
                else
                {
                    return SimDesigner.Resources.Application.ConditionViewModel_ClickToAddEvent;
                }
            }
        }

        /// <summary>
        /// Setting null drops the custom text, so Description falls back to the row's generated
        /// description.
        /// </summary>
        public void ResetDescription()
        {
            this.Description = null;
        }

        /// <summary>
        /// Custom text wins; otherwise the generated text, and reading FullDescription also updates
        /// IsOkEnabled.
        /// </summary>
        public string FinalDescription => CustomDescription ?? FullDescription;

        public string CustomDescription
        {
            get
            {
                return this.description;
            }

            // Description and FinalDescription are raised too, since both derive from this value.
            set
            {
                if (this.description == value)
                {
                    return;
                }

                this.description = value;
                NotifyOfPropertyChange(() => this.Description);
                NotifyOfPropertyChange(() => this.CustomDescription);
                NotifyOfPropertyChange(() => this.FinalDescription);
            }
        }

        /// <summary>
        /// Reads the row directly rather than FullDescription, so reading it does not change
        /// IsOkEnabled.
        /// </summary>
        public string Description
        {
            get
            {
                if (this.CustomDescription == null)
                {
                    return this.conditionRow.FullDescription;
                }
                else
                {
                    return this.CustomDescription;
                }
            }

            set
            {
                if (this.CustomDescription == value)
                {
                    return;
                }

                this.CustomDescription = value;
                NotifyOfPropertyChange(() => Description);
            }
        }

        /// <summary>
        /// Set as a side effect of reading FullDescription: true only when the generated text is
        /// not empty.
        /// </summary>
        public bool IsOkEnabled
        {
            get
            {
                return this.isOkEnabled;
            }
            set
            {
                if (this.isOkEnabled == value)
                {
                    return;
                }

                this.isOkEnabled = value;
                this.NotifyOfPropertyChange(() => this.IsOkEnabled);
            }
        }

        public string FullDescription
        {
            get
            {
                // Each read refreshes IsOkEnabled; an empty row description turns OK off, a
                // non-empty one turns it on.
                var description = this.conditionRow.FullDescription;
                this.IsOkEnabled = !string.IsNullOrEmpty(description);
                return description;
            }
        }

        #region IValidatable Members
        public bool IsValid
        {
            get
            {
                // Validation runs on every read before the scope's result is returned.
                validationScope.ValidateScope();
                var isValid = validationScope.IsValid();

                if (isValid)
                {
                    return true;
                }

                return isValid;
            }
        }
        #endregion

        #region IEditable Members

        public bool IsEditable
        {
            get
            {
                return true;
            }
        }

        public string EditText
        {
            get
            {
                return this.DisplayNameEdit;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Queried from the event library on every read, not cached.
        /// </summary>
        public List<EventId> EventList
        {
            get
            {
                return Globals.EventLibraryViewModel.GetEventIdList(true);
            }
        }
        #endregion

        #region Methods

        public void OnFullDescriptionChanged()
        {
            this.NotifyOfPropertyChange(() => this.Description);
            this.NotifyOfPropertyChange(() => this.FullDescription);
        }

        /// <summary>
        /// Notifies every derived display property. IsOkEnabled's own value only changes when
        /// FullDescription is read.
        /// </summary>
        public void OnChanged()
        {
            this.NotifyOfPropertyChange(() => this.IsOkEnabled);
            this.NotifyOfPropertyChange(() => this.Comment);
            this.NotifyOfPropertyChange(() => this.Description);
            this.NotifyOfPropertyChange(() => this.FullDescription);
            this.NotifyOfPropertyChange(() => this.CustomDescription);
            this.NotifyOfPropertyChange(() => this.FinalDescription);
            this.NotifyOfPropertyChange(() => this.IsAdvancedCondition);
            this.NotifyOfPropertyChange(() => this.HasAdvancedCondition);
            this.NotifyOfPropertyChange(() => this.ShowAdvancedConditionButton);
        }
        #endregion

        #region IConditionContainer Members

        /// <summary>
        /// Dropping the frame makes IsAutomaticResponseCondition true and Lifecycle fall back to
        /// the non-framed id.
        /// </summary>
        public void WasRemoved()
        {
            this.frame = null;
        }

        #endregion

        /// <summary>
        /// On EventRenamed the model is rebuilt from the row through CopyFromWrapper so it picks up
        /// the row's current data; the work is synchronous and a completed task is returned.
        /// </summary>
        public Task HandleAsync(EventRenamed message, System.Threading.CancellationToken cancellationToken)
        {
            this.CopyFromWrapper();
            return Task.CompletedTask;
        }
    }
}
