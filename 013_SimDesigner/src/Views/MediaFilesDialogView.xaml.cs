/*
 * Code-behind for a child window that only loads its XAML-defined content.
 */
namespace SimDesigner.Views
{
    public partial class MediaFilesDialogView : CustomChildWindow
    {
        public MediaFilesDialogView()
        {
            InitializeComponent();
        }
    }
}
