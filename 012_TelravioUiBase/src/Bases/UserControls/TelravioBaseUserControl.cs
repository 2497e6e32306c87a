/*
 * WPF user control base that reports clicks to the shared event hub service instance and gets no
 * service in the designer, so design-time clicks send nothing.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.UserControls;

public class TelravioBaseUserControl : UserControl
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
		// Stored in a local so the design-mode check and Instance() run once per click.
		TelravioEventHubHandlerService telravioEventHubHandlerService = TelravioEventHubHandlerService;
		if (telravioEventHubHandlerService != null)
		{
			EventHandlerHelper.ClickEventHandler(telravioEventHubHandlerService, sender as FrameworkElement, GetType());
		}
	}
}
