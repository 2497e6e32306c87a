// Stand-in for Microsoft.Xaml.Behaviors (Microsoft.Xaml.Behaviors.Wpf), which no served package
// holds: the behaviour and targeted trigger-action bases SimDesigner derives from.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior : Freezable
    {
        readonly Type associatedType;
        DependencyObject associatedObject;

        protected Behavior(Type associatedType) { this.associatedType = associatedType; }

        public DependencyObject AssociatedObject => associatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
                return;
            if (associatedObject != null)
                throw new InvalidOperationException("The behavior is already attached.");
            if (dependencyObject != null && !associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException("The behavior can't be attached to " + dependencyObject.GetType() + ".");
            associatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            associatedObject = null;
        }

        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>An action run by a trigger, against a target element (by default the one it is attached to).</summary>
    public abstract class TriggerAction : Freezable
    {
        DependencyObject associatedObject;

        public DependencyObject AssociatedObject => associatedObject;

        /// <summary>
        /// Unlike the library, which throws when the action is already attached to another object
        /// or when the object is not of the required type, this stub checks nothing, so a second
        /// Attach silently replaces the associated object.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            associatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            associatedObject = null;
        }

        protected abstract void Invoke(object parameter);
        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class TargetedTriggerAction<T> : TriggerAction where T : class
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register("TargetObject", typeof(object), typeof(TargetedTriggerAction<T>), new PropertyMetadata(null));

        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.Register("TargetName", typeof(string), typeof(TargetedTriggerAction<T>), new PropertyMetadata(null));

        public object TargetObject
        {
            get => GetValue(TargetObjectProperty);
            set => SetValue(TargetObjectProperty, value);
        }

        public string TargetName
        {
            get => (string)GetValue(TargetNameProperty);
            set => SetValue(TargetNameProperty, value);
        }

        /// <summary>TargetObject when set, else the element named TargetName, else the associated object.</summary>
        protected T Target
        {
            get
            {
                if (TargetObject != null)
                    return TargetObject as T;
                if (!string.IsNullOrEmpty(TargetName) && AssociatedObject is FrameworkElement element)
                    return element.FindName(TargetName) as T;
                return AssociatedObject as T;
            }
        }
    }
}
