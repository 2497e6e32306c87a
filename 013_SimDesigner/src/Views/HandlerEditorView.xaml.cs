/*
 * Code-behind for the handler editor that only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using SimDesigner.Resources;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    public partial class HandlerEditorView
    {
        public HandlerEditorView()
        {
            InitializeComponent();
        }
    }
}
