using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ToolbarScenarioSettingsView : UserControl
    {
        /// <summary>
        /// Code-behind only. Each button calls the action of its name.
        /// </summary>
        public ToolbarScenarioSettingsView()
        {
            InitializeComponent();
        }
    }
}
