using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace SimDesigner
{
    /// <summary>
    /// Collects the validation errors of the controls inside one element. A view sets
    /// ValidationScope.Scope on its root to the view model's ValidationScope; the bindings below
    /// it that report errors (NotifyOnValidationError) then fill Errors. ValidateScope makes every
    /// binding in the scope validate its current value again.
    /// </summary>
    public class ValidationScope
    {
        public static readonly DependencyProperty ScopeProperty =
            DependencyProperty.RegisterAttached("Scope", typeof(ValidationScope), typeof(ValidationScope), new PropertyMetadata(null, OnScopeChanged));

        public static ValidationScope GetScope(DependencyObject d) => (ValidationScope)d.GetValue(ScopeProperty);
        public static void SetScope(DependencyObject d, ValidationScope value) => d.SetValue(ScopeProperty, value);

        FrameworkElement scopeElement;

        public ObservableCollection<ValidationError> Errors { get; } = new ObservableCollection<ValidationError>();

        public bool IsValid() => Errors.Count == 0;

        /// <summary>Updates the source of every binding in the scope, which runs its validation rules.</summary>
        public void ValidateScope()
        {
            if (scopeElement != null)
                Validate(scopeElement);
        }

        static void Validate(DependencyObject element)
        {
            var enumerator = element.GetLocalValueEnumerator();
            while (enumerator.MoveNext())
            {
                var expression = BindingOperations.GetBindingExpressionBase(element, enumerator.Current.Property);
                expression?.UpdateSource();
            }
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
                Validate(VisualTreeHelper.GetChild(element, i));
        }

        static void OnScopeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element))
                return;
            if (e.OldValue is ValidationScope old)
            {
                Validation.RemoveErrorHandler(element, old.OnError);
                old.scopeElement = null;
                old.Errors.Clear();
            }
            if (e.NewValue is ValidationScope scope)
            {
                scope.scopeElement = element;
                Validation.AddErrorHandler(element, scope.OnError);
            }
        }

        void OnError(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                if (!Errors.Contains(e.Error))
                    Errors.Add(e.Error);
            }
            else
                Errors.Remove(e.Error);
        }
    }
}
