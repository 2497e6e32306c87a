using System.Drawing;
using System.Windows.Forms;

namespace SimMan.Remote_Control {
	/// <summary>
	/// Button drawn to look like a tab; IsSelected picks between a flat sunken look and a raised
	/// outlined one.
	/// </summary>
	public class TabStyleButton : System.Windows.Forms.Button {
		#region Private vars
		private bool _isSelected = false;
		#endregion

		#region Public properities
		public bool IsSelected {
			get {
				return _isSelected;
			}
			set {
				_isSelected = value;
			}
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor for this specialized version of the button class.
		/// </summary>
		public TabStyleButton() {

		}
		#endregion

		#region Paint function
		/// <summary>
		/// Overloadet function to paint the button. The button has a style
		/// identical to the tabpage tabs.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e) {
			//Paint background color
			Brush backColor = new SolidBrush(this.Parent.BackColor);
			// Fills with the parent's colour, not this button's own BackColor, so the button
			// blends into the surface it sits on.
			e.Graphics.FillRectangle(backColor, this.ClientRectangle);

			//Paint border on button
			//Paint raised button if not selected / depressed button if selected
			if (IsSelected) {
				// Bottom edge is left undrawn when selected so the button appears joined to the
				// area below, like an active tab.
				ControlPaint.DrawBorder(
					e.Graphics, 
					this.ClientRectangle,
					SystemColors.ControlDarkDark,
					2,
					ButtonBorderStyle.Solid,
					SystemColors.ControlDarkDark,
					2,
					ButtonBorderStyle.Solid,
					SystemColors.ControlDarkDark,
					2,
					ButtonBorderStyle.Solid,
					SystemColors.ControlDarkDark,
					2,
					ButtonBorderStyle.None);
			} else {


				//Draw outer border around control
				ControlPaint.DrawBorder(
					e.Graphics,
					this.ClientRectangle,
					SystemColors.ControlLight,
					2,
					ButtonBorderStyle.Solid,
					SystemColors.ControlLight,
					2,
					ButtonBorderStyle.Solid,
					SystemColors.ControlLight,
					2,
					ButtonBorderStyle.Solid,
					SystemColors.ControlLight,
					2,
					ButtonBorderStyle.Solid);
			}

			//Paint string text
			StringFormat format = new StringFormat(StringFormatFlags.NoClip);
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			// NoClip lets text that is wider than the button still be drawn rather than cut off.
			e.Graphics.DrawString(this.Text, this.Font, SystemBrushes.WindowText, this.ClientRectangle, format);

			//Dispose no more needed objects
			backColor.Dispose();
		}	
		#endregion
	}
}
