/*
 * User control whose event hub service comes from an inheritable attached property instead of the
 * base class's shared instance, so a service set on an ancestor element reaches nested controls.
 * Its LocalClickEventHandler hides the base one and reports clicks only when a service has been
 * set.
 */
using System.Windows;
using System.Windows.Controls;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases.UserControls;

public class TelravioBaseSpecialIotUserControl : TelravioBaseUserControl
{
	/// <summary>
	/// Defaults to null; the Inherits option lets the value flow down the element tree.
	/// </summary>
	public static readonly DependencyProperty TelravioEventHubHandlerServiceProperty = DependencyProperty.RegisterAttached("TelravioEventHubHandlerService", typeof(TelravioEventHubHandlerService), typeof(TelravioBaseSpecialIotUserControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

	public TelravioEventHubHandlerService TelravioEventHubHandlerService
	{
		get
		{
			return (TelravioEventHubHandlerService)GetValue(TelravioEventHubHandlerServiceProperty);
		}
		set
		{
			SetValue(TelravioEventHubHandlerServiceProperty, value);
		}
	}

	public static TelravioEventHubHandlerService? GetTelravioEventHubHandlerService(UIElement target)
	{
		return (TelravioEventHubHandlerService)target.GetValue(TelravioEventHubHandlerServiceProperty);
	}

	public static void SetTelravioEventHubHandlerService(UIElement target, TelravioEventHubHandlerService? value)
	{
		target.SetValue(TelravioEventHubHandlerServiceProperty, value);
	}

	protected void LocalClickEventHandler(object sender, RoutedEventArgs e)
	{
		if (TelravioEventHubHandlerService != null)
		{
			EventHandlerHelper.ClickEventHandler(TelravioEventHubHandlerService, sender as FrameworkElement, GetType());
		}
	}
}
