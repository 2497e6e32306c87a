/*
 * Defines the attached bool RestrictToMainWindowHeight, default false, with static accessors so
 * that any element, such as a window or its content, can be flagged.
 */
using System.Windows;

namespace SimDesigner {
	internal class WindowSizer : DependencyObject {
		// Declare Attached Property RestrictToMainWindowHeight readonly 
		public static readonly DependencyProperty RestrictToMainWindowHeightProperty =
			DependencyProperty.RegisterAttached("RestrictToMainWindowHeight", typeof(bool), typeof(WindowSizer), new PropertyMetadata(false));

		// Set value of RestrictToMainWindowHeight
		public static void SetRestrictToMainWindowHeight(DependencyObject d, bool value) {
			d.SetValue(RestrictToMainWindowHeightProperty, value);
		}

		// Get value of RestrictToMainWindowHeight
		public static bool GetRestrictToMainWindowHeight(DependencyObject d) {
			// Elements that were never set return the default, false.
			return (bool)d.GetValue(RestrictToMainWindowHeightProperty);
		}
	}
}
