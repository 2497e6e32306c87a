/*
 * Drives the document ribbon group. The Save, SaveAs, New and Open commands all become unavailable
 * while any external window is open, and the view is kept in step through the window manager's
 * change event. A GUI mode copy, pushed in from outside, is combined with the shell's theme flag
 * into two theme properties. Every command delegates to Globals.Shell.
 */
using Caliburn.Micro;
using System;
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarDocumentsViewModel : PropertyChangedBase
  {
    //==============================
    // Fields
    //==============================
    protected ShellViewModel.GUIMode _guiMode;

    [ImportingConstructor]
    public ToolbarDocumentsViewModel()
    {
      // Add handler for monitoring external windows
      WindowManagerEx.ExternalWindowsChanged += windowManager_ExternalWindowsChanged;
      // The handler is called once by hand with nulls so the flags match the current window state
      // before any change event fires.
      windowManager_ExternalWindowsChanged(null, null);
    }

    void windowManager_ExternalWindowsChanged(object sender, EventArgs e)
    {
      // All four flags follow one condition: each is false while any external window is open and
      // true otherwise.
      this.CanSave = !WindowManagerEx.IsExternalWindowsOpen;
      this.CanSaveAs = !WindowManagerEx.IsExternalWindowsOpen;
      this.CanNew = !WindowManagerEx.IsExternalWindowsOpen;
      this.CanOpen = !WindowManagerEx.IsExternalWindowsOpen;

      // The Can properties are plain auto-properties, so change notifications are raised here by
      // hand after all four are set.
      NotifyOfPropertyChange(() => this.CanSave);
      NotifyOfPropertyChange(() => this.CanSaveAs);
      NotifyOfPropertyChange(() => this.CanNew);
      NotifyOfPropertyChange(() => this.CanOpen);
    }

    //==============================
    // Methods
    //==============================
    public void Save()
    {
      Globals.Shell.Save();
    }

    public ShellViewModel.GUIMode GUIMode
    {
      get { return _guiMode; }
      set
      {
        _guiMode = value;
        NotifyOfPropertyChange(() => this.GUIMode);
        // The two theme properties derive from _guiMode, so they must be re-announced whenever it
        // changes.
        NotifyOfPropertyChange(() => IsSimplifiedTheme);
        NotifyOfPropertyChange(() => IsNormalTheme);
      }
    }


    public bool IsSimplifiedTheme
    {
      // For example, with Tweak mode and IsTheme true this is true and IsNormalTheme is false;
      // with IsTheme false both are false.
      get { return _guiMode == ShellViewModel.GUIMode.Tweak && Globals.Shell.IsTheme; }
    }

    public bool IsNormalTheme
    {
      get { return _guiMode != ShellViewModel.GUIMode.Tweak && Globals.Shell.IsTheme; }
    }

    public bool IsStartInTweakMode
    {
      get { return Globals.Shell.startupGUIMode == ShellViewModel.GUIMode.Tweak; }
    }

    public bool CanSave { get; set; }
    public bool CanSaveAs { get; set; }
    public bool CanNew { get; set; }
    public bool CanOpen { get; set; }

    public void SaveAs()
    {
      Globals.Shell.SaveAs();
    }

    public void New()
    {
      Globals.Shell.NewScenario();
    }

    public void Open()
    {
      Globals.Shell.Load();
    }
    
    public void Print()
    {
      Globals.Shell.Print();
    }

    public bool RefreshIt
    {
      get { return true; }
      // The setter ignores the value and only raises a notification, so assigning anything makes
      // bindings re-read RefreshIt.
      set { NotifyOfPropertyChange("RefreshIt"); }
    }

    public void SaveAsAndClose()
    {
      // The shell is closed only when SaveAs reports success, so a cancelled or failed save leaves
      // it open.
      if (Globals.Shell.SaveAs())
      {
        _ = Globals.Shell.TryCloseAsync();
      }
    }

    public void SwitchToNormalGUI()
    {
      // This sets only the shell's field and does not update this view model's GUIMode property.
      Globals.Shell.currentGUIMode = ShellViewModel.GUIMode.Normal;
    }

    public void SwitchToTweakGUI()
    {
      Globals.Shell.currentGUIMode = ShellViewModel.GUIMode.Tweak;
    }
  }
}
