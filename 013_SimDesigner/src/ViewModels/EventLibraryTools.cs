/*
 * Builds and strips the localized copy suffix given to duplicated names, and walks the category
 * tree of event views. Both ForEach extensions descend from each category through ViewItemsCol to
 * ViewItemCol. They pass every item, with its category's display name, to a callback, and a false
 * return from the callback ends the whole walk.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

using Zalrevel.ScenarioFileLib;

using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    public static class EventLibraryTools
    {
        /// <summary>
        /// Matches a base name, then " - " and the localized copy word, then zero or more " (n)"
        /// counters; group 1 captures the base name.
        /// </summary>
        static Regex stripCopyRegex = new Regex("^(.+) - " + Resources.Application.EventLibraryTools_Copy + "( \\([0-9]+\\))*$");
        /// <summary>
        /// Level 0 gives "Name - X", and level 3 gives "Name - X (3)", where X is the localized
        /// copy word.
        /// </summary>
        public static string CopyName(string name, uint level)
        {
            if (level == 0)
            {
                return string.Format("{0} - {1}", name, Resources.Application.EventLibraryTools_Copy);
            }
            else
            {
                return string.Format("{0} - {1} ({2})", name, Resources.Application.EventLibraryTools_Copy, level);
            }
        }

        public static string StripCopyName(string name)
        {
            var match = stripCopyRegex.Match(name);

            if (match.Groups.Count < 2)
            {
                return name;
            }
            else
            {
                // For "Item - X (2)", group 1 holds "Item", so the counter and suffix are dropped.
                return match.Groups[1].Value;
            }
        }

        /// <summary>
        /// Returns without calling the callback when the view has no categories, but throws
        /// ArgumentException first if the callback is null.
        /// </summary>
        public static void ForEach(this EventViewType eventView,
            Func<string/*categoryDisplayName*/, AnyViewItemType, bool/*continue? */> action)
        {
            if (action == null)
            {
                throw new ArgumentException("action can't be null");
            }
            if (eventView.Categories == null)
            {
                return;
            }
            foreach (var category in eventView.Categories.CategoryCol)
            {
                // Read once per category and shared by all of its items.
                var categoryDisplayName = category.DisplayName.PrimitiveValue;

                foreach (var viewItems in category.ViewItemsCol)
                {
                    foreach (var item in viewItems.ViewItemCol)
                    {
                        // Returning here ends every loop, not only the current category.
                        if (!action(categoryDisplayName, item))
                        {
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runs the same walk over each view, skipping views without categories, and hands the same
        /// collection to every callback call.
        /// </summary>
        public static void ForEach(this EventViewsType eventViews,
            Func<string/*categoryDisplayName*/, AnyViewItemType, ObservableCollection<CategoryItem>, bool/*continue? */> action, ref ObservableCollection<CategoryItem> _scenarioEvents)
        {
            if (action == null)
            {
                throw new ArgumentException("action can't be null");
            }

            foreach (var eventView in eventViews.EventViewCol)
            {
                if (eventView.Categories != null)
                {
                    foreach (var category in eventView.Categories.CategoryCol)
                    {
                        var categoryDisplayName = category.DisplayName.PrimitiveValue;

                        foreach (var viewItems in category.ViewItemsCol)
                        {
                            foreach (var item in viewItems.ViewItemCol)
                            {
                                // A false result stops the walk across all remaining views.
                                if (!action(categoryDisplayName, item, _scenarioEvents))
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
