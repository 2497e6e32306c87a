using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    public partial class ConditionView : UserControl
    {
        /// <summary>
        /// The condition's rows, description and comment are bound by name convention; each
        /// condition of a row shows its own view. An event dropped here becomes the condition.
        /// </summary>
        public ConditionView()
        {
            InitializeComponent();
        }

        private void View_Drop(object sender, DragEventArgs e)
        {
            (DataContext as ConditionViewModel)?.DropEvent(e);
        }
    }
}
