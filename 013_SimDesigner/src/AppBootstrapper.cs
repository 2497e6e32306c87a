/*
 * Starts the WPF application through Caliburn.Micro. Configure sets up the undo manager and the
 * language setting, copies a case-id JSON file once if it is missing, and builds the MEF container
 * that later resolves services. OnStartup applies the display culture and reads command-line
 * switches into one shared shell view model. It then shows that shell as the root view and hooks
 * the main window's Closing event. The Closing handler saves the window size and holds the close
 * until the shell's AcceptChanges callback runs, using the realClose flag and a 400 ms debounce.
 * Unhandled dispatcher exceptions are shown in a message box unless the shell is in batch mode.
 */
using System;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Caliburn.Micro;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Globalization;
using System.Windows.Markup;
using System.Windows.Threading;
using UnifiedTools;
using System.IO;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner
{
    public class AppBootstrapper : BootstrapperBase
    {
        /// <summary>
        /// Set only inside the AcceptChanges callback, just before Close is called again, so that
        /// the next Closing pass is let through; that pass resets it to false.
        /// </summary>
        bool realClose;

        /// <summary>
        /// Built in Configure. GetAllInstances and BuildUp use it without a null check, so they
        /// rely on Configure having run; GetInstance does check for null.
        /// </summary>
        private CompositionContainer container;
        /// <summary>
        /// Time of the last Closing that got past the debounce. The callback sets it to
        /// DateTime.MinValue before its own Close call, so that second call is never debounced.
        /// </summary>
        private DateTime lastTimeCloseCalled = DateTime.Now;

        public AppBootstrapper()
        {
            // Initialize hooks this bootstrapper into the application's startup, exit and
            // unhandled-exception events and runs Configure.
            Initialize();
        }

        protected override void Configure()
        {
            // Set first because OnStartup calls PushIgnore and PopIgnore on it.
            UndoManagerAccess.UndoManager = new SimDesignerUndoManager();

            Localization.SetLanguageSettingFromRegistry();

            // File.Copy does not create directories, so this folder must already exist for the
            // copy below to succeed.
            string simdesignerIdFile = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Zalrevel Medical", "SimDesigner", "sys", "SonoSimCaseIds.json");

            string installedIdFile = "";
            string path = InstallationManager.Instance.GetInstallation(InstallationManager.InstallationEnum.TrainingUltrasoundMonitor).InstallPath;

            // When the install path is null or empty, installedIdFile stays empty and the copy
            // below is skipped.
            if (!string.IsNullOrEmpty(path))
            {
                installedIdFile = System.IO.Path.Combine(path, "Resources", "Profiles", "SonoSimCaseIds.json");
            }

            // Copies only when the local file is missing, so an existing local copy is never
            // replaced; the overwrite flag matters only if the file appears between the check and
            // the copy.
            if (!System.IO.File.Exists(simdesignerIdFile) && System.IO.File.Exists(installedIdFile))
            {
                File.Copy(installedIdFile, simdesignerIdFile, true);
            }

            // One catalog per assembly in Caliburn's AssemblySource, so parts exported from any of
            // them can be resolved.
            var catalog = new AggregateCatalog(AssemblySource.Instance.Select(x => new AssemblyCatalog(x)));

            container = new CompositionContainer(catalog);

            // Registers one shared window manager and one event aggregator, plus the container and
            // catalog themselves, so parts can import any of them.
            var batch = new CompositionBatch();
            batch.AddExportedValue<IWindowManager>(new WindowManager());
            batch.AddExportedValue<IEventAggregator>(new EventAggregator());
            batch.AddExportedValue(container);
            batch.AddExportedValue(catalog);
            container.Compose(batch);

            Conventions.AddRangeConventions();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            Log.Info("SimDesigner OnStartup");

            // Only SettingsManager is null-guarded: if it is null the tag is null and the culture
            // block is skipped, but a null Settings or DisplayLanguage would throw.
            string ietfLanguageTag = Globals.SettingsManager?.Settings.DisplayLanguage.IetfLanguageTag;

            if (ietfLanguageTag != null)
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(ietfLanguageTag);

                // Without this override, WPF bindings format numbers and dates as en-US whatever
                // CurrentCulture says. WPF allows the metadata of a type to be overridden only
                // once per process.
                FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                    new FrameworkPropertyMetadata(
                    XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
            }

            // Undo recording is suspended around the native DLL setup; PushIgnore and PopIgnore
            // must stay paired.
            UndoManagerAccess.UndoManager.PushIgnore();
            NativeDllHelper.SetupNativeDllFolder(new[] { "Assets/CommonDialogsLib.dll" });
            UndoManagerAccess.UndoManager.PopIgnore();

            // The first element is the executable path. It matches none of the prefixes, so it is
            // ignored.
            var args = Environment.GetCommandLineArgs();

            ViewModels.ShellViewModel shell = null;

            // Each matching switch lazily fetches the shell through GetInstance, which builds it
            // once. A value is everything after the first '=', so "file=a=b.xml" gives "a=b.xml".
            // Later switches overwrite earlier ones that set the same field: file= and filelist=
            // both set autoloadScenarioName, and saveas= and saveaslist= both set saveScenarioAs.
            foreach (var arg in args)
            {
                // The contents of the named file, not its name, become the scenario to load.
                // ReadAllText failures are not caught here.
                if (arg.StartsWith("filelist="))
                {
                    var filelistfile = arg.Substring(arg.IndexOf('=') + 1);

                    // Static flag set only by file= and filelist=; it makes startup skip
                    // ScenarioThemeOrOpen.
                    ViewModels.ShellViewModel.IsAutoLaunched = true;
                    if (shell == null)
                    {
                        shell = (ViewModels.ShellViewModel)GetInstance(typeof(ViewModels.ShellViewModel), null);
                    }
                    shell.autoloadScenarioName = File.ReadAllText(filelistfile);
                }

                if (arg.StartsWith("file="))
                {
                    var filename = arg.Substring(arg.IndexOf('=') + 1);

                    ViewModels.ShellViewModel.IsAutoLaunched = true;
                    if (shell == null)
                    {
                        shell = (ViewModels.ShellViewModel)GetInstance(typeof(ViewModels.ShellViewModel), null);
                    }
                    shell.autoloadScenarioName = filename;
                }

                // The value is ignored, so any batchmode= switch turns batch mode on.
                if (arg.StartsWith("batchmode="))
                {
                    if (shell == null)
                    {
                        shell = (ViewModels.ShellViewModel)GetInstance(typeof(ViewModels.ShellViewModel), null);
                    }
                    shell.batchMode = true;
                }

                if (arg.StartsWith("saveas="))
                {
                    var saveas = arg.Substring(arg.IndexOf('=') + 1);
                    if (shell == null)
                    {
                        shell = (ViewModels.ShellViewModel)GetInstance(typeof(ViewModels.ShellViewModel), null);
                    }
                    shell.saveScenarioAs = saveas;
                }

                if (arg.StartsWith("saveaslist="))
                {
                    var saveaslistfile = arg.Substring(arg.IndexOf('=') + 1);
                    if (shell == null)
                    {
                        shell = (ViewModels.ShellViewModel)GetInstance(typeof(ViewModels.ShellViewModel), null);
                    }
                    shell.saveScenarioAs = File.ReadAllText(saveaslistfile);
                }

                // generate= also turns on batch mode, which makes ShowException return without
                // showing anything.
                if (arg.StartsWith("generate="))
                {
                    var saveFile = arg.Substring(arg.IndexOf('=') + 1);

                    if (shell == null)
                    {
                        shell = (ViewModels.ShellViewModel)GetInstance(typeof(ViewModels.ShellViewModel), null);
                    }

                    shell.batchMode = true;
                    shell.generateAndExit = saveFile;
                }

                // Enum.Parse is case-sensitive and also accepts numeric strings. A bad value such
                // as "guimode=foo" is only logged, and the mode is left unchanged.
                if (arg.StartsWith("guimode="))
                {
                    try
                    {
                        var guiModeString = arg.Substring(arg.IndexOf('=') + 1);

                        if (shell == null)
                        {
                            shell = (ViewModels.ShellViewModel)GetInstance(typeof(ViewModels.ShellViewModel), null);
                        }

                        shell.startupGUIMode = (ViewModels.ShellViewModel.GUIMode)Enum.Parse(typeof(ViewModels.ShellViewModel.GUIMode), guiModeString);
                        // The current mode starts out equal to the startup mode.
                        shell.currentGUIMode = shell.startupGUIMode;
                    }
                    catch (System.Exception ex)
                    {
                        Log.Error(ex, "Error parsing guimode from " + arg);
                    }
                }

                if (arg.StartsWith("startdialog="))
                {
                    try
                    {
                        var startdialogString = arg.Substring(arg.IndexOf('=') + 1);

                        if (shell == null)
                        {
                            shell = (ViewModels.ShellViewModel)GetInstance(typeof(ViewModels.ShellViewModel), null);
                        }

                        shell.startDialog = (ViewModels.ShellViewModel.StartDialog)Enum.Parse(typeof(ViewModels.ShellViewModel.StartDialog), startdialogString);
                    }
                    catch (System.Exception ex)
                    {
                        Log.Error(ex, "Error parsing startdialog from " + arg);
                    }
                }
            }

            // Resolves the shell through GetInstance and blocks until it is displayed, so
            // MainWindow exists before the Closing handler is attached.
            DisplayRootViewForAsync<ViewModels.ShellViewModel>().Wait();
            
            Application.Current.MainWindow.Closing += MainWindow_Closing;
            
            UndoManagerAccess.UndoManager.PushIgnore();

            // When no file= or filelist= switch was given, the shell starts its theme-or-open
            // flow, with undo recording suspended.
            if (!ViewModels.ShellViewModel.IsAutoLaunched)
            {
                Globals.Shell.ScenarioThemeOrOpen();
            }

            UndoManagerAccess.UndoManager.PopIgnore();
        }

        protected override void OnExit(object sender, EventArgs e)
        {
            // Globals are cleaned up before Caliburn's own exit handling runs.
            Globals.Cleanup();
            base.OnExit(sender, e);
        }

        /// <summary>
        /// On a user close the event is cancelled and AcceptChanges is given a callback. If the
        /// callback runs inside that call, isInvoked is still false, so clearing e.Cancel lets this
        /// same close go ahead. If it runs later, it sets realClose and calls Close again; that
        /// second pass saves the settings once more, sees realClose and closes. If the callback
        /// never runs, the window stays open.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // For example, two Closing events 150 ms apart: the second is cancelled without saving
            // anything.
            if ((DateTime.Now - lastTimeCloseCalled).TotalMilliseconds < 400)
            {
                e.Cancel = true;
                return;
            }

            lastTimeCloseCalled = DateTime.Now;

            // A minimized window counts as maximized, and its size is stored as a fixed 700 by
            // 1260 instead of its minimized size.
            Globals.SettingsManager.Settings.LastMainWindowMaximized = (Application.Current.MainWindow.WindowState == WindowState.Maximized ||
                                                                        Application.Current.MainWindow.WindowState == WindowState.Minimized);
            if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
            {
                Globals.SettingsManager.Settings.LastMainWindowHeight = 700;
                Globals.SettingsManager.Settings.LastMainWindowWidth = 1260;
            }
            else
            {
                Globals.SettingsManager.Settings.LastMainWindowHeight = Application.Current.MainWindow.Height;
                Globals.SettingsManager.Settings.LastMainWindowWidth = Application.Current.MainWindow.Width;
            }

            try
            {
                Globals.SettingsManager.Save(false);
            }
            catch (Exception)
            {
                // if save fails, well too bad. if the app is uninstalled
                // then folders are removed while the apps are running
            }

            if (realClose)
            {
                e.Cancel = false;
                realClose = false;
                return;
            }

            // Cancelled first so the window stays open while AcceptChanges decides.
            e.Cancel = true;

            // flag to tell us if this delegate is called immediately.
            // if so then that means the scenario was unsaved and 
            // a yes/no dialog was shown.  the user has said no and
            // we will want to close
            bool isInvoked = false;
            Globals.Shell.AcceptChanges(() =>
            {
                if (isInvoked)
                {
                    realClose = true;
                    lastTimeCloseCalled = DateTime.MinValue;
                    Application.Current.MainWindow.Close();
                }
                else
                {
                    e.Cancel = false;
                }
            });

            // Set only after AcceptChanges returns, so a callback run during that call still sees
            // false.
            isInvoked = true;
        }

        /// <summary>
        /// Uses the key as the contract when one is given, or else the type's MEF contract name.
        /// Exports from the container win. If there are none, the shell is built by hand, and any
        /// other type falls through to Caliburn's default.
        /// </summary>
        protected override object GetInstance(Type serviceType, string key)
        {
            string contract = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;

            if (container != null)
            {
                var exports = container.GetExportedValues<object>(contract);
                // When several exports match, only the first is returned.
                if (exports.Count() > 0)
                {
                    return exports.First();
                }
            }

            if (serviceType == typeof(ViewModels.ShellViewModel))
            {

                // Built once; later calls return the same instance, so the command-line switches
                // and the root view all share one shell.
                if (Globals.Shell == null)
                {
                    // The new object is discarded and the next lines read Globals.Shell, so they
                    // need that global to be non-null once this constructor has run.
                    new ViewModels.ShellViewModel();
                    var toolbar = new ViewModels.ToolbarViewModel();
                    toolbar.ToolbarControl = new ViewModels.ToolbarControlViewModel();
                    toolbar.ToolbarDocuments = new ViewModels.ToolbarDocumentsViewModel();
                    toolbar.ToolbarEvents = new ViewModels.ToolbarEventsViewModel();
                    toolbar.ToolbarHandlers = new ViewModels.ToolbarHandlersViewModel();
                    toolbar.ToolbarTrends = new ViewModels.ToolbarTrendsViewModel();
                    toolbar.ToolbarCTGPreset = new ViewModels.ToolbarCTGPresetViewModel();
                    toolbar.ToolbarFrames = new ViewModels.ToolbarFramesViewModel();
                    toolbar.ToolbarHelp = new ViewModels.ToolbarHelpViewModel();
                    toolbar.ToolbarScenarioSettings = new ViewModels.ToolbarScenarioSettingsViewModel();
                    toolbar.ToolbarMonitorLayout = new ViewModels.ToolbarMonitorLayoutViewModel();
                    toolbar.ToolbarSoundPresets = new ViewModels.ToolbarSoundPresetsViewModel();
                    toolbar.ToolbarCompatibility = new ViewModels.ToolbarCompatibilityViewModel();
                    Globals.Shell.Toolbar = toolbar;
                    Globals.Shell.Status = new ViewModels.StatusViewModel();
                }

                return Globals.Shell;
            }

            return base.GetInstance(serviceType, key);
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            // No null check here; this needs Configure to have built the container.
            return container.GetExportedValues<object>(AttributedModelServices.GetContractName(serviceType));
        }

        protected override void BuildUp(object instance)
        {
            // Fills the imports of an instance that has already been created, once, without
            // registering it in the container.
            container.SatisfyImportsOnce(instance);
        }

        /// <summary>
        /// Globals.Shell is read without a null check. Choosing OK closes the main window through
        /// MainWindow_Closing, so the debounce and AcceptChanges still apply; Cancel keeps the
        /// application running.
        /// </summary>
        public void ShowException(Exception ex)
        {
            if (Globals.Shell.batchMode)
            {
                return;
            }

            var result = Globals.MessageBox(((ex == null) ? "<null>" : ex.ToString()) + "\n\n" + "Press Ok to terminate, Cancel to continue...", "Exception", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                Application.MainWindow?.Close();
            }
        }

        protected override void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            base.OnUnhandledException(sender, e);
            ShowException(e.Exception);
            // Marking the exception handled keeps the application alive unless the user chose OK.
            e.Handled = true;
        }
    }
}
