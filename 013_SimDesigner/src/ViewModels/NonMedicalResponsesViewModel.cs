/*
 * Edits the non-medical responses of one condition. The ResponsesType model is wrapped into
 * IResponseBase view objects in ResponseList, and each add, edit or delete action changes the
 * model and the list together. Wrap rebuilds the whole list from the model. It runs at
 * construction, after a response dialog is confirmed, when the shell scenario's user-defined
 * variables change and when EmbeddedCondition is set. New responses start in EnterResponse, which
 * maps a NonMedicalResponseId picked from ResponseIdList to a creation method; several creation
 * paths first open a dialog and finish in its Closed handler. Variables and input dialogs created
 * here are added to this scenario and, when it is not the shell's scenario, to that one as well.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Every wrapper built here receives DeleteResponse as its delete callback, and some also
    /// receive an edit callback such as EditTimerVariable, EditUserDefinedVariable or
    /// EditInputDialog. Call Detach when finished, because the constructor subscribes to an event
    /// on the shell's scenario and that subscription keeps this instance reachable.
    /// </summary>
    public class NonMedicalResponsesViewModel: ViewModelBase, IResponseListViewModel
    {
        /// <summary>
        /// The model being edited. It is non-null from construction until Detach sets it to null,
        /// and most methods read it without a null check.
        /// </summary>
        private ResponsesType allResponses;
        /// <summary>
        /// Wrappers shown in the UI. Wrap rebuilds them in a fixed order by response kind, while
        /// the create methods append to this collection directly without a full rebuild.
        /// </summary>
        private ObservableCollection<IResponseBase> responses = new ObservableCollection<IResponseBase>();
        private readonly Scenario scenario;
        /// <summary>
        /// Static, so the flag is shared by every instance: while SetLLEAPGUILayout runs, a nested
        /// call on any instance returns at once.
        /// </summary>
        private static bool alreadyCalled = false;
        /// <summary>
        /// Condition whose NextId records the change-state response: 0 means there is none, and no
        /// ChangeStateResponse is built while this is null.
        /// </summary>
        private ConditionViewModel embeddedCondition;
        /// <summary>
        /// Dirty flag for the ResponseIdList cache. It starts true so the first read builds the
        /// list, and it is set again after each change that can alter which ids are offered.
        /// </summary>
        private bool responseListHasChanged = true;
        private IResponseBase selectedItem;

        /// <summary>
        /// Cached result of ResponseIdList; it is replaced only when responseListHasChanged is
        /// true.
        /// </summary>
        private List<IResponseId> responseList;
        private IResponseId selectedResponseId;

        /// <summary>
        /// Throws ArgumentException when allResponses is null, since later methods read it
        /// unchecked; scenario is stored without a check. The handler is subscribed before the
        /// first Wrap, so later variable changes in the shell scenario trigger a rebuild.
        /// </summary>
        public NonMedicalResponsesViewModel(Scenario scenario, ResponsesType allResponses)
        {
            this.scenario = scenario;
            if (allResponses == null)
                throw new ArgumentException("allResponses must not be null");
            this.allResponses = allResponses;

            if (Globals.HasShell)
            {
                Globals.Shell.GetScenario().UserDefinedVariablesChanged += NonMedicalResponsesViewModel_UserDefinedVariablesChanged;
            }
            Wrap();
        }

        /// <summary>
        /// Any change to the shell scenario's variables rebuilds the list, and Wrap merges those
        /// variables into this scenario before it builds the wrappers.
        /// </summary>
        void NonMedicalResponsesViewModel_UserDefinedVariablesChanged(object sender, Scenario.VariableDefinitionTypeEventArgs e)
        {
            Wrap();
        }

        /// <summary>
        /// Undoes the constructor's subscription and drops the model. Afterwards Wrap only clears
        /// the list when a change state is present, and methods that read allResponses will fail.
        /// </summary>
        public virtual void Detach()
        {
            if (Globals.HasShell)
            {
                Globals.Shell.GetScenario().UserDefinedVariablesChanged -= NonMedicalResponsesViewModel_UserDefinedVariablesChanged;
            }
            responses.Clear();
            allResponses = null;
        }
        /// <summary>
        /// Copies into this scenario every shell-scenario variable that has no local match, so
        /// responses here can refer to variables defined in the shell's scenario.
        /// </summary>
        private void MergeGlobalScenarioVariables()
        {
            // Nothing is merged when there is no shell, or when this view model edits the shell's
            // own scenario.
            if( Globals.HasShell && scenario != Globals.Shell.GetScenario())
            {
                VariableDefinitionsType globalScenarioUserDefinedVariables = Globals.Shell.GetScenario().ScenarioFile.UserDefinedVariables;
                VariableDefinitionsType scenarioVariables = scenario.ScenarioFile.UserDefinedVariables;
                if (globalScenarioUserDefinedVariables != null)
                {
                    foreach (var globalVariable in globalScenarioUserDefinedVariables.VariableDefinitionCol)
                    {
                        bool globalVariableFound = false;
                        if( scenarioVariables != null )
                        {
                            foreach (VariableDefinitionType scenarioVariable in scenarioVariables.VariableDefinitionCol)
                            {
                                // A match needs both the same type and the same name. A shell
                                // variable with a local namesake of another type is still added,
                                // so the scenario then holds two variables with that name.
                                if (scenarioVariable.Type == globalVariable.Type && scenarioVariable.Name.PrimitiveValue == globalVariable.Name.PrimitiveValue)
                                {
                                    globalVariableFound = true;
                                }
                            }
                        }
                        if (!globalVariableFound)
                        {
                            scenario.AddUserDefinedVariable(globalVariable);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds ResponseList from allResponses and embeddedCondition, discarding any earlier
        /// wrappers and so any selection made among them.
        /// </summary>
        private void Wrap()
        {
            // The list is cleared only if something will be rebuilt; after Detach, with no change
            // state, the list is left as it is.
            if (allResponses != null || HasChangeState)
                responses.Clear();

            if (allResponses != null)
            {
                // The merge runs on every rebuild, before the variable-based wrappers further down
                // are created from scenario.UserDefinedVariables.
                MergeGlobalScenarioVariables();
                if (allResponses.MediaResponses != null)
                    foreach (var mediaResponse in allResponses.MediaResponses.MediaResponseCol)
                    {
                        // Media responses get MediaFiles as their edit action, which reopens the
                        // media dialog for the whole response set.
                        MediaResponse v = new MediaResponse(mediaResponse, DeleteResponse, MediaFiles);
                        responses.Add(v);
                    }
                if (allResponses.EventResponses != null)
                    foreach (var eventResponse in allResponses.EventResponses.EventResponseCol)
                    {
                        EventResponse v = new EventResponse(eventResponse, DeleteResponse, null);
                        responses.Add(v);
                    }
                if (allResponses.GUILayoutResponses != null)
                    foreach (var guiLayoutResponse in allResponses.GUILayoutResponses.GUILayoutCol)
                    {
                        GUILayoutResponse v = new GUILayoutResponse(guiLayoutResponse, DeleteResponse, null);
                        responses.Add(v);
                    }
                if (allResponses.InstructorFeedbackResponses != null)
                    foreach (var instructorFeedbackResponse in allResponses.InstructorFeedbackResponses.InstructorFeedbackResponseCol)
                    {
                        InstructorFeedbackResponse v = new InstructorFeedbackResponse(instructorFeedbackResponse, DeleteResponse, InstructorFeedback);
                        responses.Add(v);
                    }
                // Input dialog and scenario control are single objects rather than collections, so
                // each yields at most one wrapper.
                if (allResponses.InputDialogResponse != null)
                {
                    InputDialogResponse v = new InputDialogResponse(allResponses.InputDialogResponse, scenario.ScenarioFile.InputDialogs, DeleteResponse, EditInputDialog, null);
                    responses.Add(v);
                }
                if (allResponses.CommentResponses != null)
                    foreach (var commentResponse in allResponses.CommentResponses.CommentResponseCol)
                    {
                        CommentResponse v = new CommentResponse(commentResponse, scenario.Grades, DeleteResponse, Comment);
                        responses.Add(v);                        
                    }
                if (allResponses.UserDefinedVariableResponses != null)
                    foreach (var userDefinedVariableResponse in allResponses.UserDefinedVariableResponses.SingleValueResponseCol)
                    {
                        // The final argument is false for wrappers rebuilt from the model and true
                        // when CreateNamedUserDefinedVariableResponse builds a new one.
                        UserDefinedVariableResponse v = new UserDefinedVariableResponse(userDefinedVariableResponse, scenario.UserDefinedVariables, DeleteResponse, null, EditUserDefinedVariable, false);
                        responses.Add(v);
                    }
                if (allResponses.TimerVariableResponses != null)
                    foreach (var timerVariableResponse in allResponses.TimerVariableResponses.TimerVariableResponseCol)
                    {
                        TimerVariableResponse v = new TimerVariableResponse(timerVariableResponse, scenario.UserDefinedVariables, DeleteResponse, null, EditTimerVariable);
                        responses.Add(v);
                    }
                if (allResponses.VocalSoundResponses != null)
                    foreach (var vocalSoundResponse in allResponses.VocalSoundResponses.VocalSoundResponseCol)
                    {
                        VocalSoundResponse v = new VocalSoundResponse(vocalSoundResponse, DeleteResponse, VocalSounds);
                        responses.Add(v);
                    }
                if (allResponses.ScenarioControlResponse != null)
                {

                    ScenarioControlResponse v = new ScenarioControlResponse(allResponses.ScenarioControlResponse, DeleteResponse, null);
                    responses.Add(v);
                }
            }
            // The change-state entry comes from embeddedCondition, not from allResponses, and is
            // always added last.
            if (HasChangeState)
            {
                ChangeStateResponse v = new ChangeStateResponse(embeddedCondition, Frames, DeleteResponse);
                responses.Add(v);
            }
        }

        /// <summary>
        /// The dialog receives a clone of the model, so cancelling leaves allResponses untouched.
        /// On confirm, CopyTo writes the dialog's result into the existing allResponses object,
        /// keeping the reference this class holds, and Wrap rebuilds every wrapper. The index is
        /// passed to SetResponses unchanged.
        /// </summary>
        public void ResponseBrowse<R>(R vm, int index) where R : IResponseDialog
        {
            vm.SetResponses((ResponsesType)allResponses.Clone(), index);
            vm.Closed += (sender, canceled) =>
            {
                if (!canceled)
                {
                    vm.CopyTo(allResponses);
                    Wrap();
                }
            };
            Globals.WindowManager.ShowDialog(vm);
        }

        /// <summary>
        /// The response argument is not read; the media dialog always opens with -1 as the index.
        /// </summary>
        public void MediaFiles(IResponseBase response=null)
        {
            ResponseBrowse(new MediaFilesDialogViewModel(scenario), -1);
        }

        /// <summary>
        /// Same as VocalSound: the argument is ignored and the index is always -1.
        /// </summary>
        public void VocalSounds(IResponseBase response=null)
        {
            ResponseBrowse(new VocalSoundsDialogViewModel(scenario), -1);
        }

        /// <summary>
        /// Timer variables are those of type double_ or TIMER_UP. With none defined, the user first
        /// creates one in the timer dialog; otherwise the response is tied to the first such
        /// variable found.
        /// </summary>
        private void CreateTimerVariableResponse(SetTypeEnum timerOperation)
        {
            bool timerVariableEncountered = false;
            if (scenario.ScenarioFile.UserDefinedVariables != null)
            {
                foreach (VariableDefinitionType variableDefinition in scenario.ScenarioFile.UserDefinedVariables.VariableDefinitionCol)
                {
                    if (variableDefinition.Type == VariableTypeEnum.double_ || variableDefinition.Type == VariableTypeEnum.TIMER_UP)
                    {
                        timerVariableEncountered = true;
                        break;
                    }
                }
            }
            if (!timerVariableEncountered)
            {
                CreateNewTimerTimerDialog(scenario, timerOperation);
            }
            else
            {
                DoCreateTimerVariableResponse(timerOperation);
            }
        }

        // Show Timer Dialog
        public void CreateNewTimerTimerDialog(Scenario scenario, SetTypeEnum timerOperation)
        {
            // The dialog is given the current variable definitions. Nothing changes unless it is
            // confirmed.
            TimerDialogViewModel vm = new TimerDialogViewModel(scenario.ScenarioFile.UserDefinedVariables);
            vm.Closed += (sender, canceled) =>
            {
                if (!canceled)
                {
                    // The new variable goes into this scenario and, when this is not the shell's
                    // scenario, into that one too, so both hold it.
                    scenario.AddUserDefinedVariable(vm.Variable);
                    if (scenario != Globals.Shell.GetScenario())
                    {
                        Globals.Shell.GetScenario().AddUserDefinedVariable(vm.Variable);
                    }
                    // A timer response created this way always starts at 60 seconds, whatever
                    // initial value was entered in the dialog.
                    DoCreateTimerVariableResponse(timerOperation, vm.Variable.Name.PrimitiveValue);
                }                
            };
            Globals.WindowManager.ShowDialog(vm);
        }


        private void DoCreateTimerVariableResponse(SetTypeEnum timerOperation)
        {
            DoCreateTimerVariableResponse(timerOperation, null);
        }

        /// <summary>
        /// With a timerId, the response uses 60 seconds. Without one, it takes the first timer
        /// variable in definition order and uses its initial value: if that value is valid and
        /// TryParseDouble reads 90 from it, the response starts at 90 seconds; if the value is
        /// invalid or unparsable, it falls back to 60. When no timer variable exists, nothing is
        /// created.
        /// </summary>
        private void DoCreateTimerVariableResponse(SetTypeEnum timerOperation, string timerId)
        {
            if (timerId != null)
            {
                double seconds = 60;
                CreateNamedTimerVariableResponse(timerOperation, timerId, seconds);
            }
            else 
            {
                if (scenario.ScenarioFile.UserDefinedVariables != null)
                {
                    foreach (VariableDefinitionType variableDefinition in scenario.ScenarioFile.UserDefinedVariables.VariableDefinitionCol)
                    {
                        if (variableDefinition.Type == VariableTypeEnum.double_ || variableDefinition.Type == VariableTypeEnum.TIMER_UP)
                        {
                            string id = variableDefinition.Name.PrimitiveValue;
                            double seconds;
                            if (!variableDefinition.IsValidInitialValue || !Tools.TryParseDouble(variableDefinition.InitialValue, out seconds))
                            {
                                seconds = 60;
                            }
                            CreateNamedTimerVariableResponse(timerOperation, id, seconds);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds the response to the model and to the list in step, without calling Wrap, and
        /// creates the TimerVariableResponses container on first use. The new wrapper is then
        /// selected. responseListHasChanged is left alone because ResponseIdList never filters on
        /// timer responses.
        /// </summary>
        private void CreateNamedTimerVariableResponse(SetTypeEnum timerOperation, string id, double sec)
        {
            TimerVariableResponse timerVariable = new TimerVariableResponse(new TimerVariableResponseType()
            {
                Id = id,
                NewSecondsValue = sec,                
                SetType = timerOperation
            }, scenario.UserDefinedVariables, DeleteResponse, null, EditTimerVariable);
            if (allResponses.TimerVariableResponses == null) allResponses.TimerVariableResponses = new TimerVariableResponsesType();
            allResponses.TimerVariableResponses.TimerVariableResponseCol.Add(timerVariable.Response);
            ResponseList.Add(timerVariable);
            SelectedResponse = timerVariable;
        }


        /// <summary>
        /// Mirrors CreateTimerVariableResponse for every other variable type. Only a variable whose
        /// type is neither double_ nor TIMER_UP counts; if none exists, the user creates one first.
        /// </summary>
        private void CreateUserDefinedVariableResponse()
        {
            bool userDefinedVariableEncountered = false;
            if (scenario.ScenarioFile.UserDefinedVariables != null)
            {
                foreach (VariableDefinitionType variableDefinition in scenario.ScenarioFile.UserDefinedVariables.VariableDefinitionCol)
                {
                    // timers are message only
                    if (variableDefinition.Type != VariableTypeEnum.double_ && variableDefinition.Type != VariableTypeEnum.TIMER_UP)
                    {
                        userDefinedVariableEncountered = true;
                        break;
                    }
                }
            }
            if (!userDefinedVariableEncountered)
            {
                CreateNewUserDefinedVariableDialog();
            }
            else
            {
                DoCreateUserDefinedVariableResponse();
            }
        }

        /// <summary>
        /// On confirm, the new variable is added to this scenario and, if different, to the shell's
        /// scenario. A response is then created for it.
        /// </summary>
        private void CreateNewUserDefinedVariableDialog()
        {
            UserDefinedVariableDialogViewModel vm = new UserDefinedVariableDialogViewModel(scenario.ScenarioFile.UserDefinedVariables);
            vm.Closed += (sender, canceled) =>
            {
                if (!canceled)
                {
                    scenario.AddUserDefinedVariable(vm.Variable);
                    if (scenario != Globals.Shell.GetScenario())
                    {
                        Globals.Shell.GetScenario().AddUserDefinedVariable(vm.Variable);
                    }
                    // The value and operation come from the defaults for the variable's type, not
                    // from any initial value entered in the dialog.
                    CreateNamedUserDefinedVariableResponse(vm.Variable.Name.PrimitiveValue, DataModelHelpers.GetDefaultValueByType(vm.Variable.Type), DataModelHelpers.GetDefaultOperationByType(vm.Variable.Type));
                }
            };
            Globals.WindowManager.ShowDialog(vm);
        }

        /// <summary>
        /// Walks scenario.UserDefinedVariables, while the check in
        /// CreateUserDefinedVariableResponse walks scenario.ScenarioFile.UserDefinedVariables. It
        /// uses only the first non-timer variable found.
        /// </summary>
        private void DoCreateUserDefinedVariableResponse()
        {
            if (scenario.UserDefinedVariables != null)
            {
                foreach (VariableDefinitionType userDefinedVariable in scenario.UserDefinedVariables)
                {
                    // timers are message only
                    if (userDefinedVariable.Type != VariableTypeEnum.double_ && userDefinedVariable.Type != VariableTypeEnum.TIMER_UP)
                    {
                        string id = userDefinedVariable.Name.PrimitiveValue;
                        // An invalid initial value becomes an empty string, which is then replaced
                        // by the type's default, just like a blank one.
                        string newValue = userDefinedVariable.IsValidInitialValue ? userDefinedVariable.InitialValue : "";
                        if (string.IsNullOrWhiteSpace(newValue))
                        {
                            newValue = DataModelHelpers.GetDefaultValueByType(userDefinedVariable.Type);
                        }
                        CreateNamedUserDefinedVariableResponse(id, newValue,
                            DataModelHelpers.GetDefaultOperationByType(userDefinedVariable.Type));
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Like CreateNamedTimerVariableResponse, this keeps the model and the list in step without
        /// a rebuild, creates the container on first use and selects the new wrapper.
        /// </summary>
        private void CreateNamedUserDefinedVariableResponse(string id, string newValue, SetTypeEnum setType)
        {
            UserDefinedVariableResponse userDefinedVariable = new UserDefinedVariableResponse(new SingleValueResponseType()
            {
                Id = id,
                NewValue = newValue,                
                SetType = setType
            }, scenario.UserDefinedVariables, DeleteResponse, null, EditUserDefinedVariable, true);
            if (allResponses.UserDefinedVariableResponses == null) allResponses.UserDefinedVariableResponses = new SingleValueResponsesType();
            allResponses.UserDefinedVariableResponses.SingleValueResponseCol.Add(userDefinedVariable.Response);
            ResponseList.Add(userDefinedVariable);
            SelectedResponse = userDefinedVariable;
        }


        /// <summary>
        /// Adds a set-timer response, asking for a new timer first when the scenario has none.
        /// </summary>
        public void SetTimer()
        {
            CreateTimerVariableResponse(SetTypeEnum.SetTimer);
        }

        // Show Timer Dialog
        public void CreateNewTimer()
        {
            CreateNewTimerTimerDialog(scenario, SetTypeEnum.SetTimer);
        }

        /// <summary>
        /// Adds a user-defined variable response, asking for a new variable first when no non-timer
        /// variable exists.
        /// </summary>
        public void SetCustomVariable()
        {
            CreateUserDefinedVariableResponse();
        }

        /// <summary>
        /// Always opens the variable dialog, even when suitable variables already exist.
        /// </summary>
        public void CreateNewCustomVariable()
        {
            CreateNewUserDefinedVariableDialog();
        }

        /// <summary>
        /// Works on the shell's scenario, not on this one, and creates no response here. Whether
        /// several layouts are allowed is taken from GUILayoutListViewModel.
        /// </summary>
        public void AddLLEAPGUILayout()
        {
            ResourcesDialogViewModel.LLEAPGUILayoutsBrowse(Globals.Shell.GetScenario(), GUILayoutListViewModel.IsMultipleGUILayoutAllowed);
        }

        /// <summary>
        /// Adds one GUI layout response. If this scenario has no layouts, it browses first; the
        /// response then names either the browsed file or the scenario's first layout.
        /// </summary>
        public void SetLLEAPGUILayout()
        {
            // Re-entry guard, shared through the static flag across all instances.
            if (alreadyCalled)
                return;
            alreadyCalled = true;
            string fileName = null;
            if (scenario.GUILayouts.Count == 0)
            {
                fileName = ResourcesDialogViewModel.LLEAPGUILayoutsBrowse(Globals.Shell.GetScenario(), false);
            }
            // Checked again after the browse, rather than with else. If the count is still zero,
            // no response is added.
            if (scenario.GUILayouts.Count > 0)
            {
                // With no file name from browsing, the first layout is used. Example: with two
                // layouts already present, browsing is skipped and GUILayouts[0] becomes the
                // response's file.
                if (string.IsNullOrEmpty(fileName))
                {
                    fileName = scenario.GUILayouts[0];
                }
                GUILayoutType layoutResponse = new GUILayoutType()
                {
                    FileName = fileName
                };
                GUILayoutResponse guiLayoutResponse = new GUILayoutResponse(layoutResponse, DeleteResponse, null);
                if (allResponses.GUILayoutResponses == null) allResponses.GUILayoutResponses = new GUILayoutResponsesType();
                allResponses.GUILayoutResponses.GUILayoutCol.Add(layoutResponse);
                ResponseList.Add(guiLayoutResponse);
                SelectedResponse = guiLayoutResponse;
                responseListHasChanged = true;
                NotifyOfPropertyChange(() => ResponseIdList);
                NotifyOfPropertyChange(() => ResponseList);
            }
            alreadyCalled = false;
        }

        /// <summary>
        /// GetIndex maps the given wrapper to a position in allResponses for the dialog. When
        /// called from EnterResponse, response is null.
        /// </summary>
        public void Comment(IResponseBase response=null)
        {
            CommentDialogViewModel vm = new CommentDialogViewModel(scenario);
            ResponseBrowse(vm, vm.GetIndex(allResponses, response));
        }

        /// <summary>
        /// Opens the instructor feedback dialog on a copy of the responses, at the index GetIndex
        /// finds for the given wrapper.
        /// </summary>
        public void InstructorFeedback(IResponseBase response=null)
        {
            InstructorFeedbackDialogViewModel vm = new InstructorFeedbackDialogViewModel();
            ResponseBrowse(vm, vm.GetIndex(allResponses, response));
        }

        /// <summary>
        /// Read by ResponseIdList, which hides the InputDialog entry once one exists.
        /// </summary>
        public bool HasInputDialogResponse
        {
            get
            {
                return allResponses.InputDialogResponse != null;
            }
        }
        /// <summary>
        /// Adds an input dialog response and creates a dialog definition first when the scenario
        /// has none.
        /// </summary>
        public void InputDialog()
        {
            if (scenario.ScenarioFile.InputDialogs == null)
            {
                CreateNewInputDialog();
            } 
            else if( scenario.ScenarioFile.InputDialogs.InputDialogCol.Count == 1)
            {
                // With one or more definitions, this branch and AddInputDialogResponse both use
                // the first dialog's name.
                CreateNamedInputDialogResponse(scenario.ScenarioFile.InputDialogs.InputDialogCol[0].DialogName);
            }
            else
            {
                AddInputDialogResponse();
            }
        }
        public void AddInputDialogResponse()
        {
            CreateNamedInputDialogResponse(scenario.ScenarioFile.InputDialogs.InputDialogCol[0].DialogName);
        }

        /// <summary>
        /// On confirm, the new definition is added to this scenario and, if different, to the
        /// shell's scenario, and a response referring to it is created.
        /// </summary>
        public void CreateNewInputDialog()
        {
            InputDialogDialogViewModel vm = new InputDialogDialogViewModel(scenario);
            vm.Closed += (sender, canceled) =>
            {
                if (!canceled)
                {
                    scenario.AddInputDialog(vm.Dialog);
                    if (scenario != Globals.Shell.GetScenario())
                    {
                        Globals.Shell.GetScenario().AddInputDialog(vm.Dialog);
                    }
                    CreateNamedInputDialogResponse(vm.Dialog.DialogName);
                }
            };
            Globals.WindowManager.ShowDialog(vm);
        }


        /// <summary>
        /// Allows at most one input dialog response: a second request returns without change. It
        /// sets the model's single slot rather than a collection, then flags the id list because
        /// the InputDialog entry must now be hidden.
        /// </summary>
        private void CreateNamedInputDialogResponse(string id)
        {
            if (allResponses.InputDialogResponse != null) return;
            InputDialogResponseType inputDialog = new InputDialogResponseType()
            {
                Id = id,
            };
            InputDialogResponse inputDialogResponse = new InputDialogResponse(inputDialog, scenario.ScenarioFile.InputDialogs, DeleteResponse, EditInputDialog, null);
            allResponses.InputDialogResponse = inputDialog;
            ResponseList.Add(inputDialogResponse);
            SelectedResponse = inputDialogResponse;
            responseListHasChanged = true;
            NotifyOfPropertyChange(() => ResponseIdList);
        }


        /// <summary>
        /// Opens the vocal sounds dialog on a copy of the responses; the argument is not read and
        /// the index is always -1.
        /// </summary>
        public void VocalSound(IResponseBase response=null)
        {
            ResponseBrowse(new VocalSoundsDialogViewModel(scenario), -1);
        }


        /// <summary>
        /// Gates ScenarioControl and hides all five scenario-control entries in ResponseIdList.
        /// </summary>
        public bool HasScenarioControlResponse
        {
            get
            {
                return allResponses.ScenarioControlResponse != null;
            }
        }

        /// <summary>
        /// Adds a response only when none exists, so a second call with another state is ignored
        /// until the first response is deleted. The response parameter is not read.
        /// </summary>
        public void ScenarioControl(ScenarioControlEnum state, bool gotoDebrief = false, IResponseBase response=null)
        {
            if (!HasScenarioControlResponse)
            {
                ScenarioControlResponseType scenarioControlResponse = new ScenarioControlResponseType()
                {
                    NewState = state,
                    DirectlyToDebriefAtEnd = gotoDebrief
                };
                // Only fast forward carries a duration, set to the wrapper's default.
                if (state == ScenarioControlEnum.FAST_FORWARD)
                {
                    scenarioControlResponse.Duration_Seconds = ScenarioControlResponse.DEFAULT_DURATION;
                }
                ScenarioControlResponse response2 = new ScenarioControlResponse(scenarioControlResponse, DeleteResponse, null);
                allResponses.ScenarioControlResponse = response2.Response;
                ResponseList.Add(response2);
                SelectedResponse = response2;
                responseListHasChanged = true;
                NotifyOfPropertyChange(() => ResponseIdList);
            }
        }

        /// <summary>
        /// Setting this rebuilds the list, so the change-state entry appears or disappears with the
        /// new condition.
        /// </summary>
        public ConditionViewModel EmbeddedCondition
        {
            get { return embeddedCondition; }
            set
            {
                embeddedCondition = value;
                Wrap();
            }
        }

        /// <summary>
        /// Passed to each ChangeStateResponse when it is built.
        /// </summary>
        public List<ChangeStateResponse.State> Frames { get; set; }
        /// <summary>
        /// True only when a condition is set and its NextId is non-zero; this is what makes Wrap
        /// add a change-state entry.
        /// </summary>
        public bool HasChangeState
        {
            get
            {
                return (embeddedCondition != null && embeddedCondition.NextId != 0);
            }
        }
        /// <summary>
        /// Records the change state by setting NextId to 1, and DeleteResponse sets it back to 0.
        /// ResponseIdList offers this entry only while embeddedCondition is set and NextId is not
        /// above 0, so the dereference below has a condition to act on.
        /// </summary>
        public void ChangeState()
        {
            if (!HasChangeState)
            {
                embeddedCondition.NextId = 1;
                var v = new ChangeStateResponse(embeddedCondition, Frames, DeleteResponse);

                ResponseList.Add(v);
                SelectedResponse = v;
                responseListHasChanged = true;
                NotifyOfPropertyChange(() => ResponseIdList);
            }
        }

        /// <summary>
        /// Adds an event response with a fixed default event id. Each call adds another entry, even
        /// one with the same id, which can be changed later through the response's wrapper.
        /// </summary>
        public void RegisterEvent()
        {
            var eventResponseType = new EventResponseType()
            {
                EventId = "Zalrevel.Drug.ABCIXIMAB"
            };
            EventResponse eventResponse = new EventResponse(eventResponseType, DeleteResponse, null);
            if (allResponses.EventResponses == null) allResponses.EventResponses = new EventResponsesType();
            allResponses.EventResponses.EventResponseCol.Add(eventResponseType);
            ResponseList.Add(eventResponse);
            SelectedResponse = eventResponse;
            responseListHasChanged = true;
            NotifyOfPropertyChange(() => ResponseIdList);
            NotifyOfPropertyChange(() => ResponseList);
        }
        #region Bindings

        /// <summary>
        /// Wrap writes the field and the create methods go through this property, so both act on
        /// whichever collection was last assigned.
        /// </summary>
        public ObservableCollection<IResponseBase> ResponseList
        {
            get { return responses; }
            set {
                responses = value;
                NotifyOfPropertyChange(() => ResponseList);
            }
        }

        /// <summary>
        /// This also controls deletion: DeleteResponse acts only on the response held here.
        /// </summary>
        public IResponseBase SelectedResponse
        {
            get { return selectedItem; }
            set {
                selectedItem = value;
                NotifyOfPropertyChange(() => SelectedResponse);
            }
        }

        /// <summary>
        /// Opens the response library for this view model, telling it whether the scenario is a
        /// handler.
        /// </summary>
        private void ResponseBrowse()
        {
            Globals.WindowManager.ShowDialog(new NonMedicalResponsesLibraryViewModel(this, scenario.IsHandler));
        }

        /// <summary>
        /// A new command is built on each read, and it has no can-execute check.
        /// </summary>
        public ICommand BrowseResponseCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    ResponseBrowse();
                }, null);
            }
        }

        /// <summary>
        /// The dialog works on a clone of the wrapped variable, so cancelling changes nothing. If
        /// the dialog is still editing on confirm, the clone's properties are copied onto the
        /// original object, which keeps existing references to it valid. Otherwise the clone is
        /// added as a new variable and a 60-second timer response is created for it.
        /// </summary>
        public void EditTimerVariable(IResponseBase response)
        {
            if (response != null && response is TimerVariableResponse)
            {
                TimerVariableResponse timerVariableResponse = response as TimerVariableResponse;
                VariableDefinitionType variable = timerVariableResponse.Variable.GetWrappedVariable();
                VariableDefinitionType clone = (VariableDefinitionType)variable.Clone();
                TimerDialogViewModel vm = new TimerDialogViewModel(scenario.ScenarioFile.UserDefinedVariables, clone, true);
                vm.Closed += (sender, canceled) =>
                {
                    if (!canceled)
                    {
                        if( vm.Editing )
                        { 
                            Tools.CopyProperties(clone, variable);
                        }
                        else
                        { 
                            scenario.AddUserDefinedVariable(clone);
                            if (scenario != Globals.Shell.GetScenario())
                            {
                                Globals.Shell.GetScenario().AddUserDefinedVariable(clone);
                            }
                            // Wrap runs before the new response is appended, so the new wrapper
                            // stays in the rebuilt list and remains the selected object;
                            // rebuilding afterwards would replace it with a fresh wrapper.
                            Wrap();
                            CreateNamedTimerVariableResponse(SetTypeEnum.SetTimer, vm.Name, 60);
                        }
                    }
                };
                Globals.WindowManager.ShowDialog(vm);
            }
        }
        /// <summary>
        /// Same flow as EditTimerVariable for non-timer variables. A new variable gets a response
        /// whose value and operation are the defaults for the type.
        /// </summary>
        public void EditUserDefinedVariable(IResponseBase response)
        {
            if (response != null && response is UserDefinedVariableResponse)
            {
                UserDefinedVariableResponse userDefinedVariableResponse = response as UserDefinedVariableResponse;
                VariableDefinitionType variable = userDefinedVariableResponse.Variable.GetWrappedVariable();
                VariableDefinitionType clone = (VariableDefinitionType)variable.Clone();
                UserDefinedVariableDialogViewModel vm = new UserDefinedVariableDialogViewModel(scenario.ScenarioFile.UserDefinedVariables, clone, true);
                vm.Closed += (sender, canceled) =>
                {
                    if (!canceled)
                    {
                        if (vm.Editing)
                        {
                            Tools.CopyProperties(clone, variable);
                        }
                        else
                        {
                            scenario.AddUserDefinedVariable(clone);
                            if (scenario != Globals.Shell.GetScenario())
                            {
                                Globals.Shell.GetScenario().AddUserDefinedVariable(clone);
                            }
                            // As in EditTimerVariable, the rebuild must come before the new
                            // response is appended so the selected wrapper is the one in the list.
                            Wrap();
                            CreateNamedUserDefinedVariableResponse(vm.Name, DataModelHelpers.GetDefaultValueByType(variable.Type), 
                                DataModelHelpers.GetDefaultOperationByType(variable.Type));
                        }
                    }
                };
                Globals.WindowManager.ShowDialog(vm);
            }
        }
        /// <summary>
        /// Finds the definition whose DialogName equals the response's Id. With no match, or no
        /// input dialogs, nothing opens. Confirmed edits are copied onto that definition and never
        /// added as a new one.
        /// </summary>
        public void EditInputDialog(IResponseBase response)
        {
            if( response != null && scenario.ScenarioFile.InputDialogs != null && response is InputDialogResponse)
            {
                InputDialogResponse inputDialogResponse = response as InputDialogResponse;
                InputDialogType original = null;
                foreach(InputDialogType inputDialog in scenario.ScenarioFile.InputDialogs.InputDialogCol)
                {
                    if( inputDialog.DialogName == inputDialogResponse.Id )
                    {
                        original = inputDialog;
                        break;
                    }
                }
                if (original == null) return;
                InputDialogType clone = (InputDialogType)original.Clone();
                InputDialogDialogViewModel vm = new InputDialogDialogViewModel(scenario, clone, true);
                vm.Closed += (sender, canceled) =>
                {
                    if (!canceled)
                    {
                        Tools.CopyProperties(clone, original);
                    }
                };
                Globals.WindowManager.ShowDialog(vm);
            }
        }
        /// <summary>
        /// Removes one response from both the list and the model. Throws when the response belongs
        /// to no known kind.
        /// </summary>
        public void DeleteResponse(IResponseBase response)
        {
            // Only the selected response is deleted; a call for any other response returns without
            // change.
            if( response != SelectedResponse) return;
            // The wrapper leaves the list first. The model is then searched kind by kind until one
            // collection reports a removal, so later kinds are skipped.
            ResponseList.Remove(response);
            bool found = false;
            if (!found && allResponses.MediaResponses != null)
            {
                found = AdditionalSymptomResponseBase.Remove(allResponses.MediaResponses.MediaResponseCol, response);
                // An emptied container is set to null rather than left empty, matching the null
                // checks used when wrapping and adding.
                if (allResponses.MediaResponses.MediaResponseCol.Count == 0) allResponses.MediaResponses = null;
            }
            if (!found && allResponses.UserDefinedVariableResponses != null)
            {
                found = AdditionalSymptomResponseBase.Remove(allResponses.UserDefinedVariableResponses.SingleValueResponseCol, response);
                if (allResponses.UserDefinedVariableResponses.SingleValueResponseCol.Count == 0) allResponses.UserDefinedVariableResponses = null;
            }
            if (!found && allResponses.EventResponses != null)
            {
                found = AdditionalSymptomResponseBase.Remove(allResponses.EventResponses.EventResponseCol, response);
                if (allResponses.EventResponses.EventResponseCol.Count == 0) allResponses.EventResponses = null;
            }
            if (!found && allResponses.GUILayoutResponses != null)
            {
                found = AdditionalSymptomResponseBase.Remove(allResponses.GUILayoutResponses.GUILayoutCol, response);
                if (allResponses.GUILayoutResponses.GUILayoutCol.Count == 0) allResponses.GUILayoutResponses = null;
            }
            if (!found && allResponses.TimerVariableResponses != null)
            {
                found = AdditionalSymptomResponseBase.Remove(allResponses.TimerVariableResponses.TimerVariableResponseCol, response);
                if (allResponses.TimerVariableResponses.TimerVariableResponseCol.Count == 0) allResponses.TimerVariableResponses = null;
            }
            if (!found && allResponses.VocalSoundResponses != null)
            {
                found = AdditionalSymptomResponseBase.Remove(allResponses.VocalSoundResponses.VocalSoundResponseCol, response);
                if (allResponses.VocalSoundResponses.VocalSoundResponseCol.Count == 0) allResponses.VocalSoundResponses = null;
            }
            if (!found && allResponses.CommentResponses != null)
            {
                found = AdditionalSymptomResponseBase.Remove(allResponses.CommentResponses.CommentResponseCol, response);
                if (allResponses.CommentResponses.CommentResponseCol.Count == 0) allResponses.CommentResponses = null;
            }
            if (!found && allResponses.InstructorFeedbackResponses != null)
            {
                found = AdditionalSymptomResponseBase.Remove(allResponses.InstructorFeedbackResponses.InstructorFeedbackResponseCol, response);
                if (allResponses.InstructorFeedbackResponses.InstructorFeedbackResponseCol.Count == 0) allResponses.InstructorFeedbackResponses = null;
            }
            // Single-object kinds are matched with EqualsResponse and cleared. They also flag the
            // id list, because their entries must be offered again.
            if (!found && response.EqualsResponse(allResponses.InputDialogResponse))
            {
                allResponses.InputDialogResponse = null;
                found = true;
                responseListHasChanged = true;
                NotifyOfPropertyChange(() => ResponseIdList);
            }
            if (!found && response.EqualsResponse(allResponses.ScenarioControlResponse))
            {
                allResponses.ScenarioControlResponse = null;
                found = true;
                responseListHasChanged = true;
                NotifyOfPropertyChange(() => ResponseIdList);
            }
            // A change state is not stored in allResponses, so there is nothing to remove from the
            // model here. Instead, embeddedCondition.NextId is reset to 0.
            if (!found && response is ChangeStateResponse)
            {
                embeddedCondition.NextId = 0;
                found = true;
                responseListHasChanged = true;
                NotifyOfPropertyChange(() => ResponseIdList);
            }
            // Reaching here means no kind matched. The wrapper has already left ResponseList when
            // this throws.
            if (!found)
            {
                throw new Exception("Unable to remove response: " + response.ToString());
            }
        }

        /// <summary>
        /// Runs the creation action for a picked id. Several ids lead to the same action, and any
        /// id that is not a NonMedicalResponseId, or any unlisted enum value, throws.
        /// </summary>
        private void EnterResponse(IResponseId response)
        {
            NonMedicalResponseId responseId = response as NonMedicalResponseId;
            if (responseId == null)
            {
                throw new Exception("Unable to convert IResponseId to NonMedicalResponseId");
            }
            if (responseId.EnumId == NonMedicalResponseEnum.SetTimer)
            {
                SetTimer();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.InstructorMessage)
            {
                InstructorFeedback();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.InputDialog)
            {
                InputDialog();
            }
            else if (responseId.EnumId == default(NonMedicalResponseEnum))
            {
                // Reached for the enum's default value only when that value is not SetTimer,
                // InstructorMessage or InputDialog, which are tested first.
                MediaFiles();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.LaunchMediaFile)
            {
                MediaFiles();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.LaunchRadiology)
            {
                MediaFiles();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.LogComment)
            {
                Comment();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.SetUserDefinedVariable)
            {
                SetCustomVariable();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.VocalSounds)
            {
                VocalSound();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.StartScenario)
            {
                ScenarioControl(ScenarioControlEnum.START, false);
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.EndScenario)
            {
                ScenarioControl(ScenarioControlEnum.END, false);
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.EndScenarioAndDebrief)
            {
                // Ends like EndScenario but passes gotoDebrief as true, which sets
                // DirectlyToDebriefAtEnd on the new response.
                ScenarioControl(ScenarioControlEnum.END, true);
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.PauseScenario)
            {
                ScenarioControl(ScenarioControlEnum.PAUSE, false);
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.FastForwardScenario)
            {
                // Fast forward is the only state that ScenarioControl gives a duration.
                ScenarioControl(ScenarioControlEnum.FAST_FORWARD, false);
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.SetGUILayout)
            {
                SetLLEAPGUILayout();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.ChangeState)
            {
                ChangeState();
            }
            else if (responseId.EnumId == NonMedicalResponseEnum.RegisterEvent)
            {
                RegisterEvent();
            }
            else
                throw new Exception("Unable to handle non medical response with id = " + responseId.EnumId);
        }

        /// <summary>
        /// The parameter is cast with as, so a parameter of another type reaches EnterResponse as
        /// null, and the cast there fails too and throws.
        /// </summary>
        public ICommand EnterResponseCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    EnterResponse(o as IResponseId);
                }, null);
            }
        }


        /// <summary>
        /// Rebuilt only when responseListHasChanged is set; otherwise the same list object is
        /// returned. The rebuild walks every name from Tools.GetNames and leaves out the entries
        /// that cannot be added right now.
        /// </summary>
        public List<IResponseId> ResponseIdList
        {
            get
            {
                if (responseListHasChanged)
                {
                    responseListHasChanged = false;
                    responseList = new List<IResponseId>();

                    foreach (NonMedicalResponseEnum enumId in Tools.GetNames<NonMedicalResponseEnum>())
                    {
                        // ChangeState is hidden for handler scenarios, when there is no embedded
                        // condition, or when NextId is already positive.
                        if(enumId == NonMedicalResponseEnum.ChangeState && 
                            (scenario.IsHandler == true || embeddedCondition == null || embeddedCondition.NextId > 0))
                        {
                            continue;
                        }
                        // All five scenario-control entries disappear once a scenario control
                        // response exists, since the model holds only one.
                        if ((enumId == NonMedicalResponseEnum.StartScenario ||
                            enumId == NonMedicalResponseEnum.EndScenario ||
                            enumId == NonMedicalResponseEnum.EndScenarioAndDebrief ||
                            enumId == NonMedicalResponseEnum.PauseScenario ||
                            enumId == NonMedicalResponseEnum.FastForwardScenario) &&
                            HasScenarioControlResponse)
                        {
                            continue;
                        }
                        // Hidden because CreateNamedInputDialogResponse ignores a second request.
                        if (enumId == NonMedicalResponseEnum.InputDialog && HasInputDialogResponse)
                        {
                            continue;
                        }
                        responseList.Add(new NonMedicalResponseId(enumId));
                    }
                }

                return responseList;
            }
        }

        /// <summary>
        /// Setting the same object again raises no notification.
        /// </summary>
        public IResponseId SelectedResponseId
        {
            get { return selectedResponseId; }
            set
            {
                if (value == selectedResponseId) return;
                selectedResponseId = value;
                NotifyOfPropertyChange(() => SelectedResponseId);
            }
        }
        /// <summary>
        /// Clears the selection when focus has left the parent of source. It keeps the selection
        /// when IsFocusInsideParent reports true, when focus sits on a ComboBoxItem in the same
        /// window, or when the selected response is being edited.
        /// </summary>
        public void Deselect(object source)
        {
            FrameworkElement element = source as FrameworkElement;
            if (element.IsFocusInsideParent()) return;

            Window wnd = Window.GetWindow(source as FrameworkElement);
            if (wnd != null)
            {
                object focus = FocusManager.GetFocusedElement(wnd);
                if (focus != null && focus is System.Windows.Controls.ComboBoxItem)
                    return;
            }
            if (SelectedResponse != null && !SelectedResponse.IsEditing)
                SelectedResponse = null;
        }
        /// <summary>
        /// Always true.
        /// </summary>
        public bool HasResponseIdList
        {
            get
            {
                return true;
            }
        }
        #endregion
    }
}
