/*
 * Picker entry for a user-defined variable that is not a timer; timers use TimeoutChoice instead.
 * The constructor rejects null and both timer types. The variable's name serves as both the
 * display text and the id.
 */
using System;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

using SimDesigner.Resources;

namespace SimDesigner.ViewModels;

public class UDVChoice
{
    private readonly VariableDefinitionType userDefVariable;

    public UDVChoice(VariableDefinitionType userDefVariable)
    {
        if (userDefVariable == null)
        {
            throw new ArgumentException("Variable cannot be null");
        }
        if (userDefVariable.Type == VariableTypeEnum.TIMER_UP || userDefVariable.Type == VariableTypeEnum.TIMER_DOWN)
        {
            throw new ArgumentException("Variable must not be of timer type");
        }
        this.userDefVariable = userDefVariable;
    }

    public override string ToString()
    {
        return userDefVariable.Name.PrimitiveValue;
    }

    public string UdvId => userDefVariable != null ? userDefVariable.Name.PrimitiveValue : "";

    public VariableTypeEnum VariableType => userDefVariable.Type;

    /// <summary>
    /// An invalid initial value gives "" here, whereas TimeoutChoice falls back to 1.
    /// </summary>
    public string InitialValue => userDefVariable.IsValidInitialValue ? userDefVariable.InitialValue : "";
}
