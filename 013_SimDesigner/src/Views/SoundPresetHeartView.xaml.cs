using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Shows the sounds of one Heart sound preset (its DataContext).
    /// </summary>
    public partial class SoundPresetHeartView : UserControl
    {
        public SoundPresetHeartView()
        {
            InitializeComponent();
        }
    }
}
