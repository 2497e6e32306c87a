using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for HRVitalSignView.xaml
	/// </summary>
	public partial class HRVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public HRVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
