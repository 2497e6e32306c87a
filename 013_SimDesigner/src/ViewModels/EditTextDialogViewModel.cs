/*
 * Asks for a piece of text under a caption and a label, building on DialogViewModelBase for OK,
 * Cancel and the Closed callback.
 */
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
    public class EditTextDialogViewModel : DialogViewModelBase
    {
        #region member
        private string label;
        private string text;
        #endregion member

        public EditTextDialogViewModel(string caption, string label, string text)
        {
            this.text = text;
            this.DisplayName = caption;
            this.label = label;
        }

        public string Label
        {
            get { return label; }
        }

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value) return;
                text = value;
                NotifyOfPropertyChange(() => Text);
                // IsOkEnabled derives from text, so it is announced again with every change; empty
                // or whitespace-only text makes it false.
                NotifyOfPropertyChange(() => IsOkEnabled);
            }
        }

        public bool IsOkEnabled
        {
            get { return !string.IsNullOrWhiteSpace(text); }
        }
    }
}
