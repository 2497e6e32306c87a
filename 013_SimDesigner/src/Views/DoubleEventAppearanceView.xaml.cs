using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance panel of a decimal event: its range, step, decimal places and unit, the pre-selected value and the explanation, bound by name convention.
    /// </summary>
    public partial class DoubleEventAppearanceView : UserControl
    {
        public DoubleEventAppearanceView()
        {
            InitializeComponent();
        }
    }
}
