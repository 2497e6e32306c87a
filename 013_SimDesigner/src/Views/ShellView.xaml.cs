using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class ShellView : UserControl
    {
        /// <summary>
        /// Code-behind only. Toolbar, Frames and Status show their view models by name convention; the phase column shows the scenario's LifeCycleCol. Print finds Frames here and Scroller in its view; child windows show Overlay while open.
        /// </summary>
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
