/*
 * Converts a legacy theme archive into a scenario archive. Convert extracts the input to a
 * temporary folder, reads theme.xml, picks a template manikin from the theme's simulator and
 * writes ScenarioInfo.xml and ScenarioPatient.xml from a blank scenario. It then fills one event
 * view: AddEvent builds categories from the theme's events and favorites, and AddState turns each
 * waiting state into a frame, passing most parameters to AddResponse, which maps legacy names and
 * values onto response ids. Sounds go into a VocalSounds folder, Scenario.xml is written and the
 * folder is zipped beside the input as .thx. Problems that do not stop the conversion go to an
 * .errlog file, and deleting the temporary folders is attempted whether or not the conversion
 * fails.
 */
using ICSharpCode.SharpZipLib.Zip;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using SimDesigner;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using System.DataModels.ThemeConversion.LegacyFormat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using UnifiedTools;
using Zalrevel.ManikinCapabilitiesHelper;

namespace System.DataModels.ThemeConversion
{
    /// <summary>
    /// Holds per-conversion state: the error log, the two temporary folders and the
    /// event-to-view-items cache. The static ConvertTheme creates a fresh instance for every file,
    /// so none of this state carries over from one conversion to the next.
    /// </summary>
    public class ThemeConversionManager
    {
        public const string LEGACY_THEME_EXTENSION = ".thm";
        /// <summary>
        /// Entry point for one archive path. Any exception from the conversion reaches the caller
        /// only after the temporary folders have been deleted and the log closed.
        /// </summary>
        public static void ConvertTheme(string file)
        {
            ThemeConversionManager converter = new ThemeConversionManager();
            converter.Convert(file);
        }

        /// <summary>
        /// Opened lazily by CreateLogIfNeeded, so a conversion that logs nothing leaves no .errlog
        /// file behind; closed by CloseLog during cleanup.
        /// </summary>
        private StreamWriter logger;
        /// <summary>
        /// Set by PrepareLog to the input path plus ".errlog", e.g. "a.thm" gives "a.thm.errlog".
        /// It must be set before the first LogInfo call, because CreateLogIfNeeded creates the file
        /// at this path.
        /// </summary>
        private string logFile;
        /// <summary>
        /// Maps a key of event name plus ";False" to the view-items group the event was placed in.
        /// AddEvent skips any non-favorite event whose key is already here, so an event listed
        /// under several theme groups is added only under the first of them.
        /// </summary>
        Dictionary<string, ViewItemsType> _eventToCategoryMap = new Dictionary<string, ViewItemsType>();
        /// <summary>
        /// Removes a log left by an earlier run on the same file, so after this run the log holds
        /// only this run's lines, or does not exist at all.
        /// </summary>
        private void PrepareLog(string file)
        {
            logFile = file + ".errlog";
            if (File.Exists(logFile))
                File.Delete(logFile);
        }
        private void CreateLogIfNeeded()
        {
            if (logger == null) logger = File.CreateText(logFile);
        }
        /// <summary>
        /// Flushes after every line so the log keeps what was written even when a later step of the
        /// conversion throws.
        /// </summary>
        private void LogInfo(string txt)
        {
            CreateLogIfNeeded();
            logger.WriteLine(txt);
            logger.Flush();
        }
        /// <summary>
        /// Does nothing when no line was logged, because the writer is then still null.
        /// </summary>
        private void CloseLog()
        {
            if (logger != null) logger.Close();
        }

        /// <summary>
        /// Folder holding the extracted input archive; the sound loop in Convert resolves theme
        /// sound names against it, and cleanup deletes it.
        /// </summary>
        string tmpUnzipDir;
        /// <summary>
        /// Folder that becomes the output archive: the three XML parts and the VocalSounds
        /// subfolder are written here by Convert and AddState, then it is zipped and deleted.
        /// </summary>
        string tmpNewDir;
        /// <summary>
        /// Runs the conversion in a fixed order: extract, read theme.xml, choose the manikin, write
        /// ScenarioInfo.xml and ScenarioPatient.xml, update the settings manager, gather sounds,
        /// build events, then frames, write Scenario.xml and zip. An exception anywhere in that
        /// sequence is held in ex so that cleanup always runs, and is rethrown afterwards.
        /// </summary>
        private void Convert(string file)
        {
            // Carries the exception from the conversion block past the cleanup block.
            Exception ex = null;
            try
            {
                PrepareLog(file);
                var doc = new Scenario();
                // Both temporary paths sit under one ThemeConversion folder in the user temp
                // directory and differ only by the _old or _new suffix after the app domain's hash
                // code, so repeated conversions in the same process reuse the same two paths.
                this.tmpUnzipDir = Path.Combine(Path.GetTempPath(), "ThemeConversion", AppDomain.CurrentDomain.GetHashCode() + "_old");
                FastZip fz = new FastZip();
                // An empty filter extracts every entry and the archive's layout is kept, so
                // theme.xml is expected at the root of the archive.
                fz.ExtractZip(file, tmpUnzipDir, "");
                this.tmpNewDir = Path.Combine(Path.GetTempPath(), "ThemeConversion", AppDomain.CurrentDomain.GetHashCode() + "_new");
                if (!Directory.Exists(tmpNewDir)) Directory.CreateDirectory(tmpNewDir);


                // Reading fails with an exception if the archive has no root-level theme.xml,
                // which aborts the conversion and goes straight to cleanup.
                Theme theme = Theme.FromXML(File.ReadAllText(Path.Combine(tmpUnzipDir, "theme.xml")));

                var manikinName = Theme.ConvertSimulatorId(theme.simulator);

                //might need to split the resource into two ManikinNameEnums
                ManikinNameEnum? extraManikinName = null;
                // Some legacy simulators are loaded through another template. iStan loads the
                // iStan95 template; iStanJunior and iStanInfant load SmartCPR_Advanced. In these
                // three cases the original name is kept in extraManikinName for the
                // allowed-manikin list; every other value passes through unchanged and gets no
                // such list.
                switch(manikinName)
                {
                    case ManikinNameEnum.iStan:
                        extraManikinName = manikinName;
                        manikinName = ManikinNameEnum.iStan95;
                        break;
                    case ManikinNameEnum.iStanJunior:
                    case ManikinNameEnum.iStanInfant:
                        extraManikinName = manikinName;
                        manikinName = ManikinNameEnum.SmartCPR_Advanced;
                        break;
                }
                // The blank scenario supplies the ScenarioInfo and ScenarioPatient objects
                // serialized below; only these two parts of it are used, the ScenarioFile is built
                // separately.
                doc.LoadBlankScenario(manikinName, false, true);
                var scenarioInfo = doc.ScenarioInfo;
                scenarioInfo.TargetedManikin = manikinName.ManikinNameEnumToString();

                // Example: a theme for iStanInfant ends with TargetedManikin "Unknown" (set below)
                // and AllowedManikins holding only iStanInfant's name.
                if (extraManikinName.HasValue)
                {
                    scenarioInfo.AllowedManikins = new NameListType();
                    scenarioInfo.AllowedManikins.NameCol.Add(extraManikinName.Value.ManikinNameEnumToString());
                }

                scenarioInfo.ShortDescription = new TranslatableStringType();
                scenarioInfo.ShortDescription.PrimitiveValue = string.Format(SimDesigner.Resources.Application.ThemeConversion_ShortDescription_Format);
                scenarioInfo.ScenarioType = "SimulatorBasedTraining";
                // Reached only through the iStanJunior and iStanInfant cases above, the only
                // inputs that select this template here; they become task-trainer scenarios with
                // no specific targeted manikin.
                if (manikinName == ManikinNameEnum.SmartCPR_Advanced)
                {
                    scenarioInfo.ScenarioType = "TaskTrainer";
                    scenarioInfo.TargetedManikin = ManikinNameEnum.Unknown.ManikinNameEnumToString();
                }
                // Both device names are written for every manikin.
                scenarioInfo.SupportedDevices = new NameListType();
                scenarioInfo.SupportedDevices.NameCol.Add("PC");
                scenarioInfo.SupportedDevices.NameCol.Add("SimPad");
                scenarioInfo.EditorName = "Theme converter";

                // For the two info files, optional attributes equal to their defaults are still
                // written (NoOptionalAttributeDefaultOutput false) and default element values are
                // written too; before Scenario.xml the first flag is switched to true.
                LiquidTechnologies.Runtime.SerializationContext context = new LiquidTechnologies.Runtime.SerializationContext();
                context.NoOptionalAttributeDefaultOutput = false; 
                context.WriteDefaultElementValues = true; 
                context.WriteTypeAttribute = false; 

                // The text writer is used only for its stream; serialization writes UTF-8 with LF
                // line ends to BaseStream, and closing the writer closes that stream before the
                // next file is opened.
                var fs = File.CreateText(Path.Combine(tmpNewDir, "ScenarioInfo.xml"));
                scenarioInfo.ToXmlStream(fs.BaseStream, true, Formatting.None, Encoding.UTF8, EOLType.LF, context);
                fs.Close();

                // The patient from the blank scenario is written unchanged and is then read for
                // its sex and age when updating the settings below.
                var patientinfo = doc.ScenarioPatient;
                fs = File.CreateText(Path.Combine(tmpNewDir, "ScenarioPatient.xml"));
                patientinfo.ToXmlStream(fs.BaseStream, true, Formatting.None, Encoding.UTF8, EOLType.LF, context);
                fs.Close();

                // These settings calls run before the sound lookups below, which read the Sounds
                // path from the same FileLocations object. The manikin passed on is the template
                // one, e.g. SmartCPR_Advanced for an iStanInfant theme, not the "Unknown" written
                // as TargetedManikin.
                var cap = ManikinCapabilitiesModel.get();
                Globals.SettingsManager.Settings.FileLocations.SetAgeThresholds(cap.AgeThresholdGeriatric_Years, cap.AgeThresholdAdult_Years, cap.AgeThresholdChild_Years);
                Globals.SettingsManager.Settings.FileLocations.ManikinTypeChanged(manikinName.ManikinNameEnumToString());
                Globals.SettingsManager.Settings.FileLocations.ManikinGenderChanged(patientinfo.Sex.SexEnumToString());
                Globals.SettingsManager.Settings.FileLocations.ManikinAgeChanged(patientinfo.Age);


                // create scenario file
                var scenarioFile = new ScenarioFile();

                scenarioFile.UsingStrictLegacyConversion = false;
                scenarioFile.AutoAirwayHandling = true;
                scenarioFile.UseNewPulseLogic = true;

                // All frames and categories go into this single event view named "Phase 1":
                // AddState appends frames to its Frames and AddEvent builds its Categories.
                EventViewType eventView = new EventViewType();
                eventView.DisplayName = new TranslatableStringType();
                eventView.DisplayName.PrimitiveValue = "Phase 1";
                eventView.Frames = new ExecutionElementsType();
                scenarioFile.EventViews = new EventViewsType();
                scenarioFile.EventViews.EventViewCol.Add(eventView);
                // Defaults the start frame to storage id 0, which is the first waiting state;
                // AddState overwrites it when a state carries StartState set to true.
                scenarioFile.StartExecutionElementStorageId = 0;

                // Each theme sound becomes VocalSounds/<base name>.wav in the new folder. The
                // extracted archive is searched first, then the configured Sounds folder; a name
                // that resolves outside its folder, or is found in neither place, is logged and
                // skipped. Example: "beep.raw" inside the archive is converted and written as
                // VocalSounds/beep.wav.
                foreach (var sound in theme.Sounds)
                {
                    string vocalSoundTempDir = Path.Combine(tmpNewDir, "VocalSounds");
                    if (!Directory.Exists(vocalSoundTempDir)) Directory.CreateDirectory(vocalSoundTempDir);

                    string filename = sound.filename;
                    string zipFileName = Path.Combine(tmpUnzipDir, filename);
                    // IsInsideFolder runs before File.Exists, so a name such as "..\x.wav" or a
                    // rooted path is never read from outside the extracted folder; such a name
                    // falls through to the Sounds folder check, which applies the same test.
                    if (!IsInsideFolder(tmpUnzipDir, zipFileName) || !File.Exists(zipFileName))
                    {
                        string soundsDir = Globals.SettingsManager.Settings.FileLocations.GetPath(FileLocationEnum.Sounds, true);
                        string diskFileName = Path.Combine(soundsDir, filename);
                        if (!IsInsideFolder(soundsDir, diskFileName) || !File.Exists(diskFileName))
                        {
                            LogInfo("Unable to find vocal sound " + filename);
                            continue;
                        }
                        else
                        {
                            // The copy does not overwrite, so two sounds sharing a base name, such
                            // as "a.raw" and "a.wav", make the second copy throw, which aborts the
                            // whole conversion.
                            CopySound(diskFileName, Path.Combine(vocalSoundTempDir, Path.GetFileNameWithoutExtension(filename)) + ".wav");
                        }
                    }
                    else
                    {
                        CopySound(zipFileName, Path.Combine(vocalSoundTempDir, Path.GetFileNameWithoutExtension(filename)) + ".wav");
                    }
                }

                // Theme events are added before favorites and states: the favorites pass walks the
                // categories these calls create, so a theme without events leaves its favorites
                // unplaced.
                foreach (var pe in theme.Events)
                {
                    foreach (var e in pe.Event)
                    {
                        AddEvent(eventView, pe.name, pe.icon, e.name, false);
                    }
                }

                // Favorites all use the favorites group name and pass no icon, since the favorites
                // branch of AddEvent adds to existing categories and never creates one.
                foreach (var e in theme.Favorites.Event)
                {
                    AddEvent(eventView, theme.Favorites.name, null, e.name, true);
                }

                // States are appended in theme order, so each state's storage id is its zero-based
                // position in WaitingStates. The template manikin is passed on for the
                // compatibility checks and default values in AddResponse.
                foreach (var state in theme.WaitingStates)
                {
                    AddState(manikinName, scenarioFile, eventView, state);
                }

                // From here on optional attributes equal to their defaults are left out; this
                // applies only to Scenario.xml, the last file written.
                context.NoOptionalAttributeDefaultOutput = true; 
                context.WriteDefaultElementValues = true; 

                fs = File.CreateText(Path.Combine(tmpNewDir, "Scenario.xml"));
                scenarioFile.ToXmlStream(fs.BaseStream, true, Formatting.None, Encoding.UTF8, EOLType.LF, context);
                fs.Close();

                // The output name is the input path with its last four characters replaced, e.g.
                // "C:\t\cpr.thm" becomes "C:\t\cpr.thx"; the new folder is packed recursively,
                // keeping its relative layout.
                fz.CreateZip(file.Substring(0, file.Length - 4) + ".thx", tmpNewDir, true, ".");
            }
            catch (Exception e) { ex = e; }
            // Cleanup runs on success and failure alike; its own errors are swallowed so they
            // never replace the exception from the conversion.
            try
            {
                if (Directory.Exists(tmpUnzipDir))
                    Directory.Delete(tmpUnzipDir, true);
                if (Directory.Exists(tmpNewDir))
                    Directory.Delete(tmpNewDir, true);
                CloseLog();
            }
            catch { }
            // Rethrown only after the temporary folders have been removed and the log closed.
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Builds one execution frame from a legacy waiting state and appends it to the event view
        /// with a matching designer layout entry. Parameters are read in order: a few change the
        /// frame or the scenario directly, vocal sound parameters build sound responses, and all
        /// others go through AddResponse. Afterwards the collected single-value responses are
        /// adjusted for asystole, extrasystole and AV2 cases before the frame gets its storage id.
        /// </summary>
        private void AddState(ManikinNameEnum manikinName, ScenarioFile doc, EventViewType eventView, State state)
        {
            ExecutionElementType frame = new ExecutionElementType();
            frame.DisplayName = new TranslatableStringType();
            frame.DisplayName.PrimitiveValue = state.name;
            frame.EntryResponse = new ResponseGroupType();
            frame.EntryResponse.Responses = new ResponsesType();
            frame.EntryResponse.Responses.TrendResponse = new TrendResponseType();
            // The entry trend stops every other running trend when this frame is entered.
            frame.EntryResponse.Responses.TrendResponse.StopAllOther = true;
            // Created up front so AddResponse and the checks below always find a collection; it is
            // set back to null at the end if it stays empty.
            frame.EntryResponse.Responses.SingleValueResponses = new SingleValueResponsesType();
            // Tracks the last vocal sound created in this state. VocalSoundVolume and
            // VocalSoundRepeat change that one, so they only take effect when they follow a
            // VocalSound parameter.
            VocalSoundResponseType vocalSound = null;
            foreach (var prm in state.Parameter)
            {
                switch (prm.name)
                {
                    // Creates the instant trend on first use and sets its duration in seconds; a
                    // negative or non-numeric value makes uint.Parse throw and aborts the
                    // conversion.
                    case "TransitionTime":
                        if (frame.EntryResponse.Trend == null)
                            frame.EntryResponse.Trend = new InstantTrendType();
                        frame.EntryResponse.Trend.Duration_Seconds = uint.Parse(prm.value);
                        break;
                    // Only the text "false", in any case, disables shock entry; any other value,
                    // including "0", sets one shock to enter the state.
                    case "ShockActivation":
                        if (prm.value.Equals("false", StringComparison.OrdinalIgnoreCase))
                        {
                            frame.DefaultNrShocksToEnterState = 0;
                        }
                        else
                        {
                            frame.DefaultNrShocksToEnterState = 1;
                        }
                        // The threshold is taken from the manikin's default transthoracic
                        // resistance, with "25" used when that default is empty or "0"; a default
                        // that is not an integer makes int.Parse throw.
                        string shockThreshold = ManikinCapabilitiesModel.get().GetDefaultValue(AllResponsesEnum.TransthoracicResistance_Ohm, manikinName);
                        if (string.IsNullOrEmpty(shockThreshold) || shockThreshold == "0")
                        {
                            shockThreshold = "25";
                        }
                        frame.DefaultShockThreshold_Joule = int.Parse(shockThreshold);
                        break;
                    case "ALL_NORMAL":
                        // Only "true", in any case, has an effect; any other value leaves the
                        // frame unchanged.
                        if (!prm.value.Equals("true", StringComparison.InvariantCultureIgnoreCase)) break;
                        frame.EntryResponse.Responses.SetAllOtherParamsToDefault = true;
                        break;
                    case "StartState":
                        if (!prm.value.Equals("true", StringComparison.InvariantCultureIgnoreCase)) break;
                        // The frame is not added yet, so the current frame count equals the
                        // storage id it will get: with two frames already present the start id
                        // becomes 2. If several states are marked, the last one wins.
                        doc.StartExecutionElementStorageId = (UInt32)eventView.Frames.ExecutionElementCol.Count;
                        break;
                    // Each VocalSound parameter adds another response with repeat 1 and full
                    // volume, named by the value plus ".wav". The file is looked up only in the
                    // configured Sounds folder, not in the extracted archive.
                    case "VocalSound":
                        if (frame.EntryResponse.Responses.VocalSoundResponses == null)
                            frame.EntryResponse.Responses.VocalSoundResponses = new VocalSoundResponsesType();
                        vocalSound = new VocalSoundResponseType();
                        vocalSound.FileName = prm.value + ".wav";
                        vocalSound.Repeat = 1;
                        vocalSound.Volume_Percent = 100;
                        frame.EntryResponse.Responses.VocalSoundResponses.VocalSoundResponseCol.Add(vocalSound);
                        string vocalSoundTempDir = Path.Combine(tmpNewDir, "VocalSounds");
                        if (!Directory.Exists(vocalSoundTempDir)) Directory.CreateDirectory(vocalSoundTempDir);

                        string soundsDir = Globals.SettingsManager.Settings.FileLocations.GetPath(FileLocationEnum.Sounds, true);
                        string diskFileName = Path.Combine(soundsDir, vocalSound.FileName);
                        string targetFileName = Path.Combine(vocalSoundTempDir, vocalSound.FileName);
                        // The source must lie inside the Sounds folder and the target inside
                        // VocalSounds. A failed check or a missing file is only logged, and the
                        // response already added still refers to that file name.
                        if (!IsInsideFolder(soundsDir, diskFileName) || !IsInsideFolder(vocalSoundTempDir, targetFileName) || !File.Exists(diskFileName))
                        {
                            LogInfo("Unable to find vocal sound " + vocalSound.FileName);
                            break;
                        }
                        else
                        {
                            // Overwrite is allowed here, so a file already copied by Convert's
                            // sound loop or by an earlier state is replaced without error.
                            File.Copy(diskFileName, targetFileName, true);
                        }
                        break;
                    case "VocalSoundVolume":
                        if (vocalSound == null) break;
                        // The legacy volume is scaled by ten, e.g. "8" gives 80 percent; a
                        // non-numeric or negative value throws.
                        vocalSound.Volume_Percent = uint.Parse(prm.value) * 10;
                        break;
                    case "VocalSoundRepeat":
                        if (vocalSound == null) break;
                        // Only "false", in any case, keeps a single play; any other value sets
                        // Repeat to -1.
                        vocalSound.Repeat = prm.value.Equals("false", StringComparison.InvariantCultureIgnoreCase) ? 1 : -1;
                        break;
                    default:
                        // Every other name goes to AddResponse, including names it does not know;
                        // those make it throw, which aborts the conversion.
                        AddResponse(manikinName, frame.EntryResponse.Responses, prm);
                        break;
                }
            }

            // resolve conflicts
            bool foundAsystole = false;
            // severityValue keeps the NewValue of the last AsystoleSeverity response and is used
            // for the AV2 heart rate below; it stays empty when there is no such response.
            bool fakeSeverity = false;
            string severityValue = "";
            // One pass notes both whether the rhythm is Asystole and whether an explicit severity
            // response exists.
            if (frame.EntryResponse.Responses.SingleValueResponses != null)
            {
                foreach (SingleValueResponseType svr in frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol)
                {
                    if (svr.Id.Equals(AllResponsesEnum.AsystoleSeverity_Percent.AllResponsesEnumToString()))
                    {
                        fakeSeverity = true;
                        severityValue = svr.NewValue;
                    }
                    foundAsystole |= svr.Id.Equals(AllResponsesEnum.BasicRhythm_Id.AllResponsesEnumToString()) &&
                        svr.NewValue.Equals(BasicRhythmEnum.Asystole.BasicRhythmEnumToString());
                }
            }
            // An Asystole rhythm without a severity gets AsystoleSeverity "1" through AddResponse;
            // severityValue is not updated by this, so it stays empty.
            if (foundAsystole && !fakeSeverity)
                AddResponse(manikinName, frame.EntryResponse.Responses, new Parameter("AsystoleSeverity", "1"));

            // With an Asystole rhythm, the first BasicHR response is moved to the end of the list,
            // after the severity that may just have been added. The removal inside the foreach is
            // followed at once by break, so enumeration never continues over the changed list.
            if (foundAsystole && frame.EntryResponse.Responses.SingleValueResponses != null)
            {
                foreach (SingleValueResponseType svr in frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol)
                {
                    if (svr.Id.Equals(AllResponsesEnum.BasicHR_BPM.AllResponsesEnumToString()))
                    {
                        frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.Remove(svr);
                        frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.Add(svr);
                        break;
                    }
                }
            }

            // The first loop sets fineVF when any ExtraSystoleType response holds a value other
            // than OFF. If none does, the first ExtraSystoleProbability response is removed, again
            // breaking out right after the removal.
            bool fineVF = false;
            if (frame.EntryResponse.Responses.SingleValueResponses != null)
            {
                foreach (SingleValueResponseType svr in frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol)
                {
                    if (svr.Id.Equals(AllResponsesEnum.ExtraSystoleType.AllResponsesEnumToString()) &&
                        !svr.NewValue.Equals(ExtraSystoleEnum.OFF.ExtraSystoleEnumToString()))
                    {
                        fineVF = true;
                    }
                }
                if (!fineVF)
                {
                    foreach (SingleValueResponseType svr in frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol)
                    {
                        if (svr.Id.Equals(AllResponsesEnum.ExtraSystoleProbability.AllResponsesEnumToString()))
                        {
                            frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.Remove(svr);
                            break;
                        }
                    }
                }
            }
            // Notes whether a heart rate is already set and whether the rhythm is AV2Type1 or
            // AV2Type2, for the default heart rate step below.
            bool isAV2Type1 = false;
            bool isAV2Type2 = false;
            bool heartRateSet = false;
            if (frame.EntryResponse.Responses.SingleValueResponses != null)
            {
                foreach (SingleValueResponseType svr in frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol)
                {
                    heartRateSet |= svr.Id.Equals(AllResponsesEnum.BasicHR_BPM.AllResponsesEnumToString());
                    isAV2Type1 |= svr.Id.Equals(AllResponsesEnum.BasicRhythm_Id.AllResponsesEnumToString()) &&
                        svr.NewValue.Equals(BasicRhythmEnum.AV2Type1.BasicRhythmEnumToString());
                    isAV2Type2 |= svr.Id.Equals(AllResponsesEnum.BasicRhythm_Id.AllResponsesEnumToString()) &&
                        svr.NewValue.Equals(BasicRhythmEnum.AV2Type2.BasicRhythmEnumToString());
                }
            }
            try
            {
                // For an AV2Type1 or AV2Type2 rhythm with no HR parameter, the heart rate is
                // picked by severity: "1", "2" or "3" selects index 0, 1 or 2. Example: AV2Type2
                // with severity "2" adds HR "55". An empty or out-of-range severity makes the
                // parse or the index fail, and the catch leaves the frame without a heart rate.
                if ((isAV2Type1 || isAV2Type2) && !heartRateSet)
                {
                    string[] heartrates_AV2Type1 = new string[] { "65", "60", "50" };
                    string[] heartrates_AV2Type2 = new string[] { "60", "55", "40" };
                    if (isAV2Type1)
                    {
                        AddResponse(manikinName, frame.EntryResponse.Responses, new Parameter("HR", heartrates_AV2Type1[int.Parse(severityValue) - 1]));
                    }
                    else
                    {
                        AddResponse(manikinName, frame.EntryResponse.Responses, new Parameter("HR", heartrates_AV2Type2[int.Parse(severityValue) - 1]));
                    }
                }
            }
            catch { }

            // An empty collection is removed so the frame carries no empty element; it was created
            // at the start of this method, so it is not null here.
            if (frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.Count == 0)
                frame.EntryResponse.Responses.SingleValueResponses = null;
            eventView.Frames.ExecutionElementCol.Add(frame);

            // Storage ids are positions in ExecutionElementCol: the first state gets 0, the second
            // 1, matching the id StartState stored above.
            UInt32 storageId = (UInt32)(eventView.Frames.ExecutionElementCol.Count - 1);
            frame.StorageId = storageId;
            frame.VisibleInOnTheFly = true;

            // Each frame gets one layout entry keyed by its storage id. Frames are stacked in one
            // column 250 units apart, e.g. storage id 3 sits at TopLeftY 750; a relative index of
            // -1 is stored with every entry.
            if (doc.DesignerLayout == null) doc.DesignerLayout = new ElementLayoutsType();
            ElementLayoutType layout = new ElementLayoutType();
            layout.StorageId = frame.StorageId;
            layout.SizeLocation = new SizeLocationType();
            layout.SizeLocation.SizeX = 0;
            layout.SizeLocation.SizeY = 0;
            layout.SizeLocation.TopLeftX = 0;
            layout.SizeLocation.TopLeftY = (int)storageId * 250;
            layout.Tag = "Frame";
            layout.IndexRelativeStorageId = -1;
            doc.DesignerLayout.ElementLayoutCol.Add(layout);
        }

        /// <summary>
        /// Places one legacy event into the event view. If the shared event library knows the name,
        /// that library item is used after being made neither checkable nor shown once; otherwise
        /// CreateNewEvent makes a custom event. Non-favorites go into a category named after their
        /// group, under a view-items group "Correct treatment"; favorites go into a view-items
        /// group named after the favorites group in every category that already exists.
        /// </summary>
        private void AddEvent(EventViewType eventView, string groupName, string icon, string eventName, bool isAFavorite)
        {
            // The library item found here is the object added to the view, so the
            // instructor-property changes below also change the library's own object.
            var existingEvent = SimDesigner.Globals.EventLibrary.FindExistingEvent(eventName);
            if (existingEvent != null)
            {
                // The wrapper holds one of several event kinds; the first non-null one in this
                // order gets the instructor properties, and if all are null nothing is changed.
                IViewItemType existingEventViewItem = existingEvent.event_;
                if (existingEventViewItem == null) existingEventViewItem = existingEvent.BoolEvent;
                if (existingEventViewItem == null) existingEventViewItem = existingEvent.CompositeViewItem;
                if (existingEventViewItem == null) existingEventViewItem = existingEvent.DoubleEvent;
                if (existingEventViewItem == null) existingEventViewItem = existingEvent.DrugEvent;
                if (existingEventViewItem == null) existingEventViewItem = existingEvent.EnumEvent;
                if (existingEventViewItem == null) existingEventViewItem = existingEvent.StringEvent;
                if (existingEventViewItem != null)
                {
                    if (existingEventViewItem.InstructorProperties == null)
                        existingEventViewItem.InstructorProperties = new InstructorPropertiesType();
                    existingEventViewItem.InstructorProperties.Checkable = false;
                    existingEventViewItem.InstructorProperties.ShowOnceInView = false;
                }
            }
            if (!isAFavorite)
            {
                ViewItemsType categoryItems = null;
                // isAFavorite is always false in this branch, so the key is the event name plus
                // ";False", e.g. "Intubation" gives "Intubation;False".
                string key = eventName + ";" + isAFavorite.ToString();
                // A cached key means the event was placed already, and nothing more happens: no
                // category lookup and no second copy of the event.
                if (!_eventToCategoryMap.TryGetValue(key, out categoryItems))
                {
                    CategoryType category = null;

                    // find category
                    string gName = groupName;
                    // Categories are matched by exact, case-sensitive display name against the
                    // group name; the first match is used.
                    if (eventView.Categories != null && eventView.Categories.CategoryCol != null)
                    {
                        foreach (CategoryType cat in eventView.Categories.CategoryCol)
                        {
                            if (cat.DisplayName != null && cat.DisplayName.PrimitiveValue.Equals(gName))
                            {
                                category = cat;
                                break;
                            }
                        }
                    }

                    // create category if not found
                    if (category == null)
                    {
                        category = new CategoryType();
                        category.DisplayName = new TranslatableStringType();
                        category.DisplayName.PrimitiveValue = groupName;

                        // Maps the legacy icon number to an icon file name. "0" leaves the
                        // category without an icon; any other unmatched value, including a null
                        // icon, is logged and the category is still added without one.
                        switch (icon)
                        {
                            case "1": category.IconId = "Icon_Event_A.png"; break;
                            case "2": category.IconId = "Icon_Event_B.png"; break;
                            case "3": category.IconId = "Icon_Event_C.png"; break;
                            case "4": category.IconId = "Icon_Event_D.png"; break;
                            case "5": category.IconId = "Icon_Event_E.png"; break;
                            case "6": category.IconId = "Icon_Event_ArrivalAtScene.png"; break;
                            case "7": category.IconId = "Icon_Event_Breathing.png"; break;
                            case "8": category.IconId = "Icon_Event_Correct2.png"; break;
                            case "9": category.IconId = "Icon_Event_CRM.png"; break;
                            case "10": category.IconId = "Icon_Event_Defib.png"; break;
                            case "11": category.IconId = "Icon_Event_Medication.png"; break;
                            case "12": category.IconId = "Icon_Event_Miscellaneous.png"; break;
                            case "13": category.IconId = "Icon_Event_Missed_Learning_Objective.png"; break;
                            case "14": category.IconId = "Icon_Event_Nurse.png"; break;
                            case "15": category.IconId = "Icon_Event_Obtain_Vital_Signs.png"; break;
                            case "16": category.IconId = "Icon_Event_Optional.png"; break;
                            case "17": category.IconId = "Icon_Event_Physician.png"; break;
                            case "18": category.IconId = "Icon_Event_Suitcase.png"; break;
                            case "19": category.IconId = "Icon_Event_Surgeon.png"; break;
                            case "20": category.IconId = "Icon_event_AB.png"; break;
                            case "21": category.IconId = "Icon_event_ABCDE.png"; break;
                            case "22": category.IconId = "Icon_event_AdvancedAirway.png"; break;
                            case "23": category.IconId = "Icon_event_bag.png"; break;
                            case "24": category.IconId = "Icon_event_BlackCurveHigher.png"; break;
                            case "25": category.IconId = "Icon_event_BlackCurveLower.png"; break;
                            case "26": category.IconId = "Icon_event_blood.png"; break;
                            case "27": category.IconId = "Icon_event_CaringHands.png"; break;
                            case "28": category.IconId = "Icon_event_CD.png"; break;
                            case "29": category.IconId = "Icon_event_clipboard.png"; break;
                            case "30": category.IconId = "Icon_event_Communication.png"; break;
                            case "31": category.IconId = "Icon_event_Compressions.png"; break;
                            case "32": category.IconId = "Icon_event_CPRInfant.png"; break;
                            case "33": category.IconId = "Icon_event_diagnostics.png"; break;
                            case "34": category.IconId = "Icon_event_Finish.png"; break;
                            case "35": category.IconId = "Icon_event_flatline.png"; break;
                            case "36": category.IconId = "Icon_event_fluid.png"; break;
                            case "37": category.IconId = "Icon_event_GreenCurveHigher.png"; break;
                            case "38": category.IconId = "Icon_event_GreenCurveLower.png"; break;
                            case "39": category.IconId = "Icon_event_Immobilization.png"; break;
                            case "40": category.IconId = "Icon_event_IVaccess.png"; break;
                            case "41": category.IconId = "Icon_event_OpenAirwayInfant.png"; break;
                            case "42": category.IconId = "Icon_event_Pain.png"; break;
                            case "43": category.IconId = "Icon_event_PAT.png"; break;
                            case "44": category.IconId = "Icon_event_PEA.png"; break;
                            case "45": category.IconId = "Icon_event_RedCurveHigher.png"; break;
                            case "46": category.IconId = "Icon_event_RedCurveLower.png"; break;
                            case "47": category.IconId = "Icon_event_ROSC.png"; break;
                            case "48": category.IconId = "Icon_event_sinus.png"; break;
                            case "49": category.IconId = "Icon_event_stethoscope.png"; break;
                            case "50": category.IconId = "Icon_event_Trauma.png"; break;
                            case "51": category.IconId = "Icon_event_VentillationsInfant.png"; break;
                            case "52": category.IconId = "Icon_event_vf.png"; break;
                            case "53": category.IconId = "Icon_event_Bleeding.png"; break;
                            case "54": category.IconId = "Icon_event_CallForHelp.png"; break;
                            case "55": category.IconId = "Icon_event_CheckEquipment.png"; break;
                            case "56": category.IconId = "Icon_event_Checklist.png"; break;
                            case "57": category.IconId = "Icon_Event_Correct.png"; break;
                            case "58": category.IconId = "Icon_event_Cricothyrotomy.png"; break;
                            case "59": category.IconId = "Icon_event_Heart.png"; break;
                            case "60": category.IconId = "Icon_event_Monitoring.png"; break;
                            case "61": category.IconId = "Icon_event_PatientEducation.png"; break;
                            case "62": category.IconId = "Icon_event_SafetyPrecautions.png"; break;
                            case "63": category.IconId = "Icon_event_SemiConscious.png"; break;
                            case "64": category.IconId = "Icon_event_TransferPatient.png"; break;
                            case "65": category.IconId = "Icon_event_Triage.png"; break;
                            case "66": category.IconId = "Icon_event_Wrong.png"; break;
                            case "67": category.IconId = "Icon_event_IntubateInfant.png"; break;
                            case "0": break;
                            default: LogInfo("Unable to find category icon: " + icon); break;
                        }

                        if (eventView.Categories == null) eventView.Categories = new CategoriesType();
                        eventView.Categories.CategoryCol.Add(category);
                    }

                    // find category items
                    string cName = isAFavorite ? groupName : "Correct treatment";
                    ViewItemsType vi = null;
                    if (category.ViewItemsCol != null)
                    {
                        foreach (ViewItemsType item in category.ViewItemsCol)
                        {
                            if (item.DisplayName != null && item.DisplayName.PrimitiveValue != null &&
                                item.DisplayName.PrimitiveValue.Equals(cName))
                            {
                                vi = item;
                                break;
                            }
                        }
                    }

                    // create category items if not found
                    if (vi == null)
                    {
                        vi = new ViewItemsType();
                        vi.DisplayName = new TranslatableStringType();
                        vi.DisplayName.PrimitiveValue = cName;
                        category.ViewItemsCol.Add(vi);
                    }
                    // Cached before the event is added; the entry points at the view-items group
                    // rather than at the category.
                    _eventToCategoryMap[key] = vi;
                    // A library event is added as the same object, while an unknown name gets a
                    // fresh event from CreateNewEvent.
                    if (existingEvent != null)
                        vi.ViewItemCol.Add(existingEvent);
                    else
                    {
                        var newEvent = CreateNewEvent(eventName);
                        vi.ViewItemCol.Add(newEvent);
                    }
                }
            }
            else if (eventView.Categories != null && eventView.Categories.CategoryCol != null)
            {
                // A favorite is added to every existing category, each time under a view-items
                // group named after the favorites group, created when missing. No cache is
                // consulted here, so a favorite listed twice appears twice, and a library event is
                // the same object in each category.
                foreach (CategoryType category in eventView.Categories.CategoryCol)
                {
                    string cName = isAFavorite ? groupName : "Correct treatment";

                    // add category to favorites
                    ViewItemsType vi = null;
                    if (category.ViewItemsCol != null)
                    {
                        foreach (ViewItemsType item in category.ViewItemsCol)
                        {
                            if (item.DisplayName != null && item.DisplayName.PrimitiveValue != null &&
                                item.DisplayName.PrimitiveValue.Equals(cName))
                            {
                                vi = item;
                                break;
                            }
                        }
                    }

                    // create category items if not found
                    if (vi == null)
                    {
                        vi = new ViewItemsType();
                        vi.DisplayName = new TranslatableStringType();
                        vi.DisplayName.PrimitiveValue = cName;
                        category.ViewItemsCol.Add(vi);
                    }
                    if (existingEvent != null)
                        vi.ViewItemCol.Add(existingEvent);
                    else
                    {
                        var newEvent = CreateNewEvent(eventName);
                        vi.ViewItemCol.Add(newEvent);
                    }
                }
            }
        }
        /// <summary>
        /// Wraps a new plain event for a name the library does not know. Names already starting
        /// with "Custom.Event" are kept as they are; others get the "Custom.Event." prefix, e.g.
        /// "Ventilate" becomes "Custom.Event.Ventilate". The instructor properties match those set
        /// on library events in AddEvent.
        /// </summary>
        private AnyViewItemType CreateNewEvent(string eventName)
        {
            var anyViewEvent = new AnyViewItemType { event_ = new EventType() };
            anyViewEvent.event_.Id = eventName.StartsWith("Custom.Event") ? eventName : "Custom.Event." + eventName;
            anyViewEvent.event_.InstructorProperties = new InstructorPropertiesType();
            anyViewEvent.event_.InstructorProperties.Checkable = false;
            anyViewEvent.event_.InstructorProperties.ShowOnceInView = false;
            return anyViewEvent;
        }

        /// <summary>
        /// Translates one legacy parameter into a single-value response. The first switch picks the
        /// response id, rewrites some raw values, expands composite parameters by calling itself,
        /// or returns to drop the parameter; unknown names throw. The second switch turns the raw
        /// value into the string that response id expects, and the result is appended, or put first
        /// for the rhythm. Compatibility checks and some cases read the responses already
        /// collected, so parameter order within a state can change the outcome.
        /// </summary>
        private void AddResponse(ManikinNameEnum manikinName, ResponsesType resType, Parameter p)
        {
            // Ensures the collection exists for the compatibility lambdas below and for
            // AddSingleValueResponse.
            if (resType.SingleValueResponses == null) resType.SingleValueResponses = new SingleValueResponsesType();
            AllResponsesEnum? responseName = null;
            switch (p.name)
            {
                case "BowelSound": responseName = AllResponsesEnum.BowelSounds_Id; break;
                case "BPSystolic": responseName = AllResponsesEnum.BPSystolic_mmHg; break;
                case "HeartSound": responseName = AllResponsesEnum.HeartSounds_Id; break;
                case "EyeSeizure":
                    {
                        responseName = AllResponsesEnum.EyesBlinkRate_Id;
                        // The seizure flag is replaced with the one-based integer of a blink-rate enum
                        // member. It then goes through the EyesBlinkRate_Id value conversion
                        // below.
                        if(p.value.ToLower() == "true")
                        {
                            p.value = ((int)EyeBlinkRateEnum.Rapid + 1).ToString();
                        }
                        else
                        {
                            p.value = ((int)EyeBlinkRateEnum.Normal + 1).ToString();
                        }
                    }
                    break;
                case "Fontanelle": responseName = AllResponsesEnum.Fontanelle_Id; break;
                case "BowelSoundVolume": responseName = AllResponsesEnum.BowelSoundsVolume_Percent; break;
                case "ExtraSystoleType": responseName = AllResponsesEnum.ExtraSystoleType; break;
                case "AsystoleSeverity": responseName = AllResponsesEnum.AsystoleSeverity_Percent; break;
                case "HeartSoundVolume": responseName = AllResponsesEnum.HeartSoundsVolume_Percent; break;
                case "PneumothoraxLeft": responseName = AllResponsesEnum.PneomothoraxLeft_Id; break;
                case "EyesEyelidStatus": responseName = AllResponsesEnum.EyeLidStatus_Id; break;
                case "BreathingPattern": responseName = AllResponsesEnum.BreathingPattern_Id; break;
                case "BowelSoundLeftLower": responseName = AllResponsesEnum.BowelSoundLeftLower_Id; break;
                case "BowelSoundLeftUpper": responseName = AllResponsesEnum.BowelSoundLeftUpper_Id; break;
                // The capabilities model checks the plain left lung volume on SimPad for this
                // manikin, resolving dependencies from the responses gathered so far in this
                // frame. When compatible, the value is stored under the left anterior volume id,
                // otherwise under the plain left volume id. The right side and both lung sound
                // presets follow the same pattern.
                case "LungSoundVolumeLeft": 
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.LungSoundsLeftVolume_Percent, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            responseName = AllResponsesEnum.LungSoundsLeftAnteriorVolume_Percent;
                        }else{
                            responseName = AllResponsesEnum.LungSoundsLeftVolume_Percent;
                        }
                    } break;
                case "LungSoundLeftPreset": responseName = AllResponsesEnum.LungSoundLeft_Id; break;
                case "CapillaryRefillTime": responseName = AllResponsesEnum.CapillaryRefillTime_Sec; break;
                case "OpeningBreathsCount": responseName = AllResponsesEnum.OpeningBreathsCount; break;
                case "BowelSoundVolumeLeftLower": responseName = AllResponsesEnum.BowelSoundsVolumeLeftLower_Percent; break;
                case "BowelSoundVolumeLeftUpper": responseName = AllResponsesEnum.BowelSoundsVolumeLeftUpper_Percent; break;
                case "BowelSoundRightLower": responseName = AllResponsesEnum.BowelSoundRightLower_Id; break;
                case "BowelSoundRightUpper": responseName = AllResponsesEnum.BowelSoundRightUpper_Id; break;
                // The expiration and inspiration slope parameters map to the same id, as do
                // Cyanosis and CyanosisThreshold; nothing here merges repeats, so a state with
                // both gets two responses.
                case "EtCO2ExpirationSlope": responseName = AllResponsesEnum.EtCO2Down_Mmhg; break;
                case "LungSoundVolumeRight":
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.LungSoundsRightVolume_Percent, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            responseName = AllResponsesEnum.LungSoundsRightAnteriorVolume_Percent;
                        }else{
                            responseName = AllResponsesEnum.LungSoundsRightVolume_Percent;
                        }
                    } break;
                case "LungSoundRightPreset": responseName = AllResponsesEnum.LungSoundRight_Id; break;
                case "EyesLightSensitivity": responseName = AllResponsesEnum.EyeLightSensitivity_Id; break;
                case "BowelSoundVolumeRightLower": responseName = AllResponsesEnum.BowelSoundsVolumeRightLower_Percent; break;
                case "BowelSoundVolumeRightUpper": responseName = AllResponsesEnum.BowelSoundsVolumeRightUpper_Percent; break;
                case "LungSoundLeftAnteriorUpper": responseName = AllResponsesEnum.LungSoundLeftAnteriorUpper_Id; break;
                case "LungSoundLeftAnteriorLower": responseName = AllResponsesEnum.LungSoundLeftAnteriorLower_Id; break;
                case "HR": responseName = AllResponsesEnum.BasicHR_BPM; break;
                case "RR": responseName = AllResponsesEnum.SpontaneousBreathingRate_BPM; break;
                case "BPDiastolic": responseName = AllResponsesEnum.BPDiastolic_mmHg; break;
                case "ACArtifacts": responseName = AllResponsesEnum.ACArtifacts; break;
                // VFAmplitude becomes an asystole severity, unless its value is "0" or a severity
                // response is already present; in those cases the parameter is dropped.
                case "VFAmplitude":
                    if (p.value == "0")
                    {
                        // volume can't be 0 in designer, so just discard this and use whatever default is
                        return;
                    }
                    // Only earlier responses count: a Severity or AVBlockRatio placed before this
                    // parameter wins, while one placed after it is added as a second severity.
                    if (resType.SingleValueResponses != null)
                    {
                        foreach (SingleValueResponseType svr in resType.SingleValueResponses.SingleValueResponseCol)
                        {
                            if (svr.Id.Equals(AllResponsesEnum.AsystoleSeverity_Percent.AllResponsesEnumToString()))
                                return;
                        }
                    }
                    try
                    {
                        // Maps the amplitude in integer arithmetic as 20 + 28 * (v - 10) / 9,
                        // clamped to 20..300. Examples: "10" gives 20, "19" gives 48, "100" gives
                        // 300, and "5" gives 5, raised to 20. A non-numeric value makes int.Parse
                        // throw, and the catch substitutes "140".
                        p.value = (20 + (28 * (int.Parse(p.value) - 10)) / 9).ToString();
                        if (int.Parse(p.value) < 20) p.value = "20";
                        else if (int.Parse(p.value) > 300) p.value = "300";
                    }
                    catch
                    {
                        p.value = "140";
                    }
                    responseName = AllResponsesEnum.AsystoleSeverity_Percent;
                    break;
                case "TongueEdema": responseName = AllResponsesEnum.TongueLocationTongueEdemaSeverity_Percent; break;
                case "HeadSeizure": responseName = AllResponsesEnum.ConvulsionHead_Id; break;
                case "Severity": responseName = AllResponsesEnum.AsystoleSeverity_Percent; break;
                case "SpO2": responseName = AllResponsesEnum.SpO2_Percent; break;
                case "Temp": responseName = AllResponsesEnum.Temp_C; break;
                case "Cyanosis": responseName = AllResponsesEnum.Cyanosis_Percent; break;
                case "TempPeri": responseName = AllResponsesEnum.Temp_C_Extremities; break;
                // For the limb pulse parameters, a Compatible result on SimPad drops the parameter
                // entirely; only an incompatible value is stored under the limb's palpable id.
                // RightLeg, LeftHand, LeftFoot, LeftArm, LeftLeg, RightHand and RightFoot work the
                // same way.
                case "RightArm": 
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.PalpableBPRightArm_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            return;
                        }else{
                            responseName = AllResponsesEnum.PalpableBPRightArm_Id;
                        }
                    } break;
                case "RightLeg": 
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.PalpableBPRightLeg_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            return;
                        }else{
                            responseName = AllResponsesEnum.PalpableBPRightLeg_Id;
                        }
                    } break;
                case "LeftHand": 
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.PalpableBPLeftHand_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            return;
                        }else{
                            responseName = AllResponsesEnum.PalpableBPLeftHand_Id;
                        }
                    } break;
                case "LeftFoot": 
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.PalpableBPLeftFoot_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            return;
                        }else{
                            responseName = AllResponsesEnum.PalpableBPLeftFoot_Id;
                        }
                    } break;
                case "HeadLimp": responseName = AllResponsesEnum.HeadLimp; break;
                case "EtCO2InspirationSlope": responseName = AllResponsesEnum.EtCO2Down_Mmhg; break;
                case "LungCompliancePercent": responseName = AllResponsesEnum.LungCompliance_percent; break;
                case "PharyngealObstruction": responseName = AllResponsesEnum.PharyngealObstruction_Id; break;
                case "MuscularArtifacts": responseName = AllResponsesEnum.MuscularArtifacts; break;
                case "StomachDistension": responseName = AllResponsesEnum.StomachDistension_Id; break;
                case "CyanosisThreshold": responseName = AllResponsesEnum.Cyanosis_Percent; break;
                case "PneumothoraxRight": responseName = AllResponsesEnum.PneomothoraxRight_Id; break;
                case "EyesPupilSizeLeft": responseName = AllResponsesEnum.EyesPupilLeft_Id; break;
                case "ExtraSystoleProbability": responseName = AllResponsesEnum.ExtraSystoleProbability; break;
                case "LungSoundRightPosterior": responseName = AllResponsesEnum.LungSoundRightPosterior_Id; break;
                case "CapillaryRefillTimePeri": responseName = AllResponsesEnum.CapillaryRefillTimePeri_Sec; break;
                // Block ratios map to severities: "0" and "3" give "3", "1" and "4" give "2", "2"
                // and "5" give "1"; any other value passes unchanged to the severity check in the
                // second switch.
                case "AVBlockRatio":
                    responseName = AllResponsesEnum.AsystoleSeverity_Percent;
                    switch (p.value)
                    {
                        case "0": p.value = "3"; break;
                        case "1": p.value = "2"; break;
                        case "2": p.value = "1"; break;
                        case "3": p.value = "3"; break;
                        case "4": p.value = "2"; break;
                        case "5": p.value = "1"; break;
                    }
                    break;
                case "KorotkoffGap": responseName = AllResponsesEnum.KorotkoffGap_mm; break;
                // The central pulse is stored under the plain left palpable id and uses the same
                // value table as the limb pulses.
                case "PulseCentral": responseName = AllResponsesEnum.PalpableBPLeft_Id; break;
                case "Laryngospasm": responseName = AllResponsesEnum.Laryngospasm_Percent; break;
                case "PacingResponse": responseName = AllResponsesEnum.ExternalPacingResponse; break;
                case "TongueFallback": responseName = AllResponsesEnum.TongueLocationPartiallyObstructedAndTongueFallback_Id; break;
                case "LungSoundRight":
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.LungSoundsRight_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, 
                        SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip)) == CompatibilityStatusEnum.Compatible)
                        {
                            responseName = AllResponsesEnum.LungSoundsRightAnterior_Id;
                        }else{
                            responseName = AllResponsesEnum.LungSoundsRight_Id;
                        }
                    } break;
                case "PacingThreshold": responseName = AllResponsesEnum.ExternalPacingThreshold_Mv; break;
                case "KorotkoffVolume": responseName = AllResponsesEnum.KorotkoffVolume_Percent; break;
                // Expands into the eight limb parameters with the same value, each then going
                // through its own compatibility check; PulsePeripheral itself adds nothing.
                case "PulsePeripheral":
                    AddResponse(manikinName, resType, new Parameter("LeftLeg", p.value));
                    AddResponse(manikinName, resType, new Parameter("RightLeg", p.value));
                    AddResponse(manikinName, resType, new Parameter("LeftArm", p.value));
                    AddResponse(manikinName, resType, new Parameter("RightArm", p.value));
                    AddResponse(manikinName, resType, new Parameter("LeftFoot", p.value));
                    AddResponse(manikinName, resType, new Parameter("RightFoot", p.value));
                    AddResponse(manikinName, resType, new Parameter("LeftHand", p.value));
                    AddResponse(manikinName, resType, new Parameter("RightHand", p.value));
                    return;
                case "AirwayBlockageL": responseName = AllResponsesEnum.AirwayBlockageLeft_Percent; break;
                case "AirwayBlockageR": responseName = AllResponsesEnum.AirwayBlockageRight_Percent; break;
                case "SeizureStrength": responseName = AllResponsesEnum.TonicPhase_Id; break;
                case "CapillaryRefill": responseName = AllResponsesEnum.CapillaryRefill_Id; break;
                // OverridePulse is accepted but adds no response.
                case "OverridePulse": return;
                case "MovementState": responseName = AllResponsesEnum.MuscleTone; break;
                case "LungSoundLeft":
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.LungSoundsLeft_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, 
                                SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip)) == CompatibilityStatusEnum.Compatible)
                        {
                            responseName = AllResponsesEnum.LungSoundsLeftAnterior_Id;
                        }else{
                            responseName = AllResponsesEnum.LungSoundsLeft_Id;
                        }
                        break;
                    }
                case "EyesBlinkRate": responseName = AllResponsesEnum.EyesBlinkRate_Id; break;
                case "EnlargedLiver": responseName = AllResponsesEnum.EnlargedLiver_Id; break;
                case "LeftArm":
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.PalpableBPLeftArm_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            return;
                        }else{
                            responseName = AllResponsesEnum.PalpableBPLeftArm_Id;
                        }
                        break;
                    }
                case "LeftLeg":
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.PalpableBPLeftLeg_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            return;
                        }else{
                            responseName = AllResponsesEnum.PalpableBPLeftLeg_Id;
                        }
                        break;
                    }
                case "RightHand":
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.PalpableBPRightHand_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            return;
                        }else{
                            responseName = AllResponsesEnum.PalpableBPRightHand_Id;
                        }
                        break;
                    }
                case "RightFoot":
                    {
                        if(SimDesignerManikinCapabilitiesModel.get().IsCompatible(AllResponsesEnum.PalpableBPRightFoot_Id, PlatformNameEnum.PlatformNameEnum_SimPad, manikinName, SetTypeEnum.PresetDefaults, p.value, dip => ManikinConverter.GetDependencyValue(resType.SingleValueResponses, dip))
                                == CompatibilityStatusEnum.Compatible)
                        {
                            return;
                        }else{
                            responseName = AllResponsesEnum.PalpableBPRightFoot_Id;
                        }
                        break;
                    }
                case "ExhaleCO2": responseName = AllResponsesEnum.ExhaledCO2_Id; break;
                case "ChestRise": responseName = AllResponsesEnum.ChestRise_Id; break;
                case "LungSoundVolumeLeftPosterior": responseName = AllResponsesEnum.LungSoundVolumeLeftPosterior_Id; break;
                case "LungSoundRightPosteriorUpper": responseName = AllResponsesEnum.LungSoundRightPosteriorUpper_Id; break;
                case "LungSoundRightPosteriorLower": responseName = AllResponsesEnum.LungSoundRightPosteriorLower_Id; break;
                case "LungSoundVolumeLeftAnteriorUpper": responseName = AllResponsesEnum.LungSoundVolumeLeftAnteriorUpper_Id; break;
                case "LungSoundVolumeLeftAnteriorLower": responseName = AllResponsesEnum.LungSoundVolumeLeftAnteriorLower_Id; break;
                case "LungSoundLeftPosteriorUpper": responseName = AllResponsesEnum.LungSoundLeftPosteriorUpper_Id; break;
                case "LungSoundLeftPosteriorLower": responseName = AllResponsesEnum.LungSoundLeftPosteriorLower_Id; break;
                case "LungSoundRightAnteriorUpper": responseName = AllResponsesEnum.LungSoundRightAnteriorUpper_Id; break;
                case "LungSoundRightAnteriorLower": responseName = AllResponsesEnum.LungSoundRightAnteriorLower_Id; break;
                case "LungSoundVolumeLeftPosteriorUpper": responseName = AllResponsesEnum.LungSoundVolumeLeftPosteriorUpper_Id; break;
                case "LungSoundVolumeLeftPosteriorLower": responseName = AllResponsesEnum.LungSoundVolumeLeftPosteriorLower_Id; break;
                case "LungSoundVolumeRightAnteriorUpper": responseName = AllResponsesEnum.LungSoundVolumeRightAnteriorUpper_Id; break;
                case "LungSoundVolumeRightAnteriorLower": responseName = AllResponsesEnum.LungSoundVolumeRightAnteriorLower_Id; break;
                case "LungSoundVolumeRightPosteriorUpper": responseName = AllResponsesEnum.LungSoundVolumeRightPosteriorUpper_Id; break;
                case "LungSoundVolumeRightPosteriorLower": responseName = AllResponsesEnum.LungSoundVolumeRightPosteriorLower_Id; break;
                case "EtCO2": responseName = AllResponsesEnum.EtCO2_Mmhg; break;
                case "Rhythm": responseName = AllResponsesEnum.BasicRhythm_Id; break;
                case "PEA": responseName = AllResponsesEnum.Pea_Id; break;
                case "LungSoundVolumeRightPosterior": responseName = AllResponsesEnum.LungSoundVolumeRightPosterior_Id; break;
                case "LungSoundLeftPosterior": responseName = AllResponsesEnum.LungSoundLeftPosterior_Id; break;
                case "EyesPupilSizeRight": responseName = AllResponsesEnum.EyesPupilRight_Id; break;
                case "SeizureType": responseName = AllResponsesEnum.ConvulsionFullBody_Id; break;
                // Value "6" becomes a tongue fallback; every other value is sent to both the left
                // and right blockage cases, whose tables below decide each side. Example: "8"
                // yields left 50 (33 on SimMan) and right 0.
                case "AirwayBlockage":
                    if (p.value == "6")
                    {
                        AddResponse(manikinName, resType, new Parameter("TongueFallback", "true"));
                    }
                    else
                    {
                        AddResponse(manikinName, resType, new Parameter("AirwayBlockageL", p.value));
                        AddResponse(manikinName, resType, new Parameter("AirwayBlockageR", p.value));
                    }
                    return;
                case "SeizureOn":
                    responseName = AllResponsesEnum.ConvulsionFullBody_Id;
                    break;
                // An unknown parameter name throws; when called from AddState this ends the whole
                // conversion.
                default: throw new Exception("Unknown response: " + p.name);
            }
            if (responseName != null)
            {
                // value starts as the raw legacy value; the cases below replace it, and a table
                // that finds no match mostly logs and leaves the raw value to be stored.
                string value = p.value;

                switch (responseName.Value)
                {
                    case AllResponsesEnum.EyesBlinkRate_Id:{
                        // Blink rate, light sensitivity, pupil size and eyelid values are
                        // one-based: "1" selects the enum member with underlying value 0. A
                        // non-numeric value throws.
                        value = ((EyeBlinkRateEnum)(int.Parse(value) - 1)).EyeBlinkRateEnumToString();
                        break;
                    }
                    case AllResponsesEnum.EyeLightSensitivity_Id:{
                        value = ((EyeLightSensitivityEnum)(int.Parse(value) - 1)).EyeLightSensitivityEnumToString();
                        break;
                    }
                    case AllResponsesEnum.EyesPupilLeft_Id:
                    case AllResponsesEnum.EyesPupilRight_Id:{
                        value = ((EyePupilSizeEnum)(int.Parse(value) - 1)).EyePupilSizeEnumToString();
                        break;
                    }
                    case AllResponsesEnum.EyeLidStatus_Id:{
                        value = ((EyelidStatusEnum)(int.Parse(value) - 1)).EyelidStatusEnumToString();
                        break;
                    }
                    // simple bool response, "1" or "true" becomes True
                    case AllResponsesEnum.ConvulsionHead_Id:
                    case AllResponsesEnum.HeadLimp:
                    case AllResponsesEnum.Fontanelle_Id:
                    case AllResponsesEnum.CapillaryRefill_Id:{
                        // "true" in any case or exactly "1" gives "True"; every other value,
                        // including "0" or "yes", gives "False".
                        bool status = value == "1" || value.ToLower() == "true";
                        value = status.ToString();
                        break;
                    }
                    case AllResponsesEnum.BreathingPattern_Id:{
                        // Breathing pattern values are used as they are, unlike the one-based eye
                        // values above: "1" selects the member with underlying value 1.
                        value = ((BreathingPatternEnum)int.Parse(value)).BreathingPatternEnumToString();
                        break;
                    }
                    case AllResponsesEnum.StomachDistension_Id: {
                        switch(value){
                            // Unmatched values such as "3" are neither logged nor changed, so the
                            // raw value is stored.
                            case "0":{ value = StomachDistentionEnum.OFF.StomachDistentionEnumToString();break;}
                            case "1":{ value = StomachDistentionEnum.Normal.StomachDistentionEnumToString();break;}
                            case "2":{ value = StomachDistentionEnum.Distended.StomachDistentionEnumToString();break;}
                        }
                        break;
                    }
                    case AllResponsesEnum.MuscleTone: {
                        switch (value)
                        {
                            // Values "1" to "6" map in order; anything else is logged and stored
                            // raw.
                            case "1": { value = MuscleToneTypeEnum.Flaccid.MuscleToneTypeEnumToString(); break; }
                            case "2":{ value = MuscleToneTypeEnum.Normal.MuscleToneTypeEnumToString();break;}
                            case "3":{ value = MuscleToneTypeEnum.Rigid.MuscleToneTypeEnumToString();break;}
                            case "4":{ value = MuscleToneTypeEnum.LeftLateral.MuscleToneTypeEnumToString();break;}
                            case "5":{ value = MuscleToneTypeEnum.RightLateral.MuscleToneTypeEnumToString();break;}
                            case "6":{ value = MuscleToneTypeEnum.Spastic.MuscleToneTypeEnumToString();break;}
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value); break;
                        }
                        break;
                    }
                    case AllResponsesEnum.ChestRise_Id:{
                        switch (value){
                            // Exact lower-case "true" and "false" are handled first; any other
                            // value goes through the number table, where an unknown value such as
                            // "7" keeps the OFF default and is stored as OFF.
                            case "true":{
                                value = ChestRiseEnum.Normal.ChestRiseEnumToString();
                                break;
                            }
                            case "false":{
                                value = ChestRiseEnum.OFF.ChestRiseEnumToString();
                                break;
                            }
                            default:{
                                try{
                                    //WILL CONVERT THE OLD INTS USED CHESTRISE TO STRING! IMPORTANT!
                                    ChestRiseEnum temp = ChestRiseEnum.OFF;
                                    switch (value){
                                        case "0": temp = ChestRiseEnum.OFF; break;
                                        case "1": temp = ChestRiseEnum.Normal; break;
                                        case "2": temp = ChestRiseEnum.Minimal; break;
                                        case "3": temp = ChestRiseEnum.Exaggerated; break;
                                        case "4": temp = ChestRiseEnum.Asymmetric; break;
                                    }
                                    value = temp.ChestRiseEnumToString();
                                }
                                catch{
                                    LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value);
                                }
                                break;
                            }
                        }
                        break;
                    }
                    // The left side gets 100 for "1", "3" and "5", a partial value for "8", "10"
                    // and "12", and 0 for "0", "2", "4", "6" and anything unknown, which is also
                    // logged.
                    case AllResponsesEnum.AirwayBlockageLeft_Percent:{
                        value = "0";
                        switch (p.value){
                            case "1":
                            case "3":
                            case "5": { value = "100"; break; }
                            case "8":
                            case "10":
                            // The partial level depends on the manikin: "33" for SimMan and "50"
                            // for every other manikin.
                            case "12": { value = manikinName == ManikinNameEnum.SimMan ? "33" : "50"; break; }
                            case "0":
                            case "2":
                            case "4":
                            case "6": break;
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + p.value); break;
                        }
                        break;
                    }
                    // The right side gets 100 for "2", "3" and "10", partial for "4", "5" and
                    // "12", and 0 otherwise. Read together with the left table, "3" blocks both
                    // sides fully and "12" blocks both partly.
                    case AllResponsesEnum.AirwayBlockageRight_Percent:{
                        value = "0";
                        switch (p.value)
                        {
                            case "2":
                            case "3":
                            case "10": { value = "100"; break; }
                            case "4":
                            case "5":
                            case "12": { value = manikinName == ManikinNameEnum.SimMan ? "33" : "50"; break; }
                            case "0":
                            case "1":
                            case "6":
                            case "8": break;
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + p.value); break;
                        }
                        break;
                    }
                    case AllResponsesEnum.PneomothoraxLeft_Id:
                    case AllResponsesEnum.PneomothoraxRight_Id:{
                        // Only "true", in any case, gives a full pneumothorax; every other value
                        // turns it off.
                        if (p.value.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                        {
                            value = PneumothoraxEnum.Full.PneumothoraxEnumToString();
                        }
                        else
                        {
                            value = PneumothoraxEnum.OFF.PneumothoraxEnumToString();
                        }
                        break;
                    }
                    case AllResponsesEnum.TongueLocationTongueEdemaSeverity_Percent:{
                        // requires a translation from 0,1,2 in MANIKIN-MESSAGE-0085 to 0,50,100 in SCENARIO_FILE_SPECIF.doc
                        switch (p.value)
                        {
                            case "0": value = "0"; break;
                            case "1": value = "50"; break;
                            case "2": value = "100"; break;
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value); break;
                        }
                        break;
                    }
                    case AllResponsesEnum.HeartSoundsVolume_Percent:{
                        //Factor 10! IMPORTANT!
                        var newHeartSoundVolume = int.Parse(p.value) * 10;
                        value = newHeartSoundVolume.ToString();
                        break;
                    }
                    // Legacy heart sound names must match exactly, including case; unmatched names
                    // are logged and stored raw.
                    case AllResponsesEnum.HeartSounds_Id:{
                        switch (value){
                            case "Aortic stenosis": value = HeartSoundEnum.AorticStenosis.HeartSoundEnumToString(); break;
                            case "Normal": value = HeartSoundEnum.Normal.HeartSoundEnumToString(); break;
                            case "Austin Flint murmur": value = HeartSoundEnum.Aufur.HeartSoundEnumToString(); break;
                            case "Friction rub": value = HeartSoundEnum.Friction.HeartSoundEnumToString(); break;
                            case "Gallop": value = HeartSoundEnum.Gallop.HeartSoundEnumToString(); break;
                            case "Mitral valve prolapse": value = HeartSoundEnum.Mvp.HeartSoundEnumToString(); break;
                            case "Systolic murmur": value = HeartSoundEnum.Systolic.HeartSoundEnumToString(); break;
                            case "Diastolic murmur": value = HeartSoundEnum.Diastolic.HeartSoundEnumToString(); break;
                            case "Open snap 70ms": value = HeartSoundEnum.OpenSnap70.HeartSoundEnumToString(); break;
                            case "Holosystolic murmur": value = HeartSoundEnum.Holosystolic.HeartSoundEnumToString(); break;
                            case "Early systolic murmur": value = HeartSoundEnum.EarlySystolicMurmer.HeartSoundEnumToString(); break;
                            case "Pulmonary Stenosis": value = HeartSoundEnum.PulmonaryStenosis.HeartSoundEnumToString(); break;
                            case "Stills Murmur": value = HeartSoundEnum.Stills.HeartSoundEnumToString(); break;
                            case "Ventricular Septal Defect": value = HeartSoundEnum.VentricularSeptalDefect.HeartSoundEnumToString(); break;
                            case "Atrial Septal Defect": value = HeartSoundEnum.AtrialSeptalDefect.HeartSoundEnumToString(); break;
                            case "Continuous murmur": value = HeartSoundEnum.CMURMUR.HeartSoundEnumToString(); break;
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value); break;
                        }
                        break;
                    }
                    case AllResponsesEnum.BowelSoundsVolume_Percent:
                    case AllResponsesEnum.BowelSoundsVolumeLeftLower_Percent:
                    case AllResponsesEnum.BowelSoundsVolumeLeftUpper_Percent:
                    case AllResponsesEnum.BowelSoundsVolumeRightLower_Percent:
                    case AllResponsesEnum.BowelSoundsVolumeRightUpper_Percent: {
                        //Factor 10! IMPORTANT!
                        var bowelSoundsVolume = int.Parse(p.value) * 10;
                        value = bowelSoundsVolume.ToString();
                        break;
                    }
                    case AllResponsesEnum.BowelSounds_Id:
                    case AllResponsesEnum.BowelSoundLeftLower_Id:
                    case AllResponsesEnum.BowelSoundLeftUpper_Id:
                    case AllResponsesEnum.BowelSoundRightLower_Id:
                    case AllResponsesEnum.BowelSoundRightUpper_Id: {
                        // Matching is exact and case-sensitive, so "normal" is logged and stored
                        // raw while "Normal" is translated.
                        switch (value){
                            case "Borborygmus": value = BowelSoundEnum.Borborygmic.BowelSoundEnumToString(); break;
                            case "Normal": value = BowelSoundEnum.Normal.BowelSoundEnumToString(); break;
                            case "Hyperactive": value = BowelSoundEnum.Hyper.BowelSoundEnumToString(); break;
                            case "Hypoactive": value = BowelSoundEnum.Hypo.BowelSoundEnumToString(); break;
                            case "No sound": value = BowelSoundEnum.None.BowelSoundEnumToString(); break;
                            case "Fetal Normal 140 BPM": value = BowelSoundEnum.FetalNormal.BowelSoundEnumToString(); break;
                            case "Fetal Tachy 200 BPM": value = BowelSoundEnum.TachyCardia.BowelSoundEnumToString(); break;
                            case "Fetal Brady 100 BPM": value = BowelSoundEnum.Bradycardia.BowelSoundEnumToString(); break;
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value); break;
                        }
                        break;
                    }
                    case AllResponsesEnum.LungSoundsLeftAnterior_Id:
                    case AllResponsesEnum.LungSoundLeftAnteriorUpper_Id:
                    case AllResponsesEnum.LungSoundLeftAnteriorLower_Id:
                    case AllResponsesEnum.LungSoundsLeft_Id:
                    case AllResponsesEnum.LungSoundLeftPosteriorUpper_Id:
                    case AllResponsesEnum.LungSoundLeftPosteriorLower_Id:
                    case AllResponsesEnum.LungSoundLeftPosterior_Id:
                    case AllResponsesEnum.LungSoundsRightAnterior_Id:
                    case AllResponsesEnum.LungSoundRightAnteriorUpper_Id:
                    case AllResponsesEnum.LungSoundRightAnteriorLower_Id:
                    case AllResponsesEnum.LungSoundsRight_Id:
                    case AllResponsesEnum.LungSoundRightPosteriorUpper_Id:
                    case AllResponsesEnum.LungSoundRightPosteriorLower_Id:
                    case AllResponsesEnum.LungSoundRightPosterior_Id:
                    {
                        // lung sounds will need translation
                        string translatedValue = p.value.ToLower();
                        switch (translatedValue)
                        {
                            case "normal":          { value = LungSoundEnum.Normal.LungSoundEnumToString(); break; }
                            case "coarse crackles": { value = LungSoundEnum.Crackles.LungSoundEnumToString(); break; }
                            case "fine crackles":   { value = LungSoundEnum.FineCrackles.LungSoundEnumToString(); break; }
                            case "pleural rub":     { value = LungSoundEnum.Pleural.LungSoundEnumToString(); break; }
                            case "pneumonia":       { value = LungSoundEnum.Pneumonia.LungSoundEnumToString(); break; }
                            case "rhonchi":         { value = LungSoundEnum.Rhonchi.LungSoundEnumToString(); break; }
                            case "stridor":         { value = LungSoundEnum.Stridor.LungSoundEnumToString(); break; }
                            case "wheezes":         { value = LungSoundEnum.Wheezes.LungSoundEnumToString(); break; }
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value); break;
                        }
                        break;
                    }
                    case AllResponsesEnum.LungSoundsLeftAnteriorVolume_Percent:
                    case AllResponsesEnum.LungSoundVolumeLeftAnteriorUpper_Id:
                    case AllResponsesEnum.LungSoundVolumeLeftAnteriorLower_Id:
                    case AllResponsesEnum.LungSoundsLeftVolume_Percent:
                    case AllResponsesEnum.LungSoundVolumeLeftPosteriorUpper_Id:
                    case AllResponsesEnum.LungSoundVolumeLeftPosteriorLower_Id:
                    case AllResponsesEnum.LungSoundVolumeLeftPosterior_Id:
                    case AllResponsesEnum.LungSoundsRightAnteriorVolume_Percent:
                    case AllResponsesEnum.LungSoundVolumeRightAnteriorUpper_Id:
                    case AllResponsesEnum.LungSoundVolumeRightAnteriorLower_Id:
                    case AllResponsesEnum.LungSoundsRightVolume_Percent:
                    case AllResponsesEnum.LungSoundVolumeRightPosteriorUpper_Id:
                    case AllResponsesEnum.LungSoundVolumeRightPosteriorLower_Id:
                    case AllResponsesEnum.LungSoundVolumeRightPosterior_Id:
                    {
                        //Factor 10! IMPORTANT!
                        var value_ = int.Parse(p.value) * 10;
                        value = value_.ToString();
                        break;
                    }
                    case AllResponsesEnum.PalpableBPLeftArm_Id:
                    case AllResponsesEnum.PalpableBPLeftFoot_Id:
                    case AllResponsesEnum.PalpableBPLeftHand_Id:
                    case AllResponsesEnum.PalpableBPLeftLeg_Id:
                    case AllResponsesEnum.PalpableBPLeft_Id:
                    case AllResponsesEnum.PalpableBPRightArm_Id:
                    case AllResponsesEnum.PalpableBPRightFoot_Id:
                    case AllResponsesEnum.PalpableBPRightHand_Id:
                    case AllResponsesEnum.PalpableBPRightLeg_Id: {
                        // palpable bp has a reversed translation 0->3, 1->2, 2->1, 3->0
                        switch (p.value)
                        {
                            case "0": value = PulseEnum.OFF.PulseEnumToString(); break;
                            case "1": value = PulseEnum.Weak.PulseEnumToString(); break;
                            case "2": value = PulseEnum.Medium.PulseEnumToString(); break;
                            case "3": value = PulseEnum.Peripheral.PulseEnumToString(); break;
                            // Values outside "0" to "3" are logged and stored raw.
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value); break;
                        }
                        break;
                    }
                    case AllResponsesEnum.KorotkoffVolume_Percent:{
                        // desired range is 0..9
                        if (int.Parse(p.value) > 9)
                            value = "9";
                        else
                            value = p.value;
                        break;
                    }
                    case AllResponsesEnum.Cyanosis_Percent:{
                        // Starting from null means any value other than "true" or "false" (any
                        // case) adds no response. "true" takes the manikin's default cyanosis
                        // value, or "" when there is none; "false" stores "0". CyanosisThreshold
                        // maps here too, so a numeric threshold is dropped by this rule.
                        value = null;
                        if (p.value.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                        {
                            value = ManikinCapabilitiesModel.get().GetDefaultValue(responseName.Value, manikinName) ?? "";
                        }
                        else if (p.value.Equals("false", StringComparison.InvariantCultureIgnoreCase))
                        {
                            value = 0.ToString();
                        }
                        break;
                    }
                    case AllResponsesEnum.Temp_C:
                    case AllResponsesEnum.Temp_C_Extremities:{
                        // Legacy temperatures are in tenths of a degree: "375" gives 37.5, written
                        // as "37.5" with a dot whatever the current culture, and "370" gives "37".
                        double tempValue = double.Parse(value) / 10.0;
                        value = tempValue.ToString(new System.Globalization.NumberFormatInfo() { NumberDecimalSeparator = "." });
                        break;
                    }
                    // Codes "2", "3", "4" and "6" select an extrasystole pattern and "0" or "1"
                    // turn it off. "5" is only logged, so its raw value is still stored; other
                    // codes are logged as well. A negative code then returns without adding
                    // anything, and a non-numeric code throws at int.Parse.
                    case AllResponsesEnum.ExtraSystoleType:{
                        switch (p.value)
                        {
                            case "2": value = ExtraSystoleEnum.Bigemini.ExtraSystoleEnumToString(); break;
                            case "3": value = ExtraSystoleEnum.Single.ExtraSystoleEnumToString(); break;
                            case "4": value = ExtraSystoleEnum.Trigemini.ExtraSystoleEnumToString(); break;
                            case "5": LogInfo("Multifocal extrasystole not supported"); break;
                            case "6": value = ExtraSystoleEnum.Quadrigemini.ExtraSystoleEnumToString(); break;
                            case "0":
                            case "1": value = ExtraSystoleEnum.OFF.ExtraSystoleEnumToString(); break;
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value); break;
                        }
                        if (int.Parse(p.value) < 0) return;
                        break;
                    }
                    case AllResponsesEnum.AsystoleSeverity_Percent:{
                        // Zero or negative severities are dropped unless the parameter is
                        // AsystoleSeverity itself, so Severity "0" is dropped while
                        // AsystoleSeverity "0" is kept; a non-numeric value throws.
                        if (int.Parse(p.value) <= 0 && !p.name.Equals("AsystoleSeverity")) return;
                        break;
                    }
                    // Codes "0" to "4" map to fixed percentages. Other integers fall back to two
                    // levels: above 4 gives "100", e.g. "8", and below 0 gives "0". Non-integers
                    // are logged and stored raw.
                    case AllResponsesEnum.ExtraSystoleProbability:{
                        switch (p.value)
                        {
                            case "0": value = "0"; break;
                            case "1": value = "10"; break;
                            case "2": value = "30"; break;
                            case "3": value = "50"; break;
                            case "4": value = "100"; break;
                            default:
                                // apply legacy formula which converts 0..8 to 0..100
                                int val = 0;
                                if (int.TryParse(p.value, out val))
                                    value = val > 4 ? "100" : "0";
                                else
                                    LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value);
                                break;
                        }
                        break;
                    }
                    // Legacy rhythm codes map to rhythm members, e.g. "VT2" gives MVT and "InfAMI"
                    // gives InfarctionAMI.
                    case AllResponsesEnum.BasicRhythm_Id:{
						BasicRhythmEnum? rythm = null;
                        switch (p.value)
                        {
                            case "Sinus": rythm = BasicRhythmEnum.Sinus;break;
                            case "AV1": rythm = BasicRhythmEnum.AV1;break;
                            case "WPW": rythm = BasicRhythmEnum.WPW;break;
                            case "AV3": rythm = BasicRhythmEnum.AV3;break;
                            case "VT2": rythm = BasicRhythmEnum.MVT;break;
                            case "InfAMI": rythm = BasicRhythmEnum.InfarctionAMI;break;
                            case "SVT": rythm = BasicRhythmEnum.SVT;break;
                            case "Ischemia": rythm = BasicRhythmEnum.Ischemia;break;
                            case "AV2Type1": rythm = BasicRhythmEnum.AV2Type1;break;
                            case "AV2Type2": rythm = BasicRhythmEnum.AV2Type2;break;
                            case "LBBB": rythm = BasicRhythmEnum.LBBB;break;
                            case "RBBB": rythm = BasicRhythmEnum.RBBB;break;
                            case "Hyperkalemic": rythm = BasicRhythmEnum.Hyperkalemic;break;
                            case "AtrialTach": rythm = BasicRhythmEnum.AtrialTachycardia;break;
                            case "AtrialFlutter": rythm = BasicRhythmEnum.AtrialFlutter;break;
                            case "AtrialFib": rythm = BasicRhythmEnum.AtrialFib;break;
                            case "Idioventricular": rythm = BasicRhythmEnum.Idioventricular;break;
                            case "JuncRhythm": rythm = BasicRhythmEnum.JuncRhythm;break;
                            case "Standstill": rythm = BasicRhythmEnum.Standstill;break;
                            case "VT": rythm = BasicRhythmEnum.VT;break;
                            case "TDePointes": rythm = BasicRhythmEnum.TDePointes;break;
                            case "VF": rythm = BasicRhythmEnum.VF;break;
                            case "Asystole": rythm = BasicRhythmEnum.Asystole;break;
                            case "Pacemaker": rythm = BasicRhythmEnum.Pacemaker;break;
                            default: LogInfo("Unable to find " + responseName.Value.AllResponsesEnumToString() + " value : " + value); break;
                        }
						// An unknown rhythm is logged and then throws, ending the conversion,
						// unlike most other value tables here, which keep the raw value.
						if (rythm == null) throw new Exception("Unknown rhythm: " + p.value);
                        value = rythm.Value.BasicRhythmEnumToString();

                        break;
                    }
                    case AllResponsesEnum.TonicPhase_Id:{
                        value = p.value;
                        break;
                    }
                    case AllResponsesEnum.ConvulsionFullBody_Id:{
                        // SeizureOn with exactly "true" adds nothing; SeizureOn "false" and every
                        // SeizureType value go through the checks below. Each value matches at
                        // most one check, and a value none of them match, such as "3", is stored
                        // raw.
                        if (p.name.Equals("SeizureOn") && p.value.Equals("true")) return;
                        if (p.value.Equals("continous", StringComparison.InvariantCultureIgnoreCase) || p.value.Equals("2"))
                        {
                            value = ConvulsionTypeEnum.Continuous.ConvulsionTypeEnumToString();
                        }
                        if (p.value.Equals("false", StringComparison.InvariantCultureIgnoreCase) || p.value.Equals("off", StringComparison.InvariantCultureIgnoreCase))
                        {
                            value = ConvulsionTypeEnum.OFF.ConvulsionTypeEnumToString();
                        }
                        if (p.value.Equals("tonic clonic", StringComparison.InvariantCultureIgnoreCase) || p.value.Equals("1"))
                        {
                            value = ConvulsionTypeEnum.TonicClonic.ConvulsionTypeEnumToString();
                        }
                        if (p.value.Equals("clonic", StringComparison.InvariantCultureIgnoreCase) || p.value.Equals("0"))
                        {
                            value = ConvulsionTypeEnum.Clonic.ConvulsionTypeEnumToString();
                        }
                        break;
                    }
                    // Codes "0", "1" and "2" become 0, 50 and 100 percent; any other value is
                    // stored raw.
                    case AllResponsesEnum.Laryngospasm_Percent:{
                        if (p.value == "0") value = "0";
                        else if (p.value == "1") value = "50";
                        else if (p.value == "2") value = "100";
                        break;
                    }
                    // Codes "0" and "1" become "false" and "true"; other values are stored raw.
                    case AllResponsesEnum.PharyngealObstruction_Id:{
                        if (p.value == "0")
                        {
                            value = "false";
                        }
                        else if (p.value == "1")
                        {
                            value = "true";
                        }
                        break;
                    }
                    default:
                        break;
                }
                // The rhythm response is inserted at the front of the list and every other
                // response is appended; when value is null, as the cyanosis case can leave it,
                // nothing is added.
                bool addFirst = (responseName == AllResponsesEnum.BasicRhythm_Id);
                if (value != null) AddSingleValueResponse(resType.SingleValueResponses, responseName.Value, value, addFirst);
            }
            else
            {
                throw new Exception("Unknown response: " + p.name);
            }
        }


        /// <summary>
        /// Creates one response from the enum's string id and the converted value. No existing
        /// response with the same id is looked for, so repeated parameters produce repeated
        /// entries.
        /// </summary>
        private void AddSingleValueResponse(SingleValueResponsesType svrt, AllResponsesEnum response, string value, bool addFirst = false)
        {

            SingleValueResponseType svr = new SingleValueResponseType();
            svr.Id = response.AllResponsesEnumToString();
            svr.NewValue = value;
            if(!addFirst){
                svrt.SingleValueResponseCol.Add(svr);
            }else{
                svrt.SingleValueResponseCol.Insert(0, svr);
            }
        }

        /// <summary>
        /// Tells whether path, once made absolute, lies within baseDir; an empty or null base
        /// stands for the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // The trailing separator stops a sibling with a shared prefix from passing: with base
            // "C:\t\a", the path "C:\t\ab\x.wav" fails while "C:\t\a\x.wav" passes.
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                fullBase += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // The comparison ignores case. GetFullPath resolves ".." segments first, so
            // "C:\t\a\..\b.wav" becomes "C:\t\b.wav" and is rejected.
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies one sound to dst, first converting files ending in ".raw" (any case) through
        /// SimDesigner.Launch.ConvertAudio and copying its output instead. A failed conversion,
        /// shown by a null result, is logged and nothing is copied. The copy does not overwrite, so
        /// an existing dst makes File.Copy throw.
        /// </summary>
        private void CopySound(string src, string dst)
        {
            // Keeps the original name for the log message, because src is replaced by the
            // conversion result.
            string origSrc = src;
            if (src.ToLower().EndsWith(".raw"))
            {
                src = SimDesigner.Launch.ConvertAudio(src);
                if (src == null)
                {
                    LogInfo("Unable to convert sound '" + Path.GetFileName(origSrc) + "'");
                }
            }
            if (src != null)
                File.Copy(src, dst);
        }
    }
}
