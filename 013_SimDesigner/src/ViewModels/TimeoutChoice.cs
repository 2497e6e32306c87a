/*
 * Represents one entry in a timeout picker. An entry is either a timer variable, which always
 * implies RELATIVE_TIMER, or a bare timeout type with no variable. The two constructors enforce
 * that pairing: a variable must be TIMER_UP or TIMER_DOWN, and a bare type may be neither NONE nor
 * RELATIVE_TIMER. ToString shows the variable name for timers and the translated enum otherwise.
 */
using System;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

using SimDesigner.DataModels;
using SimDesigner.Resources;

namespace SimDesigner.ViewModels
{
    public class TimeoutChoice
    {
        private VariableDefinitionType timerVariable;
        private TimeoutEnum typeOfTimeout;

        public TimeoutChoice(VariableDefinitionType timerVariable)
        {
            if (timerVariable == null)
            {
                throw new ArgumentException("Variable cannot be null");
            }
            if (timerVariable.Type != VariableTypeEnum.TIMER_UP && timerVariable.Type != VariableTypeEnum.TIMER_DOWN)
            {
                throw new ArgumentException("Variable must be of timer type");
            }
            this.timerVariable = timerVariable;
            this.typeOfTimeout = TimeoutEnum.RELATIVE_TIMER;
        }

        public TimeoutChoice(TimeoutEnum typeOfTimeout)
        {
            if (typeOfTimeout == TimeoutEnum.NONE)
            {
                throw new ArgumentException("typeOfTimeout cannot be 'NONE'");
            }
            if (typeOfTimeout == TimeoutEnum.RELATIVE_TIMER)
            {
                throw new ArgumentException("typeOfTimeout cannot be 'RELATIVE_TIMER' when there is no timer given as argument");
            }
            this.timerVariable = null;
            this.typeOfTimeout = typeOfTimeout;
        }

        public override string ToString()
        {
            if (typeOfTimeout == TimeoutEnum.RELATIVE_TIMER)
            {
                return timerVariable.Name.PrimitiveValue;
            }
            else
            {
                return typeOfTimeout.TranslateEnum();
            }
        }

        /// <summary>
        /// Gives "" for entries built from a bare timeout type, because those have no variable.
        /// </summary>
        public string TimerId => timerVariable != null ? timerVariable.Name.PrimitiveValue : "";


        /// <summary>
        /// IsUpTimer, IsDownTimer and VariableType read the variable without a null check, so they
        /// apply only to entries built from a timer variable.
        /// </summary>
        public bool IsUpTimer => timerVariable.Type == VariableTypeEnum.TIMER_UP;

        public bool IsDownTimer => timerVariable.Type == VariableTypeEnum.TIMER_DOWN;

        public VariableTypeEnum VariableType => timerVariable.Type;

        public TimeoutEnum TypeOfTimeout => typeOfTimeout;

        /// <summary>
        /// Parses the variable's initial value as an unsigned number. For example, "30" gives 30
        /// and "0" gives 0, while an invalid value, "-5" or "abc" all give 1.
        /// </summary>
        public uint InitialValue
        {
            get
            {
                if (timerVariable.IsValidInitialValue)
                {
                    var val = 0u;
                    if (UInt32.TryParse(timerVariable.InitialValue, out val)) return val;
                }
                return 1;
            }
        }
    }
}
