using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for PHVitalSignView.xaml
	/// </summary>
	public partial class PHVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public PHVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
