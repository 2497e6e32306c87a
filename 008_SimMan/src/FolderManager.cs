/*
 * Resolves the folders the program reads and writes: per-user folders under a temp URL root plus a
 * product mode name, supplied resource folders found relative to the running executable, and
 * per-process temporary files that it also cleans up. One instance is created lazily by get(), and
 * its private constructor fills the static fields modeName, productFolder and executableDirectory.
 * Every path method then reads those fields, so paths only exist once get() has run. The cleanup
 * methods delete sound preset, common action and vocal sound temp files. The vocal sound step runs
 * only when no other editor process is found running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SimMan
{

    // The folder manager is used to easily determine what paths to use when saving and loading
    // ressources to and from disk. As the SimPlay folder setup is different from the
    // default setup on the Sim-manager, it is used extensively in the scenario editor.
    // Singleton object.
    public class FolderManager
    {
        
        /// <summary>
        /// Built by get() on the first call and returned unchanged on every later call.
        /// </summary>
        private static FolderManager mInstance = null;

        // Folder parameters for the Simulator folder "scenarios"
        private const string USERDATA_DIRECTORY = "userdata";
        private const string USERDATA_COMMON_DIRECTORY = "userdata_common";
        private const string USERDATA_DEFAULT_DIRECTORY = "userdata\\default";

        /// <summary>
        /// Either "SimMan3G" or "SimBaby", set once in the constructor and appended to the temp URL
        /// to form productFolder.
        /// </summary>
        private static string modeName;

        // Product location folder
        private static string productFolder;

        // Zalrevel supplied resource files (<product>/executable/)
        private static string executableDirectory;

        // Singleton 
        private FolderManager()
        {
            modeName = RuntimeModeController.IsSimManMode() ? "SimMan3G" : "SimBaby";
            executableDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            string temporaryPath = "";
            // With DisableMyDocuments=true, Path.GetFullPath resolves the folder against the
            // process's current working directory, not the executable, and no mode name is
            // appended. Otherwise the folder is <temp URL><separator><modeName>.
            if (CommandLineArgs.getValueOfArg("DisableMyDocuments") == "true")
            {
                temporaryPath = Path.GetFullPath(@"..\SimPlayClientBuild/ri/");
                productFolder = temporaryPath;
                Console.WriteLine("My documents overriden: " + temporaryPath + " used");
            }
            else
            {
                temporaryPath = Params.GetTempURL();
                productFolder = temporaryPath + Path.DirectorySeparatorChar + modeName; 
            }


            // Only the base path is checked here, not productFolder with the mode name appended. A
            // missing or empty base path shows a warning, but construction still completes, so
            // later path methods return paths under it anyway.
            if (!Directory.Exists(temporaryPath))
            {
                if (temporaryPath.Length > 0)
                {
                    MessageBox.Show("The path for 'My Documents' does not exist at: \n" + temporaryPath + "\nThis may cause problems, with running this application.", "Missing directory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("The path for 'My Documents' was undefined.\nThis may cause problems, with running this application.", "Missing directory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        // End of singleton

        public static FolderManager get()
        {
            if (mInstance == null)
            {
                mInstance = new FolderManager();
            }
            return mInstance;
        }

        public void deleteTempFiles()
        {
            // The preset folder and the common action files carry this process's id, so those two
            // steps only touch this process's files; the vocal sound step may be skipped entirely.
            deleteSoundPresetTempFile();
            deleteTemporaryCommonActionFiles();
            deleteCurrentEditVocalSoundsFiles();
        }

        public void deleteCurrentEditVocalSoundsFiles()
        {
            // The current-edit folder name carries no process id, so every instance uses the same
            // folder; it is left alone while another scenario or handler editor process is found.
            if (!checkScenarioOrHandlerAlreadyRunning())
            {

                // GetDirectoryName strips the trailing separator, so "<temp>current_edit\" gives
                // "<temp>current_edit", the folder itself rather than its parent.
                string directoryPath = Path.GetDirectoryName(getLocalVocalSoundsTempDirectory());
                if (Directory.Exists(directoryPath))
                {
                    DirectoryInfo di = new DirectoryInfo(directoryPath);
                    // GetFileSystemInfos is not recursive, so ReadOnly is cleared only on the
                    // folder's immediate entries before the recursive delete.
                    foreach (FileSystemInfo fsi in di.GetFileSystemInfos())
                    {
                        fsi.Attributes = fsi.Attributes & ~FileAttributes.ReadOnly;
                    }

                    try
                    {
                        // Deletes recursively, waits two seconds, then recreates the folder empty.
                        // Any failure shows a warning naming Params.SOUNDS_DIR_TEMP rather than
                        // the path actually used.
                        di.Delete(true);
                        System.Threading.Thread.Sleep(2000);
                        di.Create();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(string.Format(midero_common_scenario_files.myResources.ErrorDirectoryCouldNotBeCreatedOrDeletedWithPath, Params.SOUNDS_DIR_TEMP), midero_common_scenario_files.myResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        private bool checkScenarioOrHandlerAlreadyRunning()
        {
            int numberOfRunningScenarioEditors = 0;

            // Counts processes other than this one whose main window title exactly matches either
            // editor title. A process without a main window has an empty title and never matches.
            Process[] allProcesses = Process.GetProcesses();
            foreach (Process theProcess in allProcesses)
            {
                if (theProcess.Id != Process.GetCurrentProcess().Id)
                {
                    if (theProcess.MainWindowTitle == "Zalrevel Scenario Editor for SimMan 3G")
                    {
                        numberOfRunningScenarioEditors++;
                    }

                    if (theProcess.MainWindowTitle == "Zalrevel Handler Editor for SimMan 3G")
                    {
                        numberOfRunningScenarioEditors++;
                    }
                }
            }

            return numberOfRunningScenarioEditors > 0;
        }

        public void deleteSoundPresetTempFile()
        {
            // getSoundPresetFileInfo creates the per-process folder when missing, so this check
            // passes whenever that creation succeeded. The whole folder is then deleted, including
            // any imported preset file.
            if (Directory.Exists(getSoundPresetFileInfo().DirectoryName))
            {
                try
                {
                    Directory.Delete(getSoundPresetFileInfo().DirectoryName, true);
                }

                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(midero_common_scenario_files.myResources.ErrorDirectoryCouldNotBeCreatedOrDeletedWithPath, ex.Message), midero_common_scenario_files.myResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        public FileInfo getSoundPresetFileInfo(bool isUnifiedFormat = false)
        {
            Process currentProcess = Process.GetCurrentProcess();
            string soundPresetFileLocation;

            // Each process gets its own folder named by its id, e.g. id 4120 gives <temp
            // URL><separator>4120<separator>soundPresets.xml; the folder is created on every call
            // if missing.
            soundPresetFileLocation = Params.GetTempURL() + Path.DirectorySeparatorChar + currentProcess.Id.ToString() ;

            if (!Directory.Exists(soundPresetFileLocation))
            {
                Directory.CreateDirectory(soundPresetFileLocation);
            }

            // The two names differ only in the capital S, so on a case-insensitive Windows file
            // system both resolve to the same file.
            string fileName = isUnifiedFormat ? "SoundPresets.xml" : "soundPresets.xml";

            return new FileInfo(soundPresetFileLocation + Path.DirectorySeparatorChar + fileName);
        }

        public FileInfo getConversionSoundPresetFileInfo()
        {
            // Read from the supplied profiles folder, not a temp folder, so it is shared by every
            // process.
            string soundPresetFileLocation = getZalrevelSuppliedProfilesDirectory();
            string soundPresetFileName = "convertSoundPresets.xml";

            return new FileInfo(soundPresetFileLocation + Path.DirectorySeparatorChar + soundPresetFileName);
        }

        public FileInfo getImportedSoundPresetFileInfo()
        {
            // Sits beside the per-process preset file, so deleteSoundPresetTempFile removes it
            // along with that folder.
            string soundPresetFileLocation = getSoundPresetFileInfo().DirectoryName;
            string soundPresetFileName = "soundPresets_IMPORTED.xml";

            return new FileInfo(soundPresetFileLocation + Path.DirectorySeparatorChar + soundPresetFileName);
        }

        public void importPresetFile()
        {
            try
            {
                // Overwrites the per-process preset file with the imported one. If the imported
                // file is missing, File.Copy throws and a warning with the exception message is
                // shown.
                File.Copy(getImportedSoundPresetFileInfo().FullName, getSoundPresetFileInfo().FullName, true);
            }

            catch (Exception ex)
            {
                MessageBox.Show(string.Format(midero_common_scenario_files.myResources.ErrorDirectoryCouldNotBeCreatedOrDeletedWithPath, ex.Message), midero_common_scenario_files.myResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void deleteTemporaryCommonActionFiles()
        {
            // The temp URL and process id are joined with no separator, e.g. id 4120 gives <temp
            // URL>4120commonActions.xml.
            String commonActionsTempFile = Params.GetTempURL() + Process.GetCurrentProcess().Id.ToString() + "commonActions.xml";
            String commonActionPropertiesTempFile = Params.GetTempURL() + Process.GetCurrentProcess().Id.ToString() + "actionEditorAdds.xml";

            // Delete failures are swallowed, so this cleanup raises nothing to the caller once the
            // paths are built.
            if (File.Exists(commonActionsTempFile))
            {
                try
                {
                    File.Delete(commonActionsTempFile);
                }
                catch (Exception)
                {
                    // Ignore.
                }
            }

            if (File.Exists(commonActionPropertiesTempFile))
            {
                try
                {
                    File.Delete(commonActionPropertiesTempFile);
                }
                catch (Exception)
                {
                    // Ignore
                }
            }
        }

        public string getZalrevelSuppliedBaseDirectory()
        {
            // Gives the parent of executableDirectory, e.g. C:\Prod\executable gives C:\Prod\.
            // GetFullPath keeps the trailing separator, and callers append names directly after
            // it.
            string temporaryPath = Path.GetFullPath(executableDirectory + "/../");

            if (!Directory.Exists(temporaryPath))
            {
                // Fallback when that parent does not exist; this result is returned without
                // checking that it exists.
                temporaryPath = Path.GetFullPath(executableDirectory + @"/..\SimPlayClientBuild/");
            }

            return temporaryPath;
        }



        public string getDrugAliasDirectory()
        {
            // Plain concatenation relies on the base ending with a separator, giving e.g.
            // C:\Prod\Common files/drugaliases.
            return getZalrevelSuppliedBaseDirectory() + @"Common files/drugaliases";
        }

        // folder for all zalrevel supplied userdata
        private string getZalrevelSuppliedUserDataDirectory()
        {
            // e.g. C:\Prod\ri\, the root for the supplied profiles, userdata\default and
            // userdata_common folders.
            return getZalrevelSuppliedBaseDirectory() + @"ri" + Path.DirectorySeparatorChar;
        }

        public string getZalrevelSuppliedProfilesDirectory()
        {
            return Path.Combine(getZalrevelSuppliedUserDataDirectory(), "profiles");
        }

        public string getZalrevelSuppliedUserdataDefaultDirectory()
        {
            return Path.Combine(getZalrevelSuppliedUserDataDirectory(), USERDATA_DEFAULT_DIRECTORY);
        }

        public string getZalrevelSuppliedUserdataCommonDirectory()
        {
            return Path.Combine(getZalrevelSuppliedUserDataDirectory(), USERDATA_COMMON_DIRECTORY);
        }

        //==================================================
        //=== WINDOWS-LOCATION-PROPERTIES ON "MY DOCUMENTS"
        //==================================================
        public string getLocalUserDirectory()
        {
            return productFolder;
        }

        public string getLocalUserdataDirectory()
        {
            return Path.Combine(getLocalUserDirectory(), USERDATA_DIRECTORY);
        }

        // Applies to both simulation mode or scenario mode in multimanikin mode, but not SC1.
        // Ensures that all userdata is stored in same location
        public string getLocalUserdataAndModeDirectory()
        {
            // Returns the same folder as getLocalUserdataDirectory, so all modes share one
            // userdata location.
            return getLocalUserdataDirectory();
        }

        public string getLocalUserHandlerDirectory()
        {
            string handlerTempLocation = Path.Combine(getLocalUserdataDirectory(), "handlers");
            // Handler and trend folders are created on demand. The scenarios folder below is
            // returned whether or not it exists.
            if (!Directory.Exists(handlerTempLocation))
            {
                Directory.CreateDirectory(handlerTempLocation);
            }

            return handlerTempLocation;
        }

        public string getLocalUserTrendDirectory()
        {
            string trendTempLocation = Path.Combine(getLocalUserdataDirectory(), "trends");
            if (!Directory.Exists(trendTempLocation))
            {
                Directory.CreateDirectory(trendTempLocation);
            }
            return trendTempLocation;
        }

        public string getLocalScenarioDirectory()
        {
            return Path.Combine(getLocalUserdataDirectory(), "scenarios");
        }

        public string getLocalProfilesDirectory()
        {
            // Profiles and patients sit directly under the product folder, not under userdata.
            return Path.Combine(getLocalUserDirectory(), "profiles");
        }

        public string getLocalPatientsDirectory()
        {
            return Path.Combine(getLocalUserDirectory(), "patients");
        }

        // Returns a non-blocking path into the local Sounds Folder with "common" as the central point.
        public string getLocalVocalSoundsDirectory()
        {
            // userdata_common sits directly under the product folder. GetFullPath normalises the
            // path and keeps the trailing separator.
            return Path.GetFullPath(getLocalUserDirectory() + Path.DirectorySeparatorChar + USERDATA_COMMON_DIRECTORY + Path.DirectorySeparatorChar + "vocal_sounds" + Path.DirectorySeparatorChar);
        }

        public string getLocalVocalSoundsTempDirectory()
        {
            // Scenario mode uses "current_edit" and every other mode "current_edith", so each kind
            // of mode uses and clears its own temp folder. The name is appended to the temp URL
            // without a separator.
            if (RuntimeModeController.IsScenarioMode())
            {
                return Params.GetTempURL() + @"current_edit" + Path.DirectorySeparatorChar;
            }
            else
            {
                return Params.GetTempURL() + "current_edith" + Path.DirectorySeparatorChar;
            }
        }

        public string getLocalPatientFolder()
        {
            // Same location as getLocalPatientsDirectory, built by concatenation instead of
            // Path.Combine.
            return productFolder + Path.DirectorySeparatorChar + "patients";
        }

        public string getLocalXRayDirectory()
        {
            // These local common folders mirror the supplied X-Ray, Media and vocal sound folders,
            // with productFolder in place of the supplied ri\ root.
            return productFolder + Path.DirectorySeparatorChar + USERDATA_COMMON_DIRECTORY + Path.DirectorySeparatorChar + @"X-Ray";
        }

        public string getLocalMediaDirectory()
        {
            return productFolder + Path.DirectorySeparatorChar + USERDATA_COMMON_DIRECTORY + Path.DirectorySeparatorChar + @"Media";
        }

        public string getLocalLabsDirectory()
        {
            return productFolder + Path.DirectorySeparatorChar + USERDATA_COMMON_DIRECTORY + Path.DirectorySeparatorChar + @"Labs";
        }

        public string getLocalStarredVocalSoundsDirectory()
        {
            return productFolder + Path.DirectorySeparatorChar + USERDATA_COMMON_DIRECTORY + Path.DirectorySeparatorChar + @"favorite_vocal_sounds" + Path.DirectorySeparatorChar;
        }
        //==================================================
        //=== ENDWINDOWS-LOCATION-PROPERTIES ON "MY DOCUMENTS"
        //==================================================


        //==================================================
        //=== WINDOWS-LOCATION-PROPERTIES ON "ZALREVEL
        //==================================================

        public string getZalrevelSuppliedXRayDirectory()
        {
            return getZalrevelSuppliedUserdataCommonDirectory() + Path.DirectorySeparatorChar + @"X-Ray";
        }

        public string getZalrevelSuppliedMediaDirectory()
        {
            return getZalrevelSuppliedUserdataCommonDirectory() + Path.DirectorySeparatorChar + @"Media";
        }

        public string getZalrevelSuppliedVocalSoundsDirectory()
        {
            return getZalrevelSuppliedUserdataCommonDirectory() + Path.DirectorySeparatorChar + "vocal_sounds";
        }

        //==================================================
        //=== ENDWINDOWS-LOCATION-PROPERTIES ON "ZALREVEL
        //==================================================
    }
}
