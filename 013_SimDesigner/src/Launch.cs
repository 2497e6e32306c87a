using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using UnifiedTools;
using Zalrevel.Events.Models;
using Zalrevel.ScenarioFileLib;
using SimDesigner.ViewModels;
using SimDesigner.Views;

namespace SimDesigner
{
    /// <summary>
    /// Permet de lancer sur le système, d'autres applications ou modules
    /// </summary>
    public class Launch
    {
        /// <summary>
        /// Returns without waiting for the process. With the default shell execute in .NET
        /// Framework, the working directory is where a bare file name is looked up, which is why
        /// callers pass only the exe name plus its folder.
        /// </summary>
        static bool runApplication(string application, string arguments, string defaultFolder)
        {
            return new System.Diagnostics.Process
            {
                StartInfo =
                {
                    FileName = application,
                    Arguments = arguments,
                    WorkingDirectory = defaultFolder
                }
            }.Start();
        }

        /// <summary>
        /// Lance l'application et attend la fin de l'exécution pour retourner (synchrone)
        /// </summary>
        /// <param name="application"></param>
        /// <param name="arguments"></param>
        /// <param name="defaultFolder"></param>
        /// <returns></returns>
        static bool runApplicationAndWait(string application, string arguments, string defaultFolder)
        {
            // Blocks the calling thread until the process exits. Callers that must not freeze the
            // UI run this inside a background task.
            Process proc = new Process();
            proc.StartInfo.FileName = application;
            proc.StartInfo.Arguments = arguments;
            proc.StartInfo.WorkingDirectory = defaultFolder;
            if (proc.Start())
            {
                proc.WaitForExit();
                return true;
            }
            return false;
        }


        /// <summary>
        /// Lancer un fichier (exe, wav, ...) avec le programme associé
        /// Utile pour ouvrir une scénario dans ScenarioEditor
        /// </summary>
        /// <param name="path"></param>
        public static void Open(string path)
        {
            try
            {
                // Quoting keeps a path with spaces as one file name. Any failure, such as a
                // missing file or no associated program, shows the same message.
                System.Diagnostics.Process.Start("\"" + path + "\"");
            }
            catch
            {
                Globals.MessageBox(SimDesigner.Resources.Application.Launch_NoApplicationIsAssociatedWithTheSpecifiedFileType, MessageBoxButton.OK);
            }
        }

        // Documentation Viewer
        public static void CallDocumentationViewer(String documentId)
        {
            try
            {
                String runninApplicationPath = Params.DocumentationViewerPath;
                if (!File.Exists(runninApplicationPath))
                {
                    // Thrown only to reach the catch below, so a missing viewer and a failed start
                    // give the same message.
                    throw new Exception("No DocViewer");
                }
                // The viewer receives a single "doc=<id>" argument; the return value of the start
                // is not checked.
                runApplication(Path.GetFileName(runninApplicationPath), " doc=" + documentId, Path.GetDirectoryName(runninApplicationPath));
            }
            catch (Exception ex)
            {
                Globals.MessageBox(SimDesigner.Resources.Application.Launch_UnableToLocateDocumentationViewerApplication + "\n"
                                 + SimDesigner.Resources.Application.Launch_ReinstallApplication, MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// When the log file is missing, a message is shown only for a failed conversion; on
        /// success nothing is shown.
        /// </summary>
        public static void ShowLog(String scenarioPath, string scenarioFile, bool success = true)
        {
            String path = Path.Combine(scenarioPath, scenarioFile);

            if (File.Exists(path))
            {
                String result;
                using (StreamReader sr = File.OpenText(path))
                {
                    result = sr.ReadToEnd();
                }
                var vm = new DetailedMessageViewModel(Resources.Application.LoadScenario_ViewConversionLogTitle,
                    success ? Resources.Application.LoadScenario_ViewConversionLogMessage : Resources.Application.LoadScenario_ConversionFailed,
                    Resources.Application.LoadScenario_ViewConversionLogDetailsHeader,
                    result);
                vm.IsQuestion = false;
                Globals.WindowManager.ShowDialog(vm);                
            }
            else
            {
                if (!success)
                {
                    Globals.MessageBox(Resources.Application.LoadScenario_ConversionFailed);
                }
            }
        }

        /// <summary>
        /// Returns false either when the editor at Params.ScenarioEditorPath is missing, after a
        /// message, or when it is already running, after it is brought to front with no message.
        /// True means it may be launched.
        /// </summary>
        public static bool checkMonitorLayoutEditor()
        {
            //PatientMonitor LayoutEditor
            if (!Storage.FileExist(Params.ScenarioEditorPath))
            {
                Globals.MessageBox(Resources.Application.Launch_UnableToLocatePatientMonitorApplication + "\n" + SimDesigner.Resources.Application.Launch_ReinstallApplication, MessageBoxButton.OK);
                return false;
            }
            if (CheckExistingProcess(Params.ScenarioEditorPath))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// GetProcessesByName expects the name without ".exe", hence the extension is stripped.
        /// Returns true if a window was brought to front or any process with that name exists.
        /// </summary>
        public static bool CheckExistingProcess(String filename)
        {
            String exeFilename = Path.GetFileNameWithoutExtension(filename);
            bool success = WindowHelper.BringToFrontIfExist(exeFilename);
            if (!success)
            {
                success = Process.GetProcessesByName(exeFilename).Length != 0;
            }
            Log.Info(string.Format("{0} '{1}' : {2}", "CheckExistingProcess", exeFilename, success));
            return success;
        }

        /// <summary>
        /// Runs on a thread-pool thread and completes only when the editor exits. Exceptions are
        /// logged and not rethrown, so awaiting this never faults.
        /// </summary>
        public static async Task LaunchMonitorLayoutEditorAsync(String file, String folder, String manikin)
        {
            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    String runningApplicationPath = Params.ScenarioEditorPath;
                    String handle = "handle=0"; // no parent
                    String editFolder = String.Format("folder=\"{0}\"", Globals.SettingsManager.Settings.FileLocations.GetPath(UnifiedTools.FileLocationEnum.MonitorLayout, true));
                    String layoutFile = String.Format("layout=\"{0}\"", file);
                    // Passes the parent of folder, not folder itself: "C:\a\b\c" gives "C:\a\b".
                    String tmpFolder = String.Format("tmpFolder=\"{0}\"", Path.GetDirectoryName(folder));
                    String runningMode = String.Format("runningmode=\"{0}\"", manikin);
                    String language = String.Format("lang={0}", Globals.SettingsManager.Settings.Language);

                    // UDVs
                    String udvList = "";
                    var scenario = Globals.Shell.GetScenario();
                    // With no scenario UDVs, udvList stays empty and the argument string gets a
                    // double space at its place.
                    if (scenario.MonitorParameters != null && scenario.MonitorParameters.MonitorParameterCol != null && scenario.MonitorParameters.MonitorParameterCol.Count > 0)
                    {
                        // when scenario has its own UDVs, we use them
                        udvList = "udvs=\"";
                        foreach (var udv in scenario.MonitorParameters.MonitorParameterCol)
                        {
                            if (udv.IsValidTitle)
                            {
                                udvList += udv.Title;
                            }
                            else
                            {
                                udvList += udv.PrimaryVariableName;
                            }
                            // Every name is followed by the separator, the last one included:
                            // names A and B give udvs="A¤B¤".
                            udvList += "¤";
                        }
                        udvList += "\"";
                    }

                    // Anesthetic agent
                    String agentLabel = "";
                    if (scenario.ScenarioInfo.IsValidAnestethicLabel && scenario.ScenarioInfo.AnestethicLabel != Zalrevel.ScenarioFileLib.Enumerations.AnestethicLabelEnum.UNSET)
                    {
                        agentLabel = String.Format("agtLabel=\"{0}\"", Zalrevel.ScenarioFileLib.Enumerations.AnestethicLabelEnumToString(scenario.ScenarioInfo.AnestethicLabel));
                    }

                    // Arguments
                    String arguments = handle + " " + editFolder + " " + layoutFile + " " + tmpFolder + " " + udvList + " " + runningMode + " " + language + " " + agentLabel;

                    //run the application and wait for termination
                    runApplicationAndWait(Path.GetFileName(runningApplicationPath), arguments, Path.GetDirectoryName(runningApplicationPath));
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error waiting for LaunchMonitorLayoutEditorAsync");
                }
            });
            await task;
        }

        // Check if CTG Preset Editor is installed and not yet opened
        public static bool CheckCtgPresetEditor()
        {
            if (!Storage.FileExist(Params.CtgPresetEditorPath))
            {
                Globals.MessageBox(Resources.Application.Launch_UnableToLocateCtgPresetEditorApplication + "\n" + SimDesigner.Resources.Application.Launch_ReinstallApplication, MessageBoxButton.OK);
                return false;
            }
            if (CheckExistingProcess(Params.CtgPresetEditorPath))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The arguments are built on the caller's thread, and the wait for the editor to exit
        /// runs in a background task. The caller's thread must be the UI thread, since
        /// MainWindow is read below.
        /// </summary>
        public static async System.Threading.Tasks.Task LaunchCtgPresetEditorAsync(String localPresetFile = null, String simulationPresetFile = null, bool showManagePresetDialog = false, String tmpFilename = null, String basFilename = null)
        {
            // Arguments for launch CtgPresetEditor.exe
            String runningApplicationPath = Params.CtgPresetEditorPath;
            string presetForImport = null, presetForExport = null, tmpForMisc = null, basForMisc = null;
            if (tmpFilename != null)
            {
                // Each option is glued to its quoted value with no space, for example
                // -tmp"C:\x.tmp".
                tmpForMisc = "-tmp" + '"' + tmpFilename + '"';
            }
            if (basFilename != null)
            {
                basForMisc = "-bas" + '"' + basFilename + '"';
            }
            if (localPresetFile != null)
            {
                presetForImport = "-i" + '"' + localPresetFile + '"';
            }
            if (simulationPresetFile != null)
            {
                presetForExport = "-o" + '"' + simulationPresetFile + '"';
            }
            // The dialog flag, window position and language each carry their own leading space.
            // The optional file options above each end with one.
            String showManagePresetDialogParam = showManagePresetDialog ? " -MD" : "";
            // The editor gets 85% of the main window's size, centred on it. Main window 1000x800
            // at (100,50) gives vert 120, horiz 150, height 680, width 850, left 175, top 110.
            double vert = Application.Current.MainWindow.Height * 0.15;
            double horiz = Application.Current.MainWindow.Width * 0.15;
            double height = Application.Current.MainWindow.Height - vert;
            double width = Application.Current.MainWindow.Width - horiz;
            double left = Application.Current.MainWindow.Left + (horiz / 2);
            double top = Application.Current.MainWindow.Top + (vert / 2);
            // Math.Round uses banker's rounding, so 680.5 becomes 680.
            String windowPos = " -HEIGHT" + Math.Round(height, 0).ToString() + " -WIDTH" + Math.Round(width, 0).ToString() + " -LEFT" + Math.Round(left, 0).ToString() + " -TOP" + Math.Round(top, 0).ToString();
            // Language comes from the current UI culture, for example "en-US", not from the
            // settings as for the monitor layout editor.
            String language = " lang=" + System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
            String arguments = (presetForImport != null ? presetForImport + " " : "") +
                               (presetForExport != null ? presetForExport + " " : "") +
                               (tmpForMisc != null ? tmpForMisc + " " : "") +
                               (basForMisc != null ? basForMisc + " " : "") +
                               showManagePresetDialogParam + windowPos + language;
            try
            {
                // Run CtgPresetEditor and wait for it completion
                await Task.Run(() => runApplicationAndWait(Path.GetFileName(runningApplicationPath), arguments, Path.GetDirectoryName(runningApplicationPath)));
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error editing CTG");
            }
        }


        // Check if Trend Editor is installed and not yet opened
        public static bool CheckTrendEditor()
        {
            if (!Storage.FileExist(Params.TrendEditorPath))
            {
                Globals.MessageBox(Resources.Application.Launch_UnableToLocateTrendEditorApplication + "\n" + SimDesigner.Resources.Application.Launch_ReinstallApplication, MessageBoxButton.OK);
                return false;
            }
            if (CheckExistingProcess(Params.TrendEditorPath))
            {
                return false;
            }
            return true;
        }

        // Launch TrendEditor for SimDesigner (edition temporaire ou dans le dossier trend (liste déroulante))
        // Permet l'édition de trend pour SimStore et pour le trend déroulant
        public static async System.Threading.Tasks.Task LaunchTrendEditorAsync(String file = null, String folder = null, Boolean IsSimStoreTrend = false, Boolean waitForIt = false)
        {
            var task = Task.Factory.StartNew(() =>
            {
                try
                {
                    // Chemin de l'exe pour TrendEditor
                    String runningApplicationPath = Params.TrendEditorPath;

                    // Arguments pour la commande de lancement
                    // Le mode du scenario soit SimBaby ou SimMan
                    SimDesigner.DataModels.Scenario scenario = Globals.Shell.GetScenario();
                    // SimMan only when the age unit is years and the age is above 1. An age of
                    // exactly 1 year, or any other unit, gives SimBaby.
                    String runningMode = (scenario.ScenarioPatient.AgeUnit == Zalrevel.ScenarioFileLib.Enumerations.AgeUnitEnum.YEAR && scenario.ScenarioPatient.Age > 1) ? "runningMode=SimMan" : "runningMode=SimBaby";
                    // Si le paramètre trendfolder n'est pas présent alors le dossier sera celui du dossier du fichier à éditer
                    // Sinon, les trendes du dossier TempTrends pour la liste déroulante
                    String isSimStore = "isSimStoreTrend=1";
                    // Si ce paramètre n'est pas présent alors la fenêtre TrendEditor ne sera pas modale sur SimDesigner
                    String caller = "callerFrameHandle=" + 0;
                    // Nom du fichier à ouvrir
                    String fileParameter = null;
                    if (file != null)
                    {
                        fileParameter = "fileToEdit=" + '"' + file + '"';
                    }
                    // Dossier à ouvrir
                    String folderParameter = null;
                    if (folder != null)
                    {
                        folderParameter = "trendsfolder=" + '"' + folder + '"';
                    }
                    // callerFrameHandle is sent only together with fileToEdit. With no file,
                    // folder or SimStore flag, the string ends in a trailing space.
                    String arguments = runningMode + " " +
                                       (folderParameter != null ? folderParameter + " " : "") +
                                       (fileParameter != null ? fileParameter + " " + caller : "") +
                                       (IsSimStoreTrend ? " " +isSimStore : "");

                    //run the application and wait for termination
                    if (waitForIt)
                    {
                        runApplicationAndWait(Path.GetFileName(runningApplicationPath), arguments, Path.GetDirectoryName(runningApplicationPath));
                    }
                    else
                    {
                        runApplication(Path.GetFileName(runningApplicationPath), arguments, Path.GetDirectoryName(runningApplicationPath));
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error editing trend");
                }
            });
            await task;
        }

        /// <summary>
        /// Returns the path of the converted wav in the temp folder, or null on any failure.
        /// Failures include no converter configured, an old output that cannot be deleted, a failed
        /// copy, no output within the timeout, or a failed rename. Blocks the caller for the whole
        /// conversion plus up to 20 s.
        /// </summary>
        public static String ConvertAudio(String filename)
        {
            String ffmpegEXE = Params.AudioFileConverterPath;
            if (String.IsNullOrEmpty(ffmpegEXE))
            {
                return null;
            }

            // output file name
            String outputFile = Path.Combine(Storage.GetFolderPath("", RootFolder.Temp), GetConvertedAudioFilename(Path.GetFileName(filename)));
            try
            {
                // A stale output must go, or the existence check below would take it as success.
                if (File.Exists(outputFile))
                {
                    File.Delete(outputFile);
                }
            }
            catch (Exception ex)
            {
                return null;
            }


            // avconv.exe (ou ffmpeg.exe) contient des bugs si le chemin contient des caracteres unicode. Du coup on copie le fichier a convertir dans le dossier system pour le convertir.
            // Le fichier généré étant wav, donc plus petit que le fichier mp3, il n'est pas nécessaire de passer par un dossier temporaire pour copier le fichier de sortie
            // Dossier pourries : on notera que ffmpeg sait transcoder les caracteres unicode dans le nom de fichier en sortie.
            // mais n'arrive pas a lire le fichier source s'il y a des caractères unicode dans le chemin.
            bool unicode = Tools.ContainsUnicodeCharacters(filename);
            String inputFile = filename;
            String unicodeOutputFile = outputFile;
            if (unicode)
            {
                String systemFolder = Storage.GetFolderPath("", RootFolder.System);
                inputFile = Path.Combine(systemFolder, "SoundToConvert.wav");
                unicodeOutputFile = Path.Combine(systemFolder, "SoundConverted.wav");
                try
                {
                    // Stale copies are removed first: File.Copy without overwrite throws if the
                    // target exists, and an old output would pass the existence check.
                    if (File.Exists(inputFile))
                    {
                        File.Delete(inputFile);
                    }
                    if (File.Exists(unicodeOutputFile))
                    {
                        File.Delete(unicodeOutputFile);
                    }
                    File.Copy(filename, inputFile);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }

            // run command line and wait for
            String arguments = string.Format("\"{0}\" --rate 16k -b 16 -c 1 \"{1}\"", inputFile, unicodeOutputFile);
            // The return value is ignored; success is judged only by the output file appearing.
            runApplicationAndWait(Path.GetFileName(ffmpegEXE), arguments, Path.GetDirectoryName(ffmpegEXE));

            // verify if conversion suceed
            DateTime start = DateTime.Now;
            // Polls every 250 ms for up to 20 s, about 80 checks, after the converter has already
            // exited.
            while (!File.Exists(unicodeOutputFile) && (DateTime.Now - start) < TimeSpan.FromMilliseconds(20000)) // total smoke test
            {
                System.Threading.Thread.Sleep(250);
            }
            if (!File.Exists(unicodeOutputFile))
            {
                return null;
            }

            // rename new Sound
            if (unicode)
            {
                try
                {
                    // File.Move fails if the target exists; it was deleted at the start.
                    File.Move(unicodeOutputFile, outputFile);
                }
                catch (Exception ex)
                {
                    return null;
                }
            }

            return outputFile;
        }

        public static String GetConvertedAudioFilename(String filename)
        {
            // Keeps the directory and swaps the extension: "C:\snd\beep.mp3" gives
            // "C:\snd\beep.wav". A name without an extension just gains ".wav".
            return Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename)) + ".wav";
        }
    }
}
