/*
 * Backs the scenario settings ribbon group, and each command opens a settings editor through
 * Globals.Shell.
 */
using Caliburn.Micro;
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarScenarioSettingsViewModel : PropertyChangedBase
  {
    [ImportingConstructor]
    public ToolbarScenarioSettingsViewModel()
    {
    }

    //==============================
    // Methods
    //==============================
    public void EditScenarioSettings()
    {
      Globals.Shell.EditScenarioSettings(false);
    }

    public void EditSystemSettings()
    {
      Globals.Shell.EditSystemSettings();
    }

    public bool RefreshIt
    {
      get { return true; }
      // Assigning any value only raises a notification, which makes bindings re-read RefreshIt.
      set { NotifyOfPropertyChange("RefreshIt"); }
    }
  }
}
