/*
 * Holds the data of one simple scenario condition as an XML-bound object. Its attribute values and
 * two optional child elements live in protected fields and are exposed through properties whose
 * attributes tell the LiquidTechnologies runtime how to map each one. Every property setter first
 * passes the old and new value to the shared undo manager, then stores the value and raises a
 * change notification by name. Optional attributes pair a value field with an IsValid flag:
 * getters throw while the flag is false, setters turn it on, and switching the flag resets the
 * value to its default. Init supplies every default; each constructor runs it, and so does Clone
 * through the constructor.
 */
namespace Zalrevel.ScenarioFileLib
{
    /// <summary>
    /// Binds this type to the element name SimpleConditionType in the scenario namespace; the
    /// per-property attributes below describe its content.
    /// </summary>
    [global::LiquidTechnologies.Runtime.XmlObjectInfo(global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.Implicit, global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, "SimpleConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class SimpleConditionType : Zalrevel.ScenarioFile.XmlCommonBase, global::Zalrevel.ScenarioFileLib.ISimpleConditionType, global::LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable, global::Zalrevel.ScenarioFileLib.IConditionType
    {
        /// <summary>
        /// Uses the type name as the element name before running Init.
        /// </summary>
        public SimpleConditionType()
        {
            _elementName = "SimpleConditionType";
            Init();
        }

        /// <summary>
        /// Takes a caller-chosen element name instead of the type name; Clone uses this so the copy
        /// keeps the source's element name.
        /// </summary>
        public SimpleConditionType(System.String elementName)
        {
            _elementName = elementName;
            Init();
        }

        /// <summary>
        /// Puts every field into its default state: enums to NONE or WHEN_TRUE, second counts to
        /// zero, strings empty and both child elements absent. Every optional attribute starts
        /// valid except TimerId, so reading TimerId on a fresh instance throws until a value is
        /// assigned.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            m_Transition = Enumerations.TransitionEnum.NONE;
            m_IsValidTransition = true;
            // ui4FromString parses the text "0" under the collapse whitespace rule, giving an
            // unsigned zero; the same call seeds both second counts below and is reused whenever a
            // validity flag is switched.
            m_NextExecutionElementStorageId = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
            m_IsValidNextExecutionElementStorageId = true;
            m_Description = null;
            m_Response = null;
            // IdToTest starts as an empty string rather than null and has no validity flag, so it
            // is always readable.
            m_IdToTest = "";
            m_TrueWhen = Enumerations.TrueWhenEnum.WHEN_TRUE;
            m_MustBeTrueFor_Seconds = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
            m_IsValidMustBeTrueFor_Seconds = true;
            m_Timeout_Seconds = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
            m_IsValidTimeout_Seconds = true;
            m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
            m_IsValidTypeOfTimeout = true;
            m_TimerId = "";
            // TimerId is the only optional attribute that starts switched off.
            m_IsValidTimerId = false;
        }

        /// <summary>
        /// Builds the copy with the element-name constructor, which runs Init, then overwrites each
        /// field with the source's value, validity flags included, so an attribute switched off in
        /// the source is also off in the copy. Enum, number and string values are assigned
        /// directly; the two child elements are handled below. A field added to this class has to
        /// be copied here too, or the copy keeps its Init default.
        /// </summary>
        public override System.Object Clone()
        {
            global::Zalrevel.ScenarioFileLib.SimpleConditionType newInstance = new global::Zalrevel.ScenarioFileLib.SimpleConditionType(_elementName);
            newInstance.m_Transition = m_Transition;
            newInstance.m_IsValidTransition = m_IsValidTransition;
            newInstance.m_NextExecutionElementStorageId = m_NextExecutionElementStorageId;
            newInstance.m_IsValidNextExecutionElementStorageId = m_IsValidNextExecutionElementStorageId;
            // Description stays null in the copy unless the source has one; in that case the
            // child's own Clone is called through XmlObjectBase and its result is cast back, so
            // the copy is not handed the source's child reference.
            newInstance.m_Description = null;
            if (m_Description != null)
            {
                newInstance.m_Description = (global::Zalrevel.ScenarioFileLib.TranslatableStringType)((global::LiquidTechnologies.Runtime.XmlObjectBase)m_Description).Clone();
            }

            // Response follows the same null check and clone as Description.
            newInstance.m_Response = null;
            if (m_Response != null)
            {
                newInstance.m_Response = (global::Zalrevel.ScenarioFileLib.ResponseGroupType)((global::LiquidTechnologies.Runtime.XmlObjectBase)m_Response).Clone();
            }

            newInstance.m_IdToTest = m_IdToTest;
            newInstance.m_TrueWhen = m_TrueWhen;
            newInstance.m_MustBeTrueFor_Seconds = m_MustBeTrueFor_Seconds;
            newInstance.m_IsValidMustBeTrueFor_Seconds = m_IsValidMustBeTrueFor_Seconds;
            newInstance.m_Timeout_Seconds = m_Timeout_Seconds;
            newInstance.m_IsValidTimeout_Seconds = m_IsValidTimeout_Seconds;
            newInstance.m_TypeOfTimeout = m_TypeOfTimeout;
            newInstance.m_IsValidTypeOfTimeout = m_IsValidTypeOfTimeout;
            newInstance.m_TimerId = m_TimerId;
            newInstance.m_IsValidTimerId = m_IsValidTimerId;
            return newInstance;
        }

        /*
         * This is the definition of the fixed namespace for this class.
         */
        protected override System.String TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

        [global::LiquidTechnologies.Runtime.AttributeInfoEnum("Transition", "", "IsValidTransition", typeof(global::Zalrevel.ScenarioFileLib.Enumerations), "TransitionEnumFromString", "TransitionEnumToString", "NONE")]
        public global::Zalrevel.ScenarioFileLib.Enumerations.TransitionEnum Transition
        {
            // Throws LtInvalidStateException while IsValidTransition is false, instead of
            // returning the stored NONE placeholder.
            get
            {
                if (!m_IsValidTransition)
                    throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
                return m_Transition;
            }

            // OnChanged runs first because it needs the old value before the assignment overwrites
            // it; assigning any value, NONE included, also marks the attribute valid.
            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "Transition", m_Transition, value);
                m_Transition = value;
                m_IsValidTransition = true;
                base.NotifyPropertyChanged("Transition");
            }
        }

        /// <summary>
        /// Only a real change of the flag does anything: the value is reset to NONE and then the
        /// flag is stored. So after setting Transition, clearing the flag and setting it again,
        /// Transition reads NONE, not the earlier value. This path makes no undo-manager call and
        /// raises no notification.
        /// </summary>
        public bool IsValidTransition
        {
            get
            {
                return m_IsValidTransition;
            }

            set
            {
                if (value != m_IsValidTransition)
                {
                    m_Transition = Enumerations.TransitionEnum.NONE;
                    m_IsValidTransition = value;
                }
            }
        }

        /// <summary>
        /// The metadata maps this attribute to an xsd unsignedInt with collapsed whitespace, names
        /// IsValidNextExecutionElementStorageId as its validity flag and gives "0" as its default
        /// text.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId", (global::LiquidTechnologies.Runtime.Conversions.ConversionType.xsd_unsignedInt), null, (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse), "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint NextExecutionElementStorageId
        {
            get
            {
                if (!m_IsValidNextExecutionElementStorageId)
                    throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
                return m_NextExecutionElementStorageId;
            }

            // The flag and the value are both set before the notification, so a listener that
            // reads the property gets the new value, not an exception.
            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "NextExecutionElementStorageId", m_NextExecutionElementStorageId, value);
                m_IsValidNextExecutionElementStorageId = true;
                m_NextExecutionElementStorageId = value;
                base.NotifyPropertyChanged("NextExecutionElementStorageId");
            }
        }

        public bool IsValidNextExecutionElementStorageId
        {
            get
            {
                return m_IsValidNextExecutionElementStorageId;
            }

            // Worked case: with the id set to 12, setting this flag to false stores 0 and switches
            // the attribute off, and the getter then throws. Switching it back on reads 0, not 12.
            // Setting the flag to its current value leaves the id untouched.
            set
            {
                if (value != m_IsValidNextExecutionElementStorageId)
                {
                    m_NextExecutionElementStorageId = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
                    m_IsValidNextExecutionElementStorageId = value;
                }
            }
        }

        /// <summary>
        /// Optional child element with no validity flag; the getter returns null when it is absent.
        /// </summary>
        [global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("Description", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, typeof(global::Zalrevel.ScenarioFileLib.TranslatableStringType))]
        public global::Zalrevel.ScenarioFileLib.TranslatableStringType Description
        {
            get
            {
                return m_Description;
            }

            // Assigning null removes the child. Any other object is first given the element name
            // Description through SetElementName and then stored, so its element name is reset for
            // this slot whatever it was before.
            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "Description", m_Description, value);
                if (value == null)
                {
                    m_Description = null;
                }
                else
                {
                    SetElementName(value, "Description");
                    m_Description = value;
                }

                base.NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Optional Response child; it works like Description but uses the element name Response.
        /// </summary>
        [global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("Response", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, typeof(global::Zalrevel.ScenarioFileLib.ResponseGroupType))]
        public global::Zalrevel.ScenarioFileLib.ResponseGroupType Response
        {
            get
            {
                return m_Response;
            }

            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "Response", m_Response, value);
                if (value == null)
                {
                    m_Response = null;
                }
                else
                {
                    SetElementName(value, "Response");
                    m_Response = value;
                }

                base.NotifyPropertyChanged("Response");
            }
        }

        /// <summary>
        /// The metadata names no validity flag here, so the attribute is always present and always
        /// readable; text uses the preserve whitespace rule.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("IdToTest", "", (global::LiquidTechnologies.Runtime.Conversions.ConversionType.xsd_string), null, (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve), "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public System.String IdToTest
        {
            get
            {
                return m_IdToTest;
            }

            // The undo manager receives the incoming value before WhitespaceUtils.Preserve
            // processes it; only the processed string is stored and announced.
            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "IdToTest", m_IdToTest, value);
                value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                m_IdToTest = value;
                base.NotifyPropertyChanged("IdToTest");
            }
        }

        /// <summary>
        /// Enum attribute with no flag and no default text in its metadata; Init gives it
        /// WHEN_TRUE, and the setter only records, stores and notifies.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoEnum("TrueWhen", "", typeof(global::Zalrevel.ScenarioFileLib.Enumerations), "TrueWhenEnumFromString", "TrueWhenEnumToString", null)]
        public global::Zalrevel.ScenarioFileLib.Enumerations.TrueWhenEnum TrueWhen
        {
            get
            {
                return m_TrueWhen;
            }

            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "TrueWhen", m_TrueWhen, value);
                m_TrueWhen = value;
                base.NotifyPropertyChanged("TrueWhen");
            }
        }

        /// <summary>
        /// Optional unsigned count with default 0. A read throws only after
        /// IsValidMustBeTrueFor_Seconds has been switched off and no value has been assigned since.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("MustBeTrueFor_Seconds", "", "IsValidMustBeTrueFor_Seconds", (global::LiquidTechnologies.Runtime.Conversions.ConversionType.xsd_unsignedInt), null, (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse), "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint MustBeTrueFor_Seconds
        {
            get
            {
                if (!m_IsValidMustBeTrueFor_Seconds)
                    throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property MustBeTrueFor_Seconds is not valid. Set MustBeTrueFor_SecondsValid = true");
                return m_MustBeTrueFor_Seconds;
            }

            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "MustBeTrueFor_Seconds", m_MustBeTrueFor_Seconds, value);
                m_IsValidMustBeTrueFor_Seconds = true;
                m_MustBeTrueFor_Seconds = value;
                base.NotifyPropertyChanged("MustBeTrueFor_Seconds");
            }
        }

        public bool IsValidMustBeTrueFor_Seconds
        {
            get
            {
                return m_IsValidMustBeTrueFor_Seconds;
            }

            // Either direction of a switch resets the count to 0, so toggling the flag cannot
            // restore an earlier count.
            set
            {
                if (value != m_IsValidMustBeTrueFor_Seconds)
                {
                    m_MustBeTrueFor_Seconds = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
                    m_IsValidMustBeTrueFor_Seconds = value;
                }
            }
        }

        /// <summary>
        /// Same flag pattern: after setting 30, switching IsValidTimeout_Seconds off stores 0 and
        /// makes this getter throw.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("Timeout_Seconds", "", "IsValidTimeout_Seconds", (global::LiquidTechnologies.Runtime.Conversions.ConversionType.xsd_unsignedInt), null, (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse), "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint Timeout_Seconds
        {
            get
            {
                if (!m_IsValidTimeout_Seconds)
                    throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property Timeout_Seconds is not valid. Set Timeout_SecondsValid = true");
                return m_Timeout_Seconds;
            }

            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "Timeout_Seconds", m_Timeout_Seconds, value);
                m_IsValidTimeout_Seconds = true;
                m_Timeout_Seconds = value;
                base.NotifyPropertyChanged("Timeout_Seconds");
            }
        }

        public bool IsValidTimeout_Seconds
        {
            get
            {
                return m_IsValidTimeout_Seconds;
            }

            set
            {
                if (value != m_IsValidTimeout_Seconds)
                {
                    m_Timeout_Seconds = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
                    m_IsValidTimeout_Seconds = value;
                }
            }
        }

        /// <summary>
        /// Stored with its own flag, independently of Timeout_Seconds; the two flags can differ.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoEnum("TypeOfTimeout", "", "IsValidTypeOfTimeout", typeof(global::Zalrevel.ScenarioFileLib.Enumerations), "TimeoutEnumFromString", "TimeoutEnumToString", "NONE")]
        public global::Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum TypeOfTimeout
        {
            get
            {
                if (!m_IsValidTypeOfTimeout)
                    throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property TypeOfTimeout is not valid. Set TypeOfTimeoutValid = true");
                return m_TypeOfTimeout;
            }

            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "TypeOfTimeout", m_TypeOfTimeout, value);
                m_TypeOfTimeout = value;
                m_IsValidTypeOfTimeout = true;
                base.NotifyPropertyChanged("TypeOfTimeout");
            }
        }

        public bool IsValidTypeOfTimeout
        {
            get
            {
                return m_IsValidTypeOfTimeout;
            }

            set
            {
                if (value != m_IsValidTypeOfTimeout)
                {
                    // NONE is the value that both Init and a flag switch leave behind.
                    m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
                    m_IsValidTypeOfTimeout = value;
                }
            }
        }

        /// <summary>
        /// Unlike the other optional attributes, this one starts with its flag off, so a fresh or
        /// cleared instance throws on read; assigning any string, even an empty one, makes it
        /// valid.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("TimerId", "", "IsValidTimerId", (global::LiquidTechnologies.Runtime.Conversions.ConversionType.xsd_string), null, (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve), "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public System.String TimerId
        {
            get
            {
                if (!m_IsValidTimerId)
                    throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property TimerId is not valid. Set TimerIdValid = true");
                return m_TimerId;
            }

            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "TimerId", m_TimerId, value);
                value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                m_IsValidTimerId = true;
                m_TimerId = value;
                base.NotifyPropertyChanged("TimerId");
            }
        }

        public bool IsValidTimerId
        {
            get
            {
                return m_IsValidTimerId;
            }

            set
            {
                if (value != m_IsValidTimerId)
                {
                    // The empty string stored on a switch is the same state Init leaves.
                    m_TimerId = "";
                    m_IsValidTimerId = value;
                }
            }
        }

        /// <summary>
        /// Public counterpart of TargetNamespace, returning the same namespace string.
        /// </summary>
        public override System.String Namespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

        /// <summary>
        /// Returns this instance itself as its XmlObjectBase.
        /// </summary>
        public override global::LiquidTechnologies.Runtime.XmlObjectBase GetBase()
        {
            return this;
        }

        /// <summary>
        /// Init and Clone write these fields directly, so those writes skip the undo manager and
        /// change notifications; each optional attribute has a value field and a bool validity
        /// field.
        /// </summary>
        protected Enumerations.TransitionEnum m_Transition;
        protected bool m_IsValidTransition;
        protected bool m_IsValidNextExecutionElementStorageId;
        protected uint m_NextExecutionElementStorageId;
        protected TranslatableStringType m_Description;
        protected ResponseGroupType m_Response;
        protected System.String m_IdToTest;
        protected Enumerations.TrueWhenEnum m_TrueWhen;
        protected bool m_IsValidMustBeTrueFor_Seconds;
        protected uint m_MustBeTrueFor_Seconds;
        protected bool m_IsValidTimeout_Seconds;
        protected uint m_Timeout_Seconds;
        protected Enumerations.TimeoutEnum m_TypeOfTimeout;
        protected bool m_IsValidTypeOfTimeout;
        protected bool m_IsValidTimerId;
        protected System.String m_TimerId;
    }
}
