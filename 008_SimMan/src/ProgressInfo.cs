/*
 * A small tool window with a title label, a progress bar that advances by 1 per step, and a detail
 * label. All three are public so callers update them directly. It has no control box, so it cannot
 * be closed from its title bar and has to be closed by code.
 */
namespace SimMan;

/// <summary>
/// Summary description for ProgressInfo.
/// </summary>
public class ProgressInfo : System.Windows.Forms.Form
{
	public System.Windows.Forms.ProgressBar progressBar;
	public System.Windows.Forms.Label progressText;
	public System.Windows.Forms.Label titleText;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components;

	public ProgressInfo()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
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
		titleText = new System.Windows.Forms.Label();
		progressBar = new System.Windows.Forms.ProgressBar();
		progressText = new System.Windows.Forms.Label();
		SuspendLayout();
		//
		// titleText
		//
		titleText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
		titleText.Location = new System.Drawing.Point(16, 12);
		titleText.Name = "titleText";
		titleText.Size = new System.Drawing.Size(416, 32);
		titleText.TabIndex = 0;
		//
		// progressBar
		//
		progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
		progressBar.Location = new System.Drawing.Point(16, 44);
		progressBar.Name = "progressBar";
		progressBar.Size = new System.Drawing.Size(416, 23);
		progressBar.Step = 1;
		progressBar.TabIndex = 1;
		//
		// progressText
		//
		progressText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
		progressText.Location = new System.Drawing.Point(16, 76);
		progressText.Name = "progressText";
		progressText.Size = new System.Drawing.Size(416, 56);
		progressText.TabIndex = 2;
		//
		// ProgressInfo
		//
		AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		ClientSize = new System.Drawing.Size(448, 150);
		ControlBox = false;
		Controls.Add(progressText);
		Controls.Add(progressBar);
		Controls.Add(titleText);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
		Name = "ProgressInfo";
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "<ProgressInfo>";
		ResumeLayout(false);
	}
	#endregion
}
