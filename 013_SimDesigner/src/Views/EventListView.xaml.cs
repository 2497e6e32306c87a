/*
 * Code-behind for an event list control that switches between a read-only view state and an edit
 * state. Loading enters the view state. The button enters edit state and, 500 ms later through a
 * DispatcherTimer, focuses the auto-complete box. When that box later loses focus, the control
 * returns to view state after the same delay. One timer serves both cases, and the shared
 * onTimeoutAction field tells its next tick which action to run.
 */
namespace SimDesigner.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;



    public partial class EventListView : UserControl
    {
        /// <summary>
        /// NOTHING means no delayed action is pending; the tick resets the field to it after
        /// acting.
        /// </summary>
        private enum                        Timeout_Enum { NOTHING, SET_FOCUS, GO_VIEW_STATE }
        private Timeout_Enum                onTimeoutAction;

        /// <summary>
        /// Set only after the timer has focused the box, so focus losses before then, or repeated
        /// ones, do not schedule a return to view state.
        /// </summary>
        private Boolean                     autoCompleteReallyGotFocus;
        private DispatcherTimer             timer;


        public EventListView()
        {
            InitializeComponent();

            this.eventAutoCompleteBox.LostFocus += EventAutoCompleteBox_LostFocus;
            this.button.Click += button_Click;
            this.Loaded += View_Loaded;

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(500);
            timer.Tick += Timer_Tick;
        }



        private void View_Loaded(Object sender, RoutedEventArgs e)
        {
            GotoViewState();
        }



        private void EventAutoCompleteBox_LostFocus(Object sender, RoutedEventArgs e)
        {
            if (!autoCompleteReallyGotFocus) return;

            autoCompleteReallyGotFocus = false;

            onTimeoutAction = Timeout_Enum.GO_VIEW_STATE;
            timer.Start();
        }



        private void button_Click(Object sender, RoutedEventArgs e)
        {
            GotoEditState();

            onTimeoutAction = Timeout_Enum.SET_FOCUS;
            timer.Start();
        }



        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each Start yield exactly one tick, so the timer does not keep
            // firing.
            timer.Stop();

            Dispatcher.Invoke(() =>
                              {
                                  if      (onTimeoutAction == Timeout_Enum.SET_FOCUS)      { this.eventAutoCompleteBox.Focus(); autoCompleteReallyGotFocus = true; }
                                  else if (onTimeoutAction == Timeout_Enum.GO_VIEW_STATE) { GotoViewState(); }

                                  onTimeoutAction = Timeout_Enum.NOTHING;
                              });
        }



        private void GotoViewState()
        {
            VisualStateManager.GoToState(this, VisualStateView.Name, true);

            this.eventAutoCompleteBox.IsEnabled = false;
            this.BrowseManyButton.IsEnabled = false;
        }



        private void GotoEditState()
        {
            VisualStateManager.GoToState(this, VisualStateEdit.Name, true);

            this.eventAutoCompleteBox.IsEnabled = true;
            this.BrowseManyButton.IsEnabled = true;
        }
    }
}
