/*
 * Loads scenario script text from a plain text file or from a zip archive, and unpacks the
 * archive's support files into the user and temp folders the editor reads from. One shared
 * instance, created through Get with the main application and cleared by KillInstance, holds the
 * application reference for batch-mode checks and patient and monitor data. It also holds the raw
 * comment bytes from the last zip load. loadFileFromZip passes over the archive twice: first it
 * routes handlers, trends, sounds and media to their folders through ConsiderExtract and the
 * path-containment check, then it extracts menu, patient and action files under a per-load temp
 * number. Existing handler and trend files are replaced only when their bytes differ and
 * overwriting is approved, after a numbered backup.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;



using System.Xml.XPath;

using ICSharpCode.SharpZipLib.Zip;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{
    public class TCLCodeLoader
    {
        #region INSTANCE
        /// <summary>
        /// Application the loader was first created with; ConsiderExtract reads its batch-mode
        /// flag, and loadFileFromZip writes the patient description and monitor layout text into
        /// it.
        /// </summary>
        private ScenEdit MainApp;
        /// <summary>
        /// Bytes of the archive's Comment.txt entry from the most recent loadFileFromZip call;
        /// reset to null at the start of each call, so it stays null when the archive has no such
        /// entry.
        /// </summary>
        public byte[] rawComment;
        private static TCLCodeLoader instance;
        /// <summary>
        /// Buffer that loadFile rebuilds on every call; it is a field, but it is reset before use
        /// each time.
        /// </summary>
        private System.Text.StringBuilder theScenario = new System.Text.StringBuilder();
        private TCLCodeLoader(ScenEdit MainApp)
        {
            this.MainApp = MainApp;
        }
        /// <summary>
        /// Returns the single shared loader; once it exists the argument is ignored, so passing
        /// null is allowed only after a first call with a real application.
        /// </summary>
        public static TCLCodeLoader Get(ScenEdit _MainApp)
        {
            if (instance != null)
            {
                return instance;
            }
            if (instance == null && _MainApp == null)
            {
                throw new Exception("Only allowed to call with argument 'null' if instance already has been initialized.");
            }
            instance = new TCLCodeLoader(_MainApp);
            return instance;
        }
        /// <summary>
        /// Clears the shared instance so the next Get builds a new loader, which then needs a
        /// non-null application again.
        /// </summary>
        public static void KillInstance()
        {
            instance = null;
        }
        #endregion

        /// <summary>
        /// Reads a text scenario line by line, joins the lines with "\n", and stops after the line
        /// that is exactly "#EndSavedDiagram" (that line is kept) or at end of file; open and read
        /// failures are logged and rethrown as a general Exception with a translated message.
        /// </summary>
        public string loadFile(string infileName, string path)
        {
            string fullPath = path;
            // Adds a separator only when one is missing, so both "C:\dir" and "C:\dir\" produce
            // "C:\dir\name".
            if (!fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullPath += Path.DirectorySeparatorChar.ToString();
            }
            string picFile = fullPath + infileName;

            theScenario = new System.Text.StringBuilder();
            System.IO.StreamReader din = null;
            try
            {
                System.Text.Encoding encoding = Params.ENCODING;
                // The false argument turns off byte-order-mark detection, so the file is always
                // decoded with Params.ENCODING.
                din = new System.IO.StreamReader(picFile, encoding, false);
                Params.dbPriOut("File: " + picFile + " opened successfully.", 2);
            }
            catch (System.IO.IOException e)
            {
                Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) loadFile(string, string): " + e.Message);
                throw new Exception(Params.resTranslate("CannotOpenText") + infileName);
            }
            catch (Exception e)
            {
                Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) loadFile(string, string): " + e.Message);
                throw new Exception(Params.resTranslate("CannotOpenText") + infileName);
            }

            try
            {
                bool EOF = false;
                while (!EOF)
                {
                    bool flag = false;

                    string sLine = din.ReadLine();

                    // A null line means end of file; it is swapped for "" so the marker check
                    // below can still run without a null reference.
                    if (sLine == null)
                    {
                        sLine = "";
                        flag = true;
                    }

                    if (flag)
                        EOF = true;
                    else
                    {
                        theScenario.Append(sLine + "\n");
                    }

                    // Nothing after the end marker is read, even when the file continues past it.
                    if (sLine.Equals("#EndSavedDiagram"))
                    {
                        EOF = true;
                    }
                }
            }//End Try
            catch (IOException e)
            {
                Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) loadFile(string, string): " + e.Message);
                throw new Exception(Params.resTranslate("ErrReadFileText") + infileName);
            }
            finally
            {
                try
                {
                    // Closing runs on success and on read failure alike; a failure to close is
                    // only logged and does not replace the result or the read error.
                    din.Close();
                }
                catch (Exception e)
                {
                    Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) loadFile(string, string): " + e.Message);
                }
            }

            return theScenario.ToString();
        }//End loadFile

        /// <summary>
        /// Extracts one archive entry to _path + _fileName, refusing targets that resolve outside
        /// _path. A missing target is written directly. An existing target is left alone when its
        /// bytes match the entry, and is otherwise overwritten only in batch mode or after the user
        /// agrees. Each written file takes the entry's timestamp as its last-write time, so later
        /// comparisons and backups see the archive date.
        /// </summary>
        private void ConsiderExtract(ZIPWrapper _zipper, string _path, string _fileName, ZipEntry _entry)
        {
            string filePath = _path + _fileName;
            if (!IsPathInsideFolder(_path, filePath))
            {
                return;
            }
            if (File.Exists(filePath))
            {
                if (!IsLocalFileAndZipFileEntryEqual(_zipper, filePath, _entry))
                {
                    // In batch mode the dialog is skipped, so the existing file is overwritten
                    // without a backup.
                    if (MainApp.BatchMode || AskForOverWritePermission(filePath, _entry))
                    {
                        _zipper.extractEntry(_entry, filePath, true);
                        FileInfo fileInfo = new FileInfo(filePath);
                        fileInfo.LastWriteTime = _entry.DateTime;
                    }
                }
            }
            else
            {
                _zipper.extractEntry(_entry, filePath, true);
                FileInfo fileInfo = new FileInfo(filePath);
                fileInfo.LastWriteTime = _entry.DateTime;
            }
        }

        /// <summary>
        /// Checks that a path stays inside a folder after both are made absolute, so ".." segments
        /// in archive entry names cannot escape. The separator is added to the root so that a
        /// folder "C:\a" does not count as containing "C:\ab\x.tnd". The comparison ignores case.
        /// </summary>
        private static bool IsPathInsideFolder(string _folder, string _filePath)
        {
            string root = Path.GetFullPath(_folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(_filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares a local file with an archive entry byte for byte, reading the whole file into
        /// memory first.
        /// </summary>
        private bool IsLocalFileAndZipFileEntryEqual(ZIPWrapper _zipper, string _filePath, ZipEntry _entry)
        {
            byte[] localFileBuffer = new byte[0];
            using (FileStream localFileStream = new FileStream(_filePath, FileMode.Open, FileAccess.Read))
            {
                localFileBuffer = new byte[localFileStream.Length];
                int totalCount = 0;
                // Read may return fewer bytes than requested, so the loop keeps reading from the
                // current offset until the buffer holds the full length.
                while (totalCount < localFileStream.Length)
                {
                    totalCount += localFileStream.Read(localFileBuffer, totalCount, localFileBuffer.Length - totalCount);
                }
            }
            byte[] zipEntryBuffer = _zipper.ReadEntry(_entry);

            bool isFilesEqual = true;
            // A difference in length alone settles the result without a byte-by-byte comparison.
            if (localFileBuffer.Length != zipEntryBuffer.Length)
            {
                isFilesEqual = false;
            }
            else
            {
                for (int i = 0; i < localFileBuffer.Length; i++)
                {
                    if (localFileBuffer[i] != zipEntryBuffer[i])
                    {
                        isFilesEqual = false;
                    }
                }
            }
            if (isFilesEqual)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows a Yes/No warning listing the folder, file name, size and modified date of the
        /// local file next to those of the archive entry. Answering Yes first makes a backup of the
        /// local file and then returns true so the caller overwrites it; No leaves the file as it
        /// is.
        /// </summary>
        private bool AskForOverWritePermission(string _filePath, ZipEntry _entry)
        {
            string nl = System.Environment.NewLine;
            FileInfo localFileInfo = new FileInfo(_filePath);
            string localFileName = localFileInfo.Name;
            DateTime localFileDate = localFileInfo.LastWriteTime;

            DateTime zipEntryFileDate = _entry.DateTime;

            string file = Params.resTranslate("TheFolderText") + nl +
                localFileInfo.DirectoryName + System.IO.Path.DirectorySeparatorChar + nl +
                Params.resTranslate("AlreadyContainsFileText") + "'" + localFileName + "'." + nl + nl +
                Params.resTranslate("BackupReplaceExistingText") + nl +
                "\t" + localFileInfo.Length.ToString() + " bytes" + nl +
                "\t" + Params.resTranslate("ModifiedText") + localFileDate.ToString() + nl + nl +
                Params.resTranslate("WThisOneText") + nl +
                "\t" + _entry.Size.ToString() + " bytes" + nl +
                "\t" + Params.resTranslate("ModifiedText") + zipEntryFileDate.ToString() + nl + nl +
                Params.resTranslate("NoReplaceEditWillText") + nl +
                Params.resTranslate("NoDisplayFileText");

            string caption = Params.resTranslate("CfmBckpReplaceText");
            if (System.Windows.Forms.MessageBox.Show(file, caption, System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                BackubLocalFileBeforeExtract(localFileInfo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Makes a numbered copy of a file beside it before the file is overwritten. The stem is
        /// the name up to its first dot plus "_OLD", and the number is one more than the highest
        /// already in use. For example, "case.tnd" next to "case_OLD1.tnd" and "case_OLD2.tnd" is
        /// copied to "case_OLD3.tnd". When an existing backup already has the same length and
        /// last-write time, no copy is made and the user is told which backup holds it.
        /// </summary>
        private void BackubLocalFileBeforeExtract(FileInfo _localFile)
        {
            DirectoryInfo localDirInfo = _localFile.Directory;
            string backupFileName = _localFile.Name;
            // The stem stops at the first dot, but the appended extension is only the last one, so
            // "x.tnd.cy8" is backed up as "x_OLD1.cy8".
            backupFileName = backupFileName.Substring(0, backupFileName.IndexOf("."));
            backupFileName += "_OLD";
            string backupFilePath = "";

            bool previousBackupFileExists = false;
            int previousBackupFileNumber = 0;

            FileInfo[] filesInDir = localDirInfo.GetFiles();
            string backupFileNumber = "";
            int backupFileMaxNumber = 0;
            foreach (FileInfo fileInfo in filesInDir)
            {
                if (fileInfo.Name.StartsWith(backupFileName))
                {
                    // The number is the text between the stem and the file's own extension; for
                    // "case_OLD12.tnd" with stem "case_OLD" that is 14 - 8 - 4 = 2 characters,
                    // "12".
                    int numberLength = fileInfo.Name.Length - backupFileName.Length - fileInfo.Extension.Length;
                    backupFileNumber = fileInfo.Name.Substring(backupFileName.Length, numberLength);
                    if (Convert.ToInt32(backupFileNumber) > backupFileMaxNumber)
                    {
                        backupFileMaxNumber = Convert.ToInt32(backupFileNumber);
                    }
                    // Same size and modification time are taken to mean this backup already
                    // matches the current file.
                    if (fileInfo.Length == _localFile.Length &&
                        fileInfo.LastWriteTime == _localFile.LastWriteTime)
                    {
                        previousBackupFileExists = true;
                        previousBackupFileNumber = Convert.ToInt32(backupFileNumber);
                    }
                }
            }
            if (previousBackupFileExists)
            {
                string picturesWarning = Params.resTranslate("BackupText");
                MessageBox.Show(Params.resTranslate("LocalFilePrevSavedText") + Environment.NewLine +
                    "'" + backupFileName + Convert.ToString(previousBackupFileNumber) + _localFile.Extension + "'.",
                    picturesWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            backupFilePath = _localFile.DirectoryName + Path.DirectorySeparatorChar +
                backupFileName + Convert.ToString(backupFileMaxNumber + 1) + _localFile.Extension;

            // A failed copy shows an error and returns; the caller still goes on to overwrite the
            // file.
            try
            {
                System.IO.File.Copy(_localFile.FullName, backupFilePath);
            }
            catch (IOException ioEx)
            {
                MessageBox.Show(Params.resTranslate("BackupFailedText"));
                Params.log("TCLCodeLoader.BackubLocalFileBeforeExtract() " + ioEx.Message);
                return;
            }
            string infoCaption = Params.resTranslate("BackupOKText");
            MessageBox.Show(Params.resTranslate("LocalFileBackedUpText") + Environment.NewLine + backupFilePath,
                infoCaption,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Loads the scenario from a zip file into the scenario editor
        /// </summary>
        /// <param name="infileName">Name of the scenario file</param>
        /// <param name="path">Folder of the scenario file</param>
        /// <returns>Scenario text</returns>
        public string loadScenarioDataFromZip(string infileName, string path)
        {
            // Returns only the script text of a scenario archive, without extracting any other
            // entries. For a store scenario it also tries to copy the matching support-material
            // file next to the store support folder. Failure there is logged and the script is
            // still returned.
            using (ZIPWrapper zipper = new ZIPWrapper())
            {
                string fullPath = path;
                if (!fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    fullPath += Path.DirectorySeparatorChar.ToString();
                }
                string file = fullPath + infileName;

                if (Simbox.Client.SimboxManager.IsSimStoreScenario(file))
                {
                    object cookie;
                    string scenarioGuid;
                    // Opening a store scenario also gives the scenario GUID, which
                    // FindSupportMaterial needs to locate the .swf file.
                    zipper.OpenSimStoreScenarioForReading(file, out cookie, out scenarioGuid);
                    try
                    {
                        Unified.ProgressUpdate("Copying support material", 1);
                        string totalFileName = null;
                        FindSupportMaterial(scenarioGuid, ref totalFileName);
                        if (totalFileName != null)
                        {
                            string copyTo = Path.Combine(Simbox.Client.SimboxManager.SupportMaterialFolder.Replace("SimStore", @"SimSW\SimStore"), Path.GetFileName(totalFileName));
                            // An existing copy is never overwritten, so loading the same scenario
                            // again copies nothing.
                            if (!File.Exists(copyTo))
                                File.Copy(totalFileName, copyTo);
                        }
                    }
                    catch
                    {
                        Unified.log(Unified.LogCategoryEnum.FileAccess, "Could not copy support material");
                    }
                }
                else
                {
                    zipper.OpenZipFileForReading(file);
                }
                return zipper.readScript();
            }
        }

        /// <summary>
        /// Finds a .swf file whose path contains the GUID and passes it back through output. An
        /// output that already names an existing file containing the GUID is reused without a
        /// search. Otherwise every .swf under the shared application-data folder is searched
        /// recursively, and the first path that matches is kept. An empty GUID or no match sets
        /// output to null and returns false.
        /// </summary>
        private static bool FindSupportMaterial(string guid, ref string output)
        {
            if (String.IsNullOrEmpty(guid))
            {
                output = null;
                return false;
            }
            // The cached path is checked first so a repeated call with a valid earlier result
            // skips the recursive directory scan.
            if (output != null && output.ToLower().Contains(guid) && File.Exists(output))
            {
                return true;
            }
            // Each item returned here is a full file path, matched against the GUID in lowercase
            // form.
            foreach (string folder in Directory.GetFiles(Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%") + @"\Zalrevel Medical", "*.swf", SearchOption.AllDirectories))
            {
                if (folder.ToLower().Contains(guid))
                {
                    output = folder;
                    return true;
                }
            }
            output = null;
            return false;
        }

        /// <summary>
        /// Decompresses the sound preset file from the scenario file and puts it in the
        /// location for imported sound preset files.
        /// </summary>
        /// <param name="scenario">Path to the scenario file</param>
        /// <returns>true if the file was extracted, otherwise false</returns>
        public bool unpackSoundPresetFile(string scenario)
        {
            // Finds the entry named like the sound preset file and extracts it, overwriting, to
            // the imported sound preset location. Any exception, including a missing entry or an
            // unreadable archive, makes the method return false.
            using (ZIPWrapper zipper = new ZIPWrapper())
            {
                try
                {
                    ZipEntry entry;
                    if (Simbox.Client.SimboxManager.IsSimStoreScenario(scenario))
                    {
                        object cookie;
                        zipper.OpenSimStoreScenarioForReading(scenario, out cookie);
                    }
                    else
                    {
                        zipper.OpenZipFileForReading(scenario);
                    }

                    entry = zipper.findEntry(FolderManager.get().getSoundPresetFileInfo(false).Name);

                    //Pitch file should be in a folder that reflects that scenario containing that file was Simulator Software Version 9 or above.
                    return zipper.extractEntry(entry, FolderManager.get().getImportedSoundPresetFileInfo().FullName, true);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Lists the names of archive entries ending in the generic handler extension, with forward
        /// slashes turned into backslashes. Zip and IO errors are logged and rethrown as a general
        /// Exception with a translated message; other exceptions pass through unchanged.
        /// </summary>
        public ArrayList getHandlersInZip(string infileName, string path)
        {
            ArrayList handlers = new ArrayList();

            using (ZIPWrapper zipper = new ZIPWrapper())
            {
                try
                {
                    string fullPath = path;
                    if (!fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        fullPath += Path.DirectorySeparatorChar.ToString();
                    }
                    string file = fullPath + infileName;

                    IEnumerator entries;
                    if (Simbox.Client.SimboxManager.IsSimStoreScenario(file))
                    {
                        object cookie;
                        entries = zipper.OpenSimStoreScenarioForReading(file, out cookie);
                    }
                    else
                    {
                        entries = zipper.OpenZipFileForReading(file);
                    }

                    // A null enumerator from the wrapper yields an empty list rather than an
                    // error.
                    if (entries != null)
                    {
                        while (entries.MoveNext())
                        {
                            string currentFile = ((ZipEntry)entries.Current).Name;
                            string slashesFile = currentFile.Replace('/', '\\');

                            // The extension test uses the original name, while the slash-converted
                            // name is what gets stored.
                            if (currentFile.EndsWith(Params.GENERIC_HANDLER_EXTENSION))
                            {
                                handlers.Add(slashesFile);
                            }
                        }
                    }
                    return handlers;
                }
                catch (ZipException zipEx)
                {
                    Console.WriteLine("Error reading from Zip file, ZipException thrown: " + zipEx.Message);
                    Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) getHandlersInZip(string, string): " + zipEx.Message);
                    throw new Exception(Params.resTranslate("ZipReadErrText"));
                }
                catch (IOException ioEx)
                {
                    Console.WriteLine("IO Error reading from Zip file: " + ioEx.Message);
                    Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) getHandlersInZip(string, string): " + ioEx.Message);
                    throw new Exception(Params.resTranslate("ZipReadErrText"));
                }
            }
        }

        /// <summary>
        /// Unpacks a scenario archive and returns its script text. It also sets process-wide Params
        /// fields (store-scenario flag and cookie, temp menu, remote and patient file names) and
        /// fields of the main application that later code reads. Zip and IO errors are logged and
        /// rethrown as a general Exception with a translated message.
        /// </summary>
        public string loadFileFromZip(string infileName, string path)
        {
            string scen = "";
            rawComment = null;

            using (ZIPWrapper zipper = new ZIPWrapper())
            {
                try
                {
                    string extractFolder = Params.SOUNDS_DIR_TEMP;

                    // change to right format if it's not the case
                    extractFolder = extractFolder.Replace('/', '\\');

                    string fullPath = path;
                    if (!fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        fullPath += Path.DirectorySeparatorChar.ToString();
                    }
                    string file = fullPath + infileName;

                    IEnumerator entries;

                    ///SimBox - Checks if a scenario that has been opened is a SimBox one or not. This is then used by the sound file handling to determine the correct directory tree to put sound files in.
                    if (Simbox.Client.SimboxManager.IsSimStoreScenario(file))
                    {
                        // This flag and the cookie are global and stay set after the call, so
                        // later sound-file handling sees the kind of the most recently opened
                        // scenario.
                        Params.IS_SIMSTORE_SCENARIO = true;
                        entries = zipper.OpenSimStoreScenarioForReading(file, out Params.SIMSTORE_COOKIE);
                    }
                    else
                    {
                        Params.IS_SIMSTORE_SCENARIO = false;
                        entries = zipper.OpenZipFileForReading(file);
                    }

                    //extract files and sub directories
                    if (entries != null)
                    {
                        // First pass: an entry's extension or leading folder decides where it is
                        // written. Handler and trend files go through ConsiderExtract, so they get
                        // the overwrite and backup rules. Sounds and media go to temp folders
                        // without those rules.
                        while (entries.MoveNext())
                        {
                            ZipEntry zipentry = (ZipEntry)entries.Current;
                            string name = zipentry.Name;
                            string slashesName = name.Replace('/', '\\');

                            //this is a trendfile
                            if (slashesName.EndsWith(".tnd") || slashesName.EndsWith(".tnd.cy8"))
                            {
                                string trendPath = Params.UserBase + Params.TRENDS_DIR;
                                ConsiderExtract(zipper, trendPath, slashesName, zipentry);
                            }
                                //this is a generic handler
                            else if (slashesName.EndsWith(Params.GENERIC_HANDLER_EXTENSION))
                            {
                                string handlerPath = Params.UserBase +
                                    Params.GENERIC_HANDLERS_DIR;
                                ConsiderExtract(zipper, handlerPath, slashesName, zipentry);
                            }
                            //this is an airway handler
                            else if (slashesName.EndsWith(Params.AIRWAY_HANDLER_EXTENSION))
                            {
                                // The branch order matters: an entry matching more than one
                                // extension goes only to the first matching folder.
                                string handlerPath = Params.UserBase +
                                    @"abc_handlers\";
                                ConsiderExtract(zipper, handlerPath, slashesName, zipentry);
                            }
                            //this is an misc handler
                            else if (slashesName.EndsWith(Params.VOCAL_SOUND_HANDLER_EXTENSION))
                            {
                                string handlerPath = Params.UserBase +
                                    @"misc_handlers\";
                                ConsiderExtract(zipper, handlerPath, slashesName, zipentry);
                            }
                            //this is a drug handler
                            else if (slashesName.EndsWith(Params.DRUG_HANDLER_EXTENSION))
                            {
                                string handlerPath = Params.UserBase +
                                    @"medic_handlers\";
                                ConsiderExtract(zipper, handlerPath, slashesName, zipentry);
                            }
                            else
                            {
                                //this file is a sound file
                                if (slashesName.EndsWith(".wav") ||
                                    slashesName.EndsWith(".voc"))
                                {
                                    //these sounds are not used in the scenario
                                    if (!slashesName.StartsWith(@"MediaFiles\"))
                                    {
                                        if (IsPathInsideFolder(extractFolder, extractFolder + slashesName))
                                        {
                                            zipper.extractEntry(zipentry, extractFolder + slashesName, false);
                                        }
                                        continue;

                                    }
                                }
                                //added to support XRay and media folders in zipfile
                                if (slashesName.StartsWith(@"XRay\"))
                                {
                                    // Strips the 5-character "XRay\" prefix, so "XRay\chest.jpg"
                                    // becomes "chest.jpg" under the temp X-ray folder and is keyed
                                    // by that relative name.
                                    slashesName = slashesName.Substring(5);
                                    if (!IsPathInsideFolder(Params.GetTempXRayFolder(), Params.GetTempXRayFolder() + slashesName))
                                    {
                                        continue;
                                    }

                                    //extract and update usedmediafiletable
                                    zipper.extractEntry(zipentry, Params.GetTempXRayFolder() + slashesName, false);
                                    // The first entry with a given relative name is the one
                                    // recorded; later duplicates are still extracted but do not
                                    // replace the table item.
                                    if (!ExternalFileManager.get().UsedMediaFileTable.ContainsKey(slashesName))
                                    {
                                        ExternalFileManager.get().UsedMediaFileTable.Add(slashesName, new UsedFileItem(
                                            Params.GetTempXRayFolder() + slashesName, slashesName));
                                    }
                                    continue;
                                }
                                else if (slashesName.StartsWith(@"MediaFiles\"))
                                {
                                    // Strips the 11-character "MediaFiles\" prefix, so
                                    // "MediaFiles\a\b.wav" is stored as "a\b.wav" under the temp
                                    // media folder.
                                    slashesName = slashesName.Substring(11);
                                    if (!IsPathInsideFolder(Params.GetTempMediaFolder(), Params.GetTempMediaFolder() + slashesName))
                                    {
                                        continue;
                                    }

                                    //extract and update usedmediafiletable
                                    zipper.extractEntry(zipentry, Params.GetTempMediaFolder() + slashesName, false);
                                    if (!ExternalFileManager.get().UsedMediaFileTable.ContainsKey(slashesName))
                                    {
                                        ExternalFileManager.get().UsedMediaFileTable.Add(slashesName, new UsedFileItem(
                                            Params.GetTempMediaFolder() + slashesName, slashesName));
                                    }
                                    continue;
                                }
                                else if (slashesName == FolderManager.get().getSoundPresetFileInfo(false).Name)
                                {
                                    //Pitch file should be in a folder that reflects that scenario containing that file was from Simulator Software Version 9 or above.
                                    zipper.extractEntry(zipentry, FolderManager.get().getSoundPresetFileInfo(false).FullName, true);

                                }
                            }
                        }
                    }//End extract directories and files

                    //load xml menu file if they exist in the scenario zip file

                    //remove the temporarily stored menu files if they exist
                    Params.loadedABCMenuFile = "";
                    // The menu and remote file names are cleared before the second pass so a
                    // previous scenario's menus are not reused when this archive lacks them.
                    Params.loadedMiscMenuFile = "";
                    Params.loadedMedicMenuFile = "";
                    Params.loadedRemoteIniFile = "";

                    // One temp number prefixes every file extracted in the second pass, so each
                    // load writes to new names in the temp folder instead of over the generated
                    // menu files.
                    string fileNumber = Params.GetTempNumber();
                    if (entries != null)
                    {
                        //because we just read entries and did "MoveNext" in inner loop we need to reset enumerator
                        entries.Reset();
                        // Second pass: entries are matched by exact root-level name. Menu, remote
                        // and patient files go to the temp folder, action and body-position files
                        // go to the paths given by the common actions handler, and text entries
                        // are read into memory.
                        while (entries.MoveNext())
                        {
                            ZipEntry zipentry = (ZipEntry)entries.Current;
                            string name = zipentry.Name;
                            //ABC menu
                            if (name.Equals("abc.xml"))
                            {
                                //this name must be the same as in 'OpenXmlMenuForm.cs'
                                Params.loadedABCMenuFile = fileNumber + "abc.xml";
                                //we need to save it in "Temp", otherwise we will overwrite the automatic gen generated file
                                zipper.extractEntry(zipentry, Params.GetTempURL() +
                                    Params.loadedABCMenuFile, true);
                            }

                            //MISC menu
                            if (name.Equals("misc.xml"))
                            {
                                //this name must be the same as in 'OpenXmlMenuForm.cs'
                                Params.loadedMiscMenuFile = fileNumber + "misc.xml";
                                //we need to save it in "Temp", otherwise we will overwrite the automatic gen generated file
                                zipper.extractEntry(zipentry, Params.GetTempURL() +
                                    Params.loadedMiscMenuFile, true);
                            }

                            //MEDIC menu
                            if (name.Equals("medic.xml"))
                            {
                                //Medic menu changed from version 2.2.7 to 3.0, it was a .dg file but is now a .xml file
                                //this name must be the same as in 'OpenXmlMenuForm.cs'
                                Params.loadedMedicMenuFile = fileNumber + "medic.xml";
                                //we need to save it in "Temp", otherwise we will overwrite the automatic gen generated file
                                zipper.extractEntry(zipentry, Params.GetTempURL() +
                                    Params.loadedMedicMenuFile, true);
                            }

                            //REMOTE menu
                            //Special! the remote.ini file might be an .ini or an .xml! and we need to change it accordingly.
                            if (name.Equals("remote.ini"))
                            {
                                //this name must be the same as in 'OpenXmlMenuForm.cs'
                                Params.loadedRemoteIniFile = fileNumber + "remote.ini";
                                //we need to save it in "Temp", otherwise we will overwrite the automatic gen generated file
                                zipper.extractEntry(zipentry, Params.GetTempURL() +
                                    Params.loadedRemoteIniFile, true);

                                //the file is an .ini, try convert it
                                try
                                {
                                    // The .ini is read as a serialized hashtable and rewritten as
                                    // remote.xml; on success the .ini is deleted and the recorded
                                    // name points to the .xml. On failure the recorded name stays
                                    // on the .ini.
                                    Hashtable remote = SimMan.Remote_Control.serializedJavaHashTableReader.read(Params.GetTempURL() + Params.loadedRemoteIniFile);
                                    SimMan.Remote_Control.XMLRemoteControl.SaveRemoteControlToXMLFile(Params.GetTempURL() + fileNumber + "remote.xml", remote);
                                    System.IO.File.Delete(Params.GetTempURL() + Params.loadedRemoteIniFile);

                                    Params.dbPriOut("Converted remote control file successfully", 2);
                                    Params.loadedRemoteIniFile = fileNumber + "remote.xml";
                                }
                                catch (Exception)
                                {
                                    Params.dbPriOut("An error occured when converting Remote Control file from .ini to .xml format", 2);
                                }
                            }

                            //REMOTE menu
                            if (name.Equals("remote.xml"))
                            {
                                //this name must be the same as in 'OpenXmlMenuForm.cs'
                                Params.loadedRemoteIniFile = fileNumber + "remote.xml";
                                //we need to save it in "Temp", otherwise we will overwrite the automatic gen generated file
                                zipper.extractEntry(zipentry, Params.GetTempURL() +
                                    Params.loadedRemoteIniFile, true);
                            }

                            // patient data file
                            if (name.Equals(Params.SCENARIO_PERSONALIA_FILE))
                            {
                                Params.loadedPatientDescrFile = fileNumber + "_" + Params.SCENARIO_PERSONALIA_FILE;
                                zipper.extractEntry(zipentry, Params.GetTempURL() +
                                   Params.loadedPatientDescrFile, true);
                            }

                            // patient image file
                            if (name.StartsWith("patientImage") ||
                                name.StartsWith(Params.PATIENT_IMAGE_FILE))
                            {
                                //this name must be the same as in 'OpenXmlMenuForm.cs'
                                Params.loadedPatientImageFile = fileNumber + "_" + name;
                                //we need to save it in "Temp", otherwise we will overwrite the automatic gen generated file
                                zipper.extractEntry(zipentry, Params.GetTempURL() +
                                    Params.loadedPatientImageFile, true);
                            }

                            if (name.Equals(Params.SCENARIO_PERSONALIA_FILE))
                            {
                                Params.loadedPatientDescrFile = fileNumber + "_" + name;
                                zipper.extractEntry(zipentry, Params.GetTempURL() +
                                Params.loadedPatientDescrFile, true);
                            }

                            // common actions
                            if (name.Equals("commonActions.xml"))
                            {
                                zipper.extractEntry(zipentry, CommonActionsHandler.get().getCommonActionFilename(), true);
                            }

							//actionEditorAdds used for NAF patches
							if (name.Equals("actionEditorAdds.xml"))
							{
								zipper.extractEntry(zipentry, CommonActionsHandler.get().getActionEditorAddsFilename(), true);
							}

                            if (name.Equals("patient.txt"))
                            {
                                MainApp.patientDescriptionData = zipper.readEntry(zipentry);
                            }

                            if (name.Equals("monitor.txt"))
                            {
                                MainApp.monitorLayoutData = zipper.readEntry(zipentry);
                            }

                            // temperature monitor comment scale
                            if (name.Equals("CommentScale.txt"))
                            {
                                DebriefCommentAction.SetScaleFromLoadedString(zipper.readEntry(zipentry));
                            }

                            // bodyposition
                            foreach (string filename in CommonActionsHandler.get().getFilenames())
                            {
                                if (name.Equals(Path.GetFileName(filename)))
                                {
                                    zipper.extractEntry(zipentry, filename, true);
                                }
                            }

                            // scenario file comment
                            if (name.Equals("Comment.txt"))
                            {
                                // Kept as raw bytes, unlike the other text entries, which are read
                                // as strings.
                                rawComment = zipper.ReadEntry(zipentry);
                            }
                        }//End while, handle all other entries
                    }

                    // The script is read after both passes, so all support files are already in
                    // place when the caller parses the returned text.
                    scen = zipper.readScript();
                }
                catch (ZipException zipEx)
                {
                    Console.WriteLine("Error reading from Zip file, ZipException thrown: " + zipEx.Message);
                    Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) loadFileFromZip(string, string): " + zipEx.Message);
                    throw new Exception(Params.resTranslate("ZipReadErrText"));
                }
                catch (IOException ioEx)
                {
                    Console.WriteLine("IO Error reading from Zip file: " + ioEx.Message);
                    Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) loadFileFromZip(string, string): " + ioEx.Message);
                    throw new Exception(Params.resTranslate("ZipReadErrText"));
                }
            }

            return scen;
        }//End loadFileFromZip

        /// <summary>
        /// Returns true only when the first "# User convention:" line has "NEW_USER_CONVENTION"
        /// after its first tab. A line with no tab compares the whole line, because IndexOf gives
        /// -1 and the start becomes 0, so it yields false. A missing line or any exception also
        /// yields false; exceptions are logged.
        /// </summary>
        public bool getScenarioIsNewUserConvention(string scenario)
        {
            try
            {
                SupportClass.Tokenizer tokenizer =
                    new SupportClass.Tokenizer(scenario, "\n");
                while (tokenizer.HasMoreTokens())
                {
                    string line = tokenizer.NextToken();
                    if (line.StartsWith("# User convention:"))
                    {
                        int position = line.IndexOf('\t') + 1;
                        string nameOfCycle = line.Substring(position, line.Length - position);
                        if (nameOfCycle == "NEW_USER_CONVENTION")
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Code loader error: " + e);
                Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) getScenarioIsNewUserConvention(): " + e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Checks whether the first "# Code generator:" line has the same leading character as the
        /// current generator version for the active mode. The prefix is 17 characters, so
        /// Substring(18) also skips one separator; for "# Code generator:\t3.2" the generation is
        /// "3". A line too short to cut throws, which is logged and gives false, as does having no
        /// such line.
        /// </summary>
        public bool getScenarioIsSameGeneration(string scenario)
        {
            try
            {
                SupportClass.Tokenizer tokenizer =
                    new SupportClass.Tokenizer(scenario, "\n");
                while (tokenizer.HasMoreTokens())
                {
                    string line = tokenizer.NextToken();
                    if (line.StartsWith("# Code generator:"))
                    {
                        string generation = line.Substring(18).Substring(0, 1);
                        string currentGeneration;
                        if (RuntimeModeController.IsSimManMode())
                        {
                            currentGeneration = TCLCodeGenerator.CurrentCodeGenVersion_SimMan.Substring(0, 1);
                        }
                        else
                        {
                            currentGeneration = TCLCodeGenerator.CurrentCodeGenVersion_SimBaby.Substring(0, 1);
                        }
                        if (generation == currentGeneration)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Code loader error: " + e);
                Params.log(System.DateTime.Now.ToString() + " (TCLCodeLoader.cs) getScenarioIsSameGeneration(): " + e.ToString());
            }
            return false;
        }
    }//End class TCLCodeLoader
}
