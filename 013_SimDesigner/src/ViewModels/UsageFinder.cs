/*
 * Finds where a name or piece of text is used in a loaded scenario and records each hit as a
 * message in a ManikinConverterEvaluation, grouped under nested contexts. The public Find stores
 * the search strings and mode in fields, resets the evaluation, checks assessment and monitor
 * usage, then walks the main event views and each handler file's event views. The walk goes from
 * event views into categories, frames and handler execution elements, then into their conditions
 * and responses. It serializes each piece to XML and scans it line by line. The private helpers
 * read the fields that the public Find sets, so that call must come first.
 */
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.ComponentModel.DataAnnotations;

namespace SimDesigner.ViewModels
{
    public class UsageFinder
    {
        /// <summary>
        /// Created once and reused: Find resets it instead of replacing it, so the instance
        /// returned by Evaluation always holds the results of the latest search.
        /// </summary>
        ManikinConverterEvaluation evaluation = new ManikinConverterEvaluation();
        Scenario scenario;

        public UsageFinder(Scenario scenario)
        {
            this.scenario = scenario;
        }

        public ManikinConverterEvaluation Evaluation
        {
            get
            {
                return this.evaluation;
            }
        }


        /// <summary>
        /// Set by the public Find from the search term: the raw term, a form wrapped in double
        /// quotes (except for text search), and a form wrapped in braces for expressions. For
        /// example, searching HR gives "HR" and {HR}.
        /// </summary>
        string origSearchString;
        string quotedSearchString;
        string expSearchString;

        /// <summary>
        /// The types of things we can search for
        /// </summary>
        public enum SearchTypeEnum
        {
            SEARCH_EVENT,
            SEARCH_UDV,
            SEARCH_PARAM,
            SEARCH_TREND,
            SEARCH_INPUTDIALOG,
            SEARCH_MEDIA,
            SEARCH_VOCAL,
            SEARCH_HANDLER,
            SEARCH_TEXT
        };
        /// <summary>
        /// Search mode read by every helper to decide which parts of the scenario to scan; it is
        /// parameter search until Find sets it.
        /// </summary>
        private SearchTypeEnum searchFor = SearchTypeEnum.SEARCH_PARAM;

        /// <summary>
        /// Opens one evaluation context per event view. Categories are scanned only for event and
        /// media searches. Frames are checked as patient states and handler execution elements as
        /// auto-responses, which changes how their contexts and condition messages are labelled.
        /// </summary>
        void Find(Zalrevel.ScenarioFileLib.EventViewsType eventViews)
        {

            foreach (Zalrevel.ScenarioFileLib.EventViewType curEventView in eventViews.EventViewCol)
            {
                this.evaluation.BeginContext(Resources.Application.ManikinConverter_EventView, curEventView.DisplayName);

                if (searchFor == SearchTypeEnum.SEARCH_EVENT ||
                    searchFor == SearchTypeEnum.SEARCH_MEDIA)
                {
                    if (curEventView.Categories != null)
                        foreach (Zalrevel.ScenarioFileLib.CategoryType cat in curEventView.Categories.CategoryCol)
                        {
                            CheckEvents(cat);
                        }
                }

                if (curEventView.Frames != null)
                    foreach (Zalrevel.ScenarioFileLib.ExecutionElementType ee in curEventView.Frames.ExecutionElementCol)
                    {
                        CheckExecutionElement(ee, true);
                    }

                if (curEventView.Handlers != null)
                    foreach (Zalrevel.ScenarioFileLib.HandlerExecutionElementsType handler in curEventView.Handlers.HandlerCol)
                    {
                        foreach (Zalrevel.ScenarioFileLib.ExecutionElementType ee in handler.ExecutionElementCol)
                        {
                            CheckExecutionElement(ee, false);
                        }
                    }

                this.evaluation.EndContext();
            }
        }

        /// <summary>
        /// Entry point: builds the search strings, clears earlier results, then runs the checks
        /// that apply to the given search type.
        /// </summary>
        public void Find(string searchString, SearchTypeEnum searchType)
        {
            origSearchString = searchString;

            // Text search keeps the raw term so it matches anywhere in a line. Other searches need
            // the quotes, so searching HR matches a line containing "HR" but not one containing
            // "HR2".
            if (searchType != SearchTypeEnum.SEARCH_TEXT)
            {
                quotedSearchString = "\"" + searchString + "\"";
            }
            else
            {
                quotedSearchString = searchString;
            }
            expSearchString = "{" + searchString + "}";

            this.searchFor = searchType;

            this.evaluation.Reset();

            Zalrevel.ScenarioFileLib.ScenarioFile xml = this.scenario.ScenarioFile;

            // The assessment is checked only for event, udv and parameter searches.
            if (searchType == SearchTypeEnum.SEARCH_EVENT ||
                searchType == SearchTypeEnum.SEARCH_UDV ||
                searchType == SearchTypeEnum.SEARCH_PARAM
               )
            {
                if (scenario.StringFoundInAssessment(searchString))
                {
                    evaluation.AddMessage(Resources.Application.UsageFinder_UsedAssessment);
                }


            }
            // We just do an exact search for the udv name, because it might be really close to other's.
            // i.e. UDV k vs UDV k2
            if (searchType == SearchTypeEnum.SEARCH_UDV)
            {
                if (this.scenario.UdvUsedInMonitorDefinitons(searchString))
                    evaluation.AddMessage(Resources.Application.UsageFinder_UsedMonitorParameter);
            }
            if (xml.EventViews != null)
            {
                Find(xml.EventViews);
            }
            // Each handler's scenario content goes through the same walk, wrapped in a context
            // named after the handler so that hits are grouped under it.
            foreach (KeyValuePair<Zalrevel.ScenarioFileLib.HandlerType, Zalrevel.ScenarioFileLib.ScenarioFile> kvp in this.scenario.GetHandlersContents())
            {
                if (kvp.Value.EventViews != null)
                {
                    this.evaluation.BeginContext(Resources.Application.ManikinConverter_Handler, kvp.Key.Name);
                    Find(kvp.Value.EventViews);
                    this.evaluation.EndContext();
                }
            }

            // Input dialogs are outside the event view walk, so they are checked here: media
            // search needs an exact file name match on dialogs with a valid media file name.
            if (searchType == SearchTypeEnum.SEARCH_MEDIA)
            {
                if (this.scenario.InputDialogs != null)
                {
                    foreach (Zalrevel.ScenarioFileLib.InputDialogType dlg in this.scenario.InputDialogs)
                    {
                        if (dlg.IsValidMediaFileName && dlg.MediaFileName == searchString)
                        {
                            evaluation.AddMessage(Resources.Application.UsageFinder_UsedInInputDialog + " " + dlg.DialogName);
                        }
                    }
                }
            }

            if (searchType == SearchTypeEnum.SEARCH_TEXT)
            {
                if (this.scenario.InputDialogs != null)
                {
                    foreach (Zalrevel.ScenarioFileLib.InputDialogType dlg in this.scenario.InputDialogs)
                    {
                        // Text search looks for the raw term as a case-sensitive substring of the
                        // dialog's content or title.
                        if ((dlg.Content.PrimitiveValue.IndexOf(searchString) >= 0) ||
                            (dlg.Title.PrimitiveValue.IndexOf(searchString) >= 0))
                        {
                            evaluation.AddMessage(Resources.Application.UsageFinder_UsedInInputDialog + " " + dlg.DialogName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the whole condition and adds msg once for each line that mentions the term.
        /// </summary>
        void CheckCondition(Zalrevel.ScenarioFileLib.AnyConditionType condition, String msg)
        {
            FindInXmlString(condition.ToXmlStream(), msg);
        }

        /// <summary>
        /// Builds a readable label for a condition tree. It recurses into And and Or terms and puts
        /// each pair in parentheses. For example, an And of expressions a and b gives (a X b),
        /// where X is the localized AND text, and nesting adds more parentheses. A timeout becomes
        /// the timer label plus its timer id; any other condition falls back to IdToTest.
        /// </summary>
        string BuildConditionId(Zalrevel.ScenarioFileLib.AnyConditionType condition)
        {
            string ret = "";
            if (condition.AndCondition != null)
            {
                ret += "(";
                ret += BuildConditionId(condition.AndCondition.LeftTerm);
                ret += " " + Resources.Application.ConditionColumn_AND + " ";
                ret += BuildConditionId(condition.AndCondition.RightTerm);
                ret += ")";
            }
            else if (condition.OrCondition != null)
            {
                ret += "(";
                ret += BuildConditionId(condition.OrCondition.LeftTerm);
                ret += " " + Resources.Application.ConditionRow_OR + " ";
                ret += BuildConditionId(condition.OrCondition.RightTerm);
                ret += ")";
            }
            else if (condition.ExpressionCondition != null)
            {
                ret += condition.ExpressionCondition.Expression;
            }
            else if (condition.TimeoutCondition != null)
            {
                // Assignment instead of append, but ret is still empty in this branch, so the
                // result is the same.
                ret = Resources.Application.SpecialEventId_Timer + " " + condition.TimeoutCondition.TimerId;
            }
            else
            {
                ret += condition.IdToTest();
            }
            return ret;
        }

        /// <summary>
        /// Event search scans the whole category's XML under one message. Media search scans each
        /// view item on its own, so the message can name the item that matched.
        /// </summary>
        void CheckEvents(Zalrevel.ScenarioFileLib.CategoryType cat)
        {
            this.evaluation.BeginContext(Resources.Application.ManikinConverter_Category, cat.DisplayName);
            if (this.searchFor == SearchTypeEnum.SEARCH_EVENT)
            {
                FindInXmlString(cat.ToXmlStream(), Resources.Application.UsageFinder_UsedEvent);
            }
            else if (this.searchFor == SearchTypeEnum.SEARCH_MEDIA)
            {
                foreach (Zalrevel.ScenarioFileLib.ViewItemsType viewItems in cat.ViewItemsCol)
                {
                    foreach (Zalrevel.ScenarioFileLib.AnyViewItemType viewItem in viewItems.ViewItemCol)
                    {
                        FindInXmlString(viewItem.ToXmlStream(), Resources.Application.UsageFinder_UsedInEvent + " " + viewItem.Name());
                    }
                }
            }
            this.evaluation.EndContext();
        }

        /// <summary>
        /// isPatientState tells frames from handler elements. A frame gets a context named after
        /// it, and its condition hits name the condition. A handler element gets a context named
        /// after its first condition and a generic test message.
        /// </summary>
        void CheckExecutionElement(Zalrevel.ScenarioFileLib.ExecutionElementType ee, bool isPatientState)
        {
            if (isPatientState)
            {
                this.evaluation.BeginContext(Resources.Application.ManikinConverter_Frame, ee.DisplayName);
            }
            else
            {
                // Handler elements are labelled by their first condition, so this step needs
                // Conditions to be set and to hold at least one entry.
                string conditionId = BuildConditionId(ee.Conditions.ConditionCol[0]);
                this.evaluation.BeginContext(Resources.Application.ManikinConverter_AutoResponse, conditionId);
            }


            // Text search scans the element's full XML once with an empty message, then goes on to
            // the condition and response scans below like the other modes.
            if (this.searchFor == SearchTypeEnum.SEARCH_TEXT)
            {
                FindInXmlString(ee.ToXmlStream(), "");
            }

            if (ee.Conditions != null)
            {
                foreach (Zalrevel.ScenarioFileLib.AnyConditionType condition in ee.Conditions.ConditionCol)
                {
                    CheckCondition(condition, isPatientState ?
                        Resources.Application.UsageFinder_UsedInConditon + " " + BuildConditionId(condition) :
                        Resources.Application.UsageFinder_UsedInTest);
                }
            }


            // Entry and exit responses are scanned the same way; the messages don't say which of
            // the two matched.
            if (ee.EntryResponse != null && ee.EntryResponse.Responses != null)
            {
                CheckResponseType(ee.EntryResponse.Responses);
            }

            if (ee.ExitResponse != null && ee.ExitResponse.Responses != null)
            {
                CheckResponseType(ee.ExitResponse.Responses);
            }
            this.evaluation.EndContext();
        }

        /// <summary>
        /// Symptom, comment, instructor feedback, udv and timer responses are scanned in every
        /// search mode, each with its own message.
        /// </summary>
        void CheckResponseType(Zalrevel.ScenarioFileLib.ResponsesType responses)
        {
            if (responses.SingleValueResponses != null)
                foreach (Zalrevel.ScenarioFileLib.SingleValueResponseType type in responses.SingleValueResponses.SingleValueResponseCol)
                {
                    FindInXmlString(type.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseSymptom);
                }

            if (responses.CommentResponses != null)
                foreach (Zalrevel.ScenarioFileLib.CommentResponseType type in responses.CommentResponses.CommentResponseCol)
                {
                    FindInXmlString(type.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseComment);
                }

            if (responses.InstructorFeedbackResponses != null)
                foreach (Zalrevel.ScenarioFileLib.InstructorFeedbackResponseType type in responses.InstructorFeedbackResponses.InstructorFeedbackResponseCol)
                {
                    FindInXmlString(type.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseInstructorMessage);
                }

            if (responses.UserDefinedVariableResponses != null)
                foreach (Zalrevel.ScenarioFileLib.SingleValueResponseType type in responses.UserDefinedVariableResponses.SingleValueResponseCol)
                {
                    FindInXmlString(type.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseSetUDV);
                }

            if (responses.TimerVariableResponses != null)
                foreach (Zalrevel.ScenarioFileLib.TimerVariableResponseType type in responses.TimerVariableResponses.TimerVariableResponseCol)
                {
                    FindInXmlString(type.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseSetTimer);
                }

            // Vocal, trend, handler, input dialog and media responses are scanned only in their
            // own search mode, so a parameter name inside a trend response is not reported by a
            // parameter search.
            if (this.searchFor == SearchTypeEnum.SEARCH_VOCAL &&
                (responses.VocalSoundResponses != null))
            {
                FindInXmlString(responses.VocalSoundResponses.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseVocal);
            }

            if (this.searchFor == SearchTypeEnum.SEARCH_TREND &&
                (responses.TrendResponse != null))
            {
                FindInXmlString(responses.TrendResponse.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseTrend);
            }

            if (this.searchFor == SearchTypeEnum.SEARCH_HANDLER &&
                (responses.HandlerResponse != null))
            {
                FindInXmlString(responses.HandlerResponse.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseHandler);
            }

            if (this.searchFor == SearchTypeEnum.SEARCH_INPUTDIALOG &&
                (responses.InputDialogResponse != null))
            {
                // Exact equality with the raw term, so the quoted and braced forms play no part
                // here.
                if (responses.InputDialogResponse.Id == origSearchString)
                    evaluation.AddMessage(Resources.Application.UsageFinder_UsedInResponseInputDialog);
            }

            if (this.searchFor == SearchTypeEnum.SEARCH_MEDIA &&
                (responses.MediaResponses != null))
            {
                foreach (Zalrevel.ScenarioFileLib.MediaResponseType type in responses.MediaResponses.MediaResponseCol)
                {
                    FindInXmlString(type.ToXmlStream(), Resources.Application.UsageFinder_UsedInResponseMedia);
                }

            }
        }

        /// <summary>
        /// Rewinds to the start so the whole serialized content is read, then reads it line by
        /// line. A line containing the quoted term adds message. Otherwise, a line containing the
        /// braced term adds message with an expression note. One line yields at most one message,
        /// but several lines can each add one. Closing the reader also closes the stream, so each
        /// stream can be scanned only once.
        /// </summary>
        bool FindInXmlString(Stream xmlStream, String message)
        {
            xmlStream.Position = 0;
            StreamReader strReader = new StreamReader(xmlStream);

            while (strReader.Peek() >= 0)
            {
                String line = strReader.ReadLine();
                if (line.IndexOf(quotedSearchString) >= 0)
                {
                    evaluation.AddMessage(message);
                }
                else if (line.IndexOf(expSearchString) >= 0)
                {
                    evaluation.AddMessage(message + " (" + Resources.Application.UsageFinder_UsedInExpression + ")");
                }
            }
            strReader.Close();
            xmlStream.Close();
            return false;

        }


    }
}
