using System.Windows.Controls;

namespace SimDesigner.Views
{
	/// <summary>
	/// The body of the CVP, PAPSYS and WP views: the primary response with its flatline choice,
	/// in the data context of the view that holds it (like PrimaryVitalSignPanel).
	/// </summary>
	public partial class FlatlineVitalSignPanel : UserControl
	{
		public FlatlineVitalSignPanel()
		{
			this.InitializeComponent();
		}
	}
}
