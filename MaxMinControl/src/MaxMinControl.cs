using System;
using System.Drawing;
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
	public class MaxMinControl : MySpinBoxControl.SpinBoxChangeControl
	{
		private readonly NumericUpDown maxUpDown;
		private readonly NumericUpDown minUpDown;
		private string idText = "";
		private int padding = 4;

		public EventHandler OnChange;

		public MaxMinControl() : base(2)
		{
			maxUpDown = SpinBox(0);
			minUpDown = SpinBox(1);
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

		public bool Checked()
		{
			return changeCheckBox.Checked;
		}

		public void SetChecked(bool value)
		{
			Change = value;
		}

		public int CheckBoxWidth
		{
			get { return changeCheckBox.Width; }
			set { changeCheckBox.Width = value; layoutChildren(); }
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

		private void child_Changed(object sender, EventArgs e)
		{
			if (OnChange != null)
			{
				OnChange(sender, e);
			}
		}
	}
}
