/*
 * Classifies event ids by their textual prefix and strips or swaps those prefixes. The prefixes
 * nest: the special prefix extends the standard event prefix, and the drug stop prefix extends the
 * drug prefix. Because of this the predicates overlap, and the prefix loops depend on the order of
 * AllPrefixes. The response prefix is defined here but is left out of prefix stripping and
 * validation.
 */
using static Zalrevel.ScenarioFileLib.Enumerations;
using System;

namespace SimDesigner.DataModels
{
    public static class IdPrefix
    {
        // Id's are prefixed with (Zalrevel.Event.|Zalrevel.Event.Special.|Zalrevel.Drug.|Zalrevel.Drug.Stop.|Custom.Event.|Zalrevel.Response.)
        public static readonly string ZalrevelResponse = "Zalrevel.Response.";
        public static readonly string ZalrevelEvent = "Zalrevel.Event.";
        public static readonly string CustomEvent = "Custom.Event.";
        public static readonly string ZalrevelEventSpecial = "Zalrevel.Event.Special.";
        public static readonly string ZalrevelDrug = "Zalrevel.Drug.";
        public static readonly string ZalrevelInfusionStopDrug = "Zalrevel.Drug.Stop.";

        /// <summary>
        /// An id without the special prefix is parsed as a bare enum name. Enum.Parse is
        /// case-sensitive and throws for a name that SpecialEventId does not define.
        /// </summary>
        public static SpecialEventId ToEnum(string id)
        {
            if (id.StartsWith(ZalrevelEventSpecial))
            {
                id = id.Substring(ZalrevelEventSpecial.Length);
            }
            return (SpecialEventId)Enum.Parse(typeof(SpecialEventId), id);
        }

        /// <summary>
        /// Order matters because the first match wins. Longer prefixes must come before the shorter
        /// ones they extend: "Zalrevel.Event.Special." before "Zalrevel.Event.", and
        /// "Zalrevel.Drug.Stop." before "Zalrevel.Drug.".
        /// </summary>
        private static readonly string[] AllPrefixes =
        {
            ZalrevelEventSpecial,  ZalrevelEvent, CustomEvent, ZalrevelInfusionStopDrug, ZalrevelDrug
            // Note: don't parse the ZalrevelResponse in this function (it is always a single fixed value)
        };

        /// <summary>
        /// Only the first matching prefix is removed. Because of the array order,
        /// "Zalrevel.Drug.Stop.X" gives "X" and not "Stop.X". Response ids are returned unchanged.
        /// </summary>
        public static string RemovePrefix(this string id)
        {
            foreach (var prefix in AllPrefixes)
            {
                if (id.StartsWith(prefix))
                    return id.Substring(prefix.Length);
            }
            return id;
        }

        /// <summary>
        /// Returns false for response ids, because their prefix is not in AllPrefixes.
        /// </summary>
        public static bool HasValidPrefix(string id)
        {
            foreach (var prefix in AllPrefixes)
            {
                if (id.StartsWith(prefix))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Also returns true for special ids, since their prefix extends this one.
        /// </summary>
        public static bool IsStandardEvent(string id)
        {
            return id.StartsWith(ZalrevelEvent);
        }

        /// <summary>
        /// Any non-blank id that is not standard, special or drug counts as custom, even without
        /// the "Custom.Event." prefix, so response ids also qualify. A null id throws at the first
        /// StartsWith, before the blank check is reached.
        /// </summary>
        public static bool IsCustomEvent(string id)
        {
            return !IsStandardEvent(id) && !IsSpecialEvent(id) && !IsDrugEvent(id) && !string.IsNullOrWhiteSpace(id);
        }

        /// <summary>
        /// Special ids also start with "Zalrevel.Event.", so IsStandardEvent is true for them too.
        /// </summary>
        public static bool IsSpecialEvent(string id)
        {
            return id.StartsWith(ZalrevelEventSpecial);
        }

        /// <summary>
        /// Also returns true for infusion stop ids, which extend the drug prefix.
        /// </summary>
        public static bool IsDrugEvent(string id)
        {
            return id.StartsWith(ZalrevelDrug);
        }

        public static bool IsDrugStartEvent(this string id)
        {
            return id.StartsWith(ZalrevelDrug) && ! IsDrugInfusionStopEvent(id);
        }

        public static bool IsDrugInfusionStopEvent(this string id)
        {
            return id.StartsWith(ZalrevelInfusionStopDrug);
        }

        /// <summary>
        /// string.Replace swaps every occurrence, not just the leading one, so callers pass a drug
        /// start id.
        /// </summary>
        public static string ConvertToInfusionStopEvent(this string id)
        {
            return id.Replace(ZalrevelDrug, ZalrevelInfusionStopDrug);
        }
        /// <summary>
        /// For example, "Zalrevel.Drug.Stop.X" becomes "Zalrevel.Drug.X", while a start id has
        /// nothing to replace and is returned unchanged.
        /// </summary>
        public static string ConvertFromInfusionStopEvent(this string id)
        {
            return id.Replace(ZalrevelInfusionStopDrug, ZalrevelDrug);
        }
    }
}
