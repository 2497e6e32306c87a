/*
 * Turns a category into its translated display name and caches the result per category object for
 * as long as the converter lives; plain strings are translated directly and not cached.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SimDesigner.Converters
{
    public class CategoryConverter : IValueConverter
    {
        /// <summary>
        /// Keyed by category instance only, not by parameter, so the first successful lookup
        /// answers every later call for that category whatever parameter those calls pass.
        /// </summary>
        private Dictionary<CategoryType, string> map = new Dictionary<CategoryType, string>(50);

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                return Localization.TranslateCategory(value as string);
            }

            if (value is CategoryType)
            {
                string cached = null;
                if(map.TryGetValue(value as CategoryType, out cached))
                {
                    return cached;
                }

                var eventObj = value as CategoryType;
                if (eventObj != null)
                {
                    string res = null;
                    var paramStr = parameter as string;
                    // Only the "Name" parameter (any case) produces text; any other or missing
                    // parameter leaves res null, nothing is cached and UnsetValue is returned.
                    if (!string.IsNullOrEmpty(paramStr))
                    {
                        if (paramStr.Equals("Name", StringComparison.OrdinalIgnoreCase))
                        {
                            res = Localization.TranslateCategory( eventObj.DisplayName.PrimitiveValue );
                        }
                    }

                    // Empty translations are not cached, so they are tried again on the next call.
                    if (!string.IsNullOrEmpty(res))
                    {
                        map.Add(eventObj, res);
                        return res;
                    }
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
