using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for TOFPCTVitalSignView.xaml
	/// </summary>
	public partial class TOFPCTVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public TOFPCTVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
