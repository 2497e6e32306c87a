/*
 * Edits one comment response for a dialog. SetResponses must run first: it keeps the
 * ResponsesType, creates the comment group if needed, appends a blank comment when given index -1,
 * and wraps the chosen entry in a CommentResponse. Grade editing works on a copy of the scenario's
 * grades and writes it back only when confirmed, and CopyTo clones the comment group into another
 * ResponsesType, writing null when no comments remain.
 */
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    public class CommentDialogViewModel : DialogViewModelBase, IResponseDialog
    {
        private readonly Scenario scenario;

        private ResponsesType allResponses;

        private CommentResponse response;

        public CommentDialogViewModel(Scenario scenario)
        {
            this.scenario = scenario;
        }

        /// <summary>
        /// Returns -1 when there is no comment group; otherwise the position comes from the shared
        /// IndexOf helper.
        /// </summary>
        public int GetIndex(ResponsesType responses, IResponseBase response)
        {
            if (responses == null || responses.CommentResponses == null)
                return -1;
            
            return AdditionalSymptomResponseBase.IndexOf<CommentResponseType, IResponseBase>(
                responses.CommentResponses.CommentResponseCol,
                response);
        }

        public void SetResponses(ResponsesType allResponses, int index)
        {

            if (allResponses == null)
            {
                throw new ArgumentException("allResponses must not be null");
            }
            this.allResponses = allResponses;
            if (allResponses.CommentResponses == null)
            {
                allResponses.CommentResponses = new CommentResponsesType();
            }

            // if index is -1 this is a new comment response, so add it to
            // the list.
            if (index == -1)
            {
                allResponses.CommentResponses.CommentResponseCol.Add(new CommentResponseType());
                index = allResponses.CommentResponses.CommentResponseCol.Count - 1;
            }

            // Any index outside 0 to Count-1 throws, so callers must pass a value from GetIndex or
            // -1.
            if (index > allResponses.CommentResponses.CommentResponseCol.Count - 1 || index < 0)
            {
                throw new Exception("Comment response index was out of range");
            }

            this.Response = new CommentResponse(
                allResponses.CommentResponses.CommentResponseCol[index],
                scenario.Grades, null, null);
        }

        public void ClearGrade()
        {
            this.response.Grade = null;
        }

        public bool HasGrade
        {
            get
            {
                return response.HasGrade;
            }
            set
            {
                response.HasGrade = value;
                NotifyOfPropertyChange(() => HasGrade);
            }
        }

        public void EditGrades()
        {
            // The dialog receives a copy, so its edits do not touch the scenario's grades until it
            // is confirmed.
            GradesDialogViewModel vm = new GradesDialogViewModel(new List<Grade>(scenario.Grades));
            vm.Closed += delegate(object sender, bool canceled)
            {
                if (!canceled)
                {
                    // The comment's grade is read before the list is cleared and written back
                    // after the refill, so it is kept across the rebuild.
                    string grade = this.response.Grade;
                    scenario.Grades.Clear();
                    foreach (Grade g in vm.GradeItems)
                    {
                        scenario.Grades.Add(g);
                    }
                    this.response.Grade = grade;
                }
            };

            Globals.WindowManager.ShowDialog(vm);
        }

        public CommentResponse Response
        {
            get
            {
                return response;
            }
            private set
            {
                // Assigning the same instance returns early without a change notice.
                if (value == response)
                    return;
                response = value;
                NotifyOfPropertyChange(() => Response);
            }
        }

        public void CopyTo(ResponsesType dst)
        {
            if (dst == null)
            {
                throw new ArgumentException("ResponsesType must not be null");
            }

            // A missing or empty comment group is copied as null, not as an empty group.
            if (this.allResponses.CommentResponses == null || this.allResponses.CommentResponses.CommentResponseCol.Count == 0)
            {
                dst.CommentResponses = null;
                return;
            }
            dst.CommentResponses = (CommentResponsesType)this.allResponses.CommentResponses.Clone();

        }
    }
}
