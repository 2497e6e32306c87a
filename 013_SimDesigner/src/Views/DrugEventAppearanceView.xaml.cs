using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance panel of a drug event: each route with its concentration and, when it has
    /// one, the dose or rate in each unit (minimum, default, maximum), and the SimPad display name
    /// of the preferred route. The routes list and the name are bound by name convention.
    /// </summary>
    public partial class DrugEventAppearanceView : UserControl
    {
        public DrugEventAppearanceView()
        {
            InitializeComponent();
        }
    }
}
