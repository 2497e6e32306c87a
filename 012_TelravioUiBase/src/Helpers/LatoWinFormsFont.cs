/*
 * Loads the bundled Lato TTF files from WPF pack resources into a private GDI+ font collection and
 * swaps that family into WinForms control fonts. EnsureInitialised does the loading once under a
 * lock, Apply builds a Lato counterpart of a given font, and ApplyToTree walks a control hierarchy
 * through it. A WPF GlyphTypeface of the regular file checks whether Lato has a sample glyph for
 * the current UI language; when it does not, or a step fails, fonts stay unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Application = System.Windows.Application;
using FontFamily = System.Drawing.FontFamily;

namespace Telravio.Ui.Base.Helpers;

/// <summary>
/// Bundles Lato from WPF pack resources and installs it into a private font collection.
/// Winforms accessors are rebound to this family at load time when <see cref="Enabled"/> is true.
/// </summary>
public static class LatoWinFormsFont
{
	/// <summary>
	/// Controls whose Tag is this string, compared case-insensitively, are skipped together with
	/// all their children.
	/// </summary>
	public const string SkipTag = "NoLato";

	private static readonly PrivateFontCollection Collection = new PrivateFontCollection();

	/// <summary>
	/// Kept for the life of the process because the font collection reads from this memory; nothing
	/// in the class frees it.
	/// </summary>
	private static readonly List<IntPtr> PinnedBuffers = new List<IntPtr>();

	private static readonly object InitLock = new object();

	private static readonly string[] FontFiles = new string[4] { "Lato-Regular.ttf", "Lato-Bold.ttf", "Lato-Italic.ttf", "Lato-BoldItalic.ttf" };

	/// <summary>
	/// One sample codepoint per language; languages not listed are treated as renderable.
	/// </summary>
	private static readonly Dictionary<string, int> SampleCodepointByLanguage = new Dictionary<string, int>
	{
		["ru"] = 1040,
		["ja"] = 12354,
		["ko"] = 44032,
		["zh"] = 20013,
		["el"] = 913,
		["he"] = 1488,
		["ar"] = 1575,
		["th"] = 3585
	};

	private static FontFamily? _family;

	private static System.Windows.Media.GlyphTypeface? _glyphTypeface;

	/// <summary>
	/// Set before loading starts, so a failed load is not retried.
	/// </summary>
	private static bool _initialised;

	public static bool Enabled { get; set; }

	/// <summary>
	/// Forces initialisation early and swallows any error; Apply initialises on first use either
	/// way.
	/// </summary>
	public static void Load()
	{
		try
		{
			EnsureInitialised();
		}
		catch
		{
		}
	}

	public static System.Drawing.Font Apply(System.Drawing.Font basedOn)
	{
		try
		{
			EnsureInitialised();
			// Returns the input unchanged when Lato failed to load, the input is null, or the
			// sample glyph for the current UI language is missing.
			if (_family == null || basedOn == null || !CanRenderCurrentUiCulture())
			{
				return basedOn;
			}
			FontStyle style = basedOn.Style;
			// Example: a Bold Italic font with no BoldItalic file loaded falls back to Regular; if
			// Regular is also missing, the original font is returned.
			if (!_family.IsStyleAvailable(style))
			{
				style = (_family.IsStyleAvailable(FontStyle.Regular) ? FontStyle.Regular : style);
			}
			if (!_family.IsStyleAvailable(style))
			{
				return basedOn;
			}
			return new System.Drawing.Font(_family, basedOn.Size, style, basedOn.Unit);
		}
		catch
		{
			return basedOn;
		}
	}

	/// <summary>
	/// Lato TTFs here are Latin-only. For scripts where Lato lacks a key glyph, keep the default UI font.
	/// </summary>
	private static bool CanRenderCurrentUiCulture()
	{
		if (_glyphTypeface == null)
		{
			return true;
		}
		if (!SampleCodepointByLanguage.TryGetValue(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out int codepoint))
		{
			return true;
		}
		return _glyphTypeface.CharacterToGlyphMap.ContainsKey(codepoint);
	}

	public static void ApplyToTree(Control root)
	{
		try
		{
			ApplyToControl(root);
		}
		catch
		{
		}
	}

	private static void ApplyToControl(Control control)
	{
		if (control == null)
		{
			return;
		}
		if (string.Equals(control.Tag as string, SkipTag, StringComparison.OrdinalIgnoreCase))
		{
			return;
		}
		// An error on one control is swallowed and its children are still visited.
		try
		{
			System.Drawing.Font font = control.Font;
			// Fonts whose GdiCharSet is 2 are left as they are.
			if (font != null && font.GdiCharSet != 2)
			{
				control.Font = Apply(font);
			}
			if (control is DataGridView grid)
			{
				ApplyToGrid(grid);
			}
		}
		catch
		{
		}
		foreach (Control child in control.Controls)
		{
			ApplyToControl(child);
		}
	}

	private static void ApplyToGrid(DataGridView grid)
	{
		// Each style falls back to the grid's own font when it has none, so afterwards all four
		// default styles carry an explicit font.
		grid.DefaultCellStyle.Font = Apply(grid.DefaultCellStyle.Font ?? grid.Font);
		grid.ColumnHeadersDefaultCellStyle.Font = Apply(grid.ColumnHeadersDefaultCellStyle.Font ?? grid.Font);
		grid.RowsDefaultCellStyle.Font = Apply(grid.RowsDefaultCellStyle.Font ?? grid.Font);
		grid.RowHeadersDefaultCellStyle.Font = Apply(grid.RowHeadersDefaultCellStyle.Font ?? grid.Font);
		foreach (DataGridViewColumn column in grid.Columns)
		{
			// Column styles change only where a font is already set, so unset ones keep inheriting
			// from the grid styles.
			if (column.HeaderCell != null && column.HeaderCell.Style != null && column.HeaderCell.Style.Font != null)
			{
				column.HeaderCell.Style.Font = Apply(column.HeaderCell.Style.Font);
			}
			if (column.DefaultCellStyle != null && column.DefaultCellStyle.Font != null)
			{
				column.DefaultCellStyle.Font = Apply(column.DefaultCellStyle.Font);
			}
		}
	}

	private static void EnsureInitialised()
	{
		if (_initialised)
		{
			return;
		}
		lock (InitLock)
		{
			if (_initialised)
			{
				return;
			}
			_initialised = true;
			try
			{
				foreach (string fileName in FontFiles)
				{
					byte[] bytes = ReadFontBytes(fileName);
					if (bytes == null || bytes.Length == 0)
					{
						continue;
					}
					// The buffer is recorded before copying and also registered with GDI through
					// AddFontMemResourceEx, whose result is ignored.
					IntPtr unmanaged = Marshal.AllocCoTaskMem(bytes.Length);
					PinnedBuffers.Add(unmanaged);
					Marshal.Copy(bytes, 0, unmanaged, bytes.Length);
					Collection.AddMemoryFont(unmanaged, bytes.Length);
					AddFontMemResourceEx(unmanaged, (uint)bytes.Length, IntPtr.Zero, out var _);
				}
				foreach (FontFamily f in Collection.Families)
				{
					// Prefers a family whose name contains Lato; otherwise the first loaded family
					// is used.
					if (f.Name.IndexOf("Lato", StringComparison.OrdinalIgnoreCase) >= 0)
					{
						_family = f;
						break;
					}
				}
				if (_family == null && Collection.Families.Length != 0)
				{
					_family = Collection.Families[0];
				}
			}
			catch
			{
				_family = null;
			}
			try
			{
				_glyphTypeface = new System.Windows.Media.GlyphTypeface(new Uri("pack://application:,,,/Telravio.Ui.Base;component/Resources/Life/Fonts/Lato-Regular.ttf", UriKind.Absolute));
			}
			catch
			{
				_glyphTypeface = null;
			}
		}
	}

	private static byte[] ReadFontBytes(string fileName)
	{
		System.Windows.Resources.StreamResourceInfo info = Application.GetResourceStream(new Uri("pack://application:,,,/Telravio.Ui.Base;component/Resources/Life/Fonts/" + fileName, UriKind.Absolute));
		if (info == null)
		{
			return null;
		}
		using Stream stream = info.Stream;
		using MemoryStream ms = new MemoryStream();
		stream.CopyTo(ms);
		return ms.ToArray();
	}

	[DllImport("gdi32.dll")]
	private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, out uint pcFonts);
}
