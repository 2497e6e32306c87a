/*
 * Edits one pacing capture setting of a scenario. Two radio buttons choose between enabling it
 * with a threshold or ignoring it, and a spinner holds the threshold from 20 to 200 in steps of
 * 20. The setting travels as a short attribute string, "+N" or "-". UnPackAttributes reads that
 * string into the controls and getAttributes builds it back from them. setAttributes keeps the
 * string so onCancel can restore it, and the same control state drives the unified-format
 * responses, the generated command line and the summary text.
 */
namespace SimMan
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zalrevel.ScenarioFileLib;
	using static Zalrevel.ScenarioFileLib.Enumerations;

	public class SetPaceCaptureLevel : ScenarioElement
	{
		/// <summary>
		/// The controls must exist before InitializeEventHandlers attaches to them, and
		/// TranslateGUIstrings runs last so its texts replace the ones loaded from resources.
		/// </summary>
		public SetPaceCaptureLevel()
		{
			InitializeComponent();
			InitializeEventHandlers();
			AdjustLayout();
			TranslateGUIstrings();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetPaceCaptureLevel));
			this.enableButton = new System.Windows.Forms.RadioButton();
			this.thresholdLabel = new System.Windows.Forms.Label();
			this.ignoreButton = new System.Windows.Forms.RadioButton();
			this.thresholdUpDown = new System.Windows.Forms.NumericUpDown();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.thresholdUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.thresholdUpDown);
			this.contentPanel.Controls.Add(this.ignoreButton);
			this.contentPanel.Controls.Add(this.thresholdLabel);
			this.contentPanel.Controls.Add(this.enableButton);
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
			// enableButton
			// 
			this.enableButton.AccessibleDescription = resources.GetString("enableButton.AccessibleDescription");
			this.enableButton.AccessibleName = resources.GetString("enableButton.AccessibleName");
			this.enableButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("enableButton.Anchor")));
			this.enableButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("enableButton.Appearance")));
			this.enableButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("enableButton.BackgroundImage")));
			this.enableButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("enableButton.CheckAlign")));
			this.enableButton.Checked = true;
			this.enableButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("enableButton.Dock")));
			this.enableButton.Enabled = ((bool)(resources.GetObject("enableButton.Enabled")));
			this.enableButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("enableButton.FlatStyle")));
			this.enableButton.Font = ((System.Drawing.Font)(resources.GetObject("enableButton.Font")));
			this.enableButton.Image = ((System.Drawing.Image)(resources.GetObject("enableButton.Image")));
			this.enableButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("enableButton.ImageAlign")));
			this.enableButton.ImageIndex = ((int)(resources.GetObject("enableButton.ImageIndex")));
			this.enableButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("enableButton.ImeMode")));
			this.enableButton.Location = ((System.Drawing.Point)(resources.GetObject("enableButton.Location")));
			this.enableButton.Name = "enableButton";
			this.enableButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("enableButton.RightToLeft")));
			this.enableButton.Size = ((System.Drawing.Size)(resources.GetObject("enableButton.Size")));
			this.enableButton.TabIndex = ((int)(resources.GetObject("enableButton.TabIndex")));
			this.enableButton.TabStop = true;
			this.enableButton.Text = resources.GetString("enableButton.Text");
			this.enableButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("enableButton.TextAlign")));
			this.enableButton.Visible = ((bool)(resources.GetObject("enableButton.Visible")));
			// 
			// thresholdLabel
			// 
			this.thresholdLabel.AccessibleDescription = resources.GetString("thresholdLabel.AccessibleDescription");
			this.thresholdLabel.AccessibleName = resources.GetString("thresholdLabel.AccessibleName");
			this.thresholdLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("thresholdLabel.Anchor")));
			this.thresholdLabel.AutoSize = ((bool)(resources.GetObject("thresholdLabel.AutoSize")));
			this.thresholdLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("thresholdLabel.Dock")));
			this.thresholdLabel.Enabled = ((bool)(resources.GetObject("thresholdLabel.Enabled")));
			this.thresholdLabel.Font = ((System.Drawing.Font)(resources.GetObject("thresholdLabel.Font")));
			this.thresholdLabel.Image = ((System.Drawing.Image)(resources.GetObject("thresholdLabel.Image")));
			this.thresholdLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("thresholdLabel.ImageAlign")));
			this.thresholdLabel.ImageIndex = ((int)(resources.GetObject("thresholdLabel.ImageIndex")));
			this.thresholdLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("thresholdLabel.ImeMode")));
			this.thresholdLabel.Location = ((System.Drawing.Point)(resources.GetObject("thresholdLabel.Location")));
			this.thresholdLabel.Name = "thresholdLabel";
			this.thresholdLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("thresholdLabel.RightToLeft")));
			this.thresholdLabel.Size = ((System.Drawing.Size)(resources.GetObject("thresholdLabel.Size")));
			this.thresholdLabel.TabIndex = ((int)(resources.GetObject("thresholdLabel.TabIndex")));
			this.thresholdLabel.Text = resources.GetString("thresholdLabel.Text");
			this.thresholdLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("thresholdLabel.TextAlign")));
			this.thresholdLabel.Visible = ((bool)(resources.GetObject("thresholdLabel.Visible")));
			// 
			// ignoreButton
			// 
			this.ignoreButton.AccessibleDescription = resources.GetString("ignoreButton.AccessibleDescription");
			this.ignoreButton.AccessibleName = resources.GetString("ignoreButton.AccessibleName");
			this.ignoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ignoreButton.Anchor")));
			this.ignoreButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("ignoreButton.Appearance")));
			this.ignoreButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ignoreButton.BackgroundImage")));
			this.ignoreButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ignoreButton.CheckAlign")));
			this.ignoreButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ignoreButton.Dock")));
			this.ignoreButton.Enabled = ((bool)(resources.GetObject("ignoreButton.Enabled")));
			this.ignoreButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ignoreButton.FlatStyle")));
			this.ignoreButton.Font = ((System.Drawing.Font)(resources.GetObject("ignoreButton.Font")));
			this.ignoreButton.Image = ((System.Drawing.Image)(resources.GetObject("ignoreButton.Image")));
			this.ignoreButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ignoreButton.ImageAlign")));
			this.ignoreButton.ImageIndex = ((int)(resources.GetObject("ignoreButton.ImageIndex")));
			this.ignoreButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ignoreButton.ImeMode")));
			this.ignoreButton.Location = ((System.Drawing.Point)(resources.GetObject("ignoreButton.Location")));
			this.ignoreButton.Name = "ignoreButton";
			this.ignoreButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ignoreButton.RightToLeft")));
			this.ignoreButton.Size = ((System.Drawing.Size)(resources.GetObject("ignoreButton.Size")));
			this.ignoreButton.TabIndex = ((int)(resources.GetObject("ignoreButton.TabIndex")));
			this.ignoreButton.Text = resources.GetString("ignoreButton.Text");
			this.ignoreButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ignoreButton.TextAlign")));
			this.ignoreButton.Visible = ((bool)(resources.GetObject("ignoreButton.Visible")));
			// 
			// thresholdUpDown
			// 
			this.thresholdUpDown.AccessibleDescription = resources.GetString("thresholdUpDown.AccessibleDescription");
			this.thresholdUpDown.AccessibleName = resources.GetString("thresholdUpDown.AccessibleName");
			this.thresholdUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("thresholdUpDown.Anchor")));
			this.thresholdUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("thresholdUpDown.Dock")));
			this.thresholdUpDown.Enabled = ((bool)(resources.GetObject("thresholdUpDown.Enabled")));
			this.thresholdUpDown.Font = ((System.Drawing.Font)(resources.GetObject("thresholdUpDown.Font")));
			this.thresholdUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("thresholdUpDown.ImeMode")));
			this.thresholdUpDown.Increment = new System.Decimal(new int[] {
                                                                              20,
                                                                              0,
                                                                              0,
                                                                              0});
			this.thresholdUpDown.Location = ((System.Drawing.Point)(resources.GetObject("thresholdUpDown.Location")));
			this.thresholdUpDown.Maximum = new System.Decimal(new int[] {
                                                                            200,
                                                                            0,
                                                                            0,
                                                                            0});
			this.thresholdUpDown.Minimum = new System.Decimal(new int[] {
                                                                            20,
                                                                            0,
                                                                            0,
                                                                            0});
			this.thresholdUpDown.Name = "thresholdUpDown";
			this.thresholdUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("thresholdUpDown.RightToLeft")));
			this.thresholdUpDown.Size = ((System.Drawing.Size)(resources.GetObject("thresholdUpDown.Size")));
			this.thresholdUpDown.TabIndex = ((int)(resources.GetObject("thresholdUpDown.TabIndex")));
			this.thresholdUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("thresholdUpDown.TextAlign")));
			this.thresholdUpDown.ThousandsSeparator = ((bool)(resources.GetObject("thresholdUpDown.ThousandsSeparator")));
			this.thresholdUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("thresholdUpDown.UpDownAlign")));
			this.thresholdUpDown.Value = new System.Decimal(new int[] {
                                                                          20,
                                                                          0,
                                                                          0,
                                                                          0});
			this.thresholdUpDown.Visible = ((bool)(resources.GetObject("thresholdUpDown.Visible")));
			// 
			// SetPaceCaptureLevel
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
			this.Name = "SetPaceCaptureLevel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.thresholdUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Event handling

		/// <summary>
		/// Both radio buttons share one handler, so a change on either one re-evaluates whether the
		/// spinner is usable.
		/// </summary>
		private void InitializeEventHandlers() {
			checkedHandler = new EventHandler(this.OnCheckStateChanged);
			enableButton.CheckedChanged += checkedHandler;
			ignoreButton.CheckedChanged += checkedHandler;
			thresholdUpDown.ValueChanged += new EventHandler(this.OnThresholdValueChanged);
		}

		private void OnThresholdValueChanged( System.Object sender, System.EventArgs e) {
			// Records that the threshold was edited, which makes writeToUnifiedFormat also write
			// the limit; nothing shown clears this flag again.
			thresholdChanged = true;
		}

		protected void OnCheckStateChanged( System.Object sender, System.EventArgs e) {
			// The spinner is editable only while the enable button is checked; choosing ignore
			// greys it out but keeps its value.
			if (!enableButton.Checked) {
				thresholdUpDown.Enabled = false;
			} else {
				thresholdUpDown.Enabled = true;
			}
		}
		#endregion

		#region ISerializationSupport
		public override bool isEventType() {
			return false;
		}

		public override void UnPackAttributes(string attributes) {
			// Every call starts from enabled at 80; an empty string, or one starting with any
			// other character, leaves it that way and does not touch thresholdChanged.
			enableButton.Checked = true;
			ignoreButton.Checked = false;
			thresholdUpDown.Enabled = true;
			// The value handler is detached around this reset so that loading the default of 80 is
			// not counted as an edit.
			thresholdUpDown.ValueChanged -= new EventHandler(this.OnThresholdValueChanged);
			thresholdUpDown.Value = new Decimal(80);
			thresholdUpDown.ValueChanged += new EventHandler(this.OnThresholdValueChanged);
			if (attributes.Length >= 1 && attributes.Substring(0, 1).Equals("-")) {
				enableButton.Checked = false;
				ignoreButton.Checked = true;
				thresholdUpDown.Invalidate();
				thresholdUpDown.Enabled = false;
				// This branch never changes the spinner value, so the flag is set directly to make
				// the ignored state count as changed.
				thresholdChanged = true;
			} else if (attributes.Length >= 1 && attributes.Substring(0, 1).Equals("+") && attributes.Length > 1) {
				// With the handler attached again, "+120" both fires it and sets the flag, while
				// "+80" fires nothing because the value is already 80, hence the explicit flag. A
				// non-number makes int.Parse throw, and a number outside 20–200 makes the
				// NumericUpDown Value setter throw.
				thresholdUpDown.Value = int.Parse(attributes.Substring(1));
				thresholdChanged = true;
			}
		}

		public override void setAttributes() {
			// Snapshot of the current state, taken so that onCancel can put the controls back to
			// it.
			theCancelAttributes = getAttributes();
		}

		public override string getAttributes() {
			if (enableButton.Checked) {
				return "+" + thresholdUpDown.Value.ToString();
			} else {
				return "-";
			}
		}

		/// <summary>
		/// The limit response is written only after attributes were unpacked with "-" or "+N" or
		/// the spinner value was changed; otherwise only the enable flag is written.
		/// </summary>
		public override void writeToUnifiedFormat(ResponseGroupType responseGroup) {
			if (enableButton.Checked) {
				SingleValueResponseType svr = Unified.getSingleValueResponse(responseGroup);
				svr.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SetPaceCaptureEnable);
				svr.NewValue = Unified.toUnifiedString(true);
				if (thresholdChanged) {
					SingleValueResponseType svr2 = Unified.getSingleValueResponse(responseGroup);
					svr2.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SetPaceCaptureLimit);
					svr2.NewValue = Unified.toUnifiedString((int)thresholdUpDown.Value);
				}
			}
			else if (ignoreButton.Checked) {
				// Ignoring writes only the enable response with false; no limit is written,
				// whatever the spinner shows.
				SingleValueResponseType svr = Unified.getSingleValueResponse(responseGroup);
				svr.Id = Unified.toUnifiedResponseId(AllResponsesEnum.SetPaceCaptureEnable);
				svr.NewValue = Unified.toUnifiedString(false);
			}
		}

		public override string getAssociatedCode() {
			if (enableButton.Checked) {
				// With pacing enabled at 120 this yields "SendSetPaceLevel 120"; when pacing is
				// ignored, 999 is sent in place of a threshold.
				return "SendSetPaceLevel " + thresholdUpDown.Value.ToString();
			} else {
				return "SendSetPaceLevel 999";
			}
		}

		public override string getIdentification() {
			if (enableButton.Checked) {
				return Params.resTranslate("PacingEnabledText") + ", " +
					thresholdUpDown.Value.ToString() + " " + Params.resTranslate("pacingUnitText");
			} else {
				return Params.resTranslate("pacingDisableText");
			}
		}

		public override void onExit() {
			int thres = (int)thresholdUpDown.Value;
			// Uses the same 20–200 bounds as the spinner; a value outside them is reported through
			// InvalidExit with a translated message instead of calling base.onExit.
			if (thres > 200 || thres < 20) {
				InvalidExit(Params.resTranslate("valueOutOfRangeText"));
			} else {
				base.onExit();
			}
		}

		protected override void onCancel() {
			// Restores the snapshot taken by setAttributes; because getAttributes always returns
			// "+N" or "-", this also sets thresholdChanged.
			UnPackAttributes(theCancelAttributes);
		}

		#endregion

		private void TranslateGUIstrings() {
			this.Text					= Params.resTranslate("titleSetPaceCaptureText");
			enableButton.Text			= Params.resTranslate("radioPacingenabledText");
			thresholdLabel.Text			= Params.resTranslate("pacingThresholdText");
			ignoreButton.Text			= Params.resTranslate("radioPacingIgnoredText");
			OKButton.Text				= Params.resTranslate("labelOkText");
			theCancelButton.Text		= Params.resTranslate("labelCancelText");
		}

		private System.Windows.Forms.RadioButton enableButton;
		private System.Windows.Forms.Label thresholdLabel;
		private System.Windows.Forms.RadioButton ignoreButton;
		private System.Windows.Forms.NumericUpDown thresholdUpDown;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.EventHandler checkedHandler;
		/// <summary>
		/// Starts false, so a freshly opened dialog writes only the enable response until a
		/// threshold is loaded or edited.
		/// </summary>
		private bool thresholdChanged = false;
	}
}
