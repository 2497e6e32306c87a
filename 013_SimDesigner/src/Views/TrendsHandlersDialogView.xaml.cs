/*
 * Code-behind that only loads the trends handlers dialog's XAML layout.
 */
using System.Windows;
using SimDesigner.Resources;

namespace SimDesigner.Views
{
    public partial class TrendsHandlersDialogView
    {
        public TrendsHandlersDialogView()
        {
            InitializeComponent();
        }
    }
}
