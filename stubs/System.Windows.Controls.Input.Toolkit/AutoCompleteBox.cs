// Stand-in for the AutoCompleteBox control of the WPF Toolkit (System.Windows.Controls.Input.Toolkit),
// which no served package holds. A text box with a drop-down list of suggestions: typing sets
// SearchText, OnPopulated fills the selection adapter (by default with the items whose text
// starts with it), picking an item sets SelectedItem and Text. Only the members SimDesigner uses.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class PopulatedEventArgs : RoutedEventArgs
    {
        public PopulatedEventArgs(IEnumerable data) { Data = data; }
        public IEnumerable Data { get; private set; }
    }

    /// <summary>The list part of the control.</summary>
    public interface ISelectionAdapter
    {
        IEnumerable ItemsSource { get; set; }
    }

    /// <summary>A ListBox that serves as the selection adapter.</summary>
    public class SelectorSelectionAdapter : ISelectionAdapter
    {
        readonly ListBox listBox;

        public SelectorSelectionAdapter(ListBox listBox)
        {
            this.listBox = listBox;
        }

        public IEnumerable ItemsSource { get => listBox.ItemsSource; set => listBox.ItemsSource = value; }
    }

    public class AutoCompleteBox : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(AutoCompleteBox), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(AutoCompleteBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(AutoCompleteBox),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));
        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.Register("SearchText", typeof(string), typeof(AutoCompleteBox), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(AutoCompleteBox), new PropertyMetadata(false, OnIsDropDownOpenChanged));

        readonly TextBox textBox = new TextBox();
        readonly ListBox listBox = new ListBox();
        readonly Popup popup = new Popup();
        bool settingText;

        public AutoCompleteBox()
        {
            var panel = new Grid();
            panel.Children.Add(textBox);
            popup.Child = listBox;
            popup.PlacementTarget = textBox;
            popup.StaysOpen = false;
            panel.Children.Add(popup);
            AddVisualChild(panel);
            AddLogicalChild(panel);
            root = panel;

            SelectionAdapter = new SelectorSelectionAdapter(listBox) { ItemsSource = new ObservableCollection<object>() };
            textBox.TextChanged += (s, e) =>
            {
                if (settingText)
                    return;
                settingText = true;
                Text = textBox.Text;
                settingText = false;
                SearchText = textBox.Text;
                OnPopulated(new PopulatedEventArgs(SelectionAdapter.ItemsSource));
                IsDropDownOpen = SelectionAdapter.ItemsSource is ICollection c && c.Count > 0;
            };
            listBox.MouseUp += (s, e) =>
            {
                if (listBox.SelectedItem != null)
                {
                    SelectedItem = listBox.SelectedItem;
                    IsDropDownOpen = false;
                }
            };
            popup.Closed += (s, e) => IsDropDownOpen = false;
        }

        readonly FrameworkElement root;
        protected override int VisualChildrenCount => 1;
        protected override Media.Visual GetVisualChild(int index) => root;
        protected override Size MeasureOverride(Size constraint) { root.Measure(constraint); return root.DesiredSize; }
        protected override Size ArrangeOverride(Size arrangeBounds) { root.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string SearchText { get => (string)GetValue(SearchTextProperty); private set => SetValue(SearchTextProperty, value); }
        public bool IsDropDownOpen { get => (bool)GetValue(IsDropDownOpenProperty); set => SetValue(IsDropDownOpenProperty, value); }

        /// <summary>Gives the display text of an item (Path and Converter are used).</summary>
        public Binding ValueMemberBinding { get; set; }

        protected internal ISelectionAdapter SelectionAdapter { get; set; }

        public new bool Focus() => textBox.Focus();

        /// <summary>Fills the list with the items whose text starts with SearchText.</summary>
        protected virtual void OnPopulated(PopulatedEventArgs e)
        {
            // The toolkit's OnPopulated only raises the Populated event. This stub does the
            // filtering here, replacing the adapter's list with the ItemsSource items whose text
            // starts with SearchText. It also ignores e. There is no minimum prefix length: empty
            // text matches every item, so the drop-down opens with the whole list. The toolkit's
            // MinimumPrefixLength defaults to 1, so it would not populate on empty text.
            var list = SelectionAdapter?.ItemsSource as IList;
            if (list == null || ItemsSource == null)
                return;
            list.Clear();
            foreach (var item in ItemsSource)
                if (ItemText(item).StartsWith(SearchText ?? string.Empty, StringComparison.CurrentCultureIgnoreCase))
                    list.Add(item);
        }

        /// <summary>
        /// Both hooks are empty in this stub. The toolkit's OnDropDownClosed and OnDropDownOpened
        /// raise the DropDownClosed and DropDownOpened events, which this stub does not declare.
        /// </summary>
        protected virtual void OnDropDownClosed(RoutedPropertyChangedEventArgs<bool> e) { }

        protected virtual void OnDropDownOpened(RoutedPropertyChangedEventArgs<bool> e) { }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || !IsDropDownOpen)
                return;
            if (e.Key == Key.Down && listBox.Items.Count > 0)
            {
                listBox.SelectedIndex = Math.Min(listBox.SelectedIndex + 1, listBox.Items.Count - 1);
                SelectedItem = listBox.SelectedItem;
                e.Handled = true;
            }
            else if (e.Key == Key.Up && listBox.SelectedIndex > 0)
            {
                listBox.SelectedIndex--;
                SelectedItem = listBox.SelectedItem;
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                IsDropDownOpen = false;
                e.Handled = true;
            }
        }

        string ItemText(object item)
        {
            if (item == null)
                return string.Empty;
            if (ValueMemberBinding?.Converter != null)
                return ValueMemberBinding.Converter.Convert(item, typeof(string), ValueMemberBinding.ConverterParameter, ValueMemberBinding.ConverterCulture) as string ?? string.Empty;
            var path = ValueMemberBinding?.Path?.Path;
            if (!string.IsNullOrEmpty(path))
                return item.GetType().GetProperty(path)?.GetValue(item)?.ToString() ?? string.Empty;
            return item.ToString();
        }

        static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;
            if (e.NewValue != null)
                box.SetText(box.ItemText(e.NewValue));
        }

        static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;
            if (!box.settingText)
                box.SetText((string)e.NewValue);
        }

        void SetText(string text)
        {
            settingText = true;
            Text = text;
            textBox.Text = text;
            settingText = false;
        }

        static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;
            box.popup.IsOpen = (bool)e.NewValue;
            var args = new RoutedPropertyChangedEventArgs<bool>((bool)e.OldValue, (bool)e.NewValue);
            if ((bool)e.NewValue) box.OnDropDownOpened(args); else box.OnDropDownClosed(args);
        }
    }
}
