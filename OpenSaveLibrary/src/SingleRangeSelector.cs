/*
 * Keeps a low and a high bound in two NumericUpDown boxes that share Min, Max and Step. Every
 * value change goes through bound_ValueChanged: while the updating flag is set, keepOrder moves
 * the other box to restore low <= high (unless OverLap allows otherwise), then the bar is
 * repainted. bar_Paint maps both bounds linearly onto the bar's width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OpenSaveLibrary
{
	/// <summary>
	/// Picks one range [LowBound, HighBound] inside [Min, Max] in steps of Step: a title, a bar
	/// that shows the range (LeftColor below it, RightColor above it, the range itself
	/// highlighted) and two number fields for the bounds. With OverLap false the low bound
	/// cannot pass the high bound.
	/// </summary>
	public class SingleRangeSelector : UserControl
	{
		private readonly Label titleLabel = new Label();
		private readonly Label unitLabel = new Label();
		private readonly NumericUpDown lowUpDown = new NumericUpDown();
		private readonly NumericUpDown highUpDown = new NumericUpDown();
		private readonly Panel bar = new Panel();
		private Color leftColor = Color.OldLace;
		private Color rightColor = Color.OldLace;
		private bool overLap = false;
		/// <summary>
		/// Set while keepOrder runs. Moving the other box raises ValueChanged again, and the flag
		/// makes that nested call return at once.
		/// </summary>
		private bool updating = false;

		public SingleRangeSelector()
		{
			titleLabel.Location = new Point(0, 0);
			titleLabel.AutoSize = true;
			bar.Location = new Point(0, 20);
			bar.Height = 12;
			bar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			bar.Paint += new PaintEventHandler(bar_Paint);
			lowUpDown.Location = new Point(0, 38);
			lowUpDown.Width = 70;
			highUpDown.Width = 70;
			highUpDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			unitLabel.AutoSize = true;
			unitLabel.Location = new Point(76, 41);
			lowUpDown.ValueChanged += new EventHandler(bound_ValueChanged);
			highUpDown.ValueChanged += new EventHandler(bound_ValueChanged);
			Controls.AddRange(new Control[] { titleLabel, bar, lowUpDown, unitLabel, highUpDown });
			Size = new Size(240, 62);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			bar.Width = Width;
			// The high box is placed by hand so that it stays flush with the right edge at any
			// width.
			highUpDown.Location = new Point(Width - highUpDown.Width, 38);
		}

		public string Title
		{
			get { return titleLabel.Text; }
			set { titleLabel.Text = value; }
		}

		public string Unit
		{
			get { return unitLabel.Text; }
			set { unitLabel.Text = value; }
		}

		public Color LeftColor
		{
			get { return leftColor; }
			set { leftColor = value; bar.Invalidate(); }
		}

		public Color RightColor
		{
			get { return rightColor; }
			set { rightColor = value; bar.Invalidate(); }
		}

		/// <summary>
		/// Whether the low bound may lie above the high bound.
		/// </summary>
		public bool OverLap
		{
			get { return overLap; }
			// Turning OverLap off pulls the bounds back into order, with the high bound following
			// the low bound.
			set { overLap = value; keepOrder(lowUpDown); }
		}

		public decimal Min
		{
			get { return lowUpDown.Minimum; }
			set
			{
				lowUpDown.Minimum = value;
				highUpDown.Minimum = value;
				bar.Invalidate();
			}
		}

		public decimal Max
		{
			get { return lowUpDown.Maximum; }
			set
			{
				lowUpDown.Maximum = value;
				highUpDown.Maximum = value;
				bar.Invalidate();
			}
		}

		public decimal Step
		{
			get { return lowUpDown.Increment; }
			set
			{
				lowUpDown.Increment = value;
				highUpDown.Increment = value;
				int decimals = 0;
				decimal s = value;
				// Counts decimal places by scaling until the value is whole, capped at 6: a step
				// of 0.25 goes 2.5, then 25, giving 2 places; a step of 1 gives 0.
				while (s != decimal.Truncate(s) && decimals < 6)
				{
					s *= 10;
					decimals++;
				}
				lowUpDown.DecimalPlaces = decimals;
				highUpDown.DecimalPlaces = decimals;
			}
		}

		public decimal LowBound
		{
			get { return lowUpDown.Value; }
			// Clamping keeps the setter within Minimum..Maximum, which NumericUpDown.Value would
			// otherwise reject with an exception.
			set { lowUpDown.Value = clamp(value); }
		}

		public decimal HighBound
		{
			get { return highUpDown.Value; }
			set { highUpDown.Value = clamp(value); }
		}

		private decimal clamp(decimal v)
		{
			// The low box's limits serve for both boxes because Min and Max always set both.
			return Math.Max(lowUpDown.Minimum, Math.Min(lowUpDown.Maximum, v));
		}

		private void keepOrder(NumericUpDown changed)
		{
			// When the bounds are out of order, the box that was not changed follows: raising low
			// drags high up, and lowering high drags low down.
			if (overLap || lowUpDown.Value <= highUpDown.Value)
			{
				return;
			}
			if (changed == lowUpDown)
			{
				highUpDown.Value = lowUpDown.Value;
			}
			else
			{
				lowUpDown.Value = highUpDown.Value;
			}
		}

		private void bound_ValueChanged(object sender, EventArgs e)
		{
			if (updating)
			{
				return;
			}
			updating = true;
			keepOrder((NumericUpDown)sender);
			updating = false;
			bar.Invalidate();
		}

		private void bar_Paint(object sender, PaintEventArgs e)
		{
			decimal span = Max - Min;
			int w = bar.Width - 1;
			// With Min 0, Max 100 and a bar 201 pixels wide, w is 200, so LowBound 25 maps to x 50
			// and HighBound 75 to x 150. A zero span draws the whole bar as the range.
			int lowX = span == 0 ? 0 : (int)(w * (LowBound - Min) / span);
			int highX = span == 0 ? w : (int)(w * (HighBound - Min) / span);
			// With OverLap on, the low bound can map to the right of the high bound, so the two
			// ends are swapped for drawing.
			if (highX < lowX)
			{
				int t = lowX; lowX = highX; highX = t;
			}
			using (SolidBrush left = new SolidBrush(leftColor))
			using (SolidBrush right = new SolidBrush(rightColor))
			{
				e.Graphics.FillRectangle(left, 0, 0, lowX, bar.Height);
				e.Graphics.FillRectangle(right, highX, 0, w - highX, bar.Height);
			}
			// The range is drawn at least 1 pixel wide, so equal bounds still show a mark.
			e.Graphics.FillRectangle(Enabled ? SystemBrushes.Highlight : SystemBrushes.ControlDark, lowX, 0, Math.Max(1, highX - lowX), bar.Height);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, w, bar.Height - 1);
		}
	}
}
