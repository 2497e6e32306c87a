using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// Interaction logic for TOFVitalSignView.xaml
	/// </summary>
	public partial class TOFVitalSignView : UserControl
	{
		/// <summary>
		/// All behaviour comes from the XAML loaded by InitializeComponent.
		/// </summary>
		public TOFVitalSignView()
		{
			this.InitializeComponent();
		}
	}
}
