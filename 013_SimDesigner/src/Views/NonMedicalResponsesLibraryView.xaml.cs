/*
 * Child window with no logic beyond loading its XAML-declared layout.
 */
namespace SimDesigner.Views
{
    public partial class NonMedicalResponsesLibraryView : CustomChildWindow
    {
        public NonMedicalResponsesLibraryView()
        {
            InitializeComponent();
        }
    }
}
