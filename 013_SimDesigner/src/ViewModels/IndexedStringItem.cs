/*
 * One row of an indexed string list: its 1-based position, its text and a selection flag.
 * Validation through IDataErrorInfo rejects empty text. The setters notify on every assignment,
 * even when the value is unchanged.
 */
using Caliburn.Micro;
using System.ComponentModel;

namespace SimDesigner.ViewModels
{
    public class IndexedStringItem : PropertyChangedBase, IDataErrorInfo
    {
        private int index;
        private string text;
        private bool isSelected;

        private string error;

        /// <summary>
        /// The empty default means a freshly added row fails validation until text is entered.
        /// </summary>
        public IndexedStringItem(string text = "")
        {
            Text = text;
        }

        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                NotifyOfPropertyChange(() => Index);
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                NotifyOfPropertyChange(() => Text);
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }


        /// <summary>
        /// Settable from outside, but overwritten on the next validation of Text.
        /// </summary>
        public string Error
        {
            get { return error; }
            set { error = value; }
        }

        /// <summary>
        /// Only "Text" recomputes the error; any other name returns the last stored error. Error
        /// therefore stays null until Text has been validated, for example by a binding.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                if (propertyName == "Text")
                {
                    error = null;
                    if (string.IsNullOrEmpty(this.Text))
                    {
                        error = Resources.Application.IndexedStringItem_ItemCannotBeEmpty;
                    }
                }
                return error;
            }
        }
    }
}
