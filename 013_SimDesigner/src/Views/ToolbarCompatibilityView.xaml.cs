using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ToolbarCompatibilityView : UserControl
    {
        /// <summary>
        /// Code-behind only. Each button calls the action of its name.
        /// </summary>
        public ToolbarCompatibilityView()
        {
            InitializeComponent();
        }
    }
}
