/*
 * A DataGridView column whose cells are edited with a NumericUpDown. The column keeps no numbers
 * of its own: its Minimum, Maximum, Increment and DecimalPlaces read and write the column's
 * template cell. The grid clones that template to make cells, and each clone copies the four
 * settings. When editing starts, the cell passes its settings to the grid's editing control and
 * clamps the initial value into range. While the user edits, the control marks the cell dirty and
 * hands the value back as text with DecimalPlaces decimals.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DataGridViewNumericUpDownElements
{
	/// <summary>
	/// DataGridView column whose cells are edited with a NumericUpDown. Minimum, Maximum,
	/// Increment and DecimalPlaces apply to every cell of the column.
	/// </summary>
	public class DataGridViewNumericUpDownColumn : DataGridViewColumn
	{
		public DataGridViewNumericUpDownColumn() : base(new DataGridViewNumericUpDownCell())
		{
		}

		public override DataGridViewCell CellTemplate
		{
			get { return base.CellTemplate; }
			set
			{
				if (value != null && !(value is DataGridViewNumericUpDownCell))
				{
					// Only this cell type is accepted, so the cast in NumericCellTemplate holds
					// for any non-null template.
					throw new InvalidCastException("CellTemplate must be a DataGridViewNumericUpDownCell");
				}
				base.CellTemplate = value;
			}
		}

		private DataGridViewNumericUpDownCell NumericCellTemplate
		{
			get { return (DataGridViewNumericUpDownCell)CellTemplate; }
		}

		public decimal Minimum
		{
			get { return NumericCellTemplate.Minimum; }
			set { NumericCellTemplate.Minimum = value; }
		}

		public decimal Maximum
		{
			get { return NumericCellTemplate.Maximum; }
			set { NumericCellTemplate.Maximum = value; }
		}

		public decimal Increment
		{
			get { return NumericCellTemplate.Increment; }
			set { NumericCellTemplate.Increment = value; }
		}

		public int DecimalPlaces
		{
			get { return NumericCellTemplate.DecimalPlaces; }
			set { NumericCellTemplate.DecimalPlaces = value; }
		}
	}

	/// <summary>
	/// A text cell whose editor is a NumericUpDown; the shown value is kept within the range.
	/// </summary>
	public class DataGridViewNumericUpDownCell : DataGridViewTextBoxCell
	{
		public decimal Minimum { get; set; } = 0;
		public decimal Maximum { get; set; } = 100;
		public decimal Increment { get; set; } = 1;
		public int DecimalPlaces { get; set; } = 0;

		public override Type EditType
		{
			get { return typeof(DataGridViewNumericUpDownEditingControl); }
		}

		public override Type ValueType
		{
			// With no value type set on the cell, values are treated as decimal.
			get { return base.ValueType ?? typeof(decimal); }
		}

		public override object DefaultNewRowValue
		{
			// A new row starts at the lowest allowed value, 0 with the defaults.
			get { return Minimum; }
		}

		public override object Clone()
		{
			// The grid makes cells by cloning the template; copying the four settings here lets
			// each clone keep the column's range and format.
			DataGridViewNumericUpDownCell cell = (DataGridViewNumericUpDownCell)base.Clone();
			cell.Minimum = Minimum;
			cell.Maximum = Maximum;
			cell.Increment = Increment;
			cell.DecimalPlaces = DecimalPlaces;
			return cell;
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// The grid owns the editing control and hands it to one cell after another, so the
			// range and format are set again each time editing starts. The range is set before
			// Value because NumericUpDown rejects a Value outside Minimum..Maximum.
			NumericUpDown editor = DataGridView.EditingControl as NumericUpDown;
			if (editor != null)
			{
				editor.Minimum = Minimum;
				editor.Maximum = Maximum;
				editor.Increment = Increment;
				editor.DecimalPlaces = DecimalPlaces;
				decimal value;
				if (initialFormattedValue != null && decimal.TryParse(initialFormattedValue.ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out value))
				{
					// Out-of-range text is clamped: with the range 0..100, "150" gives 100 and
					// "-5" gives 0; text that does not parse gives Minimum.
					editor.Value = Math.Max(Minimum, Math.Min(Maximum, value));
				}
				else
				{
					editor.Value = Minimum;
				}
			}
		}
	}

	/// <summary>
	/// The NumericUpDown shown while a DataGridViewNumericUpDownCell is edited.
	/// </summary>
	public class DataGridViewNumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
	{
		private DataGridView dataGridView;
		private bool valueChanged;
		private int rowIndex;

		public DataGridView EditingControlDataGridView
		{
			get { return dataGridView; }
			set { dataGridView = value; }
		}

		public object EditingControlFormattedValue
		{
			// Formatted with the current culture, for example Value 3.5 with DecimalPlaces 2 gives
			// "3.50".
			get { return Value.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture); }
			set
			{
				decimal v;
				// Text that does not parse leaves the current value unchanged; a parsed value is
				// clamped like the initial one.
				if (value != null && decimal.TryParse(value.ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out v))
				{
					Value = Math.Max(Minimum, Math.Min(Maximum, v));
				}
			}
		}

		public int EditingControlRowIndex
		{
			get { return rowIndex; }
			set { rowIndex = value; }
		}

		public bool EditingControlValueChanged
		{
			get { return valueChanged; }
			set { valueChanged = value; }
		}

		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font = dataGridViewCellStyle.Font;
			ForeColor = dataGridViewCellStyle.ForeColor;
			BackColor = dataGridViewCellStyle.BackColor;
			TextAlign = dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight ? HorizontalAlignment.Right :
				dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter ? HorizontalAlignment.Center : HorizontalAlignment.Left;
		}

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// Arrow, Home and End keys always stay with the spinner for stepping and caret moves;
			// any other key goes to it only when the grid does not want it.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
				case Keys.Left:
				case Keys.Right:
					return true;
				default:
					return !dataGridViewWantsInputKey;
			}
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
			if (selectAll)
			{
				// Selecting the whole text lets the first typed digit replace the old value.
				Select(0, Text.Length);
			}
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			// Without this flag and the dirty notice, the grid would not commit the new value when
			// editing ends.
			valueChanged = true;
			if (dataGridView != null)
			{
				dataGridView.NotifyCurrentCellDirty(true);
			}
		}
	}
}
