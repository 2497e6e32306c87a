/*
 * Acts as the view model for the main window: it owns the single current Scenario, wraps it in a
 * ScenarioViewModel and a ManikinManager, and keeps the window title, the toolbar and the changed
 * flag in step with it. The constructor stores the instance in the static shell field and throws
 * if one already exists. UndoManager changes mark the scenario as changed, and ScenarioLoaded
 * events rebuild the wrappers and clear that flag. Most commands hand off to ScenarioViewModel or
 * open dialog view models. When the view loads, settings from startup drive generate-and-exit,
 * batch load, convert and save runs, window size restore and an optional first editor.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Caliburn.Micro;
using ICSharpCode.SharpZipLib.Zip;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ScenarioFileLib.Enumerations;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using System.Windows.Media.Imaging;
using Simbox.Client;
using Image = System.Windows.Controls.Image;
using System.Globalization;

namespace SimDesigner.ViewModels
{
	public class ShellViewModel : Conductor<IScreen>.Collection.OneActive, IHandle<ScenarioLoaded>
	{
		/// <summary>
		/// Set as the last step of the constructor. UpdateToolbar, OnViewLoaded and
		/// OpenStartDialogEditor read currentGUIMode and startDialog through it rather than through
		/// this.
		/// </summary>
		public static ShellViewModel shell;
		/// <summary>
		/// When true, the constructor neither loads a blank scenario nor calls Wrap, so
		/// ScenarioViewModel and ManikinManager stay null until a ScenarioLoaded event arrives.
		/// </summary>
		public static bool IsAutoLaunched = false;
		/// <summary>
		/// Replaced by SetNewScenario and handed to each ScenarioViewModel and ManikinManager that
		/// Wrap creates.
		/// </summary>
		private Scenario scenario = new Scenario();
		private GUIMode _currentGUIMode;

		/// <summary>
		/// A list of scenario files separated by '|', loaded in order by OnViewLoaded.
		/// </summary>
		public string autoloadScenarioName { get; set; }
		/// <summary>
		/// Target paths separated by '|', paired by index with autoloadScenarioName. Any non-empty
		/// value turns on AutoConversion.
		/// </summary>
		public string saveScenarioAs { get; set; }
		/// <summary>
		/// When non-null, OnViewLoaded closes the main window at once, creating RFID mappings first
		/// only for the value "rfiddrugs".
		/// </summary>
		public string generateAndExit { get; set; }
		/// <summary>
		/// When true, AcceptChanges runs its action directly, and autoload writes an error log for
		/// each file and saves its result even after a failed load.
		/// </summary>
		public bool batchMode { get; set; }

		public enum GUIMode
		{
			Normal,
			Tweak
		}

		/// <summary>
		/// SaveAs checks this value: in Tweak mode, a successful save also records the saved path
		/// in a temp file.
		/// </summary>
		public GUIMode startupGUIMode { get; set; }

		public enum StartDialog
		{
			Default,
			PatientDataEditor,
			ScenarioOutlineEditor,
			LearnerBriefEditor,
			LearningObjectivesEditor,
			EquipmentChecklistEditor,
			InitialStateEditor
		}

		/// <summary>
		/// Unless this is Default, OnViewLoaded queues OpenStartDialogEditor to open this editor
		/// once after the window is shown.
		/// </summary>
		public StartDialog startDialog { get; set; }

		private bool startWithExpandedControls = true;

		/// <summary>
		/// The setter also raises a change for isSimplifiedMode, which is derived from this value,
		/// and pushes the mode to the Toolbar when one is set.
		/// </summary>
		public GUIMode currentGUIMode
		{
			get
			{
				return _currentGUIMode;
			}
			set
			{
				_currentGUIMode = value;
				NotifyOfPropertyChange(() => currentGUIMode);
				NotifyOfPropertyChange(() => isSimplifiedMode);
				if (Toolbar != null) Toolbar.GUIMode = currentGUIMode;
			}
		}

		/// <summary>
		/// True only while a theme is being edited in Tweak mode.
		/// </summary>
		public bool isSimplifiedMode
		{
			get
			{
				return (_currentGUIMode == GUIMode.Tweak) && isTheme;
			}
		}


		/// <summary>
		/// Registered with SimboxManager as its log callback. Messages are dropped.
		/// </summary>
		public static void simboxLog(string message)
		{
		}

		public ShellViewModel()
		{
			// Only one instance is allowed, because other code here reaches it through the static
			// shell field.
			if (shell != null)
				throw new Exception("Should only be created once...");

			SimboxManager.RegisterLogWriteCallback(simboxLog);

			batchMode = false;
			UndoManager.Changed += UndoManager_Changed;

			// Event library initialization runs between PushIgnore and PopIgnore, after the
			// UndoManager.Changed subscription has been made.
			UndoManager.PushIgnore();

			Globals.EventLibraryViewModel.Initialize();
			UndoManager.PopIgnore();

			if (!IsAutoLaunched)
			{
				scenario.LoadBlankScenario(ManikinNameEnum.Noelle_4, false);
				Wrap();
			}


			// Subscribes for ScenarioLoaded, which is handled on the publishing thread.
			Globals.EventAggregator.SubscribeOnPublishedThread(this);
			shell = this;
		}

		private void UndoManager_Changed()
		{
			SetChanged(true);
		}

		/// <summary>
		/// The changed flag, shown as a suffix on the window title.
		/// </summary>
		private bool changed;

		/// <summary>
		/// Returns early when the flag is unchanged, so repeated undo notifications don't rebuild
		/// the title and refresh the toolbar each time.
		/// </summary>
		public void SetChanged(bool changed)
		{
			if (changed == this.changed)
				return;
			this.changed = changed;
			SetWindowTitle(WindowTitle);
		}

		public bool IsTheme
		{
			get
			{
				return isTheme;
			}
			set
			{
				isTheme = value;
			}
		}

		bool isTheme = false;

		public void Save()
		{
			PreCreateFolder();
			
			// The flag is cleared only when the callback reports success. A failed save leaves the
			// scenario marked as changed.
			ScenarioViewModel.Save((bool success) =>
			{
				if (success)
					SetChanged(false);
			});
		}

		
		/// <summary>
		/// allOk is set inside the callback, so the return value reflects the save only if
		/// ScenarioViewModel.SaveAs calls the callback before it returns; otherwise it returns
		/// false.
		/// </summary>
		public bool SaveAs()
		{
			PreCreateFolder();

			var allOk = false;
			ScenarioViewModel.SaveAs((bool success) =>
			{
				if (success)
				{
					SetChanged(false);

					if (startupGUIMode == GUIMode.Tweak)
					{
						// The path is the scenario folder, then a directory separator, then the
						// scenario name, then the default suffix for a theme or a scenario.
						var path = scenario.ScenarioFilePath + Path.DirectorySeparatorChar + scenario.ScenarioName + UnifiedTools.FileLocationFilter.GetDefaultSuffix(Globals.Shell.IsTheme ? UnifiedTools.FileLocationEnum.Theme : UnifiedTools.FileLocationEnum.Scenario, true);
						// Written to the temp folder as SimDesignerTweak-<process id>.txt; for
						// example, process 4120 writes SimDesignerTweak-4120.txt.
						File.WriteAllText(Path.Combine(Path.GetTempPath(), "SimDesignerTweak-" + System.Diagnostics.Process.GetCurrentProcess().Id.ToString() + ".txt"), path);
					}
				}
				allOk = success;
			});
			return allOk;
		}

		/// <summary>
		/// Used for scenarios only, not themes. It makes sure the folder for the manikin type
		/// exists: ALSMegaCode uses the scenario's own manikin name, StandardizedPatient uses
		/// LSTARBaby, and every other type uses LifeCycleBaby.
		/// </summary>
		void PreCreateFolder()
		{
			if (!IsTheme)
				Storage.TryCreateFolder(Globals.SettingsManager.Settings.FileLocations.GetManikinTypePath(UnifiedTools.FileLocationEnum.Scenario, (scenario.ScenarioType == ScenarioTypeEnum.ALSMegaCode ? scenario.ManikinName.ToString() : scenario.ScenarioType == ScenarioTypeEnum.StandardizedPatient ? ManikinNameEnum.LSTARBaby.ToString() : ManikinNameEnum.LifeCycleBaby.ToString()), false));

		}

		public void Load()
		{
			ScenarioViewModel.Load();
		}

		public void NewScenario()
		{
			ScenarioViewModel.NewScenario();
		}

		public void ScenarioThemeOrOpen()
		{
			ScenarioViewModel.ScenarioThemeOrOpen();
			SetWindowTitle(WindowTitle);
		}

		/// <summary>
		/// Detach must run first, while ScenarioViewModel still holds the old wrapper. The
		/// notifications then let bindings pick up the new ScenarioViewModel, Frames,
		/// ManikinManager and HasSoundPresets.
		/// </summary>
		private void Wrap()
		{
			Detach();
			ScenarioViewModel = new ScenarioViewModel(scenario);
			ManikinManager = new ManikinManager(scenario);

			SetWindowTitle(WindowTitle);
			NotifyOfPropertyChange(() => ScenarioViewModel);
			NotifyOfPropertyChange(() => Frames);
			NotifyOfPropertyChange(() => ManikinManager);
			NotifyOfPropertyChange(() => HasSoundPresets);
		}

		/// <summary>
		/// Each part is null-checked because no wrapper exists before the first Wrap or during an
		/// auto-launch.
		/// </summary>
		public virtual void Detach()
		{
			if (ScenarioViewModel != null)
			{
				if (ScenarioViewModel.LifeCycleCol != null)
					ScenarioViewModel.LifeCycleCol.Detach();
				if (ScenarioViewModel.Frames != null)
					ScenarioViewModel.Frames.Detach();
			}

		}

		public ManikinManager ManikinManager { get; private set; }

		/// <summary>
		/// In batch mode, or before any ScenarioViewModel exists, the action runs at once;
		/// otherwise ScenarioViewModel.AcceptChanges receives it.
		/// </summary>
		public void AcceptChanges(Action accept)
		{
			if (batchMode || ScenarioViewModel == null)
			{
				accept();
				return;
			}
			ScenarioViewModel.AcceptChanges(accept);
		}

		public bool HasSoundPresets
		{
			get
			{
				// True if the scenario's platform and manikin support any one of four sound preset
				// features.
				return Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.SoundPresets, scenario.Platform, scenario.ManikinName)
					|| Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.PupilsSoundPresets, scenario.Platform, scenario.ManikinName)
					|| Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.StandardizedPatientSoundPresets, scenario.Platform, scenario.ManikinName)
					|| Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.PretermSoundPresets, scenario.Platform, scenario.ManikinName);

			}
		}

		const string DisplayNameSeparator = " - ";

		/// <summary>
		/// Built as "&lt;app title&gt; - &lt;scenario name&gt; - " followed by a localized
		/// description. For ALSMegaCode this is the lowercased type plus the manikin name; for
		/// every other type it is the lowercased type only. SetWindowTitle adds the changed suffix.
		/// </summary>
		private string WindowTitle
		{

			get
			{
				String title = Resources.Application.WindowTitle_ShellViewModel + DisplayNameSeparator + scenario.ScenarioName + DisplayNameSeparator;

				if (scenario.ScenarioType == ScenarioTypeEnum.ALSMegaCode)
				{
					title += string.Format(Localization.PatchScenarioToTheme(Resources.Application.ShellViewModel_A_1_ScenarioFor_2), Localization.TranslateEnum(scenario.ScenarioType).ToLower(), Localization.TranslateEnum(scenario.ManikinName));
				}
				else
					title += string.Format(Localization.PatchScenarioToTheme(Resources.Application.ShellViewModel_A_1_Scenario), Localization.TranslateEnum(scenario.ScenarioType).ToLower());
				return title;
			}
		}

		private void UpdateToolbar()
		{
			// Does nothing until a Toolbar is set.
			if (Toolbar != null)
			{
				if (Toolbar.ToolbarCTGPreset != null)
				{
					// The CTG preset group is shown only for NewbornOutside, NewbornInside,
					// LifeCycleAdult and LifeCycleChild.
					Toolbar.ToolbarCTGPreset.ShowCTGPresetToolbarGroup = (scenario.ManikinName == ManikinNameEnum.NewbornOutside || scenario.ManikinName == ManikinNameEnum.NewbornInside || scenario.ManikinName == ManikinNameEnum.LifeCycleAdult || scenario.ManikinName == ManikinNameEnum.LifeCycleChild) ?
					Visibility.Visible : Visibility.Collapsed;
				}
				if (Toolbar.ToolbarHandlers != null) Toolbar.ToolbarHandlers.RefreshIt = true;
				if (Toolbar.ToolbarDocuments != null) Toolbar.ToolbarDocuments.RefreshIt = true;
				if (Toolbar.ToolbarScenarioSettings != null) Toolbar.ToolbarScenarioSettings.RefreshIt = true;
				if (Toolbar.ToolbarFrames != null) Toolbar.ToolbarFrames.RefreshIt = true;
				Toolbar.GUIMode = shell.currentGUIMode;
				// True unless a theme is being edited outside Tweak mode.
				StartWithExpandedControls = !isTheme || shell.currentGUIMode == GUIMode.Tweak;
				RefreshIt = true;
			}
		}

		private void SetWindowTitle(string title)
		{
			if (changed)
				title = title + " " + Resources.Application.ShellViewModel_Changed;
			// Each title update also refreshes the toolbar. The title itself is set only once a
			// main window exists.
			UpdateToolbar();
			if (System.Windows.Application.Current?.MainWindow != null)
				System.Windows.Application.Current.MainWindow.Title = title;
		}

		public void ScenarioSettingsChanged()
		{
			SetWindowTitle(WindowTitle);
			NotifyOfPropertyChange(() => HasSoundPresets);
		}

		public void CheckCurrentCompatibility()
		{
			ManikinManager.CheckCurrentCompatibility();
		}

		public void CheckCurrentCompatibility(ManikinNameEnum currentManikin)
		{
			ManikinManager.CheckCurrentCompatibility(currentManikin);
		}

		public Task HandleAsync(ScenarioLoaded message, CancellationToken cancellationToken)
		{
			// A freshly loaded scenario gets new wrappers and counts as unchanged.
			Wrap();
			SetChanged(false);

			return Task.CompletedTask;
		}

		public Scenario GetScenario()
		{
			return scenario;
		}

		/// <summary>
		/// Replaces the scenario without calling Wrap, so the existing wrappers still hold the
		/// previous scenario. It marks the scenario as changed, then pushes the age thresholds and
		/// the manikin type, sex and age to the file location settings.
		/// </summary>
		public void SetNewScenario(Scenario scenario)
		{
			this.scenario = scenario;
			SetChanged(true);

			Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel mc = Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel.get();
			Globals.SettingsManager.Settings.FileLocations.SetAgeThresholds
				(
					mc.AgeThresholdGeriatric_Years,
					mc.AgeThresholdAdult_Years,
					mc.AgeThresholdChild_Years);

			Globals.SettingsManager.Settings.FileLocations.ManikinTypeChanged(scenario.ScenarioInfo.TargetedManikin.ToString());
			Globals.SettingsManager.Settings.FileLocations.ManikinGenderChanged(scenario.ScenarioPatient.Sex.ToString());
			Globals.SettingsManager.Settings.FileLocations.ManikinAgeChanged(scenario.ScenarioPatient.Age);

			try
			{
				// A DefaultLanguage that CultureInfo rejects throws; the empty catch keeps the
				// previous culture.
				Localization.EventAndResponseCulture = new CultureInfo(scenario.ScenarioInfo.DefaultLanguage);

			}
			catch { }
		}

		public ToolbarViewModel Toolbar { get; set; }
		public StatusViewModel Status { get; set; }

		public FramesViewModel Frames
		{
			get
			{
				// Null until the first Wrap.
				if (ScenarioViewModel == null)
					return null;
				return ScenarioViewModel.Frames;
			}
		}


		public ScenarioViewModel ScenarioViewModel { get; set; }

		public SimDesignerManikinCapabilitiesModel ManikinCapabilities
		{
			get
			{
				return SimDesignerManikinCapabilitiesModel.get();
			}
		}

		public void TitleEdit(IEditViewable source, string caption, string label)
		{
			EditTextDialogViewModel vm = new EditTextDialogViewModel(caption, label, source.DisplayName);
			// DisplayName is written back only when the dialog closes without being cancelled.
			vm.Closed = ((sender, canceled) =>
			{
				if (!canceled)
					source.DisplayName = vm.Text;
			});
			Globals.WindowManager.ShowDialog(vm);
		}

		public void SourceEdit(IEditViewable source)
		{
			SimDesigner.ViewModels.ScenarioViewModel.Edit(source);
		}

		public void Print()
		{
			PrintDialog printDialog = new PrintDialog();
			if (printDialog.ShowDialog() == true)
			{
				Globals.IsPrinting = true;
				// Finds the "Scroller" ScrollViewer inside the "Frames" element of the main
				// window. The casts throw if the window content is shaped differently.
				ScrollViewer scroller = (ScrollViewer)((FrameworkElement)((ContentControl)((FrameworkElement)System.Windows.Application.Current.MainWindow.Content).FindName("Frames")).Content).FindName("Scroller");

				// The extent is the full scrollable content, not just the visible viewport.
				double w = scroller.ExtentWidth;
				double h = scroller.ExtentHeight;

				// Make new print viewmodel and view, using the current scenario
				FramesViewModel printViewModel = new FramesViewModel(Globals.Shell.GetScenario());
				var printView = new Views.FramesView();
				ViewModelBinder.Bind(printViewModel, printView, null);

				// Lay out the print view on a canvas of the full extent
				Canvas canvas = new Canvas();
				canvas.Children.Add(printView);
				canvas.Arrange(new Rect(0, 0, w, h));
				canvas.UpdateLayout();
				canvas.HorizontalAlignment = HorizontalAlignment.Left;
				canvas.VerticalAlignment = VerticalAlignment.Top;

				// Rendered at 96 DPI with each side rounded up; for example, an extent of 1200.4
				// by 800 gives a 1201 by 800 pixel bitmap.
				RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(w), (int)Math.Ceiling(h), 96, 96, PixelFormats.Pbgra32);
				bitmap.Render(canvas);
				WriteableBitmap printBitmap = new WriteableBitmap(bitmap);

				// Scale the rendered image to the printable area
				Image printImage = new Image();
				printImage.MaxWidth = printImage.Width = printDialog.PrintableAreaWidth;
				printImage.MaxHeight = printImage.Height = printDialog.PrintableAreaHeight;
				// Uniform stretch fits the whole image inside the printable area and keeps its
				// aspect ratio.
				printImage.Stretch = Stretch.Uniform;
				printImage.Source = printBitmap;

				printDialog.PrintVisual(printImage, "SimDesigner Print Job");

				Globals.IsPrinting = false;
			}
		}

		public void EditScenarioSettings(bool expandSelectedManikin = false)
		{
			ScenarioViewModel.EditSettings(expandSelectedManikin);
		}

		public void EditSystemSettings()
		{
			Settings.EditSettings();
		}

		public void EditPresets()
		{
			SoundPresetsViewModel.Edit(scenario);
		}

		public void EditMonitorLayout(Action callback = null)
		{
			var layoutFileName = "MonitorLayout.monlt";

			// Copies MonitorLayout.monlt into the temp folder for the external editor. If that
			// copy fails, the temp copy is deleted, so the editor starts without a layout file.
			try
			{
				Stream stream = new MemoryStream();
				Storage.ReadFile(layoutFileName, ref stream, RootFolder.MonitorLayout);
				Storage.WriteFile(layoutFileName, stream, RootFolder.Temp);
			}
			catch
			{
				Storage.DeleteFile(layoutFileName, RootFolder.Temp);
			}

			if (Launch.checkMonitorLayoutEditor())
			{
				Log.Info("Launching monitor layout editor");

				var folder = Storage.GetFolderPath("", RootFolder.Temp);

				Launch.LaunchMonitorLayoutEditorAsync(Path.Combine(folder, layoutFileName), folder, scenario.ScenarioInfo.TargetedManikin.ToString()).ContinueWith(t =>
				{
					// The continuation runs off the UI thread, so the copy back to the
					// MonitorLayout folder is marshalled to the dispatcher. It is skipped if there
					// is no application or dispatcher.
					System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
				{
					// Here we are in UI thread
					Log.Info("Layout editor returned ; store changes");

					scenario.StoreLayoutName();

					Stream stream = null;

					// Errors while copying back are swallowed. The callback still runs afterwards.
					try
					{
						stream = new MemoryStream();
						Storage.ReadFile(layoutFileName, ref stream, RootFolder.Temp);
						Storage.WriteFile(layoutFileName, stream, RootFolder.MonitorLayout);
						scenario.StoreLayoutName();

						Log.Info("Layout editor data stored in " + layoutFileName);

					}
					catch
					{
					}
					finally
					{
						stream?.Dispose();
					}
					callback?.Invoke();
				});
				}
				);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Please close other instances of the Monitor Layout editor and try again");
				Log.Info("Failed to Launching monitor layout editor");
				// The callback also runs when the editor can't be launched, so callers continue
				// either way.
				callback?.Invoke();
			}
		}

		public void AddResources()
		{
			// LLEAP GUI layouts are allowed according to the GUILayouts list when it is a
			// GUILayoutListViewModel, and allowed by default otherwise.
			Globals.WindowManager.ShowDialog(new ResourcesDialogViewModel(scenario, ScenarioViewModel.GUILayouts is GUILayoutListViewModel glvm ? glvm.CanClickLLEAPGUILayout : true));
		}

		protected override void OnViewLoaded(object view)
		{
			base.OnViewLoaded(view);

			if (generateAndExit != null)
			{
				if (generateAndExit == "rfiddrugs")
					Globals.EventLibrary.CreateRFIDMappings();

				System.Windows.Application.Current.MainWindow.Close();
				return;
			}

			if (Globals.EventLibrary.CustomEventsLoaded == false)
			{
				// A missing CustomEvents.xml is recreated silently. If the file exists but did not
				// load, the user is asked whether to repair it or to back it up and repair it.
				if (!Storage.FileExist("CustomEvents.xml", RootFolder.CustomEvents))
					Storage.RecreateCustomEvents();
				else
				{
					CustomMessageViewModel vm = new CustomMessageViewModel(Resources.Application.WindowTitle_CustomEventsFailedToLoad);
					vm.Message1 = "Unable to load Custom Events. To repair the file, press <Repair>?";
					vm.Message2 = " ";
					vm.Message3 = " Warning: All existing data will be lost!";
					vm.Message4 = " ";
					vm.Message5 = " (Press <Backup and Repair> to make a copy before repairing!)";
					vm.CAPTION_YES = "Repair";
					vm.ENABLED_YES = true;
					vm.VISIBLE_YES = Visibility.Visible;
					vm.CAPTION_NO = "Backup and Repair";
					vm.ENABLED_NO = true;
					vm.VISIBLE_NO = Visibility.Visible;
					vm.OnDialogResult += tvm_OnDialogResult;
					Globals.WindowManager.ShowDialog(vm);
				}
			}
			if (!String.IsNullOrEmpty(autoloadScenarioName))
			{
				if (AutoConversion)
					System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized;

				// For example, "a.sce|b.sce" with saveScenarioAs "x.sce|y.sce" pairs a with x and
				// b with y. Without saveScenarioAs, only the first file is opened; the loop runs
				// once because there is one save name.
				string[] loadScenarioNames = autoloadScenarioName.Split('|');
				string[] saveScenarioNames = null;
				if (saveScenarioAs != null)
					saveScenarioNames = saveScenarioAs.Split('|');
				else if (loadScenarioNames.Length > 0)
					saveScenarioNames = new String[] { loadScenarioNames[0] };

				for (int i = 0; i < loadScenarioNames.Length && i < saveScenarioNames.Length; i++)
				{
					string loadScenarioName = loadScenarioNames[i];
					string saveScenarioName = saveScenarioNames[i];
					// Files without a dot are skipped. The extension includes the dot, so
					// "case.esc" gives ".esc", which then matches the .th, .sc or .esc prefix
					// without regard to case.
					int p = loadScenarioName.LastIndexOf(".");
					if (p != -1)
					{
						string ext = loadScenarioName.Substring(p);
						// Some scenario files are "+sce" and some are "sce", but all end with "sce"..
						if (ext.StartsWith(".th", StringComparison.InvariantCultureIgnoreCase)
							|| ext.StartsWith(".sc", StringComparison.InvariantCultureIgnoreCase)
							|| ext.StartsWith(".esc", StringComparison.InvariantCultureIgnoreCase))
						{
							// In batch mode the error log path is the load path plus ".errlog".
							bool success = DataModels.LoadScenario.Load(loadScenarioName, AutoConversion, batchMode ? loadScenarioName+".errlog" : null);
							if (AutoConversion)
							{
								if (success || batchMode)
									DataModels.SaveScenario.Save(scenario, saveScenarioName);
								else
								{
									// Creating and then deleting the file removes any old file at
									// the target, so a failed conversion leaves no output.
									File.Create(saveScenarioName).Close();
									File.Delete(saveScenarioName);
								}
							}
							else if (!success)
							{
								// In interactive mode a failed load resets to a blank scenario and
								// returns, which skips the remaining files, the window size
								// restore and the start editor.
								Globals.Shell.scenario.LoadBlankScenario(ManikinNameEnum.Noelle_4, false);
								return;
							}
						}
					}
				}
				// Conversion runs close the application window once all files are done.
				if (AutoConversion)
				{
					System.Windows.Application.Current.MainWindow.Close();
					return;
				}
			}
			if (!AutoConversion)
			{
				System.Windows.Application.Current.MainWindow.WindowState = Globals.SettingsManager.Settings.LastMainWindowMaximized ? WindowState.Maximized : WindowState.Normal;

				double height = Globals.SettingsManager.Settings.LastMainWindowHeight;
				double width = Globals.SettingsManager.Settings.LastMainWindowWidth;

				// The saved size is used only when both sides exceed 100 and the window was not
				// last maximized; otherwise the window is maximized.
				if (height > 100 && width > 100 && !Globals.SettingsManager.Settings.LastMainWindowMaximized)
				{
					System.Windows.Application.Current.MainWindow.Height = height;
					System.Windows.Application.Current.MainWindow.Width = width;
				}
				else
				{
					System.Windows.Application.Current.MainWindow.WindowState = WindowState.Maximized;
				}
			}

			System.Windows.Application.Current.MainWindow.SizeToContent = SizeToContent.Manual;
			System.Windows.Application.Current.MainWindow.Activate();

			if (shell.startDialog != ShellViewModel.StartDialog.Default)
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => OpenStartDialogEditor()));

		}
		public bool AutoConversion
		{
			get
			{
				// True whenever saveScenarioAs is non-empty, whatever autoloadScenarioName holds.
				return !String.IsNullOrEmpty(saveScenarioAs);
			}
		}

		/// <summary>
		/// Unsubscribes first. OK recreates the custom events, Cancel backs them up and then
		/// recreates them, and any other result leaves the file as it is.
		/// </summary>
		private void tvm_OnDialogResult(object sender, MessageBoxResult result)
		{
			(sender as CustomMessageViewModel).OnDialogResult -= tvm_OnDialogResult;
			if (result == MessageBoxResult.OK)
			{
				Storage.RecreateCustomEvents();
			}
			else if (result == MessageBoxResult.Cancel)
			{
				Storage.BackupCustomEvents();
				Storage.RecreateCustomEvents();
			}

		}

		protected virtual Window GetActiveWindow()
		{
			// Returns the first active window that has content, falls back to the main window, and
			// returns null when no Application exists.
			if (System.Windows.Application.Current == null)
				return null;

			foreach (Window w in System.Windows.Application.Current.Windows)
			{
				if (w.Content != null && w.IsActive)
					return w;
			}

			return System.Windows.Application.Current.MainWindow;
		}

		/// <summary>
		/// Looks for a window whose content's DataContext is the item, activates it and reports
		/// whether it became active. A failed activation is swallowed and the search goes on.
		/// </summary>
		protected bool WindowExists(IScreen item)
		{
			foreach (Window w in System.Windows.Application.Current.Windows)
			{
				if (w.Content != null && (w.Content as FrameworkElement).DataContext == item)
				{
					try
					{
						w.Activate();
						return w.IsActive;
					}
					catch
					{ }
				}
			}
			return false;
		}

		public bool StartWithExpandedControls
		{
			get { return startWithExpandedControls; }
			set
			{
				// Raises a notification only on a real change.
				if (value != startWithExpandedControls)
				{
					startWithExpandedControls = value;
					NotifyOfPropertyChange("StartWithExpandedControls");
				}
			}
		}

		/// <summary>
		/// The getter always returns true and the setter ignores its value. Any assignment only
		/// raises a change, so bindings on it are evaluated again.
		/// </summary>
		public bool RefreshIt	// Set to "true" to make bindings REFRESH; hack for MultiBinding which not supported in Caliburn
		{
			get
			{
				return true;
			}

			set
			{
				NotifyOfPropertyChange("RefreshIt");
			}

		}

		public void CreateAndAdd()
		{
			// Goes through Globals.Shell and needs a ScenarioViewModel with a LifeCycleCol.
			Globals.Shell.ScenarioViewModel.LifeCycleCol.CreateAndAdd();
		}

		private void OpenStartDialogEditor()
		{
			try
			{
				switch (shell.startDialog)
				{
					case StartDialog.PatientDataEditor:
						shell.SourceEdit(ScenarioViewModel.PatientDescription);
						break;
					case StartDialog.EquipmentChecklistEditor:
						shell.SourceEdit(ScenarioViewModel.EquipmentCheckList);
						break;
					case StartDialog.LearnerBriefEditor:
						shell.SourceEdit(ScenarioViewModel.LearnerBrief);
						break;
					case StartDialog.LearningObjectivesEditor:
						shell.SourceEdit(ScenarioViewModel.LearningObjectives);
						break;
					case StartDialog.ScenarioOutlineEditor:
						shell.SourceEdit(ScenarioViewModel.ScenarioOutline);
						break;
					case StartDialog.InitialStateEditor:
						// The initial state is the first frame. Nothing opens when there are no
						// frames.
						if (ScenarioViewModel.Frames.FrameViewModels.Count > 0)
							ScenarioViewModel.Frames.FrameViewModels[0].Edit();
						break;
				}
			}
			catch (Exception e)
			{
				// Errors are logged and not rethrown, so a failing start editor doesn't break
				// window startup.
				Log.Error(e, "Error in auto-shown editor");
			}
		}
	}
}
