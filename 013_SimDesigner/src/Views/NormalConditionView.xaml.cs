using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class NormalConditionView : UserControl
    {
        /// <summary>
        /// Code-behind only. The condition is bound by name convention.
        /// </summary>
        public NormalConditionView()
        {
            InitializeComponent();
        }
    }
}
