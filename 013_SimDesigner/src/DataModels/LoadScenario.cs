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
            if (Load(file, null, false))
                return true;
            // As after a failed load from the command line, a blank scenario replaces the
            // half-loaded one.
            Globals.Shell.GetScenario().LoadBlankScenario(Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.Noelle_4);
            return false;
        }

        /// <summary>
        /// Loads a file by name, as the command line and batch conversion do. With an error log
        /// file, a failure is written there instead of shown; an automatic conversion shows no
        /// dialog.
        /// </summary>
        public static bool Load(string fileName, bool autoConversion, string errorLogFile)
        {
            try
            {
                return Load(new FileInfo(fileName), errorLogFile, autoConversion);
            }
            catch (Exception ex)
            {
                return Fail(fileName, ex, errorLogFile, autoConversion);
            }
        }

        static bool Load(FileInfo file, string errorLogFile, bool autoConversion)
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

                // A scenario for a simulator no longer supported is moved to another one, or, when
                // the user declines, not opened; a replaced target is then chosen in the settings.
                bool selectNewManikinType = false;
                if (!autoConversion && !scenario.HandleObsoleteSimulators(out selectNewManikinType))
                    return false;
                if (selectNewManikinType)
                    Scenario.SetNewManikinTypeForObsoleteSimulator();
                return true;
            }
            catch (Exception ex)
            {
                return Fail(file.FullName, ex, errorLogFile, autoConversion);
            }
        }

        static bool Fail(string fileName, Exception ex, string errorLogFile, bool autoConversion)
        {
            Log.Error(ex, "Loading scenario " + fileName + " failed");
            if (errorLogFile != null)
                File.WriteAllText(errorLogFile, fileName + Environment.NewLine + ex);
            else if (!autoConversion)
                Globals.MessageBox(Localization.PatchScenarioToTheme(Resources.Application.LoadScenario_UnableToOpenTheScenarioFile) + "\n" + ex.Message, MessageBoxButton.OK);
            return false;
        }
    }
}
