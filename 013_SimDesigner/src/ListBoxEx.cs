/*
 * Lets a user drag an item of this list and drop it at a position in a list, reporting the drop
 * through DropCommand. A left-button press records where it happened and which item lies under it.
 * Once the pointer moves past the system drag distance, MouseMove opens a topmost window with a
 * picture of the item's container and runs DragDrop.DoDragDrop. During the drag, GiveFeedback
 * keeps that window beside the cursor. Drop works out the target index and passes a DropInfo to
 * the command. IsBlockedFromDragging and the window helpers are static, so they are shared by
 * every instance and by other controls that use them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SimDesigner
{
    /// <summary>
    /// A ListBox whose items can be dragged to a new place: a drop runs DropCommand with a DropInfo
    /// (target index, dragged item). It also holds the drag helpers that
    /// DataGridEx shares: the cursor position and the window that shows the dragged item.
    /// </summary>
    public class ListBoxEx : ListBox
    {
        /// <summary>
        /// Sequential layout matches the Win32 POINT that GetCursorPos fills: two 32-bit integers,
        /// X then Y, in screen coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Win32Point
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetCursorPos(ref Win32Point pt);

        /// <summary>Set while a drag is under way, so a second one does not start.</summary>
        public static bool IsBlockedFromDragging { get; set; }

        /// <summary>A borderless, click-through window showing a picture of the dragged element.</summary>
        public static Window CreateDragDropWindow(Visual dragElement)
        {
            // WPF requires WindowStyle.None when AllowsTransparency is true. With a null
            // Background only the picture shows, and SizeToContent sizes the window to that
            // picture.
            var window = new Window
            {
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                AllowDrop = false,
                Background = null,
                IsHitTestVisible = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                Topmost = true,
                ShowInTaskbar = false,
            };
            // A Visual that is not a FrameworkElement becomes null here, and Rectangle then builds
            // a 0×0 shape with no fill.
            var element = dragElement as FrameworkElement;
            var picture = new Rectangle(element)
            {
                IsHitTestVisible = false,
            };
            window.Content = picture;
            var cursor = new Win32Point();
            // The window starts at the cursor so it appears where the drag begins; GiveFeedback
            // moves it from then on.
            GetCursorPos(ref cursor);
            window.Left = cursor.X;
            window.Top = cursor.Y;
            return window;
        }

        /// <summary>The rectangle that paints the dragged element.</summary>
        sealed class Rectangle : System.Windows.Shapes.Shape
        {
            readonly Geometry geometry;

            public Rectangle(FrameworkElement element)
            {
                // ActualWidth and ActualHeight are the laid-out size, so a 200×24 item gives a
                // 200×24 picture.
                double width = element?.ActualWidth ?? 0, height = element?.ActualHeight ?? 0;
                geometry = new RectangleGeometry(new Rect(0, 0, width, height));
                Width = width;
                Height = height;
                // A VisualBrush paints the element as it is currently rendered, so the picture
                // matches what the list shows.
                if (element != null)
                    Fill = new VisualBrush(element);
            }

            /// <summary>
            /// Shape renders whatever geometry this returns: a fixed rectangle at the origin, sized
            /// in the constructor.
            /// </summary>
            protected override Geometry DefiningGeometry => geometry;
        }

        public static readonly DependencyProperty DropCommandProperty =
            DependencyProperty.RegisterAttached("DropCommand", typeof(ICommand), typeof(ListBoxEx), null);

        public ICommand DropCommand
        {
            get { return (ICommand)GetValue(DropCommandProperty); }
            set { SetValue(DropCommandProperty, value); }
        }

        Point startPoint;
        object dragData;
        Window dragWindow;

        public ListBoxEx()
        {
            AllowDrop = true;
            // The preview event runs before the list's own mouse handling. A press on empty space
            // stores null in dragData, and MouseMove then starts no drag.
            PreviewMouseLeftButtonDown += (s, e) =>
            {
                startPoint = e.GetPosition(this);
                dragData = ItemAt(startPoint);
            };
            MouseMove += ListBoxEx_MouseMove;
            Drop += ListBoxEx_Drop;
        }

        object ItemAt(Point point)
        {
            // InputHitTest returns the deepest element under the point, such as text inside an
            // item template. The loop walks up the parents until ItemFromContainer finds an item
            // container, because it returns UnsetValue for any other element.
            var element = InputHitTest(point) as DependencyObject;
            while (element != null && element != this)
            {
                var item = ItemContainerGenerator.ItemFromContainer(element);
                if (item != DependencyProperty.UnsetValue)
                    return item;
                element = VisualTreeHelper.GetParent(element);
            }
            return null;
        }

        void ListBoxEx_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || dragData == null || IsBlockedFromDragging)
                return;
            var position = e.GetPosition(this);
            // A move is ignored only while both axes stay within the system minimum. For example,
            // with a minimum of 4, a 5-pixel horizontal move starts the drag.
            if (Math.Abs(position.X - startPoint.X) <= SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(position.Y - startPoint.Y) <= SystemParameters.MinimumVerticalDragDistance)
                return;

            // Set before DoDragDrop, which does not return until the drop or cancel, so moves
            // during the drag cannot start another one.
            IsBlockedFromDragging = true;
            try
            {
                var container = ItemContainerGenerator.ContainerFromItem(dragData) as Visual;
                if (container != null)
                {
                    dragWindow = CreateDragDropWindow(container);
                    dragWindow.Show();
                    // GiveFeedback is raised on the drag source again and again during the drag,
                    // which is what moves the picture window.
                    GiveFeedback += ListBoxEx_GiveFeedback;
                }
                DragDrop.DoDragDrop(this, dragData, DragDropEffects.Move | DragDropEffects.Copy);
            }
            finally
            {
                // Runs whether the drag ends, is cancelled or throws, so the handler, the window,
                // the dragged item and the shared flag are always reset.
                GiveFeedback -= ListBoxEx_GiveFeedback;
                dragWindow?.Close();
                dragWindow = null;
                dragData = null;
                IsBlockedFromDragging = false;
            }
        }

        void ListBoxEx_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            var cursor = new Win32Point();
            GetCursorPos(ref cursor);
            // The 2-pixel offset keeps the picture just beside the cursor hotspot instead of under
            // it.
            dragWindow.Left = cursor.X + 2;
            dragWindow.Top = cursor.Y + 2;
        }

        /// <summary>The drop index is the target item's place, or the item count below the last item.</summary>
        void ListBoxEx_Drop(object sender, DragEventArgs e)
        {
            if (DropCommand == null)
                return;
            // DoDragDrop wraps dragData in a data object whose first format is the item's type, so
            // this returns the dragged item.
            var data = e.Data.GetData(e.Data.GetFormats()[0]);
            var target = ItemAt(e.GetPosition(this));
            // A drop below the last item or on empty space gives Items.Count, which appends. For
            // example, with 3 items the index is 3.
            int dropIndex = target == null ? Items.Count : Items.IndexOf(target);
            if (data != null)
                DropCommand.Execute(new DropInfo(dropIndex, data));
        }

        /// <summary>What DropCommand receives: the target index and the dragged item, which is all
        /// that the category drop (WrapperHandler.DropCategory) reads; a dropped category is moved.</summary>
        public class DropInfo
        {
            public DropInfo(int dropIndex, object data)
            {
                DropIndex = dropIndex;
                Data = data;
            }

            public int DropIndex { get; private set; }
            public object Data { get; private set; }
        }
    }
}
