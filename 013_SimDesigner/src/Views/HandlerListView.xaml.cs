using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Lists the scenario's handlers. Add is bound by name convention; each row's buttons hand
    /// their row to the view model's action of the same name.
    /// </summary>
    public partial class HandlerListView : UserControl
    {
        public HandlerListView()
        {
            InitializeComponent();
        }

        private HandlerListViewModel Model => DataContext as HandlerListViewModel;

        private void Update_Click(object sender, RoutedEventArgs e)
        {
            Model.Update((sender as FrameworkElement).DataContext);
        }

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
