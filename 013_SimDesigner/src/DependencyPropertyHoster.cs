using System.Windows;

namespace SimDesigner
{
    /// <summary>
    /// Holds attached properties for elements that lack them, such as a title for content shown in
    /// an ExternalWindow: the window's title follows the attached Title of the window.
    /// </summary>
    public static class DependencyPropertyHoster
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.RegisterAttached("Title", typeof(string), typeof(DependencyPropertyHoster), new PropertyMetadata(null, OnTitleChanged));

        public static string GetTitle(DependencyObject d) => (string)d.GetValue(TitleProperty);
        public static void SetTitle(DependencyObject d, string value) => d.SetValue(TitleProperty, value);

        static void OnTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
                window.Title = (string)e.NewValue;
        }
    }
}
