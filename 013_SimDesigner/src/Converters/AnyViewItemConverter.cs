using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;
using SimDesigner.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SimDesigner.Converters
{
    /// <summary>
    /// Caches one translated name per view item instance and parameter. The cache lives as long as this converter
    /// and holds its items through the event handler and dictionary.
    /// </summary>
    public class AnyViewItemConverter : IValueConverter
    {
        private Dictionary<object, string> map = new Dictionary<object, string>(100);

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                return value as string;
            }

            if (value is AnyViewItemType)
            {
                AnyViewItemType orgViewItem = value as AnyViewItemType;
      
                string cached = null;
                var paramStr = parameter as string;
                // Entries are keyed by item and parameter, so "Name" and "FullName" bindings
                // served by one instance keep separate values.
                var key = Tuple.Create<object, string>(orgViewItem, (paramStr ?? "").ToLowerInvariant());
                if (map.TryGetValue(key, out cached))
                {
                    return cached;
                }

                string res = null;
                if (!string.IsNullOrEmpty(paramStr))
                {
                    if (paramStr.Equals("Name", StringComparison.OrdinalIgnoreCase))
                    {
                        res = Localization.TranslateEventId( orgViewItem.EventId());
                    }
                    else if (paramStr.Equals("FullName", StringComparison.OrdinalIgnoreCase))
                    {
                        res = Tools.FullName(orgViewItem);
                    }
                }

                if (!string.IsNullOrEmpty(res))
                {
                    // Custom events are never cached, so their names are recomputed on every call.
                    if (!IdPrefix.IsCustomEvent(orgViewItem.EventId()))
                    {
                        orgViewItem.PropertyChanged -= orgViewItem_PropertyChanged;
                        orgViewItem.PropertyChanged += orgViewItem_PropertyChanged;
                        map.Add(key, res);
                    }
                    return res;
                }
            }

            return DependencyProperty.UnsetValue;
        }

        private void orgViewItem_PropertyChanged( object sender, PropertyChangedEventArgs e)
        {
            var orgViewItem = sender as AnyViewItemType;
            if(orgViewItem != null && e != null)
            {
                string existingValue = null;
                // On any property change the "FullName" entry is rebuilt as the full name, or an empty string
                // when no choice is selected. The "Name" entry is dropped and recomputed on the next call.
                var fullNameKey = Tuple.Create<object, string>(orgViewItem, "fullname");
                var expectedStr = !string.IsNullOrEmpty(orgViewItem.ChoiceSelectedElement) ? Tools.FullName(orgViewItem) : "";
                map.TryGetValue(fullNameKey, out existingValue);
                if(existingValue != expectedStr)
                {
                    map.Remove(fullNameKey);
                    map.Add(fullNameKey, expectedStr);
                }
                map.Remove(Tuple.Create<object, string>(orgViewItem, "name"));
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
