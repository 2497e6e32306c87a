/*
 * Edits one instructor feedback response within a scenario's responses. SetResponses must be
 * called first: it stores the full responses object, creates the feedback collection if absent,
 * and wraps either an existing entry or a newly appended empty one. CopyTo then writes a clone of
 * the whole collection, or null when it is empty, into a target.
 */
using System;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
    public class InstructorFeedbackDialogViewModel : DialogViewModelBase, IResponseDialog
    {
        public InstructorFeedbackDialogViewModel()
        {
        }

        public int GetIndex(ResponsesType responses, IResponseBase response)
        {
            if (responses == null || responses.InstructorFeedbackResponses == null)
                return -1;
            // -1 means there is no feedback collection; otherwise the lookup is delegated to
            // AdditionalSymptomResponseBase.IndexOf.
            return AdditionalSymptomResponseBase.IndexOf(responses.InstructorFeedbackResponses.InstructorFeedbackResponseCol, response);
        }

        public void SetResponses(ResponsesType allResponses, int index)
        {
            if (allResponses == null)
                throw new ArgumentException("allResponses must not be null");
            
            this.allResponses = allResponses;
            
            if (allResponses.InstructorFeedbackResponses == null)
                allResponses.InstructorFeedbackResponses = new InstructorFeedbackResponsesType();

            // -1 means add: a new entry with an empty default feedback string is appended to
            // allResponses itself, and its index, Count - 1, is used from then on.
            if (index == -1) 
            {
                allResponses.InstructorFeedbackResponses.InstructorFeedbackResponseCol.Add(new InstructorFeedbackResponseType() { Feedback = Localization.CreateDefaultTranslatableStringType("") });
                index = allResponses.InstructorFeedbackResponses.InstructorFeedbackResponseCol.Count - 1;
            }
            
            // For example, with three entries any index above 2 throws.
            if (index > allResponses.InstructorFeedbackResponses.InstructorFeedbackResponseCol.Count - 1)
                throw new Exception("Instructor feedback response index was out of range");

            Response = new InstructorFeedbackResponse(allResponses.InstructorFeedbackResponses.InstructorFeedbackResponseCol[index], null, null);
        }

        public InstructorFeedbackResponse Response
        {
            get => response;
            set
            {
                if (response == value)
                    return;
                response = value;
                NotifyOfPropertyChange(() => Response);
            }
        }
        
        public void CopyTo(ResponsesType dst)
        {
            if (dst == null)
                throw new ArgumentException("ResponsesType must not be null");        
            
            // Relies on allResponses having been set by SetResponses. An empty collection is
            // written as null rather than as an empty element.
            if (allResponses.InstructorFeedbackResponses == null || allResponses.InstructorFeedbackResponses.InstructorFeedbackResponseCol.Count == 0)
            {
                dst.InstructorFeedbackResponses = null;
                return;
            }

            dst.InstructorFeedbackResponses = (InstructorFeedbackResponsesType)allResponses.InstructorFeedbackResponses.Clone();
        }


        private ResponsesType allResponses;
        private InstructorFeedbackResponse response;
    }
}
