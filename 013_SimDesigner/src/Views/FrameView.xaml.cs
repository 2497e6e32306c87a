using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    public partial class FrameView : UserControl
    {
        /// <summary>
        /// The state's settings are bound by name and explicitly too, so the view also works inside
        /// AutomaticResponseView. Its three response lists show in ResponseListView, and the vital
        /// sign buttons open the editor of their sign.
        /// </summary>
        public FrameView()
        {
            InitializeComponent();
        }

        private void VitalSign_Click(object sender, RoutedEventArgs e)
        {
            ((sender as FrameworkElement)?.DataContext as VitalSignBaseViewModel)?.EditValues();
        }
    }
}
