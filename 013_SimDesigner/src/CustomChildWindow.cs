using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using UnifiedTools;
using Telravio.Ui.Base.Bases.Windows;

namespace SimDesigner
{
	
	internal static class WPFExtensionMethods
	{
		public static Point GetAbsolutePosition(this Window w) {
			// Maximized windows do not update .Left and .Top upon a move.
			// So if the window is maximized we return the position of the monitor work area instead
			if (w.WindowState == WindowState.Maximized) {
				Int32Rect screenInfo = GetMonitorInfoForWindow(w);
				return new Point(screenInfo.X, screenInfo.Y);
			}
			return new Point(w.Left, w.Top);
		}

		/// <summary>
		/// Returns the work area, not the full bounds, of the monitor holding the window.
		/// </summary>
		public static Int32Rect GetMonitorInfoForWindow(this Window w) {
			Int32Rect screenBounds;
			// If no monitor count is reported, fall back to the work area of the primary screen
			if (OSInterop.GetSystemMetrics(OSInterop.SM_CMONITORS) == 0) {
				OSInterop.RECT workarea = new OSInterop.RECT();
				OSInterop.SystemParametersInfo(OSInterop.SPI_GETWORKAREA, 0, ref workarea, 0);
				screenBounds = new Int32Rect(workarea.left, workarea.top, workarea.width, workarea.height);
			} else {
				// Get the work area of the monitor our window is on
				WindowInteropHelper helper = new WindowInteropHelper(w);
				// EnsureHandle creates the native handle even before the window is shown.
				// Nearest-monitor lookup still answers when the window is off every screen.
				IntPtr monitorHandle = OSInterop.MonitorFromWindow(new System.Runtime.InteropServices.HandleRef(null, helper.EnsureHandle()), OSInterop.MONITOR_DEFAULTTONEAREST);
				OSInterop.MONITORINFOEX MonitorInfo = new OSInterop.MONITORINFOEX();
				OSInterop.GetMonitorInfo(new System.Runtime.InteropServices.HandleRef(null, monitorHandle), MonitorInfo);
				screenBounds = new Int32Rect(MonitorInfo.rcWork.left, MonitorInfo.rcWork.top, MonitorInfo.rcWork.width, MonitorInfo.rcWork.height);
			}
			return screenBounds;
		}
	}

	/// <summary>
	/// Child window that fits its content and stays centred on its owner. It shows the owner's
	/// "Overlay" grid while open and hides it on close.
	/// </summary>
	public class CustomChildWindow : TelravioSimpleBaseWindow
	{
		bool inited = false;
		Int32Rect mainWindowScreenInfo;
		
		// Padding needs to match what is in CustomWindowStyle
		const int MarginToContent = 48;

		DispatcherTimer delayedResizetimer;

		public CustomChildWindow() {
			Style = Application.Current.Resources["CustomChildWindowStyle"] as Style;
			Title = Localization.TranslateGUI(Title);
			WindowStyle = WindowStyle.None;
			SizeToContent = SizeToContent.Manual;
			Closed += CustomChildWindow_Closed;
			// Temporarily move the window off screen so we can size it without messing up the UI
			Top = -10000;
			// Runs on every layout pass, so content added after construction also gets localized.
			LayoutUpdated += (o, e) => {
				Localization.LocalizeWindow(Content as FrameworkElement);
			};
			mainWindowScreenInfo = Application.Current.MainWindow.GetMonitorInfoForWindow();
			Application.Current.MainWindow.LocationChanged += MainWindow_LocationChanged;
			Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;

			delayedResizetimer = new DispatcherTimer();
			delayedResizetimer.Interval = new TimeSpan(1000000); // 0.1 Sec
			delayedResizetimer.Tick += DelayedResizetimer_Tick;
		}

		private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e) {
			mainWindowScreenInfo = (sender as Window).GetMonitorInfoForWindow();
		}

		private void MainWindow_LocationChanged(object sender, EventArgs e) {
			mainWindowScreenInfo = (sender as Window).GetMonitorInfoForWindow();
		}

		void Owner_LocationChanged(object sender, EventArgs e) {
			CenterInParent();
		}

		void Owner_SizeChanged(object sender, SizeChangedEventArgs e) {
			AdjustMaxHeight();
			CenterInParent();
		}

		/// <summary>
		/// Removes the owner handlers added in OnActivated, hides the overlay and brings the main
		/// window forward. Foreground failures are ignored.
		/// </summary>
		void CustomChildWindow_Closed(object sender, EventArgs e) {
			delayedResizetimer.Stop();
			if (Owner != null) {
				Owner.SizeChanged -= Owner_SizeChanged;
				Owner.LocationChanged -= Owner_LocationChanged;
				Grid overlay = FindChild<Grid>(Owner, "Overlay");
				if (overlay != null) {
					overlay.Opacity = 0;
					overlay.IsHitTestVisible = false;
				}
			}
			try {
				Application.Current.MainWindow.LocationChanged -= MainWindow_LocationChanged;
				Application.Current.MainWindow.SizeChanged -= MainWindow_SizeChanged;
				var x = new WindowInteropHelper(Application.Current.MainWindow);
				WindowHelper.ForceAppForeground(x.Handle);
			} catch { }
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e) {
			Close();
		}

		/// <summary>
		/// Restricted: MaxHeight is the main window height minus 76, so 900 gives 824, and Height
		/// shrinks to content plus margin within it. Otherwise MaxHeight is never below 1024, so
		/// 800 gives 1024.
		/// </summary>
		void AdjustMaxHeight() {
			if (WindowSizer.GetRestrictToMainWindowHeight(this) ||
					WindowSizer.GetRestrictToMainWindowHeight(Content as DependencyObject)) {
				MaxHeight = Application.Current.MainWindow.ActualHeight - 76;
				Height = Math.Min(MaxHeight, (Content as System.Windows.FrameworkElement).DesiredSize.Height + MarginToContent);
			} else {
				MaxHeight = Math.Max(1024, Application.Current.MainWindow.ActualHeight - 76);
			}
		}

		/// <summary>
		/// Activated fires each time the window gains focus, so this setup runs only once. The
		/// visual-tree lookups need the template, which is applied by then.
		/// </summary>
		protected override void OnActivated(EventArgs e) {
			base.OnActivated(e);
			if (inited) {
				return;
			}
			inited = true;

			// Only a MaxHeight still unset, whose default is infinity, is replaced.
			if (double.IsNaN(MaxHeight) || double.IsInfinity(MaxHeight)) {
				if (Application.Current.MainWindow != null) {
					AdjustMaxHeight();
				}
			}
			Button CloseButton = FindChild<Button>(this, "CloseButton");
			if (CloseButton != null) {
				CloseButton.Click += CloseButton_Click;
			}

			ContentPresenter contentPres = FindChild<ContentPresenter>(this, "ContentPresenter");
			if (contentPres != null) {
				// React to content's size changes
				if (!double.IsNaN(contentPres.ActualWidth)) {
					// Takes the wider of presenter and content, plus 20. Content_SizeChanged adds
					// the same 20.
					Width = Math.Max(contentPres.ActualWidth, double.IsNaN((contentPres.Content as FrameworkElement).ActualWidth) ? contentPres.ActualWidth : (contentPres.Content as FrameworkElement).ActualWidth) + 20;
				}

				if (!double.IsNaN(contentPres.ActualHeight)) {
					Height = contentPres.ActualHeight + MarginToContent;
				}
				
				contentPres.SizeChanged += Content_SizeChanged;
			}

			CenterInParent();

			if (Owner != null) {
				Owner.SizeChanged += Owner_SizeChanged;
				Owner.LocationChanged += Owner_LocationChanged;
			}
		}

		/// <summary>
		/// Only ever shrinks Height to content plus margin, never grows it. The timer is not
		/// stopped here, so this repeats every interval once started.
		/// </summary>
		private void DelayedResizetimer_Tick(object sender, EventArgs e) {
			Control frameworkcon = Content as System.Windows.Controls.Control;
			if (frameworkcon != null) {
				if (frameworkcon.DesiredSize.Height + MarginToContent < Height) {
					Height = frameworkcon.DesiredSize.Height + MarginToContent;
				}
			}
			if (IsLoaded) {
				CenterInParent();
			}
		}

		private void Content_SizeChanged(object sender, SizeChangedEventArgs e) {
			bool heightChanged = e.HeightChanged;

			if (heightChanged) {
				// Bad naming convention
				// But if we are restricting to the current size of the MainWindow we need to update the window size to match the main window height
				// Because this will scale the vertical scroll bar to match the main window, instead of its contents
				if (WindowSizer.GetRestrictToMainWindowHeight(this) ||
						WindowSizer.GetRestrictToMainWindowHeight(Content as DependencyObject)) {
					if (Height != MaxHeight) {
						// Height first jumps to MaxHeight, then the timer shrinks it back to the
						// content. Restarting the timer delays that until size changes settle.
						delayedResizetimer.Start();
						Height = MaxHeight;
					} else {
						heightChanged = false;
						delayedResizetimer.Stop();
						delayedResizetimer.Start();
					}
				} else {
					// we must make sure the new height is under our maxheight, but also within our main window
					double height = Math.Min(MaxHeight, e.NewSize.Height + MarginToContent);
					Height = Math.Min(height, mainWindowScreenInfo.Height);

				}
			}
			if (e.WidthChanged) 
			{
				double width = e.NewSize.Width + 20;
				Width = Math.Min(width, mainWindowScreenInfo.Width);
			}
			if (heightChanged || e.WidthChanged) {
				CenterInParent();
			}
		}

		/// <summary>
		/// Centres on the owner and shows its overlay. Example: owner top 100, owner height 800,
		/// child height 400 gives Top 300.
		/// </summary>
		void CenterInParent() {
			if (Owner != null) {
				// Lets center the child window, we have to do this on the screen bounds of the parent since
				// we can't always use the ActualWidth/Height of the parent, sometimes the parent
				// will be maximized and move off screen. For this case we need to use the monitor information

				Point ownerPos = Owner.GetAbsolutePosition();

				double centeredTop = ownerPos.Y + Owner.ActualHeight / 2 - this.Height / 2;
				if (centeredTop < mainWindowScreenInfo.Y || (centeredTop + this.Height) > mainWindowScreenInfo.Y + mainWindowScreenInfo.Height) {
					// if the child window would be off screen, center it manually by using the main window as it's dimension
					centeredTop = mainWindowScreenInfo.Y + Owner.ActualHeight / 2 - this.Height / 2;
				}

				this.Top = centeredTop;

				double centeredLeft = ownerPos.X + Owner.ActualWidth / 2 - this.Width / 2;
				if (centeredLeft < mainWindowScreenInfo.X || (centeredLeft + this.Width) > mainWindowScreenInfo.X + mainWindowScreenInfo.Width) {
					// if the child window would be off screen, center it manually by using the main window as it's dimension
					centeredLeft = mainWindowScreenInfo.X + Owner.ActualWidth / 2 - this.Width / 2;
				}

				this.Left = centeredLeft;

				Grid overlay = FindChild<Grid>(Owner, "Overlay");
				if (overlay != null) {
					overlay.Opacity = 1;
					overlay.IsHitTestVisible = true;
				}
			}
		}

		/// <summary>
		/// Depth-first search of the visual tree. It finds the first T with the given name, or the
		/// first T at all when the name is empty, and returns null if none matches. A T with
		/// another name is still searched below.
		/// </summary>
		public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject {
			if (parent == null) return null;

			T foundChild = null;

			int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
			for (int i = 0; i < childrenCount; i++) {
				var child = VisualTreeHelper.GetChild(parent, i);

				T childType = child as T;
				if (childType == null) {
					foundChild = FindChild<T>(child, childName);
					if (foundChild != null) break;
				} else if (!string.IsNullOrEmpty(childName)) {
					var frameworkElement = child as FrameworkElement;

					if (frameworkElement != null && frameworkElement.Name == childName) {
						foundChild = (T)child;
						break;
					} else {
						foundChild = FindChild<T>(child, childName);

						if (foundChild != null) break;
					}
				} else {
					foundChild = (T)child;
					break;
				}
			}

			return foundChild;
		}

	}
}
