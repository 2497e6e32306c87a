/*
 * Describes one event response: a Delay_Seconds attribute with a validity flag, a mandatory
 * EventId element and a list of EventValue strings, all mapped to XML by the runtime. Init gives
 * each instance a valid delay of 0, an empty id and an empty value list. Setters report old values
 * to the undo manager before storing and notify after. Clone copies the fields directly and adds
 * the value strings one by one to the copy's fresh list.
 */
namespace Zalrevel.ScenarioFileLib
{
    using LiquidTechnologies.Runtime;
    using System;
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.Normal, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal, "EventResponseType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class EventResponseType : Zalrevel.ScenarioFile.XmlCommonBase, Zalrevel.ScenarioFileLib.IResponseType
    {
        #region Fields
        
        /// <summary>
        /// Starts true in Init, so a new response reads a delay of 0 rather than throwing.
        /// </summary>
        protected bool m_IsValidDelay_Seconds;
        
        protected uint m_Delay_Seconds;
        
        /// <summary>
        /// EventId carries no validity flag and always reads back, as an empty string until set.
        /// </summary>
        protected string m_EventId;
        
        protected Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string> m_EventValue;
        #endregion
        #region Constructors
        
        public EventResponseType() : 
                base()
        {
            this._elementName = "EventResponseType";
            this.Init();
        }
        
        public EventResponseType(string elementName) : 
                base()
        {
            this._elementName = elementName;
            this.Init();
        }
        #endregion
        #region Properties
        
        protected override void Init()
        {
            // Restriction object handed to the EventValue collection. All its constraint arguments
            // are empty strings or -1.
            LiquidTechnologies.Runtime.PrimitiveRestrictions local;
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // Default delay parsed from "0" with the collapse rule, giving 0u.
            this.m_Delay_Seconds = LiquidTechnologies.Runtime.Conversions.ui4FromString("0", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidDelay_Seconds = true;
            this.m_EventId = "";
            local = new LiquidTechnologies.Runtime.PrimitiveRestrictions("", -1, -1, "", "", "", "", -1, -1, -1);
            // String list under the element name EventValue, with the Preserve whitespace rule for
            // its items. It is created fresh for each instance.
            m_EventValue = new Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string>("EventValue", "", LiquidTechnologies.Runtime.Conversions.ConversionType.String, 0, -1, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, local);
        }
        
        /// <summary>
        /// Copies the delay and its flag without going through the property, so an invalid delay
        /// copies without throwing, and no undo entry or notification occurs. Strings are added to
        /// the list that Init created for the copy, so the two lists are separate even though they
        /// hold the same string instances.
        /// </summary>
        public override object Clone()
        {
            Zalrevel.ScenarioFileLib.EventResponseType local = new Zalrevel.ScenarioFileLib.EventResponseType(this._elementName);
            local.m_Delay_Seconds = this.m_Delay_Seconds;
            local.m_IsValidDelay_Seconds = this.m_IsValidDelay_Seconds;
            local.m_EventId = this.m_EventId;
            foreach (string item0 in this.m_EventValue)
            {
                local.m_EventValue.Add(item0);
            }
            return local;
        }
        
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Delay_Seconds
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidDelay_Seconds
        ///    ConversionType = ConversionType.UnsignedInt
        ///    Default = 0
        ///    XmlWhiteSpaceRule = Collapse
        ///    XmlType = http://www.w3.org/2001/XMLSchema:unsignedInt
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Delay_Seconds", "", "IsValidDelay_Seconds", LiquidTechnologies.Runtime.Conversions.ConversionType.UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint Delay_Seconds
        {
            get
            {
                // Throws once IsValidDelay_Seconds has been cleared. A fresh object does not reach
                // this because the flag starts true.
                if ((this.m_IsValidDelay_Seconds == false))
                {
                    throw new LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
                }
                return this.m_Delay_Seconds;
            }
            set
            {
                // Records old and new delay before the field changes. On a fresh object, assigning
                // 30 records 0 to 30.
                UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", this.m_Delay_Seconds, value);
                this.m_IsValidDelay_Seconds = true;
                this.m_Delay_Seconds = value;
                base.NotifyPropertyChanged("Delay_Seconds");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidDelay_Seconds
        {
            get
            {
                return this.m_IsValidDelay_Seconds;
            }
            set
            {
                // Any change of the flag resets the delay to 0. After Delay_Seconds = 30, setting
                // IsValidDelay_Seconds = false and then true reads 0. Assigning the current flag
                // value leaves 30 in place.
                if ((value != this.m_IsValidDelay_Seconds))
                {
                    this.m_Delay_Seconds = LiquidTechnologies.Runtime.Conversions.ui4FromString("0", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidDelay_Seconds = value;
                }
            }
        }
        
        /// <summary>
        /// XML Element Info:
        ///   XMLName = EventId
        ///   XMLNamespace = 
        ///   CSName = EventId
        ///   CSType = System.String
        ///   XMLWhiteSpaceRule = Preserve
        ///   XMLType = http://www.w3.org/2001/XMLSchema:string
        ///   MinOccurs = 1
        ///   IsSequenceElement = True
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqPrimMndAttribute("EventId", "", null, LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string EventId
        {
            get
            {
                return this.m_EventId;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "EventId", this.m_EventId, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                // No flag is involved, and the stored value is the Preserve result rather than the
                // raw string given to the undo entry.
                this.m_EventId = value;
                base.NotifyPropertyChanged("EventId");
            }
        }
        
        /// <summary>
        /// XML Element Info:
        ///   XMLName = EventValue
        ///   XMLNamespace = 
        ///   CSName = EventValue
        ///   CSType = Zalrevel.ScenarioFile.XmlSimpleTypeCollection
        ///   CSItemType = System.String
        ///   XMLWhiteSpaceRule = Preserve
        ///   XMLType = http://www.w3.org/2001/XMLSchema:string
        ///   MinOccurs = 0
        ///   MaxOccurs = unbounded
        ///   IsSequenceElement = True
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqPrimColAttribute("EventValue", "")]
        public Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string> EventValue
        {
            get
            {
                // Live list with no setter, so callers add or remove values on this instance.
                return this.m_EventValue;
            }
        }
        #endregion
        #region IRoot Implementation
        
        public override string Namespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// Get the base instance for this object
        /// </summary>
        /// <returns>The base instance for this object</returns>
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
        {
            // Hands back the object itself.
            return this;
        }
        #endregion
    }
}
