namespace SimMan
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A simple dialog that allows the user to select a frame to transition to.
    /// </summary>
    public class StateTransition : Form
    {
        #region Fields

        private Container components = null;
        private FrameIconComponent frameName;
        private BigPanel theBigPanel;

        #endregion

        #region Construction and disposal

        /// <summary>
        /// Initializes a new instance of the <see cref="StateTransition"/> class.
        /// </summary>
        /// <param name="fi">
        /// Frame that transition should be added to.
        /// </param>
        /// <param name="bp">the big panel you're editing
        /// </param>
        public StateTransition(FrameIconComponent fi, BigPanel bp)
        {
            this.frameName = fi;
            this.theBigPanel = bp;

            // Must run before TranslateGUIstrings and the combo fill, which use the controls it
            // creates.
            this.InitializeComponent();

            this.TranslateGUIstrings();

            this.StartPosition = FormStartPosition.CenterParent;

            // Every control on the panel is cast to FrameIconComponent, so any other control type
            // there throws. Items are the display titles in panel order; getFrameFromTitle maps a
            // title back to its frame.
            foreach (FrameIconComponent fic in this.theBigPanel.Controls)
            {
                var displayTitle = fic.GetDisplayTitle();
                this.selectFrameBox.Items.Add(displayTitle);
            }

            // An empty panel makes index 0 out of range. The error is logged and the dialog opens
            // with nothing selected.
            try
            {
                this.selectFrameBox.SelectedIndex = 0;
            }
            catch (ArgumentOutOfRangeException e)
            {
                e.ToString();
                Params.dbPriOut("Attempted to select an index that doesn't exist in StateTransition class", 3);
            }
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.selectFrameBox = new ComboBox();
            this.OKButton = new Button();
            this.cancelButton = new Button();
            SuspendLayout();

            this.selectFrameBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.selectFrameBox.Location = new Point(16, 16);
            this.selectFrameBox.MaxDropDownItems = 12;
            this.selectFrameBox.Name = "selectFrameBox";
            this.selectFrameBox.Size = new Size(184, 21);
            this.selectFrameBox.TabIndex = 0;

            this.OKButton.BackColor = SystemColors.Control;
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(256, 16);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(88, 24);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "<OK>";
            this.OKButton.Click += this.OnOKClick;

            this.cancelButton.BackColor = SystemColors.Control;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(256, 56);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(88, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "<Cancel>";

            this.cancelButton.Click += this.OnCancelClick;

            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = Color.FromArgb(192, 192, 220);
            this.ClientSize = new Size(352, 94);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.selectFrameBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "StateTransition";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "<Connect to Frame>";
            ResumeLayout(false);
        }

        /// <summary>
        /// Translate the GUI strings to the current language
        /// </summary>
        private void TranslateGUIstrings()
        {
            this.Text = Params.resTranslate("titleStateTransitionText");
            this.OKButton.Text = Params.resTranslate("labelOkText");
            this.cancelButton.Text = Params.resTranslate("labelCancelText");
        }

        /// <summary>
        /// get a Frame from its title text
        /// </summary>
        /// <returns>the frame (or null if not found)</returns>
        /// <param name="s">the TitleText of the Frame</param>
        public FrameIconComponent getFrameFromTitle(String s)
        {
            // Exact, case-sensitive title match; the first frame wins if titles repeat. An empty
            // panel returns null without reading s.
            var l = this.theBigPanel.Controls.Count;
            for (var i = 0; i < l; i++)
            {
                var ficTmp = (FrameIconComponent)this.theBigPanel.Controls[i];

                if (s.Equals(ficTmp.GetDisplayTitle()))
                    return ficTmp;
            }

            return null;
        }

        /// <summary>
        /// Sets the 'OK' return value to the dialog.
        /// </summary>
        private void OnOKClick(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it with that result.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Sets the 'Cancel' return value to the dialog.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Public so the caller can read the chosen title.
        /// </summary>
        public ComboBox selectFrameBox;
        private Button OKButton;
        private Button cancelButton;
    }
}
