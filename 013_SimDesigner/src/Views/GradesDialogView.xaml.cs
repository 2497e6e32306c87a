using System.Windows;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    public partial class GradesDialogView : CustomChildWindow
    {
        public GradesDialogView()
        {
            // Loads the XAML-defined dialog; the buttons of a grade row are handled below.
            InitializeComponent();
        }

        // A grade row's buttons hand their grade to the model's action.
        private GradesDialogViewModel Model => DataContext as GradesDialogViewModel;

        private static Grade Row(object sender) => (sender as FrameworkElement).DataContext as Grade;

        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            Model.MoveUp(Row(sender));
        }

        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            Model.MoveDown(Row(sender));
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            Model.DeleteGrade(Row(sender));
        }
    }
}
