/*
 * Edits a timeout condition: the clock it measures, the comparison operator and the seconds. For
 * relative-timer conditions it lists the scenario's timer variables and selects the one whose name
 * matches the stored TimerId. Choosing a timer writes TimerId, type, seconds and operator back to
 * the condition. The constructor runs in a fixed order. It first blanks an invalid TimerId, then
 * selects a timer, which may already set the operator, and only then fills an operator that is
 * still invalid. DoCheckTimeoutItems opens the timer dialog when no timers exist and redoes the
 * selection if the dialog is not canceled.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

using SimDesigner.DataModels;
using SimDesigner.Resources;
using System.Linq;
using Application = SimDesigner.Resources.Application;

namespace SimDesigner.ViewModels;

public class TimeoutConditionViewModel : ConditionBaseViewModel
{
    readonly TimeoutConditionType condition;

    public TimeoutConditionViewModel(ConditionColumn container, AnyConditionType anyCondition) : base(container, anyCondition)
    {
        condition = anyCondition.TimeoutCondition;
        if (condition == null)
            throw new Exception("TimeoutConditionViewModel called with invalid argument (must be of type TimeoutConditionType");

        // A blank TimerId matches no timer, so SetupTimeoutItems falls back to the first timer in
        // the scenario.
        if (!condition.IsValidTimerId) condition.TimerId = "";
        SetupTimeoutItems();
        // The operator is checked again here because selecting a timer through the Timeout setter
        // may already have set it.
        if (!condition.IsValidTestOperator) UpdateTestOperator();
    }

    public ICommand CheckTimeoutItems
    {
        get { return new DelegateCommand(o => DoCheckTimeoutItems()); }
    }

    public void DoCheckTimeoutItems()
    {
        // The list check means this only triggers when the scenario defines no timer variables at
        // all.
        if (IsTimeoutChoice && !TimeoutItems.Where(t => t.TimerId == condition.TimerId).Any() && TimeoutItems.Count == 0)
        {
            // After the dialog is confirmed, TimeoutItems is rebuilt, because an empty cached list
            // is re-read on access, and a timer is selected again.
            ClosedEventHandler onClosedEventHandler = delegate (object sender, bool canceled)
            {
                if (!canceled)
                {
                    SetupTimeoutItems();
                }
            };
            ResourcesDialogViewModel.TimerDialog(Globals.Shell.GetScenario(), onClosedEventHandler);
        }
    }

    private void SetupTimeoutItems()
    {
        if (IsTimeoutChoice)
        {
            var items = TimeoutItems.Where(t => t.TimerId == condition.TimerId);
            if (!items.Any())
            {
                // The fallback assigns through the Timeout setter, which overwrites the
                // condition's TimerId, seconds and operator. When nothing was selected yet,
                // assigning null does nothing because the setter returns on equal values.
                if (TimeoutItems.Count > 0)
                {
                    Timeout = TimeoutItems.First();
                }
                else
                {
                    Timeout = null;
                }
            }
            else
            {
                // A match is stored in the field directly, so the condition keeps its saved
                // seconds and operator and no notifications fire.
                timeout = items.First();
            }
        }
    }

    public override string DefaultDescription
    {
        get
        {
            // Each relative type maps to a special event id for its label. Any other value falls
            // back to the translated enum.
            switch (condition.TypeOfTimeout)
            {
                case TimeoutEnum.RELATIVE_EXECUTION_ELEMENT: return Localization.TranslateEventId(IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInState.ToString());
                case TimeoutEnum.RELATIVE_HANDLER: return Localization.TranslateEventId(IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInHandler.ToString());
                case TimeoutEnum.RELATIVE_SCENARIO: return Localization.TranslateEventId(IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInScenario.ToString());
                case TimeoutEnum.RELATIVE_TIMER: return Localization.TranslateEventId(IdPrefix.ZalrevelEventSpecial + SpecialEventId.Timer.ToString());
                case TimeoutEnum.RELATIVE_VIEW: return Localization.TranslateEventId(IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInPhase.ToString());
                default: return condition.TypeOfTimeout.TranslateEnum();
            }
        }
    }

    /// <summary>
    /// Uses TimerId even for non-timer types, where it has been blanked.
    /// </summary>
    public override string FullDescription => $"{condition.TimerId} {Application._is} {condition.TestOperator.TranslateEnum()} {Timeout_Seconds.SecondsToMinutes(true)}";

    public bool IsTimeoutChoice => condition.TypeOfTimeout == TimeoutEnum.RELATIVE_TIMER;

    /// <summary>
    /// For the four non-timer types with an invalid operator, EXCEEDS_VALUE is set. In every other
    /// case the operator follows the selected timer's direction: an up timer gives EXCEEDS_VALUE,
    /// and a down timer or no selection gives DROPS_BELOW_VALUE. A valid operator is therefore
    /// overwritten when called from the Timeout setter.
    /// </summary>
    private void UpdateTestOperator()
    {
        if (!condition.IsValidTestOperator)
        {
            if (condition.TypeOfTimeout == TimeoutEnum.RELATIVE_SCENARIO ||
                condition.TypeOfTimeout == TimeoutEnum.RELATIVE_EXECUTION_ELEMENT ||
                condition.TypeOfTimeout == TimeoutEnum.RELATIVE_HANDLER ||
                condition.TypeOfTimeout == TimeoutEnum.RELATIVE_VIEW)
            {
                condition.TestOperator = TimeoutOperatorEnum.EXCEEDS_VALUE;
                return;
            }
        }

        condition.TestOperator = (timeout != null && timeout.IsUpTimer ? TimeoutOperatorEnum.EXCEEDS_VALUE : TimeoutOperatorEnum.DROPS_BELOW_VALUE);
    }

    private TimeoutChoice timeout;

    public TimeoutChoice Timeout
    {
        get
        {
            return timeout;
        }

        set
        {
            if (value == timeout)
            {
                return;
            }

            timeout = value;
            condition.TimerId = timeout.TimerId;
            // The type is forced to RELATIVE_TIMER before UpdateTestOperator runs, so the
            // timer-direction branch decides the operator. The seconds are reset from the timer's
            // initial value; for example, "45" gives 45 and an unparsable value gives 1.
            condition.TypeOfTimeout = TimeoutEnum.RELATIVE_TIMER;
            condition.Seconds = timeout.InitialValue;
            UpdateTestOperator();
            // Every property derived from the selection is refreshed, because the setter changes
            // several condition fields at once.
            NotifyOfPropertyChange(() => TimeoutItems);
            NotifyOfPropertyChange(() => Timeout);
            NotifyOfPropertyChange(() => TestOperator);
            NotifyOfPropertyChange(() => CountDirectionText);
            NotifyOfPropertyChange(() => Timeout_Seconds);
            NotifyOfPropertyChange(() => DefaultDescription);
            NotifyOfPropertyChange(() => ConditionTypeName);
        }
    }

    private List<TimeoutChoice> timeoutItems;

    public List<TimeoutChoice> TimeoutItems
    {
        get
        {
            // The cached list is rebuilt only when it is null or empty. Timers added after a
            // non-empty read therefore do not appear.
            if (timeoutItems == null || timeoutItems.Count == 0)
            {
                timeoutItems = new List<TimeoutChoice>();
                if (Container.Scenario.UserDefinedVariables != null)
                {
                    foreach (var v in Container.Scenario.UserDefinedVariables)
                    {
                        // Only timer variables are passed on, because the TimeoutChoice
                        // constructor throws for any other type.
                        if ((v.Type == VariableTypeEnum.TIMER_UP) || (v.Type == VariableTypeEnum.TIMER_DOWN))
                        {
                            timeoutItems.Add(new TimeoutChoice(v));
                        }
                    }
                }
            }
            return timeoutItems;
        }
    }

    public TimeoutOperatorEnum TestOperator
    {
        get
        {
            return condition.TestOperator;
        }
        set
        {
            if (value == condition.TestOperator)
            {
                return;
            }

            condition.TestOperator = value;

            NotifyOfPropertyChange(() => TestOperator);
        }
    }

    public List<TimeoutOperatorEnum> TestOperatorItems => Tools.GetNames<TimeoutOperatorEnum>();

    /// <summary>
    /// Empty while no timer is selected.
    /// </summary>
    public string CountDirectionText => timeout is null ? "" : (timeout.IsUpTimer ? TimerTypeEnum.CountUp : TimerTypeEnum.CountDown).TranslateEnum();

    public uint Timeout_Seconds
    {
        get
        {
            return condition.Seconds;
        }
        set
        {
            // There is no equality check, so every assignment raises a notification.
            condition.Seconds = value;
            NotifyOfPropertyChange(() => Timeout_Seconds);
        }
    }

    /// <summary>
    /// The auto-detect image is hidden: it has no source, zero width and no tooltip.
    /// </summary>
    public string AutoDetectImageSource => "";

    public GridLength AutoDetectImageWidth => new GridLength(0);

    public string AutoDetectTooltip => "";
}
