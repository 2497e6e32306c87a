/*
 * Lets the user choose how a ScenarioPrintDocument is laid out (fit to one page, fit to paper
 * width, or as displayed in the editor) and whether its comment document prints too, then preview,
 * set up pages or print. Preview and print first copy the current choices into the document
 * through setChosenPrintFormat. They then set the margins: zero in as-displayed mode, otherwise
 * the document's StoredMargins. Preview in as-displayed mode also swaps in the document's WYSIWYG
 * paper size and orientation for the length of ShowPreview and restores them afterwards. The
 * form's DialogResult becomes OK only when ShowPrintDialog returns true.
 */
namespace SimMan;
using Zalrevel.ScenarioFileLib;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;


/// <summary>
/// Summary description for PrintForm.
/// </summary>
public class PrintForm : System.Windows.Forms.Form
{
	private System.Windows.Forms.CheckBox printCommentCheckBox;
	private System.Windows.Forms.Label label1;
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components;
	private System.Windows.Forms.Button PageSettingsButton;
	private System.Windows.Forms.Label printDescriptionLabel;
	private System.Windows.Forms.RadioButton fitToOnepagePrintButton;
	private System.Windows.Forms.RadioButton WYSIWYGPrintButton;
	private System.Windows.Forms.RadioButton fitToPaperWidthPrintButton;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.Label currentSettingsLabel;
	private System.Windows.Forms.Button PreviewButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button printButton;

	/// <summary>
	/// Every handler writes its choices into this object, so the format flags, margins and paper
	/// settings chosen here stay on the document that was passed in.
	/// </summary>
	private ScenarioPrintDocument docToPrint;

	public PrintForm( ScenarioPrintDocument _doc, CommentPrintDocument _commentDoc )
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		this.docToPrint = _doc;
		this.docToPrint.CommentDoc = _commentDoc;
		// The handler ignores sender and e, so passing nulls is fine; it syncs the page setup
		// button, margins flag and description with the designer-default as-displayed selection.
		OnCheckChanged( null, null );
		// A CheckBox starts unchecked, so this change raises OnCommentCheckChanged.
		printCommentCheckBox.Checked = true;

		TranslateGUIstrings();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		cancelButton = new System.Windows.Forms.Button();
		printButton = new System.Windows.Forms.Button();
		PreviewButton = new System.Windows.Forms.Button();
		fitToOnepagePrintButton = new System.Windows.Forms.RadioButton();
		fitToPaperWidthPrintButton = new System.Windows.Forms.RadioButton();
		printCommentCheckBox = new System.Windows.Forms.CheckBox();
		WYSIWYGPrintButton = new System.Windows.Forms.RadioButton();
		label1 = new System.Windows.Forms.Label();
		PageSettingsButton = new System.Windows.Forms.Button();
		printDescriptionLabel = new System.Windows.Forms.Label();
		groupBox1 = new System.Windows.Forms.GroupBox();
		currentSettingsLabel = new System.Windows.Forms.Label();
		groupBox1.SuspendLayout();
		SuspendLayout();

		//
		// cancelButton
		//
		cancelButton.BackColor = System.Drawing.SystemColors.Control;
		cancelButton.Location = new System.Drawing.Point(372, 224);
		cancelButton.Name = "cancelButton";
		cancelButton.Size = new System.Drawing.Size(64, 24);
		cancelButton.TabIndex = 0;
		cancelButton.Text = "<Cancel>";
		cancelButton.Click += new System.EventHandler(OnCancelClick);
		//
		// printButton
		//
		printButton.BackColor = System.Drawing.SystemColors.Control;
		printButton.Location = new System.Drawing.Point(300, 224);
		printButton.Name = "printButton";
		printButton.Size = new System.Drawing.Size(64, 24);
		printButton.TabIndex = 1;
		printButton.Text = "<Print>...";
		printButton.Click += new System.EventHandler(OnPrintClick);
		//
		// PreviewButton
		//
		PreviewButton.BackColor = System.Drawing.SystemColors.Control;
		PreviewButton.Location = new System.Drawing.Point(108, 224);
		PreviewButton.Name = "PreviewButton";
		PreviewButton.Size = new System.Drawing.Size(80, 24);
		PreviewButton.TabIndex = 2;
		PreviewButton.Text = "<Preview>...";
		PreviewButton.Click += new System.EventHandler(OnPreviewClick);
		//
		// fitToOnepagePrintButton
		//
		fitToOnepagePrintButton.Location = new System.Drawing.Point(16, 20);
		fitToOnepagePrintButton.Name = "fitToOnepagePrintButton";
		fitToOnepagePrintButton.Size = new System.Drawing.Size(184, 24);
		fitToOnepagePrintButton.TabIndex = 3;
		fitToOnepagePrintButton.Text = "<Fit to one page>";
		fitToOnepagePrintButton.CheckedChanged += new System.EventHandler(OnCheckChanged);
		//
		// fitToPaperWidthPrintButton
		//
		fitToPaperWidthPrintButton.Location = new System.Drawing.Point(16, 52);
		fitToPaperWidthPrintButton.Name = "fitToPaperWidthPrintButton";
		fitToPaperWidthPrintButton.Size = new System.Drawing.Size(184, 24);
		fitToPaperWidthPrintButton.TabIndex = 4;
		fitToPaperWidthPrintButton.Text = "<Fit to paper width>";
		fitToPaperWidthPrintButton.CheckedChanged += new System.EventHandler(OnCheckChanged);
		//
		// printCommentCheckBox
		//
		printCommentCheckBox.Location = new System.Drawing.Point(16, 172);
		printCommentCheckBox.Name = "printCommentCheckBox";
		printCommentCheckBox.Size = new System.Drawing.Size(184, 24);
		printCommentCheckBox.TabIndex = 5;
		printCommentCheckBox.Text = "<Print comment>";
		printCommentCheckBox.CheckedChanged += new System.EventHandler(OnCommentCheckChanged);
		//
		// WYSIWYGPrintButton
		//
		WYSIWYGPrintButton.Checked = true;
		WYSIWYGPrintButton.Location = new System.Drawing.Point(16, 84);
		WYSIWYGPrintButton.Name = "WYSIWYGPrintButton";
		WYSIWYGPrintButton.Size = new System.Drawing.Size(184, 24);
		WYSIWYGPrintButton.TabIndex = 6;
		WYSIWYGPrintButton.TabStop = true;
		WYSIWYGPrintButton.Text = "<Print as displayed in editor>";
		WYSIWYGPrintButton.CheckedChanged += new System.EventHandler(OnCheckChanged);
		//
		// label1
		//
		label1.Font = new System.Drawing.Font("tahoma", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
		label1.Location = new System.Drawing.Point(0, -8);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(184, 32);
		label1.TabIndex = 7;
		label1.Text = "<Choose Print Format :>";
		label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		label1.Visible = false;
		//
		// PageSettingsButton
		//
		PageSettingsButton.BackColor = System.Drawing.SystemColors.Control;
		PageSettingsButton.Enabled = false;
		PageSettingsButton.Location = new System.Drawing.Point(8, 224);
		PageSettingsButton.Name = "PageSettingsButton";
		PageSettingsButton.Size = new System.Drawing.Size(92, 24);
		PageSettingsButton.TabIndex = 8;
		PageSettingsButton.Text = "<Page Setup>...";
		PageSettingsButton.Click += new System.EventHandler(OnPageSetupClick);
		//
		// printDescriptionLabel
		//
		printDescriptionLabel.BackColor = System.Drawing.Color.White;
		printDescriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		printDescriptionLabel.Location = new System.Drawing.Point(232, 80);
		printDescriptionLabel.Name = "printDescriptionLabel";
		printDescriptionLabel.Size = new System.Drawing.Size(204, 116);
		printDescriptionLabel.TabIndex = 9;
		printDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		//
		// groupBox1
		//
		groupBox1.Controls.Add(currentSettingsLabel);
		groupBox1.Location = new System.Drawing.Point(232, 12);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new System.Drawing.Size(204, 64);
		groupBox1.TabIndex = 10;
		groupBox1.TabStop = false;
		groupBox1.Text = "<Current settings>";
		//
		// currentSettingsLabel
		//
		currentSettingsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		currentSettingsLabel.Location = new System.Drawing.Point(3, 16);
		currentSettingsLabel.Name = "currentSettingsLabel";
		currentSettingsLabel.Size = new System.Drawing.Size(198, 45);
		currentSettingsLabel.TabIndex = 0;
		//
		// PrintForm
		//
		AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
		ClientSize = new System.Drawing.Size(442, 256);
		Controls.Add(groupBox1);
		Controls.Add(printDescriptionLabel);
		Controls.Add(PageSettingsButton);
		Controls.Add(label1);
		Controls.Add(WYSIWYGPrintButton);
		Controls.Add(printCommentCheckBox);
		Controls.Add(fitToPaperWidthPrintButton);
		Controls.Add(fitToOnepagePrintButton);
		Controls.Add(PreviewButton);
		Controls.Add(printButton);
		Controls.Add(cancelButton);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		Name = "PrintForm";
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		Text = "<Print>";
		groupBox1.ResumeLayout(false);
		ResumeLayout(false);
	}
	#endregion

	/// <summary>
	/// The three radio buttons sit in the same container, so exactly one of FitToOnePage,
	/// FitToWidth and CustomScaling ends up true.
	/// </summary>
	private void setChosenPrintFormat()
	{
		this.docToPrint.FitToOnePage		= fitToOnepagePrintButton.Checked;
		this.docToPrint.FitToWidth			= fitToPaperWidthPrintButton.Checked;
		this.docToPrint.CustomScaling		= WYSIWYGPrintButton.Checked;
		this.docToPrint.PrintComment		= printCommentCheckBox.Checked;
	}

	private void OnPreviewClick( object sender, System.EventArgs e )
	{
		setChosenPrintFormat();
		if ( WYSIWYGPrintButton.Checked )
		{
			Margins m = (new Margins(0, 0, 0, 0));
			this.docToPrint.DefaultPageSettings.Margins = m;
			// The paper size and orientation are saved so that the settings used by the other
			// modes come back once the preview has run.
			PaperSize preWysiwygPaper = this.docToPrint.DefaultPageSettings.PaperSize;
			bool preWysiwygLandscape = this.docToPrint.DefaultPageSettings.Landscape;

			// If several sizes match, the last one wins; if none matches, the current paper size
			// is kept.
			foreach ( PaperSize p in docToPrint.DefaultPageSettings.PrinterSettings.PaperSizes )
			{
				if ( p.Kind == docToPrint.PaperKind_WYSIWYG )
					docToPrint.DefaultPageSettings.PaperSize = p;
			}
			docToPrint.DefaultPageSettings.Landscape = docToPrint.Landscape_WYSIWYG;

            this.docToPrint.ShowPreview( this );
            
            //Restore wysiwyg setup
			docToPrint.DefaultPageSettings.Landscape = preWysiwygLandscape;
			docToPrint.DefaultPageSettings.PaperSize = preWysiwygPaper;
		}
		else
        {
			// The other modes use the margins stored on the document instead of zero.
			this.docToPrint.DefaultPageSettings.Margins = this.docToPrint.StoredMargins;
            this.docToPrint.ShowPreview( this );
        }
	}

	private void OnPrintClick( object sender, System.EventArgs e )
	{
		setChosenPrintFormat();
		// As-displayed printing does not swap the paper or orientation; it only passes true to
		// ShowPrintDialog.
		if ( WYSIWYGPrintButton.Checked )
		{
			Margins m = (new Margins(0, 0, 0, 0));
			this.docToPrint.DefaultPageSettings.Margins = m;

			// Setting DialogResult on a modal form closes it; when the print dialog returns false,
			// the form stays open.
			if ( this.docToPrint.ShowPrintDialog( this, true ) )
				DialogResult = DialogResult.OK;
		}
		else
		{
			this.docToPrint.DefaultPageSettings.Margins = this.docToPrint.StoredMargins;
			if ( this.docToPrint.ShowPrintDialog( this, false ) )
				DialogResult = DialogResult.OK;
		}
	}

	private void OnCancelClick( object sender, System.EventArgs e )
	{
		DialogResult = DialogResult.Cancel;
	}

	private void OnPageSetupClick( object sender, System.EventArgs e )
	{
		if ( WYSIWYGPrintButton.Checked )
		{
			this.docToPrint.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
		}
		else
		{
			this.docToPrint.DefaultPageSettings.Margins = this.docToPrint.StoredMargins;

		}
		// Page setup can change the paper or orientation, so the summary is rebuilt afterwards.
		this.docToPrint.ShowPageSettings( this );
		displayCurrentSettings();
	}

	/// <summary>
	/// Builds three lines: paper kind as the enum name (e.g. "A4"), translated orientation, and the
	/// comment checkbox text with a translated yes or no. In as-displayed mode it leaves the label
	/// as it is, which OnCheckChanged clears.
	/// </summary>
	private void displayCurrentSettings()
	{
		if( !WYSIWYGPrintButton.Checked )
		{
			PageSettings ps = this.docToPrint.DefaultPageSettings;
			currentSettingsLabel.Text = Params.resTranslate("PaperSize") + ":  " + ps.PaperSize.Kind.ToString() + "\r\n"
				+ Params.resTranslate("PaperOrientation") + ":  " + (ps.Landscape ? Params.resTranslate("PaperOrientation_Landscape") : Params.resTranslate("PaperOrientation_Portrait")) + "\r\n"
				+ printCommentCheckBox.Text + ":  " + (printCommentCheckBox.Checked ? Params.resTranslate("yesText") : Params.resTranslate("noText")) + "\r\n";
		}
	}

	/// <summary>
	/// Shared by all three radio buttons; CheckedChanged fires for both the button being unchecked
	/// and the one being checked, so a switch runs this twice and ends in the same state.
	/// </summary>
	private void OnCheckChanged( object sender, System.EventArgs e )
	{
		PageSettingsButton.Enabled = !WYSIWYGPrintButton.Checked;
		this.docToPrint.AllowCustomMargins = !WYSIWYGPrintButton.Checked;

		string s = "";
		string function ="";
		// Each description resource is a format string whose first argument is the translated word
		// for scenario or handler, depending on the runtime mode.
		if (RuntimeModeController.IsScenarioMode())
			function = Params.resTranslate("scenarioText");
		else
			function = Params.resTranslate("handlerText");


		if( WYSIWYGPrintButton.Checked )
		{
			// Cleared here because displayCurrentSettings writes nothing in this mode.
			currentSettingsLabel.Text = "";
			s = string.Format(Params.resTranslate("WYSIWGPrintDescriptionText"), function);
		}
		else if( fitToPaperWidthPrintButton.Checked )
			s = string.Format(Params.resTranslate("fitToPaperWidthPrintDescriptionText"), function);
		else if( fitToOnepagePrintButton.Checked )
			s = string.Format(Params.resTranslate("fitToOnePagePrintDescriptionText"),function);
		printDescriptionLabel.Text = s;

		displayCurrentSettings();
	}

	/// <summary>
	/// Only the summary's comment line depends on this box.
	/// </summary>
	private void OnCommentCheckChanged( object sender, System.EventArgs e )
	{
		displayCurrentSettings();
	}

	/// <summary>
	/// Replaces the bracketed designer placeholder texts with resTranslate lookups; label1 stays
	/// hidden and keeps its placeholder.
	/// </summary>
	private void TranslateGUIstrings()
	{
		// print dialog window title
		this.Text = Params.resTranslate("menuItemPrint");

		// print format choice labels etc
		fitToOnepagePrintButton.Text	= Params.resTranslate("fitToOnePage");
		fitToPaperWidthPrintButton.Text	= Params.resTranslate("fitToPaperWith");
		WYSIWYGPrintButton.Text			= Params.resTranslate("PrintAsDisplayed");
		printCommentCheckBox.Text		= Params.resTranslate("PrintComments");
		groupBox1.Text					= Params.resTranslate("CurrentSettings");

		// buttons etc to handle printing
		PageSettingsButton.Text			= Params.resTranslate("menuItemPageSetup") + "...";
		PreviewButton.Text				= Params.resTranslate("Preview") + "...";
		printButton.Text				= Params.resTranslate("menuItemPrint") + "...";
		cancelButton.Text				= Params.resTranslate("labelCancelText");
	}
}
