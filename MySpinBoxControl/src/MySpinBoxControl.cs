using System;
using System.Drawing;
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
	public class MySpinBoxControl : SpinBoxChangeControl
	{
		private readonly Label textLabel = new Label();
		private readonly Label unitLabel = new Label();
		private decimal defaultValue = 0;

		public MySpinBoxControl() : base(1)
		{
			NumericUpDown upDown = SpinBox(0);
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

			upDown.Validated += new EventHandler(upDown_Validated);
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
			get { return SpinBox(0).Value; }
			set { SpinBox(0).Value = clamp(value); }
		}

		private void upDown_Validated(object sender, EventArgs e)
		{
			OnValidated(e);
		}
	}
}
