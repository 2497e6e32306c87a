/*
 * Event data for a state echo: the object whose event triggered the change, the state to mirror,
 * and the triggering event arguments, all fixed at construction.
 */
using System;

namespace GraphicControls
{
    public class GraphicButtonStateEventArgs : EventArgs
    {
        private object buttonItem;
        private EventArgs triggerEventArgs;
        private eButtonState buttonState;
        public eButtonState ButtonState { get { return buttonState; } }
        public object ButtonItem { get { return buttonItem; } }
        public object TriggerEventArgs { get { return triggerEventArgs; } }

        public GraphicButtonStateEventArgs(object buttonItem, eButtonState buttonState, EventArgs args)
        {
            this.buttonItem = buttonItem;
            this.triggerEventArgs = args;
            this.buttonState = buttonState;
        }
    }
}
