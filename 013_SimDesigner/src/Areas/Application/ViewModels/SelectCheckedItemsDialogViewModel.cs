/*
 * Backs a dialog that shows a titled checklist plus an optional extra title and a group of radio
 * options. Either constructor fills Items and RadioItems and checks the first radio option, and
 * the view binds to these collections and to the two commands. OK sets the public OKClicked flag
 * before closing, while Cancel just closes, so once the dialog ends the caller reads OKClicked and
 * each item's IsChecked to learn the choice.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Caliburn.Micro;
using System.Windows;
using SimDesigner.ViewModels;

namespace SimDesigner.Areas.Application.ViewModels
{
    public class SelectCheckedItemsDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays false unless OnOK ran, so a dialog closed by Cancel or by the window itself reads
        /// as not confirmed.
        /// </summary>
        public bool OKClicked = false;
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyOfPropertyChange(() => Title);
            }
        }

        private string _extraTitle;
        public string ExtraTitle
        {
            get { return _extraTitle; }
            set
            {
                _extraTitle = value;
                NotifyOfPropertyChange(() => ExtraTitle);
            }
        }

        private ObservableCollectionEx<CheckedItem> _items = new ObservableCollectionEx<CheckedItem>();
        public ObservableCollectionEx<CheckedItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        private ObservableCollectionEx<CheckedItem> _radioItems = new ObservableCollectionEx<CheckedItem>();
        public ObservableCollectionEx<CheckedItem> RadioItems
        {
            get { return _radioItems; }
            set { _radioItems = value; }
        }

        private DelegateCommand _okCommand;
        public ICommand OKCommand
        {
            get { return _okCommand; }
        }

        private DelegateCommand _cancelCommand;
        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
        }

        public SelectCheckedItemsDialogViewModel()
        {
            _okCommand = new DelegateCommand(o => OnOK(),null);
            _cancelCommand = new DelegateCommand(o => OnCancel(), null);
        }

        /// <summary>
        /// Wraps each string as an unchecked CheckedItem whose title and value are that same
        /// string; aItems must not be null, while a null aRadioItems leaves the radio group empty.
        /// </summary>
        public SelectCheckedItemsDialogViewModel(string aTitle, List<string> aItems, string aExtraTitle=null, List<string> aRadioItems = null)
            : this()
        {
            Title = aTitle;
            Items.Clear();
            foreach (string item in aItems)
            {
                Items.Add(new CheckedItem(item, item, false));
            }
            ExtraTitle = aExtraTitle;
            RadioItems.Clear();
            if (aRadioItems != null)
            {
                foreach (string radioitem in aRadioItems)
                {
                    RadioItems.Add(new CheckedItem(radioitem, radioitem, false));
                }
            }
            // Preselects the first radio option so a choice is already set; with three radio
            // strings, index 0 starts checked and the other two unchecked.
            if (RadioItems.Count > 0)
            {
                RadioItems[0].IsChecked = true;
            }
        }

        public SelectCheckedItemsDialogViewModel(string aTitle, List<CheckedItem> aItems, string aExtraTitle = null, List<string> aRadioItems = null)
            : this()
        {
            Title = aTitle;
            // Converts the passed CheckedItem list into Items by a cast rather than wrapping
            // strings, so the caller's titles, values and initial check states carry over.
            Items = (ObservableCollectionEx<CheckedItem>)aItems;
            ExtraTitle = aExtraTitle;
            RadioItems.Clear();
            if (aRadioItems != null)
            {
                foreach (string radioitem in aRadioItems)
                {
                    RadioItems.Add(new CheckedItem(radioitem, radioitem, false));
                }
            }
            if (RadioItems.Count > 0)
            {
                RadioItems[0].IsChecked = true;
            }
        }

        /// <summary>
        /// Sets OKClicked before TryCloseAsync so the flag is already in place when closing
        /// completes.
        /// </summary>
        protected void OnOK()
        {
            OKClicked = true;
            TryCloseAsync();
        }

        protected void OnCancel()
        {
            TryCloseAsync();
        }
    }

    /// <summary>
    /// Plain data holder for one checklist or radio entry, pairing a Title with an arbitrary object
    /// Value and an IsChecked flag; its properties raise no change notifications.
    /// </summary>
    public class CheckedItem
    {
        public CheckedItem(string aTitle, object aValue, bool aIsChecked)
        {
            Title = aTitle; Value = aValue; IsChecked = aIsChecked;
        }
        public string Title { get; set; }
        public object Value { get; set; }
        public bool IsChecked { get; set; }
    }

}
