/*
 * View model for the handler editor window. It works on its own Scenario, which is flagged as a
 * handler and whose first event view is the handler. It loads that scenario from a stream or as a
 * blank, and saves it in two steps. Check merges resources back into the shell scenario, validates
 * the XML and checks compatibility. The static Save then writes the scenario to the editor folder,
 * zips it and stores a copy among the scenario's handlers. Loading and saving also move
 * user-defined variables, external files and sound presets between the shell scenario and the
 * handler. On exit the editor asks whether to save when there are changes. Window size and
 * position are copied into static properties so the next editor starts with them. HandlerName
 * validation through IDataErrorInfo sets ValidHandlerName, which saving requires.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using UnifiedTools;

namespace SimDesigner.ViewModels {
  public class HandlerEditorViewModel : ViewModelBase, IDataErrorInfo, ISelfManagedShow, IEditable {
    public bool NewScenarioInfoFile { get; set; }
    public bool IsCompatibleWithScenario { get; set; }
    public string CompatibilityMessage { get; set; }
    public LifeCycleViewModel LifeCycleViewModel { get; set; }

    private Scenario scenario;
    public Scenario Scenario {
      get { return scenario; }
    }

    public EventViewType EventView {
      // The handler is always the first event view of the scenario.
      get { return Scenario.ScenarioFile.EventViews.EventViewCol[0]; }
      set {
        if (Scenario.ScenarioFile.EventViews.EventViewCol[0] == value) return;
        Scenario.ScenarioFile.EventViews.EventViewCol[0] = value;
      }
    }

    private string handlerName = string.Empty;
    public string HandlerName {
      get { return handlerName; }
      set {
        if (handlerName == value) return;
        handlerName = value;
        // The name is copied into the event view's display name only when all of these exist;
        // otherwise it is only stored.
        if (Scenario.ScenarioFile.EventViews != null && EventView != null && EventView.DisplayName != null) {
          EventView.DisplayName.PrimitiveValue = handlerName;
        }
      }
    }

    public static Size LastHandlerWindowSize { get; set; }

    public static Point LastHandlerWindowPosition { get; set; }

    /// <summary>
    /// Both geometry setters also update the shared static values that the constructor reads back.
    /// </summary>
    private Size lastWindowSize;
    public Size LastWindowSize {
      get { return lastWindowSize; }
      set {
        lastWindowSize = value;
        LastHandlerWindowSize = lastWindowSize;
      }
    }

    private Point lastWindowPosition;
    public Point LastWindowPosition {
      get { return lastWindowPosition; }
      set {
        lastWindowPosition = value;
        LastHandlerWindowPosition = lastWindowPosition;
      }
    }

    private bool isEditingNow;
    public bool IsEditingNow {
      get { return isEditingNow; }
      set {
        isEditingNow = value;
        NotifyOfPropertyChange(() => IsEditingNow);
      }
    }

    public HandlerEditorViewModel() {
      // The new scenario takes the manikin name of the shell's current scenario.
      scenario = new Scenario();
      scenario.ManikinName = Globals.Shell.GetScenario().ManikinName;
      LastWindowPosition = HandlerEditorViewModel.LastHandlerWindowPosition;
      LastWindowSize = HandlerEditorViewModel.LastHandlerWindowSize;
      if (Globals.SettingsManager.Settings.UseMultipleWindows) {
        Parent = Globals.Shell;
      }
    }

    public Result LoadHandler(string fileName = "", Stream fileStream = null, bool mergeResources = true) {
      // A non-empty file name makes the editor read-only and becomes the handler name.
      IsReadOnly = fileName != string.Empty;
      if (IsReadOnly) HandlerName = fileName;
      // A name and a stream load from the stream. No stream loads a blank handler, even when a
      // name was given; that name is then replaced by the new-handler name while IsReadOnly stays
      // as set. A stream without a name does nothing and returns Ok.
      if (fileName != string.Empty && fileStream != null) {
        var res = LoadHandler(ref scenario, fileName, fileStream, mergeResources);
        // On an IOError no ScenarioLoaded event is published and LifeCycleViewModel keeps its
        // previous value.
        if (res == Result.IOError) return res;
        Globals.EventAggregator.PublishAsync(new ScenarioLoaded(), async task => await task());
        LifeCycleViewModel = new LifeCycleViewModel(Scenario, EventView, 0, 0);
        return res;
      } else if (fileStream == null) {
        HandlerName = Resources.Application.HandlerEditorViewModel_NewHandler;
        Scenario.LoadBlankScenario(Globals.Shell.GetScenario().ManikinName);
        if (Scenario.ManikinName != Globals.Shell.GetScenario().ManikinName) Scenario.ManikinName = Globals.Shell.GetScenario().ManikinName;
        // Merging toward the handler passes the instance overload, which uses the current
        // handlerName.
        if (mergeResources) MergeResources(Globals.Shell.GetScenario(), Scenario, Tools.MergeDirection.MergeToHandler);
        LifeCycleViewModel = new LifeCycleViewModel(Scenario, EventView, 0, 0);
        LifeCycleViewModel.EventView.DisplayName.PrimitiveValue = HandlerName;
        // Recording change data here gives Exit's HasChanges its starting point.
        scenario.SetChangeData();
        ScenarioValidation.IsLoadingScenario = false;
        return Result.Ok;
      }
      return Result.Ok;
    }

    /// <summary>
    /// The loading flag is raised and the HandlerEditor folder cleaned before reading; an IOError
    /// returns before the flag is cleared again.
    /// </summary>
    public static Result LoadHandler(ref Scenario scenario, string fileName, Stream fileStream, bool mergeResources = true) {
      ScenarioValidation.IsLoadingScenario = true;
      Storage.CleanupFiles(RootFolder.HandlerEditor);
      if (Result.IOError == Scenario.LoadHandler(fileName, fileStream, ref scenario)) {
        // In batch mode the read error is only returned, with no message box.
        if (!Globals.Shell.batchMode) {
          System.Windows.MessageBox.Show(Resources.Application.HandlerEditorViewModel_ThereIsAProblemReadingTheHandler);
        }
        return Result.IOError;
      }
      scenario.IsHandler = true;
      scenario.LoadHandler();
      if (mergeResources) HandlerEditorViewModel.MergeResources(Globals.Shell.GetScenario(), scenario, Tools.MergeDirection.MergeToHandler, fileName);
      // The loaded handler's display name becomes the file name it came from.
      scenario.ScenarioFile.EventViews.EventViewCol[0].DisplayName.PrimitiveValue = fileName;
      scenario.SetChangeData();
      ScenarioValidation.IsLoadingScenario = false;
      return Result.Ok;
    }

    public bool Save(bool fromExit = false) {
      FileInfo fileInfo = null;
      var retVal = false;

      // A normal save passes handlerName as the file name, while a save from Exit passes an empty
      // one, which Check treats as compatible without checking.
      if (!fromExit) {
        retVal = Save(out fileInfo, handlerName);
      }
      else {
        retVal = Save(out fileInfo);
      }
      
      // A successful save runs Exit again, which closes the editor when the scenario reports no
      // changes.
      if (retVal) Exit();
      // fileInfo is set only when the save dialog supplied a file; the shell scenario then
      // extracts and registers resources for that file name.
      if (retVal && fileInfo != null) {
        Globals.Shell.GetScenario().ExtractHandlerResources(fileInfo.Name);
        Globals.Shell.GetScenario().AddHandlerResource(fileInfo.Name);
      }
      // IsCompatibleWithScenario is updated only when Check succeeds, so a failed save can act on
      // the previous value.
      if (!this.IsCompatibleWithScenario) {
        Globals.Shell.CheckCurrentCompatibility(scenario.ManikinName);
      }
      return retVal;
    }

    public delegate void OkHandler(object sender, HandlerEventArgs e);
    public event OkHandler OnOk;

    public bool Save(out FileInfo fileInfo, string fileName = "", Stream fileStream = null, bool mergeResources = true) {
      fileInfo = null;
      // ValidHandlerName is set only by ValidateHandlerName during binding validation, so a name
      // that was never validated blocks saving.
      if (!ValidHandlerName) return false;

      var newScenarioInfoFile = false;
      var isCompatibleWithScenario = false;
      var compatibilityMessage = "";
      bool makenew;
      // A stream passed in lets Check offer the user a new copy, which comes back in makenew.
      if (!Check(scenario, fileName, handlerName, mergeResources, fileStream != null, ref newScenarioInfoFile, ref isCompatibleWithScenario, ref compatibilityMessage, out makenew)) return false;
      NewScenarioInfoFile = newScenarioInfoFile;
      IsCompatibleWithScenario = isCompatibleWithScenario;
      CompatibilityMessage = compatibilityMessage;

      if (Save(scenario, out fileInfo, fileName, fileStream, handlerName, mergeResources, makenew)) {
        if (fileStream != null) {
          // Only stream saves sync EventView and raise OnOk, naming the dialog-chosen file when
          // one exists, else fileName.
          this.EventView = this.LifeCycleViewModel.EventView;

          if (OnOk != null) {
            OnOk(this, new HandlerEventArgs() { HandlerName = (fileInfo != null) ? fileInfo.Name : fileName });
          }
        }
        return true;
      } else {
        return false;
      }
    }

    // Check that handler information is valid. 
    public static bool Check(Scenario scenario, string fileName, string handlerName, bool mergeResources, bool allowUserCopy, ref bool newScenarioInfoFile, ref bool isCompatibleWithScenario, ref string compatibilityMessage, out bool makenew) {
      // The merge into the shell scenario runs before validation, so it has already happened even
      // when Check then returns false.
      makenew = false;

      //If merging, move some details between scenario and embedded handler.
      if (mergeResources) HandlerEditorViewModel.MergeResources(Globals.Shell.GetScenario(), scenario, Tools.MergeDirection.MergeToScenario, handlerName);

      // Check first that ScenarioFile XML is valid. If not we need to show the user the details.
      try {
        // Serialising to XML serves as the validity test; any exception is reported and stops the
        // save.
        scenario.ScenarioFile.ToXml();
      }
      catch (Exception e) {
        Tools.ReportException(e, Resources.Application.Scenario_UnableToSaveHandler);
        return false;
      }

      if(!String.IsNullOrEmpty(fileName)) {
        DataModelHelpers.CheckHandlerCompatibility(ref newScenarioInfoFile, ref isCompatibleWithScenario, ref compatibilityMessage, scenario);
        // if the user wants the conversion board to pop for incompatabile files then we will not ask the user if they would like an automatic change
        if(!Globals.Shell.AutoConversion) {
          // if the file is not compatible show warning, else just validation
          if(!isCompatibleWithScenario) {
            // We've checked the compatibility before we start the save and the provided conversion values are valid. 
            // We can prevent handler copies from being saved in the scenario management (Ok / Cancel clicked due to conversion issue)
            if(allowUserCopy) {
              // Only here can makenew become true, and only for the user's choice when a stream
              // was supplied and automatic conversion is off.
              makenew = DataModelHelpers.ShowCompatibilityCheckMessageBox(false);
            } else {
              DataModelHelpers.ShowCompatibilityCheckMessageBox(true);
            }
          }
        }
      } else {
        isCompatibleWithScenario = true;
      }
      return true;
    }

    public static bool Save(Scenario scenario, out FileInfo fileInfo, string fileName, Stream fileStream, string handlerName, bool mergeResources, bool makenew, bool makeNewUsingSuppliedStream = false) {
      var custom = false;
      fileInfo = null;
      try {
        // The dialog opens when there is no stream or a new copy was requested; a supplied stream
        // is closed first in that case.
        if (fileStream == null || makenew) {
          if (fileStream != null) {
            fileStream.Close();
          }
          var saveDlg = new CustomSaveFileDialog(handlerName, FileLocationEnum.Handler);
          // Cancelling the dialog with no supplied stream writes nothing and the method returns
          // false; with a supplied stream the save goes on under the given file name.
          if (saveDlg.ShowDialog().GetValueOrDefault()) {
            fileInfo = new FileInfo(saveDlg.SafeFileName);
            fileStream = saveDlg.OpenFile();
            custom = true;
          } else if (fileStream == null) {
            return false;
          }
        }

        if (fileStream != null) {
          var safeFileName = (fileInfo != null) ? fileInfo.Name : fileName;
          try {
            // The scenario is first written to the HandlerEditor folder, which is then zipped.
            scenario.SaveScenario(RootFolder.HandlerEditor);
            Stream zipFileStream = new MemoryStream();

            // The zip goes straight into the target stream only for a dialog-chosen file or when
            // asked. Otherwise it goes into a memory stream, and the supplied stream is not
            // written to.
            if (custom || makeNewUsingSuppliedStream) {
              zipFileStream = fileStream;
            }

            using (zipFileStream) {
              if (Storage.ZipScenario(zipFileStream, RootFolder.HandlerEditor, scenario.SimstoreScenario) == Result.Ok) {
                zipFileStream.Flush();
                // Only an Ok zip result is copied into handler storage; another result skips the
                // copy yet still reaches the final return true.
                HandlerEditorViewModel.CopyToScenarioHandlers(safeFileName, zipFileStream);
              }
              zipFileStream.Close();
            }
          }
          catch (UnauthorizedAccessException) {
            Globals.MessageBox(string.Format(Resources.Application.Scenario_AccessDenied_1, safeFileName), MessageBoxButton.OK);
            return false;
          }
          catch (IOException) {
            Globals.MessageBox(string.Format(Resources.Application.Scenario_UsedByAnotherProcess_1, safeFileName), MessageBoxButton.OK);
            return false;
          }
          catch (Exception e) {
            Globals.MessageBox(e.Message, MessageBoxButton.OK);
            return false;
          }
          fileStream.Close();
        }
      }
      catch {
        Globals.MessageBox(Resources.Application.HandlerEditorViewModel_ProblemSavingHandler, MessageBoxButton.OK);
        return false;
      }
      return true;
    }

    public void Exit() {
      // Undo history is cleared before comparing, so edits made in the editor can no longer be
      // undone after this point.
      UndoManager.ClearIgnore();
      UndoManager.Clear();
      EventView = this.LifeCycleViewModel.EventView;
      List<string> differences = new List<string>();
      // HasChanges compares against the change data recorded at load and fills differences with
      // one description per change.
      bool hasChanged = Scenario.HasChanges(out differences);

      if (hasChanged) {
        // Prompt to save the current file.
        // Build the list of changes that has been made to the current HandlerEditor based on the ChangeData object passed in from the SimBox

        StringBuilder changeList = new StringBuilder();

        foreach(string difference in differences) {
          changeList.AppendLine(difference);
        }

        DetailedMessageViewModel dmvm = new DetailedMessageViewModel(Resources.Application.HandlerViewModel_SaveChangesTitle, Resources.Application.HandlerViewModel_SaveChangesQuestion, Resources.Application.HandlerViewModel_SaveChangesDetailsTitle, changeList.ToString());
        dmvm.Closed += new ResultEventHandler(delegate (object sender, DetailedMessageResult result) {
          // Any other result leaves the editor open without saving.
          switch (result) {
            case DetailedMessageResult.Yes:
              Save(true); // Run Save() method, but fromExit = true so that we don't get stuck in a loop.
              break;
            case DetailedMessageResult.No:
              TryCloseAsync();
              break;
          }
        });

        Globals.WindowManager.ShowDialog(dmvm);
      } else {
        // With no changes the window closes, and any exception from the close request is ignored.
        try {
          TryCloseAsync();
        } catch {
        }
      }
    }

    protected void MergeResources(Scenario scenario, Scenario import, Tools.MergeDirection direction) {
      MergeResources(scenario, import, direction, handlerName);
    }

    protected static void MergeResources(Scenario scenario, Scenario import, Tools.MergeDirection direction, string handlerName) {
      // All merge steps run between PushIgnore and PopIgnore; a conflict in variables or files
      // shows a message but the merge carries on.
      UndoManager.PushIgnore();
      if (!Tools.MergeUserDefinedVars(scenario, import, direction, handlerName)) {
        Globals.MessageBox(Localization.PatchScenarioToTheme(Resources.Application.HandlerEditorViewModel_ConflictsMessage), MessageBoxButton.OK);
      }
      if (!Tools.MergeExternalFiles(scenario, import, direction, handlerName, true)) {
        Globals.MessageBox(Localization.PatchScenarioToTheme(Resources.Application.HandlerEditorViewModel_FileConflictsMessage), MessageBoxButton.OK);
      }
      // Presets always come from the shell's scenario, whatever the direction. Each one missing
      // from the import by Part and Name is added, so shell presets (A,x) and (B,y) against an
      // import holding (A,x) add only (B,y).
      var scenarioPresets = Globals.Shell.GetScenario().SoundPresets;
      scenarioPresets.Where(p => !import.SoundPresets.Any(s => s.Part == p.Part && s.Name == p.Name))
                     .Apply(r => import.SoundPresets.Add(r));
      UndoManager.PopIgnore();
    }

    private static void CopyToScenarioHandlers(string safeFileName, Stream zipFileStream) {
      Stream output = new MemoryStream();
      // A seekable stream is rewound so the whole zip is copied; a non-seekable one is copied from
      // wherever it stands.
      if (zipFileStream.CanSeek && zipFileStream.Position != 0) {
        zipFileStream.Position = 0;
      }
      zipFileStream.CopyTo(output);
      Storage.WriteFile(safeFileName, output, RootFolder.Handler);
    }

    private bool isReadOnly;

    #region ISelfManagedShow Members


    public bool IsReadOnly {
      get { return isReadOnly; }
      set {
        if (isReadOnly == value) return;
        isReadOnly = value;
        NotifyOfPropertyChange(() => IsReadOnly);
      }
    }

    public Func<object, bool> Show {
      // Sets the wait state, then shows the root as an external window owned by the main window in
      // multiple-window mode, or as a modal dialog otherwise; it always returns true.
      get { return root => {
        Globals.UIState.SetWaitState();
        if (Globals.SettingsManager.Settings.UseMultipleWindows) {
          Globals.WindowManager.ShowRootedExternalWindow(false, root, System.Windows.Application.Current.MainWindow);
        } else {
          Globals.WindowManager.ShowDialog(root);
        }
        return true;
      }; }
    }

    #endregion

    #region IDataErrorInfo Members

    public string Error {
      get { return ""; }
    }

    public string this[string columnName] {
      get {
        string result = null;
        // Only the HandlerName column is validated, matched without regard to case.
        if (columnName.ToLowerInvariant() == "handlername") {
          result = ValidateHandlerName();
        }
        return result;
      }
    }

    private bool validHandlerName = false;
    public bool ValidHandlerName {
      get { return validHandlerName; }
      set {
        if (validHandlerName == value) return;
        validHandlerName = value;
        NotifyOfPropertyChange(() => ValidHandlerName);
      }
    }

    private String ValidateHandlerName() {
      // An empty name returns no message but leaves ValidHandlerName false, so saving stays
      // blocked. Invalid characters return the translated message, and any other name is marked
      // valid.
      ValidHandlerName = false;
      if (HandlerName != "") {
        if (!Storage.FileNameIsValid(HandlerName)) {
          return Localization.Translate(Resources.Application.NewScenarioViewModel_AFileNAmeCantContainTheFollowingCharacters);
        }
        ValidHandlerName = true;
      }
      return null;
    }

    #endregion
  }

  

  /// <summary>
  /// Carries the saved handler's file name to OnOk subscribers.
  /// </summary>
  public class HandlerEventArgs {
    public string HandlerName;
  }
}
