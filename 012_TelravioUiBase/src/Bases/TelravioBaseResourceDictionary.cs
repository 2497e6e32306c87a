/*
 * WPF resource dictionary base whose code-behind click handlers report to the shared event hub
 * service instance, resolved on each access and null at design time.
 */
using System.ComponentModel;
using System.Windows;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases;

public class TelravioBaseResourceDictionary : ResourceDictionary
{
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public TelravioEventHubHandlerService TelravioEventHubHandlerService
	{
		get
		{
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				return TelravioEventHubHandlerService.Instance();
			}
			return null;
		}
	}

	protected void LocalClickEventHandler(object sender, RoutedEventArgs e)
	{
		// Read once into a local because each property read calls Instance() again.
		TelravioEventHubHandlerService telravioEventHubHandlerService = TelravioEventHubHandlerService;
		if (telravioEventHubHandlerService != null)
		{
			EventHandlerHelper.ClickEventHandler(telravioEventHubHandlerService, sender as FrameworkElement, GetType());
		}
	}
}
