/*
 * Limits a TextBox to non-negative decimal text. It builds the text an edit would produce and lets
 * the edit through only if IsNumber accepts that text: typed characters are checked in OnKeyPress
 * and pasted text in WndProc.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace OpenSaveLibrary
{
	/// <summary>
	/// Text box that takes only a non-negative number: digits and one decimal separator of the
	/// current culture. Pasted text that is not such a number is refused.
	/// </summary>
	public class NumericTextField : TextBox
	{
		private const int WM_PASTE = 0x0302;

		private static string Separator
		{
			get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
		}

		/// <summary>
		/// Scans from left to right, taking digits one at a time and the culture separator, as a
		/// whole, at most once; anything else fails. With "." as the separator, "12.5" and "" pass,
		/// "1.2.3" fails at the second dot and "-1" fails at the sign.
		/// </summary>
		public static bool IsNumber(string text)
		{
			if (text.Length == 0)
			{
				return true;
			}
			bool separatorSeen = false;
			int i = 0;
			while (i < text.Length)
			{
				if (char.IsDigit(text[i]))
				{
					i++;
				}
				else if (!separatorSeen && string.CompareOrdinal(text, i, Separator, 0, Separator.Length) == 0)
				{
					separatorSeen = true;
					i += Separator.Length;
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			// Control characters such as Backspace pass unchecked.
			if (char.IsControl(e.KeyChar))
			{
				return;
			}
			string candidate = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);
			if (!IsNumber(candidate))
			{
				e.Handled = true;
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PASTE && Clipboard.ContainsText())
			{
				string candidate = Text.Substring(0, SelectionStart) + Clipboard.GetText() + Text.Substring(SelectionStart + SelectionLength);
				if (!IsNumber(candidate))
				{
					// Returning without calling base.WndProc drops the paste message, which is
					// what refuses the paste.
					return;
				}
			}
			base.WndProc(ref m);
		}
	}
}
