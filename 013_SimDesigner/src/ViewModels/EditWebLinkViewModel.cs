/*
 * Holds the name and URL typed into a web-link dialog. Both setters always raise a change
 * notification, even when the value is unchanged, and neither value is checked here.
 */
namespace SimDesigner.ViewModels
{
    public class EditWebLinkViewModel : DialogViewModelBase
    {
        private string newWebDocName;
        private string newWebDocURL;

        public string NewWebDocName
        {
            get
            {
                return newWebDocName;
            }
            set
            {
                newWebDocName = value;
                NotifyOfPropertyChange(() => NewWebDocName);
            }
        }

        public string NewWebDocURL
        {
            get
            {
                return newWebDocURL;
            }
            set
            {
                newWebDocURL = value;
                NotifyOfPropertyChange(() => NewWebDocURL);
            }
        }
    }
}
