using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ZalrevelWidgetsWPF;

namespace SimMan.midero_common_scenario_files
{
	/// <summary>
	/// The manikin airway picture of the airway dialog: a WPF view hosted in a Windows Forms
	/// control. Each airway problem is a check box in three states (unchecked off, checked on,
	/// undetermined "no change"); a change raises AirwayIssueChange with all values.
	/// </summary>
	public class AirwayWPFControl : UserControl
	{
		public event AirwayIssueEventHandler AirwayIssueChange;

		private readonly ElementHost host = new ElementHost();
		private readonly System.Windows.Controls.CheckBox[] boxes;
		private readonly string[] names = { "Pneumothorax left", "Pneumothorax right", "Laryngospasm", "Pharyngeal obstruction", "Tongue edema", "Cervical collar", "Trismus", "Foreign body" };
		private bool updating = false;

		public AirwayWPFControl()
		{
			System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
			panel.Margin = new System.Windows.Thickness(4);
			boxes = new System.Windows.Controls.CheckBox[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				System.Windows.Controls.CheckBox box = new System.Windows.Controls.CheckBox();
				box.Content = Params.resTranslate(names[i]);
				box.IsThreeState = true;
				box.IsChecked = null;
				box.Margin = new System.Windows.Thickness(0, 2, 0, 2);
				box.Click += box_Click;
				boxes[i] = box;
				panel.Children.Add(box);
			}
			host.Dock = DockStyle.Fill;
			host.Child = panel;
			Controls.Add(host);
		}

		/// <summary>
		/// The values shown; setting them updates the boxes without raising AirwayIssueChange.
		/// </summary>
		public AirwayIssueEventArgs Values
		{
			get
			{
				double[] v = new double[boxes.Length];
				for (int i = 0; i < boxes.Length; i++)
				{
					v[i] = boxes[i].IsChecked == null ? -1 : (boxes[i].IsChecked == true ? 1 : 0);
				}
				return new AirwayIssueEventArgs(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
			}
			set
			{
				updating = true;
				double[] v = { value.pneumoLeft, value.pneumoRight, value.laryngospasm, value.pharyngeal, value.tongueEdema, value.cervical, value.trismus, value.fbao };
				for (int i = 0; i < boxes.Length; i++)
				{
					boxes[i].IsChecked = v[i] < 0 ? (bool?)null : v[i] > 0;
				}
				updating = false;
			}
		}

		private void box_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (!updating && AirwayIssueChange != null)
			{
				AirwayIssueChange(this, Values);
			}
		}
	}
}
