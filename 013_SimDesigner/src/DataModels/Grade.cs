/*
 * Holds a grade value with an optional comment as a bindable object, and converts grade lists to
 * and from text whose semicolon-separated fields alternate value and comment. Setters raise change
 * notifications only when the stored value really changes, and setting Comment also notifies
 * HasComment because it is derived from the comment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SimDesigner.DataModels
{
    public class Grade : Caliburn.Micro.PropertyChangedBase
    {
        private string _value;
        private string comment;

        public Grade(string value, string comment)
        {
            this._value = value;
            this.comment = comment;
        }

        public string Value
        {
            get { return _value; }
            set
            {
                if (_value == value)
                    return;
                _value = value;
                NotifyOfPropertyChange(() => Value);
            }
        }

        public string Comment
        {
            get { return comment; }
            set
            {
                if (comment == value)
                    return;
                comment = value;
                NotifyOfPropertyChange(() => HasComment);
                NotifyOfPropertyChange(() => Comment);
            }
        }

        public bool HasComment
        {
            get { return !string.IsNullOrWhiteSpace(comment); }
        }

        /// <summary>
        /// For example, "A;good;B" yields A with comment "good" and then B with an empty comment,
        /// because a trailing value with no comment is still kept after the loop; entries whose
        /// value is blank are dropped.
        /// </summary>
        static public List<Grade> Parse(string grades)
        {
            var list = new List<Grade>();
            var isKey = true;
            Grade grade = null;
            var parts = grades.Split(';');
            foreach (var part in parts)
            {
                if (isKey)
                {
                    grade = new Grade(part.Trim(), "");
                }
                else
                {
                    grade.Comment = part.Trim();
                    if (!string.IsNullOrWhiteSpace(grade.Value))
                    {
                        list.Add(grade);
                    }

                    grade = null;
                }

                isKey = !isKey;
            }

            if ((null != grade) && (!string.IsNullOrWhiteSpace(grade.Value)))
                list.Add(grade);
            return list;
        }

        public static string ToString(ICollection<Grade> grades)
        {
            var sb = new StringBuilder();
            foreach (var grade in grades)
            {
                sb.Append(grade.ToString());
            }

            return sb.ToString();
        }

        public string ToString()
        {
            // The trailing semicolon lets the static ToString concatenate grades into text that
            // Parse reads back in the same value and comment order.
            return Value + ";" + Comment + ";";
        }
    }
}
