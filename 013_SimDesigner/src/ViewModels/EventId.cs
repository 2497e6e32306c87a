/*
 * Wraps a CategoryItem as a read-only view item that exposes its name, event id, auto-detect
 * image, tooltip and any-view item, and flags events whose id starts with the special-event
 * prefix; ToString gives the name followed by the id in parentheses.
 */
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels {
	public class EventId {
		public string DisplayName { get { return categoryItem.Name; } }
		public string Id { get { return categoryItem.EventId; } }
		public string AutoDetectImageSource { get { return categoryItem.AutoDetectImageSource; } }
		public string AutoDetectTooltip { get { return categoryItem.AutoDetectTooltip; } }
		public Zalrevel.ScenarioFileLib.AnyViewItemType AnyViewItem { get { return categoryItem.AnyViewItem; } }
		public bool IsSpecialEvent { get { return isSpecialEvent; } }

		public override string ToString() {
			return DisplayName + " (" + Id + ")";
		}
		
		//--------------------------------------------------------------------------------------------

		public EventId(CategoryItem categoryItem) {
			this.categoryItem = categoryItem;
			// Computed once here from the item's id and never recomputed afterwards.
			isSpecialEvent = categoryItem.EventId.StartsWith(IdPrefix.ZalrevelEventSpecial);
		}

		private bool isSpecialEvent;
		private CategoryItem categoryItem;
	}
}
