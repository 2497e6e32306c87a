using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Code-behind only. The roles grid and Add and Delete are bound by name convention; the
    /// selected row is the view model's current item.
    /// </summary>
    public partial class ReporterRolesView : UserControl
    {
        public ReporterRolesView()
        {
            InitializeComponent();
        }
    }
}
