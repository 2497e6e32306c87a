// Stand-in for the WPF platform part of Caliburn.Micro (Caliburn.Micro.Platform), which no
// served package holds: Caliburn.Micro.Core 5.0.258 lacks the bootstrapper, window manager,
// view location and binding. Only the members SimDesigner calls, with plain working behaviour:
// views are found by name (…ViewModel -> …View) in the assemblies of AssemblySource, and named
// elements are joined to the model's methods and properties of the same name; a model shown in a
// content control or as an item of an items control gets its own view, located and bound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Threading;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    /// <summary>The assemblies searched for views and parts.</summary>
    public static class AssemblySource
    {
        public static readonly IObservableCollection<Assembly> Instance = new BindableCollection<Assembly>();
    }

    /// <summary>Attached properties that tie a view to its model.</summary>
    public static class View
    {
        public static readonly DependencyProperty IsGeneratedProperty =
            DependencyProperty.RegisterAttached("IsGenerated", typeof(bool), typeof(View), new PropertyMetadata(false));

        /// <summary>
        /// Set on a content control, shows the model's view there, located and bound as for a
        /// window; text, numbers and elements are shown as they are.
        /// </summary>
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);

        static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only content controls are handled in this stub; Caliburn.Micro sets the content
            // property of any host element.
            if (!(d is ContentControl host))
                return;
            var model = e.NewValue;
            // Caliburn.Micro locates a view for every non-null model, so a string or number shows
            // its "Cannot find view" text there; this stub shows such values and elements
            // directly.
            if (model == null || model is UIElement || model is string || model.GetType().IsValueType)
            {
                host.Content = model;
                return;
            }
            var view = ViewLocator.LocateForModel(model, host, null);
            // A view shown before stands in another control: it moves here.
            if (view is FrameworkElement element && element.Parent is ContentControl oldHost && oldHost != host)
                oldHost.Content = null;
            ViewModelBinder.Bind(model, view, null);
            host.Content = view;
        }

        /// <summary>The item template of items controls whose items are models.</summary>
        internal static readonly DataTemplate ItemTemplate = CreateItemTemplate();

        static DataTemplate CreateItemTemplate()
        {
            var content = new FrameworkElementFactory(typeof(ContentControl));
            content.SetBinding(ModelProperty, new Binding());
            content.SetValue(Control.IsTabStopProperty, false);
            return new DataTemplate { VisualTree = content };
        }
    }

    /// <summary>Finds the view of a model by naming convention.</summary>
    public static class ViewLocator
    {
        public static Type LocateTypeForModelType(Type modelType, object context)
        {
            var viewName = modelType.FullName.Replace("ViewModels", "Views");
            if (viewName.EndsWith("ViewModel"))
                viewName = viewName.Substring(0, viewName.Length - "Model".Length);
            if (context != null)
                viewName = viewName.Substring(0, viewName.Length - "View".Length) + "." + context;
            var assemblies = AssemblySource.Instance.Concat(new[] { modelType.Assembly }).Distinct().ToList();
            var candidates = new List<string> { viewName };
            // A view may also stand in a sub-namespace named after it: Views.LifeCycleCol.View.
            if (context == null && viewName.EndsWith("View"))
            {
                candidates.Add(viewName.Substring(0, viewName.Length - "View".Length) + ".View");
            }
            return candidates.SelectMany(name => assemblies.Select(a => a.GetType(name, false))).FirstOrDefault(t => t != null);
        }

        public static UIElement LocateForModelType(Type modelType, DependencyObject displayLocation, object context)
        {
            var viewType = LocateTypeForModelType(modelType, context);
            if (viewType == null)
                return new TextBlock { Text = "Cannot find view for " + modelType + "." };
            return (UIElement)Activator.CreateInstance(viewType);
        }

        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            if (model is IViewAware aware && aware.GetView(context) is UIElement cached)
                return cached;
            return LocateForModelType(model.GetType(), displayLocation, context);
        }
    }

    /// <summary>
    /// Binds a model to its view: the view's DataContext becomes the model, and named elements
    /// are joined to the model's members of the same name (a button calls the method, a text box,
    /// toggle, selector, items or content control binds the property).
    /// </summary>
    public static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view == null)
                return;
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
                // In a window made around a view, the named elements are the view's.
                var scope = element is Window window && (bool)window.GetValue(View.IsGeneratedProperty) && window.Content is FrameworkElement content ? content : element;
                if (viewModel != null)
                    foreach (var named in NamedElements(scope).ToList())
                        ApplyConvention(viewModel, named);
            }
            if (viewModel is IViewAware aware)
                aware.AttachView(view, context);
        }

        static IEnumerable<FrameworkElement> NamedElements(DependencyObject root)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                if (child is FrameworkElement fe && !string.IsNullOrEmpty(fe.Name))
                    yield return fe;
                // A nested view is bound to its own model.
                if (child is UserControl)
                    continue;
                foreach (var inner in NamedElements(child))
                    yield return inner;
            }
        }

        static void ApplyConvention(object model, FrameworkElement element)
        {
            var type = model.GetType();
            if (element is System.Windows.Controls.Primitives.ButtonBase button)
            {
                // An action may be non-public, and may have optional parameters: it is called
                // with their defaults.
                var method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(m => m.Name == element.Name && m.GetParameters().All(p => p.IsOptional))
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (method != null)
                {
                    var arguments = method.GetParameters().Select(p => p.DefaultValue).ToArray();
                    button.Click += (s, e) => method.Invoke(model, arguments);
                    var guard = type.GetProperty("Can" + element.Name);
                    if (guard != null && guard.PropertyType == typeof(bool))
                        button.SetBinding(UIElement.IsEnabledProperty, new Binding(guard.Name));
                    return;
                }
            }
            var property = type.GetProperty(element.Name);
            if (property == null)
                return;
            var mode = property.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay;
            DependencyProperty target =
                element is TextBox ? TextBox.TextProperty :
                element is PasswordBox ? null :
                element is System.Windows.Controls.Primitives.ToggleButton ? System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty :
                element is ItemsControl ? ItemsControl.ItemsSourceProperty :
                element is TextBlock ? TextBlock.TextProperty :
                // A content control that already holds elements (a user control, say) keeps them.
                element is ContentControl content ? (content.Content is DependencyObject ? null : content.ContentTemplate == null && content.ContentTemplateSelector == null ? View.ModelProperty : ContentControl.ContentProperty) :
                element is System.Windows.Controls.Primitives.RangeBase ? System.Windows.Controls.Primitives.RangeBase.ValueProperty :
                null;
            if (target == null || ConventionManager.HasBinding(element, target))
                return;
            if (target == ItemsControl.ItemsSourceProperty)
            {
                mode = BindingMode.OneWay;
                var items = (ItemsControl)element;
                if (items.ItemTemplate == null && items.ItemTemplateSelector == null && string.IsNullOrEmpty(items.DisplayMemberPath) && !HoldsPlainValues(property.PropertyType))
                    items.ItemTemplate = View.ItemTemplate;
            }
            if (target == View.ModelProperty)
                mode = BindingMode.OneWay;
            element.SetBinding(target, new Binding(element.Name) { Mode = target == TextBlock.TextProperty ? BindingMode.OneWay : mode });
            if (element is System.Windows.Controls.Primitives.Selector selector)
            {
                // Caliburn.Micro also tries a Current prefix for the selected item; this stub
                // tries only Selected and Active.
                var selected = type.GetProperty("Selected" + Singular(element.Name)) ?? type.GetProperty("Active" + Singular(element.Name));
                if (selected != null)
                    selector.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(selected.Name) { Mode = BindingMode.TwoWay });
            }
        }

        /// <summary>Items that are text or values are shown as they are, not as models.</summary>
        static bool HoldsPlainValues(Type collectionType)
        {
            var itemType = collectionType.IsArray ? collectionType.GetElementType()
                : collectionType.IsGenericType ? collectionType.GetGenericArguments()[0] : null;
            return itemType != null && (itemType.IsValueType || itemType == typeof(string));
        }

        static string Singular(string name) => name.EndsWith("ies") ? name.Substring(0, name.Length - 3) + "y" : name.EndsWith("s") ? name.Substring(0, name.Length - 1) : name;
    }

    public static class ConventionManager
    {
        public static bool HasBinding(FrameworkElement element, DependencyProperty property)
            => element != null && BindingOperations.GetBindingBase(element, property) != null;
    }

    public interface IWindowManager
    {
        Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    /// <summary>Shows models in windows.</summary>
    public class WindowManager : IWindowManager
    {
        /// <summary>
        /// The settings dictionary is ignored here, whereas Caliburn.Micro applies each entry to
        /// the window property of that name; with no await the method completes synchronously.
        /// </summary>
        public virtual async Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, context).Show();
        }

        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context)
        {
            var view = EnsureWindow(rootModel, ViewLocator.LocateForModel(rootModel, null, context), isDialog);
            ViewModelBinder.Bind(rootModel, view, context);
            if (rootModel is IHaveDisplayName && !ConventionManager.HasBinding(view, Window.TitleProperty))
                view.SetBinding(Window.TitleProperty, new Binding("DisplayName") { Mode = BindingMode.TwoWay });
            // The activation task is not awaited here, unlike in Caliburn.Micro.
            if (rootModel is IActivate activate)
                activate.ActivateAsync();
            // Only Closed is handled in this stub; Caliburn.Micro also asks an IGuardClose model
            // on Closing and can cancel the close.
            if (rootModel is IDeactivate deactivate)
                view.Closed += (s, e) => deactivate.DeactivateAsync(true);
            return view;
        }

        protected virtual Window EnsureWindow(object model, object view, bool isDialog)
        {
            if (!(view is Window window))
            {
                window = new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
                window.SetValue(View.IsGeneratedProperty, true);
                var owner = InferOwnerOf(window);
                if (owner != null)
                {
                    window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    window.Owner = owner;
                }
                else
                    window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            return window;
        }

        protected virtual Window InferOwnerOf(Window window)
        {
            var application = Application.Current;
            if (application == null)
                return null;
            var active = application.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive) ?? application.MainWindow;
            return active == window ? null : active;
        }
    }

    /// <summary>Starts the application: container hooks, root view and lifetime events.</summary>
    public abstract class BootstrapperBase
    {
        bool isInitialized;

        protected Application Application { get; set; }

        public void Initialize()
        {
            if (isInitialized)
                return;
            isInitialized = true;
            PlatformProvider.Current = new XamlPlatformProvider();
            foreach (var assembly in SelectAssemblies())
                if (!AssemblySource.Instance.Contains(assembly))
                    AssemblySource.Instance.Add(assembly);
            Application = Application.Current;
            if (Application != null)
            {
                Application.Startup += OnStartup;
                Application.Exit += OnExit;
                Application.DispatcherUnhandledException += OnUnhandledException;
            }
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
            Configure();
        }

        protected virtual void Configure() { }

        protected virtual IEnumerable<Assembly> SelectAssemblies()
        {
            var entry = Assembly.GetEntryAssembly();
            return entry == null ? new[] { GetType().Assembly } : new[] { entry };
        }

        protected virtual object GetInstance(Type service, string key)
        {
            if (service == typeof(IWindowManager))
                return new WindowManager();
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service) => new[] { Activator.CreateInstance(service) };

        protected virtual void BuildUp(object instance) { }

        protected virtual void OnStartup(object sender, StartupEventArgs e) { }

        protected virtual void OnExit(object sender, EventArgs e) { }

        protected virtual void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) { }

        protected async Task DisplayRootViewForAsync<TViewModel>(IDictionary<string, object> settings = null)
        {
            var windowManager = IoC.Get<IWindowManager>();
            await windowManager.ShowWindowAsync(IoC.GetInstance(typeof(TViewModel), null), null, settings);
        }
    }

    /// <summary>Runs Execute.OnUIThread and friends on the WPF dispatcher.</summary>
    public class XamlPlatformProvider : IPlatformProvider
    {
        Dispatcher Dispatcher => Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;

        /// <summary>
        /// Always false in this stub; Caliburn.Micro reports whether the code runs in a designer.
        /// </summary>
        public bool InDesignMode => false;

        public bool PropertyChangeNotificationsOnUIThread => true;

        public void BeginOnUIThread(System.Action action) => Dispatcher.BeginInvoke(action);

        public Task OnUIThreadAsync(Func<Task> action)
            => Dispatcher.CheckAccess() ? action() : Dispatcher.InvokeAsync(action).Task.Unwrap();

        public void OnUIThread(System.Action action)
        {
            if (Dispatcher.CheckAccess()) action(); else Dispatcher.Invoke(action);
        }

        /// <summary>
        /// Returned unchanged here; Caliburn.Micro returns the content of a window it generated
        /// rather than the window itself.
        /// </summary>
        public object GetFirstNonGeneratedView(object view) => view;

        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            if (view is FrameworkElement element)
            {
                if (element.IsLoaded) handler(element);
                else element.Loaded += (s, e) => handler(element);
            }
        }

        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            if (view is FrameworkElement element)
            {
                EventHandler onUpdated = null;
                onUpdated = (s, e) => { element.LayoutUpdated -= onUpdated; handler(element); };
                element.LayoutUpdated += onUpdated;
            }
        }

        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            return ct =>
            {
                foreach (var view in views)
                {
                    var window = view as Window ?? Window.GetWindow(view as DependencyObject);
                    if (window != null)
                    {
                        if (dialogResult != null && window.IsLoaded && System.Windows.Interop.ComponentDispatcher.IsThreadModal)
                            window.DialogResult = dialogResult;
                        window.Close();
                        break;
                    }
                }
                return Task.CompletedTask;
            };
        }
    }
}
