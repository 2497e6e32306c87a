/*
 * Owner-draws each tab header in one fixed color and paints the surrounding background to match.
 * OnDrawItem records tab-strip edges into fields, and WndProc reads those fields when the
 * background-erase message arrives. The erase result therefore depends on an earlier draw pass,
 * and before one all edges are zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan.Remote_Control {
	public class MyTabControl : TabControl {
		// Windows Message Constants
		private const int WM_PAINT = 15;
		private const int WM_ERASEBKG = 20;
		// Private Members (Variables)
		private Color backColor;
		/// <summary>
		/// backBrush fills tab headers in OnDrawItem and backBrush2 fills the background in
		/// WndProc; both use the same color.
		/// </summary>
		private Brush backBrush;
		private Brush backBrush2;
		/// <summary>
		/// These edges are cached by OnDrawItem for the erase handler; top and bottom come from the
		/// bounds of a tab that is not selected.
		/// </summary>
		private int left;
		private int top;
		private int right;
		private int bottom;

		// Platform Invoke (interop)
		[DllImport("Gdi32.dll", EntryPoint="SetBkColor")]
		public static extern int SetBkColor(int hdc, int colorref);

		// Constructor
		public MyTabControl()
		{
			// Set Draw Mode
			this.DrawMode=TabDrawMode.OwnerDrawFixed;
			// Init vars
			backColor=Color.FromArgb(192,192,220);
			backBrush=new SolidBrush(backColor);
			backBrush2=new SolidBrush(backColor);
		}

		// virtuals
		protected override void OnVisibleChanged(EventArgs e)
		{
			// Invalidating forces a new paint and erase cycle whenever visibility changes, so the
			// custom background is drawn again.
			this.Invalidate();
		}
		protected override void Dispose( bool disposing )
		{
			backBrush.Dispose();
			backBrush2.Dispose();
			base.Dispose (disposing);
		}

		protected override void WndProc(ref Message m)
		{
			// Override WndProc to handle WM_ERASEBKGND and WM_PAINT Messages.
			// We do the painting ourselves by overriding WM_ERASEBKGND, then continue to 
			// let base.WndProc paint our painting
			if (m.Msg==WM_ERASEBKG) {
				//  Handle WM_ERASEBKG Message
				Console.WriteLine("WM_ERASEBKG");
				base.WndProc(ref m);
				Graphics g = this.CreateGraphics();
				// Paint TabControl
				Rectangle rect1=new Rectangle(0, 0, this.ClientRectangle.Width, top);
				Rectangle rect2=new Rectangle(0, 0, left, this.ClientRectangle.Height);
				Rectangle rect3=new Rectangle(0, bottom, this.ClientRectangle.Width, 4);
				// Reading TabPages[0] needs at least one tab page; with none it throws.
				Rectangle rect4=new Rectangle(right+4, 0, this.ClientRectangle.Width-right, TabPages[0].Bounds.Top);
				Rectangle rect5=new Rectangle(0, TabPages[0].Bounds.Top, this.ClientRectangle.Width, this.ClientRectangle.Height-TabPages[0].Bounds.Top);
				g.FillRectangle(backBrush2, rect1);
				g.FillRectangle(backBrush2, rect3);
				g.FillRectangle(backBrush2, rect2);
				g.FillRectangle(backBrush2, rect4);
				g.FillRectangle(backBrush2, this.ClientRectangle);
				g.Dispose();
				// A nonzero result reports the background as erased, and the early return keeps
				// base.WndProc from running a second time for this message.
				m.Result = (IntPtr) 1;
				return;
			} 
			else if (m.Msg == WM_PAINT) {
				// Handle WM_PAINT Message
				Console.WriteLine("WM_PAINT");
				m.Result = (IntPtr)1;
			}
			base.WndProc (ref m);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Fill selected tabpage with backcolor
			Console.WriteLine("OnItemDraw");
			if (e.Index < 0) return;

			// Example: with three tabs, index 0 sets left and index 2 sets right. Every tab other
			// than SelectedIndex overwrites top and bottom, so the last unselected tab drawn wins.
			if (e.Index==0) left=e.Bounds.Left; // get left
			if (e.Index==TabCount-1) right=e.Bounds.Right; // get right
			if (e.Index!=SelectedIndex) {
				// get top and bottom
				top=e.Bounds.Top;
				bottom=e.Bounds.Bottom;
			}
			Console.WriteLine("top="+top.ToString()+" bottom="+bottom.ToString()+"left="+left.ToString()+"right="+right.ToString());
			// Draw
			try {
				if (e.Index==this.SelectedIndex) {
					e.Graphics.FillRectangle(backBrush, e.Bounds);
					// The raised border goes on the left, right and top but not the bottom, so the
					// selected header stays open toward the page below.
					ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, Border3DStyle.Raised, Border3DSide.Left);
					ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, Border3DStyle.Raised, Border3DSide.Right);
					ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, Border3DStyle.Raised, Border3DSide.Top);
				} 
				else {
					e.Graphics.FillRectangle(backBrush, e.Bounds);
				}
				e.Graphics.DrawString(this.TabPages[e.Index].Text, e.Font, System.Drawing.Brushes.Black, e.Bounds);
			}
			catch(Exception)
			{
			}
		}}
}
