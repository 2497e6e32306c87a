/*
 * Code-behind for the custom message view; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class CustomMessageView : UserControl
    {
        public CustomMessageView()
        {
            InitializeComponent();
        }
    }
}
