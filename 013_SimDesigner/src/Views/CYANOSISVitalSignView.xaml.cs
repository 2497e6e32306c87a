using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for CYANOSISVitalSignView.xaml
	/// </summary>
	public partial class CYANOSISVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public CYANOSISVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
