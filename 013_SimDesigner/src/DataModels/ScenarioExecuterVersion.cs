/*
 * Works out the lowest scenario executer version that can run a scenario, by checking the
 * scenario's XML and a few object-model collections for features, each tagged with the version
 * that needs it. The scenario is serialized once, flattened by removing line breaks and tabs, and
 * loaded into an XDocument; most checks are XPath queries on that tree, and a few are plain
 * substring searches on the raw XML text. Each check that matches adds a (version, localized
 * description) pair to a list the caller gets back. The result is the largest version in that
 * list, 1 if the list is empty, or 0 if any check flagged the scenario with version 0. A second
 * method only writes a version onto a ScenarioInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using SimDesigner.ViewModels;
using XmlNameTable = System.Xml.NameTable;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// Stateless static helpers. The version check reads shared application state through
    /// Globals.Shell, so it expects a scenario to be loaded in the shell.
    /// </summary>
    public class ScenarioExecuterVersion
    {
        /// <summary>
        /// Returns the required executer version. usedFeatures gets one entry per detected feature,
        /// and some checks can add more than one entry. UsingDeprecatedFeatures is true only when
        /// neck or femoral pulse responses are found. Every entry is added before the final loop
        /// runs, so the list is complete even when the method returns 0.
        /// </summary>
        public static uint GetMinimumExecutorVersion(Scenario scenario, out List<KeyValuePair<uint, string>> usedFeatures, out bool UsingDeprecatedFeatures)
        {
            ScenarioFile scenarioFile = scenario.ScenarioFile;
            // Out parameter assigned up front because only the neck and femoral pulse checks
            // further down set it to true.
            UsingDeprecatedFeatures = false;

            // Prepare.
            usedFeatures = new List<KeyValuePair<uint, string>>();
            string manikinName;
            // Called for the side effect its comment describes, before the ManikinConverter flags
            // are read just below.
            Globals.Shell.ManikinManager.CheckCompatibility(PlatformNameEnum.ADULT, ManikinNameEnum.SL_03X, out manikinName); // This call also updates some values, such as ManikinManager.PatchesAndPulses.ExpressionCapable.
            if (ManikinConverter.ContainsExpressionsInResponseValues)
            {
                // The version 5 case takes precedence, so at most one of the two expression
                // entries (5 or 4) is added.
                if (ManikinConverter.ContainsVer5ExpressionsInResponseValues)
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(5, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ValuesAsVer5Expressions)));
                }
                else
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(4, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ValuesAsExpressions)));
                }
            }
            string scenarioAsXml = scenarioFile.ToXml();
            // Removes CR, LF and tab characters before parsing, so whitespace used for formatting
            // does not end up as text nodes. Later substring checks use the unstripped
            // scenarioAsXml, not this text.
            string textForXElement = scenarioAsXml.Replace("\r", "").Replace("\n", "").Replace("\t","");
            XDocument xDocument;
            using (var xmlReader = XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(textForXElement)), new XmlReaderSettings()))
            {
                // SetLineInfo keeps line and position data on the loaded nodes.
                xDocument = XDocument.Load(xmlReader, LoadOptions.SetLineInfo);
            }
            // XPath queries start from the document's last top-level node. Because every query
            // below begins with "//", each one searches the whole document.
            XNode rootNode = xDocument.LastNode;
            // Unprefixed element names in these XPath queries match only elements with no
            // namespace. The "AA" prefix is used for the namespaced Id attributes and for the
            // ScenarioFile root element.
            var namespaceManager = new XmlNamespaceManager(new XmlNameTable());
            namespaceManager.AddNamespace("AA", "http://www.zalrevel.com/Scenario");

            // A condition anywhere under Conditions that uses the after-time TrueWhen mode needs
            // version 2.
            if (rootNode.XPathSelectElements("//Conditions//*[@TrueWhen='WHEN_TRUE_AFTER_TIME']").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(2, Resources.Application.ScenarioExecuterVersion_OccursAfterCondition));
            }
            // Check if any condition is empty, this because it might occur in the Condition editor.
            foreach (XElement element in rootNode.XPathSelectElements("//Conditions//*[@IdToTest='']"))
            {
                // Any condition with an empty IdToTest other than ExpressionCondition adds a
                // version 0 entry. Version 0 makes the method return 0 at the end, whatever other
                // features are found. The break keeps this to one entry.
                if (element.Name.LocalName != "ExpressionCondition") // It is not possible to detect empty expressions here.
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(0, Resources.Application.ScenarioExecuterVersion_EmptyCondition));
                    break;
                }
            }

            // Attribute values are compared as exact text, so only the literal 'true' matches.
            if (rootNode.XPathSelectElements("//DrugEvent[@AllowReportWithoutValue='true']").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(4, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_DrugWithAllowReportWithoutValue)));
            }

            if (rootNode.XPathSelectElements("//TimeoutCondition").Any())
            {
                // Stays false until a timeout condition matches. The break below leaves the loop
                // on the first match, so the flag is never reset within the loop.
                bool timerIncludesExpression = false;

                // User-defined variable definitions are parsed into typed objects so that timer
                // ids can be checked against variable names and types.
                List<VariableDefinitionType> variableDefinitionList = new List<VariableDefinitionType>();
                foreach (XElement startValue in rootNode.XPathSelectElements("//UserDefinedVariables/VariableDefinition"))
                {
                    try
                    {
                        VariableDefinitionType variableDefinition = new VariableDefinitionType();
                        // The XElement is converted into an XmlElement through a reader because
                        // FromXmlElement takes the System.Xml DOM type. Any exception while
                        // building a definition is swallowed, so that definition is left out of
                        // the list.
                        var element = new XmlDocument().ReadNode(startValue.CreateReader()) as XmlElement;
                        variableDefinition.FromXmlElement(element);
                        variableDefinitionList.Add(variableDefinition);
                    }
                    catch { }
                }

                foreach (XElement element in rootNode.XPathSelectElements("//TimeoutCondition"))
                {
                    XAttribute timerId_attribute = element.Attribute("TimerId");
                    if (timerId_attribute != null)
                    {
                        string timerIdValue = timerId_attribute.Value;
                        XAttribute operatorValue_attribute = element.Attribute("TestOperator");
                        if (operatorValue_attribute != null)
                        {
                            // Parsed case-insensitively. An operator text that is not in the enum
                            // makes Enum.Parse throw, and nothing here catches it.
                            TimeoutOperatorEnum operatorValue = (TimeoutOperatorEnum)Enum.Parse(typeof(TimeoutOperatorEnum), operatorValue_attribute.Value, true);
                            if (operatorValue == TimeoutOperatorEnum.TIME_EXPIRED)
                            {
                                // With an empty TimerId, the timeout counts only when
                                // TypeOfTimeout is one of the four listed kinds (simulation
                                // seconds or trend prediction).
                                if (String.IsNullOrEmpty(timerIdValue))
                                {
                                    XAttribute type_attribute = element.Attribute("TypeOfTimeout");
                                    if (type_attribute != null)
                                    {
                                        timerIncludesExpression = TimeoutEnum.TimerSimulationSeconds == (TimeoutEnum)Enum.Parse(typeof(TimeoutEnum), type_attribute.Value, true) ||
                                                                  TimeoutEnum.TrendPredictionFixedTime == (TimeoutEnum)Enum.Parse(typeof(TimeoutEnum), type_attribute.Value, true) ||
                                                                  TimeoutEnum.TrendPredictionInterpolation == (TimeoutEnum)Enum.Parse(typeof(TimeoutEnum), type_attribute.Value, true) ||
                                                                  TimeoutEnum.TrendPredictionSeconds == (TimeoutEnum)Enum.Parse(typeof(TimeoutEnum), type_attribute.Value, true);
                                    }
                                }
                                else
                                {
                                    // With a non-empty TimerId, the timeout counts when a
                                    // Number-typed variable has exactly that name. For example,
                                    // TimerId="myTimer" matches only a variable named "myTimer"
                                    // with Type Number.
                                    timerIncludesExpression = variableDefinitionList.Where(x => x.Name != null && x.Name.PrimitiveValue == timerIdValue && x.Type == VariableTypeEnum.Number).Select(x => x).Any();   // Ingen namespace hämtas alltså i variabelnamnet!!!
                                }
                            }
                            else if (operatorValue == TimeoutOperatorEnum.TIME_EXPIRED_BY_SECONDS)
                            {
                                // For TIME_EXPIRED_BY_SECONDS the variable must be of type Seconds
                                // instead. Any other operator leaves the flag as it was.
                                timerIncludesExpression = variableDefinitionList.Where(x => x.Name != null && x.Name.PrimitiveValue == timerIdValue && x.Type == VariableTypeEnum.Seconds).Select(x => x).Any();   // Ingen namespace hämtas alltså i variabelnamnet!!!
                            }
                            if (timerIncludesExpression)
                            {
                                // One entry with version 2 is enough, so the loop stops at the
                                // first timeout that qualifies.
                                usedFeatures.Add(new KeyValuePair<uint, string>(2, Resources.Application.ScenarioExecuterVersion_TimerTimeComparison));
                                break;
                            }
                        }
                    }
                }
            }

            // Comparing against an event reference with any operator other than EQUAL or NOT_EQUAL
            // needs version 4. Both attributes must be present. There is no break, so each such
            // condition adds its own entry, which does not change the maximum.
            if (rootNode.XPathSelectElements("//EventValueCondition").Any())
            {
                foreach (XElement element in rootNode.XPathSelectElements("//EventValueCondition"))
                {
                    XAttribute stringValue_attribute = element.Attribute("StringValue");
                    XAttribute operatorValue_attribute = element.Attribute("TestOperator");
                    if (stringValue_attribute != null && operatorValue_attribute != null)
                    {
                        string stringValueValue = stringValue_attribute.Value;
                        string operatorValueValue = operatorValue_attribute.Value;
                        // Event references are detected by the leading text of StringValue only.
                        if (stringValueValue.StartsWith("{Zalrevel.Event") || stringValueValue.StartsWith("{Custom.Event"))
                        {
                            if (operatorValueValue != "EQUAL" && operatorValueValue != "NOT_EQUAL")
                            {
                                usedFeatures.Add(new KeyValuePair<uint, string>(4, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompareToEventValue)));
                            }
                        }
                    }
                }
            }

            if (rootNode.XPathSelectElements("//ScenarioControlResponse").Any())
            {
                // Only the first matching branch of this chain adds an entry. For example, a
                // scenario with both START and FAST_FORWARD responses gets only the version 7
                // entry, and the fast-forward one is not listed.
                if (rootNode.XPathSelectElements("//ScenarioControlResponse[@NewState='START']").Any())
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(7, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ScenarioControlStart)));
                }
                else if (rootNode.XPathSelectElements("//ScenarioControlResponse[@NewState='FAST_FORWARD']").Any())
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(3, Resources.Application.ScenarioExecuterVersion_FastForward));
                }
                else if (rootNode.XPathSelectElements("//ScenarioControlResponse[@DirectlyToDebriefAtEnd]").Any())
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(8, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_EndScenarioAndDebrief)));
                }
                else
                {
                    // ScenarioControlResponse has exsited since first version.
                    usedFeatures.Add(new KeyValuePair<uint, string>(2, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ScenarioControl)));
                }
            }

            // The XPath comparison turns the attribute into a number. Elements without
            // Volume_Percent do not match, so only volumes explicitly below 100 count.
            if (rootNode.XPathSelectElements("//VocalSoundResponse[@Volume_Percent<100]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(2, Resources.Application.ScenarioExecuterVersion_VocalSoundVolume));
            }

            // Deprecated things
            if (rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.Pulses.Central']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(3, Resources.Application.ScenarioExecuterVersion_CentralPulse));
            }
            if (rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.Pulses.EnablePulseRules']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(3, Resources.Application.ScenarioExecuterVersion_EnablePulseRules));
            }

            if (rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.Pulses.Neck']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(1, Resources.Application.ScenarioExecuterVersion_NeckPulse));
                // Only the neck and femoral pulse checks mark the scenario as using deprecated
                // features. The central pulse and pulse-rule checks above add entries without
                // setting the flag.
                UsingDeprecatedFeatures = true;
            }
            if (rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.Pulses.Femoral']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(1, Resources.Application.ScenarioExecuterVersion_FemoralPulse));
                UsingDeprecatedFeatures = true;
            }

            // Deprecated expressions
            if (rootNode.XPathSelectElements("//*[contains(@IdToTest, 'Zalrevel.Response.QCPR')]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(8, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingQCPR)));
            }
            // Each of these checks looks at both uses of a response: as a condition target
            // (IdToTest) and as a set value (SingleValueResponse Id).
            if (rootNode.XPathSelectElements("//*[@IdToTest='Zalrevel.Response.Liver.IsEnlarged']").Any() || rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.Liver.IsEnlarged']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingLiverIsEnlarged)));
            }
            if (rootNode.XPathSelectElements("//*[@IdToTest='Zalrevel.Response.CapillaryRefillTime.Sternum_Seconds']").Any() || rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.CapillaryRefillTime.Sternum_Seconds']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingCapillaryRefillTimeSternum)));
            }
            if (rootNode.XPathSelectElements("//*[@IdToTest='Zalrevel.Response.CapillaryRefillTime.LeftHand_Seconds']").Any() || rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.CapillaryRefillTime.LeftHand_Seconds']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingCapillaryRefillTimeLeftHand)));
            }
            // Plain substring searches over the whole unstripped XML text. Each token counts
            // wherever it appears, in any element, attribute or text value.
            if (scenarioAsXml.Contains("Zalrevel.Response.Simulation."))
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingSimulatedCompressions)));
            }
            if (scenarioAsXml.Contains("SINUS_60_YEARS"))
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingSinus60)));
            }
            if (scenarioAsXml.Contains("VT2"))
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(10, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingVT2)));
            }
            if (scenarioAsXml.Contains("RIGHT_OPEN_LEFT_HALF_OPEN") || scenarioAsXml.Contains("RIGHT_HALF_OPEN_LEFT_OPEN"))
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(10, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingOneEyeHalfOpen)));
            }
            if (rootNode.XPathSelectElements("//*[contains(@IdToTest, 'Zalrevel.Response.BloodPressure.MeanArterial_mmHg')]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(10, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingMAP)));
            }
            if (rootNode.XPathSelectElements("//*[@IdToTest='Zalrevel.Response.Airway.StomachDistention.Enabled']").Any() || rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.Airway.StomachDistention.Enabled']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(11, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingStomachDistentionEnabled)));
            }
            if (rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.Airway.StomachDistention.ReleaseAir']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(11, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingStomachDistentionReleaseAir)));
            }
            if (rootNode.XPathSelectElements("//SingleValueResponse[@AA:Id='Zalrevel.Response.Secretions.SweatAmount']", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(15, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsingSweatAmount)));
            }

            // Either queue-related attribute on any vocal sound response is enough for the version
            // 6 entry.
            if (rootNode.XPathSelectElements("//VocalSoundResponse[@Queue]").Any() || rootNode.XPathSelectElements("//VocalSoundResponse[@ClearQueue]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(6, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_QueueAttribute)));
            }

            // Any one of the four newer MediaResponse attributes sets the flag, and the flag
            // yields a single version 5 entry however many are present.
            bool mediaIncludesExpression = false;
            if (rootNode.XPathSelectElements("//MediaResponse[@WaitForOngoing]").Any())
            {
                mediaIncludesExpression = true;
            }
            if (rootNode.XPathSelectElements("//MediaResponse[@MediaSize]").Any())
            {
                mediaIncludesExpression = true;
            }
            if (rootNode.XPathSelectElements("//MediaResponse[@AutoCloseAfter_Seconds]").Any())
            {
                mediaIncludesExpression = true;
            }
            if (rootNode.XPathSelectElements("//MediaResponse[@ManualCloseAfter_Seconds]").Any())
            {
                mediaIncludesExpression = true;
            }
            if (mediaIncludesExpression)
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(5, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_NewAttributesMediaResponse)));
            }

            if (rootNode.XPathSelectElements("//Explanation").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(5, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ExplanationAttribute)));
            }

            if (rootNode.XPathSelectElements("//SignificantChangeForLogging").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(5, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_SignificantChangeAttribute)));
            }
            if (rootNode.XPathSelectElements("//AA:ScenarioFile[@UseVocalSoundLogic]", namespaceManager).Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(5, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_VocalSoundLogicAttribute)));
            }

            foreach (XElement element in rootNode.XPathSelectElements("//Checkable"))
            {
                // Compared as exact element text, so only 'true' counts. The break keeps this to
                // one entry.
                if (element.Value == "true")
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(6, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CheckableEvent)));
                    break;
                }
            }

            if (rootNode.XPathSelectElements("//Responses[@SetAllOtherParamsToDefault]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(6, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_SetAllOtherParamsToDefaultAttribute)));
            }

            if (rootNode.XPathSelectElements("//ColorIndex").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(6, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ColorIndexEvent)));
            }
            // Color indices on events, categories and phases need version 6, but on instructor
            // feedback messages they need version 8.
            if (rootNode.XPathSelectElements("//Category[@ColorIndex]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(6, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ColorIndexCategory)));
            }
            if (rootNode.XPathSelectElements("//EventView[@ColorIndex]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(6, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ColorIndexPhase)));
            }
            if (rootNode.XPathSelectElements("//InstructorFeedbackResponse[@ColorIndex]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(8, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ColorIndexMessage)));
            }
            // ReporterRoleIds exsited since first version but has not been used and since it must be empty string, it has not been patched. But checking having roles make sense.
            if (rootNode.XPathSelectElements("//ReporterRoleIds").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(8, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ReporterRoles)));
            }

            if (rootNode.XPathSelectElements("//IntEvent[@ShowAsSimple]").Any() || rootNode.XPathSelectElements("//DoubleEvent[@ShowAsSimple]").Any() || rootNode.XPathSelectElements("//StringEvent[@ShowAsSimple]").Any() || rootNode.XPathSelectElements("//EnumEvent[@ShowAsSimple]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(8, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_ShowAsSimpleAttribute)));
            }
            if (rootNode.XPathSelectElements("//IntEvent[@MediaFileName]").Any() || rootNode.XPathSelectElements("//DoubleEvent[@MediaFileName]").Any() || rootNode.XPathSelectElements("//StringEvent[@MediaFileName]").Any() || rootNode.XPathSelectElements("//EnumEvent[@MediaFileName]").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_EventWithMedia)));
            }
            
            // Each of the two InputDialog attributes is kept in a local because the generic
            // InputDialogs check below depends on both.
            bool mediaUsed = rootNode.XPathSelectElements("//InputDialog[@MediaFileName]").Any();
            if (mediaUsed)
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_InputDialogMedia)));
            }
            bool pauseUsed = rootNode.XPathSelectElements("//InputDialog[@PauseWhileShown]").Any();
            if (pauseUsed)
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_InputDialogPause)));
            }
            // The plain version 8 entry is added only when neither version 9 dialog feature was
            // found. Those would already raise the maximum above 8.
            if (!mediaUsed && !pauseUsed && rootNode.XPathSelectElements("//InputDialogs").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(8, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_InputDialogElement)));
            }

            bool udvTransition = false;
            // Only SingleValueResponse elements under UserDefinedVariableResponses are checked. A
            // SetDuration_Seconds given as any text other than "0" counts as a transition.
            foreach (XElement UDV_element in rootNode.XPathSelectElements("//UserDefinedVariableResponses"))
            {
                foreach (XElement SingleValue_element in UDV_element.XPathSelectElements(".//SingleValueResponse"))
                {
                    XAttribute SetDuration_Seconds_attribute = SingleValue_element.Attribute("SetDuration_Seconds");
                    if (SetDuration_Seconds_attribute != null && SetDuration_Seconds_attribute.Value != "0")
                    {
                        usedFeatures.Add(new KeyValuePair<uint, string>(9, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UDVWithTransition)));
                        udvTransition = true;
                        break;
                    }
                }
                // The flag carries the inner break out of the outer loop as well, so at most one
                // entry is added.
                if (udvTransition)
                {
                    break;
                }
            }

            // Custom resources are read from the shell's current scenario. The count adds up the
            // sizes of all non-null lists, and only a total above zero matters.
            var CustomResources = Globals.Shell.GetScenario().CustomResources;
            int custom_resource_count = 0;
            if (CustomResources != null)
            {
                foreach (KeyValuePair<string, System.Collections.ObjectModel.ObservableCollection<string>> entry in CustomResources)
                {
                    if (entry.Value != null && entry.Value.Count > 0)
                    {
                        custom_resource_count += entry.Value.Count;
                    }
                }
            }
            if (custom_resource_count > 0)
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(13, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CustomResource)));
            }
            // An advanced layout response (14) takes precedence, so the simple GUI layout entry
            // (6) is added only when no GUILayoutResponses element exists.
            if(rootNode.XPathSelectElements("//GUILayoutResponses").Any()) // advanced
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(14, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_TELRAVIOAdvancedGUILayout))); 
            }
            else if (Globals.Shell.GetScenario().GUILayouts.Count > 0) // simple
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(6, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_LLEAPGUILayout)));
            }

            // Icons
            foreach (XElement element in rootNode.XPathSelectElements("//Category[@IconId]").ToArray())
            {
                if (IconBrowserDialogViewModel.IsResourceCustom(element.Attribute("IconId").Value, "SimDesigner.Resources.Images.CategoryIcons."))
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(3, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CustomCategoryIcon)));
                }
            }

            // Any monitor parameter entry at all counts as a version 12 feature.
            if (scenario.MonitorParameters.MonitorParameterCol.Count > 0)
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(12, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsesUdvsOnPM)));
            }
            if (rootNode.XPathSelectElements("//EventResponse").Any())
            {
                usedFeatures.Add(new KeyValuePair<uint, string>(12, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsesRegisterEvent)));
            }

            // CTG History Length
            var scenarioInfo = scenario.ScenarioInfo;
            // The CTG history length entry is added only when a configuration response with that
            // specific id is present.
            if (scenarioInfo.Configurations != null) // Kontrollerar att den existerar, detta för att även se till att den har värde från manikinen. 
            {
                if (scenarioInfo.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.A6004_TELRAVIO_FHRMonitor_CTGHistoryLength_s) != null) // Om den finns !!!
                {
                    usedFeatures.Add(new KeyValuePair<uint, string>(14, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_UsesCTGHistoryLength)));
                }
            }

            // Starts at 1, so a scenario with no detected features needs version 1. For example,
            // entries with keys 2, 5 and 9 give 9.
            uint maxVersion = 1;
            foreach (KeyValuePair<uint, string> feature in usedFeatures)
            {
                if (feature.Key == 0)
                { 
                    // A version 0 entry stops the loop and returns 0 at once, overriding any
                    // higher version found earlier or later in the list.
                    return 0; // Unlimited
                }
                if (feature.Key > maxVersion)
                {
                    maxVersion = feature.Key;
                }
            }
            return maxVersion;
        }

        /// <summary>
        /// Writes the given version onto the scenario info as is, with no range check, so 0 is
        /// stored unchanged.
        /// </summary>
        public static void SetScenarioExecuterVersion(ScenarioInfo scenarioInfo, uint version)
        {
            scenarioInfo.MinimumExecuterVersion = version;
        }
    }
}
