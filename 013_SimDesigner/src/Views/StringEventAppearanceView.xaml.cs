using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance panel of a text event: the pre-selected value and the explanation, bound by name convention.
    /// </summary>
    public partial class StringEventAppearanceView : UserControl
    {
        public StringEventAppearanceView()
        {
            InitializeComponent();
        }
    }
}
