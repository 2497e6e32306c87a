namespace SimDesigner.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using SimDesigner.ViewModels;

    
    
    public partial class FramesView
    {
        public FramesView()
        {
            // Loads the XAML-defined content; the only code-behind ends the phase choice of a state.
            InitializeComponent();
        }

        /// <summary>
        /// Clicking a state's phase shows the phase list; closing the list hides it again.
        /// </summary>
        private void Lifecycle_DropDownClosed(object sender, EventArgs e)
        {
            if ((sender as FrameworkElement)?.DataContext is FrameViewModel frame)
            {
                frame.IsEditingLifecycle = false;
            }
        }
    }
}
