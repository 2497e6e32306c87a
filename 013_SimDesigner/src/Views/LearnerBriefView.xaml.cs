using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Code-behind only. The text and the options are bound by name convention.
    /// </summary>
    public partial class LearnerBriefView : UserControl
    {
        public LearnerBriefView()
        {
            InitializeComponent();
        }
    }
}
