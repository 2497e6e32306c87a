using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance panel of an enumeration event: which of its values the event's menu shows and which are pre-selected (one only unless more than one may be chosen), and its explanation. A pre-selection goes through
    /// IsPreselectedTrigger, which clears the others when only one is allowed.
    /// </summary>
    public partial class EnumEventAppearanceView : UserControl
    {
        public EnumEventAppearanceView()
        {
            InitializeComponent();
        }
    }
}
