/*
 * Switches an event-list control among active, view and edit visual states in response to the
 * mouse and to focus. Hovering shows the active state. Leaving with the mouse, or losing focus,
 * returns to the view state only when keyboard focus is outside the layout root and not inside any
 * popup. The button enters the edit state and focuses the autocomplete box. The inside flag, set
 * by the mouse handlers, keeps a focus loss from leaving while the pointer is still over the
 * control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using SimDesigner.ViewModels;

namespace SimDesigner.Views.EventList
{
	public partial class View : UserControl
	{
		public View()
		{
			InitializeComponent();
	
			this.LayoutRoot.MouseEnter += LayoutRoot_MouseEnter;
			this.LayoutRoot.MouseLeave += LayoutRoot_MouseLeave;
			this.LayoutRoot.LostFocus += LayoutRoot_LostFocus;
			this.button.Click += button_Click;
			this.Loaded += View_Loaded;
		}

		private void View_Loaded(object sender, RoutedEventArgs e)
		{
			// If DataContext is not yet an IEventListViewModel, IsEmpty returns false and the
			// control keeps its initial state.
			if (IsEmpty())
			{
				//start in active state if empty
				GotoActiveState();
			}
		}

		bool inside = false;
		private void LayoutRoot_MouseEnter(object sender, MouseEventArgs e)
		{
			inside = true;
			GotoActiveState();
		}

		private void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
		{
			inside = false;
			if (!IsChildOf(Keyboard.FocusedElement as FrameworkElement, LayoutRoot)) //note, the global MouseLeave event doesn't work on final mouse up, so need to doublecheck
				GotoViewState();
		}

		private void LayoutRoot_LostFocus(object sender, RoutedEventArgs e)
		{
			if (!IsChildOf(Keyboard.FocusedElement as FrameworkElement, LayoutRoot) && !inside)
				GotoViewState();
		}

		private void button_Click(object sender, RoutedEventArgs e)
		{
			GotoEditState();
			eventAutoCompleteBox.Focus();
		}

		private bool IsChildOf(FrameworkElement o, FrameworkElement container)
		{
			DependencyObject visual = o;
			// Walks up the visual tree from o and stops at the container or at any element whose
			// logical parent is a Popup, so popup content counts as inside. A null start, or
			// climbing past the root, returns false.
			while (visual != null && visual != container && !((visual as FrameworkElement).Parent is Popup))
				visual = VisualTreeHelper.GetParent(visual);
			return null != visual && (visual == container || ((visual as FrameworkElement).Parent is Popup));
		}

		private bool IsEmpty()
		{
			return DataContext is IEventListViewModel && (DataContext as IEventListViewModel).IsEventListEmpty;
		}

		private void GotoActiveState()
		{
			VisualStateManager.GoToState(this, VisualStateActive.Name, true);
		}

		private void GotoViewState()
		{
			VisualStateManager.GoToState(this, VisualStateView.Name, true);
			// The view state disables the edit controls, and GotoEditState turns them back on.
			this.eventAutoCompleteBox.IsEnabled = false;
			this.BrowseManyButton.IsEnabled = false;
		}

		private void GotoEditState()
		{
			VisualStateManager.GoToState(this, VisualStateEdit.Name, true);
			this.eventAutoCompleteBox.IsEnabled = true;
			this.BrowseManyButton.IsEnabled = true;
		}
	}	
}
