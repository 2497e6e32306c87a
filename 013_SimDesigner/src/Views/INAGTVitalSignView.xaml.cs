using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for INAGTVitalSignView.xaml
	/// </summary>
	public partial class INAGTVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public INAGTVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
