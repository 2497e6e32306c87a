/*
 * Forwards UI clicks to the event hub service. GenericEventRegister subscribes one handler to a
 * control and any extra controls, choosing the event by control type and walking tool strip menus.
 * ClickEventHandler sends each click with the sender and the calling class's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;

namespace Telravio.Ui.Base.Bases;

public static class EventHandlerHelper
{
	/// <summary>
	/// Callers do not await this, so the send can finish after the event handler has returned.
	/// </summary>
	internal static async void ClickEventHandler(TelravioEventHubHandlerService telravioEventHubHandlerService, object sender, Type type)
	{
		await telravioEventHubHandlerService.SendClickUserInteractionEventAsync(sender, type).ConfigureAwait(continueOnCapturedContext: false);
	}

	internal static void GenericEventRegister(Action<object?, EventArgs> eventHandler, Control control, params Control[] additionalControls)
	{
		// A control passed more than once is subscribed once per occurrence.
		List<Control> controls = additionalControls.ToList();
		controls.Add(control);
		controls.ForEach(delegate(Control item)
		{
			switch (item)
			{
				case DataGridView dataGridView:
					dataGridView.CellClick += eventHandler.Invoke;
					break;
				case ContextMenuStrip contextMenuStrip:
					contextMenuStrip.ItemClicked += eventHandler.Invoke;
					break;
				case TreeView treeView:
					treeView.NodeMouseClick += eventHandler.Invoke;
					treeView.NodeMouseDoubleClick += eventHandler.Invoke;
					break;
				case ToolStrip toolStrip:
					toolStrip.ItemClicked += eventHandler.Invoke;
					SetupToolStripChildren(toolStrip.Items, eventHandler);
					break;
				default:
					item.Click += eventHandler.Invoke;
					break;
			}
		});
	}

	private static void SetupToolStripChildren(ToolStripItemCollection rootToolStripItemCollection, Action<object?, EventArgs> eventHandler)
	{
		foreach (ToolStripItem item in rootToolStripItemCollection)
		{
			// Only leaf items get a Click subscription; a menu item with dropdown children is
			// recursed into but not subscribed itself.
			if (item is ToolStripMenuItem subMenuItem && subMenuItem.DropDownItems.Count > 0)
			{
				SetupToolStripChildren(subMenuItem.DropDownItems, eventHandler);
			}
			else
			{
				item.Click += eventHandler.Invoke;
			}
		}
	}
}
