/*
 * Checks whether a scenario's responses and sound presets can run on a chosen manikin and
 * platform, and builds a nested report of anything optional or unsupported. The public
 * IsCompatibleWith stores the target, resets the report, and walks the main scenario file and then
 * each handler file, event view by event view. Every frame or handler execution element has its
 * entry and exit responses passed to CheckAllResponsesEnum, which asks
 * SimDesignerManikinCapabilitiesModel for a status and turns it into a message, a counter bump or
 * a static flag. ManikinConverterEvaluation holds the report as a tree: BeginContext and
 * EndContext must be called in pairs, and contexts that gain no messages are dropped when they
 * close.
 */
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using System;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// This class checks a scenario for compatibility with a manoikin type
    /// </summary>
    public class ManikinConverter
    {
        /// <summary>
        /// Source of the main ScenarioFile, the handler files from GetHandlersContents and the
        /// sound preset list that are walked.
        /// </summary>
        private Scenario scenario;
        /// <summary>
        /// Set by the public IsCompatibleWith before the walk starts; every capability lookup and
        /// the NewbornWS vocal sound check read it.
        /// </summary>
        private ManikinNameEnum newManikinName;
        /// <summary>
        /// Set together with newManikinName and passed to each HasFeature and IsCompatible call.
        /// </summary>
        private PlatformNameEnum newPlatform;
        /// <summary>
        /// A single report tree kept for the converter's lifetime; the public IsCompatibleWith
        /// resets it, so Evaluation only shows the most recent check.
        /// </summary>
        ManikinConverterEvaluation evaluation = new ManikinConverterEvaluation();
        /// <summary>
        /// Static, so it is shared by all converter instances; cleared at the start of each
        /// IsCompatibleWith and set when a checked value contains an expression.
        /// </summary>
        public static bool ContainsExpressionsInResponseValues;
        /// <summary>
        /// Only set together with ContainsExpressionsInResponseValues, so a true value here implies
        /// the other is true as well.
        /// </summary>
        public static bool ContainsVer5ExpressionsInResponseValues;

        /// <summary>
        /// Constructur of ManikinConverter class
        /// </summary>
        /// <param name="scenario">Scenario to be converted</param>
        public ManikinConverter(Scenario scenario)
        {
            // No checking happens here; the scenario is only read when IsCompatibleWith is called.
            this.scenario = scenario;
        }

        /// <summary>
        /// Translated string with information about the pass/failed compatibility
        /// </summary>
        public ManikinConverterEvaluation Evaluation { get { return evaluation; } }

        /// <summary>
        /// Checks every sound in every preset, whatever preset value the scenario selects, against
        /// the target manikin.
        /// </summary>
        private void IsSoundPresetAreasCompatible(List<SoundPreset> soundPresets)
        {
            // If none of the sounds adds a message, EndContext removes this context again, so it
            // leaves nothing in the report.
            evaluation.BeginContext(Application.ManikinConverter_SoundPresets);
            foreach (SoundPreset soundPreset in soundPresets)
            {
                foreach (Sound sound in soundPreset.Sounds)
                {
                    try
                    {
                        // The enum member name is built from a fixed prefix plus the sound's area;
                        // if no member has that name, Parse throws and the empty catch skips that
                        // sound.
                        AllResponsesEnum response = (AllResponsesEnum)Enum.Parse(typeof(AllResponsesEnum), "ZalrevelResponseAuscultation" + sound.Area.ToString());

                        // Areas the target manikin lacks are skipped silently, so only the values
                        // of sounds on supported areas can produce messages.
                        if (!SimDesignerManikinCapabilitiesModel.Instance.HasFeature(response, newPlatform, newManikinName))
                        {
                            continue;
                        }

                        // No dependency resolver is passed here, so the compatibility check gets
                        // null for getDependency.
                        CheckAllResponsesEnum(
                            Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(response),
                            SetTypeEnum.SET_ABSOLUTE,
                            sound.ValueEnum.ToString(), null, soundPresets);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            evaluation.EndContext();
        }

        /// <summary>
        /// Walks one file's event views; the main file passes its sound presets, and handler files
        /// pass null so presets are checked only once.
        /// </summary>
        private void IsCompatibleWith(EventViewsType eventViews, List<SoundPreset> soundPresets)
        {
            // With null presets, the preset area check is skipped and CheckSoundPreset later does
            // nothing either.
            if (soundPresets != null)
            {
                IsSoundPresetAreasCompatible(soundPresets);
            }

            foreach (EventViewType eventView in eventViews.EventViewCol)
            {
                // One context per event view, named after its display name, so messages are
                // grouped under the view that caused them.
                evaluation.BeginContext(Application.ManikinConverter_EventView, eventView.DisplayName);
                if (eventView.Frames != null)
                {
                    foreach (ExecutionElementType execElement in eventView.Frames.ExecutionElementCol)
                    {
                        // true marks a frame, so CheckExecutionElement opens a frame context with
                        // the element's name.
                        CheckExecutionElement(execElement, true, soundPresets);
                    }
                }
                if (eventView.Handlers != null)
                {
                    foreach (HandlerExecutionElementsType handlerEvelement in eventView.Handlers.HandlerCol)
                    {
                        foreach (ExecutionElementType execElement in handlerEvelement.ExecutionElementCol)
                        {
                            // false marks a handler element, reported under an auto response
                            // context with an empty name.
                            CheckExecutionElement(execElement, false, soundPresets);
                        }
                    }
                }

                evaluation.EndContext();
            }
        }

        /// <summary>
        /// If the IsCompatible Evaluate succeeds, this indicates optional stuff is used in the scenario
        /// </summary>
        public bool ContainsOptionalStuff { get { return NrOptionalStuff > 0; } }

        /// <summary>
        /// Counts messages that only flag optional features or values; compared with the total
        /// message count to decide the final result.
        /// </summary>
        private int NrOptionalStuff;

        /// <summary>
        /// Returns true when the scenario is compatible with the manikin type,
        /// Evaluation and additional properties indicates pass/failed compatibility
        /// </summary>
        /// <param name="newPlatform"></param>
        /// <param name="newManikinName"></param>
        /// <returns>True if the scenario is compatible with a manikin type, otherwise false</returns>
        public bool IsCompatibleWith(PlatformNameEnum newPlatform, ManikinNameEnum newManikinName)
        {
            // Both static flags are cleared here, so their values after the call reflect only this
            // scenario.
            ContainsExpressionsInResponseValues = false;
            ContainsVer5ExpressionsInResponseValues = false;
            NrOptionalStuff = 0;
            // The target must be stored before any check runs, because the private helpers read
            // these fields instead of taking parameters.
            this.newManikinName = newManikinName;
            this.newPlatform = newPlatform;

            // Starts a fresh report tree, so messages from an earlier target do not mix with this
            // one.
            evaluation.Reset();
            ScenarioFile scenarioFile = scenario.ScenarioFile;

            if (scenarioFile.EventViews != null)
            {
                IsCompatibleWith(scenarioFile.EventViews, scenario.SoundPresets);
            }

            foreach (KeyValuePair<HandlerType, ScenarioFile> handlersContent in scenario.GetHandlersContents())
            {
                if (handlersContent.Value.EventViews != null)
                {
                    // Handler file results are nested under a context named after the handler
                    // type.
                    evaluation.BeginContext(Application.ManikinConverter_Handler, handlersContent.Key.Name);
                    IsCompatibleWith(handlersContent.Value.EventViews, null);
                    evaluation.EndContext();
                }
            }

            // Passes when there are no messages, or when every message is an optional one; e.g. 2
            // messages with NrOptionalStuff 2 gives true, while 3 messages with only 2 optional
            // gives false.
            return !evaluation.HasMessages || NrOptionalStuff == evaluation.GetNrMessages();
        }

        private void CheckCondition(AnyConditionType condition)
        {
            // And and Or nodes are split into their two terms recursively, so only leaf conditions
            // reach the event-id enumeration below.
            if (condition.AndCondition != null)
            {
                CheckCondition(condition.AndCondition.LeftTerm);
                CheckCondition(condition.AndCondition.RightTerm);
                return;
            }
            else if (condition.OrCondition != null)
            {
                CheckCondition(condition.OrCondition.LeftTerm);
                CheckCondition(condition.OrCondition.RightTerm);
                return;
            }

            int nrEvents = 0;
            foreach (string eventId in new List<string>(ConditionFacade.GetEventIdsInCondition(condition)))
            {
                nrEvents++;
            }
        }

        /// <summary>
        /// Opens a context for the element, checks entry and then exit responses inside it, and
        /// closes it, so messages attach to this element.
        /// </summary>
        private void CheckExecutionElement(ExecutionElementType ee, bool isPatientState, List<SoundPreset> soundPresets)
        {
            if (isPatientState)
            {
                evaluation.BeginContext(Application.ManikinConverter_Frame, ee.DisplayName);
            }
            else
            {
                // Auto responses carry no display name, so the context label ends with an empty
                // name.
                evaluation.BeginContext(Application.ManikinConverter_AutoResponse, "");
            }

            // Check entry response
            if (ee.EntryResponse != null && ee.EntryResponse.Responses != null)
            {
                CheckResponseType(ee.EntryResponse.Responses, soundPresets);
            }

            // Check exit response
            if (ee.ExitResponse != null && ee.ExitResponse.Responses != null)
            {
                CheckResponseType(ee.ExitResponse.Responses, soundPresets);
            }

            evaluation.EndContext();
        }

        /// <summary>
        /// Resolves the value a response depends on by scanning one response block; returns null
        /// when the block is null or holds no matching id.
        /// </summary>
        public static string GetDependencyValue(SingleValueResponsesType responses, AllResponsesEnum dependentResponseId)
        {
            if (responses == null)
            {
                return null;
            }

            string eventIdBeingDependentOn = Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(dependentResponseId);
            // Basic rhythm depends on two responses at once, so it is resolved from the order of
            // BasicRhythm and VitalSigns entries instead of by a single id lookup.
            if (dependentResponseId == AllResponsesEnum.ZalrevelResponseBasicRhythm)
            {
                // Many-to-one for DependableResponses means we need custom code for all cases (Presently only used for basic rythm)
                string Sinus = Zalrevel.ScenarioFileLib.Enumerations.BasicRhythmEnumToString(BasicRhythmEnum.E_Sinus);
                string Asystole = "ASYSTOLE_NOT_AGONAL";
                string NinetyNine = "3";

                // Remembers what was seen earlier in the list; e.g. [BasicRhythm=Sinus,
                // VitalSigns=NinetyNine] returns Sinus on the second entry, and [VitalSigns=other,
                // BasicRhythm=Sinus] returns Asystole.
                BasicRhythmEnum lastBasicRhythm = BasicRhythmEnum._UNINITIALIZED;
                string lastVitalSigns = null;
                foreach (SingleValueResponseType x in responses.SingleValueResponseCol)
                {
                    // Priority list
                    // if BasicRhythm is _NOT_ sinus, we must use that BasicRythm #d7d
                    // Otherwise we must use the VitalSigns
                    // if VitalSigns are 99, we must use Sinus, otherwise Asystole
                    if (x.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponseBasicRhythm))
                    {
                        if (x.NewValue == Sinus)
                        {
                            if (lastVitalSigns != null)
                            {
                                if (lastVitalSigns == NinetyNine)
                                {
                                    return Sinus;
                                }
                                return Asystole;
                            }
                            lastBasicRhythm = BasicRhythmEnum.E_Sinus;
                            continue;
                        }
                        // Any basic rhythm other than Sinus is returned at once, whatever vital
                        // signs came before.
                        return x.NewValue;
                    }
                    if (x.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponseVitalSigns))
                    {
                        if (x.NewValue == NinetyNine)
                        {
                            if (lastBasicRhythm == BasicRhythmEnum.E_Sinus)
                            {
                                return Sinus;
                            }
                            lastVitalSigns = NinetyNine;
                        }
                        else
                        {
                            if (lastBasicRhythm == BasicRhythmEnum.E_Sinus)
                            {
                                return Asystole;
                            }
                            lastVitalSigns = x.NewValue;
                        }
                    }
                }

                // Reached when the list never pairs Sinus with a vital signs value, e.g. only
                // BasicRhythm=Sinus or only VitalSigns entries.
                return null;
            }

            // For every other dependency, the first entry whose id matches wins, and later
            // duplicates are ignored.
            foreach (SingleValueResponseType x in responses.SingleValueResponseCol)
            {
                if (x.Id == eventIdBeingDependentOn)
                {
                    return x.NewValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Single value responses go through the capability check; vocal sounds are only checked by
        /// file name.
        /// </summary>
        private void CheckResponseType(ResponsesType r, List<SoundPreset> soundPresets)
        {
            if (r.SingleValueResponses != null)
            {
                foreach (SingleValueResponseType resp in r.SingleValueResponses.SingleValueResponseCol)
                {
                    // The lambda captures this response block, so a dependency is resolved from
                    // responses set in the same entry or exit response.
                    CheckAllResponsesEnum(resp.Id, resp.SetType, resp.NewValue, (AllResponsesEnum dip) =>
                    {
                        return GetDependencyValue(r.SingleValueResponses, dip);
                    }, soundPresets);
                }
            }
            if (r.VocalSoundResponses != null)
            {
                foreach (VocalSoundResponseType resp in r.VocalSoundResponses.VocalSoundResponseCol)
                {
                    // Vocal sounds are not reported for any other target manikin.
                    if (newManikinName == ManikinNameEnum.NewbornWS) // Only the NewbornWS supports it
                    {
                        // The message is added for every file name except "content.wav",
                        // "grunt.wav" and "weakcry.wav".
                        if (resp.FileName.ToLowerInvariant() != "content.wav" &&
                            resp.FileName.ToLowerInvariant() != "grunt.wav" &&
                            resp.FileName.ToLowerInvariant() != "weakcry.wav")
                        {
                            evaluation.AddMessage(string.Format(Application.ManikinConverter_VocalSound_Not_Supported, resp.FileName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reached when a preset name response passed the check; it then checks each sound of the
        /// selected preset on its own.
        /// </summary>
        private void CheckSoundPreset(string eventId, string newValue, ManikinCapabilitiesModel.GetDependencyValueDelegate getDependency, List<SoundPreset> soundPresets)
        {
            if (soundPresets != null)
            {
                // Maps each legacy sound area to its auscultation response id; it is rebuilt on
                // each call.
                Dictionary<Legacy.SoundAreaEnum, AllResponsesEnum> map = new Dictionary<Legacy.SoundAreaEnum, AllResponsesEnum>
                {
                    { Legacy.SoundAreaEnum.Lungs, AllResponsesEnum.ZalrevelResponseAuscultationLungs },
                    { Legacy.SoundAreaEnum.Heart, AllResponsesEnum.ZalrevelResponseAuscultationHeart },
                    { Legacy.SoundAreaEnum.Bowels, AllResponsesEnum.ZalrevelResponseAuscultationBowels },
                    { Legacy.SoundAreaEnum.Esophageal, AllResponsesEnum.ZalrevelResponseAuscultationEsophageal },
                    { Legacy.SoundAreaEnum.LungsLeft, AllResponsesEnum.ZalrevelResponseAuscultationLungsLeft },
                    { Legacy.SoundAreaEnum.LungsCenterLeft, AllResponsesEnum.ZalrevelResponseAuscultationLungsCenterLeft },
                    { Legacy.SoundAreaEnum.LungsCenterRight, AllResponsesEnum.ZalrevelResponseAuscultationLungsCenterRight },
                    { Legacy.SoundAreaEnum.LungsRight, AllResponsesEnum.ZalrevelResponseAuscultationLungsRight },
                    { Legacy.SoundAreaEnum.LungsLowerLeft, AllResponsesEnum.ZalrevelResponseAuscultationLungsLowerLeft },
                    { Legacy.SoundAreaEnum.LungsLowerCenterLeft, AllResponsesEnum.ZalrevelResponseAuscultationLungsLowerCenterLeft },
                    { Legacy.SoundAreaEnum.LungsLowerCenterRight, AllResponsesEnum.ZalrevelResponseAuscultationLungsLowerCenterRight },
                    { Legacy.SoundAreaEnum.LungsLowerRight, AllResponsesEnum.ZalrevelResponseAuscultationLungsLowerRight },
                    { Legacy.SoundAreaEnum.HeartMitral, AllResponsesEnum.ZalrevelResponseAuscultationHeartMitral },
                    { Legacy.SoundAreaEnum.HeartApex, AllResponsesEnum.ZalrevelResponseAuscultationHeartApex },
                    { Legacy.SoundAreaEnum.HeartTricuspid, AllResponsesEnum.ZalrevelResponseAuscultationHeartTricuspid },
                    { Legacy.SoundAreaEnum.HeartAortic, AllResponsesEnum.ZalrevelResponseAuscultationHeartAortic },
                    { Legacy.SoundAreaEnum.HeartPulmonary, AllResponsesEnum.ZalrevelResponseAuscultationHeartPulmonary },
                    { Legacy.SoundAreaEnum.BowelsLeft, AllResponsesEnum.ZalrevelResponseAuscultationBowelsLeft },
                    { Legacy.SoundAreaEnum.BowelsRight, AllResponsesEnum.ZalrevelResponseAuscultationBowelsRight }
                };

                // Maps a preset part to the response that selects a preset of that part, so a
                // preset is matched against the event id being checked.
                Dictionary<Legacy.SoundPresetEnum, AllResponsesEnum> possibleUiLock = new Dictionary<Legacy.SoundPresetEnum, AllResponsesEnum>
                {
                    { Legacy.SoundPresetEnum.BloodPressureSounds, AllResponsesEnum.ZalrevelResponseBloodPressureSoundsPresetName },
                    { Legacy.SoundPresetEnum.HeartSoundsType, AllResponsesEnum.ZalrevelResponseHeartSoundPresetName },
                    { Legacy.SoundPresetEnum.LungSoundsType, AllResponsesEnum.ZalrevelResponseLungSoundPresetName },
                    { Legacy.SoundPresetEnum.RhythmSoundsType, AllResponsesEnum.ZalrevelResponseRhythmSoundPresetName }
                };

                // Preset sound messages are grouped under a sound presets context nested inside
                // the current frame or handler context.
                evaluation.BeginContext(Application.ManikinConverter_SoundPresets);
                foreach (SoundPreset soundPreset in soundPresets)
                {
                    // A preset matches when its part's selector response equals eventId and its
                    // name equals the value being set.
                    if (Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(possibleUiLock[soundPreset.Part]) == eventId && soundPreset.Name == newValue)
                    {
                        foreach (Sound sound in soundPreset.Sounds)
                        {
                            try
                            {
                                // An area missing from the map throws KeyNotFoundException, which
                                // the empty catch below turns into a skipped sound.
                                AllResponsesEnum response = map[sound.Area];

                                if (!SimDesignerManikinCapabilitiesModel.Instance.HasFeature(response, newPlatform, newManikinName))
                                {
                                    continue;
                                }

                                // Each sound goes back through CheckAllResponsesEnum with the
                                // caller's dependency resolver and is checked as an absolute set.
                                CheckAllResponsesEnum(
                                    Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(response),
                                    SetTypeEnum.SET_ABSOLUTE,
                                    sound.ValueEnum.ToString(),
                                    getDependency,
                                    soundPresets);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Only the first matching preset is checked.
                        break;
                    }
                }
                evaluation.EndContext();
            }
        }

        /// <summary>
        /// Maps the capability model's status for one response id and value to a report message,
        /// the optional counter or the expression flags.
        /// </summary>
        private void CheckAllResponsesEnum(string eventId, SetTypeEnum setType, string newValue, ManikinCapabilitiesModel.GetDependencyValueDelegate getDependency, List<SoundPreset> soundPresets)
        {
            // Only Zalrevel response ids are checked; anything else yields no message.
            if (!eventId.StartsWith("Zalrevel.Response"))
            {
                return;
            }

            AllResponsesEnum allResp;
            // Removing the dots turns a dotted id into an enum member name, e.g.
            // "Zalrevel.Response.VitalSigns" becomes "ZalrevelResponseVitalSigns".
            if (!Enum.TryParse(eventId.Replace(".", ""), out allResp))
            {
                evaluation.AddMessage(string.Format(Application.ManikinConverter_Response_1_IsUnknown, eventId));
            }

            // The translated response name is used in every message below instead of the raw id.
            string resp = Localization.TranslateResponse(allResp);
            // getDependency lets the model read other responses' values when a value's validity
            // depends on them.
            CompatibilityStatusEnum cs = SimDesignerManikinCapabilitiesModel.Instance.IsCompatible(allResp, newPlatform, newManikinName, setType, newValue, getDependency);

            // Special Case, SoundPresets need specifik checking

            if (cs == CompatibilityStatusEnum.Compatible)
            {
                // Auscultation preset name ids get a second pass that checks the sounds inside the
                // selected preset.
                if (eventId.StartsWith("Zalrevel.Response.Auscultation") && eventId.EndsWith(".PresetName"))
                {
                    CheckSoundPreset(eventId, newValue, getDependency, soundPresets);
                }
                return;
            }

            if (cs == CompatibilityStatusEnum.CompatibleOptionalFeature)
            {
                evaluation.AddMessage(string.Format(Application.ManikinConverter_Feature_1_IsOptional, resp));
                // Optional findings are both reported and counted, so a scenario with only these
                // still passes.
                NrOptionalStuff++;
                return;
            }
            if (cs == CompatibilityStatusEnum.CompatibleOptionalValue)
            {
                evaluation.AddMessage(string.Format(Application.ManikinConverter_Value_1_Feature_2_IsOptional, newValue, resp));
                NrOptionalStuff++;
                return;
            }

            // Incompatible findings are reported but not counted, so any one of them makes the
            // public IsCompatibleWith return false.
            if (cs == CompatibilityStatusEnum.IncompatibleFeatureNotSupported)
            {
                evaluation.AddMessage(string.Format(Application.ManikinConverter_Feature_1_IsNotSupported, resp));
                return;
            }
            if (cs == CompatibilityStatusEnum.IncompatibleValueNotSupported)
            {
                evaluation.AddMessage(string.Format(Application.ManikinConverter_Value_1_IsNotAllowedForFeature_2, newValue, resp));
                return;
            }
            if (cs == CompatibilityStatusEnum.IncompatibleValueOutOfRange)
            {
                evaluation.AddMessage(string.Format(Application.ManikinConverter_Value_1_IsOutOfRangeForFeature_2, newValue, resp));
                return;
            }
            // Expressions add no message; only the static flag records them.
            if (cs == CompatibilityStatusEnum.CompatibleContainsExpression)
            {
                ContainsExpressionsInResponseValues = true;
                return;
            }
            if (cs == CompatibilityStatusEnum.CompatibleContainsVer5Expression)
            {
                ContainsExpressionsInResponseValues = true;
                ContainsVer5ExpressionsInResponseValues = true;
                return;
            }
        }
    }

    /// <summary>
    /// Class that provides a simple way to generate a report about a convert operation
    /// </summary>
    public class ManikinConverterEvaluation
    {
        /// <summary>
        /// Node of the report tree: a context holds children, and a plain message is a leaf.
        /// </summary>
        private class Message
        {
            public bool IsContext { get; private set; }
            public string Text { get; private set; }
            public List<Message> Children { get; private set; }
            /// <summary>
            /// Used by EndContext to decide whether a closing context should be dropped.
            /// </summary>
            public bool HasChildren { get { return Children.Count > 0; } }
            /// <summary>
            /// Lets EndContext move back up one level; it is null only for the root.
            /// </summary>
            public Message Parent { get; private set; }

            public Message(string text, bool isContext, Message parent)
            {
                Parent = parent;
                IsContext = isContext;
                Text = text;
                Children = new List<Message>();
            }
        }

        /// <summary>
        /// Indicates if any messages were generated when the evaluation was performed
        /// </summary>
        public bool HasMessages { get { return hasMessage; } }

        /// <summary>
        /// Root context; it stays at the top of every report and is never closed.
        /// </summary>
        private Message root;
        /// <summary>
        /// Context that BeginContext nests under and AddMessage appends to.
        /// </summary>
        private Message current;
        /// <summary>
        /// Set by AddMessage and cleared only by Reset.
        /// </summary>
        private bool hasMessage;

        /// <summary>
        /// Instaniates a new report class
        /// </summary>
        public ManikinConverterEvaluation()
        {
            Reset();
        }

        /// <summary>
        /// Clears report, used prior to running a new evaluation
        /// </summary>
        public void Reset()
        {
            hasMessage = false;
            // The root is a context labeled with the scenario resource string.
            root = new Message(Application.ManikinConverter_Scenario, true, null);
            current = root;
        }

        /// <summary>
        /// Start a new context, in a tree-hierarchy, this context will be populated with possible new contexts and messages
        /// </summary>
        /// <param name="context"></param>
        public void BeginContext(string context)
        {
            // The new context is linked to its parent and becomes current, so later calls nest
            // inside it until EndContext.
            Message newContext = new Message(context, true, current);
            current.Children.Add(newContext);
            current = newContext;
        }

        /// <summary>
        /// Start a new context, in a tree-hierarchy, this context will be populated with possible new contexts and messages
        /// </summary>
        /// <param name="type"></param>
        /// <param name="displayName"></param>
        public void BeginContext(string type, string displayName)
        {
            // Label format is "type : name".
            BeginContext($"{type} : {displayName}");
        }

        /// <summary>
        /// Start a new context, in a tree-hierarchy, this context will be populated with possible new contexts and messages
        /// </summary>
        /// <param name="type"></param>
        /// <param name="displayName"></param>
        public void BeginContext(string type, TranslatableStringType displayName)
        {
            // A null display name is shown as the unnamed resource string.
            BeginContext(type, displayName != null ? displayName.PrimitiveValue : Application.ManikinConverter_Unnamed);
        }

        /// <summary>
        /// Ends the last open context
        /// </summary>
        public void EndContext()
        {
            // Extra EndContext calls at the root do nothing, so the root can never be closed or
            // removed.
            if (current == root)
            {
                return;
            }
            // An empty context is removed from its parent on close, so the report only shows
            // branches that lead to a message.
            if (!current.HasChildren)
            {
                Message parent = current.Parent;
                parent.Children.Remove(current);
                current = parent;
            }
            else
            {
                current = current.Parent;
            }
        }

        /// <summary>
        /// Adds a message to the current context in the evaluation
        /// </summary>
        /// <param name="message"></param>
        public void AddMessage(string message)
        {
            // hasMessage stays true even if the context holding the message is closed later,
            // because non-empty contexts are never removed.
            hasMessage = true;
            current.Children.Add(new Message(message, false, current));
        }

        /// <summary>
        /// Contexts print with a trailing colon and their children six spaces deeper; e.g. a
        /// message two contexts below the root gets twelve spaces.
        /// </summary>
        private void RecurseGetMessage(Message current, List<string> result, string indent)
        {
            if (current.IsContext)
            {
                result.Add(indent + $"{current.Text}:");
                foreach (Message c in current.Children)
                {
                    RecurseGetMessage(c, result, "      " + indent);
                }
            }
            else
            {
                result.Add(indent + $"{current.Text}");
            }
        }

        /// <summary>
        /// Gets all messages in a single string, separated by newline characters
        /// </summary>
        /// <returns></returns>
        public string GetMessages()
        {
            List<string> result = new List<string>();
            RecurseGetMessage(root, result, "");
            // Lines are joined with "\n" only, and the root line is always the first.
            return String.Join("\n", result.ToArray());
        }

        /// <summary>
        /// Counts leaf messages in the subtree; contexts add nothing themselves, so a tree with
        /// only empty contexts returns 0.
        /// </summary>
        private int RecurseGetNrMessages(Message current)
        {
            int nr = 0;
            foreach (Message c in current.Children)
            {
                nr += RecurseGetNrMessages(c);
            }
            if (!current.IsContext)
            {
                nr++;
            }
            return nr;
        }

        /// <summary>
        /// Returns the number of messages (excluding contexts)
        /// </summary>
        public int GetNrMessages()
        {
            // Used by IsCompatibleWith to compare the total message count with NrOptionalStuff.
            return RecurseGetNrMessages(root);
        }
    }
}
