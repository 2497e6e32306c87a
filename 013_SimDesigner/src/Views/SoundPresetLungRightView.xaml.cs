using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Shows the sounds of one LungRight sound preset (its DataContext).
    /// </summary>
    public partial class SoundPresetLungRightView : UserControl
    {
        public SoundPresetLungRightView()
        {
            InitializeComponent();
        }
    }
}
