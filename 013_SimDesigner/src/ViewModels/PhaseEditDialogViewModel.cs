/*
 * Backs the dialog that edits one phase, a LifeCycleViewModel, of the scenario open in the shell.
 * On construction it marks the phase as being edited, restores its window geometry, records the
 * phase names already in use, and rewrites drug-stop references in the shell's scenario to
 * infusion-stop IDs inside the undo manager's ignore scope. It then snapshots the phase's scenario
 * XML so PhaseHasChanges can compare against it later. Ok and Cancel fix the outcome and close the
 * screen, after which OnDeactivateAsync raises Closed with the canceled flag and drops the phase
 * reference and subscriptions. Phase import merges an unzipped phase file into the edited phase
 * and closes through ReOpenEditor; export writes either a spreadsheet listing or a zipped
 * one-phase scenario.
 */
using System.Windows;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace SimDesigner.ViewModels;

public class PhaseEditDialogViewModel : Screen, IEditable, IHandle<ApplicationEvents.UndoRedoEndEvent>
{
    /// <summary>
    /// The phase being edited; tool mode, editing flag and window geometry are stored on it, not
    /// here. It is set to null when the screen closes, so members that read it must not run after
    /// close.
    /// </summary>
    private LifeCycleViewModel original;
    /// <summary>
    /// Public flag, false from construction and set true only by ReOpenEditor just before it closes
    /// the dialog through Ok, so a close made to reload can be told apart from an ordinary one.
    /// </summary>
    public bool doReload;
    /// <summary>
    /// Set by the first Ok or Cancel that actually requests a close; later calls still reset the
    /// tool mode and editing flag but return before changing the outcome.
    /// </summary>
    private bool done;
    /// <summary>
    /// Local backing value for IsEditingNow; only a false value is also pushed to the phase.
    /// </summary>
    private bool isEditingNow;
    /// <summary>
    /// Starts true and is set by ValidatePhaseName after each rename; while false, OK is disabled
    /// and deactivation rolls the name back.
    /// </summary>
    private bool isDisplayNameValid = true;
    /// <summary>
    /// The phase name read in the constructor, used to undo a rename that collided with another
    /// phase name.
    /// </summary>
    private string _currentDisplayName = "";
    /// <summary>
    /// Distinct event view names of the shell's scenario, gathered once in the constructor and not
    /// refreshed after renames.
    /// </summary>
    private List<string> displayNames;
    /// <summary>
    /// Scenario XML captured at the end of the constructor, after the automatic ID conversion and
    /// validation; PhaseHasChanges compares against it.
    /// </summary>
    private string scenarioData = "";
    /// <summary>
    /// Starts true, so any close that does not pass through a successful Ok reports cancellation;
    /// only Ok sets it false.
    /// </summary>
    private bool canceled = true;
    /// <summary>
    /// Window size and position mirrors; their setters write through to the phase so the next
    /// dialog for it opens with the same geometry.
    /// </summary>
    private Size _wsize;
    private Point _wpos;

    /// <summary>
    /// Raised from OnDeactivateAsync when the screen is closing, with the Canceled value as its
    /// second argument.
    /// </summary>
    public ClosedEventHandler Closed;

    public IEditViewable EditedObject => original;

    /// <summary>
    /// Serializes the whole scenario file on each read and compares the text with the snapshot, so
    /// an edit that is later reverted to identical XML reports no changes.
    /// </summary>
    public bool PhaseHasChanges => scenarioData != original.Scenario.ScenarioFile.ToXml();

    /// <summary>
    /// The mode lives on the phase, so it survives the dialog being closed and reopened; the setter
    /// also raises change for the two derived mode flags that depend on it.
    /// </summary>
    public EditToolStateEnum EditToolState
    {
        get
        {
            return original.PhaseEditToolState;
        }

        set
        {
            original.PhaseEditToolState = value;
            NotifyOfPropertyChange(() => EditToolState);
            NotifyOfPropertyChange(() => IsModeSelectEvents);
            NotifyOfPropertyChange(() => IsModeSelectPhases);
        }
    }

    /// <summary>
    /// True only while events are being picked for copying to other phases.
    /// </summary>
    public bool IsModeSelectEvents => original.PhaseEditToolState == EditToolStateEnum.SelectEventsToCopyToPhases;

    /// <summary>
    /// True only while target phases for a copy are being picked.
    /// </summary>
    public bool IsModeSelectPhases => original.PhaseEditToolState == EditToolStateEnum.SelectTargetPhasesForCopy;

    public bool IsDisplayNameValid => isDisplayNameValid;

    public string DisplayName => EditedObject.DisplayNameEdit;

    /// <summary>
    /// OK needs both the phase's own validity and a name that did not collide; Rename raises change
    /// for this after each validation.
    /// </summary>
    public bool IsOkEnabled => EditedObject.IsOkEnabled && IsDisplayNameValid;

    /// <summary>
    /// Setting true only changes the local flag, while setting false also clears the phase's flag,
    /// so the phase can be released from here but not marked as editing.
    /// </summary>
    public bool IsEditingNow
    {
        get
        {
            return isEditingNow;
        }

        set
        {
            isEditingNow = value;
            if (!value)
                original.IsEditingNow = false;
            NotifyOfPropertyChange(() => IsEditingNow);
        }
    }

    public Size LastWindowSize
    {
        get
        {
            return _wsize;
        }

        set
        {
            _wsize = value;
            original.LastWindowSize = _wsize;
        }
    }

    public Point LastWindowPosition
    {
        get
        {
            return _wpos;
        }

        set
        {
            _wpos = value;
            original.LastWindowPosition = _wpos;
        }
    }

    /// <summary>
    /// Subscribes to the event aggregator first so UndoRedoEndEvent reaches HandleAsync, then marks
    /// the phase as being edited before any other setup.
    /// </summary>
    public PhaseEditDialogViewModel(LifeCycleViewModel original)
    {
        Globals.EventAggregator.SubscribeOnPublishedThread(this);
        doReload = false;
        this.original = original;
        this.original.IsEditingNow = true;
        // A stored height of zero is treated as a phase that was never sized; it is given 1200 by
        // 700 before the values are copied.
        if (original.LastWindowSize.Height == 0)
        {
            original.LastWindowSize = new Size(1200, 700);
        }

        // Assigning through the properties writes the same values back to the phase, keeping the
        // fields and the phase in step.
        LastWindowSize = original.LastWindowSize;
        LastWindowPosition = original.LastWindowPosition;

        if (Globals.SettingsManager.Settings.UseMultipleWindows) // force SimDesigner parent so we can use multiple windows
            Parent = Globals.Shell;

        // Names and the current name are captured before any rename can happen, so rollback and
        // duplicate checks use the state at dialog open.
        InitCurrentPhaseNames();
        _currentDisplayName = DisplayName;
        
        // The drug-stop conversion and validation run between PushIgnore and PopIgnore, the same
        // bracket Undo and Redo use around their own changes, so they happen inside the undo
        // manager's ignore scope rather than as user edits.
        UndoManager.PushIgnore();
        ConvertToInfusionStop(Globals.Shell.GetScenario().ScenarioFile);
        ScenarioValidation.Validate(this.original.Scenario.ScenarioFile, this.original.Scenario.ScenarioVersion, null);
        UndoManager.PopIgnore();

        // Taken after the automatic rewrite, so the conversion alone does not make PhaseHasChanges
        // report true.
        scenarioData = this.original.Scenario.ScenarioFile.ToXml();

        // Removed again in OnDeactivateAsync when the screen closes.
        UndoManager.PropertyChanged += UndoManager_PropertyChanged;
    }

    /// <summary>
    /// Reads from the shell's scenario; Distinct drops repeated names because the list is only used
    /// for Contains lookups in ValidatePhaseName.
    /// </summary>
    private void InitCurrentPhaseNames()
    {
        var eventViews = Globals.Shell.GetScenario().ScenarioFile.EventViews;
        displayNames = eventViews.EventViewCol.Select(x => x.DisplayName.PrimitiveValue).Distinct().ToList();
    }

    /// <summary>
    /// Walks each event view in two passes. In Categories, a drug event whose ID still carries the
    /// start prefix and that has an administration entry flagged StopAdmin gets its ID converted to
    /// the infusion-stop form. In Frames, each drug infusion condition that tests the not-started
    /// case against a start-prefixed ID gets IdToTest converted. Event views with null or empty
    /// Categories or Frames skip that pass.
    /// </summary>
    private void ConvertToInfusionStop(ScenarioFile scenarioFile)
    {
        foreach (var ev in scenarioFile.EventViews.EventViewCol)
        {
            if (ev.Categories != null && ev.Categories.CategoryCol.Count > 0)
            {
                foreach (var cat in ev.Categories.CategoryCol)
                {
                    foreach (var vic in cat.ViewItemsCol)
                    {
                        foreach (var vi in vic.ViewItemCol)
                        {
                            if (vi.IsDrugEvent())
                            {
                                foreach (var da in vi.DrugEvent.DrugAdminCol)
                                {
                                    // Once an entry matches, the ID is converted, and the
                                    // remaining entries of the same event test the converted ID
                                    // against IsDrugStartEvent.
                                    if (da.StopAdmin && IdPrefix.IsDrugStartEvent(vi.DrugEvent.Id))
                                    {
                                        vi.DrugEvent.Id = IdPrefix.ConvertToInfusionStopEvent(vi.DrugEvent.Id); 
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (ev.Frames != null && ev.Frames.ExecutionElementCol.Count > 0)
            {
                foreach (var ee in ev.Frames.ExecutionElementCol)
                {
                    if (ee.Conditions != null && ee.Conditions.ConditionCol.Count > 0)
                    {
                        foreach (var c in ee.Conditions.ConditionCol)
                        {
                            if (c.ConditionType() is DrugInfusionConditionType di)
                            {
                                // Conditions with WhenStarted true keep their start ID; only the
                                // not-started case is rewritten.
                                if (di is { WhenStarted: false } && IdPrefix.IsDrugStartEvent(di.IdToTest))
                                {
                                    di.IdToTest = IdPrefix.ConvertToInfusionStopEvent(di.IdToTest);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public bool Canceled => canceled;

    /// <summary>
    /// Resets the tool mode and the phase's editing flag on every call, even a repeated one. It
    /// closes only when the phase reports IsValid; an invalid phase leaves the dialog open with
    /// done still false, so Ok can be tried again. TryCloseAsync is not awaited, so the catch only
    /// sees exceptions thrown while starting it.
    /// </summary>
    public void Ok()
    {
        EditToolState = EditToolStateEnum.NotActive;
        original.IsEditingNow = false;

        if (done)
            return;

        if (original.IsValid)
        {
            done = true;
            canceled = false;
            try
            {
                _ = TryCloseAsync();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Unlike Ok, closes without checking the phase's validity and reports Canceled as true.
    /// </summary>
    public void Cancel()
    {
        EditToolState = EditToolStateEnum.NotActive;
        original.IsEditingNow = false;

        if (done)
            return;

        done = true;
        canceled = true;
        try
        {
            _ = TryCloseAsync();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Clears only the phase's editing flag; the local IsEditingNow value stays as it was.
    /// </summary>
    public void EditingFinished()
    {
        original.IsEditingNow = false;
    }

    /// <summary>
    /// Runs on every deactivation, not only on close, so the tool mode is reset and a colliding
    /// name is rolled back either way.
    /// </summary>
    protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        EditToolState = EditToolStateEnum.NotActive;

        // A duplicate name left by Rename is replaced by the name captured in the constructor, so
        // the colliding name does not stay on the phase.
        if (!IsDisplayNameValid && EditedObject != null)
            if (EditedObject.DisplayName != _currentDisplayName)
                EditedObject.DisplayName = _currentDisplayName;

        // Closed is raised before the phase reference is cleared, so handlers can still reach
        // EditedObject and the phase through this dialog.
        if (close)
        {
            Closed?.Invoke(this, Canceled);
        }

        // Teardown happens only on close; after it, members that read the phase fail, and this
        // dialog no longer receives undo events.
        if (close)
        {
            original = null;
            Globals.EventAggregator.Unsubscribe(this);
            UndoManager.PropertyChanged -= UndoManager_PropertyChanged;
        }

        return base.OnDeactivateAsync(close, cancellationToken);
    }

    /// <summary>
    /// Opens a text dialog prefilled with the current name. On confirmation the new name is written
    /// to the phase first and only then checked, so a duplicate stays on the phase with OK disabled
    /// until another rename or deactivation replaces it.
    /// </summary>
    public void Rename()
    {
        var vm = new EditTextDialogViewModel(Resources.Application.LifeCycleViewModel_EditNameTitle, string.Format(Resources.Application.LifeCycleViewModel_EditNameLabel, EditedObject.DisplayName), EditedObject.DisplayName);
        vm.Closed = (sender, canceled) =>
        {
            if (!canceled)
            {
                EditedObject.DisplayName = vm.Text;
                ValidatePhaseName(EditedObject.DisplayName);

                NotifyOfPropertyChange(() => DisplayName);
                NotifyOfPropertyChange(() => IsOkEnabled);
            }
        };
        Globals.WindowManager.ShowDialog(vm);
    }

    /// <summary>
    /// Uses List.Contains, an exact, case-sensitive match: with names "Phase 1" and "Phase 2",
    /// renaming to "Phase 2" fails and shows the message, while "phase 2" passes. The validity flag
    /// is set before the message dialog opens, so an exception swallowed while showing it does not
    /// change the result.
    /// </summary>
    private void ValidatePhaseName(string phaseName)
    {
        try
        {
            isDisplayNameValid = !displayNames.Contains(phaseName);
            if (!IsDisplayNameValid)
            {
                var savePhaseMessage = new CustomMessageViewModel(Resources.Application.PhaseEditorViewModel_PhaseNameAlreadyExists_Title);
                savePhaseMessage.Message1 = Resources.Application.PhaseEditorViewModel_PhaseNameAlreadyExists_Message;
                savePhaseMessage.ENABLED_OK = true;
                savePhaseMessage.VISIBLE_OK = Visibility.Visible;
                Globals.WindowManager.ShowDialog(savePhaseMessage);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Copying needs at least one phase besides this one; with one lifecycle or none a warning is
    /// shown and the tool mode is left unchanged.
    /// </summary>
    public void ShowCopyEventsToPhases()
    {
        if (Globals.Shell.ScenarioViewModel.LifeCycleCol.Lifecycles.Count <= 1)
        {
            MessageBox.Show(Resources.Application.Warning_NoPhasesToCopyTo);
            return;
        }

        EditToolState = EditToolStateEnum.SelectEventsToCopyToPhases;
    }

    /// <summary>
    /// Load phase: the chosen phase file is unpacked into the Phase folder, as Save phase packs
    /// it, and merged into this phase with the parts the load dialog chooses.
    /// </summary>
    public void PhaseImport()
    {
        var openFileDialog = new CustomOpenFileDialog(UnifiedTools.FileLocationEnum.Phase);
        if (openFileDialog.ShowDialog() != true)
            return;
        // The Phase folder is emptied before unzipping so files left from an earlier import or
        // export are not merged in.
        Storage.CleanupFiles(RootFolder.Phase);
        using (var stream = openFileDialog.File.OpenRead())
            _ = Storage.UnzipScenario(stream, RootFolder.Phase);
        // Opened in load mode to ask which parts of the file to import.
        var vm = new PhaseLoadSaveDialogViewModel(false);
        _ = Globals.WindowManager.ShowDialog(vm);
        // StatesOnly imports states without events, EventOnly imports events without states, and
        // any other choice imports both; the file name is passed on for the merge tools' conflict
        // handling.
        vm.Closed += (sender, canceled) =>
        {
            if (!canceled)
                PhaseImport(openFileDialog.File.Name, vm.LoadSaveChoice != PhaseLoadSaveDialogViewModel.PhaseLoadSaveEnum.StatesOnly, vm.LoadSaveChoice != PhaseLoadSaveDialogViewModel.PhaseLoadSaveEnum.EventOnly);
        };
    }

    /// <summary>
    /// Loads Scenario.xml from the unzipped Phase folder into a separate Scenario, trims it to the
    /// chosen parts, copies the files it references and merges its variables into the shell
    /// scenario. The edited phase's own categories, frames and handlers are then inserted ahead of
    /// the imported ones, the combined event view is copied onto the phase with its name kept, and
    /// the dialog closes through ReOpenEditor.
    /// </summary>
    private void PhaseImport(string fileName, bool importEvents, bool importStates)
    {
        bool mergeConflicts = false;
        bool mergeUDVconflicts = false;

        Scenario sc = new Scenario();

        // Closed in the finally block, including when parsing fails and the method returns early.
        Stream scenario = new MemoryStream();
        try
        {
            _ = Storage.ReadFile("Scenario.xml", ref scenario, RootFolder.Phase);
            sc.ScenarioFile.FromXmlStream(scenario);

            // Only the first event view of the file is used; PhaseExport writes its phase there.
            if (sc.ScenarioFile.EventViews != null)
            {
                if (sc.ScenarioFile.EventViews.EventViewCol[0].Categories != null && importEvents == false)
                {
                    sc.ScenarioFile.EventViews.EventViewCol[0].Categories = null;
                }

                if (sc.ScenarioFile.EventViews.EventViewCol[0].Frames != null && importStates == false)
                {
                    sc.ScenarioFile.EventViews.EventViewCol[0].Frames = null;
                }

                // In theme mode handlers from the file are dropped entirely.
                if (Globals.Shell.IsTheme && sc.ScenarioFile.EventViews.EventViewCol[0].Handlers != null)
                {
                    sc.ScenarioFile.EventViews.EventViewCol[0].Handlers = null;
                }
            }
            // Brings imported IDs into the same infusion-stop form the constructor gave the
            // shell's scenario.
            ConvertToInfusionStop(sc.ScenarioFile);
        }
        catch
        {
            _ = Globals.MessageBox(Resources.Application.PhaseEditorViewModel_FileFormatNotValid, MessageBoxButton.OK);
            return;
        }
        finally
        {
            scenario.Close();
        }

        // XML tree of the trimmed import; the path queries below look up file references in it, so
        // files referenced only by stripped parts are not copied.
        var XRoot = sc.GetXRoot(sc.ScenarioFile.ToXml());

        // Each copy that returns false marks a file conflict; the flags are OR-ed, so copying
        // continues and any single failure is reported at the end. After each copy, the in-use
        // names are added to the import's own lists.
        mergeConflicts |= !sc.CopyFilesFromZipFolder(sc.VocalSoundsInUse, RootFolder.Sounds, RootFolder.Phase);
        sc.VocalSoundsInUse.ToList().Apply(v => sc.VocalSoundNames.Add(v));

        // Media responses are looked up against three target folders, media, lab and radiology,
        // with the same query.
        mergeConflicts |= !sc.CopyFilesFromZipFolder(@"//MediaResponse", "FileName", RootFolder.Media, RootFolder.Phase, XRoot);
        mergeConflicts |= !sc.CopyFilesFromZipFolder(@"//MediaResponse", "FileName", RootFolder.Lab, RootFolder.Phase, XRoot);
        mergeConflicts |= !sc.CopyFilesFromZipFolder(@"//MediaResponse", "FileName", RootFolder.Radiology, RootFolder.Phase, XRoot);
        sc.MediaFilesInUse.ToList().Apply(v => sc.MediaFiles.Add(v));

        mergeConflicts |= !sc.CopyFilesFromZipFolder(@"//Handler", "Name", RootFolder.Handler, RootFolder.Phase, XRoot);
        sc.HandlersInUse.ToList().Apply(v => sc.Handlers.Add(v));

        mergeConflicts |= !sc.CopyFilesFromZipFolder(@"//Trend", "FileName", RootFolder.Trend, RootFolder.Phase, XRoot);
        sc.TrendsInUse.ToList().Apply(v => sc.Trends.Add(v));

        mergeConflicts |= !sc.CopyFilesFromZipFolder(@"//Category", "IconId", RootFolder.Icons, RootFolder.Phase, XRoot);

        // Object and List variables from the file are added to the shell scenario up front unless
        // one already matches through EqualsTo; variables of other types are left to
        // MergeUserDefinedVars.
        foreach (var udv in sc.UserDefinedVariables)
        {
            if (((udv.Type == VariableTypeEnum.Object) || (udv.Type == VariableTypeEnum.List)))
            {
                bool exists = false;
                foreach (var old_udv in Globals.Shell.GetScenario().UserDefinedVariables)
                {
                    if (udv.EqualsTo(old_udv))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    Globals.Shell.GetScenario().AddUserDefinedVariable(udv);
                }
            }
        }

        // Variable conflicts are tracked apart from file conflicts so the final message can tell
        // them apart; variables merge both ways, files only into the scenario.
        mergeUDVconflicts |= !Tools.MergeUserDefinedVars(Globals.Shell.GetScenario(), sc, Tools.MergeDirection.MergeBoth, fileName);
        mergeConflicts |= !Tools.MergeExternalFiles(Globals.Shell.GetScenario(), sc, Tools.MergeDirection.MergeToScenario, fileName, false);

        var newEventView = original.EventView;
        var existingCategories = sc.ScenarioFile.EventViews.EventViewCol[0].Categories;

        if (newEventView.Categories != null)
        {
            // Categories from the file whose names clash with the edited phase's categories are
            // renamed before the two lists are combined.
            ValidateCategoryNames(existingCategories, newEventView.Categories);
            // Inserting the phase's category i at index i keeps the phase's categories first, in
            // their order, and the imported ones after: phase [A, B] with imported [X] gives [A,
            // X] then [A, B, X]. A failed insert is swallowed and the loop goes on.
            for (int i = 0; i < newEventView.Categories.CategoryCol.Count; i++)
            {
                var c = newEventView.Categories.CategoryCol[i];
                try
                {
                    if (sc.ScenarioFile.EventViews.EventViewCol[0].Categories == null)
                        sc.ScenarioFile.EventViews.EventViewCol[0].Categories = new CategoriesType();
                    sc.ScenarioFile.EventViews.EventViewCol[0].Categories.CategoryCol.Insert(i, c);
                }
                catch
                {
                }
            }
        }

        // Imported frames, their layout entries and their condition targets are shifted by the
        // next free storage ID so they cannot collide with IDs already in the phase: with offset
        // 40, frame 3 whose condition points at 5 becomes frame 43 pointing at 45.
        uint offset = original.Scenario.GetNextStorageID();

        if (sc.ScenarioFile.EventViews.EventViewCol[0].Frames != null)
        {
            foreach (var e in sc.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol)
            {
                // The frame takes its position from the first layout entry with its pre-shift ID,
                // and that entry is shifted too; a frame with no layout entry keeps its location
                // but is still shifted.
                foreach (var el in sc.ScenarioFile.DesignerLayout.ElementLayoutCol)
                {
                    if (el.StorageId == e.StorageId)
                    {
                        e.Location = new Point(el.SizeLocation.TopLeftX, el.SizeLocation.TopLeftY);
                        el.StorageId += offset;
                        break;
                    }
                }
                e.StorageId += offset;
                //for pasted events we need to update the storage id of linked to conditions
                if (e.Conditions != null)
                {
                    foreach (var c in e.Conditions.ConditionCol)
                    {
                        c.ConditionType().NextExecutionElementStorageId += offset;
                    }
                }
            }
        }

        // The phase's own frames go in front of the imported ones, unshifted, the same way
        // categories were combined.
        if (newEventView.Frames != null)
        {
            for (int i = 0; i < newEventView.Frames.ExecutionElementCol.Count; i++)
            {
                var c = newEventView.Frames.ExecutionElementCol[i];
                try
                {
                    if (sc.ScenarioFile.EventViews.EventViewCol[0].Frames == null)
                        sc.ScenarioFile.EventViews.EventViewCol[0].Frames = new ExecutionElementsType();
                    sc.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol.Insert(i, c);
                }
                catch
                {
                }
            }
        }

        // Phase handlers are inserted in front unless an identical handler already came from the
        // file, so duplicates are not added twice.
        if (newEventView.Handlers != null)
        {
            for (int i = 0; i < newEventView.Handlers.HandlerCol.Count; i++)
            {
                var h = newEventView.Handlers.HandlerCol[i];
                try
                {
                    if (sc.ScenarioFile.EventViews.EventViewCol[0].Handlers == null)
                        sc.ScenarioFile.EventViews.EventViewCol[0].Handlers = new HandlersType();
                    if (!HandlerExists(sc.ScenarioFile.EventViews.EventViewCol[0].Handlers, h))
                    {
                        sc.ScenarioFile.EventViews.EventViewCol[0].Handlers.HandlerCol.Insert(i, h);
                    }
                }
                catch
                {
                }
            }
        }

        // The name is cloned before CopyProperties overwrites the phase's event view with the
        // combined one and restored afterwards, so the phase keeps its name rather than the
        // file's.
        var newDisplayName = (TranslatableStringType)newEventView.DisplayName.Clone();
        Tools.CopyProperties(sc.ScenarioFile.EventViews.EventViewCol[0], original.EventView);
        Scenario.FixStorageIdsForEventView(original.EventView);
        original.EventView.DisplayName = newDisplayName;

        // Missing events are filled in only outside theme mode.
        if (!Globals.Shell.IsTheme)
            original.AddMissingEvents();

        // The change is announced as a scenario load; the marshal f => f() starts handlers on the
        // calling thread and the task is not awaited.
        _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.ScenarioLoaded(), f => f());

        // The message is chosen by which kinds of conflict occurred; with neither, no message is
        // shown. Texts pass through PatchScenarioToTheme first.
        if (mergeConflicts && !mergeUDVconflicts)
            _ = Globals.MessageBox(Localization.PatchScenarioToTheme(Resources.Application.PhaseEditorViewModel_FileConflictsMessage), MessageBoxButton.OK);
        else if (!mergeConflicts && mergeUDVconflicts)
            _ = Globals.MessageBox(Localization.PatchScenarioToTheme(Resources.Application.PhaseEditorViewModel_ConflictsMessage), MessageBoxButton.OK);
        else if (mergeConflicts && mergeUDVconflicts)
            _ = Globals.MessageBox(Localization.PatchScenarioToTheme(Resources.Application.PhaseEditorViewModel_FileAndUDVConflictsMessage), MessageBoxButton.OK);

        ReOpenEditor();
    }

    /// <summary>
    /// Sets doReload, brings forward the window whose content is bound to this dialog, and closes
    /// through Ok. Ok still closes only for a valid phase that is not already done, so in other
    /// cases the dialog stays open with doReload left true.
    /// </summary>
    private void ReOpenEditor()
    {
        doReload = true;
        if (Application.Current != null)
        {
            foreach (var win in Application.Current.Windows)
            {
                if (((Window)win).Content != null && ((FrameworkElement)((Window)win).Content).DataContext == this)
                {
                    ((Window)win).Activate();
                    break;
                }
            }
        }
        Ok();
    }

    /// <summary>
    /// Both inputs are cloned so the caller's handler and list are not altered. Only the candidate
    /// has empty TimerId attributes removed; each existing handler is serialized as is and compared
    /// by XNode.DeepEquals with whitespace preserved, so the first exact match returns true.
    /// </summary>
    private bool HandlerExists(HandlersType handlersType, HandlerExecutionElementsType he)
    {
        var _he = (HandlerExecutionElementsType)he.Clone();
        var _handlersType = (HandlersType)handlersType.Clone();
        RemoveAttributesBeforeTest(_he);
        var expected = XDocument.Parse(_he.ToXml(), LoadOptions.PreserveWhitespace);
        foreach (var h in _handlersType.HandlerCol)
        {
            var given = XDocument.Parse(h.ToXml(), LoadOptions.PreserveWhitespace);
            if (XNode.DeepEquals(given, expected))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Works on the XML text: the exact text TimerId="" is removed and the result parsed back, so
    /// &lt;Handler Name="A" TimerId=""&gt; becomes &lt;Handler Name="A" &gt;, which parses to the
    /// same element minus the attribute. Any failure leaves the handler unchanged.
    /// </summary>
    private static void RemoveAttributesBeforeTest(HandlerExecutionElementsType h)
    {
        try
        {
            var x = h.ToXml();
            x = x.Replace("TimerId=\"\"", "");
            h.FromXml(x);
        }
        catch
        {
        }
    }

    /// <summary>
    /// For each category in the first list, collects the second list's names that start with its
    /// name and tries the name, then name plus " 1", " 2" and so on until one is free: "Airway"
    /// against "Airway" and "Airway 1" becomes "Airway 2". Names are checked only against the
    /// second list, and a null list on either side skips the whole check.
    /// </summary>
    private void ValidateCategoryNames(CategoriesType newCategories, CategoriesType existingCategories)
    {
        if (newCategories == null || existingCategories == null)
            return;

        foreach (var cat in newCategories.CategoryCol)
        {
            var categoryName = cat.DisplayName.PrimitiveValue;
            var existingNames = existingCategories.CategoryCol.Where(x => x.DisplayName.PrimitiveValue.StartsWith(categoryName)).Select(o => o.DisplayName.PrimitiveValue).ToList();
            var nameExists = true;
            var index = 0;
            var tmpName = categoryName;

            while (nameExists)
            {
                nameExists = existingNames.Contains(tmpName);
                if (nameExists)
                {
                    index++;
                    tmpName = categoryName + " " + index;
                }
            }

            if (cat.DisplayName.PrimitiveValue != tmpName)
            {
                cat.DisplayName.PrimitiveValue = tmpName;
            }
        }
    }

    public void PhaseExport()
    {
        var saveFileDialog = new CustomSaveFileDialog("", UnifiedTools.FileLocationEnum.Phase);
        saveFileDialog.SetFilter(UnifiedTools.FileLocationEnum.Phase, UnifiedTools.FileLocationEnum.AllowSaveAsXLS);

        if (saveFileDialog.ShowDialog() == true)
        {
            try
            {
                // Only a name ending in lowercase .xls takes the spreadsheet branch; anything else
                // is saved as a zipped phase file.
                if (saveFileDialog.SafeFileName.EndsWith(".xls"))
                {
                    using (var saveStream = saveFileDialog.OpenFile())
                    {
                        int totalRowsCount = original.EventView.Categories.CategoryCol.Count;

                        using (var sw = new StreamWriter(saveStream))
                        {
                            sw.WriteLine("");
                            sw.WriteLine("");
                            sw.WriteLine("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"");
                            sw.WriteLine(" xmlns:o=\"urn:schemas-microsoft-com:office:office\"");
                            sw.WriteLine(" xmlns:x=\"urn:schemas-microsoft-com:office:excel\"");
                            sw.WriteLine(" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"");
                            sw.WriteLine(" xmlns:html=\"http://www.w3.org/TR/REC-html40/\">");
                            sw.WriteLine(" <DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\">");
                            sw.WriteLine("  <Author>SimDesigner</Author>");
                            sw.WriteLine($"  <Created>{DateTime.Now.ToString("yyyy-MM-dd")}T{DateTime.Now.ToString("HH:mm:ss")}Z</Created>");
                            sw.WriteLine("  <Company>Zalrevel</Company>");
                            sw.WriteLine("  <Version>11.6408</Version>");
                            sw.WriteLine(" </DocumentProperties>");
                            sw.WriteLine(" <ExcelWorkbook xmlns=\"urn:schemas-microsoft-com:office:excel\">");
                            sw.WriteLine("  <WindowHeight>8955</WindowHeight>");
                            sw.WriteLine("  <WindowWidth>11355</WindowWidth>");
                            sw.WriteLine("  <WindowTopX>480</WindowTopX>");
                            sw.WriteLine("  <WindowTopY>15</WindowTopY>");
                            sw.WriteLine("  <ProtectStructure>False</ProtectStructure>");
                            sw.WriteLine("  <ProtectWindows>False</ProtectWindows>");
                            sw.WriteLine(" </ExcelWorkbook>");
                            sw.WriteLine(" <Styles>");
                            sw.WriteLine("  <Style ss:ID=\"Default\" ss:Name=\"Normal\">");
                            sw.WriteLine("   <Alignment ss:Vertical=\"Bottom\"/>");
                            sw.WriteLine("   <Borders/>");
                            sw.WriteLine("   <Font/>");
                            sw.WriteLine("   <Interior/>");
                            sw.WriteLine("   <Protection/>");
                            sw.WriteLine("  </Style>");
                            sw.WriteLine("  <Style ss:ID=\"s21\">");
                            sw.WriteLine("   <Alignment ss:Vertical=\"Bottom\" ss:WrapText=\"1\"/>");
                            sw.WriteLine("  </Style>");
                            sw.WriteLine(" </Styles>");
                            sw.WriteLine(" <Worksheet ss:Name=\"MyReport\">");
                            sw.WriteLine($"  <Table ss:ExpandedColumnCount=\"{""+3}\" ss:ExpandedRowCount=\"{""+237}\" x:FullColumns=\"1\"");
                            sw.WriteLine("   x:FullRows=\"1\">");

                            // One row per category with its name in the first column, then one row
                            // per item group with its name in the second column, then one row per
                            // item with its Name() in the third column.
                            for (int i = 0; i < original.EventView.Categories.CategoryCol.Count; i++)
                            {
                                var c = original.EventView.Categories.CategoryCol[i];
                                sw.WriteLine(@"<Row>");
                                sw.Write(@"<Cell ss:StyleID=""s21""><Data ss:Type=""String"">");
                                sw.Write(c.DisplayName.PrimitiveValue);
                                sw.WriteLine(@"</Data></Cell>");
                                sw.WriteLine(@"</Row>");

                                // Counts groups within the current category and restarts at zero
                                // for each category.
                                var ti = 0;
                                foreach (var e in c.ViewItemsCol)
                                {
                                    sw.WriteLine(@"<Row>");
                                    sw.Write(@"<Cell ss:StyleID=""s21""><Data ss:Type=""String""></Data></Cell>");
                                    sw.Write(@"<Cell ss:StyleID=""s21""><Data ss:Type=""String"">");
                                    // Unnamed groups get fixed labels: the first in a category
                                    // reads "Correct treatment", every later one "Related events".
                                    sw.Write(e.DisplayName.PrimitiveValue == "" ? ti == 0 ? "Correct treatment" : "Related events" : e.DisplayName.PrimitiveValue);
                                    sw.WriteLine(@"</Data></Cell>");
                                    sw.WriteLine(@"</Row>");

                                    foreach (var se in e.ViewItemCol)
                                    {
                                        sw.WriteLine(@"<Row>");
                                        sw.Write(@"<Cell ss:StyleID=""s21""><Data ss:Type=""String""></Data></Cell>");
                                        sw.Write(@"<Cell ss:StyleID=""s21""><Data ss:Type=""String""></Data></Cell>");
                                        sw.Write(@"<Cell ss:StyleID=""s21""><Data ss:Type=""String"">");
                                        sw.Write(se.Name());
                                        sw.WriteLine(@"</Data></Cell>");
                                        sw.WriteLine(@"</Row>");
                                    }
                                    ti++;
                                }
                            }

                            sw.WriteLine("  </Table>");
                            sw.WriteLine(@"  <WorksheetOptions xmlns=""urn:schemas-microsoft-com:office:excel"">");
                            sw.WriteLine("   <Selected/>");
                            sw.WriteLine("   <Panes>");
                            sw.WriteLine("    <Pane>");
                            sw.WriteLine("     <Number>3</Number>");
                            sw.WriteLine("     <ActiveRow>1</ActiveRow>");
                            sw.WriteLine("    </Pane>");
                            sw.WriteLine("   </Panes>");
                            sw.WriteLine("   <ProtectObjects>False</ProtectObjects>");
                            sw.WriteLine("   <ProtectScenarios>False</ProtectScenarios>");
                            sw.WriteLine("  </WorksheetOptions>");
                            sw.WriteLine(" </Worksheet>");
                            sw.WriteLine(@" <Worksheet ss:Name=""Sheet2"">");
                            sw.WriteLine(@"  <WorksheetOptions xmlns=""urn:schemas-microsoft-com:office:excel"">");
                            sw.WriteLine("   <ProtectObjects>False</ProtectObjects>");
                            sw.WriteLine("   <ProtectScenarios>False</ProtectScenarios>");
                            sw.WriteLine("  </WorksheetOptions>");
                            sw.WriteLine(" </Worksheet>");
                            sw.WriteLine(@" <Worksheet ss:Name=""Sheet3"">");
                            sw.WriteLine(@"  <WorksheetOptions xmlns=""urn:schemas-microsoft-com:office:excel"">");
                            sw.WriteLine("   <ProtectObjects>False</ProtectObjects>");
                            sw.WriteLine("   <ProtectScenarios>False</ProtectScenarios>");
                            sw.WriteLine("  </WorksheetOptions>");
                            sw.WriteLine(" </Worksheet>");
                            sw.WriteLine("</Workbook>");
                            sw.Close();
                        }
                        saveStream.Close();
                    }
                }
                else
                {
                    // When the phase has both events and states, the user picks what to save;
                    // otherwise whatever exists is saved without asking. The save stream is opened
                    // only after the choice and closed by the overload.
                    bool eventsExist = original.EventView.Categories != null && original.EventView.Categories.CategoryCol.Count > 0;
                    bool statesExist = original.EventView.Frames != null && original.EventView.Frames.ExecutionElementCol.Count > 0;
                    if (eventsExist & statesExist)
                    {
                        var vm = new PhaseLoadSaveDialogViewModel(true);
                        _ = Globals.WindowManager.ShowDialog(vm);
                        vm.Closed += (sender, canceled) =>
                        {
                            if (!canceled)
                            {
                                var viewModel = vm;
                                _ = viewModel.LoadSaveChoice;
                                PhaseExport(saveFileDialog.OpenFile(), viewModel.LoadSaveChoice != PhaseLoadSaveDialogViewModel.PhaseLoadSaveEnum.StatesOnly, viewModel.LoadSaveChoice != PhaseLoadSaveDialogViewModel.PhaseLoadSaveEnum.EventOnly);
                            }
                        };
                    }
                    else
                    {
                        PhaseExport(saveFileDialog.OpenFile(), eventsExist, statesExist);
                    }
                }
            }
            catch
            {
                _ = Globals.MessageBox(Resources.Application.PhaseEditDialogViewModel_NoPhases, MessageBoxButton.OK);
            }
        }
    }

    /// <summary>
    /// Builds a fresh Scenario whose first event view is a copy of the phase, trims the unchosen
    /// parts, adds the shell's variables, saves it into the Phase folder, zips that folder in
    /// memory and copies the bytes into the given stream. The stream is closed in finally whatever
    /// happens, so callers must not use it afterwards.
    /// </summary>
    public void PhaseExport(Stream fileStream, bool exportEvents, bool exportStates)
    {
        try
        {
            Scenario s = new Scenario();
            if (s.ScenarioFile.EventViews == null)
            {
                s.ScenarioFile.EventViews = new EventViewsType();
            }
            var ev = new EventViewType("EventView");
            if (s.ScenarioFile.EventViews.EventViewCol.Count == 0)
            {
                s.ScenarioFile.EventViews.EventViewCol.Add(ev);
            }

            if (s.ScenarioFile.UserDefinedVariables == null)
            {
                s.ScenarioFile.UserDefinedVariables = new VariableDefinitionsType();
            }

            // Copying by XML round trip means trimming the export does not touch the phase itself.
            var phaseXml = original.EventView.ToXml();
            s.ScenarioFile.EventViews.EventViewCol[0].FromXml(phaseXml);

            if (exportEvents == false)
            {
                s.ScenarioFile.EventViews.EventViewCol[0].Categories = null;
            }
            if (exportStates == false)
            {
                s.ScenarioFile.EventViews.EventViewCol[0].Frames = null;
            }
            else
            {
                // Locations are copied explicitly after the round trip, matched by position: the
                // i-th frame and the j-th condition in the copy take the location of the same
                // index in the phase.
                if (s.ScenarioFile.EventViews.EventViewCol[0].Frames != null)
                {
                    int i = 0;
                    foreach (var ee in original.EventView.Frames.ExecutionElementCol)
                    {
                        s.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol[i].Location = ee.Location;
                        if (ee.Conditions != null)
                        {
                            int j = 0;
                            foreach (var cond in ee.Conditions.ConditionCol)
                            {
                                s.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol[i].Conditions.ConditionCol[j].Location = cond.Location;
                                j++;
                            }
                        }
                        i++;
                    }
                }
            }

            // Every variable definition of the shell's scenario is added, whether or not the phase
            // uses it.
            if (Globals.Shell.GetScenario().ScenarioFile.UserDefinedVariables != null)
            {
                foreach (var udv in Globals.Shell.GetScenario().ScenarioFile.UserDefinedVariables.VariableDefinitionCol)
                {
                    s.ScenarioFile.UserDefinedVariables.VariableDefinitionCol.Add(udv);
                }
            }

            s.ScenarioInfo.TargetedManikin = "UnknownManikin";
            // Saved before zipping because the zip is built from the Phase folder's contents.
            s.SaveScenario(RootFolder.Phase);

            MemoryStream x = new MemoryStream();
            _ = Storage.ZipScenario(x, RootFolder.Phase, false);
            // The memory stream is rewound, since zipping leaves its position at the end and
            // CopyTo reads from the current position.
            x.Position = 0;
            x.CopyTo(fileStream);
            x.Close();
            fileStream.Flush();
        }
        catch
        {
            _ = Globals.MessageBox(Resources.Application.PhaseEditDialogViewModel_NoPhases, MessageBoxButton.OK);
        }
        finally
        {
            fileStream.Close();
        }
    }

    /// <summary>
    /// Backed by the global settings, so it applies beyond this dialog. A change closes the dialog
    /// through ReOpenEditor and then raises ShowAutoResponses on each item in the phase's category
    /// lists; setting the current value does nothing.
    /// </summary>
    public bool ShowAllAutomaticResponses
    {
        get { return Globals.SettingsManager.Settings.ShowAllAutomaticResponses; }

        set
        {
            if ((Globals.SettingsManager.Settings.ShowAllAutomaticResponses == value))
                return;

            Globals.SettingsManager.Settings.ShowAllAutomaticResponses = value;
            NotifyOfPropertyChange(() => ShowAllAutomaticResponses);
            ReOpenEditor();

            if (EditedObject is LifeCycleViewModel)
            {
                var lc = EditedObject as LifeCycleViewModel;

                foreach (var c in lc.CategoryList)
                {
                    foreach (var v in c.Collection)
                    {
                        foreach (var i in v.ItemsList)
                        {
                            i.NotifyOfPropertyChange("ShowAutoResponses");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Read straight from the undo manager; UndoManager_PropertyChanged relays its changes so bound
    /// buttons refresh.
    /// </summary>
    public bool CanUndo => UndoManager.CanUndo;

    public bool CanRedo => UndoManager.CanRedo;

    /// <summary>
    /// Only the CanUndo and CanRedo names are relayed; other undo manager properties are ignored.
    /// </summary>
    private void UndoManager_PropertyChanged(string propertyName)
    {
        if (propertyName == nameof(CanUndo))
            NotifyOfPropertyChange(() => CanUndo);
        else if (propertyName == nameof(CanRedo))
            NotifyOfPropertyChange(() => CanRedo);
    }

    /// <summary>
    /// Announces the step with begin and end events around UndoManager.Undo, all inside an ignore
    /// scope that is popped and then cleared. The end event also reaches this dialog's HandleAsync,
    /// which closes it through ReOpenEditor.
    /// </summary>
    public void Undo()
    {
        UndoManager.PushIgnore();

        _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.UndoRedoBeginEvent(), f => f());

        UndoManager.Undo();

        _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.UndoRedoEndEvent(), f => f());

        UndoManager.PopIgnore();
        UndoManager.ClearIgnore();
    }

    /// <summary>
    /// Same bracket as Undo, around UndoManager.Redo.
    /// </summary>
    public void Redo()
    {
        UndoManager.PushIgnore();

        _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.UndoRedoBeginEvent(), f => f());

        UndoManager.Redo();

        _ = Globals.EventAggregator.PublishAsync(new ApplicationEvents.UndoRedoEndEvent(), f => f());

        UndoManager.PopIgnore();
        UndoManager.ClearIgnore();
    }

    /// <summary>
    /// Any UndoRedoEndEvent, whether published here or elsewhere, closes the dialog through
    /// ReOpenEditor with doReload set.
    /// </summary>
    public Task HandleAsync(ApplicationEvents.UndoRedoEndEvent e, CancellationToken cancellationToken)
    {
        ReOpenEditor();

        return Task.CompletedTask;
    }

    /// <summary>
    /// Tool modes kept on the phase; Ok, Cancel and deactivation reset it to NotActive.
    /// </summary>
    public enum EditToolStateEnum
    {
        NotActive,
        SelectEventsToCopyToPhases,
        SelectTargetPhasesForCopy
    }

    /// <summary>
    /// Fixed false; nothing here changes it.
    /// </summary>
    public bool IsShowStackVisible
    {
        get { return false; }
    }
}
