/*
 * Code-behind for a child window that shows response groups in data grids. Mouse-wheel input
 * scrolls the window's first ScrollViewer, and each grid's row selection is copied into its
 * group's ResponsesSelected.
 */
namespace SimDesigner.Views
{
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;



    public partial class AdditionalSymptomsLibraryView : CustomChildWindow
    {
        public AdditionalSymptomsLibraryView()
        {
            InitializeComponent();
        }



        private void DataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Moves the first ScrollViewer that Tools.SearchDownVisualTree finds by a third of the
            // wheel delta; one 120-unit notch up gives 40 less offset, scrolling up.
            ScrollViewer v = Tools.SearchDownVisualTree<ScrollViewer>(this).FirstOrDefault();
            v.ScrollToVerticalOffset(v.VerticalOffset - e.Delta / 3);
        }

        // A group's selected responses follow the rows selected in its grid.
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var group = (sender as DataGrid).DataContext as ViewModels.AdditionalSymptomsLibraryViewModel.ResponseGroup;
            // Removals run before additions, so a response listed in both ends up selected.
            foreach (ViewModels.ResponseId response in e.RemovedItems)
                group.ResponsesSelected.Remove(response);
            foreach (ViewModels.ResponseId response in e.AddedItems)
                group.ResponsesSelected.Add(response);
        }
    }
}
