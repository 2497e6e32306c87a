using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for PTCVitalSignView.xaml
	/// </summary>
	public partial class PTCVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public PTCVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
