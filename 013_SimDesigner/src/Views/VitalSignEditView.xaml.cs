using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class VitalSignEditView : UserControl
    {
        /// <summary>
        /// Code-behind only. The edited sign shows its own view; Remove, Ok and Cancel are bound by name convention.
        /// </summary>
        public VitalSignEditView()
        {
            InitializeComponent();
        }
    }
}
