/*
 * Serves as the ribbon's root screen and holds one MEF-imported view model per ribbon group. The
 * view binds each group to these imports. GUIMode is the one value shared with a child: setting it
 * raises the mode-dependent notifications and copies the mode into ToolbarDocuments.
 */
using Caliburn.Micro;
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarViewModel : Screen
  {
    //==============================
    // Fields
    //==============================
    protected ShellViewModel.GUIMode _guiMode;

    //==============================
    // Construction
    //==============================
    [ImportingConstructor]
    public ToolbarViewModel()
    {
    }

    //==============================
    // Properties
    //==============================
    public ShellViewModel.GUIMode GUIMode
    {
      get { return _guiMode; }
      set
      {
        _guiMode = value;
        NotifyOfPropertyChange(() => this.GUIMode);
        NotifyOfPropertyChange(() => SimplifiedUserInterface);
        NotifyOfPropertyChange(() => NormalUserInterface);
        // This needs the imports already filled in, since the child is used without a null check.
        ToolbarDocuments.GUIMode = value;
      }
    }

    public bool SimplifiedUserInterface
    {
      get { return _guiMode == ShellViewModel.GUIMode.Tweak && Globals.Shell.IsTheme; }
    }

    public bool NormalUserInterface
    {
      // This is the plain negation of SimplifiedUserInterface, so it differs from
      // ToolbarDocuments.IsNormalTheme. For example, with IsTheme false this is true while
      // IsNormalTheme is false.
      get { return !SimplifiedUserInterface; }
    }

    #region View models for Ribbon groups

    /// <summary>
    /// MEF fills in each import, so none of them is set in the constructor.
    /// </summary>
    [Import]
    public ToolbarControlViewModel ToolbarControl { get; set; }

    [Import]
    public ToolbarDocumentsViewModel ToolbarDocuments { get; set; }

    [Import]
    public ToolbarEventsViewModel ToolbarEvents { get; set; }

    [Import]
    public ToolbarHandlersViewModel ToolbarHandlers { get; set; }

    [Import]
    public ToolbarTrendsViewModel ToolbarTrends { get; set; }

    [Import]
    public ToolbarCTGPresetViewModel ToolbarCTGPreset { get; set; }

    [Import]
    public ToolbarFramesViewModel ToolbarFrames { get; set; }

    [Import]
    public ToolbarScenarioSettingsViewModel ToolbarScenarioSettings { get; set; }

    [Import]
    public ToolbarCompatibilityViewModel ToolbarCompatibility { get; set; }

    [Import]
    public ToolbarSoundPresetsViewModel ToolbarSoundPresets { get; set; }

    [Import]
    public ToolbarMonitorLayoutViewModel ToolbarMonitorLayout { get; set; }

    [Import]
    public ToolbarHelpViewModel ToolbarHelp { get; set; }

    #endregion
  }
}
