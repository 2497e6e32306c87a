using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for SPO2VitalSignView.xaml
	/// </summary>
	public partial class SPO2VitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public SPO2VitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
