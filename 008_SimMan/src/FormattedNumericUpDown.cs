/*
 * Numeric up-down that defaults to the range 0 through 59 and shows its value right-aligned.
 */
using System.Windows.Forms;

namespace SimMan
{
	public class FormattedNumericUpDown : System.Windows.Forms.NumericUpDown
	{
		public FormattedNumericUpDown()
		{
			Maximum = 59;
			Minimum = 0;
			TextAlign = HorizontalAlignment.Right;
			
		}
		protected override void UpdateEditText()
		{
			// When Maximum is 10 or more, one-digit values get a leading zero, so 5 shows as "05".
			if(Maximum>=10)
				this.Text = string.Format("{0:00}", Value);
			else
				this.Text = string.Format("{0:0}", Value);
		}	
	}
}
