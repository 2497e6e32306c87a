/*
 * Pairs a SetTypeEnum with a string value as two public fields.
 */
using static Zalrevel.ScenarioFileLib.Enumerations;
using System;

namespace SimDesigner.ViewModels
{
    internal class TypeValuePair
    {
        public SetTypeEnum Type;
        public String Value;
    }
}
