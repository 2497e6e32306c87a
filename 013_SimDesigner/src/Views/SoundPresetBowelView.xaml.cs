using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Shows the sounds of one Bowel sound preset (its DataContext).
    /// </summary>
    public partial class SoundPresetBowelView : UserControl
    {
        public SoundPresetBowelView()
        {
            InitializeComponent();
        }
    }
}
