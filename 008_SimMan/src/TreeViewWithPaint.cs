using System;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// TreeView that raises Paint after the native drawing, so the owner can draw the drag
	/// insertion line over it. PaintLines says whether the owner should draw it for this tree.
	/// </summary>
	public class TreeViewWithPaint : TreeView
	{
		private const int WM_PAINT = 0x000F;
		private bool paintLines = false;

		public bool PaintLines
		{
			get { return paintLines; }
			set { paintLines = value; }
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == WM_PAINT)
			{
				using (System.Drawing.Graphics g = CreateGraphics())
				{
					OnPaint(new PaintEventArgs(g, ClientRectangle));
				}
			}
		}
	}
}
