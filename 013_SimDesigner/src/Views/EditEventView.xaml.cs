using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance tab and, for a custom event, the settings tab show the views of their own
    /// view models.
    /// </summary>
    public partial class EditEventView : UserControl
    {
        public EditEventView()
        {
            InitializeComponent();
        }
    }
}
