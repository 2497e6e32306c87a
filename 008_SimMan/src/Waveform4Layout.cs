using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Monitor layout with 4 waveform rows over NIBP and three numerics: the three-waveform layout
	/// with its rows made lower and the arterial pressure added as the fourth row.
	/// </summary>
	public class Waveform4Layout : Waveform3Layout
	{
		private readonly MonitorItem[] addedContents;
		private MonitorLabel[] addedRows;

		/// <summary>
		/// 8 fields with no defibrillator, so this layout has no power-on start setting.
		/// </summary>
		public Waveform4Layout(MonitorSelection ms)
			: this(ms, ArterialBP_MonitorItem)
		{
		}

		/// <summary>
		/// Shares the waveform area, 222 pixels high, in equal rows: the three rows of the base
		/// layout, then one row for each added content, named waveForm4 on.
		/// </summary>
		protected Waveform4Layout(MonitorSelection ms, params MonitorItem[] addedContents)
			: base(ms)
		{
			this.addedContents = addedContents;
			addedRows = new MonitorLabel[addedContents.Length];
			int count = 3 + addedRows.Length;
			int step = 222 / count;
			SuspendLayout();
			for (int i = 0; i < count; i++)
			{
				MonitorLabel row = (i < 3) ? (MonitorLabel)Controls["waveForm" + (i + 1)] : new MonitorLabel();
				if (i >= 3)
				{
					row.BackColor = Color.Black;
					row.Border = true;
					row.Description = "Waveform " + (i + 1);
					row.FieldType = FieldTypes.WAVEFORM;
					row.Name = "waveForm" + (i + 1);
					row.TabIndex = 28 + i;
					row.Click += new EventHandler(OnFieldClicked);
					Controls.Add(row);
					// Stored and sent after NIBP, the last row first, as the base's rows are.
					Controls.SetChildIndex(row, 4);
					addedRows[i - 3] = row;
				}
				// The last row takes what is left of the area.
				row.Location = new Point(0, i * step);
				row.Size = new Size(460, (i == count - 1) ? 222 - i * step : step + 1);
			}
			Name = GetType().Name;
			ResumeLayout(false);
			ResetAddedRows();
		}

		public override void ResetToDefaults()
		{
			base.ResetToDefaults();
			// The base constructor resets before the added rows exist; the constructor resets them.
			if (addedRows != null)
			{
				ResetAddedRows();
			}
		}

		private void ResetAddedRows()
		{
			for (int i = 0; i < addedRows.Length; i++)
			{
				addedRows[i].Content = addedContents[i];
				addedRows[i].InitialState = InitialStates.IDLE;
				// Like the base layout's fields, a handler is added on each reset.
				addedRows[i].KeyDown += new KeyEventHandler(item_KeyDown);
			}
		}

		/// <summary>
		/// Space on a focused field triggers the same selection as a click.
		/// </summary>
		private void item_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == Keys.Space)
			{
				OnFieldClicked(sender, new EventArgs());
			}
		}
	}
}
