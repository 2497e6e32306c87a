/*
 * Trigger action that gives focus to its target control, and does nothing when no target is set.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows.Controls;

namespace SimDesigner
{
    public class SetFocusTrigger : TargetedTriggerAction<Control>
    {
        protected override void Invoke(object parameter) {
            if (Target == null)
                return;

            Target.Focus();
        }
    }
}
