/*
 * Adds to IWindowManager a way to show a Screen in a plain non-modal window with optional size and
 * topmost flag. The title is copied from DisplayName once rather than bound, the content is a
 * ViewWrapper whose DataContext is the model, and the content is localized when it loads.
 */
using Caliburn.Micro;
using SimDesigner.Views;

namespace SimDesigner
{
    public static class WindowManagerExtensions
    {
        public static System.Windows.Window ShowNonModalWindow(this IWindowManager manager, Screen rootModel, double? width = null, double? height = null, bool isTopMost = false)
        {
            System.Windows.Window wnd = new System.Windows.Window();

            if (width.HasValue)
            {
                wnd.Width = width.Value;
            }

            if (height.HasValue)
            {
                wnd.Height = height.Value;
            }

			wnd.Topmost = isTopMost;
		
            wnd.Title = rootModel.DisplayName;
            wnd.Content = new ViewWrapper { DataContext = rootModel };

			(wnd.Content as System.Windows.FrameworkElement).Loaded += (o, e) =>
			{
				Localization.LocalizeWindow(wnd.Content as System.Windows.FrameworkElement);
			};

			wnd.Show();

			return wnd;
        }
    }
}
