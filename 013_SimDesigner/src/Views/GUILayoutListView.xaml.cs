using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Lists the scenario's GUI layouts. Add is bound by name convention; each row's buttons hand
    /// their row to the view model's action of the same name.
    /// </summary>
    public partial class GUILayoutListView : UserControl
    {
        public GUILayoutListView()
        {
            InitializeComponent();
        }

        private GUILayoutListViewModel Model => DataContext as GUILayoutListViewModel;

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            Model.Remove((sender as FrameworkElement).DataContext);
        }
    }
}
