using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Only the fields of the chosen event type are shown. The choice values of an enumeration
    /// event are edited in place: a value that gets the focus becomes the selected one, its keys go
    /// to HandleKeyInFilter, and its buttons move or delete it. The rest is bound by name
    /// convention.
    /// </summary>
    public partial class EventLibraryCreateNewEventView : UserControl
    {
        public EventLibraryCreateNewEventView()
        {
            InitializeComponent();
        }

        private EventLibraryCreateNewEventViewModel Model => DataContext as EventLibraryCreateNewEventViewModel;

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
