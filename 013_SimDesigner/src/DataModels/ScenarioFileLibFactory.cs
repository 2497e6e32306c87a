/*
 * Creates new frames and appends them to a scenario's event views. AddDefaultFrame fills a frame
 * with placeholder text and a fixed set of entry responses, creates the event-view structure if it
 * is missing, and adds the frame to the first event view. AddBlankFrame adds an empty-text frame
 * to a chosen event view, or to the last one. Both take storage ids from
 * Scenario.GetNextStorageID.
 */
using Zalrevel.ScenarioFile;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// Stateless helpers; every change lands in the Scenario passed in.
    /// </summary>
    public static class ScenarioFileLibFactory
    {
        /// <summary>
        /// Returns the frame it has already added, so callers can edit it in place.
        /// </summary>
        public static ExecutionElementType AddDefaultFrame(Scenario scenario)
        {
            var storageID = scenario.GetNextStorageID();

            var frame = new ExecutionElementType
            {
                DisplayName = Localization.CreateDefaultTranslatableStringType("New frame"),
                StorageId = storageID,
                Description = Localization.CreateDefaultTranslatableStringType("New description"),


                EntryResponse = new ResponseGroupType
                {
                    Responses = new ResponsesType
                    {
                        SingleValueResponses = new SingleValueResponsesType()
                    }
                }
            };

            // Relies on SingleValueResponsesType providing a ready collection to add to.
            var col = frame.EntryResponse.Responses.SingleValueResponses.SingleValueResponseCol;
            // Each Id is the string form of an enum member, and each NewValue is stored as literal
            // text, so "37,5" keeps its comma.
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.VISUALIZATION_ECG), NewValue = "SINUS" });
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.HR), NewValue = "NONE" });
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.TEMPERATURE), NewValue = "37,5" });
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.RESP_RATE), NewValue = "80" });
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.ABCDE), NewValue = "13" });
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.GAZE), NewValue = "98" });
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.SBP), NewValue = "120" });
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.SPO2), NewValue = "80" });
            col.Add(new SingleValueResponseType { Id = Enumerations.AllResponsesEnumToString(Enumerations.AllResponsesEnum.BRAIN_RESPONSE), NewValue = "18" });

            // A new EventViews gets one empty event view, so index 0 below exists.
            if (scenario.ScenarioFile.EventViews == null)
            {
                scenario.ScenarioFile.EventViews = new EventViewsType();
                scenario.ScenarioFile.EventViews.EventViewCol.Add(new EventViewType());
            }

            // Frames is filled in lazily, because an existing event view may not have a frame list
            // yet.
            if (scenario.ScenarioFile.EventViews.EventViewCol[0].Frames == null)
                scenario.ScenarioFile.EventViews.EventViewCol[0].Frames = new ExecutionElementsType();

            scenario.ScenarioFile.EventViews.EventViewCol[0].Frames.ExecutionElementCol.Add(frame);
            return frame;


        }

        /// <summary>
        /// Expects EventViews to exist already, and lifecycleIndex to be -1 or a valid index.
        /// </summary>
        public static ExecutionElementType AddBlankFrame(Scenario scenario, ref int lifecycleIndex)
        {
             var frame = new ExecutionElementType
             {
                 DisplayName = Localization.CreateDefaultTranslatableStringType(""),
                 StorageId = 0,
                 Description = Localization.CreateDefaultTranslatableStringType("")
             };

            // With -1 the last event view is used; with three views this picks index 2, and the
            // ref writes 2 back to the caller.
            if(lifecycleIndex == -1)
                lifecycleIndex = scenario.ScenarioFile.EventViews.EventViewCol.Count-1;

            if (scenario.ScenarioFile.EventViews.EventViewCol[lifecycleIndex].Frames == null)
                scenario.ScenarioFile.EventViews.EventViewCol[lifecycleIndex].Frames = new ExecutionElementsType();
            
            scenario.ScenarioFile.EventViews.EventViewCol[lifecycleIndex].Frames.ExecutionElementCol.Add(frame);

            // The frame is already in the list with StorageId 0 until this id replaces it.
            var storageID = scenario.GetNextStorageID();
            frame.StorageId = storageID;

            return frame;



        }

       

    }


}
