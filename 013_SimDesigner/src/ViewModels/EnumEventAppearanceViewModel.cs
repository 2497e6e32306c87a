/*
 * Lets a user choose which values of an enumeration event are shown and preselected, working on
 * clones of the values. Each EnumEventAppearanceItem reads and writes the include and preselect
 * flags on its clone and raises change notifications. When the event does not allow multiple
 * selection, preselecting an item through IsPreselectedTrigger clears the others via the parent.
 * Save requires at least one included value and clears preselection on excluded ones. It then
 * replaces the event's value collection with the clones.
 */
using Zalrevel.ScenarioFileLib;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    public class EnumEventAppearanceItem : Caliburn.Micro.PropertyChangedBase
    {
        EnumEventAppearanceViewModel parent;
        EnumValueType enumValue;
        string enumId;
        public EnumValueType EnumValue {
            get { return enumValue; }
        }
        public string Text {
            // The getter shows a translation keyed by the event id and raw value, while the setter
            // overwrites the raw value itself.
            get { return Localization.TranslateEventEnum(enumId, enumValue.PrimitiveValue, false); }
            set { enumValue.PrimitiveValue = value; }
        }
        public bool IsIncluded {
            get {
                // An unset include flag reads as not included.
                if (enumValue.IsValidIncludeInView == false)
                    return false;
                return (enumValue.IncludeInView);
            }
            set {
                enumValue.IncludeInView = value;
                // Excluding a value also clears its preselection.
                if((enumValue.IncludeInView == false) && (IsPreselected))
                {
                    IsPreselected = false;
                }
                this.NotifyOfPropertyChange(() => IsIncluded);
            }
        }

        /// <summary>
        /// Set by the IsPreselectedTrigger setter so that the next SetPreselectedTrigger call is
        /// consumed rather than toggling twice.
        /// </summary>
        bool wasPreselectedTriggerCalled = false;
        /// <summary>
        /// Toggles IsPreselected unless the trigger setter just ran, in which case it only clears
        /// the flag. Other items are not unselected on this path.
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
                // Setting true on an already preselected value leaves the flag false, so the next
                // SetPreselectedTrigger turns it off. Any other case, such as false to true, sets
                // the flag.
                wasPreselectedTriggerCalled = ((IsPreselected == true) && (value == true)) ? false : true; // if we didn't change for setting IsPreselected, because leave it false then
                // Only one value may stay preselected when multiple selection is off.
                if ((parent.AllowMultiple == false) && (value == true))
                    parent.UnselectAllOtherItems(this); // unselect any others
                this.IsPreselected = value;
            }
        }
        public bool IsPreselected {
            get
            {
                if (enumValue.IsValidPreselectInView == false)
                    return false;
                return (enumValue.PreselectInView);
            }
            set
            {
                enumValue.PreselectInView = value;
                this.NotifyOfPropertyChange(() => IsPreselected);
                this.NotifyOfPropertyChange(() => IsPreselectedTrigger); // the switch needs to know about the change so it will change its appearance
            }
        }

        public EnumEventAppearanceItem(EnumEventAppearanceViewModel parent, string enumId, EnumValueType enumValue)
        {
            this.parent = parent;
            this.enumId = enumId;
            this.enumValue = enumValue;
        }
    }

    public class EnumEventAppearanceViewModel : EventAppearanceViewModelBase
    {
        EnumEventType e;

        public EnumEventAppearanceViewModel(EnumEventType e)
            : base()
        {
            this.e = e;

            this.Items = new List<EnumEventAppearanceItem>();

            // Values are cloned, so changes reach the event only through Save.
            foreach(EnumValueType enumValue in e.EnumValueCol)
            {
                EnumValueType clonedEnumParamValue = (EnumValueType)enumValue.Clone();
                EnumEventAppearanceItem sc = new EnumEventAppearanceItem(this, e.Id, clonedEnumParamValue);
                Items.Add(sc);
            }
        }

        public bool AllowMultiple {
            get {
                // Read live from the event on each call rather than stored.
                return e.AllowMultiple;
            }
        }

        public List<EnumEventAppearanceItem> Items { get; private set; }

        public void UnselectAllOtherItems(EnumEventAppearanceItem item)
        {
            foreach(EnumEventAppearanceItem i in Items)
            {
                if( (i != item) && (i.IsPreselected == true))
                {
                    i.IsPreselected = false;
                }
            }
        }

        /// <summary>
        /// On failure it returns false with a resource message and leaves the value collection
        /// unchanged; on success error is null.
        /// </summary>
        public override bool Save(out string error)
        {
            // must include at least 1 enumValue
            bool anyHaveBeenIncluded = false;
            // Every item is checked; unlike composite events there is no exception for simple
            // display.
            foreach (EnumEventAppearanceItem enumValueItem in Items)
            {
                if (enumValueItem.IsIncluded)
                    anyHaveBeenIncluded = true;
                else if (enumValueItem.IsPreselected)
                    enumValueItem.IsPreselected = false; // if it ain't included it can't be preselected
            }
            if (anyHaveBeenIncluded == false)
            {
                error = Resources.Application.EventAppearanceViewModel_NeedAtLeastOneEnumValue;
                return false;
            }


            // The collection is cleared and refilled in Items order with the edited clones.
            e.EnumValueCol.Clear();
            foreach (EnumEventAppearanceItem enumValueItem in Items)
            {
                e.EnumValueCol.Add(enumValueItem.EnumValue);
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
