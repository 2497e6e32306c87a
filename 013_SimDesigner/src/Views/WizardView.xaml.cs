using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Code-behind only. The active topic shows its own view; the step and the buttons are bound
    /// by name convention.
    /// </summary>
    public partial class WizardView : UserControl
    {
        public WizardView()
        {
            InitializeComponent();
        }
    }
}
