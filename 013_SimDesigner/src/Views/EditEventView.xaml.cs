using System.Windows.Controls;
using System.Windows.Input;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance tab and, for a custom event, the settings tab show the views of their own
    /// view models. Enter and Escape go to the view model as in NewScenarioView.
    /// </summary>
    public partial class EditEventView : UserControl
    {
        public EditEventView()
        {
            InitializeComponent();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                (DataContext as IEnterKey)?.OnEnterKey();
            }
            else if (e.Key == Key.Escape)
            {
                (DataContext as IEscapeKey)?.OnEscapeKey();
            }
        }
    }
}
