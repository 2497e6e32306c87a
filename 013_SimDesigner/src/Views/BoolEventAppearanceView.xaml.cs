using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance panel of a boolean event: its explanation, bound by name convention.
    /// </summary>
    public partial class BoolEventAppearanceView : UserControl
    {
        public BoolEventAppearanceView()
        {
            InitializeComponent();
        }
    }
}
