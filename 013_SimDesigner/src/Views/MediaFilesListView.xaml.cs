using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Lists the scenario's media files. Add is bound by name convention; each row's buttons hand
    /// their row to the view model's action of the same name.
    /// </summary>
    public partial class MediaFilesListView : UserControl
    {
        public MediaFilesListView()
        {
            InitializeComponent();
        }

        private MediaFilesListViewModel Model => DataContext as MediaFilesListViewModel;

        private void open_Click(object sender, RoutedEventArgs e)
        {
            Model.open((sender as FrameworkElement).DataContext);
        }

        private void Update_Click(object sender, RoutedEventArgs e)
        {
            Model.Update((sender as FrameworkElement).DataContext);
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            Model.Remove((sender as FrameworkElement).DataContext);
        }
    }
}
