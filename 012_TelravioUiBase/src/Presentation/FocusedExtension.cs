/*
 * An attached nullable-bool IsFocused property lets a binding move keyboard focus to an element
 * and writes real focus changes back into the property. The first time it is set, it hooks
 * GotFocus and LostFocus, which update the property and call SoftKeyboardHandler with the
 * element's screen position and size. An element that is still invisible gets its focus later,
 * once it becomes visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telravio.Ui.Base.Presentation {
	/// <summary>
	/// 焦點快顯畫面處理
	/// </summary>
	public class FocusedExtension {
		/// <summary>
		/// 是否為焦點
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"></exception>
		public static bool? GetIsFocused(DependencyObject element) {
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			return (bool?)element.GetValue(IsFocusedProperty);
		}

		/// <summary>
		/// 設定是否為焦點
		/// </summary>
		/// <param name="element"></param>
		/// <param name="value"></param>
		/// <exception cref="ArgumentNullException"></exception>
		public static void SetIsFocused(DependencyObject element, bool? value) {
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			element.SetValue(IsFocusedProperty, value);
		}

		/// <summary>
		/// The default is null, which is how IsFocusedChanged knows the focus handlers are not yet
		/// attached.
		/// </summary>
		public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.RegisterAttached("IsFocused", typeof(bool?), typeof(FocusedExtension), new FrameworkPropertyMetadata(new PropertyChangedCallback(IsFocusedChanged)));

		private static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			try {
				// A target that is not a FrameworkElement makes this cast throw, which the catch
				// swallows, so the property then has no effect.
				FrameworkElement uie = (FrameworkElement)d;
				// Only the change away from null subscribes, so later switches between true and
				// false add no duplicate handlers.
				if (e.OldValue == null) {
					uie.GotFocus += FrameworkElement_GotFocus;
					uie.LostFocus += FrameworkElement_LostFocus;
				}

				//Invoke when visible is changed on control
				if (uie.IsVisible == false) {
					// Focus cannot land on an invisible element, so focusing is retried from
					// fe_IsVisibleChanged.
					uie.IsVisibleChanged += fe_IsVisibleChanged;
				}

				if (e.NewValue != null && (bool)e.NewValue) {
					uie.Focus();
				}
			} catch { }
		}

		private static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
			FrameworkElement uie = (FrameworkElement)sender;
			// This reads IsFocused as a nullable bool, so a null IsFocused does not focus.
			if (uie.IsVisible && (bool?)uie.GetValue(IsFocusedProperty) == true) {
				uie.IsVisibleChanged -= fe_IsVisibleChanged;
				uie.Focus();
			}
		}

		/// <summary>
		/// Writing true re-enters IsFocusedChanged, which skips subscribing because the old value
		/// is no longer null.
		/// </summary>
		private static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e) {
			((FrameworkElement)sender).SetValue(IsFocusedProperty, true);
			if (sender is UIElement) {
				// The element's top-left corner in screen coordinates and its rendered size are
				// passed so the handler knows where the element is on screen.
				System.Windows.Point sp = (sender as UIElement).PointToScreen(new System.Windows.Point(0, 0));
				SoftKeyboardHandler.GotFocus(sender, sp, (sender as UIElement).RenderSize);
				// The main window is activated and the element focused again, so focus ends on
				// this element after the handler call.
				Application.Current.MainWindow.Activate();
				((FrameworkElement)sender).Focus();
			}
		}

		private static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e) {
			((FrameworkElement)sender).SetValue(IsFocusedProperty, false);
			SoftKeyboardHandler.LostFocus();
		}
	}
}
