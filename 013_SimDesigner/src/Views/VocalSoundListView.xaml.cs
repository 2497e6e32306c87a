using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Lists the scenario's vocal sounds. Add is bound by name convention; each row's buttons hand
    /// their row to the view model's action of the same name.
    /// </summary>
    public partial class VocalSoundListView : UserControl
    {
        public VocalSoundListView()
        {
            InitializeComponent();
        }

        private VocalSoundListViewModel Model => DataContext as VocalSoundListViewModel;

        private void open_Click(object sender, RoutedEventArgs e)
        {
            Model.open((sender as FrameworkElement).DataContext);
        }

        private void Update_Click(object sender, RoutedEventArgs e)
        {
            Model.Update((sender as FrameworkElement).DataContext);
        }

        private void remove_Click(object sender, RoutedEventArgs e)
        {
            Model.remove((sender as FrameworkElement).DataContext);
        }
    }
}
