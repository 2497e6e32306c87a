using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ToolbarView : UserControl
    {
        /// <summary>
        /// Code-behind only. Each ribbon group is shown through its named view model.
        /// </summary>
        public ToolbarView()
        {
            InitializeComponent();
        }
    }
}
