/*
 * WPF window base that reports clicks to the event hub service given at construction; the
 * parameterless constructor passes null, which turns reporting off.
 */
using System.Windows;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.Windows;

public class TelravioBaseWindow : Window
{
	public TelravioEventHubHandlerService TelravioEventHubHandlerService { get; }

	public TelravioBaseWindow()
		: this(null)
	{
	}

	public TelravioBaseWindow(TelravioEventHubHandlerService? telravioEventHubHandlerService)
	{
		TelravioEventHubHandlerService = telravioEventHubHandlerService;
	}

	protected void LocalClickEventHandler(object sender, RoutedEventArgs e)
	{
		if (TelravioEventHubHandlerService != null)
		{
			// The sender is passed without conversion, so any object type is reported.
			EventHandlerHelper.ClickEventHandler(TelravioEventHubHandlerService, sender, GetType());
		}
	}
}
