/*
 * Phase edit dialog view; its localization handling comes from ScreenUserControl.
 */
using SimDesigner.Controls;

namespace SimDesigner.Views
{
    public partial class PhaseEditDialogView : ScreenUserControl
    {
        public PhaseEditDialogView()
        {
            InitializeComponent();
        }
    }
}
