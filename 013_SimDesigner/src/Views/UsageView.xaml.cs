using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Code-behind only. Choosing an item in one of the lists, or typing four or more characters
    /// of text, searches for its usage; Replace and Close are bound by name convention.
    /// </summary>
    public partial class UsageView : UserControl
    {
        public UsageView()
        {
            InitializeComponent();
        }
    }
}
