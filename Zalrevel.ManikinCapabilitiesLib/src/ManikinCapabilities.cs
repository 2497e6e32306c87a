using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Zalrevel.ManikinCapabilitiesLib
{
    /// <summary>
    /// A capabilities file (ManikinCapabilities.xml or EventCapabilities.xml): which manikin
    /// supports which response and event, with ranges, choices and defaults.
    /// <code>
    /// &lt;ManikinCapabilities DataVersion="..."&gt;
    ///   &lt;AgeThresholds Geriatric_Years="65" Adult_Years="18" Child_Years="1"/&gt;
    ///   &lt;Manikin Name="SimMan3G" IsMale="true" AgeYear="35" WeightKg="80" LengthCm="180" Generic="false"/&gt;
    ///   &lt;DefaultPatient IsMale="true" AgeYear="35" WeightKg="80" LengthCm="180"/&gt;
    ///   &lt;Group Name="Adult" Manikins="SimMan3G SimMan"/&gt;
    ///   &lt;ObsoleteSimulator Name="VitalSimMale" Replacement="SimMan" DisplayName="VitalSim Male"/&gt;
    ///   &lt;Response Id="CurrentHr" DataType="Double" Unit="bpm" Manikins="*" OptionalManikins="..." Platforms="..." ReadOnly="false" CanBeSetRelative="true"&gt;
    ///     &lt;Range Min="0" Max="300" Default="80" Decimals="0" Manikins="..." DependsOn="..." DependsOnValues="..."/&gt;
    ///     &lt;Value Name="Full" Numeric="1" Label="..." Manikins="..." OptionalManikins="..." DependsOn="..." DependsOnValues="..."/&gt;
    ///   &lt;/Response&gt;
    ///   &lt;Events&gt;&lt;Event Id="..." Manikins="*"/&gt;&lt;/Events&gt;
    /// &lt;/ManikinCapabilities&gt;
    /// </code>
    /// Manikins and Platforms are space separated lists of enum names; "*" or a missing list
    /// means all.
    /// </summary>
    public class ManikinCapabilities
    {
        /// <summary>Version of the capabilities data</summary>
        public string DataVersion { get; set; } = "";

        /// <summary>Age (years) from which a patient counts as geriatric</summary>
        public double AgeThresholdGeriatric_Years { get; set; } = 65;

        /// <summary>Age (years) from which a patient counts as adult</summary>
        public double AgeThresholdAdult_Years { get; set; } = 18;

        /// <summary>Age (years) from which a patient counts as child</summary>
        public double AgeThresholdChild_Years { get; set; } = 1;

        /// <summary>The manikins with their default patient data</summary>
        public List<ManikinType> ManikinCol { get; } = new List<ManikinType>();

        /// <summary>Patient data of a manikin the file does not list</summary>
        public ManikinType DefaultPatient { get; set; } = new ManikinType();

        /// <summary>Named groups of manikins (Adult, Child, Infant ...)</summary>
        public List<GroupType> GroupCol { get; } = new List<GroupType>();

        /// <summary>Simulators no longer supported and the ones replacing them</summary>
        public List<ObsoleteSimulatorType> ObsoleteSimulatorCol { get; } = new List<ObsoleteSimulatorType>();

        /// <summary>Responses (settings) the manikins support</summary>
        public List<ResponseType> ResponseCol { get; } = new List<ResponseType>();

        /// <summary>Events the manikins detect by their sensors</summary>
        public EventsType Events { get; } = new EventsType();

        /// <summary>
        /// Read from xml text; malformed data throws LtValidationException.
        /// </summary>
        public void FromXml(string xml)
        {
            XDocument doc;
            try
            {
                doc = XDocument.Parse(xml);
            }
            catch (XmlException ex)
            {
                throw new LiquidTechnologies.Runtime.LtValidationException(ex.Message, ex);
            }
            Read(doc.Root);
        }

        /// <summary>
        /// Read from a stream; malformed data throws LtValidationException.
        /// </summary>
        public void FromXmlStream(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                FromXml(reader.ReadToEnd());
            }
        }

        private void Read(XElement root)
        {
            if (root.Name.LocalName != "ManikinCapabilities")
            {
                throw new LiquidTechnologies.Runtime.LtValidationException("Expected element ManikinCapabilities, found " + root.Name.LocalName);
            }
            DataVersion = Str(root, "DataVersion") ?? "";
            XElement thresholds = Child(root, "AgeThresholds");
            if (thresholds != null)
            {
                AgeThresholdGeriatric_Years = Num(thresholds, "Geriatric_Years") ?? AgeThresholdGeriatric_Years;
                AgeThresholdAdult_Years = Num(thresholds, "Adult_Years") ?? AgeThresholdAdult_Years;
                AgeThresholdChild_Years = Num(thresholds, "Child_Years") ?? AgeThresholdChild_Years;
            }
            foreach (XElement e in Children(root, "Manikin"))
            {
                ManikinCol.Add(ReadManikin(e));
            }
            XElement defaultPatient = Child(root, "DefaultPatient");
            if (defaultPatient != null)
            {
                DefaultPatient = ReadManikin(defaultPatient);
            }
            foreach (XElement e in Children(root, "Group"))
            {
                GroupCol.Add(new GroupType { Name = Str(e, "Name"), Manikins = List(e, "Manikins") ?? new List<string>() });
            }
            foreach (XElement e in Children(root, "ObsoleteSimulator"))
            {
                ObsoleteSimulatorCol.Add(new ObsoleteSimulatorType
                {
                    ObsoleteName = Str(e, "Name"),
                    ReplacementName = Str(e, "Replacement") ?? "",
                    TranslatedObsoleteName = Str(e, "DisplayName") ?? Str(e, "Name"),
                });
            }
            foreach (XElement e in Children(root, "Response"))
            {
                ResponseType r = new ResponseType
                {
                    Id = Str(e, "Id"),
                    DataType = Str(e, "DataType") ?? "String",
                    Unit = Str(e, "Unit") ?? "",
                    Default = Str(e, "Default"),
                    Manikins = List(e, "Manikins"),
                    Platforms = List(e, "Platforms"),
                    OptionalManikins = List(e, "OptionalManikins") ?? new List<string>(),
                    ReadOnly = Str(e, "ReadOnly") == null ? (bool?)null : Bool(e, "ReadOnly", false),
                    CanBeSetRelative = Bool(e, "CanBeSetRelative", false),
                };
                foreach (XElement v in Children(e, "Range"))
                {
                    r.RangeCol.Add(new RangeType
                    {
                        Min = Num(v, "Min") ?? 0,
                        Max = Num(v, "Max") ?? 0,
                        Default = Num(v, "Default") ?? 0,
                        Decimals = (int)(Num(v, "Decimals") ?? 0),
                        Manikins = List(v, "Manikins"),
                        DependsOn = Str(v, "DependsOn"),
                        DependsOnValues = List(v, "DependsOnValues"),
                    });
                }
                foreach (XElement v in Children(e, "Value"))
                {
                    EnumValueType value = new EnumValueType
                    {
                        Name = Str(v, "Name"),
                        Label = Str(v, "Label"),
                        Numeric = Num(v, "Numeric"),
                        Manikins = List(v, "Manikins"),
                        DependsOn = Str(v, "DependsOn"),
                        DependsOnValues = List(v, "DependsOnValues"),
                        OptionalManikins = List(v, "OptionalManikins") ?? new List<string>(),
                    };
                    r.ValueCol.Add(value);
                    if (value.Numeric.HasValue)
                    {
                        if (r.EnumToNumericMap == null)
                        {
                            r.EnumToNumericMap = new List<EnumValueType>();
                        }
                        r.EnumToNumericMap.Add(value);
                    }
                }
                ResponseCol.Add(r);
            }
            XElement events = Child(root, "Events");
            if (events != null)
            {
                foreach (XElement e in Children(events, "Event"))
                {
                    Events.EventCol.Add(new EventType { Id = Str(e, "Id"), Manikins = List(e, "Manikins"), Platforms = List(e, "Platforms") });
                }
            }
        }

        private static ManikinType ReadManikin(XElement e)
        {
            return new ManikinType
            {
                Name = Str(e, "Name"),
                IsMale = Bool(e, "IsMale", true),
                AgeYear = Num(e, "AgeYear") ?? 0,
                WeightKg = Num(e, "WeightKg") ?? 0,
                LengthCm = Num(e, "LengthCm") ?? 0,
                Generic = Bool(e, "Generic", false),
            };
        }

        private static XElement Child(XElement e, string name)
        {
            return e.Elements().FirstOrDefault(c => c.Name.LocalName == name);
        }

        private static IEnumerable<XElement> Children(XElement e, string name)
        {
            return e.Elements().Where(c => c.Name.LocalName == name);
        }

        private static string Str(XElement e, string name)
        {
            return e.Attribute(name)?.Value;
        }

        private static double? Num(XElement e, string name)
        {
            string s = Str(e, name);
            if (s == null)
            {
                return null;
            }
            double d;
            if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                throw new LiquidTechnologies.Runtime.LtValidationException("Attribute " + name + " of " + e.Name.LocalName + " is not a number: " + s);
            }
            return d;
        }

        private static bool Bool(XElement e, string name, bool dflt)
        {
            string s = Str(e, name);
            if (s == null)
            {
                return dflt;
            }
            return s == "true" || s == "1";
        }

        private static List<string> List(XElement e, string name)
        {
            string s = Str(e, name);
            if (s == null || s.Trim() == "*")
            {
                return null;
            }
            return s.Split(new[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }

    /// <summary>
    /// Lists of names where null means "all".
    /// </summary>
    public abstract class RestrictedType
    {
        /// <summary>Manikin names this item applies to; null for all</summary>
        public List<string> Manikins { get; set; }

        /// <summary>Manikins on which the item is available as an option (add-on)</summary>
        public List<string> OptionalManikins { get; set; } = new List<string>();

        /// <summary>True if the item is an option on the manikin</summary>
        public bool IsOptionalOn(Enumerations.ManikinNameEnum manikin)
        {
            return OptionalManikins.Contains(Enumerations.ManikinNameEnumToString(manikin));
        }

        /// <summary>
        /// True if the item applies to the manikin; Unknown (no particular manikin) matches all.
        /// </summary>
        public bool AppliesTo(Enumerations.ManikinNameEnum manikin)
        {
            return Manikins == null || manikin == Enumerations.ManikinNameEnum.Unknown || Manikins.Contains(Enumerations.ManikinNameEnumToString(manikin));
        }
    }

    /// <summary>
    /// An item that is only valid while another response has one of some values.
    /// </summary>
    public abstract class DependentType : RestrictedType
    {
        /// <summary>Id of the response this item depends on; null if none</summary>
        public string DependsOn { get; set; }

        /// <summary>Values of DependsOn for which the item is valid; null for all</summary>
        public List<string> DependsOnValues { get; set; }
    }

    /// <summary>A manikin and the default patient it represents</summary>
    public class ManikinType
    {
        public string Name { get; set; }
        public bool IsMale { get; set; }
        public double AgeYear { get; set; }
        public double WeightKg { get; set; }
        public double LengthCm { get; set; }

        /// <summary>A generic manikin covers several patient types and counts as adult too</summary>
        public bool Generic { get; set; }
    }

    /// <summary>A named group of manikins</summary>
    public class GroupType
    {
        public string Name { get; set; }
        public List<string> Manikins { get; set; }
    }

    /// <summary>A simulator that is no longer supported</summary>
    public class ObsoleteSimulatorType
    {
        public string ObsoleteName { get; set; }
        public string ReplacementName { get; set; }
        public string TranslatedObsoleteName { get; set; }
    }

    /// <summary>A response (setting) of the simulators</summary>
    public class ResponseType : RestrictedType
    {
        public string Id { get; set; }

        /// <summary>Bool, Integer, Double, String, Action, Enum or the name of an enumeration (ending in Enum)</summary>
        public string DataType { get; set; }

        public string Unit { get; set; }

        /// <summary>Default choice of an enumerated response; null if none</summary>
        public string Default { get; set; }

        /// <summary>Platforms supporting the response; null for all</summary>
        public List<string> Platforms { get; set; }

        /// <summary>null if the file does not say</summary>
        public bool? ReadOnly { get; set; }

        public bool CanBeSetRelative { get; set; }

        public List<RangeType> RangeCol { get; } = new List<RangeType>();

        public List<EnumValueType> ValueCol { get; } = new List<EnumValueType>();

        /// <summary>The values that carry a number; null if none does</summary>
        public List<EnumValueType> EnumToNumericMap { get; set; }
    }

    /// <summary>The range of a numeric response</summary>
    public class RangeType : DependentType
    {
        public double Min { get; set; }
        public double Max { get; set; }
        public double Default { get; set; }
        public int Decimals { get; set; }
    }

    /// <summary>A choice of an enumerated response</summary>
    public class EnumValueType : DependentType
    {
        public string Name { get; set; }

        /// <summary>Display name; null to show the name</summary>
        public string Label { get; set; }

        /// <summary>The number the choice stands for in numeric actions; null if none</summary>
        public double? Numeric { get; set; }
    }

    /// <summary>The events of a capabilities file</summary>
    public class EventsType
    {
        public List<EventType> EventCol { get; } = new List<EventType>();
    }

    /// <summary>An event a simulator detects by its sensors</summary>
    public class EventType : RestrictedType
    {
        public string Id { get; set; }

        /// <summary>Platforms on which it is detected; null for all</summary>
        public List<string> Platforms { get; set; }
    }
}
