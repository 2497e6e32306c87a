using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.DataModels
{
    // Container for all Designer Layout items that include their screen layout
    public class DesignerLayout
    {
        // Identify if there are any duplicate items from load process.
        private bool hasDuplicateItems = false;

        // Expose duplicate status to client.
        public bool HasDuplicateItems
        {
            get { return hasDuplicateItems; }
        }

        // Look up a loaded layout item by its type, id and relative id.
        private bool GetItem(DesignerLayoutType type, uint id, int relativeId, out DesignerLayoutItem item)
        {
            item = null;
            // Builds a throwaway item only to produce the same key format that Load used when
            // filling the dictionary.
            var checkItem = new DesignerLayoutItem(type, id, relativeId);
            var hash = checkItem.UniqueId;
            if (items.TryGetValue(hash, out item)) return true;

            return false;
        }

        // Contains all added layout items keyed by item type, item id and item relative id
        private Dictionary<string, DesignerLayoutItem> items = new Dictionary<string, DesignerLayoutItem>();
        // List details about which ID is used by which EventView and ExecutionElement.
        public List<string> DuplicateItemsDetails = new List<string>();

        // Loads all Storyboard items from the scenario file designer layout element type
        public void Load(ScenarioFile scenarioFile)
        {
            // Reset flag.
            hasDuplicateItems = false;

            List<uint> duplicateIds = new List<uint>();
            items.Clear();

            // The items dictionary is already cleared here, so an early return leaves no layout
            // loaded.
            if (scenarioFile.DesignerLayout == null) return;
            if (scenarioFile.EventViews == null) return;

            foreach (ElementLayoutType xmlItem in scenarioFile.DesignerLayout.ElementLayoutCol)
            {
                DesignerLayoutItem item = new DesignerLayoutItem(xmlItem);
                // The first entry with a given key is kept. Later entries with the same key are
                // skipped and only their StorageId is recorded for the report.
                if (items.ContainsKey(item.UniqueId))
                {
                    // Mark duplicate flag.
                    if (!duplicateIds.Contains(item.Id))
                        duplicateIds.Add(item.Id);
                    hasDuplicateItems = true;

                    continue;
                }
                items.Add(item.UniqueId, item);
            }

            // Restore layout info (.Location) into the frames and their conditions.
            DesignerLayoutItem savedItem = null;
            foreach (EventViewType eventView in scenarioFile.EventViews.EventViewCol)
            {
                if (eventView.Frames != null)
                {
                    foreach (ExecutionElementType frame in eventView.Frames.ExecutionElementCol)
                    {
                        // update frame item location
                        if (GetItem(DesignerLayoutType.Frame, frame.StorageId, DesignerLayoutItem.InvalidRelativeId, out savedItem))
                        {
                            // restore layout info
                            frame.Location = savedItem.Location;
                        }

                        // check to see if this frame has conditions, and if so, update those locations too
                        if (frame.Conditions != null)
                        {
                            // A condition's relative id is its position in ConditionCol. Save
                            // counts the same way, so reordering or removing conditions in the
                            // file moves saved positions onto other conditions.
                            int relativeId = 0;
                            foreach (var condition in frame.Conditions.ConditionCol)
                            {
                                // Conditions are keyed by the owning frame's StorageId, so frames
                                // that share a StorageId also share their condition positions.
                                if (GetItem(DesignerLayoutType.Condition, frame.StorageId, relativeId, out savedItem))
                                {
                                    // restore layout info
                                    condition.Location = savedItem.Location;
                                }
                                relativeId++;
                            }
                        }
                    }
                }
            }

            // Collect information about duplicate items (if any).
            DuplicateItemsDetails = new List<string>();
            string strEventView = "";
            string strExecutionElements = " ";
            string strId = "";
            string strDetailsItem = "";
            // Only frames are searched by id. An id that matches no frame produces no detail line,
            // even though HasDuplicateItems is true.
            foreach (uint id in duplicateIds)
            {
                strId = id.ToString();
                strExecutionElements = "";
                strEventView = "";
                strDetailsItem = "";
                foreach (EventViewType eventView in scenarioFile.EventViews.EventViewCol)
                {
                    if (eventView.Frames != null)
                    {
                        strEventView = string.Format("'{0}' - ", eventView.DisplayName.PrimitiveValue);
                        strExecutionElements = "";
                        foreach (ExecutionElementType frame in eventView.Frames.ExecutionElementCol)
                        {
                            if (id == frame.StorageId)
                            {
                                strExecutionElements += (strExecutionElements.Length > 0) ? "; " : "";
                                strExecutionElements += string.Format("'{0}'", (frame.DisplayName == null) ? "N/A" : frame.DisplayName.PrimitiveValue);
                            }
                        }

                        if (strExecutionElements.Length > 0)
                        {
                            // Entries for several event views are appended with no separator
                            // between them.
                            strDetailsItem += string.Format("({0}, {1})", strEventView, strExecutionElements);
                        }
                    }
                }
                if (strDetailsItem.Length > 0)
                    DuplicateItemsDetails.Add(string.Format("The Id {0} is detected in {1}", strId, strDetailsItem));
            }
        }

        // Saves all Storyboard items info from the into designer layout element items.
        public void Save(ScenarioFile scenarioFile)
        {
            // clear all designer layout items that may be in there
            scenarioFile.DesignerLayout = new ElementLayoutsType();

            // if no event views to save then there's nothing to do
            if (scenarioFile.EventViews == null) return;

            // iterate over all available event views and all elements in
            // the event views looking for all event to save positional info from
            foreach (EventViewType eventView in scenarioFile.EventViews.EventViewCol)
            {
                if (eventView.Frames != null)
                {
                    foreach (ExecutionElementType frame in eventView.Frames.ExecutionElementCol)
                    {
                        // add all the frame layout info
                        DesignerLayoutItem newItem = new DesignerLayoutItem(DesignerLayoutType.Frame, frame.StorageId);
                        newItem.Location = frame.Location;
                        scenarioFile.DesignerLayout.ElementLayoutCol.Add(newItem.Export());

                        // check to see if this frame has conditions, and if so, save those locations too
                        if (frame.Conditions != null)
                        {
                            // This must count exactly as Load does, starting at 0 per frame, so
                            // the saved indexes match on the next load.
                            int relativeId = 0;
                            foreach(var condition in frame.Conditions.ConditionCol)
                            {
                                newItem = new DesignerLayoutItem(DesignerLayoutType.Condition, frame.StorageId, relativeId);
                                newItem.Location = condition.Location;
                                scenarioFile.DesignerLayout.ElementLayoutCol.Add(newItem.Export());
                                relativeId++;
                            }
                        }
                    }
                }
            }

            // no layout items then get rid of the container
            if (scenarioFile.DesignerLayout.ElementLayoutCol.Count == 0)
                scenarioFile.DesignerLayout = null;
        }

        /// <summary>
        /// Coordinates are cut toward zero, not rounded, so 12.7:-3.5 is listed as 12:-3, the same
        /// values Export writes, so change tracking compares what is saved.
        /// </summary>
        private static string ToString(Point p)
        {
            return ((int) p.X).ToString() + ":" + ((int) p.Y).ToString();
        }

        /// <summary>
        /// Lists every frame and condition position in file order, one per line. Returns null when
        /// there are no event views and an empty string when there are views but no frames.
        /// </summary>
        public static string GetChangeData(ScenarioFile scenarioFile)
        {
            // if no event views to save then there's nothing to do
            if (scenarioFile.EventViews == null) return null;

            var result = new List<string>();

            // iterate over all available event views and all elements in
            foreach (EventViewType eventView in scenarioFile.EventViews.EventViewCol)
            {
                if (eventView.Frames != null)
                {
                    foreach (ExecutionElementType frame in eventView.Frames.ExecutionElementCol)
                    {
                        result.Add("Patient state position: " + ToString(frame.Location));
                        if (frame.Conditions != null)
                        {
                            foreach (var condition in frame.Conditions.ConditionCol)
                            {
                                result.Add("Condition position: " + ToString(condition.Location));
                            }
                        }
                    }
                }
            }

            return string.Join("\n", result.ToArray());
        }
    }

    // item which stores position info which is designer view dependant load from scenario file element layout xml type
    public class DesignerLayoutItem
    {
        /// <summary>
        /// Marks an item that is not a condition. Frames are always stored and looked up with this
        /// value, and Export leaves the field out for it.
        /// </summary>
        public const int InvalidRelativeId = -1;
        /// <summary>
        /// Export omits StorageId when it equals this value, so a frame whose StorageId is 0 is
        /// saved without an id.
        /// </summary>
        public const uint InvalidId = 0;

        /// <summary>
        /// The dictionary key used by Load and GetItem, for example "Frame_12_-1" for a frame and
        /// "Condition_12_0" for its first condition. All three parts must match for a lookup to
        /// succeed.
        /// </summary>
        public string UniqueId
        {
            get
            {
                // Represent a unique key to identify a Designer Item.
                return Type.ToString() + "_" + Id.ToString() + "_" + RelativeId.ToString();
            }
        }

        public DesignerLayoutType Type { get; set; }

        public uint Id { get; set; }

        public int RelativeId { get; set; }

        public Point Location { get; set; }

        public DesignerLayoutItem(Zalrevel.ScenarioFileLib.ElementLayoutType layout)
        {
            Import(layout);
        }

        /// <summary>
        /// Without a relative id this creates a frame-style key, and the location starts at 0,0.
        /// </summary>
        public DesignerLayoutItem(DesignerLayoutType type, uint id, int relativeId = InvalidRelativeId)
        {
            Type = type;
            Id = id;
            RelativeId = relativeId;
            Location = new Point(0,0);
        }

        /// <summary>
        /// Missing or invalid fields fall back to the invalid markers and 0,0, so a malformed entry
        /// still loads and gets a key instead of failing.
        /// </summary>
        private void Import(Zalrevel.ScenarioFileLib.ElementLayoutType layout)
        {
            // configure id from layout or invalid
            Id = (layout.IsValidStorageId) ? layout.StorageId : InvalidId;

            // configure relative id from layout or invalid
            RelativeId = (layout.IsValidIndexRelativeStorageId) ? layout.IndexRelativeStorageId : InvalidRelativeId;

            // configure type from layout or unknown
            DesignerLayoutType type = DesignerLayoutType.None;
            // The tag is parsed case-insensitively. If parsing fails, TryParse sets the out value
            // to the enum's default value, not to the None assigned above.
            if (layout.IsValidTag) Enum.TryParse<DesignerLayoutType>(layout.Tag, true, out type);
            Type = type;

            // configure location from layout or 0,0
            this.Location = (layout.SizeLocation != null) ? new Point((double)layout.SizeLocation.TopLeftX, (double)layout.SizeLocation.TopLeftY) : new Point(0, 0);
        }
        public ElementLayoutType Export()
        {
            var layout = new ElementLayoutType();

            if (Type != DesignerLayoutType.None) layout.Tag = this.Type.ToString();
            if (Id != InvalidId) layout.StorageId = Id;
            if (RelativeId != InvalidRelativeId) layout.IndexRelativeStorageId = RelativeId;

            // The double location is cast to int, which truncates toward zero, so 99.9 becomes 99.
            layout.SizeLocation = new Zalrevel.ScenarioFileLib.SizeLocationType()
            {
                TopLeftX = (int)this.Location.X,
                TopLeftY = (int)this.Location.Y
            };

            return layout;
        }
    }

}
