namespace SimDesigner.Views
{
    public partial class GradesDialogView : CustomChildWindow
    {
        public GradesDialogView()
        {
            // Loads the XAML-defined dialog; behaviour lives in the markup and data context.
            InitializeComponent();
        }

        // A grade row's buttons hand their grade to the model's action.
        ViewModels.GradesDialogViewModel Model => DataContext as ViewModels.GradesDialogViewModel;

        DataModels.Grade Row(object sender) => (sender as System.Windows.FrameworkElement).DataContext as DataModels.Grade;

        void MoveUp_Click(object sender, System.Windows.RoutedEventArgs e) => Model.MoveUp(Row(sender));

        void MoveDown_Click(object sender, System.Windows.RoutedEventArgs e) => Model.MoveDown(Row(sender));

        void Delete_Click(object sender, System.Windows.RoutedEventArgs e) => Model.DeleteGrade(Row(sender));
    }
}
