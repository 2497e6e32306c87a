using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for ETO2VitalSignView.xaml
	/// </summary>
	public partial class ETO2VitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public ETO2VitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
