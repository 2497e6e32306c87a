/*
 * Shows a fixed page-setup dialog where the user picks one of four paper sizes and an orientation,
 * which the caller reads back through SelectedPaperKind and Landscape. Each Paper entry keeps its
 * size in centimetres. The preview panel repaints whenever the selection or orientation changes
 * and draws the chosen sheet at one scale shared by all four sizes. OK and Cancel both close the
 * dialog through one click handler that picks the DialogResult from the sender.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using SapsCommonResources;

namespace SimMan
{
	public class WysiwygPageOptions : System.Windows.Forms.Form
	{

		//
		// Private stuff and methods
		//

		// Inch to centimeter (cm) conversion constant.
		private const double INCH = 2.54;

		//---------------
		//Paper structure
		//---------------
		internal struct Paper
		{
			internal string name;
			internal PaperKind kind;
			internal double width;
			internal double height;

			/// <summary>
			/// Takes height before width, the reverse of the field order; the constructor's calls
			/// pass them that way, so A4 is 29.7 cm high and 21 cm wide.
			/// </summary>
			internal Paper(string _name, PaperKind _kind, double _height, double _width)
			{
				name = _name;
				kind = _kind;
				height = _height;
				width = _width;
			}

			//This simply makes entries in ComboBox pretty printed
			public override string ToString()
			{
				return name;
			}
		}

		/// <summary>
		/// Replaces the placeholder texts set in InitializeComponent with translated resource
		/// strings, so it must run after InitializeComponent.
		/// </summary>
		private void TranslateGUIstrings()
		{
			this.Text                   = Params.resTranslate("menuItemPageSetup");
			paperLabel.Text             = Params.resTranslate("PaperSize");
			orientationGroupBox.Text    = Params.resTranslate("PaperOrientation");
			portraitButton.Text         = Params.resTranslate("PaperOrientation_Portrait");
			landscapeButton.Text        = Params.resTranslate("PaperOrientation_Landscape");
			OKButton.Text               = Params.resTranslate("labelOkText");
			cancelButton.Text           = Params.resTranslate("labelCancelText");       
		} 

		// Paper size selection
		// 0 = A4, 1 = A3, 2 = Letter, 3 = Standard 11x17; see ctor.
		public System.Drawing.Printing.PaperKind SelectedPaperKind
		{
			// The getter reads the kind from the selected Paper. The setter maps each supported
			// kind to its index in the constructor's list and throws a translated exception for
			// any other kind.
			get{return ((Paper)PaperComboBox.SelectedItem).kind;}
			set {switch (value)
				{
					case PaperKind.A4:
						PaperComboBox.SelectedIndex = 0;
						break;
					case PaperKind.A3:
						PaperComboBox.SelectedIndex = 1;
						break;
					case PaperKind.Letter:
						PaperComboBox.SelectedIndex = 2;
						break;
					case PaperKind.Standard11x17:
						PaperComboBox.SelectedIndex = 3;
						break;
					default:
						throw new Exception(Params.resTranslate("UnsupportedPaperText"));
				}
			}
		}

		// Portrait or landscape
		public bool Landscape
		{
			// Only the landscape button is read, so Landscape is false whenever that button is
			// unchecked.
			get
			{
				return landscapeButton.Checked;
			}
			set
			{
				if (value)
					landscapeButton.Checked = true;
				else
					landscapeButton.Checked = false;
			}
		}

		//--------------------------
		//Winforms Designer Generated Components
		//--------------------------
		private System.Windows.Forms.Panel paperPreview;
		private System.Windows.Forms.ComboBox PaperComboBox;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label paperLabel;
		private System.Windows.Forms.GroupBox orientationGroupBox;
		private System.Windows.Forms.RadioButton portraitButton;
		private System.Windows.Forms.RadioButton landscapeButton;
		private System.ComponentModel.Container components;
		
		//-----------------
		//Winforms Designer Generated Boilerplate code
		//-----------------
		public WysiwygPageOptions()
		{
			// Paper entries are added after the controls exist, in the order the SelectedPaperKind
			// setter assumes. Selecting index 0 makes A4 the default and sets SelectedItem before
			// the preview first paints.
			InitializeComponent();
			PaperComboBox.Items.Add(new Paper(Translator.gettextTranslate("A4"), PaperKind.A4, 29.7, 21));
			PaperComboBox.Items.Add(new Paper(Translator.gettextTranslate("A3"), PaperKind.A3, 42, 29.7));
			PaperComboBox.Items.Add(new Paper(Translator.gettextTranslate("Letter"), PaperKind.Letter, 11*INCH, 8.5*INCH));
			PaperComboBox.Items.Add(new Paper(Translator.gettextTranslate("Standard 11x17"), PaperKind.Standard11x17, 17*INCH, 11*INCH));
			PaperComboBox.SelectedIndex = 0;
			TranslateGUIstrings();
		}
		
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Both orientation buttons and the combo box's selection change share
		/// portraitButton_CheckedChanged, and both buttons share OKButton_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.paperPreview = new System.Windows.Forms.Panel();
			this.PaperComboBox = new System.Windows.Forms.ComboBox();
			this.OKButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.paperLabel = new System.Windows.Forms.Label();
			this.orientationGroupBox = new System.Windows.Forms.GroupBox();
			this.landscapeButton = new System.Windows.Forms.RadioButton();
			this.portraitButton = new System.Windows.Forms.RadioButton();
			this.orientationGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// paperPreview
			// 
			this.paperPreview.Location = new System.Drawing.Point(48, 8);
			this.paperPreview.Name = "paperPreview";
			this.paperPreview.Size = new System.Drawing.Size(144, 152);
			this.paperPreview.TabIndex = 0;
			this.paperPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.paperPreview_Paint);
			// 
			// PaperComboBox
			// 
			this.PaperComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PaperComboBox.Location = new System.Drawing.Point(48, 200);
			this.PaperComboBox.Name = "PaperComboBox";
			this.PaperComboBox.Size = new System.Drawing.Size(144, 21);
			this.PaperComboBox.TabIndex = 1;
			this.PaperComboBox.SelectedIndexChanged += new System.EventHandler(this.portraitButton_CheckedChanged);
			// 
			// OKButton
			// 
			this.OKButton.BackColor = System.Drawing.SystemColors.Control;
			this.OKButton.Location = new System.Drawing.Point(96, 368);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(64, 23);
			this.OKButton.TabIndex = 2;
			this.OKButton.Text = "<OK>";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(168, 368);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(64, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "<Cancel>";
			this.cancelButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// paperLabel
			// 
			this.paperLabel.Location = new System.Drawing.Point(48, 176);
			this.paperLabel.Name = "paperLabel";
			this.paperLabel.Size = new System.Drawing.Size(144, 24);
			this.paperLabel.TabIndex = 4;
			this.paperLabel.Text = "<Paper size>:";
			this.paperLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// orientationGroupBox
			// 
			this.orientationGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.landscapeButton,
																							  this.portraitButton});
			this.orientationGroupBox.Location = new System.Drawing.Point(48, 232);
			this.orientationGroupBox.Name = "orientationGroupBox";
			this.orientationGroupBox.Size = new System.Drawing.Size(144, 104);
			this.orientationGroupBox.TabIndex = 5;
			this.orientationGroupBox.TabStop = false;
			this.orientationGroupBox.Text = "<Orientation>";
			// 
			// landscapeButton
			// 
			this.landscapeButton.Location = new System.Drawing.Point(16, 64);
			this.landscapeButton.Name = "landscapeButton";
			this.landscapeButton.Size = new System.Drawing.Size(112, 24);
			this.landscapeButton.TabIndex = 1;
			this.landscapeButton.Text = "<Landscape>";
			this.landscapeButton.CheckedChanged += new System.EventHandler(this.portraitButton_CheckedChanged);
			// 
			// portraitButton
			// 
			this.portraitButton.Checked = true;
			this.portraitButton.Location = new System.Drawing.Point(16, 32);
			this.portraitButton.Name = "portraitButton";
			this.portraitButton.Size = new System.Drawing.Size(112, 24);
			this.portraitButton.TabIndex = 0;
			this.portraitButton.TabStop = true;
			this.portraitButton.Text = "<Portrait>";
			this.portraitButton.CheckedChanged += new System.EventHandler(this.portraitButton_CheckedChanged);
			// 
			// WysiwygPageOptions
			// 
			this.AcceptButton = this.OKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(242, 400);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.orientationGroupBox,
																		  this.paperLabel,
																		  this.cancelButton,
																		  this.OKButton,
																		  this.PaperComboBox,
																		  this.paperPreview});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WysiwygPageOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "<Page Setup>";
			this.orientationGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Draws the chosen sheet with a 5-pixel gray shadow, a white face and a black outline,
		/// centred in the panel above a 20-pixel strip.
		/// </summary>
		private void paperPreview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			double width = ((Paper)PaperComboBox.SelectedItem).width;
			double height = ((Paper)PaperComboBox.SelectedItem).height;

			//Scale according to portrait setting and such
			double maxHeight = 0;
			foreach (Paper p in PaperComboBox.Items)
			{
				if (p.height > maxHeight)
					maxHeight = p.height;
			}

			// The two steps reduce to (client height - 20) / maxHeight, so all sizes share one
			// scale and the tallest, A3 at 42 cm, fills the height. With a 152-pixel client height
			// that is 132 / 42, about 3.14 px per cm, so A4 is drawn about 66 by 93 pixels.
			double scale = (paperPreview.ClientRectangle.Height - 20) / height;
			scale = (scale * height) /  maxHeight ;
			
			width *= scale;
			height *= scale;

			// Swapping after scaling turns the sheet sideways without changing the scale.
			if (Landscape)
			{
				double k = height;
				height = width;
				width = k;
			}

			// The cast applies to the whole difference before the integer division by 2; for
			// example, (144 - 66) / 2 gives x = 39.
			int x = (int) (paperPreview.Width - width) / 2;
			int y = (int) (paperPreview.ClientRectangle.Height - 20 - height) / 2;
			Pen pen = new Pen(Brushes.Black, 1);

			Console.WriteLine("width = " + width + " height = " + height);

			e.Graphics.FillRectangle(Brushes.Gray, x + 5, y + 5, (int)width, (int)height);
			e.Graphics.FillRectangle(Brushes.White, x, y, (int)width, (int)height);
			e.Graphics.DrawRectangle(pen, x, y, (int)width, (int)height);

			pen.Dispose();
		}

		/// <summary>
		/// Only invalidates the preview so that paperPreview_Paint redraws it with the current
		/// selection and orientation.
		/// </summary>
		private void portraitButton_CheckedChanged(object sender, System.EventArgs e)
		{
			paperPreview.Invalidate();
		}

		/// <summary>
		/// The OK button yields DialogResult.OK and any other sender yields Cancel; setting
		/// DialogResult closes the modal dialog.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			if (sender == OKButton)
				DialogResult = DialogResult.OK;
			else DialogResult = DialogResult.Cancel;	
		}
	}
}
