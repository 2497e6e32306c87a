/*
 * A user-painted bar that keeps Minimum <= Value <= Maximum in every setter and repaints on each
 * change. OnPaint fills a width in proportion to Value's place in the range and draws a sunken
 * border over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Progress bar drawn as one solid block from Minimum to Value (no segments).
	/// </summary>
	public class SmoothProgressBar : UserControl
	{
		private int min = 0;
		private int max = 100;
		private int val = 0;
		private Color barColor = Color.Blue;

		public SmoothProgressBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		public int Minimum
		{
			get { return min; }
			set
			{
				// Minimum cannot pass Maximum: setting 150 while Maximum is 100 gives 100, and
				// Value is pulled up with it.
				min = Math.Min(value, max);
				if (val < min) val = min;
				Invalidate();
			}
		}

		public int Maximum
		{
			get { return max; }
			set
			{
				max = Math.Max(value, min);
				if (val > max) val = max;
				Invalidate();
			}
		}

		/// <summary>
		/// Values outside Minimum..Maximum are clamped.
		/// </summary>
		public int Value
		{
			get { return val; }
			set
			{
				val = Math.Max(min, Math.Min(max, value));
				Invalidate();
			}
		}

		public Color ProgressBarColor
		{
			get { return barColor; }
			set { barColor = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// Equal bounds draw an empty bar instead of dividing by zero. With 0..200 and Value 50
			// the fraction is 0.25, so a 120-pixel-wide control fills 30 pixels.
			float percent = max == min ? 0f : (float)(val - min) / (max - min);
			Rectangle rect = ClientRectangle;
			rect.Width = (int)(rect.Width * percent);
			using (SolidBrush brush = new SolidBrush(barColor))
			{
				e.Graphics.FillRectangle(brush, rect);
			}
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.SunkenOuter);
		}
	}
}
