/*
 * Backs the sound presets ribbon group. Edit and Import both call the shell's preset editor, and
 * the global shell is exposed for view bindings.
 */
using UnifiedTools;
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarSoundPresetsViewModel
  {
    [ImportingConstructor]
    public ToolbarSoundPresetsViewModel()
    {
    }

    //==============================
    // Methods
    //==============================
    public void Edit()
    {
      Globals.Shell.EditPresets();
    }

    public void Import()
    {
      Globals.Shell.EditPresets();
    }

    public ShellViewModel Shell
    {
      get { return Globals.Shell; }
    }
  }
}
