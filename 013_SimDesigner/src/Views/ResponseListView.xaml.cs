namespace SimDesigner.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using SimDesigner.ViewModels;



    public partial class ResponseListView : UserControl
    {
        public ResponseListView()
        {
            InitializeComponent();

            // Guards against a missing named root, in which case no initial scrolling is set up.
            if (LayoutRoot != null)
            {
                LayoutRoot.Loaded += LayoutRoot_Loaded;
            }
        }



        private void LayoutRoot_Loaded(Object sender, RoutedEventArgs e)
        {
            // An empty or unbound list is skipped, because indexing Items[0] would throw.
            if (LayoutRoot.Items != null && LayoutRoot.Items.Count > 0)
            {
                LayoutRoot.ScrollIntoView(LayoutRoot.Items[0]);
            }
        }

        /// <summary>
        /// The list deletes only its selected response, so the clicked one is selected first.
        /// </summary>
        private void Delete_Click(Object sender, RoutedEventArgs e)
        {
            var list = DataContext as IResponseListViewModel;
            var response = (sender as FrameworkElement)?.DataContext as IResponseBase;
            if (list != null && response != null)
            {
                list.SelectedResponse = response;
                list.DeleteResponse(response);
            }
        }

        private void LayoutRoot_LostFocus(Object sender, RoutedEventArgs e)
        {
            (DataContext as IResponseListViewModel)?.Deselect(sender);
        }
    }
}
