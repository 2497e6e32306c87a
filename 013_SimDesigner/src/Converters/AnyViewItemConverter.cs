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
    /// Caches one translated name per view item instance. The cache lives as long as this converter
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
                // A cached hit ignores the parameter, so one instance serving both "Name" and
                // "FullName" bindings returns whichever value was stored first.
                if (map.TryGetValue(orgViewItem, out cached))
                {
                    return cached;
                }

                string res = null;
                var paramStr = parameter as string;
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
                        orgViewItem.PropertyChanged += orgViewItem_PropertyChanged;
                        map.Add(orgViewItem, res);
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
                // On any property change the entry is rebuilt as the full name, or an empty string
                // when no choice is selected. This happens even when the cache first held the
                // "Name" translation.
                var expectedStr = !string.IsNullOrEmpty(orgViewItem.ChoiceSelectedElement) ? Tools.FullName(orgViewItem) : "";
                map.TryGetValue(orgViewItem, out existingValue);
                if(existingValue != expectedStr)
                {
                    map.Remove(sender);
                    map.Add(orgViewItem, expectedStr);
                }
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
