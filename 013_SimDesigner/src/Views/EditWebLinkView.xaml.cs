/*
 * Checks a web link's name and URL in the OK handler before the view model's Ok is called, while
 * Cancel goes straight to the view model's Cancel.
 */
using System.Windows;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// Interaction logic for EditWebLinkView.xaml
    /// </summary>
    public partial class EditWebLinkView
    {
        public EditWebLinkView()
        {
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as EditWebLinkViewModel).Cancel();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            string DocName = (DataContext as EditWebLinkViewModel).NewWebDocName;
            string DocURL = (DataContext as EditWebLinkViewModel).NewWebDocURL;
            // A name that is empty or only whitespace stops here with a warning, without calling
            // Ok.
            if (string.IsNullOrEmpty(DocName) || string.IsNullOrEmpty(DocName.Trim()))
            {
                System.Windows.MessageBox.Show(SimDesigner.Resources.Application.ResourceManager.GetString("Warning_MustGiveWebLinkAName"));
                return;
            }
            // The suffix test ignores case, so "Notes" becomes "Notes.url" and "Notes.URL" is left
            // alone; the view model gets the suffixed name before the URL check, so after a
            // rejected URL the next click does not add it again.
            if (!DocName.ToLower().EndsWith(".url"))
                (DataContext as EditWebLinkViewModel).NewWebDocName += ".url";
            if (string.IsNullOrEmpty(DocURL) || string.IsNullOrEmpty(DocURL.Trim()) || !DocURL.ToLowerInvariant().Contains("http"))
            {
                System.Windows.MessageBox.Show(SimDesigner.Resources.Application.ResourceManager.GetString("Warning_MustGiveWebURL"));
                return;
            }
            (DataContext as EditWebLinkViewModel).Ok();
        }
    }
}
