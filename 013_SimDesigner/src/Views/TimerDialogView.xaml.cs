namespace SimDesigner.Views
{
    /// <summary>
    /// A timer's name, type and initial value. The name is bound by hand (an element named Name
    /// would hide the window's own Name); the rest, Ok, Cancel and CreateNewTimer are bound by
    /// name convention.
    /// </summary>
    public partial class TimerDialogView : CustomChildWindow
    {
        public TimerDialogView()
        {
            InitializeComponent();
        }
    }
}
