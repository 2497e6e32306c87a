/*
 * Defines a scenario dialog for a stomach-distention event, offering two exclusive choices:
 * distended or released. UnPackAttributes sets the choice from stored text. getAttributes and
 * getIdentification read the choice back, and writeToUnifiedFormat turns it into a "Stomach
 * distention" tag condition. The constructor builds the controls before setting their translated
 * texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{	
    public class StomachDistentionEvent : ScenarioElement
	{
		private System.Windows.Forms.RadioButton distentionButton;
		private System.Windows.Forms.RadioButton distentionReleasedButton;

		public StomachDistentionEvent()
		{
			InitializeComponent();	
			AdjustLayout();
			this.Text = Params.resTranslate("titleStomachDistEventText");
			distentionButton.Text = Params.resTranslate("stomachDistButtonText");
			distentionReleasedButton.Text = Params.resTranslate("stomachDistReleasedButtonText");
			OKButton.Text = Params.resTranslate ("labelOkText");
			theCancelButton.Text = Params.resTranslate ("labelCancelText");
		}

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StomachDistentionEvent));
			this.distentionButton = new System.Windows.Forms.RadioButton();
			this.distentionReleasedButton = new System.Windows.Forms.RadioButton();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.distentionReleasedButton);
			this.contentPanel.Controls.Add(this.distentionButton);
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
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = ((System.Drawing.Size)(resources.GetObject("OKButton.Size")));
			this.OKButton.Text = resources.GetString("OKButton.Text");
			// 
			// theCancelButton
			// 
			this.theCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("theCancelButton.Location")));
			this.theCancelButton.Name = "theCancelButton";
			this.theCancelButton.Text = resources.GetString("theCancelButton.Text");
			// 
			// distentionButton
			// 
			this.distentionButton.AccessibleDescription = resources.GetString("distentionButton.AccessibleDescription");
			this.distentionButton.AccessibleName = resources.GetString("distentionButton.AccessibleName");
			this.distentionButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("distentionButton.Anchor")));
			this.distentionButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("distentionButton.Appearance")));
			this.distentionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("distentionButton.BackgroundImage")));
			this.distentionButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("distentionButton.CheckAlign")));
			this.distentionButton.Checked = true;
			this.distentionButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("distentionButton.Dock")));
			this.distentionButton.Enabled = ((bool)(resources.GetObject("distentionButton.Enabled")));
			this.distentionButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("distentionButton.FlatStyle")));
			this.distentionButton.Font = ((System.Drawing.Font)(resources.GetObject("distentionButton.Font")));
			this.distentionButton.Image = ((System.Drawing.Image)(resources.GetObject("distentionButton.Image")));
			this.distentionButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("distentionButton.ImageAlign")));
			this.distentionButton.ImageIndex = ((int)(resources.GetObject("distentionButton.ImageIndex")));
			this.distentionButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("distentionButton.ImeMode")));
			this.distentionButton.Location = ((System.Drawing.Point)(resources.GetObject("distentionButton.Location")));
			this.distentionButton.Name = "distentionButton";
			this.distentionButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("distentionButton.RightToLeft")));
			this.distentionButton.Size = ((System.Drawing.Size)(resources.GetObject("distentionButton.Size")));
			this.distentionButton.TabIndex = ((int)(resources.GetObject("distentionButton.TabIndex")));
			this.distentionButton.TabStop = true;
			this.distentionButton.Text = resources.GetString("distentionButton.Text");
			this.distentionButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("distentionButton.TextAlign")));
			this.distentionButton.Visible = ((bool)(resources.GetObject("distentionButton.Visible")));
			// 
			// distentionReleasedButton
			// 
			this.distentionReleasedButton.AccessibleDescription = resources.GetString("distentionReleasedButton.AccessibleDescription");
			this.distentionReleasedButton.AccessibleName = resources.GetString("distentionReleasedButton.AccessibleName");
			this.distentionReleasedButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("distentionReleasedButton.Anchor")));
			this.distentionReleasedButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("distentionReleasedButton.Appearance")));
			this.distentionReleasedButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("distentionReleasedButton.BackgroundImage")));
			this.distentionReleasedButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("distentionReleasedButton.CheckAlign")));
			this.distentionReleasedButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("distentionReleasedButton.Dock")));
			this.distentionReleasedButton.Enabled = ((bool)(resources.GetObject("distentionReleasedButton.Enabled")));
			this.distentionReleasedButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("distentionReleasedButton.FlatStyle")));
			this.distentionReleasedButton.Font = ((System.Drawing.Font)(resources.GetObject("distentionReleasedButton.Font")));
			this.distentionReleasedButton.Image = ((System.Drawing.Image)(resources.GetObject("distentionReleasedButton.Image")));
			this.distentionReleasedButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("distentionReleasedButton.ImageAlign")));
			this.distentionReleasedButton.ImageIndex = ((int)(resources.GetObject("distentionReleasedButton.ImageIndex")));
			this.distentionReleasedButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("distentionReleasedButton.ImeMode")));
			this.distentionReleasedButton.Location = ((System.Drawing.Point)(resources.GetObject("distentionReleasedButton.Location")));
			this.distentionReleasedButton.Name = "distentionReleasedButton";
			this.distentionReleasedButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("distentionReleasedButton.RightToLeft")));
			this.distentionReleasedButton.Size = ((System.Drawing.Size)(resources.GetObject("distentionReleasedButton.Size")));
			this.distentionReleasedButton.TabIndex = ((int)(resources.GetObject("distentionReleasedButton.TabIndex")));
			this.distentionReleasedButton.Text = resources.GetString("distentionReleasedButton.Text");
			this.distentionReleasedButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("distentionReleasedButton.TextAlign")));
			this.distentionReleasedButton.Visible = ((bool)(resources.GetObject("distentionReleasedButton.Visible")));
			// 
			// StomachDistentionEvent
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
			this.Name = "StomachDistentionEvent";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public override bool isEventType()
		{
			return true;
		}

		public override void setAttributes()
		{
			// Keeps the current choice, as text from getAttributes, in theCancelAttributes.
			theCancelAttributes = getAttributes();
		}

		public override void UnPackAttributes( string attributes)
		{
			if (attributes == null)
				attributes = "";

			// Both comparisons use the trimmed text. Any other string, including null or empty,
			// leaves the selection as it was, which after construction is distended.
			if (attributes.Trim().Equals ("distended"))
				distentionButton.Checked = true;

			else if (attributes.Trim().Equals ("released"))
				distentionReleasedButton.Checked = true;
			
		}

		public override string getAttributes()
		{
			// Released is returned whenever distended is unchecked, so the result is always one of
			// the two strings UnPackAttributes accepts.
			if (distentionButton.Checked)
				return ("distended");
			else
				return ("released");
		}
		
		public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
		{
			// The flag passed is true only for released: distended checked gives false.
			return Unified.getConditionFromTag(conditions, "Stomach distention",
				!distentionButton.Checked, null, uint.MaxValue);
		}


		public override string getAssociatedCode ()
		{
			return ("");
		}
		
		public override string getIdentification ()
		{
			if (distentionButton.Checked)
				return Params.resTranslate ("stomachDistentionEventText");
			return Params.resTranslate ("stomachDistentionReleasedEventText");
		}

		public override void onExit()
		{
			base.onExit();
		}
	}
	
}
