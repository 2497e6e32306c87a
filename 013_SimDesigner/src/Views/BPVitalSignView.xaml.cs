using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for BPVitalSignView.xaml
	/// </summary>
	public partial class BPVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public BPVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
