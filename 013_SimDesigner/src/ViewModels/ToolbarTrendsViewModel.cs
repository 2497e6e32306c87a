/*
 * Backs the trends ribbon group. Both commands first check that the trend editor is available,
 * then start it on the trends folder, either with no file or with one chosen file.
 */
using System.IO;
using System.Threading.Tasks;
using UnifiedTools;
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarTrendsViewModel
  {
    [ImportingConstructor]
    public ToolbarTrendsViewModel()
    {
    }

    //==============================
    // Methods
    //==============================
    public void New()
    {
      // With no file argument, the editor starts empty in the trends folder, and the task is
      // discarded.
      if (Launch.CheckTrendEditor())
        _ = Launch.LaunchTrendEditorAsync(null, Globals.SettingsManager.Settings.FileLocations.GetPath(FileLocationEnum.Trends, true), false, false).ConfigureAwait(false);
    }

    public void Edit()
    {
      if (Launch.CheckTrendEditor())
      {
        CustomOpenFileDialog dialog = new CustomOpenFileDialog(FileLocationEnum.Trends); //open file
        dialog.Multiselect = false; //only 1 file at a time
        // The editor starts only if the user confirms the dialog, and it receives the full path of
        // the single selected file.
        if (dialog.ShowDialog() == true)
          _ = Launch.LaunchTrendEditorAsync(dialog.File.FullName, Globals.SettingsManager.Settings.FileLocations.GetPath(FileLocationEnum.Trends, true), false, false).ConfigureAwait(false);
      }
    }
  }
}
