using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for PAPDIAVitalSignView.xaml
	/// </summary>
	public partial class PAPDIAVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public PAPDIAVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
