using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Lists the scenario's user defined variables. Add is bound by name convention; each row's buttons hand
    /// their row to the view model's action of the same name.
    /// </summary>
    public partial class UserDefinedVariableListView : UserControl
    {
        public UserDefinedVariableListView()
        {
            InitializeComponent();
        }

        private UserDefinedVariableListViewModel Model => DataContext as UserDefinedVariableListViewModel;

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
