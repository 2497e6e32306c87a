using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for CVPVitalSignView.xaml
	/// </summary>
	public partial class CVPVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public CVPVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
