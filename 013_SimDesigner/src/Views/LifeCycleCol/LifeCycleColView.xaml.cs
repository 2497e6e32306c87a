/*
 * Code-behind for a view of a lifecycle collection. The mouse handler hands FindFirstChild a
 * predicate that calls Select(false) on an element whose DataContext is ISelectable and returns
 * true to mark it as the match. The context-menu handler acts only on a two-item menu. It binds
 * item 0 to move-up and item 1 to move-down from the LifeCycleColViewModel data context, and
 * enables each one by the lifecycle's index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SimDesigner.ViewModels;



namespace SimDesigner.Views.LifeCycleCol
{
	/// <summary>
	/// View of the LifeCycleCol (<see cref="LifeCycleColViewModel"/>), showing all lifecycles contained.
	/// </summary>
	public partial class View : UserControl
	{
		#region Construction

		public View()
		{
			InitializeComponent();
		}

		#endregion

		public void ActivateContainedScreenUserControl(object sender, MouseButtonEventArgs args)
		{
			FrameworkElement fe = sender as FrameworkElement;
			if (null == fe)
			{
				throw new Exception("Mouse click routed cannot be set on this type of control: " + sender);
			}
			else
			{
				fe.FindFirstChild(dep =>
				{
					FrameworkElement FrameworkElementInDependancy = dep as FrameworkElement;
					if (null != FrameworkElementInDependancy && FrameworkElementInDependancy.DataContext is ISelectable)
					{
						(FrameworkElementInDependancy.DataContext as ISelectable).Select(false);
						return true;
					}
					else
					{
						return false;
					}
				});
			}
		}

		#region ContextMenuHandling

		private void ContextMenu_Opened(object sender, RoutedEventArgs e)
		{
			ContextMenu contextMenu = sender as ContextMenu;
			// Item 0 is taken as move-up and item 1 as move-down, and each item's CommandParameter
			// must be a LifeCycleViewModel.
			if (null != contextMenu && contextMenu.Items.Count == 2)
			{
				//Move Up
				LifeCycleViewModel lc = (contextMenu.Items[0] as MenuItem).CommandParameter as LifeCycleViewModel;
				(contextMenu.Items[0] as MenuItem).Command = (DataContext as LifeCycleColViewModel).MovePhaseUpCommand;
				(contextMenu.Items[0] as MenuItem).IsEnabled = lc.LifecycleIndex != 0;

				//Move Down
				lc = (contextMenu.Items[1] as MenuItem).CommandParameter as LifeCycleViewModel;
				(contextMenu.Items[1] as MenuItem).Command = (DataContext as LifeCycleColViewModel).MovePhaseDownCommand;
				// Move-down is enabled only below the last index of the global LifeCycleSelector
				// items; with 3 items, index 2 disables it and index 1 enables it.
				LifeCycleSelector spl = Globals.Shell.Frames.LifeCycleSelector;
				(contextMenu.Items[1] as MenuItem).IsEnabled = lc.LifecycleIndex < (spl.Items.Count - 1);
			}
		}

		#endregion

	}
}
