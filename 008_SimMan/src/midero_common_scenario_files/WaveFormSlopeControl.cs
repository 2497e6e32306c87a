/*
 * Lets the user pick inspiration and expiration levels with two vertical sliders and shows a
 * matching CO2 slope picture in a panel, while a checkbox switches that picture on or off. Moving
 * a slider checks the box, snaps both slider values to steps of SmallChange and redraws. The
 * panel's Paint handler, the checkbox and the public setters all use the same drawing method.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalrevelWidgets;

namespace SimMan.midero_common_scenario_files
{
	public class WaveFormSlopeControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Nine images indexed as inspiration step times 3 plus expiration step, with each step 0,
		/// 1 or 2.
		/// </summary>
		private Image[] CO2SlopeImage = new Image[9];

		private SAPSslider ExpirationSlider;
		private SAPSslider InspirationSlider;
		private System.Windows.Forms.Label ExpirationLabel;
		private System.Windows.Forms.Label InspirationLabel;
		private System.Windows.Forms.Panel ImagePanel;
		private System.Windows.Forms.CheckBox Change;
		private System.ComponentModel.Container components = null;

		public WaveFormSlopeControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must run after InitializeComponent, because it writes to the labels and checkbox
			// that method creates.
			TranslateComponent();
			LoadImages();
		}

		protected void LoadImages() 
		{
			CO2SlopeImage[0] = (Image)Params.resImages("CO2Slope00");
			CO2SlopeImage[1] = (Image)Params.resImages("CO2Slope10");
			CO2SlopeImage[2] = (Image)Params.resImages("CO2Slope20");
			CO2SlopeImage[3] = (Image)Params.resImages("CO2Slope01");
			CO2SlopeImage[4] = (Image)Params.resImages("CO2Slope11");
			CO2SlopeImage[5] = (Image)Params.resImages("CO2Slope21");
			CO2SlopeImage[6] = (Image)Params.resImages("CO2Slope02");
			CO2SlopeImage[7] = (Image)Params.resImages("CO2Slope12");
			CO2SlopeImage[8] = (Image)Params.resImages("CO2Slope22");
		}

		protected void TranslateComponent() 
		{
			ExpirationLabel.Text = Params.resTranslate("ExpirationTxt");
			InspirationLabel.Text = Params.resTranslate("InspirationTxt");
			Change.Text = Params.resTranslate("changeText");
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ExpirationSlider = new ZalrevelWidgets.SAPSslider();
			this.InspirationSlider = new ZalrevelWidgets.SAPSslider();
			this.ExpirationLabel = new System.Windows.Forms.Label();
			this.InspirationLabel = new System.Windows.Forms.Label();
			this.ImagePanel = new System.Windows.Forms.Panel();
			this.Change = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// ExpirationSlider
			// 
			this.ExpirationSlider.BackColor = System.Drawing.Color.Transparent;
			this.ExpirationSlider.BarPenColor = System.Drawing.Color.Black;
			this.ExpirationSlider.DisplayIncreaseDecrease = false;
			this.ExpirationSlider.DisplayPlusMinusLabels = true;
			this.ExpirationSlider.DisplayReversedThumb = false;
			this.ExpirationSlider.LargeChange = ((uint)(50u));
			this.ExpirationSlider.Location = new System.Drawing.Point(8, 20);
			this.ExpirationSlider.MouseEffects = false;
			this.ExpirationSlider.Name = "ExpirationSlider";
			this.ExpirationSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.ExpirationSlider.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ExpirationSlider.Size = new System.Drawing.Size(24, 48);
			this.ExpirationSlider.SliderBarExtension = 0;
			this.ExpirationSlider.SmallChange = ((uint)(50u));
			this.ExpirationSlider.TabIndex = 0;
			this.ExpirationSlider.Tag = "";
			this.ExpirationSlider.ThumbPenColor = System.Drawing.Color.Black;
			this.ExpirationSlider.ThumbSize = 10;
			this.ExpirationSlider.Value = 100;
			this.ExpirationSlider.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.Slider_ValueChanged);
			// 
			// InspirationSlider
			// 
			this.InspirationSlider.BackColor = System.Drawing.Color.Transparent;
			this.InspirationSlider.BarPenColor = System.Drawing.Color.Black;
			this.InspirationSlider.DisplayIncreaseDecrease = false;
			this.InspirationSlider.DisplayPlusMinusLabels = true;
			this.InspirationSlider.DisplayReversedThumb = false;
			this.InspirationSlider.LargeChange = ((uint)(50u));
			this.InspirationSlider.Location = new System.Drawing.Point(120, 20);
			this.InspirationSlider.MouseEffects = false;
			this.InspirationSlider.Name = "InspirationSlider";
			this.InspirationSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.InspirationSlider.Size = new System.Drawing.Size(24, 48);
			this.InspirationSlider.SliderBarExtension = 0;
			this.InspirationSlider.SmallChange = ((uint)(50u));
			this.InspirationSlider.TabIndex = 1;
			this.InspirationSlider.Tag = "";
			this.InspirationSlider.ThumbPenColor = System.Drawing.Color.Black;
			this.InspirationSlider.ThumbSize = 10;
			this.InspirationSlider.Value = 100;
			this.InspirationSlider.ValueChanged += new System.Windows.Forms.ScrollEventHandler(this.Slider_ValueChanged);
			// 
			// ExpirationLabel
			// 
			this.ExpirationLabel.Location = new System.Drawing.Point(0, 4);
			this.ExpirationLabel.Name = "ExpirationLabel";
			this.ExpirationLabel.Size = new System.Drawing.Size(64, 16);
			this.ExpirationLabel.TabIndex = 2;
			this.ExpirationLabel.Text = "<Expiration>";
			// 
			// InspirationLabel
			// 
			this.InspirationLabel.Location = new System.Drawing.Point(72, 4);
			this.InspirationLabel.Name = "InspirationLabel";
			this.InspirationLabel.Size = new System.Drawing.Size(72, 16);
			this.InspirationLabel.TabIndex = 3;
			this.InspirationLabel.Text = "<Inspiration>";
			this.InspirationLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ImagePanel
			// 
			this.ImagePanel.Location = new System.Drawing.Point(40, 20);
			this.ImagePanel.Name = "ImagePanel";
			this.ImagePanel.Size = new System.Drawing.Size(72, 48);
			this.ImagePanel.TabIndex = 4;
			this.ImagePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ImagePanel_Paint);
			// 
			// Change
			// 
			this.Change.Location = new System.Drawing.Point(178, 30);
			this.Change.Name = "Change";
			this.Change.Size = new System.Drawing.Size(104, 24);
			this.Change.TabIndex = 5;
			this.Change.Text = "<Change>";
			this.Change.Click += new System.EventHandler(this.Change_Click);
			// 
			// WaveFormSlopeControl
			// 
			this.Controls.Add(this.Change);
			this.Controls.Add(this.ImagePanel);
			this.Controls.Add(this.InspirationLabel);
			this.Controls.Add(this.ExpirationLabel);
			this.Controls.Add(this.InspirationSlider);
			this.Controls.Add(this.ExpirationSlider);
			this.Name = "WaveFormSlopeControl";
			this.Size = new System.Drawing.Size(282, 77);
			this.ResumeLayout(false);

		}
		#endregion

		private void Slider_ValueChanged(object sender, ScrollEventArgs e)
		{
			Change.Checked = true;

			// Integer division then multiplication rounds down to a multiple of SmallChange (50),
			// so 73 becomes 50.
			ExpirationSlider.Value =  ExpirationSlider.Value/(int)ExpirationSlider.SmallChange * (int)ExpirationSlider.SmallChange;
			InspirationSlider.Value =  InspirationSlider.Value/(int)InspirationSlider.SmallChange * (int)InspirationSlider.SmallChange;
			RedrawSlope();
		}

		private void RedrawSlope()
		{
			try 
			{
				// Draws outside a Paint event; any exception while drawing is caught and ignored.
				Graphics gfx = ImagePanel.CreateGraphics();
				RedrawSlope(gfx);
				gfx.Dispose();
			} 
			catch (Exception)
			{
			}
		}

		private void RedrawSlope(Graphics gfx)
		{
			Color cReg = Color.LightGray;

			if (Change.Checked)
			{
				// With snapped slider values 0, 50 or 100, the getters give 1, 0.5 or 0, so
				// doubling gives step 2, 1 or 0.
				int insp = (int)(GetInspiration()*2);
				int exp = (int)(GetExpiration()*2);

				// Example: inspiration value 50 gives step 1 and expiration value 0 gives step 2,
				// so irep = 1*3+2 = 5.
				int irep = insp*3+exp;
				Rectangle rect = ImagePanel.DisplayRectangle;
				
				if (CO2SlopeImage[irep] != null)
					gfx.DrawImage(CO2SlopeImage[irep], rect);
			}
			else
			{
				// When the box is unchecked, no slope image is shown and the panel is cleared to
				// light gray.
				gfx.Clear(cReg);
			}
		}

		private void ImagePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			RedrawSlope(e.Graphics);
		}

		private void Change_Click(object sender, System.EventArgs e)
		{
			RedrawSlope();	
		}
		public decimal GetInspiration()
		{
			// Inverts the slider: value 100 gives 0, 50 gives 0.5 and 0 gives 1.
			return (decimal)(100-InspirationSlider.Value)/100;
		}
		public decimal GetExpiration()
		{
			return (decimal)(100-ExpirationSlider.Value)/100;
		}

		public void SetInspiration(decimal val)
		{
			// Inverse of GetInspiration, so 0.5 becomes slider value 50; the cast drops any
			// fraction of val*100.
			InspirationSlider.Value = 100-(int)(val*100);
			RedrawSlope();
		}
		public void SetExpiration(decimal val)
		{
			ExpirationSlider.Value = 100-(int)(val*100);
			RedrawSlope();
		}

		public bool GetChange()
		{
			return Change.Checked;
		}
		public void SetChange(bool val)
		{
			Change.Checked = val;
			RedrawSlope();
		}
	}
}
