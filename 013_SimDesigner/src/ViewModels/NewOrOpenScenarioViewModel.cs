/*
 * Offers a new-scenario, new-theme or open choice and hands it to the callbacks given at
 * construction. Each action closes this view first and then calls its callback, if one was given.
 */
namespace SimDesigner.ViewModels
{
    public class NewOrOpenScenarioViewModel : ViewModelBase
    {
        public delegate void OnNew();
        public delegate void OnOpen();

        private OnNew onNew;

        private OnOpen onOpen;
        public NewOrOpenScenarioViewModel(OnNew _onNew, OnOpen _onOpen)
        {
            onNew = _onNew;
            onOpen = _onOpen;
        }

        public async void CreateScenario()
        {
            await TryCloseAsync();
            if (onNew != null)
            {
                onNew();
            }
        }

        public async void CreateTheme()
        {
            await TryCloseAsync();
            // Set before onNew runs, so the new-scenario callback runs with theme mode on.
            Globals.Shell.IsTheme = true;
            if (onNew != null)
            {
                onNew();
            }
        }
        public async void Open()
        {
            await TryCloseAsync();
            if (onOpen != null)
            {
                onOpen();
            }
        }
    }
}
