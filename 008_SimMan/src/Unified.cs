using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;
using System.IO.Pipes;
using System.Reflection;
using System.Drawing;
using Zalrevel.ManikinCapabilitiesHelper;
using UnifiedTools;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ManikinCapabilitiesLib;
using Microsoft.Win32;
using DrugLib;
using LiquidTechnologies.Runtime;

namespace SimMan
{
    /// <summary>
    /// Top manager class for SimMan conversion to Unified format.
    /// </summary>
    public class Unified
    {
        /// <summary>
        /// When true, ConvertEvent maps events to their standard ids during auto-convert even if
        /// they are not in the auto-detected set; while false, such events become custom events in
        /// that mode.
        /// </summary>
        private static bool AutoConvertManuallyDetectedEvents = false;

        public static String SCENARIO_INFO_FILE = "ScenarioInfo.xml";
        public static String SCENARIO_INFO_FILE_PATH = "";

        /// <summary>
        /// Prefix of standard event ids. add2Categories and AddCustomEvent cut exactly its length
        /// off an id to recover the bare event name, so ids reaching those spots must start with
        /// it.
        /// </summary>
        private static String STANDARD_EVENT_ID_PREFIX = "Zalrevel.Event.";
        /// <summary>
        /// getStandardEventId puts this prefix in front of a mangled legacy tag, and then the
        /// custom prefix, to form the two keys it tries in altIdMap.
        /// </summary>
        private static String CLASSIC_EVENT_ID_PREFIX = "Zalrevel.Event.Classic.";
        /// <summary>
        /// Also the prefix of every fallback id built by getCustomEventId; for example, tag "Give
        /// fluids" gives "Custom.Event.Give fluids".
        /// </summary>
        private static String CUSTOM_EVENT_ID_PREFIX = "Custom.Event.";
        /// <summary>
        /// Prefix of drug event ids in the output; the part after it is the drug library's id for
        /// the drug.
        /// </summary>
        public static String DRUG_ID_PREFIX = "Zalrevel.Drug.";

        public static String PATIENT_TIME = "PatientTime";
        /// <summary>
        /// Base name of the shock counter variable; getShockCountVariableName prefixes it with the
        /// scenario id in handler mode.
        /// </summary>
        private static String SHOCK_COUNT = "ShockCount";

        /// <summary>
        /// Names of accumulating timer variables. createAutomaticResponsesFrame only emits start
        /// and stop logic for names that conversion code has already registered through
        /// addUserDefinedVariable.
        /// </summary>
        public static String CPR_TIMER = "AccCPRTimer";
        public static String PACING_TIMER = "AccPacingTimer";
        public static String VENTILATIONS_TIMER = "AccVentilationsTimer";
        public static String COMPRESSIONS_TIMER = "AccCompressionsTimer";

        /// <summary>
        /// Output extension for scenario files; GetUnifiedExtension returns it for the legacy
        /// scenario extensions and the handler extension for everything else.
        /// </summary>
        private static String SCENARIO_FILE_EXTENSION_UNIFIED = ".scx";
        public static String HANDLER_FILE_EXTENSION_UNIFIED = ".hnx";

        /// <summary>
        /// Statistics files of handlers converted for the current scenario, each the handler path
        /// plus ".stat"; UpdateStatistics merges their events into the scenario's statistics.
        /// </summary>
        static List<String> usedHandlers = new List<String>();
        public static String STATISTICS_FILE = "Statistics.xml";

        // Some enum-related lookup tables
        public static String[,] basicRhythm = new String[,] 
	    { { "sinus", BasicRhythmEnumToString(BasicRhythmEnum.Sinus) },
		  { "sinusIschaemia", BasicRhythmEnumToString(BasicRhythmEnum.SinusIschaemia) },
		  { "sinusPostIschaemia", BasicRhythmEnumToString(BasicRhythmEnum.SinusPostIschaemia) },
		  { "sinusAMIInferior", BasicRhythmEnumToString(BasicRhythmEnum.SinusAMIInferior) },
		  { "sinusAMIAnterior", BasicRhythmEnumToString(BasicRhythmEnum.SinusAMIAnterior) },
		  { "sinusAMIAnteriorLate", BasicRhythmEnumToString(BasicRhythmEnum.SinusAMIAnteriorLate) },
		  { "sinusLBBB", BasicRhythmEnumToString(BasicRhythmEnum.SinusLBBB) },
		  { "sinusRBBB", BasicRhythmEnumToString(BasicRhythmEnum.SinusRBBB) },
		  { "sinusHypertrofia", BasicRhythmEnumToString(BasicRhythmEnum.SinusHypertrophia) },
		  { "hyperKalemia", BasicRhythmEnumToString(BasicRhythmEnum.Hyperkalemia) },
		  { "sinusWPW", BasicRhythmEnumToString(BasicRhythmEnum.SinusWPW) },
		  { "sinusRightHypertrophia", BasicRhythmEnumToString(BasicRhythmEnum.SinusRightHypertrophia) },
		  { "sinusRightHypertrophiaStressed", BasicRhythmEnumToString(BasicRhythmEnum.SinusRightHypertrophiaStressed) },
		  { "sinusProlongedQT", BasicRhythmEnumToString(BasicRhythmEnum.SinusProlongedQT) },
		  { "avBlock1", BasicRhythmEnumToString(BasicRhythmEnum.AVBlock1) },
		  { "avBlock2I", BasicRhythmEnumToString(BasicRhythmEnum.AVBlock2I) },
		  { "avBlock2II", BasicRhythmEnumToString(BasicRhythmEnum.AVBlock2II) },
		  { "avBlock3", BasicRhythmEnumToString(BasicRhythmEnum.AVBlock3) },
		  { "ventricularStandstill", BasicRhythmEnumToString(BasicRhythmEnum.VentricularStandstill) },
		  { "svt", BasicRhythmEnumToString(BasicRhythmEnum.SVT) },
		  { "wanderingPacemaker", BasicRhythmEnumToString(BasicRhythmEnum.WanderingPacemaker) },
		  { "aFlutter", BasicRhythmEnumToString(BasicRhythmEnum.AFlutter) },
		  { "aFib", BasicRhythmEnumToString(BasicRhythmEnum.AFib) },
		  { "junctionalRhythm", BasicRhythmEnumToString(BasicRhythmEnum.JunctionalRhythm) },
		  { "asystoleIdioventricular", BasicRhythmEnumToString(BasicRhythmEnum.AsystoleIdioventricular) },
		  { "vt", BasicRhythmEnumToString(BasicRhythmEnum.VT) },
		  { "vt2", BasicRhythmEnumToString(BasicRhythmEnum.VT2) },
		  { "torsadeDePoint", BasicRhythmEnumToString(BasicRhythmEnum.TorsadeDePoint) },
		  { "vf", BasicRhythmEnumToString(BasicRhythmEnum.VF) },
		  { "asystole", BasicRhythmEnumToString(BasicRhythmEnum.Asystole) },
		  { "pacerVVI", BasicRhythmEnumToString(BasicRhythmEnum.PacerVVI) },
		  { "pacerDDD", BasicRhythmEnumToString(BasicRhythmEnum.PacerDDD) },
		  { "pacerVVIMalefunction", BasicRhythmEnumToString(BasicRhythmEnum.PacerVVIMalefunction) } };

        /// <summary>
        /// Legacy extra-systole names in column 0 with their unified strings in column 1, looked up
        /// with the two-dimensional toUnifiedString overload, which matches names exactly and
        /// returns an empty string for unknown ones.
        /// </summary>
        public static string[,] exstraSystole = new String[,]
	    {
		  { "None", ExtraSystoleEnumToString(ExtraSystoleEnum.None) },
		  { "Unifocal PVC", ExtraSystoleEnumToString(ExtraSystoleEnum.UnifocalPVC) },
		  { "Coupled PVC", ExtraSystoleEnumToString(ExtraSystoleEnum.CoupledPVC) },
		  { "PVC RonT", ExtraSystoleEnumToString(ExtraSystoleEnum.PVCRonT) },
		  { "SVES", ExtraSystoleEnumToString(ExtraSystoleEnum.SVES) }
	    };

        /// <summary>
        /// Error logs of handlers converted within the scenario, collected by
        /// SignalConversionIntermediate and folded into the scenario's log by SignalConversionEnd;
        /// only Initialize empties it.
        /// </summary>
        static System.Collections.Generic.List<string> intermediateLogs = new System.Collections.Generic.List<string>();

        /// <summary>
        /// User variables to write into the scenario, keyed by name; the first registration of a
        /// name wins and later ones are ignored.
        /// </summary>
        private static Dictionary<string, Zalrevel.ScenarioFileLib.VariableDefinitionType> userDefinedVariables = new Dictionary<string, Zalrevel.ScenarioFileLib.VariableDefinitionType>();

        /// <summary>
        /// Event whose value getDefibrillationCondition compares with the shock threshold when
        /// counting defibrillations.
        /// </summary>
        private static string EnergyLevelEvent = "Zalrevel.Event.Shock energy level";

        /// <summary>
        /// Designer positions keyed by storage id and written out by storeLocationInfo.
        /// Registration uses Dictionary.Add, so registering the same storage id twice throws.
        /// </summary>
        private static Dictionary<uint, System.Drawing.Point> frameLocations = new Dictionary<uint, System.Drawing.Point>();
        private static Dictionary<uint, System.Drawing.Point> handlerLocations = new Dictionary<uint, System.Drawing.Point>();

        /// <summary>
        /// Culture used for the Lang of every translatable string, for aliases and for choosing
        /// text encodings. Several members dereference it without a null check, so it has to be
        /// assigned before conversion starts; only UnifiedLocations and getVitalSimVocalSoundsPath
        /// fall back to "en" when it is null.
        /// </summary>
        public static System.Globalization.CultureInfo CurrentUICulture = null;

        /// <summary>
        /// Help text for the command-line conversion mode; it describes the error-log and
        /// statistics files that SaveLog and UpdateStatistics produce.
        /// </summary>
        public static string CommandLineHelp = "Usage: ScenarioEditor.exe convertMode=UNIFIED openFile=<scenario path> [batchMode=true]\n\n<scenario path> Can be a file or directory and can contain wildcards, in the latter cases the entire subtree is searced for scenario files. Legal file extensions for conversion includes: .sce (SimMan3G and SimMan), .scb (SimBaby), .sct (SimNewB), .sca (ALS Advanced).\n\n<batchMode> If 'true' means that all messages during conversion are suppressed.\n\nError logging: Any problems during conversion is written to a file for each scenario that is converted. The file will be placed in the same sub directory as the scenario and has the name <scenario filename including extension>.errlog. If there is no file, the conversion finished without errors.\n\nScenario statistics: When converting a scenario or a batch of scenarios (when using wildcards in the path), the converter calculates statistics for those scenarios.\n\nThe statistics is saved in the folder of the converted scenario, or - in case of converting a batch - in the root folder of the batch.\n\nThis file - 'Statistics.xml' - contains information about event usage, and is meant as and aid for the design of the event library by telling the user in how many scenarios any given event is used and in which category it is placed.\n\nReset the statistics by deleting the file Statistics.xml.\n\nLoad the statistics file in to a spreadsheet or similar to view it or to do further calculations on the data.";

        // Initialize all conversion data.
        // Should be called once at application start.
        private static string scenarioId;
        /// <summary>
        /// Category name mapped to the view items to show under it. add2Categories, AddDrugEvent
        /// and AddCategory fill it, RemoveCustomEvent prunes it, and fillRelevantViewItems and
        /// UpdateStatistics read it.
        /// </summary>
        private static Dictionary<string, List<AnyViewItemType>> categories;
        /// <summary>
        /// Condition ids already handled by add2Categories. An id enters here even when no category
        /// is found for it, so each id is placed at most once per conversion.
        /// </summary>
        private static HashSet<string> usedIds;
        /// <summary>
        /// Explicit categories per event id. InitializeCategoryMaps seeds an empty list for every
        /// library id and AddCustomEvent appends to it; in add2Categories a non-empty list wins
        /// over eventId2DefaultCategory.
        /// </summary>
        private static Dictionary<string, List<string>> eventId2Categories;
        /// <summary>
        /// Library category of each event id; for an unset event id it is the category of its main
        /// event.
        /// </summary>
        private static Dictionary<string, string> eventId2DefaultCategory;
        /// <summary>
        /// Custom events already requested, keyed by id; AddCustomEvent ignores any later request
        /// for the same id, including one with another category.
        /// </summary>
        private static Dictionary<string, CustomEventData> customEvents;
        /// <summary>
        /// Drug view items already placed in categories, scanned by AddDrugEvent so that an
        /// equivalent drug event is not added twice.
        /// </summary>
        private static List<DrugEventData> drugEventsInUse;
        /// <summary>
        /// Collected CTG patterns; null until AddPattern first runs, and GetCtgPresetsFile returns
        /// null while it is null.
        /// </summary>
        private static CtgPatterns ctgPatterns;
        /// <summary>
        /// Writer on the progress pipe opened by SignalConversionBegin; it is null when no listener
        /// accepted the connection, and ProgressUpdate then does nothing.
        /// </summary>
        private static TextWriter progressWriter;
        /// <summary>
        /// Messages of the scenario being converted; log discards messages while this field is
        /// null.
        /// </summary>
        private static ConversionLogData logData;

        /// <summary>
        /// Rate suffixes of legacy dose units. A unit ending in any of these three makes
        /// tryGetRoutesFromString choose infusion routes.
        /// </summary>
        private const string infRateHour = "/h";
        /// <summary>
        /// Hour suffix that tryGetConcentration writes in place of "/h" before handing the unit to
        /// the drug library's parser.
        /// </summary>
        private const string infRateHourLib = "/hr";
        private const string infRateMinute = "/min";
        private const string infRateSecond = "/s";
        /// <summary>
        /// Per-kilogram suffix. Its presence in a unit marks the dose as relative to patient
        /// weight, and it is removed before the unit is parsed.
        /// </summary>
        private const string pwUnit = "/kg";
        private const int MaxConnections = 1000;
        private const int HandlerOffset = 1000;

        /// <summary>
        /// Legacy handler and trend paths (directory plus file name without extension) mapped to
        /// the unique output names GetEntryName gave them.
        /// </summary>
        private static Dictionary<string, string> handlerMap;
        private static Dictionary<string, string> trendMap;
        private static Dictionary<string, EventLibraryData> libraryEvents;
        /// <summary>
        /// Both the main id and the unset id of every library value event that has an unset event,
        /// each key pointing at that value event.
        /// </summary>
        private static Dictionary<string, IValueEventType> eventId2AutoToggleEventData;
        /// <summary>
        /// Alternate-id entries keyed by AltId; the first entry for an AltId wins.
        /// </summary>
        private static Dictionary<string, AltIdInfo> altIdMap;
        /// <summary>
        /// Entries reachable by legacy doc name or tag, split by IsNegatedId so that negated and
        /// plain lookups can map the same name to different standard ids.
        /// </summary>
        private static Dictionary<string, AltIdInfo> doc2Id;
        private static Dictionary<string, AltIdInfo> doc2NegatedId;
        private static Dictionary<string, AltIdInfo> tag2Id;
        private static Dictionary<string, AltIdInfo> tag2NegatedId;

        /// <summary>
        /// Standard ids in the alternate-id mapping that start with this prefix denote drugs; the
        /// remainder is passed to the drug library as an enum string or a drug name.
        /// </summary>
        private const string DrugIdPrefix = "DrugId.";

        /// <summary>
        /// Mode of the source scenario, used to pick vocal sound tables and sound folders.
        /// Initialize sets it to -1, which is none of the named values, so lookups use their
        /// default branches until it is assigned.
        /// </summary>
        public static VitalSimMode vitalSimMode;

        /// <summary>
        /// Record of a requested custom event; only its category is kept.
        /// </summary>
        private class CustomEventData
        {
            public string Category;
        }

        /// <summary>
        /// A drug view item together with the category it was placed in.
        /// </summary>
        private class DrugEventData
        {
            public Zalrevel.ScenarioFileLib.AnyViewItemType AnyViewItem;
            public string Category;
        }

        /// <summary>
        /// Replaces every per-conversion collection with an empty one and rebuilds the category
        /// maps that add2Categories and AddCustomEvent read. The event library and the alternate-id
        /// mapping are loaded only on the first call, because their loaders return at once when
        /// their dictionaries exist. The category maps are rebuilt on every call, after the library
        /// load, because InitializeCategoryMaps iterates libraryEvents.
        /// </summary>
        public static void Initialize()
        {
            // Handler logs and handler statistics accumulate over a whole conversion, so they are
            // emptied here rather than in SignalConversionBegin.
            intermediateLogs = new List<string>();
            usedHandlers = new List<string>();

            categories = new Dictionary<string, List<Zalrevel.ScenarioFileLib.AnyViewItemType>>();
            usedIds = new HashSet<string>();
            eventId2DefaultCategory = new Dictionary<string, string>();
            eventId2Categories = new Dictionary<string, List<string>>();
            customEvents = new Dictionary<string, CustomEventData>();
            drugEventsInUse = new List<DrugEventData>();
            userDefinedVariables = new Dictionary<string, VariableDefinitionType>();
            frameLocations = new Dictionary<uint, Point>();
            handlerLocations = new Dictionary<uint, Point>();

            // -1 matches no named VitalSimMode, so getVitalSimVocalSoundsPath and getVocalOffset
            // fall to their default branches until a mode is assigned.
            vitalSimMode = (VitalSimMode)(-1);

            // Handler and trend names restart from empty maps, so name suffixes such as " (1)" are
            // only unique within one run.
            handlerMap = new Dictionary<string, string>();
            trendMap = new Dictionary<string, string>();

            // Drops the patterns of a previous run. The library and mapping loads that follow run
            // only on the first call, while InitializeCategoryMaps runs every time and needs
            // libraryEvents already filled.
            ctgPatterns = null;

            // Load the standard event library
            ReadStandardEvents();

            // Initialize event category maps
            InitializeCategoryMaps();

            // Load alternate id mappings
            ReadAlternateIdMapping();
        }

        /// <summary>
        /// Adds this scenario to the statistics file at path: each event the conversion placed in
        /// a category, and each event of the statistics files of the handlers it converted, counts
        /// the scenario once among its users.
        /// </summary>
        public static void UpdateStatistics(string path, string scenarioId)
        {
            // A statistics file that is absent or unreadable yields an empty EventStatistics, so
            // the first run creates the file from scratch.
            EventStatistics statistics = safeLoadStatistics<EventStatistics>(path);
            List<Event> used = new List<Event>();
            foreach (KeyValuePair<string, List<Zalrevel.ScenarioFileLib.AnyViewItemType>> category in categories)
            {
                foreach (Zalrevel.ScenarioFileLib.AnyViewItemType item in category.Value)
                {
                    // Items with none of their view-item members set give null and are not
                    // counted.
                    IViewItemType viewItem = GetViewItem(item);
                    if (viewItem != null)
                    {
                        used.Add(new Event { Id = viewItem.Id, Category = category.Key });
                    }
                }
            }
            // Each handler's statistics contribute their events with the handler's own categories;
            // an absent handler file adds nothing because safeLoadStatistics returns an empty
            // object.
            foreach (string handlerStatistics in usedHandlers)
            {
                used.AddRange(safeLoadStatistics<EventStatistics>(handlerStatistics).Events);
            }

            foreach (Event usedEvent in used)
            {
                // Entries are keyed by the pair of id and category, so one event used in two
                // categories gets two entries.
                Event entry = statistics.Events.Find(e => e.Id == usedEvent.Id && e.Category == usedEvent.Category);
                if (entry == null)
                {
                    entry = new Event { Id = usedEvent.Id, Category = usedEvent.Category };
                    statistics.Events.Add(entry);
                }
                // The scenario is counted once per entry however often the event occurs, and
                // UsageCount is kept equal to the number of distinct users. Example: scenarios A
                // and B use an event, giving Users [A, B] and UsageCount 2; converting A again
                // leaves both unchanged.
                if (!entry.Users.Contains(scenarioId))
                {
                    entry.Users.Add(scenarioId);
                    entry.UsageCount = entry.Users.Count;
                }
            }

            XmlSerializer serializer = new XmlSerializer(typeof(EventStatistics));
            // File.Create truncates the file, so the whole merged statistics object replaces the
            // previous contents.
            using (Stream stream = File.Create(path))
            {
                serializer.Serialize(stream, statistics);
            }
        }

        /// <summary>
        /// Deserializes a T from path. It falls back to new T() when the file is absent, when
        /// deserialization throws (the reason is logged as a file-access message) or when it yields
        /// null, so callers never get null.
        /// </summary>
        static T safeLoadStatistics<T>(string path) where T : new()
        {
            T result = default(T);
            if (File.Exists(path))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    using (Stream stream = File.Open(path, FileMode.OpenOrCreate))
                    {
                        result = (T)serializer.Deserialize(stream);
                    }
                }
                catch (Exception ex)
                {
                    // This should only happen if the file is corrupt.
                    // In this case we have no way to recover the data in the file, so start with an empty object
                    // That information will be lost.
                    Unified.log(Unified.LogCategoryEnum.FileAccess, "Could not open statistics file: " + path + " Reason: " + ex.Message);
                }
            }

            if (result == null)
            {
                result = new T();
            }

            return result;
        }

        /// <summary>
        /// Registers the statistics file that goes with a converted handler; for example, "h.hne"
        /// is recorded as "h.hne.stat" for UpdateStatistics to read.
        /// </summary>
        public static void AddHandlerStatisticsFile(string path)
        {
            usedHandlers.Add(path + ".stat");
        }

        /// <summary>
        /// Both arguments must be absolute paths, because the Uri constructor rejects relative
        /// ones. The folder should end with a separator; otherwise MakeRelativeUri treats its last
        /// segment as a file and repeats it in the result. Unescaping turns "%20" back into spaces,
        /// so folder C:\a\ and file C:\a\b c\d.wav give "b c/d.wav", with forward slashes.
        /// </summary>
        public static string getRelativePath(string folder, string file)
        {
            Uri pathUri = new Uri(folder);
            Uri fullPath = new Uri(file);

            return Uri.UnescapeDataString(pathUri.MakeRelativeUri(fullPath).ToString());
        }

        /// <summary>
        /// Stamps the scenario info with format version 5, the executing assembly's version as
        /// editor version and 1 as minimum executer version.
        /// </summary>
        public static void addVersionInfo(Zalrevel.ScenarioFileLib.ScenarioInfo doc)
        {
            doc.Version = 5;

            DateTime buildTime = new DateTime(0);
            string name = "";
            string version = "";
            ScenEdit.Get().getBuildInfo(ref version, ref name, ref buildTime);
            doc.EditorVersion = GetAssemblyVersion().ToString();

            // Currently this is a bit overkill, because the field doesn't change according to which capabilities are to be used
            doc.MinimumExecuterVersion = 1;
        }

        /// <summary>
        /// Reads the version out of the executing assembly's full display name by parsing that name
        /// into an AssemblyName.
        /// </summary>
        public static System.Version GetAssemblyVersion()
        {
            String versionString = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            AssemblyName objAssemblyName = new AssemblyName(versionString);
            return objAssemblyName.Version;
        }

        /// <summary>
        /// Places in categories every event that a condition tree tests. Simple, single-value and
        /// event-count conditions contribute their IdToTest. And and Or nodes recurse into both
        /// terms, using a term's value condition when it has one and its plain event condition
        /// otherwise, so other term kinds such as drug or composite conditions add nothing.
        /// add2Categories is called without a legacy name, so no alias is set from here.
        /// </summary>
        public static void addRelevantViewItem(Zalrevel.ScenarioFileLib.IConditionType anyCondition)
        {
            Zalrevel.ScenarioFileLib.ISimpleConditionType eventView = null;

            if (anyCondition is Zalrevel.ScenarioFileLib.SimpleConditionType)
            {
                eventView = anyCondition as Zalrevel.ScenarioFileLib.SimpleConditionType;
            }
            else if (anyCondition is Zalrevel.ScenarioFileLib.SingleValueConditionType)
            {
                eventView = anyCondition as Zalrevel.ScenarioFileLib.SingleValueConditionType;
            }
            else if (anyCondition is Zalrevel.ScenarioFileLib.EventCountConditionType)
            {
                eventView = anyCondition as Zalrevel.ScenarioFileLib.EventCountConditionType;
            }
            else if (anyCondition is Zalrevel.ScenarioFileLib.OrConditionType)
            {
                Zalrevel.ScenarioFileLib.OrConditionType or = anyCondition as Zalrevel.ScenarioFileLib.OrConditionType;

                if (or.LeftTerm.EventValueCondition != null)
                {
                    addRelevantViewItem(or.LeftTerm.EventValueCondition);
                }
                else if (or.LeftTerm.EventCondition != null)
                {
                    addRelevantViewItem(or.LeftTerm.EventCondition);
                }

                if (or.RightTerm.EventValueCondition != null)
                {
                    addRelevantViewItem(or.RightTerm.EventValueCondition);
                }
                else if (or.RightTerm.EventCondition != null)
                {
                    addRelevantViewItem(or.RightTerm.EventCondition);
                }
                return;
            }
            else if (anyCondition is Zalrevel.ScenarioFileLib.AndConditionType)
            {
                Zalrevel.ScenarioFileLib.AndConditionType and = anyCondition as Zalrevel.ScenarioFileLib.AndConditionType;

                if (and.LeftTerm.EventValueCondition != null)
                {
                    addRelevantViewItem(and.LeftTerm.EventValueCondition);
                }
                else if (and.LeftTerm.EventCondition != null)
                {
                    addRelevantViewItem(and.LeftTerm.EventCondition);
                }

                if (and.RightTerm.EventValueCondition != null)
                {
                    addRelevantViewItem(and.RightTerm.EventValueCondition);
                }
                else if (and.RightTerm.EventCondition != null)
                {
                    addRelevantViewItem(and.RightTerm.EventCondition);
                }
                return;
            }

            // Ids already in usedIds are skipped here. add2Categories would ignore them anyway,
            // apart from its enum-value marking, which this caller never requests.
            if (eventView != null && !usedIds.Contains(eventView.IdToTest))
            {
                add2Categories(eventView.IdToTest, null);
            }
        }

        /// <summary>
        /// Creates an empty category for later items. A name that already exists keeps its current
        /// list and only produces a Misc warning.
        /// </summary>
        public static void AddCategory(string category)
        {
            if (!categories.ContainsKey(category))
            {
                categories.Add(category, new List<Zalrevel.ScenarioFileLib.AnyViewItemType>());
            }
            else
            {
                Unified.log(Unified.LogCategoryEnum.Misc, "Duplicate category warning, event order control may be scrambled");
            }
        }

        /// <summary>
        /// Returns the first value event set on the item, in the order bool, enum, int, string,
        /// double; composite, drug and plain events give null.
        /// </summary>
        private static IValueEventType GetValueEventInterface(Zalrevel.ScenarioFileLib.AnyViewItemType viewItem)
        {
            if (viewItem.BoolEvent != null)
            {
                return viewItem.BoolEvent;
            }

            if (viewItem.EnumEvent != null)
            {
                return viewItem.EnumEvent;
            }

            if (viewItem.IntEvent != null)
            {
                return viewItem.IntEvent;
            }

            if (viewItem.StringEvent != null)
            {
                return viewItem.StringEvent;
            }

            if (viewItem.DoubleEvent != null)
            {
                return viewItem.DoubleEvent;
            }

            return null;
        }

        // This is a workaround to enable enum event values are added with PreselectInView true/false in
        // event Start/Stop fullscreen BLS.
        // The specialized version can be removed as soon as the event library specifies this attribute directly.
        private static void add2Categories(string conditionId, string legacyName, string enumEventValue = null, bool forceShowSubEvents = false)
        {
            // eventId is the id used for library lookups and for placement. It differs from
            // conditionId only when conditionId is the unset id of an auto-toggle value event, in
            // which case it becomes that event's main id.
            string eventId = null;
            Zalrevel.ScenarioFileLib.AnyViewItemType theViewItem = new Zalrevel.ScenarioFileLib.AnyViewItemType();
            bool usingUnsetEvent = false;

            if (eventId2AutoToggleEventData.ContainsKey(conditionId))
            {
                eventId = eventId2AutoToggleEventData[conditionId].Id;

				// set correct flag for if we are using the set or the unset version of the event
				if (eventId2AutoToggleEventData[conditionId].UnsetEvent.Id == conditionId)
				{
					// Marks that the stop side of the pair was referenced. This later selects the
					// unset id's categories and hides the main event.
					usingUnsetEvent = true;
				}
            }
            else
            {
                eventId = conditionId;
            }

            {
                // Checks whether the enum event is already visible as a sub-item of an expanded
                // composite in some category; if so, it is not placed again on its own. Only the
                // first composite item of each category is examined, and the flag stays true once
                // any category matches.
                AnyViewItemType subItem = null;
                bool alreadyAdded = false;

                foreach (KeyValuePair<string, List<AnyViewItemType>> pair in categories)
                {
                    AnyViewItemType categoryItem = pair.Value.Find(anyViewItemType => anyViewItemType.CompositeViewItem != null);
                    if (categoryItem != null)
                    {
                        subItem = categoryItem.CompositeViewItem.ViewItems.ViewItemCol.FirstOrDefault(anyViewItemType => anyViewItemType.EnumEvent != null && anyViewItemType.EnumEvent.Id == conditionId);
                    }

                    if (subItem != null && categoryItem != null && !categoryItem.CompositeViewItem.ShowAsSimple && subItem.IncludeInView)
                    {
                        alreadyAdded = true;
                    }
                }

                // Only the first request for a condition id creates and places a view item;
                // repeated requests go straight to the enum-value marking at the end.
                if (!usedIds.Contains(conditionId) && !alreadyAdded)
                {
                    if (libraryEvents.ContainsKey(eventId))
                    {
                        // Library events are cloned from the cached library entry before being
                        // changed. Ids unknown to the library get a bare event item that carries
                        // only the id.
                        theViewItem = (Zalrevel.ScenarioFileLib.AnyViewItemType)libraryEvents[eventId].AnyViewItem.Clone();

						if (usingUnsetEvent)
						{
							// When only the unset id was referenced, the main event of the pair is
							// flagged not to be shown.
							GetValueEventInterface(theViewItem).UnsetEvent.ShowMainEvent = false;									
						}
                    }
                    else
                    {
                        theViewItem.event_ = new Zalrevel.ScenarioFileLib.EventType();
                        theViewItem.event_.Id = eventId;
                    }

                    // The id is recorded before the category check, so an id that ends up with no
                    // category is never retried either.
                    usedIds.Add(conditionId);

                    // A category list is needed for the side that was referenced: the main id's
                    // list for a main reference, the unset id's list for an unset reference.
                    // InitializeCategoryMaps gives every library id and unset id such a list. Only
                    // ids unknown to the library and never added through AddCustomEvent reach the
                    // early return below.
                    if ((eventId2Categories.ContainsKey(eventId) && !usingUnsetEvent) ||
                        (eventId2Categories.ContainsKey(conditionId) && usingUnsetEvent))
                    {
                        // In auto-convert mode, drug events and auto-detected events keep the
                        // legacy name as an alias, with the UI culture as language. This happens
                        // only when the legacy name differs, ignoring case, from the id without
                        // the standard prefix.
                        if (ScenEdit.Get().AutoConvert && !string.IsNullOrEmpty(legacyName))
                        {
                            IViewItemType tempViewItem;
                            if ((tempViewItem = GetViewItem(theViewItem)) != null)
                            {
                                if (tempViewItem is DrugEventType || isAutoDetectedEvent(tempViewItem.Id))
                                {
                                    if (usingUnsetEvent)
                                    {
                                        var valueEvent = GetValueEventInterface(theViewItem);
                                        // This assumes the unset id starts with
                                        // STANDARD_EVENT_ID_PREFIX. The remainder, upper-cased, is
                                        // compared case-insensitively with the legacy name.
                                        // Example: "Zalrevel.Event.Stop CPR" against legacy "stop
                                        // cpr" gives equal names, so no alias is set.
                                        string currentLegacyName = valueEvent.UnsetEvent.Id.Substring(STANDARD_EVENT_ID_PREFIX.Length).ToUpperInvariant();

                                        if (currentLegacyName != legacyName.ToUpperInvariant())
                                        {
                                            // Rename event to preserve ID from previous editor format, make sure unset event can
                                            // be matched manually in exe
                                            valueEvent.UnsetEvent.Alias = legacyName;
                                            valueEvent.UnsetEvent.Lang = Unified.CurrentUICulture.ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Example: a library id made of the standard prefix and
                                        // "Check pulse", with legacy name "Pulse check", compares
                                        // "CHECK PULSE" with "PULSE CHECK", so the alias becomes
                                        // "Pulse check". Legacy name "check pulse" would set no
                                        // alias.
                                        string currentLegacyName = tempViewItem.Id.Substring(STANDARD_EVENT_ID_PREFIX.Length).ToUpperInvariant();

                                        if (currentLegacyName != legacyName.ToUpperInvariant())
                                        {
                                            // Rename event to preserve ID from previous editor format
                                            tempViewItem.Alias = legacyName;
                                            tempViewItem.Lang = Unified.CurrentUICulture.ToString();
                                        }
                                    }
                                }
                            }
                        }

                        // Callers pass a value only for enum events, whose EnumEvent is therefore
                        // set. The matching value is included and preselected; every other value
                        // is unpreselected but keeps its IncludeInView setting.
                        if (enumEventValue != null)
                        {
                            foreach (Zalrevel.ScenarioFileLib.EnumValueType item in theViewItem.EnumEvent.EnumValueCol)
                            {
                                if (item.PrimitiveValue == enumEventValue)
                                {
                                    item.IncludeInView = true;
                                    item.PreselectInView = true;
                                }
                                else
                                {
                                    item.PreselectInView = false;
                                }
                            }
                        }

                        // Makes a composite item list its sub-events instead of showing as a
                        // single entry; other item kinds are not affected.
                        if (forceShowSubEvents)
                        {
                            if (theViewItem.CompositeViewItem != null)
                            {
                                theViewItem.CompositeViewItem.ShowAsSimple = false;
                            }
                        }

                        // Placement order: first the explicit category list of the referenced
                        // side, if it is not empty; otherwise that side's library default
                        // category. An item that matches neither stays unplaced, although its id
                        // is already in usedIds.
                        if (!usingUnsetEvent && eventId2Categories[eventId].Count > 0)
                        {
                            foreach (string category in eventId2Categories[eventId])
                            {
                                if (!categories.ContainsKey(category))
                                {
                                    categories.Add(category, new List<Zalrevel.ScenarioFileLib.AnyViewItemType>());
                                }
                                // The same item object is added to every listed category, so later
                                // changes to it, such as enum value marking, show in all of them.
                                categories[category].Add(theViewItem);
                            }
                        }
                        else if (usingUnsetEvent && eventId2Categories[conditionId].Count > 0)
                        {
                            foreach (string category in eventId2Categories[conditionId])
                            {
                                if (!categories.ContainsKey(category))
                                {
                                    categories.Add(category, new List<Zalrevel.ScenarioFileLib.AnyViewItemType>());
                                }
                                categories[category].Add(theViewItem);
                            }
                        }
                        else if (!usingUnsetEvent && eventId2DefaultCategory.ContainsKey(eventId))
                        {
                            string category = eventId2DefaultCategory[eventId];
                            if (!categories.ContainsKey(category))
                            {
                                categories.Add(category, new List<Zalrevel.ScenarioFileLib.AnyViewItemType>());
                            }
                            categories[category].Add(theViewItem);
                        }
                        else if (usingUnsetEvent && eventId2DefaultCategory.ContainsKey(conditionId))
                        {
                            string category = eventId2DefaultCategory[conditionId];
                            if (!categories.ContainsKey(category))
                            {
                                categories.Add(category, new List<Zalrevel.ScenarioFileLib.AnyViewItemType>());
                            }
                            categories[category].Add(theViewItem);
                        }
                    }
                    else
                    {
                        // Ids without any category list are left out of the event view entirely.
                        return;
                    }
                }
            }

            // Runs on every call that carries an enum value, including repeated calls, so each
            // value that some condition references gets IncludeInView in the placed item. This
            // works whether the item sits inside a category's first composite or stands alone.
            // Unlike the first placement, this step never changes PreselectInView, so the first
            // referenced value stays the preselected one.
            if (enumEventValue != null)
            {
                foreach (KeyValuePair<string, List<AnyViewItemType>> pair in categories)
                {
                    AnyViewItemType categoryItem = null;
                    AnyViewItemType compositeItem = pair.Value.Find(anyViewItemType => anyViewItemType.CompositeViewItem != null);
                    if (compositeItem != null)
                    {
                        // Sub-items are matched on eventId, the resolved main id, not on the
                        // condition id.
                        categoryItem = compositeItem.CompositeViewItem.ViewItems.ViewItemCol.FirstOrDefault(anyViewItemType => anyViewItemType.EnumEvent != null && anyViewItemType.EnumEvent.Id == eventId);
                    }

                    if (categoryItem != null)
                    {
                        foreach (Zalrevel.ScenarioFileLib.EnumValueType item in categoryItem.EnumEvent.EnumValueCol)
                        {
                            if (item.PrimitiveValue == enumEventValue)
                            {
                                item.IncludeInView = true;
                            }
                        }
                    }

                    // Standalone enum items are checked as well, so a category that holds either
                    // form gets the value marked.
                    AnyViewItemType enumItem = pair.Value.Find(anyViewItemType => anyViewItemType.EnumEvent != null && anyViewItemType.EnumEvent.Id == eventId);
                    if (enumItem != null)
                    {
                        foreach (Zalrevel.ScenarioFileLib.EnumValueType item in enumItem.EnumEvent.EnumValueCol)
                        {
                            if (item.PrimitiveValue == enumEventValue)
                            {
                                item.IncludeInView = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first member set on the choice item, in the fixed order bool, composite,
        /// double, drug, enum, plain, int, string; null when the item is null or has none set.
        /// </summary>
        private static IViewItemType GetViewItem(AnyViewItemType c)
        {
            if (c != null)
            {
                if (c.BoolEvent != null)
                {
                    return c.BoolEvent;
                }
                if (c.CompositeViewItem != null)
                {
                    return c.CompositeViewItem;
                }
                if (c.DoubleEvent != null)
                {
                    return c.DoubleEvent;
                }
                if (c.DrugEvent != null)
                {
                    return c.DrugEvent;
                }
                if (c.EnumEvent != null)
                {
                    return c.EnumEvent;
                }
                if (c.event_ != null)
                {
                    return c.event_;
                }
                if (c.IntEvent != null)
                {
                    return c.IntEvent;
                }
                if (c.StringEvent != null)
                {
                    return c.StringEvent;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks the drug up by the id without the drug prefix and returns its translated name, or
        /// the id unchanged when the drug library does not know it.
        /// </summary>
        private static string getDrugDisplayName(string id)
        {
            Drug drug = DrugList.get().getDrugFromDrugEnumString(id.StartsWith(DRUG_ID_PREFIX) ? id.Substring(DRUG_ID_PREFIX.Length) : id);

            if (drug != null)
            {
                return drug.getTranslatedName();
            }
            else
            {
                // No translation available
                return id;
            }
        }

        /// <summary>
        /// Copies the collected categories into the event view, one CategoryType per category, each
        /// with a single view-item group holding its items in collection order. Nothing is written,
        /// not even an empty Categories element, when no category was collected.
        /// </summary>
        public static void fillRelevantViewItems(Zalrevel.ScenarioFileLib.EventViewType theEventView)
        {
            if (categories.Count() > 0)
            {
                theEventView.Categories = new CategoriesType();

                foreach (KeyValuePair<string, List<AnyViewItemType>> b in categories)
                {
                    CategoryType category = new CategoryType();
                    category.DisplayName = getTranslatableString(b.Key);
                    ViewItemsType viewItems = new ViewItemsType();
                    // The group label is empty in auto-convert mode and a fixed English label
                    // otherwise.
                    if (ScenEdit.Get().AutoConvert == true)
                    {
                        // Dummy name to prevent spamming the execution output file
                        viewItems.DisplayName = getTranslatableString("");
                    }
                    else
                    {
                        viewItems.DisplayName = getTranslatableString("Correct treatment");
                    }
                    category.ViewItemsCol.Add(viewItems);
                    foreach (AnyViewItemType item in b.Value)
                    {
                        // The shock-delivery composite is shown as a single entry unless the
                        // source scenario has Was3GScenario set, in which case its sub-events are
                        // listed.
                        if (item.CompositeViewItem != null && item.CompositeViewItem.Id == "Zalrevel.Event.Deliver shock")
                        {
                            if (!ScenEdit.Get().Was3GScenario)
                            {
                                item.CompositeViewItem.ShowAsSimple = true;
                            }
                            else
                            {
                                item.CompositeViewItem.ShowAsSimple = false;
                            }
                        }

                        // Every item goes into the single group created above.
                        category.ViewItemsCol[0].ViewItemCol.Add(item);
                    }
                    theEventView.Categories.CategoryCol.Add(category);
                }
            }
        }

        /// <summary>
        /// Serializes the document to indented UTF-8 XML with CRLF line ends and returns it as
        /// text. NoOptionalAttributeDefaultOutput is false here, while ReadStandardEvents and
        /// GetCtgPresetsFile set it to true.
        /// </summary>
        public static string toString(ScenarioFile doc)
        {
            SerializationContext context = new SerializationContext();
            context.NoOptionalAttributeDefaultOutput = false;
            context.WriteTypeAttribute = false;
            Stream theStream = doc.ToXmlStream(true, System.Xml.Formatting.Indented, Encoding.UTF8, LiquidTechnologies.Runtime.EOLType.CRLF, context);
            theStream.Seek(0, SeekOrigin.Begin);
            return new StreamReader(theStream).ReadToEnd();
        }

        /// <summary>
        /// Linear, case-sensitive search of column 0. An unknown name is logged as a conversion
        /// problem and yields an empty string.
        /// </summary>
        public static string GetBasicRhythm(string value)
        {
            for (int i = 0; i < basicRhythm.GetLength(0); i++)
            {
                if (basicRhythm[i, 0] == value)
                {
                    return basicRhythm[i, 1];
                }
            }
            log(LogCategoryEnum.Conversion, "Could not convert basic rhythm: " + value);
            return "";
        }

        /// <summary>
        /// Builds a translatable string tagged with the current UI culture that holds text as its
        /// value.
        /// </summary>
        public static TranslatableStringType getTranslatableString(string text)
        {
            TranslatableStringType result = getTranslatableString();
            result.PrimitiveValue = text;

            return result;
        }

        /// <summary>
        /// Chooses the encoding for legacy text. UTF-8 is used when Was3GScenario is set and
        /// considerUTF8 is true; otherwise a fixed codepage is chosen by UI language, one for
        /// Japanese, one for Chinese and one for all other languages. If that codepage cannot be
        /// created, UTF-8 is returned and the problem is logged only the first time.
        /// </summary>
        public static Encoding getTextEncoding(bool considerUTF8 = true)
        {
            if (ScenEdit.Get().Was3GScenario & considerUTF8)
            {
                return Encoding.UTF8;
            }

            try
            {
                if (Unified.CurrentUICulture.TwoLetterISOLanguageName == "ja")
                {
                    return Encoding.GetEncoding(932);
                }
                else if (Unified.CurrentUICulture.TwoLetterISOLanguageName == "zh")
                {
                    return Encoding.GetEncoding(936);
                }
                else
                {
                    return Encoding.GetEncoding(1252);
                }
            }
            catch (Exception)
            {
                if (!invalidCodepageLogged)
                {
                    invalidCodepageLogged = true;
                    Unified.log(Unified.LogCategoryEnum.Conversion, string.Format("The required codepage for language '{0}' was not found, text within the converted scenario may be corrupted", Unified.CurrentUICulture.TwoLetterISOLanguageName));
                }
                return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Set on the first codepage failure and never reset, not even by Initialize, so that
        /// warning is logged at most once per process.
        /// </summary>
        static bool invalidCodepageLogged = false;

        /// <summary>
        /// Lang is the culture's name as returned by ToString, for example "en-US".
        /// </summary>
        public static TranslatableStringType getTranslatableString()
        {
            TranslatableStringType result = new TranslatableStringType();
            result.Lang = CurrentUICulture.ToString();
            return result;
        }


        /// <summary>
        /// Returns the scenario library's string form of a response enum value.
        /// </summary>
        public static string toUnifiedResponseId(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum id)
        {
            return Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(id);
        }

        /// <summary>
        /// Formats an integer with the serialization runtime's own int conversion.
        /// </summary>
        public static string toUnifiedString(int value)
        {
            return LiquidTechnologies.Runtime.Conversions.i4ToString(value);
        }

        /// <summary>
        /// Generic form of GetBasicRhythm: a case-sensitive search of column 0 that returns column
        /// 1, or an empty string plus a logged message when nothing matches.
        /// </summary>
        public static string toUnifiedString(string[,] array, string value)
        {
            for (int i = 0; i < array.GetLength(0); i++)
            {
                if (array[i, 0] == value)
                {
                    return array[i, 1];
                }
            }
            log(LogCategoryEnum.Conversion, "Could not find value in array, value: " + value);
            return "";
        }

        /// <summary>
        /// bool.ToString gives "True" or "False"; lowering it yields the "true" or "false"
        /// spelling.
        /// </summary>
        public static string toUnifiedString(bool value)
        {
            return value.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Formatting with an explicit NumberFormatInfo keeps the decimal point independent of the
        /// thread culture, so 2.5 becomes "2.5" even where the culture uses a decimal comma.
        /// </summary>
        public static string toUnifiedString(double value)
        {
            NumberFormatInfo format = new NumberFormatInfo();
            format.NumberDecimalDigits = 13;
            format.NumberDecimalSeparator = ".";
            return value.ToString(format);
        }

        /// <summary>
        /// Falls back to the value's own ToString; enum values come out as their member names.
        /// </summary>
        public static string toUnifiedString(object value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Parses legacy numbers written with either decimal separator and returns NaN, instead of
        /// throwing, for null, empty or unparsable text. The separator is guessed from the text:
        /// any '.' selects '.', otherwise any ',' selects ','. Example: "2.75" gives 2.75 and "abc"
        /// gives NaN.
        /// </summary>
        public static double safeToDouble(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return double.NaN;
            }

            NumberFormatInfo format = new NumberFormatInfo();
            if (value.Contains('.'))
            {
                try
                {
                    format.NumberDecimalSeparator = ".";
                    return Convert.ToDouble(value, format);
                }
                catch (Exception) { }
            }
            else if (value.Contains(','))
            {
                try
                {
                    format.NumberDecimalSeparator = ",";
                    return Convert.ToDouble(value, format);
                }
                catch (Exception) { }
            }
            else
            {
                // Text with neither separator is parsed with a fresh NumberFormatInfo; for
                // example, "12" gives 12.
                try
                {
                    return Convert.ToDouble(value, format);
                }
                catch (Exception) { }
            }
            return double.NaN;
        }


        /// <summary>
        /// Scales a legacy volume by ten; for example, 7 becomes 70.
        /// </summary>
        public static int volumeToPercent(int volume)
        {
            return volume * 10;
        }

        public static string volumeToUnifiedFormat(int volume)
        {
            return toUnifiedString(volumeToPercent(volume));
        }

        /// <summary>
        /// Decides whether an id is converted to its standard event. Outside auto-convert mode this
        /// is always true. In auto-convert mode it is true only for auto-detected events (an id in
        /// the capabilities set, or a composite with such a sub-event) or when
        /// AutoConvertManuallyDetectedEvents is on. Callers use a custom event id when it returns
        /// false.
        /// </summary>
        public static bool ConvertEvent(string id)
        {
            return !ScenEdit.Get().AutoConvert || Unified.AutoConvertManuallyDetectedEvents || isAutoDetectedEvent(id);
        }

        /// <summary>
        /// Convenience overload that discards the matched mapping entry.
        /// </summary>
        public static string getEventFromDocName(string name, bool isNegatedEvent = false)
        {
            AltIdInfo altIdInfo;
            return getEventFromDocName(name, isNegatedEvent, out altIdInfo);
        }

        /// <summary>
        /// Maps a legacy doc name to a standard id through doc2Id, or through doc2NegatedId for
        /// negated events. An unmapped name is logged and then resolved like a tag by
        /// getStandardEventId, which ignores drug mappings and returns a custom id when nothing
        /// matches; altIdInfo is then that lookup's entry or null.
        /// </summary>
        public static string getEventFromDocName(string name, bool isNegatedEvent, out AltIdInfo altIdInfo)
        {
            altIdInfo = null;
            if (isNegatedEvent)
            {
                if (doc2NegatedId.ContainsKey(name))
                {
                    altIdInfo = doc2NegatedId[name];
                    return altIdInfo.StandardId;
                }
                else
                {
                    log(LogCategoryEnum.Conversion, "Could not find negated doc name in event capabilities: " + name);
                    return getStandardEventId(name, out altIdInfo);
                }
            }
            else
            {
                if (doc2Id.ContainsKey(name))
                {
                    altIdInfo = doc2Id[name];
                    return altIdInfo.StandardId;
                }
                else
                {
                    log(LogCategoryEnum.Conversion, "Could not find doc name in event capabilities: " + name);
                    return getStandardEventId(name, out altIdInfo);
                }
            }
        }

        public static string getEventIdFromTag(string tag, bool isNegatedEvent = false)
        {
            AltIdInfo altIdInfo;
            return getEventIdFromTag(tag, isNegatedEvent, out altIdInfo);
        }

        /// <summary>
        /// The same lookup for legacy tags, through tag2Id or tag2NegatedId, except that unmapped
        /// tags are not logged before the getStandardEventId fallback.
        /// </summary>
        public static string getEventIdFromTag(string tag, bool isNegatedEvent, out AltIdInfo altIdInfo)
        {
            altIdInfo = null;
            if (isNegatedEvent)
            {
                if (tag2NegatedId.ContainsKey(tag))
                {
                    altIdInfo = tag2NegatedId[tag];
                    return altIdInfo.StandardId;
                }
                else
                {
                    return getStandardEventId(tag, out altIdInfo);
                }
            }
            else
            {
                if (tag2Id.ContainsKey(tag))
                {
                    altIdInfo = tag2Id[tag];
                    return altIdInfo.StandardId;
                }
                else
                {
                    return getStandardEventId(tag, out altIdInfo);
                }
            }
        }

        /// <summary>
        /// Maps short legacy parameter names to response id strings. Matching is case-sensitive.
        /// Unknown names, and BLEEDINGFLOW, give an empty string, which callers can treat as no
        /// mapping.
        /// </summary>
        public static string getEventFromInternalName(string name)
        {
            switch (name)
            {
                case "RR": return AllResponsesEnumToString(AllResponsesEnum.RespirationRate_BPM);
                case "SPO2": return AllResponsesEnumToString(AllResponsesEnum.SpO2_percent);
                case "HR": return AllResponsesEnumToString(AllResponsesEnum.HeartRate_BPM);
                case "BPSys": return AllResponsesEnumToString(AllResponsesEnum.SystemicArterialSystolic_mmHg);
                case "BPDia": return AllResponsesEnumToString(AllResponsesEnum.SystemicArterialDiastolic_mmHg);
                case "PAPSys": return AllResponsesEnumToString(AllResponsesEnum.PulmonaryArterySystolic_mmHg);
                case "PAPDia": return AllResponsesEnumToString(AllResponsesEnum.PulmonaryArteryDiastolic_mmHg);
                case "PAWP": return AllResponsesEnumToString(AllResponsesEnum.PulmonaryCapillaryWedge_mmHg);
                case "TEMP": return AllResponsesEnumToString(AllResponsesEnum.ManikinTemperature_C);
                case "PTEMP": return AllResponsesEnumToString(AllResponsesEnum.PatientTemperature_C);
                case "CO2": return AllResponsesEnumToString(AllResponsesEnum.CO2_percent);
                case "CO": return AllResponsesEnumToString(AllResponsesEnum.VenousBloodO2ContentEstimate_percent);
                case "CVP": return AllResponsesEnumToString(AllResponsesEnum.CVP_mmHg);
                case "FIO2": return AllResponsesEnumToString(AllResponsesEnum.FIO2_percent);
                case "ETO2": return AllResponsesEnumToString(AllResponsesEnum.ETO2_percent);
                case "FIN2O": return AllResponsesEnumToString(AllResponsesEnum.FIN2O_percent);
                case "ETN2O": return AllResponsesEnumToString(AllResponsesEnum.ETN2O_percent);
                case "FIANES": return AllResponsesEnumToString(AllResponsesEnum.FIAnesthetic_percent);
                case "ETANES": return AllResponsesEnumToString(AllResponsesEnum.ETAnesthetic_percent);
                case "TOF": return AllResponsesEnumToString(AllResponsesEnum.TOF_percent);
                case "TOF4FR": return AllResponsesEnumToString(AllResponsesEnum.TOF4FR_percent);
                case "ICP": return AllResponsesEnumToString(AllResponsesEnum.ICP_mmHg);
                case "pH": return AllResponsesEnumToString(AllResponsesEnum.BloodPH);
                case "PTC": return AllResponsesEnumToString(AllResponsesEnum.PTC);

                case "BLEEDINGFLOW": return "";
                case "FBAO": return AllResponsesEnumToString(AllResponsesEnum.FBAO_mmHg);

                default:
                    {
                        return "";
                    }
            }
        }

        /// <summary>
        /// True only for the two global IV and IO doc names; getConditionFromDocName turns these
        /// into event-count conditions instead of event conditions.
        /// </summary>
        public static bool IsGlobalDocEvent(string name)
        {
            string[] globalDocEvents = new string[]
            {
			    "Insert IV global",
			    "Insert IO global"
            };
            foreach (string ite in globalDocEvents)
            {
                if (ite == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the caller must not convert the event itself. Standard ids starting
        /// with "DoNotConvert" are dropped. Three legacy tags are replaced by fixed standard events
        /// added in the original category, with their unset events and with sub-events shown. The
        /// oxygen dialog tag yields two events, one for giving oxygen and one for removing the
        /// device.
        /// </summary>
        public static bool HandleExceptionEvents(string standardId, string tag, string originalCategory)
        {
            if ((!string.IsNullOrEmpty(standardId)) && standardId.StartsWith("DoNotConvert"))
            {
                return true;
            }

            if (tag == "OpenOxygenDialog")
            {
                AddCustomEvent("Zalrevel.Event.Administer oxygen", "", originalCategory, true, true);
                AddCustomEvent("Zalrevel.Event.Remove oxygen device", "", originalCategory, true, true);
                return true;
            }
            else if (tag == "StopUpperBleeding")
            {
                AddCustomEvent("Zalrevel.Event.Stop upper bleeding", "", originalCategory, true, true);
                return true;
            }
            else if (tag == "StopLowerBleeding")
            {
                AddCustomEvent("Zalrevel.Event.Stop lower bleeding", "", originalCategory, true, true);
                return true;
            }
            return false;

        }

        /// <summary>
        /// Places a legacy classic event in category. Drug mappings go through getDrugCondition for
        /// its side effect of adding the drug event; when the drug cannot be resolved or
        /// ConvertEvent rejects the id, a custom event for the legacy id is added instead. Other
        /// ids are added as their standard or custom id, with the legacy id as legacy name, when
        /// ConvertEvent allows it.
        /// </summary>
        public static void AddClassicEvent(string id, string category)
        {
            AltIdInfo outAltIdInfo;
            // includeDrugs is true so that drug mappings come back with their entry instead of
            // being turned into custom ids.
            string standardId = getStandardEventId(id, out outAltIdInfo, true);

            if (outAltIdInfo != null && outAltIdInfo.StandardId.StartsWith(DrugIdPrefix))
            {
                if (!ConvertEvent(id))
                {
                    AddCustomEvent(getCustomEventId(id), null, category, false, false);
                    return;
                }

                Zalrevel.ScenarioFileLib.IConditionType outCondition;
                AdminType? rt;
                // A rate unit forces the infusion route with IV as alternative; otherwise the
                // routes come from the mapping's route list.
                var adminTypes = tryGetRoutesFromString(outAltIdInfo.Route, outAltIdInfo.Unit, out rt);


                // Only the null check matters here; the built condition is discarded. A null
                // result means the drug is unknown to the drug library or none of the routes has a
                // concentration.
                if (getDrugCondition(outAltIdInfo.StandardId.Substring(DrugIdPrefix.Length), adminTypes, rt, outAltIdInfo.Dose, outAltIdInfo.Unit, category, out outCondition) == null)
                {
                    AddCustomEvent(getCustomEventId(id), null, category, false, false);
                }
            }
            else
            {
                if (ConvertEvent(standardId))
                {
                    AddCustomEvent(standardId, id, category);
                }
                else
                {
                    AddCustomEvent(getCustomEventId(id), null, category, false, false);
                }
            }
        }

        /// <summary>
        /// Adds id to categories under category, once per id. The category is appended to the id's
        /// explicit list, which add2Categories prefers over the library default, so this can move a
        /// library event into another category. It has no effect when a condition has already
        /// placed the id, because add2Categories then does nothing.
        /// </summary>
        public static void AddCustomEvent(string id, string legacyName, string category, bool includeUnsetEventIfExists = false, bool forceShowSubEvents = false)
        {
            bool includedUnsetEvent = false;

            // For the main id of an auto-toggle pair, the unset event is added as well, in the
            // same category, with each side's legacy name taken from its own id.
            if (includeUnsetEventIfExists && eventId2AutoToggleEventData.ContainsKey(id) && eventId2AutoToggleEventData[id].Id == id)
            {
                includedUnsetEvent = true;
                // The legacy name becomes the id minus "Zalrevel.Event.". This assumes the id
                // carries that prefix, which holds for the auto-toggle ids this branch is meant
                // for.
                legacyName = id.Substring(STANDARD_EVENT_ID_PREFIX.Length);
            }

            // Later calls for the same id are ignored, even with another category; the unset-event
            // step below still runs.
            if (!customEvents.ContainsKey(id))
            {
                customEvents.Add(id, new CustomEventData() { Category = category });

                if (!eventId2Categories.ContainsKey(id))
                {
                    eventId2Categories.Add(id, new List<string>());
                }

                if (!eventId2Categories[id].Contains(category))
                {
                    eventId2Categories[id].Add(category);
                }

                add2Categories(id, legacyName, null, forceShowSubEvents);
            }

            if (includedUnsetEvent)
            {
                legacyName = eventId2AutoToggleEventData[id].UnsetEvent.Id.Substring(STANDARD_EVENT_ID_PREFIX.Length);
                // The recursive call leaves includeUnsetEventIfExists at false, so it adds only
                // the unset event and stops.
                AddCustomEvent(eventId2AutoToggleEventData[id].UnsetEvent.Id, legacyName, category);
            }
        }

        /// <summary>
        /// Removes plain event items with this id from every category, then deletes each category
        /// left empty, including categories that were already empty. usedIds keeps the id, so
        /// add2Categories will not place it again afterwards.
        /// </summary>
        public static void RemoveCustomEvent(string id)
        {
            if (customEvents.ContainsKey(id))
            {
                customEvents.Remove(id);
            }

            List<string> catergoriesToRemove = new List<string>();
            foreach (KeyValuePair<string, List<Zalrevel.ScenarioFileLib.AnyViewItemType>> p in categories)
            {
                List<Zalrevel.ScenarioFileLib.AnyViewItemType> toRemove = new List<Zalrevel.ScenarioFileLib.AnyViewItemType>();
                foreach (var c in p.Value)
                {
                    if (c.event_ != null && c.event_.Id == id)
                    {
                        toRemove.Add(c);
                    }
                }
                foreach (var r in toRemove)
                {
                    p.Value.Remove(r);
                }
                if (p.Value.Count == 0)
                {
                    catergoriesToRemove.Add(p.Key);
                }
            }
            foreach (var c in catergoriesToRemove)
            {
                categories.Remove(c);
            }
        }

        /// <summary>
        /// Adds a drug event from a drug enum string and a route string. Unless the route is "AR",
        /// the first concentration for that route supplies a preselected admin; without a matching
        /// concentration, the default concentration's route is preselected instead. Unknown drugs
        /// are only logged.
        /// </summary>
        public static void AddDrugEvent(string id, string category, string route)
        {
            Drug drug = DrugList.get().getDrugFromDrugEnumString(id);
            if (drug != null)
            {
                DrugLib.AdminType type = DrugList.get().enumStringToRoute(route);
                Concentration concentration;
                DrugLib.Unit unit;
                bool relativePatientWeight;

                // A dose of 0.0 with no unit makes tryGetConcentration use the concentration's
                // rate unit and derive per-weight dosing from it.
                if (route != "AR" && tryGetConcentration(drug, type, 0.0, null, out concentration, out unit, out relativePatientWeight))
                {
                    AddDrugEvent(drug, category, new List<AdminInfo>() { new AdminInfo() { concentration = concentration, relativePatientWeight = relativePatientWeight } });
                }
                else
                {
                    AddDrugEvent(drug, category, new List<AdminInfo>());
                }
            }
            else
            {
                log(LogCategoryEnum.Conversion, "Drug not found: " + id);
            }
        }

        /// <summary>
        /// Builds the drug's view item and places it in category unless an equivalent item is
        /// already there. Each route gets one admin entry: all concentrations of the drug first
        /// (skipped for an infusion stop), then adminInfos, which overwrite the entry of their
        /// route.
        /// </summary>
        public static void AddDrugEvent(Drug drug, string category, List<AdminInfo> adminInfos = null, bool isInfusionStop = false)
        {
            Zalrevel.ScenarioFileLib.DrugEventType newEvent = null;

            if (newEvent == null)
            {
                newEvent = new Zalrevel.ScenarioFileLib.DrugEventType();
                // The id is the drug prefix plus the library's drug id; the duplicate check below
                // compares on this same string.
                newEvent.Id = DRUG_ID_PREFIX + drug.getId();
            }

            if (!isInfusionStop)
            {
                List<AdminInfo> allConcentrations = new List<AdminInfo>();
                foreach (Concentration concentration in drug.getConcentrations())
                {
                    allConcentrations.Add(new AdminInfo() { concentration = concentration });
                }

                addDrugAdminsToDrug(drug, newEvent, allConcentrations);
            }

            // Applied after the defaults so that a given dose or unit overwrites the default entry
            // of the same route instead of adding a second one.
            addDrugAdminsToDrug(drug, newEvent, adminInfos);

            // Preselects the route of the first adminInfo. For an infusion stop, that admin is
            // also marked as stopping and its display name gets a ", Stop" suffix. Only the first
            // admin with that route is touched.
            if (adminInfos != null && adminInfos.Count > 0)
            {
                string preselectedRoute = toUnifiedString(adminInfos[0].concentration.getRoute());

                foreach (var element in newEvent.DrugAdminCol)
                {
                    if (element.RouteEnumId == preselectedRoute)
                    {
                        element.PreselectInView = true;

                        if (isInfusionStop)
                            {
                                element.StopAdmin = true;
                                element.VSIITmpDisplayName = element.VSIITmpDisplayName + ", Stop";
                            }
                        break;
                    }
                }
            }
            else
            {
                // Without adminInfos, the default concentration's route is preselected and
                // labelled with the drug name alone.
                string preselectedRoute = toUnifiedString(drug.getDefaultConcentration().getRoute());

                foreach (var element in newEvent.DrugAdminCol)
                {
                    if (element.RouteEnumId == preselectedRoute)
                    {
                        element.PreselectInView = true;
                        element.VSIITmpDisplayName = string.Format("{0}", drug.getName());
                        break;
                    }
                }
            }

            DrugEventType identicalEvent = null;
            bool identical = false;

            // An existing drug event with the same id counts as equivalent when no adminInfos were
            // given, or when compareDrugEvents finds the same preselected route and default dose.
            // A different dose or route therefore adds a second item for the same drug.
            if (drugEventsInUse.Count > 0)
            {
                foreach (DrugEventData data in drugEventsInUse)
                {
                    DrugEventType existingEvent = data.AnyViewItem.DrugEvent;

                    if (existingEvent.Id == DRUG_ID_PREFIX + drug.getId())
                    {
                        identicalEvent = existingEvent;

                        if (adminInfos == null || (adminInfos.Count() == 0))
                        {
                            identical = true;
                        }
                        else
                        {
                            if (compareDrugEvents(newEvent, identicalEvent))
                            {
                                identical = true;
                            }
                        }
                    }
                }
            }

            // Only new drug events are recorded and placed; the category is created on demand.
            if (!identical)
            {
                var anyViewItem = new Zalrevel.ScenarioFileLib.AnyViewItemType();
                anyViewItem.DrugEvent = newEvent;

                DrugEventData eventData = new DrugEventData() { AnyViewItem = anyViewItem, Category = category };
                drugEventsInUse.Add(eventData);

                if (!categories.ContainsKey(eventData.Category))
                {
                    categories.Add(eventData.Category, new List<Zalrevel.ScenarioFileLib.AnyViewItemType>());
                }
                categories[eventData.Category].Add(eventData.AnyViewItem);
            }
        }

        /// <summary>
        /// Two drug events are equal when their ids match and the last preselected admin of each
        /// has the same route and either no dose on both sides or the same default dose. Example:
        /// the same drug and route with defaults 1 and 2 compare unequal.
        /// </summary>
        private static bool compareDrugEvents(DrugEventType X, DrugEventType Y)
        {
            DrugAdminType preselectedRouteX = null;
            foreach (DrugAdminType admin in X.DrugAdminCol)
            {
                if (admin.PreselectInView)
                {
                    preselectedRouteX = admin;
                }
            }

            DrugAdminType preselectedRouteY = null;
            foreach (DrugAdminType admin in Y.DrugAdminCol)
            {
                if (admin.PreselectInView)
                {
                    preselectedRouteY = admin;
                }
            }

            if (X.Id == Y.Id && preselectedRouteX.RouteEnumId == preselectedRouteY.RouteEnumId &&
                ((preselectedRouteX.DoseOrRate == null && preselectedRouteY.DoseOrRate == null) ||
                (preselectedRouteX.DoseOrRate != null && preselectedRouteY.DoseOrRate != null && preselectedRouteX.DoseOrRate.DefaultValue == preselectedRouteY.DoseOrRate.DefaultValue)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Merges admin data into the drug event, one DrugAdminType per route id: an existing entry
        /// for the route is overwritten, otherwise a new one is appended. A null or empty list
        /// leaves the event unchanged.
        /// </summary>
        private static void addDrugAdminsToDrug(Drug drug, DrugEventType drugEvent, List<AdminInfo> adminInfos)
        {
            if (adminInfos != null && adminInfos.Count() > 0)
            {
                foreach (var adminInfo in adminInfos)
                {
                    string id = toUnifiedString(adminInfo.concentration.getRoute());

                    DrugAdminType newAdmin = null;
                    foreach (DrugAdminType admin in drugEvent.DrugAdminCol)
                    {
                        if (admin.RouteEnumId == id)
                        {
                            newAdmin = admin;
                            break;
                        }
                    }
                    if (newAdmin == null)
                    {
                        newAdmin = new DrugAdminType();
                        newAdmin.RouteEnumId = id;
                        drugEvent.DrugAdminCol.Add(newAdmin);
                    }

                    if (adminInfo.concentration != null)
                    {
                        newAdmin.Concentration = new DrugConcentrationType();
                        newAdmin.Concentration.ConcentrationValue = adminInfo.concentration.getValue();
                        newAdmin.Concentration.DividendUnit = adminInfo.concentration.getConcentrationUnitDividend();
                        newAdmin.Concentration.DivisorUnit = adminInfo.concentration.getConcentrationUnitDivisor();

                        // A concentration with a dividend unit but no divisor unit, for example
                        // "mg" alone, is expressed per dose.
                        if (!string.IsNullOrEmpty(newAdmin.Concentration.DividendUnit) && string.IsNullOrEmpty(newAdmin.Concentration.DivisorUnit))
                        {
                            newAdmin.Concentration.DivisorUnit = "dose";
                        }

                        AdminType route = adminInfo.concentration.getRoute();

                        // IV and IVmicro are the routes that getDrugCondition treats as infusions;
                        // they take the rate branch below.
                        bool isSingleDoseDrug = route == AdminType.IV || route == AdminType.IVmicro;

                        // An explicit dose overrides the concentration's default, but 0 counts as
                        // no dose, the same as NaN.
                        double selectedDose = adminInfo.concentration.getDefaultDose();
                        if (!Double.IsNaN(adminInfo.dose) && adminInfo.dose != 0)
                        {
                            selectedDose = adminInfo.dose;
                        }

                        newAdmin.DoseOrRate = new DrugDoseOrRateType();
                        newAdmin.DoseOrRate.DefaultValue = selectedDose;
                        newAdmin.DoseOrRate.MaxValue = adminInfo.concentration.getMaxDose();
                        newAdmin.DoseOrRate.MinValue = adminInfo.concentration.getDoseIncrement();
                        newAdmin.DoseOrRate.DisplayDecimals = adminInfo.concentration.getDoseDecimals();

                        // Widens the range so that it contains the chosen dose: a default of 5
                        // with maximum 4 raises the maximum to 5, and a dose increment above the
                        // dose lowers the minimum to the dose.
                        if (newAdmin.DoseOrRate.MaxValue < selectedDose)
                        {
                            newAdmin.DoseOrRate.MaxValue = selectedDose;
                        }

                        if (newAdmin.DoseOrRate.MinValue > selectedDose)
                        {
                            newAdmin.DoseOrRate.MinValue = selectedDose;
                        }

                        DrugLib.UnitValue actualDose;
                        // Unit of the chosen dose. For infusions it is the given unit, with its
                        // time divisor recorded when it is a rate, or else the concentration's
                        // rate unit. For other routes it is the given unit when a dose was given,
                        // and the concentration's dose unit otherwise.
                        if (isSingleDoseDrug)
                        {
                            if (adminInfo.unit != null)
                            {
                                if (adminInfo.unit.unitIsRate())
                                {
                                    newAdmin.DoseOrRate.InfusionRateUnit = adminInfo.unit.divisor().ToString();
                                }
                                actualDose = new DrugLib.UnitValue(selectedDose, adminInfo.unit);
                            }
                            else
                            {
                                DrugLib.Unit rateUnit = adminInfo.concentration.getRateUnit();
                                newAdmin.DoseOrRate.InfusionRateUnit = rateUnit.divisor().ToString();
                                actualDose = new DrugLib.UnitValue(selectedDose, rateUnit);
                            }
                        }
                        else if (!double.IsNaN(adminInfo.dose))
                        {
                            actualDose = new DrugLib.UnitValue(adminInfo.dose, adminInfo.unit);
                        }
                        else
                        {
                            actualDose = new DrugLib.UnitValue(selectedDose, adminInfo.concentration.getUnitFromString(adminInfo.concentration.getDoseUnitName()));
                        }

                        // Weight-relative doses allow the weight-based adjustment options; all
                        // others allow None and Ich.
                        if (adminInfo.relativePatientWeight == true)
                        {
                            newAdmin.DoseOrRate.IsRelativePatientWeight = true;

                            newAdmin.AllowAdjustingCol.Clear();
                            newAdmin.AllowAdjustingCol.Add(DoseAdjustEnum.Weight);
                            newAdmin.AllowAdjustingCol.Add(DoseAdjustEnum.WeightIchFactor);
                        }
                        else
                        {
                            newAdmin.AllowAdjustingCol.Clear();
                            newAdmin.AllowAdjustingCol.Add(DoseAdjustEnum.None);
                            newAdmin.AllowAdjustingCol.Add(DoseAdjustEnum.Ich);
                        }

                        // The factor relates the displayed dose to its normalized value: if
                        // normalizeUnit turns 500 of the given unit into 0.5, the factor is 0.001.
                        actualDose = adminInfo.concentration.normalizeUnit(actualDose, 1.0);
                        newAdmin.DoseOrRate.ConversionFactorToISO = actualDose.value / selectedDose;
                    }

                    // A 0/0 ratio, for example a chosen dose of 0 that normalizes to 0, gives NaN
                    // and is stored as 0.
                    if (double.IsNaN(newAdmin.DoseOrRate.ConversionFactorToISO))
                    {
                        newAdmin.DoseOrRate.ConversionFactorToISO = 0;
                    }

                    // Temporary display name
                    newAdmin.VSIITmpDisplayName = string.Format("{0}, {1}", drug.getName(), DrugList.get().getRouteName(adminInfo.concentration.getRoute()));
                    // When a dose was given, the label gets the default dose and the
                    // concentration's dose unit, plus "/kg" for weight-relative doses, giving for
                    // example "<drug>, <route>, 2 mg/kg".
                    if (!double.IsNaN(adminInfo.dose) && newAdmin.DoseOrRate != null)
                    {
                        newAdmin.VSIITmpDisplayName = newAdmin.VSIITmpDisplayName + string.Format(", {0} {1}", newAdmin.DoseOrRate.DefaultValue, adminInfo.concentration.getDoseUnitName());
                        if (adminInfo.relativePatientWeight)
                        {
                            newAdmin.VSIITmpDisplayName = newAdmin.VSIITmpDisplayName + pwUnit;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload that discards the mapping entry and never returns drug ids.
        /// </summary>
        public static string getStandardEventId(string tag)
        {
            AltIdInfo altIdInfo;
            return getStandardEventId(tag, out altIdInfo);
        }

        /// <summary>
        /// Looks the mangled tag up in altIdMap, first with the classic prefix, then with the
        /// custom prefix. A found standard id is returned with its entry, but drug ids only when
        /// includeDrugs is true. Otherwise altIdInfo is null and the result is a custom id built
        /// from the unmangled tag. Example: tag " Chest/compressions " tries the classic prefix
        /// plus "Chest_compressions", then the custom prefix plus the same.
        /// </summary>
        public static string getStandardEventId(string tag, out AltIdInfo altIdInfo, bool includeDrugs = false)
        {
            String mangledTag = getMangledEventId(tag);

            string standardId = null;

            // Check for classic ID
            if (altIdMap.TryGetValue(CLASSIC_EVENT_ID_PREFIX + mangledTag, out altIdInfo))
            {
                standardId = altIdInfo.StandardId;
            }
            else if (altIdMap.TryGetValue(Unified.CUSTOM_EVENT_ID_PREFIX + mangledTag, out altIdInfo))
            {
                standardId = altIdInfo.StandardId;
            }

            if (string.IsNullOrEmpty(standardId) || (!includeDrugs && standardId.StartsWith(DrugIdPrefix)))
            {
                altIdInfo = null;
                return getCustomEventId(tag);
            }

            return standardId;
        }

        public static string getCustomEventId(string tag)
        {
            return Unified.CUSTOM_EVENT_ID_PREFIX + tag;
        }

        public static void simboxLog(string message)
        {
        }

        /// <summary>
        /// Appends the trimmed message to its category's list, creating the list on first use.
        /// Messages are discarded while logData is null, and so are messages in categories that
        /// have no list (OtherError, Exception, ERROR).
        /// </summary>
        public static void log(LogCategoryEnum category, string message)
        {
            if (logData == null)
                return;

            string trimmedMessage = message.Trim();

            switch (category)
            {
                case LogCategoryEnum.Fatal:
                    {
                        if (logData.Fatal == null)
                        {
                            logData.Fatal = new List<string>();
                        }
                        logData.Fatal.Add(trimmedMessage);
                        break;
                    }
                case LogCategoryEnum.Conversion:
                    {
                        if (logData.Conversion == null)
                        {
                            logData.Conversion = new List<string>();
                        }
                        logData.Conversion.Add(trimmedMessage);
                        break;
                    }
                case LogCategoryEnum.FileAccess:
                    {
                        if (logData.FileAccess == null)
                        {
                            logData.FileAccess = new List<string>();
                        }
                        logData.FileAccess.Add(trimmedMessage);
                        break;
                    }
                case LogCategoryEnum.SimStore:
                    {
                        if (logData.SimStore == null)
                        {
                            logData.SimStore = new List<string>();
                        }
                        logData.SimStore.Add(trimmedMessage);
                        break;
                    }
                case LogCategoryEnum.License:
                    {
                        if (logData.License == null)
                        {
                            logData.License = new List<string>();
                        }
                        logData.License.Add(trimmedMessage);
                        break;
                    }
                case LogCategoryEnum.Misc:
                    {
                        if (logData.Misc == null)
                        {
                            logData.Misc = new List<string>();
                        }
                        logData.Misc.Add(trimmedMessage);
                        break;
                    }

            }
        }

        /// <summary>
        /// Closing the log and naming its file are both delegated to Params.
        /// </summary>
        public static void closeLog()
        {
            SimMan.Params.closeLog();
        }

        public static string LogFilename
        {
            get
            {
                return SimMan.Params.LogFilename;
            }
        }

        /// <summary>
        /// Message categories for log; only the first six have lists in ConversionLogData.
        /// </summary>
        public enum LogCategoryEnum
        {
            Fatal = 0,
            Conversion = 1,
            FileAccess = 2,
            SimStore = 3,
            License = 4,
            Misc = 5,
            OtherError = 6,
            Exception = 7,
            ERROR = 8,
        }

        public enum VitalSimMode
        {
            UNKNOWN = 0,
            MALE = 1,
            FEMALE = 2,
            CHILD = 3,
            INFANT = 4,
            MCK_BASIC = 6,
            ALSSIM = 7,
            SIMJUNIOR = 8,
            SIMJUNIOR_ALSSIM = 9,
            SIMNEWB = 10,
            RASIM = 255,
        }

        /// <summary>
        /// Error log path for the current scenario: the scenario id plus ".errlog", in the
        /// scenario's folder.
        /// </summary>
        static string ConversionLog;
        /// <summary>
        /// Starts a scenario conversion. An error log holding only a fatal failure message is
        /// written first, and a fresh logData is started. If conversion aborts before
        /// SignalConversionEnd, that file stays behind as the failure record; otherwise
        /// SignalConversionEnd overwrites or deletes it.
        /// </summary>
        public static void SignalConversionBegin(string path, string scenarioId)
        {
            Unified.scenarioId = scenarioId;

            ConversionLog = Path.Combine(path, scenarioId + ".errlog");
            logData = new Unified.ConversionLogData();

            log(LogCategoryEnum.Fatal, String.Format("Conversion of scenario failed..."));

            SaveLog();

            logData = new Unified.ConversionLogData();
            try
            {
                // The pipe name depends on handler mode. If no listener answers within 1000 ms,
                // progressWriter stays null and progress updates are dropped.
                NamedPipeClientStream client = new NamedPipeClientStream(".", ProgressPipeName, PipeDirection.Out);
                client.Connect(1000);
                progressWriter = StreamWriter.Synchronized(new StreamWriter(client));
            }
            catch (Exception)
            {
                progressWriter = null;
            }
        }

        /// <summary>
        /// Registers a converted handler's error log for merging; handlers that converted without
        /// problems have no log file and are skipped.
        /// </summary>
        public static void SignalConversionIntermediate(string path, string handlerId)
        {
            string log = Path.Combine(path, handlerId + ".errlog");

            if (File.Exists(log))
            {
                intermediateLogs.Add(log);
            }
        }

        /// <summary>
        /// Finishes a conversion: closes the progress pipe, imports the lines of logFilename as
        /// Misc messages, merges the registered handler logs, and then writes or deletes the
        /// scenario's error log through SaveLog.
        /// </summary>
        public static void SignalConversionEnd(string logFilename)
        {
            if (progressWriter != null)
            {
                try
                {
                    progressWriter.Close();
                    progressWriter = null;
                }
                catch (Exception) { }
            }

            if (!String.IsNullOrEmpty(logFilename))
            {
                using (StreamReader reader = new StreamReader(logFilename))
                {
                    // Reading stops at end of file or at the first empty line, whichever comes
                    // first.
                    while (true)
                    {
                        string line = reader.ReadLine();
                        if (String.IsNullOrEmpty(line))
                            break;

                        line = line.Trim();

                        log(LogCategoryEnum.Misc, line);
                    }
                }
            }

            if (intermediateLogs.Count() > 0)
            {
                foreach (var file in intermediateLogs)
                {
                    // Handler messages are prefixed with the log's file name without extension;
                    // for example, "h1.errlog" gives "h1: ".
                    var trimmedFilename = Path.GetFileNameWithoutExtension(file) + ": ";

                    // Unreadable handler logs give null and are skipped.
                    var subData = LoadLog(file);
                    if (subData != null)
                    {
                        foreach (var message in subData.Fatal)
                        {
                            if (logData.Fatal == null)
                            {
                                logData.Fatal = new List<string>();
                            }
                            logData.Fatal.Add(trimmedFilename + message.Trim());
                        }
                        foreach (var message in subData.Conversion)
                        {
                            if (logData.Conversion == null)
                            {
                                logData.Conversion = new List<string>();
                            }
                            logData.Conversion.Add(trimmedFilename + message.Trim());
                        }
                        foreach (var message in subData.FileAccess)
                        {
                            if (logData.FileAccess == null)
                            {
                                logData.FileAccess = new List<string>();
                            }
                            logData.FileAccess.Add(trimmedFilename + message.Trim());
                        }
                        foreach (var message in subData.SimStore)
                        {
                            if (logData.SimStore == null)
                            {
                                logData.SimStore = new List<string>();
                            }
                            logData.SimStore.Add(trimmedFilename + message.Trim());
                        }
                        foreach (var message in subData.Misc)
                        {
                            if (logData.Misc == null)
                            {
                                logData.Misc = new List<string>();
                            }
                            logData.Misc.Add(trimmedFilename + message.Trim());
                        }
                    }
                }
            }

            SaveLog();
        }

        /// <summary>
        /// Deserializes a conversion log; any failure, including a corrupt file, gives null.
        /// </summary>
        private static Unified.ConversionLogData LoadLog(string path)
        {
            Unified.ConversionLogData conversionData = null;
            try
            {
                var serializer = new XmlSerializer(typeof(Unified.ConversionLogData));
                using (Stream stream = File.Open(path, FileMode.OpenOrCreate)) // Allow room for expansion during creation
                {
                    conversionData = ((Unified.ConversionLogData)serializer.Deserialize(stream));
                }
            }
            catch
            {
            }
            return conversionData;
        }

        /// <summary>
        /// Writes logData when at least one category has a list, without an XML declaration or
        /// namespace declarations and with newlines in messages entitized. Otherwise it deletes any
        /// existing log, so an absent file means the conversion succeeded.
        /// </summary>
        private static void SaveLog()
        {
            if (logData.Fatal != null || logData.Conversion != null || logData.FileAccess != null || logData.SimStore != null || logData.License != null || logData.Misc != null)
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;
                settings.NewLineHandling = NewLineHandling.Entitize;

                var xmlnsEmpty = new XmlSerializerNamespaces();
                xmlnsEmpty.Add("", "");

                var serializer = new XmlSerializer(typeof(Unified.ConversionLogData));
                using (XmlWriter writer = XmlWriter.Create(ConversionLog, settings))
                {
                    serializer.Serialize(writer, logData, xmlnsEmpty);
                }
            }
            else
            {
                if (File.Exists(ConversionLog))
                {
                    File.Delete(ConversionLog);
                }
            }
        }

        /// <summary>
        /// Scenario conversions and handler conversions report progress on different pipe names.
        /// </summary>
        public static string ProgressPipeName
        {
            get
            {
                if (!ScenEdit.IsHandlerMode())
                    return "ScenarioConversionStatusPipe";

                else
                    return "HandlerConversionStatusPipe";
            }
        }

        /// <summary>
        /// Writes a progress line indented by three spaces per level; for example, indentation 2
        /// prefixes six spaces. Each line is flushed so the listener gets it at once, and write
        /// failures are ignored.
        /// </summary>
        public static void ProgressUpdate(String message, int indentation)
        {
            if (progressWriter != null)
            {
                string trimmedMessage = "";
                for (int i = 0; i < indentation; i++)
                {
                    trimmedMessage += "   ";
                }
                try
                {
                    progressWriter.WriteLine(trimmedMessage + message);
                    progressWriter.Flush();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Maps legacy scenario extensions to the unified scenario extension, and everything else,
        /// handler extensions and unknown ones alike, to the handler extension. The comparison is
        /// case-sensitive, so ".SCE" maps to the handler extension.
        /// </summary>
        public static string GetUnifiedExtension(string oldExtension)
        {
            switch (oldExtension)
            {
                case ".sce":
                case ".scb":
                case ".sct":
                case ".sca":
                case ".scj":
                case ".scm":
                case ".scn":
                    {
                        return SCENARIO_FILE_EXTENSION_UNIFIED;
                    }
                default:
                    {
                        return HANDLER_FILE_EXTENSION_UNIFIED;
                    }
            }
        }

        /// <summary>
        /// Registers a user variable once per name, using the name also as its translatable display
        /// name. Later calls with the same name are ignored, even with a different type or initial
        /// value.
        /// </summary>
        public static void addUserDefinedVariable(string name, VariableTypeEnum type, string initialValue = null)
        {
            if (!userDefinedVariables.ContainsKey(name))
            {
                VariableDefinitionType variable = new VariableDefinitionType();
                variable.Name = getTranslatableString(name);
                variable.Type = type;
                if (initialValue != null)
                {
                    variable.InitialValue = initialValue;
                }
                userDefinedVariables.Add(name, variable);
            }
        }

        /// <summary>
        /// Appends every registered user variable to the document, creating the container only when
        /// there is something to add.
        /// </summary>
        public static void fillUserDefinedVariables(ScenarioFile doc)
        {
            if (userDefinedVariables != null && userDefinedVariables.Count() > 0)
            {
                if (doc.UserDefinedVariables == null)
                {
                    doc.UserDefinedVariables = new VariableDefinitionsType();
                }
                foreach (VariableDefinitionType variable in userDefinedVariables.Values)
                {
                    doc.UserDefinedVariables.VariableDefinitionCol.Add(variable);
                }
            }
        }

        /// <summary>
        /// In handler mode the name is prefixed with the scenario id set by SignalConversionBegin,
        /// for example "H1.ShockCount"; scenarios use the bare name.
        /// </summary>
        public static String getShockCountVariableName()
        {
            if (ScenEdit.IsHandlerMode())
                return scenarioId + "." + SHOCK_COUNT;
            else
                return SHOCK_COUNT;
        }

        /// <summary>
        /// Builds an And condition that is true when the energy-level event occurs and its value is
        /// greater than or equal to a braced reference to a threshold response, which is compared
        /// instead of a literal number.
        /// </summary>
        public static AnyConditionType getDefibrillationCondition()
        {
            AnyConditionType theCondition = new AnyConditionType();
            theCondition.AndCondition = new AndConditionType();
            theCondition.AndCondition.LeftTerm = getEventCondition();
            theCondition.AndCondition.LeftTerm.EventCondition.IdToTest = EnergyLevelEvent;
            theCondition.AndCondition.RightTerm = getEventValueCondition();
            theCondition.AndCondition.RightTerm.EventValueCondition.IdToTest = EnergyLevelEvent;
            theCondition.AndCondition.RightTerm.EventValueCondition.StringValue = "{Zalrevel.Response.Shock.Threshold_Joule}";
            theCondition.AndCondition.RightTerm.EventValueCondition.TestOperator = ConditionOperatorEnum.GREATER_EQUAL;
            return theCondition;
        }

        /// <summary>
        /// Uses the "Use defibrillator" tag through getConditionFromTag, which also places that
        /// event in categories.
        /// </summary>
        public static AnyConditionType getDefibrillationConditionNoShockEnergy()
        {
            AnyConditionType theCondition = new AnyConditionType();

            IConditionType outCondition;
            return getConditionFromTag("Use defibrillator", false, out outCondition);
        }

        /// <summary>
        /// Adds automatic execution elements for the shock counter and the four accumulating
        /// timers, each only if its user variable was registered. In handler mode they go into the
        /// first handler; otherwise into the handler with an empty name, and a handler is created
        /// when none fits. The counter and timer elements all receive storageId, and the
        /// handler-mode reset uses storageId + 1.
        /// </summary>
        public static void createAutomaticResponsesFrame(EventViewType eventView, uint storageId)
        {
            bool createShockCounter = false;
            foreach (var userVars in userDefinedVariables.Keys)
            {
                if (userVars == getShockCountVariableName())
                {
                    createShockCounter = true;
                    break;
                }
            }

            bool createCPRTimer = false;
            foreach (var userVars in userDefinedVariables.Keys)
            {
                if (userVars == CPR_TIMER)
                {
                    createCPRTimer = true;
                    break;
                }
            }

            bool createVentilationsTimer = false;
            foreach (var userVars in userDefinedVariables.Keys)
            {
                if (userVars == VENTILATIONS_TIMER)
                {
                    createVentilationsTimer = true;
                    break;
                }
            }

            bool createCompressionsTimer = false;
            foreach (var userVars in userDefinedVariables.Keys)
            {
                if (userVars == COMPRESSIONS_TIMER)
                {
                    createCompressionsTimer = true;
                    break;
                }
            }

            bool createPacingTimer = false;
            foreach (var userVars in userDefinedVariables.Keys)
            {
                if (userVars == PACING_TIMER)
                {
                    createPacingTimer = true;
                    break;
                }
            }

            HandlerExecutionElementsType autoResponses = null;
            if (createShockCounter || createCPRTimer || createVentilationsTimer || createCompressionsTimer || createPacingTimer)
            {

                if (eventView.Handlers == null)
                {
                    eventView.Handlers = new HandlersType();
                }

                if (ScenEdit.IsHandlerMode())
                {
                    autoResponses = eventView.Handlers.HandlerCol.FirstOrDefault(handlerType => handlerType != null);
                }
                else
                {
                    autoResponses = eventView.Handlers.HandlerCol.FirstOrDefault(handlerType => handlerType.Name.PrimitiveValue.Equals(""));
                }

                if (autoResponses == null)
                {
                    autoResponses = new HandlerExecutionElementsType();
                    eventView.Handlers.HandlerCol.Add(autoResponses);
                }
            }

            // Each qualifying defibrillation adds 1 to the counter; scenarios with Was3GScenario
            // set also require the energy threshold.
            if (createShockCounter)
            {
                ExecutionElementType execElement = new ExecutionElementType();
                execElement.StorageId = (storageId);
                execElement.DisplayName = getTranslatableString("Automatic responses");
                execElement.Conditions = new ConditionsType();
                AnyConditionType anyCondition = getDefibrillationConditionNoShockEnergy();
                if (ScenEdit.Get().Was3GScenario)
                {
                    anyCondition = getDefibrillationCondition();
                }
                execElement.Conditions.ConditionCol.Add(anyCondition);
                execElement.ExitResponse = new ResponseGroupType();
                SingleValueResponseType response = getUserDefinedVariableResponse(execElement.ExitResponse);
                response.Id = getShockCountVariableName();
                response.SetType = SetTypeEnum.SET_ADD;
                response.NewValue = toUnifiedString(1);

                autoResponses.ExecutionElementCol.Add(execElement);

                // Reset shock count at scenario start
                if (ScenEdit.IsHandlerMode())
                {
                    // The reset element takes the next storage id and fires once the time since
                    // start exceeds 0 seconds, setting the counter to 0.
                    execElement = new ExecutionElementType();
                    execElement.StorageId = (storageId + 1);
                    execElement.DisplayName = getTranslatableString("Initialize");
                    execElement.Conditions = new ConditionsType();
                    TimeoutConditionType eventCount = getTimeoutCondition(execElement.Conditions);
                    eventCount.TypeOfTimeout = TimeoutEnum.Start;
                    eventCount.TestOperator = TimeoutOperatorEnum.GREATER;
                    eventCount.Seconds = 0;
                    execElement.ExitResponse = new ResponseGroupType();
                    SingleValueResponseType resetResponse = getUserDefinedVariableResponse(execElement.ExitResponse);
                    resetResponse.Id = getShockCountVariableName();
                    resetResponse.NewValue = toUnifiedString(0);
                    autoResponses.ExecutionElementCol.Add(execElement);
                }
            }

            // For each timer, the start event starts the timer and the stop event sets it to Idle;
            // both events are placed in categories as a side effect.
            if (createCPRTimer)
            {
                getTimerStartStopAutoResponseEventOccurred(autoResponses, storageId, CPR_TIMER, "Zalrevel.Event.Start CPR", true);
                getTimerStartStopAutoResponseEventOccurred(autoResponses, storageId, CPR_TIMER, "Zalrevel.Event.Stop CPR", false);
            }

            if (createVentilationsTimer)
            {
                getTimerStartStopAutoResponseEventOccurred(autoResponses, storageId, VENTILATIONS_TIMER, "Zalrevel.Event.Start ventilations", true);
                getTimerStartStopAutoResponseEventOccurred(autoResponses, storageId, VENTILATIONS_TIMER, "Zalrevel.Event.Stop ventilations", false);
            }

            if (createCompressionsTimer)
            {
                getTimerStartStopAutoResponseEventOccurred(autoResponses, storageId, COMPRESSIONS_TIMER, "Zalrevel.Event.Start compressions", true);
                getTimerStartStopAutoResponseEventOccurred(autoResponses, storageId, COMPRESSIONS_TIMER, "Zalrevel.Event.Stop compressions", false);
            }

            if (createPacingTimer)
            {
                getTimerStartStopAutoResponseEventOccurred(autoResponses, storageId, PACING_TIMER, "Zalrevel.Event.Start pacing capture", true);
                getTimerStartStopAutoResponseEventOccurred(autoResponses, storageId, PACING_TIMER, "Zalrevel.Event.Stop pacing capture", false);
            }
        }

        /// <summary>
        /// Like getTimerStartStopAutoResponseEventOccurred, but it tests the event's current value
        /// instead of its occurrence: the start element fires while the value compares greater than
        /// an empty string, and the stop element while it equals the empty string.
        /// </summary>
        public static void getTimerStartStopAutoResponseEventOngoing(HandlerExecutionElementsType handler, uint storageId, string timerID, String eventID, bool start)
        {
            ExecutionElementType execElement = new ExecutionElementType();
            execElement.StorageId = storageId;
            execElement.DisplayName = getTranslatableString("Automatic responses");
            execElement.Conditions = new ConditionsType();
            AnyConditionType eventCondition = getEventValueCondition();
            eventCondition.EventValueCondition.IdToTest = eventID;
            eventCondition.EventValueCondition.StringValue = "";
            eventCondition.EventValueCondition.TestOperator = start ? ConditionOperatorEnum.GREATER : ConditionOperatorEnum.EQUAL;
            execElement.Conditions.ConditionCol.Add(eventCondition);
            execElement.ExitResponse = new ResponseGroupType();
            TimerVariableResponseType accCPRTimerResponse = getTimerVariableResponse(execElement.ExitResponse);
            accCPRTimerResponse.Id = timerID;
            accCPRTimerResponse.RunningStatus = start ? TimerStatusEnum.START : TimerStatusEnum.Idle;
            handler.ExecutionElementCol.Add(execElement);
            addRelevantViewItem(eventCondition.EventValueCondition);
        }

        /// <summary>
        /// Adds one execution element that sets timerID to START or Idle when eventID occurs, and
        /// places eventID in categories through addRelevantViewItem.
        /// </summary>
        public static void getTimerStartStopAutoResponseEventOccurred(HandlerExecutionElementsType handler, uint storageId, string timerID, String eventID, bool start)
        {
            ExecutionElementType execElement = new ExecutionElementType();
            execElement.StorageId = storageId;
            execElement.DisplayName = getTranslatableString("Automatic responses");
            execElement.Conditions = new ConditionsType();
            AnyConditionType eventCondition = getEventCondition();
            eventCondition.EventCondition.IdToTest = eventID;
            execElement.Conditions.ConditionCol.Add(eventCondition);
            execElement.ExitResponse = new ResponseGroupType();
            TimerVariableResponseType accCPRTimerResponse = getTimerVariableResponse(execElement.ExitResponse);
            accCPRTimerResponse.Id = timerID;
            accCPRTimerResponse.RunningStatus = start ? TimerStatusEnum.START : TimerStatusEnum.Idle;
            handler.ExecutionElementCol.Add(execElement);
            addRelevantViewItem(eventCondition.EventCondition);
        }

        /// <summary>
        /// Each call appends a new response, creating the Responses and SingleValueResponses
        /// containers on first use; the timer, media and user-variable variants below follow the
        /// same pattern.
        /// </summary>
        public static SingleValueResponseType getSingleValueResponse(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
        {
            if (responseGroup.Responses == null)
            {
                responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType();
            }
            if (responseGroup.Responses.SingleValueResponses == null)
            {
                responseGroup.Responses.SingleValueResponses = new Zalrevel.ScenarioFileLib.SingleValueResponsesType();
            }
            Zalrevel.ScenarioFileLib.SingleValueResponseType newResponse = new Zalrevel.ScenarioFileLib.SingleValueResponseType();
            responseGroup.Responses.SingleValueResponses.SingleValueResponseCol.Add(newResponse);
            return newResponse;
        }

        public static TimerVariableResponseType getTimerVariableResponse(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
        {
            if (responseGroup.Responses == null)
            {
                responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType();
            }
            if (responseGroup.Responses.TimerVariableResponses == null)
            {
                responseGroup.Responses.TimerVariableResponses = new Zalrevel.ScenarioFileLib.TimerVariableResponsesType();
            }
            Zalrevel.ScenarioFileLib.TimerVariableResponseType newResponse = new Zalrevel.ScenarioFileLib.TimerVariableResponseType();
            // New timer responses default to START. Callers set Idle explicitly for stop
            // responses.
            newResponse.RunningStatus = TimerStatusEnum.START;
            responseGroup.Responses.TimerVariableResponses.TimerVariableResponseCol.Add(newResponse);
            return newResponse;
        }

        public static MediaResponseType getMediaResponse(ResponseGroupType responseGroup)
        {
            if (responseGroup.Responses == null)
            {
                responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType();
            }
            if (responseGroup.Responses.MediaResponses == null)
            {
                responseGroup.Responses.MediaResponses = new Zalrevel.ScenarioFileLib.MediaResponsesType();
            }
            MediaResponseType newResponse = new MediaResponseType();
            responseGroup.Responses.MediaResponses.MediaResponseCol.Add(newResponse);
            return newResponse;
        }

        /// <summary>
        /// User-variable responses use the single-value response type but are stored in their own
        /// UserDefinedVariableResponses container.
        /// </summary>
        public static SingleValueResponseType getUserDefinedVariableResponse(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
        {
            if (responseGroup.Responses == null)
            {
                responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType();
            }
            if (responseGroup.Responses.UserDefinedVariableResponses == null)
            {
                responseGroup.Responses.UserDefinedVariableResponses = new Zalrevel.ScenarioFileLib.SingleValueResponsesType();
            }
            Zalrevel.ScenarioFileLib.SingleValueResponseType newResponse = new Zalrevel.ScenarioFileLib.SingleValueResponseType();
            responseGroup.Responses.UserDefinedVariableResponses.SingleValueResponseCol.Add(newResponse);
            return newResponse;
        }

        /// <summary>
        /// Builds the condition for a legacy doc name and places its event. The two global doc
        /// names become event-count conditions with limit 0 and a greater-or-equal test. Other
        /// names become a standard condition when the id is in the library and ConvertEvent allows
        /// it, a custom condition on the legacy name when ConvertEvent refuses, and a custom
        /// condition on the looked-up id when that id is not in the library.
        /// </summary>
        public static AnyConditionType getConditionFromDocName(string docName, string legacyName, bool isNegatedEvent, out IConditionType condition)
        {
            if (IsGlobalDocEvent(docName))
            {
                AnyConditionType any = getEventCountCondition();
                EventCountConditionType outCondition = any.EventCountCondition;
                outCondition.Limit = 0;
                outCondition.TestOperator = ConditionOperatorEnum.GREATER_EQUAL;
                // The event id is looked up like any other doc name and then placed in categories
                // directly, because event-count conditions do not pass through
                // getConditionFromStandardId.
                outCondition.IdToTest = getEventFromDocName(docName, isNegatedEvent);
                condition = outCondition;

                // Make sure the category exists
                add2Categories(outCondition.IdToTest, legacyName);

                condition = outCondition;
                return any;
            }
            else
            {
                AltIdInfo altIdInfo;
                string standardId = getEventFromDocName(docName, isNegatedEvent, out altIdInfo);
                if (libraryEvents.ContainsKey(standardId))
                {
                    if (ConvertEvent(standardId))
                    {
                        // The mapping's Param, when present, becomes the value the condition
                        // tests, which turns it into a value condition.
                        return getConditionFromStandardId(standardId, legacyName, out condition, altIdInfo != null ? altIdInfo.Param : null);
                    }
                    else
                    {
                        // A library event that ConvertEvent refuses becomes a custom event named
                        // after the legacy name, not after the doc name.
                        return getConditionFromNonStandardId(CUSTOM_EVENT_ID_PREFIX + legacyName, null, "", out condition);
                    }
                }
                else
                {
                    return getConditionFromNonStandardId(standardId, legacyName, "", out condition);
                }
            }
        }

        /// <summary>
        /// Adds the built condition to conditions and returns its inner condition so the caller can
        /// adjust it.
        /// </summary>
        public static IConditionType getConditionFromDocName(ConditionsType conditions, string docName, string legacyName, bool isNegatedEvent = false)
        {
            IConditionType outCondition;

            AnyConditionType any = getConditionFromDocName(docName, legacyName, isNegatedEvent, out outCondition);

            conditions.ConditionCol.Add(any);
            return outCondition;
        }

        /// <summary>
        /// The tag doubles as the legacy name.
        /// </summary>
        public static AnyConditionType getConditionFromTag(string tag, bool isNegatedEvent, out IConditionType condition)
        {
            return getConditionFromTag(tag, tag, isNegatedEvent, out condition);
        }

        public static AnyConditionType getConditionFromTag(string tag, string legacyName, bool isNegatedEvent, out IConditionType condition)
        {
            AltIdInfo altIdInfo;
            string standardId = getEventIdFromTag(tag, isNegatedEvent, out altIdInfo);
            if (libraryEvents.ContainsKey(standardId))
            {
                if (ConvertEvent(standardId))
                {
                    // Auto-detected events get no legacy name, so add2Categories sets no alias for
                    // them.
                    if (isAutoDetectedEvent(standardId))
                    {
                        legacyName = null;
                    }
                    return getConditionFromStandardId(standardId, legacyName, out condition, altIdInfo != null ? altIdInfo.Param : null);
                }
                else
                {
                    return getConditionFromNonStandardId(CUSTOM_EVENT_ID_PREFIX + tag, null, "", out condition);
                }
            }
            else
            {
                return getConditionFromNonStandardId(standardId, legacyName, "", out condition);
            }
        }

        /// <summary>
        /// Value variant: the condition tests the event's value, with the tag as legacy name, and
        /// duration becomes a must-be-true-for time unless it is uint.MaxValue.
        /// </summary>
        public static AnyConditionType getConditionFromTag(string tag, bool isNegatedEvent, string value, uint duration, out IConditionType condition)
        {
            string standardId = getEventIdFromTag(tag, isNegatedEvent);
            if (libraryEvents.ContainsKey(standardId))
            {
                if (ConvertEvent(standardId))
                {
                    return getConditionFromStandardId(standardId, tag, out condition, value, duration);
                }
                else
                {
                    return getConditionFromNonStandardId(CUSTOM_EVENT_ID_PREFIX + tag, null, "", out condition);
                }
            }
            else
            {
                return getConditionFromNonStandardId(standardId, tag, "", out condition);
            }
        }

        /// <summary>
        /// Chooses the plain or the value variant depending on whether value is given;
        /// uint.MaxValue as duration means no minimum duration.
        /// </summary>
        public static IConditionType getConditionFromTag(ConditionsType conditions, string tag, bool isNegatedEvent = false, string value = null, uint duration = uint.MaxValue)
        {
            IConditionType outCondition;

            AnyConditionType any;
            if (value == null)
            {
                any = getConditionFromTag(tag, isNegatedEvent, out outCondition);
            }
            else
            {
                any = getConditionFromTag(tag, isNegatedEvent, value, duration, out outCondition);
            }

            conditions.ConditionCol.Add(any);
            return outCondition;
        }

        /// <summary>
        /// Builds the condition for a legacy custom id. Drug mappings become drug conditions; other
        /// ids become standard conditions when they are in the library and convertible, and custom
        /// conditions otherwise. Whenever a drug cannot be resolved or ConvertEvent refuses, the
        /// condition falls back to a custom event for the legacy id in category.
        /// </summary>
        public static AnyConditionType getConditionFromCustomId(string customId, string category, out IConditionType condition)
        {
            AltIdInfo altIdInfo;
            string standardId = getStandardEventId(customId, out altIdInfo, true);
            if (altIdInfo != null && altIdInfo.StandardId.StartsWith(DrugIdPrefix))
            {
                if (!ConvertEvent(standardId))
                {
                    return getConditionFromNonStandardId(getCustomEventId(customId), null, category, out condition);
                }

                AdminType? rt;
                var routes = tryGetRoutesFromString(altIdInfo.Route, altIdInfo.Unit, out rt);

                AnyConditionType drugCondition = getDrugCondition(altIdInfo.StandardId.Substring(DrugIdPrefix.Length), routes, rt, altIdInfo.Dose, altIdInfo.Unit, category, out condition);
                if (drugCondition != null)
                {
                    // Without includeDrugs, getStandardEventId returns the custom id for a drug
                    // mapping, so this removes any custom item placed earlier for the same legacy
                    // id now that a drug condition exists.
                    RemoveCustomEvent(getStandardEventId(customId));
                    return drugCondition;
                }
                return getConditionFromNonStandardId(getCustomEventId(customId), customId, category, out condition);
            }
            else if (libraryEvents.ContainsKey(standardId))
            {
                if (ConvertEvent(standardId))
                {
                    // As in the doc and tag paths, the mapping's Param turns the result into a
                    // value condition.
                    return getConditionFromStandardId(standardId, customId, out condition, altIdInfo != null ? altIdInfo.Param : null);
                }
                else
                {
                    return getConditionFromNonStandardId(getCustomEventId(customId), null, category, out condition);
                }
            }
            else
            {
                if (ConvertEvent(standardId))
                {
                    return getConditionFromNonStandardId(standardId, customId, category, out condition);
                }
                else
                {
                    return getConditionFromNonStandardId(getCustomEventId(customId), null, category, out condition);
                }
            }
        }

        public static IConditionType getConditionFromCustomId(ConditionsType conditions, string customId, string category)
        {
            IConditionType outCondition;

            AnyConditionType any = getConditionFromCustomId(customId, category, out outCondition);

            conditions.ConditionCol.Add(any);
            return outCondition;
        }

        /// <summary>
        /// Resolves the drug by enum string, then by name, and returns null if both fail. Each
        /// listed route, and the alternative route, contributes an AdminInfo when the drug has a
        /// concentration for it. If routes were listed but none matched, the result is null, which
        /// callers treat as "not a drug".
        /// </summary>
        public static AnyConditionType getDrugCondition(string id, List<AdminType> routes, AdminType? altRoute, double dose, string unit, string category, out IConditionType condition)
        {
            DrugList drugList = DrugList.get();
            Drug drug;
            if ((drug = drugList.getDrugFromDrugEnumString(id)) == null)
            {
                if ((drug = drugList.getDrugFromDrugName(id)) == null)
                {
                    condition = null;
                    return null;
                }
            }

            List<AdminInfo> adminRoutes = new List<AdminInfo>();
            foreach (AdminType route in routes)
            {
                Concentration concentration;
                Unit unitExport;
                bool relativePatientWeight;

                if (tryGetConcentration(drug, route, dose, unit, out concentration, out unitExport, out relativePatientWeight))
                {
                    adminRoutes.Add(new AdminInfo() { concentration = concentration, unit = unitExport, relativePatientWeight = relativePatientWeight });
                }
            }

            Concentration altRouteConcentration;
            Unit altUnit;
            bool altRelativePatientWeight;

            if (altRoute != null && tryGetConcentration(drug, altRoute.Value, dose, unit, out altRouteConcentration, out altUnit, out altRelativePatientWeight))
            {
                adminRoutes.Add(new AdminInfo() { concentration = altRouteConcentration, unit = altUnit, relativePatientWeight = altRelativePatientWeight });
            }

            if (routes.Count > 0 && adminRoutes.Count == 0)
            {
                condition = null;
                return null;
            }

            // Workaround for drugs without routes defined
            if (adminRoutes.Count() == 0 && !double.IsNaN(dose) && dose != 0)
            {
                // With no routes at all but a dose, the IV bolus route is tried with any rate
                // suffix stripped from the unit, so "mg/min" is tried as "mg".
                AdminType route = AdminType.IVBolus;
                Concentration concentration;
                Unit theUnit;
                bool relativePatientWeight;

                if (tryGetConcentration(drug, route, dose, removeRate(unit), out concentration, out theUnit, out relativePatientWeight))
                {
                    adminRoutes.Add(new AdminInfo() { concentration = concentration, unit = theUnit, relativePatientWeight = relativePatientWeight });
                }
            }

            // The tolerance is a tenth of the dose, so dose 2 allows 0.2. Without a dose it stays
            // NaN, and the dose increment is used later instead.
            double dosetolerance = double.IsNaN(dose) ? double.NaN : dose / 10;

            return getDrugCondition(drug, adminRoutes, dose, dosetolerance, category, false, out condition);
        }

        /// <summary>
        /// Builds one condition per admin route and joins them with Or. The drug is placed in
        /// category through AddDrugEvent only after the conditions are built, because building them
        /// rewrites each AdminInfo's dose and unit. Infusion routes give infusion conditions
        /// without an amount; other routes give amount conditions with an equal-with-tolerance test
        /// when a dose is given. With no routes, a single amount condition without route or amount
        /// is produced.
        /// </summary>
        public static AnyConditionType getDrugCondition(Drug drug, List<AdminInfo> adminRoutes, double dose, double tolerance, string category, bool isInfusionStop, out IConditionType condition)
        {
            String drugId = DRUG_ID_PREFIX + toUnifiedString(drug.getId());

            List<AnyConditionType> conditions = new List<AnyConditionType>();
            if (adminRoutes.Count() == 0)
            {
                DrugAmountConditionType theCondition = new DrugAmountConditionType();
                theCondition.IdToTest = drugId;
                theCondition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
                AnyConditionType any = new AnyConditionType() { DrugAmountCondition = theCondition };
                conditions.Add(any);
            }
            else
            {
                foreach (AdminInfo adminInfo in adminRoutes)
                {
                    AdminType currentRoute = adminInfo.concentration.getRoute();
                    // Infusion routes only test that the drug runs on that route; the dose is not
                    // checked.
                    if (currentRoute == AdminType.IV || currentRoute == AdminType.IVmicro)
                    {
                        DrugInfusionConditionType theCondition = new DrugInfusionConditionType();
                        theCondition.IdToTest = drugId;
                        theCondition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
                        theCondition.RouteEnumId = toUnifiedString(currentRoute);

                        AnyConditionType any = new AnyConditionType() { DrugInfusionCondition = theCondition };
                        conditions.Add(any);
                    }
                    else
                    {
                        DrugAmountConditionType theCondition = new DrugAmountConditionType();
                        theCondition.IdToTest = drugId;
                        theCondition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
                        theCondition.RouteEnumId = toUnifiedString(currentRoute);

                        if (!Double.IsNaN(dose))
                        {
                            theCondition.Amount = new DrugAmountType();
                            theCondition.Amount.TestOperator = ConditionOperatorEnum.EQUAL;
                            // The amount is normalized through the concentration, and a rate unit
                            // is multiplied by one unit of its time divisor so that the value
                            // becomes an amount rather than a rate.
                            UnitValue actualDose = new UnitValue(dose, adminInfo.unit);

                            if (adminInfo.relativePatientWeight == true)
                            {
                                theCondition.Amount.IsRelativePatientWeight = true;
                            }

                            // Convert drug amounts to correct format
                            Unit correctUnit = adminInfo.concentration.getRateUnit().dividend();

                            UnitValue normalizedDose = adminInfo.concentration.normalizeUnit(actualDose, 1);
                            if (actualDose.unit.unitIsRate())
                            {
                                normalizedDose = normalizedDose.mul(new UnitValue(1, actualDose.unit.divisor()));
                            }

                            // The condition keeps this normalized value; the conversions below
                            // only feed adminInfo.dose for the drug event.
                            theCondition.Amount.DoubleValue = normalizedDose.value;

                            // Molar rate units divide by the drug's grams per mole before the dose
                            // is converted to the dividend of the concentration's rate unit; an
                            // incompatible unit is logged and the value is kept as it is.
                            if (adminInfo.concentration.getRateUnit().unitIsMol())
                            {
                                normalizedDose = normalizedDose.div(DrugListAdminService.sGet().getGramPrMol(drug.getId()));
                            }

                            if (normalizedDose.unit.compatibleWith(correctUnit))
                            {
                                normalizedDose = normalizedDose.convertTo(correctUnit);
                            }
                            else
                            {
                                Unified.log(LogCategoryEnum.Conversion, "Could not convert drug event correctly: " + theCondition.IdToTest);
                            }

                            // adminInfo now holds the dose in the rate unit's dividend, which
                            // AddDrugEvent below shows as the default dose.
                            adminInfo.dose = normalizedDose.value;

                            // The tolerance is normalized the same way, taken from the given
                            // tolerance or, when that is NaN, from the dose increment.
                            actualDose = new UnitValue(double.IsNaN(tolerance) ? adminInfo.concentration.getDoseIncrement() : tolerance, adminInfo.unit);
                            normalizedDose = adminInfo.concentration.normalizeUnit(actualDose, 1);
                            if (actualDose.unit.unitIsRate())
                            {
                                normalizedDose = normalizedDose.mul(new UnitValue(1, actualDose.unit.divisor()));
                            }
                            theCondition.Amount.EqualTolerance = normalizedDose.value;

                            // After this line adminInfo.unit matches adminInfo.dose.
                            adminInfo.unit = correctUnit;
                        }

                        AnyConditionType any = new AnyConditionType() { DrugAmountCondition = theCondition };
                        conditions.Add(any);
                    }
                }
            }

            // Or chain: conditions A, B and C become Or(A, Or(B, C)). A single condition is
            // returned as it is, with its inner drug condition as the out condition; otherwise the
            // out condition is the root Or.
            AnyConditionType rootCondition = null;
            AnyConditionType cur = null;
            AnyConditionType last = null;

            // Make sure a drug event exists
            AddDrugEvent(drug, category, adminRoutes, isInfusionStop);

            foreach (AnyConditionType each in conditions)
            {
                if (last == null)
                {
                    last = each;
                }
                else
                {
                    if (cur == null)
                    {
                        cur = new AnyConditionType();
                        cur.OrCondition = new OrConditionType();
                        rootCondition = cur;
                    }
                    else
                    {
                        cur.OrCondition.RightTerm = new AnyConditionType();
                        cur.OrCondition.RightTerm.OrCondition = new OrConditionType();
                        cur = cur.OrCondition.RightTerm;
                    }
                    // Each new Or node takes the previous condition as its left term; the last
                    // condition fills the deepest right term after the loop.
                    cur.OrCondition.LeftTerm = last;
                    last = each;
                }
            }

            if (rootCondition == null)
            {
                if (last.DrugAmountCondition != null)
                {
                    condition = last.DrugAmountCondition;
                }
                else
                {
                    condition = last.DrugInfusionCondition;
                }

                return last;
            }

            cur.OrCondition.RightTerm = last;
            condition = rootCondition.OrCondition;
            return rootCondition;
        }

        /// <summary>
        /// Derives admin routes from a legacy route list and unit. A unit ending in a rate suffix
        /// overrides the list and gives the infusion route IVmicro, with IV as alternative.
        /// Otherwise the '/'-separated route names map to routes, with IV and IO both giving IV
        /// bolus once and unknown names skipped. Example: "IV/IO/ET" gives IV bolus and
        /// intratracheal, and unit "mg/h" gives IVmicro with alternative IV.
        /// </summary>
        public static List<AdminType> tryGetRoutesFromString(string route, string unit, out AdminType? altRoute)
        {
            altRoute = null;
            List<AdminType> result = new List<AdminType>();

            if (unit != null)
            {
                if (unit.EndsWith(infRateHour) || unit.EndsWith(infRateMinute) || unit.EndsWith(infRateSecond))
                {
                    result = new List<AdminType>() { AdminType.IVmicro };
                    altRoute = AdminType.IV;
                    return result;
                }
            }

            // Without a rate unit and without a route list the result is empty, which makes
            // getDrugCondition try its dose-based IV bolus fallback.
            if (string.IsNullOrEmpty(route))
            {
                return result;
            }

            foreach (string element in route.Split('/'))
            {
                switch (element)
                {
                    case "IV":
                    case "IO":
                        {
                            if (result.Contains(AdminType.IVBolus))
                            {
                                continue;
                            }

                            result.Add(AdminType.IVBolus);
                            continue;
                        }

                    case "ET":
                        {
                            result.Add(AdminType.Intratracheal);
                            continue;
                        }

                    case "IM":
                        {
                            result.Add(AdminType.IM);
                            continue;
                        }

                    case "Gas":
                        {
                            result.Add(AdminType.Gas);
                            continue;
                        }

                    case "Autoinjector":
                        {
                            result.Add(AdminType.AutoInjector);
                            continue;
                        }

                    case "SC":
                        {
                            result.Add(AdminType.SC);
                            continue;
                        }

                    case "Nebulizer":
                        {
                            result.Add(AdminType.Nebulizer);
                            continue;
                        }

                    default:
                        {
                            continue;
                        }
                }
            }

            return result;
        }

        /// <summary>
        /// Strips one rate suffix, so "mg/min" becomes "mg"; "mg/hr" is returned unchanged because
        /// it ends in none of the three suffixes.
        /// </summary>
        private static string removeRate(string unit)
        {
            if (unit == null)
            {
                return null;
            }

            if (unit.EndsWith(infRateHour))
            {
                return unit.Substring(0, unit.Length - infRateHour.Length);
            }
            else if (unit.EndsWith(infRateMinute))
            {
                return unit.Substring(0, unit.Length - infRateMinute.Length);
            }
            else if (unit.EndsWith(infRateSecond))
            {
                return unit.Substring(0, unit.Length - infRateSecond.Length);
            }
            else
            {
                return unit;
            }
        }

        /// <summary>
        /// Finds the drug's first concentration for route and the unit of the dose. The unit text
        /// is first prepared for the drug library: "/kg" is removed and reported through perKg,
        /// each "U" becomes "units" unless "IU" is present, and a trailing "/h" becomes "/hr".
        /// Example: "mg/kg/h" gives "mg/hr" with perKg true. Returns false when no concentration
        /// matches the route or the unit cannot be parsed.
        /// </summary>
        private static bool tryGetConcentration(Drug drug, AdminType route, double dose, string unit, out Concentration concentration, out Unit unitEnum, out bool perKg)
        {
            string unitConverted;

            if (unit != null)
            {
                if (unit.Contains(pwUnit))
                {
                    perKg = true;
                    unitConverted = unit.Replace(pwUnit, "");
                }
                else
                {
                    perKg = false;
                    unitConverted = unit;
                }

                // Replace shorthand API for international units with a longhand the unit conversion functions can handle
                if (!unitConverted.Contains("IU"))
                {
                    unitConverted = unitConverted.Replace("U", "units");
                }

                // Replace drug hour with format Unit Conversion can handle

                if (unitConverted.EndsWith(infRateHour))
                {
                    unitConverted = unitConverted.Replace(infRateHour, infRateHourLib);
                }
            }
            else
            {
                perKg = false;
                unitConverted = null;
            }

            unitEnum = null;

            foreach (Concentration element in drug.getConcentrations())
            {
                if (element.getRoute() == route)
                {
                    concentration = element;

                    // With a real dose, the given unit must parse. Without one, the
                    // concentration's rate unit is used; a per-patient rate unit switches perKg on
                    // and is multiplied by a mass unit element.
                    if (!double.IsNaN(dose) && dose != 0)
                    {
                        unitEnum = concentration.getUnitFromString(unitConverted);
                        if (unitEnum == null)
                        {
                            // concentration stays assigned even though false is returned here.
                            return false;
                        }
                    }
                    else
                    {
                        unitEnum = concentration.getRateUnit();
                        if (unitEnum.unitIsPrPt())
                        {
                            perKg = true;
                            unitEnum = unitEnum.mul(new DrugLib.Unit(new DrugLib.UnitElement(DrugLib.UnitTypeEnum.Mass, DrugLib.UnitPrefix.MOLI, 1)));
                        }
                    }
                    return true;
                }
            }
            concentration = null;
            return false;
        }

        /// <summary>
        /// Builds the condition for a library event and places the event. Value events and plain
        /// events yield an event condition, or, when a value is given, an equality test on the
        /// event's value. Without a duration, that test is ANDed with an occurrence test on the
        /// same id and the out condition is the And node. Composite events yield a composite
        /// condition. Enum events also pass the value to add2Categories so that the value is shown.
        /// </summary>
        private static AnyConditionType getConditionFromStandardId(string id, string legacyName, out IConditionType condition, string value = null, uint duration = uint.MaxValue)
        {
            AnyConditionType any;
            ISimpleConditionType outCondition;
            EventLibraryData eventLibData = libraryEvents[id];

            if (eventLibData.AnyViewItem.BoolEvent != null ||
                eventLibData.AnyViewItem.event_ != null ||
                eventLibData.AnyViewItem.EnumEvent != null ||
                eventLibData.AnyViewItem.StringEvent != null ||
                eventLibData.AnyViewItem.DoubleEvent != null ||
                eventLibData.AnyViewItem.IntEvent != null)
            {
                if (value == null)
                {
                    any = getEventCondition();
                    outCondition = any.EventCondition;
                    condition = outCondition;
                }
                else
                {
                    any = getEventValueCondition();
                    SingleValueConditionType valueCondition = any.EventValueCondition;
                    outCondition = valueCondition;
                    valueCondition.StringValue = value;
                    valueCondition.TestOperator = ConditionOperatorEnum.EQUAL;
                    if (duration == uint.MaxValue)
                    {
                        AndConditionType and = new AndConditionType();
                        AnyConditionType andCondition = new AnyConditionType();
                        andCondition.AndCondition = and;
                        and.LeftTerm = any;
                        AnyConditionType andTerm = getEventCondition();
                        and.RightTerm = andTerm;
                        andTerm.EventCondition.IdToTest = id;
                        any = andCondition;
                        condition = and;
                    }
                    else
                    {
                        condition = outCondition;
                    }
                }
            }
            else if (eventLibData.AnyViewItem.CompositeViewItem != null)
            {
                any = getCompositeEventCondition();
                outCondition = any.CompositeEventCondition;
                condition = outCondition;
            }
            else
            {
                any = getEventCondition();
                outCondition = any.EventCondition;
                condition = outCondition;
            }

            // IdToTest and the duration go on the leaf condition, which in the And case is the
            // value test, not the And node.
            outCondition.IdToTest = id;
            if (duration != uint.MaxValue)
            {
                outCondition.MustBeTrueFor_Seconds = duration;
            }

            if (eventLibData.AnyViewItem.EnumEvent != null)
            {
                add2Categories(id, legacyName, value);
            }
            else
            {
                add2Categories(id, legacyName);
            }
            return any;
        }

        /// <summary>
        /// Builds a plain event condition on id and adds id as a custom event in category with the
        /// given legacy name.
        /// </summary>
        private static AnyConditionType getConditionFromNonStandardId(string id, string legacyName, string category, out IConditionType condition)
        {
            AnyConditionType any = getEventCondition();
            any.EventCondition.IdToTest = id;
            condition = any.EventCondition;

            AddCustomEvent(id, legacyName, category);

            return any;
        }

        /// <summary>
        /// The condition factories below set TrueWhen to WHEN_TRUE and, where the condition has an
        /// operator, set it to EQUAL.
        /// </summary>
        public static AnyConditionType getEventCondition()
        {
            SimpleConditionType condition = new SimpleConditionType();
            condition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
            return new AnyConditionType() { EventCondition = condition };
        }

        public static AnyConditionType getCompositeEventCondition()
        {
            CompositeEventConditionType condition = new CompositeEventConditionType();
            condition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
            return new AnyConditionType() { CompositeEventCondition = condition };
        }

        private static AnyConditionType getParamValueCondition()
        {
            SingleValueConditionType condition = new SingleValueConditionType("ParamValueCondition");
            condition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
            condition.TestOperator = ConditionOperatorEnum.EQUAL;
            return new AnyConditionType() { ParamValueCondition = condition };
        }

        /// <summary>
        /// Overloads that take a ConditionsType append the new condition and return its inner part.
        /// </summary>
        public static SingleValueConditionType getParamValueCondition(ConditionsType conditions)
        {
            AnyConditionType any = getParamValueCondition();
            conditions.ConditionCol.Add(any);
            return any.ParamValueCondition;
        }

        public static AnyConditionType getEventValueCondition()
        {
            SingleValueConditionType condition = new SingleValueConditionType("EventValueCondition");
            condition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
            condition.TestOperator = ConditionOperatorEnum.EQUAL;
            return new AnyConditionType() { EventValueCondition = condition };
        }

        public static AnyConditionType getUserDefinedValueCondition()
        {
            SingleValueConditionType condition = new SingleValueConditionType("UserDefinedValueCondition");
            condition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
            condition.TestOperator = ConditionOperatorEnum.EQUAL;
            return new AnyConditionType() { UserDefinedValueCondition = condition };
        }

        public static SingleValueConditionType getUserDefinedValueCondition(ConditionsType conditions)
        {
            AnyConditionType any = getUserDefinedValueCondition();
            conditions.ConditionCol.Add(any);
            return any.UserDefinedValueCondition;
        }

        public static AnyConditionType getEventCountCondition()
        {
            EventCountConditionType condition = new EventCountConditionType();
            condition.TrueWhen = TrueWhenEnum.WHEN_TRUE;
            condition.TestOperator = ConditionOperatorEnum.EQUAL;
            return new AnyConditionType() { EventCountCondition = condition };
        }

        public static EventCountConditionType getEventCountCondition(ConditionsType conditions)
        {
            AnyConditionType any = getEventCountCondition();
            conditions.ConditionCol.Add(any);
            return any.EventCountCondition;
        }

        /// <summary>
        /// Timeout conditions get no defaults; callers set the type, operator and seconds.
        /// </summary>
        public static TimeoutConditionType getTimeoutCondition(ConditionsType conditions)
        {
            TimeoutConditionType timeoutCondition = new TimeoutConditionType();
            AnyConditionType any = new AnyConditionType();
            any.TimeoutCondition = timeoutCondition;
            conditions.ConditionCol.Add(any);
            return timeoutCondition;
        }

        /// <summary>
        /// Returns the condition stored under the property named by ChoiceSelectedElement, read by
        /// reflection. Throws when no choice is selected or when the property value is not an
        /// IConditionType.
        /// </summary>
        public static IConditionType ConditionType(AnyConditionType c)
        {
            if (string.IsNullOrEmpty(c.ChoiceSelectedElement))
            {
                throw new Exception("AnyConditionType object was not set correctly, no choice selected element");
            }
            IConditionType theType = typeof(AnyConditionType).GetProperty(c.ChoiceSelectedElement).GetValue(c, null) as IConditionType;

            if (theType == null)
            {
                throw new Exception("Condition type set incorrectly");
            }

            return theType;
        }

        /// <summary>
        /// Dictionary.Add throws when the storage id was already registered.
        /// </summary>
        public static void addFrameLocation(uint storageId, Point location)
        {
            frameLocations.Add(storageId, location);
        }

        public static void addHandlerLocation(uint storageId, Point location)
        {
            handlerLocations.Add(storageId, location);
        }

        /// <summary>
        /// Replaces the document's designer layout with one entry per recorded frame and then one
        /// per handler, each with its position only and a size of 0 by 0.
        /// </summary>
        public static void storeLocationInfo(ScenarioFile doc)
        {
            doc.DesignerLayout = new ElementLayoutsType();

            foreach (KeyValuePair<uint, Point> point in frameLocations)
            {
                ElementLayoutType info = new ElementLayoutType();
                info.Tag = "Frame";
                info.StorageId = point.Key;
                info.SizeLocation.TopLeftX = point.Value.X;
                info.SizeLocation.TopLeftY = point.Value.Y;

                info.SizeLocation.SizeX = 0;
                info.SizeLocation.SizeY = 0;

                doc.DesignerLayout.ElementLayoutCol.Add(info);
            }

            foreach (KeyValuePair<uint, Point> point in handlerLocations)
            {
                ElementLayoutType info = new ElementLayoutType();
                info.Tag = "Handler";
                info.StorageId = point.Key;
                info.SizeLocation.TopLeftX = point.Value.X;
                info.SizeLocation.TopLeftY = point.Value.Y;

                info.SizeLocation.SizeX = 0;
                info.SizeLocation.SizeY = 0;

                doc.DesignerLayout.ElementLayoutCol.Add(info);
            }
        }

        /// <summary>
        /// Bumps a trailing "(n)" suffix: "x (1)" becomes "x (2)", and a name without a suffix gets
        /// " (1)".
        /// </summary>
        static private string IncreaseDuplicateCount(string name)
        {
            int count;
            Match m = Regex.Match(name, @"\((\d*)\)$");
            if (m.Success)
            {
                count = Convert.ToInt32(m.Groups[1].Value);
                name = Regex.Replace(name, @"\(\d*\)$", string.Format("({0})", count + 1));
            }
            else
            {
                count = 1;
                name += " (1)";
            }

            return name;
        }

        /// <summary>
        /// Gives each legacy path a unique output name that stays the same for repeated calls. The
        /// key is the directory plus the name without extension, so a\x.hne and a\x.hnb share a
        /// name. A new key takes its name, bumped while any stored name equals it, so a\x, b\x and
        /// c\x get "x", "x (1)" and "x (2)". The result is that name inside folder, with the
        /// original extension kept.
        /// </summary>
        static private string GetEntryName(string path, ref Dictionary<string, string> map, string folder, bool hasExtension)
        {
            string result = path;
            string key = path;

            string name = path;
            if (hasExtension)
            {
                name = Path.GetFileNameWithoutExtension(path);
                key = Path.Combine(Path.GetDirectoryName(path), name);
            }
            else
            {
                name = Path.GetFileName(path);
                key = Path.Combine(Path.GetDirectoryName(path), name);
            }

            if (!map.ContainsKey(key))
            {
                while (true)
                {
                    try
                    {
                        // First throws InvalidOperationException when no stored name matches, and
                        // that exception ends the loop.
                        map.First(p => p.Value == name);
                        name = IncreaseDuplicateCount(name);
                    }
                    catch (InvalidOperationException) // No more duplicates found
                    {
                        break;
                    }
                }
                map.Add(key, name);
            }
            else
            {
                name = map[key];
            }

            if (hasExtension)
            {
                string extension = Path.GetExtension(path);
                result = Path.Combine(folder, String.Format("{0}{1}", name, extension));
            }
            else
            {
                result = Path.Combine(folder, name);
            }

            return result;
        }

        public static string GetHandlerName(string path)
        {
            return GetHandlerName(path, "");
        }

        /// <summary>
        /// Only the listed legacy handler extensions are stripped for the key; any other path is
        /// keyed by its full file name.
        /// </summary>
        public static string GetHandlerName(string path, string folder)
        {
            bool hasExtension = false;
            if (path.EndsWith(".hna") || path.EndsWith(".hne") || path.EndsWith(".hnb") || path.EndsWith(".hnt") || path.EndsWith(".hnj") || path.EndsWith(".hnm"))
            {
                hasExtension = true;
            }

            return GetEntryName(path, ref handlerMap, folder, hasExtension);
        }

        public static string GetTrendName(string path)
        {
            return GetTrendName(path, "");
        }

        /// <summary>
        /// Same naming for trend files, where only ".tnd" counts as an extension.
        /// </summary>
        public static string GetTrendName(string path, string folder)
        {
            bool hasExtension = path.EndsWith(".tnd") ? true : false;

            return GetEntryName(path, ref trendMap, folder, hasExtension);
        }
        /// <summary>
        /// The media helpers keep only the file name and place it under a fixed subfolder, so
        /// C:\old\cough.wav becomes VocalSounds\cough.wav.
        /// </summary>
        public static string GetVocalSoundsName(string path)
        {
            return Path.Combine("VocalSounds", Path.GetFileName(path));
        }

        public static string GetLabsName(string path)
        {
            return Path.Combine("Labs", Path.GetFileName(path));
        }

        public static string GetRadiologiesName(string path)
        {
            return Path.Combine("Radiologies", Path.GetFileName(path));
        }

        public static string GetMediasName(string path)
        {
            return Path.Combine("Medias", Path.GetFileName(path));
        }

        // Load library
        // *********************

        private static void RegisterStandardEvent(AnyViewItemType viewItem, CategoryType category, Dictionary<string, EventLibraryData> libraryEvents, Dictionary<string, IValueEventType> eventId2AutoToggleEventData)
        {
            // Each registration creates a new record holding the category's display name and the
            // item's event.
            EventLibraryData eventLibraryData = new EventLibraryData();
            eventLibraryData.Category = category.DisplayName.PrimitiveValue;
            eventLibraryData.AnyViewItem = new AnyViewItemType();

            IEventType mainEvent;
            IValueEventType valueEvent = null;

            if (viewItem.BoolEvent != null)
            {
                BoolEventType realAutoToggleEvent = eventLibraryData.AnyViewItem.BoolEvent = viewItem.BoolEvent;

                // Value events also keep their value-event interface so that an unset event can be
                // registered below.
                valueEvent = realAutoToggleEvent;
                mainEvent = realAutoToggleEvent;
            }
            else if (viewItem.event_ != null)
            {
                IEventType realEvent = eventLibraryData.AnyViewItem.event_ = viewItem.event_;

                mainEvent = realEvent;
            }
            else if (viewItem.EnumEvent != null)
            {
                EnumEventType realAutoToggleEvent = eventLibraryData.AnyViewItem.EnumEvent = viewItem.EnumEvent;

                valueEvent = realAutoToggleEvent;
                mainEvent = realAutoToggleEvent;
            }
            else if (viewItem.IntEvent != null)
            {
                IntEventType realAutoToggleEvent = eventLibraryData.AnyViewItem.IntEvent = viewItem.IntEvent;

                valueEvent = realAutoToggleEvent;
                mainEvent = realAutoToggleEvent;
            }
            else if (viewItem.StringEvent != null)
            {
                StringEventType realAutoToggleEvent = eventLibraryData.AnyViewItem.StringEvent = viewItem.StringEvent;

                valueEvent = realAutoToggleEvent;
                mainEvent = realAutoToggleEvent;
            }
            else if (viewItem.DoubleEvent != null)
            {
                DoubleEventType realAutoToggleEvent = eventLibraryData.AnyViewItem.DoubleEvent = viewItem.DoubleEvent;

                valueEvent = realAutoToggleEvent;
                mainEvent = realAutoToggleEvent;
            }
            else if (viewItem.CompositeViewItem != null)
            {
                // Composites are registered under their own id if that id is new, and return
                // early; ReadStandardEvents registers their sub-events separately.
                if (!libraryEvents.ContainsKey(viewItem.CompositeViewItem.Id))
                {
                    eventLibraryData.AnyViewItem.CompositeViewItem = viewItem.CompositeViewItem;
                    libraryEvents.Add(viewItem.CompositeViewItem.Id, eventLibraryData);
                }

                return;
            }
            else
            {
                return;
            }

            // The first registration of an id wins, so an event listed in several categories keeps
            // the first category.
            if (libraryEvents.ContainsKey(mainEvent.Id))
            {
                // Do not overwrite previous event (manually converted events have preference in the library)
                return;
            }

            libraryEvents.Add(mainEvent.Id, eventLibraryData);

            // An unset event shares the main event's record, so library lookups by either id find
            // the same item, and both ids are entered in eventId2AutoToggleEventData.
            if (valueEvent != null && valueEvent.UnsetEvent != null)
            {
                libraryEvents.Add(valueEvent.UnsetEvent.Id, eventLibraryData);
                eventId2AutoToggleEventData.Add(valueEvent.Id, valueEvent);
                eventId2AutoToggleEventData.Add(valueEvent.UnsetEvent.Id, valueEvent);
            }
        }

        /// <summary>
        /// Ensures that an explicit category list exists, and records category as the default
        /// unless a default was recorded earlier.
        /// </summary>
        private static void InitializeCategory(String id, string category)
        {
            if (!eventId2Categories.ContainsKey(id))
            {
                eventId2Categories.Add(id, new List<string>());
            }

            if (!eventId2DefaultCategory.ContainsKey(id))
            {
                eventId2DefaultCategory.Add(id, category);
            }
        }

        /// <summary>
        /// Seeds the category maps from the library; unset ids take their main event's library
        /// category. libraryEvents must already be loaded.
        /// </summary>
        private static void InitializeCategoryMaps()
        {
            foreach (var pair in libraryEvents)
            {
                InitializeCategory(pair.Key, pair.Value.Category);
            }

            foreach (var auto in eventId2AutoToggleEventData.Values)
            {
                InitializeCategory(auto.UnsetEvent.Id, libraryEvents[auto.Id].Category);
            }
        }

        /// <summary>
        /// Ids from the embedded capabilities file, loaded on first use and kept for the whole
        /// process; Initialize does not reset this set.
        /// </summary>
        static HashSet<string> autoDetectedEvents = null;

        /// <summary>
        /// True when the id is in the capabilities set, or is a library composite with an
        /// auto-detected sub-event, checked recursively through nested composites.
        /// </summary>
        static private bool isAutoDetectedEvent(string id)
        {
            if (autoDetectedEvents == null)
            {
                InitializeAutoDetectedEvents();
            }

            if (autoDetectedEvents.Contains(id))
            {
                return true;
            }

            EventLibraryData eventLib;
            if (libraryEvents.TryGetValue(id, out eventLib))
            {
                if (eventLib.AnyViewItem.CompositeViewItem != null)
                {
                    foreach (var item in eventLib.AnyViewItem.CompositeViewItem.ViewItems.ViewItemCol)
                    {
                        if (isAutoDetectedEvent(GetViewItem(item).Id))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A parse failure logs a fatal message and leaves the set empty but non-null, so the load
        /// is not retried and every id counts as not auto-detected.
        /// </summary>
        static void InitializeAutoDetectedEvents()
        {
            if (autoDetectedEvents != null)
                return;

            autoDetectedEvents = new HashSet<string>();
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SimMan.Resources.EventCapabilities.xml");
            Zalrevel.ManikinCapabilitiesLib.ManikinCapabilities capabilities = new Zalrevel.ManikinCapabilitiesLib.ManikinCapabilities();
            try
            {
                capabilities.FromXmlStream(stream);
            }
            catch (LiquidTechnologies.Runtime.LtValidationException)
            {
                Unified.log(LogCategoryEnum.Fatal, "Could not parse EventCapabilites.xml");
                return;
            }

            foreach (Zalrevel.ManikinCapabilitiesLib.EventType eventElement in capabilities.Events.EventCol)
            {
                autoDetectedEvents.Add(eventElement.Id);
            }
        }

        /// <summary>
        /// Loads the embedded standard event library once per process. Each top-level item, and
        /// each direct sub-item of a composite, is registered under the category it appears in. A
        /// parse failure logs a fatal message and leaves both dictionaries empty but non-null, so
        /// later calls do not retry.
        /// </summary>
        static void ReadStandardEvents()
        {
            if (libraryEvents != null)
            {
                return;
            }

            libraryEvents = new Dictionary<string, EventLibraryData>();
            eventId2AutoToggleEventData = new Dictionary<string, IValueEventType>();
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SimMan.Resources.ZalrevelStandardEventLibrary.xml");
            ScenarioFile scenario = new ScenarioFile();
            XmlSerializationContext context = new XmlSerializationContext();
            context.NoOptionalAttributeDefaultOutput = true;
            context.WriteTypeAttribute = false;
            try
            {
                scenario.FromXmlStream(stream, context);
            }
            catch (LiquidTechnologies.Runtime.LtValidationException)
            {
                Unified.log(LogCategoryEnum.Fatal, "Could not parse EventLibrary, probably it has an old format");
                return;
            }

            if (scenario.EventViews != null)
            {
                foreach (EventViewType type in scenario.EventViews.EventViewCol)
                {
                    if (type.Categories != null)
                    {
                        foreach (CategoryType stdCat in type.Categories.CategoryCol)
                        {
                            foreach (ViewItemsType items in stdCat.ViewItemsCol)
                            {
                                foreach (AnyViewItemType item in items.ViewItemCol)
                                {
                                    RegisterStandardEvent(item, stdCat, libraryEvents, eventId2AutoToggleEventData);

                                    if (item.CompositeViewItem != null)
                                    {
                                        if (item.CompositeViewItem.ViewItems != null)
                                        {
                                            foreach (AnyViewItemType subEvent in item.CompositeViewItem.ViewItems.ViewItemCol)
                                            {
                                                RegisterStandardEvent(subEvent, stdCat, libraryEvents, eventId2AutoToggleEventData);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the embedded alternate-id mapping once per process and indexes it by AltId, tag
        /// and doc name. A Dose of 0 is stored as NaN, which the drug code reads as "no dose
        /// given".
        /// </summary>
        static void ReadAlternateIdMapping()
        {
            if (altIdMap != null)
                return;

            altIdMap = new Dictionary<string, AltIdInfo>();
            doc2Id = new Dictionary<string, AltIdInfo>();
            doc2NegatedId = new Dictionary<string, AltIdInfo>();
            tag2Id = new Dictionary<string, AltIdInfo>();
            tag2NegatedId = new Dictionary<string, AltIdInfo>();

            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SimMan.Resources.AlternateIdMapping.xml");

            XmlSerializer serializer = new XmlSerializer(typeof(AlternateIdMappings));

            AlternateIdMappings mappings = ((AlternateIdMappings)(serializer.Deserialize(stream)));
            foreach (var info in mappings.AltIdInfos)
            {
                if (info.Dose == 0)
                {
                    info.Dose = double.NaN;
                }

                // Entries whose AltId was already seen are skipped entirely, so the tag and doc
                // indexes see only the first entry for each AltId.
                if (!altIdMap.ContainsKey(info.AltId))
                {
                    altIdMap.Add(info.AltId, info);

                    if (!String.IsNullOrEmpty(info.Tag))
                    {
                        if (info.IsNegatedId)
                        {
                            tag2NegatedId.Add(info.Tag, info);
                        }
                        else
                        {
                            tag2Id.Add(info.Tag, info);
                        }
                    }

                    if (!String.IsNullOrEmpty(info.Doc))
                    {
                        if (info.IsNegatedId)
                        {
                            doc2NegatedId.Add(info.Doc, info);
                        }
                        else
                        {
                            doc2Id.Add(info.Doc, info);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One statistics row: an event id in one category, with the scenarios that use it.
        /// </summary>
        public class Event
        {
            [XmlAttribute]
            public String Id;

            [XmlAttribute]
            public String Category;

            [XmlAttribute]
            public int UsageCount;

            [XmlArrayItem("User")]
            public List<string> Users = new List<string>();
        }

        public class EventStatistics
        {
            public List<Event> Events = new List<Event>();
        }


        /// <summary>
        /// Per-category message lists, each null until its first message, which lets SaveLog tell
        /// an empty log from one with messages.
        /// </summary>
        public class ConversionLogData
        {
            [XmlArrayItem("Message")]
            public List<string> Fatal;
            [XmlArrayItem("Message")]
            public List<string> Conversion;
            [XmlArrayItem("Message")]
            public List<string> FileAccess;
            [XmlArrayItem("Message")]
            public List<string> SimStore;
            [XmlArrayItem("Message")]
            public List<string> License;
            [XmlArrayItem("Message")]
            public List<string> Misc;
        }

        /// <summary>
        /// Trims spaces, slashes, backslashes and dots from both ends, then replaces the inner ones
        /// with underscores, so " IV/drug.x " becomes "IV_drug_x".
        /// </summary>
        private static string getMangledEventId(string tag)
        {
            char[] whitespace = new char[] { ' ', '/', '\\', '.' };

            string mangledIdString = tag.Trim(whitespace);

            foreach (char c in whitespace)
            {
                mangledIdString = mangledIdString.Replace(c, '_');
            }

            return mangledIdString;
        }

        // Audio conversion


        public static String ConvertAudio(String filename)
        {
            // Converts a vocal sound to a wav file through an external converter found in the
            // registry, and returns the output path or null on failure. The original file is moved
            // aside first and is copied back when the converter produces nothing.
            ProgressUpdate(String.Format("Converting vocal sound '{0}'", Path.GetFileNameWithoutExtension(filename)), 1);

            // A file named grunting.voc, in any letter case, is replaced by a wav copied from the
            // shared vocal sounds folder, and conversion continues on that wav.
            if (String.Compare(Path.GetFileName(filename), "grunting.voc", true) == 0)
            {
                var resourceLocations = new FileLocationManager(true, System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Zalrevel Medical\\SimSW\\", SapsCommonResources.Translator.Locale);
                var name = Path.GetFileNameWithoutExtension(filename) + ".wav";
                filename = Path.Combine(Path.GetDirectoryName(filename), name);
                var path = Path.Combine(resourceLocations.GetPathWithoutCategory(FileLocationEnum.VocalSounds, true, true), "Infant\\grunt.wav");
                File.Copy(path, filename, true);
                Unified.log(LogCategoryEnum.Conversion, "Grunting sound was replaced with an unsynchronized grunting sound");
            }

            // The converter's path comes from a registry value; without it, the sound stays
            // unconverted and null is returned.
            RegistryKey simDesignerKey = Registry.LocalMachine.OpenSubKey("Software\\Zalrevel Medical\\SimDesigner");
            String appPath = simDesignerKey == null ? null : (String)simDesignerKey.GetValue("AudioFileConverter", null);
            if (appPath == null)
            {
                Unified.log(LogCategoryEnum.FileAccess, "Vocal sound could not be converted to standard format, audio conversion application not found");
                return null;
            }

            // A scratch folder next to the sound is recreated empty on each call and holds the
            // copy handed to the converter.
            string tempPath = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + "AudioConversion";

            if (Directory.Exists(tempPath))
            {
                Directory.Delete(tempPath, true);
            }
            Directory.CreateDirectory(tempPath);

            String src = Path.Combine(tempPath, "fileToConvert" + Path.GetExtension(filename));
            String dst = Path.Combine(Path.GetDirectoryName(filename), "tmp.wav");

            // Leftover converter output is removed first, so the watcher below sees a fresh file
            // being created.
            try
            {
                File.Delete(dst);
            }
            catch (Exception)
            {
                Unified.log(LogCategoryEnum.FileAccess, "Vocal sound could not be converted to standard format, access denied, delete: " + dst);
                return null;
            }

            try
            {
                File.Copy(filename, src, true);
            }
            catch (Exception)
            {
                Unified.log(LogCategoryEnum.FileAccess, "Vocal sound could not be converted to standard format, access denied, copy: " + filename + " " + src);
                return null;
            }

            try
            {
                File.Delete(filename);
            }
            catch (Exception)
            {
                Unified.log(LogCategoryEnum.FileAccess, "Vocal sound could not be converted to standard format, access denied, delete: " + filename);
                return null;
            }
            // The options request a 16k sample rate, 16-bit samples and one channel, with the
            // output written to tmp.wav beside the original.
            string options = string.Format("\"{0}\" --rate 16k -b 16 -c 1 \"{1}\"", src, dst);
            Win32.ShellExecute(0, "open", appPath, options, Path.GetDirectoryName(src), 0);
            FileSystemWatcher watcher = new FileSystemWatcher(Path.GetDirectoryName(dst), Path.GetFileName(dst));
            // Waits up to 10 seconds for the output to appear; if it never does, the original is
            // copied back and null is returned.
            watcher.WaitForChanged(WatcherChangeTypes.Created, 10000);
            if (!File.Exists(dst))
            {
                Unified.log(LogCategoryEnum.Conversion, "Vocal sound could not be converted to standard format, conversion failed");
                File.Copy(src, filename, true);

                return null;
            }

            string outputFile = GetConvertedAudioFilename(filename);

            // The converter may still hold the file, so the move is retried every 500 ms for up to
            // 10 seconds. The output path is returned even after a timeout, which is only logged.
            bool completed = false;
            DateTime startTime = DateTime.Now;
            TimeSpan span = DateTime.Now - startTime;
            while (!completed && span.TotalMilliseconds < 10000)
            {
                try
                {
                    Thread.Sleep(500);
                    File.Move(dst, outputFile);
                    completed = true;
                }
                catch (Exception) { }
                span = DateTime.Now - startTime;
            }
            if (span.TotalMilliseconds >= 10000)
            {
                Unified.log(LogCategoryEnum.FileAccess, "Timeout! Vocal sound could not be converted to standard format, timeout.");
            }
            GC.Collect();

            return outputFile;
        }

        /// <summary>
        /// Same folder and base name with a .wav extension, so "voice.voc" gives "voice.wav".
        /// </summary>
        public static String GetConvertedAudioFilename(string path, String filename)
        {
            filename = Path.Combine(path, Path.GetFileNameWithoutExtension(filename)) + ".wav";
            return filename;
        }

        public static String GetConvertedAudioFilename(string filename)
        {
            filename = GetConvertedAudioFilename(Path.GetDirectoryName(filename), filename);
            return filename;
        }

        // Lookup/conversion
        
        private static UnifiedTools.FileLocationManager unifiedLocations = null;

        /// <summary>
        /// Created on first use with the shared resource root and the UI language, or with "en"
        /// when no culture is set.
        /// </summary>
        private static UnifiedTools.FileLocationManager UnifiedLocations
        {
            get
            {
                if (unifiedLocations == null)
                    unifiedLocations = new FileLocationManager(true,
                                                               System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Zalrevel Medical\\SimSW\\",
                                                               Unified.CurrentUICulture == null ? "en" : Unified.CurrentUICulture.TwoLetterISOLanguageName);
                return unifiedLocations;
            }
        }

        public static string getBaseFolder()
        {
            return UnifiedLocations.GetPathWithoutCategory(FileLocationEnum.GlModels, false, false);
        }

        public static string getCTGFolder()
        {
            return UnifiedLocations.GetPathWithoutCategory(FileLocationEnum.CTGs, false, false);
        }

        /// <summary>
        /// Resolves a vocal sound file in the folder for the current mode's manikin type and
        /// gender. Each mode picks a type string and a gender. Modes without their own case,
        /// including the -1 set by Initialize, use the default type and male gender.
        /// </summary>
        public static string getVitalSimVocalSoundsPath(string fileName)
        {
            if (unifiedLocations == null)
            {
                unifiedLocations = new FileLocationManager(true, System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Zalrevel Medical\\SimSW\\",
                                      Unified.CurrentUICulture == null ? "en" : Unified.CurrentUICulture.TwoLetterISOLanguageName);
                
                ManikinCapabilitiesModel model = ManikinCapabilitiesModel.get();
                unifiedLocations.SetAgeThresholds(model.AgeThresholdGeriatric_Years, model.AgeThresholdAdult_Years, model.AgeThresholdChild_Years);
            }

            String manikinType;
            String gender = "male";

            switch (vitalSimMode)
            {
                case VitalSimMode.FEMALE:
                    manikinType = "SimMom";
                    gender = "female";
                    break;
                case VitalSimMode.CHILD:
                case VitalSimMode.SIMJUNIOR:
                    manikinType = "SimJunior";
                    break;
                case VitalSimMode.INFANT:
                    manikinType = "SimNewB";
                    break;
                case VitalSimMode.RASIM:
                    manikinType = "RASim";
                    gender = "female";
                    break;
                default:
                    manikinType = "SimMan";
                    break;
            }

            // Manikin groups from the capabilities model tell the location manager which types
            // count as infant and which as child.
            List<string> infantManikins = new List<string>();
            foreach (var manikin in ManikinCapabilitiesModel.get().GetGroup("Infant"))
            {
                infantManikins.Add(manikin.ToString());
            }
            List<string> childManikins = new List<string>();
            foreach (var manikin in ManikinCapabilitiesModel.get().GetGroup("Child"))
            {
                childManikins.Add(manikin.ToString());
            }

            unifiedLocations.ManikinTypeChanged(manikinType, infantManikins, childManikins);
            unifiedLocations.ManikinGenderChanged(gender);

            String folder = unifiedLocations.GetPath(FileLocationEnum.VocalSounds, true);

            return Path.Combine(folder, fileName);
        }

        /// <summary>
        /// Sound names by legacy index; index 0 is empty, so an id that maps to it yields no sound.
        /// </summary>
        private static readonly string[] _alsVocalSounds = new string[] { "", "Coughing", "Moaning", "Screaming", "Sob breathing", "Vomiting", "Yes", "No" };

        private static readonly string[] _infantVocalSounds = new string[] { "", "Cough", "Strongcry (Continous)", "Screaming", "Hiccup (Continous)", "Content (Continous)" };

        /// <summary>
        /// Flat table with four blocks after the empty entry, at indices 1 to 7, 8 to 14, 15 to 21
        /// and 22 to 26; the block starts line up with the offsets of getVocalOffset.
        /// </summary>
        private static readonly string[] _raSimVocalSounds = new string[] { "", 
                                                                            "Coughing", "Moaning", "Screaming", "Sob breathing (Continous)", "Vomiting", "Yes", "No", 
                                                                            "Coughing", "Moaning", "Screaming", "Sob breathing (Continous)", "Vomiting", "Yes", "No", 
                                                                            "Coughing", "Moaning", "Screaming", "Sob breathing (Continous)", "Vomiting", "Yes", "No", 
                                                                            "Coughing", "Strongcry (Continous)", "Screaming", "Hiccups", "Content (Continous)"
                                                                          };

        /// <summary>
        /// Offset of the mode's sound ids: ids in non-default modes start after the blocks of the
        /// modes before them.
        /// </summary>
        private static int getVocalOffset(VitalSimMode vsMode)
        {
            switch(vsMode)
            {
                case VitalSimMode.FEMALE:
                    return 7;
                case VitalSimMode.CHILD:
                case VitalSimMode.SIMJUNIOR:
                    return 14;
                case VitalSimMode.INFANT:
                    return 21;
                default:
                     return 0;
            }
        }

        /// <summary>
        /// Maps a legacy sound id to a sound name. In RASIM mode the id indexes the flat table
        /// directly. Otherwise the mode's offset is subtracted, and the remaining index, 1 to 7 or
        /// 1 to 5 for infants, picks from the mode's table. Example: INFANT with id 23 gives index
        /// 2 of the infant table, and FEMALE with id 9 gives index 2 of the adult table. Any other
        /// id yields an empty string.
        /// </summary>
        public static string getVocalChoiceFromSoundId(int soundId)
        {
            if (vitalSimMode == VitalSimMode.RASIM)
            {
                if (soundId >= 0 && soundId < _raSimVocalSounds.Length)
                {
                    return _raSimVocalSounds[soundId];
                }
                return "";
            }


            var soundIndices = vitalSimMode == VitalSimMode.INFANT ? new[] { 1, 2, 3, 4, 5 } : new[] { 1, 2, 3, 4, 5, 6, 7 };
            for (int i = 0; i < soundIndices.Length; i++)
            {
                if (soundIndices[i] + getVocalOffset(vitalSimMode) == soundId)
                {
                    if (vitalSimMode == VitalSimMode.INFANT)
                        return _infantVocalSounds[soundIndices[i]];
                    else
                        return _alsVocalSounds[soundIndices[i]];
                }
            }
            return "";
        }

        /// <summary>
        /// Legacy heart sound ids mapped to enum values; for unknown ids getHeartChoiceFromSoundId
        /// returns -1 cast to the enum, which is none of its named values.
        /// </summary>
        private static readonly Dictionary<int, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum> _heartSounds = new Dictionary<int, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum>()
		{
			{ 0, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.None },
			{ 1, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.Normal },
			{ 2, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.S3 },
			{ 3, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.S4 },
			{ 4, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.Friction },
			{ 5, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.MurmurHolosytolic },
			{ 6, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.MurmurSystolicCrescendoDecrescendo },
			{ 7, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.MurmurSystolicDiamond },
			{ 8, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.MurmurDiastolicDecrescendo },
			{ 9, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.MurmurContinous },
			{ 10, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.Click },
			{ 11, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.Rub },
			{ 12, Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum.MammaryMurmurMoy }
		};

        public static Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum getHeartChoiceFromSoundId(int soundId)
        {
            if (_heartSounds.ContainsKey(soundId))
            {
                return _heartSounds[soundId];
            }
            return (Zalrevel.ScenarioFileLib.Enumerations.HeartSoundEnum)(-1);
        }

        private static readonly Dictionary<int, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum> _lungSounds = new Dictionary<int, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum>()
		{
			{ 0, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.Baseline },
			{ 1, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.Normal },
			{ 2, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.NormalAbsent },
			{ 3, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.CoarseRonchi },
			{ 4, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.Wheezing },
			{ 5, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.Stridor },
			{ 6, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.FineCrackles },
			{ 7, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.MediumCrackles },
			{ 8, Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum.CoarseCrackles }
		};

        /// <summary>
        /// Same lookup for lung sounds, with -1 cast to the enum for unknown ids.
        /// </summary>
        public static Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum getLungChoiceFromSoundId(int soundId)
        {
            if (_lungSounds.ContainsKey(soundId))
            {
                return _lungSounds[soundId];
            }
            return (Zalrevel.ScenarioFileLib.Enumerations.LungSoundEnum)(-1);
        }

        private static readonly Dictionary<int, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum> _bowelSounds = new Dictionary<int, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum>()
		{
			{ 0, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum.Baseline },
			{ 1, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum.Normal },
			{ 2, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum.NormalAbsent },
			{ 3, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum.Ileus },
			{ 4, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum.InfStenosis },
			{ 5, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum.SBOhighGradeStenosis },
			{ 6, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum.SBOclinicallyRelevant },
			{ 7, Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum.SBOsevere }
		};

        /// <summary>
        /// Same lookup for bowel sounds, with -1 cast to the enum for unknown ids.
        /// </summary>
        public static Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum getBowelChoiceFromSoundId(int soundId)
        {
            if (_bowelSounds.ContainsKey(soundId))
            {
                return _bowelSounds[soundId];
            }
            return (Zalrevel.ScenarioFileLib.Enumerations.BowelSoundEnum)(-1);
        }

        // CTG patterns

        public static string AddPattern(CtgPatternType ctgPattern)
        {
            // Adds a CTG pattern and returns its id. Patterns without an id get a generated name,
            // and a pattern whose id already exists is not added again. Callers use the returned
            // id either way, so two identical unnamed patterns end up as one entry.
            if (ctgPatterns == null)
            {
                ctgPatterns = new CtgPatterns();
            }

            if (string.IsNullOrEmpty(ctgPattern.Id))
            {
                ctgPattern.Id = GenerateName(ctgPattern);
            }

            if (ctgPatterns.PatternCol.FirstOrDefault(x => x.Id == ctgPattern.Id) == null)
            {
                ctgPatterns.PatternCol.Add(ctgPattern);
            }

            return ctgPattern.Id;
        }

        /// <summary>
        /// Two patterns match when they have the same number of parameters and every parameter id
        /// of the first occurs in the second; parameter values are not compared.
        /// </summary>
        private static bool AreIdentical(CtgPatternType pt1, CtgPatternType pt2)
        {
            if (pt1.ParamCol.Count != pt2.ParamCol.Count)
            {
                return false;
            }

            foreach (CtgParam param in pt1.ParamCol)
            {
                if (pt2.ParamCol.FirstOrDefault(x => x.Id == param.Id) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Serializes the collected patterns to indented UTF-8 XML, or returns null when no pattern
        /// was added.
        /// </summary>
        public static string GetCtgPresetsFile()
        {
            if (ctgPatterns == null)
            {
                return null;
            }

            XmlSerializationContext context = new XmlSerializationContext();
            context.NoOptionalAttributeDefaultOutput = true;
            context.WriteTypeAttribute = false;
            Stream theStream = ctgPatterns.ToXmlStream(true, System.Xml.Formatting.Indented, Encoding.UTF8, LiquidTechnologies.Runtime.EOLType.CRLF, context);
            theStream.Seek(0, SeekOrigin.Begin);
            return new StreamReader(theStream).ReadToEnd();
        }

        /// <summary>
        /// Names a pattern for AddPattern. A single-phase pattern is named from its non-default
        /// parameters as "id = value" pairs separated by spaces, using all parameters when every
        /// value is empty, 0, 0.0 or false. A number is appended while another pattern with that
        /// name has different parameters, for example "A = 5" and then "A = 5 1". Other patterns
        /// are named "Combined", "Combined 1" and so on, always unique.
        /// </summary>
        private static string GenerateName(CtgPatternType ctgPattern)
        {
            if (ctgPattern.PhaseCol.Count == 1)
            {
                StringBuilder builder = new StringBuilder();
                foreach (CtgParam param in ctgPattern.PhaseCol[0].ParamCol)
                {
                    if (!string.IsNullOrEmpty(param.PrimitiveValue) && param.PrimitiveValue != "0" && param.PrimitiveValue != "0.0" && string.Compare(param.PrimitiveValue, "FALSE", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(" ");
                        }
                        builder.Append(string.Format("{0} = {1}", param.Id, param.PrimitiveValue));
                    }
                }

                if (builder.Length == 0)
                {
                    foreach (CtgParam param in ctgPattern.PhaseCol[0].ParamCol)
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(" ");
                        }
                        builder.Append(string.Format("{0} = {1}", param.Id, param.PrimitiveValue));
                    }
                }

                string baseName = builder.ToString();
                int count = 0;
                string name;
                do
                {
                    // Count 0 gives the bare base name, and later passes append 1, 2 and so on.
                    name = count > 0 ? string.Format("{0} {1}", baseName, count.ToString()) : string.Format("{0}", baseName);
                    count++;
                } while (ctgPatterns.PatternCol.FirstOrDefault(x => x.Id == name && !AreIdentical(x, ctgPattern)) != null);

                return name;
            }
            else
            {
                string baseName = "Combined";
                int count = 0;
                string name;
                do
                {
                    name = count > 0 ? string.Format("{0} {1}", baseName, count.ToString()) : string.Format("{0}", baseName);
                    count++;
                } while (ctgPatterns.PatternCol.FirstOrDefault(x => x.Id == name) != null);

                return name;
            }
        }

        /// <summary>
        /// Admin data for one route. A dose of NaN means no dose was given, and getDrugCondition
        /// rewrites dose and unit in place.
        /// </summary>
        public class AdminInfo
        {
            public Concentration concentration;
            public double dose = double.NaN;
            public Unit unit;
            public bool relativePatientWeight = false;
        }


        /// <summary>
        /// Library category display name and view item of one registered event id.
        /// </summary>
        private class EventLibraryData
        {
            public string Category;
            public AnyViewItemType AnyViewItem;
        }

        /// <summary>
        /// One entry of the alternate-id mapping, read from XML attributes, with the standard id as
        /// element text. A Dose of 0 is turned into NaN when the mapping is loaded.
        /// </summary>
        public class AltIdInfo
        {
            [XmlAttribute]
            public string AltId;
            [XmlAttribute]
            public string Tag;
            [XmlAttribute]
            public string Doc;
            [XmlAttribute]
            public string Param;
            [XmlAttribute]
            public string Route;
            [XmlAttribute]
            public double Dose;
            [XmlAttribute]
            public string Unit;
            [XmlText]
            public string StandardId;

            [XmlAttribute]
            public bool IsNegatedId;
        }

        /// <summary>
        /// Root object of the alternate-id mapping resource.
        /// </summary>
        public class AlternateIdMappings
        {
            public List<AltIdInfo> AltIdInfos = new List<AltIdInfo>();
        }
    }
}
