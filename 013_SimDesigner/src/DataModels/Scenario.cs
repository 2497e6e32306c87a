/*
 * Holds the scenario being edited: the scenario file, info, patient and monitor data, plus
 * collections of trends, handlers, media, grades and sound presets. Change detection serializes
 * all of this into one snapshot string; SetChangeData stores it as the baseline, and HasChanges
 * later builds a fresh snapshot and turns any difference into a list of "-" and "+" lines.
 * LoadBlankScenario and LoadDefaultScenario rebuild the state from embedded resources while the
 * undo manager ignores edits, then take the baseline, so a freshly loaded scenario reports no
 * changes. Manikin, platform and scenario type are read from strings in ScenarioInfo, and
 * HandleObsoleteSimulators asks the user before rewriting targeted and allowed manikins that are
 * no longer supported.
 */
using DrugLib;
using SimDesigner.Resources;
using SimDesigner.ViewModels;
using LiquidTechnologies.Runtime;
using Caliburn.Micro;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.ApplicationEvents;
using SimDesigner.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ManikinNameEnum = Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum;
using PlatformNameEnum = Zalrevel.ManikinCapabilitiesLib.Enumerations.PlatformNameEnum;

namespace SimDesigner.DataModels
{
    public partial class Scenario
    {
        /// <summary>
        /// Same manikin that LoadBlankScenario's default argument, LoadDefaultScenario and the
        /// ManikinName getter's empty-value fallback use.
        /// </summary>
        public const ManikinNameEnum DefaultManikin = ManikinNameEnum.ZalrevelSimMan3G;
        public const string MonitorLayoutFilename = "MonitorLayout.monlt";
        public const string Waveform3LayoutClass = "Waveform3Layout";
        public const string Waveform4LayoutClass = "Waveform4Layout";
        public const string Waveform5LayoutClass = "Waveform5Layout";
        public const string BigNumLayoutClass = "BigNumLayout";
        public const string LayoutNameTag = "LAYOUT_NAME";

        private ScenarioFile scenarioFile;
        private ScenarioInfo scenarioInfo;
        private ScenarioPatient scenarioPatient;
        private MonitorParameters monitorParameters;
        private bool assessmentDirty;
        private int lastNrUdvs;
        private bool includeUnusedResources;
        private string scenarioFilePath;

        private DesignerLayout designerLayout = new DesignerLayout();

        private ObservableCollection<HandlerType> handlers = new ObservableCollection<HandlerType>();

        private ObservableCollection<TrendType> trends = new ObservableCollection<TrendType>();
        private ObservableCollection<MediaResponseType> mediaFiles = new ObservableCollection<MediaResponseType>();

        private ObservableCollection<string> vocalSoundNames = new ObservableCollection<string>();
        private ObservableCollection<string> gUILayouts = new ObservableCollection<string>();
        private ObservableCollection<string> monitorLayouts = new ObservableCollection<string>();
        /// <summary>
        /// Holds the same four class names as the Waveform3/4/5 and BigNum constants above, so both
        /// must be kept in step when a layout class is added.
        /// </summary>
        private string[] LayoutClasses = {
                "Waveform3Layout",
                "Waveform4Layout",
                "Waveform5Layout",
                "BigNumLayout",
            };
        private Dictionary<string, ObservableCollection<string>> customResources = new Dictionary<string, ObservableCollection<string>>();
        /// <summary>
        /// Baseline snapshot written by SetChangeData; HasChanges compares a freshly built
        /// GetChangeData string against it.
        /// </summary>
        private string scenarioData;

        private ObservableCollection<Grade> grades = new ObservableCollection<Grade>();
        private UnifiedTranslation.SessionTranslationData translations = new UnifiedTranslation.SessionTranslationData();
        private List<string> translationFiles = new List<string>();

        #region Change Detections

        /// <summary>
        /// Builds one string from every part of the scenario that counts as a change. The order of
        /// the appends is part of the format: the baseline and the fresh snapshot must be built the
        /// same way, and GetChanges splits the result on '\n' to report differing lines.
        /// </summary>
        private string GetChangeData()
        {
            // Runs on every snapshot, so both SetChangeData and HasChanges validate the current
            // file before it is serialized.
            ScenarioValidation.Validate(scenarioFile, ScenarioVersion, scenarioInfo);

            // The scenario file is serialized between ConvertFromInfusionStop and
            // ConvertToInfusionStop, so its XML is taken in the converted form and the model is
            // put back before the rest is appended; these three calls must stay together in this
            // order.
            ConvertFromInfusionStop();

            StringBuilder sb = new StringBuilder();
            sb.Append(ToXml(this.scenarioFile));

            ConvertToInfusionStop();

            sb.Append(ToXml(this.scenarioPatient));
            sb.Append(ToXml(this.scenarioInfo));
            // Names are concatenated with no separator, so only their joined text takes part in
            // the comparison.
            VocalSoundNames.ToList().ForEach(a => { sb.Append(a); });
            sb.Append(Grade.ToString(grades));

            this.Trends.ToList().ForEach(a => { sb.Append(ToXml(a)); });
            this.Handlers.ToList().ForEach(a => { sb.Append(ToXml(a)); });
            this.MediaFiles.ToList().ForEach(a => { sb.Append(ToXml(a)); });

            // The filtered manikin enum selects how the sound presets are written into the
            // snapshot.
            var manikin = ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(this.scenarioInfo.TargetedManikin);
            sb.AppendLine(SimDesigner.ViewModels.SoundPresets.ToXml(manikin, this.SoundPresets, true));
            sb.AppendLine(DataModels.DesignerLayout.GetChangeData(this.scenarioFile));
            sb.Append(GetLayoutData());
            return sb.ToString();
        }


        /// <summary>
        /// Records the current state as unchanged; LoadBlankScenario calls it only after every
        /// default has been applied.
        /// </summary>
        public void SetChangeData()
        {
            scenarioData = GetChangeData();
        }
        static List<string> GetChanges(string oldString, string newString)
        {
            var items = Diff.DiffText(oldString, newString);

            List<string> l = new List<string>();

            string[] lines1 = oldString.Split('\n');
            string[] lines2 = newString.Split('\n');

            foreach (Diff.Item it in items)
            {
                for (int i = it.StartA; i < it.StartA + it.deletedA; i++)
                    l.Add(string.Format("-{1}", i, lines1[i].Trim()));

                for (int i = it.StartB; i < it.StartB + it.insertedB; i++)
                    l.Add(string.Format("+{1}", i, lines2[i].Trim()));
            }

            List<string> ll = new List<string>();
            foreach (string s in l)
            {
                // Drops lines carrying the XML serializer's generated header, which is not
                // scenario data.
                if (!s.Contains("Created by Liquid XML")) ll.Add(s);
            }
            return ll;
            
        }
        
        /// <summary>
        /// Returns true with the list of differing lines when the fresh snapshot differs from the
        /// baseline; when they match it returns false and changes stays an empty list.
        /// </summary>
        public bool HasChanges(out List<string> changes)
        {
            changes = new List<string>();

            //  Loading the scenario may clear blank attributes, so save it temporarily
            //  This is especially true with HandlerExecutionElements
            AdjustHiddenDefaultXMLEntries();  

            var changeData = this.GetChangeData();
            if (changeData != scenarioData)
            {
                changes = GetChanges(scenarioData, changeData);
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Starts with empty parts so the property getters do not throw before a load; the shared
        /// perfusion stop handler is loaded here only if no earlier instance has loaded it.
        /// </summary>
        public Scenario()
        {
            scenarioFile = new ScenarioFile();
            scenarioPatient = new ScenarioPatient();
            scenarioInfo = new ScenarioInfo();
            soundPresets = new List<SoundPreset>();
            monitorParameters = new MonitorParameters();

            UpdatePerfusionStopHandler();
        }
        public string ScenarioName { get; set; }

        private string assessmentAsXML = "";

        private List<Zalrevel.ScenarioFileLib.VariableDefinitionType> sortedUdvs = new List<Zalrevel.ScenarioFileLib.VariableDefinitionType>();
        private Dictionary<string, Dictionary<string,double>> DrugConcentrationList = new Dictionary<string, Dictionary<string, double>>();

        private List<object> UniqueAliasesPerPhase = new List<object>();


        private bool simstoreScenario;
        /// <summary>
        /// Setting the value to what it already is does nothing, so Params.Simstore_Cookie is
        /// cleared only on a change from true to false.
        /// </summary>
        public bool SimstoreScenario
        {
            get
            {
                return simstoreScenario;
            }
            set
            {
                if (simstoreScenario == value)
                {
                    return;
                }
                simstoreScenario = value;
                if (!simstoreScenario)
                {
                    Params.Simstore_Cookie = null;
                }
            }
        }

        /// <summary>
        /// An empty EditorVersion means the running editor's version; any other text goes to the
        /// Version constructor, which throws on a malformed string.
        /// </summary>
        public Version ScenarioVersion
        {
            get
            {
                if (scenarioInfo.EditorVersion == "")
                    return AboutViewModel.GetEditorVersion();
                return new Version(scenarioInfo.EditorVersion);
            }
        }

        /// <summary>
        /// Rewrites the generic agent keys only when the scenario has a valid anesthetic label that
        /// is not UNSET: "ETAGT" becomes "ET" and "INAGT" becomes "IN" followed by the label text,
        /// so a label text of "X" gives "ETX". Any other key, or any key without such a label, is
        /// returned unchanged.
        /// </summary>
        public string AdjustKeyForAgentLabels(string key)
        {
            if (ScenarioInfo.IsValidAnestethicLabel && ScenarioInfo.AnestethicLabel != AnestethicLabelEnum.UNSET)
            {
                if (key == "ETAGT")
                {
                    return "ET" + AnestethicLabelEnumToString(ScenarioInfo.AnestethicLabel);
                }
                if (key == "INAGT")
                {
                    return "IN" + AnestethicLabelEnumToString(ScenarioInfo.AnestethicLabel);
                }
            }
            return key;
        }

        /// <summary>
        /// Counts the pulse responses the current platform and manikin support, skipping the vital
        /// signs override and names ending in "Limited". It returns false as soon as a second one
        /// is found and true only when exactly one exists; none also gives false.
        /// </summary>
        public bool IsSinglePulseManikin
        {
            get
            {
                var cnt = 0;
                foreach (var name in Tools.GetNames<AllResponsesEnum>())
                {
                    if (name != AllResponsesEnum.ZalrevelResponseVitalSignsOverride && name.ToString().StartsWith("ZalrevelResponsePulses") && !name.ToString().EndsWith("Limited") &&
                        SimDesignerManikinCapabilitiesModel.get().HasFeature(name, Platform, ManikinName))
                    {
                        {
                            if (++cnt > 1) return false;
                        }
                    }
                }
                return cnt == 1;
            }
        }

        /// <summary>
        /// Read-only on purpose; PatchScenarioFile swaps the instance so dependent state is
        /// refreshed with it.
        /// </summary>
        public ScenarioFile ScenarioFile
        {
            get
            {
                if (scenarioFile == null)
                    throw new Exception("The scenario was not loaded yet");
                return scenarioFile;
            }
            //PatchScenarioFile is used instead, to make reference updates occur
        }

        /// <summary>
        /// Replaces the scenario file, reapplies the hidden defaults on the new object and then
        /// reloads the designer layout from it, so the layout works on the new file rather than the
        /// old one.
        /// </summary>
        public void PatchScenarioFile(ScenarioFile pathedScenario)
        {
            scenarioFile = pathedScenario;

            //  LiquidXML may have erased some hidden defaults, so reapply them
            AdjustHiddenDefaultXMLEntries();

            this.DesignerLayout.Load(this.scenarioFile);
        }

        public ScenarioInfo ScenarioInfo
        {
            get
            {
                if (scenarioInfo == null)
                    throw new Exception("The scenario was not loaded yet");
                return scenarioInfo;
            }
        }

        /// <summary>
        /// Returns the weight in kilograms. When the unit's translated text equals the pounds
        /// resource, the value is multiplied by 0.45359237 and rounded to one decimal: 150 lbs
        /// gives 68.0388555, returned as 68.0 kg. Any other unit is taken as already being
        /// kilograms.
        /// </summary>
        public DrugLib.UnitValue GetPatientWeight()
        {
            var val = scenarioPatient.Weight;
            if (Localization.TranslateEnum<Zalrevel.ScenarioFileLib.Enumerations.WeightUnitEnum>(scenarioPatient.WeightUnit) == SimDesigner.Resources.Enums.WeightUnitEnum_LBS)
            {
                val = Math.Round(val * 0.45359237, 1);
            }

            return new DrugLib.UnitValue(val, DrugLib.Unit.kgPt);
        }

        public ScenarioPatient ScenarioPatient
        {
            get
            {
                if (scenarioPatient == null)
                    throw new Exception("The scenario was not loaded yet");
                return scenarioPatient;
            }
        }

        /// <summary>
        /// The getter has a side effect: an empty TargetedManikin is written back as
        /// ZalrevelSimMan3G before parsing.
        /// </summary>
        public ManikinNameEnum ManikinName
        {
            get
            {
                if (string.IsNullOrEmpty(scenarioInfo.TargetedManikin)) scenarioInfo.TargetedManikin = ManikinNameEnum.ZalrevelSimMan3G.ToString();

                ManikinNameEnum manikinName;
                // If parsing fails and neither special case below applies, manikinName keeps the
                // zero value TryParse leaves in it, and that value is returned.
                if (!Enum.TryParse(scenarioInfo.TargetedManikin, out manikinName))
                {
                    if (scenarioInfo.TargetedManikin.Equals("SimMom"))                          //  There was a period where the SimMom name was misused
                        return ManikinNameEnum.SimMom;
                    else if (ManikinCapabilitiesModel.IsObsoleteSimulator(scenarioInfo.TargetedManikin))
                        return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnumFromString(ManikinCapabilitiesModel.GetReplacementForObsoleteSimulator(scenarioInfo.TargetedManikin));
                }
                return manikinName;
            }
            set
            {
                // Besides storing the name, a real change also updates the translator's current
                // manikin; assigning the same value does neither.
                if (scenarioInfo.TargetedManikin == value.ToString()) return;

                scenarioInfo.TargetedManikin = value.ToString();
                UnifiedTranslation.Translator.ManikinUsed = value.ToString();
            }
        }

        /// <summary>
        /// Derived from the supported device names: exactly one of PC or SimPad gives that
        /// platform, while both or neither give NotSet, as does a null info or device list. Other
        /// names in the list are ignored, so {PC, SimPad} yields NotSet and {PC} yields PC.
        /// </summary>
        public PlatformNameEnum Platform
        {
            get
            {
                if (scenarioInfo == null || scenarioInfo.SupportedDevices == null)
                {
                    return PlatformNameEnum.PlatformNameEnum_NotSet;
                }
                var pc = false;
                var sim = false;
                foreach (var s in scenarioInfo.SupportedDevices.NameCol)
                {
                    if (s == Params.SupportedDevices_PC) pc = true;
                    else if (s == Params.SupportedDevices_SimPad) sim = true;
                }

                if ((!pc && !sim) || (pc && sim))
                {
                    return PlatformNameEnum.PlatformNameEnum_NotSet;
                }

                if (pc)
                {
                    return PlatformNameEnum.PlatformNameEnum_PC;
                }
                return PlatformNameEnum.PlatformNameEnum_SimPad;
            }
        }

        /// <summary>
        /// A missing or unparseable type reads as SimulatorBasedTraining but, unlike ManikinName,
        /// is not written back.
        /// </summary>
        public ScenarioTypeEnum ScenarioType
        {
            get
            {
                ScenarioTypeEnum type;
                if (!Enum.TryParse(scenarioInfo.ScenarioType, out type))
                {
                    type = ScenarioTypeEnum.SimulatorBasedTraining;
                }

                return type;
            }
            set
            {
                if (scenarioInfo.ScenarioType == value.ToString()) return;

                scenarioInfo.ScenarioType = value.ToString();
            }
        }

        public DesignerLayout DesignerLayout
        {
            get
            {
                return designerLayout;
            }
        }

        public MonitorParameters MonitorParameters
        {
            get
            {
                return monitorParameters;
            }
        }

        /// <summary>
        /// Passes the manikin-specific name, such as
        /// "SimDesigner.Resources.Scenario.Manikins.SimMom_BlankScenario.xml", as the first
        /// argument and the generic "SimDesigner.Resources.Scenario.BlankScenario.xml" as the
        /// second.
        /// </summary>
        private string LoadFromEmbeddedResource(ManikinNameEnum manikinName, string file)
        {
            return Tools.LoadFromEmbeddedResource($"SimDesigner.Resources.Scenario.Manikins.{manikinName.ToString()}_{file}", $"SimDesigner.Resources.Scenario.{file}");
        }

        /// <summary>
        /// Fills the static perfusionStopHandler once, with the first execution element of the
        /// first handler in an embedded template. Parsing the template is bracketed by PushIgnore
        /// and PopIgnore on the undo manager.
        /// </summary>
        private static void UpdatePerfusionStopHandler()
        {
            if (perfusionStopHandler != null) return;
            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PushIgnore();
            var xml = Tools.LoadFromEmbeddedResource($"SimDesigner.Resources.Scenario.PerfusionStopHandler.xml", null);
            var scen = new ScenarioFile();
            scen.FromXml(xml);

            perfusionStopHandler = scen.Handlers.HandlerCol[0].ExecutionElementCol[0];
            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PopIgnore();
        }

        /// <summary>
        /// Maps each allowed manikin string to its filtered enum, with an empty list when
        /// AllowedManikins is null, passes them with the platform and target manikin to the event
        /// library, and then refilters all events.
        /// </summary>
        private void UpdateManikinInformation(ManikinNameEnum manikinName)
        {
            List<ManikinNameEnum> allowedManikinTypes = new List<ManikinNameEnum>();
            if (this.scenarioInfo.AllowedManikins != null)
            {
                foreach (var manikin in this.scenarioInfo.AllowedManikins.NameCol)
                {
                    allowedManikinTypes.Add(ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(manikin));
                }
            }

            Globals.EventLibrary.UpdateManikinInformation(Platform, manikinName, allowedManikinTypes);
            Globals.EventLibraryViewModel.FilterAllEvents(true, false, false);
        }

        #region Sound Presets

        private List<SoundPreset> soundPresets;

        #endregion

        /// <summary>
        /// Resets everything to a blank scenario for the given manikin. Non-handler loads also
        /// clear the Simstore flag, delete the files in the scenario storage folder and reset the
        /// name. All edits run under an undo ignore, and the baseline is taken before the ignore is
        /// popped and the undo stack is cleared, so the new scenario starts clean and with no undo
        /// history.
        /// </summary>
        public void LoadBlankScenario(ManikinNameEnum manikinName = ManikinNameEnum.ZalrevelSimMan3G, bool isHandler = false, bool suppressNotification = false)
        {
            // Stays true for the whole load and is reset near the end.
            ScenarioValidation.IsLoadingScenario = true;
            this.IsHandler = isHandler;

            if (!isHandler) SimstoreScenario = false;

            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PushIgnore();

            if (!isHandler)
            {
                Storage.CleanupFiles(RootFolder.Scenario);
            }

            // Set before the blank XML is loaded so ManikinName is available when the initial
            // frame's responses are built below.
            ManikinName = manikinName;
            if (!isHandler) ScenarioName = SimDesigner.Resources.Application.Scenario_DefaultScenarioName;
            Trends.Clear();
            Handlers.Clear();
            MediaFiles.Clear();
            Grades.Clear();

            SimDesigner.Controls.FramesControl.CenterInitialState = true;
            ScenarioFile.FromXml(LoadFromEmbeddedResource(manikinName, "BlankScenario.xml"));
            if (ScenarioFile.EventViews.EventViewCol != null && ScenarioFile.EventViews.EventViewCol.Count > 0)
            {
                var eventView = ScenarioFile.EventViews.EventViewCol.First();
                // A themed shell gets the translated "Events" title; otherwise the name stored in
                // the blank file is itself translated.
                if (Globals.HasShell && Globals.Shell.IsTheme)
                {
                    eventView.DisplayName.PrimitiveValue = Localization.TranslateGUI("Events");
                }
                else {
                    eventView.DisplayName.PrimitiveValue = Localization.TranslateGUI(eventView.DisplayName.PrimitiveValue);
                }
                // Each single-value response of the first frame's entry response is set to the
                // default that SingleValueResponse reports for the current platform and manikin.
                if (eventView.Frames.ExecutionElementCol != null && eventView.Frames.ExecutionElementCol.Count > 0)
                {
                    var frame = eventView.Frames.ExecutionElementCol.First();
                    //need to get all the resource responses that we can use for this scenario
                    SingleValueResponses resp = new SingleValueResponses(Platform, ManikinName, frame.EntryResponse.Responses);
                    foreach (SingleValueResponseType init in frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol)
                    {
                        var info = new SingleValueResponse(resp, init.IdEnum());
                        // Numbers are written with the invariant culture, so 0.5 is stored as
                        // "0.5" whatever the user's locale.
                        if (info.IsNumeric)
                            init.NewValue = info.DefaultValue.ToString(CultureInfo.InvariantCulture);
                        else
                            init.NewValue = info.DefaultChoice;
                    }
                }
            }
            this.DesignerLayout.Load(this.ScenarioFile);
            this.SynchronizeDrugConcentrations();
            this.SynchronizeAliases();

            LoadDefaultScenarioPatient(manikinName);

            // Loading the blank info replaces its fields, so the vital signs, language, targeted
            // manikin and scenario type are set again right after it.
            ScenarioInfo.FromXml(LoadFromEmbeddedResource(manikinName, "BlankScenarioInfo.xml"));
            ScenarioInfo.VitalSigns = null;
            ScenarioInfo.DefaultLanguage = Globals.SettingsManager.Settings.Language;
            ScenarioInfo.TargetedManikin = manikinName.ToString();
            ScenarioInfo.ScenarioType = ScenarioTypeEnum.SimulatorBasedTraining.ToString();
            LoadDefaultSoundPresets(this.ManikinName);
            // Hidden defaults are applied before the snapshot below, so they are part of the
            // baseline and do not show up as changes.
            AdjustHiddenDefaultXMLEntries();

            UpdateManikinInformation(ManikinName);

            SetChangeData();

            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PopIgnore();
            // ClearIgnore and then Clear empty the undo history the load would otherwise leave
            // behind.
            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.ClearIgnore();
            //Added to clear out the undo manager's stack
            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.Clear();

            // Handler loads and other callers can pass suppressNotification to skip the
            // ScenarioLoaded event.
            if (!suppressNotification) Globals.EventAggregator.PublishAsync(new ScenarioLoaded(), a => a());

            ScenarioValidation.IsLoadingScenario = false;
            // An unknown language name makes the CultureInfo constructor throw; the empty catch
            // leaves the forced locale unchanged in that case.
            try
            {
                Globals.SettingsManager.Settings.FileLocations.ForcedLocale = new CultureInfo(scenarioInfo.DefaultLanguage);
            }
            catch { }
        }

        /// <summary>
        /// Unzips the embedded default .scx package into the cleaned scenario storage folder and
        /// closes the stream before LoadScenario reads from there. The manikin is set while the
        /// undo manager ignores edits.
        /// </summary>
        public void LoadDefaultScenario()
        {
            this.IsHandler = false;
            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PushIgnore();
            ManikinName = ManikinNameEnum.ZalrevelSimMan3G;
            Stream scxstr = Tools.LoadResourceStream($"SimDesigner.Resources.Scenario.DefaultScenario.scx");
            Storage.CleanupFiles(RootFolder.Scenario);
            Storage.UnzipScenario(scxstr, RootFolder.Scenario, false);
            scxstr.Close();
            Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.PopIgnore();
            Version version;
            //  This is a default scenario, that doesn't come from the designer, so don't check for a new version
            LoadScenario(false, false, out version, false);
        }

        /// <summary>
        /// Fills the patient from the blank patient resource. With fillWithNeutralValues every
        /// field is blanked or zeroed and the method returns before any manikin defaults apply.
        /// Otherwise age, weight, height and sex come from the manikin's default physical data,
        /// always in kilograms and centimetres.
        /// </summary>
        private void LoadDefaultScenarioPatient(ManikinNameEnum manikinName, SerializationContext context = null, bool fillWithNeutralValues = false)
        {
            string filename = $"SimDesigner.Resources.Scenario.Manikins.{manikinName.ToString()}_{"BlankScenarioPatient.xml"}";
            // Tells whether a manikin-specific patient file exists; only when it does not is the
            // name replaced by the male or female default.
            bool foundCustomEntry = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(filename) != null;

            if (context != null)
                this.ScenarioPatient.FromXml(LoadFromEmbeddedResource(manikinName, "BlankScenarioPatient.xml"), context);
            else
                this.ScenarioPatient.FromXml(LoadFromEmbeddedResource(manikinName, "BlankScenarioPatient.xml"));

            if (fillWithNeutralValues)
            {
                scenarioPatient.Name = "";
                scenarioPatient.Age = 0;
                scenarioPatient.Height = 0;
                scenarioPatient.Weight = 0;
                scenarioPatient.Sex = SexEnum.UNSPECIFIED;
                scenarioPatient.ShowAgeInLearnerBrief = false;
                scenarioPatient.ShowHeightInLearnerBrief = false;
                scenarioPatient.ShowNameInLearnerBrief = false;
                scenarioPatient.ShowPictureInLearnerBrief = false;
                scenarioPatient.ShowSexInLearnerBrief = false;
                scenarioPatient.ShowWeightInLearnerBrief = false;
                scenarioPatient.ShowAtStart = false;
                scenarioPatient.AvailableAtSimulation = false;
                return;
            }

            var dflts = SimDesignerManikinCapabilitiesModel.get().GetDefaultPhysicalData(manikinName);
            if (!foundCustomEntry)
                scenarioPatient.Name = dflts.isMale ? SimDesigner.Resources.Application.DefaultPatientName_Male : SimDesigner.Resources.Application.DefaultPatientName_Female;
            // Moves an age under one year to the next smaller unit until it is at least 1 or
            // minutes are reached, then rounds it. 0.002 years is 0.73 days, then 17.52 hours,
            // stored as 18 HOUR. 0.5 years is 182.5 days, and Math.Round's round-half-to-even
            // gives 182 DAY. An age of 0 ends as 0 MINUTE.
            double ageValue = dflts.ageYear;
            AgeUnitEnum ageUnit = AgeUnitEnum.YEAR;
            if (ageValue < 1)
            {
                ageValue *= 365;
                ageUnit = AgeUnitEnum.DAY;
            }
            if (ageValue < 1)
            {
                ageValue *= 24;
                ageUnit = AgeUnitEnum.HOUR;
            }
            if (ageValue < 1)
            {
                ageValue *= 60;
                ageUnit = AgeUnitEnum.MINUTE;
            }
            scenarioPatient.Age = (int)Math.Round(ageValue);
            scenarioPatient.AgeUnit = ageUnit;
            scenarioPatient.Weight = dflts.weightKg;
            scenarioPatient.WeightUnit = WeightUnitEnum.KG;
            scenarioPatient.Height = dflts.lengthCm;
            scenarioPatient.HeightUnit = HeightUnitEnum.CM;
            scenarioPatient.Sex = dflts.isMale ? SexEnum.MALE : SexEnum.FEMALE;
        }


        /// <summary>
        /// Reads the first EditorVersion attribute from raw XML with a regex instead of parsing the
        /// document. Without a match Groups[1].Value is empty and TryParse leaves ver null, so a
        /// missing or malformed version both return null.
        /// </summary>
        public static Version ExtractScenarioEditorVersion(string xml)
        {
            var re = new Regex("EditorVersion=\"([^\"]*)\"");
            var m = re.Match(xml);
            if (m.Groups.Count < 2) return null;
            var val = m.Groups[1].Value;
            Version ver = null;
            Version.TryParse(val, out ver);
            return ver;
        }

        public static void SetNewManikinTypeForObsoleteSimulator()
        {
            Globals.Shell.EditScenarioSettings(true);
        }

        /// <summary>
        /// Runs up to two prompts. The first applies when only some designed-for simulators are
        /// obsolete. It lists the obsolete target and allowed manikins, and on OK it removes the
        /// obsolete allowed entries and, when the target was obsolete, replaces it. The second
        /// applies when all are obsolete and replaces the target with the predefined replacement.
        /// Cancelling either prompt returns false; otherwise the result is true.
        /// SelectNewManikinType is true whenever the target was replaced.
        /// </summary>
        public bool HandleObsoleteSimulators(out bool SelectNewManikinType)
        {
            SelectNewManikinType = false;
            if (OnlySomeDesignedForSimulatorsObsolete())
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine(Localization.TranslatePresentation("ObsoleteSimulatorOneOrMoreNoLongerSupported"));

                bool targetObsolete = false;
                if (ManikinCapabilitiesModel.IsObsoleteSimulator(this.scenarioInfo.TargetedManikin))
                {
                    targetObsolete = true;
                    message.AppendLine("- " + GetTranslatedSimulatorName(this.scenarioInfo.TargetedManikin));
                }

                foreach (var manikin in this.scenarioInfo.AllowedManikins.NameCol)
                {
                    if (ManikinCapabilitiesModel.IsObsoleteSimulator(manikin))
                    {
                        message.AppendLine("- " + GetTranslatedSimulatorName(manikin));
                    }
                }

                message.AppendLine();
                message.AppendLine(Localization.TranslatePresentation("ObsoleteSimulatorWillBeRemoved"));

                if (targetObsolete)
                {
                    message.AppendLine();
                    message.AppendLine(Localization.TranslatePresentation("ObsoleteSimulatorTargetWillBeReplaced"));
                }

                if (Globals.MessageBox(message.ToString(), Localization.TranslatePresentation("ObsoleteSimulator_Title"), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    RemoveObsoleteSimulatorsFromAllowedSimulators();
                    if (targetObsolete)
                    {
                        // Runs after the obsolete entries are gone from the allowed list; an empty
                        // string means no alternative was found there, and the predefined
                        // replacement is used instead.
                        string fallback = GetAlternativeSimulatorFromAllowedManikins(this.scenarioInfo.TargetedManikin);

                        //  prefer an alternative from the allowed list, but fall back to a predefined list if none
                        if (fallback == "")
                            this.scenarioInfo.TargetedManikin = ManikinCapabilitiesModel.GetReplacementForObsoleteSimulator(this.scenarioInfo.TargetedManikin);
                        else
                            this.scenarioInfo.TargetedManikin = fallback;

                        ManikinName = Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnumFromString(this.scenarioInfo.TargetedManikin);

                        SelectNewManikinType = true;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Checked after the first stage, so it sees any changes that stage already made to the
            // info.
            if (AllDesignedForSimulatorsObsolete())
            {
                StringBuilder message = new StringBuilder();
                message.AppendLine(Localization.TranslatePresentation("ObsoleteSimulatorNoLongerSupported"));
                message.AppendLine("- " + GetTranslatedSimulatorName(this.scenarioInfo.TargetedManikin));
                message.AppendLine();
                message.AppendLine(Localization.TranslatePresentation("ObsoleteSimulatorSelectAlternative"));

                if (Globals.MessageBox(message.ToString(), Localization.TranslatePresentation("ObsoleteSimulator_Title"), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    this.scenarioInfo.TargetedManikin = ManikinCapabilitiesModel.GetReplacementForObsoleteSimulator(this.scenarioInfo.TargetedManikin);
                    ManikinName = Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnumFromString(this.scenarioInfo.TargetedManikin);

                    SelectNewManikinType = true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Matching names are copied into a list first, because Where is lazy and removing from
        /// NameCol while enumerating it would invalidate the enumeration.
        /// </summary>
        private void RemoveObsoleteSimulatorsFromAllowedSimulators()
        {
            if (this.scenarioInfo.AllowedManikins != null && this.scenarioInfo.AllowedManikins.NameCol != null)
            {
                var removeThese = new List<String>();
                removeThese.AddRange(this.scenarioInfo.AllowedManikins.NameCol.Where(a => ManikinCapabilitiesModel.IsObsoleteSimulator(a)));
                foreach (var manikin in removeThese)
                {
                    this.scenarioInfo.AllowedManikins.NameCol.Remove(manikin);
                }
            }
        }
    }
}
