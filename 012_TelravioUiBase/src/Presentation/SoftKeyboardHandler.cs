using System;
using System.Windows;

namespace Telravio.Ui.Base.Presentation;

/// <summary>
/// Keeps the element that wants the on-screen keyboard and the screen area it covers, so the
/// keyboard can be placed clear of it; <see cref="KeyboardRequested"/> and
/// <see cref="KeyboardDismissed"/> tell the keyboard host.
/// </summary>
public static class SoftKeyboardHandler
{
	public static event EventHandler KeyboardRequested;

	public static event EventHandler KeyboardDismissed;

	public static object FocusedElement { get; private set; }

	/// <summary>Screen area of the focused element; empty when none has focus.</summary>
	public static Rect FocusedArea { get; private set; } = Rect.Empty;

	public static void GotFocus(object sender, Point screenPosition, Size renderSize)
	{
		FocusedElement = sender;
		FocusedArea = new Rect(screenPosition, renderSize);
		KeyboardRequested?.Invoke(sender, EventArgs.Empty);
	}

	public static void LostFocus()
	{
		object element = FocusedElement;
		FocusedElement = null;
		FocusedArea = Rect.Empty;
		KeyboardDismissed?.Invoke(element, EventArgs.Empty);
	}
}
