using System.Windows;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// The user defined variables shown on the patient monitor: the list with each row's move and
    /// delete buttons, the picker that adds a variable, and the selected one's presentation, log
    /// events and alarms. Its display name is bound by hand (an element named Name would hide the
    /// window's own Name); the rest is bound by name convention.
    /// </summary>
    public partial class UDV_OnPMDialogView : CustomChildWindow
    {
        public UDV_OnPMDialogView()
        {
            InitializeComponent();
        }

        private UDV_OnPMDialogViewModel Model => DataContext as UDV_OnPMDialogViewModel;

        private static UDVOnPM Row(object sender) => (sender as FrameworkElement).DataContext as UDVOnPM;

        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            Model.MoveUp(Row(sender));
        }

        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            Model.MoveDown(Row(sender));
        }

        private void DeleteUdvOnPM_Click(object sender, RoutedEventArgs e)
        {
            Model.DeleteUdvOnPM(Row(sender));
        }
    }
}
