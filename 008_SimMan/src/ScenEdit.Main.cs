/*
 * Holds the program entry point and part of the scenario editor form. Main either runs
 * ConverterWorker directly or runs it behind a splash form. ConverterWorker then handles each
 * scenario file matching openFile in UNIFIED convert mode, converting and saving it or showing the
 * editor, or else edits a monitor layout. Inside the form, old per-type handlers in frames are
 * merged into one generic handler action per frame, by copying the old files into the generic
 * handler folder and running a conversion on each copy. Static flags such as file_changed and
 * pendingCenterFrame are shared and are cleared by the code that acts on them.
 */
namespace SimMan
{
    using LiquidTechnologies.Runtime;
    using Microsoft.Win32;
    using OpenSaveLibrary;
    using SapsCommonResources;
    using SAPSMenuItemsLib;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Security.AccessControl;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using UnifiedTools;
    using UnifiedTools.Debrief;
    using static MonitorLayoutPanel;

    public partial class ScenEdit : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set to true by ConverterWorker whenever a "handle" argument is present; that also
        /// selects the monitor layout branch instead of scenario loading.
        /// </summary>
        public static bool applicationStartedInLayoutDialogMode = false;
        /// <summary>
        /// Static, so it is one unsaved-changes flag for the whole process. setFileChanged and
        /// updateAndSaveCommonActions set it, and showExitSave clears it before running a follow-up
        /// action.
        /// </summary>
        private static bool file_changed = false;
        /// <summary>
        /// Consumed by checkCenterStartFrame, which centres the start frame once and then clears
        /// this flag.
        /// </summary>
        private static bool pendingCenterFrame = false;
        public static bool EasyToSeeEnabled = false;
        public static string windowTitle = "Zalrevel Scenario Editor";

        /// <summary>
        /// Asks whether to save before closing, loading or starting a new scenario. Yes saves and
        /// stops if OnSave returns false. No goes on without saving. Cancel stops. Only the strings
        /// "closing", "loading" and "newScenario" lead to an action; any other value just closes
        /// the dialog.
        /// </summary>
        public void showExitSave(string situation)
        {

            using (ExitSave modalDlg = new ExitSave())
            {
                modalDlg.ShowDialog();
                switch (modalDlg.DialogResult)
                {
                    case DialogResult.Yes:
                        if (!this.OnSave())
                        {
                            return;
                        }
                        break;
                    case DialogResult.No:
                        break;
                    case DialogResult.Cancel:
                        return;
                }
                if (situation.Equals("closing"))
                {
                    // The flag is cleared first so it no longer reports unsaved changes when the
                    // exit handler runs.
                    file_changed = false;
                    this.OnMenuExit(this, new EventArgs());
                }
                else
                {
                    if (situation.Equals("loading"))
                    {
                        file_changed = false;
                        this.OnMenuLoad(this, new EventArgs());
                    }
                    else
                    {
                        if (situation.Equals("newScenario"))
                        {
                            file_changed = false;
                            OnMenuNewScenario(this, new EventArgs());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the status text from the number and a translated suffix, e.g. 40 becomes "40"
        /// followed by that suffix.
        /// </summary>
        public void showLoadSaveStatus(int n)
        {
            this.DisplayStatus(n.ToString() + Params.resTranslate("PerCentLoadedDotsText"));
        }

        public void setScenarioComments(string s)
        {
            scenarioComment = s;
        }

        /// <summary>
        /// Each tab in the stored comment comes back as a newline, so "a\tb" is returned as two
        /// lines.
        /// </summary>
        public string getScenarioComments()
        {
            return scenarioComment.Replace("\t", "\n");
        }

        /// <summary>
        /// In WinForms, AutoScrollPosition is negative once the panel is scrolled, so subtracting
        /// it adds the scroll offset. Example: scrolled 100 pixels right gives X = -100, and a
        /// visible point at X 50 maps to absolute X 150.
        /// </summary>
        public Point getAbsPosition(Point p)
        {
            return new Point(p.X - panel2.AutoScrollPosition.X, p.Y - panel2.AutoScrollPosition.Y);
        }

        /// <summary>
        /// This is the inverse of getAbsPosition. With the same scroll of -100, absolute X 150 maps
        /// back to visible X 50.
        /// </summary>
        public Point getRelPosition(Point p)
        {
            return new Point(p.X + panel2.AutoScrollPosition.X, p.Y + panel2.AutoScrollPosition.Y);
        }

        /// <summary>
        /// Scans every frame on panel2 for names with the frame prefix and takes the largest number
        /// found. It combines that with maxFrameValue and returns the prefix followed by the next
        /// number. Because maxFrameValue only grows, each call hands out a new number even if
        /// frames were deleted. Example: frames numbered 3 and 7 with maxFrameValue at 9 give the
        /// number 10.
        /// </summary>
        public string findHighestFrameName()
        {
            int maxNameCandidate = 0;
            foreach (Control control in panel2.Controls)
            {
                // Every control on panel2 is cast to BaseFrameIconComponent; a control of another
                // type would throw InvalidCastException.
                BaseFrameIconComponent currentFrame = (BaseFrameIconComponent)control;
                string nativeID = currentFrame.nativeID;
                if (nativeID.StartsWith(Params.resNoTranslate("INTERNALNAME_FRAME")))
                {
                    // Parses everything after the fifth character as the number. A suffix that is
                    // not an integer makes int.Parse throw FormatException.
                    int actualNumber = int.Parse(nativeID.Substring(5).Trim());
                    if (actualNumber > maxNameCandidate)
                    {
                        maxNameCandidate = actualNumber;
                    }
                }
            }

            if (maxNameCandidate > maxFrameValue)
            {
                maxFrameValue = maxNameCandidate;
            }

            maxFrameValue++; //this must happen to make the next new frame have a name bigger than used before by that number. For example if frame24 is highest frame, the next frame needed gets the name frame25 this way.

            return Params.resNoTranslate("INTERNALNAME_FRAME") + maxFrameValue.ToString();
        }

        /// <summary>
        /// With no frame selected, an empty array is returned. Otherwise the selected icon must be
        /// a FrameIconComponent for the cast to succeed.
        /// </summary>
        public DecimalPair[] getDrugRangeFromFrame(string drugname)
        {
            if (this.selectedFrameIcon == null)
            {
                return (new DecimalPair[0]);
            }
            else
            {
                return ((FrameIconComponent)this.selectedFrameIcon).GetUsedRangesForDrug(drugname);
            }
        }

        /// <summary>
        /// Static, so frames and dialogs can mark the scenario as changed without holding a
        /// reference to the form.
        /// </summary>
        public static void setFileChanged()
        {
            file_changed = true;
        }

        /// <summary>
        /// Checks that old function based handler format is in use and 
        /// all new generic handlers are created.
        /// </summary>
        /// <returns>
        /// True when there are old function handlers to convert, false when there is no conversion needed.
        /// </returns>
        private bool convertOldHandlers()
        {
            //Don't check before version 3.3
            if (RuntimeModeController.CurrentScenarioVersionMajor() > 3 ||
                (RuntimeModeController.CurrentScenarioVersionMajor() == 3 &&
                 RuntimeModeController.CurrentScenarioVersionMinor() >= 3))
            {
                // Scenarios at version 3.3 or later need no conversion, e.g. 3.5 or 4.0 return
                // here, while 3.2 goes on to convert.
                return false;
            }

            bool converted = false;
            this.updateUserEvents();   //Ensures that handler action item out names are up to date
            // This list is handed to every convertOldHandler call as handlersNotToConvert. A
            // user's choice to keep an existing generic file is therefore remembered for all
            // frames in this pass, and the user is not asked again.
            ArrayList convertedHandlers = new ArrayList();

            foreach (BaseFrameIconComponent cur in panel2.Controls)
            {
                bool airwayContinuous;
                bool drugContinuous;
                bool miscContinuous;
                string airwayHandlerName = cur.getUsedABCHandler(out airwayContinuous);
                string drugHandlerName = cur.getUsedMedicHandler(out drugContinuous);
                string miscHandlerName = cur.getUsedMiscHandler(out miscContinuous);

                // Any frame using at least one old airway, drug or misc handler gets a single
                // GenericHandlerAction that merges all of them. Each old action item is deleted
                // once its handler has been added.
                if (airwayHandlerName != null || drugHandlerName != null || miscHandlerName != null)
                {
                    converted = true;
                    GenericHandlerAction gen = new GenericHandlerAction();

                    if (airwayHandlerName != null)
                    {
                        convertOldHandler(airwayContinuous, gen, airwayHandlerName, Params.AIRWAY_HANDLER_EXTENSION, Params.AIRWAY_HANDLERS_DIR, this.usedABCHandlers, convertedHandlers);
                        cur.actions_DeleteItem("AirwayHandlerAction");
                    }
                    if (drugHandlerName != null)
                    {
                        convertOldHandler(drugContinuous, gen, drugHandlerName, Params.DRUG_HANDLER_EXTENSION, Params.DRUG_HANDLERS_DIR, this.usedMedicHandlers, convertedHandlers);
                        cur.actions_DeleteItem("DrugHandlerAction");
                    }
                    if (miscHandlerName != null)
                    {
                        convertOldHandler(miscContinuous, gen, miscHandlerName, Params.VOCAL_SOUND_HANDLER_EXTENSION, Params.VOCAL_SOUND_HANDLERS_DIR, this.usedMiscHandlers, convertedHandlers);
                        cur.actions_DeleteItem("VocalSoundHandlerAction");
                    }

                    // The generic action is filled in and its identification, code and attributes
                    // are read out before it is disposed. Only those strings are kept in the
                    // frame's actions.
                    gen.populateTree();
                    gen.UnPackAttributes(gen.getConvertedOldHandlers());
                    string id = gen.getIdentification();
                    string code = gen.getAssociatedCode();
                    string attributes = gen.getAttributes();
                    cur.AddItemToActions(gen.Name, id, code, attributes);
                    gen.Dispose();
                }
            }

            // Runs after all frames are handled, because the used-handler lists feed
            // convertOldHandler for every frame.
            this.clearAllUsedItemVectors();

            return converted;
        }

        /// <summary>
        /// Prepares and converts a single old handler into a generic one.
        /// </summary>
        /// <param name="startHandler">Dual handler needs a start handler, continuous does not.</param>
        /// <param name="gen">Generic handler action that is configured to load handlers of this type after this call.</param>
        /// <param name="oldName">File name of the old handler without path or extension.</param>
        /// <param name="oldExtension">Extension of the file.</param>
        /// <param name="fileSubPath">Path of the directory where the file is found.</param>
        /// <param name="allOldNamesSameType">Used to load all handlers before this is called.</param>
        /// <param name="handlersNotToConvert">List of handlers the user has decided not to convert.</param>
        private void convertOldHandler(bool startHandler, GenericHandlerAction gen, string oldName, string oldExtension, string fileSubPath, ArrayList allOldNamesSameType, ArrayList handlersNotToConvert)
        {
            // The selected handler is always copied and registered. Its startHandler flag comes
            // from the frame's continuous value for that handler type.
            copyOldHandler(oldName, oldExtension, fileSubPath, handlersNotToConvert);

            // The path passed on is relative: sub path, name and generic extension. It matches the
            // file copyOldHandler writes below the generic handlers folder.
            gen.addOldHandler(fileSubPath + oldName + Params.GENERIC_HANDLER_EXTENSION, startHandler);

            //Load all handlers only after first start handler is loaded
            //All start handlers will have same stop handler in old system - all non selected start handlers are left as non converted.
            if (startHandler)
            {
                // Every other handler of the same type used in the scenario is copied as well and
                // added with false. That way one generic action can load all of them, not only the
                // selected one.
                foreach (string name in allOldNamesSameType)
                {
                    if (oldName != name)
                    {
                        copyOldHandler(name, oldExtension, fileSubPath, handlersNotToConvert);
                        gen.addOldHandler(fileSubPath + name + Params.GENERIC_HANDLER_EXTENSION, false);
                    }
                }
            }
        }

        /// <summary>
        /// Copies one old handler file into the generic handler folder and runs the conversion on
        /// the copy. If a generic file already exists, it is overwritten only when the old file is
        /// newer and the user agrees.
        /// </summary>
        private void copyOldHandler(string oldName, string oldExtension, string fileSubPath, ArrayList handlersNotToConvert)
        {
            // oldName may include a sub folder, so that part is created under the generic handler
            // sub path before copying.
            string fileDirctoryPath = Path.GetDirectoryName(oldName);
            //Create default directory path for handler if it does not exist already
            if (!Directory.Exists(Params.UserBase + Params.GENERIC_HANDLERS_DIR + fileSubPath + fileDirctoryPath))
            {
                Directory.CreateDirectory(Params.UserBase + Params.GENERIC_HANDLERS_DIR + fileSubPath + fileDirctoryPath);
            }
            string newFile = Params.UserBase + Params.GENERIC_HANDLERS_DIR + fileSubPath + oldName + Params.GENERIC_HANDLER_EXTENSION;
            string oldFile = Params.UserBase + fileSubPath + oldName + oldExtension;
            bool convert = true;

            // With an existing generic file, the default is to keep it. The user is only asked
            // when the old file was written later and has not already been declined in this pass.
            if (File.Exists(newFile))
            {
                convert = false;
                //If old model handler is changed and the user has not decided to convert the file already among the other handlers... 
                if (File.GetLastWriteTime(oldFile) > File.GetLastWriteTime(newFile) && handlersNotToConvert.IndexOf(oldFile) < 0)
                {
                    string caption = Params.resTranslate("ConvertNewerHandlerHeader");
                    string message = Params.resTranslate("ConvertNewerHandlerQuestion");
                    FileInfo fi1 = new FileInfo(oldFile);
                    FileInfo fi2 = new FileInfo(newFile);
                    message = string.Format(message, Path.Combine(Params.GENERIC_HANDLERS_DIR, fileSubPath), fileSubPath + oldName + oldExtension, newFile, fi2.Length,
                                           File.GetLastWriteTime(newFile).ToString(), oldFile, fi1.Length, File.GetLastWriteTime(oldFile).ToString());
                    if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        convert = true;
                    }
                    else //If the user wants to use existing file from generic folder, lets mark that down.
                    {
                        // The declined old file is recorded so later calls with the same file skip
                        // the question and keep the existing generic copy.
                        handlersNotToConvert.Add(oldFile);
                    }
                }
            }
            if (convert)
            {
                //Copy handlers so that the scenario does not use files in installation folder.
                File.Copy(oldFile, newFile, true);
                FileAttributes old = File.GetAttributes(newFile);
                // A read-only copy has that attribute removed for the conversion run and set again
                // afterwards. The XOR clears the bit only because this branch runs when the bit is
                // set.
                bool wasReadOnly = (old & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                if (wasReadOnly)
                {
                    File.SetAttributes(newFile, File.GetAttributes(newFile) ^ FileAttributes.ReadOnly);
                }

                // The converter receives the same relative path that was handed to the generic
                // action, plus the form's conversion mode flags.
                int returnCode = Win32.startHandlerAndWaitForConversion(fileSubPath + oldName + Params.GENERIC_HANDLER_EXTENSION, ConvertToUnifiedFormat, batchMode, AutoConvert, double.NaN);
                //Mark that this one has already been converted
                if (ConvertToUnifiedFormat)
                {
                    // This convertedHandlers is the class member, not the local list in
                    // convertOldHandlers, which arrives here as handlersNotToConvert.
                    convertedHandlers.Add(fileSubPath + oldName + Params.GENERIC_HANDLER_EXTENSION);
                    string fullpath = Path.Combine(Params.UserBase + Params.GENERIC_HANDLERS_DIR, fileSubPath + oldName + Params.GENERIC_HANDLER_EXTENSION);
                    Unified.SignalConversionIntermediate(Path.GetDirectoryName(fullpath), Path.GetFileName(fullpath));
                }
                // In conversion-only runs, a result below 1 becomes the process exit code.
                if (OnlyDoConversion && returnCode < 1)
                {
                    Environment.ExitCode = returnCode;
                }
                if (wasReadOnly)
                {
                    File.SetAttributes(newFile, File.GetAttributes(newFile) | FileAttributes.ReadOnly);
                }
            }
        }

        public void DisplayStatus(string statusText)
        {
        }

        void CreateMyStatusBar()
        {
        }

        [STAThread]
        static void Main(string[] args)
        {
            // The command line is wrapped here before the static getValueOfArg lookups below read
            // it.
            CommandLineArgs argv = new CommandLineArgs(args);

            // A layout handle or automatic conversion runs the worker directly on this STA thread.
            // All other starts show a splash form on the main thread while the worker runs on a
            // separate STA thread.
            if (!string.IsNullOrEmpty(CommandLineArgs.getValueOfArg("handle")) || CommandLineArgs.getValueOfArg("autoConvert") == "true")
            {
                ConverterWorker(args);
            }
            else
            {
                RunWithSplash(args);
            }

        }

        // Its own method so that Main compiles without SplashForm, which hosts WPF (Mono has none).
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RunWithSplash(string[] args)
        {
            // The splash form runs the message loop on the main thread. Application.Run blocks
            // until the splash closes, while the worker started just before does the loading or
            // conversion.
            SplashForm splash = new SplashForm();
            Thread worker = new Thread(new ParameterizedThreadStart(ConverterWorker));
            // The worker shows the editor form and message boxes, which need an STA thread.
            worker.SetApartmentState(ApartmentState.STA);
            worker.Start(args);
            Application.EnableVisualStyles();
            Application.Run(splash);
        }

        /// <summary>
        /// Runs either on the main thread or on the splash worker thread, with the raw argument
        /// array as state. Every exception that reaches the outer catch is shown in a message box,
        /// together with the inner exception message when there is one.
        /// </summary>
        private static void ConverterWorker(object state)
        {
            try
            {
                string[] mainStartArgs = (string[])state;
                if (!CommandLineArgs.hasParameters)
                {
                    MessageBox.Show(Unified.CommandLineHelp, "Scenario converter usage guide");
                    Application.Exit();
                }

                Translator.setCultureInfoFromStartArgs(mainStartArgs, "en");
                Translator.SapsCommonResourcesBridge_disableBridge();

                Console.WriteLine(Translator.gettextTranslate("Handler", false));
                Console.WriteLine(Translator.gettextTranslate("released", false));

                string handle = CommandLineArgs.getValueOfArg("handle");
                if (handle != null)
                {
                    applicationStartedInLayoutDialogMode = true;
                }

                string baseFolder = CommandLineArgs.getValueOfArg("baseFolder");

                ScenEdit scenEdit;
                string convertMode = CommandLineArgs.getValueOfArg("convertMode");
                string openFile = CommandLineArgs.getValueOfArg("openFile");
                // UNIFIED conversion needs both openFile and convertMode. Example: a folder
                // followed by "*.xml" searches that folder and all subfolders for the pattern. A
                // plain file name searches only its own folder.
                if (openFile != null && convertMode != null && convertMode.Equals("UNIFIED"))
                {
                    SearchOption option = SearchOption.TopDirectoryOnly;
                    string filePattern = Path.GetFileName(openFile);
                    if (Directory.Exists(openFile) || filePattern.Contains("*") || filePattern.Contains("?"))
                    {
                        option = SearchOption.AllDirectories;
                    }
                    string[] files = Directory.GetFiles(Path.GetDirectoryName(openFile), filePattern, option);
                    // A single named file that does not exist still gets a begin and end signal
                    // with a log entry, so whoever watches the conversion sees it finish.
                    if (files.Length == 0 && option != SearchOption.AllDirectories)
                    {
                        Unified.SignalConversionBegin(Path.GetDirectoryName(openFile), filePattern);
                        Unified.log(Unified.LogCategoryEnum.FileAccess, "File was not found: " + openFile);
                        string statLog = Unified.LogFilename;
                        Unified.closeLog();
                        Unified.SignalConversionEnd(statLog);
                    }
                    // Each file starts from a clean state: exit code 0, a new code loader and
                    // freshly initialised conversion logging.
                    foreach (string scenarioFile in files)
                    {
                        Environment.ExitCode = 0;
                        TCLCodeLoader.KillInstance();
                        Unified.Initialize();
                        Unified.SignalConversionBegin(Path.GetDirectoryName(openFile), Path.GetFileName(scenarioFile));
                        // Load Scenario File first, then query the userdirectory
                        // and show a list of these scenarios.
                        try
                        {
                            scenEdit = new ScenEdit(scenarioFile);
                            // A ScenEdit that disposed itself during construction is skipped
                            // entirely.
                            if (scenEdit.IsDisposed == false)
                            {
                                if (scenEdit.OnlyDoConversion == true)
                                {
                                    // A file is converted and saved only if the exit code is not
                                    // already -1 and the file is valid. Before saving, the event
                                    // menu is attached and loaded and common actions are read,
                                    // then statistics are added to the file next to openFile.
                                    if (Environment.ExitCode != -1 && !scenEdit.InvalidFile)
                                    {
                                        ElteNo.ManikinEventMenu manikinEventMenu = new ElteNo.ManikinEventMenu();
                                        scenEdit.setManikinEventMenu(manikinEventMenu);
                                        manikinEventMenu.doLoad();
                                        CommonActionsHandler.get().loadCommonActionsFromFile();
                                        scenEdit.OnSave();
                                        Unified.UpdateStatistics(Path.Combine(Path.GetDirectoryName(openFile), Unified.STATISTICS_FILE), Unified.getRelativePath(openFile, scenarioFile));
                                        string statLog = Unified.LogFilename;
                                        Unified.closeLog();
                                        Unified.SignalConversionEnd(statLog);
                                    }
                                    else if (scenEdit.InvalidFile)
                                    {
                                        if (!scenEdit.IsValidLicense)
                                        {
                                            Unified.ProgressUpdate("No valid license found - exiting converter.", 0);
                                        }
                                        else
                                        {
                                            Unified.ProgressUpdate("Could not open the file - exiting converter.", 0);
                                        }
                                        Unified.closeLog();
                                        Unified.SignalConversionEnd(Unified.LogFilename);
                                        // An invalid file or missing license ends with exit code
                                        // -1. The three-second pause runs before moving on.
                                        Environment.ExitCode = -1;
                                        Thread.Sleep(3000);
                                    }
                                    // Scenario data and the local user directory are removed after
                                    // each file so the next file starts empty. Errors while
                                    // deleting are ignored.
                                    Params.clearScenarioSpecificData();
                                    try
                                    {
                                        if (Directory.Exists(FolderManager.get().getLocalUserDirectory()))
                                        {
                                            Directory.Delete(FolderManager.get().getLocalUserDirectory(), true);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    Params.closeLog();
                                }
                                else
                                {
                                    Application.EnableVisualStyles();
                                    // Outside conversion-only mode, the editor form runs its own
                                    // message loop until it closes.
                                    Application.Run(scenEdit);
                                }
                                scenEdit.Dispose(true);
                                Application.Exit();
                            }
                            scenEdit = null;
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                try
                                {
                                    // Any failure for one file sets exit code -1 and reports it
                                    // through progress, log and end signal. Errors raised while
                                    // reporting are swallowed, and the pause and Application.Exit
                                    // in finally run in all cases.
                                    Environment.ExitCode = -1;
                                    Unified.ProgressUpdate("Fatal error: " + ex.Message, 0);
                                    Unified.log(Unified.LogCategoryEnum.Fatal, "Fatal error: " + ex.Message);
                                    Unified.closeLog();
                                    Unified.SignalConversionEnd(Unified.LogFilename);
                                }
                                catch (Exception) { }

                            }
                            finally
                            {
                                Thread.Sleep(3000);
                                Application.Exit();
                            }
                        }
                        // Collects garbage after every file so the previous form and scenario data
                        // are freed before the next one loads.
                        GC.Collect();
                    }
                }

                else if (applicationStartedInLayoutDialogMode)
                {
                    // Layout mode reads its settings from the command line. When runningmode
                    // matches any of the listed manikin names or the literal string, the runtime
                    // mode is switched before the layout editor opens.
                    string layout = CommandLineArgs.getValueOfArg("layout");
                    string folder = CommandLineArgs.getValueOfArg("folder");
                    string tmpFolder = CommandLineArgs.getValueOfArg("tmpFolder");
                    string runningMode = CommandLineArgs.getValueOfArg("runningmode");
                    string udvs = CommandLineArgs.getValueOfArg("udvs");
                    if (!String.IsNullOrEmpty(udvs))
                    {
                        MonitorLayoutPanel.InitUserDefinedVariables(udvs);
                    }
                    MonitorLayoutPanel.SetAgtLabel(CommandLineArgs.getValueOfArg("agtLabel"));
                    if (runningMode == Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimMom.ToString() || runningMode == "SimMom" || runningMode == Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimMom_Basic.ToString() || runningMode == Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimMom_Birthing.ToString())
                    {
                        RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMMOM, false);
                    }
                    ScenEdit.EditMonitorLayoutForSimMan(layout, folder, handle, tmpFolder);
                    Application.Exit();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Exception: " + ex.Message + (ex.InnerException != null ? "\n\n" + ex.InnerException.Message : ""));
            }
        }

        /// <summary>
        /// Only WM_COPYDATA messages whose dwData equals the fixed identifier are read as a path
        /// string. base.WndProc is still called for every message, including those.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Win32.WM_COPYDATA)
            {
                Win32.COPYDATASTRUCT mystr = new Win32.COPYDATASTRUCT();
                mystr = (Win32.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, mystr.GetType());
                if (mystr.dwData == (IntPtr)1235)
                {
                    string path = Marshal.PtrToStringAuto(mystr.lpData);
                    if (path != null && !path.Equals(""))
                    {
                        string genpath = Params.UserBase + Params.HANDLER_DIR + path;
                    }
                }

            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Keeps the scenario name label centred by shifting its left margin by half of the width
        /// change since the original size, with zero as the floor. Example: original width 1000 and
        /// margin 300, new width 800 gives 300 - 100 = 200. New width 300 gives -50, which is
        /// clamped to 0.
        /// </summary>
        private void ScenEdit_Resize(object sender, EventArgs e)
        {
            if (initialized)
            {
                int extrawidth = this.Bounds.Width - originalScenEditWith;
                int newMargin = originalScenarioNameMargin + extrawidth / 2;

                if (newMargin < 0)
                {
                    newMargin = 0;
                }
                scenarioNameLabel.Margin = new Padding(newMargin, scenarioNameLabel.Margin.Top, scenarioNameLabel.Margin.Right, scenarioNameLabel.Margin.Bottom);

                if (scenarioNameLabel.Margin.Left < 0)
                {
                    scenarioNameLabel.Visible = false;
                }
                else
                {
                    scenarioNameLabel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Centring is deferred through the static flag and done at most once per time the flag is
        /// set.
        /// </summary>
        public void checkCenterStartFrame()
        {
            if (pendingCenterFrame)
            {
                CenterStartFrame();
                pendingCenterFrame = false;
            }
        }

        /// <summary>
        /// The build time is counted from the start of 2000: Version.Build is added as days and
        /// Version.Revision as two-second steps. Example: build 100 with revision 1800 is 100 days
        /// and one hour after that base. A failure keeps the zero defaults set above and shows a
        /// message. The build string is read from ver.txt in every case.
        /// </summary>
        public void getBuildInfo(ref string revision, ref string build, ref DateTime buildTime)
        {
            int mPart;
            int mRev;
            FileVersionInfo fileVersionInfo;
            DateTime refTime;
            TimeSpan offset;
            buildTime = new DateTime(0);
            revision = "";
            build = "";

            try
            {
                mPart = Assembly.GetExecutingAssembly().GetName().Version.Build;
                mRev = Assembly.GetExecutingAssembly().GetName().Version.Revision;

                fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                revision = fileVersionInfo.ProductMajorPart + "." + fileVersionInfo.ProductMinorPart;

                IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
                buildTime = DateTime.Parse("1/1/2000 00:00:00", culture);
                offset = new TimeSpan(mPart, 0, 0, mRev * 2, 0);
                buildTime = buildTime + offset;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Params.resTranslate("AboutErrReadFileText") + Environment.NewLine + ex.Message);
            }
            build = GetVersionAndBuildInfoFromFile();
        }

        //Moves the start frame so that it is centered on the scenario name label.  
        private void CenterStartFrame()
        {
            // Only the first frame whose nativeID equals the start frame name is moved.
            foreach (BaseFrameIconComponent startFrame in this.panel2.Controls)
            {
                if (startFrame.nativeID.Equals(Params.resNoTranslate("INTERNALNAME_STARTFRAME")))
                {
                    // Example: label left edge at screen X 500, label width 200 and frame width
                    // 100 give 500 + 100 - 50 = 550.
                    int locationX = toolStripTop.RectangleToScreen(scenarioNameLabel.Bounds).Left + scenarioNameLabel.Width / 2 - startFrame.Width / 2; //The screen location in x coordinates of the middle tip of start frame.
                    //Make sure that it does not go left of the input/output buttons
                    locationX = Math.Max(locationX, inputOutputPanel.RectangleToScreen(inputOutputPanel.Bounds).Right + 20);

                    // The screen X is converted to panel2 client coordinates. Y is fixed at 20 in
                    // both coordinate systems, so only the converted X is used.
                    startFrame.Location = new System.Drawing.Point(this.panel2.PointToClient(new System.Drawing.Point(locationX, 20)).X, 20);
                    return;
                }
            }
        }

        /// <summary>
        /// The button list is collected and given its Click handler once, on the first call, so
        /// toggling conventions never adds the handler twice. Buttons of the new convention show
        /// when newUserConvention is true and old-convention buttons when it is false. The listed
        /// menus and tools follow the same flag.
        /// </summary>
        private void setUserConvLayOutMode(bool newUserConvention)
        {
            if (mySAPSButtons == null)
            {
                mySAPSButtons = this.getAllSapsButtons();
                foreach (SAPSButton curButton in mySAPSButtons)
                {
                    curButton.Click += new System.EventHandler(this.onToggleDown);
                }
            }

            foreach (SAPSButton curButton in mySAPSButtons)
            {
                if ((curButton.isNewUserConvention() & newUserConvention) || (curButton.isOldUserConvention() && !newUserConvention))
                {
                    curButton.Visible = true;
                }
                else
                    curButton.Visible = false;
            }

            manikinEventMenu.Visible = newUserConvention;
            inputManikinPanel.Visible = newUserConvention;
            editCommonActionToolStripButton.Visible = newUserConvention;
            menuItemStartCommonActionEditor.Visible = newUserConvention;
            menuItemSeparator4.Visible = newUserConvention;
            editEventMenusMenuItem.Visible = !newUserConvention;
            switchToNewUserConventionMenuItem.Visible = !newUserConvention;
        }

        /// <summary>
        /// Removal converters for the ABC, misc and medic event items and a handler converter are
        /// installed before any frame is converted. Every control on panel2 must be a
        /// FrameIconComponent for the foreach cast to succeed.
        /// </summary>
        private void convertFromOldToNewConvention()
        {
            OldToNewUserConventionConverter convner = new OldToNewUserConventionConverter(this);
            convner.installRemoveItem(new ABCEventItemConverter());
            convner.installRemoveItem(new MiscEventItemConverter());
            convner.installRemoveItem(new MedicEventItemConverter());

            convner.installConverterItem(new HandlerConverter());

            foreach (FrameIconComponent curFrame in panel2.Controls)
            {
                convner.convert(curFrame);
            }
            convner.DisplayLog(true);
        }

        /// <summary>
        /// Only the descendants of the form's direct child controls are searched, so a SAPSButton
        /// placed directly on the form is not collected.
        /// </summary>
        private ArrayList getAllSapsButtons()
        {
            ArrayList retData = new ArrayList();
            foreach (Control curControl in this.Controls)
            {
                addAllSapsButtons(retData, curControl);
            }
            return retData;
        }

        /// <summary>
        /// Recurses depth first. The search does not descend into a SAPSButton, so buttons nested
        /// inside another button are not collected.
        /// </summary>
        private void addAllSapsButtons(ArrayList data, Control parent)
        {
            foreach (Control curControl in parent.Controls)
            {
                if (curControl is SAPSButton)
                {
                    data.Add(curControl);
                }
                else
                {
                    this.addAllSapsButtons(data, curControl);
                }
            }
        }

        private void menuItemShowWarnings_Click(object sender, EventArgs e)
        {
            extraUtil.clearNoWarningsFlag();
            menuItemShowWarnings.Visible = false;
        }

        /// <summary>
        /// The order of checks matters: a SAPSButton is classified by its own input/output flags
        /// before the tool strip and menu item tests are tried.
        /// </summary>
        private buttonType getButtonType(object checkMe)
        {
            if (checkMe is SAPSButton)
            {
                SAPSButton but = (SAPSButton)checkMe;
                if (but.isOutPut())
                {
                    return buttonType.OUTPUT;
                }
                else if (but.isInPut())
                {
                    return buttonType.INPUT;
                }
                else
                {
                    return buttonType.UNKNOWN;
                }
            }
            else if (toolStripTools.Contains(checkMe))
            {
                return buttonType.OTHER;
            }
            else if (checkMe is ToolStripMenuItem)
            {
                return buttonType.INPUT; //ToolStripMenuItem items are currently always inputs
            }
            else
            {
                return buttonType.UNKNOWN;
            }
        }

        /// <summary>
        /// The global convention flag is flipped and the layout redrawn. The frame conversion then
        /// runs whichever direction the flag now points.
        /// </summary>
        private void switchUserConventionMenuItem_Click(object sender, EventArgs e)
        {
            Params.newUserConvention = (!Params.newUserConvention);
            setUserConvLayOutMode(Params.newUserConvention);
            convertFromOldToNewConvention();
        }

        private void editCommonActionToolStripButton_Click(object sender, EventArgs e)
        {
            this.updateAndSaveCommonActions();
            CommonActionsHandler.get().runCommonActionEditor();
        }

        /// <summary>
        /// Gathers every non-null output event canvas from all frames so the common actions are
        /// brought up to date before the editor opens. Saving them counts as a scenario change.
        /// </summary>
        private void updateAndSaveCommonActions()
        {
            int maxValue = panel2.Controls.Count;
            List<MyCanvas> events = new System.Collections.Generic.List<MyCanvas>();

            for (int i = 0; i < maxValue; i++)
            {
                ArrayList outVector = ((FrameIconComponent)panel2.Controls[i]).outputEvents;
                for (int j = 0; j < outVector.Count; j++)
                {
                    MyCanvas eventCanvas = (MyCanvas)outVector[j];
                    if (eventCanvas != null)
                    {
                        events.Add(eventCanvas);
                    }
                }
            }

            CommonActionsHandler.get().updateCommonActions(events);
            CommonActionsHandler.get().saveAllFiles();
            file_changed = true;
        }

        public delegate void ActionsClickedHandler(Object sender, System.EventArgs e);
        public delegate void EventsClickedHandler(Object sender, System.EventArgs e, String className);

        /// <summary>
        /// Reads only the first line of ver.txt, split at spaces. Example: "Build123 x" returns
        /// "Build123" and "v1 Build5" returns "v1 Build5". A single token, no token starting with
        /// "Build", a missing or empty file, or a read error all give "N/A".
        /// </summary>
        private string GetVersionAndBuildInfoFromFile()
        {
            string verFileInAppDir = System.Windows.Forms.Application.StartupPath + @"\ver.txt";
            if (File.Exists(verFileInAppDir))
            {
                try
                {
                    using (StreamReader verFileReader = new StreamReader(verFileInAppDir))
                    {
                        string line = verFileReader.ReadLine();
                        string[] parts = line.Split(new char[] { ' ' });
                        if (parts.Length > 1)
                        {
                            if (parts[0].IndexOf("Build") == 0)
                                return parts[0];
                            else if (parts[1].IndexOf("Build") == 0)
                                return parts[0] + " " + parts[1];
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            return "N/A";
        }

        /// <summary>
        /// The weight is computed once and cached in Params.PATIENT_WEIGHT_KG; later calls return
        /// the cached value until it is NaN again. A positive weight from the patient description
        /// is used, converted from pounds when flagged, e.g. 150 lb gives about 68.04 kg. Otherwise
        /// the default depends on the running mode: 8, 3.5 or 75.
        /// </summary>
        public double UpdatePatientWeight()
        {
            if (double.IsNaN(Params.PATIENT_WEIGHT_KG))
            {
                double patientWeight = patientDescStruct == null ? Double.NaN : Unified.safeToDouble(patientDescStruct.weight);

                if (!double.IsNaN(patientWeight) && patientWeight > 0)
                {
                    Params.PATIENT_WEIGHT_KG = patientDescStruct.weightInPounds ? patientWeight * 0.45359265 : patientWeight;
                }
                else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMBABY)
                {
                    Params.PATIENT_WEIGHT_KG = 8;
                }
                else if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.SIMNEWB)
                {
                    Params.PATIENT_WEIGHT_KG = 3.5;
                }
                else
                {
                    Params.PATIENT_WEIGHT_KG = 75;
                }
            }
            return Params.PATIENT_WEIGHT_KG;
        }

        /// <summary>
        /// _frame must not be null, since its pendingModComponent is read right away.
        /// </summary>
        public void setLastClickedFrame(BaseFrameIconComponent _frame)
        {
            this.lastClickedFrame = _frame;
            this.savedComponent = this.lastClickedFrame.pendingModComponent;
        }

        /// <summary>
        /// NONE disables both panels and the event menu and switches the helper off. INPUT enables
        /// only the input side. OUTPUT enables output buttons and the output panel. In the OUTPUT
        /// case manikinEventMenu is assigned twice, and the later false is the value that remains.
        /// </summary>
        public void setGUIState(userState newState)
        {
            switch (newState)
            {
                case userState.NONE:
                    this.inputLayoutPanel.Enabled = false;
                    this.outputLayoutPanel.Enabled = false;
                    this.manikinEventMenu.Enabled = false;
                    this.helperActivated = false;
                    this.OnInputOutPutHelperEvent(ScenEdit.helperAction.ENABLE);
                    break;
                case userState.INPUT:
                    this.inputLayoutPanel.Enabled = true;
                    this.outputLayoutPanel.Enabled = false;
                    this.manikinEventMenu.Enabled = true;
                    this.helperActivated = true;
                    this.OnInputOutPutHelperEvent(ScenEdit.helperAction.DISABLE);
                    break;
                case userState.OUTPUT:
                    this.setOutPutButtons(true);
                    this.inputLayoutPanel.Enabled = false;
                    this.outputLayoutPanel.Enabled = true;
                    this.manikinEventMenu.Enabled = true;
                    this.helperActivated = true;
                    this.manikinEventMenu.Enabled = false;
                    this.OnInputOutPutHelperEvent(ScenEdit.helperAction.DISABLE);
                    break;
            }
        }

        private void enableContextMenu(bool _enable)
        {
            if (_enable)
            {
                panel2.ContextMenu = this.panel2ContextMenu;
            }
            else
            {
                panel2.ContextMenu = null;
            }
        }

        /// <summary>
        /// mySAPSButtons must already be filled by setUserConvLayOutMode; if it is null, the
        /// foreach throws.
        /// </summary>
        private void setOutPutButtons(bool _enable)
        {
            foreach (SAPSButton but in this.mySAPSButtons)
            {
                if (but.ButtonType == SAPSButton.buttonType.Output)
                {
                    but.Enabled = _enable;
                }
            }
        }

        /// <summary>
        /// All output buttons are disabled first, then only the tool for the given action key is
        /// enabled. Several keys share a tool, e.g. CommentAction and DebriefCommentAction both
        /// enable commentOutputTool. An unknown key leaves every output button disabled and does
        /// not record the frame.
        /// </summary>
        public void enableSingleButton(string key, BaseFrameIconComponent _frame)
        {
            bool foundKey = true;
            setOutPutButtons(false);

            switch (key)
            {
                case "VitalSignsAction":
                    this.monitorControlsOutputTool.Enabled = true;
                    break;
                case "SetECG":
                    this.ecgOutputTool.Enabled = true;
                    break;
                case "BPAction":
                    this.bpOutputTool.Enabled = true;
                    break;
                case "AirwayAction":
                    this.airwayOutputTool.Enabled = true;
                    break;
                case "SoundAction":
                    this.vocalSoundOutputTool.Enabled = true;
                    break;
                case "CommentAction":
                    this.commentOutputTool.Enabled = true;
                    break;
                case "SetPaceCaptureLevel":
                    this.pacingOutputTool.Enabled = true;
                    break;
                case "BreathingAction":
                    this.breathingOutputTool.Enabled = true;
                    break;
                case "MediaAction":
                    this.mediaFilesOutputTool.Enabled = true;
                    break;
                case "GenericHandlerAction":
                    this.handlerOutputTool.Enabled = true;
                    break;
                case "TrendMaxMinAction":
                    this.trendOutputTool.Enabled = true;
                    break;
                case "TrendAction":
                    this.trendOutputTool.Enabled = true;
                    break;
                case "GenericAction: EyesAction":
                    this.eyesOutputTool.Enabled = true;
                    break;
                case "GenericAction: BleedingAction":
                    this.bleedingOutputTool.Enabled = true;
                    break;
                case "GenericAction: FluidsAction":
                    this.secretionsOutputTool.Enabled = true;
                    break;
                case "GenericAction: ConvulsionsAction":
                    this.convulsionsOutputTool.Enabled = true;
                    break;
                case "GenericAction: SoundAction":
                    this.auscultationOutputTool.Enabled = true;
                    break;
                case "GenericAction: EnergyThresholdAction":
                    this.energyThresholdOutputTool.Enabled = true;
                    break;
                case "TimeoutAction":
                    this.patientTimeOutputTool.Enabled = true;
                    break;
                case "DefibEnabled":
                    this.resetShockCountOutputTool.Enabled = true;
                    break;
                case "VocalSoundsAction":
                    this.vocalSoundOutputTool.Enabled = true;
                    break;
                case "PulseStrengthAction":
                    this.pulseStrengthOutputTool.Enabled = true;
                    break;
                case "DebriefCommentAction":
                    this.commentOutputTool.Enabled = true;
                    break;
                default:
                    foundKey = false;
                    break;
            }
            // The frame is recorded as last clicked and the output panel enabled only when the key
            // matched a tool.
            if (foundKey)
            {
                this.setLastClickedFrame(_frame);
                this.outputLayoutPanel.Enabled = true;
                this.helperActivated = true;
            }
        }

        private enum buttonType { INPUT, OUTPUT, OTHER, UNKNOWN };

        private static ScenEdit currentInstance = null;

        public enum helperAction { DISABLE, ENABLE };
        public enum userState { NONE, INPUT, OUTPUT };
        public delegate void OnClosedHandler(Object sender, System.EventArgs e, bool OKClicked);

        private static ScenEdit instance = null;
    }
}
