using System.Windows;
using System.Windows.Controls;
using SimDesigner.ViewModels;

namespace SimDesigner.Views
{
    /// <summary>
    /// The appearance tab of the event editor: name or alias, colour, media with its preview, and
    /// the panel of the event's kind, which shows its own view. The name and media choices are
    /// radio buttons that stand for the view model's enum values (their Tag); they are set from
    /// the model when it arrives. The rest is bound by name convention.
    /// </summary>
    public partial class EventAppearanceDialogView : UserControl
    {
        public EventAppearanceDialogView()
        {
            InitializeComponent();
            DataContextChanged += (s, e) => ShowChoices();
        }

        private EventAppearanceDialogViewModel Model => DataContext as EventAppearanceDialogViewModel;

        private void ShowChoices()
        {
            if (Model == null)
                return;
            foreach (var radio in new[] { NameRadioButton, AliasRadioButton, StandardRadioButton })
                radio.IsChecked = Model.EventNameChoice.Equals(radio.Tag);
            foreach (var radio in new[] { EmbeddedMediaRadioButton, ExternalMediaRadioButton })
                radio.IsChecked = Model.MediaChoice.Equals(radio.Tag);
        }

        private void NameChoice_Click(object sender, RoutedEventArgs e)
        {
            Model.EventNameChoice = (EventNameEnum)(sender as FrameworkElement).Tag;
        }

        private void MediaChoice_Click(object sender, RoutedEventArgs e)
        {
            Model.MediaChoice = (MediaChoiceEnum)(sender as FrameworkElement).Tag;
        }

        /// <summary>
        /// As in InputDialogDialogView: the picture's aspect ratio lets the width follow the height.
        /// </summary>
        private void Image_Loaded(object sender, RoutedEventArgs e)
        {
            if ((sender as Image).Source is System.Windows.Media.Imaging.BitmapSource bitmap && bitmap.PixelHeight > 0)
                Model.MediaRatio = (double)bitmap.PixelWidth / bitmap.PixelHeight;
        }

        private void Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            Model.ImageFailed = true;
        }

        private void MediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            Model.MediaFailed = true;
        }
    }
}
