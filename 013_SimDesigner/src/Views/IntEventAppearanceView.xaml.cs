using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance panel of an integer event: its range, step and unit, the pre-selected value and the explanation, bound by name convention.
    /// </summary>
    public partial class IntEventAppearanceView : UserControl
    {
        public IntEventAppearanceView()
        {
            InitializeComponent();
        }
    }
}
