/*
 * Backs the handlers ribbon group. New and Edit each open a HandlerEditorViewModel, blank or
 * loaded from a chosen file. The editor's OnOk callback adds the confirmed handler name to the
 * current scenario when no handler of that name is listed yet.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using System.ComponentModel.Composition;
using System.IO;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarHandlersViewModel : PropertyChangedBase
  {
    //==============================
    // Construction
    //==============================
    [ImportingConstructor]
    public ToolbarHandlersViewModel()
    {
    }

    //==============================
    // Methods
    //==============================
    public void New()
    {
      HandlerEditorViewModel vm = new HandlerEditorViewModel();
      vm.OnOk += hvm_OnOk;
      // The editor opens for a new handler with an empty name and no stream, and is shown only
      // when loading reports Ok.
      if (vm.LoadHandler("", null, true) == Result.Ok)
      {
        vm.Show(vm);
      }
    }

    /// <summary>
    /// Unsubscribes itself first, so each editor adds a name at most once. The name check is an
    /// exact, case-sensitive match, which keeps duplicates out of the scenario's handler list.
    /// </summary>
    void hvm_OnOk(object sender, HandlerEventArgs e)
    {
      (sender as HandlerEditorViewModel).OnOk -= hvm_OnOk;
      // Add handler ?
      DataModels.Scenario s = Globals.Shell.GetScenario();
      bool bFound = false;
      foreach (HandlerType h in s.Handlers)
      {
        if (h.Name == e.HandlerName)
        {
          bFound = true;
          break;
        }
      }
      if (bFound == false)
        s.Handlers.Add(new HandlerType() { Name = e.HandlerName });
    }

    public void Edit()
    {
      Globals.Shell.GetScenario();
      CustomOpenFileDialog dialog = new CustomOpenFileDialog(UnifiedTools.FileLocationEnum.Handler); //open file
      dialog.Multiselect = false; //only 1 file at a time
      if (dialog.ShowDialog() == true)
      {
        string fileExt = dialog.File.Extension; //get extension of the file
        Stream stream = null;
        // The file is opened for reading before the editor exists, and everything after it sits in
        // try so any failure shows the cannot-open message.
        stream = dialog.File.OpenRead();
        if (stream != null)
        {
          try
          {
            HandlerEditorViewModel vm = new HandlerEditorViewModel();
            vm.OnOk += hvm_OnOk;
            // The handler name is the file name without its extension.
            if (vm.LoadHandler(Path.GetFileNameWithoutExtension(dialog.File.Name), stream, true) == Result.Ok)
            {
              vm.Show(vm);
            }
          }
          catch
          {
            Globals.MessageBox(Localization.PatchScenarioToTheme(Resources.Application.LoadScenario_UnableToOpenTheScenarioFile), MessageBoxButton.OK);
          }
          finally
          {
            // The stream is closed once LoadHandler and Show return, so the editor must read what
            // it needs during loading.
            stream.Close();
          }
        }
      }
    }

    public bool RefreshIt
    {
      get { return true; }
      set { NotifyOfPropertyChange("RefreshIt"); }
    }
  }
}
