using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using SimDesigner.Controls;
using Microsoft.Win32;
using SimDesigner.ViewModels;
using SimDesigner.Resources;

namespace SimDesigner.Views
{
    public partial class LifeCycleView
    {
        /// <summary>
        /// The ScreenUserControl base class comes from the XAML root, and all layout lives in
        /// markup.
        /// </summary>
        public LifeCycleView()
        {
            InitializeComponent();
        }
    }
}
