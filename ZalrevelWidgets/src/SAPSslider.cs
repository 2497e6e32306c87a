/*
 * Keeps the position within Minimum..Maximum through setValue, which every input path goes through
 * and which raises ValueChanged only on a real change. track works out the pixel span the thumb
 * centre may occupy, after setting aside the label zones, half the thumb and the bar extension.
 * positionOf and valueAt convert between values and that span in opposite directions, flipping it
 * for vertical. OnPaint draws from the same geometry, and the mouse handlers use it to detect
 * clicks on the end zones and to follow drags.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalrevelWidgets
{
	/// <summary>
	/// Slider drawn by hand: a bar with a thumb that moves between Minimum and Maximum, vertical
	/// (maximum at the top) or horizontal (maximum at the right). Dragging, clicking the bar, the
	/// arrow keys (SmallChange), PageUp/PageDown (LargeChange) and the wheel change Value, and
	/// every change raises ValueChanged. Optional "+"/"-" labels at the ends and increase /
	/// decrease buttons; SliderBarExtension lets the bar run that many pixels past the thumb's
	/// end positions.
	/// </summary>
	public class SAPSslider : Control
	{
		/// <summary>
		/// setValue raises this with the old value, the new value and a ScrollEventType naming the
		/// input that caused the change; assigning Value gives ThumbPosition.
		/// </summary>
		public event ScrollEventHandler ValueChanged;

		private int minimum = 0;
		private int maximum = 100;
		/// <summary>
		/// Changed only by setValue, which clamps it first.
		/// </summary>
		private int value = 0;
		/// <summary>
		/// Unsigned, and cast to int each time it is added to or subtracted from value.
		/// </summary>
		private uint smallChange = 1;
		private uint largeChange = 5;
		private int thumbSize = 10;
		private int sliderBarExtension = 0;
		private Orientation orientation = Orientation.Horizontal;
		private bool dragging = false;
		private bool mouseOver = false;

		/// <summary>
		/// Pixels set aside at each end for the labels or arrow buttons; track, OnPaint and
		/// OnMouseDown all rely on it.
		/// </summary>
		private const int labelSize = 12;

		public SAPSslider()
		{
			// UserPaint with OptimizedDoubleBuffer and AllPaintingInWmPaint makes OnPaint do all
			// the drawing off-screen; Selectable lets the control take focus for the keys, and
			// ResizeRedraw repaints it on every resize.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
			BarPenColor = Color.Black;
			ThumbPenColor = Color.Black;
			MouseEffects = true;
			Size = new Size(200, 30);
		}

		public int Minimum
		{
			get { return minimum; }
			set
			{
				minimum = value;
				// Raising Minimum above Maximum pulls Maximum up with it. For example, Minimum 150
				// with Maximum 100 makes both 150, then Value is lifted to 150 through setValue,
				// which raises ValueChanged.
				if (maximum < minimum) maximum = minimum;
				if (this.value < minimum) Value = minimum;
				Invalidate();
			}
		}

		public int Maximum
		{
			get { return maximum; }
			set
			{
				maximum = value;
				// Mirror of Minimum: lowering Maximum below Minimum pulls Minimum down, and Value
				// is lowered through setValue.
				if (minimum > maximum) minimum = maximum;
				if (this.value > maximum) Value = maximum;
				Invalidate();
			}
		}

		/// <summary>
		/// The position, kept within Minimum..Maximum.
		/// </summary>
		public int Value
		{
			get { return value; }
			set { setValue(value, ScrollEventType.ThumbPosition); }
		}

		public uint SmallChange
		{
			get { return smallChange; }
			set { smallChange = value; }
		}

		public uint LargeChange
		{
			get { return largeChange; }
			set { largeChange = value; }
		}

		public int ThumbSize
		{
			get { return thumbSize; }
			set { thumbSize = Math.Max(1, value); Invalidate(); }
		}

		public int SliderBarExtension
		{
			get { return sliderBarExtension; }
			set { sliderBarExtension = Math.Max(0, value); Invalidate(); }
		}

		public Orientation Orientation
		{
			get { return orientation; }
			set { orientation = value; Invalidate(); }
		}

		public Color BarPenColor { get; set; }
		public Color ThumbPenColor { get; set; }

		/// <summary>
		/// Highlights the thumb while the mouse is over the control.
		/// </summary>
		public bool MouseEffects { get; set; }

		/// <summary>
		/// Shows "+" and "-" at the maximum and minimum ends.
		/// </summary>
		public bool DisplayPlusMinusLabels
		{
			get { return displayPlusMinusLabels; }
			set { displayPlusMinusLabels = value; Invalidate(); }
		}
		private bool displayPlusMinusLabels;

		/// <summary>
		/// Shows small increase/decrease arrows at the ends; clicking them steps by SmallChange.
		/// </summary>
		public bool DisplayIncreaseDecrease
		{
			get { return displayIncreaseDecrease; }
			set { displayIncreaseDecrease = value; Invalidate(); }
		}
		private bool displayIncreaseDecrease;

		/// <summary>
		/// Draws the thumb pointing the other way.
		/// </summary>
		public bool DisplayReversedThumb
		{
			get { return displayReversedThumb; }
			set { displayReversedThumb = value; Invalidate(); }
		}
		private bool displayReversedThumb;

		private void setValue(int v, ScrollEventType type)
		{
			// Clamps first, so out-of-range input lands on the nearest bound; for example, 120
			// with maximum 100 becomes 100, and if value is already 100 no event fires.
			v = Math.Max(minimum, Math.Min(maximum, v));
			if (v == value)
			{
				return;
			}
			int old = value;
			value = v;
			Invalidate();
			if (ValueChanged != null)
			{
				// value is already updated when handlers run, so they read the new Value.
				ValueChanged(this, new ScrollEventArgs(type, old, v, orientation == Orientation.Horizontal ? ScrollOrientation.HorizontalScroll : ScrollOrientation.VerticalScroll));
			}
		}

		private bool Vertical
		{
			get { return orientation == Orientation.Vertical; }
		}

		/// <summary>
		/// Length along the slider and where the thumb's centre may travel.
		/// </summary>
		private void track(out int start, out int end)
		{
			int length = Vertical ? Height : Width;
			int reserved = (displayPlusMinusLabels || displayIncreaseDecrease) ? labelSize : 0;
			// For example, with Width 200, labels shown (12), thumb 10 and extension 0: start = 12
			// + 5 = 17 and end = 200 - 12 - 5 - 0 - 1 = 182.
			start = reserved + thumbSize / 2 + sliderBarExtension;
			end = length - reserved - thumbSize / 2 - sliderBarExtension - 1;
			// A control too short for the thumb collapses the span to a single point, so the
			// mappings never work on a negative span.
			if (end < start) end = start;
		}

		private int positionOf(int v)
		{
			int start, end;
			track(out start, out end);
			// When Minimum equals Maximum, the thumb sits at the fraction-0 end instead of
			// dividing by zero.
			double fraction = maximum == minimum ? 0.0 : (double)(v - minimum) / (maximum - minimum);
			int offset = (int)Math.Round(fraction * (end - start));
			// Vertical positions count up from end, the bottom, so larger values sit higher. With
			// start 17, end 182 and range 0..100, value 50 gives 82.5, which Math.Round takes to
			// the even 82; that is x 99 when horizontal or y 100 when vertical.
			return Vertical ? end - offset : start + offset;
		}

		private int valueAt(Point p)
		{
			int start, end;
			track(out start, out end);
			int pos = Vertical ? p.Y : p.X;
			// Inverse of positionOf; a zero-length span maps every point to fraction 0.
			double fraction = end == start ? 0.0 : (double)(pos - start) / (end - start);
			if (Vertical) fraction = 1.0 - fraction;
			// Points beyond the span clamp to its ends, so a click past the last thumb position
			// gives exactly Minimum or Maximum.
			fraction = Math.Max(0.0, Math.Min(1.0, fraction));
			// For example, start 17, end 182, X 100 and range 0..100 give a fraction of 83/165 ≈
			// 0.503, which rounds to a value of 50.
			return minimum + (int)Math.Round(fraction * (maximum - minimum));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			int start, end;
			track(out start, out end);
			// The bar reaches sliderBarExtension pixels beyond each limit of the thumb centre.
			int barFrom = start - sliderBarExtension;
			int barTo = end + sliderBarExtension;
			Color barColor = Enabled ? BarPenColor : SystemColors.GrayText;
			Color thumbColor = Enabled ? ThumbPenColor : SystemColors.GrayText;
			using (Pen barPen = new Pen(barColor, 2))
			{
				if (Vertical)
					g.DrawLine(barPen, Width / 2, barFrom, Width / 2, barTo);
				else
					g.DrawLine(barPen, barFrom, Height / 2, barTo, Height / 2);
			}

			int pos = positionOf(value);
			// The thumb fills the cross axis with a one-pixel inset and is thumbSize long along
			// the bar, centred on pos.
			Rectangle thumb = Vertical
				? new Rectangle(1, pos - thumbSize / 2, Width - 3, thumbSize)
				: new Rectangle(pos - thumbSize / 2, 1, thumbSize, Height - 3);
			// The highlight shows while hovered or dragged, but only when MouseEffects is on and
			// the control is enabled.
			Color fill = (MouseEffects && (mouseOver || dragging) && Enabled) ? SystemColors.Highlight : SystemColors.Control;
			using (SolidBrush thumbBrush = new SolidBrush(fill))
			using (Pen thumbPen = new Pen(thumbColor))
			{
				Point[] shape = thumbShape(thumb);
				g.FillPolygon(thumbBrush, shape);
				g.DrawPolygon(thumbPen, shape);
			}

			if (displayPlusMinusLabels || displayIncreaseDecrease)
			{
				string plus = displayPlusMinusLabels ? "+" : (Vertical ? "\u25B2" : "\u25B6");
				string minus = displayPlusMinusLabels ? "-" : (Vertical ? "\u25BC" : "\u25C0");
				// The maximum end is the top when vertical and the right when horizontal, matching
				// positionOf.
				Rectangle maxEnd = Vertical ? new Rectangle(0, 0, Width, labelSize) : new Rectangle(Width - labelSize, 0, labelSize, Height);
				Rectangle minEnd = Vertical ? new Rectangle(0, Height - labelSize, Width, labelSize) : new Rectangle(0, 0, labelSize, Height);
				TextRenderer.DrawText(g, plus, Font, maxEnd, barColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
				TextRenderer.DrawText(g, minus, Font, minEnd, barColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
			}
			if (Focused)
			{
				ControlPaint.DrawFocusRectangle(g, ClientRectangle);
			}
		}

		/// <summary>
		/// A pointed thumb: the point faces the bar's right (or bottom) side, or the other side
		/// when DisplayReversedThumb.
		/// </summary>
		private Point[] thumbShape(Rectangle r)
		{
			if (Vertical)
			{
				int tip = displayReversedThumb ? r.Left : r.Right;
				int back = displayReversedThumb ? r.Right : r.Left;
				// The shoulder sits half the thumb's length back from the tip, so both edges of
				// the point run at 45 degrees.
				int shoulder = displayReversedThumb ? r.Left + r.Height / 2 : r.Right - r.Height / 2;
				return new Point[] { new Point(back, r.Top), new Point(shoulder, r.Top), new Point(tip, r.Top + r.Height / 2), new Point(shoulder, r.Bottom), new Point(back, r.Bottom) };
			}
			else
			{
				int tip = displayReversedThumb ? r.Top : r.Bottom;
				int back = displayReversedThumb ? r.Bottom : r.Top;
				int shoulder = displayReversedThumb ? r.Top + r.Width / 2 : r.Bottom - r.Width / 2;
				return new Point[] { new Point(r.Left, back), new Point(r.Left, shoulder), new Point(r.Left + r.Width / 2, tip), new Point(r.Right, shoulder), new Point(r.Right, back) };
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!Enabled || e.Button != MouseButtons.Left)
			{
				return;
			}
			// Focus is taken here so the keys work straight after a click.
			Focus();
			if (displayPlusMinusLabels || displayIncreaseDecrease)
			{
				int pos = Vertical ? e.Y : e.X;
				int length = Vertical ? Height : Width;
				// The end zones are tested before any drag starts, so a click there steps by
				// SmallChange instead of moving the thumb to the pointer.
				bool atMaxEnd = Vertical ? pos < labelSize : pos >= length - labelSize;
				bool atMinEnd = Vertical ? pos >= length - labelSize : pos < labelSize;
				if (atMaxEnd)
				{
					setValue(value + (int)smallChange, ScrollEventType.SmallIncrement);
					return;
				}
				if (atMinEnd)
				{
					setValue(value - (int)smallChange, ScrollEventType.SmallDecrement);
					return;
				}
			}
			dragging = true;
			// Capture keeps mouse moves arriving even when the pointer leaves the control during a
			// drag.
			Capture = true;
			// The thumb jumps to the clicked point straight away, then follows OnMouseMove until
			// OnMouseUp.
			setValue(valueAt(e.Location), ScrollEventType.ThumbTrack);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragging)
			{
				setValue(valueAt(e.Location), ScrollEventType.ThumbTrack);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (dragging)
			{
				dragging = false;
				Capture = false;
				Invalidate();
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			mouseOver = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			mouseOver = false;
			Invalidate();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (Enabled)
			{
				// Integer division, so a delta under one notch gives 0 steps and no change; for
				// example, delta 240 with 120 per notch gives 2 steps.
				int steps = e.Delta / SystemInformation.MouseWheelScrollDelta;
				setValue(value + steps * (int)smallChange, steps > 0 ? ScrollEventType.SmallIncrement : ScrollEventType.SmallDecrement);
			}
		}

		/// <summary>
		/// Without this, the arrow keys would move focus to other controls and never reach
		/// OnKeyDown.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
				default:
					return base.IsInputKey(keyData);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			switch (e.KeyCode)
			{
				// Up and Right both increase the value, matching the vertical maximum at the top
				// and the horizontal maximum at the right.
				case Keys.Up:
				case Keys.Right:
					setValue(value + (int)smallChange, ScrollEventType.SmallIncrement);
					break;
				case Keys.Down:
				case Keys.Left:
					setValue(value - (int)smallChange, ScrollEventType.SmallDecrement);
					break;
				case Keys.PageUp:
					setValue(value + (int)largeChange, ScrollEventType.LargeIncrement);
					break;
				case Keys.PageDown:
					setValue(value - (int)largeChange, ScrollEventType.LargeDecrement);
					break;
				case Keys.Home:
					setValue(minimum, ScrollEventType.First);
					break;
				case Keys.End:
					setValue(maximum, ScrollEventType.Last);
					break;
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		/// <summary>
		/// Repaints on focus changes because OnPaint draws the focus rectangle only while the
		/// control is Focused.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}
	}
}
