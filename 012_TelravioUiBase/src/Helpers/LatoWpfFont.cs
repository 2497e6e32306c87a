using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Telravio.Ui.Base.Helpers;

/// <summary>
/// Installs the Lato font family as the WPF application-wide default.
/// </summary>
/// <remarks>
/// Controls with a resolved local font always win. The override only replaces the fallback WPF uses
/// when a control does not declare its own family.
/// </remarks>
public static class LatoWpfFont
{
	/// <summary>
	/// Family resolved by name from the font folder in this assembly's pack resources.
	/// </summary>
	public static FontFamily Family { get; } = new FontFamily(new Uri("pack://application:,,,/Telravio.Ui.Base;component/Resources/Life/Fonts/"), "./#Lato");

	private static bool _applied;

	/// <summary>
	/// Runs once per process; a second call does nothing even if the first failed. Errors go to
	/// onError, or are dropped when none is given.
	/// </summary>
	public static void ApplyAsApplicationDefault(Action<Exception> onError = null)
	{
		if (_applied)
		{
			return;
		}
		_applied = true;
		try
		{
			// Metadata can be overridden only once per type; that is why the _applied guard
			// exists.
			TextElement.FontFamilyProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(Family));
			TextBlock.FontFamilyProperty.OverrideMetadata(typeof(TextBlock), new FrameworkPropertyMetadata(Family));
		}
		catch (Exception ex)
		{
			onError?.Invoke(ex);
		}
	}
}
