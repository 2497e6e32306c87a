/*
 * Undoes vertical scroll jumps in the nearest ScrollViewer above the element, such as a jump
 * caused by a click. Loading finds the viewer and hooks its scroll events and a mouse-down timer
 * on its content; unloading unhooks them. A vertical change is reverted if it comes within 700 ms
 * of a click, or if it exceeds 30 px while the pointer is over 200 px from the viewer's right
 * edge.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using System.Windows.Controls;
using System.Windows.Input;

namespace SimDesigner
{
    public class RevertScrollBehavior : Behavior<FrameworkElement>
    {
        ScrollViewer scrollControl = null;

        /// <summary>
        /// Set just before a corrective scroll so the ScrollChanged it raises is skipped rather
        /// than reverted again.
        /// </summary>
        bool calledByRevert = false;
        /// <summary>
        /// Starts at construction time, so scrolls in the first 700 ms also count as following a
        /// click.
        /// </summary>
        DateTime lastTimeClicked = DateTime.Now;

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // With no ScrollViewer above the element nothing is hooked, and unloading does
            // nothing.
            scrollControl = Tools.SearchUpVisualTree<ScrollViewer>(AssociatedObject);

            if (scrollControl != null)
            {
                scrollControl.ScrollChanged += ScrollControl_ScrollChanged;

                if (scrollControl.Content is FrameworkElement)
                {
                    var item = scrollControl.Content as FrameworkElement;
                    item.PreviewMouseDown += RevertScrollListBoxBehavior_PreviewMouseDown;
                }
                   
            }
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            if (scrollControl != null)
            {
                scrollControl.ScrollChanged -= ScrollControl_ScrollChanged;

                if (scrollControl.Content is FrameworkElement)
                {
                    var item = scrollControl.Content as FrameworkElement;
                    item.PreviewMouseDown -= RevertScrollListBoxBehavior_PreviewMouseDown;
                }
            }
        }

        private void RevertScrollListBoxBehavior_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            lastTimeClicked = DateTime.Now;
        }

        private void ScrollControl_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            FrameworkElement scrollControl = sender as FrameworkElement;
            double distanceFromRight = 0;

            try
            {
                // Pointer at X 50 in a 400 px wide viewer gives 350, which is over 200 px from the
                // edge.
                distanceFromRight = Math.Abs(Mouse.GetPosition(scrollControl).X - scrollControl.ActualWidth);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return;
            }

            //Dont run this code when scrolling horisontally
            if (e.VerticalChange == 0)
                return;

            if (calledByRevert)
            {
                //This must be something scrolled by calling ScrollToVerticalOffset below. Reset notifier and skip.
                calledByRevert = false;
                return;
            }

            // Scroll backwards shortly after a click, or if the distance to the right of the scrolling viewer is larger than 200 px and the change is larger than 30px
            // This will avoid the scrolling viewer to flicker when scrolling with the scrollbar 
            if ((DateTime.Now - lastTimeClicked).TotalMilliseconds < 700 || (distanceFromRight > 200 && Math.Abs(e.VerticalChange) > 30))
            {
                // Offsets under 0.21, that is at the top, are left alone.
                if (!(e.VerticalOffset < 0.21))
                {
                    calledByRevert = true;
                    // An offset of 500 after a +120 change goes back to 380.
                    this.scrollControl.ScrollToVerticalOffset(e.VerticalOffset - e.VerticalChange);
                }
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
        }
    }
}
