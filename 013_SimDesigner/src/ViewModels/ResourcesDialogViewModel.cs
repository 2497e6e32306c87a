using Caliburn.Micro;
using UnifiedTools;

namespace SimDesigner.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using static Zalrevel.ScenarioFileLib.Enumerations;
	using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
	using Zalrevel.ScenarioFileLib;
	using SimDesigner.DataModels;
	using SimDesigner.Resources;

	/// <summary>
	/// Class ResourcesDialogViewModel.
	/// </summary>
	public partial class ResourcesDialogViewModel : ViewModelBase
	{
		/// <summary>
		/// The scenario
		/// </summary>
		private readonly Scenario scenario;

		/// <summary>
		/// Custom Resources folder type class containing name and title
		/// </summary>
		public class CustomResourcesFolder
		{
			/// <summary>
			/// Creates a new instance of <see cref="ResourcesDialogViewModel.CustomResourcesFolder"/>.
			/// </summary>
			/// <param name="name">Folder name</param>
			/// <param name="title">Folder title</param>
			public CustomResourcesFolder(string name, string title)
			{
				this.Name = name;
				this.Title = title;
			}
			/// <summary>
			/// Title of folder
			/// </summary>
			public string Title { get; set; }
			/// <summary>
			/// Name of folder
			/// </summary>
			public string Name { get; set; }

			/// <summary>
			/// Title for Open button
			/// </summary>
			public string OpenTitle
			{
				get
				{
					return Title + "...";
				}
			}          
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourcesDialogViewModel"/> class.
		/// </summary>
		/// <param name="_scenario">The _scenario.</param>
		public ResourcesDialogViewModel(Scenario _scenario, bool canClickLLEAPGUILayout)
		{
			this.scenario = _scenario;
			CanClickLLEAPGUILayout = canClickLLEAPGUILayout;
		}

		/// <summary>
		/// Can shows TELRAVIO GUI only if there's no already existing one
		/// </summary>
		public bool CanClickLLEAPGUILayout { get; private set; } 

		/// <summary>
		/// Vocal sounds can be added unless the manikin is NRP_S.
		/// </summary>
		public bool CanAddVocalSounds
		{
			get { return scenario.ManikinName != ManikinNameEnum.NRP_S; }
		}

		/// <summary>
		/// Browse and add vocal sounds
		/// </summary>
		/// <param name="scenario">The scenario.</param>
		/// <param name="foreachAction">The foreach action.</param>
		public static void VocalSoundsBrowse(Scenario scenario, Action<string> foreachAction = null)
		{
			// Vocal sounds are browsed from the location registered for the sound function;
			// several files may be picked at once and are passed on together.
			CustomOpenFileDialog openFileDialog = new CustomOpenFileDialog(FileLocationEnum.ItalianSoundFunction);

			openFileDialog.Multiselect = true;
			if (openFileDialog.ShowDialog() == true)
			{
				var files = new List<FileInfo>();
				foreach (var file in openFileDialog.Files)
				{
					files.Add(file);
				}
				// Files are handed over as one list so that the vocal sound step can run over the
				// whole selection; foreachAction may be null.
				Tools.AddVocalSound(scenario, files, foreachAction);
			}
		}

		/// <summary>
		/// Gets the custom resources folders
		/// </summary>
		public List<CustomResourcesFolder> CustomResourcesFolders
		{
			get
			{
				List<CustomResourcesFolder> folders = new List<CustomResourcesFolder>();
				// The lung-model folder is offered only when the equipment list names "IngMar";
				// any null along the chain gives an empty list rather than an exception.
				if (scenario != null && scenario.ScenarioInfo != null && scenario.ScenarioInfo.ZalrevelEquipment != null &&
					scenario.ScenarioInfo.ZalrevelEquipment.ZalrevelEquipmentNeededCol != null && scenario.ScenarioInfo.ZalrevelEquipment.ZalrevelEquipmentNeededCol.Contains("IngMar"))
				{
					folders.Add(new CustomResourcesFolder("ASL_5000_LungModel", Localization.Translate("ResourcesDialogViewModel_IngMarLungModel")));
				}
				return folders;
			}
		}

		/// <summary>
		/// Browse and add media resource files
		/// </summary>
		/// <param name="scenario">The scenario.</param>
		/// <param name="mediaType">Media type</param>
        /// <param name="vm">media edit text dialog vm where for example LabText is inputted or FileName is browsed for</param>
		/// <param name="foreachAction">The foreach action.</param>
		public static void ExternalMediaFilesBrowse(Scenario scenario, MediaTypeEnum mediaType, MediaEditTextDialogViewModel vm, Action<MediaResponseType> foreachAction)
        {
            // Nothing is added here. The work runs only when the media text dialog closes without
            // being canceled, so vm must be shown after this call.
            vm.Closed = (_, canceled) =>
            {
                if (canceled) { return; }

                // The media entry and its resource are added with undo recording suspended; every
                // PushIgnore must be matched by a PopIgnore or later edits stay unrecorded.
                UndoManagerAccess.UndoManager.PushIgnore();
                var media = new MediaResponseType
                {
                    DisplayName = Localization.CreateDefaultTranslatableStringType(vm.MultimediaUrl),
                    Delay_Seconds = 0,
                    FileName = vm.MultimediaUrl,
                    MediaType = mediaType,
                    ForceDisplay = true,
                    WaitForOngoing = false
                };
                // The caller gets the media entry before it is registered as a resource, so it can
                // still change the entry.
                foreachAction?.Invoke(media);
                scenario.AddMediaResource(media.FileName, media.MediaType);
                UndoManagerAccess.UndoManager.PopIgnore();
            };
		}

		/// <summary>
		/// Browse and add handler files
		/// </summary>
		/// <param name="scenario">The scenario.</param>
		/// <param name="foreachAction">The foreach action.</param>
		public static void HandlersBrowse(Scenario scenario, Action<HandlerType> foreachAction)
		{
			CustomOpenFileDialog openFileDialog = new CustomOpenFileDialog(FileLocationEnum.Scenario);
          
			openFileDialog.Multiselect = true;
			if (openFileDialog.ShowDialog() == true)
			{
				// This is set once any handler proves incompatible with the scenario, so the
				// compatibility check runs once after the whole selection instead of per file.
				bool refreshAvailableResources = false;

				foreach (var file in openFileDialog.Files)
				{
					HandlerType handler = null;
					Stream fileStream = null;
					string fileName = file.Name;

					fileStream = file.Open(FileMode.Open, FileAccess.Read);

					if (fileStream != null)
					{
						try
						{
							bool isCompatibleWithScenario = false;

							// Rewriting and storing the handler are kept out of undo history. If
							// RewriteHandler throws, the finally block still closes the stream and
							// resumes undo recording.
							UndoManagerAccess.UndoManager.PushIgnore();

							// RewriteHandler returns false only for an existing file; any other
							// failure throws, so this branch is the only place an already-existing
							// handler is reported.
							if (RewriteHandler(fileName, file, fileStream, true, out isCompatibleWithScenario))
							{
								Storage.AddResourceFile(file, RootFolder.Handler, "");
								handler = new HandlerType() { NewState = OnOffEnum.ON, Delay_Seconds = 0, Name = fileName };
							}
							else
							{
								Dialogs.ShowResourceAlreadyExistsDialog(fileName);
							}

							// The flag is sticky: one incompatible file in the selection is enough
							// to trigger the later check.
							refreshAvailableResources |= !isCompatibleWithScenario;
						}
						finally
						{
							UndoManagerAccess.UndoManager.PopIgnore();
							fileStream.Close();
						}
					}

					// handler stays null when the file already existed, so no resource is added
					// for it.
					if (handler != null)
					{
						if (foreachAction != null)
						{
							foreachAction(handler);
						}

						UndoManagerAccess.UndoManager.PushIgnore();
                        // Resources are extracted from the handler before the handler itself is
                        // added to the scenario.
                        scenario.ExtractHandlerResources(handler.Name);
						scenario.AddHandlerResource(handler);
						UndoManagerAccess.UndoManager.PopIgnore();
					}
				}

				if (refreshAvailableResources)
				{
					UndoManagerAccess.UndoManager.PushIgnore();
					// This re-checks the whole scenario against its manikin, without undo
					// recording.
					Globals.Shell.CheckCurrentCompatibility(scenario.ManikinName);
					UndoManagerAccess.UndoManager.PopIgnore();
				}
			}
		}

		/// <summary>
		/// Tries to change handler so it is compatible with the current manikin
		/// </summary>
		/// <param name="fileName">Handler filename</param>
		/// <param name="currentFileInfo">File information of the handler, if any</param>
		/// <param name="scenarioFileStream">Stream containing the file content</param>
		/// <param name="mergeResources">
		///   <c>true</c> if resources that are missing from both the handler and the current scenario are added to the current scenario, <c>false</c> otherwise.
		/// </param>
		/// <param name="isCompatibleWithScenario">Is the scenario compatible with the current manikin?</param>
		/// <returns><c>true</c> if everything went ok, <c>false</c> otherwise.</returns>
		public static bool RewriteHandler(string fileName, FileInfo currentFileInfo, Stream scenarioFileStream, bool mergeResources, out bool isCompatibleWithScenario)  
		{
			// The out value stays false unless Check runs and sets it.
			isCompatibleWithScenario = false;

			Result result = Result.FileNotFound;
			// A scratch scenario that takes the manikin of the open scenario, so the handler is
			// loaded and checked against that manikin.
			Scenario handlerScenario = new Scenario();

			handlerScenario.ManikinName = Globals.Shell.GetScenario().ManikinName;
			string handlerName = Path.GetFileNameWithoutExtension(fileName);

			result = HandlerEditorViewModel.LoadHandler(ref handlerScenario, handlerName, scenarioFileStream, mergeResources);
			if (result == Result.Ok)
			{
				// LoadHandler has read the stream; it is rewound so that Save reads the content
				// from the start again.
				scenarioFileStream.Position = 0;

				FileInfo fileInfo = null;
				bool isCompatibleManikinName = false; // We don't care if manikin name is compatible or not
				string error = "";
				bool isLoading;
				// With no FileInfo the given file name is used as the stored name.
				string currentFileName = currentFileInfo != null ? currentFileInfo.Name : fileName;
				
				if (HandlerEditorViewModel.Check(handlerScenario, currentFileName, handlerName, mergeResources, /*check*/true, ref isCompatibleManikinName, ref isCompatibleWithScenario, ref error, out isLoading))
				{
					// Save runs only if Check passes; a failed check or save both become
					// Result.Unknown and so lead to the exception below.
					result = HandlerEditorViewModel.Save(handlerScenario, out fileInfo, currentFileName, scenarioFileStream, handlerName, mergeResources, isLoading, false) ? Result.Ok : Result.Unknown;
				}
				else
				{
					result = Result.Unknown;
				}

				if (fileInfo != null)
				{
					// The new name is kept only for the exception message below.
					if (fileInfo.Name != fileName)
					{
						fileName = fileInfo.Name;
					}
				}
			}

			if (result == Result.Ok)
			{
				return true;
			}
			else if (result == Result.FileAlreadyExists)
			{
				return false;
			}
			else
			{
				// Every result but Ok and FileAlreadyExists, including a failed load, ends here.
				throw new Exception(string.Format("Unexpected result ({0}) when loading/saving handler '{1}'", result.ToString(), fileName));
			}
		}

		private static  FileInfo CopyToHandlerResources(Scenario scenario, Stream scenarioFileStream, string fileName)
		{
			// The target folder depends on the scenario's manikin type, so the same handler name
			// may exist once per manikin.
			string path = Globals.SettingsManager.Settings.FileLocations.GetManikinTypePath(FileLocationEnum.Scenario, scenario.ManikinName.ToString());       
			Storage.WriteFile(fileName, scenarioFileStream, path, RootFolder.Absolute);
			return new FileInfo(Path.Combine(path, fileName));
		}

		/// <summary>
		/// Browse and add trend files
		/// </summary>
		/// <param name="scenario">The scenario.</param>
		/// <param name="foreachAction">The foreach action.</param>
		public static void TrendsBrowse(Scenario scenario, Action<TrendType> foreachAction = null)
		{
			CustomOpenFileDialog openFileDialog = new CustomOpenFileDialog(FileLocationEnum.Trends);
			openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() == true)
			{
				foreach (var file in openFileDialog.Files)
				{
                    UndoManagerAccess.UndoManager.PushIgnore();
                    // The trend is built with undo recording suspended; the trend length is read
                    // from the file itself.
                    TrendType trend = new TrendType() { NewState = OnOffEnum.ON, Delay_Seconds = 0, Offset_Seconds = 0, Duration_Seconds = 0, TrendLength_Seconds = DataModelHelpers.GetTrendLength_Seconds(file), FileName = file.Name };
                    UndoManagerAccess.UndoManager.PopIgnore();
					if (foreachAction != null)
					{
						// The caller receives the trend even when the file already exists and it
						// is not added to the scenario.
						foreachAction(trend);
					}
					Result result = Storage.AddResourceFile(file, RootFolder.Trend, "");
					if (result == Result.Ok)
					{
						scenario.AddTrendResource(trend);
					}
					else if (result == Result.FileAlreadyExists)
					{
						Dialogs.ShowResourceAlreadyExistsDialog(file.Name);
					}
				}
			}
		}

		public static void TimerDialog(Scenario scenario, ClosedEventHandler closedHandler)
		{
			// Undo stays suspended while the dialog is open, so edits made inside it are not
			// recorded; the Closed handler resumes it on both OK and cancel.
			UndoManagerAccess.UndoManager.PushIgnore();
            TimerDialogViewModel vm = new TimerDialogViewModel(scenario.ScenarioFile.UserDefinedVariables);
			vm.Closed += (sender, canceled) =>
            {
				UndoManagerAccess.UndoManager.PopIgnore();
				if (canceled) { return; }

				// Adding the variable and the caller's follow-up form one undo step.
				using (UndoManagerAccess.UndoManager.CreateBatch("AddTimer"))
				{
					scenario.AddUserDefinedVariable(vm.Variable);
					closedHandler?.Invoke(sender, canceled);
				}
            };

            Globals.WindowManager.ShowDialog(vm);
		}

		public static void TimerDialog(Scenario scenario)
		{
			TimerDialog(scenario, null);
		}

		public static void UserDefinedVariableDialog(Scenario scenario, ClosedEventHandler closedHandler)
		{
			// Same scheme as TimerDialog: undo is suspended during the dialog and the accepted
			// result is one undo batch.
			UndoManagerAccess.UndoManager.PushIgnore();
            UserDefinedVariableDialogViewModel vm = new UserDefinedVariableDialogViewModel(scenario.ScenarioFile.UserDefinedVariables);
			vm.Closed += (sender, canceled) =>
			{
                UndoManagerAccess.UndoManager.PopIgnore();
                if (canceled) { return; }

				using (UndoManagerAccess.UndoManager.CreateBatch("AddUserDefinedVariable"))
				{
					scenario.AddUserDefinedVariable(vm.Variable);
					closedHandler?.Invoke(sender, canceled);
				}
			};

			Globals.WindowManager.ShowDialog(vm);
		}

		public static void UserDefinedVariableDialog(Scenario scenario)
		{
			UserDefinedVariableDialog(scenario, null);
		}

		public static void MonitorLayoutsBrowse(Scenario scenario, Action<HandlerType> foreachAction)
		{
			// The monitor layout dialog is now openeed with CustomOpenFileDialog in order to speed up the process of opening the dialog 
			CustomOpenFileDialog openFileDialog = new CustomOpenFileDialog(FileLocationEnum.MonitorLayout);
			// Only one layout is picked, and it is always stored as "MonitorLayout.monlt", so a
			// scenario holds one monitor layout whatever the file was called.
			openFileDialog.Multiselect = false;
			if (openFileDialog.ShowDialog() == true)
			{
				foreach (var file in openFileDialog.Files)
				{
					using (Stream stream = file.OpenRead())
					{
						Result res = Storage.AddResourceFile("MonitorLayout.monlt", stream, RootFolder.MonitorLayout);
						if (res == Result.Ok)
						{
							scenario.StoreLayoutName();
							continue;
						}
						if (res == Result.FileAlreadyExists)
						{
							Dialogs.ShowResourceAlreadyExistsDialog(file.Name);
						}
					}
				}
			}
		}

        /// <summary>
        /// Browse for TELRAVIO GUI layouts and add them as resource.
        /// </summary>
        /// <param name="multiSelect">If multiple files may be selected. Default is true</param>
        /// <param name="scenario">Scenario instance</param>
        /// <returns>Name of file TELRAVIO GUI layout is located.</returns>
        public static string LLEAPGUILayoutsBrowse(Scenario scenario, bool multiSelect = true)
        {
            // The TELRAVIO GUI dialog is now opened with CustomOpenFileDialog in order to speed up the process of opening the dialog 
            CustomOpenFileDialog openFileDialog = new CustomOpenFileDialog(FileLocationEnum.LLEAPGUILayout);
            openFileDialog.Multiselect = multiSelect;
            string resourceName = null;
            if (openFileDialog.ShowDialog() == true)
            {
                foreach (var file in openFileDialog.Files)
                {
                    using (Stream stream = file.OpenRead())
                    {
                        Result res = Storage.AddResourceFile(file.Name, stream, RootFolder.GUILayouts);
                        if (res == Result.Ok)
                        {
                            scenario.AddGUILayoutResource(file.Name);
                        }
                        else if (res == Result.FileAlreadyExists)
                        {
                            Dialogs.ShowResourceAlreadyExistsDialog(file.Name);
                        }
                        // The name is recorded even when the file already existed, so a single
                        // pick always returns the chosen name.
                        resourceName = file.Name;
                    }
                }
            }
            // With multi-select the return value is always null; only a single pick returns a
            // name, or null if the dialog was canceled.
            return multiSelect ? null : resourceName;
        }
        
        /// <summary>
		/// Browse the custom resources files.
		/// </summary>
		/// <param name="scenario">The scenario.</param>
		/// <param name="foreachAction">The foreach action.</param>
		/// <param name="name">Name of custom resources folder.</param>
		public static void CustomResourcesBrowse(Scenario scenario, Action<HandlerType> foreachAction, string name)
		{
			CustomOpenFileDialog openFileDialog = new CustomOpenFileDialog(FileLocationEnum.CustomResources);
			openFileDialog.Multiselect = true;
			if (openFileDialog.ShowDialog() == true)
			{
				foreach (var file in openFileDialog.Files)
				{
					using (Stream stream = file.OpenRead())
					{
						// Files go into the subfolder given by name, which is the folder's Name
						// and not its Title.
						Result res = Storage.AddResourceFile(file.Name, stream, RootFolder.CustomResources, name);
						if (res == Result.Ok)
						{
							scenario.AddCustomResourcesResource(file.Name, name);
							continue;
						}
						if (res == Result.FileAlreadyExists)
						{
							Dialogs.ShowResourceAlreadyExistsDialog(file.Name);
						}
					}
				}
			}
		}

        public static void InputDialogsDialog(Scenario scenario, ClosedEventHandler closedHandler)
        {
            // Same scheme as TimerDialog: undo is suspended while the input dialog is open, and an
            // accepted dialog is one undo batch.
            UndoManagerAccess.UndoManager.PushIgnore();
            InputDialogDialogViewModel vm = new InputDialogDialogViewModel(scenario);
            vm.Closed += (sender, canceled) =>
            {
                UndoManagerAccess.UndoManager.PopIgnore();
                if (canceled) { return; }

                using (UndoManagerAccess.UndoManager.CreateBatch("AddInputDialog"))
                {
                    scenario.AddInputDialog(vm.Dialog);
                    closedHandler?.Invoke(sender, canceled);
                }
            };

            Globals.WindowManager.ShowDialog(vm);
        }

        public static void InputDialogsDialog(Scenario scenario)
        {
            InputDialogsDialog(scenario, null);
        }

        #region UI_actions
        /// <summary>
        /// Open the "Add user defined variable" dialog.
        /// </summary>
        public async void UserDefinedVariableButton()
        {
            // This dialog closes first and only then does the next dialog or file browser open.
            await TryCloseAsync();
            UserDefinedVariableDialog(scenario);
        }

        /// <summary>
        /// Open the "Add timers" dialog.
        /// </summary>
        public async void TimerButton()
        {
            await TryCloseAsync();
            TimerDialog(scenario);
        }

		/// <summary>
		/// Open the browser for handlers 
		/// </summary>
		public async void HandlersButton()
		{
			await TryCloseAsync();
			HandlersBrowse(scenario, null);
		}

		/// <summary>
		/// Open the browser for radiology files.
		/// </summary>
		public async void RadiologyFilesButton()
		{
			await TryCloseAsync();
			// MediaFilesBrowse is declared in another part of this partial class.
			MediaFilesBrowse(scenario, MediaTypeEnum.RADIOLOGY, null);
		}

		/// <summary>
		/// Open the browser for lab files.
		/// </summary>
		public async void LabFilesButton()
		{
			await TryCloseAsync();
			MediaFilesBrowse(scenario, MediaTypeEnum.LAB, null);
		}
		/// <summary>
		/// Open the browser for other graphic files.
		/// </summary>
		public async void OtherFilesButton()
		{
			await TryCloseAsync();
			MediaFilesBrowse(scenario, MediaTypeEnum.OTHER, null);
		}
		/// <summary>
		/// Open the browser for trend files.
		/// </summary>
		public async void TrendsButton()
		{
			await TryCloseAsync();
			TrendsBrowse(scenario, null);
		}

		/// <summary>
		/// Open the browser for vocal sounds.
		/// </summary>
		public async void VocalSoundsButton()
		{
			await TryCloseAsync();
			VocalSoundsBrowse(scenario, null);
		}

		/// <summary>
		/// Open the browser for edit monitor layout files.
		/// </summary>
		public async void MonitorLayoutsButton()
		{
            await TryCloseAsync();
			MonitorLayoutsBrowse(scenario, null);
		}

        /// <summary>
        /// Open the browser for TELRAVIO GUI layouts.
        /// </summary>
        public async void LLEAPGUILayoutsButton()
        {
            await TryCloseAsync();
            // Whether several layouts may be picked is decided by GUILayoutListViewModel, not by
            // this dialog.
            LLEAPGUILayoutsBrowse(scenario, GUILayoutListViewModel.IsMultipleGUILayoutAllowed); // Note: CanClickLLEAPGUILayout does not apply for this function, only for clicking the button
        }

		/// <summary>
		/// Custom Resources folder click event handler
		/// </summary>
		/// <param name="folder"></param>
		public async void CustomResourcesFolderButton(CustomResourcesFolder folder)
		{
			await TryCloseAsync();
			CustomResourcesBrowse(scenario, null, folder.Name);
		}

        public async void InputDialogsButton()
        {
            await TryCloseAsync();
            InputDialogsDialog(scenario);
        }

        /// <summary>
        /// Cancel button click.
        /// </summary>
        public void CloseButton()
        {
            // The close task is discarded and not awaited.
            _ = TryCloseAsync();
        }
        #endregion // UI_actions
    }
}
