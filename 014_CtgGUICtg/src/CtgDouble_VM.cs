/*
 * Wraps a bounded floating-point setting for data binding, raising a change notification from each
 * property setter. CtgBase_VM adds a Title and a Resources property whose getter calls
 * SessionResources.Get() on every read. CtgDouble_VM keeps Value within Min and Max by clamping,
 * chooses a default Step from the width of the range when none is given, and lets callers switch
 * IsSelected off when Value equals a chosen deactivation value.
 */
using Telravio.Ui.Base.Bases;
using System.Linq.Expressions;
using SapsCommonResources;

namespace CtgGUI.Ctg
{
    public class CtgBase_VM : PropertyChangedBase
    {
        /// <summary>
        /// The setter ignores the assigned value and only raises the notification, so bindings
        /// re-read the getter.
        /// </summary>
        public SessionResources Resources { get { return SessionResources.Get(); } set {
            NotifyPropertyChanged(()=>Resources);
            } }

        private string _title = "";
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title == value) return;
                _title = value;
                NotifyPropertyChanged(() => Title);
            }
        }
    }

    public class CtgDouble_VM : CtgBase_VM
    {
        private double _value;
        private double _min;
        private double _max;
        private double _step;
        private string _id = "";
        private string _modelId = "";
        private bool _isSelected = true;

        public CtgDouble_VM(string id, double value, double min, double max)
        {
            Id = id;
            IsSelected = true;
            // Min and Max are assigned before Value because the Value setter clamps against the
            // current bounds; assigned first, Value would be clamped against the default 0 and 0.
            Min = min;
            Max = max;
            Value = value;

            // The default step scales with the range width: min 0 and max 10 give diff 10, which
            // falls in the second band and yields 0.1; a width of 0.5 yields 0.01 and a width of
            // 100 yields 1.
            var diff = max - min;

            if (diff <= 1)
            {
                Step = 0.01;
            }
            else if (diff <= 20)
            {
                Step = 0.1;
            }
            else
            {
                Step = 1;
            }
        }

        public CtgDouble_VM(string id, double value, double min, double max, double step)
        {
            Id = id;
            IsSelected = true;
            Min = min;
            Max = max;
            Value = value;
            Step = step;
        }

        public void UpdateIsSelected(double deactivationValue)
        {
            // IsSelected becomes false only when Value exactly equals deactivationValue under
            // double comparison; any other value, including one that differs only by rounding,
            // leaves it true.
            IsSelected = (Value == deactivationValue == false);
        }

        public string Id
        {
            get { return _id; }
            set
            {
                // Unlike the other setters, this one raises the notification even when the id is
                // unchanged.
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

        public double Value
        {
            get { return _value; }
            set
            {
                // The equality check only skips in-range values, so an out-of-range value is clamped and
                // stored. Changing Min or Max later does not re-clamp the current value.
                if (_value == value && value <= Max && value >= Min) return;
                _value = value;
                if (_value > Max)
                    _value = Max;
                else if (_value < Min)
                    _value = Min;
                NotifyPropertyChanged(() => Value);
            }
        }

        public double Min
        {
            get { return _min; }
            set
            {
                if (_min == value) return;
                _min = value;
                NotifyPropertyChanged("Min");
            }
        }

        public double Max
        {
            get { return _max; }
            set
            {
                if (_max == value) return;
                _max = value;
                NotifyPropertyChanged("Max");
            }
        }

        public double Step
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
