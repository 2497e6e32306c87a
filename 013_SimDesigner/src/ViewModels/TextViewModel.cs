/*
 * Screen with one Text string, null until set, that raises a change notification on every
 * assignment.
 */
using System.Windows.Controls;
using Caliburn.Micro;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
	public class TextViewModel : Screen
	{
		string text = null;
		public TextViewModel()
		{

		}
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				NotifyOfPropertyChange(() => Text);
			}
		}
	}
}
