/*
 * Backs the monitor layout ribbon group. Edit starts a monitor layout edit through the shell, and
 * CanEdit blocks a second edit until the shell reports the first one finished.
 */
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarMonitorLayoutViewModel : ViewModelBase
  {
    //==============================
    // Fields
    //==============================
    private bool _canEdit = true;

    //------------------------------
    // Allows you to edit the monitor layout for your scenario.
    //------------------------------
    [ImportingConstructor]
    public ToolbarMonitorLayoutViewModel()
    {
    }

    //==============================
    // Properties
    //==============================
    public bool CanEdit
    {
      get
      {
        return _canEdit;
      }
      set
      {
        _canEdit = value;
        this.NotifyOfPropertyChange("CanEdit");
      }
    }


    public void Edit()
    {
      // CanEdit is cleared before the edit starts and set again only in the callback passed to the
      // shell, so the Edit button stays disabled meanwhile.
      CanEdit = false;
      Globals.Shell.EditMonitorLayout(() =>
      {
        CanEdit = true;
      });
    }

    public void Import()
    {
      Globals.MessageBox("Monitor layout import is not implemented yet", MessageBoxButton.OK);
    }
  }
}
