using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for ETAGTVitalSignView.xaml
	/// </summary>
	public partial class ETAGTVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public ETAGTVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
