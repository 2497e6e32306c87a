/*
 * Acts as the view model for one open scenario. The constructor builds one editor view model per
 * scenario topic, and the public commands wrap scenario-level actions (save, load, new, edit
 * settings) in a gate that first deals with unsaved changes. AcceptChanges is that gate: Load,
 * NewScenario and ScenarioThemeOrOpen pass their real work to it as a callback, so the work runs
 * only once the user has saved or discarded edits. Edit opens a dialog for any topic and has a
 * separate reopen path for lifecycle phases. The global shell, window manager, dispatcher and
 * event aggregator carry most of the side effects.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.Views;
using System.Windows.Threading;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media.Animation;
using Application = SimDesigner.Resources.Application;

namespace SimDesigner.ViewModels
{
    public class ScenarioViewModel : Screen
    {
        public FramesViewModel Frames { get; private set; }

        /// <summary>
        /// The scenario given to the constructor; every topic view model and every save or settings
        /// call works on this instance.
        /// </summary>
        Scenario scenario;

        public ScenarioViewModel(Scenario scenario)
        {
            this.scenario = scenario;
            // Topics are built here, so the scenario must already hold at least one event view
            // with at least one execution element.
            CreateTopics(scenario);
        }

        /// <summary>
        /// Runs accept only after unsaved changes are resolved. With no changes it runs at once.
        /// With automatic conversion on, it saves silently and then runs accept. Otherwise it asks
        /// the user, listing the questions from HasChanges one per line as the details text.
        /// </summary>
        public void AcceptChanges(Action accept)
        {
            List<string> questions;
            if (scenario.HasChanges(out questions))
            {
                if (Globals.Shell.AutoConversion)
                {
                    // The success flag is ignored here, so accept runs even when Save reports
                    // failure.
                    SaveScenario.Save(scenario, delegate(bool success)
                    {
                        accept.Invoke();
                    });
                }
                else
                {
                    StringBuilder sb = new StringBuilder();

                    foreach (string s in questions)
                        sb.AppendLine(s);

                    var vMessage = new DetailedMessageViewModel(
                                Application.ScenarioViewModel_SaveChangesTitle,
                                Localization.PatchScenarioToTheme(Application.ScenarioViewModel_SaveChangesQuestion),
                                Application.ScenarioViewModel_SaveChangesDetailsTitle,
                                sb.ToString());

                    // Yes saves through SaveAs and continues only if that succeeds. No discards
                    // and continues through the dispatcher. Any other result never calls accept,
                    // so the pending action is dropped.
                    vMessage.Closed = (sender, result) =>
                    {
                        if (result == DetailedMessageResult.Yes)
                            SaveScenario.SaveAs(scenario, delegate(bool success)
                            {
                                if (success)
                                    accept.Invoke();
                            });
                        else if (result == DetailedMessageResult.No)
                            Globals.UIState.Dispatcher.BeginInvoke(new Action(delegate()
                            {
                                accept.Invoke();
                            }));
                    };

                    Globals.WindowManager.ShowDialog(vMessage);
                }
            }
            else accept.Invoke();
        }

        public void Save(Action<bool> okAction)
        {
            SaveScenario.Save(scenario, okAction);
        }

        public void SaveAs(Action<bool> okAction)
        {
            SaveScenario.SaveAs(scenario, okAction);
        }

        public void Load()
        {
            // Load asynchronous as this function often is invoked from the file menu
            AcceptChanges(new Action(delegate
            {
                Globals.UIState.Dispatcher.BeginInvoke(new Action(delegate
                {
                    LoadScenario.Load(null);
                }));
            }));
        }

        /// <summary>
        /// Opens an editor for a topic. Lifecycle phases get a phase dialog whose close handler
        /// either reopens the phase or raises a view-changed notification; every other topic gets a
        /// generic edit dialog. A source implementing ISelfManagedShow with a non-null Show
        /// delegate displays the dialog itself; otherwise the dialog is shown modally.
        /// </summary>
        public static void Edit(IEditViewable source)
        {
            object candidate = null;

            if (source is LifeCycleViewModel)
            {
                candidate = new PhaseEditDialogViewModel(source as LifeCycleViewModel);

                (candidate as PhaseEditDialogViewModel).Closed += (sender, cancelled) =>
                {
                    // A cancelled dialog triggers neither the reopen nor the change notification.
                    if (!cancelled)
                    {
                        // doReload means the edited phase is being replaced, so the dialog is
                        // reopened for the replacement further down.
                        if ((sender as PhaseEditDialogViewModel).doReload == true)
                        {
                            var vm = (sender as PhaseEditDialogViewModel).EditedObject as LifeCycleViewModel;
                            string lastEditedPhase = vm.DisplayName;
                            // the edited phase is removed, so cache some window related data from the window, so that the
                            // replaced phase can be shown again and at the same position

                            Size lastSize = Size.Empty;
                            Point lastPos = new Point();
                            // If no window has this dialog as its content's DataContext, the size
                            // stays Empty and the position stays at (0,0).
                            if (System.Windows.Application.Current != null)
                            {
                                foreach (Window w in System.Windows.Application.Current.Windows)
                                {
                                    // The host window is found by its content's DataContext being
                                    // the closing dialog, and the first match wins.
                                    if (w.Content != null && (w.Content as FrameworkElement).DataContext == sender)
                                    {
                                        lastSize = new Size(w.Width, w.Height);
                                        lastPos = new Point(w.Left, w.Top);
                                        break;
                                    }
                                }
                            }
                            
                            // The reopen waits 500 ms on the UI thread and the timer stops on its
                            // first tick, so it fires once. Matching is by DisplayName, so every
                            // lifecycle with that name gets the cached geometry and is reopened;
                            // if none matches, nothing opens.
                            DispatcherTimer timer = new DispatcherTimer();
                            timer.Interval = TimeSpan.FromMilliseconds(500);
                            timer.Tick += (_sender, _args) => 
                                {
                                    timer.Stop();
                                    if ( String.IsNullOrEmpty(lastEditedPhase))
                                        return;
                                    
                                    // Reset state, open "newly loaded thread" again.    
                                    foreach (LifeCycleViewModel lifeCycleViewModel in Globals.Shell.ScenarioViewModel.LifeCycleCol.Lifecycles)
                                        if (lifeCycleViewModel.DisplayName == lastEditedPhase)
                                        {
                                            // These are set before Edit so the new dialog can take
                                            // over the old window's position and size.
                                            lifeCycleViewModel.LastWindowPosition = lastPos;
                                            lifeCycleViewModel.LastWindowSize = lastSize;

                                            Edit(lifeCycleViewModel);
                                        }
                                
                                };
                            timer.Start();
                        }
                        else
                        {
                            // Without a reload, a confirmed edit that changed the phase raises a
                            // view-changed notification on the phase's data wrapper. Each null or
                            // type check guards one step of that chain.
                            if ((sender is PhaseEditDialogViewModel) &&
                                (sender as PhaseEditDialogViewModel).PhaseHasChanges && 
                                (sender as PhaseEditDialogViewModel).EditedObject != null && 
                                (sender as PhaseEditDialogViewModel).EditedObject is LifeCycleViewModel &&
                                ((sender as PhaseEditDialogViewModel).EditedObject as LifeCycleViewModel).DataWrapper != null)
                            {
                                ((sender as PhaseEditDialogViewModel).EditedObject as LifeCycleViewModel).DataWrapper.RaiseEventViewWasChanged(true);
                            }
                        }
                    }
                };
            }
            else
                candidate = new EditDialogViewModel(source, true);

            if (source is ISelfManagedShow && (source as ISelfManagedShow).Show != null)
                (source as ISelfManagedShow).Show(candidate);
            else
                Globals.WindowManager.ShowDialog(candidate);
        }

        #region Topics

        public IEditViewable LearningObjectives { get; private set; }
        public IEditViewable ScenarioOutline { get; private set; }
        public IEditViewable LearnerBrief { get; private set; }
        public IEditViewable EquipmentCheckList { get; private set; }
        public IEditViewable PatientDescription { get; private set; }
        public IEditViewable CorrectTreatment { get; private set; }
        public IEditViewable RelatedEvents { get; private set; }
        public LifeCycleColViewModel LifeCycleCol { get; private set; }
        public IEditViewable Handlers { get; private set; }
        public IEditViewable Trends { get; private set; }
        public IEditViewable MediaFiles { get; private set; }
        public IEditViewable VocalSounds { get; private set; }
        public IEditViewable Timers { get; private set; }
        public IEditViewable UserDefinedVariables { get; private set; }
        public IEditViewable InputDialogs { get; private set; }
        public IEditViewable MonitorLayouts { get; private set; }
        public IEditViewable GUILayouts { get; private set; }
        public List<IEditViewable> CustomResourcesFolders { get; private set; }
        public IEditViewable StartingClinicalState { get; private set; }

        #endregion

        /// <summary>
        /// Builds every topic view model from the scenario. A missing EventViews is created first
        /// because the starting clinical state below indexes into it.
        /// </summary>
        private void CreateTopics(Scenario scenario)
        {
            if (scenario.ScenarioFile.EventViews == null)
                scenario.ScenarioFile.EventViews = new EventViewsType();

            // Construction is bracketed by PushIgnore and PopIgnore so that building view models
            // is not recorded as undoable edits. The undo history is then cleared, so a freshly
            // opened scenario has nothing to undo.
            UndoManagerAccess.UndoManager.PushIgnore();

            LearningObjectives = new LearningObjectivesViewModel(scenario.ScenarioInfo);
            EquipmentCheckList = new EquipmentCheckListViewModel(scenario.ScenarioInfo);
            PatientDescription = new PatientDescriptionViewModel(scenario.ScenarioPatient, scenario.ScenarioInfo);
            ScenarioOutline = new ScenarioOutlineViewModel(scenario.ScenarioInfo);
            LearnerBrief = new LearnerBriefViewModel(scenario.ScenarioPatient);
            Frames = new FramesViewModel(scenario);
            // LifeCycleCol and the starting frame share Frames' LifeCycleSelector, so Frames must
            // be created before both of them.
            LifeCycleCol = new LifeCycleColViewModel(scenario, Frames.LifeCycleSelector);
            // Indexes straight into the first event view and its first execution element, so an
            // empty collection throws here. GetFirstExecutionElement, used by the wizard, does not
            // throw in that case.
            ExecutionElementType startingClinicalState = scenario.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol[0];
            StartingClinicalState = new FrameViewModel(scenario, startingClinicalState, true, Frames.LifeCycleSelector, Frames.LifeCycleSelector.Items[0]);
            Handlers = new HandlerListViewModel(scenario);
            Trends = new TrendListViewModel(scenario);
            MediaFiles = new MediaFilesListViewModel(scenario);
            VocalSounds = new VocalSoundListViewModel(scenario);
            Timers = new TimerListViewModel(scenario);
            UserDefinedVariables = new UserDefinedVariableListViewModel(scenario);
            InputDialogs = new InputDialogListViewModel(scenario);
            MonitorLayouts = new MonitorLayoutListViewModel(scenario);
            GUILayouts = new GUILayoutListViewModel(scenario);
            CustomResourcesFolders = CustomResourcesFoldersViewModel.CreateList(scenario);

            UndoManagerAccess.UndoManager.PopIgnore();
            UndoManagerAccess.UndoManager.ClearIgnore();
            UndoManagerAccess.UndoManager.Clear();

            // Only LifeCycleCol gets an explicit change notification here.
            NotifyOfPropertyChange("LifeCycleCol");
        }

        /// <summary>
        /// Builds a separate topic list, in fixed order, for the wizard: five info topics, the
        /// first phase's correct-treatment and related-events topics, then the starting clinical
        /// state. These are new instances, not the ones held by the properties above, but they edit
        /// the same Scenario object that the caller later hands to the shell.
        /// </summary>
        private static List<IEditViewable> GetWizardTopics(Scenario scenario)
        {
            List<IEditViewable> topics = new List<IEditViewable>();

            LearningObjectivesViewModel lov = new LearningObjectivesViewModel(scenario.ScenarioInfo);
            topics.Add(lov);

            EquipmentCheckListViewModel ecl = new EquipmentCheckListViewModel(scenario.ScenarioInfo);
            topics.Add(ecl);

            ScenarioOutlineViewModel so = new ScenarioOutlineViewModel(scenario.ScenarioInfo);
            topics.Add(so);

            LearnerBriefViewModel lb = new LearnerBriefViewModel(scenario.ScenarioPatient);
            topics.Add(lb);

            PatientDescriptionViewModel pdv = new PatientDescriptionViewModel(scenario.ScenarioPatient, scenario.ScenarioInfo);
            topics.Add(pdv);

            FramesViewModel fvm = new FramesViewModel(scenario);

            LifeCycleColViewModel lifeCycleCol = new LifeCycleColViewModel(scenario, fvm.LifeCycleSelector);
            // Assumes at least one lifecycle exists; an empty list throws here.
            var phase = lifeCycleCol.Lifecycles[0];
            topics.Add(phase.CorrectTreatment);
            topics.Add(phase.RelatedEvents);

            FrameViewModel startingClinicalState = new FrameViewModel(
                                                            scenario,
                                                            GetFirstExecutionElement(scenario),
                                                            true,
                                                            fvm.LifeCycleSelector,
                                                            fvm.LifeCycleSelector.Items[0]);
            topics.Add(startingClinicalState);

            return topics;
        }

        /// <summary>
        /// Returns the first execution element of the first event view, or null if any step of that
        /// path throws, such as a null EventViews or an empty collection.
        /// </summary>
        private static ExecutionElementType GetFirstExecutionElement(Scenario scenario)
        {
            try
            {
                return scenario.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol[0];
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Unsaved changes are resolved before the new-scenario dialog opens. Its success callback
        /// then decides between wizard and direct creation.
        /// </summary>
        public void NewScenario()
        {
            AcceptChanges(new Action(delegate
            {
                NewScenarioViewModel vm = new NewScenarioViewModel(OnNewScenarioSucceeded);
                Globals.WindowManager.ShowDialog(vm);
            }));
        }

        /// <summary>
        /// Gives the user the option to create new a new scenario or open an existing scenario.
        /// </summary>
        public void ScenarioThemeOrOpen()
        {
            AcceptChanges(new Action(delegate
            {
                // Both callbacks run from the chooser dialog. OnNew opens the same dialog that
                // NewScenario uses, and OnOpen queues a load on the dispatcher.
                NewOrOpenScenarioViewModel vm = new NewOrOpenScenarioViewModel(OnNew, OnOpen);
                Globals.WindowManager.ShowDialog(vm);
            }));
        }

        private void OnNew()
        {
            NewScenarioViewModel vm = new NewScenarioViewModel(OnNewScenarioSucceeded);
            Globals.WindowManager.ShowDialog(vm);
        }

        private void OnOpen()
        {
            Globals.UIState.Dispatcher.BeginInvoke(new Action(delegate
            {
                LoadScenario.Load(null);
            }));
        }

        /// <summary>
        /// In wizard mode the scenario becomes current only if the wizard closes without being
        /// cancelled. In direct mode it is set at once and a ScenarioLoaded event is published,
        /// which the wizard path does not do here.
        /// </summary>
        private void OnNewScenarioSucceeded(NewScenarioViewModel vm)
        {
            if (vm.UseWizard)
            {
                Scenario blankScenario = NewScenarioViewModel.CreateScenario(vm);
                WizardViewModel wizard = new WizardViewModel(GetWizardTopics(blankScenario));
                wizard.Closed = (s, canceled) =>
                {
                    if (!canceled)
                        Globals.Shell.SetNewScenario(blankScenario);
                };

                Globals.WindowManager.ShowDialog(wizard);
            }
            else
            {
                Scenario blankScenario = NewScenarioViewModel.CreateScenario(vm);
                Globals.Shell.SetNewScenario(blankScenario);

                // The marshaller f => f() invokes each handler directly rather than dispatching it
                // elsewhere.
                Globals.EventAggregator.PublishAsync(new ScenarioLoaded(), f => f());
            }
        }

        /// <summary>
        /// Edits the main settings of the scenario.
        /// </summary>
        public void EditSettings(bool expandSelectedManikin = false)
        {
            // Settings of a scenario with SimstoreScenario set are refused with a message, and no
            // dialog opens.
            if (scenario != null && scenario.SimstoreScenario == true)
            {
                Globals.MessageBox(Localization.PatchScenarioToTheme(Application.ScenarioViewModel_SimStoreScenarioSettingsCannotBeEdited), MessageBoxButton.OK);
                return;
            }

            // The dialog opens in edit mode and is filled from the current scenario.
            // OnEditSettingsSucceeded later writes the values back.
            NewScenarioViewModel vm = new NewScenarioViewModel(OnEditSettingsSucceeded, true, expandSelectedManikin);
            NewScenarioViewModel.LoadScenario(vm, scenario);

            Globals.WindowManager.ShowDialog(vm);
        }

        private void OnEditSettingsSucceeded(NewScenarioViewModel vm)
        {
            // Writes the dialog values into the current scenario, then notifies the shell and
            // publishes ScenarioLoaded.
            NewScenarioViewModel.UpdateScenario(vm, scenario);

            Globals.Shell.ScenarioSettingsChanged();
            Globals.EventAggregator.PublishAsync(new ScenarioLoaded(), f => f());
        }

        public ChooseCategoryViewModel CreateChooseCategoryViewModel()
        {
            return new ChooseCategoryViewModel();
        }
    }
}
