using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ToolbarHandlersView : UserControl
    {
        /// <summary>
        /// Code-behind only. Each button calls the action of its name.
        /// </summary>
        public ToolbarHandlersView()
        {
            InitializeComponent();
        }
    }
}
