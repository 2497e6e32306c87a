/*
 * Plain XmlSerializer data classes for a theme document. A Theme root holds waiting states made of
 * name/value parameters, groups of named events, a favorites group and named sound files.
 * Theme.FromXML turns a whole XML string into this tree. ConvertSimulatorId maps the numeric
 * simulator attribute to a manikin enum value.
 */
using System.Xml.Serialization;

namespace System.DataModels.ThemeConversion.LegacyFormat
{
    #region Nested type: Event

    /// <summary>
    /// With no XmlAttribute, name is read from a child element rather than from an attribute.
    /// </summary>
    public class Event
    {
        public string name { get; set; }

    }

    #endregion

    #region Nested type: Group

    public class Group
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string icon { get; set; }

        /// <summary>
        /// XmlElement on a list puts the items as repeated Event elements directly inside the
        /// group, with no wrapper element.
        /// </summary>
        [XmlElement]
        public System.Collections.Generic.List<Event> Event { get; set; }
    }

    #endregion

    #region Nested type: Parameter

    public class Parameter
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances.
        /// </summary>
        public Parameter()
        {
        }

        public Parameter(string aName, string aValue)
        {
            name = aName;
            value = aValue;    
        }

        /// <summary>
        /// Unlike the other classes here, both name and value are child elements rather than
        /// attributes.
        /// </summary>
        public string name { get; set; }

        public string value { get; set; }
    }

    #endregion

    #region Nested type: Sound

    public class Sound
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string filename { get; set; }
    }

    #endregion

    #region Nested type: State

    public class State
    {
        [XmlAttribute]
        public string name { get; set; }

        /// <summary>
        /// Parameters appear as repeated Parameter elements directly inside the State, with no
        /// wrapper element.
        /// </summary>
        [XmlElement]
        public System.Collections.Generic.List<Parameter> Parameter { get; set; }
    }

    #endregion

    #region Nested type: Theme

    public class Theme
    {
        /// <summary>
        /// The numeric id that ConvertSimulatorId maps to a manikin.
        /// </summary>
        [XmlAttribute]
        public int simulator { get; set; }

        /// <summary>
        /// Without XmlElement, the list sits inside a wrapper element named after the property, for
        /// example WaitingStates containing State elements; Events likewise wraps Group elements.
        /// </summary>
        public System.Collections.Generic.List<State> WaitingStates{get;set;}

        public System.Collections.Generic.List<Group> Events{get;set;}

        public Group Favorites { get; set; }

        public System.Collections.Generic.List<Sound> Sounds { get; set; }

        /// <summary>
        /// Throws InvalidOperationException on malformed XML. Elements that are missing from the
        /// input leave their properties null.
        /// </summary>
        public static Theme FromXML(string xml)
        {
            var serializer = new XmlSerializer(typeof(Theme));
            return (Theme)serializer.Deserialize(new System.IO.StringReader(xml));
        }

        /// <summary>
        /// The ids are not contiguous: unlisted values such as 0, 1, 10 or any negative number give
        /// Unknown.
        /// </summary>
        public static Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum ConvertSimulatorId(int id)
        {
            switch (id)
            {
                case 2:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimMom;
                case 4:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimJrNeo;
                case 6:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimNewB;
                case 8:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimBaby;
                case 5:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimNeoN;
                case 14:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimMan;
                case 16:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimManWO;
                case 50:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimManWOLung;
                case 20:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimMom3GMD;
                case 23:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimMom3Point0;
                case 21:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimNeoN3GMD;
                case 32:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimNewB2;
                case 30:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimNeoN3;
                case 3:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimMom4;
                case 7:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimJrNeo4;
                case 9:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimBaby4;
                case 100:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.PedSimMom;
                case 101:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.PedSimBaby;
                case 150:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.SimManWOLungSim4;
                default:
                    return Zalrevel.ManikinCapabilitiesLib.Enumerations.ManikinNameEnum.Unknown;
            }
        }
    }

    #endregion

}
