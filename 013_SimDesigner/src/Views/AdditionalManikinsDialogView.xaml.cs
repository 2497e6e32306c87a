/*
 * Code-behind that only loads the additional manikins dialog's XAML layout.
 */
using System.Windows;
using SimDesigner.Resources;

namespace SimDesigner.Views
{
    public partial class AdditionalManikinsDialogView
    {
        public AdditionalManikinsDialogView()
        {
            InitializeComponent();
        }
    }
}
