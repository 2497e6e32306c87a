using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for COVitalSignView.xaml
	/// </summary>
	public partial class COVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public COVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
