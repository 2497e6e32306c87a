/*
 * Wraps a scenario condition that carries a single string value so the designer can bind to it.
 * The constructor takes the SingleValueConditionType interface from the inherited AnyCondition and
 * refuses any condition that lacks it. StringValue reads and writes that interface directly and
 * raises a change notification only when the value really changes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using Zalrevel.ScenarioFileLib;

using SimDesigner.DataModels;
using SimDesigner.Resources;

namespace SimDesigner.ViewModels;

public class SingleValueConditionViewModel : SimpleConditionViewModel
{
    readonly SingleValueConditionType condition;

    public SingleValueConditionViewModel(ConditionColumn container, AnyConditionType anyCondition) : base(container, anyCondition)
    {
        // A null result means the wrapped condition does not expose a single value, so the object
        // cannot be built.
        condition = AnyCondition.GetBaseInterface<SingleValueConditionType>();
        if (condition == null)
            throw new Exception("SingleConditionViewModel called with invalid argument (must be of type SingleConditionType");
    }

    public SingleValueConditionType SingleValueCondition => condition;

    public string StringValue
    {
        get
        {
            return condition.StringValue;
        }
        set
        {
            // The equality check runs first, so assigning null while the stored value is already
            // null returns quietly instead of throwing.
            if (condition.StringValue == value)
            {
                return;
            }

            // Only null is rejected; an empty string is stored as is.
            if (value == null)
            {
                throw new ValidationException(Application.Validation_ValueMustNotBeEmpty);
            }

            condition.StringValue = value;

            NotifyOfPropertyChange(() => StringValue);
        }
    }
}
