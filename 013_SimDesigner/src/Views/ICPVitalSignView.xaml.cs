using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for ICPVitalSignView.xaml
	/// </summary>
	public partial class ICPVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public ICPVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
