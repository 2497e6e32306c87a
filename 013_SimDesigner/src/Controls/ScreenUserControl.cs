/*
 * Base user control that keeps its texts localized while its data context changes. It listens to
 * the current data context's property-change notifications and marks the translation dirty on any
 * change, so the next layout pass calls Localization.LocalizeWindow once. A data context without
 * notifications is localized at once. Event handlers are detached on unload and attached again on
 * load.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telravio.Ui.Base.Bases.UserControls;

namespace SimDesigner.Controls
{
    public class ScreenUserControl : TelravioBaseUserControl
    {
        /// <summary>
        /// Set by data context or property changes and cleared by the next LayoutUpdated, so many
        /// changes between two layout passes lead to only one localization.
        /// </summary>
        private bool translationDirty = false;

        public ScreenUserControl()
            : base()
        {
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(ScreenUserControl_DataContextChanged);
            this.LayoutUpdated += new EventHandler(ScreenUserControl_LayoutUpdated);
            this.Unloaded += new RoutedEventHandler(ScreenControl_Unloaded);
            this.Loaded += new RoutedEventHandler(ScreenControl_Loaded);
        }

        private void ScreenControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching first means the attaches below never add a second copy, whether or not
            // Unloaded ran before. Removing a handler that is not attached has no effect.
            ScreenControl_Unloaded(sender, e);
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(ScreenUserControl_DataContextChanged);
            this.LayoutUpdated += new EventHandler(ScreenUserControl_LayoutUpdated);
            this.Unloaded += new RoutedEventHandler(ScreenControl_Unloaded);
        }

        private void ScreenUserControl_LayoutUpdated(object sender, EventArgs e)
        {
            if (translationDirty == true)
            {
                Localization.LocalizeWindow(this);
            }
            translationDirty = false;
        }

        private object lastDataContext = null;
        void ScreenUserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing from the previous context stops it from marking this control dirty
            // after it has been replaced.
            if (lastDataContext != null)
            {
                INotifyPropertyChanged inot = lastDataContext as INotifyPropertyChanged;
                if (inot != null)
                {
                    inot.PropertyChanged -= new PropertyChangedEventHandler(not_PropertyChanged);
                }
                lastDataContext = null;
            }

            if (DataContext != null)
            {
                INotifyPropertyChanged inot = this.DataContext as INotifyPropertyChanged;
                if (inot != null)
                {
                    inot.PropertyChanged += new PropertyChangedEventHandler(not_PropertyChanged);
                    // Localization is deferred to the next LayoutUpdated instead of running here.
                    translationDirty = true;
                }
                else
                {
                    // not notify on language change
                    Localization.LocalizeWindow(this);
                }
                // Kept so that the next data context change can unsubscribe from this object.
                lastDataContext = DataContext;
            }
        }

        /// <summary>
        /// All handlers are detached on unload. They are attached again when the control is
        /// loaded again.
        /// </summary>
        void ScreenControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContextChanged -= new DependencyPropertyChangedEventHandler(ScreenUserControl_DataContextChanged);
            this.LayoutUpdated -= new EventHandler(ScreenUserControl_LayoutUpdated);
            this.Unloaded -= new RoutedEventHandler(ScreenControl_Unloaded);
        }

        private void not_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            translationDirty = true;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // If the control cannot take focus, OnGotFocus does not run, so Activate is called
            // directly and still runs on a click.
            if (this.Focus() == false)
                Activate();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            Activate();
            base.OnGotFocus(e);
        }

        void Activate()
        {
        }
    }

}
