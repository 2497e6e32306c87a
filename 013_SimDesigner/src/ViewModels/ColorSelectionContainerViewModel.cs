/*
 * Holds the color entries offered for picking and the entry currently picked, and raises change
 * notification when the pick changes. The list is built once in the constructor from the global
 * color table. Each entry pairs a one-based position, as text, with the color string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using System.Xml.Serialization;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// View model for the color selection popup.
	/// </summary>
	public class ColorSelectionContainerViewModel : ViewModelBase
	{
		private Tuple<string, string> selectedColorItem;
		private List<Tuple<string, string>> colorItems;

		#region Construction

		public ColorSelectionContainerViewModel()
		{
			PopulateColorItems();
		}

		#endregion

		#region Properties

		public Tuple<string, string> SelectedColorItem
		{
			get { return selectedColorItem; }
			set
			{
				// Tuple does not overload ==, so this compares references, and an equal but
				// distinct tuple still counts as a change and raises notification.
				if (selectedColorItem == value) return;
				selectedColorItem = value;
				NotifyOfPropertyChange(() => SelectedColorItem);
			}
		}

		public List<Tuple<string, string>> ColorItems
		{
			get
			{
				return colorItems;
			}
			set
			{
				colorItems = value;
			}
		} 

		#endregion

		#region Init

		/// <summary>
		/// Builds the numbered color items from the color table.
		/// </summary>
		private void PopulateColorItems()
		{
			// IndexOf finds the first match, so duplicate colors share the lower number; for
			// example, the table [A, B, A] yields (1,A), (2,B), (1,A).
			colorItems = Globals.ColorTable.Select(x => new Tuple<string, string>((Globals.ColorTable.IndexOf(x) + 1).ToString(), x)).ToList();
		} 

		#endregion
	}
}
