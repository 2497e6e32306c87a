using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// A phase's special events: the list, the box that adds a special event from the library's
    /// special events, browsing for several, and deleting the selected one. The list, its title
    /// and the buttons are bound by name convention.
    /// </summary>
    public partial class SpecialEventsListView : UserControl
    {
        public SpecialEventsListView()
        {
            InitializeComponent();
        }
    }
}
