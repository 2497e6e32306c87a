using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ManikinCapabilitiesHelperCsNet
{
    /// <summary>
    /// Manage standard and session events and define what units they use
    /// </summary>
    public class EventLibraryManager
    {
        /// <summary>
        /// The singleton instance
        /// <remarks>access via Get()</remarks>
        /// </summary>
        protected static EventLibraryManager instance;

        /// <summary>
        /// Get the singleton instance
        /// </summary>
        public static EventLibraryManager Get()
        {
            // Lazy creation is not synchronised; two threads calling Get() at first use can each
            // build an instance and load the standard library twice.
            if (instance == null)
            {
                instance = new EventLibraryManager();
            }
            return instance;
        }

        /// <summary>
        /// The standard library events
        /// </summary>
        public List<AnyViewItemType> StandardEventTypeList = new List<AnyViewItemType>();

        /// <summary>
        /// Events defined in the loaded session
        /// <remarks>Note: they are persisted by the session's EventLibrary.xml file</remarks>
        /// </summary>
        public List<AnyViewItemType> ScenarioEventTypeList = new List<AnyViewItemType>();

        /// <summary>
        /// Constructor
        /// </summary>
        public EventLibraryManager()
        {
            //
            // 1. Load standard events
            //
            LoadStandardEvents();
        }

        /// <summary>
        /// Get event value Ids mapped to units
        /// <remarks>Note: if both standard and session defined eventId exists then session defined is preferred</remarks>
        /// </summary>
        public Dictionary<string, string> GetEventValueUnits()
        {
            Dictionary<string, string> res = new Dictionary<string, string>();

            foreach (AnyViewItemType vit in StandardEventTypeList)
            {
                AddUnitsFromViewItem(vit, res);
            }

            // Session events are added after standard ones so that, through the indexer
            // assignment, a session unit overwrites a standard unit for the same id.
            foreach (AnyViewItemType sit in ScenarioEventTypeList)
            {
                AddUnitsFromViewItem(sit, res);
            }
            return res;
        }

        /// <summary>
        /// Map view item Id to unit
        /// </summary>
        private void AddUnitsFromViewItem(AnyViewItemType avit, Dictionary<string, string> res)
        {
            string unit = GetUnit(avit);
            // An item with no valid unit adds no entry, yet its nested items are still visited
            // below.
            if (unit != "")
            {
                // The indexer is used rather than Add so a repeated id overwrites the earlier unit
                // instead of throwing.
                res[GetId(avit)] = unit;
            }

            // Composite items are walked recursively, so units of nested view items are reported
            // as well as top-level ones.
            if (avit.CompositeViewItem?.ViewItems?.ViewItemCol != null)
            {
                foreach (AnyViewItemType item in avit.CompositeViewItem.ViewItems.ViewItemCol)
                {
                    AddUnitsFromViewItem(item, res);
                }
            }
        }

        /// <summary>
        /// Get unit of measure defined
        /// </summary>
        public string GetUnit(AnyViewItemType viewItem)
        {
            // Only the first event kind present with a valid unit counts; DrugEvent and event_ are
            // never asked for a unit, so they always yield "".
            if (viewItem.BoolEvent != null && viewItem.BoolEvent.IsValidUnit)
            {
                return viewItem.BoolEvent.Unit;
            }
            else if (viewItem.DoubleEvent != null && viewItem.DoubleEvent.IsValidUnit)
            {
                return viewItem.DoubleEvent.Unit;
            }
            else if (viewItem.IntEvent != null && viewItem.IntEvent.IsValidUnit)
            {
                return viewItem.IntEvent.Unit;
            }
            else if (viewItem.StringEvent != null && viewItem.StringEvent.IsValidUnit)
            {
                return viewItem.StringEvent.Unit;
            }
            // An empty string means no unit and is filtered out by callers.
            return "";
        }

        /// <summary>
        /// Get Id from base <c>AnyViewItemType</c> object as a string
        /// </summary>
        public string GetId(AnyViewItemType viewItem)
        {
            // The check order sets the precedence when an item carries more than one event kind;
            // it differs from GetUnit, which skips DrugEvent and event_.
            if (viewItem.BoolEvent != null)
            {
                return viewItem.BoolEvent.Id;
            }
            else if (viewItem.DoubleEvent != null)
            {
                return viewItem.DoubleEvent.Id;
            }
            else if (viewItem.IntEvent != null)
            {
                return viewItem.IntEvent.Id;
            }
            else if (viewItem.DrugEvent != null)
            {
                return viewItem.DrugEvent.Id;
            }
            else if (viewItem.event_ != null)
            {
                return viewItem.event_.Id;
            }
            else if (viewItem.StringEvent != null)
            {
                return viewItem.StringEvent.Id;
            }
            // Items with no recognised event kind get id "", so every one of them is treated as
            // the same id by FindEvent and LoadScenarioEvents.
            return "";
        }

        /// <summary>
        /// Find an event by <c>eventId</c>
        /// <remarks>Note: Only searches Session and Standard events - Single view event will be returned first. Session event will be preferred if both exists.</remarks>
        /// </summary>
        public AnyViewItemType FindEvent(string eventId)
        {
            // Session events are searched first, so a session event hides a standard event with
            // the same id. Only top-level items are compared, not items nested in composites.
            foreach (AnyViewItemType vit in ScenarioEventTypeList)
            {
                if (GetId(vit) == eventId)
                {
                    return vit;
                }
            }

            foreach (AnyViewItemType vit in StandardEventTypeList)
            {
                if (GetId(vit) == eventId)
                {
                    return vit;
                }
            }
            // Null means the id was found in neither list.
            return null;
        }

        /// <summary>
        /// Create list of standard events
        /// </summary>
        private void LoadStandardEvents()
        {
            ScenarioFile file = new ScenarioFile();
            string xmlData = LoadFromEmbeddedResource("ZalrevelStandardEventLibrary.xml");

            // FromXml is expected to throw on malformed resource data, so a failure here stops the
            // constructor and thus Get().
            file.FromXml(xmlData);
            StandardEventTypeList = FillEventList(file);
        }

        /// <summary>
        /// Create list of session events based on a session xml file with an <c>EventLibrary.xml</c> data
        /// </summary>
        public void LoadScenarioEvents(string xmlData)
        {
            // Load file
            EventViewType eventView = new EventViewType();
            // Only the event view's categories are read; LoadScenarioEvents adds to or replaces
            // the existing session list and never clears it.
            eventView.FromXml(xmlData);

            // Create list of events
            foreach (AnyViewItemType avit in FillEventList(eventView))
            {
                string eventId = GetId(avit);

                int cnt = 0;
                foreach(AnyViewItemType svit in ScenarioEventTypeList)
                {
                    if (GetId(svit) == eventId)
                    {
                        // Removing the earlier entry with the same id before adding keeps one
                        // entry per id, so a reload replaces a session event rather than
                        // duplicating it. The break is needed because RemoveAt changes the list
                        // during the foreach, and enumerating further would throw.
                        ScenarioEventTypeList.RemoveAt(cnt); break;
                    }
                    cnt++;
                }
                // Replaced events go to the end of the list, so reloading changes their order;
                // events with a new id are simply appended.
                ScenarioEventTypeList.Add(avit);
            }
        }


        /// <summary>
        /// Create a <c>List</c> of value holders from an event view
        /// </summary>
        private List<AnyViewItemType> FillEventList(EventViewType evt)
        {
            List<AnyViewItemType> list = new List<AnyViewItemType>();
            // Each level is null-checked because any collection in the parsed XML may be absent; a
            // missing level just yields fewer items.
            if (evt.Categories?.CategoryCol != null)
            {
                foreach (CategoryType cat in evt.Categories.CategoryCol)
                {
                    if (cat.ViewItemsCol != null)
                    {
                        foreach (ViewItemsType items in cat.ViewItemsCol)
                        {
                            if (items.ViewItemCol != null)
                            {
                                foreach (AnyViewItemType item in items.ViewItemCol)
                                {
                                    list.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Create a <c>List</c> of value holders from a session file with defined event library
        /// </summary>
        private List<AnyViewItemType> FillEventList(ScenarioFile file)
        {
            List<AnyViewItemType> list = new List<AnyViewItemType>();
            // Items from every event view of the file are merged into one flat list, and duplicate
            // ids across views are kept.
            if (file.EventViews?.EventViewCol != null)
            {
                foreach (EventViewType evt in file.EventViews.EventViewCol)
                {
                    if (evt.Categories?.CategoryCol != null)
                    {
                        foreach (CategoryType cat in evt.Categories.CategoryCol)
                        {
                            if (cat.ViewItemsCol != null)
                            {
                                foreach (ViewItemsType items in cat.ViewItemsCol)
                                {
                                    if (items.ViewItemCol != null)
                                    {
                                        foreach (AnyViewItemType item in items.ViewItemCol)
                                        {
                                            list.Add(item);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Load data from an embedded resource
        /// </summary>
        private static string LoadFromEmbeddedResource(string resourcePath)
        {
            Assembly a = Assembly.GetExecutingAssembly();

            // Get the name of our assembly
            string assemblyName = a.FullName;
            // The simple assembly name comes before the first comma of FullName, e.g. "Lib,
            // Version=..." gives "Lib"; resource names are prefixed with it plus a dot.
            assemblyName = assemblyName.Substring(0, assemblyName.IndexOf(","));

            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // constructor then throws ArgumentNullException.
            using (System.IO.StreamReader text = new System.IO.StreamReader(a.GetManifestResourceStream(assemblyName + "." + resourcePath)))
            {
                return text.ReadToEnd();
            }
        }
    }
}
