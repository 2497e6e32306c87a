using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Shows the list as one text box a row. The buttons are bound by name convention; a row that
    /// gets the focus becomes the current item, which Delete removes.
    /// </summary>
    public partial class LearningObjectivesView : UserControl
    {
        public LearningObjectivesView()
        {
            InitializeComponent();
        }

        private void Item_GotFocus(object sender, RoutedEventArgs e)
        {
            (DataContext as IndexedStringListViewModel)?.OnGotFocus((sender as FrameworkElement).DataContext as IndexedStringItem);
        }
    }
}
