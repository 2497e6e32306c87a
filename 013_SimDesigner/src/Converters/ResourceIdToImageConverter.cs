/*
 * Loads an image from the executing assembly's embedded resources, building the resource name from
 * the bound string or int and a comma-separated parameter. If no such resource exists and there is
 * no string parameter, it falls back to the string-based image lookup and then to the noimage
 * resource. With a string parameter it instead loads the parameter itself as a resource name, and
 * returns null if that is missing too.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace SimDesigner.Converters
{
    public class ResourceIdToImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value is string || value is int || value == null)
            {
                string input = value?.ToString();
                string prefix = parameter as string;
                var suffix = string.Empty;
                if(parameter != null)
                {
                    // Each comma part is read by its form: "modN" replaces an int value with value
                    // % N, a part starting with "." becomes the suffix, and any other part becomes
                    // the prefix. If no plain part appears, the prefix stays the whole parameter
                    // string. For example, value 7 with "Img.icon_,mod3,.png" gives
                    // "Img.icon_1.png".
                    foreach(var param in prefix.Split(','))
                    {
                        if (param.StartsWith("mod", StringComparison.OrdinalIgnoreCase) && value is int)
                        {
                            if (int.TryParse(param.Substring(3), out int mod))
                            {
                                var val = (int)value % mod;
                                input = val.ToString();
                            }
                        }
                        else if (param.StartsWith("."))
                        {
                            suffix = param;
                        }
                        else
                        {
                            prefix = param;
                        }
                    }
                }

                input = prefix + input + suffix;

                Stream outputStream = null;
                // The assignment inside the condition keeps the stream it finds, so the fallback
                // below runs only when the built name is empty or names no resource.
                if (string.IsNullOrEmpty(input) || (outputStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(input)) == null)
                {
                    string imagePath = parameter as string;
                    if ( imagePath == null ) 
                    {
                        var obj = new StringToImageConverter().Convert(value, targetType, parameter, culture);
                        if (obj != null)
                        {
                            return obj;
                        }
                        imagePath = "SimDesigner.Resources.Images.noimage.png";
                    }
                    outputStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(imagePath);
                    if (outputStream == null)
                    {
                        return null;
                    }
                }

                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = outputStream;
                image.EndInit();

                return image;
            }

            throw new ArgumentException("The ResourceIdToImageConverter class only converts string or int type, not " + value.ToString());
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
