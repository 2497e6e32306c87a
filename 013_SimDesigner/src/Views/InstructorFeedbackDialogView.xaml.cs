/*
 * Code-behind for an instructor feedback dialog that, once loaded, focuses MainTextBox. It does
 * this the same way as the comment dialog: a background thread queues the Focus call on the main
 * window's dispatcher.
 */
namespace SimDesigner.Views
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;



    public partial class InstructorFeedbackDialogView : CustomChildWindow
    {
        public InstructorFeedbackDialogView()
        {
            InitializeComponent();

            this.Loaded += InstructorFeedbackDialogView_Loaded;
        }



        private void InstructorFeedbackDialogView_Loaded(Object sender, RoutedEventArgs e)
        {
            Dispatcher disp = Application.Current.MainWindow.Dispatcher;

            Thread g = new Thread
                       (
                           (o) =>
                           {
                               Thread.Sleep(0);

                               // BeginInvoke returns at once, so the thread ends quickly, and the
                               // focus change happens when the UI dispatcher reaches it.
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
