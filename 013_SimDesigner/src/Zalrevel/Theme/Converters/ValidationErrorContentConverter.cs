/*
 * WPF binding converter that turns a list of validation errors into the content of the first error
 * for display, or into UnsetValue when there is no error.
 */
using System;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;

namespace Zalrevel.Theme.Converters
{
    public class ValidationErrorContentConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The as-cast gives null for any other type, such as a List of errors, and that case
            // falls to UnsetValue.
            ReadOnlyCollection<ValidationError> ValidationErrors = value as ReadOnlyCollection<ValidationError>;

            if (ValidationErrors != null && ValidationErrors.Count > 0)
            {
                return ValidationErrors[0].ErrorContent;
            }
            else
            {
                // UnsetValue makes the binding use its FallbackValue, or the property's default
                // when none is set.
                return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a TwoWay binding throws when it tries to write back.
            throw new NotSupportedException();
        }

        #endregion
    }
}
