using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for RRVitalSignView.xaml
	/// </summary>
	public partial class RRVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public RRVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
