// Stand-in for Indigo.CollapsibleGroupBox: a GroupBox with a small +/- box in its caption.
// Clicking the box collapses the group to its caption (hiding its controls) or expands it again,
// and raises CollapseBoxClickedEvent.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Indigo
{
	public class CollapsibleGroupBox : GroupBox
	{
		public delegate void CollapseBoxClickedEventHandler(object sender);
		public event CollapseBoxClickedEventHandler CollapseBoxClickedEvent;

		private const int boxSize = 11;
		private const int collapsedHeight = 20;
		private bool isCollapsed = false;
		private Size fullSize;

		public CollapsibleGroupBox()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		private Rectangle CollapseBox
		{
			get { return new Rectangle(6, 2, boxSize, boxSize); }
		}

		/// <summary>
		/// Collapsed, only the caption line shows and the child controls are hidden; the full
		/// height returns on expanding.
		/// </summary>
		public bool IsCollapsed
		{
			get { return isCollapsed; }
			set
			{
				if (value == isCollapsed)
				{
					return;
				}
				isCollapsed = value;
				if (isCollapsed)
				{
					fullSize = Size;
					Height = collapsedHeight;
				}
				else if (!fullSize.IsEmpty)
				{
					Size = fullSize;
				}
				foreach (Control c in Controls)
				{
					c.Visible = !isCollapsed;
				}
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && CollapseBox.Contains(e.Location))
			{
				IsCollapsed = !IsCollapsed;
				if (CollapseBoxClickedEvent != null)
				{
					CollapseBoxClickedEvent(this);
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			string text = Text;
			Text = "    " + text;
			base.OnPaint(e);
			Text = text;
			Rectangle box = CollapseBox;
			e.Graphics.FillRectangle(SystemBrushes.Window, box);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
			int mid = box.Top + box.Height / 2;
			e.Graphics.DrawLine(SystemPens.ControlText, box.Left + 2, mid, box.Right - 2, mid);
			if (isCollapsed)
			{
				int c = box.Left + box.Width / 2;
				e.Graphics.DrawLine(SystemPens.ControlText, c, box.Top + 2, c, box.Bottom - 2);
			}
		}
	}
}
