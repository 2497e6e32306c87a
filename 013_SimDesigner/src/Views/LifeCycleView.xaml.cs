using System.ComponentModel.Composition;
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
    }
}
