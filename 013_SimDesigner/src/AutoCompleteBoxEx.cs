/*
 * Ranks suggestions by where the search text occurs in each item's display text, and runs a bound
 * command when a choice is made. OnPopulated scores every source item through SearchItem, keeps
 * the matches and refills the drop-down in rank order. Pressing Enter or closing the drop-down
 * leads to SelectionComplete, which picks the command argument, may clear the box and commits an
 * edit in an enclosing DataGridEx.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System;

namespace SimDesigner
{
	public class SearchItem
	{
		public string DisplayName { get; private set; }
		public object Value { get; private set; }
		public int Priority { get; private set; }

		public SearchItem(string displayName, object value, string searchText) {
			this.DisplayName = displayName;
			this.Value = value;
			this.Priority = SearchPriority(searchText, displayName);
		}

		/// <summary>
		/// Scores a case-insensitive match. Null input or no match scores 0, and a prefix match
		/// scores 200000. Any other match scores 1000 minus its index (at least 1), plus 100000
		/// less 100 per preceding word when the match starts a word. For "rate" in "Heart Rate",
		/// index 6 gives 994 and one word before adds 99900, for a total of 100894; "ear" in
		/// "Heart" scores only 999.
		/// </summary>
		static int SearchPriority(string inputtext, string listboxitem) {
			if (inputtext == null || listboxitem == null) return 0;

			int index = listboxitem.IndexOf(inputtext, StringComparison.OrdinalIgnoreCase);
			if (index < 0) return 0;
			if (index == 0) return 200000;

			int weight = Math.Max(1000 - index, 1);

			// Index is at least 1 here, so index - 1 is in range.
			bool isStartOfWord = listboxitem[index - 1] == ' ';
			int wordNumber = listboxitem.Substring(0, index).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length; // Number of words before the startIndex

			if (isStartOfWord) {
				weight += Math.Max(100000 - wordNumber * 100, 1);
				return weight;	// don't want startswith matches to be boosted even further
			}
			return weight;
		}

	}

	public class AutoCompleteBoxEx : AutoCompleteBox
	{
		/// <summary>
		/// Lets SelectionComplete send typed text that matches no item.
		/// </summary>
		public static readonly DependencyProperty AcceptAnyStringProperty =
			DependencyProperty.RegisterAttached("AcceptAnyString", typeof(bool),
			typeof(AutoCompleteBoxEx), new PropertyMetadata(false));

		/// <summary>
		/// When true, SelectionComplete clears the selection and text after the command runs.
		/// </summary>
		public static readonly DependencyProperty ResetAfterCommandProperty =
			DependencyProperty.RegisterAttached("ResetAfterCommand", typeof(bool),
			typeof(AutoCompleteBoxEx), new PropertyMetadata(false));

		public bool AcceptAnyString
		{
			get { return (bool)GetValue(AcceptAnyStringProperty); }
			set { SetValue(AcceptAnyStringProperty, value); }
		}

		public bool ResetAfterCommand
		{
			get { return (bool)GetValue(ResetAfterCommandProperty); }
			set { SetValue(ResetAfterCommandProperty, value); }
		}

		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.RegisterAttached("Command", typeof(ICommand),
			typeof(AutoCompleteBoxEx), null);

		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter", typeof(object),
			typeof(AutoCompleteBoxEx), null);

		public object CommandParameter
		{
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}

		/// <summary>
		/// Command argument used when CommandParameter is set: the selection or typed text first,
		/// CommandParameter second.
		/// </summary>
		public sealed class ParameterList
		{
			public ParameterList(object first, object second) {
				Parameters = new List<object>(2);
				Parameters.Add(first);
				Parameters.Add(second);
			}

			public List<object> Parameters { get; private set; }
		}

		/// <summary>
		/// Does nothing unless both ItemsSource and SelectionAdapter are set.
		/// </summary>
		protected override void OnPopulated(PopulatedEventArgs e) {
			if (ItemsSource == null)
				return;

			if (SelectionAdapter == null)
				return;

			// Copy items from source
			var lookup = new List<object>();
			foreach (var item in ItemsSource)
			{
				lookup.Add(item);
			}

			// Create search suggestions sorted by priority
			List<SearchItem> suggestions = new List<SearchItem>();
			foreach (var item in lookup)
			{
				string displayName;
				// Display text comes from the bound property path, else from the binding's
				// converter, else from DataModelHelpers.GetSearchableValue.
				if (ValueMemberBinding != null && ValueMemberBinding.Path != null && ValueMemberBinding.Path.Path != "DataContext")
					displayName = Tools.GetPropertyFromPath(item, ValueMemberBinding.Path.Path) as string;
				else if (ValueMemberBinding != null && ValueMemberBinding.Converter != null)
					displayName = ValueMemberBinding.Converter.Convert(item, typeof(string), ValueMemberBinding.ConverterParameter, ValueMemberBinding.ConverterCulture) as string;
				else
					displayName = DataModelHelpers.GetSearchableValue(item);

				SearchItem searchItem = new SearchItem(displayName, item, this.SearchText);
				// Zero-score items are dropped; a null SearchText scores every item 0.
				if (searchItem.Priority > 0)
					suggestions.Add(searchItem);
			}

			// An empty search text matches every item at index 0, so this flag forces plain
			// alphabetical order.
			bool emptySearchText = string.IsNullOrEmpty(SearchText);
			suggestions.Sort((a, b) => {
				int p = b.Priority - a.Priority;
				if (p == 0 || emptySearchText)
					p = String.Compare(a.DisplayName, b.DisplayName, StringComparison.OrdinalIgnoreCase); // ignoreCase
				return p;
			});

				// Fill list with new suggestions
			var adapter = SelectionAdapter.ItemsSource as IList;
			adapter.Clear();
			foreach (var suggestion in suggestions)
				adapter.Add(suggestion.Value);
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			// Space in a blank box only opens the drop-down; base.OnKeyDown is skipped.
			if (e.Key == Key.Space && string.IsNullOrWhiteSpace(this.SearchText))
			{
				IsDropDownOpen = true;
				return;
			}
			else if ((SelectedItem != null || this.AcceptAnyString) && e.Key == Key.Return)
			{
				// With an item selected and the drop-down open, closing it completes the selection.
				if (!(IsDropDownOpen && SelectedItem != null))
					SelectionComplete();
				IsDropDownOpen = false;
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Any close of the drop-down with an item selected runs SelectionComplete.
		/// </summary>
		protected override void OnDropDownClosed(RoutedPropertyChangedEventArgs<bool> e) {
			if (SelectedItem != null)
				SelectionComplete();

			base.OnDropDownClosed(e);
		}

		protected void SelectionComplete() {
			object commandParam = SelectedItem;

			// With AcceptAnyString, a selected item counts only if its string form equals Text;
			// otherwise nothing runs. With no selection, non-empty Text becomes the argument.
			if (this.AcceptAnyString) {
				if (SelectedItem != null) {
					string inputString = string.Empty;
					if (this.ValueMemberBinding != null) {
						if (ValueMemberBinding.Path != null && ValueMemberBinding.Path.Path != "DataContext") {
							inputString = Tools.GetPropertyFromPath(SelectedItem, ValueMemberBinding.Path.Path) as string;
						} else if (ValueMemberBinding.Converter != null) {
							inputString = ValueMemberBinding.Converter.Convert(SelectedItem, typeof(string), ValueMemberBinding.ConverterParameter, ValueMemberBinding.ConverterCulture) as string;
						}
					}
					else
						inputString = SelectedItem.ToString();

					if (inputString != this.Text)
						return;
				} else {
					if (string.IsNullOrEmpty(this.Text))
						return;

					commandParam = this.Text;
				}
			} 

			if (Command != null) {
				if (CommandParameter != null) {
					commandParam = new ParameterList(commandParam, CommandParameter);
				}
				Command.Execute(commandParam);
			}
			// Runs after Execute, so the command has already received its argument.
			if (ResetAfterCommand) {
				SelectedItem = null;
				Text = "";
			}
			// Runs even without a Command, committing the edit of an enclosing DataGridEx.
			DataGridEx parentGrid = Tools.SearchUpVisualTree<DataGridEx>(this);
			if (parentGrid != null) {
				parentGrid.CommitEdit();
			}
		}
	}

}
