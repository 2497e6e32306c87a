/*
 * Edits a scenario action that sets, adds to or subtracts from the PatientTime value, with the
 * time entered as minutes and seconds. Its attribute string is a sign character ('=', '+' or '-')
 * followed by total seconds: UnPackAttributes loads that string into the radio buttons and
 * up-downs, and getAttributes rebuilds it from them. setAttributes saves a snapshot of the string
 * so onCancel can restore the controls. The same total in seconds also drives
 * writeToUnifiedFormat, the Tcl-style text from getAssociatedCode and the readable label from
 * getIdentification.
 */
namespace SimMan
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Zalrevel.ScenarioFileLib;
    using static Zalrevel.ScenarioFileLib.Enumerations;

    /// <summary>
    /// The minute and second up-downs hold the amount, and the checked radio button chooses between
    /// setting, adding or subtracting it.
    /// </summary>
    public class TimeoutAction : ScenarioElement
    {
        private Label secondLabel;

        private Label minuteLabel;

        private FormattedNumericUpDown secondUpDown;

        private FormattedNumericUpDown minuteUpDown;

        private RadioButton radioSetTimeOut;

        private RadioButton radioAddTimeOut;

        private RadioButton radioSubTimeOut;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// One delegate, shared by all three radio buttons, so a single handler reacts to any
        /// change of choice.
        /// </summary>
        private event EventHandler radioButtonsChangedEventHandler;

        public TimeoutAction()
        {
            //
            // Required designer support method
            // 
            this.InitializeComponent();
            // Must run after InitializeComponent, because the radio buttons it subscribes to are
            // created there.
            this.InitializeEventHandlers();
            this.AdjustLayout();
            // Runs last so the translated texts replace the ones InitializeComponent loaded from
            // resources.
            this.TranslateGUIstrings();
        } // constructor

        /**
         * Methods we need to overload
         */

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                } // if
            } // if
            
            base.Dispose(disposing);
        } // Dispose

        /**
         * Methods needed for this class
         */

        protected void InitializeEventHandlers()
        {
            this.radioButtonsChangedEventHandler = new EventHandler(
                this.OnRadioButtonsChanged);
            
            this.radioSetTimeOut.CheckedChanged += this.radioButtonsChangedEventHandler;
            this.radioAddTimeOut.CheckedChanged += this.radioButtonsChangedEventHandler;
            this.radioSubTimeOut.CheckedChanged += this.radioButtonsChangedEventHandler;            
        } // InitializeEventHandlers

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimeoutAction));
            this.radioSetTimeOut = new System.Windows.Forms.RadioButton();
            this.radioAddTimeOut = new System.Windows.Forms.RadioButton();
            this.radioSubTimeOut = new System.Windows.Forms.RadioButton();
            this.secondLabel = new System.Windows.Forms.Label();
            this.minuteLabel = new System.Windows.Forms.Label();
            this.secondUpDown = new FormattedNumericUpDown();
            this.minuteUpDown = new FormattedNumericUpDown();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.secondLabel);
            this.contentPanel.Controls.Add(this.minuteLabel);
            this.contentPanel.Controls.Add(this.secondUpDown);
            this.contentPanel.Controls.Add(this.minuteUpDown);
            this.contentPanel.Controls.Add(this.radioSubTimeOut);
            this.contentPanel.Controls.Add(this.radioAddTimeOut);
            this.contentPanel.Controls.Add(this.radioSetTimeOut);
            this.contentPanel.DockPadding.All = 8;
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = ((System.Drawing.Size)(resources.GetObject("contentPanel.Size")));
            // 
            // bottomPanel
            // 
            this.bottomPanel.DockPadding.Bottom = 8;
            this.bottomPanel.DockPadding.Left = 8;
            this.bottomPanel.DockPadding.Right = 8;
            this.bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("bottomPanel.Location")));
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("bottomPanel.Size")));
            // 
            // testButton
            // 
            this.testButton.Location = ((System.Drawing.Point)(resources.GetObject("testButton.Location")));
            this.testButton.Name = "testButton";
            // 
            // OKButton
            // 
            this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
            this.OKButton.Name = "OKButton";
            this.OKButton.Text = resources.GetString("OKButton.Text");
            // 
            // theCancelButton
            // 
            this.theCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("theCancelButton.Location")));
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Text = resources.GetString("theCancelButton.Text");
            // 
            // radioSetTimeOut
            // 
            this.radioSetTimeOut.AccessibleDescription = resources.GetString("radioSetTimeOut.AccessibleDescription");
            this.radioSetTimeOut.AccessibleName = resources.GetString("radioSetTimeOut.AccessibleName");
            this.radioSetTimeOut.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioSetTimeOut.Anchor")));
            this.radioSetTimeOut.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioSetTimeOut.Appearance")));
            this.radioSetTimeOut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioSetTimeOut.BackgroundImage")));
            this.radioSetTimeOut.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioSetTimeOut.CheckAlign")));
            this.radioSetTimeOut.Checked = true;
            this.radioSetTimeOut.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioSetTimeOut.Dock")));
            this.radioSetTimeOut.Enabled = ((bool)(resources.GetObject("radioSetTimeOut.Enabled")));
            this.radioSetTimeOut.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioSetTimeOut.FlatStyle")));
            this.radioSetTimeOut.Font = ((System.Drawing.Font)(resources.GetObject("radioSetTimeOut.Font")));
            this.radioSetTimeOut.Image = ((System.Drawing.Image)(resources.GetObject("radioSetTimeOut.Image")));
            this.radioSetTimeOut.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioSetTimeOut.ImageAlign")));
            this.radioSetTimeOut.ImageIndex = ((int)(resources.GetObject("radioSetTimeOut.ImageIndex")));
            this.radioSetTimeOut.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioSetTimeOut.ImeMode")));
            this.radioSetTimeOut.Location = ((System.Drawing.Point)(resources.GetObject("radioSetTimeOut.Location")));
            this.radioSetTimeOut.Name = "radioSetTimeOut";
            this.radioSetTimeOut.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioSetTimeOut.RightToLeft")));
            this.radioSetTimeOut.Size = ((System.Drawing.Size)(resources.GetObject("radioSetTimeOut.Size")));
            this.radioSetTimeOut.TabIndex = ((int)(resources.GetObject("radioSetTimeOut.TabIndex")));
            this.radioSetTimeOut.TabStop = true;
            this.radioSetTimeOut.Text = resources.GetString("radioSetTimeOut.Text");
            this.radioSetTimeOut.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioSetTimeOut.TextAlign")));
            this.radioSetTimeOut.Visible = ((bool)(resources.GetObject("radioSetTimeOut.Visible")));
            // 
            // radioAddTimeOut
            // 
            this.radioAddTimeOut.AccessibleDescription = resources.GetString("radioAddTimeOut.AccessibleDescription");
            this.radioAddTimeOut.AccessibleName = resources.GetString("radioAddTimeOut.AccessibleName");
            this.radioAddTimeOut.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioAddTimeOut.Anchor")));
            this.radioAddTimeOut.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioAddTimeOut.Appearance")));
            this.radioAddTimeOut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioAddTimeOut.BackgroundImage")));
            this.radioAddTimeOut.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAddTimeOut.CheckAlign")));
            this.radioAddTimeOut.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioAddTimeOut.Dock")));
            this.radioAddTimeOut.Enabled = ((bool)(resources.GetObject("radioAddTimeOut.Enabled")));
            this.radioAddTimeOut.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioAddTimeOut.FlatStyle")));
            this.radioAddTimeOut.Font = ((System.Drawing.Font)(resources.GetObject("radioAddTimeOut.Font")));
            this.radioAddTimeOut.Image = ((System.Drawing.Image)(resources.GetObject("radioAddTimeOut.Image")));
            this.radioAddTimeOut.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAddTimeOut.ImageAlign")));
            this.radioAddTimeOut.ImageIndex = ((int)(resources.GetObject("radioAddTimeOut.ImageIndex")));
            this.radioAddTimeOut.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioAddTimeOut.ImeMode")));
            this.radioAddTimeOut.Location = ((System.Drawing.Point)(resources.GetObject("radioAddTimeOut.Location")));
            this.radioAddTimeOut.Name = "radioAddTimeOut";
            this.radioAddTimeOut.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioAddTimeOut.RightToLeft")));
            this.radioAddTimeOut.Size = ((System.Drawing.Size)(resources.GetObject("radioAddTimeOut.Size")));
            this.radioAddTimeOut.TabIndex = ((int)(resources.GetObject("radioAddTimeOut.TabIndex")));
            this.radioAddTimeOut.Text = resources.GetString("radioAddTimeOut.Text");
            this.radioAddTimeOut.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioAddTimeOut.TextAlign")));
            this.radioAddTimeOut.Visible = ((bool)(resources.GetObject("radioAddTimeOut.Visible")));
            // 
            // radioSubTimeOut
            // 
            this.radioSubTimeOut.AccessibleDescription = resources.GetString("radioSubTimeOut.AccessibleDescription");
            this.radioSubTimeOut.AccessibleName = resources.GetString("radioSubTimeOut.AccessibleName");
            this.radioSubTimeOut.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioSubTimeOut.Anchor")));
            this.radioSubTimeOut.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioSubTimeOut.Appearance")));
            this.radioSubTimeOut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioSubTimeOut.BackgroundImage")));
            this.radioSubTimeOut.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioSubTimeOut.CheckAlign")));
            this.radioSubTimeOut.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioSubTimeOut.Dock")));
            this.radioSubTimeOut.Enabled = ((bool)(resources.GetObject("radioSubTimeOut.Enabled")));
            this.radioSubTimeOut.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioSubTimeOut.FlatStyle")));
            this.radioSubTimeOut.Font = ((System.Drawing.Font)(resources.GetObject("radioSubTimeOut.Font")));
            this.radioSubTimeOut.Image = ((System.Drawing.Image)(resources.GetObject("radioSubTimeOut.Image")));
            this.radioSubTimeOut.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioSubTimeOut.ImageAlign")));
            this.radioSubTimeOut.ImageIndex = ((int)(resources.GetObject("radioSubTimeOut.ImageIndex")));
            this.radioSubTimeOut.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioSubTimeOut.ImeMode")));
            this.radioSubTimeOut.Location = ((System.Drawing.Point)(resources.GetObject("radioSubTimeOut.Location")));
            this.radioSubTimeOut.Name = "radioSubTimeOut";
            this.radioSubTimeOut.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioSubTimeOut.RightToLeft")));
            this.radioSubTimeOut.Size = ((System.Drawing.Size)(resources.GetObject("radioSubTimeOut.Size")));
            this.radioSubTimeOut.TabIndex = ((int)(resources.GetObject("radioSubTimeOut.TabIndex")));
            this.radioSubTimeOut.Text = resources.GetString("radioSubTimeOut.Text");
            this.radioSubTimeOut.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioSubTimeOut.TextAlign")));
            this.radioSubTimeOut.Visible = ((bool)(resources.GetObject("radioSubTimeOut.Visible")));
            // 
            // secondLabel
            // 
            this.secondLabel.AccessibleDescription = resources.GetString("secondLabel.AccessibleDescription");
            this.secondLabel.AccessibleName = resources.GetString("secondLabel.AccessibleName");
            this.secondLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("secondLabel.Anchor")));
            this.secondLabel.AutoSize = ((bool)(resources.GetObject("secondLabel.AutoSize")));
            this.secondLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("secondLabel.Dock")));
            this.secondLabel.Enabled = ((bool)(resources.GetObject("secondLabel.Enabled")));
            this.secondLabel.Font = ((System.Drawing.Font)(resources.GetObject("secondLabel.Font")));
            this.secondLabel.Image = ((System.Drawing.Image)(resources.GetObject("secondLabel.Image")));
            this.secondLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("secondLabel.ImageAlign")));
            this.secondLabel.ImageIndex = ((int)(resources.GetObject("secondLabel.ImageIndex")));
            this.secondLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("secondLabel.ImeMode")));
            this.secondLabel.Location = ((System.Drawing.Point)(resources.GetObject("secondLabel.Location")));
            this.secondLabel.Name = "secondLabel";
            this.secondLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("secondLabel.RightToLeft")));
            this.secondLabel.Size = ((System.Drawing.Size)(resources.GetObject("secondLabel.Size")));
            this.secondLabel.TabIndex = ((int)(resources.GetObject("secondLabel.TabIndex")));
            this.secondLabel.Text = resources.GetString("secondLabel.Text");
            this.secondLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("secondLabel.TextAlign")));
            this.secondLabel.Visible = ((bool)(resources.GetObject("secondLabel.Visible")));
            // 
            // minuteLabel
            // 
            this.minuteLabel.AccessibleDescription = resources.GetString("minuteLabel.AccessibleDescription");
            this.minuteLabel.AccessibleName = resources.GetString("minuteLabel.AccessibleName");
            this.minuteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("minuteLabel.Anchor")));
            this.minuteLabel.AutoSize = ((bool)(resources.GetObject("minuteLabel.AutoSize")));
            this.minuteLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("minuteLabel.Dock")));
            this.minuteLabel.Enabled = ((bool)(resources.GetObject("minuteLabel.Enabled")));
            this.minuteLabel.Font = ((System.Drawing.Font)(resources.GetObject("minuteLabel.Font")));
            this.minuteLabel.Image = ((System.Drawing.Image)(resources.GetObject("minuteLabel.Image")));
            this.minuteLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("minuteLabel.ImageAlign")));
            this.minuteLabel.ImageIndex = ((int)(resources.GetObject("minuteLabel.ImageIndex")));
            this.minuteLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("minuteLabel.ImeMode")));
            this.minuteLabel.Location = ((System.Drawing.Point)(resources.GetObject("minuteLabel.Location")));
            this.minuteLabel.Name = "minuteLabel";
            this.minuteLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("minuteLabel.RightToLeft")));
            this.minuteLabel.Size = ((System.Drawing.Size)(resources.GetObject("minuteLabel.Size")));
            this.minuteLabel.TabIndex = ((int)(resources.GetObject("minuteLabel.TabIndex")));
            this.minuteLabel.Text = resources.GetString("minuteLabel.Text");
            this.minuteLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("minuteLabel.TextAlign")));
            this.minuteLabel.Visible = ((bool)(resources.GetObject("minuteLabel.Visible")));
            // 
            // secondUpDown
            // 
            this.secondUpDown.AccessibleDescription = resources.GetString("secondUpDown.AccessibleDescription");
            this.secondUpDown.AccessibleName = resources.GetString("secondUpDown.AccessibleName");
            this.secondUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("secondUpDown.Anchor")));
            this.secondUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("secondUpDown.Dock")));
            this.secondUpDown.Enabled = ((bool)(resources.GetObject("secondUpDown.Enabled")));
            this.secondUpDown.Font = ((System.Drawing.Font)(resources.GetObject("secondUpDown.Font")));
            this.secondUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("secondUpDown.ImeMode")));
            this.secondUpDown.Location = ((System.Drawing.Point)(resources.GetObject("secondUpDown.Location")));
            this.secondUpDown.Maximum = new decimal(new int[] {
                                                                  59,
                                                                  0,
                                                                  0,
                                                                  0});
            this.secondUpDown.Name = "secondUpDown";
            this.secondUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("secondUpDown.RightToLeft")));
            this.secondUpDown.Size = ((System.Drawing.Size)(resources.GetObject("secondUpDown.Size")));
            this.secondUpDown.TabIndex = ((int)(resources.GetObject("secondUpDown.TabIndex")));
            this.secondUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("secondUpDown.TextAlign")));
            this.secondUpDown.ThousandsSeparator = ((bool)(resources.GetObject("secondUpDown.ThousandsSeparator")));
            this.secondUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("secondUpDown.UpDownAlign")));
            this.secondUpDown.Visible = ((bool)(resources.GetObject("secondUpDown.Visible")));
            // 
            // minuteUpDown
            // 
            this.minuteUpDown.AccessibleDescription = resources.GetString("minuteUpDown.AccessibleDescription");
            this.minuteUpDown.AccessibleName = resources.GetString("minuteUpDown.AccessibleName");
            this.minuteUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("minuteUpDown.Anchor")));
            this.minuteUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("minuteUpDown.Dock")));
            this.minuteUpDown.Enabled = ((bool)(resources.GetObject("minuteUpDown.Enabled")));
            this.minuteUpDown.Font = ((System.Drawing.Font)(resources.GetObject("minuteUpDown.Font")));
            this.minuteUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("minuteUpDown.ImeMode")));
            this.minuteUpDown.Location = ((System.Drawing.Point)(resources.GetObject("minuteUpDown.Location")));
            this.minuteUpDown.Maximum = new decimal(new int[] {
                                                                  99,
                                                                  0,
                                                                  0,
                                                                  0});
            this.minuteUpDown.Name = "minuteUpDown";
            this.minuteUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("minuteUpDown.RightToLeft")));
            this.minuteUpDown.Size = ((System.Drawing.Size)(resources.GetObject("minuteUpDown.Size")));
            this.minuteUpDown.TabIndex = ((int)(resources.GetObject("minuteUpDown.TabIndex")));
            this.minuteUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("minuteUpDown.TextAlign")));
            this.minuteUpDown.ThousandsSeparator = ((bool)(resources.GetObject("minuteUpDown.ThousandsSeparator")));
            this.minuteUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("minuteUpDown.UpDownAlign")));
            this.minuteUpDown.Visible = ((bool)(resources.GetObject("minuteUpDown.Visible")));
            // 
            // TimeoutAction
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "TimeoutAction";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
            this.ResumeLayout(false);
        } // InitializeComponent
        #endregion

        /// <summary>
        /// Moves the time controls to the row of the checked radio button
        /// </summary>
        /// <param name="sender">the radiobutton whose state is changed</param>
        /// <param name="e"></param>
        protected void OnRadioButtonsChanged(object sender, EventArgs e)
        {
            // The cast relies on this handler being attached only to the three radio buttons in
            // InitializeEventHandlers.
            RadioButton chosenRadioButton = (RadioButton) sender;
            
            // CheckedChanged fires both for the button being unchecked and for the one being
            // checked, so only the checked button moves the controls.
            if (chosenRadioButton.Checked)
            {
                // position the time controls relative to radiobutton location
                minuteLabel.Location = new Point(minuteLabel.Location.X, 
                    chosenRadioButton.Location.Y - 4);
                // Only Y changes, to 4 pixels above the chosen button's top, so the time controls
                // line up with its row; for a button at Y=40 they move to Y=36.
                minuteUpDown.Location = new Point(minuteUpDown.Location.X, 
                    chosenRadioButton.Location.Y - 4);
                
                secondLabel.Location = new Point(secondLabel.Location.X, 
                    chosenRadioButton.Location.Y - 4);
                secondUpDown.Location = new Point(secondUpDown.Location.X, 
                    chosenRadioButton.Location.Y - 4);
            } // if
        } // OnRadioButtonsChanged

        public override bool isEventType()
        {
            return false;
        } // isEventType

        public override void UnPackAttributes(string attributes)
        {
            // prepare:
            radioSetTimeOut.Checked = true;
            radioAddTimeOut.Checked = false;
            radioSubTimeOut.Checked = false;

            // Defaults of 1 minute 0 seconds stay in place when the string is empty or holds only
            // a sign.
            minuteUpDown.Value = decimal.One;
            secondUpDown.Value = decimal.Zero;
            
            if (attributes.Length >= 1)
            {
                // Any first character other than the three signs leaves the set option checked,
                // but the rest is still read as a time.
                if (attributes.Substring(0, 1).Equals("="))
                {
                    this.radioSetTimeOut.Checked = true;
                } // if
                else if (attributes.Substring(0, 1).Equals("+"))
                {
                    this.radioAddTimeOut.Checked = true;
                } // if
                else if (attributes.Substring(0, 1).Equals("-"))
                {
                    this.radioSubTimeOut.Checked = true;
                } // if
                
                if (attributes.Length > 1) // a time has been given:
                {
                    // The rest must be a whole number of seconds, or Int32.Parse throws; for
                    // example "+125" gives 5 seconds and 2 minutes.
                    int totalTime = Int32.Parse(attributes.Substring(1));

                    secondUpDown.Value = (decimal)(totalTime % 60);
                    minuteUpDown.Value = (decimal)(totalTime / 60);
                } // if
            } // if
        } // UnPackAttributes

        public override void setAttributes()
        {
            // Saves the current state so onCancel can undo edits made after this point.
            this.theCancelAttributes = this.getAttributes();
        } // setAttributes

        public override string getAttributes()
        {
            string sign = "";
            // Minutes and seconds are combined into seconds, so 2 min 5 s with subtract checked
            // yields "-125", which UnPackAttributes reads back to the same controls.
            int totalTime = (int) (minuteUpDown.Value * new decimal(60) + secondUpDown.Value);

            string timeValue = totalTime.ToString();
            
            if (this.radioSubTimeOut.Checked)
            {
                sign = "-";
            } // if
            else if (this.radioAddTimeOut.Checked)
            {
                sign = "+";
            } // else
            else
            {
                sign = "=";
            } // else
            
            return sign + timeValue;
        } // getAttributes

        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            // The persistent PatientTime variable is registered before the timer response that
            // refers to it by Id.
            Unified.addUserDefinedVariable(Unified.PATIENT_TIME, VariableTypeEnum.PERSISTENT, null);
            TimerVariableResponseType timer = Unified.getTimerVariableResponse(responseGroup);
            timer.Id = Unified.PATIENT_TIME;

            int totalTime = (int)(minuteUpDown.Value * new decimal(60) + secondUpDown.Value);

            if (this.radioSubTimeOut.Checked)
            {

                // Subtraction is written as an add of a negative number of seconds; 125 seconds
                // becomes -125.
                timer.SetType = SetTypeEnum.SET_ADD;
                timer.NewSecondsValue = (double)-totalTime;
            } // if
            else if (this.radioAddTimeOut.Checked)
            {
                timer.SetType = SetTypeEnum.SET_ADD;
                timer.NewSecondsValue = (double)totalTime;
            } // else
            else
            {
                // SetType is not assigned here, so it keeps whatever value
                // getTimerVariableResponse returned.
                timer.NewSecondsValue = (double)totalTime;
            } // else
        } // writeToUnifiedFormat

        public override string getAssociatedCode()
        {
            string resString = "";
            int totalTime = (int)(minuteUpDown.Value * new decimal(60) + secondUpDown.Value);

            string timeValue = totalTime.ToString();
            
            if (this.radioSubTimeOut.Checked)
            {
                // The generated script never lets PatientTime go below zero: with PatientTime 30
                // and 125 to subtract, it sets 0; otherwise it subtracts.
                resString = resString + "if { $PatientTime < " + timeValue + " } { ";
                resString += "set PatientTime 0 } else { set PatientTime [ expr $PatientTime - ";
                resString = resString + timeValue + " ] } ";
            } // if
            else if (this.radioAddTimeOut.Checked)
            {
                // Adding has no upper limit in the generated script.
                resString = "set PatientTime [ expr $PatientTime + " + timeValue + " ] ";
            } // else
            else
            {
                resString = "set PatientTime " + timeValue;
            } // else

            return resString;
        } // getAssociatedCode

        public override string getIdentification()
        {
            int totalTime = (int)(this.secondUpDown.Value + this.minuteUpDown.Value * new decimal(60));
            string resString;
            string timeValue = totalTime.ToString();
            
            if (this.radioSubTimeOut.Checked)
            {
                resString = Params.resTranslate("subTimeoutText");
            } // if
            else if (this.radioAddTimeOut.Checked)
            {
                resString = Params.resTranslate("addTimeoutText");
            } // else
            else
            {
                resString = Params.resTranslate("setTimeoutText");
            } // else

            // Minutes and seconds are padded to two digits, so 5 minutes 7 seconds shows as "05"
            // and "07" around the translated unit words.
            if (this.minuteUpDown.Value < new decimal(10))
            {
                resString += "0";
            } // if
            resString += this.minuteUpDown.Value.ToString();
            resString += " " + Params.resTranslate("minuteText") + " ";

            if (this.secondUpDown.Value < new decimal(10))
            {
                resString += "0";
            } // if
            resString += this.secondUpDown.Value.ToString() + " " 
                + Params.resTranslate("shortForTimeUnitText");

            return resString;
        } // getIdentification

        public override void onExit()
        {
            int totalTime = (int)(minuteUpDown.Value * new decimal(60) + secondUpDown.Value);
            // The up-downs' maxima of 99 and 59 keep the total at 5999 or less; only a larger
            // total shows the translated error through InvalidExit, otherwise the base exit runs.
            if (totalTime > 6000) // present time is 99 mins and 59 secs
            {
                InvalidExit(Params.resTranslate("valueOutOfRangeText"),
                    Params.resTranslate("titleTimeEventText"));
            }
            else
            {
                base.onExit();
            }
        } // onExit

        protected override void onCancel()
        {
            // Reloads the string saved by setAttributes, so the controls return to their state at
            // that point.
            this.UnPackAttributes(this.theCancelAttributes);
        } // onCancel
        
        private void TranslateGUIstrings()
        {
            // Keys are looked up through Params.resTranslate.
            this.radioSetTimeOut.Text = Params.resTranslate("radioSetTimeoutText");
            this.radioAddTimeOut.Text = Params.resTranslate("radioAddTimeoutText");
            this.radioSubTimeOut.Text = Params.resTranslate("radioSubTimeouttext");
            this.secondLabel.Text = Params.resTranslate("secText");
            this.minuteLabel.Text = Params.resTranslate("minuteText");
            this.Text = Params.resTranslate("timeoutActionToolText");
            this.OKButton.Text = Params.resTranslate("labelOkText");
            this.theCancelButton.Text = Params.resTranslate("labelCancelText");
        } // TranslateGUIstrings


    } // TimeoutAction
} // SimMan
