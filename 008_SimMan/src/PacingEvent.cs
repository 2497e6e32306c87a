/*
 * A scenario editor dialog for a pacing event, where the user picks one of four pacing conditions
 * (started, stopped, capture, accumulated seconds) and that choice travels as a short attribute
 * string. UnPackAttributes loads the string into the radio buttons and seconds box, getAttributes
 * writes it back, and setAttributes keeps a copy that onCancel re-applies. The checked button also
 * decides what writeToUnifiedFormat, getAssociatedCode and getIdentification return, tested in the
 * order stopped, accumulated, capture, with started as the fallback. The seconds box and its label
 * are enabled only while the accumulated button is checked.
 */
using System;
using System.Windows.Forms;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimMan
{
	/// <summary>
	/// Summary description for PacingEvent.
	/// </summary>
	public class PacingEvent : ScenarioElement
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label timeUnitLabel;
		private NumericUpDown numericUpDown1;
		private RadioButton PacingStartedButton;
		private RadioButton PacingStoppedButton;
		private RadioButton PacingAccumulatedButton;
		private RadioButton PacingCaptureButton;
		/// <summary>
		/// Picks the default button in the constructor and again when UnPackAttributes gets an
		/// empty or unrecognized string.
		/// </summary>
		private initialState myInitialState;

		public enum initialState
		{
			pacing,
			pacing_Capture
		}
		public PacingEvent() : this(initialState.pacing)
		{
		}

		public PacingEvent(initialState state)
		{
			this.myInitialState = state;

			InitializeComponent();
			InitializeEventHandlers();

			this.Text = Params.resTranslate("titlePacingEvent");
			this.timeUnitLabel.Text		 = Params.resTranslate("labelPacingTimeUnitText");
			this.PacingStartedButton.Text = Params.resTranslate("radioPacingStartedText");
			this.PacingStoppedButton.Text = Params.resTranslate("radioPacingStoppedText");
			this.PacingCaptureButton.Text = Params.resTranslate("radioPacingCaptureText");
			this.PacingAccumulatedButton.Text = Params.resTranslate("radioPacingAccumulatedText");
			// Both this line and the earlier one set timeUnitLabel; this later assignment is the
			// text that shows.
			this.timeUnitLabel.Text       = Params.resTranslate("secText");		
			this.OKButton.Text            = Params.resTranslate("labelOkText");
			this.theCancelButton.Text     = Params.resTranslate("labelCancelText");

			AdjustLayout();
			// Runs the enable rule once with no sender, so the box and label start out matching
			// the designer's checked button (started), which leaves them disabled.
			this.OnCheckChanged(null, null);

			switch (myInitialState)
			{
				case initialState.pacing:							PacingStartedButton.Checked = true; break;
				case initialState.pacing_Capture:					PacingCaptureButton.Checked = true; break;
			}
		}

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

		private void InitializeEventHandlers()
		{
			// One shared handler for all four buttons, because moving the check fires
			// CheckedChanged on both the button losing it and the one gaining it.
			System.EventHandler CheckChanged = new System.EventHandler(this.OnCheckChanged);
			this.PacingStartedButton.CheckedChanged += CheckChanged;
			this.PacingStoppedButton.CheckedChanged += CheckChanged;
			this.PacingCaptureButton.CheckedChanged += CheckChanged;
			this.PacingAccumulatedButton.CheckedChanged += CheckChanged;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PacingEvent));
            this.PacingStartedButton = new System.Windows.Forms.RadioButton();
            this.PacingStoppedButton = new System.Windows.Forms.RadioButton();
            this.PacingAccumulatedButton = new System.Windows.Forms.RadioButton();
            this.PacingCaptureButton = new System.Windows.Forms.RadioButton();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.timeUnitLabel = new System.Windows.Forms.Label();
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.timeUnitLabel);
            this.contentPanel.Controls.Add(this.numericUpDown1);
            this.contentPanel.Controls.Add(this.PacingAccumulatedButton);
            this.contentPanel.Controls.Add(this.PacingCaptureButton);
            this.contentPanel.Controls.Add(this.PacingStoppedButton);
            this.contentPanel.Controls.Add(this.PacingStartedButton);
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
            // PacingStartedButton
            // 
            this.PacingStartedButton.AccessibleDescription = resources.GetString("PacingStartedButton.AccessibleDescription");
            this.PacingStartedButton.AccessibleName = resources.GetString("PacingStartedButton.AccessibleName");
            this.PacingStartedButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PacingStartedButton.Anchor")));
            this.PacingStartedButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("PacingStartedButton.Appearance")));
            this.PacingStartedButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PacingStartedButton.BackgroundImage")));
            this.PacingStartedButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingStartedButton.CheckAlign")));
            this.PacingStartedButton.Checked = true;
            this.PacingStartedButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PacingStartedButton.Dock")));
            this.PacingStartedButton.Enabled = ((bool)(resources.GetObject("PacingStartedButton.Enabled")));
            this.PacingStartedButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PacingStartedButton.FlatStyle")));
            this.PacingStartedButton.Font = ((System.Drawing.Font)(resources.GetObject("PacingStartedButton.Font")));
            this.PacingStartedButton.Image = ((System.Drawing.Image)(resources.GetObject("PacingStartedButton.Image")));
            this.PacingStartedButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingStartedButton.ImageAlign")));
            this.PacingStartedButton.ImageIndex = ((int)(resources.GetObject("PacingStartedButton.ImageIndex")));
            this.PacingStartedButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PacingStartedButton.ImeMode")));
            this.PacingStartedButton.Location = ((System.Drawing.Point)(resources.GetObject("PacingStartedButton.Location")));
            this.PacingStartedButton.Name = "PacingStartedButton";
            this.PacingStartedButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PacingStartedButton.RightToLeft")));
            this.PacingStartedButton.Size = ((System.Drawing.Size)(resources.GetObject("PacingStartedButton.Size")));
            this.PacingStartedButton.TabIndex = ((int)(resources.GetObject("PacingStartedButton.TabIndex")));
            this.PacingStartedButton.TabStop = true;
            this.PacingStartedButton.Text = resources.GetString("PacingStartedButton.Text");
            this.PacingStartedButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingStartedButton.TextAlign")));
            this.PacingStartedButton.Visible = ((bool)(resources.GetObject("PacingStartedButton.Visible")));
            // 
            // PacingStoppedButton
            // 
            this.PacingStoppedButton.AccessibleDescription = resources.GetString("PacingStoppedButton.AccessibleDescription");
            this.PacingStoppedButton.AccessibleName = resources.GetString("PacingStoppedButton.AccessibleName");
            this.PacingStoppedButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PacingStoppedButton.Anchor")));
            this.PacingStoppedButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("PacingStoppedButton.Appearance")));
            this.PacingStoppedButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PacingStoppedButton.BackgroundImage")));
            this.PacingStoppedButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingStoppedButton.CheckAlign")));
            this.PacingStoppedButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PacingStoppedButton.Dock")));
            this.PacingStoppedButton.Enabled = ((bool)(resources.GetObject("PacingStoppedButton.Enabled")));
            this.PacingStoppedButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PacingStoppedButton.FlatStyle")));
            this.PacingStoppedButton.Font = ((System.Drawing.Font)(resources.GetObject("PacingStoppedButton.Font")));
            this.PacingStoppedButton.Image = ((System.Drawing.Image)(resources.GetObject("PacingStoppedButton.Image")));
            this.PacingStoppedButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingStoppedButton.ImageAlign")));
            this.PacingStoppedButton.ImageIndex = ((int)(resources.GetObject("PacingStoppedButton.ImageIndex")));
            this.PacingStoppedButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PacingStoppedButton.ImeMode")));
            this.PacingStoppedButton.Location = ((System.Drawing.Point)(resources.GetObject("PacingStoppedButton.Location")));
            this.PacingStoppedButton.Name = "PacingStoppedButton";
            this.PacingStoppedButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PacingStoppedButton.RightToLeft")));
            this.PacingStoppedButton.Size = ((System.Drawing.Size)(resources.GetObject("PacingStoppedButton.Size")));
            this.PacingStoppedButton.TabIndex = ((int)(resources.GetObject("PacingStoppedButton.TabIndex")));
            this.PacingStoppedButton.Text = resources.GetString("PacingStoppedButton.Text");
            this.PacingStoppedButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingStoppedButton.TextAlign")));
            this.PacingStoppedButton.Visible = ((bool)(resources.GetObject("PacingStoppedButton.Visible")));
            // 
            // PacingAccumulatedButton
            // 
            this.PacingAccumulatedButton.AccessibleDescription = resources.GetString("PacingAccumulatedButton.AccessibleDescription");
            this.PacingAccumulatedButton.AccessibleName = resources.GetString("PacingAccumulatedButton.AccessibleName");
            this.PacingAccumulatedButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PacingAccumulatedButton.Anchor")));
            this.PacingAccumulatedButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("PacingAccumulatedButton.Appearance")));
            this.PacingAccumulatedButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PacingAccumulatedButton.BackgroundImage")));
            this.PacingAccumulatedButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingAccumulatedButton.CheckAlign")));
            this.PacingAccumulatedButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PacingAccumulatedButton.Dock")));
            this.PacingAccumulatedButton.Enabled = ((bool)(resources.GetObject("PacingAccumulatedButton.Enabled")));
            this.PacingAccumulatedButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PacingAccumulatedButton.FlatStyle")));
            this.PacingAccumulatedButton.Font = ((System.Drawing.Font)(resources.GetObject("PacingAccumulatedButton.Font")));
            this.PacingAccumulatedButton.Image = ((System.Drawing.Image)(resources.GetObject("PacingAccumulatedButton.Image")));
            this.PacingAccumulatedButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingAccumulatedButton.ImageAlign")));
            this.PacingAccumulatedButton.ImageIndex = ((int)(resources.GetObject("PacingAccumulatedButton.ImageIndex")));
            this.PacingAccumulatedButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PacingAccumulatedButton.ImeMode")));
            this.PacingAccumulatedButton.Location = ((System.Drawing.Point)(resources.GetObject("PacingAccumulatedButton.Location")));
            this.PacingAccumulatedButton.Name = "PacingAccumulatedButton";
            this.PacingAccumulatedButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PacingAccumulatedButton.RightToLeft")));
            this.PacingAccumulatedButton.Size = ((System.Drawing.Size)(resources.GetObject("PacingAccumulatedButton.Size")));
            this.PacingAccumulatedButton.TabIndex = ((int)(resources.GetObject("PacingAccumulatedButton.TabIndex")));
            this.PacingAccumulatedButton.Text = resources.GetString("PacingAccumulatedButton.Text");
            this.PacingAccumulatedButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingAccumulatedButton.TextAlign")));
            this.PacingAccumulatedButton.Visible = ((bool)(resources.GetObject("PacingAccumulatedButton.Visible")));
            // 
            // PacingCaptureButton
            // 
            this.PacingCaptureButton.AccessibleDescription = resources.GetString("PacingCaptureButton.AccessibleDescription");
            this.PacingCaptureButton.AccessibleName = resources.GetString("PacingCaptureButton.AccessibleName");
            this.PacingCaptureButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("PacingCaptureButton.Anchor")));
            this.PacingCaptureButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("PacingCaptureButton.Appearance")));
            this.PacingCaptureButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PacingCaptureButton.BackgroundImage")));
            this.PacingCaptureButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingCaptureButton.CheckAlign")));
            this.PacingCaptureButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("PacingCaptureButton.Dock")));
            this.PacingCaptureButton.Enabled = ((bool)(resources.GetObject("PacingCaptureButton.Enabled")));
            this.PacingCaptureButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("PacingCaptureButton.FlatStyle")));
            this.PacingCaptureButton.Font = ((System.Drawing.Font)(resources.GetObject("PacingCaptureButton.Font")));
            this.PacingCaptureButton.Image = ((System.Drawing.Image)(resources.GetObject("PacingCaptureButton.Image")));
            this.PacingCaptureButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingCaptureButton.ImageAlign")));
            this.PacingCaptureButton.ImageIndex = ((int)(resources.GetObject("PacingCaptureButton.ImageIndex")));
            this.PacingCaptureButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("PacingCaptureButton.ImeMode")));
            this.PacingCaptureButton.Location = ((System.Drawing.Point)(resources.GetObject("PacingCaptureButton.Location")));
            this.PacingCaptureButton.Name = "PacingCaptureButton";
            this.PacingCaptureButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("PacingCaptureButton.RightToLeft")));
            this.PacingCaptureButton.Size = ((System.Drawing.Size)(resources.GetObject("PacingCaptureButton.Size")));
            this.PacingCaptureButton.TabIndex = ((int)(resources.GetObject("PacingCaptureButton.TabIndex")));
            this.PacingCaptureButton.Text = resources.GetString("PacingCaptureButton.Text");
            this.PacingCaptureButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("PacingCaptureButton.TextAlign")));
            this.PacingCaptureButton.Visible = ((bool)(resources.GetObject("PacingCaptureButton.Visible")));
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.AccessibleDescription = resources.GetString("numericUpDown1.AccessibleDescription");
            this.numericUpDown1.AccessibleName = resources.GetString("numericUpDown1.AccessibleName");
            this.numericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDown1.Anchor")));
            this.numericUpDown1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDown1.Dock")));
            this.numericUpDown1.Enabled = ((bool)(resources.GetObject("numericUpDown1.Enabled")));
            this.numericUpDown1.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDown1.Font")));
            this.numericUpDown1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDown1.ImeMode")));
            this.numericUpDown1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown1.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDown1.Location")));
            this.numericUpDown1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDown1.RightToLeft")));
            this.numericUpDown1.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDown1.Size")));
            this.numericUpDown1.TabIndex = ((int)(resources.GetObject("numericUpDown1.TabIndex")));
            this.numericUpDown1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDown1.TextAlign")));
            this.numericUpDown1.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDown1.ThousandsSeparator")));
            this.numericUpDown1.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDown1.UpDownAlign")));
            this.numericUpDown1.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDown1.Visible = ((bool)(resources.GetObject("numericUpDown1.Visible")));
            // 
            // timeUnitLabel
            // 
            this.timeUnitLabel.AccessibleDescription = resources.GetString("timeUnitLabel.AccessibleDescription");
            this.timeUnitLabel.AccessibleName = resources.GetString("timeUnitLabel.AccessibleName");
            this.timeUnitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timeUnitLabel.Anchor")));
            this.timeUnitLabel.AutoSize = ((bool)(resources.GetObject("timeUnitLabel.AutoSize")));
            this.timeUnitLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timeUnitLabel.Dock")));
            this.timeUnitLabel.Enabled = ((bool)(resources.GetObject("timeUnitLabel.Enabled")));
            this.timeUnitLabel.Font = ((System.Drawing.Font)(resources.GetObject("timeUnitLabel.Font")));
            this.timeUnitLabel.Image = ((System.Drawing.Image)(resources.GetObject("timeUnitLabel.Image")));
            this.timeUnitLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("timeUnitLabel.ImageAlign")));
            this.timeUnitLabel.ImageIndex = ((int)(resources.GetObject("timeUnitLabel.ImageIndex")));
            this.timeUnitLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timeUnitLabel.ImeMode")));
            this.timeUnitLabel.Location = ((System.Drawing.Point)(resources.GetObject("timeUnitLabel.Location")));
            this.timeUnitLabel.Name = "timeUnitLabel";
            this.timeUnitLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timeUnitLabel.RightToLeft")));
            this.timeUnitLabel.Size = ((System.Drawing.Size)(resources.GetObject("timeUnitLabel.Size")));
            this.timeUnitLabel.TabIndex = ((int)(resources.GetObject("timeUnitLabel.TabIndex")));
            this.timeUnitLabel.Text = resources.GetString("timeUnitLabel.Text");
            this.timeUnitLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("timeUnitLabel.TextAlign")));
            this.timeUnitLabel.Visible = ((bool)(resources.GetObject("timeUnitLabel.Visible")));
            // 
            // PacingEvent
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
            this.Name = "PacingEvent";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.contentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		protected void OnCheckChanged(object sender, EventArgs e)
		{
			if (PacingAccumulatedButton.Checked)
			{
				numericUpDown1.Enabled = true;
				timeUnitLabel.Enabled = true;
			}
			else
			{
				numericUpDown1.Enabled = false;
				timeUnitLabel.Enabled = false;
			}
		}
		public override bool isEventType() {return true;}

		/// <param name="attributes">
		/// B  StartBeep
		/// S  StopBeep
		/// A  Accumulate [Value seconds]
		/// C  Capture
		/// </param>
		public override void UnPackAttributes(string attributes)
		{
			// Clearing every button first leaves exactly one checked after the branches below.
			PacingStartedButton.Checked = false;
			PacingStoppedButton.Checked = false;
			PacingCaptureButton.Checked = false;
			PacingAccumulatedButton.Checked = false;
			numericUpDown1.Enabled = false;

			if (attributes == null)
				attributes = "";

			// Reset to 60 so a non-accumulate string does not keep an older value, and a bare "A"
			// ends with 60.
			numericUpDown1.Value = 60;

			if ((attributes.Length >= 1) && (attributes.Substring(0,1).Equals("A")))
			{
				PacingAccumulatedButton.Checked = true;
				numericUpDown1.Enabled = true;
				// For "A120" the box becomes 120; non-digit text makes Int32.Parse throw, and a
				// number outside the box's 0 to 1000 range makes the Value setter throw.
				if (attributes.Length > 1)
					numericUpDown1.Value = Int32.Parse(attributes.Substring(1));
			}
			else
				if ((attributes.Length >= 1) && (attributes.Substring(0,1).Equals("S")))
			{
				PacingStoppedButton.Checked = true;
			}
			else
				if ((attributes.Length >= 1) && (attributes.Substring(0,1).Equals("C")))
			{
				PacingCaptureButton.Checked = true;
			}
			else
				if ((attributes.Length >= 1) && (attributes.Substring(0,1).Equals("B")))
			{
				PacingStartedButton.Checked = true;
			}
			else
			{
				// An empty or unknown first letter falls back to the initial state, so "" with
				// pacing_Capture checks the capture button.
				switch (myInitialState)
				{
					case initialState.pacing:						PacingStartedButton.Checked = true; break;
					case initialState.pacing_Capture:				PacingCaptureButton.Checked = true; break;
				}
			}
			timeUnitLabel.Enabled = numericUpDown1.Enabled;
		}

		public override void setAttributes()
		{
			// Snapshot of the current choice that onCancel restores.
			theCancelAttributes = getAttributes();
		}

		public override string getAttributes()
		{
			string Attributes;

			// With accumulate checked and 75 in the box this returns "A75"; the cast to int drops
			// any fraction.
			if (PacingStoppedButton.Checked)
				Attributes = "S";
			else
				if (PacingAccumulatedButton.Checked)
				Attributes = "A" + ((int)numericUpDown1.Value).ToString();
			else
				if (PacingCaptureButton.Checked)
				Attributes = "C";
			else
				Attributes = "B";        

			return Attributes;
		}

		public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
		{
			IConditionType condition;
			
			if (PacingStoppedButton.Checked)
			{
				// Stopped and capture both look up the "PacingCapture" tag and differ only in the
				// third argument.
				condition
				= Unified.getConditionFromTag(conditions, "PacingCapture", true, null, UInt32.MaxValue);
			}
			else
			if (PacingAccumulatedButton.Checked)
			{	
				// If a user defined variable of the following name does not exist,
				// it will be created.
				Unified.addUserDefinedVariable(Unified.PACING_TIMER, VariableTypeEnum.AnalogValue, "0");

				// Accumulated builds a timeout test on the shared pacing timer, wraps it in an
				// AnyConditionType appended to the collection, and returns the inner timeout.
				AnyConditionType anyCondition = null;
				TimeoutConditionType tc = new TimeoutConditionType();
				anyCondition = new AnyConditionType();
				anyCondition.TimeoutCondition = tc;
				tc.TimerId = Unified.PACING_TIMER;
				tc.TestOperator = TimeoutOperatorEnum.GREATER_EQUAL;
				tc.TypeOfTimeout = TimeoutEnum.NotInLoop;
				// The box never goes below its default minimum of 0, so the cast to uint gets no
				// negative value.
				tc.Seconds = (uint)numericUpDown1.Value;
				condition = tc;
				conditions.ConditionCol.Add(anyCondition);
			}
			else
			if (PacingCaptureButton.Checked)
			{
				condition
				= Unified.getConditionFromTag(conditions, "PacingCapture", false, null, UInt32.MaxValue);
			}
			else 
			{
				condition
				= Unified.getConditionFromTag(conditions, "Pacing", false, null, UInt32.MaxValue);
			}
			
			return condition;
		}

		public override string getAssociatedCode()
		{
			if (PacingStoppedButton.Checked)
				return "($SigNo == $S_PACING_MODE) && (${PacingMode.Mode} == $STOP)";
			else
				if (PacingAccumulatedButton.Checked)
				return "${PacingProgress.Time} > " + ((int)numericUpDown1.Value).ToString();
			else
				if (PacingCaptureButton.Checked)
				return "($SigNo == $S_PACING_MODE) && (${PacingMode.Mode} == $START)";
			else
				return "$SigNo == $S_PACINGRATEDATA";

		}

		/// <summary>
		/// The accumulated text puts the raw box value between two translated pieces, e.g. 60 gives
		/// the first piece, "60", then the short time unit.
		/// </summary>
		public override string getIdentification()
		{
			if (PacingStoppedButton.Checked)
				return Params.resTranslate("PacingStoppedText");
			else
				if (PacingAccumulatedButton.Checked)
				return Params.resTranslate("PacingAccumulatedText") + numericUpDown1.Value.ToString() + Params.resTranslate("shortForPacingTime");
			else
				if (PacingCaptureButton.Checked)
				return Params.resTranslate("PacingCaptureText");
			else
				return Params.resTranslate("PacingStartedText");
		}

		public override void onExit()
		{
			// Values above 1000 keep the dialog open through InvalidExit; any other value closes
			// it through the base handler.
			if ((int)numericUpDown1.Value > 1000)
			{
				InvalidExit(Params.resTranslate("valueOutOfRangeText"));
			}
			else 
				base.onExit();
		}

		protected override void onCancel()
		{
			// If setAttributes never ran and the snapshot is null, UnPackAttributes treats it as
			// empty and checks the initial-state button.
			UnPackAttributes(theCancelAttributes);
		}
	}
}
