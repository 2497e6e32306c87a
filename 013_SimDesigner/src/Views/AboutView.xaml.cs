/*
 * Code-behind for the About view; clicking the license link opens the installed legal information
 * page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Win32;

namespace SimDesigner.Views
{
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            InitializeComponent();
        }

        void licenseLink_Click(object sender, RoutedEventArgs e)
        {
            string path = null;
            try
            {
                string someRegKey = @"HKEY_LOCAL_MACHINE\Software\Zalrevel Medical\SimDesigner\Path";
                // The full key string is split into a key path and a value name. If the key is
                // missing, GetValue returns null, ToString throws, and the link is hidden.
                path = Registry.GetValue(Path.GetDirectoryName(someRegKey), Path.GetFileName(someRegKey), "").ToString();
                path = "file://" + path + "/SimDesigner/Licenses/LegalInfo.html";
            }
            catch
            {
                licenseLink.Visibility = Visibility.Collapsed;
            }
            // A failed lookup leaves path null, so nothing is opened; otherwise the file URL is
            // handed to the shell.
            if (!String.IsNullOrEmpty(path))
            {
                Process.Start(path);
            }
        }
    }
}
