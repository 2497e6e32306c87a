/*
 * WPF window base that fetches the shared event hub service instance on every access and yields
 * null in the designer, so design-time clicks are not reported.
 */
using System.ComponentModel;
using System.Windows;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.Windows;

public class TelravioSimpleBaseWindow : Window
{
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public TelravioEventHubHandlerService TelravioEventHubHandlerService
	{
		get
		{
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				return TelravioEventHubHandlerService.Instance();
			}
			return null;
		}
	}

	protected void LocalClickEventHandler(object sender, RoutedEventArgs e)
	{
		// Captured once so the designer check and Instance() run a single time per click; the
		// sender is passed as is.
		TelravioEventHubHandlerService telravioEventHubHandlerService = TelravioEventHubHandlerService;
		if (telravioEventHubHandlerService != null)
		{
			EventHandlerHelper.ClickEventHandler(telravioEventHubHandlerService, sender, GetType());
		}
	}
}
