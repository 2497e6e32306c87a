using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    public partial class TimeoutConditionView : UserControl
    {
        /// <summary>
        /// The condition is bound by name convention; on loading, a timer condition without timers asks for one.
        /// </summary>
        public TimeoutConditionView()
        {
            InitializeComponent();
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as TimeoutConditionViewModel)?.DoCheckTimeoutItems();
        }
    }
}
