using SimDesigner.DataModels;
using Zalrevel.ScenarioFileLib;
using System.Windows;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// Pass through event editor agrguments
	/// </summary>
	public class EventEditorArgs
	{
		/// <summary>
		/// Flag indicatong edits have been made
		/// </summary>
		public bool IsEdited
		{
			get;
			set;
		}

		/// <summary>
		/// Containers the event and its category if coming from an existing environment
		/// </summary>
		public CategoryItem OriginalCategoryItem
		{
			// Set when an existing event is being edited; it holds the event together with its
			// category.
			get;
			set;
		}

		/// <summary>
		/// Containers the new event if user confirmed the edit
		/// </summary>
		public AnyViewItemType NewAnyViewItemType
		{
			get;
			set;
		}

		/// <summary>
		/// Containers the new category name if user has changed it
		/// </summary>
		public string NewCategoryName
		{
			get;
			set;
		}
	}
}
