/*
 * Maintains the files that travel with a scenario package beside the scenario file itself: custom
 * resources, grades, sound presets, category icons, CTG presets, monitor parameters, translations
 * and assessment rules. Most parts come in Load/Save pairs that move files between a source or
 * destination RootFolder and the working folders that Storage manages, and then fill or write the
 * in-memory collections held by the partial Scenario class. Custom resources in the
 * ASL_5000_LungModel folder are kept in step with a user-defined variable of the same name, so
 * adding or removing such a file rebuilds that variable's allowed values. The assessment rules are
 * kept as one XML string that the search, replace and text get/set methods edit, with a dirty flag
 * deciding whether SaveAssessment writes it back.
 */
using Caliburn.Micro;
using Zalrevel.ManikinCapabilitiesLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using LiquidTechnologies.Runtime;
using UnifiedTranslation;
using System.Collections.ObjectModel;
using Grade = SimDesigner.DataModels.Grade;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// Represents a scenario
    /// </summary>
    public partial class Scenario
    {
        /// <summary>
        /// Rebuilds the allowed values of the ASL_5000_LungModel variable from the file names
        /// listed under that custom resources folder. When the folder key exists but lists no
        /// files, one empty string is added so the list is never left empty. When the key is
        /// missing, the list stays cleared.
        /// </summary>
        void UpdateIngMarVariable()
        {
            VariableDefinitionType udv = GetOrCreateIngMarVariable();
            udv.AllowedValues.AllowedValueCol.Clear();

            ObservableCollection<string> customResourcesIngMar = null;
            if (CustomResources.TryGetValue("ASL_5000_LungModel", out customResourcesIngMar))
            {
                foreach (string s in customResourcesIngMar)
                {
                    udv.AllowedValues.AllowedValueCol.Add(s);
                }

                if (udv.AllowedValues.AllowedValueCol.Count == 0)
                {
                    udv.AllowedValues.AllowedValueCol.Add("");
                }
            }

            // Runs after the list is rebuilt, so an initial value that no longer appears among the
            // allowed values can be reset to the first one.
            VerifyIngMarUDV();
        }
        /// <summary>
        /// Copies every file of the package's custom resources folder into the working
        /// CustomResources folder and registers each file under the name of its immediate parent
        /// folder. For example, ".../CustomResources/ASL_5000_LungModel/Adult.xml" is registered as
        /// "Adult.xml" under the key "ASL_5000_LungModel".
        /// </summary>
        void LoadCustomResources(RootFolder sourceFolder = RootFolder.Scenario)
        {
            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.CustomResources, "*");

            string customResourcesFolder = Storage.GetFolderPath("", sourceFolder);
            customResourcesFolder = Path.Combine(customResourcesFolder, Storage.GetRelativePath(RootFolder.CustomResources));

            // We have everything in the Customresources folder - including Routines etc.
            // Its easier to build the Customresources structure from the folder than trying to rip each file individually - trust the design folder is the sole source of truth
            
            var files = Storage.GetFileNamesRecursive("*.*", customResourcesFolder);
            // A null result means there is nothing to register, and the dictionary is left as it
            // was.
            if (files != null)
            {
                foreach (var file in files)
                {
                    string filename = Path.GetFileName(file);
                    AddCustomResourcesResource(filename, Path.GetFileName(Path.GetDirectoryName(file)));
                }
            }
        }

        /// <summary>
        /// Registers one file name under a folder key and creates the dictionary or the folder
        /// entry on first use. Names are compared case-insensitively, so "Adult.XML" is not added
        /// when "adult.xml" is already listed.
        /// </summary>
        internal void AddCustomResourcesResource(string customResource, string folder)
        {
            if (CustomResources == null)
                customResources = new Dictionary<string, ObservableCollection<string>>();
            ObservableCollection<string> customResourcesFolder = null;
            if (!CustomResources.ContainsKey(folder))
            {
                customResourcesFolder = new ObservableCollection<string>();
                CustomResources[folder] = customResourcesFolder;
            }
            else
                customResourcesFolder = CustomResources[folder];
            // Check its not there already
            foreach (string s in customResourcesFolder)
            {
                if (s.ToLowerInvariant() == customResource.ToLowerInvariant())
                    return;
            }
            customResourcesFolder.Add(customResource);
            // The folder name is compared case-insensitively here, but the dictionary key lookup
            // above uses the dictionary's own comparer.
            if (folder.Equals("ASL_5000_LungModel", StringComparison.InvariantCultureIgnoreCase))
                UpdateIngMarVariable();
        }

        /// <summary>
        /// Removes one file name from a folder's list, and does nothing when the dictionary or the
        /// folder key does not exist. For the ASL_5000_LungModel folder it first scans every event
        /// view and throws when any user-defined-variable response sets that variable to a file
        /// listed in the folder.
        /// </summary>
        internal void RemoveCustomResourcesResource(string customResource, string folder)
        {
            if (CustomResources == null)
                return;
            ObservableCollection<string> fileNames = null;
            if (!CustomResources.TryGetValue(folder, out fileNames))
                return;
            if (folder.Equals("ASL_5000_LungModel", StringComparison.InvariantCultureIgnoreCase))
            {
                // Called for its side effect of making sure the variable exists before responses
                // that refer to it are scanned.
                GetOrCreateIngMarVariable();

                scenarioFile.EventViews.ForEach(ev =>
                {
                    IEnumerable<SingleValueResponseType> responses2 = Tools.FindResponsesInUse<SingleValueResponseType>(ev, Tools.ResponseSelectUserDefinedVariables);
                    foreach (var response in responses2)
                    {
                        if (response.Id.Equals("ASL_5000_LungModel", StringComparison.InvariantCultureIgnoreCase) &&
                            fileNames.Contains(response.NewValue))
                        {
                            // The variable is re-synced before the exception leaves, so the
                            // allowed values still match the unchanged list.
                            UpdateIngMarVariable();
                            throw new Exception("Unable to delete ; Used in response");
                        }
                    }
                });
            }
            // The match is found case-insensitively, then Remove is called with the name as passed
            // in, and the loop stops after the first hit.
            foreach (string s in fileNames)
            {
                if (s.ToLowerInvariant() == customResource.ToLowerInvariant())
                {
                    fileNames.Remove(customResource);
                    break;
                }
            }
            if (folder.Equals("ASL_5000_LungModel", StringComparison.InvariantCultureIgnoreCase))
                UpdateIngMarVariable();
        }

        /// <summary>
        /// Copies each registered custom resource from the working CustomResources folder into the
        /// destination, under a subfolder named after its dictionary key. Files on disk that were
        /// never registered are not copied.
        /// </summary>
        void SaveCustomResources(RootFolder destinationFolder = RootFolder.CustomResources)
        {
            if (CustomResources == null)
                return;
            foreach (var keyValuePair in CustomResources)
            {
                ObservableCollection<string> customResourcesFolder = keyValuePair.Value;
                if (customResourcesFolder != null)
                {
                    foreach (var customResource in customResourcesFolder)
                    {
                        Storage.CopyToFolder(customResource, RootFolder.CustomResources, destinationFolder, keyValuePair.Key, Path.Combine(Storage.GetRelativePath(RootFolder.CustomResources), keyValuePair.Key));
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the scenario's equipment list contains "IngMar". It finds the
        /// ASL_5000_LungModel variable by exact name, and if its allowed values are non-empty and
        /// do not include the initial value, it sets the initial value to the first allowed value.
        /// Example: with allowed values "Adult.xml" and "Child.xml" and an initial value of
        /// "Old.xml", the initial value becomes "Adult.xml".
        /// </summary>
        void VerifyIngMarUDV()
        {
            if (ScenarioInfo != null &&
                ScenarioInfo.ZalrevelEquipment != null &&
                ScenarioInfo.ZalrevelEquipment.ZalrevelEquipmentNeededCol != null &&
                ScenarioInfo.ZalrevelEquipment.ZalrevelEquipmentNeededCol.Contains("IngMar"))
            {
                VariableDefinitionType udv = null;
                if (UserDefinedVariables != null)
                {
                    foreach (VariableDefinitionType var in UserDefinedVariables)
                    {
                        if (var.Name.PrimitiveValue.Equals("ASL_5000_LungModel"))
                        {
                            udv = var;
                            break;
                        }
                    }
                }

                if (udv != null &&
                    udv.AllowedValues != null &&
                    udv.AllowedValues.AllowedValueCol != null &&
                    udv.AllowedValues.AllowedValueCol.Count > 0 &&
                    !udv.AllowedValues.AllowedValueCol.Contains(udv.InitialValue))
                {
                    string firstAllowedValue = udv.AllowedValues.AllowedValueCol[0];
                    udv.InitialValue = firstAllowedValue;
                }
            }
        }

        /// <summary>
        /// Grade information for the scenario
        /// </summary>
        public ObservableCollection<Grade> Grades { get { return grades; } }

        /// <summary>
        /// Replaces the grade collection with the grades parsed from the UTF-8 grade file. If the
        /// file cannot be read, the collection is left empty rather than keeping earlier grades.
        /// </summary>
        void LoadGrades(RootFolder sourceFolder = RootFolder.Scenario)
        {
            grades.Clear();
            Stream s = null;
            if (Storage.ReadFile(GradeFileName, ref s, sourceFolder) != Result.Ok)
                return;
            StreamReader reader = new StreamReader(s, Encoding.UTF8);
            string text = reader.ReadToEnd();
            reader.Close();
            foreach (var grade in Grade.Parse(text))
            {
                grades.Add(grade);
            }
        }

        /// <summary>
        /// Writes the grades as UTF-8 only when their text form is non-empty, so an empty grade
        /// list writes nothing and leaves any earlier file in the destination untouched. A write
        /// failure is reported in a message box and is not thrown.
        /// </summary>
        void SaveGrades(RootFolder destinationFolder = RootFolder.Scenario)
        {
            string text = Grade.ToString(grades);
            if (!string.IsNullOrEmpty(text))
            {
                var data = Encoding.UTF8.GetBytes(text);
                var stream = new MemoryStream();
                stream.Write(data, 0, data.Length);
                Result result = Storage.WriteFile(GradeFileName, stream, destinationFolder);
                if (result != Result.Ok)
                    Globals.MessageBox("SaveGrades error: " + result);
                stream.Close();
            }
        }

        void LoadDefaultSoundPresets(ManikinNameEnum manikinName)
        {
            soundPresets = LoadAndReturnDefaultSoundPresets(manikinName);
        }

        /// <summary>
        /// Builds the default sound presets for a manikin from embedded resources. A map resource
        /// links each manikin to the name of a preset resource, which is then loaded and passed
        /// through the conversion step. A manikin without a map entry gets an empty list.
        /// </summary>
        public static List<SoundPreset> LoadAndReturnDefaultSoundPresets(ManikinNameEnum manikinName)
        {
            List<SoundPreset> liste = new List<SoundPreset>();

            Dictionary<ManikinNameEnum, string> dict = new Dictionary<ManikinNameEnum, string>();
            // Loads the manikin-to-file map from the embedded map resource, reading each key and
            // value from the named XML elements and attributes.
            dict.FromXML("SimDesigner.Resources.Scenario.SoundPresets.SoundPresetsMap.xml", "keyvaluepair", "key", "value");

            if (dict.TryGetValue(manikinName, out string fileName)) // an unknown manikin simply gets no sound presets
            {
                string xml = Tools.LoadFromEmbeddedResource("SimDesigner.Resources.Scenario.SoundPresets." + dict[manikinName]);
                liste.Clear();

                foreach (var p in SimDesigner.ViewModels.SoundPresets.FromXml_ConvertIfNeeded(xml, manikinName))
                {
                    liste.Add(p);
                }
            }
            return liste;
        }

        /// <summary>
        /// Sound preset files are written as UTF-16 by SaveSoundPresets, so UTF-16 is tried first.
        /// Any exception causes one retry as UTF-8, and an exception from that retry propagates to
        /// the caller.
        /// </summary>
        void LoadSoundPresets(ManikinNameEnum manikinName, RootFolder sourceFolder = RootFolder.Scenario)
        {
            try
            {
                TryLoadSoundPresets(manikinName, sourceFolder, Encoding.Unicode);
            }
            catch (Exception)
            {
                TryLoadSoundPresets(manikinName, sourceFolder, Encoding.UTF8); // in case all hell breaks loose
            }
        }

        /// <summary>
        /// Falls back to the manikin's built-in defaults when the package holds no sound preset
        /// file. Otherwise the file's presets replace the current ones.
        /// </summary>
        void TryLoadSoundPresets(ManikinNameEnum manikinName, RootFolder sourceFolder, Encoding encoding)
        {
            Stream s = null;
            if (Storage.ReadFile(SoundPresetsFileName, ref s, sourceFolder) != Result.Ok)
            {
                LoadDefaultSoundPresets(manikinName);
                return;
            }
            TryLoadSoundPresetsFromStream(manikinName, s, encoding, false);
        }

        /// <summary>
        /// Reads sound presets from a stream; unless appending, the existing sound presets are replaced.
        /// </summary>
        /// <param name="manikinName"></param>
        /// <param name="stream"></param>
        /// <param name="encoding"></param>
        /// <param name="append"></param>
        private void TryLoadSoundPresetsFromStream(ManikinNameEnum manikinName, Stream stream, Encoding encoding, bool append)
        {
            // The reader is closed right after reading, which also ends use of the stream it
            // wraps.
            StreamReader reader = new StreamReader(stream, encoding);
            string text = reader.ReadToEnd();
            reader.Close();
            if (!append)
            {
                // Overwrite any existing sound presets
                soundPresets.Clear();
            }
            // Converts with the scenario's ManikinName property; the manikinName parameter is not
            // used in this method.
            var fromXml = SimDesigner.ViewModels.SoundPresets.FromXml_ConvertIfNeeded(text, ManikinName, false);
            // If the presets to be appended already exist, ignore them (multiple channels allowed though)
            foreach (var preset in fromXml)
            {
                // Presets are keyed by Part and Name together, so the same Name on a different
                // Part is kept. Even when not appending, a repeated Part and Name pair within one
                // file keeps only its first entry.
                if (!soundPresets.Any(p => p.Part == preset.Part && p.Name == preset.Name))
                    soundPresets.Add(preset);
            }
        }

        /// <summary>
        /// Serializes the presets for the current manikin as UTF-16 so LoadSoundPresets can read
        /// them on its first try. The memory stream is closed in finally even when the write
        /// throws.
        /// </summary>
        void SaveSoundPresets(RootFolder destinationFolder = RootFolder.Scenario)
        {
            MemoryStream stream = new MemoryStream();
            try
            {
                byte[] data = Encoding.Unicode.GetBytes(SimDesigner.ViewModels.SoundPresets.ToXml(ManikinName, soundPresets));
                stream.Write(data, 0, data.Length);
                Storage.WriteFile(SoundPresetsFileName, stream, destinationFolder);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Contains a list of all the sound relevant properties of manikin and accessories (for example for ALS kit, from General/SoundPresets.xml)
        /// </summary>
        public List<SoundPreset> SoundPresets
        {
            // Null here means none of the load paths has run yet, which is why access fails
            // instead of returning an empty list.
            get
            {
                if (soundPresets == null)
                    throw new Exception("The scenario was not loaded yet");
                return soundPresets;
            }
        }

        /// <summary>
        /// Serializes the scenario file to XML and uses the IconId attribute of every Category
        /// element to select which icon files to copy from the package into the Icons folder.
        /// </summary>
        void LoadCategoryIcons(RootFolder sourceFolder = RootFolder.Scenario)
        {
            // get the Category id from the currently loaded scenario file definition
            var xDocument = GetXRoot(this.ScenarioFile.ToXml());
            // copy all the files with the specified path and attribute - if the file doesn't exist in Scenariodefinition folder - try looking for one late
            CopyFilesFromZipFolder("//Category", "IconId", RootFolder.Icons, sourceFolder, xDocument);
        }

        /// <summary>
        /// Uses the same Category and IconId selection as LoadCategoryIcons, but copies in the
        /// other direction, from the Icons folder into the destination package.
        /// </summary>
        void SaveCategoryIcons(RootFolder destinationFolder = RootFolder.Scenario)
        {
            var xDocument = GetXRoot(this.ScenarioFile.ToXml());
            CopyFilesToZipFolder("//Category", "IconId", RootFolder.Icons, destinationFolder, xDocument);
        }

        /// <summary>
        /// The preset file is copied first so that the helper's reload reads the scenario's version
        /// and not the one it had before.
        /// </summary>
        void LoadCtgPresets(RootFolder sourceFolder = RootFolder.Scenario)
        {
            Storage.CopyToFolder(Params.CtgPresetFilename, sourceFolder, RootFolder.Ctg, "", "");
            CTGPresetHelper.Reload();
        }

        /// <summary>
        /// Collects only the CTG patterns that the frames' additional-symptom responses actually
        /// use, writes them as the working CTG preset file and copies that file into the
        /// destination. Each CTG response is flagged as using a scenario preset.
        /// </summary>
        void SaveCtgPresets(RootFolder destinationFolder = RootFolder.Scenario)
        {
            var usedCtgPatterns = new CtgPatterns();
            // collect all patterns that are used in the scenario
            foreach (var frame in Globals.Shell.Frames.FrameViewModels)
            {
                if (frame.AdditionalSymptomsViewModel != null && frame.AdditionalSymptomsViewModel.ResponseList != null)
                { 
                    foreach (var response in frame.AdditionalSymptomsViewModel.ResponseList)
                    {
                        if (response is CtgResponse ctgResponse)
                        {
                            CtgPatternType currentCtgPatternType = null;
                            // A pattern is looked up and added once per Id, matching the
                            // response's StringValue against the pattern Id. For a second response
                            // with an already collected Id, currentCtgPatternType stays null, so
                            // that response is flagged but not updated.
                            if (usedCtgPatterns.PatternCol.Where(x => x.Id == ctgResponse.StringValue).Select(x => x).Count() == 0)
                            {
                                currentCtgPatternType = CTGPresetHelper.GetPatternByName(ctgResponse);

                                if (currentCtgPatternType != null)
                                {
                                    usedCtgPatterns.PatternCol.Add(currentCtgPatternType);
                                }
                            }
                            ctgResponse.IsScenarioCtgPreset = true;
                            if (currentCtgPatternType != null)
                            {
                                CTGPresetHelper.UpdateCtgResponse(ctgResponse, currentCtgPatternType);
                            }
                        }
                    }
                }
            }
            // Save Scenario CTG base
            Stream stream = null;
            // The file is written even when no pattern was found, so the destination then gets a
            // preset file with an empty pattern collection.
            var xml = usedCtgPatterns.ToXml();
            stream = new MemoryStream(Encoding.UTF8.GetBytes(xml));

            if (stream != null)
            {
                Storage.WriteFile(Params.CtgPresetFilename, stream, RootFolder.Ctg);
            }
            Storage.CopyToFolder(Params.CtgPresetFilename, RootFolder.Ctg, destinationFolder, "", "");

        }

        /// <summary>
        /// Always reads from RootFolder.Scenario, whatever folder the other loaders use. A missing
        /// or empty file leaves the current monitor parameters unchanged.
        /// </summary>
        void LoadMonitorParameters(SerializationContext context)
        {
            string xml = Storage.ReadFileAsXMLString(MonitorParametersFileName, RootFolder.Scenario);
            if (!string.IsNullOrEmpty(xml))
                monitorParameters.FromXml(xml, context); // overwrites exisiting array if found in XML
        }

        void SaveMonitorParameters(RootFolder destinationFolder = RootFolder.Scenario)
        {
            // Writes only into the Scenario folder and only when at least one parameter exists.
            // Saves to any other destination, or with no parameters, write nothing.
            if (destinationFolder == RootFolder.Scenario && MonitorParameters.MonitorParameterCol.Count > 0)
                Storage.WriteFile(MonitorParametersFileName, ToXmlStream(MonitorParameters), destinationFolder);
        }

        /// <summary>
        /// Contains translations for the scenario file and the used elements files
        /// </summary>
        public SessionTranslationData Translations { get { return translations; } }

        /// <summary>
        /// Rebuilds the translation data from two sources. The first is each event standard XML
        /// found under the event standard root, together with its language resx files named after
        /// it. The second is each "Scenario.*.resx" file under the scenario root. After that, both
        /// sets are copied into their working folders.
        /// </summary>
        void LoadTranslations(RootFolder sourceFolder = RootFolder.Scenario)
        {
            translations.Clear();
            translationFiles.Clear();

            // File names are discovered under the fixed storage roots but read from sourceFolder,
            // so a file that is listed but cannot be read from the source is skipped.
            string[] eventStandardNameList = Storage.GetFileNamesRecursive("*.xml", Storage.EventStandardRoot);
            if (eventStandardNameList != null)
            {
                foreach (var name in eventStandardNameList)
                {
                    Stream stream = null;
                    if (Storage.ReadFile(name, ref stream, sourceFolder) == Result.Ok)
                    {
                        translations.AddEventStandardFromStream(name, stream);
                        // Resource files are matched by the full event standard file name. For
                        // example, "Adult.xml" matches "Adult.xml.de.resx".
                        string[] resourceFilenameList = Storage.GetFileNamesRecursive(Path.GetFileName(name) + ".*.resx", Storage.EventStandardRoot);
                        if (resourceFilenameList != null)
                        {
                            foreach (var resourceFileName in resourceFilenameList)
                            {
                                Stream resourceStream = null;
                                if (Storage.ReadFile(resourceFileName, ref resourceStream, sourceFolder) == Result.Ok)
                                {
                                    translations.AddEventStandardTranslationResource(resourceFileName, resourceStream);
                                }
                            }
                        }
                    }
                }
            }

            // Find name of all tranlation files
            string[] names = Storage.GetFileNamesRecursive("Scenario.*.resx", Storage.ScenarioRoot);
            if (names != null)
            {
                foreach (var name in names)
                {
                    // The name is recorded before the read is tried, so translationFiles can list
                    // files whose contents failed to load.
                    translationFiles.Add(name);

                    // Add the resx.-items to the 'Translation' object.
                    Stream stream = null;
                    if (Storage.ReadFile(name, ref stream, sourceFolder) == Result.Ok)
                    {
                        translations.AddTranslationResource(name, stream);
                    }
                }
            }

            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.EventStandard, "*");
            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.ScenarioTranslations, "Scenario.*.resx");

        }

        /// <summary>
        /// Copies the working event standard and scenario translation folders into the destination.
        /// Translations are not written from memory here.
        /// </summary>
        void SaveTranslations(RootFolder destinationFolder = RootFolder.Scenario)
        {
            // copy event standards to Scenario folder
            CopyAllFilesToScenarioFolder(RootFolder.EventStandard, destinationFolder);

            // Save scenario translation files to Scenario folder
            CopyAllFilesToScenarioFolder(RootFolder.ScenarioTranslations, destinationFolder, "Scenario.*.resx");
        }

        /// <summary>
        /// The assessment folder is copied first because AssessmentRules.xml is then read from that
        /// working copy into the string the other assessment methods edit.
        /// </summary>
        void LoadAssessment(RootFolder sourceFolder = RootFolder.Scenario)
        {
            CopyAllFilesFromScenarioFolder(sourceFolder, RootFolder.AssessmentTemplate, "*");
            assessmentAsXML = Storage.ReadFileAsXMLString("AssessmentRules.xml", RootFolder.AssessmentTemplate);
        }

        /// <summary>
        /// Writes the edited rules back to the working folder only when dirty, and clears the flag.
        /// Then it copies every file found under the assessment template folder, by file name, into
        /// the destination.
        /// </summary>
        void SaveAssessment(RootFolder destinationFolder = RootFolder.Scenario)
        {
            if (assessmentDirty)
            {
                var stream = new MemoryStream(Encoding.UTF8.GetBytes(assessmentAsXML));
                Storage.WriteFile("AssessmentRules.xml", stream, RootFolder.AssessmentTemplate);
                assessmentDirty = false;
            }

            // copy the files of the AssessmentTemplate folder to the destination folder
            string relativePath = Storage.GetRelativePath(RootFolder.AssessmentTemplate);
            string fileLocation = Storage.GetFolderPath("", RootFolder.AssessmentTemplate);
            string[] filenames = Storage.GetFileNamesRecursive("*", fileLocation);
            if (filenames == null)
                return;
            foreach (var filename in filenames)
            {
                Storage.CopyToFolder(Path.GetFileName(filename), RootFolder.AssessmentTemplate, destinationFolder, "", relativePath);
            }
        }

        /// <summary>
        /// A match counts only when it does not start at index 0. IndexOf(string) is
        /// culture-sensitive, so the comparison follows the current culture.
        /// </summary>
        public bool StringFoundInAssessment(string searchStr)
        {
            return assessmentAsXML.IndexOf(searchStr) > 0;
        }

        public void ReplaceStringInAssessment(string from, string to, string endPattern = "")
        {
            // The same index rule applies here, and the dirty flag is set only when a replacement
            // was made. A match must also be followed by endPattern.
            if (assessmentAsXML.IndexOf(from) > 0)
            {
                // Every occurrence is replaced. endPattern is used as a raw regex fragment after
                // the escaped text and is consumed by the match, while "$" in the replacement is
                // doubled so it is inserted literally. Example: in Name="HR", from "\"HR",
                // endPattern "\"" and to "\"Pulse\"" give Name="Pulse".
                assessmentAsXML = Regex.Replace(assessmentAsXML, Regex.Escape(from) + endPattern, to.Replace("$", "$$"));
                assessmentDirty = true;
            }
        }

        /// <summary>
        /// Compares each parameter's primary variable name with an exact, case-sensitive string
        /// comparison.
        /// </summary>
        public bool UdvUsedInMonitorDefinitons(string udv)
        {
            foreach (MonitorParameterType monParam in MonitorParameters.MonitorParameterCol)
            {
                if (monParam.PrimaryVariableName == udv)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Renames only the first parameter that uses the old name, and returns true as soon as it
        /// does so.
        /// </summary>
        public bool RenameUdvUsedInMonitorDefinitons(string from, string to)
        {
            foreach (MonitorParameterType monParam in MonitorParameters.MonitorParameterCol)
            {
                if (monParam.PrimaryVariableName == from)
                {
                    monParam.PrimaryVariableName = to;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the assessment XML and returns (path, text, context) triples for its translatable
        /// attributes. The first call, with no arguments, parses the stored XML and starts from the
        /// root with the path "AD" and the context "Assessment". Recursive calls pass the list and
        /// the current element down.
        /// </summary>
        public List<Tuple<string, string, string>> GetAssessmentTexts(List<Tuple<string, string, string>> list = null, XElement elements = null, string path = null, string context = null)
        {
            try
            {
                if (list == null && elements == null)
                {
                    XDocument doc = new XDocument();
                    doc = XDocument.Parse(assessmentAsXML);
                    list = new List<Tuple<string, string, string>>();
                    path = "AD";
                    context = "Assessment";
                    return GetAssessmentTexts(list, doc.Root, path, context);
                }
                // Each path segment is the element name followed by its index among all its
                // siblings, not only siblings of the same name. For example, a ScoreCategory that
                // is the second child of its parent becomes "ScoreCategory1". SetAssessmentText
                // resolves paths with the same numbering.
                int i = 0;
                foreach (var element in elements.Elements())
                {
                    bool hasChildren = false;
                    // The element is recursed into only when it has descendants at least two
                    // levels down. An element whose children have no children of their own is not
                    // entered, so those children's attributes are not collected.
                    if (element.Descendants().Count() > 0)
                    {
                        if (element.Descendants().Descendants().Count() > 0)
                            hasChildren = true;
                    }
                    string pathName = element.Name.LocalName + i.ToString();
                    string currentContext = element.Name.LocalName + i.ToString();
                    foreach (var attribute in element.Attributes())
                    {
                        string name = attribute.Name.LocalName;
                        string val = attribute.Value;
                        if (!string.IsNullOrEmpty(val))
                        {
                            // A non-empty Phase, ScoreModelName, Name or Grade attribute replaces
                            // the indexed segment in the readable context. If several are present,
                            // the last one in attribute order wins.
                            if (name == "Phase" || name == "ScoreModelName" || name == "Name" || name == "Grade")
                                currentContext = val;

                            switch (name)
                            {
                                case "Name":
                                    // Name is collected as text only on ScoreCategory elements. On
                                    // other elements it only shapes the context.
                                    if (element.Name.LocalName == "ScoreCategory")
                                        list.Add(new Tuple<string, string, string>(path + "/" + pathName + "/" + name, val, context + "/" + currentContext + "/" + name));
                                    break;
                                case "Comment":
                                case "DisplayName":
                                case "Description":
                                case "NotScoringComment":
                                case "Grade":
                                case "GradeComment":
                                    list.Add(new Tuple<string, string, string>(path + "/" + pathName + "/" + name, val, context + "/" + currentContext + "/" + name));
                                    break;
                            }
                        }
                    }
                    if (hasChildren)
                        GetAssessmentTexts(list, element, path + "/" + pathName, context + "/" + currentContext);
                    i++;
                }
            }
            catch
            {
            }
            return list;
        }

        /// <summary>
        /// Applies edited texts whose keys are paths from GetAssessmentTexts. The three-character
        /// "AD/" prefix is cut off, each value is written into the parsed document, and the
        /// document is stored back unformatted with an XML declaration added. The dirty flag is set
        /// even when the list is empty.
        /// </summary>
        public void SetAssessmentTexts(List<KeyValuePair<string, string>> list)
        {
            XDocument doc = new XDocument();
            doc = XDocument.Parse(assessmentAsXML);
            foreach (var pair in list)
            {
                SetAssessmentText(pair.Key.Substring("AD/".Length), pair.Value, doc.Root);
            }
            assessmentAsXML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + doc.ToString(SaveOptions.DisableFormatting);
            assessmentDirty = true;
        }

        /// <summary>
        /// Follows one indexed segment per call until a single segment remains, which is used as
        /// the attribute name. For example, "ScoreCategory1/Comment" goes to the second child
        /// element and sets its Comment attribute. A segment that matches no child element leaves
        /// the document unchanged.
        /// </summary>
        private void SetAssessmentText(string path, string value, XElement elements)
        {
            int slash = path.IndexOf("/");
            if (slash < 0)
            {
                elements.SetAttributeValue(path, value);
                return;
            }
            string thistag = path.Substring(0, slash);
            string newtag = path.Substring(slash + 1);
            int i = 0;
            foreach (var element in elements.Elements())
            {
                if ((element.Name.LocalName + i.ToString()).Equals(thistag))
                {
                    SetAssessmentText(newtag, value, element);
                    return;
                }
                i++;
            }
        }

        /// <summary>
        /// Walks each event view and registers the media and vocal sound files named by frame entry
        /// responses and handler exit responses. For the IStanSim2G manikin it then makes sure
        /// three fixed vocal sounds are present.
        /// </summary>
        void AddEventViewResources()
        {
            scenarioFile.EventViews.ForEach(ev =>
            {
                if (ev.Frames != null)
                {
                    foreach (ExecutionElementType execElem in ev.Frames.ExecutionElementCol)
                    {
                        if (execElem.EntryResponse != null && execElem.EntryResponse.Responses != null)
                            AddResponses(execElem.EntryResponse.Responses);
                    }
                }
                ev.Handlers.ForEach(handler =>
                {
                    foreach (ExecutionElementType execElem in handler.ExecutionElementCol)
                    {
                        if (execElem.ExitResponse != null && execElem.ExitResponse.Responses != null)
                            AddResponses(execElem.ExitResponse.Responses);
                    }
                });
            });
            if (ManikinName == ManikinNameEnum.IStanSim2G)
                AddMissingVocalSounds();
        }

        /// <summary>
        /// Each of the three fixed names is added only when no exact match already exists in
        /// vocalSoundNames.
        /// </summary>
        private void AddMissingVocalSounds()
        {
            // These vocal sounds should always exist for transfer between old and new system
            if (vocalSoundNames.Where(x => x == "Content.wav").Select(x => x).Count() == 0)
                AddVocalsoundResource("Content.wav");
            if (vocalSoundNames.Where(x => x == "Grunt.wav").Select(x => x).Count() == 0)
                AddVocalsoundResource("Grunt.wav");
            if (vocalSoundNames.Where(x => x == "Weakcry.wav").Select(x => x).Count() == 0)
                AddVocalsoundResource("Weakcry.wav");
        }

        /// <summary>
        /// Registers resources referenced by one response block that are not yet known. Media is
        /// matched on MediaType and FileName together and is added as a clone, so the registered
        /// entry is separate from the response.
        /// </summary>
        private void AddResponses(ResponsesType responses)
        {
            // Add missing media responses
            if (responses.MediaResponses != null)
            {
                foreach (MediaResponseType mr in responses.MediaResponses.MediaResponseCol)
                {
                    if (mediaFiles.FirstOrDefault(m => m.MediaType == mr.MediaType && m.FileName == mr.FileName) == null)
                        AddMediaResource((MediaResponseType)mr.Clone());
                }
            }

            // Add missing vocal sound responses
            if (responses.VocalSoundResponses != null)
            {
                foreach (VocalSoundResponseType vs in responses.VocalSoundResponses.VocalSoundResponseCol)
                {
                    // A vocal sound response is added only when its file name is valid, non-empty
                    // and not already listed.
                    if (vs.IsValidFileName && !string.IsNullOrEmpty(vs.FileName) &&
                        vocalSoundNames.FirstOrDefault(v => v == vs.FileName) == null)
                        AddVocalsoundResource(vs.FileName);
                }
            }

            if (responses.SingleValueResponses != null)
            {
                // Single-value responses whose Id equals the string form of the Vocalsound
                // response also name a vocal sound file in NewValue. No membership check is done
                // here before adding.
                string vocal = Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum.Vocalsound);
                foreach (SingleValueResponseType svr in responses.SingleValueResponses.SingleValueResponseCol)
                {
                    if ((vocal == svr.Id) && (!string.IsNullOrEmpty(svr.NewValue)))
                    {
                        AddVocalsoundResource(svr.NewValue);
                    }
                }
            }
        }
    }
}
