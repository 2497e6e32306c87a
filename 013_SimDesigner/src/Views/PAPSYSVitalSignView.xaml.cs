using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for PAPSYSVitalSignView.xaml
	/// </summary>
	public partial class PAPSYSVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public PAPSYSVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
