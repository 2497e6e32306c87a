/*
 * Code-behind of a CustomChildWindow that only calls InitializeComponent to load its
 * markup-defined layout, adding no logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SimDesigner.Areas.Application.ViewModels;

namespace SimDesigner.Areas.Application.Views
{
    public partial class SelectCheckedItemsDialogView : CustomChildWindow
    {
        public SelectCheckedItemsDialogView()
        {
            InitializeComponent();
        }
    }
}
