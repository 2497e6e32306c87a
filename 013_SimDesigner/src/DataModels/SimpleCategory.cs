/*
 * Bindable pair of a category and its event types that raises change notifications when either is
 * replaced, with a lookup that finds an event type by id across categories.
 */
using Zalrevel.ScenarioFileLib;
using System.Collections.Generic;

namespace SimDesigner.DataModels
{
    public class SimpleCategory : Caliburn.Micro.PropertyChangedBase
    {
        public CategoryType Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
                this.NotifyOfPropertyChange(() => Category);
            }
        }
        public IEnumerable<IEventType> Events
        {
            get
            {
                return events;
            }
            set
            {
                events = value;
                this.NotifyOfPropertyChange(() => Events);
            }
        }

        /// <summary>
        /// Scans categories and their events in order and returns the first event whose Id equals
        /// eventID; returns null when categories is null or nothing matches.
        /// </summary>
        public static IEventType GetViewItemTypeFromID(IEnumerable<SimpleCategory> categories, string eventID)
        {
            if (categories != null)
            {
                foreach (var cat in categories)
                {
                    foreach (var item in cat.Events)
                    {
                        if (eventID == item.Id)
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }

        CategoryType category;
        IEnumerable<IEventType> events = null;
    }
}
