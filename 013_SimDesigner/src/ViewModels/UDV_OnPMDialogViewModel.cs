/*
 * Backs a dialog that edits a list of monitor-parameter definitions, each tied to a variable by
 * its primary name. The constructor wraps the incoming parameters as UDVOnPM items and picks one
 * to select. Every editing property reads and writes the MonitorParameterType of SelectedUDVOnPM
 * and raises change notifications so the view refreshes. UdvsWithoutDef and
 * UdvsWithoutDefSelection offer variables that have no definition yet, and picking one adds it. Ok
 * or Cancel closes the dialog, and the Closed event reports the result through Canceled.
 */
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SimDesigner.ViewModels
{
    public class UDV_OnPMDialogViewModel : ViewModelBase
    {
        private readonly VariableDefinitionsType variables;
        /// <summary>
        /// True only while the SelectedUDVOnPM setter is swapping items. While it is set, MinValue,
        /// MaxValue and MinMaxIncrement report a wide range, and every alarm setter ignores writes.
        /// </summary>
        private bool isSelecting;
        private UDVOnPM selectedUDVOnPM;
        /// <summary>
        /// Index of the first real variable name in UdvsWithoutDef. Index 0 always holds the "add
        /// variable" prompt entry, so selections below this index are ignored.
        /// </summary>
        private int zeroIndex = 1;

        private ObservableCollection<string> udvsWithoutDef = new ObservableCollection<string>();
        private ObservableCollection<UDVOnPM> udvOnPMItems = new ObservableCollection<UDVOnPM>();
        /// <summary>
        /// Starts true, and only Ok clears it, so closing the dialog by any other path reports it
        /// as canceled.
        /// </summary>
        private bool canceled = true;

        /// <summary>
        /// If udvName matches an existing item, that item is selected and the constructor returns.
        /// If udvName is given but not found, a new default definition is created for it. If
        /// udvName is blank, the first item, if any, is selected. variables must be assigned before
        /// any selection, because selecting raises IsNumeric and UdvsWithoutDef reads it.
        /// </summary>
        public UDV_OnPMDialogViewModel(MonitorParameters _monitorParameters, VariableDefinitionsType _variables, string udvName = "")
        {
            // Items are loaded before variables is set; no selection happens in this call.
            AddMonitorParameters(_monitorParameters);
            variables = _variables;               
            if (!string.IsNullOrWhiteSpace(udvName))
            {
                foreach (var mp in UdvOnPMItems)
                {
                    if (mp.MonitorParameter.PrimaryVariableName == udvName)
                    {
                        SelectedUDVOnPM = mp;
                        return;
                    }
                }
                AddMonitorParameter(udvName);
            }
            else
            {
                if (udvOnPMItems.Count > 0)
                {
                    SelectedUDVOnPM = udvOnPMItems[0];
                }

            }
        }

        /// <summary>
        /// Creates a definition with default settings: 0 decimals, limits 0 to 100 and the color
        /// "#FF0000". It appends the item and selects it, so all bound fields switch to the new
        /// item. It passes true as the flag where loaded items pass false.
        /// </summary>
        private void AddMonitorParameter(string udvName)
        {
            UDVOnPM udvOnPM = new UDVOnPM(new MonitorParameterType()
            {
                PrimaryVariableName = udvName,
                Decimals = 0,
                LowerLimit = 0,
                UpperLimit = 100,
                Color = "#FF0000"
            }, true, UdvOnPMSelectedChanged);
            udvOnPMItems.Add(udvOnPM);            
            SelectedUDVOnPM = udvOnPM;          
        }

        /// <summary>
        /// A null _monitorParameters leaves the list empty. Each entry is wrapped using the result
        /// of its Clone(), and UdvOnPMSelectedChanged is handed to every item as its callback.
        /// </summary>
        private void AddMonitorParameters(MonitorParameters _monitorParameters)
        {
            if (_monitorParameters != null)
            {
                foreach (var mp in _monitorParameters.MonitorParameterCol)
                {
                    udvOnPMItems.Add(new UDVOnPM((MonitorParameterType)mp.Clone(), false, UdvOnPMSelectedChanged));
                }
            }
        }

        public bool Editing
        {
            get;set;
        }   

        /// <summary>
        /// Without a selection this shows the "no definition" resource text; otherwise the variable
        /// name is inserted into the header format string.
        /// </summary>
        public string Header
        {
            get
            {
                if (SelectedUDVOnPM == null)
                {
                    return Resources.GUI.NoDefinitionExists;
                }
                return string.Format(Resources.GUI.UDVShowDefinitionHeaderFormat, SelectedUDVOnPM.MonitorParameter.PrimaryVariableName);
            }
        }

        public string Name
        {
            // Shows Title only while IsValidTitle is set, and otherwise falls back to
            // PrimaryVariableName.
            get
            {
                if (SelectedUDVOnPM == null)
                    return null;
                if (SelectedUDVOnPM.MonitorParameter.IsValidTitle)
                {
                    return SelectedUDVOnPM.MonitorParameter.Title;
                }
                return SelectedUDVOnPM.MonitorParameter.PrimaryVariableName;
            }
            // Requires a selection. Blank input only clears IsValidTitle, so the getter falls back
            // to the variable name. Any other value is stored as Title.
            set
            {
                if (SelectedUDVOnPM.MonitorParameter.IsValidTitle && SelectedUDVOnPM.MonitorParameter.Title == value)
                    return;
                if (string.IsNullOrWhiteSpace(value))
                {
                    SelectedUDVOnPM.MonitorParameter.IsValidTitle = false;
                }
                else
                {
                    SelectedUDVOnPM.MonitorParameter.Title = value;
                }
                NotifyOfPropertyChange(() => Name);
            }
        }
    
        public string Unit
        {
            get
            {
                // Null when nothing is selected or the unit is not marked valid.
                return SelectedUDVOnPM?.MonitorParameter.IsValidUnit == true ? SelectedUDVOnPM.MonitorParameter.Unit : null;
            }
            // Requires a selection. Blank input clears IsValidUnit, and non-blank input is stored
            // as Unit.
            set
            {
                if (SelectedUDVOnPM.MonitorParameter.IsValidUnit && SelectedUDVOnPM.MonitorParameter.Unit == value)
                    return;
                if (string.IsNullOrWhiteSpace(value))
                {
                    SelectedUDVOnPM.MonitorParameter.IsValidUnit = false;
                }
                else
                {
                    SelectedUDVOnPM.MonitorParameter.Unit = value;
                }
                NotifyOfPropertyChange(() => Unit);
            }
        }

        public uint Decimals
        {
            get
            {
                return SelectedUDVOnPM?.MonitorParameter.Decimals ?? 0;
            }
            // Requires a selection. MinMaxIncrement is notified as well, because the step size is
            // derived from Decimals.
            set
            {
                if (SelectedUDVOnPM.MonitorParameter.Decimals == value)
                    return;
                SelectedUDVOnPM.MonitorParameter.Decimals = value;
                NotifyOfPropertyChange(() => Decimals);
                NotifyOfPropertyChange(() => MinMaxIncrement);
            }
        }

        public double MinValue
        {
            get
            {
                // During a selection swap this returns int.MinValue so bound controls see a wide
                // lower bound. The real limit is notified again after isSelecting is cleared.
                if (isSelecting)
                    return int.MinValue;
                return SelectedUDVOnPM?.MonitorParameter.LowerLimit ?? 0;
            }
            set
            {
                if (SelectedUDVOnPM.MonitorParameter.LowerLimit == value)
                    return;
                SelectedUDVOnPM.MonitorParameter.LowerLimit = value;
                NotifyOfPropertyChange(() => MinValue);
            }
        }
        public double MaxValue
        {
            get
            {
                // Mirrors MinValue: int.MaxValue while swapping, with the real limit re-notified
                // afterwards.
                if (isSelecting)
                    return int.MaxValue;
                return SelectedUDVOnPM?.MonitorParameter.UpperLimit ?? 0;
            }
            set
            {
                if (SelectedUDVOnPM.MonitorParameter.UpperLimit == value)
                    return;
                SelectedUDVOnPM.MonitorParameter.UpperLimit = value;
                NotifyOfPropertyChange(() => MaxValue);
            }
        }

        /// <summary>
        /// Step for the limit fields, derived from Decimals as 1/10^Decimals. For example, Decimals
        /// 2 gives 0.01 and Decimals 0 gives 1. During a selection swap it returns 0.0001 so that
        /// any value can be shown without being snapped to a step.
        /// </summary>
        public double MinMaxIncrement
        {
            get
            {
                if (isSelecting)
                {
                    return .0001d;
                }
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Decimals != 0)
                {
                    return 1 / Math.Pow(10, SelectedUDVOnPM.MonitorParameter.Decimals);       
                }
                return 1;
            }
        }

        public string Color
        {
            get
            {
                // Black is reported when nothing is selected.
                return SelectedUDVOnPM == null ? "#000000" : SelectedUDVOnPM.MonitorParameter.Color;
            }
            set
            {
                string c = value;
                // A 9-character value in "#AARRGGBB" form keeps "#" and the last six hex digits,
                // which gives "#RRGGBB". Shorter values are stored as they are. The comparison
                // uses the trimmed value, so a change only in alpha is not a change.
                if(value.Length == 9) // get rid of transperancy
                {
                    c = "#" + c.Substring(3);
                }
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Color == c)
                    return;
                SelectedUDVOnPM.MonitorParameter.Color = c;
                NotifyOfPropertyChange(() => Color);
            }
        }
        

        /// <summary>
        /// Looks the selected name up in variables.VariableDefinitionCol with a linear search and
        /// takes the first match. It is true only for int_, double_, DateAndTime and TIME. It is
        /// false with no selection or no matching variable.
        /// </summary>
        public bool IsNumeric
        {
            get
            {
                if(SelectedUDVOnPM != null)
                {
                    foreach (var i in variables.VariableDefinitionCol)
                    {
                        if (i.Name.PrimitiveValue == SelectedUDVOnPM.MonitorParameter.PrimaryVariableName)
                        {
                            return i.Type == VariableTypeEnum.int_ || i.Type == VariableTypeEnum.double_ ||
                                i.Type == VariableTypeEnum.DateAndTime || i.Type == VariableTypeEnum.TIME;
                        }
                    }
                }
                return false;
            }
        }

        public bool HasSelection
        {
            get
            {
                return SelectedUDVOnPM != null;
            }
        }

        public bool LogEvents
        {
            get
            {
                // Event logging counts as on when either the on event or the off event is marked
                // valid.
                return SelectedUDVOnPM != null && (SelectedUDVOnPM.MonitorParameter.IsValidOnEvent || SelectedUDVOnPM.MonitorParameter.IsValidOffEvent);
            }
            // Requires a selection. Turning logging off clears both validity flags. Turning it on
            // fills in only the missing event names, built from Name. For example, a Name of
            // "Speed" gives "Custom.Event.Speed on" and "Custom.Event.Speed off". OnEvent and
            // OffEvent are re-notified because their values change here.
            set
            {
                if (!value)
                {
                    SelectedUDVOnPM.MonitorParameter.IsValidOnEvent = SelectedUDVOnPM.MonitorParameter.IsValidOffEvent = false;
                }
                else
                {
                    if (!SelectedUDVOnPM.MonitorParameter.IsValidOnEvent)
                        SelectedUDVOnPM.MonitorParameter.OnEvent = "Custom.Event." + Name + " on";
                    if (!SelectedUDVOnPM.MonitorParameter.IsValidOffEvent)
                        SelectedUDVOnPM.MonitorParameter.OffEvent = "Custom.Event." + Name + " off";
                }
                NotifyOfPropertyChange(() => LogEvents);
                NotifyOfPropertyChange(() => OnEvent);
                NotifyOfPropertyChange(() => OffEvent);
            }
        }

        public string OnEvent
        {
            get
            {
                if (SelectedUDVOnPM != null)
                {
                    if (SelectedUDVOnPM.MonitorParameter.IsValidOnEvent)
                    {
                        // The "Custom.Event." prefix is removed for display, so
                        // "Custom.Event.Speed on" shows as "Speed on".
                        return SelectedUDVOnPM.MonitorParameter.OnEvent.Replace("Custom.Event.", "");
                    }
                }
                return null;
            }
            // Requires a selection. Blank input clears IsValidOnEvent, and any other value is
            // stored as given.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    SelectedUDVOnPM.MonitorParameter.IsValidOnEvent = false;
                }
                else
                {
                    SelectedUDVOnPM.MonitorParameter.OnEvent = value;
                }
                NotifyOfPropertyChange(() => OnEvent);
            }
        }

        public string OffEvent
        {
            get
            {
                if (SelectedUDVOnPM != null)
                {
                    if (SelectedUDVOnPM.MonitorParameter.IsValidOffEvent)
                    {
                        // Same display rule as OnEvent: the "Custom.Event." prefix is removed.
                        return SelectedUDVOnPM.MonitorParameter.OffEvent.Replace("Custom.Event.", "");
                    }
                }
                return null;
            }
            // Requires a selection. Blank input clears IsValidOffEvent, and any other value is
            // stored as given.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    SelectedUDVOnPM.MonitorParameter.IsValidOffEvent = false;
                }
                else
                {
                    SelectedUDVOnPM.MonitorParameter.OffEvent = value;
                }
                NotifyOfPropertyChange(() => OffEvent);
            }
        }

        public bool HasAlarm
        {
            get
            {
                return HasLowAlarm || HasHighAlarm;
            }
        }

        public string AlarmText
        {
            get
            {
                // Null when there is no selection, no Alarms object, or the alarm text is not
                // marked valid.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null)
                {
                    if(SelectedUDVOnPM.MonitorParameter.Alarms.IsValidAlarmText)
                    {
                        return SelectedUDVOnPM.MonitorParameter.Alarms.AlarmText;
                    }

                }
                return null;
            }
            set
            {
                // Writes are ignored while Alarms is null, so text can only be set once at least
                // one alarm exists. Blank input clears IsValidAlarmText.
                if(SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null)
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        SelectedUDVOnPM.MonitorParameter.Alarms.IsValidAlarmText = false;
                    }
                    else
                    {
                        SelectedUDVOnPM.MonitorParameter.Alarms.AlarmText = value;
                    }
                    NotifyOfPropertyChange(() => AlarmText);
                }
            }
        }

        public bool AlarmsAreSevere
        {
            get
            {
                // True only when the flag is both marked valid and set. Null Alarms or no
                // selection yields false.
                return SelectedUDVOnPM?.MonitorParameter.Alarms?.IsValidAlarmsAreSevere == true && SelectedUDVOnPM.MonitorParameter.Alarms.AlarmsAreSevere;
            }
            set
            {
                // Off only clears the validity flag. On sets AlarmsAreSevere to true.
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Alarms == null)
                    return;
                if (!value)
                {
                    SelectedUDVOnPM.MonitorParameter.Alarms.IsValidAlarmsAreSevere = false;
                }
                else
                {
                    SelectedUDVOnPM.MonitorParameter.Alarms.AlarmsAreSevere = true;
                }
                NotifyOfPropertyChange(() => AlarmsAreSevere);
            }

        }

        /// <summary>
        /// Re-notifies every alarm-related property together. Adding or removing either alarm can
        /// create or drop the whole Alarms object, which changes what all of these getters return.
        /// </summary>
        public void RefreshAlarms()
        {
            NotifyOfPropertyChange(() => HasAlarm);
            NotifyOfPropertyChange(() => HasLowAlarm);
            NotifyOfPropertyChange(() => HasHighAlarm);
            NotifyOfPropertyChange(() => AlarmText);
            NotifyOfPropertyChange(() => AlarmsAreSevere);
            NotifyOfPropertyChange(() => LowAlarmStepSize);
            NotifyOfPropertyChange(() => LowAlarmDefaultLevel);
            NotifyOfPropertyChange(() => LowAlarmMinLevel);
            NotifyOfPropertyChange(() => LowAlarmMaxLevel);
            NotifyOfPropertyChange(() => HighAlarmStepSize);
            NotifyOfPropertyChange(() => HighAlarmDefaultLevel);
            NotifyOfPropertyChange(() => HighAlarmMinLevel);
            NotifyOfPropertyChange(() => HighAlarmMaxLevel);
        }

        public bool HasLowAlarm
        {
            get
            {
                // Alarms stays null whenever neither alarm exists, so a null Alarms object also
                // means no low alarm.
                return SelectedUDVOnPM?.MonitorParameter.Alarms?.LowAlarm != null;
            }
            // Requires a selection. Removing the low alarm also drops the Alarms object when the
            // high alarm is already absent, which keeps the rule that Alarms is null if and only
            // if neither alarm exists. Enabling it creates Alarms first if needed and keeps any
            // existing low alarm.
            set
            {
                if (!value)
                {
                    if (SelectedUDVOnPM.MonitorParameter.Alarms != null)
                    {
                        SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm = null;
                        if (SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm == null)
                        {
                            SelectedUDVOnPM.MonitorParameter.Alarms = null;
                        }
                    }
                }
                else
                {
                    AddAlarmsIfNeeded();
                    SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm = CreateAlarmIfNeeded(SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm, true);
                }
                RefreshAlarms();
            }
        }

        public bool HasHighAlarm
        {
            get
            {
                return SelectedUDVOnPM?.MonitorParameter.Alarms?.HighAlarm != null;
            }
            // Mirror of HasLowAlarm for the high limit. Removing it drops Alarms when no low alarm
            // remains, and enabling it keeps an existing high alarm.
            set
            {
                if (!value)
                {
                    if (SelectedUDVOnPM.MonitorParameter.Alarms != null)
                    {
                        SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm = null;
                        if (SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm == null)
                        {
                            SelectedUDVOnPM.MonitorParameter.Alarms = null;
                        }
                    }
                }
                else
                {
                    AddAlarmsIfNeeded();
                    SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm = CreateAlarmIfNeeded(SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm, false);
                }
                RefreshAlarms();
            }
        }

        public double LowAlarmStepSize
        {
            get
            {
                // Defaults to 1 when there is no low alarm to read from.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null && SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm != null)
                {
                    return SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm.StepSize;
                }
                return 1;
            }
            set
            {
                // Ignored during a selection swap, so a value written back by a bound control
                // while items change never lands on the newly selected item.
                if(isSelecting)
                {
                    return;
                }
                // With no low alarm there is nothing to store, so the write is dropped silently.
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Alarms == null ||  SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm == null)
                    return;
                SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm.StepSize = value;
                NotifyOfPropertyChange(() => LowAlarmStepSize);
            }
        }

        public double HighAlarmStepSize
        {
            get
            {
                // Defaults to 1 when there is no high alarm.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null && SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm != null)
                {
                    return SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm.StepSize;
                }
                return 1;
            }
            set
            {
                // Same swap guard as the low step size.
                if (isSelecting)
                {
                    return;
                }
                if (SelectedUDVOnPM == null ||SelectedUDVOnPM.MonitorParameter.Alarms == null || SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm == null)
                    return;
                SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm.StepSize = value;
                NotifyOfPropertyChange(() => HighAlarmStepSize);
            }
        }
        
        public double LowAlarmDefaultLevel
        {
            get
            {
                // Falls back to the parameter's lower limit, which is int.MinValue during a
                // selection swap.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null && SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm != null)
                {
                    return SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm.DefaultAlarmLimit;
                }
                return MinValue;
            }
            set
            {
                // Write dropped while swapping, or when there is no low alarm.
                if (isSelecting)
                {
                    return;
                }
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Alarms == null ||SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm == null)
                    return;
                SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm.DefaultAlarmLimit = value;
                NotifyOfPropertyChange(() => LowAlarmDefaultLevel);
            }
        }

        public double HighAlarmDefaultLevel
        {
            get
            {
                // Falls back to the parameter's upper limit, which is int.MaxValue during a
                // selection swap.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null && SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm != null)
                {
                    return SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm.DefaultAlarmLimit;
                }
                return MaxValue;
            }
            set
            {
                // Write dropped while swapping, or when there is no high alarm.
                if (isSelecting)
                {
                    return;
                }
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Alarms == null || SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm == null)
                    return;
                SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm.DefaultAlarmLimit = value;
                NotifyOfPropertyChange(() => HighAlarmDefaultLevel);
            }
        }
      
       

        public double LowAlarmMinLevel
        {
            get
            {
                // Without a low alarm this falls back to MinValue, the same fallback used by the
                // high alarm's minimum.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null && SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm != null)
                {
                    return SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm.MinValue;
                }
                return MinValue;
            }
            set
            {
                // Ignored while swapping or when no low alarm exists.
                if (isSelecting)
                {
                    return;
                }
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Alarms == null || SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm == null)
                    return;
                SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm.MinValue = value;
                NotifyOfPropertyChange(() => LowAlarmMinLevel);
            }
        }

        public double HighAlarmMinLevel
        {
            get
            {
                // Without a high alarm this falls back to MinValue.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null && SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm != null)
                {
                    return SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm.MinValue;
                }
                return MinValue;
            }
            set
            {
                // Ignored while swapping or when no high alarm exists.
                if (isSelecting)
                {
                    return;
                }
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Alarms == null || SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm == null)
                    return;
                SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm.MinValue = value;
                NotifyOfPropertyChange(() => HighAlarmMinLevel);
            }
        }

        public double LowAlarmMaxLevel
        {
            get
            {
                // Without a low alarm this falls back to MaxValue.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null && SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm != null)
                {
                    return SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm.MaxValue;
                }
                return MaxValue;
            }
            set
            {
                // Ignored while swapping or when no low alarm exists.
                if (isSelecting)
                {
                    return;
                }
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Alarms == null || SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm == null)
                    return;
                SelectedUDVOnPM.MonitorParameter.Alarms.LowAlarm.MaxValue = value;
                NotifyOfPropertyChange(() => LowAlarmMaxLevel);
            }
        }

        public double HighAlarmMaxLevel
        {
            get
            {
                // Without a high alarm this falls back to MaxValue.
                if (SelectedUDVOnPM != null && SelectedUDVOnPM.MonitorParameter.Alarms != null && SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm != null)
                {
                    return SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm.MaxValue;
                }
                return MaxValue;
            }
            set
            {
                // Ignored while swapping or when no high alarm exists.
                if (isSelecting)
                {
                    return;
                }
                if (SelectedUDVOnPM == null || SelectedUDVOnPM.MonitorParameter.Alarms == null || SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm == null)
                    return;
                SelectedUDVOnPM.MonitorParameter.Alarms.HighAlarm.MaxValue = value;
                NotifyOfPropertyChange(() => HighAlarmMaxLevel);
            }
        }




        /// <summary>
        /// Requires a selection. A new Alarms object starts as not severe, with its alarm text set
        /// to the current display Name. An existing object is left untouched.
        /// </summary>
        private void AddAlarmsIfNeeded()
        {
            if(SelectedUDVOnPM.MonitorParameter.Alarms == null)
            {
                SelectedUDVOnPM.MonitorParameter.Alarms = new AlarmType();
                SelectedUDVOnPM.MonitorParameter.Alarms.AlarmsAreSevere = false;
                SelectedUDVOnPM.MonitorParameter.Alarms.AlarmText = Name;
            }
        }

        /// <summary>
        /// Returns an existing alarm unchanged. A new one splits the limit range into 20 steps and
        /// spans the lowest or highest 5 of them. For example, with limits 0 to 100 the step is 5:
        /// a low alarm gets a range of 0 to 25 with a default of 25, and a high alarm gets a range
        /// of 75 to 100 with a default of 75.
        /// </summary>
        private AlarmLimitType CreateAlarmIfNeeded(AlarmLimitType alarm, bool isLow)
        {
            if (alarm == null)
            {
                alarm = new AlarmLimitType();

                double diff = MaxValue - MinValue;
                alarm.StepSize = diff / 20;
                if (isLow)
                {
                    alarm.MaxValue = MinValue + 5 * alarm.StepSize;
                    alarm.MinValue = MinValue;
                    alarm.DefaultAlarmLimit = alarm.MaxValue;
                }
                else
                {
                    alarm.MaxValue = MaxValue;
                    alarm.MinValue = MaxValue - 5 * alarm.StepSize;
                    alarm.DefaultAlarmLimit = alarm.MinValue;
                }
            }
            return alarm;
        }

        public bool CanAddDefs
        {
            get
            {
                // Adding through the selector is offered only while fewer than three items exist.
                // UdvsWithoutDef must also hold a real variable beyond the prompt entry at index
                // 0.
                return udvOnPMItems.Count < 3 && udvsWithoutDef.Count > zeroIndex;
            }
        }

        /// <summary>
        /// Always reads 0, so a bound selector returns to the prompt entry after each pick.
        /// </summary>
        public int UdvsWithoutDefSelection
        {
            get
            {
                return 0;
            }
            set
            {
                // Only indices from zeroIndex up to the end of the list add a definition for that
                // variable name. The selection is notified again in every case, so the selector
                // snaps back to index 0 even when nothing was added.
                if (value >= zeroIndex && udvsWithoutDef.Count > value)
                {
                    zeroIndex = 1;
                    AddMonitorParameter(udvsWithoutDef[value]);
                    NotifyOfPropertyChange(() => UdvsWithoutDefSelection);
                    NotifyOfPropertyChange(() => UdvsWithoutDef);
                    NotifyOfPropertyChange(() => CanAddDefs);  
                }
                NotifyOfPropertyChange(() => UdvsWithoutDefSelection);
            }
        }

        /// <summary>
        /// Rebuilt on every read. The list holds the prompt entry followed by each variable in
        /// variables that no item references by PrimaryVariableName.
        /// </summary>
        public ObservableCollection<string> UdvsWithoutDef
        {
            get
            {
                
                List<string> udvs = new List<string>();
                udvs.Add(Resources.GUI.AddVariable);
                foreach (var i in variables.VariableDefinitionCol)
                {
                    bool found = false;
                    foreach (var m in UdvOnPMItems)
                    {
                        if (m.MonitorParameter.PrimaryVariableName == i.Name.PrimitiveValue)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        udvs.Add(i.Name.PrimitiveValue);
                    }
                }

                // The stored collection is replaced only when the count differs or an entry is
                // missing. An unchanged list keeps the same instance, so a bound selector is not
                // reset on every read.
                bool different = udvs.Count != udvsWithoutDef.Count;
                if (!different)
                {
                    foreach (var i in udvs)
                    {
                        bool found = false;
                        foreach (var k in udvsWithoutDef)
                        {
                            found |= k == i;
                        }
                        if (!found)
                        {
                            different = true;
                            break;
                        }
                    }
                }
                if (different)
                {
                    NotifyOfPropertyChange(() => UdvsWithoutDefSelection);

                    udvsWithoutDef = new ObservableCollection<string>();
                    foreach (var i in udvs)
                    {
                        udvsWithoutDef.Add(i);
                    }
                }
                return udvsWithoutDef;
            }

        }

        public ObservableCollection<UDVOnPM> UdvOnPMItems
        {
            get
            {
                return udvOnPMItems;
            }
        }

        /// <summary>
        /// Setting the same item does nothing. This setter does not clear IsSelected on the
        /// previous item; UdvOnPMSelectedChanged is the method that clears it on the others.
        /// </summary>
        public UDVOnPM SelectedUDVOnPM
        {
            get
            {
                return selectedUDVOnPM;
            }
            set
            {
                if (selectedUDVOnPM == value)
                    return;
                // All bound properties are first notified while isSelecting is set, which widens
                // the limit ranges and blocks alarm writes. After the flag is cleared, the limits,
                // the increment and the alarms are notified a second time with their real values.
                // This order lets bound controls accept the new item's values without clamping
                // them to the old item's range.
                isSelecting = true;
                selectedUDVOnPM = value;
                if (value != null)
                {
                    selectedUDVOnPM.IsSelected = true;
                }
                NotifyOfPropertyChange(() => SelectedUDVOnPM);
                NotifyOfPropertyChange(() => HasSelection);
                NotifyOfPropertyChange(() => Header);
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => Unit);
                NotifyOfPropertyChange(() => Color);
                NotifyOfPropertyChange(() => Decimals);
                NotifyOfPropertyChange(() => MinValue);
                NotifyOfPropertyChange(() => MaxValue);
                NotifyOfPropertyChange(() => MinMaxIncrement);
                NotifyOfPropertyChange(() => IsNumeric);
                NotifyOfPropertyChange(() => LogEvents);
                NotifyOfPropertyChange(() => OnEvent);
                NotifyOfPropertyChange(() => OffEvent); 
                RefreshAlarms();
                isSelecting = false;
                NotifyOfPropertyChange(() => MinValue);
                NotifyOfPropertyChange(() => MaxValue);
                NotifyOfPropertyChange(() => MinMaxIncrement);
                RefreshAlarms();
            }
        }

        public void AddUdvOnPM()
        {
        }

        /// <summary>
        /// Renumbers Index from 1 in list order and clears IsSelected on every item whose Name
        /// differs from e's. Items are matched by Name, not by reference.
        /// </summary>
        private void UdvOnPMSelectedChanged(UDVOnPM e)
        {
            int i = 1;
            foreach (var j in UdvOnPMItems)
            {
                j.Index = i++;
                if (j.Name != e.Name)
                {
                    j.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// The previous selection is captured before removal. The first remaining item is selected
        /// only when the deleted item was the selected one; an empty list clears the selection. The
        /// removed variable becomes available again, so UdvsWithoutDef and CanAddDefs are
        /// re-notified.
        /// </summary>
        public void DeleteUdvOnPM(UDVOnPM pmDef)
        {
            UDVOnPM temp = SelectedUDVOnPM;
            udvOnPMItems.Remove(pmDef);
            if (udvOnPMItems.Count > 0)
            {
                if (pmDef == temp)
                    SelectedUDVOnPM = udvOnPMItems[0];
            }
            else
            {
                SelectedUDVOnPM = null;
            }
            NotifyOfPropertyChange(() => UdvsWithoutDef);
            NotifyOfPropertyChange(() => CanAddDefs);
        }

        /// <summary>
        /// i &lt;= 0 covers both an item not in the list (-1) and an item already first. The item
        /// is re-inserted one slot earlier and then selected.
        /// </summary>
        public void MoveUp(UDVOnPM pmDef)
        {
            int i = udvOnPMItems.IndexOf(pmDef);
            if (i <= 0)
                return;
            udvOnPMItems.RemoveAt(i);
            udvOnPMItems.Insert(i - 1, pmDef);
            SelectedUDVOnPM = pmDef;
            SelectedUDVOnPM.IsSelected = true;
            NotifyOfPropertyChange(() => UdvOnPMItems);
        }

        /// <summary>
        /// Returns for an item not in the list or already last. Otherwise the item is re-inserted
        /// one slot later and selected.
        /// </summary>
        public void MoveDown(UDVOnPM pmDef)
        {
            int i = udvOnPMItems.IndexOf(pmDef);
            if (i < 0)
                return;
            if (i == udvOnPMItems.Count - 1)
                return;
            udvOnPMItems.RemoveAt(i);
            udvOnPMItems.Insert(i + 1, pmDef);
            SelectedUDVOnPM = pmDef;
            SelectedUDVOnPM.IsSelected = true;
            NotifyOfPropertyChange(() => UdvOnPMItems);
        }





        public bool Canceled
        {
            get
            {
                return canceled;
            }
        }


        /// <summary>
        /// Canceled is cleared before the close request so that OnDeactivateAsync reports the
        /// dialog as accepted.
        /// </summary>
        public void Ok()
        {
            canceled = false;
            TryCloseAsync();
        }

        public void Cancel()
        {
            TryCloseAsync();
        }

        public event ClosedEventHandler Closed;    

        /// <summary>
        /// Closed is raised only on a real close, not on a plain deactivation, and it carries the
        /// Canceled flag. The base implementation runs afterwards in every case.
        /// </summary>
        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if(close)
            {
                if (Closed != null)
                {
                    Closed.Invoke(this, Canceled);
                }
            }
            return base.OnDeactivateAsync(close, cancellationToken);
        }
    }
}
