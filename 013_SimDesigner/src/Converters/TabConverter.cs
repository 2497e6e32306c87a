/*
 * Builds WPF tab items from a bound collection and measures their content so a tab control can
 * size itself to its largest page. TabConverter wraps each ITabItem in a TabItem whose header is
 * the item's description and whose content applies the ControlTemplate passed as parameter.
 * EqualTabsSizeConverter then measures each tab's content with unlimited space and returns the
 * largest width or height plus a margin of 10. A parameter other than "width" or "height" gives
 * UnsetValue, and a missing parameter means height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SimDesigner.Converters
{
    public class TabConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var template = parameter as ControlTemplate;

            if (template == null)
            {
                throw new Exception("Argument to tab converter must be a control template");
            }

            var enumerable = value as System.Collections.IEnumerable;

            if (enumerable != null)
            {
                var tabs = new List<TabItem>();
                // Every element must implement ITabItem, because foreach casts each one; the item
                // becomes the tab's DataContext so the template binds to it.
                foreach (ITabItem item in enumerable)
                {
                    tabs.Add(new TabItem()
                    {
                        Header = item.Description,
                        DataContext = item,
                        Content = new ContentControl() { Template = template }
                    });
                }
                return tabs;
            }

            return null;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class EqualTabsSizeConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var tabs = value as IEnumerable<System.Windows.FrameworkElement>;
            var orientation = parameter as string ?? "height";

            if (tabs == null || (!orientation.Equals("width", StringComparison.OrdinalIgnoreCase) && !orientation.Equals("height", StringComparison.OrdinalIgnoreCase)))
            {
                return DependencyProperty.UnsetValue;
            }

            // int.MaxValue in both directions lets each element report its natural size without
            // constraint.
            var initSize = new System.Windows.Size(int.MaxValue, int.MaxValue);

            // With desired heights of 120 and 180 and no parameter, the result is 190.0, since
            // height is the default and 10 is added to the largest value.
            var maxSize = tabs.Select(i=>(i as TabItem).Content as FrameworkElement)
                              .Where(fe=> fe != null)
                              .Max(fe =>
                              {
                                  fe.Measure(initSize);
                                  return orientation.Equals("width", StringComparison.OrdinalIgnoreCase) ? fe.DesiredSize.Width : fe.DesiredSize.Height;
                              }) + 10;

            return maxSize;
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
