/*
 * Shows a modal wizard that tells the user a scenario or handler file needs upgrading and asks
 * which student-actions layout to use. The pages run panel1 (notice), then panel2 (layout choice),
 * then lastPanel (summary). The newCase state is a single-page variant that this class never
 * enters by itself, so a caller must pass it to setState. setState only redraws the page, while
 * the Next and Back handlers keep myState in step. The Next button ends the dialog with
 * DialogResult.OK once finishButton is set. The radio buttons write useNewUserConvetion, which
 * callers read after the dialog closes.
 */
using SimMan.midero_common_scenario_files;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SimMan
{
    public class versionConverterDialog : Form
    {
        public enum states
        {
            panel1, panel2, lastPanel, newCase
        }
        /// <summary>
        /// Current wizard page as seen by the Next and Back handlers; setState does not store its
        /// argument here, so calling setState(states.newCase) leaves myState unchanged.
        /// </summary>
        private states myState;

        /// <summary>
        /// When true, the next click on Next closes the dialog with OK instead of moving to another
        /// page; it is set on lastPanel and newCase.
        /// </summary>
        private bool finishButton = false;
        /// <summary>
        /// Page texts. message1 is the out-of-date notice, message2 the layout prompt, message3 the
        /// summary for the classic layout and message4 the summary for the new layout.
        /// </summary>
        string message1, message2, message3, message4;
        string helpMessage;
        Color gradientBackgroundColor1 = Color.Blue;
        Color gradientBackgroundColor2 = Color.LightBlue;
        /// <summary>
        /// Holds the translated Next caption so panel2 can put it back after lastPanel has replaced
        /// it with Finish.
        /// </summary>
        string memory1;

        private IContainer components = null;
        private Button cancelButton;
        private Panel InfoPanel;
        private Button backButton;
        private Button nextButton;
        private Panel panel2;
        private Panel mainPanel;
        private TextBox infoText;
        private Label infoLabel;
        private PictureBox helpImage;
        private PictureBox oldStyleIMage;
        private PictureBox newStyleImage;
        private RadioButton oldButton;
        private RadioButton newRadioButton;

        /// <summary>
        /// What update convention to use. The ture stands for the 'new one' :-)
        /// </summary>
        public bool useNewUserConvetion = true;



        /// <summary>
        /// Constructor for ScenarioVersionConvertDialog
        /// </summary>
        public versionConverterDialog()
        {
            InitializeComponent();
            this.Text = RuntimeModeController.IsScenarioMode() ? Params.resTranslate("UpgradeScenarioTitle") : Params.resTranslate("UpgradeHandlerTitle");
            string targetApp = RuntimeModeController.IsScenarioMode() ? Params.resTranslate("versionTextScenarioCapital") : Params.resTranslate("versionTextHandlerCapital");
            string runtimeModeString = RuntimeModeController.IsSimManMode() ? "SimMan" : "SimBaby";

            message1 = String.Format(Params.resTranslate("versionTextOlder"), targetApp, runtimeModeString);

            // Only message3 and message4 are wrapped at 45 columns; message1, message2 and
            // helpMessage are shown as translated.
            int columnsInMessageBox = 45;

            message2 = Params.resTranslate("selectLayout");
            message3 = extraUtil.wordWrapString(String.Format(Params.resTranslate("conversionDone"), targetApp), columnsInMessageBox);
            message4 = extraUtil.wordWrapString(String.Format(Params.resTranslate("conversionNeeded"), targetApp), columnsInMessageBox);
            // message4 becomes the conversion-needed text, a blank line, then the general
            // conversion info, each wrapped separately.
            message4 = message4 + Environment.NewLine + Environment.NewLine + extraUtil.wordWrapString(Params.resTranslate("conversionInfo"), columnsInMessageBox);

            helpMessage = String.Format(myResources.conversionHelpInfo, runtimeModeString);

            this.infoLabel.Text = myResources.learnMoreAboutStudentActionsLayout;
            this.newRadioButton.Text = myResources.SimMan3GStyle;
            this.oldButton.Text = myResources.SimManOldStyle;
            this.nextButton.Text = myResources.NextButtonText;
            this.backButton.Text = myResources.BackButtonText;
            this.cancelButton.Text = myResources.CancelButtonText;

            // Captured after the translated caption is assigned and before any setState call can
            // change it.
            memory1 = this.nextButton.Text;

            /* Param has to be set false even if version enough, as it may be root scenario of an high version child file! */
            Params.parentHasNewUserConvention = false;
            myState = states.panel1;
            this.setState(myState);
        }

        /// <summary>
        /// Function to set a new state in dialog
        /// </summary>
        /// <param name="newState">new state to be set</param>
        public void setState(states newState)
        {
            switch (newState)
            {
                case states.panel1:
                    this.infoText.Text = message1;
                    // The chained assignment sets every target to false, which disables Back on
                    // the first page and hides all layout-choice controls.
                    this.backButton.Enabled =
                        this.newRadioButton.Visible =
                        this.oldButton.Visible =
                        this.newStyleImage.Visible =
                        this.oldStyleIMage.Visible =
                        this.infoLabel.Visible =
                        this.helpImage.Visible = false;

                    this.finishButton = false;
                    break;

                case states.panel2:
                    this.infoText.Text = message2;
                    // Shows the layout choice and re-enables Back, the icon and the Learn more
                    // link.
                    this.backButton.Enabled =
                        this.newRadioButton.Visible =
                        this.oldButton.Visible =
                        this.newStyleImage.Visible =
                        this.oldStyleIMage.Visible =
                        this.infoLabel.Visible =
                        this.helpImage.Visible = true;
                    this.nextButton.Text = this.memory1;
                    this.finishButton = false;
                    break;

                case states.lastPanel:

                    // The text is chosen from the radio selection made on panel2 at the moment the
                    // last page is entered; for example, picking classic gives message3.
                    if (this.useNewUserConvetion)
                    {
                        this.infoText.Text = this.message4;
                    }
                    else
                    {
                        this.infoText.Text = this.message3;
                    }

                    this.newRadioButton.Visible =
                        this.oldButton.Visible =
                        this.newStyleImage.Visible =
                        this.oldStyleIMage.Visible =
                        this.infoLabel.Visible =
                        this.helpImage.Visible = false;
                    // Next now reads Finish, and finishButton makes the following click close the
                    // dialog.
                    this.nextButton.Text = Params.resTranslate("Finish");
                    this.finishButton = true;
                    break;

                // Single-page mode: the layout choice is shown with an OK button that closes at
                // once, Cancel and Back are hidden, and the window title is replaced.
                case states.newCase:
                    this.Text = Params.resTranslate("NewUserCase");
                    this.infoText.Text = this.message2;

                    this.newRadioButton.Visible =
                        this.oldButton.Visible =
                        this.newStyleImage.Visible =
                        this.oldStyleIMage.Visible =
                        this.infoLabel.Visible =
                        this.helpImage.Visible = true;

                    this.finishButton = true;
                    this.cancelButton.Visible = false;
                    this.backButton.Visible = false;
                    this.nextButton.Text = Params.resTranslate("OK");

                    break;
            }
        }



        /// <summary>
        /// Event handler for paint event
        /// draw gradient effect to the left part
        /// </summary>
        /// <param name="sender">object raising this event</param>
        /// <param name="e">paint event object</param>
        private void InfoPanel_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, this.InfoPanel.Width, this.InfoPanel.Height);                                             //rect to paint to
            // Fills the whole left panel with a top-to-bottom gradient from
            // gradientBackgroundColor1 to gradientBackgroundColor2 on every repaint.
            LinearGradientBrush gradientBrush = new LinearGradientBrush(rect, this.gradientBackgroundColor1, this.gradientBackgroundColor2, LinearGradientMode.Vertical);   // brush to do it
            e.Graphics.FillRectangle(gradientBrush, rect);                                                                                  // ..and finally draw it
        }

        /// <summary>
        /// Event handler for next button
        /// </summary>
        /// <param name="sender">object raising the event</param>
        /// <param name="e">click event</param>
        private void nextButton_Click(object sender, EventArgs e)
        {
            // This check comes before the state switch, so lastPanel and newCase both close here
            // with DialogResult.OK and never reach the switch.
            if (this.finishButton)
            {
                DialogResult = DialogResult.OK;
                return;
            }

            switch (this.myState)
            {
                case states.panel1:
                    this.myState = states.panel2;
                    this.setState(this.myState);
                    break;

                case states.panel2:
                    this.myState = states.lastPanel;
                    this.setState(this.myState);
                    break;

                // Not reachable in practice, because finishButton is already true on this page and
                // the click returned above.
                case states.lastPanel:
                    break;
            }
        }

        /// <summary>
        /// Event handler for back button press
        /// </summary>
        /// <param name="sender">object raising the event</param>
        /// <param name="e">click event</param>
        private void backButton_Click(object sender, EventArgs e)
        {
            // panel1 has nowhere to go back to, and its Back button is disabled anyway. newCase
            // needs no case because its Back button is hidden.
            switch (this.myState)
            {
                case states.panel1:
                    break;

                case states.panel2:
                    this.myState = states.panel1;
                    this.setState(this.myState);
                    break;

                case states.lastPanel:
                    this.myState = states.panel2;
                    this.setState(this.myState);
                    break;
            }
        }

        /// <summary>
        /// Clicks on the icon open the help box through infoLabel_MouseClick, which
        /// InitializeComponent also attaches to helpImage.MouseClick.
        /// </summary>
        private void helpImage_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// CheckedChanged also fires on the button being unchecked, so the guard lets only the
        /// newly checked button set the flag. The initial Checked = true in InitializeComponent is
        /// set before this handler is attached, which is why useNewUserConvetion defaults to true
        /// to match.
        /// </summary>
        private void newRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.newRadioButton.Checked)
            {
                this.useNewUserConvetion = true;
                this.oldButton.Checked = false;
            }
        }

        private void oldButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.oldButton.Checked)
            {
                this.useNewUserConvetion = false;
                this.newRadioButton.Checked = false;
            }
        }



        /// <summary>
        /// Sets the cursor for the whole form. The link label and the help icon share this handler
        /// and the MouseLeave handler.
        /// </summary>
        private void infoLabel_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void infoLabel_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Opens a modal help box with the link text and the helpMessage built in the constructor
        /// for the current SimMan or SimBaby mode.
        /// </summary>
        private void infoLabel_MouseClick(object sender, MouseEventArgs e)
        {
            helpMessageBox hm = new helpMessageBox();
            hm.setText(infoLabel.Text, helpMessage);
            hm.ShowDialog();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-held components only on an explicit dispose; the base class then
            // releases the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. Captions in angle brackets are placeholders that the
        /// constructor overwrites with resource text. The Cancel button closes the modal dialog
        /// with DialogResult.Cancel without a handler. ControlBox is off, so Cancel and a finishing
        /// Next are the only buttons that close the dialog. The layout-choice controls start hidden
        /// until panel2 or newCase shows them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(versionConverterDialog));
            this.cancelButton = new Button();
            this.InfoPanel = new Panel();
            this.panel2 = new Panel();
            this.backButton = new Button();
            this.nextButton = new Button();
            this.mainPanel = new Panel();
            this.oldButton = new RadioButton();
            this.newRadioButton = new RadioButton();
            this.infoLabel = new Label();
            this.helpImage = new PictureBox();
            this.oldStyleIMage = new PictureBox();
            this.newStyleImage = new PictureBox();
            this.infoText = new TextBox();
            this.InfoPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            ((ISupportInitialize)(this.helpImage)).BeginInit();
            ((ISupportInitialize)(this.oldStyleIMage)).BeginInit();
            ((ISupportInitialize)(this.newStyleImage)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new Point(526, 317);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "<Cancel>";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // InfoPanel
            // 
            this.InfoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.InfoPanel.BackColor = SystemColors.Info;
            this.InfoPanel.Controls.Add(this.panel2);
            this.InfoPanel.Location = new Point(-1, 0);
            this.InfoPanel.Name = "InfoPanel";
            this.InfoPanel.Size = new Size(103, 299);
            this.InfoPanel.TabIndex = 2;
            this.InfoPanel.Paint += new PaintEventHandler(this.InfoPanel_Paint);
            // 
            // panel2
            // 
            this.panel2.BackColor = SystemColors.Window;
            this.panel2.Location = new Point(100, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(332, 290);
            this.panel2.TabIndex = 3;
            // 
            // backButton
            // 
            this.backButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.backButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.backButton.Location = new Point(359, 317);
            this.backButton.Name = "backButton";
            this.backButton.Size = new Size(75, 23);
            this.backButton.TabIndex = 3;
            this.backButton.Text = "<< Back>";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new EventHandler(this.backButton_Click);
            // 
            // nextButton
            // 
            this.nextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.nextButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.nextButton.Location = new Point(437, 317);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new Size(75, 23);
            this.nextButton.TabIndex = 4;
            this.nextButton.Text = "<Next >>";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new EventHandler(this.nextButton_Click);
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mainPanel.BackColor = Color.WhiteSmoke;
            this.mainPanel.Controls.Add(this.oldButton);
            this.mainPanel.Controls.Add(this.newRadioButton);
            this.mainPanel.Controls.Add(this.infoLabel);
            this.mainPanel.Controls.Add(this.helpImage);
            this.mainPanel.Controls.Add(this.oldStyleIMage);
            this.mainPanel.Controls.Add(this.newStyleImage);
            this.mainPanel.Controls.Add(this.infoText);
            this.mainPanel.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.mainPanel.Location = new Point(100, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(518, 299);
            this.mainPanel.TabIndex = 4;
            // 
            // oldButton
            // 
            this.oldButton.AutoSize = true;
            this.oldButton.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.oldButton.Location = new Point(249, 186);
            this.oldButton.Name = "oldButton";
            this.oldButton.Size = new Size(178, 18);
            this.oldButton.TabIndex = 7;
            this.oldButton.Text = "<'SimMan classic' -style>";
            this.oldButton.UseVisualStyleBackColor = true;
            this.oldButton.Visible = false;
            this.oldButton.CheckedChanged += new EventHandler(this.oldButton_CheckedChanged);
            // 
            // newRadioButton
            // 
            this.newRadioButton.AutoSize = true;
            this.newRadioButton.Checked = true;
            this.newRadioButton.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.newRadioButton.Location = new Point(89, 185);
            this.newRadioButton.Name = "newRadioButton";
            this.newRadioButton.Size = new Size(153, 18);
            this.newRadioButton.TabIndex = 6;
            this.newRadioButton.TabStop = true;
            this.newRadioButton.Text = "<'SimMan 3G'-style>";
            this.newRadioButton.UseVisualStyleBackColor = true;
            this.newRadioButton.Visible = false;
            this.newRadioButton.CheckedChanged += new EventHandler(this.newRadioButton_CheckedChanged);
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.infoLabel.ForeColor = Color.DodgerBlue;
            this.infoLabel.Location = new Point(110, 268);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new Size(82, 14);
            this.infoLabel.TabIndex = 5;
            this.infoLabel.Text = "<LearnMore>";
            this.infoLabel.Visible = false;
            this.infoLabel.MouseClick += new MouseEventHandler(this.infoLabel_MouseClick);
            this.infoLabel.MouseEnter += new EventHandler(this.infoLabel_MouseEnter);
            this.infoLabel.MouseLeave += new EventHandler(this.infoLabel_MouseLeave);
            // 
            // helpImage
            // 
            this.helpImage.Image = ((Image)(resources.GetObject("helpImage.Image")));
            this.helpImage.Location = new Point(88, 268);
            this.helpImage.Name = "helpImage";
            this.helpImage.Size = new Size(16, 16);
            this.helpImage.SizeMode = PictureBoxSizeMode.AutoSize;
            this.helpImage.TabIndex = 4;
            this.helpImage.TabStop = false;
            this.helpImage.Click += new EventHandler(this.helpImage_Click);
            this.helpImage.MouseClick += new MouseEventHandler(this.infoLabel_MouseClick);
            this.helpImage.MouseEnter += new EventHandler(this.infoLabel_MouseEnter);
            this.helpImage.MouseLeave += new EventHandler(this.infoLabel_MouseLeave);
            // 
            // oldStyleIMage
            // 
            this.oldStyleIMage.Image = ((Image)(resources.GetObject("oldStyleIMage.Image")));
            this.oldStyleIMage.Location = new Point(280, 71);
            this.oldStyleIMage.Name = "oldStyleIMage";
            this.oldStyleIMage.Size = new Size(88, 88);
            this.oldStyleIMage.SizeMode = PictureBoxSizeMode.AutoSize;
            this.oldStyleIMage.TabIndex = 3;
            this.oldStyleIMage.TabStop = false;
            this.oldStyleIMage.Visible = false;
            // 
            // newStyleImage
            // 
            this.newStyleImage.Image = ((Image)(resources.GetObject("newStyleImage.Image")));
            this.newStyleImage.Location = new Point(113, 71);
            this.newStyleImage.Name = "newStyleImage";
            this.newStyleImage.Size = new Size(88, 88);
            this.newStyleImage.SizeMode = PictureBoxSizeMode.AutoSize;
            this.newStyleImage.TabIndex = 2;
            this.newStyleImage.TabStop = false;
            this.newStyleImage.Visible = false;
            // 
            // infoText
            // 
            this.infoText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.infoText.BackColor = Color.WhiteSmoke;
            this.infoText.BorderStyle = BorderStyle.None;
            this.infoText.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.infoText.Location = new Point(45, 22);
            this.infoText.Multiline = true;
            this.infoText.Name = "infoText";
            this.infoText.ReadOnly = true;
            this.infoText.Size = new Size(442, 43);
            this.infoText.TabIndex = 0;
            this.infoText.Text = "<infoText>";
            // 
            // versionConverterDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(619, 357);
            this.ControlBox = false;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.InfoPanel);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "versionConverterDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "<versionConverterDialog>";
            this.InfoPanel.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((ISupportInitialize)(this.helpImage)).EndInit();
            ((ISupportInitialize)(this.oldStyleIMage)).EndInit();
            ((ISupportInitialize)(this.newStyleImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
