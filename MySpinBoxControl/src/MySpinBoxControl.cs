using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MySpinBoxControl
{
	/// <summary>
	/// One value of a dialog that may be left unchanged: a "change" check box (CheckText), the
	/// value's label (TextLabel), a spin box (Minimum, Maximum, Step, DecimalPlaces, shown with
	/// Delimiter as the decimal separator) and its unit (UnitLabel). While unchecked the spin box
	/// is disabled and NoChangeText shows in its place. DefaultValue is what the value returns to
	/// when ResetToDefault is called.
	/// </summary>
	public class MySpinBoxControl : UserControl
	{
		private readonly CheckBox changeCheckBox = new CheckBox();
		private readonly Label textLabel = new Label();
		private readonly DelimitedUpDown upDown = new DelimitedUpDown();
		private readonly Label unitLabel = new Label();
		private readonly Label noChangeLabel = new Label();
		private decimal defaultValue = 0;

		public MySpinBoxControl()
		{
			textLabel.Location = new Point(0, 4);
			textLabel.Size = new Size(90, 16);
			upDown.Location = new Point(92, 1);
			upDown.Size = new Size(64, 20);
			unitLabel.Location = new Point(160, 4);
			unitLabel.Size = new Size(50, 16);
			noChangeLabel.Location = new Point(92, 4);
			noChangeLabel.Size = new Size(64, 16);
			changeCheckBox.Location = new Point(212, 2);
			changeCheckBox.AutoSize = true;
			Controls.AddRange(new Control[] { textLabel, upDown, noChangeLabel, unitLabel, changeCheckBox });
			Size = new Size(300, 24);

			changeCheckBox.CheckedChanged += new EventHandler(changeCheckBox_CheckedChanged);
			upDown.Validated += new EventHandler(upDown_Validated);
			showChangeState();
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
			set { noChangeLabel.Text = value; }
		}

		public string TextLabel
		{
			get { return textLabel.Text; }
			set { textLabel.Text = value; }
		}

		public string UnitLabel
		{
			get { return unitLabel.Text; }
			set { unitLabel.Text = value; }
		}

		public decimal Minimum
		{
			get { return upDown.Minimum; }
			set { upDown.Minimum = value; }
		}

		public decimal Maximum
		{
			get { return upDown.Maximum; }
			set { upDown.Maximum = value; }
		}

		public decimal Step
		{
			get { return upDown.Increment; }
			set { upDown.Increment = value; }
		}

		public int DecimalPlaces
		{
			get { return upDown.DecimalPlaces; }
			set { upDown.DecimalPlaces = value; }
		}

		public char Delimiter
		{
			get { return upDown.Delimiter; }
			set { upDown.Delimiter = value; }
		}

		public decimal DefaultValue
		{
			get { return defaultValue; }
			set { defaultValue = value; }
		}

		/// <summary>
		/// The value, kept within Minimum..Maximum.
		/// </summary>
		public decimal CurrentValue
		{
			get { return upDown.Value; }
			set { upDown.Value = Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, value)); }
		}

		private void showChangeState()
		{
			upDown.Enabled = changeCheckBox.Checked;
			upDown.Visible = changeCheckBox.Checked || string.IsNullOrEmpty(noChangeLabel.Text);
			noChangeLabel.Visible = !upDown.Visible;
		}

		private void changeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			showChangeState();
		}

		private void upDown_Validated(object sender, EventArgs e)
		{
			OnValidated(e);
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
