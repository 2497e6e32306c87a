using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using ManikinCapabilitiesHelperCsNet;
using Zalrevel.ManikinCapabilitiesLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace Zalrevel.ManikinCapabilitiesHelper
{
    /// <summary>
    /// Answers what each simulator model can do: which responses (settings) it supports, their
    /// data types, ranges, choices and defaults, which events its sensors detect, the manikin
    /// groups and default patients. The data comes from the embedded ManikinCapabilities.xml and
    /// EventCapabilities.xml. Values are exchanged in the unified format (invariant culture,
    /// "true"/"false" for booleans).
    /// </summary>
    public class ManikinCapabilitiesModel
    {
        /// <summary>
        /// Asks for the current value of a response another one depends on, e.g. the fetal
        /// presentation when choosing a fetal position. An empty string means unknown.
        /// </summary>
        public delegate string GetDependencyValueDelegate(AllResponsesEnum dependsUpon);

        /// <summary>
        /// Data types of responses as written in the capabilities data. A response whose data type
        /// ends with "Enum" is an enumeration.
        /// </summary>
        public enum StandardDataTypes
        {
            Bool,
            Integer,
            Double,
            String,
            Enum,
            Action,
        }

        /// <summary>The first model created; later ones are made by derived classes only</summary>
        protected static ManikinCapabilitiesModel current;

        /// <summary>
        /// Get the shared model, created on first use.
        /// </summary>
        public static ManikinCapabilitiesModel get()
        {
            if (current == null)
            {
                current = new ManikinCapabilitiesModel();
            }
            return current;
        }

        /// <summary>Same as <see cref="get"/></summary>
        public static ManikinCapabilitiesModel Get()
        {
            return get();
        }

        /// <summary>Same as <see cref="get"/></summary>
        public static ManikinCapabilitiesModel Instance => get();

        /// <summary>The manikin capabilities (responses, manikins, groups)</summary>
        public ManikinCapabilities Capabilities { get; private set; }

        /// <summary>The events each manikin detects by its sensors</summary>
        public ManikinCapabilities EventCapabilities { get; private set; }

        /// <summary>
        /// Loads the embedded capabilities data. The first model created becomes the shared one.
        /// </summary>
        protected ManikinCapabilitiesModel()
            : this(LoadFromEmbeddedResource("ManikinCapabilities.xml"), LoadFromEmbeddedResource("EventCapabilities.xml"))
        {
        }

        /// <summary>
        /// Model over the given capabilities and event capabilities xml.
        /// </summary>
        public ManikinCapabilitiesModel(string capabilitiesXml, string eventCapabilitiesXml)
        {
            Capabilities = new ManikinCapabilities();
            Capabilities.FromXml(capabilitiesXml);
            EventCapabilities = new ManikinCapabilities();
            EventCapabilities.FromXml(eventCapabilitiesXml);
            if (current == null)
            {
                current = this;
            }
        }

        public double AgeThresholdGeriatric_Years => Capabilities.AgeThresholdGeriatric_Years;

        public double AgeThresholdAdult_Years => Capabilities.AgeThresholdAdult_Years;

        public double AgeThresholdChild_Years => Capabilities.AgeThresholdChild_Years;

        #region Unified format

        /// <summary>
        /// A value in the unified (culture independent) text format: "true"/"false" for bool,
        /// invariant culture for numbers.
        /// </summary>
        public static string ToUnifiedFormat<T>(T value)
        {
            if (value is bool)
            {
                return (bool)(object)value ? "true" : "false";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A number from the unified format; "true" is 1 and "false" is 0. Throws FormatException
        /// for anything else that is no number.
        /// </summary>
        public static double FromUnifiedFormat(string value)
        {
            if (string.Equals(value, "true", StringComparison.OrdinalIgnoreCase))
            {
                return 1;
            }
            if (string.Equals(value, "false", StringComparison.OrdinalIgnoreCase))
            {
                return 0;
            }
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>True for Integer and Double</summary>
        public static bool IsNumericDataType(string dataType)
        {
            return dataType == StandardDataTypes.Integer.ToString() || dataType == StandardDataTypes.Double.ToString();
        }

        #endregion

        #region Simulators

        /// <summary>Simulators no longer supported, with their replacements</summary>
        public static List<ObsoleteSimulatorType> ObsoleteSimulators => get().Capabilities.ObsoleteSimulatorCol;

        /// <summary>True if the simulator name is an obsolete one</summary>
        public static bool IsObsoleteSimulator(string manikinName)
        {
            return ObsoleteSimulators.Any(o => o.ObsoleteName == manikinName);
        }

        /// <summary>
        /// The simulator replacing an obsolete one; other names come back unchanged.
        /// </summary>
        public static string GetReplacementForObsoleteSimulator(string manikinName)
        {
            ObsoleteSimulatorType obsolete = ObsoleteSimulators.FirstOrDefault(o => o.ObsoleteName == manikinName);
            return obsolete != null ? obsolete.ReplacementName : manikinName;
        }

        /// <summary>
        /// The manikin of a simulator name: an obsolete name gives its replacement, a name that
        /// is no manikin gives Unknown.
        /// </summary>
        public static ManikinNameEnum GetFilteredManikinEnumFromString(string manikinName)
        {
            string name = GetReplacementForObsoleteSimulator(manikinName);
            if (name == null || !Enum.IsDefined(typeof(ManikinNameEnum), name))
            {
                return ManikinNameEnum.Unknown;
            }
            return ManikinNameEnumFromString(name);
        }

        /// <summary>True if the capabilities data describes the manikin</summary>
        public bool HasManikin(ManikinNameEnum manikinName)
        {
            return FindManikin(manikinName) != null;
        }

        /// <summary>
        /// Default patient of a manikin: sex, age in years, weight in kg and length in cm.
        /// </summary>
        public PhysicalData GetDefaultPhysicalData(ManikinNameEnum manikinName)
        {
            ManikinType m = FindManikin(manikinName) ?? Capabilities.DefaultPatient;
            return new PhysicalData { isMale = m.IsMale, ageYear = m.AgeYear, weightKg = m.WeightKg, lengthCm = m.LengthCm };
        }

        /// <summary>The manikins of a group (Adult, Child, Infant ...); null for an unknown group</summary>
        public List<ManikinNameEnum> GetGroup(string groupName)
        {
            return GetGroup(false, groupName);
        }

        /// <summary>
        /// The manikins of a group; with <paramref name="getAdultPartOfGeneric"/> the Adult group
        /// also holds the generic manikins (those covering several patient types). Null for an
        /// unknown group. A new list is returned on each call.
        /// </summary>
        public List<ManikinNameEnum> GetGroup(bool getAdultPartOfGeneric, string groupName)
        {
            GroupType group = Capabilities.GroupCol.FirstOrDefault(g => g.Name == groupName);
            if (group == null)
            {
                return null;
            }
            List<string> names = new List<string>(group.Manikins);
            if (getAdultPartOfGeneric && groupName == "Adult")
            {
                names.AddRange(Capabilities.ManikinCol.Where(m => m.Generic && !names.Contains(m.Name)).Select(m => m.Name));
            }
            return names.Where(n => Enum.IsDefined(typeof(ManikinNameEnum), n)).Select(ManikinNameEnumFromString).ToList();
        }

        private ManikinType FindManikin(ManikinNameEnum manikinName)
        {
            string name = ManikinNameEnumToString(manikinName);
            return Capabilities.ManikinCol.FirstOrDefault(m => m.Name == name);
        }

        #endregion

        #region Responses

        /// <summary>The capabilities of a response; null if the data does not describe it</summary>
        protected ResponseType safeGetResponse(AllResponsesEnum responseId)
        {
            string id = responseId.ToString();
            return Capabilities.ResponseCol.FirstOrDefault(r => r.Id == id);
        }

        /// <summary>
        /// True if the manikin on the platform supports the response. Unknown manikin and unset
        /// platform match all.
        /// </summary>
        public bool HasFeature(AllResponsesEnum responseId, PlatformNameEnum platform, ManikinNameEnum manikinName)
        {
            ResponseType response = safeGetResponse(responseId);
            return response != null && response.AppliesTo(manikinName) && IsOnPlatform(response.Platforms, platform);
        }

        /// <summary>True if the manikin supports the response on some platform</summary>
        public bool HasFeature(AllResponsesEnum responseId, ManikinNameEnum manikinName)
        {
            return HasFeature(responseId, PlatformNameEnum.PlatformNameEnum_NotSet, manikinName);
        }

        /// <summary>True if the response is an action rather than a value</summary>
        public bool IsActionResponse(AllResponsesEnum responseId)
        {
            return safeGetResponse(responseId)?.DataType == StandardDataTypes.Action.ToString();
        }

        /// <summary>Whether the response can only be read; null if the data does not say</summary>
        public bool? GetReadOnly(AllResponsesEnum responseId)
        {
            return safeGetResponse(responseId)?.ReadOnly;
        }

        /// <summary>
        /// Data type of the response (see <see cref="StandardDataTypes"/>); null if unknown.
        /// </summary>
        /// <param name="canBeSetRelative">the value may be set relative to the current one</param>
        /// <param name="hasMapping">the value is chosen by name from a map (numeric or static)</param>
        public string GetDataType(AllResponsesEnum responseId, ManikinNameEnum manikinName, out bool canBeSetRelative, out bool hasMapping)
        {
            ResponseType response = safeGetResponse(responseId);
            canBeSetRelative = response != null && response.CanBeSetRelative;
            hasMapping = response != null && response.EnumToNumericMap != null || StaticEnumMaps.HasMap(responseId.ToString());
            return response?.DataType;
        }

        /// <summary>
        /// The range of a numeric response for the manikin, the first in the data that applies
        /// to the manikin and to the values of responses it depends on; null if none.
        /// </summary>
        public ResponseRange GetRange(AllResponsesEnum responseId, PlatformNameEnum platform, ManikinNameEnum manikinName, GetDependencyValueDelegate getDependencyValue = null)
        {
            ResponseType response = safeGetResponse(responseId);
            if (response == null)
            {
                return null;
            }
            RangeType range = response.RangeCol.FirstOrDefault(r => r.AppliesTo(manikinName) && DependencyMet(r, getDependencyValue));
            return range == null ? null : new ResponseRange(range.Min, range.Max, range.Default, range.Decimals);
        }

        /// <summary>
        /// Default value of the response for the manikin in the unified format: the range default
        /// of a numeric response, else the default choice (the first choice if none is given);
        /// null if there is none.
        /// </summary>
        public string GetDefaultValue(AllResponsesEnum responseId, ManikinNameEnum manikinName)
        {
            ResponseRange range = GetRange(responseId, PlatformNameEnum.PlatformNameEnum_NotSet, manikinName);
            if (range != null)
            {
                return ToUnifiedFormat(range.Default);
            }
            string default_;
            List<string> choices = GetChoices(responseId, out default_, PlatformNameEnum.PlatformNameEnum_NotSet, manikinName);
            if (default_ == null && choices != null && choices.Count > 0)
            {
                default_ = choices[0];
            }
            return default_;
        }

        /// <summary>
        /// Names of the choices of an enumerated response for the manikin; null if it has none.
        /// </summary>
        public List<string> GetChoices(AllResponsesEnum responseId, out string default_, PlatformNameEnum platform, ManikinNameEnum manikinName)
        {
            ResponseType response = safeGetResponse(responseId);
            default_ = response?.Default;
            List<string> choices = GetChoices(responseId, manikinName, null);
            return choices.Count > 0 ? choices : null;
        }

        /// <summary>
        /// Names of the choices of an enumerated response for the manikin and the values of
        /// responses it depends on (all values when <paramref name="getDependencyValue"/> is null).
        /// </summary>
        public List<string> GetChoices(AllResponsesEnum responseId, ManikinNameEnum manikinName, GetDependencyValueDelegate getDependencyValue)
        {
            ResponseType response = safeGetResponse(responseId);
            if (response == null)
            {
                return new List<string>();
            }
            return response.ValueCol.Where(v => v.AppliesTo(manikinName) && DependencyMet(v, getDependencyValue)).Select(v => v.Name).ToList();
        }

        /// <summary>
        /// The choices of an enumerated response as values of <paramref name="enumType"/>. A
        /// response that lists no choices allows every value of the type; an unknown response
        /// none.
        /// </summary>
        public List<Enum> GetEnumChoices(Type enumType, AllResponsesEnum id, ManikinNameEnum ManikinName, GetDependencyValueDelegate getDependencyValue = null)
        {
            ResponseType response = safeGetResponse(id);
            if (response == null)
            {
                return new List<Enum>();
            }
            if (response.ValueCol.Count == 0)
            {
                return Enum.GetValues(enumType).Cast<Enum>().ToList();
            }
            return GetChoices(id, ManikinName, getDependencyValue)
                .Where(n => Enum.IsDefined(enumType, n))
                .Select(n => (Enum)Enum.Parse(enumType, n))
                .ToList();
        }

        /// <summary>
        /// The map between the choice names of a response and the values stored for them: a
        /// static map, a numeric map when the choices carry numbers, else names mapped to
        /// themselves; null if the response has no choices.
        /// </summary>
        public virtual IEnumMap GetEnumMap(AllResponsesEnum responseId, out string default_, PlatformNameEnum platform, ManikinNameEnum manikinName)
        {
            ResponseType response = safeGetResponse(responseId);
            default_ = response?.Default;
            if (StaticEnumMaps.HasMap(responseId.ToString()))
            {
                return StaticEnumMaps.GetMap(responseId.ToString());
            }
            if (response == null || response.ValueCol.Count == 0)
            {
                return null;
            }
            IEnumerable<EnumValueType> values = response.ValueCol.Where(v => v.AppliesTo(manikinName));
            if (response.EnumToNumericMap != null)
            {
                EnumMap<double> numericMap = new EnumMap<double>(true);
                foreach (EnumValueType v in values.Where(v => v.Numeric.HasValue))
                {
                    numericMap.Add(v.Name, v.Label, v.Numeric.Value);
                }
                return numericMap;
            }
            EnumMap<string> map = new EnumMap<string>(false);
            foreach (EnumValueType v in values)
            {
                map.Add(v.Name, v.Label, v.Name);
            }
            return map;
        }

        /// <summary>
        /// Whether a value of a response can be set on the manikin: feature supported (or
        /// optional), value allowed (or optional), in range, or an expression ({...}), which is
        /// checked on the simulator. Expressions in non-numeric responses need executer version 5.
        /// Values set relative to the current one are not range checked.
        /// </summary>
        public CompatibilityStatusEnum IsCompatible(AllResponsesEnum responseId, PlatformNameEnum platform, ManikinNameEnum manikinName, SetTypeEnum setType, string value, GetDependencyValueDelegate getDependencyValue)
        {
            ResponseType response = safeGetResponse(responseId);
            if (!HasFeature(responseId, platform, manikinName))
            {
                return response != null && response.IsOptionalOn(manikinName)
                    ? CompatibilityStatusEnum.CompatibleOptionalFeature
                    : CompatibilityStatusEnum.IncompatibleFeatureNotSupported;
            }
            if (value != null && value.Contains("{"))
            {
                return IsNumericDataType(response.DataType)
                    ? CompatibilityStatusEnum.CompatibleContainsExpression
                    : CompatibilityStatusEnum.CompatibleContainsVer5Expression;
            }
            if (IsNumericDataType(response.DataType))
            {
                double d;
                if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return CompatibilityStatusEnum.IncompatibleValueNotSupported;
                }
                ResponseRange range = GetRange(responseId, platform, manikinName, getDependencyValue);
                if (range != null && (setType == SetTypeEnum.SET_ABSOLUTE || setType == SetTypeEnum.PresetDefaults) && (d < range.Min || d > range.Max))
                {
                    return CompatibilityStatusEnum.IncompatibleValueOutOfRange;
                }
                return CompatibilityStatusEnum.Compatible;
            }
            string default_;
            IEnumMap map = GetEnumMap(responseId, out default_, platform, manikinName);
            if (map != null && !map.IsEmpty)
            {
                if (map.ValueExist(value))
                {
                    return CompatibilityStatusEnum.Compatible;
                }
                IEnumMap fullMap = GetEnumMap(responseId, out default_, platform, ManikinNameEnum.Unknown);
                string name = fullMap?.ReverseLookUp(value);
                EnumValueType choice = response.ValueCol.FirstOrDefault(v => v.Name == name);
                return choice != null && choice.IsOptionalOn(manikinName)
                    ? CompatibilityStatusEnum.CompatibleOptionalValue
                    : CompatibilityStatusEnum.IncompatibleValueNotSupported;
            }
            if (response.DataType == StandardDataTypes.Bool.ToString()
                && !string.Equals(value, "true", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(value, "false", StringComparison.OrdinalIgnoreCase))
            {
                return CompatibilityStatusEnum.IncompatibleValueNotSupported;
            }
            return CompatibilityStatusEnum.Compatible;
        }

        /// <summary>Response ids mapped to their units, for responses that have a unit</summary>
        public Dictionary<string, string> GetResponseValueUnits()
        {
            Dictionary<string, string> res = new Dictionary<string, string>();
            foreach (ResponseType r in Capabilities.ResponseCol.Where(r => !string.IsNullOrEmpty(r.Unit)))
            {
                res[r.Id] = r.Unit;
            }
            return res;
        }

        private static bool DependencyMet(DependentType item, GetDependencyValueDelegate getDependencyValue)
        {
            if (item.DependsOn == null || item.DependsOnValues == null || getDependencyValue == null)
            {
                return true;
            }
            AllResponsesEnum dependsOn;
            if (!Enum.TryParse(item.DependsOn, out dependsOn))
            {
                return true;
            }
            return item.DependsOnValues.Contains(getDependencyValue(dependsOn));
        }

        private static bool IsOnPlatform(List<string> platforms, PlatformNameEnum platform)
        {
            return platforms == null || platform == PlatformNameEnum.PlatformNameEnum_NotSet || platforms.Contains(PlatformNameEnumToString(platform));
        }

        #endregion

        #region Events

        /// <summary>
        /// True if the manikin on the platform detects the event by its sensors.
        /// </summary>
        public bool IsEventSensorCompatible(string eventId, PlatformNameEnum platform, ManikinNameEnum manikinName)
        {
            return EventCapabilities.Events.EventCol.Any(e => e.Id == eventId && e.AppliesTo(manikinName) && IsOnPlatform(e.Platforms, platform));
        }

        #endregion

        private static string LoadFromEmbeddedResource(string resourcePath)
        {
            Assembly a = typeof(ManikinCapabilitiesModel).Assembly;
            string assemblyName = a.GetName().Name;
            using (StreamReader text = new StreamReader(a.GetManifestResourceStream(assemblyName + "." + resourcePath)))
            {
                return text.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Default patient of a manikin.
    /// </summary>
    public class PhysicalData
    {
        public bool isMale;
        public double ageYear;
        public double weightKg;
        public double lengthCm;
    }
}
