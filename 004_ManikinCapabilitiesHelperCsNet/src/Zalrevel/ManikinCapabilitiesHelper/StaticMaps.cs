using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ManikinCapabilitiesHelper
{
    /// <summary>
    /// The ChoiceItem class defines the appearance of eg. a combo box alternative. <c>ChoiceItem</c> holds a Name (id) and DisplayName (shown to user)
    /// This lets the program use a list of ChoiceItem to create the look-of a ComboItem or RadioButtons or other control needing a general way to
    /// keep the code of the program independent from the UI rendering system it uses.
    /// </summary>
    public class ChoiceItem
    {
        /// <summary>
        /// The name (id) of the choice item
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The end user visible value/string
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Constructor setting name id and display name of the item
        /// </summary>
        /// <param name="name">name (id) of the choice item</param>
        /// <param name="displayName">end user visible value</param>
        public ChoiceItem(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }
    }

    /// <summary>
    /// Hand coded enum to value mappings, since they lay outside the capabilities setting file
    /// </summary>
    public static class StaticEnumMaps
    {
        /// <summary>
        /// Get Map of a responseId.
        /// 
        /// The GenericResponseCapabilities class asks for maps represented as an IEnumMap interface.
        /// This class must manufacture EnumMap{bool} or EnumMap{string} maps and return as an IEnumMap.
        /// The map typed as EnumMap{bool} are the ones asked for in the static dictionaries below. 
        /// By turning them into IEnumMap they can be handled by the GenericResponseCapabilises framework
        /// returning "true" or "false" as the mapped result instead of a double as needed when the setting
        /// is used in numeric actions.   
        /// This mimics the same functionality the "enum" in the capabilities XML provides
        /// </summary>
        /// <param name="responseId"></param>
        /// <returns></returns>
        public static IEnumMap GetMap(string responseId)
        {
            // An unknown responseId gives null rather than an empty map, so callers should test
            // HasMap first.
            if (staticMapsBool.ContainsKey(responseId))
            {
                // A new map is built on every call, so callers can change their copy without
                // affecting later calls.
                EnumMap<bool> map = new EnumMap<bool>(true);     // bool true/false map

                foreach (var e in staticMapsBool[responseId])
                {
                    // Keys made only of digits, commas, dots and minus signs, including "", get
                    // the key itself as display name; other keys pass null so the GUI shows only
                    // the name.
                    if(Regex.Match(e.Key, @"^[-,\.0-9]*$").Success)
                    {
                        // enum name matches regex above (number).
                        // this can not be defined in the static map definition since it would 
                        // break the logic of the GenericResponseCapabilities framework;
                        // Therefore we need to add the enum name as number as a DisplayName
                        // in this case it is e.Key.
                        map.Add(e.Key, e.Key, e.Value);
                    }
                    else
                    {
                        // enum name is a real name
                        map.Add(e.Key, null, e.Value);      // As specified if displayName is null it is not used - only name
                    }
                }

                return map;
            }
            return null;
        }

        /// <summary>
        /// Check if an enum is static or if it is a normal mapped enum setting 
        /// </summary>
        /// <param name="responseId"></param>
        /// <returns></returns>
        public static bool HasMap(string responseId)
        {
            return staticMapsBool.ContainsKey(responseId);
        }

        /// <summary>
        /// Maps of hand coded enums mapping enum names to bool values
        /// Note that the value names described in the dictionarys should be real numbers to avoid
        /// mapping problems. to avoid situations where the setting file is changed it is also
        /// legal to add a display name for a value where the displayName needs to be numeric as well.
        /// Although the display name will be ignored in most cases it will render a warning into the log
        /// if the display name is not a number.
        /// </summary>
        private static Dictionary<string, Dictionary<string, bool>> staticMapsBool = new Dictionary<string, Dictionary<string, bool>>
        {
            { "ZalrevelResponseBleedingUpperPortIsVenous", new Dictionary<string, bool>()
                {{"Venous", true},{"Arterial", false}}
            },
            { "ZalrevelResponseBleedingLowerPortIsVenous", new Dictionary<string, bool>()
                {{"Venous", true},{"Arterial", false}}
            },
            { "ZalrevelResponseFontanelleIsFull", new Dictionary<string, bool>()
                {{"Full", true}, {"Normal", false}}
            }
        };
    }

    /// <summary>
    /// The <c>EnumMap</c> class represent a mapping between enumeration names and enumeration values in a
    /// C#-like enum {} statement in ManikinCapabilities.xml.
    /// Using this it becomes possible to read both that the name of a value of a setting is e.g. "Full_or_overfilled",
    /// while being able to turn it into a numeric value that can be used in numeric based actions.
    /// The numeric values doesn't have to be defined in ManikinCapabilties.xml but may come 
    /// as static maps from other models. <see cref="ReverseLookUp(string)"/> and <see cref="LookUp(string)"/> 
    /// handles switching format between XML-format and internal model format.
    /// </summary>
    /// <typeparam name="T">the datatype of the enumeration. Supported today are bool and string notably because
    /// it is hard to use a polymorphic double type in a convenient way.</typeparam>
    public class EnumMap<T> : IEnumMap where T : IComparable
    {
        /// <summary>
        /// <c>true</c> if no enum choices have been added to this map.
        /// </summary>
        public bool IsEmpty
        {
            get { return choices.Count == 0; }
        }

        /// <summary>
        /// Query if this map or dictionary contains a certain value 
        /// </summary>
        /// <param name="value">The value wanted to know if it is supported by this map</param>
        /// <returns>true if this map supports the value</returns>
        public bool ValueExist(string value)
        {
            // With numeric mapping the value is matched against mapped values, otherwise against
            // enum names.
            if (numericMapping)
            {
                // T is constrained to IComparable, so double and bool are the only kinds handled
                // here; any other T throws below.
                if (typeof(T) == typeof(double))
                {
                    double d;
                    // Value is of double type - don't use Parse since it would be a bad format
                    // Values come in the unified format, so they are read with the invariant culture.
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    {
                        return false;
                    }

                    T v = (T)Convert.ChangeType(d, typeof(T), CultureInfo.InvariantCulture);
                    return lookUp.ContainsValue(v);
                }
                else if (typeof(T) == typeof(bool))
                {
                    foreach(KeyValuePair<string, T> kp in lookUp)
                    {
                        // Bool values are compared as text, ignoring case, so "TRUE" and "true"
                        // both match true.
                        if(string.Compare(value.ToString(), kp.Value.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    throw new NotImplementedException("Map only supports bool and double");
                }
            }
            return lookUp.ContainsKey(value);
        }

        // Mapping enum names to a specific type
        private Dictionary<string, T> lookUp = new Dictionary<string, T>();

        // List of enums used by GUI's to render the enums
        private List<ChoiceItem> choices = new List<ChoiceItem>();

        // if true the map responds double values instead of enum (string) values
        private bool numericMapping;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="numericMapping">true if the map responds with mapped values instead of enum names</param>
        public EnumMap(bool numericMapping)
        {
            this.numericMapping = numericMapping;
        }

        /// <summary>
        /// Associate an enum name and a corresponding value. Also create a ChoiceItem
        /// for use in GUI's later.
        /// If displayName is null it will not be used.
        /// </summary>
        /// <param name="name">the enum name</param>
        /// <param name="displayName">the graphical representation. May be null.</param>
        /// <param name="value">the enum value</param>
        public void Add(string name, string displayName, T value)
        {
            // Dictionary.Add throws on a duplicate name, so a map never holds two entries with the
            // same name, and choices stay in insertion order.
            lookUp.Add(name, value);
            choices.Add(new ChoiceItem(name, displayName));
        }

        /// <summary>
        /// Return a list for use by a GUI. The GUI has the responsibility of picking and DisplayName
        /// or the Name for each choice item.
        /// A Name is the definition in "enum { XX }" while DisplayName is used if the manikin
        /// capabilities provides a label="name" (=DisplayName) attribute.
        /// Nb: A DisplayName of null will not be used - only the Name.
        /// </summary>
        /// <returns></returns>
        public List<ChoiceItem> GetChoices()
        {
            // The internal list is returned, so changes made by the caller alter this map's
            // choices.
            return choices;
        }

        /// <summary>
        /// ReverseMap from a internal type to a string real mapping is responsibility to the function.
        /// Gets called to return displayable format to the caller of e.g. GetStringAttribute
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string LookUp(string key)
        {
            if (numericMapping)
            {
                if (lookUp.ContainsKey(key))
                {
                    // Unknown keys give null, not an exception; without numeric mapping the key
                    // comes back unchanged.
                    return ManikinCapabilitiesModel.ToUnifiedFormat<T>(lookUp[key]);
                }
                else
                {
                    return null;
                }
            }

            return key;
        }

        /// <summary>
        /// Map from string to internal type. The real mapping is the responsibility of the function.
        /// Gets called from SetValue as input from a preset file
        /// </summary>
        /// <param name="value"></param>
        /// <returns>null if unable to convert value to enum</returns>
        public string ReverseLookUp(string value)
        {
            if (numericMapping)
            {
                if (typeof(T) == typeof(double))
                {
                    // Numeric (e.g. bool mapped) to numeric
                    // find closest match - tolerance is for float approx stuff
                    string closestValue = null;
                    // NaN marks that no candidate has been seen yet, so the first convertible
                    // entry always becomes the closest match.
                    double distance = Double.NaN;
                    foreach (var kp in lookUp)
                    {
                        try
                        {
                            // The nearest mapped value wins, e.g. input 0.98 against values 1 and
                            // 0 picks the name mapped to 1. Ties keep the entry found first, and
                            // entries whose conversion throws FormatException are skipped.
                            double actualDistance = Math.Abs(ManikinCapabilitiesModel.FromUnifiedFormat(value)
                                - (double)Convert.ChangeType(kp.Value, typeof(double), CultureInfo.InvariantCulture));
                            if (Double.IsNaN(distance) || actualDistance < distance)
                            {
                                distance = actualDistance;
                                closestValue = kp.Key;
                            }
                        }
                        catch (FormatException)
                        {
                        }
                    }
                    // Null results only when the map is empty or every conversion failed.
                    return closestValue;
                }
                else if (typeof(T) == typeof(bool))
                {
                    // Numeric (bool) mapped to string
                    foreach (KeyValuePair<string, T> kp in lookUp)
                    {
                        // The name of the first value matching the text, ignoring case, is
                        // returned, so with two names mapped to the same bool the one added first
                        // wins.
                        if (string.Compare(value.ToString(), kp.Value.ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            return kp.Key;
                        }
                    }
                    return null;
                }
                else
                {
                    return null;
                }
            }

            // String to string
            return value;
        }
    }
}
