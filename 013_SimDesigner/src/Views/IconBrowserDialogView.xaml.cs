/*
 * Code-behind for the icon browser dialog, which takes its window behavior from the
 * CustomChildWindow base and only loads its XAML-defined layout here.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using UtilLib;
using System.Windows.Media.Animation;
using SimDesigner.ViewModels;
using System.Windows.Threading;
using SimDesigner.Resources;
using UnifiedTools_CS;
using Microsoft.Win32;
using SimDesigner.Controls;

namespace SimDesigner.Views
{
    public partial class IconBrowserDialogView : CustomChildWindow
    {
        public IconBrowserDialogView()
        {
            InitializeComponent();
        }
    }
}
