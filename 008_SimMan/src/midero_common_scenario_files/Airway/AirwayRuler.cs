using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan.midero_common_scenario_files.Airway
{
	/// <summary>
	/// Draws a vertical scale with the DisplayValues labels evenly spaced from top to bottom, plus
	/// optional horizontal ticks.
	/// </summary>
	public class AirwayRuler : System.Windows.Forms.UserControl
	{
		#region Member variables

		private System.ComponentModel.IContainer components;
		private System.Drawing.Color rulerColor = Color.White;
		private System.Drawing.Color textColor = Color.Black;
		private System.Drawing.Color lineColor = Color.Black;
		private System.Collections.Generic.List<string> displayValues = new System.Collections.Generic.List<string>();
		private bool displayLeftSideTicks = true;
		private bool displayRightSideTicks = true;

		#endregion

		#region Constructor

		public AirwayRuler()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}	

		#endregion
		#region Public methods

		/// <summary>
		/// Changing these colors or flags does not invalidate the control; the new value appears on
		/// the next repaint.
		/// </summary>
		[System.ComponentModel.Description("Set the color of the ruler")]
		[System.ComponentModel.Browsable(true)]
		public Color RulerColor
		{
			get {
				return rulerColor;
			}
			set {
				rulerColor = value;
			}
		}

		[System.ComponentModel.Description("Set the color of the text")]
		[System.ComponentModel.Browsable(true)]
		public Color TextColor
		{
			get {
				return textColor;
			}
			set {
				textColor = value;
			}
		}

		[System.ComponentModel.Description("Set the color of the lines")]
		[System.ComponentModel.Browsable(true)]
		public Color LineColor
		{
			get {
				return lineColor;
			}
			set {
				lineColor = value;
			}
		}

		/// <summary>
		/// Content serialization lets the designer save the list items themselves; setting null
		/// makes OnPaint fail when it reads Count.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
		[System.ComponentModel.Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[System.ComponentModel.Description("Set the text that is shown on the ruler from the top and downwards. ")]
		[System.ComponentModel.Browsable(true)]
		public System.Collections.Generic.List<string> DisplayValues
		{
			get {
				return displayValues;
			}
			set {
				displayValues = value;
			}
		}

		[System.ComponentModel.Description("Set if ticks should be displayed on left side")]
		[System.ComponentModel.Browsable(true)]
		public bool DisplayLeftSideTicks
		{
			get {
				return displayLeftSideTicks;
			}
			set {
				displayLeftSideTicks = value;
			}
		}

		[System.ComponentModel.Description("Set if ticks should be displayed on right side")]
		[System.ComponentModel.Browsable(true)]
		public bool DisplayRightSideTicks
		{
			get {
				return displayRightSideTicks;
			}
			set {
				displayRightSideTicks = value;
			}
		}

		#endregion
		#region Protected methods

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// Retrieve the number of texts to display
			int numberOfValues = displayValues.Count;
			// calculate how many pixels between each value and where to place the values vertically
			int pixelsBetween = this.Height / (numberOfValues+1);
			// calculate the middle of the ruler
			int center = this.Width/2;
			// Graphics objects used for drawing
			Pen p = new Pen(lineColor);
			// loop all values
			int vPos = 0;
			// Ticks go in before the ruler body, so the filled rectangle hides their inner part
			// and only the stubs outside the ruler show.
			foreach (string s in displayValues)
			{
				// Set startvalue
				vPos += pixelsBetween;

				//draw the horizontal tick from the left edge to the center line
				if (displayLeftSideTicks)
				{
					e.Graphics.DrawLine(p, 0, vPos, center, vPos);
				}
				//draw the horizontal tick from the center to the right edge
				if (displayRightSideTicks)
				{
					e.Graphics.DrawLine(p, center, vPos, this.Width - 1, vPos);
				}
			}

			// Draw the ruler
			Brush b = new SolidBrush(rulerColor);
			// The ruler covers the middle half of the width; for width 55, center is 27 and the
			// ruler runs from 14 to 40.
			int leftRuler = center-center/2;
			int rightRuler = center+center/2;
			// Starting at half a step down puts the first label below the ruler top; with height
			// 133 and 3 values the step is 33, so the body spans y 16 to 148-... that is, from 16
			// for 132-33 pixels.
			e.Graphics.DrawRectangle(p, leftRuler,(pixelsBetween/2), rightRuler - leftRuler, this.Height-1-pixelsBetween);
			// The fill starts one pixel inside the outline so the border stays visible.
			e.Graphics.FillRectangle(b, leftRuler+1, 1+(pixelsBetween/2), rightRuler - leftRuler - 1, this.Height-2-pixelsBetween);

			// Draw the text
			Font f = new Font("Tahoma", 9);
			Brush textBrush = new SolidBrush(textColor);
			vPos = 0;
			// Labels are drawn last so they sit on top of the ruler body.
			foreach (string s in displayValues)
			{
				// set start value
				vPos += pixelsBetween;
				// get the size of the text using the specified font and using the width of the ruler to know how much space the text will use
				SizeF sizeOfText;
				// initialize it
				sizeOfText = new SizeF();
				// Measuring against the ruler width wraps long labels, and the height of the
				// wrapped text is then used to center each label on its tick.
				sizeOfText = e.Graphics.MeasureString(s, f, rightRuler-leftRuler);
				// half the text width, truncated to an integer
				int horDisplacement = (int)(sizeOfText.Width/2);
				// Finally draw the text
				e.Graphics.DrawString(s, f, textBrush, center-horDisplacement, vPos-sizeOfText.Height/2);
			}
		}	

		#endregion
		#region Clean up

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// AirwayRuler
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AirwayRuler";
			this.Size = new System.Drawing.Size(55, 133);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
