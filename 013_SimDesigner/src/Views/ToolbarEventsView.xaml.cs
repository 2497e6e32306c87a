using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ToolbarEventsView : UserControl
    {
        /// <summary>
        /// Code-behind only. Each button calls the action of its name.
        /// </summary>
        public ToolbarEventsView()
        {
            InitializeComponent();
        }
    }
}
