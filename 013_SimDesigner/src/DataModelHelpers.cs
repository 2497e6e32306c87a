/*
 * Builds, searches, merges and edits the scenario data model: custom event items, categories
 * inside event views, and event views inside scenarios. A category keeps two lists of view items,
 * a correct list and a related list, and most methods take a FindArg to pick one list or both. The
 * Library_ methods match items by event id instead of by object. The Library_Union overloads nest:
 * a scenario merge merges event views by display name, an event view merge merges categories by
 * display name, and a category merge merges both item lists by event id, all working on clones.
 * The category icon map is built on first use and cached in a static field that category creation
 * reads; other helpers read trend lengths, check manikin compatibility and give per-type variable
 * operations and defaults.
 */
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.ViewModels;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using static System.Reflection.Assembly;

namespace SimDesigner {
    public static class DataModelHelpers {

        #region DataModelViewHelpers
        /// <summary>
        /// Returns null for a null, empty or whitespace name. Otherwise it wraps either a composite
        /// view item or a plain event in a new AnyViewItemType. The custom-event prefix is added
        /// only when the name does not already start with it, so a prefix P turns "Cough" into
        /// P+"Cough", while P+"Cough" is kept as is.
        /// </summary>
        public static AnyViewItemType CreateCustomEvent(string name, bool isComposite = false) {
            if (String.IsNullOrWhiteSpace(name)) {
                return null;
            }

            AnyViewItemType item = new AnyViewItemType();
            // Both branches store their new object here through the shared interface, so the Id
            // can be set once below, whichever kind of item was created.
            IViewItemType itemType = null;

            if (isComposite) {
                itemType = item.CompositeViewItem = new CompositeViewItemType();
            } else {
                itemType = item.event_ = new EventType();
            }

            itemType.Id = name.StartsWith(IdPrefix.CustomEvent)
                        ? name
                        : IdPrefix.CustomEvent + name;

            return item;
        }
        #endregion // DataModelViewHelpers
        #region DataModelCategoryHelpers
        /// <summary>
        /// Gets the built-in icon only if the icon map has an entry for the translated name
        /// "Default"; otherwise the icon is left unset.
        /// </summary>
        public static CategoryType CreateDefaultCategory() {
            return CreateCategory("Default");
        }

        /// <summary>
        /// Returns null when clonee is null. The clone keeps the source's display name and other
        /// settings but has both item lists emptied. The icon is replaced only when the map knows
        /// the name; otherwise the clone keeps the source's IconId.
        /// </summary>
        public static CategoryType CreateCategory(CategoryType clonee) {
            CategoryType cat = null;
            if (clonee != null) {
                cat = clonee.Clone() as CategoryType;
                ClearCategory(cat);
                SetDefaultCategoryIcon(cat);
            }
            return cat;
        }

        /// <summary>
        /// The display name must be set before SetDefaultCategoryIcon runs, because the icon lookup
        /// keys on DisplayName.PrimitiveValue.
        /// </summary>
        public static CategoryType CreateCategory(string name) {
            CategoryType cat
                = new CategoryType {
                    DisplayName = Localization.CreateDefaultTranslatableStringType(name),
                };
            SetDefaultCategoryIcon(cat);
            return ClearCategory(cat);
        }

        /// <summary>
        /// Empties both item lists in place and returns the same instance so callers can chain it;
        /// the category must not be null.
        /// </summary>
        public static CategoryType ClearCategory(CategoryType category) {

            category.ClearCorrectViewItems();
            category.ClearRelatedViewItems();

            return category;
        }

        /// <summary>
        /// Built once, on first access, from an embedded XML resource that pairs English category
        /// names with icon file names. Each English key is translated through the resource
        /// "CategoryMapName_" + key, so the finished map is keyed by names in the UI language. Keys
        /// compare case-insensitively under the current culture, so "default" finds "Default". The
        /// result is cached in categoryIconMap and not rebuilt afterwards.
        /// </summary>
        public static Dictionary<string, string> CategoryIconMap {
            get {
                if (categoryIconMap == null) {
                    Dictionary<string, string> defaultIconMap =
                        new(StringComparer.CurrentCultureIgnoreCase);
                    // The raw English-keyed pairs go into a temporary map; only translated keys
                    // reach the cached one.
                    defaultIconMap.FromXML("SimDesigner.Resources.Images.CategoryIcons.category_icon_map.xml", "keyvaluepair", "key", "value");

                    categoryIconMap =
                        new(StringComparer.CurrentCultureIgnoreCase);
                    foreach (KeyValuePair<string, string> mapping
                        in defaultIconMap) {
                        // translate english name to the UI language
                        string translatedKey =
                            SimDesigner.Resources.Application.ResourceManager.GetString(
                                "CategoryMapName_" + mapping.Key);
                        // A key with no translation is dropped. When two English names translate
                        // to the same text, the first pair read wins and later ones are skipped
                        // instead of throwing on Add.
                        if (!String.IsNullOrEmpty(translatedKey) &&
                            !categoryIconMap.ContainsKey(translatedKey)) {
                            categoryIconMap.Add(
                                translatedKey, mapping.Value);
                        }
                    }
                }

                return categoryIconMap;
            }
        }

        /// <summary>
        /// On a hit, the category's IconId is set to the mapped file name, the matching embedded
        /// image is copied into the Icons folder, and the method returns true. On a miss nothing
        /// changes and it returns false. Map values must therefore be file names of embedded
        /// resources under the CategoryIcons prefix.
        /// </summary>
        public static bool SetDefaultCategoryIcon(CategoryType category) {
            if (CategoryIconMap.TryGetValue(category.DisplayName.PrimitiveValue, out var icon)) {
                category.IconId = icon;

                #region copy resource
                // Streams the embedded image named by prefix + icon into the Icons root folder
                // under the same file name.
                Storage.WriteFile(
                    icon,
                    GetExecutingAssembly().GetManifestResourceStream("SimDesigner.Resources.Images.CategoryIcons." + icon),
                    RootFolder.Icons,
                    "");
                #endregion // copy

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the name unchanged when the event view or its categories are null or no category
        /// has this name, compared case-insensitively. On a clash it keeps bumping a trailing
        /// number until no existing name matches. It optionally tells the user which name was used,
        /// and returns that new name.
        /// </summary>
        public static string ValidateCategoryName(EventViewType EventView, string category, bool tellUser = true) {
            if (EventView?.Categories?.CategoryCol.Any((c) => c.DisplayName.PrimitiveValue.Equals(category, StringComparison.CurrentCultureIgnoreCase)) ?? false) {
                string newName;
                // When EndingInt returns 3, the first candidate number is 4. When it returns null,
                // adding one stays null and the ?? gives 2.
                int? extNo = (category.EndingInt(out newName) + 1) ?? 2;

                // The query is deferred, so each loop test below enumerates it again. It is
                // narrowed to names that start with the base, which are the only ones a candidate
                // can equal.
                var collection =
                    EventView.Categories.CategoryCol.Select((c) => c.DisplayName.PrimitiveValue)
                             .Where((s) => s.StartsWith(newName, StringComparison.CurrentCultureIgnoreCase));

                // The candidate is rebuilt from the current extNo on every call, so the loop test,
                // the message and the final assignment all see the number the loop settled on.
                Func<string> chk = () => {
                    return newName.EndingInt(extNo.Value);
                };

                // fix the category name if a conflict is found
                while (collection.Any((c) => c.Equals(chk(), StringComparison.CurrentCultureIgnoreCase)))
                {
                    // extNo is never null here because of the ?? 2 above, so each clash adds one
                    // to the candidate number.
                    extNo = (extNo is null ? null : extNo + 1);
                }
                if (tellUser) {
                    // The message text is a fixed English format string, not a localized resource.
                    Globals.MessageBox(
                        String.Format(
                            "A category named {0} already exists. The name {1} is used instead.",
                            category,
                            chk()),
                        MessageBoxButton.OK
                        );
                }
                category = chk();
            }
            return category;
        }

        #endregion // DataModelCategoryHelpers
        #region DataModelEventHelpers
        /// <summary>
        /// Returns an empty list when the view or its categories are null. View flattens every
        /// category's correct list, Related unions the related lists onto the empty starting list,
        /// and All does both. Union drops duplicates by equality. The result is deferred LINQ, so
        /// changes made to the categories before enumeration show up in it.
        /// </summary>
        public static IEnumerable<AnyViewItemType> EnumerateEvents(this EventViewType eventView, FindArg arg = FindArg.All) {
            IEnumerable<AnyViewItemType> items = new List<AnyViewItemType>();

            if (eventView?.Categories != null) {
                if (arg == FindArg.All || arg == FindArg.View)
                    items = eventView.Categories.CategoryCol.SelectMany((v) => v.CorrectViewItems());
                if (arg == FindArg.All || arg == FindArg.Related)
                    items = items.Union(
                        eventView.Categories.CategoryCol.SelectMany((v) => v.RelatedViewItems()));
            }

            return items;
        }

        /// <summary>
        /// Adds to the correct list by default; All adds the same item to both lists. Does nothing
        /// when the category or item is null.
        /// </summary>
        public static void AddEvent(this CategoryType category, AnyViewItemType item, FindArg arg = FindArg.View) {
            if (category != null && item != null) {
                if (arg == FindArg.All || arg == FindArg.View)
                    category.AddCorrectViewItem(item);
                if (arg == FindArg.All || arg == FindArg.Related)
                    category.AddRelatedViewItem(item);
            }
        }

        /// <summary>
        /// Returns true when the category or item is null, since nothing was attempted. With All,
        /// it returns true only if both deletes report success. The &amp;= does not short-circuit,
        /// so the related delete still runs after a failed correct delete.
        /// </summary>
        public static bool DeleteEvent(this CategoryType category, AnyViewItemType item, FindArg arg = FindArg.All) {
            bool didDelete = true;
            if (category != null && item != null) {
                if (arg == FindArg.All || arg == FindArg.View)
                    didDelete = category.DeleteCorrectViewItem(item);
                else
                    didDelete = true;
                if (arg == FindArg.All || arg == FindArg.Related)
                    didDelete &= category.DeleteRelatedViewItem(item);
            }
            return didDelete;
        }

        /// <summary>
        /// Maps each event id named in an execution element's conditions to the elements that
        /// reference it. Frame elements are always scanned. Handler elements are scanned only when
        /// includeHandlers is set, and are added after the frame elements in each list. Elements
        /// with no conditions, or with conditions naming no events, add nothing.
        /// </summary>
        public static Dictionary<string, List<ExecutionElementType>> EventsInConditions(EventViewType eventView, bool includeHandlers = false, bool includeSingleHandlers = true) {
            Dictionary<string, List<ExecutionElementType>> eventDictionary = new();
            if (eventView != null) {
                if (eventView.Frames != null) {
                    foreach (ExecutionElementType element
                        in eventView.Frames.ExecutionElementCol) {
                        if (element.Conditions != null) {
                            foreach (string eventId
                                     in element.Conditions.ConditionCol
                                        .Aggregate<AnyConditionType, IEnumerable<string>>(
                                    Enumerable.Empty<string>(),
                                    (running, next) => running.Union(ConditionFacade.GetEventIdsInCondition(next))
                                    )) {
                                // The first element seen for an id creates its list; later ones
                                // append, keeping scan order.
                                if (eventDictionary.ContainsKey(eventId)) {
                                    eventDictionary[eventId].Add(element);
                                } else {
                                    List<ExecutionElementType> newList =
                                        new List<ExecutionElementType>(1);
                                    newList.Add(element);
                                    eventDictionary.Add(eventId, newList);
                                }
                            }
                        }
                    }
                }

                if (includeHandlers && eventView.Handlers != null) {
                    foreach (HandlerExecutionElementsType handler
                            in eventView.Handlers.HandlerCol) {
                        foreach (ExecutionElementType element
                                 in handler.ExecutionElementCol) {
                            if (element.Conditions != null) {
                                var ids = element.Conditions.ConditionCol
                                        .Aggregate<AnyConditionType, IEnumerable<string>>(
                                    Enumerable.Empty<string>(),
                                    (running, next) => running.Union(ConditionFacade.GetEventIdsInCondition(next)));
                                // With includeSingleHandlers false, a handler element whose
                                // conditions name only A is skipped, while one naming A and B is
                                // added under both. Elements naming no ids add nothing either way.
                                if (ids.Count() != 1 || includeSingleHandlers) {
                                    foreach (string eventId in ids) {
                                        if (eventDictionary.ContainsKey(eventId)) {
                                            eventDictionary[eventId].Add(element);
                                        } else {
                                            List<ExecutionElementType> newList =
                                                new List<ExecutionElementType>(1);
                                            newList.Add(element);
                                            eventDictionary.Add(eventId, newList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return eventDictionary;
        }

        #endregion // DataModelEventHelpers
        #region DataModelLibraryEventHelpers
        /// <summary>
        /// Resolves a typed id or name to an event id in the event library, searching custom,
        /// standard, drug and special events in that order and returning the stored spelling. A
        /// prefixed input is first matched case-insensitively against ids. Failing that, the prefix
        /// is stripped and the rest is matched against event names, then re-prefixed with each kind
        /// of prefix and checked against ids. Input matching nothing comes back as the
        /// custom-prefixed id, so an unknown "Foo" becomes IdPrefix.CustomEvent + "Foo".
        /// </summary>
        public static string FindExistingEventId(this string newId) {
            string eventid = "";
            bool hasValidPrefix = IdPrefix.HasValidPrefix(newId);

            if (hasValidPrefix) {
                IEnumerable<string> ids;
                // Each later list is searched only when the earlier ones found nothing; the
                // lowercasing on both sides makes the match case-insensitive.
                ids = Globals.EventLibraryViewModel.CustomEvents.Where(x => x.EventId.ToLowerInvariant() == newId.ToLowerInvariant()).Select(y => y.EventId).Distinct();
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.StandardEvents.Where(x => x.EventId.ToLowerInvariant() == newId.ToLowerInvariant()).Select(y => y.EventId).Distinct();
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.DrugEvents.Where(x => x.EventId.ToLowerInvariant() == newId.ToLowerInvariant()).Select(y => y.EventId).Distinct();
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.SpecialEvents.Where(x => x.EventId.ToLowerInvariant() == newId.ToLowerInvariant()).Select(y => y.EventId).Distinct();
                if (ids.Count() > 0) eventid = ids.First();
            }

            if (eventid == "") {
                // RemovePrefix is applied whether or not the first pass saw a valid prefix, so
                // both typed names and unmatched ids reach the name search.
                string _Id   = IdPrefix.RemovePrefix(newId);
                IEnumerable<string> ids;

                ids = Globals.EventLibraryViewModel.CustomEvents.Where(x => x.Name.ToLowerInvariant() == _Id.ToLowerInvariant()).Select(y => y.EventId).Distinct();
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.StandardEvents.Where(x => x.Name.ToLowerInvariant() == _Id.ToLowerInvariant()).Select(y => y.EventId).Distinct();
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.DrugEvents.Where(x => x.Name.ToLowerInvariant() == _Id.ToLowerInvariant()).Select(y => y.EventId).Distinct();
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.SpecialEvents.Where(x => x.Name.ToLowerInvariant() == _Id.ToLowerInvariant()).Select(y => y.EventId).Distinct();
                // A name match replaces the base with that event's own id minus its prefix, so the
                // candidate ids below follow the library's spelling rather than the typed name.
                if (ids.Count() > 0) _Id = IdPrefix.RemovePrefix(ids.First());

                string customEventId   = IdPrefix.CustomEvent   + _Id;
                string standardEventId = IdPrefix.ZalrevelEvent  + _Id;
                string drugEventId     = IdPrefix.ZalrevelDrug   + _Id;
                string specialEventId  = IdPrefix.ZalrevelEventSpecial + _Id;

                eventid = customEventId; // default for a custom event

                // Only the first match is used, so no Distinct is needed here.
                ids = Globals.EventLibraryViewModel.CustomEvents.Where(x => x.EventId.ToLowerInvariant() == customEventId.ToLowerInvariant()).Select(y => y.EventId);
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.StandardEvents.Where(x => x.EventId.ToLowerInvariant() == standardEventId.ToLowerInvariant()).Select(y => y.EventId);
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.DrugEvents.Where(x => x.EventId.ToLowerInvariant() == drugEventId.ToLowerInvariant()).Select(y => y.EventId);
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.DrugEvents.Where(x => x.EventId.ToLowerInvariant() == drugEventId.ToLowerInvariant()).Select(y => y.EventId);
                if (ids.Count() == 0) ids = Globals.EventLibraryViewModel.SpecialEvents.Where(x => x.EventId.ToLowerInvariant() == specialEventId.ToLowerInvariant()).Select(y => y.EventId);
                if (ids.Count() > 0) eventid = ids.First();
            }
            return eventid;
        }
        #endregion // DataModelLibraryEventHelpers
        #region DataModelEventViewHelpers
        /// <summary>
        /// Creates the categories container on demand, so it can follow a DeleteCategory that
        /// nulled it. Duplicate names are not checked. Returns false only when the event view is
        /// null.
        /// </summary>
        public static bool AddCategory(this EventViewType eventView, CategoryType category) {
            if (eventView != null) {
                if (eventView.Categories == null) {
                    eventView.Categories = new Zalrevel.ScenarioFileLib.CategoriesType();
                }
                eventView.Categories.CategoryCol.Add(category);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whatever the collection's Remove reports. When the list ends up empty, the
        /// container is set to null instead of being kept empty, and AddCategory recreates it
        /// later.
        /// </summary>
        public static bool DeleteCategory(this EventViewType eventView, CategoryType category) {
            bool deletedCategory = false;

            if (eventView?.Categories != null) {
                deletedCategory = eventView.Categories.CategoryCol.Remove(category);
                if (eventView.Categories.CategoryCol.Count == 0) {
                    eventView.Categories = null;
                }
            }

            return deletedCategory;
        }

        /// <summary>
        /// Returns the first category whose display name equals name under the given comparison;
        /// the default is current-culture and case-sensitive. Returns null when the view has no
        /// categories or none match. The Library_Union merge uses this default, so names that
        /// differ only in case count as different categories there.
        /// </summary>
        public static CategoryType FindCategory(this EventViewType eventView, string name, StringComparison comparison = StringComparison.CurrentCulture) {
            CategoryType result = null;

            if (eventView?.Categories != null) {
                result = eventView.Categories.CategoryCol.FirstOrDefault(c => c.DisplayName.PrimitiveValue.Equals(name, comparison));
            }

            return result;
        }

        /// <summary>
        /// With All, the correct lists are searched first and the related lists only when that
        /// finds nothing; Related searches only the related lists.
        /// </summary>
        public static CategoryType FindCategoryForItem(this EventViewType eventView, AnyViewItemType item, FindArg arg = FindArg.All) {
            CategoryType result = null;

            if (eventView?.Categories != null) {
                if (arg == FindArg.All || arg == FindArg.View)
                    result = eventView.Categories.CategoryCol.FirstOrDefault(cat => cat.CorrectViewItems().Contains(item));

                // The related search runs either for All after a miss in the correct lists, or for
                // Related on its own; with View it never runs.
                if (((arg == FindArg.All) && (result == null)) || (arg == FindArg.Related))
                    result = eventView.Categories.CategoryCol.FirstOrDefault(cat => cat.RelatedViewItems().Contains(item));
            }

            return result;
        }
        #endregion // DataModelEventViewHelpers
        #region DataModelScenarioHelpers
        /// <summary>
        /// Display names are compared with ==, which is exact and case-sensitive. Returns the first
        /// match, or null when the scenario has no event views or none match.
        /// </summary>
        public static EventViewType FindEventView(ScenarioFile scenario, string name) {
            if (scenario?.EventViews != null && scenario.EventViews.EventViewCol.Count > 0) {
                return scenario.EventViews.EventViewCol.Where(ev => ev.DisplayName.PrimitiveValue == name).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// The new view has no categories until AddCategory creates the container.
        /// </summary>
        public static EventViewType CreateEventView(string name) {
            return new EventViewType("EventView") {
                DisplayName = Localization.CreateDefaultTranslatableStringType(name)
            };
        }
        #endregion // DataModelScenarioHelpers
        #region DataModelExtensionMethods
        /// <summary>
        /// Finds by exact event id instead of by object. It returns the item from the first
        /// category, in list order, whose correct list holds that id; the Select repeats the inner
        /// search to get the item itself. Under All it falls back to the related lists only on a
        /// miss.
        /// </summary>
        public static AnyViewItemType Library_FindEvent(EventViewType eventView, string itemID, FindArg arg = FindArg.All) {
            AnyViewItemType result = null;

            if (eventView?.Categories != null) {
                if (arg == FindArg.All || arg == FindArg.View)
                    result = eventView.Categories.CategoryCol.Where(cat => cat.CorrectViewItems().Where(i => i.EventId() == itemID).FirstOrDefault() != null).Select(cat => cat.CorrectViewItems().Where(i => i.EventId() == itemID).FirstOrDefault()).FirstOrDefault();
                if (((arg == FindArg.All) && (result == null)) || (arg == FindArg.Related))
                    result = eventView.Categories.CategoryCol.Where(cat => cat.RelatedViewItems().Where(i => i.EventId() == itemID).FirstOrDefault() != null).Select(cat => cat.RelatedViewItems().Where(i => i.EventId() == itemID).FirstOrDefault()).FirstOrDefault();
            }

            return result;
        }

        /// <summary>
        /// Same search as the overload above, limited to categories whose display name matches
        /// category case-insensitively. The category argument must not be null because it is
        /// lowercased.
        /// </summary>
        public static AnyViewItemType Library_FindEvent(EventViewType eventView, string itemID, string category, FindArg arg = FindArg.All) {
            AnyViewItemType result = null;

            if (eventView?.Categories != null) {
                if (arg == FindArg.All || arg == FindArg.View)
                    result = eventView.Categories.CategoryCol.Where(cat => (cat.DisplayName.PrimitiveValue.ToLowerInvariant() == category.ToLowerInvariant()) && cat.CorrectViewItems().Where(i => i.EventId() == itemID).FirstOrDefault() != null).Select(cat => cat.CorrectViewItems().Where(i => i.EventId() == itemID).FirstOrDefault()).FirstOrDefault();
                if (((arg == FindArg.All) && (result == null)) || (arg == FindArg.Related))
                    result = eventView.Categories.CategoryCol.Where(cat => (cat.DisplayName.PrimitiveValue.ToLowerInvariant() == category.ToLowerInvariant()) && cat.RelatedViewItems().Where(i => i.EventId() == itemID).FirstOrDefault() != null).Select(cat => cat.RelatedViewItems().Where(i => i.EventId() == itemID).FirstOrDefault()).FirstOrDefault();
            }
            return result;
        }

        /// <summary>
        /// Deletes only the first item with this id from each chosen list. Success follows
        /// DeleteEvent: with All both deletes must succeed, and with Related only the related
        /// delete counts. Unlike DeleteEvent, a null category gives false.
        /// </summary>
        public static bool Library_DeleteEvent(CategoryType category, string itemID, FindArg arg = FindArg.All) {
            bool success = false;

            if (category != null) {
                if (arg == FindArg.All || arg == FindArg.View) {
                    AnyViewItemType item = category.CorrectViewItems().Where(i => i.EventId() == itemID).FirstOrDefault();
                    success = category.DeleteCorrectViewItem(item);
                } else
                    success = true;

                if (arg == FindArg.All || arg == FindArg.Related) {
                    AnyViewItemType item = category.RelatedViewItems().Where(i => i.EventId() == itemID).FirstOrDefault();
                    success &= category.DeleteRelatedViewItem(item);
                }
            }
            return success;
        }

        /// <summary>
        /// Locates the category with the same arg and deletes from it. Under All, that is the
        /// category holding the id in its correct list if any, and both of its lists are then
        /// deleted from. Returns false when the view has no categories or no category holds the id.
        /// </summary>
        public static bool Library_DeleteEvent(EventViewType eventView, string itemID, FindArg arg = FindArg.All) {
            return (eventView?.Categories != null)
                && Library_DeleteEvent(Library_FindCategoryForItem(eventView, itemID, arg), itemID, arg);
        }

        /// <summary>
        /// Like FindCategoryForItem, but it matches items by exact event id instead of by object.
        /// </summary>
        public static CategoryType Library_FindCategoryForItem(EventViewType eventView, string itemID, FindArg arg = FindArg.All) {
            CategoryType result = null;

            if (eventView?.Categories != null) {
                if (arg == FindArg.All || arg == FindArg.View)
                    result = eventView.Categories.CategoryCol.Where(cat => cat.CorrectViewItems().Where(v => v.EventId()== itemID).FirstOrDefault() != null).FirstOrDefault();
                if (((arg == FindArg.All) && (result == null)) || (arg == FindArg.Related))
                    result = eventView.Categories.CategoryCol.Where(cat => cat.RelatedViewItems().Where(v => v.EventId() == itemID).FirstOrDefault() != null).FirstOrDefault();
            }

            return result;
        }

        /// <summary>
        /// Returns null when both inputs are null, and a clone of the only non-null one otherwise.
        /// When both exist, it clones items1 and appends clones of items2 entries whose event id is
        /// not yet present. The check includes entries already appended, so items1 {A,B} with
        /// items2 {B,C,C} gives {A,B,C}. Neither input is modified.
        /// </summary>
        public static ViewItemsType Library_Union(ViewItemsType items1, ViewItemsType items2) {
            ViewItemsType result = null;
            if (items1 == null) {
                if (items2 != null)
                    result = items2.Clone() as ViewItemsType;
            } else {
                result = items1.Clone() as ViewItemsType;
                if (items2 != null) {
                    foreach (AnyViewItemType item in items2.ViewItemCol) {
                        if (result.ViewItemCol.All(v => v.EventId() != item.EventId())) {
                            result.ViewItemCol.Add(item.Clone() as AnyViewItemType);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The result keeps category1's name, icon and other settings from the clone; only its
        /// correct and related item data are replaced by the id-based merges, with category1's
        /// items first.
        /// </summary>
        public static CategoryType Library_Union(CategoryType category1, CategoryType category2) {
            CategoryType result = null;
            if (category1 == null) {
                if (category2 != null)
                    result = category2.Clone() as CategoryType;
            } else {
                result = category1.Clone() as CategoryType;
                if (category2 != null) {
                    result.CorrectTreatmentData(Library_Union(category1.CorrectTreatmentData(), category2.CorrectTreatmentData()));
                    result.RelatedEventsData(Library_Union(category1.RelatedEventsData(), category2.RelatedEventsData()));
                }
            }

            return result;
        }

        /// <summary>
        /// Starts from a clone of eventView1 and merges categories by display name through
        /// FindCategory. A category with a new name is cloned and appended. A matching category is
        /// replaced by its merged version, removed and re-added, so merged categories move to the
        /// end of the list.
        /// </summary>
        public static EventViewType Library_Union(EventViewType eventView1, EventViewType eventView2) {
            EventViewType result = null;
            if (eventView1 == null) {
                if (eventView2 != null)
                    result = eventView2.Clone() as EventViewType;
            } else {
                result = eventView1.Clone() as EventViewType;
                if (eventView2 != null) {
                    if (eventView1.Categories == null) {
                        if (eventView2.Categories != null)
                            result.Categories = eventView2.Categories.Clone() as CategoriesType;
                    } else {
                        result.Categories = eventView1.Categories.Clone() as CategoriesType;
                        if (eventView2.Categories != null) {
                            foreach (CategoryType category in eventView2.Categories.CategoryCol) {
                                CategoryType cat = FindCategory(result,
                                                                category.DisplayName.PrimitiveValue);
                                if (cat == null) {
                                    result.Categories.CategoryCol.Add(category.Clone() as CategoryType);
                                } else {
                                    CategoryType newCat = Library_Union(cat, category);
                                    // When cat is the only category, DeleteCategory nulls the
                                    // container and the following AddCategory recreates it, so the
                                    // delete must come first.
                                    DeleteCategory(result, cat);
                                    AddCategory(result, newCat);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors the event view merge one level up, matching event views by exact display name.
        /// New views are cloned and appended; a matching view is replaced by its merged version,
        /// which moves to the end of the list.
        /// </summary>
        public static ScenarioFile Library_Union(ScenarioFile scenario1, ScenarioFile scenario2) {
            ScenarioFile result = null;
            if (scenario1 == null) {
                if (scenario2 != null)
                    result = scenario2.Clone() as ScenarioFile;
            } else {
                result = scenario1.Clone() as ScenarioFile;
                if (scenario2 != null) {
                    if (result.EventViews == null) {
                        if (scenario2.EventViews != null)
                            result.EventViews = scenario2.EventViews.Clone() as EventViewsType;
                    } else {
                        result.EventViews = scenario1.EventViews.Clone() as EventViewsType;
                        if (scenario2.EventViews != null) {
                            foreach (EventViewType eventView in scenario2.EventViews.EventViewCol) {
                                EventViewType eView = FindEventView(result,
                                                                    eventView.DisplayName.PrimitiveValue);
                                if (eView == null) {
                                    result.EventViews.EventViewCol.Add(eventView.Clone() as EventViewType);
                                } else {
                                    EventViewType newView = Library_Union(eView, eventView);
                                    result.EventViews.EventViewCol.Remove(eView);
                                    result.EventViews.EventViewCol.Add(newView);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
        #endregion // DataModelExtensionMethods
        #region DataModelTrendHelpers
        /// <summary>
        /// Rewinds the stream, so it must be seekable. It then reads lines until one is exactly
        /// "TrendLength" and parses the next line as minutes. For example, "TrendLength" followed
        /// by "5" gives 300. It returns 0 once the reader hits the end of the stream while
        /// searching, and uint.Parse throws on a line that is not a non-negative whole number.
        /// Disposing the StreamReader also closes the stream passed in.
        /// </summary>
        public static uint GetTrendLength_Seconds(Stream s) {
            if (s.Position != 0) {
                s.Position = 0;
            }

            using (StreamReader reader = new StreamReader(s)) {
                string line;
                do {
                    line = reader.ReadLine();
                    if (reader.EndOfStream) {
                        return 0;
                    }
                } while (line != "TrendLength");

                return uint.Parse(reader.ReadLine()) * 60u;
            }
        }

        /// <summary>
        /// FileInfo.OpenRead throws when the file does not exist; the string overload below returns
        /// 0 instead.
        /// </summary>
        public static uint GetTrendLength_Seconds(FileInfo fileInfo) {
            using (var stream = fileInfo.OpenRead()) {
                return GetTrendLength_Seconds(stream);
            }
        }

        public static uint GetTrendLength_Seconds(string path) {
            if (File.Exists(path)) {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                    return GetTrendLength_Seconds(stream);
                }
            } else {
                return 0;
            }
        }
        #endregion // DataModelTrendHelpers
        #region DataModelSpecializedHelpers

        /// <summary>
        /// Picks the item list a helper works on: View is the correct list, Related is the related
        /// list, and All means both lists for adds and deletes, or correct first then related for
        /// finds.
        /// </summary>
        public enum FindArg {
            View, Related, All
        }

        /// <summary>
        /// Sets all three ref outputs. First it works out whether the scenario info file is new.
        /// Then it checks the given Scenario against the platform and manikin of the shell's
        /// current scenario. The message is kept only on failure and is empty on success.
        /// </summary>
        public static void CheckHandlerCompatibility(
            ref bool NewScenarioInfoFile, ref bool IsCompatibleWithScenario, ref string CompatibilityMessage, Scenario Scenario) {
            NewScenarioInfoFile = CheckNewScenarioInfoFile();
            string Message = "";
            ManikinManager MM = new ManikinManager(Scenario);
            IsCompatibleWithScenario = MM.CheckCompatibility(Globals.Shell.GetScenario().Platform, Globals.Shell.GetScenario().ManikinName, out Message);
            CompatibilityMessage = IsCompatibleWithScenario ? "" : Message;
        }

        /// <summary>
        /// Same compatibility check as CheckHandlerCompatibility, without the scenario info file
        /// step.
        /// </summary>
        public static void CheckScenarioCompatibility(
            ref bool IsCompatibleWithScenario, ref string CompatibilityMessage, Scenario Scenario) {
            string Message = "";
            ManikinManager MM = new ManikinManager(Scenario);
            IsCompatibleWithScenario = MM.CheckCompatibility(Globals.Shell.GetScenario().Platform, Globals.Shell.GetScenario().ManikinName, out Message);
            CompatibilityMessage = IsCompatibleWithScenario ? "" : Message;
        }

        /// <summary>
        /// Returns true when ScenarioInfo.xml in the handler editor folder is empty, or names a
        /// manikin other than the current scenario's. Returns false when the manikins match or when
        /// reading or parsing throws.
        /// </summary>
        private static bool CheckNewScenarioInfoFile(){
            try {
                string st = Storage.ReadFileAsXMLString("ScenarioInfo.xml", RootFolder.HandlerEditor);
                if (String.IsNullOrEmpty(st)) return true; // shouldn't get in here, but in case we do -> it's a new file

                ScenarioInfo sm = new ScenarioInfo();
                sm.FromXml(st);
                return (sm.TargetedManikin != Globals.Shell.GetScenario().ManikinName.ToString()); // returns true if it's a new file
            } catch {
                return false;
            }
        }

        /// <summary>
        /// bool, string, TextFile and CSVFile allow only SET_ABSOLUTE. int and double also allow
        /// add, subtract, multiply and divide. Binary allows SET_ABSOLUTE and SET_ADD. Null and any
        /// type not listed allow nothing.
        /// </summary>
        public static bool IsValidOperationByType(VariableTypeEnum type, SetTypeEnum setType) {
            if (type == VariableTypeEnum.bool_) {
                return (setType == SetTypeEnum.SET_ABSOLUTE);
            } else if (type == VariableTypeEnum.int_) {
                return (setType == SetTypeEnum.SET_ABSOLUTE)
                    || (setType == SetTypeEnum.SET_ADD)
                    || (setType == SetTypeEnum.SET_SUB)
                    || (setType == SetTypeEnum.Multiply)
                    || (setType == SetTypeEnum.Divide);
            } else if (type == VariableTypeEnum.Null) {
                return false;
            } else if (type == VariableTypeEnum.string_) {
                return (setType == SetTypeEnum.SET_ABSOLUTE);
            } else if (type == VariableTypeEnum.double_) {
                return (setType == SetTypeEnum.SET_ABSOLUTE)
                    || (setType == SetTypeEnum.SET_ADD)
                    || (setType == SetTypeEnum.SET_SUB)
                    || (setType == SetTypeEnum.Multiply)
                    || (setType == SetTypeEnum.Divide);
            } else if (type == VariableTypeEnum.Binary) {
                return (setType == SetTypeEnum.SET_ABSOLUTE)
                    || (setType == SetTypeEnum.SET_ADD);
            } else if (type == VariableTypeEnum.TextFile) {
                return (setType == SetTypeEnum.SET_ABSOLUTE);
            } else if (type == VariableTypeEnum.CSVFile) {
                return (setType == SetTypeEnum.SET_ABSOLUTE);
            } else { // default
                return false;
            }
        }

        /// <summary>
        /// int and double default to SET_ADD; every other type, including unlisted ones, defaults
        /// to SET_ABSOLUTE.
        /// </summary>
        public static SetTypeEnum GetDefaultOperationByType(VariableTypeEnum type) {
            if (type == VariableTypeEnum.bool_) {
                return SetTypeEnum.SET_ABSOLUTE;
            } else if (type == VariableTypeEnum.int_) {
                return SetTypeEnum.SET_ADD;
            } else if (type == VariableTypeEnum.Null) {
                return SetTypeEnum.SET_ABSOLUTE;
            } else if (type == VariableTypeEnum.string_) {
                return SetTypeEnum.SET_ABSOLUTE;
            } else if (type == VariableTypeEnum.double_) {
                return SetTypeEnum.SET_ADD;
            } else if (type == VariableTypeEnum.Binary) {
                return SetTypeEnum.SET_ABSOLUTE;
            } else if (type == VariableTypeEnum.TextFile) {
                return SetTypeEnum.SET_ABSOLUTE;
            } else if (type == VariableTypeEnum.CSVFile) {
                return SetTypeEnum.SET_ABSOLUTE;
            } else { // default
                return SetTypeEnum.SET_ABSOLUTE;
            }
        }

        /// <summary>
        /// bool gives "false", because false.ToString() yields "False" and is then lowercased. int
        /// and double give "1". Every other type gives an empty string.
        /// </summary>
        public static string GetDefaultValueByType(VariableTypeEnum type) {
            if (type == VariableTypeEnum.bool_) {
                return false.ToString().ToLower();
            } else if (type == VariableTypeEnum.int_) {
                return "1";
            } else if (type == VariableTypeEnum.Null) {
                return "";
            } else if (type == VariableTypeEnum.string_) {
                return "";
            } else if (type == VariableTypeEnum.double_) {
                return "1";
            } else if (type == VariableTypeEnum.Binary) {
                return "";
            } else if (type == VariableTypeEnum.TextFile) {
                return "";
            } else if (type == VariableTypeEnum.CSVFile) {
                return "";
            } else { // default
                return "";
            }
        }

        /// <summary>
        /// Uses the handler-level wording; see the overload below for the return value.
        /// </summary>
        public static bool ShowCompatibilityCheckMessageBox(bool singleLine = true) {
            return ShowCompatibilityCheckMessageBox(CompatibilityCheckLevelEnum.Handler, singleLine);
        }

        /// <summary>
        /// Scenario level swaps the first line for scenario wording patched to the theme; the
        /// second line is the same for both levels. Single-line mode shows an OK-only box and
        /// always returns false. Otherwise it shows both lines with OK and Cancel and returns true
        /// only when OK is pressed.
        /// </summary>
        public static bool ShowCompatibilityCheckMessageBox(CompatibilityCheckLevelEnum level, bool singleLine = true) {
            string oneLiner = Resources.Application.HandlerEditorViewModel_HandlerIsNotCompatibleWithScenario;
            string twoLiner = Resources.Application.HandlerEditorViewModel_PressOkOrCancelToUpdateHandler;
            if (level == CompatibilityCheckLevelEnum.Scenario) {
                oneLiner = Localization.PatchScenarioToTheme(Resources.Application.Scenario_HandlerIsNotCompatibleWithScenario);
            }
            if (singleLine) {
                Globals.MessageBox(oneLiner, MessageBoxButton.OK);
            } else {
                return Globals.MessageBox(oneLiner + "\n" + twoLiner, MessageBoxButton.OKCancel)
                    == MessageBoxResult.OK;
            }
            return false;
        }

        /// <summary>
        /// Runs the action on every item of the XML object collection, in enumeration order. The
        /// constraint requires an XML object type with a parameterless constructor.
        /// </summary>
        public static void ForEach<R>(Zalrevel.ScenarioFile.XmlObjectCollection<R> col,
                                      Action<R>                        action)
            where R : LiquidTechnologies.Runtime.XmlObjectBase, new() {
            foreach (R item in col) {
                action(item);
            }
        }

        /// <summary>
        /// Backing cache for CategoryIconMap; it stays null until the first access builds the map.
        /// </summary>
        private static Dictionary<string, string> categoryIconMap = null;

        /// <summary>
        /// A string is returned as is, a view item gives its translated event id, and a
        /// CategoryItem gives its Name. Anything else, including null, gives an empty string,
        /// because the type tests fail for null.
        /// </summary>
        public static string GetSearchableValue(object v) {
            if (v is string) return v as string;
            if (v is AnyViewItemType) return (v as AnyViewItemType).EventId().TranslateEventId();
            if (v is CategoryItem) return (v as CategoryItem).Name;
            return "";
        }
        #endregion // DataModelSpecializedHelpers
    }
}
