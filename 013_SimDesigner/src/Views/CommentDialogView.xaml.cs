/*
 * Code-behind for a comment dialog that, once loaded, puts keyboard focus in MainTextBox. A
 * background thread queues the Focus call on the main window's dispatcher.
 */
namespace SimDesigner.Views
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;



    public partial class CommentDialogView : CustomChildWindow
    {
        public CommentDialogView()
        {
            InitializeComponent();

            this.Loaded += CommentDialogView_Loaded;
        }



        private void CommentDialogView_Loaded(Object sender, RoutedEventArgs e)
        {
            Dispatcher disp = Application.Current.MainWindow.Dispatcher;

            // The thread only yields and queues the call, so Focus runs later on the UI thread,
            // after this Loaded handler has returned, not during it.
            Thread g = new Thread
                       (
                           (o) =>
                           {
                               Thread.Sleep(0);

                               disp.BeginInvoke
                               (
                                   new System.Action(() =>
                                                     {
                                                         MainTextBox.Focus();
                                                     })
                               );
                           }
                       );

            g.Start();
        }
    }
}
