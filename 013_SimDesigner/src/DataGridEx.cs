/*
 * Extends the WPF DataGrid with three features: dragging single event rows under a floating
 * preview window, cell editing only on a double click or F2, and Ctrl-key shortcuts that run
 * commands set through dependency properties. Loaded attaches mouse handlers to the active
 * window's content and to the grid, and Unloaded detaches them; these keep mouseDown and the last
 * press time current. A left press records the row item under the pointer and subscribes
 * MouseMove, which starts DoDragDrop once the button is held long enough and moved far enough.
 * Drop turns the target row into an index for DropCommand.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SimDesigner.ViewModels;
using SimDesigner.Resources;

namespace SimDesigner
{
    public class DataGridEx : DataGrid
    {
        /// <summary>
        /// While this is true, a new press does not overwrite the recorded drag source.
        /// </summary>
        private bool IsDragging { get; set; }

        /// <summary>
        /// These are kept in fields so Unloaded can remove the same delegate instances that Loaded
        /// added with AddHandler.
        /// </summary>
        private MouseButtonEventHandler RoutedMouseDownHandler;
        private MouseButtonEventHandler RoutedMouseUpHandler;
        private MouseButtonEventHandler RoutedGridMouseDownHandler;
        private MouseButtonEventHandler RoutedGridMouseUpHandler;

        public DataGridEx()
        {
            this.Loaded += new RoutedEventHandler(DataGridEx_Loaded);
            this.Unloaded += new RoutedEventHandler(DataGridEx_Unloaded);

            IsDragging = false;

            // Ctrl+C also runs CopyCommand on the whole selection through an input binding; its
            // DelegateCommand has no can-execute predicate, so the binding is always enabled.
            this.InputBindings.Add(new KeyBinding(new DelegateCommand((o) => { if (this.CopyCommand != null) CopyCommand.Execute(this.SelectedItems); }, null), new KeyGesture(Key.C, ModifierKeys.Control)));

        }

        private void DataGridEx_Unloaded(object sender, RoutedEventArgs e)
        {
            if (AllowDrop) Drop -= new DragEventHandler(DataGridEx_Drop);
            PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(DataGridEx_PreviewMouseLeftButtonDown);

            // These fields stay null until the first Loaded, so an unload without a load skips
            // removal.
            if (RoutedMouseDownHandler != null)
            {
                (WindowManagerEx.GetActiveWindow().Content as FrameworkElement).RemoveHandler(
                 UIElement.MouseLeftButtonDownEvent, RoutedMouseDownHandler);
            }
            if (RoutedMouseUpHandler != null)
            {
                (WindowManagerEx.GetActiveWindow().Content as FrameworkElement).RemoveHandler(
                 UIElement.MouseLeftButtonUpEvent, RoutedMouseUpHandler);
            }

            if (RoutedGridMouseDownHandler != null)
            {
                RemoveHandler(UIElement.MouseLeftButtonDownEvent, RoutedGridMouseDownHandler);
            }
            if (RoutedGridMouseUpHandler != null)
            {
                RemoveHandler(UIElement.MouseLeftButtonUpEvent, RoutedGridMouseUpHandler);
            }
        }

        /// <summary>
        /// The final true argument registers for events already marked handled, so presses on cells
        /// and editing controls still reach these handlers. The window-level pair sees presses
        /// anywhere in the active window's content and records the press time. The grid-level pair
        /// also detects double clicks.
        /// </summary>
        private void DataGridEx_Loaded(object sender, RoutedEventArgs e)
        {
            if (AllowDrop) Drop += new DragEventHandler(DataGridEx_Drop);
            PreviewMouseLeftButtonDown += new MouseButtonEventHandler(DataGridEx_PreviewMouseLeftButtonDown);

            RoutedMouseDownHandler = new MouseButtonEventHandler(AppWindow_MouseLeftButtonDown);
            RoutedMouseUpHandler = new MouseButtonEventHandler(AppWindow_MouseLeftButtonUp);

            RoutedGridMouseDownHandler = new MouseButtonEventHandler(DataGridEx_MouseLeftButtonDown);
            RoutedGridMouseUpHandler = new MouseButtonEventHandler(DataGridEx_MouseLeftButtonUp);

            (WindowManagerEx.GetActiveWindow().Content as FrameworkElement).AddHandler(
                UIElement.MouseLeftButtonDownEvent, RoutedMouseDownHandler, true);
            (WindowManagerEx.GetActiveWindow().Content as FrameworkElement).AddHandler(
                UIElement.MouseLeftButtonUpEvent, RoutedMouseUpHandler, true);
            AddHandler(UIElement.MouseLeftButtonDownEvent, RoutedGridMouseDownHandler, true);
            AddHandler(UIElement.MouseLeftButtonUpEvent, RoutedGridMouseUpHandler, true);
        }

        /// <summary>
        /// The grid and row item captured by the last press outside a drag; both are null again
        /// once a drag finishes.
        /// </summary>
        private DataGrid dragSource = null;

        private object dragSourceData = null;
        /// <summary>
        /// Press position relative to the drag source, used as the origin for the drag-distance
        /// test.
        /// </summary>
        private Point startPoint;
        /// <summary>
        /// Floating preview shown during a drag; GiveFeedback moves it and it is closed when the
        /// drag ends.
        /// </summary>
        private Window _dragdropWindow;
        /// <summary>
        /// Set by the window-level press handler. MouseMove compares against it to require the
        /// button to be held for more than 250 ms.
        /// </summary>
        DateTime lastTimeMouseDown = System.DateTime.Now;
        /// <summary>
        /// Set by each grid press; OnBeginningEdit lets a mouse-started edit through only while
        /// this is true.
        /// </summary>
        bool lastClickWasDoubleClick = false;

        private void DataGridEx_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Outside a drag, every press records a new source and row item. The item is null when
            // the press is not on a row, and then MouseMove never starts a drag.
            if (!IsDragging)
            {
                dragSource = sender as DataGrid;
                startPoint = e.GetPosition(dragSource);
                dragSourceData = GetDataFromDataGrid(dragSource, startPoint);
                MouseMove += new MouseEventHandler(DataGridEx_MouseMove);
            }
        }

        private void DataGridEx_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            var cursorPos = new ListBoxEx.Win32Point();
            ListBoxEx.GetCursorPos(ref cursorPos);

            // Keeps the preview's top-left corner 2 pixels right of and below the screen cursor,
            // read through ListBoxEx, on every feedback event of the drag.
            _dragdropWindow.Left = cursorPos.X + 2;
            _dragdropWindow.Top = cursorPos.Y + 2;
        }



        /// <summary>
        /// True between a left press and its release, as reported by either the window-level or the
        /// grid-level handlers.
        /// </summary>
        bool mouseDown = false;

        private void DataGridEx_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                // Example: after a press at time T, a move at T+200 ms does nothing, while a move
                // at T+300 ms passes the 250 ms test. This works because MouseMove stays
                // subscribed and is checked again on each move.
                TimeSpan t = System.DateTime.Now - lastTimeMouseDown;

                if ((!IsDragging && t.TotalMilliseconds > 250) && dragSourceData != null)
                {
                    var position = e.GetPosition(dragSource);

                    // The pointer must have moved past the system minimum drag distance on either
                    // axis, and the grid must have a selected row.
                    if ((Math.Abs(position.X - startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                        Math.Abs(position.Y - startPoint.Y) > SystemParameters.MinimumVerticalDragDistance) && (sender as DataGrid).SelectedIndex != -1)
                    {
                        ListBoxEx.IsBlockedFromDragging = true;
                        // Only a non-composite StandardEventPresentationWrapper starts a drag; for
                        // any other item IsDragging stays false and this move does nothing more.
                        if (dragSourceData is StandardEventPresentationWrapper && !((StandardEventPresentationWrapper)dragSourceData).IsComposite)
                        {
                            IsDragging = true;

                            // The preview is built from the container of the selected row, found
                            // by SelectedIndex.
                            var container = (sender as DataGrid).ItemContainerGenerator.ContainerFromIndex((sender as DataGrid).SelectedIndex) as UIElement;

                            _dragdropWindow = ListBoxEx.CreateDragDropWindow(container);
                            _dragdropWindow.Show();

                            GiveFeedback += new GiveFeedbackEventHandler(DataGridEx_GiveFeedback);

                            // DoDragDrop returns only when the drop completes or is cancelled, so
                            // the cleanup below runs once the drag is over.
                            DragDrop.DoDragDrop(dragSource, dragSourceData, DragDropEffects.Move);
                            IsDragging = false;

                            dragSource = null;
                            dragSourceData = null;
                            // Detaching MouseMove here ends the tracking that the press handler
                            // began; the next press subscribes it again.
                            MouseMove -= new MouseEventHandler(DataGridEx_MouseMove);
                            GiveFeedback -= new GiveFeedbackEventHandler(DataGridEx_GiveFeedback);

                            if (_dragdropWindow != null)
                            {
                                _dragdropWindow.Close();
                                _dragdropWindow = null;
                            }
                        }
                    }
                }
            }
            else
            {
                // With the button up, clearing IsDragging lets the next press record a fresh
                // source.
                IsDragging = false;
            }
        }

        /// <summary>
        /// Returns the item whose row container lies at the point. Starting from the hit-tested
        /// element, it climbs the visual tree until ItemContainerGenerator maps an element to an
        /// item; reaching the grid itself or the top of the tree gives null. Example: a press on
        /// text in a cell climbs through the cell to the DataGridRow, which maps to that row's
        /// item.
        /// </summary>
        private object GetDataFromDataGrid(DataGrid source, Point point)
        {
            UIElement element = source.InputHitTest(point) as UIElement;
            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);
                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }
                    // This runs after every step up, so the walk stops before ItemFromContainer is
                    // asked about the grid or about a null element.
                    if (element == source || element == null)
                    {
                        return null;
                    }
                }
                if (data != DependencyProperty.UnsetValue)
                    return data;
            }
            return null;
        }

        /// <summary>
        /// F2 always opens the editor; any other trigger is cancelled unless the last grid press
        /// was a double click.
        /// </summary>
        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            base.OnBeginningEdit(e);

            if ((e.EditingEventArgs as KeyEventArgs) != null &&
                (e.EditingEventArgs as KeyEventArgs).Key == Key.F2)
            {
                return;
            }

            if (!lastClickWasDoubleClick)
                e.Cancel = true;
        }

        private void DataGridEx_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mouseDown = true;

            // A double click sets the flag before calling BeginEdit, so OnBeginningEdit lets this
            // edit through; any single click clears the flag again.
            if (e.ClickCount > 1)
            {
                lastClickWasDoubleClick = true;
                BeginEdit();
            }
            else
                lastClickWasDoubleClick = false;
        }

        private void DataGridEx_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mouseDown = false;
        }

        /// <summary>
        /// Window-level press: besides setting mouseDown, it records the time from which MouseMove
        /// measures the 250 ms hold.
        /// </summary>
        private void AppWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mouseDown = true;
            lastTimeMouseDown = System.DateTime.Now;
        }

        private void AppWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mouseDown = false;
        }

        /// <summary>
        /// Loaded subscribes this only when AllowDrop is true, and it does anything only when
        /// DropCommand is set.
        /// </summary>
        private void DataGridEx_Drop(object sender, DragEventArgs e)
        {
            if (DropCommand != null)
            {
                // The payload is read in its first listed format; anything that is not an
                // EventPresentationWrapperBase becomes null and the command is skipped.
                var data = e.Data.GetData(e.Data.GetFormats()[0]) as EventPresentationWrapperBase;
                Object target = this.GetDataFromDataGrid(this, e.GetPosition(this));

                // dropIndex counts the items before the target row. Example: with three items,
                // dropping on the second gives 1. Dropping below the last row, where no item is
                // hit, runs the loop to the end and gives 3.
                int dropIndex = 0;
                foreach (var item in this.ItemsSource)
                {
                    if (item == target)
                        break;
                    dropIndex++;
                }

                // Holding Ctrl at drop time makes it a copy; otherwise it is a move.
                if (data != null && dropIndex >= 0)
                    DropCommand.Execute(new DropInfo(dropIndex, data, (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control ? DropInfo.DropAction.Copy : DropInfo.DropAction.Move));
            }
        }

        #region Listbox Overrides

        #region KeyDown
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Left Ctrl on its own goes to the base handler before the shortcut checks.
            if (e.Key == Key.LeftCtrl)
            {
                base.OnKeyDown(e);
            }
            // Shortcuts need Ctrl held and at least one selected row. Each runs only if its
            // command is set, and marks the key handled so the base handler is skipped.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && SelectedItems.Count > 0)
            {
                if (e.Key == Key.Up && MoveUpCommand != null)
                {
                    MoveUpCommand.Execute(this.SelectedItems);
                    e.Handled = true;
                }
                else if (e.Key == Key.Down && MoveDownCommand != null)
                {
                    MoveDownCommand.Execute(this.SelectedItems);
                    e.Handled = true;
                }
                else if (e.Key == Key.C && CopyCommand != null)
                {
                    CopyCommand.Execute(this.SelectedItems);
                    e.Handled = true;
                }
                else if (e.Key == Key.X && CutCommand != null)
                {
                    CutCommand.Execute(this.SelectedItems);
                    e.Handled = true;
                }
                else if (e.Key == Key.V && PasteCommand != null)
                {
                    // Paste receives only the single SelectedItem, while the other commands
                    // receive the whole SelectedItems list.
                    PasteCommand.Execute(this.SelectedItem);
                    e.Handled = true;
                }
                else if (e.Key == Key.Delete && DeleteCommand != null)
                {
                    DeleteCommand.Execute(this.SelectedItems);
                    e.Handled = true;
                }
                if (e.Handled)
                    this.Focus();
            }
            // Base processing runs only for keys the commands did not handle.
            if (!e.Handled)
                base.OnKeyDown(e);
        }
        #endregion


        #endregion

        #region Properties

        public delegate Point GetPosition(UIElement element);

        /// <summary>
        /// Registered with no metadata, so each command defaults to null, and every use checks for
        /// null before executing.
        /// </summary>
        public static readonly DependencyProperty DeleteCommandProperty = DependencyProperty.RegisterAttached("DeleteCommand", typeof(ICommand), typeof(DataGridEx), null);
        public static readonly DependencyProperty MoveUpCommandProperty = DependencyProperty.RegisterAttached("MoveUpCommand", typeof(ICommand), typeof(DataGridEx), null);
        public static readonly DependencyProperty MoveDownCommandProperty = DependencyProperty.RegisterAttached("MoveDownCommand", typeof(ICommand), typeof(DataGridEx), null);
        public static readonly DependencyProperty CutCommandProperty = DependencyProperty.RegisterAttached("CutCommand", typeof(ICommand), typeof(DataGridEx), null);
        public static readonly DependencyProperty CopyCommandProperty = DependencyProperty.RegisterAttached("CopyCommand", typeof(ICommand), typeof(DataGridEx), null);
        public static readonly DependencyProperty PasteCommandProperty = DependencyProperty.RegisterAttached("PasteCommand", typeof(ICommand), typeof(DataGridEx), null);
        public static readonly DependencyProperty DropCommandProperty = DependencyProperty.RegisterAttached("DropCommand", typeof(ICommand), typeof(DataGridEx), null);
        public static readonly DependencyProperty SelectionHandlerCommandProperty = DependencyProperty.RegisterAttached("SelectionHandlerCommand", typeof(ICommand), typeof(DataGridEx), null);

        public ICommand DeleteCommand
        {
            get { return (ICommand)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        public ICommand MoveUpCommand
        {
            get { return (ICommand)GetValue(MoveUpCommandProperty); }
            set { SetValue(MoveUpCommandProperty, value); }
        }

        public ICommand MoveDownCommand
        {
            get { return (ICommand)GetValue(MoveDownCommandProperty); }
            set { SetValue(MoveDownCommandProperty, value); }
        }

        public ICommand CutCommand
        {
            get { return (ICommand)GetValue(CutCommandProperty); }
            set { SetValue(CutCommandProperty, value); }
        }

        public ICommand CopyCommand
        {
            get { return (ICommand)GetValue(CopyCommandProperty); }
            set { SetValue(CopyCommandProperty, value); }
        }

        public ICommand PasteCommand
        {
            get { return (ICommand)GetValue(PasteCommandProperty); }
            set { SetValue(PasteCommandProperty, value); }
        }

        public ICommand DropCommand
        {
            get { return (ICommand)GetValue(DropCommandProperty); }
            set { SetValue(DropCommandProperty, value); }
        }

        public ICommand SelectionHandlerCommand
        {
            get { return (ICommand)GetValue(SelectionHandlerCommandProperty); }
            set { SetValue(SelectionHandlerCommandProperty, value); }
        }

        #endregion

        #region DropInfo

        /// <summary>
        /// Argument passed to DropCommand that cannot be changed after construction: where the item
        /// landed, the dragged item, and whether to copy or move it.
        /// </summary>
        public class DropInfo
        {
            public enum DropAction
            {
                Copy,
                Move,
            }

            public DropInfo(int dropIndex, EventPresentationWrapperBase data, DropAction action)
            {
                DropIndex = dropIndex;
                Data = data;
                Action = action;
            }

            public int DropIndex { get; private set; }
            public EventPresentationWrapperBase Data { get; private set; }
            public DropAction Action { get; private set; }
        }

        #endregion

        private int PointToRow(Point p)
        {
            var elements = new List<DependencyObject>();
            VisualTreeHelper.HitTest(this, null, (HitTestResult hit) =>
            {
                elements.Add(hit.VisualHit);
                return HitTestResultBehavior.Continue;
            }, new PointHitTestParameters(p));
            if (elements.FirstOrDefault() != null)
            {
                DependencyObject dataGridRow = elements.Where(e => e is DataGridRow).FirstOrDefault();

                if (dataGridRow != null)
                {
                    DataGridRow row = dataGridRow as DataGridRow;
                    return row.GetIndex();
                }
            }
            return this.ItemsSource.Cast<object>().Count();
        }
    }
}
