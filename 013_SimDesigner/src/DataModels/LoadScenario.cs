using System;
using System.IO;
using System.Windows;
using UnifiedTools;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// The open job: unpacks a scenario file into the session's scenario folder and loads it into
    /// the shell's scenario. The counterpart of SaveScenario.
    /// </summary>
    public static class LoadScenario
    {
        /// <summary>
        /// Loads the given file; with null, the user picks one in the open dialog first. Returns
        /// false when nothing was loaded.
        /// </summary>
        public static bool Load(FileInfo file)
        {
            if (file == null)
            {
                var dialog = new CustomOpenFileDialog(Globals.Shell.IsTheme ? FileLocationEnum.Theme : FileLocationEnum.Scenario);
                if (dialog.ShowDialog() != true || dialog.File == null)
                    return false;
                file = dialog.File;
            }
            return Load(file, null);
        }

        /// <summary>
        /// Loads a file by name, as the command line and batch conversion do. With an error log
        /// file, a failure is written there instead of shown.
        /// </summary>
        public static bool Load(string fileName, bool autoConversion, string errorLogFile)
        {
            try
            {
                return Load(new FileInfo(fileName), errorLogFile);
            }
            catch (Exception ex)
            {
                return Fail(fileName, ex, errorLogFile);
            }
        }

        static bool Load(FileInfo file, string errorLogFile)
        {
            var scenario = Globals.Shell.GetScenario();
            try
            {
                UndoManagerAccess.UndoManager.PushIgnore();
                try
                {
                    Storage.CleanupFiles(RootFolder.Scenario);
                    using (Stream stream = file.OpenRead())
                    {
                        var result = Storage.UnzipScenario(stream, RootFolder.Scenario, false);
                        if (result != Result.Ok)
                            throw new IOException(file.FullName + ": " + result);
                    }
                }
                finally
                {
                    UndoManagerAccess.UndoManager.PopIgnore();
                }

                // A store scenario holds its encrypted header beside the content.
                bool isSimStoreScenario = File.Exists(Path.Combine(Storage.ScenarioRoot, "simstore.xml.cy8"));
                Version version;
                scenario.LoadScenario(false, false, out version, isSimStoreScenario);
                scenario.ScenarioFilePath = file.DirectoryName;
                scenario.ScenarioName = Path.GetFileNameWithoutExtension(file.Name);
                scenario.SetChangeData();
                Globals.Shell.ScenarioSettingsChanged();
                Log.Info("Loaded scenario {0} (editor version {1})", file.FullName, version);
                return true;
            }
            catch (Exception ex)
            {
                return Fail(file.FullName, ex, errorLogFile);
            }
        }

        static bool Fail(string fileName, Exception ex, string errorLogFile)
        {
            Log.Error(ex, "Loading scenario " + fileName + " failed");
            if (errorLogFile != null)
                File.WriteAllText(errorLogFile, fileName + Environment.NewLine + ex);
            else
                Globals.MessageBox(Localization.PatchScenarioToTheme(Resources.Application.LoadScenario_UnableToOpenTheScenarioFile) + "\n" + ex.Message, MessageBoxButton.OK);
            return false;
        }
    }
}
