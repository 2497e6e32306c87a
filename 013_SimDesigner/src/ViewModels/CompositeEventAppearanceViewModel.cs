/*
 * Lets a user edit how a composite event's sub-events appear, working on clones of them so the
 * event itself is only changed by Save. Each CompositeEventAppearanceItem reads and writes the
 * include and preselect flags on its clone and raises change notifications. In single-select mode,
 * preselecting one item through IsPreselectedTrigger asks the parent to clear all the others. Save
 * checks that at least one sub-event is included, unless the event shows as simple. It then writes
 * back the composite type and replaces the event's view items with the clones.
 */
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    public class CompositeEventAppearanceItem : Caliburn.Micro.PropertyChangedBase
    {
        AnyViewItemType viewItem;
        /// <summary>
        /// Used to read AllowMultiple and to clear other items' preselection.
        /// </summary>
        CompositeEventAppearanceViewModel parent;
        string id;
        string text;
        public AnyViewItemType ViewItem {
            get { return viewItem; }
        }
        public string Id {
            get { return id; }
        }
        public string Text {
            get { return text; }
        }

        public bool IsIncluded {
            // An unset include flag reads as not included.
            get {
                if (ViewItem.IsValidIncludeInView == false)
                    return false;
                return (ViewItem.IncludeInView);
            }
            set {
                ViewItem.IncludeInView = value;
                // Excluding an item also clears its preselection, so an excluded item does not
                // stay preselected.
                if ((ViewItem.IncludeInView == false) && (IsPreselected))
                {
                    IsPreselected = false;
                }
                this.NotifyOfPropertyChange(() => IsIncluded);
            }
        }

        /// <summary>
        /// Set by the IsPreselectedTrigger setter so that the next SetPreselectedTrigger call is
        /// consumed instead of toggling the value a second time.
        /// </summary>
        bool wasPreselectedTriggerCalled = false;
        /// <summary>
        /// Toggles IsPreselected unless the trigger setter ran just before. For example, after the
        /// trigger goes from false to true the flag is true, so this call only clears the flag.
        /// This path does not unselect other items.
        /// </summary>
        public void SetPreselectedTrigger()
        {
            if (wasPreselectedTriggerCalled)
            {
                wasPreselectedTriggerCalled = false;
                return;
            }
            this.IsPreselected = !this.IsPreselected;
        }

        public bool IsPreselectedTrigger
        {
            get
            {
                return IsPreselected;
            }
            set
            {
                // The flag stays false only when an already preselected item is set true again; a
                // following SetPreselectedTrigger call then toggles it off.
                wasPreselectedTriggerCalled = ((IsPreselected == true) && (value == true)) ? false : true; // if we didn't change for setting IsPreselected, because leave it false then
                // With single selection, selecting this item first clears preselection on every
                // other item.
                if ((parent.AllowMultiple == false) && (value == true))
                    parent.UnselectAllOtherItems(this); // unselect any others
                this.IsPreselected = value;
            }
        }
        public bool IsPreselected {
            get
            {
                if (ViewItem.IsValidPreselectInView == false)
                    return false;
                return (ViewItem.PreselectInView);
            }
            set
            {
                ViewItem.PreselectInView = value;
                this.NotifyOfPropertyChange(() => IsPreselected);
                this.NotifyOfPropertyChange(() => IsPreselectedTrigger); // the switch needs to know about the change so it will change its appearance
            }
        }

        public CompositeEventAppearanceItem(CompositeEventAppearanceViewModel parent, AnyViewItemType viewItem)
        {
            this.parent = parent;
            this.viewItem = viewItem;
            // Id and text are computed once here from the cloned view item and are not refreshed
            // later.
            this.id = Extensions.EventId(viewItem, null, false);
            this.text = Extensions.Name(viewItem);
        }
    }


    public class CompositeEventAppearanceViewModel : EventAppearanceViewModelBase
    {
        Zalrevel.ScenarioFileLib.CompositeViewItemType e;
        Zalrevel.ScenarioFileLib.Enumerations.CompositeTypeEnum compositeType;

        public CompositeEventAppearanceViewModel(Zalrevel.ScenarioFileLib.CompositeViewItemType e)
            : base()
        {
            this.e = e;
            this.Items = new List<CompositeEventAppearanceItem>();
            // Each sub-event is cloned, so edits in the items touch only the clones until Save
            // puts them into the event.
            foreach (AnyViewItemType viewItem in e.ViewItems.ViewItemCol)
            {
                AnyViewItemType clonedViewItem = (AnyViewItemType)viewItem.Clone();
                CompositeEventAppearanceItem sc = new CompositeEventAppearanceItem(this, clonedViewItem);
                Items.Add(sc);
            }
            // Any type other than ALL_SELECTED or ONE_SELECTED becomes ALL_SELECTED. This writes
            // to the event itself at construction, not at Save.
            if ((e.CompositeType != Zalrevel.ScenarioFileLib.Enumerations.CompositeTypeEnum.ALL_SELECTED) &&
                (e.CompositeType != Zalrevel.ScenarioFileLib.Enumerations.CompositeTypeEnum.ONE_SELECTED))
                e.CompositeType = Zalrevel.ScenarioFileLib.Enumerations.CompositeTypeEnum.ALL_SELECTED;
            compositeType = e.CompositeType;
        }

        public void UnselectAllOtherItems(CompositeEventAppearanceItem item)
        {
            foreach (CompositeEventAppearanceItem i in Items)
            {
                if ((i != item) && (i.IsPreselected == true))
                {
                    i.IsPreselected = false;
                }
            }
        }

        /// <summary>
        /// True only for ALL_SELECTED; ONE_SELECTED makes preselection exclusive.
        /// </summary>
        public bool AllowMultiple {
            get {
                return (compositeType == Zalrevel.ScenarioFileLib.Enumerations.CompositeTypeEnum.ALL_SELECTED);
            }
        }

        public List<CompositeEventAppearanceItem> Items { get; private set; }

        /// <summary>
        /// On failure it returns false with a resource message and leaves the event's view items
        /// and type as they were. On success error is null.
        /// </summary>
        public override bool Save(out string error)
        {
            // must include at least 1 sub event
            if ((e.IsValidShowAsSimple == false) || (e.ShowAsSimple == false))
            {
                // The check runs only when ShowAsSimple is unset or false. A simple event skips
                // it, and its excluded items keep their preselection.
                bool anyHaveBeenIncluded = false;
                foreach (var viewItemItem in Items)
                {
                    if (viewItemItem.IsIncluded)
                        anyHaveBeenIncluded = true;
                    else if (viewItemItem.IsPreselected)
                        viewItemItem.IsPreselected = false; // if it ain't included it can't be preselected
                }
                if (anyHaveBeenIncluded == false)
                {
                    error = Resources.Application.EventAppearanceViewModel_NeedAtLeastOneSubEvent;
                    return false;
                }
            }

            e.CompositeType = compositeType;

            // The collection is cleared and refilled in Items order, so the event ends up holding
            // the item clones themselves.
            e.ViewItems.ViewItemCol.Clear();
            foreach (var viewItemItem in Items)
            {
                e.ViewItems.ViewItemCol.Add(viewItemItem.ViewItem);
            }
            error = null;
            return true;
        }

        public string Explanation {
            get {
                // A missing explanation reads as an empty string.
                if (e.Explanation != null)
                    return e.Explanation.PrimitiveValue;
                else
                    return "";
            }
        }
    }
}
