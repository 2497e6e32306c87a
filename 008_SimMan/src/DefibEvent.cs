namespace SimMan;

using Zalrevel.ScenarioFileLib;
using System.Windows.Forms;

/// <summary>
/// Event dialog for use of the defibrillator. Like the pulse check it has no settings.
/// </summary>
public class DefibEvent : ScenarioElement
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	public DefibEvent()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		this.Text				= Params.resTranslate("titleDefibEvent");
		this.OKButton.Text		= Params.resTranslate("labelOkText");
		this.theCancelButton.Text	= Params.resTranslate("labelCancelText");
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
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DefibEvent));
		SuspendLayout();
		//
		// contentPanel
		//
		contentPanel.DockPadding.All = 8;
		contentPanel.Name = "contentPanel";
		contentPanel.Size = (System.Drawing.Size)(resources.GetObject("contentPanel.Size"));
		//
		// bottomPanel
		//
		bottomPanel.DockPadding.Bottom = 8;
		bottomPanel.DockPadding.Left = 8;
		bottomPanel.DockPadding.Right = 8;
		bottomPanel.Location = (System.Drawing.Point)(resources.GetObject("bottomPanel.Location"));
		bottomPanel.Name = "bottomPanel";
		//
		// testButton
		//
		testButton.Name = "testButton";
		//
		// OKButton
		//
		OKButton.Name = "OKButton";
		//
		// theCancelButton
		//
		theCancelButton.Name = "theCancelButton";
		//
		// DefibEvent
		//
		AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		AccessibleName = resources.GetString("$this.AccessibleName");
		AutoScaleBaseSize = (System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize"));
		AutoScroll = (bool)(resources.GetObject("$this.AutoScroll"));
		AutoScrollMargin = (System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin"));
		AutoScrollMinSize = (System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize"));
		BackgroundImage = (System.Drawing.Image)(resources.GetObject("$this.BackgroundImage"));
		ClientSize = (System.Drawing.Size)(resources.GetObject("$this.ClientSize"));
		Enabled = (bool)(resources.GetObject("$this.Enabled"));
		Font = (System.Drawing.Font)(resources.GetObject("$this.Font"));
		Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
		ImeMode = (System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode"));
		Location = (System.Drawing.Point)(resources.GetObject("$this.Location"));
		MaximumSize = (System.Drawing.Size)(resources.GetObject("$this.MaximumSize"));
		MinimumSize = (System.Drawing.Size)(resources.GetObject("$this.MinimumSize"));
		Name = "DefibEvent";
		RightToLeft = (System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft"));
		StartPosition = (System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition"));
		Text = resources.GetString("$this.Text");
		ResumeLayout(false);

	}
	#endregion

	public override bool isEventType()
	{
		return true;
	}

	/// <summary>
	/// In scenario mode the dialog is skipped: OK is reported at once and the form disposed, so it
	/// must not be shown afterwards; showThis and onCancel also do nothing then.
	/// </summary>
	public override void setAttributes()
	{
		if (RuntimeModeController.IsScenarioMode())
		{
			// Do not show - just return OK
			fireOK();
			base.Dispose(true);	// Do not show
		}
	}

	public override string getAttributes()
	{
		// Always "d"; no field of this class enters the attribute string.
		return "d";
	}

	/// <summary>
	/// Writes the event to a Unified presentation
	/// </summary>
	/// <param name="conditions">Conditions section to write to</param>
	/// <returns>Reference to the newly inserted event</returns>
	public override IConditionType writeToUnifiedFormat( ConditionsType conditions )
	{
		return Unified.getConditionFromTag(conditions, "Use defibrillator", false, null, uint.MaxValue);
	}

    public override string getIdentification()
    {
	    return Params.resTranslate("defibEventText");
	}

    protected override void onCancel()
    {
	    // Cancel is ignored in scenario mode, where setAttributes has already reported OK.
	    if ( !RuntimeModeController.IsScenarioMode() )
	    {
			base.onCancel();		
        }
    }

    public override void onExit()
    {
        base.onExit();
    }

	public override void showThis(ScenEdit owner)
	{
		if( !RuntimeModeController.IsScenarioMode() )
		{
			base.showThis(owner);
		}
	}
}
