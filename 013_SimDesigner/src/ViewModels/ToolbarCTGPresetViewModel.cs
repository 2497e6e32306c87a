/*
 * Backs the CTG preset ribbon group with a visibility flag for the view and three commands. Manage
 * and Browse hand off to CTGPresetHelper, and History opens a history dialog.
 */
using Caliburn.Micro;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarCTGPresetViewModel : PropertyChangedBase
  {
    /// <summary>
    /// The group starts collapsed and stays hidden until something sets the property.
    /// </summary>
    private Visibility showCTGPresetToolbarGroup = Visibility.Collapsed;

    [ImportingConstructor]
    public ToolbarCTGPresetViewModel()
    {
    }

    //------------------------------
    // Gets or sets the visibility state of
    // the CTG preset toolbar group
    //------------------------------
    public Visibility ShowCTGPresetToolbarGroup
    {
      get { return showCTGPresetToolbarGroup; }
      set
      {
        // Returning early on an equal value means PropertyChanged is raised only on a real change.
        if (showCTGPresetToolbarGroup == value)
          return;
        showCTGPresetToolbarGroup = value;
        NotifyOfPropertyChange(() => ShowCTGPresetToolbarGroup);
      }
    }

    public void Manage()
    {
      CTGPresetHelper.Manage();
    }

    public void History()
    {
      Globals.WindowManager.ShowDialog(new CTGHistoryViewModel(), null);
    }

    public void Browse()
    {
      // The returned task is discarded, so the click returns without waiting for the browse to
      // finish.
      _ = CTGPresetHelper.Browse().ConfigureAwait(false);
    }
  }
}
