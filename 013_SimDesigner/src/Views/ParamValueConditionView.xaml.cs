using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ParamValueConditionView : UserControl
    {
        /// <summary>
        /// Code-behind only. The condition is bound by name convention.
        /// </summary>
        public ParamValueConditionView()
        {
            InitializeComponent();
        }
    }
}
