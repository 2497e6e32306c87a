using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for INN2OVitalSignView.xaml
	/// </summary>
	public partial class INN2OVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public INN2OVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
