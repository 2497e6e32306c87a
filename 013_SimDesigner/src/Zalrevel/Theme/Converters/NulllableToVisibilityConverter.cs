/*
 * WPF binding converter that collapses an element, so it takes no layout space, when the bound
 * value is null, and shows it otherwise.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Zalrevel.Theme.Converters
{
    public class NulllableToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only null collapses; an empty string, zero or false still give Visible.
            return value == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a TwoWay binding throws when it tries to write back.
            throw new NotSupportedException();
        }

        #endregion
    }
}
