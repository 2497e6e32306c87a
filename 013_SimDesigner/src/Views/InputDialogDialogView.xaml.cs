/*
 * Keeps the media radio buttons and the view model's MediaChoice in step, and feeds the natural
 * aspect ratio of a loaded image or video back into the view model so the displayed width follows
 * its height. A local isPlaying flag drives play/pause toggling by mouse click and is reset by the
 * open, end and failure handlers. Enter and Escape are forwarded to the view model when it
 * implements IEnterKey or IEscapeKey.
 */
using System.Windows;
using SimDesigner.ViewModels;
using System;
using System.Windows.Input;
using System.Windows.Controls;

namespace SimDesigner.Views
{
    public partial class InputDialogDialogView
    {

        /// <summary>
        /// Whether the media element is playing, so a click knows whether to pause or play.
        /// </summary>
        bool isPlaying = false;

        public InputDialogDialogView()
        {
            InitializeComponent();
            // The media radio buttons stand for the model's media choice.
            DataContextChanged += (s, e) =>
            {
                // Runs each time a new DataContext is set; any choice other than Externalmedia
                // checks the embedded button.
                if (DataContext is InputDialogDialogViewModel vm)
                    (vm.MediaChoice == MediaChoiceEnum.Externalmedia ? ExternalMediaRadioButton : EmbeddedMediaRadioButton).IsChecked = true;
            };
        }

        /// <summary>
        /// Any radio button other than the external one maps to Embeddedmedia.
        /// </summary>
        private void MediaChoice_Checked(object sender, RoutedEventArgs e)
        {
            if (DataContext is InputDialogDialogViewModel vm)
                vm.MediaChoice = sender == ExternalMediaRadioButton ? MediaChoiceEnum.Externalmedia : MediaChoiceEnum.Embeddedmedia;
        }
        private void Image_ImageOpened(object sender, RoutedEventArgs e)
        {
            var bmsrc = (sender as Image).Source as System.Windows.Media.Imaging.BitmapSource;
            if (bmsrc != null)
            {
                // A zero pixel height is skipped so the ratio never divides by zero. Example: a
                // 640x480 image gives MediaRatio 1.333…, and a MediaHeight of 300 then yields
                // MediaWidth 400, truncated to int.
                if (bmsrc.PixelHeight > 0)
                {
                    InputDialogDialogViewModel vm = this.DataContext as InputDialogDialogViewModel;
                    vm.MediaRatio = ((double)bmsrc.PixelWidth) / ((double)bmsrc.PixelHeight);
                    vm.MediaWidth = (int)(vm.MediaHeight * vm.MediaRatio);
                }
            }
        }

        /// <summary>
        /// Only flags the failure on the view model.
        /// </summary>
        private void Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            var vm = this.DataContext as InputDialogDialogViewModel;
            vm.ImageFailed = true;
        }



        /// <summary>
        /// Toggles on each left-button release: pause if playing, play otherwise, then flip the
        /// flag.
        /// </summary>
        private void MediaElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var mei = (sender as MediaElement);
            if (isPlaying)
            {
                mei.Pause();
            }
            else
            {
                mei.Play();
            }
            isPlaying = !isPlaying;
        }

        private void MediaElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            var mei = (sender as MediaElement);
            System.Threading.Thread.Sleep(100);
            // Manual mode lets the Play and Pause calls in these handlers control playback from
            // now on.
            mei.LoadedBehavior = MediaState.Manual;
            // A positive natural height means a video frame, so it is paused and its ratio sizes
            // the element as for images; with no video height, e.g. audio only, playback starts at
            // once.
            if (mei.NaturalVideoHeight > 0)
            {
                mei.Pause();
                isPlaying = false;
                InputDialogDialogViewModel vm = this.DataContext as InputDialogDialogViewModel;
                vm.MediaRatio = ((double)mei.NaturalVideoWidth) / ((double)mei.NaturalVideoHeight);
                vm.MediaWidth = (int)(vm.MediaHeight * vm.MediaRatio);
            }
            else
            {
                mei.Play();
                isPlaying = true;
            }

        }
        private void MediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            var vm = this.DataContext as InputDialogDialogViewModel;
            isPlaying = false;
            vm.MediaFailed = true;
        }

        /// <summary>
        /// Rewinds to the start and pauses, so the next click plays from the beginning.
        /// </summary>
        private void MediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            var mei = (sender as MediaElement);
            mei.Position = System.TimeSpan.FromSeconds(0);
            mei.Pause();
            isPlaying = false;
        }



        /// <summary>
        /// Keys other than Return and Escape, or a view model without the matching interface, are
        /// ignored here.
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
