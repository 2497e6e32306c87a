using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class StatusView : UserControl
    {
        /// <summary>
        /// Code-behind only. The status text, debug tools and zoom reset are bound by name convention; the zoom slider binds the shared UI state.
        /// </summary>
        public StatusView()
        {
            InitializeComponent();
        }
    }
}
