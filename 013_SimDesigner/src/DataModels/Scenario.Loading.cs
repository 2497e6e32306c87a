/*
 * Loads a scenario, or a handler being edited, from storage into the in-memory model and upgrades
 * older content along the way. LoadScenario reads ScenarioInfo.xml, the scenario file (encrypted
 * for store scenarios) and ScenarioPatient.xml, and falls back to embedded blank templates when a
 * file is empty or missing. It then runs a fixed chain of repair and conversion steps before
 * loading the remaining resources. LoadHandler follows a shorter path over the handler editor
 * folder and reuses the store flag and manikin name of the loaded scenario. The obsolete-simulator
 * helpers read TargetedManikin and AllowedManikins from scenarioInfo, so they only make sense
 * after a load.
 */
namespace SimDesigner.DataModels
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using global::SimDesigner.Controls;
    using Zalrevel.ManikinCapabilitiesHelper;
    using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
    using Zalrevel.ScenarioFileLib;
    using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
    using LiquidTechnologies.Runtime;
    using Simbox.Client;
    using Simbox.Scenario;
    using ScenarioInfo = Zalrevel.ScenarioFileLib.ScenarioInfo;
    using static Zalrevel.ScenarioFileLib.Enumerations;
    using ApplicationText = global::SimDesigner.Resources.Application;
    using CultureInfoLT = System.Globalization.CultureInfo;
    using SingleValueResponsesType = Zalrevel.ScenarioFileLib.SingleValueResponsesType;

    public partial class Scenario
    {
        /// <summary>
        /// Returns true only when the targeted simulator is obsolete and so is every allowed
        /// simulator. With no allowed list, the targeted one alone decides. All on an empty list is
        /// true, so an empty allowed list also counts as all obsolete.
        /// </summary>
        private bool AllDesignedForSimulatorsObsolete()
        {
            var allotherObsolete = true;

            // A scenario with no targeted simulator is never treated as fully obsolete.
            if (string.IsNullOrEmpty(scenarioInfo.TargetedManikin))
            {
                return false;
            }

            // A current targeted simulator settles the answer as false, so the allowed list is
            // only checked when the target is obsolete.
            if (!ManikinCapabilitiesModel.IsObsoleteSimulator(scenarioInfo.TargetedManikin))
            {
                return false;
            }

            if (scenarioInfo.AllowedManikins != null && scenarioInfo.AllowedManikins.NameCol != null)
            {
                allotherObsolete = scenarioInfo.AllowedManikins.NameCol.All(ManikinCapabilitiesModel.IsObsoleteSimulator);
            }

            return allotherObsolete;
        }

        /// <summary>
        /// Returns true when the targeted and allowed simulators are a mix of obsolete and current
        /// ones. Example: an obsolete target with one current allowed simulator sets both flags, so
        /// the result is true. A target and list that are all obsolete, or all current, give false.
        /// </summary>
        private bool OnlySomeDesignedForSimulatorsObsolete()
        {
            var obsoleteFound = false;
            var notObsoleteFound = false;
            // The targeted simulator seeds exactly one of the two flags. The allowed list can only
            // add the other one.
            if (ManikinCapabilitiesModel.IsObsoleteSimulator(scenarioInfo.TargetedManikin))
            {
                obsoleteFound = true;
            }
            else
            {
                notObsoleteFound = true;
            }

            if (scenarioInfo.AllowedManikins != null && scenarioInfo.AllowedManikins.NameCol != null)
            {
                obsoleteFound = obsoleteFound || scenarioInfo.AllowedManikins.NameCol.Any(ManikinCapabilitiesModel.IsObsoleteSimulator);
                notObsoleteFound = notObsoleteFound || scenarioInfo.AllowedManikins.NameCol.Any(item => !ManikinCapabilitiesModel.IsObsoleteSimulator(item));
            }

            return (obsoleteFound && notObsoleteFound);
        }

        /// <summary>
        /// Picks the simulator to fall back to for an obsolete one. It prefers the library's
        /// replacement when that replacement is in the allowed list, then the first allowed entry,
        /// then an empty string. Example: if the replacement is missing and the list is [A, B], the
        /// result is A.
        /// </summary>
        private string GetAlternativeSimulatorFromAllowedManikins(string manikinName)
        {
            var alternativeManikin = ManikinCapabilitiesModel.GetReplacementForObsoleteSimulator(manikinName);
            if (scenarioInfo.AllowedManikins != null && scenarioInfo.AllowedManikins.NameCol != null)
            {
                if (scenarioInfo.AllowedManikins.NameCol.Contains(alternativeManikin))
                {
                    return alternativeManikin;
                }

                // The replacement is not in the allowed list, so the first allowed entry is used
                // as long as the list has one.
                if (scenarioInfo.AllowedManikins.NameCol.Count > 0)
                {
                    return scenarioInfo.AllowedManikins.NameCol[0];
                }
            }

            return "";
        }

        /// <summary>
        /// Maps an obsolete simulator name to its translated display name. The first matching entry
        /// in ObsoleteSimulators wins. A name that is not in the map comes back unchanged, so the
        /// method is harmless for current simulators.
        /// </summary>
        private static string GetTranslatedSimulatorName(string manikinName)
        {
            foreach (var map in ManikinCapabilitiesModel.ObsoleteSimulators)
            {
                if (map.ObsoleteName == manikinName)
                {
                    return map.TranslatedObsoleteName;
                }
            }
            return manikinName;
        }

        /// <summary>
        /// Full scenario load. The version out value is the editor version written in
        /// ScenarioInfo.xml, or the running editor's version when that file is empty.
        /// ignoreUnknownXml relaxes deserialization of unknown attributes and elements for every
        /// file read through the shared context. The order of the steps matters: conversion runs
        /// before DesignerLayout.Load and before the resource loaders, so they see the upgraded
        /// model.
        /// </summary>
        public void LoadScenario(bool ignoreUnknownXml, bool suppressNotification, out Version version, bool isSimStoreScenario = false)
        {
            // This flag stays set for the whole load and is reset only near the end.
            ScenarioValidation.IsLoadingScenario = true;
            IsHandler = false;
            SimstoreScenario = isSimStoreScenario;

            version = null;

            // Suspends undo recording so the many model edits made while loading are not captured
            // as user actions. It is balanced by PopIgnore further down.
            UndoManager.PushIgnore();

            // The per-scenario collections are emptied first so a previous scenario's handlers,
            // trends, sounds and media do not leak into this one.
            this.handlers.Clear();
            this.trends.Clear();
            this.vocalSoundNames.Clear();
            this.mediaFiles.Clear();

            // The same context is passed to every FromXml call below, so the unknown-XML setting
            // applies to all files read through it.
            var context = SerializationContext.Default;
            context.IgnoreUnknownAttributes = ignoreUnknownXml;
            context.IgnoreUnknownElements = ignoreUnknownXml;

            var scenarioInfoContent = Storage.ReadFileAsXMLString("ScenarioInfo.xml", RootFolder.Scenario);
            this.scenarioInfo = new ScenarioInfo();
            // An empty or missing ScenarioInfo.xml means a new scenario. It gets the blank
            // template for the current manikin, and its version is taken to be the running
            // editor's.
            if (string.IsNullOrEmpty(scenarioInfoContent))
            {
                version = ViewModels.AboutViewModel.GetEditorVersion();
                this.scenarioInfo.FromXml(LoadFromEmbeddedResource(ManikinName, "BlankScenarioInfo.xml"), context);
            }
            else
            {
                version = ExtractScenarioEditorVersion(scenarioInfoContent);
                this.scenarioInfo.FromXml(scenarioInfoContent, context);
            }

            // A scenario last saved by the other editor only triggers a warning. Loading continues
            // regardless.
            if (scenarioInfo.IsValidEditorName && scenarioInfo.EditorName == "AssessmentDesigner")
            {
                Globals.MessageBox(ApplicationText.OtherEditorUsed, MessageBoxButton.OK);
            }
            // Vital signs in the info file are dropped on load.
            scenarioInfo.VitalSigns = null;
            // Manikin information is applied after ScenarioInfo is parsed and before the scenario
            // file is read.
            UpdateManikinInformation(ManikinName);

            string scenarioContent = "";
            // A store scenario carries a header and an encrypted scenario file. A scenario whose
            // header is not marked tweakable can only be opened while automatic conversion is
            // running; otherwise loading stops with an exception.
            if (isSimStoreScenario)
            {
                Params.Simstore_Cookie = SimboxManager.LoadHeader(Storage.ScenarioRoot, "simstore.xml.cy8");

                if (!Globals.Shell.AutoConversion && !(Params.Simstore_Cookie as ScenarioHeader).tweakable)
                {
                    throw new Exception(ApplicationText.LoadScenario_ThisScenarioIsLockedForEditing);
                }

                scenarioContent = Storage.ReadEncryptedFileAsXMLString("scenario.xml.cy8", RootFolder.Scenario);
            }
            else
            {
                scenarioContent = Storage.ReadFileAsXMLString("scenario.xml", RootFolder.Scenario);
            }
            // An empty scenario file is replaced by the blank template, and the frames view is
            // asked to center its initial state.
            if (string.IsNullOrEmpty(scenarioContent))
            {
                FramesControl.CenterInitialState = true;
                this.scenarioFile.FromXml(LoadFromEmbeddedResource(ManikinName, "BlankScenario.xml"), context);
            }
            else
            {
                this.scenarioFile.FromXml(scenarioContent, context);
            }

            // A UseVocalSoundLogic value of __NULL is kept as not set, by clearing its validity
            // flag.
            if (scenarioFile.IsValidUseVocalSoundLogic && scenarioFile.UseVocalSoundLogic == UsageEnum.__NULL)
            {
                scenarioFile.IsValidUseVocalSoundLogic = false;
            }

            FixStorageIdsForAutoResponses();
            AdjustHiddenDefaultXMLEntries();
            ConvertDeprecated();
            FixMediaFileLocations(scenarioContent);
            DesignerLayout.Load(this.scenarioFile);
            ConvertToInfusionStop();
            SynchronizeDrugConcentrations();
            SynchronizeAliases();

            // A missing patient file yields the default patient. Otherwise the picture file is
            // renamed to the PatientImage convention first, and attributes left unset get their
            // defaults.
            var scenarioPatientContent = Storage.ReadFileAsXMLString("ScenarioPatient.xml", RootFolder.Scenario);
            if (string.IsNullOrEmpty(scenarioPatientContent))
            {
                LoadDefaultScenarioPatient(ManikinName, context, true);
            }
            else
            {
                scenarioPatientContent = UnifyPatientFileName(scenarioPatientContent);
                this.scenarioPatient.FromXml(scenarioPatientContent, context);
                EvaluateScenarioPatientProperties();
            }
            LoadPatient(RootFolder.Scenario);
            // The scenario name is always reset to the default name here, whatever was loaded.
            this.ScenarioName = ApplicationText.Scenario_DefaultScenarioName;
            LoadMonitorLayout(RootFolder.Scenario);
            LoadGrades(RootFolder.Scenario);
            LoadSoundPresets(ManikinName, RootFolder.Scenario);
            LoadHandlers(RootFolder.Scenario);
            LoadTrends(RootFolder.Scenario);
            LoadVocalSounds(RootFolder.Scenario);
            LoadGUILayouts(RootFolder.Scenario);
            LoadCustomResources(RootFolder.Scenario);
            LoadMediaFiles(RootFolder.Scenario);
            LoadCategoryIcons(RootFolder.Scenario);
            LoadTranslations(RootFolder.Scenario);
            LoadAssessment(RootFolder.Scenario);
            AddEventViewResources();
            // A scenario with the old perfusion-stop handler has it removed and gets the
            // HasPerfusionStop flag instead. This runs after LoadHandlers, which fills the
            // handlers collection.
            if (HasOldPerfusionStopHandler)
            {
                RemoveOldPerfusionStopHandler();
                this.HasPerfusionStop = true;
            }

            LoadCtgPresets(RootFolder.Scenario);

            LoadMonitorParameters(context); // all Parameters according to data model

            SetChangeData();

            // Ends the ignore scope, then drops any leftover ignore state and the whole history,
            // so the freshly loaded scenario starts with nothing to undo.
            UndoManager.PopIgnore();
            UndoManager.ClearIgnore();
            UndoManager.Clear();

            // Listeners are told asynchronously that a scenario was loaded, unless the caller
            // suppresses it.
            if (!suppressNotification) Globals.EventAggregator.PublishAsync(new global::SimDesigner.ApplicationEvents.ScenarioLoaded(), a => a());

            ScenarioValidation.IsLoadingScenario = false;

            // Forces the locale to the scenario's default language, so a language left over from
            // an earlier scenario does not persist. The CultureInfo constructor throws for a name
            // it does not recognize.
            Globals.SettingsManager.Settings.FileLocations.ForcedLocale = new CultureInfoLT(scenarioInfo.DefaultLanguage); // in case last loaded scenario with different language         
        }

        /// <summary>
        /// Fills in defaults for patient attributes that were absent from the file. Availability
        /// and show-at-start become true, the picture file becomes empty and the learner brief
        /// becomes an empty translatable string. A null patient is left alone.
        /// </summary>
        private void EvaluateScenarioPatientProperties()
        {
            if (this.scenarioPatient != null)
            {
                if (!this.scenarioPatient.IsValidAvailableAtSimulation)
                {
                    this.scenarioPatient.AvailableAtSimulation = true;
                }

                if (!this.scenarioPatient.IsValidShowAtStart)
                {
                    this.scenarioPatient.ShowAtStart = true;
                }

                if (!this.scenarioPatient.IsValidPictureFile)
                {
                    this.scenarioPatient.PictureFile = string.Empty;
                }

                if (this.scenarioPatient.LearnerBrief == null)
                {
                    this.scenarioPatient.LearnerBrief = new TranslatableStringType();
                }
            }
        }

        /// <summary>
        /// Returns the patient XML with the picture file renamed to PatientImage plus the original
        /// extension. Example: "baby.jpg" becomes "PatientImage.jpg", written to both the patient
        /// and scenario folders, and PictureFile is updated to match. A file already named
        /// PatientImage.*, or an empty picture entry, leaves only a re-serialized copy of the
        /// input.
        /// </summary>
        private string UnifyPatientFileName(string currentString)
        {
            // create a new XML and re-write the picturefile attribute if other than PatientImage exits!!
            var patient = new ScenarioPatient();
            patient.FromXml(currentString);
            if (patient.IsValidPictureFile)
            {
                string fileName = patient.PictureFile;

                if (!string.IsNullOrEmpty(fileName))
                {
                    if (Path.GetFileNameWithoutExtension(fileName) != "PatientImage")
                    {
                        // copy file to the scenario folder (and in all related folders of this same scenario)
                        var xpath = "//PictureFile";
                        // The XPath-selected PictureFile element tells CopyFilesFromZipFolder
                        // which file to copy from the patient folder into the scenario folder.
                        XDocument docxml = GetXRoot(patient.ToXml());

                        // as there is no record of the source scenario folder, we can just copy over the patient image in all existing folders
                        CopyFilesFromZipFolder(xpath, "", RootFolder.Patient, RootFolder.Scenario, docxml);

                        var newName = "PatientImage" + Path.GetExtension(fileName);

                        Stream stream = new MemoryStream();
                        Storage.ReadFile(fileName, ref stream, RootFolder.Patient);
                        Storage.WriteFile(newName, stream, RootFolder.Patient);
                        Storage.WriteFile(newName, stream, RootFolder.Scenario);
                        stream?.Close();
                        patient.PictureFile = newName;
                    }
                }
            }

            return patient.ToXml();
        }

        /// <summary>
        /// True while a handler, not a full scenario, is loaded. AdjustHiddenDefaultXMLEntries
        /// reads it to decide whether frames are kept.
        /// </summary>
        public bool IsHandler { get; set; }

        // New LoadHandler routine due to the different folder structure compared to scenario
        public void LoadHandler()
        {
            IsHandler = true;
            UndoManager.PushIgnore();

            this.trends.Clear();
            this.vocalSoundNames.Clear();
            this.mediaFiles.Clear();

            //Load ScenarioInfo
            var scenarioInfoContent = Storage.ReadFileAsXMLString("ScenarioInfo.xml", RootFolder.HandlerEditor);
            this.scenarioInfo = new ScenarioInfo();
            // An empty ScenarioInfo.xml leaves a fresh, empty ScenarioInfo instead of loading a
            // template.
            if (!string.IsNullOrEmpty(scenarioInfoContent))
            {
                this.scenarioInfo.FromXml(scenarioInfoContent);
            }

            //Load Scenario
            string scenarioContent = "";
            if (SimstoreScenario)
            {
                scenarioContent = Storage.ReadEncryptedFileAsXMLString("Scenario.xml.cy8", RootFolder.HandlerEditor);
            }
            else
            {
                scenarioContent = Storage.ReadFileAsXMLString("Scenario.xml", RootFolder.HandlerEditor);
            }

            if (string.IsNullOrEmpty(scenarioContent))
            {
                FramesControl.CenterInitialState = true;
                this.ScenarioFile.FromXml(LoadFromEmbeddedResource(ManikinName, "BlankScenario.xml"));
            }
            else
            {
                // The raw XML is inspected before deserialization, because once FromXml has run, a
                // missing Version attribute can no longer be told apart from a value that was set.
                XElement parsedScenarioFile = XDocument.Parse(scenarioContent).XPathSelectElement("//ScenarioFile");

                //Check for Version-Attribute. In real Scenarios this is mandatory,
                //but in HandlerEditor this Attribute has never been built by AssessmentDesigner
                //if this is the case, we must load the handler-Version
                bool versionAttributeExistsInScenario = false;
                if (parsedScenarioFile != null && (parsedScenarioFile.Attribute("Version") != null))
                {
                    versionAttributeExistsInScenario = true;
                }

                this.scenarioFile.FromXml(scenarioContent);

                if (!versionAttributeExistsInScenario)
                {
                    //overwrite with handler-Version
                    scenarioFile.Version = 0;
                }
            }

            FixStorageIdsForAutoResponses();
            AdjustHiddenDefaultXMLEntries();
            ConvertDeprecated();
            DesignerLayout.Load(this.scenarioFile);
            ConvertToInfusionStop();
            // The handler takes the manikin of the scenario open in the shell, so the sound
            // presets below are loaded for the right manikin.
            if (ManikinName != Globals.Shell.GetScenario().ManikinName)
            {
                ManikinName = Globals.Shell.GetScenario().ManikinName;
            }

            LoadGrades(RootFolder.HandlerEditor);
            LoadSoundPresets(ManikinName, RootFolder.HandlerEditor);
            LoadTrends(RootFolder.HandlerEditor);
            LoadVocalSounds(RootFolder.HandlerEditor);
            LoadMediaFiles(RootFolder.HandlerEditor);
            LoadCategoryIcons(RootFolder.HandlerEditor);
            AddEventViewResources();

            UndoManager.PopIgnore();
        }

        /// <summary>
        /// Renames the advanced stomach distention response to its presence id, but only for the
        /// START_Grade and Junior manikins. It returns true only when that rename happened and the
        /// value is "DISABLED"; every other case returns false and leaves the response as it was.
        /// </summary>
        private bool ConvertStomachDistention(SingleValueResponseType r)
        {
            if (AllResponsesEnumFromString(r.Id) == AllResponsesEnum.ADVANCED_STOMACH_DISTENTION)
            {
                if (ManikinName == ManikinNameEnum.START_Grade || ManikinName == ManikinNameEnum.Junior)
                {
                    r.Id = AllResponsesEnumToString(AllResponsesEnum.STOMACH_DISTENTION_ADVANCED_PRESENCE);
                    return r.NewValue == "DISABLED";
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces per-site retraction responses in one response set. The intercostal entry is
        /// removed without replacement. Xiphoid and suprasternal each become a presence entry
        /// holding "True" or "False", depending on whether their severity was DISABLED. The last
        /// non-disabled severity, with suprasternal winning over xiphoid, is added again as a
        /// retraction entry.
        /// </summary>
        private void ConvertRetraction(SingleValueResponsesType r)
        {
            string val = null;
            // The values are captured before any entry is removed. A null value means that site
            // has no entry in this set.
            string intercostalNewVal = r.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.INTERCOSTAL)?.NewValue;
            string xiphoidNewVal = r.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.XIPHOID)?.NewValue;
            string supraSternalNewVal = r.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.SUPRASTERNAL)?.NewValue;

            if (intercostalNewVal != null)
            {
                r.SingleValueResponseCol.Remove(r.SingleValueResponseCol.First(x => x.IdEnum() == AllResponsesEnum.INTERCOSTAL));
            }

            if (xiphoidNewVal != null)
            {
                if (xiphoidNewVal != RetractionSeverityEnumToString(RetractionSeverityEnum.DISABLED))
                {
                    val = xiphoidNewVal;
                }

                r.SingleValueResponseCol.Remove(r.SingleValueResponseCol.First(x => x.IdEnum() == AllResponsesEnum.XIPHOID));
                // bool.ToString gives "True" or "False", so the presence value is the capitalized
                // string form.
                r.SingleValueResponseCol.Add(new SingleValueResponseType { Id = AllResponsesEnumToString(AllResponsesEnum.EXIPHOID_PRESENCE), NewValue = xiphoidNewVal == RetractionSeverityEnumToString(RetractionSeverityEnum.DISABLED) ? false.ToString() : true.ToString() });
            }

            if (supraSternalNewVal != null)
            {
                if (supraSternalNewVal != RetractionSeverityEnumToString(RetractionSeverityEnum.DISABLED))
                {
                    val = supraSternalNewVal;
                }

                r.SingleValueResponseCol.Remove(r.SingleValueResponseCol.First(x => x.IdEnum() == AllResponsesEnum.SUPRASTERNAL));
                r.SingleValueResponseCol.Add(new SingleValueResponseType { Id = AllResponsesEnumToString(AllResponsesEnum.SUPRASTERNAL_PRESENCE), NewValue = supraSternalNewVal == RetractionSeverityEnumToString(RetractionSeverityEnum.DISABLED) ? false.ToString() : true.ToString() });
            }

            // val stays null when both sites are absent or disabled. In that case no retraction
            // entry is added. Example: xiphoid set to a severity and suprasternal DISABLED gives
            // val equal to the xiphoid severity.
            if (val != null && val != RetractionSeverityEnumToString(RetractionSeverityEnum.DISABLED))
            {
                r.SingleValueResponseCol.Add(new SingleValueResponseType { Id = AllResponsesEnumToString(AllResponsesEnum.DEPRECATED_RETRACTION), NewValue = val });
            }
        }

        /// <summary>
        /// Upgrades a loaded scenario to format version 2. It converts execution elements in the
        /// top-level handlers and in every event view's handlers and frames, makes sure the PC and
        /// SimPad devices are listed as supported, and turns the birthing-position configuration
        /// into fetal presentation and position entries.
        /// </summary>
        public void ConvertDeprecated()
        {
            // Renames the retired secondary cyanosis response to the symptom cyanosis id. Any
            // other response is left as it is.
            Action<SingleValueResponseType> responseConversion = r =>
            {
                if (r.IdEnum() == AllResponsesEnum.PSA2NDARY_CYANOSIS)
                {
                    r.Id = AllResponsesEnumToString(AllResponsesEnum.SYMPTOM_CYANOSIS);
                }
            };

            // Converts one execution element. isHandler chooses which timer holds the behavior:
            // handlers keep it under Execute, frames directly on the element. A "stop_interrupt"
            // timer becomes STOP with restart enabled. Arbitrary elements are fully handled in
            // their own branch and return early.
            Action<ExecutionElementType, bool> conversion = (element, isHandler) =>
            {
                if (element == null)
                    return;

                if (element.IdEnum() == AllResponsesEnum.ARBITRARY)
                {
                    if (element.Timer != null)
                    {
                        if (element.Timer.TimerBehaviorStr == "stop_interrupt")
                        {
                            element.Timer.TimerBehavior = TimerBehaviorEnum.STOP;
                            element.Timer.IsRestart = true;
                        }
                    }
                    if (element.Responses != null)
                    {
                        foreach (var response in element.Responses.ResponseCol)
                        {
                            var vitalSigns = response?.SingleValueResponsesCol?.SingleValueResponseCol;
                            if (vitalSigns != null)
                            {
                                // An index loop is used here, and the stepping back below makes
                                // the loop visit the same index again.
                                for (int i = 0; i < vitalSigns.Count; i++)
                                {
                                    var r = vitalSigns[i];
                                    if (r.IdEnum() == AllResponsesEnum.DEPRECATED_RETRACTION)
                                    {
                                        ConvertRetraction(response.SingleValueResponsesCol);
                                        continue;
                                    }

                                    if (ConvertStomachDistention(r))
                                    {
                                        ConvertStomachDistention(r);
                                        i--;
                                        continue;
                                    }

                                    responseConversion(r);
                                }
                            }
                        }
                    }

                    return;
                }

                // Pause elements keep their timer under Execute even when they are frames, so they
                // are checked on that path as well.
                if (element.IdEnum() == AllResponsesEnum.PAUSE)
                {
                    if (element.Execute != null && element.Execute.Timer != null)
                    {
                        if (element.Execute.Timer.TimerBehaviorStr == "stop_interrupt")
                        {
                            element.Execute.Timer.TimerBehavior = TimerBehaviorEnum.STOP;
                            element.Execute.Timer.IsRestart = true;
                        }
                    }
                }

                if (isHandler)
                {
                    if (element.Execute != null && element.Execute.Timer != null)
                    {
                        if (element.Execute.Timer.TimerBehaviorStr == "stop_interrupt")
                        {
                            element.Execute.Timer.TimerBehavior = TimerBehaviorEnum.STOP;
                            element.Execute.Timer.IsRestart = true;
                        }
                    }
                }
                else
                {
                    if (element.Timer != null)
                    {
                        if (element.Timer.TimerBehaviorStr == "stop_interrupt")
                        {
                            element.Timer.TimerBehavior = TimerBehaviorEnum.STOP;
                            element.Timer.IsRestart = true;
                        }
                    }
                }

                var singleValueResponses = element.GetSingleValueResponses();
                if (singleValueResponses != null)
                {
                    // An element that never executes keeps no execute-time responses, so they are
                    // cleared.
                    if (element.ExecuteCount == 0)
                    {
                        singleValueResponses.ExecuteSingleValueResponseType?.Clear();
                    }

                    if (element.Responses != null)
                    {
                        foreach (var response in element.Responses.ResponseCol)
                        {
                            // When converting scenarios first element is null
                            if (response?.SingleValueResponsesCol != null)
                            {
                                // Iterating over a copy lets ConvertRetraction remove and add
                                // entries in the underlying collection without breaking the
                                // enumeration.
                                foreach (var r in response.SingleValueResponsesCol.SingleValueResponseCol.ToList())
                                {
                                    if (r.IdEnum() == AllResponsesEnum.DEPRECATED_RETRACTION)
                                    {
                                        ConvertRetraction(response.SingleValueResponsesCol);
                                        continue;
                                    }

                                    if (ConvertStomachDistention(r))
                                    {
                                        ConvertStomachDistention(r);
                                        continue;
                                    }

                                    responseConversion(r);
                                }
                            }
                        }
                    }
                }
            };

            if (scenarioFile != null && scenarioFile.Handlers != null)
            {
                foreach (var handlerElement in scenarioFile.Handlers.HandlerCol)
                {
                    foreach (var eevent in handlerElement.ExecutionElementCol)
                    {
                        conversion(eevent, true);
                    }
                }
            }

            if (scenarioFile != null && scenarioFile.EventViews != null)
            {
                foreach (var eventView in scenarioFile.EventViews.EventViewCol)
                {
                    if (eventView.Handlers != null)
                    {
                        foreach (var handlerElement in eventView.Handlers.HandlerCol)
                        {
                            foreach (var eevent in handlerElement.ExecutionElementCol)
                            {
                                conversion(eevent, true);
                            }
                        }
                    }

                    if (eventView.Frames != null)
                    {
                        foreach (var frame in eventView.Frames.ExecutionElementCol)
                        {
                            conversion(frame, false);
                        }
                    }
                }
            }

            // The version is set after all conversions, whether or not anything needed converting.
            scenarioFile.Version = 2;

            if (scenarioInfo.SupportedDevices == null)
            {
                scenarioInfo.SupportedDevices = new NameListType();
            }

            // The PC and SimPad entries are added only when missing, so repeated loads do not
            // duplicate them.
            if (!scenarioInfo.SupportedDevices.NameCol.Contains(Params.SupportedDevices_PC))
            {
                scenarioInfo.SupportedDevices.NameCol.Add(Params.SupportedDevices_PC);
            }

            if (!scenarioInfo.SupportedDevices.NameCol.Contains(Params.SupportedDevices_SimPad))
            {
                scenarioInfo.SupportedDevices.NameCol.Add(Params.SupportedDevices_SimPad);
            }

            if (scenarioInfo.Configurations != null)
            {
                foreach (var r in scenarioInfo.Configurations.SingleValueResponseCol)
                {
                    // The old birthing position is split into a fetal presentation, which keeps
                    // this entry under a new id, and a new fetal position entry that defaults to
                    // occipital anterior. Example: occipital posterior becomes presentation
                    // vertex_posterior with position occipital posterior. A value that matches
                    // none of the cases keeps its old text under the new id.
                    if (r.IdEnum() == AllResponsesEnum.ADVANCED_BIRTHING_POSITION)
                    {
                        var val = r.NewValue;
                        r.Id = AllResponsesEnumToString(AllResponsesEnum.ADVANCED_FETAL_POSITION);
                        var fetalPosition = new SingleValueResponseType();
                        fetalPosition.Id = AllResponsesEnumToString(AllResponsesEnum.FETAL_POSITION);
                        fetalPosition.NewValue = FetalPositionEnumToString(FetalPositionEnum.Occipital_anterior);

                        if (val == BirthingPositionEnumToString(BirthingPositionEnum.Occipital_anterior))
                        {
                            r.NewValue = FetalPresentationEnumToString(FetalPresentationEnum.vertex);
                        }
                        else if (val == BirthingPositionEnumToString(BirthingPositionEnum.Occipital_posterior))
                        {
                            r.NewValue = FetalPresentationEnumToString(FetalPresentationEnum.vertex_posterior);
                            fetalPosition.NewValue = FetalPositionEnumToString(FetalPositionEnum.Occipital_posterior);
                        }
                        else if (val == BirthingPositionEnumToString(BirthingPositionEnum.Occipital_anterior_to_Occipital_posterior))
                        {
                            r.NewValue = FetalPresentationEnumToString(FetalPresentationEnum.vertex_posterior);
                            fetalPosition.NewValue = FetalPositionEnumToString(FetalPositionEnum.Occipital_anterior_to_Occipital_posterior);
                        }
                        else if (val == BirthingPositionEnumToString(BirthingPositionEnum.sinciput))
                        {
                            r.NewValue = FetalPresentationEnumToString(FetalPresentationEnum.face);
                        }
                        else if (val == BirthingPositionEnumToString(BirthingPositionEnum.breech))
                        {
                            r.NewValue = FetalPresentationEnumToString(FetalPresentationEnum.breech);
                        }

                        scenarioInfo.Configurations.SingleValueResponseCol.Add(fetalPosition);

                        // Returning right after the Add means the loop never goes on over the
                        // changed collection. Only the first birthing-position entry is converted.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Clears validity flags on values that were written out explicitly but should be handled
        /// as unset. These are ShowAsSimple set to false on view items and composite view items,
        /// and a ManualParameterSettingsAllowed of __NULL. In handler mode, frames are removed from
        /// every event view. The paired push and pop keep these edits out of undo history, and they
        /// nest inside a loader's own ignore scope.
        /// </summary>
        public void AdjustHiddenDefaultXMLEntries()
        {
            UndoManager.PushIgnore();
            // The event views are only walked when the collection exists, is not empty and its
            // first entry is not null.
            if (this.scenarioFile != null && this.scenarioFile.EventViews != null && this.scenarioFile.EventViews.EventViewCol.Count > 0 && this.scenarioFile.EventViews.EventViewCol[0] != null)
            {
                foreach (var eventView in this.scenarioFile.EventViews.EventViewCol)
                {
                    if (IsHandler) // remove Frames-Element when a handler is active
                    {
                        eventView.Frames = null;
                    }
                    else if (eventView.Frames != null && eventView.Frames.ExecutionElementCol.Count > 0)
                    {
                        foreach (var frame in eventView.Frames.ExecutionElementCol)
                        {
                            this.AdjustHiddenDefaultXMLInEE(frame);
                        }
                    }

                    if (eventView.Handlers != null && eventView.Handlers.HandlerCol.Count > 0)
                    {
                        foreach (var handler in eventView.Handlers.HandlerCol)
                        {
                            if (handler.ExecutionElementCol.Count > 0)
                            {
                                foreach (var ee in handler.ExecutionElementCol)
                                {
                                    this.AdjustHiddenDefaultXMLInEE(ee);
                                }
                            }
                        }
                    }

                    if (eventView.Categories != null)
                    {
                        foreach (var category in eventView.Categories.CategoryCol)
                        {
                            foreach (var vig in category.ViewItemsCol)
                            {
                                foreach (var vi in vig.ViewItemCol)
                                {
                                    if (vi.ValueEvent() != null && vi.ValueEvent().IsValidShowAsSimple && !vi.ValueEvent().ShowAsSimple)
                                    {
                                        vi.ValueEvent().IsValidShowAsSimple = false;
                                    }

                                    if (vi.CompositeViewItem != null)
                                    {
                                        foreach (var civi in vi.CompositeViewItem.ViewItems.ViewItemCol)
                                        {
                                            if (civi.ValueEvent() != null && civi.ValueEvent().IsValidShowAsSimple && !civi.ValueEvent().ShowAsSimple)
                                            {
                                                civi.ValueEvent().IsValidShowAsSimple = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (this.scenarioInfo != null)
            {
                if (this.scenarioInfo.IsValidManualParameterSettingsAllowed && this.scenarioInfo.ManualParameterSettingsAllowed == YesNoMaybeEnum.__NULL)
                {
                    this.scenarioInfo.IsValidManualParameterSettingsAllowed = false;
                }
            }

            UndoManager.PopIgnore();
        }
    }
}
