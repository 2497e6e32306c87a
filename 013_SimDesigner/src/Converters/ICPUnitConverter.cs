using SimDesigner;
using System;
using System.Windows.Data;


namespace SimDesigner.Converters
{
    /// <summary>
    /// Converts an ICP value to the displayed unit (or back). 
    /// </summary>
    public class ICPUnitConverter : IValueConverter
    {      

        /// <summary>
        /// Converts a mmHg ICP value to the displayed value (can be mmHg or cmH2O, depending
        /// on the selected settings).
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">"Relative" converts a difference instead of an absolute value.</param>
        /// <param name="culture">The culture is not used.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed double; any other type or null throws, since the stored
            // ICP is held in mmHg.
            double ICP = (double)value;                       
            bool absoluteValue = true;

            string parameterString = (string)parameter;

            // Only the exact, case-sensitive "Relative" selects difference conversion; anything
            // else converts an absolute value.
            if (parameterString != null && parameterString.Equals("Relative"))
                absoluteValue = false;

            if (Globals.SettingsManager.Settings.ICPUnit == ICPUnitEnum.cmH2O)
                ICP = Tools.ICP_mmHg_To_cmH2O(ICP, absoluteValue);

            return ICP; 
        }


        /// <summary>
        /// Converts a displayed value (can be mmHg or cmH2O, depending
        /// on the selected settings) to a mmHg ICP value.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">"Relative" converts a difference instead of an absolute value.</param>
        /// <param name="culture">The culture is not used.</param>
        /// <returns>The mmHg value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double ICP = (double)value;            
            bool absoluteValue = true;

            string parameterString = (string)parameter;

            if (parameterString != null && parameterString.Equals("Relative"))
                absoluteValue = false;


            // Mirrors Convert with the same Relative rule, so an edited cmH2O value is turned back
            // into mmHg before it is stored.
            if (Globals.SettingsManager.Settings.ICPUnit == ICPUnitEnum.cmH2O)
                ICP = Tools.ICP_cmH2O_To_mmHg(ICP, absoluteValue);

            return ICP;
        }
    }
}
