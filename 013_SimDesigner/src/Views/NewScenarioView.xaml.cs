/*
 * Code-behind for the new scenario view that forwards Return to a view model implementing
 * IEnterKey and Escape to one implementing IEscapeKey.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class NewScenarioView
    {
        public NewScenarioView()
        {
            InitializeComponent();
        }

        private void TextBlock_BindingValidationError(object sender, ValidationErrorEventArgs e)
        {
            return;
        }

        /// <summary>
        /// Other keys, or a view model lacking the matching interface, cause nothing here.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (this.DataContext is IEnterKey)
                {
                    (this.DataContext as IEnterKey).OnEnterKey();
                }
            }
            else if (e.Key == Key.Escape)
            {
                if (this.DataContext is IEscapeKey)
                {
                    (this.DataContext as IEscapeKey).OnEscapeKey();
                }
            }
        }
    }
}
