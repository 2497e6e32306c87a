/*
 * Code-behind for the text edit dialog, a CustomChildWindow that loads its XAML.
 */
using Caliburn.Micro;

namespace SimDesigner.Views
{
    public partial class EditTextDialogView : CustomChildWindow
    {
        public EditTextDialogView()
            : base()
        {
            InitializeComponent();
        }
    }
}
