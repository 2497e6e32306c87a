using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    public partial class UserDefinedValueConditionView : UserControl
    {
        /// <summary>
        /// The condition is bound by name convention; on loading, a scenario without variables is asked for one.
        /// </summary>
        public UserDefinedValueConditionView()
        {
            InitializeComponent();
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as UserDefinedValueConditionViewModel)?.DoCheckVariables();
        }
    }
}
