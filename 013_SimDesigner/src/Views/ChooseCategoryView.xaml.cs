using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    public partial class ChooseCategoryView : UserControl
    {
        /// <summary>
        /// The lists and buttons are bound by name convention. The two radio buttons set the
        /// model's CategorySelection, and Enter and Escape reach its key handlers.
        /// </summary>
        public ChooseCategoryView()
        {
            InitializeComponent();
        }

        ChooseCategoryViewModel ViewModel => DataContext as ChooseCategoryViewModel;

        private void View_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                bool isNew = ViewModel.CategorySelection == ChooseCategoryViewModel.CategorySelectionType.New;
                NewCategoryRadioButton.IsChecked = isNew;
                ExistingCategoryRadioButton.IsChecked = !isNew;
            }
        }

        private void ExistingCategory_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null)
                return;
            ViewModel.CategorySelection = ChooseCategoryViewModel.CategorySelectionType.Existing;
            // Without any category to choose from, the model keeps New.
            if (ViewModel.CategorySelection == ChooseCategoryViewModel.CategorySelectionType.New)
                NewCategoryRadioButton.IsChecked = true;
        }

        private void NewCategory_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
                ViewModel.CategorySelection = ChooseCategoryViewModel.CategorySelectionType.New;
        }

        /// <summary>
        /// Picking a scenario category fills the new category name with its name.
        /// </summary>
        private void NewCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel != null && e.AddedItems.Count > 0)
                ViewModel.SelectCurrentNewCategoryCmd.Execute(e.AddedItems[0]);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                (DataContext as IEnterKey)?.OnEnterKey();
            else if (e.Key == Key.Escape)
                (DataContext as IEscapeKey)?.OnEscapeKey();
        }
    }
}
