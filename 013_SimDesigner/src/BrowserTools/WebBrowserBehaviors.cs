/*
 * Lets a WebBrowser's Source be set through data binding via the BindableSource attached property,
 * since WebBrowser.Source itself is not a dependency property. Each change converts the new value
 * to a Uri and assigns it to Source.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SimDesigner.BrowserTools
{
    public static class WebBrowserBehaviors
    {
        public static readonly DependencyProperty BindableSourceProperty =
            DependencyProperty.RegisterAttached("BindableSource", typeof(object), typeof(WebBrowserBehaviors), new UIPropertyMetadata(null, BindableSourcePropertyChanged));

        public static object GetBindableSource(DependencyObject obj)
        {
            return obj.GetValue(BindableSourceProperty);
        }

        public static void SetBindableSource(DependencyObject obj, object value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        /// <summary>
        /// Non-WebBrowser targets are ignored. Strings must parse as absolute URIs, so "page.html"
        /// gives null; Uri values pass through, and anything else, including null, sets Source to
        /// null.
        /// </summary>
        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var webBrowser = o as WebBrowser;
            if (webBrowser == null)
            {
                return;
            }

            Uri uri = null;
            if (e.NewValue is string newString)
            {
                // A string that is not an absolute URI leaves uri null.
                if (!string.IsNullOrWhiteSpace(newString)) Uri.TryCreate(newString, UriKind.Absolute, out uri);
            }
            else if (e.NewValue is Uri newUri)
            {
                uri = newUri;
            }

            webBrowser.Source = uri;
        }
    }
}
