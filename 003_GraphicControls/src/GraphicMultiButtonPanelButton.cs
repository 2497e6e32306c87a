/*
 * Makes a group of toggle buttons behave like radio buttons. Each button listens to the Toggled
 * events of the buttons added to it and turns itself inactive when another becomes active while it
 * is active. Registration is one-way, so every member must add every other; adding a button to
 * itself is skipped. For example, with A active and B clicked, B's Toggled makes A inactive, and B
 * then ignores A's own Toggled because A is no longer active.
 */
using System;

namespace GraphicControls
{
    public class GraphicMultiButtonPanelButton : GraphicToggleButton
    {
        public GraphicMultiButtonPanelButton()
        {
            notifyOnInactive = true;
        }

        #region Public Methods
        public void AddPanelButton(GraphicMultiButtonPanelButton button)
        {
            if (this != button)
                button.Toggled += OnPanelButtonToggledHandler;
        }

        public void AddPanelButtons(GraphicMultiButtonPanelButton[] buttons)
        {
            foreach (GraphicMultiButtonPanelButton button in buttons)
                this.AddPanelButton(button);
        }

        public void RemovePanelButton(GraphicMultiButtonPanelButton button)
        {
            if (this != button)
                button.Toggled -= OnPanelButtonToggledHandler;
        }

        public void RemovePanelButtons(GraphicMultiButtonPanelButton[] buttons)
        {
            foreach (GraphicMultiButtonPanelButton button in buttons)
                this.RemovePanelButton(button);
        }
        #endregion Public Methods

        protected void OnPanelButtonToggledHandler(object sender, EventArgs e)
        {
            GraphicToggleButton buttonSender = (GraphicToggleButton)sender;
            if (this != buttonSender && buttonSender.Active == true && this.Active == true)
                this.Active = false;
        }
    }
}
