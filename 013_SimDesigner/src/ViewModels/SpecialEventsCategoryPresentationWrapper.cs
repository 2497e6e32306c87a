/*
 * Builds the category node for special events. With an event view, it wraps a single
 * SpecialEventsCollectionWrapper, makes it current and shows the node only when that collection
 * has items; without one, the node is hidden.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using S = SimDesigner.Resources.Application;

namespace SimDesigner.ViewModels {
	public class SpecialEventsCategoryPresentationWrapper : CategoryPresentationWrapperBase {
		
		/// <param name="relay">Interface for MainWindowViewModel</param>		
		/// <param name="wrapperHandler">Interface to MainWindow that requested this object!</param>
		public SpecialEventsCategoryPresentationWrapper(WrapperRelay relay, WrapperHandler wrapperHandler, EventViewType eventView) : base(wrapperHandler) {

			canDelete = false; // SpecialEvents: does not have a Category node

            if (eventView != null) {
                var item = new SpecialEventsCollectionWrapper(relay, this, eventView);
                Collection.Add(item);
                Visible = item.IsItemsListEmpty ? false : true;
                CurrentCollection = item;
            }
            else {
                Visible = false;
            }
		}
		
		/// <summary>
		/// The setter discards writes, so the false set in the constructor always holds.
		/// </summary>
		public override bool CanDelete {
			get {
				return canDelete;
			}
			set { }
		}
		
	}
}
