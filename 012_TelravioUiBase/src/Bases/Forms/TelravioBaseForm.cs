/*
 * WinForms base form that applies the Lato font on load and reports clicks on registered controls
 * to the event hub service passed to its constructor; with a null service, clicks are ignored.
 */
using System;
using System.Windows.Forms;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;
using Telravio.Ui.Base.Helpers;

namespace Telravio.Ui.Base.Bases.Forms;

public class TelravioBaseForm : Form
{
	protected readonly TelravioEventHubHandlerService _telravioEventHubHandlerService;

	/// <summary>
	/// Chains to the service overload with null, which leaves click reporting off.
	/// </summary>
	private TelravioBaseForm()
		: this(null)
	{
	}

	public TelravioBaseForm(TelravioEventHubHandlerService? telravioEventHubHandlerService)
	{
		_telravioEventHubHandlerService = telravioEventHubHandlerService;
	}

	protected virtual bool UseLatoFont => true;

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		// Skipped in the designer and when a subclass overrides UseLatoFont to return false.
		if (LatoWinFormsFont.Enabled && UseLatoFont && !base.DesignMode)
		{
			LatoWinFormsFont.ApplyToTree(this);
		}
	}

	protected void LocalClickEventHandler(object? sender, EventArgs e)
	{
		if (_telravioEventHubHandlerService != null)
		{
			EventHandlerHelper.ClickEventHandler(_telravioEventHubHandlerService, sender as Control, GetType());
		}
	}

	protected void GenericEventRegister(Control control, params Control[] additionalControls)
	{
		EventHandlerHelper.GenericEventRegister(LocalClickEventHandler, control, additionalControls);
	}
}
