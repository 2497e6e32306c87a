/*
 * Maps a bool or a uint to Visible or Collapsed for XAML bindings; a string parameter starting
 * with "Neg" (any case) inverts the mapping, and other value types yield UnsetValue so the binding
 * uses its fallback.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SimDesigner.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or non-string parameter leaves the mapping un-negated.
            bool negated = parameter != null && parameter is string ? (parameter as string).StartsWith("Neg", StringComparison.OrdinalIgnoreCase) : false;

            if (value is bool)
            {
                if (negated)
                {
                    return (bool)value ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    return (bool)value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            
            if (value is uint)
            {
                if (negated)
                {
                    // For uint, zero counts as false: with "Neg", 0 gives Visible and 5 gives
                    // Collapsed.
                    return (uint)value <= 0 ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    return (uint)value > 0 ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
