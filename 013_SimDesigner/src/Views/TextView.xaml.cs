using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class TextView : UserControl
    {
        /// <summary>
        /// Code-behind only. The text is bound by name convention.
        /// </summary>
        public TextView()
        {
            InitializeComponent();
        }
    }
}
