/*
 * Draws a value as a filled part of a rising wedge and sets the value from the mouse position. A
 * left-button press or a drag maps x linearly onto minimum..maximum through CurrentValue, which
 * clamps the value and repaints only on a change.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OpenSaveLibrary
{
	/// <summary>
	/// Track bar drawn as a rising wedge (like a volume control): the part of the wedge up to
	/// CurrentValue is filled. Clicking or dragging sets the value.
	/// </summary>
	public class VolumeTrackBar : Control
	{
		private int minimum = 0;
		private int maximum = 100;
		private int currentValue = 0;
		private Color fillColor = Color.SteelBlue;

		public VolumeTrackBar()
		{
			// The control paints everything itself, double-buffered, and repaints on resize so the
			// wedge follows the size.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			Size = new Size(100, 24);
		}

		/// <summary>
		/// The value, kept within 0..100.
		/// </summary>
		public int CurrentValue
		{
			get { return currentValue; }
			set
			{
				int v = Math.Max(minimum, Math.Min(maximum, value));
				if (v != currentValue)
				{
					currentValue = v;
					Invalidate();
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				setFromX(e.X);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// A move with the left button held is a drag and keeps setting the value.
			if (e.Button == MouseButtons.Left)
			{
				setFromX(e.X);
			}
		}

		private void setFromX(int x)
		{
			// A width of 1 or less leaves no span to divide by.
			if (Width <= 1)
			{
				return;
			}
			// On a 101-pixel-wide bar, x 50 gives 0.5 and a value of 50; x outside the bar clamps
			// to the ends.
			double fraction = Math.Max(0.0, Math.Min(1.0, (double)x / (Width - 1)));
			CurrentValue = minimum + (int)Math.Round(fraction * (maximum - minimum));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int w = Width - 1;
			int h = Height - 1;
			Point[] wedge = { new Point(0, h), new Point(w, 0), new Point(w, h) };
			using (SolidBrush back = new SolidBrush(Enabled ? SystemColors.ControlLight : SystemColors.Control))
			{
				e.Graphics.FillPolygon(back, wedge);
			}
			// A zero range draws nothing filled.
			float fraction = maximum == minimum ? 0f : (float)(currentValue - minimum) / (maximum - minimum);
			int fx = (int)(w * fraction);
			if (fx > 0)
			{
				// The fill ends on the wedge's slope: with w 99, h 23 and a value of 50, the fill
				// reaches x 49 and y 12.
				int fy = h - (int)(h * fraction);
				Point[] filled = { new Point(0, h), new Point(fx, fy), new Point(fx, h) };
				using (SolidBrush fill = new SolidBrush(Enabled ? fillColor : SystemColors.GrayText))
				{
					e.Graphics.FillPolygon(fill, filled);
				}
			}
			e.Graphics.DrawPolygon(SystemPens.ControlDark, wedge);
		}
	}
}
