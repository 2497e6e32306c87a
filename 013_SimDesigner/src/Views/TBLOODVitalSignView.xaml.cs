using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for TBLOODVitalSignView.xaml
	/// </summary>
	public partial class TBLOODVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public TBLOODVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
