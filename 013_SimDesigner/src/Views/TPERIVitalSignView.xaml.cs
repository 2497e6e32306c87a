using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for TPERIVitalSignView.xaml
	/// </summary>
	public partial class TPERIVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public TPERIVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
