/*
 * Resolves an image name or path to a BitmapImage by trying, in order, the scenario folder, the
 * icons folder, the embedded category-icon resources and finally the string as a URI. When none of
 * these yields an image, it loads the embedded resource named by the parameter, or the noimage
 * resource when no parameter is given. If that resource is missing too, it returns null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace SimDesigner.Converters
{
    public class StringToImageConverter : System.Windows.Data.IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value returns null directly instead of the fallback image.
            if (value == null)
            {
                return null;
            }
            
            if (value is string)
            {
                string input = (string)value;
                Stream outputStream = null;

                if (!string.IsNullOrEmpty(input))
                {
                    // ReadFile fills outputStream by ref, and each later source is tried only
                    // while outputStream is still null.
                    Storage.ReadFile(input, ref outputStream, RootFolder.Scenario);

                    if (outputStream == null)
                    {
                        Storage.ReadFile(input, ref outputStream, RootFolder.Icons);
                    }

                    if (outputStream == null)
                    {
                        outputStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SimDesigner.Resources.Images.CategoryIcons." + input);
                    }

                    if (outputStream == null)
                    {
                        try
                        {
                            // Here the string is loaded directly as a URI; any exception is
                            // swallowed, so a malformed or unreachable URI moves on to the
                            // fallback resource.
                            BitmapImage originalImage = new BitmapImage(new Uri(input));
                            if (originalImage != null)
                                return originalImage;
                        }
                        catch (Exception) { }
                    }
                }

                if (outputStream == null)
                {
                    string imagePath = parameter != null ? parameter as string : "SimDesigner.Resources.Images.noimage.png";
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

            throw new ArgumentException("The StringToImageConverter class only converts string type, not " + value.ToString());
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
