/*
 * Wraps one monitor parameter as a selectable list entry that exposes its primary variable name
 * and a selection flag. When IsSelected is set to true, the callback given to the constructor is
 * called with this item.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using System;

namespace SimDesigner.ViewModels
{
    public class UDVOnPM : PropertyChangedBase
    {
        private Action<UDVOnPM> onIsSelected;
        private MonitorParameterType _monitorParam;

        public UDVOnPM(MonitorParameterType param, bool isSelected,
            Action<UDVOnPM> onIsSelected)
        {
            MonitorParameter = param;
            // The backing field is assigned directly, so construction neither fires the callback
            // nor raises a notification.
            this.isSelected = isSelected;
            this.onIsSelected = onIsSelected;
        }

        public MonitorParameterType MonitorParameter
        {
            get => _monitorParam;
            set
            {
                // Assigning the value already held raises no notification.
                if (_monitorParam == value)
                {
                    return;
                }

                _monitorParam = value;
                NotifyOfPropertyChange(() => MonitorParameter);
            }
        }

        public string Name
        {
            get { return MonitorParameter.PrimaryVariableName; }
        }

        private int index = 1;

        public int Index
        {
            get { return index; }
            // This raises notifications for Name and IsSelected, not for Index itself.
            set
            {
                index = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // The callback runs only on true. Setting false just notifies, and a notification
                // is raised even when the value is unchanged.
                if (isSelected && onIsSelected != null)
                {
                    onIsSelected(this);
                }

                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public bool IsInitialized { get; set; }
    }
}
