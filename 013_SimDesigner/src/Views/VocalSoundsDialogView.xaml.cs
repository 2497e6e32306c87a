/*
 * Code-behind for the vocal sounds dialog that loads its XAML layout and adds no logic.
 */
using System.Windows;
using SimDesigner.Resources;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    public partial class VocalSoundsDialogView
    {
        public VocalSoundsDialogView()
        {
            InitializeComponent();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
