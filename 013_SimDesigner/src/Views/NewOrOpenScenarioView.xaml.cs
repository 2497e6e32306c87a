/*
 * Code-behind for the new-or-open scenario view that only loads its XAML layout.
 */
using System.Windows;
using SimDesigner.ViewModels;
using SimDesigner.Resources;
using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class NewOrOpenScenarioView
    {

        public NewOrOpenScenarioView()
        {
            InitializeComponent();
        }
    }
}
