using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// The buttons are bound by name convention; a custom resources folder's button hands its
    /// folder to CustomResourcesFolderButton.
    /// </summary>
    public partial class ResourcesDialogView : UserControl
    {
        public ResourcesDialogView()
        {
            InitializeComponent();
        }

        private void CustomResourcesFolderButton_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as ResourcesDialogViewModel).CustomResourcesFolderButton((sender as FrameworkElement).DataContext as ResourcesDialogViewModel.CustomResourcesFolder);
        }
    }
}
