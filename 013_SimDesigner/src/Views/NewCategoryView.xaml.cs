/*
 * Code-behind for a control whose auto-complete box, NewCatACB, takes focus when loaded. Return
 * and Escape are forwarded to the data context when it implements IEnterKey or IEscapeKey.
 */
namespace SimDesigner.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;



    public partial class NewCategoryView : UserControl
    {
        public NewCategoryView()
        {
            InitializeComponent();
            // Passing true registers the handler for handled events as well, so it still runs
            // after the auto-complete box has marked a key handled.
            NewCatACB.AddHandler(KeyDownEvent, new KeyEventHandler(Key_Handler), true);
        }



        private void Key_Handler(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && this.DataContext is IEnterKey)
            {
                (this.DataContext as IEnterKey).OnEnterKey();
            }
            else if (e.Key == Key.Escape && this.DataContext is IEscapeKey)
            {
                (this.DataContext as IEscapeKey).OnEscapeKey();
            }
        }



        private void NewCatACB_Loaded(object sender, RoutedEventArgs e)
        {
            NewCatACB.Focus();
        }
    }
}
