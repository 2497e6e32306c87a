using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// One entry of a picker: a value, its colour and the name shown. Changes are notified so a
    /// bound list follows renames and recolouring.
    /// </summary>
    public class Selectable<T> : PropertyChangedBase, ISelectable<T>
    {
        private string displayName;
        private T value;
        private T color;

        public Selectable(T value, T color, string displayName)
        {
            this.value = value;
            this.color = color;
            this.displayName = displayName;
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; NotifyOfPropertyChange(() => DisplayName); }
        }

        public T Value
        {
            get { return value; }
            set { this.value = value; NotifyOfPropertyChange(() => Value); }
        }

        public T Color
        {
            get { return color; }
            set { color = value; NotifyOfPropertyChange(() => Color); }
        }
    }
}
