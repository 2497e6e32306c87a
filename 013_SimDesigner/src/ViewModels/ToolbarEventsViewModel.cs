/*
 * Backs the events ribbon group: Save shows a text dialog, and Edit opens the shared event library
 * dialog.
 */
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarEventsViewModel
  {
    [ImportingConstructor]
    public ToolbarEventsViewModel()
    {
    }

    public void Save()
    {
      TextViewModel vm = new TextViewModel();
      vm.Text = "Saving events has not been implemented yet";
      Globals.WindowManager.ShowDialog(vm, null);
    }

    public void Edit()
    {
      // Passes null and false for every argument.
      Globals.EventLibraryViewModel.ShowDialog(null, false, false, null, false);
    }
  }
}
