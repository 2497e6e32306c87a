/*
 * Extension methods for a scenario editor, grouped into string, dictionary and scenario helpers.
 * The scenario helpers treat a view item (AnyViewItemType) as a choice wrapper in which one typed
 * event field is set. They find that field in a fixed check order, then read or write its id,
 * alias, keywords or instructor properties. Conditions are resolved by reflecting on the property
 * named in ChoiceSelectedElement. A category's ViewItemsCol is used as two positional slots: index
 * 0 holds correct-treatment items and index 1 holds related events. The slot helpers create the
 * missing earlier slots first so that these indices stay valid.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFile;
using Zalrevel.ScenarioFileLib;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using static Zalrevel.DrugFileLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Application = SimDesigner.Resources.Application;

namespace SimDesigner
{
    /// <summary>
    /// Stateless static helpers; the only shared data are the two slot-index constants used by the
    /// category helpers.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Position of the correct-treatment list in CategoryType.ViewItemsCol; every
        /// correct-treatment helper indexes with it.
        /// </summary>
        private const int CORRECT_TREATMENT_INDEX = 0;
        /// <summary>
        /// Position of the related-events list in CategoryType.ViewItemsCol; it is only valid once
        /// the list holds at least two entries.
        /// </summary>
        private const int RELATED_EVENTS_INDEX = 1;

        #region String

        /// <summary>
        /// Splits off a trailing space-separated integer: "Phase 12" returns 12 with pre = "Phase",
        /// while "Phase" returns null with pre left as the whole input.
        /// </summary>
        public static int? EndingInt(this string s, out string pre)
        {
            int? suffix = null;
            pre = s;
            // Splitting on single spaces makes a trailing space give an empty last token, so
            // "Phase 12 " returns null and keeps pre unchanged.
            string last = s.Split(' ').LastOrDefault();
            if (!string.IsNullOrEmpty(last))
            {
                if (int.TryParse(last, out int num))
                {
                    suffix = num;
                    // Cuts the number's characters off the end and trims the separating spaces, so
                    // "Step  7" yields "Step".
                    pre = pre.Substring(0, pre.Length - last.Length).TrimEnd(' ');
                }
            }

            return suffix;
        }

        /// <summary>
        /// Replaces or appends the trailing number: ("Phase 12", 3) gives "Phase 3" and ("Phase",
        /// 2) gives "Phase 2".
        /// </summary>
        public static string EndingInt(this string s, int i)
        {
            s.EndingInt(out string pre);
            pre.TrimEnd(' ');
            return pre + " " + i;
        }

        #endregion String

        #region Dictionary

        /// <summary>
        /// Multimap insert that creates the key's list on first use and skips a value already
        /// present in that list, so each list holds distinct values.
        /// </summary>
        public static void AddToList<K, V>(this Dictionary<K, List<V>> map, K key, V val)
        {
            List<V> targetlist;
            if (map.TryGetValue(key, out targetlist))
            {
                if (!targetlist.Contains(val))
                {
                    targetlist.Add(val);
                }
            }
            else
            {
                map.Add(key, new List<V> { val });
            }
        }

        /// <summary>
        /// Removes one occurrence of the value and reports whether anything was removed; a list
        /// left empty stays in the map under its key.
        /// </summary>
        public static bool RemoveFromList<K, V>(this Dictionary<K, List<V>> map, K key, V val)
        {
            bool removed = false;
            List<V> values;
            if (map.TryGetValue(key, out values) && values.Contains(val))
            {
                values.Remove(val);
                removed = true;
            }
            return removed;
        }

        /// <summary>
        /// Fills the map from XML in which each pair element contains key and value descendants,
        /// matched by the given element names. Returns false only for a null stream.
        /// </summary>
        public static bool FromXML<K, V>(this Dictionary<K, V> map,
                                         Stream stream,
                                         string keyValuePairName = "keyvaluepair",
                                         string keyName = "key",
                                         string valueName = "value")
        {
            if (stream != null)
            {
                string str = string.Empty;
                // Disposing the reader also closes the caller's stream, so the stream cannot be
                // reused after this call.
                using (var reader = new StreamReader(stream))
                {
                    str = reader.ReadToEnd();
                }
                // XDocument.Parse throws on malformed XML, so a bad document leaves the map
                // untouched instead of returning false.
                XDocument doc = XDocument.Parse(str);
                if (doc != null)
                {
                    // Pair elements missing either a key or a value are skipped. Two pairs with
                    // the same key text make ToDictionary throw before the map is cleared.
                    var dict = doc.Descendants(keyValuePairName)
                                  .Where(x => x.Descendants(keyName).FirstOrDefault() != null && x.Descendants(valueName).FirstOrDefault() != null)
                                  .ToDictionary(x => x.Descendants(keyName).First().Value,
                                                x => x.Descendants(valueName).First().Value);
                    // Clearing happens only after the whole document has been read into the
                    // temporary dictionary, so a parse failure keeps the old contents.
                    map.Clear();
                    foreach (var kvp in dict)
                    {
                        // Each text is converted to the target types here; a conversion failure
                        // can leave the map partly filled, because it was already cleared.
                        map.Add(FromString<K>(kvp.Key),
                                FromString<V>(kvp.Value));
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the map from a resource embedded in this assembly. When no resource has that name
        /// the stream is null, so this returns false and the map is not changed.
        /// </summary>
        public static bool FromXML<K, V>(this Dictionary<K, V> map,
                                         string embeddedPath,
                                         string keyValuePairName = "keyvaluepair",
                                         string keyName = "key",
                                         string valueName = "value")
        {
            Stream stream = null;
            stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(embeddedPath);
            bool fromXML = map.FromXML<K, V>(stream, keyValuePairName, keyName, valueName);
            stream?.Close();
            return fromXML;
        }

        /// <summary>
        /// Converts XML text to T. Enum names are matched case-sensitively, and an unknown name
        /// falls back to default(T), the enum's zero value.
        /// </summary>
        private static T FromString<T>(string text)
        {
            T result;
            if (typeof(Enum).IsAssignableFrom(typeof(T)))
            {
                try
                {
                    // Enum.Parse also accepts numeric text, so "3" maps to the member with value 3
                    // even if it has no name.
                    result = (T)Enum.Parse(typeof(T), text, false);
                }
                catch (ArgumentException)
                {
                    result = default(T);
                }
            }
            else
            {
                // Non-enum types go through Convert.ChangeType, which throws on text that cannot
                // be converted, for example "abc" for an int.
                result = (T)Convert.ChangeType(text, typeof(T));
            }
            return result;
        }

        #endregion Dictionary

        #region Scenario

        /// <summary>
        /// Runs the action on each event view; a null container is treated as empty rather than an
        /// error.
        /// </summary>
        public static void ForEach(this EventViewsType eventViews,
                                   Action<EventViewType> action)
        {
            if (eventViews != null)
            {
                foreach (var eventView in eventViews.EventViewCol)
                {
                    action(eventView);
                }
            }
        }

        /// <summary>
        /// Runs the action on each top-level condition only; nested And/Or terms are not visited,
        /// for that use the AnyConditionType overload.
        /// </summary>
        public static void ForEach(this ConditionsType conditions,
                                   Action<AnyConditionType> action)
        {
            if (conditions != null)
            {
                foreach (var condition in conditions.ConditionCol)
                {
                    action(condition);
                }
            }
        }

        /// <summary>
        /// Pre-order, depth-first walk of a condition tree. The root is passed with true and every
        /// nested term with false.
        /// </summary>
        public static void ForEach(this AnyConditionType condition,
                                   Action<AnyConditionType, bool> action,
                                   bool isRoot = true)
        {
            action(condition, isRoot);
            // And is checked before Or, so if both were set only the And branch would be walked.
            if (condition.AndCondition != null)
            {
                condition.AndCondition.LeftTerm.ForEach(action, false);
                condition.AndCondition.RightTerm.ForEach(action, false);
            }
            else
            {
                if (condition.OrCondition != null)
                {
                    condition.OrCondition.LeftTerm.ForEach(action, false);
                    condition.OrCondition.RightTerm.ForEach(action, false);
                }
            }
        }

        /// <summary>
        /// Runs the action on each handler; a null container is treated as empty.
        /// </summary>
        public static void ForEach(this HandlersType handlers,
                           Action<HandlerExecutionElementsType> action)
        {
            if (handlers != null)
            {
                foreach (var handler in handlers.HandlerCol)
                {
                    action(handler);
                }
            }
        }

        /// <summary>
        /// Returns the Id through the IViewItemType interface. ViewItemType throws if no event
        /// choice is set, while a null item gives an empty string.
        /// </summary>
        public static string PrimaryEventId(this AnyViewItemType c)
        {
            if (c == null) return string.Empty;
            IViewItemType itemType = c.ViewItemType();
            if (itemType == null) return string.Empty;
            return itemType.Id;
        }

        /// <summary>
        /// Combined getter and setter: a non-empty id is written first and the resulting Id is
        /// returned. Fields are tried in the order value event, composite, plain event, drug event.
        /// </summary>
        public static string EventId(this AnyViewItemType c,
                                     string id = null,
                                     bool skipUnset = false)
        {
            if (c == null) return string.Empty;
            bool setId = !string.IsNullOrEmpty(id);
            IValueEventType valueEvent = c.ValueEvent();
            if (valueEvent != null)
            {
                // A value event whose unset event hides the main event is identified by the unset
                // event's Id. Passing skipUnset = true reaches the main value event's Id instead.
                if (!skipUnset && valueEvent.UnsetEvent != null && !valueEvent.UnsetEvent.ShowMainEvent)
                {
                    if (setId)
                    {
                        valueEvent.UnsetEvent.Id = id;
                    }
                    return valueEvent.UnsetEvent.Id;
                }
                if (setId)
                {
                    valueEvent.Id = id;
                }
                return valueEvent.Id;
            }
            if (c.CompositeViewItem != null)
            {
                if (setId)
                {
                    c.CompositeViewItem.Id = id;
                }
                return c.CompositeViewItem.Id;
            }
            if (c.event_ != null)
            {
                if (setId)
                {
                    c.event_.Id = id;
                }
                return c.event_.Id;
            }
            if (c.DrugEvent != null)
            {
                if (setId)
                {
                    c.DrugEvent.Id = id;
                }
                return c.DrugEvent.Id;
            }
            // Reached when no supported choice is set; the message includes ChoiceSelectedElement
            // to show which element was selected.
            throw new Exception("Unexpected view item type: " + c.ChoiceSelectedElement);
        }

        // Return null if invalid
        public static string Alias(this AnyViewItemType c)
        {
            // A null item yields an empty string, which differs from the null returned when the
            // alias is not marked valid.
            if (c == null) return string.Empty;
            IValueEventType valueEvent = c.ValueEvent();
            if (valueEvent != null)
            {
                if (!valueEvent.IsValidAlias) return null;
                return valueEvent.Alias;
            }
            if (c.CompositeViewItem != null)
            {
                if (!c.CompositeViewItem.IsValidAlias) return null;
                return c.CompositeViewItem.Alias;
            }
            if (c.event_ != null)
            {
                if (!c.event_.IsValidAlias) return null;
                return c.event_.Alias;
            }
            if (c.DrugEvent != null)
            {
                if (!c.DrugEvent.IsValidAlias) return null;
                return c.DrugEvent.Alias;
            }
            throw new Exception("Unexpected view item type: " + c.ChoiceSelectedElement);
        }

        /// <summary>
        /// Compares the IncludeInView flags of two drug events route by route at equal positions. A
        /// non-drug receiver returns false.
        /// </summary>
        public static bool HasSameRoutes(this AnyViewItemType me, AnyViewItemType other)
        {
            if (me == null) return false;
            if (!me.IsDrugEvent()) return false;
            bool equals = true;
            if (me.IsDrugEvent() && me.DrugEvent.DrugAdminCol != null && other.DrugEvent != null
                && other.DrugEvent.DrugAdminCol != null && me.DrugEvent.DrugAdminCol.Count == other.DrugEvent.DrugAdminCol.Count)
            {
                // The loop runs only when both route lists exist and have the same count; it stops
                // at the first position whose flags differ.
                for (int i = 0; i < me.DrugEvent.DrugAdminCol.Count; ++i)
                {
                    if (me.DrugEvent.DrugAdminCol[i].IncludeInView != other.DrugEvent.DrugAdminCol[i].IncludeInView)
                    {
                        equals = false;
                        break;
                    }
                }
            }
            return equals;
        }

        /// <summary>
        /// A null or empty alias clears it by setting IsValidAlias to false; any other value is
        /// assigned. Unlike EventId, this always targets the main event and never the unset event.
        /// </summary>
        public static void SetAlias(this AnyViewItemType c, string alias = null)
        {
            if (c == null)
            {
                return;
            }
            // The flag is true when the alias is empty, so it selects the clearing branch.
            bool setAlias = string.IsNullOrEmpty(alias);
            IValueEventType valueEvent = c.ValueEvent();
            if (valueEvent != null)
            {
                if (setAlias)
                {
                    valueEvent.IsValidAlias = false;
                }
                else
                {
                    valueEvent.Alias = alias;
                }
                return;
            }
            if (c.CompositeViewItem != null)
            {
                if (setAlias)
                {
                    c.CompositeViewItem.IsValidAlias = false;
                }
                else
                {
                    c.CompositeViewItem.Alias = alias;
                }
                return;
            }
            if (c.event_ != null)
            {
                if (setAlias)
                {
                    c.event_.IsValidAlias = false;
                }
                else
                {
                    c.event_.Alias = alias;
                }
                return;
            }
            if (c.DrugEvent != null)
            {
                if (setAlias)
                {
                    c.DrugEvent.IsValidAlias = false;
                }
                else
                {
                    c.DrugEvent.Alias = alias;
                }
                return;
            }
            throw new Exception("Unexpected view item type: " + c.ChoiceSelectedElement);
        }

        /// <summary>
        /// Returns the item's keywords as one comma-separated string, using the same choice order
        /// as EventId.
        /// </summary>
        public static string Keywords(this AnyViewItemType c,
                                      string id = null)
        {
            if (c == null) return string.Empty;
            bool setId = !string.IsNullOrEmpty(id);
            IValueEventType valueEvent = c.ValueEvent();
            if (valueEvent != null)
            {
                return parseKeywords(valueEvent.Keywords);
            }
            if (c.CompositeViewItem != null)
            {
                return parseKeywords(c.CompositeViewItem.Keywords);
            }
            if (c.event_ != null)
            {
                return parseKeywords(c.event_.Keywords);
            }
            if (c.DrugEvent != null)
            {
                return parseKeywords(c.DrugEvent.Keywords);
            }
            throw new Exception("Unexpected view item type: " + c.ChoiceSelectedElement);
        }

        /// <summary>
        /// A null keyword container or an empty collection gives an empty string; otherwise, for
        /// example, ["ecg", "pulse"] becomes "ecg, pulse".
        /// </summary>
        private static string parseKeywords(KeywordsType keywordsType)
        {
            if (keywordsType == null || keywordsType.KeywordCol.Count() == 0)
            {
                return string.Empty;
            }
            else
            {
                return string.Join(", ", keywordsType.KeywordCol.ToArray());
            }
        }

        /// <summary>
        /// Returns whichever typed value event is set, checked in the order bool, int, double,
        /// enum, string. Returns null for composite, plain and drug events. A null item throws
        /// here.
        /// </summary>
        public static IValueEventType ValueEvent(this AnyViewItemType v)
        {
            if (v.BoolEvent != null)
                return v.BoolEvent;
            if (v.IntEvent != null)
                return v.IntEvent;
            if (v.DoubleEvent != null)
                return v.DoubleEvent;
            if (v.EnumEvent != null)
                return v.EnumEvent;
            if (v.StringEvent != null)
                return v.StringEvent;
            return null;
        }

        /// <summary>
        /// Returns null both when no choice is set and when the set object does not implement
        /// IEventType.
        /// </summary>
        public static IEventType EventType(this AnyViewItemType c)
        {
            object o = c.InnerObject();
            return o == null ? null : o as IEventType;
        }

        /// <summary>
        /// Throws when no choice is set, but returns null when the set object does not implement
        /// IViewItemType.
        /// </summary>
        public static IViewItemType ViewItemType(this AnyViewItemType c)
        {
            var o = c.InnerObject();
            if (o == null)
            {
                throw new Exception("ViewItem type set incorrectly");
            }
            else return o as IViewItemType;
        }

        /// <summary>
        /// Returns the first non-null of the eight choice fields, or null for a null item or an
        /// item with nothing set.
        /// </summary>
        public static object InnerObject(this AnyViewItemType c)
        {
            if (c != null)
            {
                if (c.BoolEvent != null)
                {
                    return c.BoolEvent;
                }
                if (c.CompositeViewItem != null)
                {
                    return c.CompositeViewItem;
                }
                if (c.DoubleEvent != null)
                {
                    return c.DoubleEvent;
                }
                if (c.DrugEvent != null)
                {
                    return c.DrugEvent;
                }
                if (c.EnumEvent != null)
                {
                    return c.EnumEvent;
                }
                if (c.event_ != null)
                {
                    return c.event_;
                }
                if (c.IntEvent != null)
                {
                    return c.IntEvent;
                }
                if (c.StringEvent != null)
                {
                    return c.StringEvent;
                }
            }
            return null;
        }

        public static bool IsDrugEvent(this AnyViewItemType c)
        {
            return c != null && c.DrugEvent != null;
        }

        /// <summary>
        /// True only when a value event has an unset event that hides the main event; this is the
        /// same test EventId and InstructorProperties use to redirect to the unset event.
        /// </summary>
        public static bool IsUnsetEvent(this AnyViewItemType c)
        {
            // The null check on c comes first because UnsetEvent would otherwise dereference a
            // null item through ValueEvent.
            return c != null && UnsetEvent(c) != null && !UnsetEvent(c).ShowMainEvent;
        }

        /// <summary>
        /// True whenever an unset event exists, whether or not it hides the main event.
        /// </summary>
        public static bool HasUnsetEvent(this AnyViewItemType c)
        {
            return c != null && UnsetEvent(c) != null;
        }

        /// <summary>
        /// Returns the unset event of a value event and null for every other kind. The caller must
        /// pass a non-null item.
        /// </summary>
        public static UnsetEventType UnsetEvent(this AnyViewItemType c)
        {
            IValueEventType valueEvent = c.ValueEvent();
            if (valueEvent != null)
            {
                return valueEvent.UnsetEvent;
            }
            return null;
        }

        public static bool IsComposite(this AnyViewItemType item)
        {
            return item != null && item.CompositeViewItem != null;
        }

        /// <summary>
        /// Localization.TranslateViewItem produces the name shown for the item.
        /// </summary>
        public static string Name(this AnyViewItemType c)
        {
            return Localization.TranslateViewItem(c);
        }

        /// <summary>
        /// Returns the instructor properties of the object that currently represents the item. With
        /// createIfNull, a missing properties object is created and attached before it is returned.
        /// </summary>
        public static InstructorPropertiesType InstructorProperties(this AnyViewItemType item,
                                                                    bool createIfNull = false)
        {
            object o = item.InnerObject();
            // An unset event that hides its main event takes priority, matching how EventId
            // chooses its target.
            if (o is IValueEventType valueEvent &&
                valueEvent.UnsetEvent != null && !valueEvent.UnsetEvent.ShowMainEvent)
            {
                if (valueEvent.UnsetEvent.InstructorProperties == null && createIfNull)
                {
                    valueEvent.UnsetEvent.InstructorProperties = new InstructorPropertiesType();
                }
                return valueEvent.UnsetEvent.InstructorProperties;
            }
            // Every other event-like choice is reached through IEventType. Composite items are
            // handled next as a separate type, and anything else returns null.
            if (o is IEventType ev)
            {
                if (ev.InstructorProperties == null && createIfNull)
                {
                    ev.InstructorProperties = new InstructorPropertiesType();
                }
                return ev.InstructorProperties;
            }
            if (o is CompositeViewItemType comp)
            {
                if (comp.InstructorProperties == null && createIfNull)
                {
                    comp.InstructorProperties = new InstructorPropertiesType();
                }
                return comp.InstructorProperties;
            }

            return null;
        }

        /// <summary>
        /// Turns the route id string into AdminTypeEnum and treats only the IV and oral infusion
        /// routes as infusions; a null admin is false.
        /// </summary>
        public static bool IsInfusion(this DrugAdminType a)
        {
            if (a != null)
            {
                AdminTypeEnum adminType = AdminTypeEnumFromString(a.RouteEnumId);
                return adminType == AdminTypeEnum.AdminType_IVInfusion
                    || adminType == AdminTypeEnum.AdminType_OralInfusion;
            }
            return false;
        }

        /// <summary>
        /// Timer variables are the count-up and count-down kinds; the caller must pass a non-null
        /// definition.
        /// </summary>
        public static bool IsTimer(this VariableDefinitionType v)
        {
            return v.Type == VariableTypeEnum.TIMER_UP
                || v.Type == VariableTypeEnum.TIMER_DOWN;
        }

        /// <summary>
        /// Reads the property whose name equals ChoiceSelectedElement, so the choice name must
        /// match a property of AnyConditionType. Returns null when the value is not a T.
        /// </summary>
        public static T GetBaseInterface<T>(this AnyConditionType c) where T : class
        {
            if (string.IsNullOrEmpty(c.ChoiceSelectedElement))
            {
                throw new Exception("AnyConditionType object was not set correctly: no choice selected element");
            }
            Type type = typeof(AnyConditionType);
            PropertyInfo info = type.GetProperty(c.ChoiceSelectedElement);
            return info.GetValue(c) as T;
        }

        /// <summary>
        /// True for the condition kinds that SpecialEvent maps to a special event id; the other
        /// kinds test a concrete event id instead.
        /// </summary>
        public static bool IsSpecialEvent(this AnyConditionType condition)
        {
            return condition != null &&
                   (condition.ParamValueCondition != null ||
                    condition.TimeoutCondition != null ||
                    condition.UserDefinedValueCondition != null ||
                    condition.ExpressionCondition != null);
        }

        /// <summary>
        /// Builds a special event id from the special prefix and a kind-specific suffix; a
        /// non-special condition gives an empty string.
        /// </summary>
        public static string SpecialEvent(this AnyConditionType condition)
        {
            if (condition.ParamValueCondition != null)
            {
                return IdPrefix.ZalrevelEventSpecial + SpecialEventId.ParameterLimits;
            }
            if (condition.TimeoutCondition != null)
            {
                // Timeouts are mapped by their reference point: execution element, view, handler
                // and scenario. Any other timeout type falls through to the generic Timer id.
                if (condition.TimeoutCondition.TypeOfTimeout == TimeoutEnum.RELATIVE_EXECUTION_ELEMENT)
                {
                    return IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInState;
                }
                else
                {
                    if (condition.TimeoutCondition.TypeOfTimeout == TimeoutEnum.RELATIVE_VIEW)
                    {
                        return IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInPhase;
                    }
                    else
                    {
                        if (condition.TimeoutCondition.TypeOfTimeout == TimeoutEnum.RELATIVE_HANDLER)
                        {
                            return IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInHandler;
                        }
                        else
                        {
                            if (condition.TimeoutCondition.TypeOfTimeout == TimeoutEnum.RELATIVE_SCENARIO)
                            {
                                return IdPrefix.ZalrevelEventSpecial + SpecialEventId.TimeInScenario;
                            }
                            else
                            {
                                return IdPrefix.ZalrevelEventSpecial + SpecialEventId.Timer;
                            }
                        }
                    }
                }
            }
            if (condition.UserDefinedValueCondition != null)
            {
                return IdPrefix.ZalrevelEventSpecial + SpecialEventId.TestUserDefinedVariable;
            }
            if (condition.ExpressionCondition != null)
            {
                return IdPrefix.ZalrevelEventSpecial + SpecialEventId.TestGenericExpression;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the storage id through the resolved condition interface and throws when no
        /// condition object can be resolved.
        /// </summary>
        public static uint NextExecutionElementStorageId(this AnyConditionType condition)
        {
            IConditionType c = condition.ConditionType();
            if (c == null)
            {
                throw new Exception("Condition type set incorrectly");
            }
            else
            {
                Type type = typeof(AnyConditionType);
                PropertyInfo info = type.GetProperty(condition.ChoiceSelectedElement);
                return c.NextExecutionElementStorageId;
            }
        }

        /// <summary>
        /// Returns the id a condition tests. An empty choice, an unlisted kind such as a timeout,
        /// or a null choice with no fields set gives null.
        /// </summary>
        public static string IdToTest(this AnyConditionType condition)
        {
            // Only the empty string is checked here; a null ChoiceSelectedElement falls through to
            // the field checks.
            if (condition.ChoiceSelectedElement == "")
            {
                return null;
            }
            if (condition.CompositeEventCondition != null)
            {
                return condition.CompositeEventCondition.IdToTest;
            }
            if (condition.DrugAmountCondition != null)
            {
                return condition.DrugAmountCondition.IdToTest;
            }
            if (condition.DrugInfusionCondition != null)
            {
                return condition.DrugInfusionCondition.IdToTest;
            }
            if (condition.EventCondition != null)
            {
                return condition.EventCondition.IdToTest;
            }
            if (condition.EventCountCondition != null)
            {
                return condition.EventCountCondition.IdToTest;
            }
            if (condition.EventValueCondition != null)
            {
                return condition.EventValueCondition.IdToTest;
            }
            if (condition.EventValueSetCondition != null)
            {
                return condition.EventValueSetCondition.IdToTest;
            }
            if (condition.ExpressionCondition != null)
            {
                return condition.ExpressionCondition.IdToTest;
            }
            if (condition.ParamValueCondition != null)
            {
                return condition.ParamValueCondition.IdToTest;
            }
            if (condition.UserDefinedValueCondition != null)
            {
                return condition.UserDefinedValueCondition.IdToTest;
            }
            return null;
        }

        /// <summary>
        /// With no choice selected it tries the wrapper itself as IConditionType. Otherwise it
        /// reflects on the named property and throws if the value is null or not a condition.
        /// </summary>
        public static IConditionType ConditionType(this AnyConditionType c)
        {
            if (string.IsNullOrEmpty(c.ChoiceSelectedElement))
            {
                return c as IConditionType;
            }
            Type type = typeof(AnyConditionType);
            PropertyInfo info = type.GetProperty(c.ChoiceSelectedElement);
            IConditionType cond = info.GetValue(c) as IConditionType;
            if (cond == null)
            {
                throw new Exception("Condition type set incorrectly");
            }
            return cond;
        }

        /// <summary>
        /// Depth-first, pre-order search of the WPF visual tree below the given object; the object
        /// itself is never tested against the predicate.
        /// </summary>
        public static DependencyObject FindFirstChild(this DependencyObject dependencyObject,
                                                      Func<DependencyObject, bool> predicate)
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(dependencyObject);
            for (int i = 0; i < childrenCount; ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(dependencyObject, i);
                if (predicate(child))
                {
                    return child;
                }
                // Recursing before moving to the next sibling means the first match in document
                // order wins, not the shallowest one.
                DependencyObject childChild = FindFirstChild(child, predicate);
                if (childChild != null)
                {
                    return childChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns the response's string Id into its AllResponsesEnum value.
        /// </summary>
        public static AllResponsesEnum IdEnum(this SingleValueResponseType response)
        {
            return AllResponsesEnumFromString(response.Id);
        }

        /// <summary>
        /// Slot 0 exists once ViewItemsCol has any entry; ViewItemsCol is assumed to be non-null.
        /// </summary>
        private static bool IsValidCorrectTreatment(CategoryType category)
        {
            return category.ViewItemsCol.Count > 0;
        }

        /// <summary>
        /// Returns the correct-treatment container at slot 0, or null when the category has no
        /// slots.
        /// </summary>
        public static ViewItemsType CorrectTreatmentData(this CategoryType category)
        {
            if (IsValidCorrectTreatment(category))
            {
                return category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX] as ViewItemsType;
            }
            return null;
        }

        /// <summary>
        /// Stores the container at slot 0, replacing the existing one or appending into an empty
        /// list. A null argument is ignored.
        /// </summary>
        public static void CorrectTreatmentData(this CategoryType category,
                                                ViewItemsType ct)
        {
            if (ct != null)
            {
                // A missing or empty display name is filled with the localized correct-treatment
                // window title before the container is stored.
                if (ct.DisplayName == null)
                {
                    ct.DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_CorrectTreatment);
                }
                else
                {
                    if (string.IsNullOrEmpty(ct.DisplayName.PrimitiveValue))
                    {
                        ct.DisplayName.PrimitiveValue = Application.WindowTitle_CorrectTreatment;
                    }
                }
                if (IsValidCorrectTreatment(category))
                {
                    category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX] = ct;
                }
                else
                {
                    category.ViewItemsCol.Add(ct);
                }
            }
        }

        /// <summary>
        /// Returns the live slot-0 item collection, not a copy, or an empty sequence when the slot
        /// does not exist.
        /// </summary>
        public static IEnumerable<AnyViewItemType> CorrectViewItems(this CategoryType category)
        {
            IEnumerable<AnyViewItemType> list = Enumerable.Empty<AnyViewItemType>();
            if (IsValidCorrectTreatment(category))
            {
                list = category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.AsEnumerable();
            }
            return list;
        }

        /// <summary>
        /// Creates slot 0 with the default title if it is missing, then appends the item.
        /// </summary>
        public static void AddCorrectViewItem(this CategoryType category,
                                              AnyViewItemType v)
        {
            if (!IsValidCorrectTreatment(category))
            {
                category.ViewItemsCol.Add(new ViewItemsType
                {
                    DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_CorrectTreatment)
                });
            }
            category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Add(v);
        }

        public static void AddCorrectViewItem(this CategoryType category,
                                              AnyViewItemType v,
                                              int pos)
        {
            if (!IsValidCorrectTreatment(category))
            {
                category.ViewItemsCol.Add(new ViewItemsType
                {
                    DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_CorrectTreatment)
                });
            }
            // A position outside 0..Count-1 appends instead of inserting: with 3 items, pos 1
            // inserts before the second item and pos 5 or -1 adds at the end.
            if (pos >= 0 && pos < category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Count)
            {
                category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Insert(pos, v);
            }
            else
            {
                category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Add(v);
            }
        }

        /// <summary>
        /// Removes the item from slot 0 when it is present there.
        /// </summary>
        public static bool DeleteCorrectViewItem(this CategoryType category,
                                                 AnyViewItemType v)
        {
            bool ret = true;
            if (IsValidCorrectTreatment(category) && category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Contains(v))
            {
                ret = category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Remove(v);
            }
            return ret;
        }

        public static void ClearCorrectViewItems(this CategoryType category)
        {
            if (IsValidCorrectTreatment(category))
            {
                category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Clear();
            }
        }

        /// <summary>
        /// Returns the number of correct-treatment items, or 0 when slot 0 does not exist.
        /// </summary>
        public static int CorrectViewItemsCount(this CategoryType category)
        {
            int cnt = 0;
            if (IsValidCorrectTreatment(category))
            {
                cnt = category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Count;
            }
            return cnt;
        }

        /// <summary>
        /// Slot 1 exists only when ViewItemsCol holds at least two entries.
        /// </summary>
        private static bool IsValidRelatedEvents(CategoryType category)
        {
            return category.ViewItemsCol.Count > 1;
        }

        /// <summary>
        /// Returns the related-events container at slot 1, or null when the list is shorter than
        /// two.
        /// </summary>
        public static ViewItemsType RelatedEventsData(this CategoryType category)
        {
            if (IsValidRelatedEvents(category))
            {
                return category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX];
            }
            return null;
        }

        /// <summary>
        /// Stores the related-events container at slot 1, filling a missing display name with the
        /// localized related-events title. A null argument is ignored.
        /// </summary>
        public static void RelatedEventsData(this CategoryType category,
                                             ViewItemsType re)
        {
            if (re != null)
            {
                if (re.DisplayName == null)
                {
                    re.DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_RelatedEvents);
                }
                else
                {
                    if (string.IsNullOrEmpty(re.DisplayName.PrimitiveValue))
                    {
                        re.DisplayName.PrimitiveValue = Application.WindowTitle_RelatedEvents;
                    }
                }
                if (IsValidRelatedEvents(category))
                {
                    category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX] = re;
                }
                else
                {
                    // On an empty list a placeholder correct-treatment container is added first,
                    // so the append below lands at index 1 and not at index 0.
                    if (!IsValidCorrectTreatment(category))
                    {
                        category.CorrectTreatmentData(new ViewItemsType
                        {
                            DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_CorrectTreatment)
                        });
                    }
                    category.ViewItemsCol.Add(re);
                }
            }
        }

        /// <summary>
        /// Returns the live slot-1 item collection, or an empty sequence when the slot does not
        /// exist.
        /// </summary>
        public static IEnumerable<AnyViewItemType> RelatedViewItems(this CategoryType category)
        {
            IEnumerable<AnyViewItemType> list = Enumerable.Empty<AnyViewItemType>();
            if (IsValidRelatedEvents(category))
            {
                list = category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.AsEnumerable();
            }
            return list;
        }

        /// <summary>
        /// Creates whichever slots are missing, in order: an empty category gets both a
        /// correct-treatment and a related-events container, then the item goes into slot 1.
        /// </summary>
        public static void AddRelatedViewItem(this CategoryType category,
                                              AnyViewItemType v)
        {
            if (!IsValidRelatedEvents(category))
            {
                if (!IsValidCorrectTreatment(category))
                {
                    category.ViewItemsCol.Add(new ViewItemsType
                    {
                        DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_CorrectTreatment)
                    });
                }
                category.ViewItemsCol.Add(new ViewItemsType
                {
                    DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_RelatedEvents)
                });
            }
            category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Add(v);
        }

        public static void AddRelatedViewItem(this CategoryType category,
                                              AnyViewItemType v,
                                              int pos)
        {
            if (!IsValidRelatedEvents(category))
            {
                if (!IsValidCorrectTreatment(category))
                {
                    category.ViewItemsCol.Add(new ViewItemsType
                    {
                        DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_CorrectTreatment)
                    });
                }
                category.ViewItemsCol.Add(new ViewItemsType
                {
                    DisplayName = Localization.CreateDefaultTranslatableStringType(Application.WindowTitle_RelatedEvents)
                });
            }
            // Uses the same rule as the correct-treatment overload: positions outside 0..Count-1
            // append.
            if (pos >= 0 && pos < category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Count)
            {
                category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Insert(pos, v);
            }
            else
            {
                category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Add(v);
            }
        }

        /// <summary>
        /// Removes the item from slot 1 when it is present there.
        /// </summary>
        public static bool DeleteRelatedViewItem(this CategoryType category,
                                                 AnyViewItemType v)
        {
            bool ret = true;
            if (IsValidRelatedEvents(category) && category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Contains(v))
            {
                ret = category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Remove(v);
            }
            return ret;
        }

        /// <summary>
        /// Empties the related-events collection while keeping its container in place.
        /// </summary>
        public static void ClearRelatedViewItems(this CategoryType category)
        {
            if (IsValidRelatedEvents(category))
            {
                category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Clear();
            }
        }

        /// <summary>
        /// Returns the number of related-events items, or 0 when slot 1 does not exist.
        /// </summary>
        public static int RelatedViewItemsCount(this CategoryType category)
        {
            int cnt = 0;
            if (IsValidRelatedEvents(category))
            {
                cnt = category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Count;
            }
            return cnt;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a category that has slots is empty only when both
        /// the correct-treatment and the related-events lists are missing or have no items.
        /// </summary>
        public static bool IsEmpty(this CategoryType category)
        {
            return category == null || category.ViewItemsCol == null || category.ViewItemsCol.Count == 0
                || (!IsValidCorrectTreatment(category) || category.ViewItemsCol[Extensions.CORRECT_TREATMENT_INDEX].ViewItemCol.Count == 0)
                && (!IsValidRelatedEvents(category) || category.ViewItemsCol[Extensions.RELATED_EVENTS_INDEX].ViewItemCol.Count == 0);
        }

        /// <summary>
        /// Value comparison of two variable definitions. Allowed values are compared in order, the
        /// initial value only when both have one, then name and type.
        /// </summary>
        public static bool EqualsTo(this VariableDefinitionType me,
                                    VariableDefinitionType other)
        {
            if (ReferenceEquals(me, other)) return true;
            // One side having an allowed-values list while the other does not counts as different;
            // when both exist their elements must match in sequence.
            if ((me.AllowedValues == null) != (other.AllowedValues == null)
                || me.AllowedValues != null && !me.AllowedValues.AllowedValueCol.SequenceEqual(other.AllowedValues.AllowedValueCol))
                return false;
            if (me.IsValidInitialValue != other.IsValidInitialValue
                || me.IsValidInitialValue && !me.InitialValue.Equals(other.InitialValue))
                return false;
            if (!me.Name.EqualsTo(other.Name)) return false;
            if (me.Type.CompareTo(other.Type) != 0) return false;

            return true;
        }

        /// <summary>
        /// Compares language and text; me must be non-null unless both references are the same.
        /// </summary>
        public static bool EqualsTo(this TranslatableStringType me, TranslatableStringType other)
        {
            if (!ReferenceEquals(me, other))
            {
                if (!me.Lang.Equals(other.Lang)) return false;
                if (!me.PrimitiveValue.Equals(other.PrimitiveValue)) return false;
            }
            return true;
        }

        /// <summary>
        /// Each optional field counts as equal only when both sides agree on whether it is set and,
        /// if set, on its value.
        /// </summary>
        public static bool EqualsTo(this Zalrevel.ScenarioFileLib.TrendType me, Zalrevel.ScenarioFileLib.TrendType other)
        {
            if (!ReferenceEquals(me, other))
            {
                if (me.IsValidDelay_Seconds != other.IsValidDelay_Seconds
                    || (me.IsValidDelay_Seconds && me.Delay_Seconds != other.Delay_Seconds)) return false;
                if (me.IsValidDuration_Seconds != other.IsValidDuration_Seconds
                    || (me.IsValidDuration_Seconds && me.Duration_Seconds != other.Duration_Seconds)) return false;
                if (me.FileName != other.FileName) return false;
                if (me.NewState != other.NewState) return false;
                if (me.IsValidOffset_Seconds != other.IsValidOffset_Seconds
                    || (me.IsValidOffset_Seconds && me.Offset_Seconds != other.Offset_Seconds)) return false;
                if (me.TrendLength_Seconds != other.TrendLength_Seconds) return false;
            }
            return true;
        }

        /// <summary>
        /// Besides delay, name and new state, the two handlers must serialize to the same XML text,
        /// which compares all of their content.
        /// </summary>
        public static bool EqualsTo(this Zalrevel.ScenarioFileLib.HandlerType me, Zalrevel.ScenarioFileLib.HandlerType other)
        {
            if (!ReferenceEquals(me, other))
            {
                if (me.IsValidDelay_Seconds != other.IsValidDelay_Seconds
                    || (me.IsValidDelay_Seconds && me.Delay_Seconds != other.Delay_Seconds)) return false;
                if (me.Name != other.Name) return false;
                if (me.NewState != other.NewState) return false;
                if (me.ToXml() != other.ToXml()) return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the delay, the display name (through the TranslatableStringType overload), the
        /// file, the force-display flag and the media type.
        /// </summary>
        public static bool EqualsTo(this MediaResponseType me, MediaResponseType other)
        {
            if (!ReferenceEquals(me, other))
            {
                if (me.IsValidDelay_Seconds != other.IsValidDelay_Seconds
                    || (me.IsValidDelay_Seconds && me.Delay_Seconds != other.Delay_Seconds)) return false;
                if (!me.DisplayName.EqualsTo(other.DisplayName)) return false;
                if (me.FileName != other.FileName) return false;
                if (me.ForceDisplay != other.ForceDisplay) return false;
                if (me.MediaType != other.MediaType) return false;
            }
            return true;
        }

        /// <summary>
        /// The optional delay and interval use the same set-then-value rule as the other response
        /// comparisons.
        /// </summary>
        public static bool EqualsTo(this VocalSoundResponseType me, VocalSoundResponseType other)
        {
            if (!ReferenceEquals(me, other))
            {
                if (me.IsValidDelay_Seconds != other.IsValidDelay_Seconds
                    || (me.IsValidDelay_Seconds && me.Delay_Seconds != other.Delay_Seconds)) return false;
                if (me.FileName != other.FileName) return false;
                if (me.IsValidInterval_Seconds != other.IsValidInterval_Seconds
                    || (me.IsValidInterval_Seconds && me.Interval_Seconds != other.Interval_Seconds)) return false;
                if (me.Repeat != other.Repeat) return false;
            }
            return true;
        }

        /// <summary>
        /// The optional delay, new seconds value and set type each use the set-then-value rule; id
        /// and running status are compared directly.
        /// </summary>
        public static bool EqualsTo(this TimerVariableResponseType me, TimerVariableResponseType other)
        {
            if (!ReferenceEquals(me, other))
            {
                if (me.IsValidDelay_Seconds != other.IsValidDelay_Seconds
                    || (me.IsValidDelay_Seconds && me.Delay_Seconds != other.Delay_Seconds)) return false;
                if (me.Id != other.Id) return false;
                if (me.IsValidNewSecondsValue != other.IsValidNewSecondsValue
                    || (me.IsValidNewSecondsValue && me.NewSecondsValue != other.NewSecondsValue)) return false;
                if (me.RunningStatus != other.RunningStatus) return false;
                if (me.IsValidSetType != other.IsValidSetType
                    || (me.IsValidSetType && me.SetType != other.SetType)) return false;
            }
            return true;
        }

        public static bool IsFocusInsideParent(this FrameworkElement element)
        {
            return element.CheckFocus(useParent: true);
        }

        public static bool IsFocusInside(this FrameworkElement element)
        {
            return element.CheckFocus(useParent: false);
        }

        /// <summary>
        /// Looks up the window's focused element and searches the visual descendants of the
        /// element, or of its logical parent when useParent is set.
        /// </summary>
        private static bool CheckFocus(this FrameworkElement element, bool useParent = false)
        {
            if (element == null) return false;

            Window window = Window.GetWindow(element);
            if (window == null) return false;

            var focused = FocusManager.GetFocusedElement(window);

            if (useParent)
            {
                // A parent that is not a FrameworkElement becomes null and the check returns
                // false.
                if (element.Parent != null)
                    element = element.Parent as FrameworkElement;
                if (element == null) return false;
            }

            // FindFirstChild skips its starting object, so focus on the element itself, or on the
            // parent in parent mode, does not count as inside.
            return element.FindFirstChild(child => child == focused) != null;
        }

        /// <summary>
        /// Linear scan that returns the first item matching the predicate, or null when none
        /// matches, since T is a reference type.
        /// </summary>
        public static T FirstOrDefault<T>(this XmlObjectCollection<T> enumerable, Func<T, bool> predicate)
            where T : XmlObjectBase, new()
        {
            foreach (var item in enumerable)
            {
                if (predicate(item))
                {
                    return item;
                }
            }
            return default;
        }

        #endregion Scenario
    }
}
