/*
 * Holds a text value together with a Lang attribute, mapped to an XML element whose content is
 * PrimitiveValue. Both values start as empty strings in Init and carry no validity flags, so they
 * always read back. Clone copies both into a new instance with the same element name. Each setter
 * records the change with the undo manager before storing the value and raising
 * NotifyPropertyChanged.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, "TranslatableStringType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class TranslatableStringType : Zalrevel.ScenarioFile.XmlCommonBase 
    {
        protected string m_Lang;
        protected string _primitiveValue;
        #region Constructors

        public TranslatableStringType ():base()
        {
            _elementName = "TranslatableStringType";
            Init();
        }

        public TranslatableStringType (string elementName):base()
        {
            _elementName = elementName;
            Init();
        }
        #endregion

        #region Clear/Clone/Init/TargetNamespace

        protected override void Init()
        {
            // Every construction, Clone included, writes 0 to this shared static field.
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            m_Lang = "";
            _primitiveValue = "";
        }

        public override object Clone()
        {
            TranslatableStringType t = new TranslatableStringType(_elementName);
            t.m_Lang = m_Lang;
            t._primitiveValue = _primitiveValue;
            return t;
        }

        protected override string TargetNamespace
        {
            get { return "http://www.zalrevel.com/Scenario";}
        }
        #endregion

        #region Properties
        [AttributeInfoPrimitive("Lang", "", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
        public string Lang
        {
            get { return m_Lang;}
            set 
            {
                // The undo record gets the old and new language as passed in, before
                // WhitespaceUtils.Preserve runs on the new value.
                UndoManagerAccess.UndoManager.OnChanged(this, "Lang", m_Lang, value);
                value = WhitespaceUtils.Preserve(value);
                m_Lang = value; 
				NotifyPropertyChanged("Lang");
            }
        }
        /// <summary>
        /// Marked as the element's primitive content rather than as an attribute, so this string is
        /// the text between the element's tags.
        /// </summary>
        [PrimitiveValueInfo(Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L)]
        public string PrimitiveValue
        {
            get { return _primitiveValue;}
            set 
            {
                // The undo record gets the value as passed in, before WhitespaceUtils.Preserve
                // runs.
                UndoManagerAccess.UndoManager.OnChanged(this, "PrimitiveValue", _primitiveValue, value);
                value = WhitespaceUtils.Preserve(value);
                _primitiveValue = value; 
				NotifyPropertyChanged("PrimitiveValue");
            }
        }
        #endregion

        #region Namespace
        public override string Namespace 
        { get { return "http://www.zalrevel.com/Scenario"; }
        }

        #endregion

        public override XmlObjectBase GetBase() { return this; }
    }

}
