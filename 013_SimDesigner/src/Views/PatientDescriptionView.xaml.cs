using System.Windows.Controls;

namespace SimDesigner.Views
{
    /// <summary>
    /// Code-behind only. The patient's fields bind through ScenarioPatient; Browse and
    /// ResetPatientImage are bound by name convention.
    /// </summary>
    public partial class PatientDescriptionView : UserControl
    {
        public PatientDescriptionView()
        {
            InitializeComponent();
        }
    }
}
