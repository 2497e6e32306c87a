using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for WPVitalSignView.xaml
	/// </summary>
	public partial class WPVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public WPVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
