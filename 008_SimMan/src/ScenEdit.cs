/*
 * Builds and drives the main scenario editor window. The constructor does start-up in a fixed
 * order: it checks the settings file, picks the UI language and running mode, derives the code
 * generator version, sets up menu, sound and help paths, and loads parameter and ECG data. After
 * that it builds the GUI, applies command-line options, creates undo/redo and printing support,
 * and either starts a fresh diagram or opens the file it was given. If parameter or ECG loading
 * fails, the form closes and construction stops before any GUI is created. Fields hold the editing
 * state, the lists of used handlers, events and trends, and patient description data.
 */
#region Using Directives 
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;    // dll
using ElteNo;
using System.Linq;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;
using OpenSaveLibrary;
using System.Threading;
#endregion


namespace SimMan
{
    /// <summary>
    /// Summary description for ScenEdit.
    /// </summary>
    public partial class ScenEdit : Form
    {
        #region Members
        /// <summary>
        /// Canvas panel for the diagram. The DrawState setter changes its cursor, and its designer
        /// position is stored in defaultPanel2Location once the layout exists.
        /// </summary>
        public BigPanel panel2;

        /// <summary>
        /// System default locale ID, used by the constructor to build the starting UI culture
        /// before any "lang" argument replaces it.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern int GetSystemDefaultLCID();

        private Panel panel1;
        private MainMenu mainMenu1;
        private ImageList eventImageList;
        private System.ComponentModel.IContainer components;
        private GraphicControls.GraphicToggleButton fontanelleActionTool;
        private GraphicControls.GraphicToggleButton torsoMotionActionTool;
        private GraphicControls.GraphicToggleButton xrayActionTool;
        private GraphicControls.GraphicToggleButton stomachDistentionEventTool;
        private System.Collections.ArrayList toolStripTools;
        private ToolTip toolTip = new ToolTip();
        /// <summary>
        /// Starts as a one-character placeholder instead of empty or null.
        /// </summary>
        public string lastKeyDown = "¤";
        private MenuItem pageSettingsMenuItem;
        private MenuItem printingScaleMenuItem;
        private MenuItem scale50MenuItem;
        private MenuItem scale100MenuItem;
        private MenuItem scale150MenuItem;
        private MenuItem scale200MenuItem;
        private ContextMenu panel2ContextMenu;
        /// <summary>
        /// Set from the form bounds right after InitializeComponent, so it holds the designer
        /// width, not any width later given on the command line.
        /// </summary>
        private int originalScenEditWith;
        private int originalScenarioNameMargin;
        /// <summary>
        /// Becomes true only as the constructor's last step. The early returns after a parameter or
        /// ECG load failure leave it false.
        /// </summary>
        private bool initialized = false;
        internal PatientDescriptionStruct patientDescStruct;
        public UndoRedoManager undoRedoManager;
        EventsAndTrends eventsAndTrends;
        private Cursor createCursor;
        private Cursor linkCursor;

        private event EventHandler standardHandler = null;
        private event MouseEventHandler panel2MouseDownHandler = null;
        private event EventHandler setFocusHandler = null;

        private object selectedTool;
        private GraphicControls.GraphicToggleButton toolPressedDown;
        private object toggleButtonPressedDown;
        public ScenarioPrintDocument printDoc;
        public CommentPrintDocument commentPrintDoc;
        private Point startPoint;
        private String file_to_open = "";
        private string filename = "";
        private string scenarioComment = "";
        private BaseFrameIconComponent selectedFrameIcon;
        /// <summary>
        /// Upper limit for the undo history, fixed at 50.
        /// </summary>
        private const int maxUndo = 50;
        private int maxFrameValue;
        private int nIndex;
        /// <summary>
        /// Set when the scenario file named on the command line fails to open. The form still
        /// finishes construction, and callers read this through InvalidFile.
        /// </summary>
        private bool invalidFile = false;
#pragma warning disable CS0414
        /// <summary>
        /// Set by considerCommandLineArgs when convertMode is CONVERT or UNIFIED.
        /// </summary>
        private bool conversionMode = false;
#pragma warning restore CS0414
#pragma warning disable CS0169
        /// <summary>
        /// Set only when convertMode is UNIFIED, which also sets conversionMode.
        /// </summary>
        private bool convertToUnifiedFormat = false;
#pragma warning restore CS0169
#pragma warning disable CS0414
        /// <summary>
        /// Set when the batchMode argument contains TRUE in any letter case.
        /// </summary>
        private bool batchMode = false;
#pragma warning restore CS0414
#pragma warning disable CS0414
        private bool autoConvert = false;
#pragma warning restore CS0414
        private bool _conversionOK = true; // Is the conversion OK? Was there any problem with the loaded scenario. Used to disable the SAVE menu etc.. if not OK.
        private object savedComponent;
        
        /// <summary>
        /// The patient and monitor description strings all start empty, not null, so they can be
        /// concatenated or compared before a scenario sets them.
        /// </summary>
        internal string patientDescriptionData = string.Empty;
        internal string patientDescriptionHTML = string.Empty;
        internal string patientImagePath = string.Empty;
        internal string patientImageFilename = string.Empty;
        internal string patientName = string.Empty;
        internal string monitorLayoutData = string.Empty;
        internal string monitorLayoutDescription = string.Empty;
        private DateTime latestOpenFileDialog = DateTime.Now;

        /// <summary>
        /// Starts true. After a failed OpenFile, the constructor reads it through IsValidLicense to
        /// decide whether to log a license problem or a file access problem.
        /// </summary>
        private bool isValidLicense = true;

        private bool saveMenus = true;

        /// <summary>
        /// Each of these lists is exposed by a read-only property that returns this same instance,
        /// so callers can change its contents but cannot replace it.
        /// </summary>
        private ArrayList userEvents = new ArrayList();
        private SortedList usedHandlerEvents = new SortedList();
        private ArrayList usedTrends = new ArrayList();
        private ArrayList usedABCHandlers = new ArrayList();
        private ArrayList usedMiscHandlers = new ArrayList();
        private ArrayList usedMedicHandlers = new ArrayList();
        private ArrayList usedGenericHandlers = new ArrayList();
        private ArrayList usedVocalSounds = new ArrayList();
        private ArrayList usedTextEvents = new ArrayList();
        /// <summary>
        /// Created in the constructor before InitializeComponent, so designer-created controls can
        /// already use it.
        /// </summary>
        public ArrayList theConnections;
#pragma warning disable CS0414
        private String copyString = "";
#pragma warning restore CS0414

        public Point selectionOrigo = new Point(0, 0);

        // For fixing code generator for ALSi/jr/m
        public string loadedScenarioCodeGenVersion = NoVersion; // The version of loaded scenario, NoVersion = no version number was found in the scenario file.
                                                                // the scenario file is assumed to be be from an older version.

        public const string NoVersion = "NoVersion";
        /// <summary>
        /// Panel positions are recorded in the constructor after layout, so they reflect the
        /// designer placement.
        /// </summary>
        private Point defaultPanel1Location;
        private Point defaultPanel2Location;
        private int defaultWidth = 822;
        private int defaultHeight = 760;

        // Draw states
        public const int SELECTING = 1;
        /// <summary>
        /// Draw modes are plain integers. Only CONNECTING and CREATING get their own cursor in the
        /// DrawState setter.
        /// </summary>
        public const int CREATING = 2;
        public const int CONNECTING = 3;
        public const int EDITING = 4;
        /// <summary>
        /// Starts at SELECTING. The setter returns early for an unchanged value, so the
        /// constructor's DrawState = SELECTING changes neither the cursor nor the toggle button.
        /// </summary>
        private int drawState = SELECTING;

        private bool undoItems;
        private bool redoItems;
        private String scenarioName;

        public bool IsValidLicense
        {
            get { return isValidLicense; }
        }

        public bool InvalidFile
        {
            get { return invalidFile; }
        }

        public bool OnlyDoConversion
        {
            get { return conversionMode; }
        }

        public bool ConvertToUnifiedFormat
        {
            get { return convertToUnifiedFormat; }
        }

        public bool BatchMode
        {
            get { return batchMode; }
        }

        public bool AutoConvert
        {
            get { return autoConvert; }
        }

        public bool SaveMenus
        {
            get { return saveMenus; }
        }

        public ArrayList UserEvents
        {
            get { return userEvents; }
        }

        public SortedList UsedHandlerEvents
        {
            get { return usedHandlerEvents; }
        }

        public ArrayList UsedTrends
        {
            get { return usedTrends; }
        }

        public ArrayList UsedABCHandlers
        {
            get { return usedABCHandlers; }
        }

        public ArrayList UsedMiscHandlers
        {
            get { return usedMiscHandlers; }
        }

        public ArrayList UsedMedicHandlers
        {
            get { return usedMedicHandlers; }
        }

        public ArrayList UsedGenericHandlers
        {
            get { return usedGenericHandlers; }
        }

        public ArrayList UsedVocalSounds
        {
            get { return usedVocalSounds; }
        }

        public ArrayList UsedTextEvents
        {
            get { return usedTextEvents; }
        }

        private Rectangle selectionRectangle = new Rectangle(0, 0, 0, 0);

        public int DrawState
        {
            get { return drawState; }
            // Ignores repeated values. Otherwise it maps the mode to a cursor: CONNECTING uses
            // linkCursor, CREATING uses createCursor, and SELECTING and EDITING use the default
            // arrow. For example, going from CREATING to EDITING sets the default cursor and
            // leaves the toolbar alone.
            set
            {
                if (drawState == value)
                    return;

                drawState = value;

                if (drawState == CONNECTING)
                {
                    panel2.Cursor = linkCursor;
                }
                else if (drawState == CREATING)
                {
                    panel2.Cursor = createCursor;
                }
                else
                    panel2.Cursor = Cursors.Default;

                // Only a switch back to SELECTING presses the select button. The other modes leave
                // the toolbar toggle as it is.
                if (drawState == SELECTING)
                    toggleButton(selectToolStripButton);
            }
        }

        public bool UndoItems
        {
            // Write-only. It stores the flag and mirrors it into the undo button's Enabled state;
            // the constructor sets it false so undo starts disabled.
            set
            {
                undoItems = value;

                if (!undoItems)
                    undoToolStripButton.Enabled = false;
                else
                    undoToolStripButton.Enabled = true;
            }
        }

        public bool RedoItems
        {
            // Write-only, same as UndoItems: the redo button is enabled exactly when the flag is
            // true.
            set
            {
                redoItems = value;

                if (!redoItems)
                    redoToolStripButton.Enabled = false;
                else
                    redoToolStripButton.Enabled = true;
            }
        }

        public String ScenarioName
        {
            get { return scenarioName; }
            // Also updates the toolbar label, so the shown name always matches the stored one
            // after any assignment.
            set 
            {
                scenarioName = value;
                scenarioNameLabel.Text = this.scenarioName;
            }
        }

        public bool isDoingSelect = false;
        public bool groupSelected = false;

        /// <summary>
        /// Returns the static field that the constructor sets right after the settings check,
        /// before any other start-up work.
        /// </summary>
        public static ScenEdit CurrentInstance { get { return currentInstance; } }

        private System.Windows.Forms.MenuItem FileMenuItem;
        private System.Windows.Forms.MenuItem newWindowMenuItem;
        private System.Windows.Forms.MenuItem newScenarioMenuItem;
        private System.Windows.Forms.MenuItem saveScenarioMenuItem;
        private System.Windows.Forms.MenuItem printScenarioMenuItem;
        private System.Windows.Forms.MenuItem exitMenuItem;
        private System.Windows.Forms.MenuItem EditMenuItem;
        private System.Windows.Forms.MenuItem copyMenuItem;
        private System.Windows.Forms.MenuItem pasteMenuItem;
        private System.Windows.Forms.MenuItem selectAllMenuItem;
        private System.Windows.Forms.MenuItem editEventMenusMenuItem;
        private System.Windows.Forms.MenuItem ViewMenuItem;
        private System.Windows.Forms.MenuItem listUsedMenuItem;
        private System.Windows.Forms.MenuItem HelpMenuItem;
        private System.Windows.Forms.MenuItem showHelpMenuItem;
        private System.Windows.Forms.MenuItem aboutMenuItem;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.MenuItem toolBoxMenuItem;
        private System.Resources.ResourceManager resources;
        private System.Windows.Forms.Panel inputOutputPanel;
        private System.Windows.Forms.MenuItem monitorSelectionMenuItem;
        private System.Windows.Forms.MenuItem patientDescriptionMenuItem;
        private System.Windows.Forms.MenuItem SettingsMenuItem;
        private System.Windows.Forms.MenuItem openScenarioMenuItem;
        private System.Windows.Forms.MenuItem menuItemSeparator1;
        private System.Windows.Forms.MenuItem menuItemStartTrendEdit;
        private System.Windows.Forms.MenuItem menuItemSeparator3;
        private System.Windows.Forms.MenuItem menuItemSeparator2;
        private System.Windows.Forms.MenuItem menuItemEditHandler;
        private System.Windows.Forms.MenuItem convertMenuItem;
        private System.Windows.Forms.MenuItem convertOldMenuItem;
        private System.Windows.Forms.MenuItem menuItemShowWarnings;
        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton loadToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripButton createFrameToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton deleteToolStripButton;
        private System.Windows.Forms.ToolStripButton undoToolStripButton;
        private System.Windows.Forms.ToolStripButton redoToolStripButton;
        private System.Windows.Forms.ToolStripButton selectToolStripButton;
        private Hashtable displayToNativeMap;
        private TableLayoutPanel outputLayoutPanel;
        private Label parametersLabel;
        private Label outputLabel;
        private Label trendsHandlersLabel;
        private TableLayoutPanel parametersLayoutPanel;
        private SAPSButton ecgOutputTool;
        private SAPSButton bpOutputTool;
        private SAPSButton monitorControlsOutputTool;
        private SAPSButton airwayOutputTool;
        private SAPSButton auscultationOutputTool;
        private SAPSButton vocalSoundOutputTool;
        private SAPSButton pacingOutputTool;
        private SAPSButton resetShockCountOutputTool;
        private SAPSButton eyesOutputTool;
        private SAPSButton pulseStrengthOutputTool;
        private SAPSButton bleedingOutputTool;
        private SAPSButton secretionsOutputTool;
        private SAPSButton convulsionsOutputTool;
        private TableLayoutPanel trendsLayoutPanel;
        private SAPSButton trendOutputTool;
        private SAPSButton trendMaxMinOutputTool;
        private SAPSButton handlerOutputTool;
        private System.Windows.Forms.Label otherOutputLabel;
        private TableLayoutPanel otherOutputLayoutPanel;
        private SAPSButton patientTimeOutputTool;
        private SAPSButton mediaFilesOutputTool;
        private SAPSButton commentOutputTool;
        private TableLayoutPanel inputLayoutPanel;
        private TableLayoutPanel otherInputLayoutPanel;
        private SAPSButton commentInputTool;
        private SAPSButton eventTimeInputTool;
        private SAPSButton parameterLimitsInputTool;
        private System.Windows.Forms.Label studentActionLabel;
        private System.Windows.Forms.Label inputLabel;
        private TableLayoutPanel studenInputLayoutPanel;
        private SAPSButton drugInputTool;
        private SAPSButton autoInputTool;
        private SAPSButton generalInputTool;
        private System.Windows.Forms.Label otherInputLabel;
        private System.Windows.Forms.Panel panel3;
        private TableLayoutPanel inputOutputLayoutPanel;
        private ToolStripButton connectToolStripButton;
        private String tooltipOutPut;
        private String tooltipInput;
        private String tooltipConnect;
        private SAPSButton breathingOutputTool;
        private System.Windows.Forms.Panel inputManikinPanel;
        private SAPSButton abcInputTool;
        private SAPSButton miscInputTool;
        private SAPSButton rfidDevicesInputTool;
        private SAPSButton defibInputTool;
        private SAPSButton precordInputTool;
        private SAPSButton cprInputTool;
        private SAPSButton pacingInputTool;
        private SAPSButton pulseInputTool;
        private SAPSButton headTiltInputTool;
        private SAPSButton medicInputTool;
        private MenuItem switchToNewUserConventionMenuItem;
        private ToolStripButton editCommonActionToolStripButton;
        private ManikinEventMenu manikinEventMenu;
        private ArrayList mySAPSButtons;
        private SAPSButton energyThresholdOutputTool;
        private SAPSButton customActionsInputTool;
        private MenuItem menuItemSeparator4;
        private MenuItem menuItemStartCommonActionEditor;
        private MenuItem showLatestConverterLog;
        private ToolStripLabel scenarioNameLabel;

        /// <summary>
        /// Toolbox panel width, recorded at the end of a successful constructor.
        /// </summary>
        private int rememberToolBoxWidth;
        private ConverterLog latestConverterLog;
        private List<string> convertedHandlers;

        private ScenarioSaveDialog.SaveMenusDelegate OnSaveMenusClickHandler;
        private ScenarioSaveDialog.OKDelegate OnSaveClickHandler;
        private bool helperActivated;
        private BaseFrameIconComponent lastClickedFrame;
        #endregion

        #region Tracking state
        /// <summary>
        /// Tracks whether the current file is encrypted.
        /// </summary>
        private bool _do_not_use_IsCurrentScenarioEncrypted = false;

        /// <summary>
        /// Header string of the current scenario.
        /// </summary>
        private string _do_not_use_CurrentScenarioHeaderString = "";
        #endregion

        #region Constructor
        /// <summary>
        /// Startup order matters. Settings, culture, running mode and paths come first; parameters
        /// and ECG data must load before the GUI is built; the command line is applied after
        /// layout; the scenario is loaded last. A parameter or ECG load failure calls doClose and
        /// returns early.
        /// </summary>
        public ScenEdit(string file_to_open)
        {
            // Reports progress at zero before any work starts.
            Unified.ProgressUpdate("Initializing converter", 0);
            this.file_to_open = file_to_open;
            Params.setMainApp(this, true);

            // Clears the temporary files managed by FolderManager before anything new is written.
            FolderManager.get().deleteTempFiles();
            // Reading this setting makes the settings system load the user configuration file. A
            // ConfigurationException here means that file could not be read.
            try
            {
                global::SimMan.Properties.Settings.Default.RadilologyLastDir.ToString();
            }
            catch (System.Configuration.ConfigurationException confExc)
            {
                // Takes the broken file's name from the inner exception, deletes the file,
                // restarts the application and kills the current process, so this constructor
                // never goes on with bad settings.
                System.IO.File.Delete(((System.Configuration.ConfigurationException)confExc.InnerException).Filename);
                Application.Restart();
                Process.GetCurrentProcess().Kill();
            }
            currentInstance = this;


            // The default culture comes from the system LCID. A "lang" argument below replaces it.
            Unified.CurrentUICulture = new CultureInfo(GetSystemDefaultLCID(), true);

            // Maps short codes: "us" becomes "en" and "zh" becomes "zh-CN". For example, lang=zh
            // gives zh-CN. Any other value is passed to CultureInfo as given, and a missing
            // argument keeps the system culture.
            String rLang = CommandLineArgs.getValueOfArg("lang");
            if (rLang == "us")
            {
                rLang = "en";
            }
            if (rLang == "zh")
            {
                rLang = "zh-CN";
            }
            if (rLang != null)
            {
                Unified.CurrentUICulture = new CultureInfo(rLang);
                System.Console.WriteLine(Unified.CurrentUICulture.Name);
            }

            // Must run before Params.CodeBase is used further down for path building and as the
            // working directory.
            setCodeBase();

            Simbox.Client.SimboxManager.RegisterLogWriteCallback(new Simbox.Client.SimboxManager.LogWriteCallback(Unified.simboxLog));
            // Major and minor versions are read as the first and third characters of the version
            // string. For example, "3.2" gives 3 and 2. The code assumes both parts are single
            // digits separated by one character.
            int cgMayor, cgMinor;
            string runningMode = CommandLineArgs.getValueOfArg("runningmode");
            // With this default, runningMode is never null afterwards. "SimMan" selects SimMan,
            // and any other value selects SimBaby.
            if (runningMode == null)
                runningMode = "SimMan";
        
            if (runningMode != null && runningMode.Equals("SimMan"))
            {
                
                RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMMAN, false);
                cgMayor = Convert.ToInt32(TCLCodeGenerator.CurrentCodeGenVersion_SimMan.Substring(0, 1));
                cgMinor = Convert.ToInt32(TCLCodeGenerator.CurrentCodeGenVersion_SimMan.Substring(2, 1));
            }
            else
            {
                RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMBABY, false);
                cgMayor = Convert.ToInt32(TCLCodeGenerator.CurrentCodeGenVersion_SimBaby.Substring(0, 1));
                cgMinor = Convert.ToInt32(TCLCodeGenerator.CurrentCodeGenVersion_SimBaby.Substring(2, 1));
            }
            RuntimeModeController.SetScenarioVersion(cgMayor, cgMinor);

            Params.dbPriOut("Starting Scenario Editor" + (RuntimeModeController.IsSimManMode() ? " for SimMan" : " for SimBaby") , 1);
            Params.dbPriOut("------------------------", 1);

            // Static instance returned by Get(). It is set before the steps that can fail, so it
            // is non-null even if construction stops early.
            instance = this;
            resources = new ResourceManager(typeof(ScenEdit));

            Params.dbPriOut("Initializing Resources", 1);

            // Walks up three directory levels from CodeBase. For example, with separator "\",
            // "C:\a\b\c\d" gives "C:\a\b\c", then "C:\a\b", then "C:\a". CodeBase needs at least
            // three separators, or Substring gets -1 and throws.
            int lio = Params.CodeBase.LastIndexOf(Path.DirectorySeparatorChar);
            string pBase = Params.CodeBase.Substring(0, lio);
            lio = pBase.LastIndexOf(Path.DirectorySeparatorChar);
            string pPBase = pBase.Substring(0, lio);
            lio = pPBase.LastIndexOf(Path.DirectorySeparatorChar);
            string pPPBase = pPBase.Substring(0, lio);

            // When no local user data folder is returned, setUserBase is called without an
            // argument and the user data folder is not set here.
            string localUserDataFolder = FolderManager.get().getLocalUserdataDirectory(); // only associated with common actions editor so far?

            if (localUserDataFolder != null)
            {
                setUserBase(localUserDataFolder);
                setUserDataFolder(localUserDataFolder);

            }
            else
            {
                // This is only done here in case the common action editor is being used. otherwise, it is done directly by the controls 
                // themselves
                setUserBase();
            }

            // Pretty clumsy code to set the abc path to the 'installed' versions if another monikin path has been selected
            Params.MENU_FILE_ABC_FULLPATH = Params.UserBase + Params.MENU_TCL + "" + Path.DirectorySeparatorChar + "" + "abc.xml";
            // UserBase and MENU_TCL are joined with no separator between them, so one of the two
            // must supply it. The menu file name comes after an explicit separator.
            Params.MENU_FILE_MISC_FULLPATH = Params.UserBase + Params.MENU_TCL + "" + Path.DirectorySeparatorChar + "" + "misc.xml";
            Params.MENU_FILE_MEDIC_FULLPATH = Params.UserBase + Params.MENU_TCL + "" + Path.DirectorySeparatorChar + "" + "medic.xml";


            // Default copies of the three menu files are looked up under the supplied default user
            // data directory, inside the MENU_TCL subfolder.
            Params.MENU_FILE_ABC_DEFAULT_FULLPATH = FolderManager.get().getZalrevelSuppliedUserdataDefaultDirectory() + "" + Path.DirectorySeparatorChar + "" + Params.MENU_TCL + "" + Path.DirectorySeparatorChar + "" + "abc.xml";
            Params.MENU_FILE_MISC_DEFAULT_FULLPATH = FolderManager.get().getZalrevelSuppliedUserdataDefaultDirectory() + "" + Path.DirectorySeparatorChar + "" + Params.MENU_TCL + "" + Path.DirectorySeparatorChar + "" + "misc.xml";
            Params.MENU_FILE_MEDIC_DEFAULT_FULLPATH = FolderManager.get().getZalrevelSuppliedUserdataDefaultDirectory() + "" + Path.DirectorySeparatorChar + "" + Params.MENU_TCL + "" + Path.DirectorySeparatorChar + "" + "medic.xml";

            // Saves the working directory and switches to CodeBase, so any relative sound
            // directory paths resolve against CodeBase. The working directory is restored after
            // both directories are checked.
            string currentdir = Path.GetFullPath("./"); // Project directory seems to be different from *.exe directory.
            Directory.SetCurrentDirectory(Params.CodeBase);


            Params.SOUNDS_DIR = FolderManager.get().getLocalVocalSoundsDirectory();
            // A missing sound directory is created. If that fails, a warning is shown and start-up
            // continues.
            if (!Directory.Exists(Params.SOUNDS_DIR))
            {
                try
                {
                    Directory.CreateDirectory(Params.SOUNDS_DIR);
                }
                catch (Exception)
                {
                    MessageBox.Show("The directory could not be created: \n" + Params.SOUNDS_DIR + "\nThis may cause problems, with running this application.", "Missing directory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }

            // Same handling for the temporary sound directory: create it if missing, warn and
            // continue if creation fails.
            Params.SOUNDS_DIR_TEMP = FolderManager.get().getLocalVocalSoundsTempDirectory();
            if (!Directory.Exists(Params.SOUNDS_DIR_TEMP))
            {
                try
                {
                    Directory.CreateDirectory(Params.SOUNDS_DIR_TEMP);
                }
                catch (Exception)
                {
                    MessageBox.Show("The directory could not be created: \n" + Params.SOUNDS_DIR_TEMP + "\nThis may cause problems, with running this application.", "Missing directory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }


            // Restores the saved working directory even when a directory could not be created,
            // because both failures only show a warning.
            Directory.SetCurrentDirectory(currentdir);
            Params.dbPriOut("CodeBase set to: " + Params.CodeBase, 1);

            try
            {
                Params.dbPriOut("Reading parameter info from file...", 1);
                // Parameter data must load before anything else reads Params. If it fails, an
                // error is shown, the form closes, and the rest of the constructor, including
                // InitializeComponent, is skipped.
                Params.initParams();
                Params.dbPriOut("   Parameters OK.", 1);
            }
            catch (Exception e)
            {
                // The exception text is discarded. The user only sees the translated message.
                e.ToString();
                Params.dbPriOut("   Error reading Parameters from file.", 1);
                MessageBox.Show(this, Params.resTranslate("ErrInitParamStartupAbortText"),
                    Params.resTranslate("FileReadErrMissingCorruptText"));
                doClose();
                return;
            }

            // Separate loaders for SimMan and SimBaby, each with its own ECG waveform lookup
            // table.
            Params.SimManECGLoader = new ECGOptionsLoader(new ECGWaveformLookupTable());
            Params.SimBabyECGLoader = new ECGOptionsLoader(new ECGWaveformLookupTable());

            Params.dbPriOut("Reading ECG data from file...", 1);

            // Both files must load. Because || short-circuits, a SimMan failure means the SimBaby
            // file is never tried; either failure closes the form.
            if (!Params.SimManECGLoader.loadECGFromFile(Params.ECG_URL_SIMMAN) ||
                 !Params.SimBabyECGLoader.loadECGFromFile(Params.ECG_URL_SIMBABY)) // also loads drug file now
            {
                Params.dbPriOut("Unable to load ECG data.", 1);
                doClose();
                return;
            }
            else
            {
                Params.dbPriOut("   ECG data OK.", 1);
            }

            Params.dbPriOut("Reading unit settings...", 1);
            // Unit settings and help directories are read before the GUI is built.
            getUnits();
            getHelpDir();

            Params.dbPriOut("Initializing GUI...", 1);
            // Created before InitializeComponent so the connection list exists when controls are
            // built.
            theConnections = new ArrayList();
            // InitializeComponent creates the designer controls, and the custom controls, event
            // wiring, sort keys and tooltips are added after it in that order.
            InitializeComponent();
            InitializeCustomComponents();
            InitializeEventHandling();
            InitSortKeysForActions();
            InitializeToolTip();
            // Recorded after layout so they hold the designer values before
            // considerCommandLineArgs can resize the form.
            originalScenEditWith = this.Bounds.Width;
            originalScenarioNameMargin = scenarioNameLabel.Margin.Left;
            DrawState = SELECTING;
            defaultPanel1Location = panel1.Location;
            defaultPanel2Location = panel2.Location;
            // Runs after layout because it may set Width and Height. It also calls SetSimManMode
            // or SetSimBabyMode again, based on the runningmode argument.
            considerCommandLineArgs();

            Params.dbPriOut("Initializing Undo/Redo manager...", 1);
            // The manager gets this form. Both undo and redo buttons then start disabled.
            undoRedoManager = new UndoRedoManager(this);
            UndoItems = false;
            RedoItems = false;

            windowTitle = this.Text;

            // Labels are filled from translated resources. otherOutputLabel reuses the same key as
            // outputLabel.
            outputLabel.Text = Params.resTranslate("outputLabelText");
            parametersLabel.Text = Params.resTranslate("parametersLabelText");
            trendsHandlersLabel.Text = Params.resTranslate("trendsHandlersLabelText");
            otherOutputLabel.Text = Params.resTranslate("outputLabelText");
            inputLabel.Text = Params.resTranslate("inputLabelText");
            studentActionLabel.Text = Params.resTranslate("studentActionLabelText");
            otherInputLabel.Text = Params.resTranslate("otherLabelText");
            switchToNewUserConventionMenuItem.Text = Params.resTranslate("ConvertUserConvention");

            Params.dbPriOut("Adding status bar...", 1);
            CreateMyStatusBar();

            printDoc = new ScenarioPrintDocument(this);
            commentPrintDoc = new CommentPrintDocument(this);

            Unified.ProgressUpdate(String.Format("Loading scenario"), 0);

            // Only the exact value "true" skips loading, in which case neither a new diagram nor a
            // file is opened.
            if (!(CommandLineArgs.getValueOfArg("DisableDiagram") == "true"))
            {
                // A missing or nonexistent path starts a new diagram and marks it to be centered
                // later.
                if (file_to_open == null ||
                   !(File.Exists(file_to_open)))
                {
                    Params.dbPriOut("Loading default frame...", 2);
                    newDiagram();
                    pendingCenterFrame = true;
                }
                else
                {
                    // Set running mode according to the file being opened
                    if (file_to_open.EndsWith(Params.SCENARIO_EXTENSION_SIMBABY))
                    {
                        SetSimBabyMode();
                    }
                    else
                    if(file_to_open.EndsWith(Params.SCENARIO_EXTENSION_SIMMAN))
                    {
                        SetSimManMode(false);
                    }
                    else
                    if (file_to_open.EndsWith(Params.SCENARIO_EXTENSION_SIMMAN_ENCRYPTED))
                    {
                        SetSimManMode(true);
                    }
                    else
                        if (file_to_open.EndsWith(".sct"))
                        {
                            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMNEWB, false);
                        }
                        else
                            if (file_to_open.EndsWith(".sca"))
                            {
                                RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.ALS, false);
                            }
                            else
                                if (file_to_open.EndsWith(".scj"))
                                {
                                    RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMJUNIOR, false);
                                }
                                else
                                    if (file_to_open.EndsWith(".scm"))
                                    {
                                        RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.SIMMOM, false);
                                    }
                                    else
                                        if (file_to_open.EndsWith(".scn"))
                                        {
                                            RuntimeModeController.setRunningMode(RuntimeModeController.RuntimeMode.VITALSIM, false);
                                        }

                    string comment;
                    // OpenFile gets the file name and folder separately. On success the scenario's
                    // comment is kept; on failure the reason is logged as a license or file access
                    // problem, invalidFile is set, and construction continues.
                    if (OpenFile(Path.GetFileName(file_to_open),
                                    Path.GetDirectoryName(file_to_open),
                                    out comment))
                        scenarioComment = comment;
                    else
                    {
                        if (!IsValidLicense)
                            Unified.log(Unified.LogCategoryEnum.License, "No valid license found.");
                        else
                            Unified.log(Unified.LogCategoryEnum.FileAccess, "File could not be opened: " + file_to_open);
                        invalidFile = true;
                    }
                }
            }

            TranslateMenuItemTexts();

            // Lets extraUtil update the warnings menu item later. The item is visible only while
            // warnings are disabled.
            extraUtil.menuItemToUpdate = menuItemShowWarnings;
            menuItemShowWarnings.Visible = extraUtil.warningsDisabled();

            // Applies the layout that matches the current user convention setting.
            setUserConvLayOutMode(Params.newUserConvention);

            rememberToolBoxWidth = inputOutputPanel.Width;
            // Marks construction as complete. Only a constructor that got past the parameter and
            // ECG checks reaches this line.
            initialized = true;
            // Creates a GenericHandlerAction window, shows it owned by this form at full
            // transparency, and closes it at once, so the user never sees it.
            GenericHandlerAction gha = new GenericHandlerAction();

            gha.Opacity = 0;
            gha.Show(this);
            gha.Close();

        }

        #endregion

        /// <summary>
        /// Returns the instance stored by the constructor, or null if no ScenEdit has been
        /// constructed that far.
        /// </summary>
        public static ScenEdit Get()
        {
            return instance;
        }

        //=======================================================================================
        //
        // IMPLEMENTING FUNCTIONS
        //
        //=======================================================================================
        private void InitSortKeysForActions()
        {
            // Only calls SortKeys.getInstance and discards the result, so whatever that call sets
            // up happens during construction.
            SortKeys.getInstance();
        }

        //mostly for debugging purposes
        private void considerCommandLineArgs()
        {
           
            // Use runningmode to program the code generator
            String rmode = CommandLineArgs.getValueOfArg("runningmode");
            
            
            // A missing runningmode is treated as SimMan, so the null check below always passes;
            // any value other than "SimMan" selects SimBaby.
            if (rmode == null)
                rmode = "SimMan";
           

            if (rmode != null && rmode.Equals("SimMan"))
            {
                SetSimManMode(false);
            }
            else
            {
                SetSimBabyMode();
            }

            //There's three features now: convert scenario, convert scenario to unified format, and create programming file directly
            string convertMode = CommandLineArgs.getValueOfArg("convertMode");
            // Case-sensitive match. CONVERT turns on conversion only, UNIFIED also turns on
            // unified-format conversion, and other values are ignored.
            if (convertMode != null)
            {
                if (convertMode.Equals("CONVERT"))
                {
                    conversionMode = true;
                }
                else if (convertMode.Equals("UNIFIED"))
                {
                    conversionMode = true;
                    convertToUnifiedFormat = true;
                }
            }
            string autoConv = CommandLineArgs.getValueOfArg("autoConvert");
            // Case-insensitive substring test. For example, "true" and "TRUE" both enable it, and
            // "1" does not.
            if (autoConv != null && autoConv.ToUpper().Contains("TRUE"))
            {
                autoConvert = true;
            }

            string weight = CommandLineArgs.getValueOfArg("patientWeight");
            if (weight != null)
            {
                Params.PATIENT_WEIGHT_KG = Convert.ToDouble(weight);
            }

            string batchM = CommandLineArgs.getValueOfArg("batchMode");
            if (batchM != null && batchM.ToUpper().Contains("TRUE"))
            {
                batchMode = true;
            }

            // A malformed width throws before the height is read, so neither is applied, and the
            // error is silently discarded. The debug lines also print when an argument is absent.
            try
            {
                String resWidth = CommandLineArgs.getValueOfArg("width");
                if (resWidth != null)
                {

                    this.Width = Convert.ToInt32(resWidth);
                }

                Params.dbPriOut("Set Width to: " + resWidth, 2);
                String resHeight = CommandLineArgs.getValueOfArg("height");
                if (resHeight != null)
                {
                    this.Height = Convert.ToInt32(resHeight);
                }
                Params.dbPriOut("Set Height to: " + resHeight, 2);
            }
            catch (Exception e) { e.ToString(); }

            // Exact, case-sensitive "true" only. This changes the thread's UI culture to the
            // specific culture for "en" and does not change Unified.CurrentUICulture.
            if (CommandLineArgs.getValueOfArg("ForceEnglish") != null &&
                CommandLineArgs.getValueOfArg("ForceEnglish").Equals("true"))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture("en");
            }


        }

        private void getHelpDir()
        {
            // A result equal to the key itself is treated as no translation and falls back to
            // "Documentation".
            String dir = Params.resTranslate("helpDir");
            if (dir.Equals("helpDir"))
                dir = "Documentation";

            // Both help paths get the directory as a prefix. For example, "Documentation" joined
            // by the separator before the existing value. Calling this twice would add the prefix
            // twice.
            Params.HELP_PATH = dir + Path.DirectorySeparatorChar + Params.HELP_PATH;
            Params.HELP_PATH_MENU = dir + Path.DirectorySeparatorChar + Params.HELP_PATH_MENU;
        }

        /// <summary>
        /// Draws the label centered on copies of the button's normal and pressed images, then puts
        /// the copies back on the button. The font is 9 points scaled by 96 divided by the screen
        /// DPI, so it keeps the same pixel size. At 144 DPI, for example, the ratio is about 0.667
        /// and the font is about 6 points.
        /// </summary>
        private void loadTextImages(GraphicControls.GraphicToggleButton gtb, string s)
        {
            float DPIScreenResolution = Convert.ToSingle(Win32.GetScreenDPI());
            float graphicRatio = 96f / DPIScreenResolution;

            Font theFont = new Font("Tahoma", 9 * graphicRatio, FontStyle.Bold);

            Bitmap nimage = new Bitmap(gtb.NormalImage);
            Graphics g = Graphics.FromImage(nimage);

            SizeF sizef = g.MeasureString(s, theFont);
            // Centers the text: the offset is half the space left after measuring. For example, a
            // 40-pixel-wide button with 20-pixel text starts the text at x = 10. One pixel is
            // added to each size to avoid clipping.
            Rectangle rectf = new Rectangle(
                (int)((gtb.Width - sizef.Width) / 2),
                (int)((gtb.Height - sizef.Height) / 2),
                (int)sizef.Width + 1,
                (int)sizef.Height + 1);

            g.DrawString(s, theFont, Brushes.Black, rectf);

            g.Dispose();

            gtb.NormalImage = nimage;

            // The pressed image gets the same text and the same centering as the normal image.
            nimage = new Bitmap(gtb.PressedImage);
            g = Graphics.FromImage(nimage);

            sizef = g.MeasureString(s, theFont);

            rectf = new Rectangle(
                (int)((gtb.Width - sizef.Width) / 2),
                (int)((gtb.Height - sizef.Height) / 2),
                (int)sizef.Width + 1,
                (int)sizef.Height + 1);

            g.DrawString(s, theFont, Brushes.Black, rectf);

            g.Dispose();

            gtb.PressedImage = nimage;
        }

        /// <summary>
        /// Shows the ECG-unavailable message only if the tool was checked, and always leaves it
        /// unchecked.
        /// </summary>
        private void OnECGDisabledClickListener(object sender, System.EventArgs e)
        {
            if (ecgOutputTool.Checked)
                MessageBox.Show(Params.resTranslate("ECGdataUnavaiToolDisabledText"));
            ecgOutputTool.Checked = false;
        }

        public event InputOutPutHelper InputOutPutHelperEvent;
    }
}
