/*
 * Code-behind that only loads the phase load/save dialog's XAML layout.
 */
using System.Windows;
using SimDesigner.Resources;

namespace SimDesigner.Views
{
    public partial class PhaseLoadSaveDialogView
    {
        public PhaseLoadSaveDialogView()
        {
            InitializeComponent();
        }
    }
}
