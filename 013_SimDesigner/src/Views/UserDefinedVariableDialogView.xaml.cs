using System.Windows;
using System.Windows.Input;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// A user defined variable: name (bound by hand, as an element named Name would hide the
    /// window's own Name), type, the initial value field of that type and logging. The values of
    /// an enumeration are edited in place as in EventLibraryCreateNewEventView: a value that gets
    /// the focus becomes the selected one, its keys go to HandleKeyInFilter, and its buttons move
    /// or delete it. The rest is bound by name convention.
    /// </summary>
    public partial class UserDefinedVariableDialogView : CustomChildWindow
    {
        public UserDefinedVariableDialogView()
        {
            InitializeComponent();
        }

        private UserDefinedVariableDialogViewModel Model => DataContext as UserDefinedVariableDialogViewModel;

        private static EnumValue Row(object sender) => (sender as FrameworkElement).DataContext as EnumValue;

        private void EnumValue_GotFocus(object sender, RoutedEventArgs e)
        {
            Model.SelectedEnumValue = Row(sender);
        }

        private void EnumValue_KeyDown(object sender, KeyEventArgs e)
        {
            Model.HandleKeyInFilter(e);
        }

        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            Model.MoveUp(Row(sender));
        }

        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            Model.MoveDown(Row(sender));
        }

        private void DeleteEnumValue_Click(object sender, RoutedEventArgs e)
        {
            Model.DeleteEnumValue(Row(sender));
        }
    }
}
