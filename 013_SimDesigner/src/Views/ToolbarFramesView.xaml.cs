using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ToolbarFramesView : UserControl
    {
        /// <summary>
        /// Code-behind only. Each button calls the action of its name; the method list binds by name convention.
        /// </summary>
        public ToolbarFramesView()
        {
            InitializeComponent();
        }
    }
}
