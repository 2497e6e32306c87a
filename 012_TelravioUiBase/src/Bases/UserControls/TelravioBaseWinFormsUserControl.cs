/*
 * WinForms user control base: the constructor takes the shared event hub service only at runtime,
 * OnLoad applies Lato unless disabled or in the designer, and controls passed to
 * GenericEventRegister report clicks through LocalClickEventHandler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;
using Telravio.Ui.Base.Helpers;

namespace Telravio.Ui.Base.Bases.UserControls;

public class TelravioBaseWinFormsUserControl : UserControl
{
	protected readonly TelravioEventHubHandlerService? _telravioEventHubHandlerService;

	public TelravioBaseWinFormsUserControl()
	{
		// UsageMode is checked because DesignMode is not yet reliable during construction; in the
		// designer the field stays null and clicks are dropped.
		if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
		{
			_telravioEventHubHandlerService = TelravioEventHubHandlerService.Instance();
		}
	}

	protected virtual bool UseLatoFont => true;

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		if (LatoWinFormsFont.Enabled && UseLatoFont && !base.DesignMode)
		{
			LatoWinFormsFont.ApplyToTree(this);
		}
	}

	protected void LocalClickEventHandler(object sender, EventArgs e)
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
