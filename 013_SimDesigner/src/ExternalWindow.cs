/*
 * Hosts a view in a free-standing window that sizes itself to its content, keeps its size and
 * position in the content's IEditable data context, and owns child windows that must close before
 * it. Content_Loaded, hooked by WindowManagerEx.EnsureExternalWindow, increments the shared
 * external-window counter and starts following size changes. Window_Closing saves the geometry,
 * closes the children, hands closing to a Caliburn Screen when the window is active, and
 * decrements the counter again. Children are registered through SetActiveChildWindow and leave the
 * list when they close.
 */
using Caliburn.Micro;
using SimDesigner.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace SimDesigner
{
    public class ExternalWindow : Window
    {
        public void Content_Loaded(object sender, RoutedEventArgs e)
        {
            // Pairs with RemoveExternalWindow in Window_Closing; the shared counter tells other
            // code whether any external window is open.
            WindowManagerEx.AddExternalWindow();

            FrameworkElement contentControl = this.Content as FrameworkElement;

            // The +5 leaves a margin, so content wanting 300 by 400 gives a 305 by 405 window,
            // while content no more than 50 high or 70 wide leaves that dimension of the window
            // unchanged.
            if (contentControl.DesiredSize.Height > 50)
            {
                this.Height = contentControl.DesiredSize.Height + 5;
            }

            if (contentControl.DesiredSize.Width > 70)
            {
                this.Width = contentControl.DesiredSize.Width + 5;
            }

            // This part makes sure that we resize correctly also on all
            // size changes, not only onload
            this.SizeChanged += ExternalWindow_SizeChanged;
            this.LayoutUpdated += ExternalWindow_LayoutUpdated;

            IEditable editable = contentControl.DataContext as IEditable;

            if (editable != null)
            {
                // A stored size replaces the content-based size only when both width and height
                // are positive, and a stored position is applied only when neither coordinate is
                // zero, so a window saved at X 0 keeps its default position.
                if (editable.LastWindowSize.Width > 0)
                    if (editable.LastWindowSize.Height > 0)
                    {
                        this.Width = editable.LastWindowSize.Width;
                        this.Height = editable.LastWindowSize.Height;
                    }

                if (editable.LastWindowPosition.X != 0)
                    if (editable.LastWindowPosition.Y != 0)
                    {
                        Left = editable.LastWindowPosition.X;
                        Top = editable.LastWindowPosition.Y;
                    }
            }

            this.Title = Localization.TranslateGUI(this.Title);
            // Relocalizes the whole content on every layout pass, so controls added or changed
            // after loading are translated too.
            contentControl.LayoutUpdated += delegate (object o, EventArgs e2)
            {
                Localization.LocalizeWindow(this.Content as FrameworkElement);
            };

        }

        public void ExternalWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            resize();
        }

        public void ExternalWindow_LayoutUpdated(object sender, EventArgs e)
        {
            resize();
        }

        void resize()
        {
            FrameworkElement contentControl = this.Content as FrameworkElement;
            if (contentControl == null)
            {
                return;
            }
            // Unlike the load-time sizing, the actual size is copied with no margin, and the same
            // 50 and 70 thresholds keep collapsed content from shrinking the window.
            if (contentControl.ActualHeight > 50)
            {
                this.Height = contentControl.ActualHeight;
            }

            if (contentControl.ActualWidth > 70)
            {
                this.Width = contentControl.ActualWidth;
            }
        }

        public void Window_Closing(object sender, CancelEventArgs e)
        {
            Window win = sender as Window;
            this.SizeChanged -= ExternalWindow_SizeChanged;
            this.LayoutUpdated -= ExternalWindow_LayoutUpdated;

            if (win != null)
            {
                if (win.Content != null)
                {
                    FrameworkElement grid = win.Content as FrameworkElement;
                    try
                    {
                        // The geometry is saved on the data context so the next Content_Loaded for
                        // the same data context can restore it.
                        IEditable editable = grid.DataContext as IEditable;
                        if (editable != null)
                        {
                            editable.LastWindowPosition = new Point(win.Left, win.Top);
                            editable.LastWindowSize = new System.Windows.Size(win.Width, win.Height);
                        }
                    }
                    catch { } // Is not that important if this fails, just ignore it!

                    // Close all children windows first
                    try
                    {
                        // The count is read once and children are closed from the last index down:
                        // with three children, indices 2, 1 and 0 are closed, and because each
                        // Closed handler removes its window, the index used is always the current
                        // last entry.
                        int count = childWindows.Count;
                        for (int i = 0; i < count; i++)
                        {
                            childWindows[count - 1 - i].Close();
                        }
                    }
                    catch { }
                    // Make sure we close a ExternalWindow by itesself and not by others, making sure we can cancel closing
                    try
                    {
                        // For an active window backed by a Screen, this close is cancelled and the
                        // Screen is asked to close itself, which runs its own close guard.
                        Screen screen = grid.DataContext as Screen;
                        if (screen != null)
                            if (win.IsActive)
                            {
                                screen.TryCloseAsync();
                                e.Cancel = true;
                            }
                    }
                    catch { } // Is not that important if this fails, just ignore it!

                    win.Closing -= Window_Closing;
                    WindowManagerEx.RemoveExternalWindow();
                }
            }
        }

        private List<Window> childWindows = new List<Window>();

        /// <summary>
        /// The Closed subscription removes the window from the list again, so the list holds only
        /// children that are still open.
        /// </summary>
        public void SetActiveChildWindow(Window childWindow)
        {
            childWindows.Add(childWindow);
            childWindow.Closed += new EventHandler(childWindow_Closed);
        }

        void childWindow_Closed(object sender, EventArgs e)
        {
            (sender as Window).Closed -= new EventHandler(childWindow_Closed);
            childWindows.Remove(sender as Window);
        }



    }
}
