/*
 * Converts a string to a bool by a case-insensitive prefix test against the first part of a
 * "compareWith/compareBack" parameter, and converts back: true writes the compareWith text and
 * false writes compareBack. A compareWith starting with "NULL" stands for a null value in both
 * directions.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SimDesigner.Converters
{
    public class StringToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Without a string parameter, the comparison text is "TRUE" and there is no compareBack.
        /// For "Yes/No" it returns "Yes" and sets compareBack to "No".
        /// </summary>
        private string ParseParameter( object parameter, out string compareBack)
        {
            compareBack = null;

            if ( parameter == null || !(parameter is string) )
            {
                return "TRUE";
            }

            var splitted = (parameter as string).Split('/');

            if ( splitted.Count() < 1 )
            {
                return "TRUE";
            }

            var compareWith = splitted[0];

            if ( splitted.Count() > 1 )
            {
                compareBack = splitted[1];
            }

            return compareWith;
        }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
        {
            string compareBack;
            var compareWith = ParseParameter( parameter, out compareBack);


            if (value == null)
            {
                // A null value is true only when the comparison text starts with "NULL", as with
                // the parameter "Null/Set".
                return compareWith.StartsWith( "NULL", StringComparison.OrdinalIgnoreCase);
            }

            if (value is string)
            {
                return ((string) value).StartsWith(compareWith, StringComparison.OrdinalIgnoreCase);
            }

            throw new ArgumentException("The NullToBoolConverter class only converts string type, not " + value.ToString());
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                string compareBack;
                var compareWith = ParseParameter(parameter, out compareBack);

                if ((bool) value)
                {
                    return compareWith.StartsWith("NULL", StringComparison.OrdinalIgnoreCase) ? null : compareWith;
                }
                else
                {
                    // When no compareBack part is given, a false value leaves the source untouched
                    // by returning UnsetValue.
                    return compareBack ?? DependencyProperty.UnsetValue;
                }
            }

            throw new ArgumentException("The NullToBoolConverter class only converts bool type, not " + value.ToString());
        }
    }
}
