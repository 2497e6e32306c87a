/*
 * Looks up a per-user flag under regKey and, when it reads "true" in any letter case, returns
 * defaultResult without showing anything. Otherwise it builds a fixed dialog in code, takes its
 * icon from iconFor and one button per result from resultsFor, shows it modally and returns the
 * button pressed. Ticking the check box writes "True" to the flag after the dialog closes,
 * whichever button closed it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MsgBoxCheck
{
	/// <summary>
	/// A message box with a "don't show again" check box. The choice is kept in the current
	/// user's registry under regKey/regValue; once set, Show returns the given default result
	/// without showing anything.
	/// </summary>
	public class MessageBox
	{
		public DialogResult Show(string regKey, string regValue, DialogResult defaultResult, string checkText, string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// CreateSubKey opens the key or creates it, so a first call leaves an empty key
			// behind. The key stays open until the dialog has closed so the flag can be written
			// through it.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey))
			{
				object stored = key == null ? null : key.GetValue(regValue);
				if (stored != null && stored.ToString().ToLower() == "true")
				{
					return defaultResult;
				}

				using (Form dlg = new Form())
				{
					dlg.Text = title;
					dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
					dlg.StartPosition = FormStartPosition.CenterScreen;
					dlg.MinimizeBox = false;
					dlg.MaximizeBox = false;
					dlg.ShowInTaskbar = false;

					PictureBox picture = new PictureBox();
					picture.Location = new Point(12, 12);
					picture.Size = new Size(32, 32);
					picture.Image = iconFor(icon).ToBitmap();

					Label label = new Label();
					label.Location = new Point(56, 12);
					label.MaximumSize = new Size(360, 0);
					label.AutoSize = true;
					label.Text = text;

					CheckBox check = new CheckBox();
					check.Text = checkText;
					check.AutoSize = true;

					FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
					buttonPanel.FlowDirection = FlowDirection.RightToLeft;
					buttonPanel.AutoSize = true;
					// The panel flows right to left, so the first result ends up rightmost and
					// becomes AcceptButton; for YesNoCancel, Yes sits at the right and Enter
					// answers Yes.
					foreach (DialogResult r in resultsFor(buttons))
					{
						Button b = new Button();
						// Captions are the enum names, such as "Retry", not translated text.
						b.Text = r.ToString();
						b.DialogResult = r;
						buttonPanel.Controls.Add(b);
						if (dlg.AcceptButton == null)
						{
							dlg.AcceptButton = b;
						}
					}

					dlg.Controls.Add(picture);
					dlg.Controls.Add(label);
					dlg.Controls.Add(check);
					dlg.Controls.Add(buttonPanel);
					// The controls are added before PreferredSize is read so the label measures
					// its wrapped text. A 40-pixel label gives y = 64, the check box at 64, the
					// buttons at 92 and a client height of 132; short text keeps y at 56.
					int y = Math.Max(56, label.PreferredSize.Height + 24);
					check.Location = new Point(56, y);
					buttonPanel.Location = new Point(56, y + 28);
					// The label is capped at 360 pixels wide, so the width runs from 300 to 440.
					dlg.ClientSize = new Size(Math.Max(300, label.PreferredSize.Width + 80), y + 68);

					DialogResult result = dlg.ShowDialog();
					if (check.Checked && key != null)
					{
						key.SetValue(regValue, "True");
					}
					return result;
				}
			}
		}

		private static Icon iconFor(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error: return SystemIcons.Error;
				case MessageBoxIcon.Warning: return SystemIcons.Warning;
				case MessageBoxIcon.Question: return SystemIcons.Question;
				// MessageBoxIcon.None and Information both land here and show the information
				// icon.
				default: return SystemIcons.Information;
			}
		}

		private static DialogResult[] resultsFor(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				default: return new[] { DialogResult.OK };
			}
		}
	}
}
