using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for INO2VitalSignView.xaml
	/// </summary>
	public partial class INO2VitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public INO2VitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
