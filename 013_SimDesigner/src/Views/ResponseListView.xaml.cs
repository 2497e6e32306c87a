namespace SimDesigner.Views
{
    using System;
    using System.Collections.Generic;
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

        /// <summary>
        /// A value of an event that takes several (EventResponse.SelectedEnumItems, on the box's Tag)
        /// is checked when the response holds it.
        /// </summary>
        private void EnumValue_Loaded(Object sender, RoutedEventArgs e)
        {
            var box = (CheckBox)sender;
            box.IsChecked = (box.Tag as ICollection<string>)?.Contains(box.Content as string) == true;
        }

        /// <summary>
        /// A click adds the value to the response's values, or removes it.
        /// </summary>
        private void EnumValue_Click(Object sender, RoutedEventArgs e)
        {
            var box = (CheckBox)sender;
            var values = box.Tag as ICollection<string>;
            if (values != null)
            {
                values.Remove(box.Content as string);
                if (box.IsChecked == true)
                {
                    values.Add(box.Content as string);
                }
            }
        }

        private void LayoutRoot_LostFocus(Object sender, RoutedEventArgs e)
        {
            (DataContext as IResponseListViewModel)?.Deselect(sender);
        }
    }
}
