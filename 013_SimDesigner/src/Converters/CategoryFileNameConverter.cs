/*
 * Derives a short display name for a category icon. An existing file path is cut to its file name
 * without extension, and an embedded icon resource name loses its namespace prefix, the
 * "icon_event_" part and its supported file extension. Other strings come back unchanged;
 * non-strings give UnsetValue.
 */
using SimDesigner.ViewModels;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SimDesigner.Converters
{
    public class CategoryFileNameConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                var name = value as string;
                if (File.Exists(name))
                {
                    return Path.GetFileNameWithoutExtension(name);
                }
                else if (name.StartsWith("SimDesigner.Resources.Images.CategoryIcons.icon_event_", StringComparison.OrdinalIgnoreCase))
                {
                    // For example "SimDesigner.Resources.Images.CategoryIcons.icon_event_fire.png"
                    // becomes "fire.png" here, then "fire" once a matching ".png" entry in the
                    // supported list is cut off.
                    name = name.Substring("SimDesigner.Resources.Images.CategoryIcons.".Length + "icon_event_".Length);
                    var extension = IconBrowserDialogViewModel.supportedFiles.FirstOrDefault(ext => {
                        return name.EndsWith(ext, StringComparison.OrdinalIgnoreCase);
                    });
                    name = name.Substring(0, name.Length - extension.Length);
                }

                return name;
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
