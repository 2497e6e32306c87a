/*
 * Holds a single collection of antenna enum values for the ValidAntennasType element. Init creates
 * the collection empty, and the other half of the partial class exposes it through a get-only
 * ValidAntennaCol property.
 */
using System;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{

    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.Element, "ValidAntennasType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public partial class ValidAntennasType : XmlCommonBase
    {
        protected XmlEnumTypeCollection<Enumerations.AntennaEnum>	m_ValidAntennaCol;

        public ValidAntennasType()
        {
            _elementName = "ValidAntennasType";
            Init();
        }

        public ValidAntennasType( string elementName)
        {
            _elementName = elementName;
            Init();
        }

        protected override void Init()
        {
            Registration.iRegistrationIndicator	= 0;
            // The enum converters are passed to the Enumerations type by method name as strings,
            // so renaming AntennaEnumFromString or AntennaEnumToString is not caught at compile
            // time.
            m_ValidAntennaCol = new XmlEnumTypeCollection<Enumerations.AntennaEnum>("ValidAntenna", "", 1, -1,
                                       typeof(Enumerations), "AntennaEnumFromString", "AntennaEnumToString");
        }

        public override System.Object Clone()
        {
            ValidAntennasType	clone;
            clone = new ValidAntennasType(_elementName);
            // The clone's constructor has already built an empty collection, so each value is
            // added in the same order; enum values are copied, not shared.
            foreach (Enumerations.AntennaEnum antenna in m_ValidAntennaCol)
                clone.m_ValidAntennaCol.Add(antenna);
            return clone;
        }

        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

    }
}
