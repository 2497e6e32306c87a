/*
 * Drives a general message dialog with up to eight text lines and four buttons whose captions,
 * visibility and enabled state are all bindable. The caller constructs it with a title, fills the
 * lines, switches on the buttons it wants and subscribes to OnDialogResult. Each button method
 * raises OnDialogResult with a MessageBoxResult and then requests the close, so the handler runs
 * while the dialog is still open.
 */
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
    public class CustomMessageViewModel : Screen
    {
        #region Member
        /// <summary>
        /// Each line is its own property so the view can bind up to eight separate text lines.
        /// </summary>
        private string message1;
        private string message2;
        private string message3;
        private string message4;
        private string message5;
        private string message6;
        private string message7;
        private string message8;

        /// <summary>
        /// Yes and No captions come from the application's localized resources, whereas OK and
        /// Cancel start as fixed English text; each caption can be replaced through its CAPTION_
        /// property.
        /// </summary>
        private string caption_yes = SimDesigner.Resources.Application.Yes;
        private Visibility visible_yes;
        private bool enabled_yes;

        private string caption_no = SimDesigner.Resources.Application.No;
        private Visibility visible_no;
        private bool enabled_no;

        private string caption_ok = "OK";
        private Visibility visible_ok;
        private bool enabled_ok;

        private string caption_cancel = "Cancel";
        private Visibility visible_cancel;
        private bool enabled_cancel;

        /// <summary>
        /// Listeners receive the sender and the clicked button's result; the event is raised only
        /// from the four button methods, not when the window is closed another way.
        /// </summary>
        public delegate void OnDialogResultHandler(object sender, MessageBoxResult result);
        public event OnDialogResultHandler OnDialogResult;
        #endregion member

        #region display
        public string Message1
        {
            get { return message1; }
            set 
            {
                message1 = value;
                NotifyOfPropertyChange(() => Message1);
            }
        }

        public string Message2
        {
            get { return message2; }
            set
            {
                message2 = value;
                NotifyOfPropertyChange(() => Message2);
            }
        }

        public string Message3
        {
            get { return message3; }
            set
            {
                message3 = value;
                NotifyOfPropertyChange(() => Message3);
            }
        }

        public string Message4
        {
            get { return message4; }
            set
            {
                message4 = value;
                NotifyOfPropertyChange(() => Message4);
            }
        }

        public string Message5
        {
            get { return message5; }
            set
            {
                message5 = value;
                NotifyOfPropertyChange(() => Message5);
            }
        }

        public string Message6
        {
            get { return message6; }
            set
            {
                message6 = value;
                NotifyOfPropertyChange(() => Message6);
            }
        }

        public string Message7
        {
            get { return message7; }
            set
            {
                message7 = value;
                NotifyOfPropertyChange(() => Message7);
            }
        }

        public string Message8
        {
            get { return message8; }
            set
            {
                message8 = value;
                NotifyOfPropertyChange(() => Message8);
            }
        }

        public string CAPTION_YES
        {
            get { return caption_yes; }
            set
            {
                caption_yes = value;
                NotifyOfPropertyChange(() => CAPTION_YES);
            }
        }

        /// <summary>
        /// Typed as Visibility rather than bool so the view can bind it directly to a button's
        /// Visibility.
        /// </summary>
        public Visibility VISIBLE_YES
        {
            get { return visible_yes; }
            set
            {
                visible_yes = value;
                NotifyOfPropertyChange(() => VISIBLE_YES);
            }
        }

        public bool ENABLED_YES
        {
            get { return enabled_yes; }
            set
            {
                enabled_yes = value;
                NotifyOfPropertyChange (() => ENABLED_YES);
            }
        }

        /// <summary>
        /// Reports MessageBoxResult.OK, the same value as the OK button, so a listener cannot tell
        /// Yes from OK; the null check lets the dialog close even with no subscriber.
        /// </summary>
        public void YES()
        {
            if (OnDialogResult != null)
                OnDialogResult(this, MessageBoxResult.OK);
            TryCloseAsync();
        }

        public string CAPTION_NO
        {
            get { return caption_no; }
            set
            {
                caption_no = value;
                NotifyOfPropertyChange(() => CAPTION_NO);
            }
        }

        public Visibility VISIBLE_NO
        {
            get { return visible_no; }
            set
            {
                visible_no = value;
                NotifyOfPropertyChange(() => VISIBLE_NO);
            }
        }

        public bool ENABLED_NO
        {
            get { return enabled_no; }
            set
            {
                enabled_no = value;
                NotifyOfPropertyChange(() => ENABLED_NO);
            }
        }

        /// <summary>
        /// Reports MessageBoxResult.Cancel, identical to the Cancel button, so No and Cancel look
        /// the same to listeners.
        /// </summary>
        public void NO()
        {
            if (OnDialogResult != null)
                OnDialogResult(this, MessageBoxResult.Cancel);
            TryCloseAsync();
        }

        public string CAPTION_OK
        {
            get { return caption_ok; }
            set
            {
                caption_ok = value;
                NotifyOfPropertyChange(() => CAPTION_OK);
            }
        }

        public Visibility VISIBLE_OK
        {
            get { return visible_ok; }
            set
            {
                visible_ok = value;
                NotifyOfPropertyChange(() => VISIBLE_OK);
            }
        }

        public bool ENABLED_OK
        {
            get { return enabled_ok; }
            set
            {
                enabled_ok = value;
                NotifyOfPropertyChange(() => ENABLED_OK);
            }
        }

        /// <summary>
        /// Raises the result before TryCloseAsync, so the handler runs first.
        /// </summary>
        public void OK()
        {
            if (OnDialogResult != null)
                OnDialogResult(this, MessageBoxResult.OK);
            TryCloseAsync();
        }

        public string CAPTION_CANCEL
        {
            get { return caption_cancel; }
            set
            {
                caption_cancel = value;
                NotifyOfPropertyChange(() => CAPTION_CANCEL);
            }
        }

        public Visibility VISIBLE_CANCEL
        {
            get { return visible_cancel; }
            set
            {
                visible_cancel = value;
                NotifyOfPropertyChange(() => VISIBLE_CANCEL);
            }
        }

        public bool ENABLED_CANCEL
        {
            get { return enabled_cancel; }
            set
            {
                enabled_cancel = value;
                NotifyOfPropertyChange(() => ENABLED_CANCEL);
            }
        }

        /// <summary>
        /// Like NO, it reports Cancel and then requests the close.
        /// </summary>
        public void CANCEL()
        {
            if (OnDialogResult != null)
                OnDialogResult(this, MessageBoxResult.Cancel);
            TryCloseAsync();
        }
        #endregion display

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="title">Caption of the dialog</param>
        public CustomMessageViewModel(string title)
        {
            // DisplayName becomes the window caption when Caliburn.Micro's window manager shows
            // the dialog.
            DisplayName = title;

            // Only the first four lines are set to empty text; Message5 to Message8 stay null
            // until assigned.
            message1 = "";
            message2 = "";
            message3 = "";
            message4 = "";

            // All four buttons start collapsed and disabled, so a caller must set both the
            // VISIBLE_ and ENABLED_ properties of each button it wants; an OK-only box needs
            // VISIBLE_OK = Visible and ENABLED_OK = true.
            visible_yes = Visibility.Collapsed;
            visible_no = Visibility.Collapsed;
            visible_ok = Visibility.Collapsed;
            visible_cancel = Visibility.Collapsed;

            enabled_yes = false;
            enabled_no = false;
            enabled_ok = false;
            enabled_cancel = false;
        }
    }
}
