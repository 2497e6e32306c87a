/*
 * Edits a simple condition held inside an AnyConditionType and mirrors its fields as notifying
 * properties for a condition column. The constructor loads the count settings, the time-limit flag
 * and the timeout choice from the wrapped condition. The TrueWhen, Timeout_Seconds and IdToTest
 * setters write straight through to the condition. The timeout choice, count operator and limit
 * are held locally until FlushToAnyCondition copies them back. GetAnyCondition flushes these
 * values, then returns the same wrapper or builds a new one when the nth-time flag no longer
 * matches whether an EventCountCondition exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

using SimDesigner.DataModels;
using SimDesigner.Resources;
using Application = SimDesigner.Resources.Application;

namespace SimDesigner.ViewModels;

public class SimpleConditionViewModel : ConditionBaseViewModel
{
    private ISimpleConditionType condition;

    public SimpleConditionViewModel(ConditionColumn container, AnyConditionType anyCondition) : base(container, anyCondition)
    {
        // A null result means the wrapper holds no simple condition, and nothing below can work
        // without one, so construction fails.
        condition = AnyCondition.GetBaseInterface<ISimpleConditionType>();
        if (condition == null)
        {
            throw new Exception("SimpleConditionViewModel called with invalid argument (must be of type SimpleConditionType");
        }

        // An existing count condition means occurrences are counted, so the nth-time flag,
        // operator and limit are loaded from it.
        if (AnyCondition.EventCountCondition != null)
        {
            IsNthTime = true;
            Limit = AnyCondition.EventCountCondition.Limit;
            TestOperator = AnyCondition.EventCountCondition.TestOperator;
        }

        // Any TrueWhen other than NONE means a time limit is set; the field is assigned directly
        // so the IsTimeLimit setter cannot overwrite TrueWhen or Timeout_Seconds.
        isTimeLimit = condition.TrueWhen != TrueWhenEnum.NONE;
        if (!condition.IsValidTimerId) condition.TimerId = "";
        // An invalid type becomes NONE, which no entry of TimeoutItems carries, so the search
        // below falls back to the first choice.
        if (!condition.IsValidTypeOfTimeout) condition.TypeOfTimeout = TimeoutEnum.NONE;

        // Picks the first choice with the same timeout type; for RELATIVE_TIMER the timer id must
        // also match.
        foreach (var timeoutItem in TimeoutItems)
        {
            if (condition.TypeOfTimeout == timeoutItem.TypeOfTimeout)
            {
                if (timeoutItem.TypeOfTimeout != TimeoutEnum.RELATIVE_TIMER || timeoutItem.TimerId == condition.TimerId)
                {
                    timeout = timeoutItem;
                    break;
                }
            }
        }

        // TimeoutItems[0] throws if no choice is available at all.
        if (timeout == null) timeout = TimeoutItems[0];

        // Read after the count operator, so a single-value condition's own operator wins when both
        // exist.
        if (condition is SingleValueConditionType singleCondition)
        {
            TestOperator = singleCondition.TestOperator;
        }

        // The image and its column width depend on IdToTest, which is only known now, so bindings
        // are refreshed.
        NotifyOfPropertyChange(() => AutoDetectImageSource);
        NotifyOfPropertyChange(() => AutoDetectImageWidth);
    }

    /// <summary>
    /// TrueWhen, Timeout_Seconds and IdToTest need no copy here, because their setters already
    /// write through.
    /// </summary>
    protected void FlushToAnyCondition()
    {
        condition.TypeOfTimeout = timeout.TypeOfTimeout;
        condition.TimerId = timeout.TimerId;

        if (AnyCondition.EventCountCondition != null)
        {
            AnyCondition.EventCountCondition.TestOperator = TestOperator;
            AnyCondition.EventCountCondition.Limit = Limit;
        }

        if (condition is SingleValueConditionType singleCondition)
        {
            singleCondition.TestOperator = TestOperator;
        }
    }

    public override AnyConditionType GetAnyCondition()
    {
        FlushToAnyCondition();

        // Counting was switched on but the wrapper has no count condition, so a new wrapper is
        // built with the simple fields copied and pointing to the column's next id.
        if (isNthTime && AnyCondition.EventCountCondition == null)
        {
            return new AnyConditionType
            {
                EventCountCondition = new EventCountConditionType
                {
                    NextExecutionElementStorageId = Container.NextId,
                    TrueWhen = condition.TrueWhen,
                    Timeout_Seconds = condition.Timeout_Seconds,
                    IdToTest = condition.IdToTest,
                    TypeOfTimeout = condition.TypeOfTimeout,
                    TimerId = condition.TimerId,
                    MustBeTrueFor_Seconds = condition.MustBeTrueFor_Seconds,
                    TestOperator = TestOperator,
                    Limit = Limit
                }
            };
        }

        // Counting was switched off on a count condition, so ConditionFacade builds a fresh
        // condition for the tested id and the simple fields are copied onto it when it exposes the
        // simple interface.
        if (!isNthTime && AnyCondition.EventCountCondition != null)
        {
            var newCondition = ConditionFacade.CreateAnyCondition(IdToTest, Container.NextId);
            var newSimple = newCondition.GetBaseInterface<ISimpleConditionType>();
            if (newSimple != null)
            {
                newSimple.NextExecutionElementStorageId = Container.NextId;
                newSimple.TrueWhen = condition.TrueWhen;
                newSimple.Timeout_Seconds = condition.Timeout_Seconds;
                newSimple.IdToTest = condition.IdToTest;
                newSimple.TypeOfTimeout = condition.TypeOfTimeout;
                newSimple.TimerId = condition.TimerId;
                newSimple.MustBeTrueFor_Seconds = condition.MustBeTrueFor_Seconds;
            }

            // If the facade still produced a count condition, the current operator and limit are
            // applied to it.
            if (newCondition.EventCountCondition != null)
            {
                newCondition.EventCountCondition.TestOperator = TestOperator;
                newCondition.EventCountCondition.Limit = Limit;
            }

            return newCondition;
        }

        // The flag and the wrapper agree, so the flushed original is returned.
        return AnyCondition;
    }

    public override string DefaultDescription => IdPrefix.RemovePrefix(FindEventName(condition.IdToTest));

    public string AutoDetectImageSource => FindAutoDetectImageSource(condition.IdToTest);
    /// <summary>
    /// The image column collapses to zero width when no image is found and is 40 wide otherwise.
    /// </summary>
    public GridLength AutoDetectImageWidth => FindAutoDetectImageSource(condition.IdToTest) == "" ? new GridLength(0) : new GridLength(40);

    public string AutoDetectTooltip
    {
        get
        {
            var res = "";
            if (AutoDetectImageSource != "")
            {
                // Searches for "_e" or "_s" after the first character: for example, a source
                // "icon_e.png" gives the event text, while a match at index 0 is ignored. "_e" is
                // tested first, so a name holding both markers gets the event text.
                if (AutoDetectImageSource.ToLower().IndexOf("_e") > 0)
                {
                    return Application.EventLibrary_AutodetectedEvent;
                }
                if (AutoDetectImageSource.ToLowerInvariant().IndexOf("_s") > 0)
                {
                    return Application.EventLibrary_AutodetectedSubevent;
                }
            }

            // Empty when there is no image or neither marker appears.
            return res;
        }
    }

    public override string FullDescription
    {
        get
        {
            // Parts are joined with "; ": first the count test, then either the NEVER text alone
            // or TrueWhen with the timeout choice, comparison text and duration; the result is
            // empty when neither part applies.
            List<string> res = new List<string>();

            if (IsNthTime)
            {
                res.Add(string.Format(Application.SimpleConditionViewModel_CountTestValue, TestOperator.TranslateEnum(), Limit));
            }
            if (IsTimeLimit)
            {
                if (TrueWhen == TrueWhenEnum.NEVER)
                {
                    res.Add(TrueWhen.TranslateEnum());
                }
                else
                {
                    res.Add(string.Format(Application.Text_0_andTheTimeLimitIs_1_2_3, TrueWhen.TranslateEnum(), Timeout, TimeoutComparisonText, Timeout_Seconds.SecondsToMinutes(true)));
                }
            }
            return string.Join("; ", res.ToArray());
        }
    }

    public string IdToTest
    {
        get
        {
            return condition.IdToTest;
        }
        set
        {
            condition.IdToTest = value;
            NotifyOfPropertyChange(() => IdToTest);
        }
    }

    internal void ResetNthTime()
    {
        // Writes the fields directly, so the Limit validation is skipped, and notifies both
        // properties itself.
        isNthTime = false;
        limit = 1;
        NotifyOfPropertyChange(() => IsNthTime);
        NotifyOfPropertyChange(() => Limit);
    }

    private bool isNthTime;
    public virtual bool IsNthTime
    {
        get
        {
            return isNthTime;
        }

        set
        {
            if (value == isNthTime)
            {
                return;
            }

            isNthTime = value;
            NotifyOfPropertyChange(() => IsNthTime);
        }
    }
    private ConditionOperatorEnum testOperator;
    public ConditionOperatorEnum TestOperator
    {
        get
        {
            return testOperator;
        }

        set
        {
            if (testOperator == value)
            {
                return;
            }

            testOperator = value;
            NotifyOfPropertyChange(() => TestOperator);
        }
    }
    public List<ConditionOperatorEnum> TestOperatorItems => Tools.GetNames<ConditionOperatorEnum>();

    private int limit = 1;
    public int Limit
    {
        get
        {
            return limit;
        }

        set
        {
            // Zero is allowed but negatives are rejected, then any validation attributes on Limit
            // are checked; validation runs even when the value is unchanged.
            if (value < 0)
            {
                throw new ValidationException(Application.Validation_ValueMustBeZeroOrLarger);
            }
            var ctx = new ValidationContext(this, null, null) { MemberName = Tools.PropertyName(() => Limit) };
            Validator.ValidateProperty(value, ctx);

            if (limit == value)
            {
                return;
            }

            limit = value;
            NotifyOfPropertyChange(() => Limit);
        }
    }
    private bool isTimeLimit;
    public bool IsTimeLimit
    {
        get
        {
            return isTimeLimit;
        }

        set
        {
            if (isTimeLimit == value)
            {
                return;
            }

            isTimeLimit = value;
            if (isTimeLimit)
            {
                // Defaults to ONE inside a frame, otherwise NEVER, the first entry TrueWhenItems
                // offers in each case.
                if (IsWithinFrame)
                {
                    TrueWhen = TrueWhenEnum.ONE;
                }
                else
                {
                    TrueWhen = TrueWhenEnum.NEVER;
                }
            }
            else
            {
                // TrueWhen must become NONE before the seconds are cleared; while it is still
                // NEVER, the Timeout_Seconds setter would ignore the 0.
                TrueWhen = TrueWhenEnum.NONE;
                Timeout_Seconds = 0;
            }

            NotifyOfPropertyChange(() => IsTimeLimit);
            NotifyOfPropertyChange(() => FullDescription);
        }
    }

    public TrueWhenEnum TrueWhen
    {
        get
        {
            return condition.TrueWhen;
        }
        set
        {
            if (value == condition.TrueWhen)
            {
                return;
            }

            // Written straight to the condition; the comparison text and both flags derive from
            // TrueWhen, so they are refreshed too.
            condition.TrueWhen = value;
            NotifyOfPropertyChange(() => TrueWhen);
            NotifyOfPropertyChange(() => TimeoutComparisonText);
            NotifyOfPropertyChange(() => HasTimeLimitValue);
            NotifyOfPropertyChange(() => IsNotNeverOccurs);
        }
    }

    public bool IsNotNeverOccurs => TrueWhen != TrueWhenEnum.NEVER;

    public List<TrueWhenEnum> TrueWhenItems
    {
        get
        {
            var items = new List<TrueWhenEnum>();
            // NEVER is offered only outside a frame, which matches the default that IsTimeLimit
            // picks there.
            if (!IsWithinFrame) items.Add(TrueWhenEnum.NEVER);
            items.Add(TrueWhenEnum.ONE);
            items.Add(TrueWhenEnum.DURING);
            items.Add(TrueWhenEnum.BEFORE);
            return items;
        }
    }

    public bool HasTimeLimitValue => TrueWhen != TrueWhenEnum.NEVER;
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
            NotifyOfPropertyChange(() => Timeout);
            NotifyOfPropertyChange(() => TimeoutComparisonText);
        }
    }

    private List<TimeoutChoice> timeoutItems;

    public List<TimeoutChoice> TimeoutItems
    {
        get
        {
            // Built on first read and cached; the list is never rebuilt.
            if (timeoutItems == null)
            {
                timeoutItems = new List<TimeoutChoice>();
                foreach (var t in Tools.GetNames<TimeoutEnum>())
                {
                    // NONE and bare RELATIVE_TIMER are never offered; instead, one choice is added
                    // below for each TIMER_UP or TIMER_DOWN variable of the scenario.
                    if (t == TimeoutEnum.RELATIVE_TIMER || t == TimeoutEnum.NONE)
                    {
                        continue;
                    }

                    // Handler- and frame-relative timeouts are offered only when the condition
                    // sits within a handler or a frame.
                    if (!IsWithinHandler && t == TimeoutEnum.RELATIVE_HANDLER)
                    {
                        continue;
                    }

                    if (!IsWithinFrame && t == TimeoutEnum.RELATIVE_EXECUTION_ELEMENT)
                    {
                        continue;
                    }

                    timeoutItems.Add(new TimeoutChoice(t));
                }
                if (Container.Scenario.UserDefinedVariables != null)
                {
                    foreach (var v in Container.Scenario.UserDefinedVariables)
                    {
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

    /// <summary>
    /// Only a relative-timer choice that is a down timer and not an up timer gets the drops-below
    /// text; every other choice reads as exceeds.
    /// </summary>
    public string TimeoutComparisonText =>
        timeout.TypeOfTimeout == TimeoutEnum.RELATIVE_TIMER ?
        (timeout.IsUpTimer ? Application.ConditionViewModel_TimerExceeds : timeout.IsDownTimer ? Application.ConditionViewModel_TimerDropsBelow : Application.ConditionViewModel_TimerExceeds)
        : Application.ConditionViewModel_TimerExceeds;

    public uint Timeout_Seconds
    {
        get { return condition.Timeout_Seconds; }
        set
        {
            // Ignored while TrueWhen is NEVER, which has no time value; the clearing order in
            // IsTimeLimit relies on this.
            if (!HasTimeLimitValue) return;

            condition.Timeout_Seconds = value;
            NotifyOfPropertyChange(() => Timeout_Seconds);
        }
    }
}
