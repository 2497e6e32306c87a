/*
 * Declares a contract whose Convert folds an array of values into one object and whose ConvertBack
 * splits one value into an array matching the given target types.
 */
using System;

namespace SimDesigner
{
	public interface IMultiValueConverter
	{
		object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture);
		object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture);
	}

}
