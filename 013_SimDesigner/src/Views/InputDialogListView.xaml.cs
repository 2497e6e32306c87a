using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Lists the scenario's input dialogs. Add is bound by name convention; each row's buttons hand
    /// their row to the view model's action of the same name.
    /// </summary>
    public partial class InputDialogListView : UserControl
    {
        public InputDialogListView()
        {
            InitializeComponent();
        }

        private InputDialogListViewModel Model => DataContext as InputDialogListViewModel;

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            Model.Edit((sender as FrameworkElement).DataContext);
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            Model.Remove((sender as FrameworkElement).DataContext);
        }
    }
}
