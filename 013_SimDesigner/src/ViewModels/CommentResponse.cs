/*
 * Wraps a comment response record as a bindable view model, where each property reads and writes
 * straight through to the record. Most setters raise change notifications only when the stored
 * value actually changes. The constructor makes sure the record's comment string exists before any
 * property reads it. The grade is optional: HasGrade and Grade are two views of whether the
 * record's grade string is present, so changing the grade notifies both. The grade choices come
 * from the caller as a shared collection and are only exposed, not copied or filtered.
 */
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    using Resources = SimDesigner.Resources.Application;
    public class CommentResponse : ResponseBase
    {
        private CommentResponseType response;
        /// <summary>
        /// Grade choices owned by the caller; this class only reads the first entry and exposes the
        /// collection for binding.
        /// </summary>
        private ObservableCollection<Grade> gradeItems;

        public CommentResponse(CommentResponseType response, ObservableCollection<Grade> gradeItems, DeleteResponseDelegate delete, BrowseResponseDelegate browse)
            : base(response, delete, browse)
        {
            this.response = response;
            // An empty translatable comment is created when the record has none, so Comment and
            // ValueText can read response.Comment.PrimitiveValue without null checks.
            if(this.response.Comment == null)
            {
                this.response.Comment = Localization.CreateDefaultTranslatableStringType("");
            }
            this.gradeItems = gradeItems;
        }
        public ObservableCollection<Grade> GradeItems
        {
            get { return gradeItems; }
        }
        public void UpdateSelectedGrade()
        {
            var curGrade = response.Grade.PrimitiveValue;
        }

        public bool HasGrade 
        { 
            get { return Grade != null; }
            set 
            {
                // Turning the grade on keeps an existing grade; otherwise it picks the first
                // offered grade, or the not-applicable text when the list is empty. Turning it off
                // clears the record's grade through the Grade setter.
                if (value)
                {
                    if (Grade == null)
                    {
                        if (GradeItems.Count > 0)
                        {
                            Grade = GradeItems[0].Value;
                        }
                        else
                        {
                            Grade = Resources.Text_NotApplicable;
                        }
                    }
                }
                else
                {
                    Grade = null;
                }
                // Raised on every write, even when nothing changed; the Grade setter has already
                // notified HasGrade whenever it altered the grade.
                NotifyOfPropertyChange(() => HasGrade);
            } 
        }

        public string Grade
        {
            get
            {
                if (response.Grade == null)
                    return null;
                return response.Grade.PrimitiveValue;
            }
            set
            {
                // Writing null removes the grade record and still notifies, even if there was no
                // grade before.
                if (value == null)
                {
                    response.Grade = null;
                }
                else
                {
                    // A missing grade record is created empty and then filled below. The equality
                    // check applies only to an existing grade, so writing the same text returns
                    // without notifications.
                    if (response.Grade == null)
                    {
                        response.Grade = Localization.CreateDefaultTranslatableStringType("");
                    }
                    else if (value == response.Grade.PrimitiveValue)
                        return;

                    response.Grade.PrimitiveValue = value;
                }
                
                NotifyOfPropertyChange(() => Grade);
                NotifyOfPropertyChange(() => HasGrade);
            }
        }

        public override bool EqualsResponse(IResponseType other)
        {
            // Identity comparison: this matches only the exact record instance wrapped here, not
            // an equal copy.
            return (other == response);
        }

        public override string ValueText
        {
            get
            {
                string comment = response.Comment.PrimitiveValue;
                // Example: a 25-character comment shows its first 20 characters plus "..."; a
                // correctness type other than Undefined is then appended after a comma in
                // translated form.
                if (comment.Length > 20)
                {
                    comment = comment.Substring(0, 20) + "...";
                }
                if (response.CommentType != CorrectnessEnum.Undefined)
                {
                    comment += ", " + Localization.TranslateEnum(response.CommentType);
                }
                return comment;
            }
        }

        public override string DisplayName { get { return Resources.CommentResponse_LogComment; } }

        public string Comment
        {
            get { return response.Comment.PrimitiveValue; }
            set
            {
                if (response.Comment.PrimitiveValue == value)
                    return;
                response.Comment.PrimitiveValue = value;
                NotifyOfPropertyChange(() => Comment);
            }
        }
        public CorrectnessEnum CommentType
        {
            get { return response.CommentType; }
            set
            {
                if (response.CommentType == value)
                        return;
                response.CommentType = value;
                NotifyOfPropertyChange(() => CommentType);
            }
        }

        /// <summary>
        /// Rebuilt through Tools.GetNames on every read, for the comment type selector.
        /// </summary>
        public List<CorrectnessEnum> CommentTypeItems { get { return Tools.GetNames<CorrectnessEnum>(); } }
    }
}
