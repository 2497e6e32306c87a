namespace SimDesigner.Views
{
    using System.Windows.Controls;

    
    
    public partial class FramesView
    {
        public FramesView()
        {
            // Loads the XAML-defined content; there is no code-behind logic.
            InitializeComponent();
        }
    }
}
