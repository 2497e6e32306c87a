/*
 * Extends the Caliburn.Micro window manager with ways to open views as child windows owned by the
 * active window, as free-standing ExternalWindow hosts, or as rooted windows, and keeps a static
 * count of open external windows. Each Show method locates the view for a model, binds them and
 * binds the window title to DisplayName, falling back to a one-way binding when the two-way one
 * throws. Child and rooted windows are tied to their models by the nested WindowConductor, which
 * activates the model and keeps window closing and view-model deactivation in step. External
 * windows activate the model directly and leave closing and counting to ExternalWindow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Caliburn.Micro;
using Microsoft.Win32;
using SimDesigner.Views;
using Execute = Caliburn.Micro.Execute;

namespace SimDesigner
{
    public class WindowManagerEx : WindowManager, IWindowManagerEx
    {
        /// <summary>
        /// Shared by all instances and changed only through AddExternalWindow and
        /// RemoveExternalWindow.
        /// </summary>
        private static int externalWindowCounter = 0;
        public virtual Window ShowDialog(object rootModel, object context = null)
        {
            // The window is opened with Show rather than as a modal dialog, so this returns at
            // once with the open window.
            var view = (Window)EnsureExternalChildWindow(rootModel, ViewLocator.LocateForModel(rootModel, null, context));
            ViewModelBinder.Bind(rootModel, view, context);

            if (rootModel is IHaveDisplayName && !ConventionManager.HasBinding(view, Window.TitleProperty))
            {
                try
                {
                    var binding = new Binding("DisplayName") { Mode = BindingMode.TwoWay };
                    view.SetBinding(Window.TitleProperty, binding);
                }
                catch(Exception)
                {
                    var binding = new Binding("DisplayName") { Mode = BindingMode.OneWay };
                    view.SetBinding(Window.TitleProperty, binding);
                }
            }

            // The conductor is created only for its side effects; its event subscriptions on the
            // model and window keep it reachable, and true marks it modal.
            new WindowConductor(rootModel, view, true);

            view.Show();
            return view;
        }

        public virtual void ShowRootedWindow(bool isModal, object rootModel, object context = null)
        {
            // EnsureWindow comes from the Caliburn base class; this method does not show the
            // window, so the caller must.
            var view = (Window)EnsureWindow(rootModel, ViewLocator.LocateForModel(rootModel, null, context), true);
            ViewModelBinder.Bind(rootModel, view, context);

            if (rootModel is IHaveDisplayName && !ConventionManager.HasBinding(view, Window.TitleProperty))
            {
                try
                {
                    var binding = new Binding("DisplayName") { Mode = BindingMode.TwoWay };
                    view.SetBinding(Window.TitleProperty, binding);
                }
                catch (Exception)
                {
                    var binding = new Binding("DisplayName") { Mode = BindingMode.OneWay };
                    view.SetBinding(Window.TitleProperty, binding);
                }
            }

            // The caller's isModal flag is passed on to the conductor.
            new WindowConductor(rootModel, view, isModal);
        }

        public virtual void ShowRootedExternalChildWindow(bool isModal, object rootModel, object context = null)
        {
            // Same flow as ShowDialog, but the caller's isModal flag reaches the conductor and the
            // window is not returned.
            var view = (Window)EnsureExternalChildWindow(rootModel, ViewLocator.LocateForModel(rootModel, null, context));
            ViewModelBinder.Bind(rootModel, view, context);

            if (rootModel is IHaveDisplayName && !ConventionManager.HasBinding(view, Window.TitleProperty))
            {
                try
                {
                    var binding = new Binding("DisplayName") { Mode = BindingMode.TwoWay};

                    view.SetBinding(Window.TitleProperty, binding);
                }
                catch (Exception)
                {
                    var binding = new Binding("DisplayName") { Mode = BindingMode.OneWay };

                    view.SetBinding(Window.TitleProperty, binding);
                }
            }

            new WindowConductor(rootModel, view, isModal);

            view.Show();
        }

        public virtual void ShowRootedExternalWindow(bool isModal, object rootModel, Window parentWindow, object context = null)
        {
            ExternalWindow view = (ExternalWindow)EnsureExternalWindow(rootModel, ViewLocator.LocateForModel(rootModel, null, context), parentWindow);

            // The model is bound to the content element, not the window; ExternalWindow later
            // reads IEditable and Screen from that element's DataContext.
            ViewModelBinder.Bind(rootModel, view.Content as FrameworkElement, context);

            // The title is bound through DependencyPropertyHoster.TitleProperty on the window,
            // with the content's DataContext as source, instead of through Window.Title.
            if (rootModel is IHaveDisplayName && !ConventionManager.HasBinding(view.Content as FrameworkElement, DependencyPropertyHoster.TitleProperty))
            {
                try
                {
                    Binding b = new Binding("DisplayName") { Mode = BindingMode.TwoWay };
                    b.Source = (view.Content as FrameworkElement).DataContext;
                    BindingOperations.SetBinding(view, DependencyPropertyHoster.TitleProperty, b);
                }
                catch (Exception)
                {
                    Binding b = new Binding("DisplayName") { Mode = BindingMode.OneWay };
                    b.Source = (view.Content as FrameworkElement).DataContext;
                    BindingOperations.SetBinding(view, DependencyPropertyHoster.TitleProperty, b);
                }
            }

            // No WindowConductor is created here, so activation is done directly, no deactivation
            // handler is attached and the activation task is not awaited.
            var activatable = rootModel as IActivate;
            if (activatable != null)
            {
                activatable.ActivateAsync();
            }
            view.Show();
        }

        protected virtual Window EnsureExternalWindow(object rootModel, object view, Window parentWindow)
        {
            // Content_Loaded, Window_Closing and the size handlers are wired here, so an
            // ExternalWindow gets its sizing, geometry restore and counter updates only when
            // created through this method.
            var window = new ExternalWindow();

            if (rootModel is Caliburn.Micro.Screen)
            {
                window.Title = (rootModel as Caliburn.Micro.Screen).DisplayName;
            }
            if (view != null)
            {
                // A view that is not a Control leaves element null.
                var element = view as Control;
                window.Content = element;
                (window.Content as FrameworkElement).DataContext = rootModel;
                
                window.Closing += window.Window_Closing;

                element.Loaded += window.Content_Loaded;
                element.SizeChanged += window.ExternalWindow_SizeChanged;
                element.LayoutUpdated += window.ExternalWindow_LayoutUpdated;
            }
            else
            {
                // Without a located view, a ViewWrapper is used and none of the ExternalWindow
                // handlers are attached, so neither the counter nor size tracking applies.
                window.Content = new ViewWrapper() { DataContext = rootModel };
            }

            return window;
        }
        protected virtual Window EnsureExternalChildWindow(object model, object view)
        {
            // A located view that is already a Window is used directly; anything else is wrapped
            // in a CustomChildWindow flagged as generated.
            if (!(view is Window window))
            {
                window = new CustomChildWindow { Content = view };
                window.SetValue(View.IsGeneratedProperty, true);
            }

            // The owner is whichever window is active at call time, so the new window stays above
            // it; an ExternalWindow owner also records the child so it closes it from its own
            // Window_Closing.
            var parent = GetActiveWindow();
            window.Owner = parent;

            if (parent is ExternalWindow)
            {
                (parent as ExternalWindow).SetActiveChildWindow(window);
            }

            return window;
        }

        /// <summary>
        /// Returns the first window in Application.Current.Windows that has content and is active,
        /// otherwise MainWindow, and null when there is no Application; an active window with null
        /// content is skipped.
        /// </summary>
        public static Window GetActiveWindow()
        {
            if (Application.Current == null)
            {
                return null;
            }
            foreach (Window w in Application.Current.Windows)
            {
                if (w.Content != null && w.IsActive)
                {
                    return w;
                }
            }

            return Application.Current.MainWindow;
        }

        /// <summary>
        /// Links one window to its model: it activates the model on construction, runs Close when
        /// the model is closed, and for guarded CustomChildWindows asks the model before the window
        /// may close. The deactivatingFromView and deactivateFromViewModel flags stop each side
        /// from re-triggering the other, and actuallyClosing lets a close started by code skip the
        /// guard.
        /// </summary>
        class WindowConductor
        {
            bool deactivatingFromView;
            bool deactivateFromViewModel;
            bool actuallyClosing;
            bool isModal;

            readonly ContentControl view;
            readonly object model;
            UIElement overlay;

            public WindowConductor(object model, ContentControl view, bool isModal)
            {
                this.model = model;
                this.view = view;
                this.isModal = isModal;

                var activatable = model as IActivate;
                if (activatable != null)
                {
                    activatable.ActivateAsync();
                }

                var deactivatable = model as IDeactivate;
                if (deactivatable != null)
                {
                    deactivatable.Deactivated += Deactivated;
                }

                // The guard is hooked only for CustomChildWindow views; other windows close
                // without asking the model.
                if ((model is IGuardClose) && (view is CustomChildWindow))
                {
                    (view as CustomChildWindow).Closing += Closing;
                }
            }

            void AddWindow()
            {
                var layoutRoot = this.GetLayoutRoot();
                if (layoutRoot != null && this.isModal)
                {
                    this.CreateOverlay();
                    layoutRoot.Children.Add(this.overlay);
                }

            }

            /// <summary>
            /// The overlay is removed only when the view itself was found among the layout root's
            /// children.
            /// </summary>
            void RemoveWindow()
            {
                var layoutRoot = this.GetLayoutRoot();
                if (layoutRoot != null && layoutRoot.Children.Contains(view))
                {
                    layoutRoot.Children.Remove(view);
                    if(this.isModal && layoutRoot.Children.Contains(this.overlay))
                    {
                        layoutRoot.Children.Remove(this.overlay);
                    }
                }
            }

            /// <summary>
            /// Starts at MainWindow, or at the active window's content for CustomChildWindow views,
            /// and scans its children from last to first for a Grid. If none is a Grid, the loop
            /// leaves the first child in actualLayoutRoot, which is returned if it is a Panel;
            /// otherwise the start element is used when it is a Panel. Example: children StackPanel
            /// then Border returns the StackPanel.
            /// </summary>
            Panel GetLayoutRoot()
            {
                DependencyObject layoutRoot = Application.Current.MainWindow;
                if (this.view is CustomChildWindow)
                {
                    layoutRoot = GetActiveWindow().Content as DependencyObject;
                }

                DependencyObject actualLayoutRoot = null;
                int cnt = VisualTreeHelper.GetChildrenCount(layoutRoot);
                for (int i = cnt - 1; i >= 0
                    && !((actualLayoutRoot = VisualTreeHelper.GetChild(layoutRoot, i)) is Grid);
                    i--)
                {
                    // do nothing
                }

                // Fallback to visual root
                if (!(actualLayoutRoot is Panel))
                    actualLayoutRoot = layoutRoot as Panel;

                return actualLayoutRoot as Panel;
            }

            void CreateOverlay()
            {
                if (this.overlay == null)
                {
                    FrameworkElement layoutRoot = Application.Current.MainWindow;
                    if (this.view is CustomChildWindow)
                    {
                        layoutRoot = GetActiveWindow().Content as FrameworkElement;
                    }

                    // The overlay is a grey rectangle at 85 percent opacity sized to the layout
                    // root's current size; it is created once and reused.
                    this.overlay = new System.Windows.Shapes.Rectangle()
                    {
                        Width = layoutRoot.ActualWidth,
                        Height = layoutRoot.ActualHeight,
                        Fill = new SolidColorBrush(Color.FromArgb(255, 102, 102, 102)),
                        Opacity = 0.85
                    };
                }
            }

            /// <summary>
            /// Clears the editing flag of an IEditable data context, takes a child window out of
            /// its layout root, then deactivates the model unless the model started the close.
            /// </summary>
            void Close()
            {
                var editable = (view.Content as FrameworkElement).DataContext as IEditable;
                if (editable != null)
                {
                    editable.IsEditingNow = false;
                }

                if (this.view is CustomChildWindow)
                {
                    this.RemoveWindow();
                }
                this.Closed();
            }

            void Closed()
            {
                // When the close began in Deactivated, the model is already closing, so
                // deactivating it again is skipped.
                if (deactivateFromViewModel) return;

                var deactivatable = (IDeactivate)model;
                // The flag is reset as soon as DeactivateAsync returns, so it covers only
                // Deactivated calls made synchronously within that call.
                deactivatingFromView = true;
                deactivatable.DeactivateAsync(true);
                deactivatingFromView = false;
            }

            Task Deactivated(object sender, DeactivationEventArgs e)
            {
                // Deactivation without closing keeps the window open and the subscription in
                // place.
                if (!e.WasClosed)
                {
                    return Task.CompletedTask;
                }

                ((IDeactivate)model).Deactivated -= Deactivated;

                // A close started from Closed is already handled, so only a close the model began
                // itself goes on to Close.
                if (deactivatingFromView) return Task.CompletedTask;

                deactivateFromViewModel = true;
                actuallyClosing = true;
                Close();
                actuallyClosing = false;
                deactivateFromViewModel = false;
                return Task.CompletedTask;
            }

            /// <summary>
            /// Runs only for guarded CustomChildWindows. A close already cancelled is left alone,
            /// and a close marked by actuallyClosing is let through once with the flag cleared;
            /// otherwise the model's CanCloseAsync decides.
            /// </summary>
            async void Closing(object sender, CancelEventArgs e)
            {
                if (e.Cancel)
                {
                    return;
                }

                var guard = (IGuardClose)model;

                if (actuallyClosing)
                {
                    actuallyClosing = false;
                    return;
                }

                if (await guard.CanCloseAsync())
                {
                    // Close runs on the UI thread with actuallyClosing set, so a Closing raised
                    // during it passes straight through.
                    Execute.OnUIThread(() => { actuallyClosing = true; Close(); });
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        public static event EventHandler<EventArgs> ExternalWindowsChanged;
        /// <summary>
        /// Each change raises ExternalWindowsChanged with a null sender; listeners read the new
        /// count through GetExternalWindowCounter or IsExternalWindowsOpen.
        /// </summary>
        public static void AddExternalWindow()
        {
            externalWindowCounter++;
            if (ExternalWindowsChanged != null)
            {
                ExternalWindowsChanged(null, new EventArgs());
            }
        }

        public static void RemoveExternalWindow()
        {
            externalWindowCounter--;
            if (ExternalWindowsChanged != null)
            {
                ExternalWindowsChanged(null, new EventArgs());
            }

        }
        public static int GetExternalWindowCounter()
        {
            return externalWindowCounter;
        }

        public static bool IsExternalWindowsOpen
        {

            get { return externalWindowCounter > 0; }
        }
    }

}
