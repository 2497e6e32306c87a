/*
 * Gathers the shared literal values and well-known folder paths used across the logger and its
 * log-collection code. The static readonly paths are resolved once, when the class is first used,
 * from the current user's and machine's environment, so later changes to those settings are not
 * picked up. Logger uses the caller-name, CloudEvent and log-property constants, and LoggerFactory
 * uses the entry template. EncryptionStream uses the key file name and the IV header sizes, which
 * must stay consistent with each other for written log files to be read back.
 */
using System;
using System.Text;
using System.IO;

namespace Telravio.Common.Logger
{
    public static class Constants
    {
        /// <summary>
        /// A const declared further down can be used here because its value is fixed at compile
        /// time, not during type initialisation.
        /// </summary>
        public static readonly string DEFAULT_OUTPUT_FOR_COLLECTED_LOGS = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), DEFAULT_COLLECTED_LOGS_DIR_NAME);
        /// <summary>
        /// Both folders are fixed subfolder names under Path.GetTempPath, so every run that
        /// resolves the same temp path gets the same two folders.
        /// </summary>
        public static readonly string TEMP_DIRECTORY_FOR_GATHERING_LOGS = Path.Combine(Path.GetTempPath(), "TelravioTemporaryLogFolder");
        public static readonly string TEMP_DIRECTORY_FOR_LOG_COLLECTOR = Path.Combine(Path.GetTempPath(), "TelravioTemporaryLogCollector");
        public static readonly string APP_DATA_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        public static readonly string COMMON_APP_DATA_PATH = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        /// <summary>
        /// This value is read from the environment variable rather than through GetFolderPath, so
        /// it is null when that variable is not set.
        /// </summary>
        public static readonly string LOCAL_APP_DATA_PATH = Environment.GetEnvironmentVariable("LocalAppData");
        /// <summary>
        /// Resolves the 32-bit program files folder rather than the native one.
        /// </summary>
        public static readonly string PROGRAM_FILES_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
        /// <summary>
        /// ExpandEnvironmentVariables leaves unknown variables untouched, so if the variable is
        /// undefined this field holds the literal %systemroot% text instead of a path.
        /// </summary>
        public static readonly string SYSTEM_ROOT_PATH = Environment.ExpandEnvironmentVariables("%systemroot%");
        /// <summary>
        /// ASCII is enough because the header line is Base64 text plus a newline. EncryptionStream
        /// uses this one encoding both to build and to parse that line, so both sides change
        /// together.
        /// </summary>
        public static readonly Encoding IV_HEADER_ENCODING = Encoding.ASCII;

        /// <summary>
        /// Folder and product name segments that are combined with the root paths above as literal
        /// path parts, so their spelling must match the names on disk. One of them is part of
        /// EncryptionStream's key path.
        /// </summary>
        public const string ZALREVEL_SIMULATION = "Zalrevel Simulation";
        public const string LOGS = "Logs";
        public const string CLIENT_LOGS = "ClientLogs";
        public const string ZALREVEL_NETWORK_CONFIGURATION = "Zalrevel Network Configuration";
        public const string SIM_SW = "SimSW";
        public const string ZALREVEL_SIMULATION_SETUP_ASSISTANT = "Zalrevel Simulation Setup Assistant";
        public const string SIM_STORE_2020 = "SimStore2020";
        public const string ZALREVEL_SCENARIO_CLOUD = "ZalrevelScenarioCloud";
        public const string WRN_500 = "WRN500";
        public const string ZALREVEL_MANIKIN_UPDATE = "zalrevel manikin update";
        public const string SIM_3G_CONFIG_TOOL = "SimMan 3G Configuration Tool";
        public const string SIM_3G = "3G";
        public const string ZALREVEL_MEDICAL = "Zalrevel Medical";
        public const string TELRAVIO = "TELRAVIO";
        public const string SIM_VENTURES = "SimVentures";
        public const string SIM_VIEWER = "SimViewer";
        public const string B_LINE_MEDICAL = "B-Line Medical";
        public const string METEOR_ZALREVEL_TELRAVIO_UI_PLUGIN = "Meteor.Zalrevel.Telravio.UiPlugin";
        public const string ING_MAR_MEDICAL = "IngMar Medical";
        public const string ASL_CONNECTOR = "ASLConnector";
        public const string CPR = "BLEQcpr";
        public const string SYS_NATIVE = "Sysnative";
        public const string CONFIG = "Config";
        public const string WIN_EVENT = "winevnt";
        public const string EVENT_LOGS = "EventLogs";
        public const string MICROSOFT = "Microsoft";
        public const string WINDOWS = "Windows";
        public const string WER = "WER";
        public const string WIN_ERRORS = "WinErrors";
        public const string ERRORS = "Errors";
        public const string TEMP = "Temp";
        public const string DEPLOYMENT_LOGS = "DeploymentLogs";
        public const string SMALL_DUMP = "Smalldump";
        public const string TRACING = "Tracing";

        /// <summary>
        /// This is the name of an environment variable, not a path, so it has to be expanded before
        /// it can be used as a folder.
        /// </summary>
        public const string WIN_DIR = "windir";

        // Directory and File Filters
        public const string SIM_VIEWER_FILTER = "*SimViewer_*";
        /// <summary>
        /// Search patterns in file-system wildcard style, where * matches any run of characters and
        /// ? matches one character. An entry without a wildcard matches exactly one file name.
        /// </summary>
        public const string CONNECTIFY_UNICODE_FILE_FILTER = "ConnectifyUnicodeInstall.txt";
        public const string CPR_LOG_FILTER = "*BLEQcprLog_*";
        public const string MICOSOFT_WINDOWS_FILTER = "*Microsoft-Windows-*";
        public const string INSTALL_TXT_FILTER = "*Install.txt";
        public const string VC_FILTER = "*VC_*";
        public const string WILD_CARD_FILTER = "*";
        public const string SINGLE_CHAR_FILTER = "?";

        //Log Collector file prefixes
        public const string SIM_3G_CLIENT_PREFIX = "3GClient_";
        /// <summary>
        /// Prefixes that mark where a collected file came from. Some prefixes begin with shorter
        /// ones, for example CLIENT_ASL_PREFIX starts with CLIENT_PREFIX and WER_DUMP_PREFIX starts
        /// with WER_PREFIX, so any prefix test must check the longer form first to tell them apart.
        /// </summary>
        public const string MANIKIN_UPDATE_PREFIX = "ManikinUpdate_";
        public const string SIM_3G_UPDATE_PREFIX = "3GUpdate_";
        public const string CLIENT_PREFIX = "Client_";
        public const string SIM_VIEWER_PREFIX = "SV_";
        public const string SC_PREFIX = "SC_";
        public const string CLIENT_ASL_PREFIX = "Client_ASL5000_";
        public const string CONNECTIFY_PREFIX = "Connectify_";
        public const string EVENTS_PREFIX = "EVENTS_";
        public const string EVENTS_E_PREFIX = "EVENTS_E_";
        public const string WER_PREFIX = "WER_";
        public const string WER2_PREFIX = "WER2_";
        public const string WER_DUMP_PREFIX = "WER_Dump_";
        public const string INSTALLATION_PREFIX = "Installation_";
        public const string SERVER_PREFIX = "Server_";
        public const string SMALL_DUMP_PREFIX = "SmallDump_";
        public const string TRACING_PREFIX = "TRACING_";
        public const string LOG_COLLECTOR_PREFIX = "LogCollector_";
        /// <summary>
        /// Despite the PREFIX suffix, this value is a full file name with an extension, while the
        /// OS and system values below are bare name stems.
        /// </summary>
        public const string PROCESS_INFO_FILE_NAME_PREFIX = "TELRAVIO_process_info.txt";
        public const string PROCESS_INFO_EVENT_TYPE = "PROCESS.INFO";
        public const string OS_INFO_FILE_NAME_PREFIX = "WMI_os";
        public const string SYSTEM_INFO_FILE_NAME_PREFIX = "WMI_system";
        public const string SYSTEM_INFO_EVENT_TYPE = "SYSTEM.INFO";
        public const string OS_INFO_EVENT_TYPE = "OS.INFO";
        public const string MDT_LOG_FILE_NAME = "BDD.log";
        public const string MS_INFO_FILE_NAME = "msinfo.nfo";
        public const string APPLICATION_EVENT_FILE_NAME = "Application.evtx";

        public const string DEFAULT_COLLECTED_LOGS_DIR_NAME = "Zalrevel Report Zipped";
        /// <summary>
        /// 10000 ms is ten seconds.
        /// </summary>
        public const int DEFAULT_PROCESS_WAIT_TIME_IN_MS = 10000;
        public const int ASYNC_LOG_COLLECTOR_TIMEOUT = 180000;

        /// <summary>
        /// Converted to bytes through GET_BYTES_FROM_MB: 2 becomes 2 * 1024 * 1024 = 2,097,152
        /// bytes.
        /// </summary>
        public const long DEFAULT_MAX_FILE_SIZE_IN_MBS = 2;

        // WMI queries
        public const string WMI_OS_INFO_QUERY = "SELECT * FROM Win32_OperatingSystem";
        /// <summary>
        /// Selects only the two columns whose names match PROCESS_ID and EXECUTABLE_PATH below,
        /// whereas the OS and system queries select every column.
        /// </summary>
        public const string WMI_PROCESS_INFO_QUERY = "SELECT ExecutablePath, ProcessID FROM Win32_Process";
        public const string WMI_SYSTEM_INFO_QUERY = "SELECT * FROM Win32_ComputerSystem";

        public const string SERILOG_DATE_FORMAT = "yyyyMMdd";
        /// <summary>
        /// Compared against the compiler-supplied CallerMemberName in Logger.ResolveMethodName.
        /// Instance constructors report .ctor, static constructors report .cctor and finalizers
        /// report Finalize, and none of these names the class.
        /// </summary>
        public const string CONSTRUCTOR = ".ctor";
        public const string STATIC_CONSTRUCTOR = ".cctor";
        public const string DESTRUCTOR = "Finalize";

        // OS_INFO FIELDS
        public const string COUNTRY_CODE = "CountryCode";
        /// <summary>
        /// Property names as they appear on the Win32_OperatingSystem class queried above.
        /// </summary>
        public const string DATA_EXECUTION_PREVENTION_AVAILABLE = "DataExecutionPrevention_Available";
        public const string DATA_EXECUTION_PREVENTION_32_BIT_APPLICATIONS = "DataExecutionPrevention_32BitApplications";
        public const string DATA_EXECUTION_PREVENTION_DRIVERS = "DataExecutionPrevention_Drivers";
        public const string DATA_EXECUTION_PREVENTION_SUPPORT_POLICY = "DataExecutionPrevention_SupportPolicy";
        public const string DISTRIBUTED = "Distributed";
        public const string ENCRYPTION_LEVEL = "EncryptionLevel";
        public const string FREE_PHYSICAL_MEMORY = "FreePhysicalMemory";
        public const string FREE_SPACE_IN_PAGING_FILES = "FreeSpaceInPagingFiles";
        public const string FREE_VIRTUAL_MEMORY = "FreeVirtualMemory";
        public const string INSTALL_DATE = "InstallDate";
        public const string LOCAL_DATE_TIME = "LocalDateTime";
        public const string TOTAL_SWAP_SPACE_SIZE = "TotalSwapSpaceSize";
        public const string TOTAL_VIRTUAL_MEMORY_SIZE = "TotalVirtualMemorySize";
        public const string TOTAL_VISIBLE_MEMORY_SIZE = "TotalVisibleMemorySize";
        public const string MAX_PROCESS_MEMORY_SIZE = "MaxProcessMemorySize";
        public const string MAX_NUMBER_OF_PROCESSES = "MaxNumberOfProcesses";
        public const string ORGANIZATION = "Organization";

        // CPU_INFO FIELDS
        public const string EXE = ".exe";
        public const string NAME = "Name";
        public const string MANUFACTURER = "Manufacturer";
        public const string MODEL = "Model";
        public const string SYSTEM_SKU_NUMBER = "SystemSKUNumber";
        public const string OUT_PARAM = "-out:";
        // WMI property keys
        public const string PROCESS_ID = "ProcessID";
        public const string EXECUTABLE_PATH = "ExecutablePath";
        public const string STRING_JOIN_SEPERATOR = " ";

        // Config values
        public const string LOG_FILE_PREFIX = "Log";
        public const string LOG_FILE_DATE_FORMAT = "yyyyMMddThhmmssZzz";
        /// <summary>
        /// The extension is .json because each entry written through LOG_EVENT_ENTRY_FORMAT is a
        /// JSON object on its own line.
        /// </summary>
        public const string LOG_FILE_EXTENSION = ".json";

        /// <summary>
        /// EncryptionStream combines this with APP_DATA_PATH and one of the name segments above to
        /// form the path of its machine-protected key file.
        /// </summary>
        public const string KEY_FILE_NAME = "key";

        /// <summary>
        /// Keys use the colon separator of hierarchical configuration, so all of them sit under a
        /// single Logger section.
        /// </summary>
        public const string CONFIG_APPLICATION_NAME_KEY = "Logger:ApplicationName";
        public const string CONFIG_APPLICATION_VERSION_KEY = "Logger:ApplicationVersion";
        public const string CONFIG_LOG_LOCATION_KEY = "Logger:LogLocation";
        public const string CONFIG_LOGGING_LEVEL_KEY = "Logger:Level";
        public const string CONFIG_ENABLE_AUTO_CLEANUP_KEY = "Logger:EnableAutoCleanUp";
        public const string CONFIG_FILE_RETENTION_COUNT_KEY = "Logger:FileRetentionCount";
        /// <summary>
        /// The key text must match the configuration source exactly, including its spelling, or the
        /// lookup finds nothing.
        /// </summary>
        public const string CONFIG_ENABLE_ROLLING_LOGS_BY_SIZE_KEY = "Logger:EnableRollingsLogsBySize";
        public const string CONFIG_FILE_SIZE_LIMIT_KEY = "Logger:RollingLogsFileSizeLimitInMB";
        public const string CONFIG_ENABLE_ASYNC_LOGGING_KEY = "Logger:EnableAsyncLogging";
        public const string CONFIG_OVERWRITE_LOG_KEY = "Logger:OverWriteLog";
        public const string CONFIG_HOOKS_KEY = "Logger:Hooks";
        public const string CONFIG_FILENAME_KEY = "Logger:FileName";

        public const string CONFIG_UNKNOWN = "Unknown";
        public const char CONFIG_SEPERATOR = ',';

        /// <summary>
        /// Multiplies by 1024 twice, so the input is treated as binary megabytes.
        /// </summary>
        public static long GET_BYTES_FROM_MB(long MBs) { return MBs * 1024 * 1024; }

        // CloudEvent Defaults
        public const string CLOUD_EVENT_SOURCE_PREFIX = "com.zalrevel.symcontrol";
        public const string CLOUD_EVENT_SUBJECT = "Log Event";
        public const string CLOUD_EVENT_DATA_CONTENT_TYPE = "application/json";
        /// <summary>
        /// The CloudEvents specification version written into every entry.
        /// </summary>
        public const string CLOUD_EVENT_SPEC_VERSION = "1.0";

        // Log entry properties
        public const string LOG_EVENT_ASSEMBLY_PROPERTY = "assembly";
        public const string LOG_EVENT_DATA_PROPERTY = "eventDetails";
        /// <summary>
        /// Output key names used inside LOG_EVENT_ENTRY_FORMAT. The template spells them out
        /// literally, so both must change together.
        /// </summary>
        public const string LOG_EVENT_TIME_PROPERTY_NAME = "Time";
        public const string LOG_EVENT_TYPE_PROPERTY_NAME = "Type";
        public const string LOG_EVENT_MESSAGE_PROPERTY_NAME = "Message";
        public const string LOG_EVENT_EXCEPTION_PROPERTY_NAME = "Exception";
        public const string LOG_EVENT_ASSEMBLY_PROPERTY_NAME = "AssemblyFile";
        public const string LOG_EVENT_DATA_PROPERTY_NAME = "EventDetails";
        public const string LOG_EVENT_ENTRY_FORMAT = "{ {Time: @t, Type: @l, Message: @m, Exception: @x, AssemblyFile: @p['assembly'], EventDetails: @p['eventDetails']} }\n";

        // Encryption stream constants
        public const string IV_INDICATOR = "[IV]:";
        /// <summary>
        /// The IV length given to the ChaCha cipher in EncryptionStream. Each header carries
        /// exactly this many raw IV bytes after IV_INDICATOR.
        /// </summary>
        public const int IV_LENGTH = 8;
        /// <summary>
        /// Byte value of a line feed. EncryptionStream stops scanning the header at the first byte
        /// equal to it, so with a CRLF ending the carriage return stays in the scanned text, where
        /// Base64 decoding ignores it as whitespace.
        /// </summary>
        public const int NEW_LINE_CHAR = 10;
        /// <summary>
        /// Gives the byte length of the header line EncryptionStream writes. With the 5-character
        /// indicator plus 8 IV bytes, n = 13: 4 * 13 / 3 = 17 in integer division, 17 + 3 = 20, and
        /// &amp; ~3 clears the low two bits to leave 20, the padded Base64 length of 13 bytes.
        /// Adding Environment.NewLine gives 22 where the newline is two characters and 21 where it
        /// is one.
        /// </summary>
        public static int GET_BASE_64_ENCODED_IV_LENGTH() {
            var ivHeaderLengthInBase64 = IV_INDICATOR.Length + IV_LENGTH;
            return ((4 * ivHeaderLengthInBase64 / 3 + 3) & ~3) + Environment.NewLine.Length;
        }
    }
}
