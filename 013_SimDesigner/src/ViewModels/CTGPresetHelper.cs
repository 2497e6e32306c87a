/*
 * Loads CTG pattern presets from three sources: a theme-folder XML file, an embedded factory
 * resource and a scenario-folder XML file. It sorts each pattern into one of four static tables
 * (FHR, BV, UA, COMBINED) by the parameter ids found in its phases. Each table maps a pattern to a
 * flag that is true for patterns read from the theme-folder file. Name lookups, with or without
 * that flag, serve scenario responses, and GetAllPresets gathers the presets a scenario document
 * refers to into one serialized stream. Manage and Browse share one flag so only one external
 * preset editor runs at a time, and each rebuilds the tables through Reload when it ends.
 */
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Threading.Tasks;

namespace SimDesigner.ViewModels
{
    public static class CTGPresetHelper
    {
        /// <summary>
        /// Init does nothing while this is true; Reload sets it false so that the following Init
        /// clears and refills the tables.
        /// </summary>
        static bool IsInitialized = false;

        /// <summary>
        /// Each table maps a preset pattern to true when it came from the theme-folder preset file
        /// and to false for factory and scenario-folder presets. A pattern lands in at most one of
        /// the four tables.
        /// </summary>
        static Dictionary<CtgPatternType, bool> FHR = new Dictionary<CtgPatternType, bool>();
        static Dictionary<CtgPatternType, bool> BV = new Dictionary<CtgPatternType, bool>();
        static Dictionary<CtgPatternType, bool> UA = new Dictionary<CtgPatternType, bool>();
        static Dictionary<CtgPatternType, bool> COMBINED = new Dictionary<CtgPatternType, bool>();

        /// <summary>
        /// Set while Manage or Browse has the external editor open. During that time, a second call
        /// from either method skips the launch and leaves the tables as they are.
        /// </summary>
        static bool OnlyOneCTGEditor = false;

        /// <summary>
        /// Runs before the class is first used, so the tables are filled before any lookup or
        /// editor call.
        /// </summary>
        static CTGPresetHelper()
        {
            Init();
        }

        private static void Init()
        {
            if (!IsInitialized)
            {
                // Clearing first lets Reload rebuild from the files without keeping patterns from
                // an earlier load.
                FHR.Clear();
                BV.Clear();
                UA.Clear();
                COMBINED.Clear();
                LoadCtgPresets();
            }
        }

        public static void Reload()
        {
            IsInitialized = false;
            Init();
        }

        /// <summary>
        /// Load order is the theme-folder file, then the factory resource, then the scenario-folder
        /// file. Only the first source marks its patterns with the scenario flag.
        /// </summary>
        private static void LoadCtgPresets()
        {
            // This is the same path that Manage and Browse pass to the editor as the theme path.
            string customPresetPath = Path.Combine(Storage.CtgRoot, Params.CtgPresetFilename);
            if (File.Exists(customPresetPath))
            {
                string presetsXML = File.ReadAllText(customPresetPath);
                if (!string.IsNullOrEmpty(presetsXML))
                {
                    // Passing true marks these patterns as scenario presets in whichever table
                    // they land in.
                    LoadPreset(presetsXML, true);
                }
            }
            LoadFactoryPresets();
            LoadCustomPresets();
        }

        private static void LoadFactoryPresets()
        {
            // Factory presets are stored with a false flag.
            bool isScenarioPattern = false;

            // Reads the preset XML built into the assembly as a named manifest resource.
            var sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("SimDesigner.Resources.Scenario.ZalrevelCtgPresets.xml"));
            string presetsXML = sr.ReadToEnd();
            sr.Close();

            if (presetsXML == null || presetsXML == "")
            {
                return;
            }

            // Any exception while parsing or adding stops the rest of the factory patterns and is
            // only written to the console. Loading then goes on with the scenario-folder file.
            try
            {
                CtgPatterns ctgPatterns = new CtgPatterns();
                ctgPatterns.FromXml(presetsXML);
                foreach (var pattern in ctgPatterns.PatternCol)
                {
                    AddPattern(pattern, isScenarioPattern);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to load preset");
            }
        }

        private static void LoadCustomPresets()
        {
            // This is the same path that Manage and Browse pass to the editor as the scenario
            // path. Its patterns are stored with a false flag.
            string customPresetPath = Path.Combine(
                Globals.SettingsManager.Settings.FileLocations.GetPath(UnifiedTools.FileLocationEnum.Scenario, true),
                Params.CtgPresetFilename);

            string CustomPresetsXml = "";

            if (File.Exists(customPresetPath))
            {
                CustomPresetsXml = File.ReadAllText(customPresetPath);
                if (!string.IsNullOrEmpty(CustomPresetsXml))
                {
                    LoadPreset(CustomPresetsXml, false);
                }
            }
        }

        /// <summary>
        /// Shared by the theme-folder and scenario-folder loads. A null or empty string adds
        /// nothing, and a parse or add failure stops the remaining patterns of that XML while those
        /// already added stay in the tables.
        /// </summary>
        private static void LoadPreset(string presetsXML, bool isScenarioPattern = false)
        {
            if (presetsXML == null || presetsXML == "")
            {
                return;
            }

            try
            {
                CtgPatterns ctgPatterns = new CtgPatterns();
                ctgPatterns.FromXml(presetsXML);
                foreach (CtgPatternType pattern in ctgPatterns.PatternCol)
                {
                    AddPattern(pattern, isScenarioPattern);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to load preset");
            }
        }

        /// <summary>
        /// Classifies a pattern by the ids of every parameter in every phase. Ids outside the three
        /// lists are ignored, so a pattern containing none of them goes into no table.
        /// </summary>
        private static void AddPattern(CtgPatternType pattern, bool isScenarioPattern = false)
        {
            // characterize pattern
            bool hasFHR = false;
            bool hasBV = false;
            bool hasUA = false;

            foreach (CtgPhase phase in pattern.PhaseCol)
            {
                foreach (CtgParam param in phase.ParamCol)
                {
                    switch (param.Id)
                    {
                        case "FhrOffset":
                        case "FhrAcc":
                        case "FhrEarlyDecel":
                        case "FhrLateDecel":
                        case "FhrVariableDecel":
                        case "FhrSinusoid":
                            hasFHR = true;
                            break;
                        case "LTVGain":
                        case "LTVFreq":
                        case "STVGain":
                            hasBV = true;
                            break;
                        case "UaOffset":
                        case "UaHeight":
                        case "UaInterval":
                        case "UaDuration":
                            hasUA = true;
                            break;
                    }
                }
            }

            // add pattern to dictionaries
            bool pattern_isCombined = (hasFHR && hasBV) || (hasFHR && hasUA) || (hasBV && hasUA);

            // Touching any two of the three groups makes a pattern combined. For example, a
            // pattern with FhrAcc in one phase and UaHeight in another sets hasFHR and hasUA, so
            // it goes only to COMBINED. A pattern with only LTVGain and STVGain goes only to BV.
            if (!pattern_isCombined && hasFHR)
            {
                // Dictionary.Add throws if an equal key is already in the table.
                FHR.Add(pattern, isScenarioPattern);
            }
            if (!pattern_isCombined && hasBV)
            {
                BV.Add(pattern, isScenarioPattern);
            }
            if (!pattern_isCombined && hasUA)
            {
                UA.Add(pattern, isScenarioPattern);
            }
            if (pattern_isCombined)
            {
                COMBINED.Add(pattern, isScenarioPattern);
            }
        }

        /// <summary>
        /// When no pattern with the response's name, type and flag is stored yet, adds a clone of
        /// the given pattern under the response's flag; an existing match is left unchanged. The
        /// lookup type comes from the response id, but the table the clone enters is decided again
        /// from the clone's parameters.
        /// </summary>
        internal static void UpdateCtgResponse(CtgResponse _ctgResponse, CtgPatternType _pattern)
        {
            CtgPatternType pattern;
            pattern = GetPatternByName(_ctgResponse);
            if (pattern == null)
            {
                AddPattern((CtgPatternType)_pattern.Clone(), _ctgResponse.IsScenarioCtgPreset);
            }
        }

        /// <summary>
        /// Returns the live table itself, so any change a caller makes is seen by every later
        /// lookup. Ids other than the four pattern ids give null.
        /// </summary>
        public static Dictionary<CtgPatternType, bool> GetPresetsWithScenarioInfo(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum id)
        {
            if (id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_BV_Pattern_e)
            {
                return BV;
            }
            else if (id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_Combined_Pattern_e)
            {
                return COMBINED;
            }
            else if (id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_FHR_Pattern_e)
            {
                return FHR;
            }
            else if (id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_UA_Pattern_e)
            {
                return UA;
            }
            return null;
        }

        /// <summary>
        /// Collects the presets a scenario document refers to and returns them as UTF-8 XML in a
        /// new MemoryStream positioned at its start. Categories are read in the order combined,
        /// FHR, BV, UA. A name already seen in an earlier category is not looked up again, so a
        /// name used as both a combined and an FHR pattern yields only the combined preset. Lookups
        /// ignore the scenario flag.
        /// </summary>
        public static void GetAllPresets(XDocument xRoot, out Stream fileStream)
        {
            List<string> patternNames = new List<string>();
            CtgPatterns presets = new CtgPatterns();

            // combined
            foreach (XAttribute att in xRoot.XPathSelectElements("//SingleValueResponse[@*='Zalrevel.Response.CTG.Combined.Pattern']").Attributes("NewValue"))
            {
                // The XPath matches SingleValueResponse elements having any attribute equal to the
                // response name and reads their NewValue. Every occurrence of the themed suffix is
                // removed, so a name followed by that suffix becomes the bare name before lookup.
                string pattern = att.Value.Replace(Localization.PatchScenarioToTheme(Params.CtgPresetSuffix), "");
                if (!patternNames.Contains(pattern))
                {
                    patternNames.Add(pattern);
                    var ctgPreset = GetPatternByName(pattern, PresetPatternType.COMBINED);
                    // A name with no stored preset of this type is skipped, but it stays in
                    // patternNames, so later categories do not try it.
                    if (ctgPreset != null)
                        presets.PatternCol.Add(ctgPreset);
                }
            }

            // FHR
            foreach (XAttribute att in xRoot.XPathSelectElements("//SingleValueResponse[@*='Zalrevel.Response.CTG.FHR.Pattern']").Attributes("NewValue"))
            {
                string pattern = att.Value.Replace(Localization.PatchScenarioToTheme(Params.CtgPresetSuffix), "");
                if (!patternNames.Contains(pattern))
                {
                    patternNames.Add(pattern);
                    var ctgPreset = GetPatternByName(pattern, PresetPatternType.FHR);
                    if (ctgPreset != null)
                        presets.PatternCol.Add(ctgPreset);
                }
            }
            // BV
            foreach (XAttribute att in xRoot.XPathSelectElements("//SingleValueResponse[@*='Zalrevel.Response.CTG.BV.Pattern']").Attributes("NewValue"))
            {
                string pattern = att.Value.Replace(Localization.PatchScenarioToTheme(Params.CtgPresetSuffix), "");
                if (!patternNames.Contains(pattern))
                {
                    patternNames.Add(pattern);
                    var ctgPreset = GetPatternByName(pattern, PresetPatternType.BV);
                    if (ctgPreset != null)
                        presets.PatternCol.Add(ctgPreset);
                }
            }
            // UA
            foreach (XAttribute att in xRoot.XPathSelectElements("//SingleValueResponse[@*='Zalrevel.Response.CTG.UA.Pattern']").Attributes("NewValue"))
            {
                string pattern = att.Value.Replace(Localization.PatchScenarioToTheme(Params.CtgPresetSuffix), "");
                if (!patternNames.Contains(pattern))
                {
                    patternNames.Add(pattern);
                    var ctgPreset = GetPatternByName(pattern, PresetPatternType.UA);
                    if (ctgPreset != null)
                        presets.PatternCol.Add(ctgPreset);
                }
            }

            var sPresets = presets.ToXml();

            fileStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(sPresets));
        }

        internal static CtgPatternType GetPatternByName(CtgResponse ctgResponse)
        {
            // The response's string value is used as the preset name, and its scenario flag must
            // match the stored one.
            return GetPatternByName(ctgResponse.StringValue, GetPresetPatternTypeByEnum(ctgResponse.Id), ctgResponse.IsScenarioCtgPreset);
        }

        /// <summary>
        /// Any id other than BV, FHR or Combined falls through to UA, including ids that are not
        /// CTG pattern ids.
        /// </summary>
        private static PresetPatternType GetPresetPatternTypeByEnum(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum Id)
        {
            if (Id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_BV_Pattern_e)
            {
                return PresetPatternType.BV;
            }
            else if (Id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_FHR_Pattern_e)
            {
                return PresetPatternType.FHR;
            }
            else if (Id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_Combined_Pattern_e)
            {
                return PresetPatternType.COMBINED;
            }
            return PresetPatternType.UA;
        }

        /// <summary>
        /// Scans only the table for the given type and returns the first pattern whose Id equals
        /// the name, whatever its scenario flag. Returns null when nothing matches.
        /// </summary>
        private static CtgPatternType GetPatternByName(string patternName, PresetPatternType presetPatternType)
        {
            if (presetPatternType == PresetPatternType.BV)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in BV)
                {
                    if (kvPair.Key.Id == patternName)
                    {
                        return kvPair.Key;
                    }
                }
            }
            else if (presetPatternType == PresetPatternType.COMBINED)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in COMBINED)
                {
                    if (kvPair.Key.Id == patternName)
                    {
                        return kvPair.Key;
                    }
                }
            }
            else if (presetPatternType == PresetPatternType.FHR)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in FHR)
                {
                    if (kvPair.Key.Id == patternName)
                    {
                        return kvPair.Key;
                    }
                }
            }
            else if (presetPatternType == PresetPatternType.UA)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in UA)
                {
                    if (kvPair.Key.Id == patternName)
                    {
                        return kvPair.Key;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Works like the two-argument overload but also requires the stored flag to equal the
        /// given one. This tells apart a theme-folder preset and a factory preset that share an id.
        /// </summary>
        private static CtgPatternType GetPatternByName(string patternName, PresetPatternType presetPatternType, bool IsScearioCtgPreset)
        {
            if (presetPatternType == PresetPatternType.BV)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in BV)
                {
                    if (kvPair.Key.Id == patternName && kvPair.Value == IsScearioCtgPreset)
                    {
                        return kvPair.Key;
                    }
                }
            }
            else if (presetPatternType == PresetPatternType.COMBINED)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in COMBINED)
                {
                    if (kvPair.Key.Id == patternName && kvPair.Value == IsScearioCtgPreset)
                    {
                        return kvPair.Key;
                    }
                }
            }
            else if (presetPatternType == PresetPatternType.FHR)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in FHR)
                {
                    if (kvPair.Key.Id == patternName && kvPair.Value == IsScearioCtgPreset)
                    {
                        return kvPair.Key;
                    }
                }
            }
            else if (presetPatternType == PresetPatternType.UA)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in UA)
                {
                    if (kvPair.Key.Id == patternName && kvPair.Value == IsScearioCtgPreset)
                    {
                        return kvPair.Key;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Being async void, callers cannot await it, and it returns to them at the first await.
        /// The flag is set before the editor check, and the finally also runs when
        /// CheckCtgPresetEditor returns false or the launch throws.
        /// </summary>
        public static async void Manage()
        {
            if (!OnlyOneCTGEditor)
            {
                OnlyOneCTGEditor = true;

                try
                {
                    if (Launch.CheckCtgPresetEditor())
                    {
                        string scenarioPath = Path.Combine(Globals.SettingsManager.Settings.FileLocations.GetPath(UnifiedTools.FileLocationEnum.Scenario, true), Params.CtgPresetFilename);
                        string themePath = Path.Combine(Storage.CtgRoot, Params.CtgPresetFilename);

                        // The editor receives both file paths, so their folders are created first
                        // when missing.
                        if (!Directory.Exists(Path.GetDirectoryName(scenarioPath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(scenarioPath));
                        }
                        if (!Directory.Exists(Path.GetDirectoryName(themePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(themePath));
                        }

                        // The task is awaited, so the finally block reloads and clears the
                        // flag only after the editor has exited.
                        await Launch.LaunchCtgPresetEditorAsync(scenarioPath, themePath, true);
                    }
                }
                finally
                {
                    Reload();
                    OnlyOneCTGEditor = false;
                }
            }
        }
        
        /// <summary>
        /// Runs the editor in a mode that writes chosen patterns and a log to files under the temp
        /// ctg folder, then returns the parsed patterns with the log text. Returns (null, null) at
        /// once when another editor session holds the flag, and (null, log) when the editor left no
        /// pattern file.
        /// </summary>
        public static async Task<(CtgPatterns, string)> Browse()
        {
            string ctgLog = null;
            string patternPath = null;
            string logPath = null;

            if (!OnlyOneCTGEditor)
            {
                OnlyOneCTGEditor = true;
                try
                {
                    if (Launch.CheckCtgPresetEditor())
                    {
                        string scenarioPath = Path.Combine(Globals.SettingsManager.Settings.FileLocations.GetPath(UnifiedTools.FileLocationEnum.Scenario, true), Params.CtgPresetFilename);
                        string themePath = Path.Combine(Storage.CtgRoot, Params.CtgPresetFilename);
                        string tempDir = Path.Combine(Storage.GetFolderPath("", RootFolder.Temp), "ctg");
                        // Both temp files are named from the preset filename, with a tmp or bas
                        // prefix.
                        patternPath = Path.Combine(tempDir, "tmp" + Params.CtgPresetFilename);
                        logPath = Path.Combine(tempDir, "bas" + Params.CtgPresetFilename);

                        // create directory
                        if (!Directory.Exists(Path.GetDirectoryName(patternPath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(patternPath));
                        }
                        if (!Directory.Exists(Path.GetDirectoryName(scenarioPath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(scenarioPath));
                        }
                        if (!Directory.Exists(Path.GetDirectoryName(themePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(themePath));
                        }

                        // Unlike Manage, passes false and adds the pattern and log paths for the
                        // editor to write to.
                        await Launch.LaunchCtgPresetEditorAsync(scenarioPath, themePath, false, patternPath, logPath);

                        if (File.Exists(logPath))
                        {
                            var s = File.ReadAllText(logPath);
                            // An empty log counts as no log and leaves ctgLog null.
                            if (!string.IsNullOrEmpty(s))
                            {
                                ctgLog = s;
                            }
                        }

                        if (File.Exists(patternPath))
                        {
                            CtgPatterns presets = new CtgPatterns();
                            // The pattern file is deleted only after it parses; the log file is
                            // kept.
                            presets.FromXml(File.ReadAllText(patternPath));

                            // clean
                            File.Delete(patternPath);

                            // Returning from inside the try still runs the finally, so the tables
                            // are reloaded and the flag cleared before the caller gets the result.
                            return (presets, ctgLog);
                        }
                        else
                        {
                            patternPath = null;
                            logPath = null;
                        }
                    }
                }
                finally
                {
                    Reload();
                    OnlyOneCTGEditor = false;
                }
            }
            return (null, ctgLog);
        }

        /// <summary>
        /// True only for a BV response whose name matches a BV preset loaded from the theme-folder
        /// file. The other three helpers below do the same for their own id and table.
        /// </summary>
        static bool IsScenarioBV(AdditionalSymptomResponseBase response)
        {
            if(response.Id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_BV_Pattern_e)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in BV)
                {
                    if (kvPair.Key.Id == response.StringValue && kvPair.Value == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        static bool IsScenarioFHR(AdditionalSymptomResponseBase response)
        {
            if(response.Id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_FHR_Pattern_e)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in FHR)
                {
                    if (kvPair.Key.Id == response.StringValue && kvPair.Value == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        static bool IsScenarioUA(AdditionalSymptomResponseBase response)
        {
            if(response.Id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_UA_Pattern_e)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in UA)
                {
                    if (kvPair.Key.Id == response.StringValue && kvPair.Value == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        static bool IsScenarioCombined(AdditionalSymptomResponseBase response)
        {
            if(response.Id == Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.CTG_Combined_Pattern_e)
            {
                foreach (KeyValuePair<CtgPatternType, bool> kvPair in COMBINED)
                {
                    if (kvPair.Key.Id == response.StringValue && kvPair.Value == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
