/*
 * Holds the scenario editor's process-wide settings as static fields: file extensions, folder
 * names and paths, default names, undo snapshots, and the name lists read at startup. initParams
 * resolves the local media folders to absolute paths and finds the trend editor files. It then
 * rebuilds the resource managers, sets CodeBase, and parses the parameter file under that base
 * into the AvailableNames fields. Text lookups go through resTranslate, which falls back from the
 * translation resources to the plain resources, then to the shared translator, and finally to the
 * key itself. The lazily opened log file, the per-scenario temp folders named with a time-based
 * number, and the cleanup of those temp files all share the folder returned by GetTempURL.
 */
using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using SapsCommonResources;
using SimMan.midero_common_scenario_files;

namespace SimMan
{
	/// <summary> 
	/// Summary description for Params.
	/// </summary>
	public class Params
	{
		/// <summary>
		/// Set through setMainApp and read through getMainApp; it stays null until the first
		/// successful set.
		/// </summary>
		private static ScenEdit mainApp;

		/// <summary>
		/// A log will be printed out if the priority <= this
		/// </summary>
		private const int DEBUG_PRIORITY_LEVEL = 3;

		#region Default values and variables

        /// <summary>
        /// Starting value of newUserConvention.
        /// </summary>
        public const bool newUserConventionDefault = true;

        /// <summary>
        /// Eg. (BP, ABC,....). If you update this, please also update the same string
        /// in ScenarioInformation.cs 
        /// </summary>
        public const string NEW_USER_CONVENTION_STRING = "NEW_USER_CONVENTION";

        /// <summary>
        /// Eg. (Blood Pressure, ABC,....). If you update this, please also update the same string
        /// in ScenarioInformation.cs 
        /// </summary>
        public const string OLD_USER_CONVENTION_STRING = "OLD_USER_CONVENTION";

        /// <summary>
        /// Subfolder name that GetTempURL appends to the local application data folder; the
        /// trailing backslash lets file names be appended directly.
        /// </summary>
        public const string TEMP_URL = "tempScenarioFiles\\";
        public const string REPORT_TCL = "report\\";
        public const string REPORT_URL = "report\\";
        public const string ZIPFILE_XRAY_DIR = "XRay\\";
        public const string ACTIONS_FILENAME = "commonActions.xml";
        public const string ACTION_EDITOR_ADDS_FILENAME = "actionEditorAdds.xml";

        /// <summary>
        /// Handler folder names, each ending in a backslash; each is copied into the matching
        /// reassignable *_HANDLERS_DIR field further down.
        /// </summary>
        public const string DRUG_HANDLERS_DIR_NAME = "medic_handlers\\";
        public const string AIRWAY_HANDLERS_DIR_NAME = "abc_handlers\\";
        public const string VOCAL_SOUND_HANDLERS_DIR_NAME = "misc_handlers\\";
        public const string GENERIC_HANDLERS_DIR_NAME = "handlers\\";

        public const string XRAY_EXTENSION = ".jpg";
        public const string TREND_EXTENSION = ".tnd";
        public const string DEFAULT_FILENAME = "Default";
        public const string BACKUPFILENAME_POSTFIX = "_OLD";

        /// <summary>
        /// Handler file extensions, one set per scenario type; these constants are separate from
        /// the reassignable HANDLER_EXTENSION_* fields further down.
        /// </summary>
        public const string DRUG_HANDLER_EXTENSION_SIMBABY = ".dhb";
        public const string AIRWAY_HANDLER_EXTENSION_SIMBABY = ".ahb";
        public const string VOCAL_SOUND_HANDLER_EXTENSION_SIMBABY = ".vhb";
        public const string GENERIC_HANDLER_EXTENSION_SIMBABY = ".hnb";
        public const string DRUG_HANDLER_EXTENSION_SIMMAN = ".dhn";
        public const string AIRWAY_HANDLER_EXTENSION_SIMMAN = ".ahn";
        public const string VOCAL_SOUND_HANDLER_EXTENSION_SIMMAN = ".vhn";
        public const string GENERIC_HANDLER_EXTENSION_SIMMAN = ".hne";
        public const string GENERIC_HANDLER_EXTENSION_SIMNEWB = ".hnt";
        public const string GENERIC_HANDLER_EXTENSION_ALS = ".hna";
        public const string GENERIC_HANDLER_EXTENSION_SIMJUNIOR = ".hnj";
        public const string GENERIC_HANDLER_EXTENSION_SIMMOM = ".hnm";
        public const string GENERIC_HANDLER_EXTENSION_VITALSIM = ".hnn";

        /// <summary>
        /// Not assigned in this class, so it stays null until set elsewhere.
        /// </summary>
        public static string HANDLER_DIR;

        public const string TCL = "TCLResp";

        /// <summary>
        /// Instance field; every other member of this class is static.
        /// </summary>
        public ResourceManager rm;

        /// <summary>
        /// Relative paths under the inits folder; initParams appends PARAMETER_URL to CodeBase to
        /// open the parameter file.
        /// </summary>
        public const string ParameterLimitsXMLPath = "inits\\ParameterLimits.xml";
        public const string PARAMETER_URL = "inits\\params.ini";
        public const string CANCELUPGRADEOFOLDPATIENTCASE = "dummyUniqueString_ghfdhkj";

        /// <summary>
        /// Not assigned in this class, so these loaders are null until set elsewhere.
        /// </summary>
        public static ECGOptionsLoader SimManECGLoader;
        public static ECGOptionsLoader SimBabyECGLoader;
        public static ECGOptionsLoader ECGLoader;

        public const int maxRRSimBaby = 100;

        public static bool TempInFahrenheit = true;

        public static string ICPUnit = "mmHg";

        /// <summary>
        /// Starts at 1.0, which matches the starting unit of mmHg in ICPUnit.
        /// </summary>
        public static double ICPConversionFactor = 1.0;

        public static bool loadedECGSuccessfully = false;
        public static bool finishedLoadingECG = false;

        public static string LAST_ECG_ATTRIBUTES = ""; // For ECG -switch when the file isn't found/corrupted/whatever

		//variables for undo function
		public static string LAST_DIALOG_SHOWN_TYPE  = "";
		/// <summary>
		/// Undo snapshot of the last dialog, filled by the two saveStateForUndo overloads; the
		/// element name or canvas type goes into LAST_DIALOG_SHOWN_TYPE.
		/// </summary>
		public static string LAST_DIALOG_SHOWN_ATTRIBUTES = "";
		public static string LAST_DIALOG_SHOWN_CODE = "";
		public static string LAST_DIALOG_SHOWN_ID = "";

        /// <summary>
        /// Use 'GO_DIRECT_TO_NEW_USER_CONVENTION' to control
        /// whether or not a new scenario will begin in the
        /// new convention.
        ///
        /// This is only a boolean, and it is important to note that it does
        /// not represent the only valid setting of a scenario!
        /// </summary>
        public static bool newUserConvention    = newUserConventionDefault;

        /// <summary>
        /// If this is true, it means that we are downgrading the
        /// parent, and giving the parent 'Old User Convention' status.
        /// We are, of course, only doing this when the child is an 'Old User Convention'
        /// status.
        /// </summary>
        public static bool parentHasNewUserConvention = false;

        /// <summary>
        /// This constant defines the version of SimMan
        /// that this scenario editor targets.
        ///
        /// This version number is also written 
        /// into every scenario file that is saved.
        /// </summary> 
        public static string SCENARIO_TYPE_SIMMAN                         = "SimMan 3G";
        public static string SCENARIO_TYPE_SIMBABY                        = "SimBaby";

        public static string HOST_EXECUTABLE_FILENAME_SIMBABY             = "BabyHost.exe";
        public static string HOST_EXECUTABLE_FILENAME_SIMMAN              = "Hs3kHost.exe";

        /// <summary>
        /// Default frame file name for each scenario type; DEFAULTFRAME_FILENAME further down
        /// starts with the SCENARIO_TYPE_SIMBABY variant.
        /// </summary>
        public static string DEFAULTFRAME_FILENAME_SIMMAN                 = "DefaultFrame0.sce";
        public static string DEFAULTFRAME_FILENAME_SIMBABY                = "DefaultFrame0_SimBaby.scb";

        /// <summary>
        /// The const extensions are fixed at compile time; the static SCENARIO_EXTENSION_* fields
        /// below hold the same values but can be reassigned at run time.
        /// </summary>
        public const string SCENARIO_FILE_EXTENSION_SIMMAN                = ".sce";
        public static string SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED     = ".esce";
        public const string SCENARIO_FILE_EXTENSION_SIMBABY               = ".scb";
        public const string SCENARIO_FILE_EXTENSION_SIMNEWB               = ".sct";
        public const string SCENARIO_FILE_EXTENSION_ALS                   = ".sca";
        public const string SCENARIO_FILE_EXTENSION_SIMJUNIOR             = ".scj";
        public const string SCENARIO_FILE_EXTENSION_SIMMOM                = ".scm";
        public const string SCENARIO_FILE_EXTENSION_VITALSIM              = ".scn";

        public static string SCENARIO_EXTENSION_SIMMAN                    = ".sce";
        public static string SCENARIO_EXTENSION_SIMMAN_ENCRYPTED          = ".esce";
        public static string SCENARIO_EXTENSION_SIMBABY                   = ".scb";
        public static string SCENARIO_EXTENSION_SIMNEWB                   = ".sct";
        public static string SCENARIO_EXTENSION_ALS                       = ".sca";
        public static string SCENARIO_EXTENSION_SIMJUNIOR                 = ".scj";
        public static string SCENARIO_EXTENSION_SIMMOM                    = ".scm";
        public static string SCENARIO_EXTENSION_VITALSIM                  = ".scn";

        public static string ECG_URL_SIMBABY                              = "inits\\ecg_SimBaby.ini";
        public static string ECG_URL_SIMMAN                               = "inits\\ecg.ini";

        /// <summary>
        /// SCENARIO_VERSION_STRING further down starts with the SCENARIO_VERSION_STRING_SIMBABY
        /// value.
        /// </summary>
        public static string SCENARIO_VERSION_STRING_SIMMAN               = "4.2-SimMan";
        public static string SCENARIO_VERSION_STRING_SIMBABY              = "4.2-SimBaby";
        public static string SCENARIO_MINIMUM_RUNNER_VERSION_STRING_SIMMAN = "4.2";

        /// <summary>
        /// Default scenario type
        /// </summary>
        public static string SCENARIO_TYPE                                = SCENARIO_TYPE_SIMBABY;

        public static bool IS_SIMSTORE_SCENARIO = false;

        public static object SIMSTORE_COOKIE = null;

        /// <summary>
        /// The active values start from the *_SIMBABY fields to match SCENARIO_TYPE; of these,
        /// initParams resets only HOST_EXECUTABLE_FILENAME, choosing it by run mode.
        /// </summary>
        public static string HOST_EXECUTABLE_FILENAME                     = HOST_EXECUTABLE_FILENAME_SIMBABY;
        public static string DEFAULTFRAME_FILENAME                        = DEFAULTFRAME_FILENAME_SIMBABY;


        public static string SCENARIO_EXTENSION                           = SCENARIO_EXTENSION_SIMBABY;
        public static string SCENARIO_FILE_EXTENSION                      = SCENARIO_FILE_EXTENSION_SIMBABY;
        public static string SCENARIO_VERSION_STRING                      = SCENARIO_VERSION_STRING_SIMBABY;

        public static string NEWSCENARIO_NAME                             = "New Scenario";
		public static string MENU_TCL				                      = "menus";

		/// <summary>
		/// These run during static initialization, so FolderManager.get must already work the first
		/// time Params is touched; a failure there fails the type initializer. initParams later
		/// makes RADIOLOGY_DIR, OTHER_DIR and LABS_DIR absolute.
		/// </summary>
		public static string RADIOLOGY_DIR			 = FolderManager.get().getLocalXRayDirectory();
        public static string OTHER_DIR				 = FolderManager.get().getLocalMediaDirectory();
        public static string LABS_DIR                = FolderManager.get().getLocalLabsDirectory();
        public static string STARRED_SOUNDS_DIR      = FolderManager.get().getLocalStarredVocalSoundsDirectory();

        public static string DEFAULT_RADIOLOGY_DIR	 = FolderManager.get().getZalrevelSuppliedXRayDirectory();
        public static string DEFAULT_OTHER_DIR		 = FolderManager.get().getZalrevelSuppliedMediaDirectory();
        /// <summary>
        /// Unlike the other defaults, this one has no supplied folder and stays null here.
        /// </summary>
        public static string DEFAULT_LABS_DIR        = null;
        public static string DEFAULT_VOCAL_SOUNDS_DIR= FolderManager.get().getZalrevelSuppliedVocalSoundsDirectory();

		public static string RADIOLOGY_LAST_DIR		= string.Empty;
        public static string OTHER_LAST_DIR			= string.Empty;
        public static string LABS_LAST_DIR          = string.Empty;
        public static string VOCAL_SOUNDS_LAST_DIR    = string.Empty;

        /// <summary>
        /// Relative folder names with trailing backslashes, so file names can be appended without
        /// adding a separator.
        /// </summary>
        public static string SCENARIO_DIR	 		 = "scenarios\\";
		public static string TRENDS_DIR	 			 = "trends\\";
		public static string REMOTE_DIR				 = "inits\\";

		public static string SCENARIO_PERSONALIA_FILE = "ScenarioPatient.xml";
		public static string PATIENT_IMAGE_FILE       = "PatientImage";

		/// <summary>
		/// Empty until assigned elsewhere.
		/// </summary>
		public static string MENU_FILE_ABC_FULLPATH 	= string.Empty;
		public static string MENU_FILE_MISC_FULLPATH	= string.Empty;
		public static string MENU_FILE_MEDIC_FULLPATH	= string.Empty;
		
		public static string MENU_FILE_ABC_DEFAULT_FULLPATH		= string.Empty;
		public static string MENU_FILE_MISC_DEFAULT_FULLPATH	= string.Empty;
		public static string MENU_FILE_MEDIC_DEFAULT_FULLPATH	= string.Empty;

		/// <summary>
		/// ToString on a string yields the same text, so each handler folder starts equal to its
		/// constant name but can be reassigned later.
		/// </summary>
		public static string DRUG_HANDLERS_DIR		 = DRUG_HANDLERS_DIR_NAME.ToString();
		public static string AIRWAY_HANDLERS_DIR	 = AIRWAY_HANDLERS_DIR_NAME.ToString();
        public static string VOCAL_SOUND_HANDLERS_DIR= VOCAL_SOUND_HANDLERS_DIR_NAME.ToString();
        public static string GENERIC_HANDLERS_DIR   = GENERIC_HANDLERS_DIR_NAME.ToString();
		public static string SOUNDS_DIR				 = "";
		public static string SOUNDS_DIR_TEMP		 = "current_edit\\";

		/// <summary>
		/// Active handler extensions start with the .dhb, .ahb, .vhb and .hnb values; the
		/// HANDLER_EXTENSION_* entries below repeat the per-type generic extensions as reassignable
		/// fields.
		/// </summary>
		public static string DRUG_HANDLER_EXTENSION	 = ".dhb";
		public static string AIRWAY_HANDLER_EXTENSION= ".ahb";
        public static string VOCAL_SOUND_HANDLER_EXTENSION = ".vhb";
        public static string GENERIC_HANDLER_EXTENSION = ".hnb";
        public static string HANDLER_EXTENSION_SIMMAN = ".hne";
        public static string HANDLER_EXTENSION_SIMBABY= ".hnb";
        public static string HANDLER_EXTENSION_SIMNEWB = ".hnt";
        public static string HANDLER_EXTENSION_ALS = ".hna";
        public static string HANDLER_EXTENSION_SIMJUNIOR = ".hnj";
        public static string HANDLER_EXTENSION_SIMMOM = ".hnm";

		public static string NEW_ABCHANDLER_NAME     = "New ABC Handler";
		public static string NEW_MISCHANDLER_NAME    = "New Miscellaneous Handler";
		public static string NEW_MEDHANDLER_NAME	 = "New Medication Handler";
        public static string NEW_GENERIC_HANDLER_NAME = "New Handler";

        /// <summary>
        /// Starts as the generic name; initParams later sets both this field and
        /// NEW_GENERIC_HANDLER_NAME to the translated newHandlerText.
        /// </summary>
        public static string NEW_HANDLER_NAME        = NEW_GENERIC_HANDLER_NAME;

		public static string HANDLER_TYPE_STRING     = "GEN";
		/// <summary>
		/// Can use MENU_FILE_MEDIC, which is declared further down, because a const is a
		/// compile-time value; with a static field, textual order would decide the value.
		/// </summary>
		public static string MENU_FILE				 = MENU_FILE_MEDIC; // Remember to change those below if this is changed!
        public static string HANDLER_EXTENSION       = HANDLER_EXTENSION_SIMBABY;

        #region old temp files' names for internal presentation only
        public const string MENU_FILE_ABC            = "abc.xml"; // These are tempFiles which are only used for
        public const string MENU_FILE_MISC           = "misc.xml";// internal presentation.
        public const string MENU_FILE_MEDIC          = "medic.xml";
        #endregion 
        
        /// <summary>
        /// Names relative to GetTempURL. clearScenarioSpecificData deletes each non-empty one
        /// except loadedMenuFile and then resets them to empty; loadedMenuFile is not touched
        /// there.
        /// </summary>
        public static string loadedMenuFile	  = "";
		public static string loadedMedicMenuFile = "";	// Saves data in the
		public static string loadedMiscMenuFile  = "";	// correct file-names
		public static string loadedABCMenuFile	 = "";	// in the TEMP-folder.
		public static string loadedRemoteIniFile = "";	// Presently not used, but needed if user can point out remote.ini-file.

        /// <summary>
        /// initParams fills the trend editor paths. loadedMediaTempFolder and loadedXRayFolder hold
        /// full paths, built lazily by the Get*Folder methods. loadedTempNumber holds the last
        /// number from GetTempNumber.
        /// </summary>
        public static string TrendEditorPath               = string.Empty;
        public static string TrendParamXmlPath             = string.Empty;
		public static string loadedPatientDescrFile        = string.Empty;
        public static string loadedPatientImageFile        = string.Empty;
		public static string loadedMediaTempFolder  	   = string.Empty;
		public static string loadedXRayFolder 			   = string.Empty;
		public static string loadedTempNumber			   = string.Empty;

		public static bool isPasting = false;

		/// <summary>
		/// A single placeholder entry used to build every AvailableNames list until initParams
		/// reads the real ones; Translate refers to the same array.
		/// </summary>
		public static string[] DefaultStrings   = {"No text"}; // This is nasty, I know. I just need it
		public static string[] Translate		= DefaultStrings;   // during init.

		/// <summary>
		/// Relative help paths; initParams swaps HELP_PATH for HELP_PATH_SIMMAN when
		/// RuntimeModeController.IsSimManMode is true.
		/// </summary>
		public static string HELP_PATH			 = "Scenario\\ScenEditHelp.chm";
		private static string HELP_PATH_SIMMAN = "Scenario\\SimMan\\ScenEditHelp.chm";
		public static string HELP_PATH_MENU		 = "EditMenu\\EditMenuHelp.chm";

		public static string HANDLER_HELP_FILE	 = "Handler Editor Help.swf";
		public static string SCENARIO_HELP_FILE	 = "Scenario Editor Help.swf";

		public static string HANDLER_HELP_TITLE  = "Help - Handler Editor";
		public static string SCENARIO_HELP_TITLE = "Help - Scenario Editor";

		/// <summary>
		/// Managers taken from the generated resource classes. initParams assigns all four again
		/// and then replaces imageResource, myResource and translateResource with managers built by
		/// base name; imageResource2 keeps the generated one.
		/// </summary>
		private static ResourceManager imageResource   = MyTreeViewImages2.ResourceManager;
		private static ResourceManager imageResource2  = images.ResourceManager;
		private static ResourceManager translateResource = translate.ResourceManager;
		private static ResourceManager myResource = myResources.ResourceManager;

		/// <summary>
		/// Placeholder lists with no resource manager. initParams replaces each one whose section
		/// header appears in the parameter file; the others keep the placeholder.
		/// </summary>
		public static AvailableNames Rhythm 		  = new AvailableNames(DefaultStrings, null);
		public static AvailableNames QRSType 		  = new AvailableNames(DefaultStrings, null);
		public static AvailableNames Complex 		  = new AvailableNames(DefaultStrings, null);
		public static AvailableNames PatTyp 		  = new AvailableNames(DefaultStrings, null);

		public static AvailableNames DefaultMisc	  = new AvailableNames(DefaultStrings, null);
		public static AvailableNames DefaultMedication= new AvailableNames(DefaultStrings, null);
		public static AvailableNames DefaultABC		  = new AvailableNames(DefaultStrings, null);
		public static AvailableNames Sounds			  = new AvailableNames(DefaultStrings, null);
		
		public static string	 ENCODING_STR  		  = "cp1252";
		public static Encoding   ENCODING = Encoding.UTF8;
		public static bool		 GO_DIRECT_TO_NEW_USER_CONVENTION = false;

        /// <summary>
        /// Starts as NaN, so comparisons with it are false and arithmetic with it yields NaN until
        /// a weight is assigned; test it with double.IsNaN.
        /// </summary>
        public static double PATIENT_WEIGHT_KG = double.NaN;
        
		/// <summary>
		/// setCodeBase fills CodeBase during initParams, and the value ends with a directory
		/// separator; UserBase and UserDataFolder are not set in this class.
		/// </summary>
		public static string CodeBase			= "";
		public static string UserBase			= "";
		public static string UserDataFolder		= "";
        /// <summary>
        /// Begins with a backslash so it can be appended to a folder path without adding a
        /// separator.
        /// </summary>
        public static string monitorSetupTempFile = "\\tmpLayout43742848237.txt";

        public static Font defaultFont = new Font("tahoma", 9, FontStyle.Regular);

		#endregion
		#region Main app
		/// <summary>
		/// Throws instead of returning null, so callers can use the result without a null check
		/// once setMainApp has run.
		/// </summary>
		public static ScenEdit getMainApp()
		{
			if (mainApp != null)
				return mainApp;
			throw new Exception("The Main App hasn't been set yet. Illegal use of this function!");
		}

		/// <summary>
		/// Strict form: any call after the editor is set throws.
		/// </summary>
		public static void setMainApp(ScenEdit _mainApp)
		{
			setMainApp(_mainApp, false);
		}

		/// <summary>
		/// Only the first non-null call stores the editor; later calls keep the first one and
		/// either throw or, when silentMode is true, return without change. Passing null first
		/// leaves the field null, so a later call can still set it.
		/// </summary>
		public static void setMainApp(ScenEdit _mainApp, bool silentMode)
		{
			if (mainApp == null)
			{
				mainApp = _mainApp;
				return;
			}
			if (!silentMode)
				throw new Exception("The Main App has already been set. Illegal use of this function!");
		}
		#endregion
		#region Logging methods
		/// <summary>
		/// Full path of the open log; set on the first log call and cleared by closeLog.
		/// </summary>
		public static string LogFilename { get; private set; }
		private static StreamWriter file       = null;
		private static bool fileOpened = false;

		/// <summary>
		/// The file is created on first use in the temp folder. Its name is built from the current
		/// year, month, day, hour and minute without zero padding, so two openings in the same
		/// minute give the same name, and File.CreateText overwrites the earlier file. The prefix
		/// is log_ or logh_, chosen by RuntimeModeController.IsScenarioMode. Each message is
		/// followed by an empty line and flushed at once. Any failure is written to the console and
		/// otherwise ignored.
		/// </summary>
		public static void log(string message) 
		{
			try 
			{
				if (fileOpened == false) 
				{
					if (RuntimeModeController.IsScenarioMode())
						LogFilename = GetTempURL() + "log_"  + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + ".txt";
					else
						LogFilename = GetTempURL() + "logh_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + ".txt";
					file = File.CreateText(LogFilename);
					// Set only after the file is created, so a failed creation is tried again on
					// the next call.
					fileOpened = true;
				}
				file.WriteLine(message);
				file.WriteLine("");
				file.Flush();
			} 
			catch (Exception e) 
			{
				Console.WriteLine("Log file has closed unexpectedly. Exception trace: " + e.ToString());
			}
		}
		/// <summary>
		/// Resets the state so the next log call creates a new file. The writer field keeps the
		/// closed instance, and exceptions from Close are ignored.
		/// </summary>
		public static void closeLog() 
		{
			fileOpened  = false;
			LogFilename = "";
			try 
			{
				if(file != null) 
					file.Close();
			} 
			catch (Exception ex) 
			{
				ex.ToString();
				// Might already be closed.
			}
		}

		/// <summary>
		/// Prints only when pri is at most DEBUG_PRIORITY_LEVEL, which is 3; initParams uses
		/// priority 2, so its messages are printed.
		/// </summary>
		public static void dbPriOut(string s, int pri) 
		{
			if (pri <= DEBUG_PRIORITY_LEVEL) 
			{
				Console.WriteLine(s);
			}
		}
		#endregion

		#region initParams

		/// <summary>
		/// Reads the code stored as stringarrays and assigns values to
		/// the fields needed to describe the use of radiology and ECG-codes
		/// to the scenario editor.
        /// 
        /// Loads in several initializing files mainly from \\inits\\.
		/// </summary>
		public static void initParams()
		{
			// Repeats the assignments made by the static initializers; three of these managers are
			// replaced again further down.
			imageResource 			= MyTreeViewImages2.ResourceManager;
            imageResource2          = images.ResourceManager;
			translateResource 		= translate.ResourceManager;
			myResource				= myResources.ResourceManager;

            // When the local X-ray folder is missing, all three media folders fall back to
            // relative paths, even if the other two exist. GetFullPath then resolves them against
            // the current directory.
            if ((!Directory.Exists(RADIOLOGY_DIR)))
            {
                RADIOLOGY_DIR     = "..\\SimPlayClientBuild\\ri\\userdata_common\\X-ray\\";
                OTHER_DIR         = "..\\SimPlayClientBuild\\ri\\userdata_common\\Media\\";
                LABS_DIR          = "..\\SimPlayClientBuild\\ri\\userdata_common\\Labs\\";
            }
            RADIOLOGY_DIR            = Path.GetFullPath(RADIOLOGY_DIR);
            OTHER_DIR                = Path.GetFullPath(OTHER_DIR);
            LABS_DIR                 = Path.GetFullPath(LABS_DIR);

            if (RuntimeModeController.IsSimManMode())
                HELP_PATH = Params.HELP_PATH_SIMMAN;


			// CodeBase must be set before the parameter file path is built further down.
			setCodeBase();

            // Tries up to four locations for the trend parameter file. The last candidate is kept
            // even if it does not exist, so users of TrendParamXmlPath cannot assume the file is
            // present.
            TrendParamXmlPath = Path.GetFullPath("../TrendEditor/TrendParamSimMan.xml");
            if (!File.Exists(TrendParamXmlPath))
            {
                TrendParamXmlPath = Path.GetFullPath(Path.GetDirectoryName(Application.StartupPath) + "../TrendEditor/TrendParamSimMan.xml");
                if (!File.Exists(TrendParamXmlPath))
                {
                    TrendParamXmlPath = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath) + "../TrendEditor/TrendParamSimMan.xml");
                    if (!File.Exists(TrendParamXmlPath))
                    {
                        TrendParamXmlPath = Path.GetFullPath("..\\SimPlayClientBuild/AuxiliaryTools/TrendEditor/TrendParamSimMan.xml");
                    }
                }
            }

            // Same pattern with two candidates; the second one is kept whether or not it exists.
            TrendEditorPath = Path.GetFullPath("../TrendEditor/TrendEditor.exe");
            if (!File.Exists(TrendEditorPath))
            {
                TrendEditorPath = Path.GetFullPath("..\\SimPlayClientBuild/AuxiliaryTools/TrendEditor/TrendEditor.exe");
            }

            if (RuntimeModeController.IsSimManMode())
                HOST_EXECUTABLE_FILENAME = "Hs3kHost.exe";
            else
                HOST_EXECUTABLE_FILENAME = "BabyHost.exe";


			// The resources below may not be initialized
			//in the static initializer... but they may here.
			imageResource 			 = new ResourceManager("SimMan.midero_common_scenario_files.myTreeViewImages2", Assembly.GetExecutingAssembly());
			// These managers load the embedded resources of this assembly by base name. Every
			// later lookup uses them, including resTranslate just below.
			myResource				 = new ResourceManager("SimMan.midero_common_scenario_files.myResources", Assembly.GetExecutingAssembly());
			translateResource 		 = new ResourceManager("SimMan.midero_common_scenario_files.translate", Assembly.GetExecutingAssembly());
			
			// resTranslate reads translateResource and myResource, so this line has to come after
			// their assignment.
			NEW_HANDLER_NAME 		= NEW_GENERIC_HANDLER_NAME = resTranslate("newHandlerText");

			dbPriOut("Additional resources initialized.", 2);

			 // Read and set values from the parameter file.
			string filename = CodeBase + PARAMETER_URL;
			StreamReader sr = null;
			
			// Opening failures become IOExceptions with translated text, and a missing folder gets
			// its own message. FileNotFoundException derives from IOException and so gets the
			// general message. Exceptions outside IOException, such as
			// UnauthorizedAccessException, pass through unchanged.
			try {
				dbPriOut("looking for file " + filename, 2);
				sr = new StreamReader(File.OpenRead(filename));
				dbPriOut("   File found.", 2);
			}
			catch (DirectoryNotFoundException e)
			{
				e.ToString();
				// If path doesn't exist
				dbPriOut("   Path invalid",2);
				throw new IOException( resTranslate("InvalidFilePathText"));
			}
			catch (IOException e) 
			{
				e.ToString();
				// Catch other mischiefs
				throw new IOException( resTranslate("UnableOpenFileText"));
			}
			

			string read = "";
			try {
				// A line starting with a known header is followed by a count line and that many
				// entries, which readArray consumes before the loop reads on; other lines are
				// skipped. StartsWith matches prefixes, so a header written as DefaultMedication
				// also matches DefaultMedic. The Patient test stands outside the else-if chain,
				// but a Patient line matches none of the other headers, so only one branch runs.
				while ((read = sr.ReadLine()) != null) 
				{
					if (read.StartsWith("Patient"))		
						PatTyp = new AvailableNames(readArray(sr, filename), translateResource);

					if (read.StartsWith("Rhythm"))			
						Rhythm = new AvailableNames(readArray(sr, filename), translateResource);

					else if (read.StartsWith("QRSType"))	
						QRSType = new AvailableNames(readArray(sr, filename), translateResource);
 
					else if (read.StartsWith("Complex"))		
						Complex = new AvailableNames(readArray(sr, filename), translateResource);

					else if (read.StartsWith("DefaultABC"))	
						DefaultABC = new AvailableNames(readArray(sr, filename), translateResource);

					else if (read.StartsWith("DefaultMisc"))	
						DefaultMisc = new AvailableNames(readArray(sr, filename), translateResource);

					else if (read.StartsWith("DefaultMedic"))	
						DefaultMedication = new AvailableNames(readArray(sr, filename), translateResource);

					else if (read.StartsWith("Sounds"))		
						Sounds = new AvailableNames(readArray(sr, filename), translateResource);
				}
			}
			catch (Exception e) 
			{
				// Any parse failure, including the corrupt-file IOException from readArray, is
				// rethrown as a new IOException that carries only the message; the finally block
				// still closes the reader.
				e.ToString();
				throw new IOException(e.Message);
			}
			finally 
			{
				if (sr != null)
					sr.Close();
			}
		}

        /// <summary>
        /// Reads a line count followed by that many lines, and returns the lines
        /// with their surrounding quote marks removed.
        /// </summary>
        /// <param name="sr">The reader positioned at the count line.</param>
        /// <param name="fullpath">The path of the file, used in the error message.</param>
        /// <returns>The lines read.</returns>
        private static string[] readArray(StreamReader sr, string fullpath)
        {
            try
            { // Throws format-exception 
                // A missing count line causes a null reference and a non-numeric one a
                // FormatException. A file that ends before the counted lines makes ReadLine return
                // null, which then fails on StartsWith. The catch below turns all of these into
                // the corrupt-file IOException. A zero or negative count yields an empty array.
                int arrayLength = int.Parse(sr.ReadLine().Trim());

                // Get the codes described in following lines.
                System.Collections.ArrayList list = new System.Collections.ArrayList();

                for (int i = 0; i < arrayLength; i++)
                {
                    string nextLine = sr.ReadLine();
                    const char QUOTE = '"';
                    // TrimStart and TrimEnd strip every repeated quote at each end and keep quotes
                    // inside the text. For example, "Sinus" becomes Sinus, and a line of three
                    // quotes becomes empty. Lines without quotes are kept as read, including
                    // surrounding spaces.
                    if (nextLine.StartsWith("\"")) nextLine = nextLine.TrimStart(QUOTE);
                    if (nextLine.EndsWith("\"")) nextLine = nextLine.TrimEnd(QUOTE);
                    list.Add(nextLine);
                }
                
                string[] retVal = new string[list.Count];
                for(int i = 0; i < list.Count; i++)
                    retVal[i] = (string)list[i];
                return retVal;
            }
            catch (Exception e) 
            {
                e.ToString();
                throw new System.IO.IOException("Corrupt file : " + fullpath);
            }
        }

		/// <summary>
		/// Sets CodeBase to the directory of the executing assembly,
		/// ending with a directory separator.
		/// </summary>
		private static void setCodeBase() 
		{
			string path = "";

            path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);

			// Strips a file-URI scheme prefix from the folder name, with one check for each
			// separator form the prefix may take. For example, file:\C:\app loses six characters
			// and becomes C:\app, and then gets a trailing separator.
			if (path.StartsWith("file:\\")) 
				path = path.Substring(6);
			else if (path.StartsWith("file://")) 
				path = path.Substring(7);
			else if (path.StartsWith("file:/")) 
				path = path.Substring(5);
			path.Replace('\\', Path.DirectorySeparatorChar);
			path.Replace('/', Path.DirectorySeparatorChar);
			// The trailing separator lets relative paths such as PARAMETER_URL be appended
			// directly.
			path = path + Path.DirectorySeparatorChar;
			CodeBase = path;
		}
		#endregion

		#region Resource helper methods
        /// <summary>
        /// Retrieves the image with the given name.
        /// Will look in both MyTreeViewImages2 and Images.
        /// </summary>
        public static object resImages(string name)
        {
            // Falls back to the second manager only when the first returns null; the result is
            // null when neither has the name.
            object res = imageResource.GetObject(name);
            if (res == null)
                res = imageResource2.GetObject(name);
            return res;
        }

		/// <summary>
        /// Loads the language chosen by the user.
		/// </summary>
		/// <returns>The selected string.</returns>
		public static string resTranslate(string name)
		{
			// Lookup order: translateResource ignoring case, then myResource if the result was
			// null or empty, then the shared translator, and finally the key itself, so the result
			// is never null. An empty string from myResource is accepted as found. Literal
			// backslash-n and backslash-t sequences become a newline and a tab, so Line1\nLine2
			// comes back as two lines.
			translateResource.IgnoreCase = true;
			string temp = translateResource.GetString(name);
			if ((temp == null) || (temp.Equals(""))) 
			{
				myResource.IgnoreCase = true;
				string temp2 = myResource.GetString(name);
			
				if (temp2 != null)
					temp = temp2;
				else { 
					temp = SapsCommonResources.Translator.gettextTranslate(name, false);
					if (temp == null) temp = name;
				}
			}
			return temp.Replace("\\n", Environment.NewLine).Replace("\\t", "\t");
		}

		/// <summary>
		/// Indifferent for localization.
		/// </summary>
		public static string resNoTranslate(string name)
		{
			// Looks only in myResource with the invariant culture, so the neutral text is returned
			// whatever the UI culture. Unknown names come back unchanged, with the same escape
			// handling as resTranslate.
			string retVal = 
				myResource.GetString(name, CultureInfo.InvariantCulture);
			if (retVal == null) retVal = name;
			return retVal.Replace("\\n", Environment.NewLine).Replace("\\t", "\t");
			
		}
		#endregion

		#region Methods for interfacing with the undo-method of the editor
			/// <summary>
			/// Copies the element's name, attributes, code and identification. Any null becomes a
			/// single space, so this overload never leaves null in the undo fields.
			/// </summary>
			public static void saveStateForUndo(ScenarioElement se) 
			{
			LAST_DIALOG_SHOWN_TYPE 		= se.Name;
			LAST_DIALOG_SHOWN_ATTRIBUTES= se.getAttributes();
			LAST_DIALOG_SHOWN_CODE	 	= se.getAssociatedCode();
			LAST_DIALOG_SHOWN_ID 		= se.getIdentification();

			if(LAST_DIALOG_SHOWN_ATTRIBUTES == null) LAST_DIALOG_SHOWN_ATTRIBUTES = " ";
			if(LAST_DIALOG_SHOWN_CODE == null)       LAST_DIALOG_SHOWN_CODE        = " ";
			if(LAST_DIALOG_SHOWN_ID == null)         LAST_DIALOG_SHOWN_ID          = " ";
			if(LAST_DIALOG_SHOWN_TYPE == null)       LAST_DIALOG_SHOWN_TYPE        = " ";
			}
			
			/// <summary>
			/// Copies the canvas output values as they are, without replacing nulls, so the undo
			/// fields can hold null after this overload.
			/// </summary>
			public static void saveStateForUndo(MyCanvas mc) 
			{
				LAST_DIALOG_SHOWN_ATTRIBUTES 	= mc.OutputAttr;
				LAST_DIALOG_SHOWN_ID 			= mc.OutputText;
				LAST_DIALOG_SHOWN_CODE 			= mc.OutputCode;
				LAST_DIALOG_SHOWN_TYPE 			= mc.OutputType;
			}
		#endregion

		#region Temp folder related methods
			/// <summary>
			/// Builds the path under the user's local application data folder and creates it if
			/// missing on every call, so callers can write into it at once; the result ends with a
			/// backslash.
			/// </summary>
			public static string GetTempURL() 
			{
                string tempURL = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + TEMP_URL;				

				if (!Directory.Exists(tempURL)) {
					Directory.CreateDirectory(tempURL);
				}
				return tempURL;
			}
			/// <summary>
			/// Names the folder once per scenario using a new GetTempNumber value, and recreates it
			/// if it was deleted; the name stays until clearScenarioSpecificData empties it. Each
			/// GetTempNumber call overwrites loadedTempNumber, so the media and X-ray folders can
			/// carry different numbers.
			/// </summary>
			public static string GetTempMediaFolder() 
			{
				if(loadedMediaTempFolder.Equals(string.Empty)) 
				{
					loadedMediaTempFolder = GetTempURL() + "MediaFiles" + GetTempNumber() + Path.DirectorySeparatorChar;
				}

				if (!Directory.Exists(loadedMediaTempFolder)) 
				{
					Directory.CreateDirectory(loadedMediaTempFolder);
				}
				
			
				return loadedMediaTempFolder;
			
			}
			/// <summary>
			/// Same lazy naming and creation as GetTempMediaFolder, with an XRays prefix.
			/// </summary>
			public static string GetTempXRayFolder() 
			{
				if(loadedXRayFolder.Equals(string.Empty)) 
				{
					loadedXRayFolder = GetTempURL() + "XRays" + GetTempNumber() + Path.DirectorySeparatorChar;
				}
				
				if (!Directory.Exists(loadedXRayFolder)) 
				{
					Directory.CreateDirectory(loadedXRayFolder);
				}

				return loadedXRayFolder;
			}

		/// <summary>
		/// A TimeSpan built from UtcNow ticks gives milliseconds counted from year one in UTC. For
		/// example, 638,000,000,000,000,000 ticks become 63,800,000,000,000 ms. Two calls within
		/// the same millisecond return the same number.
		/// </summary>
		public static string GetTempNumber() {
			// Makes a new number from the current time, stores it
			// and returns it.

			TimeSpan t = new TimeSpan(DateTime.UtcNow.Ticks);
			long ms = (long) t.TotalMilliseconds;
			loadedTempNumber = "" + ms;
			return loadedTempNumber;
		}

		/// <summary>
		/// Deletes the current scenario's temp folders and files, then forgets their names and the
		/// tracked external files. The deletions run in order, and the first exception skips the
		/// rest and is only printed at priority 2. The names are reset afterwards in either case.
		/// Unified.SCENARIO_INFO_FILE_PATH is deleted here but not reset.
		/// </summary>
		public static void clearScenarioSpecificData() 
		{
			loadedTempNumber = ""; // Will be set to a new number on loading

			try {
				if (!loadedMediaTempFolder.Equals(string.Empty)) Directory.Delete(loadedMediaTempFolder, true);
				if (!loadedXRayFolder.Equals(string.Empty)) Directory.Delete(loadedXRayFolder, true);
				if (!loadedMiscMenuFile.Equals(string.Empty)) File.Delete(GetTempURL() + loadedMiscMenuFile);
				if (!loadedMedicMenuFile.Equals(string.Empty)) File.Delete(GetTempURL() + loadedMedicMenuFile);
				if (!loadedABCMenuFile.Equals(string.Empty)) File.Delete(GetTempURL() + loadedABCMenuFile);
				if (!loadedRemoteIniFile.Equals(string.Empty)) File.Delete(GetTempURL() + loadedRemoteIniFile);
				if (!loadedPatientDescrFile.Equals(string.Empty)) File.Delete(GetTempURL() + loadedPatientDescrFile);
                if (!loadedPatientImageFile.Equals(string.Empty)) File.Delete(GetTempURL() + loadedPatientImageFile);
                if (!Unified.SCENARIO_INFO_FILE_PATH.Equals(string.Empty)) File.Delete(Unified.SCENARIO_INFO_FILE_PATH);
				dbPriOut("Removed temporary files. ", 2);
			}
			catch (Exception e2) 
			{
				dbPriOut("Couldn't remove temporary files completely. " + e2.Message, 2);
			}

			loadedMediaTempFolder  = string.Empty;
            loadedPatientImageFile = string.Empty;
			loadedABCMenuFile	   = string.Empty;
			loadedMedicMenuFile    = string.Empty;
			loadedMiscMenuFile     = string.Empty;
			loadedRemoteIniFile    = string.Empty;
			loadedPatientDescrFile = string.Empty;
			loadedXRayFolder = string.Empty;

			// Also empties the tables of used X-ray and media files held by the
			// ExternalFileManager singleton.
			ExternalFileManager.get().UsedXRayFileTable.Clear();
			ExternalFileManager.get().UsedMediaFileTable.Clear();
		}
		#endregion
        
        #region String checking methods

		/// <summary>
		/// Round-trips the text through ASCII. Characters outside 0 to 127 are encoded as question
		/// marks, so the decoded text differs and the result is false. An empty string returns
		/// true, a string that already contains question marks still passes, and null makes
		/// GetBytes throw.
		/// </summary>
		public static bool isAscii(string testString) 
		{
			Encoding ascii = Encoding.ASCII;

			byte[] asciiBytes = ascii.GetBytes(testString);
			char[] asciiChars = new char[ascii.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
			ascii.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);
			string asciiString = new string(asciiChars);

			return asciiString.Equals(testString);
		}
        #endregion
	}
}
