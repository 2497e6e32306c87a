/*
 * Code-behind for the offline package scenario selection view; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class SelectOfflinePackageScenarioView : UserControl
    {
        public SelectOfflinePackageScenarioView()
        {
            InitializeComponent();
        }
    }
}
