using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// One tab a sound group: its presets, the selected preset's sounds, and buttons that add a
    /// preset to the group or delete the selected one. Ok and Cancel are bound by name convention.
    /// </summary>
    public partial class SoundPresetsView : UserControl
    {
        public SoundPresetsView()
        {
            InitializeComponent();
        }

        private void AddPreset_Click(object sender, RoutedEventArgs e)
        {
            ((sender as FrameworkElement).DataContext as SoundPresetGroup).AddPreset();
        }

        private void DeletePreset_Click(object sender, RoutedEventArgs e)
        {
            var group = (sender as FrameworkElement).DataContext as SoundPresetGroup;
            group.DeletePreset(group.SelectedPreset);
        }
    }
}
