/*
 * Toolbar command handlers: the compatibility check goes to the shell's ManikinManager through
 * Globals.Shell, usage opens a UsageViewModel dialog, and the feature matrix shows a message.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;

namespace SimDesigner.ViewModels
{
	[Export]
	public class ToolbarCompatibilityViewModel
	{
		[ImportingConstructor]
		public ToolbarCompatibilityViewModel()
		{
		}

		public void CheckCompatibility()
		{
			Globals.Shell.CheckCurrentCompatibility();
		}

		public void CheckUsage()
		{
			Globals.WindowManager.ShowDialog(new UsageViewModel());
		}

		public void FeatureMatrix()
		{
			Globals.MessageBox("Feature matrix is not implemented yet", MessageBoxButton.OK);
		}
	}
}
