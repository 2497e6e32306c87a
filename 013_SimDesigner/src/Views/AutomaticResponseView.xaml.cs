using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class AutomaticResponseView : UserControl
    {
        /// <summary>
        /// Code-behind only. An automatic response is a state run by its event: its condition shows in its own view above the state editor.
        /// </summary>
        public AutomaticResponseView()
        {
            InitializeComponent();
        }
    }
}
