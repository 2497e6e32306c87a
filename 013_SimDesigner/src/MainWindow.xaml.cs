using System.Windows;
using System.Windows.Controls;

namespace SimDesigner
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Loads MainWindow.xaml, which declares no content.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
