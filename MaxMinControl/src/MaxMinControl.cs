using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MaxMinControl
{
	/// <summary>
	/// A maximum and a minimum for one trend parameter, each in a spin box (same Minimum, Maximum,
	/// Step, DecimalPlaces; Delimiter as the decimal separator), after a "change" check box
	/// (CheckText, CheckBoxWidth). Unchecked, the spin boxes are disabled and NoChangeText shows.
	/// IdText names the parameter. OnChange, when set, is called with the child control that
	/// changed (its Parent is this control) after a check or value change.
	/// </summary>
	public class MaxMinControl : UserControl
	{
		private readonly CheckBox changeCheckBox = new CheckBox();
		private readonly DelimitedUpDown maxUpDown = new DelimitedUpDown();
		private readonly DelimitedUpDown minUpDown = new DelimitedUpDown();
		private readonly Label noChangeLabel = new Label();
		private string idText = "";
		private int padding = 4;

		public EventHandler OnChange;

		public MaxMinControl()
		{
			changeCheckBox.Location = new Point(0, 2);
			changeCheckBox.Size = new Size(100, 20);
			maxUpDown.Size = new Size(60, 20);
			minUpDown.Size = new Size(60, 20);
			noChangeLabel.Size = new Size(124, 16);
			Controls.AddRange(new Control[] { changeCheckBox, maxUpDown, minUpDown, noChangeLabel });
			Size = new Size(240, 24);
			layoutChildren();

			changeCheckBox.CheckedChanged += new EventHandler(child_Changed);
			maxUpDown.ValueChanged += new EventHandler(child_Changed);
			minUpDown.ValueChanged += new EventHandler(child_Changed);
			showChangeState();
		}

		private void layoutChildren()
		{
			int x = changeCheckBox.Width + padding;
			maxUpDown.Location = new Point(x, 1);
			minUpDown.Location = new Point(x + maxUpDown.Width + padding, 1);
			noChangeLabel.Location = new Point(x, 4);
		}

		/// <summary>
		/// Pixels between the check box and the spin boxes, and between the two spin boxes.
		/// </summary>
		public new int Padding
		{
			get { return padding; }
			set { padding = Math.Max(0, value); layoutChildren(); }
		}

		public string IdText
		{
			get { return idText; }
			set { idText = value ?? ""; }
		}

		public bool Change
		{
			get { return changeCheckBox.Checked; }
			set { changeCheckBox.Checked = value; showChangeState(); }
		}

		public bool Checked()
		{
			return changeCheckBox.Checked;
		}

		public void SetChecked(bool value)
		{
			Change = value;
		}

		public string CheckText
		{
			get { return changeCheckBox.Text; }
			set { changeCheckBox.Text = value; }
		}

		public int CheckBoxWidth
		{
			get { return changeCheckBox.Width; }
			set { changeCheckBox.Width = value; layoutChildren(); }
		}

		public string NoChangeText
		{
			get { return noChangeLabel.Text; }
			set { noChangeLabel.Text = value; showChangeState(); }
		}

		public decimal Minimum
		{
			get { return maxUpDown.Minimum; }
			set
			{
				maxUpDown.Minimum = value;
				minUpDown.Minimum = value;
			}
		}

		public decimal Maximum
		{
			get { return maxUpDown.Maximum; }
			set
			{
				maxUpDown.Maximum = value;
				minUpDown.Maximum = value;
			}
		}

		public decimal Step
		{
			get { return maxUpDown.Increment; }
			set
			{
				maxUpDown.Increment = value;
				minUpDown.Increment = value;
			}
		}

		public int DecimalPlaces
		{
			get { return maxUpDown.DecimalPlaces; }
			set
			{
				maxUpDown.DecimalPlaces = value;
				minUpDown.DecimalPlaces = value;
			}
		}

		public char Delimiter
		{
			get { return maxUpDown.Delimiter; }
			set
			{
				maxUpDown.Delimiter = value;
				minUpDown.Delimiter = value;
			}
		}

		/// <summary>
		/// The maximum chosen, kept within Minimum..Maximum.
		/// </summary>
		public decimal CurrentMaximum
		{
			get { return maxUpDown.Value; }
			set { maxUpDown.Value = clamp(value); }
		}

		/// <summary>
		/// The minimum chosen, kept within Minimum..Maximum.
		/// </summary>
		public decimal CurrentMinimum
		{
			get { return minUpDown.Value; }
			set { minUpDown.Value = clamp(value); }
		}

		private decimal clamp(decimal v)
		{
			return Math.Max(maxUpDown.Minimum, Math.Min(maxUpDown.Maximum, v));
		}

		private void showChangeState()
		{
			bool on = changeCheckBox.Checked;
			maxUpDown.Enabled = on;
			minUpDown.Enabled = on;
			bool showNoChange = !on && !string.IsNullOrEmpty(noChangeLabel.Text);
			maxUpDown.Visible = !showNoChange;
			minUpDown.Visible = !showNoChange;
			noChangeLabel.Visible = showNoChange;
		}

		private void child_Changed(object sender, EventArgs e)
		{
			if (sender == changeCheckBox)
			{
				showChangeState();
			}
			if (OnChange != null)
			{
				OnChange(sender, e);
			}
		}
	}

	/// <summary>
	/// NumericUpDown that shows and reads its value with Delimiter as the decimal separator.
	/// </summary>
	internal class DelimitedUpDown : NumericUpDown
	{
		private char delimiter = '.';

		public char Delimiter
		{
			get { return delimiter; }
			set { delimiter = value; UpdateEditText(); }
		}

		private NumberFormatInfo Format
		{
			get
			{
				NumberFormatInfo nfi = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
				nfi.NumberDecimalSeparator = delimiter.ToString();
				return nfi;
			}
		}

		protected override void UpdateEditText()
		{
			Text = Value.ToString("F" + DecimalPlaces, Format);
		}

		protected override void ValidateEditText()
		{
			decimal v;
			if (decimal.TryParse(Text, NumberStyles.Number, Format, out v))
			{
				Value = Math.Max(Minimum, Math.Min(Maximum, v));
			}
			UserEdit = false;
			UpdateEditText();
		}
	}
}
