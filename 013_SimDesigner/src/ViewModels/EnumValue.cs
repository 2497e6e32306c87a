/*
 * Wraps one selectable option string in change-notifying Value, AllowMultipleSelected and
 * IsSelected properties for binding, with an optional callback run on selection.
 */
using Caliburn.Micro;
using System;

namespace SimDesigner.ViewModels
{
    public class EnumValue : PropertyChangedBase
    {
        /// <summary>
        /// Initial values go straight into the fields, so construction raises no notification and
        /// does not invoke the callback.
        /// </summary>
        public EnumValue(string value, bool isSelected, bool allowMultipleSelected, Action<EnumValue> onIsSelected)
        {
            this._value = value;
            this.isSelected = isSelected;
            this.allowMultipleSelected = allowMultipleSelected;
            this.onIsSelected = onIsSelected;
        }

        private string _value;
        public string Value
        {
            get { return _value; }
            set
            {
                if (_value == value) { return; }
                _value = value;
                NotifyOfPropertyChange(() => Value);
            }
        }

        private bool allowMultipleSelected;
        public bool AllowMultipleSelected
        {
            get { return allowMultipleSelected; }
            set
            {
                if (allowMultipleSelected == value) { return; }
                allowMultipleSelected = value;
                NotifyOfPropertyChange(() => AllowMultipleSelected);
            }
        }

        bool isSelected;
        Action<EnumValue> onIsSelected;
        /// <summary>
        /// The callback runs only when the value changes to selected, never on deselection, and it
        /// runs before IsSelected is notified.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value) { return; }
                isSelected = value;
                if(isSelected && onIsSelected != null)
                {
                    onIsSelected(this);
                }
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public bool IsInitialized { get; set; }

    }
}
