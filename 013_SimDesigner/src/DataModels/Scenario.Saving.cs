/*
 * Prepares the scenario model for saving and writes it, with its related files, to a storage root
 * folder. SaveScenario is the entry point. It suspends undo recording, may sort frames by
 * StorageId, rewrites infusion-stop drug IDs to their start form and validates the model. It then
 * writes the scenario XML (an encrypted pair of files for Simstore scenarios, otherwise plain
 * Scenario.xml), the patient and info files, and calls one Save* method per resource group,
 * restoring the infusion-stop IDs in a finally block. The other helpers work on the shared
 * scenarioFile, scenarioInfo and scenarioPatient fields: they turn off IsValid flags on values
 * equal to their defaults, drop empty responses, make handler StorageIds unique, trim event IDs
 * and move lab and radiology media into their own subfolders.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

using Caliburn.Micro;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;

using Telravio.Common.Configs;
using Telravio.Common.Logger;

using Simbox;

using SimDesigner.ViewModels;

using static Zalrevel.ScenarioFileLib.Enumerations;

using CategoryType = Zalrevel.ScenarioFileLib.CategoryType;
using ManikinCapabilities = Zalrevel.ManikinCapabilitiesLib;
using ResponsesType = Zalrevel.ScenarioFileLib.ResponsesType;

#endregion

namespace SimDesigner.DataModels
{
    public partial class Scenario
    {
        /// <summary>
        /// Turns off optional values in one execution element that carry no information, in place,
        /// and drops empty entry or exit responses. Entry is handled before exit, and the two
        /// blocks can pass a Trend between each other. Non-empty responses and conditions are
        /// passed to the recursive helpers below.
        /// </summary>
        private void AdjustHiddenDefaultXMLInEE(ExecutionElementType ee)
        {
            //If default nr shocks to enter state is 0, no shocks need to be added for this handler
            if (ee.IsValidDefaultNrShocksToEnterState && ee.DefaultNrShocksToEnterState == 0)
            {
                // A valid shock count of 0 is treated as no shock count at all.
                ee.IsValidDefaultNrShocksToEnterState = false;
            }

            //If ee has no default nr of shocks, no default shock_joule are needed either
            if (!ee.IsValidDefaultNrShocksToEnterState && ee.IsValidDefaultShockThreshold_Joule)
            {
                ee.IsValidDefaultShockThreshold_Joule = false;
            }

            //Entry response
            if (IsEmptyResponse(ee.EntryResponse))
            {
                //Setting previous trend property to first trends property
                if (ee.EntryResponse != null && ee.EntryResponse.Trend != null)
                {
                    // IsEmptyResponse does not look at the group's Trend, so a group holding only
                    // a Trend still counts as empty. Its Trend is handed to the exit response
                    // before the entry is dropped, but only when the exit exists and has no Trend
                    // of its own.
                    if (ee.ExitResponse != null && ee.ExitResponse.Trend == null)
                    {
                        ee.ExitResponse.Trend = ee.EntryResponse.Trend;
                    }
                }

                // Once entry is null, the matching copy in the exit block (exit trend to entry)
                // cannot fire in the same call, so a Trend moves in at most one direction.
                ee.EntryResponse = null;
            }
            else
            {
                // Reaching here means IsEmptyResponse returned false, which guarantees
                // EntryResponse and its Responses are non-null.
                AdjustHiddenDefaultXMLInResponses(ee.EntryResponse.Responses);
            }

            //Exit response
            if (IsEmptyResponse(ee.ExitResponse))
            {
                //Setting first trend property to previous trend property to trend properties are equal if they are not, or previus is empty
                if (ee.ExitResponse != null && ee.ExitResponse.Trend != null)
                {
                    // Mirror of the entry case: an empty exit's Trend is kept by moving it to an
                    // entry response that lacks one. This only happens when the entry survived the
                    // block above.
                    if (ee.EntryResponse != null && ee.EntryResponse.Trend == null)
                    {
                        ee.EntryResponse.Trend = ee.ExitResponse.Trend;
                    }
                }

                ee.ExitResponse = null;
            }
            else
            {
                AdjustHiddenDefaultXMLInResponses(ee.ExitResponse.Responses);
            }

            // Null, missing or zero-count condition collections are skipped entirely.
            if (!IsEmptyCondition(ee.Conditions))
            {
                AdjustHiddenDefaultXMLInConditions(ee.Conditions);
            }
        }

        /// <summary>
        /// Counts a condition set as empty when the object is null, its collection is null, or the
        /// collection has no items.
        /// </summary>
        private bool IsEmptyCondition(ConditionsType conditions)
        {
            if (conditions == null || conditions.ConditionCol == null)
            {
                return true;
            }

            if (conditions.ConditionCol.Count == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides emptiness but also changes its input. A SetAllOtherParamsToDefault flag that is
        /// valid but false gets its IsValid flag cleared, even when the method then returns true.
        /// Callers that only test for emptiness still change the model.
        /// </summary>
        private bool IsEmptyResponse(ResponseGroupType responseGroup)
        {
            if (responseGroup == null || responseGroup.Responses == null)
            {
                return true;
            }
            else
            {
                ResponsesType tmpResponses = responseGroup.Responses;

                // Example: IsValid true and value false becomes IsValid false, so the test below
                // treats it as unset. IsValid true and value true stays and makes the group
                // non-empty.
                if (tmpResponses.IsValidSetAllOtherParamsToDefault && !tmpResponses.SetAllOtherParamsToDefault)
                {
                    tmpResponses.IsValidSetAllOtherParamsToDefault = false;
                }

                // Empty means SetAllOtherParamsToDefault is not set to true and every one of the
                // twelve response slots is null. A slot holding an empty collection still counts
                // as content.
                if (!(tmpResponses.IsValidSetAllOtherParamsToDefault && tmpResponses.SetAllOtherParamsToDefault) &&
                    tmpResponses.SingleValueResponses == null && tmpResponses.HandlerResponse == null &&
                    tmpResponses.CommentResponses == null && tmpResponses.EventResponses == null &&
                    tmpResponses.InstructorFeedbackResponses == null && tmpResponses.InputDialogResponse == null &&
                    tmpResponses.MediaResponses == null && tmpResponses.TrendResponse == null &&
                    tmpResponses.VocalSoundResponses == null && tmpResponses.UserDefinedVariableResponses == null &&
                    tmpResponses.TimerVariableResponses == null && tmpResponses.ScenarioControlResponse == null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Null-tolerant entry point that applies the per-condition adjustment to each top-level
        /// condition.
        /// </summary>
        private void AdjustHiddenDefaultXMLInConditions(ConditionsType conditions)
        {
            if (conditions != null)
            {
                if (conditions.ConditionCol != null)
                {
                    foreach (AnyConditionType tmpCondition in conditions.ConditionCol)
                    {
                        AdjustHiddenDefaultXMLInCondition(tmpCondition);
                    }
                }
            }
        }

        /// <summary>
        /// Every condition kind is tested with its own if rather than else-if, so a condition with
        /// several kinds populated has each one processed. Only And and Or conditions recurse into
        /// their LeftTerm and RightTerm, so nested terms of any depth are reached through them.
        /// </summary>
        private void AdjustHiddenDefaultXMLInCondition(AnyConditionType c)
        {
            if (c.AndCondition != null)
            {
                // IsEmptyResponse is evaluated even when it returns true, so its flag clean-up
                // applies to every non-null response reached here.
                if (c.AndCondition.Response != null && !IsEmptyResponse(c.AndCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.AndCondition.Response.Responses);
                }

                // Recursing before the OrCondition block means an And nested inside an Or is
                // handled while processing the outer Or's terms.
                if (c.AndCondition.LeftTerm != null)
                {
                    AdjustHiddenDefaultXMLInCondition(c.AndCondition.LeftTerm);
                }

                if (c.AndCondition.RightTerm != null)
                {
                    AdjustHiddenDefaultXMLInCondition(c.AndCondition.RightTerm);
                }
            }

            if (c.CompositeEventCondition != null)
            {
                if (c.CompositeEventCondition.Response != null && !IsEmptyResponse(c.CompositeEventCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.CompositeEventCondition.Response.Responses);
                }
            }

            if (c.DrugAmountCondition != null)
            {
                if (c.DrugAmountCondition.Response != null && !IsEmptyResponse(c.DrugAmountCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.DrugAmountCondition.Response.Responses);
                }
            }

            if (c.DrugInfusionCondition != null)
            {
                if (c.DrugInfusionCondition.Response != null && !IsEmptyResponse(c.DrugInfusionCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.DrugInfusionCondition.Response.Responses);
                }
            }

            if (c.EventCondition != null)
            {
                // The event condition's Response is reached through the IConditionType interface,
                // unlike the other kinds, which expose it directly.
                if (((IConditionType)c.EventCondition).Response != null &&
                    !IsEmptyResponse(((IConditionType)c.EventCondition).Response))
                {
                    AdjustHiddenDefaultXMLInResponses(((IConditionType)c.EventCondition).Response.Responses);
                }
            }

            if (c.EventCountCondition != null)
            {
                if (c.EventCountCondition.Response != null && !IsEmptyResponse(c.EventCountCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.EventCountCondition.Response.Responses);
                }
            }

            if (c.EventValueCondition != null)
            {
                if (c.EventValueCondition.Response != null && !IsEmptyResponse(c.EventValueCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.EventValueCondition.Response.Responses);
                }
            }

            if (c.EventValueSetCondition != null)
            {
                if (c.EventValueSetCondition.Response != null && !IsEmptyResponse(c.EventValueSetCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.EventValueSetCondition.Response.Responses);
                }
            }

            if (c.ExpressionCondition != null)
            {
                if (c.ExpressionCondition.Response != null && !IsEmptyResponse(c.ExpressionCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.ExpressionCondition.Response.Responses);
                }
            }

            if (c.OrCondition != null)
            {
                if (c.OrCondition.Response != null && !IsEmptyResponse(c.OrCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.OrCondition.Response.Responses);
                }

                // Or terms are walked the same way as And terms, so a mixed And/Or tree is fully
                // traversed.
                if (c.OrCondition.LeftTerm != null)
                {
                    AdjustHiddenDefaultXMLInCondition(c.OrCondition.LeftTerm);
                }

                if (c.OrCondition.RightTerm != null)
                {
                    AdjustHiddenDefaultXMLInCondition(c.OrCondition.RightTerm);
                }
            }

            if (c.ParamValueCondition != null)
            {
                if (c.ParamValueCondition.Response != null && !IsEmptyResponse(c.ParamValueCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.ParamValueCondition.Response.Responses);
                }
            }

            if (c.TimeoutCondition != null)
            {
                if (c.TimeoutCondition.Response != null && !IsEmptyResponse(c.TimeoutCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.TimeoutCondition.Response.Responses);
                }
            }

            if (c.UserDefinedValueCondition != null)
            {
                if (c.UserDefinedValueCondition.Response != null &&
                    !IsEmptyResponse(c.UserDefinedValueCondition.Response))
                {
                    AdjustHiddenDefaultXMLInResponses(c.UserDefinedValueCondition.Response.Responses);
                }
            }
        }

        /// <summary>
        /// Expects a non-null responses object; all callers pass one only after IsEmptyResponse
        /// said the group is not empty. General entries are adjusted by FrameViewModel. Vocal
        /// sound, media and timer items are each passed to their own static adjuster, one item at a
        /// time.
        /// </summary>
        private void AdjustHiddenDefaultXMLInResponses(ResponsesType responses)
        {
            ViewModels.FrameViewModel.AdjustHiddenDefaultXMLEntries(responses);

            //Vocal sound response
            if (responses.VocalSoundResponses != null && responses.VocalSoundResponses.VocalSoundResponseCol != null)
            {
                // A null wrapper or null collection skips this response type silently.
                foreach (VocalSoundResponseType tmpVocalSoundResponse in responses.VocalSoundResponses
                    .VocalSoundResponseCol)
                {
                    VocalSoundResponse.AdjustHiddenDefaultXMLEntries(tmpVocalSoundResponse);
                }
            }

            //Media (video) response
            if (responses.MediaResponses != null && responses.MediaResponses.MediaResponseCol != null)
            {
                foreach (MediaResponseType tmpVideoResponse in responses.MediaResponses.MediaResponseCol)
                {
                    ViewModels.MediaResponse.AdjustHiddenDefaultXMLEntries(tmpVideoResponse);
                }
            }

            //Timer variable response
            if (responses.TimerVariableResponses != null &&
                responses.TimerVariableResponses.TimerVariableResponseCol != null)
            {
                foreach (TimerVariableResponseType tmpValue in responses.TimerVariableResponses
                    .TimerVariableResponseCol)
                {
                    TimerVariableResponse.AdjustHiddenDefaultXMLEntries(tmpValue);
                }
            }

            //Scenario control response
            if (responses.ScenarioControlResponse != null &&
                responses.ScenarioControlResponse.IsValidDirectlyToDebriefAtEnd &&
                !responses.ScenarioControlResponse.DirectlyToDebriefAtEnd)
            {
                responses.ScenarioControlResponse.IsValidDirectlyToDebriefAtEnd = false;
            }
        }

        /// <summary>
        /// Serializes the current scenarioFile to an XDocument and finds every MediaResponse
        /// element. It reads each element's FileName and MediaType attributes. For lab and
        /// radiology media it moves the named file from the Media folder into the matching
        /// subfolder under the Scenario root. The XML is only read here, never written back.
        /// </summary>
        private void FixMediaFileLocations(string scenarioString)
        {
            var xdoc = GetXRoot(this.scenarioFile.ToXml());

            var exp = "//MediaResponse";
            var attributeName = "FileName";
            var attributeNameSecond = "MediaType";

            // Comment nodes at the top level of the document are skipped; the XPath search runs
            // from the other nodes.
            foreach (var node in xdoc.Nodes())
            {
                if (node != null && node.NodeType != XmlNodeType.Comment)
                {
                    var selectedNodes = node.XPathSelectElements(exp);

                    if (selectedNodes != null)
                    {
                        foreach (var selectedNode in selectedNodes)
                        {
                            if (selectedNode != null)
                            {
                                string file = "";
                                // Video is the default when no MediaType attribute is present, and
                                // video files are never moved.
                                var type = MediaTypeEnum.Video;

                                if (string.IsNullOrEmpty(attributeName))
                                {
                                    file = selectedNode.Value;
                                }
                                else
                                {
                                    // Both attributes are optional. A missing FileName leaves file
                                    // empty, and the element is then skipped.
                                    var xattribute = selectedNode.Attribute(attributeName);
                                    var xattributesecond = selectedNode.Attribute(attributeNameSecond);

                                    if (xattribute != null)
                                        file = xattribute.Value;

                                    if (xattributesecond != null)
                                        type = MediaTypeEnumFromString(xattributesecond.Value);
                                }

                                if (!string.IsNullOrEmpty(file))
                                {
                                    string subFolder = "";

                                    // Mapping: LAB goes to the Lab folder and Techmed to the
                                    // Radiology folder. Any other type leaves subFolder empty, so
                                    // nothing happens.
                                    if (type == MediaTypeEnum.LAB)
                                        subFolder = Storage.GetRelativePath(RootFolder.Lab);
                                    else if (type == MediaTypeEnum.Techmed)
                                        subFolder = Storage.GetRelativePath(RootFolder.Radiology);

                                    if (subFolder != "")
                                    {
                                        // The original in the Media folder is deleted only when
                                        // CopyToFolder reports success, so a failed copy leaves
                                        // the file where it was.
                                        if (Storage.CopyToFolder(file,
                                            RootFolder.Scenario, RootFolder.Scenario,
                                            Storage.GetRelativePath(RootFolder.Media), subFolder))
                                        {
                                            Storage.DeleteFile(file, Storage.GetRelativePath(RootFolder.Media),
                                                RootFolder.Scenario);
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
        /// Reorders each event view's frames by ascending StorageId, in place. OrderBy is stable,
        /// so equal IDs keep their relative order. Example: 5, 2a, 2b, 9 becomes 2a, 2b, 5, 9.
        /// </summary>
        private void SortFramesFromStorageIds()
        {
            if (scenarioFile != null && scenarioFile.EventViews != null && scenarioFile.EventViews.EventViewCol != null)
            {
                foreach (EventViewType eventView in scenarioFile.EventViews.EventViewCol)
                {
                    if (eventView.Frames != null && eventView.Frames.ExecutionElementCol != null)
                    {
                        // ToList materializes the sorted copy before Clear. A lazy query would
                        // otherwise read the collection after it had been emptied and yield
                        // nothing.
                        var sortedExecutionElementList = eventView.Frames.ExecutionElementCol
                            .OrderBy(item => item.StorageId)
                            .Select(item => item).ToList();
                        // Clearing and re-adding keeps the same collection object instead of
                        // replacing it.
                        eventView.Frames.ExecutionElementCol.Clear();

                        foreach (var executionElement in sortedExecutionElementList)
                        {
                            eventView.Frames.ExecutionElementCol.Add(executionElement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the per-view StorageId repair to every event view of the loaded scenario.
        /// </summary>
        private void FixStorageIdsForAutoResponses()
        {
            if (scenarioFile != null && scenarioFile.EventViews != null && scenarioFile.EventViews.EventViewCol != null)
            {
                foreach (EventViewType eventView in scenarioFile.EventViews.EventViewCol)
                {
                    FixStorageIdsForEventView(eventView);
                }
            }
        }

        /// <summary>
        /// Makes StorageIds unique across all handlers of one view, in one pass in collection
        /// order. A repeat gets the largest ID seen so far plus one, and that value cannot already
        /// be taken. Example: 3, 1, 3, 2 becomes 3, 1, 4, 2. Then 3, 3, 4 becomes 3, 4, 5: the
        /// later 4 collides with the reassigned one and moves on. IDs are not compared across
        /// views, and frames are not touched.
        /// </summary>
        public static void FixStorageIdsForEventView(EventViewType eventViewType)
        {
            if (eventViewType.Handlers != null && eventViewType.Handlers.HandlerCol != null)
            {
                var maxStorageId = (uint) 0;
                var storageIdMap = new Dictionary<uint, bool>();

                foreach (var handlerExecutionElementsType in eventViewType.Handlers.HandlerCol)
                {
                    if (handlerExecutionElementsType != null && handlerExecutionElementsType.ExecutionElementCol != null)
                    {
                        foreach (var eleType in handlerExecutionElementsType.ExecutionElementCol)
                        {
                            // A first occurrence keeps its ID; only later repeats are renumbered.
                            if (storageIdMap.ContainsKey(eleType.StorageId))
                            {
                                maxStorageId++;
                                eleType.StorageId = maxStorageId;
                            }
                            else if (eleType.StorageId > maxStorageId)
                            {
                                maxStorageId = eleType.StorageId;
                            }
                            
                            // Records the final ID, whether kept or reassigned, so later elements
                            // are checked against it.
                            storageIdMap[eleType.StorageId] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes surrounding whitespace from view item event IDs, but only when the ID ends in a
        /// space. Example: "HR " becomes "HR", while " HR" is left unchanged. Trim also strips
        /// leading whitespace once triggered.
        /// </summary>
        private void FixEventIds()
        {
            if (scenarioFile != null && scenarioFile.EventViews != null && scenarioFile.EventViews.EventViewCol != null)
            {
                foreach (EventViewType eventView in scenarioFile.EventViews.EventViewCol)
                {
                    if (eventView.Categories != null)
                    {
                        foreach (CategoryType category in eventView.Categories.CategoryCol)
                        {
                            foreach (ViewItemsType viewItems in category.ViewItemsCol)
                            {
                                foreach (AnyViewItemType viewItem in viewItems.ViewItemCol)
                                {
                                    if (viewItem.EventId().EndsWith(" "))
                                    {
                                        viewItem.EventId(viewItem.EventId().Trim());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the whole scenario to the given root folder. Any exception is caught and reported
        /// with a message chosen by the folder. The remaining Save* steps are then skipped, so a
        /// failure can leave a partial set of files.
        /// </summary>
        public void SaveScenario(RootFolder rootFolder)
        {

            // Edits made during the save (sorting, ID conversion, scenarioInfo fields) happen
            // between PushIgnore and PopIgnore. The catch swallows every exception, so PopIgnore
            // after the try block is always reached.
            UndoManager.PushIgnore();

            try
            {
                // Frames are sorted by StorageId only in theme mode.
                if (Globals.Shell.IsTheme)
                {
                    SortFramesFromStorageIds();
                }

                // Stop-type drug IDs are written in their start form. The finally block converts
                // them back, so the in-memory model keeps the stop form whether or not the save
                // succeeds.
                this.ConvertFromInfusionStop();

                // Validation runs on the converted model, before any file is written.
                ScenarioValidation.Validate(this.scenarioFile, ViewModels.AboutViewModel.GetEditorVersion(), this.scenarioInfo);
                Storage.CleanupZipFolder(rootFolder);

                // Sync the concentrations with drugLibrary entries
                SynchronizeDrugConcentrations();

                // Create ScenarioRFIDMappings.xml containing mapping of VialIDs to XML files
                Globals.EventLibrary.CreateScenarioRFIDMappings(this.DrugConcentrationList, rootFolder);

                // The designer layout is stored into scenarioFile before it is serialized below,
                // so it ends up in the written scenario XML.
                this.DesignerLayout.Save(this.scenarioFile);

                // Simstore scenarios produce two files. The first is the header object with
                // tweaked set to true, serialized and passed through Crypt into simstore.xml.cy8.
                // The second is Scenario.xml.cy8, written by WriteEncryptedFile.
                if (this.SimstoreScenario)
                {
                    using (Stream s = new MemoryStream())
                    {
                        (Params.Simstore_Cookie as Simbox.Scenario.ScenarioHeader).tweaked = true;

                        Simbox.Scenario.ScenarioHeader sc = Params.Simstore_Cookie as Simbox.Scenario.ScenarioHeader;

                        using (var w = XmlWriter.Create(s, Simbox.Util.DefaultXmlWriterSettings))
                            sc.asXml(w);

                        // Crypt is built over the finished memory stream in encrypt direction, and
                        // FlushFinal is called before the stream is handed to storage.
                        using (var crypt = new Crypt(s, Crypt.Direction.Encrypt))
                        {
                            crypt.FlushFinal();
                        }

                        Storage.WriteFile("simstore.xml.cy8", s, rootFolder);
                    }

                    // Sandwich the entire scenario encryption within a "using"
                    using (var streamToWriteFrom1 = ToXmlStream(this.scenarioFile))
                    {
                        using (Stream s = new MemoryStream())
                        {
                            // The scenario payload starts with the header's Guid as 16 raw bytes,
                            // followed by the scenario XML.
                            var byteArray = (Params.Simstore_Cookie as Simbox.Scenario.ScenarioHeader).guid.ToByteArray();
                            s.Write(byteArray, 0, byteArray.Length);

                            // Setup to read from the target stream (the original input xml stream) again for encryption
                            streamToWriteFrom1.Position = 0;

                            // Copy it to our new memory stream and encrypt that
                            streamToWriteFrom1.CopyTo(s);

                            // Encypt the memory stream
                            using (var crypt = new Crypt(s, Crypt.Direction.Encrypt))
                            {
                                crypt.FlushFinal();
                            }

                            // And copy the contents of the memory stream to package folder
                            Storage.WriteEncryptedFile("Scenario.xml.cy8", s, rootFolder);
                        }
                    }
                }
                else
                {
                    // Non-Simstore scenarios are written as plain, unencrypted Scenario.xml.
                    using (Stream s = ToXmlStream(this.scenarioFile))
                    {
                        Storage.WriteFile("Scenario.xml", s, rootFolder);
                    }
                }

                // Patient data and its picture files are written only when saving to the Scenario
                // root.
                if(rootFolder == RootFolder.Scenario && this.checkShouldSavePatientData(this.scenarioPatient))
                {
                    using (Stream s = ToXmlStream(this.scenarioPatient))
                    {
                        Storage.WriteFile("ScenarioPatient.xml", s, rootFolder);
                    }
                    this.SavePatient(RootFolder.Scenario);
                }

                // In the handler editor, scenarioInfo is replaced by the shell scenario's info
                // object and only its editor version is updated. Other roots stamp manikin, editor
                // version and initial vital signs onto this scenario's own info.
                if (rootFolder == RootFolder.HandlerEditor)
                {
                    scenarioInfo = Globals.Shell.GetScenario().scenarioInfo;
                    scenarioInfo.EditorVersion = ViewModels.AboutViewModel.GetEditorVersion().ToString();
                }
                else
                {
                    this.scenarioInfo.TargetedManikin = this.ManikinName.ToString();
                    this.scenarioInfo.EditorVersion = ViewModels.AboutViewModel.GetEditorVersion().ToString();
                    scenarioInfo.VitalSigns = ViewModels.ResponseFactory.GetInitialVitalSigns(this.scenarioFile);
                }

                // The editor name flag is turned off before every write of ScenarioInfo.xml.
                this.scenarioInfo.IsValidEditorName = false;
                using (Stream s = ToXmlStream(this.scenarioInfo))
                {
                    Storage.WriteFile("ScenarioInfo.xml", s, rootFolder);
                }

                //To no overwrite vitalsigns since the values are changed in the handler editor.
                if (rootFolder == RootFolder.Scenario)
                {
                    // Runs after ScenarioInfo.xml is written, so the saved file still holds the
                    // vital signs and only the in-memory copy is cleared.
                    this.scenarioInfo.VitalSigns = null;
                }

                //Save monitorlayout
                if (rootFolder == RootFolder.Scenario)
                {
                    SaveMonitorLayout(RootFolder.Scenario);
                }

                // Each of the following writes its own resources to the same root folder. Their
                // order only matters in that a failure skips all later steps.
                SaveHandlers(rootFolder);

                SaveTrends(rootFolder);

                SaveMediaFiles(rootFolder);

                SaveVocalSounds(rootFolder);

                SaveGUILayouts(rootFolder);

                SaveCustomResources(rootFolder);

                SaveGrades(rootFolder);

                SaveSoundPresets(rootFolder);

                SaveCategoryIcons(rootFolder);

                SaveCtgPresets(rootFolder);

                SaveMonitorParameters(rootFolder);

                SaveTranslations(rootFolder);

                SaveAssessment(rootFolder);

                // Once the scenario has been saved, remember changedata for later validation
                SetChangeData();
            }
            catch (Exception e)
            {
                // Each of the three known folders gets its own message. A failure while saving to
                // any other root folder is swallowed without a report.
                if (rootFolder == RootFolder.HandlerEditor)
                {
                    Tools.ReportException(e, Resources.Application.Scenario_UnableToSaveHandler);
                }
                else if (rootFolder == RootFolder.Scenario)
                {
                    Tools.ReportException(e, Localization.PatchScenarioToTheme(Resources.Application.Scenario_UnableToSaveScenario));
                }
                else if (rootFolder == RootFolder.Phase)
                {
                    Tools.ReportException(e, Resources.Application.Scenario_UnableToSavePhase);
                }
            }
            finally
            {
                // Turn back to infusion-stop
                ConvertToInfusionStop();
            }

            UndoManager.PopIgnore();
        }

        private bool checkShouldSavePatientData(ScenarioPatient scenarioPatient)
        {
            return true;
        }

        /// <summary>
        /// Rewrites infusion-stop drug IDs to their non-stop form in two places: every drug view
        /// item and every top-level simple condition in each view's frames. Nested And/Or terms are
        /// not visited. It has its own ignore bracket, so it can also be called outside
        /// SaveScenario.
        /// </summary>
        private void ConvertFromInfusionStop()
        {
            UndoManager.PushIgnore();

            if (this.scenarioFile != null && this.scenarioFile.EventViews != null &&
                this.scenarioFile.EventViews.EventViewCol.Count > 0 &&
                this.scenarioFile.EventViews.EventViewCol[0] != null)
            {
                foreach (EventViewType eventView in this.scenarioFile.EventViews.EventViewCol)
                {
                    if (eventView.Categories != null && eventView.Categories.CategoryCol.Count > 0)
                    {
                        foreach (CategoryType category in eventView.Categories.CategoryCol)
                        {
                            foreach (ViewItemsType viewItems in category.ViewItemsCol)
                            {
                                foreach (AnyViewItemType viewItem in viewItems.ViewItemCol)
                                {
                                    if (viewItem.IsDrugEvent() &&
                                        viewItem.DrugEvent.Id.IsDrugInfusionStopEvent())
                                    {
                                        viewItem.DrugEvent.Id = viewItem.DrugEvent.Id.ConvertFromInfusionStopEvent();
                                    }
                                }
                            }
                        }
                    }

                    if (eventView.Frames != null && eventView.Frames.ExecutionElementCol.Count > 0)
                    {
                        foreach (ExecutionElementType execution in eventView.Frames.ExecutionElementCol)
                        {
                            if (execution.Conditions != null && execution.Conditions.ConditionCol.Count > 0)
                            {
                                foreach (AnyConditionType condition in execution.Conditions.ConditionCol)
                                {
                                    var c = condition.ConditionType();
                                    // Any condition type implementing ISimpleConditionType is
                                    // converted here. The reverse method below only restores
                                    // DrugInfusionCondition types.
                                    if (c is ISimpleConditionType &&
                                        ((c as ISimpleConditionType).IdToTest.IsDrugInfusionStopEvent()))
                                    {
                                        (c as ISimpleConditionType).IdToTest = (c as ISimpleConditionType).IdToTest.ConvertFromInfusionStopEvent();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            UndoManager.PopIgnore();
        }

        /// <summary>
        /// Undoes the conversion above using other state. A drug view item whose ID is a start
        /// event is turned into a stop event when any of its administrations has StopAdmin set. A
        /// DrugInfusionCondition is turned back when it tests a start event and WhenStarted is
        /// false. Other simple condition types converted earlier keep their start-form ID.
        /// </summary>
        private void ConvertToInfusionStop()
        {
            UndoManager.PushIgnore();

            if (this.scenarioFile != null && this.scenarioFile.EventViews != null &&
                this.scenarioFile.EventViews.EventViewCol.Count > 0 &&
                this.scenarioFile.EventViews.EventViewCol[0] != null)
            {
                foreach (EventViewType eventView in this.scenarioFile.EventViews.EventViewCol)
                {
                    if (eventView.Categories != null && eventView.Categories.CategoryCol.Count > 0)
                    {
                        foreach (CategoryType category in eventView.Categories.CategoryCol)
                        {
                            foreach (ViewItemsType viewItems in category.ViewItemsCol)
                            {
                                foreach (AnyViewItemType viewItem in viewItems.ViewItemCol)
                                {
                                    if (viewItem.IsDrugEvent())
                                    {
                                        foreach (DrugAdminType admin in viewItem.DrugEvent.DrugAdminCol)
                                        {
                                            if (admin.StopAdmin &&
                                                viewItem.DrugEvent.Id.IsDrugStartEvent())
                                            {
                                                viewItem.DrugEvent.Id = viewItem.DrugEvent.Id.ConvertToInfusionStopEvent();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (eventView.Frames != null && eventView.Frames.ExecutionElementCol.Count > 0)
                    {
                        foreach (ExecutionElementType execution in eventView.Frames.ExecutionElementCol)
                        {
                            if (execution.Conditions != null && execution.Conditions.ConditionCol.Count > 0)
                            {
                                foreach (AnyConditionType condition in execution.Conditions.ConditionCol)
                                {
                                    if (condition.ConditionType() is DrugInfusionConditionType)
                                    {
                                        DrugInfusionConditionType c = condition.ConditionType() as
                                            DrugInfusionConditionType;
                                        // WhenStarted true means the condition really tests the
                                        // start event, so it is left unchanged.
                                        if (c != null && c.IdToTest.IsDrugStartEvent() && !c.WhenStarted)
                                        {
                                            c.IdToTest = c.IdToTest.ConvertToInfusionStopEvent();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            UndoManager.PopIgnore();
        }

        /// <summary>
        /// Serializes the patient to XML, finds every PictureFile element and copies the files
        /// named there from the source zip folder into the Patient root.
        /// </summary>
        private void LoadPatient(RootFolder sourceFolder = RootFolder.Scenario)
        {

            string path = "//PictureFile";
            XDocument root = GetXRoot(scenarioPatient.ToXml());

            this.CopyFilesFromZipFolder(path, "", RootFolder.Patient, sourceFolder, root);
        }

        /// <summary>
        /// Reverse of LoadPatient: copies the patient's PictureFile files from the Patient root
        /// into the destination zip folder.
        /// </summary>
        private void SavePatient(RootFolder destinationFolder = RootFolder.Scenario)
        {
            string path = "//PictureFile";
            XDocument root = GetXRoot(scenarioPatient.ToXml());

            this.CopyFilesToZipFolder(path, "", RootFolder.Patient, destinationFolder, root);
        }


        /// <summary>
        /// Returns the backing collection itself, so callers' changes affect the scenario directly.
        /// </summary>
        public ObservableCollection<HandlerType> Handlers
        {
            get { return handlers; }
        }

        /// <summary>
        /// Recomputed on every access by filtering all responses in use with the handler selector;
        /// it does not read the Handlers collection.
        /// </summary>
        public IEnumerable<HandlerType> HandlersInUse
        {
            get { return ResponsesInUse(Tools.ResponseSelectHandlers); }
        }
    }
}
