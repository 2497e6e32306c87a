using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for ETN2OVitalSignView.xaml
	/// </summary>
	public partial class ETN2OVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public ETN2OVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
