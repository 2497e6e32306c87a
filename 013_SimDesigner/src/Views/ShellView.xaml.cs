using System.Windows;
using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ShellView : UserControl
    {
        /// <summary>
        /// Toolbar, Frames and Status show their view models by name convention; the phase column shows the scenario's topics (each button opens its editor) above its LifeCycleCol, and AddResources runs the shell's method of that name. Print finds Frames here and Scroller in its view; child windows show Overlay while open.
        /// </summary>
        public ShellView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the editor of the topic a topic button shows, as LifeCycleView does for a phase.
        /// </summary>
        private void EditTopic_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement)?.DataContext is IEditViewable topic)
            {
                Globals.Shell.SourceEdit(topic);
            }
        }
    }
}
