using SimDesigner;
using System;
using System.Windows.Data;


namespace SimDesigner.Converters
{
    /// <summary>
    /// Converts a temperature value to the displayed unit (or back). 
    /// </summary>
    public class TemperatureUnitConverter : IValueConverter
    {      

        /// <summary>
        /// Converts a celsius temperature to the displayed value (can be celsius or fahrenheit, depending
        /// on the selected settings).
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">"Relative" converts a temperature difference instead of an absolute temperature.</param>
        /// <param name="culture">The culture is not used.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed double; any other type, including an int or null, throws
            // here, as the binding source is expected to hold the stored celsius value.
            double temperature = (double)value;                       
            bool absoluteTemperature = true;

            string parameterString = (string)parameter;

            // Any parameter other than the exact, case-sensitive string "Relative" is treated as
            // an absolute temperature.
            if (parameterString != null && parameterString.Equals("Relative"))
                absoluteTemperature = false;

            // With celsius selected the value passes through unchanged, so the setting decides the
            // displayed unit at each call.
            if (Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Fahrenheit)
                temperature = Tools.CelsiusToFahrenheit(temperature, absoluteTemperature);

            return temperature; 
        }


        /// <summary>
        /// Converts a displayed value (can be celsius or fahrenheit, depending
        /// on the selected settings) to a celsius temperature.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">"Relative" converts a temperature difference instead of an absolute temperature.</param>
        /// <param name="culture">The culture is not used.</param>
        /// <returns>The celsius value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double temperature = (double)value;            
            bool absoluteTemperature = true;

            string parameterString = (string)parameter;

            if (parameterString != null && parameterString.Equals("Relative"))
                absoluteTemperature = false;


            // This mirrors Convert and must use the same Relative rule, otherwise a value typed
            // back would not round-trip to the stored celsius value.
            if (Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Fahrenheit)
                temperature = Tools.FahrenheitToCelsius(temperature, absoluteTemperature);

            return temperature;
        }
    }
}
