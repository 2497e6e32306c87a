using System;
using System.Globalization;
using System.Windows.Forms;

namespace MySpinBoxControl
{
	/// <summary>
	/// What MySpinBoxControl and MaxMinControl share: a "change" check box (CheckText) and spin
	/// boxes with the same Minimum, Maximum, Step and DecimalPlaces, shown with Delimiter as the
	/// decimal separator. While unchecked the spin boxes are disabled and NoChangeText, when set,
	/// shows in their place.
	/// </summary>
	public abstract class SpinBoxChangeControl : UserControl
	{
		protected readonly CheckBox changeCheckBox = new CheckBox();
		protected readonly Label noChangeLabel = new Label();
		private readonly DelimitedUpDown[] upDowns;

		protected SpinBoxChangeControl(int spinBoxes)
		{
			upDowns = new DelimitedUpDown[spinBoxes];
			for (int i = 0; i < spinBoxes; i++)
			{
				upDowns[i] = new DelimitedUpDown();
			}
			changeCheckBox.CheckedChanged += new EventHandler(changeCheckBox_CheckedChanged);
			showChangeState();
		}

		protected NumericUpDown SpinBox(int index)
		{
			return upDowns[index];
		}

		/// <summary>
		/// Whether the value is to be changed (the check box).
		/// </summary>
		public bool Change
		{
			get { return changeCheckBox.Checked; }
			set { changeCheckBox.Checked = value; showChangeState(); }
		}

		public string CheckText
		{
			get { return changeCheckBox.Text; }
			set { changeCheckBox.Text = value; }
		}

		public string NoChangeText
		{
			get { return noChangeLabel.Text; }
			set { noChangeLabel.Text = value; showChangeState(); }
		}

		public decimal Minimum
		{
			get { return upDowns[0].Minimum; }
			set { foreach (DelimitedUpDown u in upDowns) u.Minimum = value; }
		}

		public decimal Maximum
		{
			get { return upDowns[0].Maximum; }
			set { foreach (DelimitedUpDown u in upDowns) u.Maximum = value; }
		}

		public decimal Step
		{
			get { return upDowns[0].Increment; }
			set { foreach (DelimitedUpDown u in upDowns) u.Increment = value; }
		}

		public int DecimalPlaces
		{
			get { return upDowns[0].DecimalPlaces; }
			set { foreach (DelimitedUpDown u in upDowns) u.DecimalPlaces = value; }
		}

		public char Delimiter
		{
			get { return upDowns[0].Delimiter; }
			set { foreach (DelimitedUpDown u in upDowns) u.Delimiter = value; }
		}

		/// <summary>
		/// A value kept within Minimum..Maximum.
		/// </summary>
		protected decimal clamp(decimal v)
		{
			return Math.Max(Minimum, Math.Min(Maximum, v));
		}

		private void showChangeState()
		{
			bool on = changeCheckBox.Checked;
			bool showNoChange = !on && !string.IsNullOrEmpty(noChangeLabel.Text);
			foreach (DelimitedUpDown u in upDowns)
			{
				u.Enabled = on;
				u.Visible = !showNoChange;
			}
			noChangeLabel.Visible = showNoChange;
		}

		private void changeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			showChangeState();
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
