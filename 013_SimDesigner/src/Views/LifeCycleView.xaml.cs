using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SimDesigner.Controls;
using Microsoft.Win32;
using SimDesigner.ViewModels;
using SimDesigner.Resources;

namespace SimDesigner.Views
{
    public partial class LifeCycleView
    {
        /// <summary>
        /// The ScreenUserControl base class comes from the XAML root, and all layout lives in
        /// markup; the phase's edit button opens the phase editor.
        /// </summary>
        public LifeCycleView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the phase editor on this phase, as the shell does for every edited topic.
        /// </summary>
        private void EditPhase_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is LifeCycleViewModel lifeCycle)
            {
                Globals.Shell.SourceEdit(lifeCycle);
            }
        }

        /// <summary>
        /// The rows selected in an events group's grid are its current items, which its move and
        /// delete act on (none while the group itself moves a row).
        /// </summary>
        private void Rows_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var current = ((sender as FrameworkElement).DataContext as ViewItemsCollectionWrapperBase)?.CurrentItems;
            if (current == null)
                return;
            foreach (var row in e.RemovedItems.OfType<EventPresentationWrapperBase>())
                current.Remove(row);
            foreach (var row in e.AddedItems.OfType<EventPresentationWrapperBase>().Where(r => !current.Contains(r)))
                current.Add(row);
        }
    }
}
