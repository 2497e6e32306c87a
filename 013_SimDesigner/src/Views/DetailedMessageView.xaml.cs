/*
 * Code-behind for the detailed message view; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class DetailedMessageView : UserControl
    {
        public DetailedMessageView()
        {
            InitializeComponent();
        }
    }
}
