/*
 * Wraps a bounded integer setting for data binding, with the same clamping and notification
 * behavior as the double version but using int fields. The four-argument constructor picks a Step
 * of 1 or 5 from the range width, and UpdateIsSelected clears IsSelected when Value equals a
 * deactivation value.
 */
using Telravio.Ui.Base.Bases;
using System.Linq.Expressions;

namespace CtgGUI.Ctg
{
    public class CtgInt_VM : CtgBase_VM
    {
        private int _value;
        private int _min;
        private int _max;
        private int _step;
        private string _id = "";
        private string _modelId = "";
        private bool _isSelected = true;

        public CtgInt_VM(string id, int value, int min, int max)
        {
            Id = id;
            IsSelected = true;
            // The bounds are assigned before Value so that the clamp in the Value setter uses them
            // rather than the zero defaults.
            Min = min;
            Max = max;
            Value = value;
            // For min 0 and max 20 the width is 20 and Step is 1; for min 0 and max 100 the width
            // is 100 and Step is 5.
            if (max - min <= 20)
            {
                Step = 1;
            }
            else
            {
                Step = 5;
            }
        }

        public CtgInt_VM(string id, int value, int min, int max, int step)
        {
            Id = id;
            IsSelected = true;
            Min = min;
            Max = max;
            Value = value;
            Step = step;
        }

        public void UpdateIsSelected(int deactivationValue)
        {
            // IsSelected is true unless Value equals deactivationValue; with a value of 3 and a
            // deactivation value of 0, it stays true.
            IsSelected = (Value == deactivationValue == false);
        }

        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyPropertyChanged(() => Id);
            }
        }

        public string ModelId
        {
            get { return _modelId; }
            set
            {
                _modelId = value;
                NotifyPropertyChanged(() => ModelId);
            }
        }

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public int Value
        {
            get { return _value; }
            set
            {
                // Returns early only for an unchanged value that is in range. For example, with
                // Min 0 and Max 10, assigning 15 stores and reports 10.
                if (_value == value && value <= Max && value >= Min) return;
                _value = value;
                if (_value > Max)
                    _value = Max;
                else if (_value < Min)
                    _value = Min;
                NotifyPropertyChanged(() => Value);
            }
        }

        public int Min
        {
            get { return _min; }
            set
            {
                if (_min == value) return;
                _min = value;
                NotifyPropertyChanged("Min");
            }
        }

        public int Max
        {
            get { return _max; }
            set
            {
                if (_max == value) return;
                _max = value;
                NotifyPropertyChanged("Max");
            }
        }

        public int Step
        {
            get { return _step; }
            set
            {
                if (_step == value) return;
                _step = value;
                NotifyPropertyChanged("Step");
            }
        }
    }
}
