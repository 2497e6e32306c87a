/*
 * Wraps a plain condition that adds nothing to SimpleConditionViewModel and passes the container
 * and condition straight to its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner.Resources;

namespace SimDesigner.ViewModels
{
    public class NormalConditionViewModel : SimpleConditionViewModel
    {
        public NormalConditionViewModel(ConditionColumn container, AnyConditionType anyCondition)
            : base(container, anyCondition)
        {
        }
    }
}
