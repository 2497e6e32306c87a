using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// One grid a tab of events. DeleteEvent finds AllEventsGrid and CustomEventsGrid by name. A
    /// grid's selected rows are copied into the view model's list of selected events for that tab,
    /// which OkEvent hands on, and each click on a row goes to Select, which takes two quick clicks
    /// on the same row as OK.
    /// </summary>
    public partial class EventLibraryView : UserControl
    {
        public EventLibraryView()
        {
            InitializeComponent();
        }

        private void EventsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var model = DataContext as EventLibraryViewModel;
            var grid = sender as DataGrid;
            ObservableCollection<CategoryItem> selected =
                grid == AllEventsGrid ? model.AllEventsSelected :
                grid == StandardEventsGrid ? model.StandardEventsSelected :
                grid == DrugEventsGrid ? model.DrugEventsSelected :
                grid == CustomEventsGrid ? model.CustomEventsSelected :
                grid == SpecialEventsGrid ? model.SpecialEventsSelected :
                grid == AutodetectedEventsGrid ? model.AutodetectedEventsSelected :
                grid == ScenarioEventsGrid ? model.ScenarioEventsSelected :
                model.HandlerEventsSelected;
            selected.Clear();
            foreach (CategoryItem item in grid.SelectedItems)
            {
                selected.Add(item);
            }
        }

        private void EventsGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var item = (sender as DataGrid).SelectedItem;
            if (item != null)
            {
                (DataContext as EventLibraryViewModel).Select(item);
            }
        }
    }
}
