/*
 * Keeps an observable list of frame view models and a LifeCycleSelector in step with the scenario
 * file's event views, with selector items matching event views by position. ResetFrames rebuilds
 * both from the file: at construction, when an undo/redo ends, and when a lifecycle is moved.
 * Adding and removing frames edits the file inside an UndoManager batch and then patches the frame
 * list in place. When the last frame of an event view is removed, that view is dropped from the
 * file and the selector and a LifecycleDeletedEvent is published. The selector's ChangeLifeCycle
 * event moves a frame's execution element from one event view to another.
 */
using Caliburn.Micro;
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using SimDesigner.ApplicationEvents;
using SimDesigner.Controls;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.Toolbar;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Handles three aggregator events; all of them rebuild or forward undo notifications so the
    /// view models never drift from the scenario file.
    /// </summary>
    public class FramesViewModel : ViewModelBase, ILayout, IHandle<UndoRedoBeginEvent>, IHandle<UndoRedoEndEvent>, IHandle<LifecycleMovedEvent>
    {
        public FramesViewModel(Scenario scenario)
        {
            this.scenario = scenario;
            // Subscribing on the published thread makes the HandleAsync methods run on whatever
            // thread publishes the event.
            Globals.EventAggregator.SubscribeOnPublishedThread(this);

            ResetFrames();
        }

        public ObservableCollection<FrameViewModel> FrameViewModels => frameViewModels;

        public LifeCycleSelector LifeCycleSelector => lifeCycleSelector;

        /// <summary>
        /// Undoes both subscriptions made by the constructor and ResetFrames.
        /// </summary>
        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
            lifeCycleSelector.ChangeLifeCycle -= lifeCycleSelector_ChangeLifeCycle;
        }

        public void ResetFrames()
        {
            // The handler is removed before it is added again, so repeated calls leave exactly one
            // subscription.
            lifeCycleSelector.ChangeLifeCycle -= lifeCycleSelector_ChangeLifeCycle;
            lifeCycleSelector.Clear();
            lifeCycleSelector.ChangeLifeCycle += lifeCycleSelector_ChangeLifeCycle;

            frameViewModels.Clear();
            // Only the first frame met across all event views, in file order, is built as the
            // initial state.
            var isInitial = true;

            // With no file or no event views, the selector and the frame list are left empty.
            if (scenario.ScenarioFile == null || scenario.ScenarioFile.EventViews == null)
            {
                return;
            }

            // Every event view gets a selector item, even one with no frames, so item index i
            // always matches EventViewCol[i].
            foreach (var eventView in scenario.ScenarioFile.EventViews.EventViewCol)
            {
                lifeCycleSelector.AddNewItem(eventView.DisplayName.PrimitiveValue, -1);
            }

            // idx follows the event view position in the loop below and picks that view's selector
            // item for each frame.
            var idx = 0;
            // View models are gathered first and only added to the observable collection once all
            // of them exist.
            var vmList = new List<FrameViewModel>();
            foreach (var eventView in scenario.ScenarioFile.EventViews.EventViewCol)
            {
                if (eventView.Frames != null)
                {
                    foreach (var xe in eventView.Frames.ExecutionElementCol)
                    {
                        var vm = new FrameViewModel(scenario, xe, isInitial, lifeCycleSelector, lifeCycleSelector.Items[idx]);
                        if (scenario != null && scenario.ScenarioInfo != null)
                        {
                            // The manikin is resolved per frame; for the four newborn and mother
                            // manikin kinds, every CTG response of the frame is marked as a
                            // scenario preset.
                            var currentManikin = ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenario.ScenarioInfo.TargetedManikin);
                            if (currentManikin == ManikinNameEnum.SimNewborn ||
                                currentManikin == ManikinNameEnum.SimNewbornLabor ||
                                currentManikin == ManikinNameEnum.SimMom ||
                                currentManikin == ManikinNameEnum.SimMomObgynEs)
                            {
                                SetCTGPresetInitialState(vm.AdditionalSymptomsViewModel);
                            }
                        }

                        vmList.Add(vm);
                        isInitial = false;
                    }
                }

                // idx advances for event views without frames as well; skipping them would pair
                // later frames with the wrong selector item.
                idx++;
            }

            foreach (var vm in vmList)
            {
                frameViewModels.Add(vm);
            }
        }

        /// <summary>
        /// Flags each CtgResponse in the list; a null model or an empty list leaves everything
        /// unchanged.
        /// </summary>
        private void SetCTGPresetInitialState(AdditionalSymptomsViewModel additionalSymptomsViewModel)
        {
            if (additionalSymptomsViewModel != null && additionalSymptomsViewModel.ResponseList.Count > 0)
            {
                foreach (var response in additionalSymptomsViewModel.ResponseList)
                {
                    if (response as CtgResponse != null)
                    {
                        (response as CtgResponse).IsScenarioCtgPreset = true;
                    }
                }
            }
        }

        /// <summary>
        /// from and to are positions in EventViewCol and in the selector items. xTo is taken before
        /// any removal, so dropping the source view cannot shift which view receives the frame:
        /// with views [A,B,C], from=0 and to=2, A is removed and C, now at index 1, still gets the
        /// frame.
        /// </summary>
        private void lifeCycleSelector_ChangeLifeCycle(FrameViewModel frame, int from, int to)
        {
            var xFrom = scenario.ScenarioFile.EventViews.EventViewCol[from];
            var xTo = scenario.ScenarioFile.EventViews.EventViewCol[to];

            xFrom.Frames.ExecutionElementCol.Remove(frame.Frame);

            // An event view left without frames is removed from both the selector and the file at
            // the same index, keeping the two aligned.
            if (xFrom.Frames.ExecutionElementCol.Count == 0)
            {
                xFrom.Frames = null;
                LifeCycleSelector.Items.RemoveAt(from);
                scenario.ScenarioFile.EventViews.EventViewCol.RemoveAt(from);

                // The f => f() marshal runs publication straight away on the calling thread; the
                // returned task is not awaited.
                Globals.EventAggregator.PublishAsync(new LifecycleDeletedEvent(xFrom), f => f());
            }

            // A target view with no Frames gets a new collection before the element is added.
            if (xTo.Frames == null)
            {
                xTo.Frames = new Zalrevel.ScenarioFileLib.ExecutionElementsType();
            }

            xTo.Frames.ExecutionElementCol.Add(frame.Frame);
        }

        #region Undo/Redo

        public event UndoHandler UndoBegin;
        public event UndoHandler UndoEnd;

        public Task HandleAsync(UndoRedoBeginEvent e, CancellationToken cancellationToken)
        {
            // Undo start is only forwarded to listeners; nothing is rebuilt yet.
            UndoBegin?.Invoke();
            return Task.CompletedTask;
        }

        public Task HandleAsync(UndoRedoEndEvent e, CancellationToken cancellationToken)
        {
            // After undo/redo the file may differ in any way, so everything is rebuilt before
            // UndoEnd listeners run.
            ResetFrames();

            UndoEnd?.Invoke();
            return Task.CompletedTask;
        }

        #endregion Undo/Redo

        public Task HandleAsync(LifecycleMovedEvent message, CancellationToken cancellationToken)
        {
            // Moving a lifecycle reorders the event views, which would break the index pairing
            // between selector items and views, so the whole state is rebuilt.
            ResetFrames();
            return Task.CompletedTask;
        }

        #region Full/Simple view

        public bool IsFullView
        {
            get => isFullView;

            set
            {
                // Notifies only on a real change; SelectedIndex below notifies on every set.
                if (isFullView == value)
                {
                    return;
                }

                isFullView = value;
                NotifyOfPropertyChange(() => IsFullView);
            }
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                selectedIndex = value;
                NotifyOfPropertyChange(() => SelectedIndex);
            }
        }

        #endregion Full/Simple view

        public Point AddFrameLocation => new Point(20, 20);

        public DesignerLayout DesignerLayout => scenario.DesignerLayout;

        /// <summary>
        /// The add and the name and description edits share one batch, so a single undo reverts
        /// them all.
        /// </summary>
        public void AddFrame()
        {
            using (UndoManager.CreateBatch("AddFrame"))
            {
                // idx is used as a selector index after the call, so AddBlankFrame must leave it
                // at a valid position.
                var idx = -1;
                var xe = ScenarioFileLibFactory.AddBlankFrame(scenario, ref idx);

                xe.DisplayName.PrimitiveValue = Resources.Application.FramesViewModel_DefaultNewStateName;
                xe.Description.PrimitiveValue = Resources.Application.FramesViewModel_DefaultDescription;

                // Checked after the frame is added, so a count of at most one means the new frame
                // is the only one: one view holding just it gives true, one view with two frames
                // gives false, and two views give false even when one is empty.
                bool isInitial = scenario.ScenarioFile.EventViews == null
                    || scenario.ScenarioFile.EventViews.EventViewCol.Count <= 0
                    || (scenario.ScenarioFile.EventViews.EventViewCol.Count == 1
                    && (scenario.ScenarioFile.EventViews.EventViewCol[0].Frames == null
                    || scenario.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol.Count <= 1));

                var vm = new FrameViewModel(scenario, xe, isInitial, LifeCycleSelector, LifeCycleSelector.Items[idx]);
                frameViewModels.Add(vm);
            }
        }

        /// <summary>
        /// Same as AddFrame except that idx starts at 0 instead of -1.
        /// </summary>
        public void AddFrameToFirstLifeCycle()
        {
            using (UndoManager.CreateBatch("AddFrame"))
            {
                var idx = 0;
                var xe = ScenarioFileLibFactory.AddBlankFrame(scenario, ref idx);

                xe.DisplayName.PrimitiveValue = Resources.Application.FramesViewModel_DefaultNewStateName;
                xe.Description.PrimitiveValue = Resources.Application.FramesViewModel_DefaultDescription;

                bool isInitial = scenario.ScenarioFile.EventViews == null
                    || scenario.ScenarioFile.EventViews.EventViewCol.Count <= 0
                    || (scenario.ScenarioFile.EventViews.EventViewCol.Count == 1
                    && (scenario.ScenarioFile.EventViews.EventViewCol[0].Frames == null
                    || scenario.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol.Count <= 1));

                var vm = new FrameViewModel(scenario, xe, isInitial, LifeCycleSelector, LifeCycleSelector.Items[idx]);
                frameViewModels.Add(vm);
            }
        }

        public void RemoveFrame(uint id)
        {
            // The confirmation dialog runs inside the batch, but Cancel returns before anything is
            // edited.
            using (UndoManager.CreateBatch($"RemoveFrame {id}"))
            {
                // Removing the last state of a phase also deletes the phase, so the user is asked
                // first. Cancel returns before anything in the scenario changes.
                var ownerView = scenario.ScenarioFile.EventViews.EventViewCol
                    .FirstOrDefault(ev => ev.Frames != null && ev.Frames.ExecutionElementCol.Any(xe => xe.StorageId == id));
                if (ownerView != null && ownerView.Frames.ExecutionElementCol.Count == 1)
                {
                    var res = Globals.MessageBox(Resources.Application.FramesViewModel_PressOkToRemoveLifecycle,
                        DisplayName, MessageBoxButton.OKCancel);
                    if (res == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                // One pass finds the view model to remove and strips every other frame's
                // connections to that id.
                FrameViewModel frameToRemove = null;
                foreach (var vm in frameViewModels)
                {
                    if (vm.Id == id)
                    {
                        frameToRemove = vm;
                    }
                    else
                    {
                        vm.RemoveAllConnectionsTo(id);
                    }
                }

                frameToRemove.RemoveFrame();

                // listRemoveIndex stores the event view's position only when the frame was that
                // view's sole element.
                var listRemoveIndex = -1;
                var i = 0;
                var removed = false;

                foreach (var eventView in scenario.ScenarioFile.EventViews.EventViewCol)
                {
                    if (eventView.Frames != null)
                    {
                        var j = 0;
                        var facToRemove = -1;
                        foreach (var xe in eventView.Frames.ExecutionElementCol)
                        {
                            if (xe.StorageId == id)
                            {
                                facToRemove = j;
                            }

                            j++;
                        }

                        if (facToRemove >= 0)
                        {
                            // Removing the last state of a phase also deletes the phase; the user
                            // confirmed this before any change was made.
                            if (eventView.Frames.ExecutionElementCol.Count == 1)
                            {
                                listRemoveIndex = i;
                            }

                            eventView.Frames.ExecutionElementCol.RemoveAt(facToRemove);
                            frameViewModels.Remove(frameToRemove);
                            removed = true;
                            // Only the first event view holding the id is changed.
                            break;
                        }
                    }

                    i++;
                }

                // Reached when no event view holds the id, after the view models have already been
                // changed above.
                if (!removed)
                {
                    throw new Exception("Unable to remove frame with storage id = " + id);
                }

                // The emptied event view goes from the selector and the file at the same index,
                // then its deletion is published.
                if (listRemoveIndex != -1)
                {
                    var xeToRemove = scenario.ScenarioFile.EventViews.EventViewCol[listRemoveIndex];
                    LifeCycleSelector.Items.RemoveAt(listRemoveIndex);
                    scenario.ScenarioFile.EventViews.EventViewCol.RemoveAt(listRemoveIndex);
                    Globals.EventAggregator.PublishAsync(new LifecycleDeletedEvent(xeToRemove), f => f());
                }
            }
        }

        /// <summary>
        /// removes all frames in given lifecycle. If frame has connections
        /// to frames that will not be removed, first frame that will be left 'initial' is set.
        /// If no frame without outside connections is present, tries to find 'first' frame in next lifecycle.
        /// </summary>
        public void RemoveFramesInLifecycle(EventViewType lifecycle)
        {
            if (scenario.ScenarioFile.EventViews.EventViewCol.Contains(lifecycle) && lifecycle.Frames != null)
            {
                // ids is a deferred query, so it re-reads the lifecycle's element collection each
                // time it is enumerated.
                var ids = lifecycle.Frames.ExecutionElementCol.Select(xe => xe.StorageId);
                var frm = frameViewModels.Where(fvm => ids.Contains(fvm.Id)).ToList();
                // A replacement initial state is looked for only when one of the frames being
                // removed is the initial one.
                var iFrm = frm.FirstOrDefault(fvm => fvm.IsInitialState);
                if (iFrm != null)
                {
                    Func<FrameViewModel, IEnumerable<FrameViewModel>, FrameViewModel> findFirstFree = null;
                    // Depth-first search along conditions. It returns the frame targeted by the
                    // first condition that leads outside the lifecycle; otherwise it marks fvm as
                    // used and recurses into the unvisited frames its conditions target. For
                    // A->B->X, with A and B removed and X kept, A has no outside target, B is
                    // searched and X is returned. A frame without Conditions yields null.
                    findFirstFree = (fvm, used) =>
                    {
                        if (fvm.Frame.Conditions != null)
                        {
                            var cond = fvm.Frame.Conditions.ConditionCol
                                .FirstOrDefault(c => !ids.Contains(c.ConditionType().NextExecutionElementStorageId));
                            if (cond != null)
                            {
                                return frameViewModels
                                    .FirstOrDefault(vm => vm.Id == cond.ConditionType().NextExecutionElementStorageId);
                            }
                            else
                            {
                                used = used.Union(new[] { fvm });
                                foreach (var f in frameViewModels
                                    .Where(vm => fvm.Frame.Conditions.ConditionCol
                                        .Select(c => c.ConditionType().NextExecutionElementStorageId)
                                        .Contains(vm.Id))
                                    .Except(used))
                                {
                                    var next = findFirstFree(f, used);
                                    if (next != null)
                                    {
                                        return next;
                                    }
                                }
                            }
                        }

                        return null;
                    };

                    iFrm = findFirstFree(iFrm, Enumerable.Empty<FrameViewModel>());
                    if (iFrm == null)
                    {
                        // Fallback: the event views after the removed one, in order; if it is the
                        // last, the ones before it, nearest first. With [P0,P1,P2], removing P1
                        // searches only P2, while removing P2 searches P1 then P0. The first frame
                        // found becomes initial.
                        var lifecycles = Enumerable.Empty<EventViewType>();
                        var index = scenario.ScenarioFile.EventViews.EventViewCol.IndexOf(lifecycle);
                        if (index + 1 < scenario.ScenarioFile.EventViews.EventViewCol.Count)
                        {
                            lifecycles = scenario.ScenarioFile.EventViews.EventViewCol
                                .SkipWhile((l, i) => i <= index);
                        }
                        else if (index > 0)
                        {
                            lifecycles = scenario.ScenarioFile.EventViews.EventViewCol
                                .TakeWhile((l, i) => i < index)
                                .Reverse();
                        }

                        var nextXElem = lifecycles
                            .SelectMany(ev => ev.Frames == null
                                ? Enumerable.Empty<ExecutionElementType>()
                                : ev.Frames.ExecutionElementCol)
                            .FirstOrDefault();
                        if (nextXElem != null)
                        {
                            iFrm = frameViewModels.FirstOrDefault(fvm => fvm.Id == nextXElem.StorageId);
                        }
                    }

                    // If nothing qualifies, no frame is marked initial.
                    if (iFrm != null)
                    {
                        iFrm.IsInitialState = true;
                    }
                }

                // Connections from kept frames into the removed ids are cleared before the removed
                // frames are dropped.
                frameViewModels.Except(frm).Apply(fvm =>
                {
                    ids.Apply(id => fvm.RemoveAllConnectionsTo(id));
                });
                frm.Apply(fvm =>
                {
                    fvm.RemoveFrame();
                    frameViewModels.Remove(fvm);
                });

                // Each selector item used by the removed frames is removed once, matched by the
                // frames' SelectedLifecycle.
                frm
                    .Select(fvm => fvm.SelectedLifecycle)
                    .Distinct()
                    .Apply(s => LifeCycleSelector.RemoveItem(s));
            }
        }

        #region Layout

        public event LayoutHandler Layout;

        /// <summary>
        /// Does nothing without a Layout subscriber; otherwise all edits made by the handler form
        /// one undo step.
        /// </summary>
        public void ApplyLayout(GraphvizTypeEnum type, bool arrangeConnections)
        {
            if (Layout != null)
            {
                using (UndoManager.CreateBatch("AutoArrange"))
                {
                    Layout(type, arrangeConnections);
                }
            }
        }

        #endregion Layout

        private readonly Scenario scenario;
        /// <summary>
        /// Neither collection is replaced in this class, only cleared and refilled, so bindings to
        /// FrameViewModels and LifeCycleSelector keep the same instances.
        /// </summary>
        private ObservableCollection<FrameViewModel> frameViewModels = new ObservableCollection<FrameViewModel>();
        private LifeCycleSelector lifeCycleSelector = new LifeCycleSelector();

        private bool isFullView = true;

        /// <summary>
        /// Starts at -1, the usual WPF value for no selection.
        /// </summary>
        private int selectedIndex = -1;
    }
}
