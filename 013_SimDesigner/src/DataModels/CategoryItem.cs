using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using System;
using System.Linq;
using System.Windows;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// The CategoryItem is an object that is displayed in the Scenario event library, 
    /// and which targets and dictates the events inserted into the scenario.
    /// </summary>
    public class CategoryItem : PropertyChangedBase, IComparable<CategoryItem>
    {
        private string name;
        private string category;
        private bool showOnceInView;
        private bool checkable;

        /// <summary>
        /// The EventId is the string that targets the exact event for insertion in the scenario.
        /// This EventId should be unique across all CategoryItems when prefixed according to IdPrefix.
        /// Using EventId == "" for a CategoryItem is actually used to create event
        /// categories. It's a bit weird, but a CategoryItem without EventId is not,
        /// strictly speaking, an event, and cannot be inserted in a scenario.
        /// </summary>
        public string EventId { get; private set; }
        /// <summary>
        /// The display name of the event
        /// </summary>
        public string Name { get { return name; } private set { if (name == value) return; name = value; NotifyOfPropertyChange(() => Name); } }
        /// <summary>
        /// "Category" is a bit silly, since it is actually not the category, but
        /// where to insert the event in the library tree.
        /// </summary>
        public string Category { get { return category; } private set { if (category == value) return; category = value; NotifyOfPropertyChange(() => Category); } }
        public EventGroup Group { get; private set; }

        /// <summary>
        /// When true, the event is only displayed once in the library, but is available to all scenario/handlers.
        /// </summary>
        public bool ShowOnceInView { get { return showOnceInView; } private set { if (showOnceInView != value) { showOnceInView = value; NotifyOfPropertyChange(() => ShowOnceInView); } } }
        /// <summary>
        /// When True, the event cannot be executed by the code just telling the simulator to do it.
        /// </summary>
        public bool Checkable { get { return checkable; } private set { if (checkable != value) { checkable = value; NotifyOfPropertyChange(() => Checkable); } } }

        public string[] EventBehaviorList { get { return Globals.EventLibraryViewModel.EventBehaviorList; } }
        public string EventBehaviorShort
        {
            get
            {
                // Four combinations of ShowOnceInView and Checkable map to indices 0 to 3 of
                // EventBehaviorShort, with neither flag set giving 3. Reordering these branches
                // changes which short text each item shows.
                if (ShowOnceInView == true && Checkable == false)
                    return Globals.EventLibraryViewModel.EventBehaviorShort(0);
                else if (ShowOnceInView == true && Checkable == true)
                    return Globals.EventLibraryViewModel.EventBehaviorShort(1);
                else if (ShowOnceInView == false && Checkable == true)
                    return Globals.EventLibraryViewModel.EventBehaviorShort(2);
                else
                    return Globals.EventLibraryViewModel.EventBehaviorShort(3);
            }
        }

        /// <summary>
        /// True when the CategoryItem denotes an event category, which is a tree node in the UI.
        /// </summary>
        public bool IsCategory { get; private set; }
        public bool Visibility { get; private set; }
        /// <summary>
        /// True when the CategoryItem represents a composite event.
        /// </summary>
        public bool IsCompositeEvent { get; private set; }
        /// <summary>
        /// The "Event_Sequence_Logic" for a composite event.
        /// </summary>
        public CompositeTypeEnum CompositeType { get; private set; }
        /// <summary>
        /// The "Event_Sequence_Elements" for a composite event.
        /// </summary>
        public CompositeSubEventsType ViewItems { get; private set; }

        /// <summary>
        /// To add the viewitem that represents the event to an existing scenario.
        /// For example, if a standard event is changed so that autodetect is turned on/off.
        /// </summary>
        public AnyViewItemType AnyViewItem { get; private set; }

        /// <summary>
        /// True when the event responds to auto-detection of recommended intervention.
        /// </summary>
        public bool IsAutodetectedEvent { get; private set; }

        /// <summary>
        /// True when the event contains an event that responds to auto-detection of
        /// recommended intervention.
        /// </summary>
        public bool ContainsAutodetectedSubevent { get; private set; }

        /// <summary>
        /// The keywords contains a list of events syntactically related with this event, 
        /// and will provide the user with a "Related events" that might be of interest, by
        /// searching the event library for the keywords.
        /// </summary>
        public string Keywords { get; private set; }

        /// <summary>
        /// The image that shows off the intervention-responsiveness of the event
        /// </summary>
        public string AutoDetectImageSource
        {
            get
            {
                if (IsAutodetectedEvent)
                    return "/SimDesigner;component/Resources/Images/Automatic_Event.png";
                if (ContainsAutodetectedSubevent)
                    return "/SimDesigner;component/Resources/Images/Automatic_Subevent.png";
                return "";
            }
        }

        /// <summary>
        /// Tooltip for the image that shows which events are intervention-sensitive
        /// </summary>
        public string AutoDetectTooltip
        {
            get
            {
                if (IsAutodetectedEvent)
                    return SimDesigner.Resources.Application.EventLibrary_AutodetectedEvent;
                if (ContainsAutodetectedSubevent)
                    return SimDesigner.Resources.Application.EventLibrary_AutodetectedSubevent;
                return "";
            }
        }

        // This is the way to create a CategoryItem with the old backend
        public CategoryItem(string eventId = "", string name = "", bool isCategory = false, string category = "",
            bool showOnceInView = false, bool _checkable = false, EventGroup group = EventGroup.Standard, AnyViewItemType item = null,
            bool isCompositeEvent = false, string keywords = null)
        {
            EventId = eventId;
            Name = name;
            IsCategory = isCategory;
            Category = category;
            ShowOnceInView = showOnceInView;
            this.Checkable = _checkable;
            this.Group = group;
            this.IsCompositeEvent = isCompositeEvent;
            this.AnyViewItem = item;
            this.Keywords = keywords;
            // A composite item must carry an AnyViewItem whose inner object is a
            // CompositeViewItemType. With a null item, or an inner object of another type, this
            // dereference throws.
            if (isCompositeEvent)
            {
                CompositeViewItemType compositeEvent = (item.InnerObject() as CompositeViewItemType);
                this.CompositeType = compositeEvent.CompositeType;
                // ViewItems is cloned, so later edits to the library's view item do not reach this
                // CategoryItem.
                this.ViewItems = (CompositeSubEventsType)compositeEvent.ViewItems.Clone();
                this.IsAutodetectedEvent = Globals.EventLibrary.ValidAutodetectedEvents.Contains(EventId);
                if (!IsAutodetectedEvent)
                {
                    // Detecting sub-events works by text: the composite's XML is searched for an
                    // attribute that starts with Id=" followed by a known autodetected id. Because
                    // it is a prefix match, an id that begins with another listed id also counts
                    // as a match.
                    string cmpViewItemXml = item.ToXml();
                    foreach (string id in Globals.EventLibrary.ValidAutodetectedEvents)
                    {
                        // The loop stops at the first hit, since one autodetected sub-event is
                        // enough to set the flag.
                        ContainsAutodetectedSubevent |= cmpViewItemXml.Contains("Id=\"" + id);
                        if (ContainsAutodetectedSubevent)
                            break;
                    }
                }
            }
            else
            {
                // A non-composite event has no sub-events, so only its own id is checked against
                // the autodetected list.
                ContainsAutodetectedSubevent = false;
                IsAutodetectedEvent = Globals.EventLibrary.ValidAutodetectedEvents.Contains(EventId);
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public bool IsCustomEvent => IdPrefix.IsCustomEvent(EventId);

        int IComparable<CategoryItem>.CompareTo(CategoryItem other)
        {
            // Sorting is by display name only, so two items with equal names compare as 0 whatever
            // their EventId.
            return Name.CompareTo(other.Name);
        }

        public override int GetHashCode()
        {
            // Equality and hash stay reference-based, so two clones with identical content are
            // still different keys.
            return base.GetHashCode();
        }

        /// <summary>
        /// Construct a (kind of) identical copy of a CategoryItem. It is not a proper copy,
        /// as the name overlaps with the non-copyable CategoryItem constructor.
        /// </summary>
        /// <returns>Return a template CategoryItem}</returns>
        public CategoryItem Clone()
        {
            // Fields are set after the default constructor runs, so the autodetect lookups in that
            // constructor are done for an empty EventId and then overwritten here.
            CategoryItem newEvent = new CategoryItem();
            newEvent.EventId = EventId;
            // Name and category are written to the backing fields, so the copy raises no
            // property-change notifications for them. Keywords is not copied and stays null.
            newEvent.name = Name;
            newEvent.category = Category;
            newEvent.Group = Group;
            newEvent.ShowOnceInView = ShowOnceInView;
            newEvent.Checkable = Checkable;
            newEvent.IsCategory = IsCategory;
            newEvent.Visibility = Visibility;
            newEvent.IsCompositeEvent = IsCompositeEvent;
            newEvent.CompositeType = CompositeType;
            newEvent.IsAutodetectedEvent = IsAutodetectedEvent;
            newEvent.ContainsAutodetectedSubevent = ContainsAutodetectedSubevent;
            if (AnyViewItem != null)
                newEvent.AnyViewItem = (AnyViewItemType)AnyViewItem.Clone();
            if (ViewItems != null)
                newEvent.ViewItems = (CompositeSubEventsType)ViewItems.Clone();
            return newEvent;
        }

        /// <summary>
        /// Make a copy the content of the otherevent into this.
        /// </summary>
        /// <param name="src">The source to copy from</param>
        public void CopyFrom(CategoryItem src)
        {
            this.EventId = src.EventId;
            // Name and category go to the backing fields directly, so bound views of this instance
            // are not told that they changed. Keywords keeps its previous value.
            this.name = src.Name;
            this.category = src.Category;
            this.Group = src.Group;
            this.ShowOnceInView = src.ShowOnceInView;
            this.Checkable = src.Checkable;
            this.IsCategory = src.IsCategory;
            this.Visibility = src.Visibility;
            this.IsCompositeEvent = src.IsCompositeEvent;
            this.CompositeType = src.CompositeType;
            this.IsAutodetectedEvent = src.IsAutodetectedEvent;
            this.ContainsAutodetectedSubevent = src.ContainsAutodetectedSubevent;
            if (src.AnyViewItem != null)
                this.AnyViewItem = (AnyViewItemType)src.AnyViewItem.Clone();
            else
                this.AnyViewItem = null;
            if (src.ViewItems != null)
                this.ViewItems = (CompositeSubEventsType)src.ViewItems.Clone();
            else
                this.ViewItems = null;
        }
    }
}
