/*
 * Holds two lines of splash text and a close gate that a view can check.
 */
using ICSharpCode.SharpZipLib.Zip;
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
	public class SplashScreenViewModel : ViewModelBase
	{
		public SplashScreenViewModel(string line1, string line2)
		{
			Line1 = line1;
			Line2 = line2;
		}
		public string Line1 { get; private set; }
		public string Line2 { get; private set; }
		private bool allowClose = false;

		public bool AllowClose
		{
			get
			{
				return allowClose;
			}
			private set
			{
				allowClose = value;
				NotifyOfPropertyChange(() => AllowClose);
			}
		}

		public void done()
		{
			// close window
			AllowClose = true;
			TryCloseAsync();
		}
	}
}
