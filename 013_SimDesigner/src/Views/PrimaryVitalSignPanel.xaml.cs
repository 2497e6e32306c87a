using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// The body of the vital sign views that edit one primary response (HR, RR, SPO2 and the
	/// rest): each view holds only this panel, which takes the view's data context. Its name does
	/// not end in View, so no view model is located to it and the binder does not rebind it.
	/// </summary>
	public partial class PrimaryVitalSignPanel : UserControl
	{
		public PrimaryVitalSignPanel()
		{
			this.InitializeComponent();
		}
	}
}
