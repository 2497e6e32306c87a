/*
 * Backs the help ribbon group with two commands: one opens the About dialog, the other starts the
 * documentation viewer.
 */
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarHelpViewModel
  {
    [ImportingConstructor]
    public ToolbarHelpViewModel()
    {
    }

    public void About()
    {
      Globals.WindowManager.ShowDialog(new AboutViewModel(), null);
    }

    public void Help()
    {
      Launch.CallDocumentationViewer("simDesignerHelp");
    }
  }
}
