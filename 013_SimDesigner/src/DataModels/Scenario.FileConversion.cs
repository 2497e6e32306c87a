/*
 * Rewrites old response IDs and condition links in a loaded scenario file in place, then returns
 * the same object. convertScenarioFile walks the execution elements through Iterate. It applies
 * the same three steps to each single-value response block it finds: the block on an element's
 * entry response, the one on its exit response, and the one on each flattened condition's
 * response. The steps are ConvertRetraction on the block, the ID remap on each response, and
 * ConvertStomachDistention, where any true result appends one gas-percentage-volume response. For
 * handler elements in files below version 2, their conditions also get their next-element storage
 * ID reset to 0.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using Zalrevel.ScenarioFileLib;
using Telravio.XMLDoc;
using Caliburn.Micro;
using Telravio.Common.Logger;
using UnifiedTools_CS;
using SimDesigner.UI.ModelLearnStepWindow;
using static SimDesigner.ConstantScenarioData;
using SimDesigner.Preferences;

using System.ComponentModel.DataAnnotations;

using System.Diagnostics;
using static Zalrevel.ScenarioFileLib.Enumerations;
using DrugFile;
using System.Diagnostics.CodeAnalysis;
using SimDesigner.UI;
using System.Windows;

namespace SimDesigner.DataModels
{
    public partial class Scenario
    {
        private ScenarioFile convertScenarioFile(ScenarioFile scenarioFile)
        {
            // The remap lives in one delegate so the entry, exit and condition branches share a
            // single mapping.
            Action<SingleValueResponseType> responseConversion = sv =>
            {
                // Only the three listed enum values rewrite Id; any other result, including the
                // BehaviorChest value passed as the third argument, leaves the response unchanged.
                switch ((SingleValueResponsesEnum)EnumParser.FindEnumValue(typeof(SingleValueResponsesEnum), sv.Id, SingleValueResponsesEnum.BehaviorChest))
                {
                    case SingleValueResponsesEnum.AdvanceS1_5_ChestComprssion:
                        // Id holds the enum's integer as text, so a chest-compression response
                        // ends up with the numeric string of ChestRightPupilResponsive.
                        sv.Id = ((int)SingleValueResponsesEnum.ChestRightPupilResponsive).ToString();
                        break;
                    // The mapping crosses sides: right pupil dilation becomes the left pulmonary
                    // value, and left becomes right.
                    case SingleValueResponsesEnum.AdvanceS1_5_PathologyRightPupilDilation:
                        sv.Id = ((int)SingleValueResponsesEnum.PathologyPulmonaryLeftDilation).ToString();
                        break;
                    case SingleValueResponsesEnum.AdvanceS1_5_PathologyLeftPupilDilation:
                        sv.Id = ((int)SingleValueResponsesEnum.PathologyPulmonaryRightDilation).ToString();
                        break;
                }
            };


            // The cast throws InvalidCastException if the file is not a
            // Scenario_File_Encapsulation; edits made through this reference land in the passed
            // file.
            ExecutionElementsType elements = ((Scenario_File_Encapsulation)scenarioFile).Root.Data.Elements;
            // isHandler is read only by the version check on conditions further down.
            elements.Iterate((ee, isHandler) =>
            {
                // Each level is null-checked; an element with no single-value block skips this
                // branch entirely.
                if (ee.EntryResponse != null && ee.EntryResponse.Responses != null && ee.EntryResponse.Responses.SingleValueResponses != null)
                {
                    ConvertRetraction(ee.EntryResponse.Responses.SingleValueResponses);


                    // Convert Advance S1_5 Responses (Chest Compression, Pupil Dilation
                    bool addResponseStuff = false;
                    foreach (SingleValueResponseType sv in ee.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol)
                    {
                        responseConversion(sv);
                        // The |= runs ConvertStomachDistention on every response and keeps the
                        // flag true once any returns true, so at most one extra response is added
                        // per collection, e.g. two matches still add one.
                        addResponseStuff |= ConvertStomachDistention(sv);
                    }

                    // Appending after the loop keeps the collection from changing while it is
                    // being enumerated.
                    if (addResponseStuff)
                    {
                        ee.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol.Add(new SingleValueResponseType()
                        {
                            Id = Enumerations.AllResponsesEnumToString(AllResponsesEnum.GasPercentageVolume)
                        });
                    }
                }

                // Exit responses get exactly the same three steps as entry responses.
                if (ee.ExitResponse != null && ee.ExitResponse.Responses != null && ee.ExitResponse.Responses.SingleValueResponses != null)
                {
                    ConvertRetraction(ee.ExitResponse.Responses.SingleValueResponses);

                    // Convert Advance S1_5 Responses (Chest Compression, Pupil Dilation
                    bool addResponseStuff = false;
                    foreach (SingleValueResponseType sv in ee.ExitResponse.Responses.SingleValueResponses.SingleValueResponseCol)
                    {
                        responseConversion(sv);
                        addResponseStuff |= ConvertStomachDistention(sv);
                    }

                    if (addResponseStuff)
                    {
                        ee.ExitResponse.Responses.SingleValueResponses.SingleValueResponseCol.Add(new SingleValueResponseType()
                        {
                            Id = Enumerations.AllResponsesEnumToString(AllResponsesEnum.GasPercentageVolume)
                        });
                    }
                }

                // Convert Conditional Responses
                if (ee.Conditions != null)
                {
                    foreach (AnyConditionType ac in ee.Conditions.ConditionCol)
                    {
                        // Flattening yields an array of the condition and its nested conditions,
                        // so nested ones are converted too.
                        AnyConditionType[] flattenedConditions = ConditionFacade.FlattenCondition(ac); // Flatten to get all Sims conditions.

                        for (int i = 0; i < flattenedConditions.Length; ++i)
                        {
                            var condition = flattenedConditions[i].ConditionType();
                            // Entries whose ConditionType() is null are skipped.
                            if (condition != null)
                            {
                                // The version comes from the instance's scenarioFile field; both a
                                // version below 2 and a handler element are required.
                                if ((this.scenarioFile.Version < 2) && isHandler) // old scenarios
                                {
                                    condition.NextExecutionElementStorageId = 0;
                                }

                                if (condition.Response != null && condition.Response.Responses != null && condition.Response.Responses.SingleValueResponses != null)
                                {
                                    ConvertRetraction(condition.Response.Responses.SingleValueResponses);

                                    // Convert Advance S1_5 Responses (Chest Compression, Pupil Dilation
                                    bool addResponseStuff = false;
                                    foreach (SingleValueResponseType sv in condition.Response.Responses.SingleValueResponses.SingleValueResponseCol)
                                    {
                                        responseConversion(sv);
                                        addResponseStuff |= ConvertStomachDistention(sv);
                                    }

                                    if (addResponseStuff)
                                    {
                                        condition.Response.Responses.SingleValueResponses.SingleValueResponseCol.Add(new SingleValueResponseType()
                                        {
                                            Id = Enumerations.AllResponsesEnumToString(AllResponsesEnum.GasPercentageVolume)
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
                
            });

            // The same instance that came in is returned, now modified.
            return scenarioFile;

        }
    }
}
