using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Shows the sounds of one LungLeft sound preset (its DataContext).
    /// </summary>
    public partial class SoundPresetLungLeftView : UserControl
    {
        public SoundPresetLungLeftView()
        {
            InitializeComponent();
        }
    }
}
