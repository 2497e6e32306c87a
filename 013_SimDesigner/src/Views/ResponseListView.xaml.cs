namespace SimDesigner.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;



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
    }
}
