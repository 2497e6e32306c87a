/*
 * Code-behind for a child dialog whose content is defined entirely in XAML.
 */
namespace SimDesigner.Views
{
    public partial class MediaEditTextDialogView : CustomChildWindow
    {
        public MediaEditTextDialogView()
        {
            InitializeComponent();
        }
    }
}
