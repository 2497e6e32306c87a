namespace SimDesigner.Views
{
    public partial class GradesDialogView : CustomChildWindow
    {
        public GradesDialogView()
        {
            // Loads the XAML-defined dialog; behaviour lives in the markup and data context.
            InitializeComponent();
        }
    }
}
