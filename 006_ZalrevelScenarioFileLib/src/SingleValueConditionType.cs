/*
 * Holds the same condition data as SimpleConditionType plus a string value and a test operator, as
 * an XML-bound object. It derives from XmlCommonBase directly and implements the same interfaces,
 * so each shared member is declared again here rather than inherited, and a change to one class is
 * not picked up by the other. Setters hand old and new values to the shared undo manager before
 * storing them and then raise a named change notification. Optional attributes keep a validity
 * flag that getters check and that resets the value when switched. Init supplies defaults, and
 * Clone builds on a freshly initialized instance.
 */
namespace Zalrevel.ScenarioFileLib
{
    /// <summary>
    /// Binds this type to the element name SingleValueConditionType in the scenario namespace.
    /// </summary>
    [global::LiquidTechnologies.Runtime.XmlObjectInfo(global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.Implicit, global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, "SingleValueConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class SingleValueConditionType : Zalrevel.ScenarioFile.XmlCommonBase, global::Zalrevel.ScenarioFileLib.ISimpleConditionType, global::LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable, global::Zalrevel.ScenarioFileLib.IConditionType
    {
        /// <summary>
        /// Uses the type name as the element name, then applies the defaults from Init.
        /// </summary>
        public SingleValueConditionType()
        {
            _elementName = "SingleValueConditionType";
            Init();
        }

        /// <summary>
        /// Lets the caller choose the element name; Clone passes the source's name here so the copy
        /// keeps it.
        /// </summary>
        public SingleValueConditionType(System.String elementName)
        {
            _elementName = elementName;
            Init();
        }

        /// <summary>
        /// Uses the same defaults as the simple condition plus an empty StringValue and the EQUAL
        /// operator. Neither added attribute has a validity flag, so both are readable at once;
        /// TimerId again starts switched off.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            m_Transition = Enumerations.TransitionEnum.NONE;
            m_IsValidTransition = true;
            // Parsing "0" with the collapse rule yields unsigned zero, the shared default for the
            // id and both second counts.
            m_NextExecutionElementStorageId = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
            m_IsValidNextExecutionElementStorageId = true;
            m_Description = null;
            m_Response = null;
            m_IdToTest = "";
            m_TrueWhen = Enumerations.TrueWhenEnum.WHEN_TRUE;
            m_MustBeTrueFor_Seconds = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
            m_IsValidMustBeTrueFor_Seconds = true;
            m_Timeout_Seconds = global::LiquidTechnologies.Runtime.Conversions.ui4FromString("0", (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse));
            m_IsValidTimeout_Seconds = true;
            m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
            m_IsValidTypeOfTimeout = true;
            m_TimerId = "";
            m_IsValidTimerId = false;
            m_StringValue = "";
            m_TestOperator = Enumerations.ConditionOperatorEnum.EQUAL;
        }

        /// <summary>
        /// Starts from a constructor-initialized instance and copies every value and flag over it.
        /// The last two copies carry StringValue and TestOperator; without them the copy would keep
        /// "" and EQUAL from Init.
        /// </summary>
        public override System.Object Clone()
        {
            global::Zalrevel.ScenarioFileLib.SingleValueConditionType newInstance = new global::Zalrevel.ScenarioFileLib.SingleValueConditionType(_elementName);
            newInstance.m_Transition = m_Transition;
            newInstance.m_IsValidTransition = m_IsValidTransition;
            newInstance.m_NextExecutionElementStorageId = m_NextExecutionElementStorageId;
            newInstance.m_IsValidNextExecutionElementStorageId = m_IsValidNextExecutionElementStorageId;
            // A present Description is cloned through XmlObjectBase.Clone and cast back, so the
            // copy gets its own clone rather than the source's child; an absent one stays null.
            newInstance.m_Description = null;
            if (m_Description != null)
            {
                newInstance.m_Description = (global::Zalrevel.ScenarioFileLib.TranslatableStringType)((global::LiquidTechnologies.Runtime.XmlObjectBase)m_Description).Clone();
            }

            // Response uses the same null check and clone.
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
            newInstance.m_StringValue = m_StringValue;
            newInstance.m_TestOperator = m_TestOperator;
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
            // Reading while the flag is off throws instead of exposing the NONE placeholder.
            get
            {
                if (!m_IsValidTransition)
                    throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
                return m_Transition;
            }

            // The undo call comes before the assignment so it still sees the previous value; the
            // flag is set alongside the value.
            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "Transition", m_Transition, value);
                m_Transition = value;
                m_IsValidTransition = true;
                base.NotifyPropertyChanged("Transition");
            }
        }

        /// <summary>
        /// Only a real change of the flag has an effect, and it resets the stored value to NONE
        /// first. Example: Transition set, flag cleared, flag set again gives NONE. Switching the
        /// flag makes no undo-manager call and raises no notification.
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
        /// The metadata ties this unsignedInt attribute to its IsValid flag and a default text of
        /// "0".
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

            // Example: with the id at 7, clearing the flag stores 0 and makes the getter throw;
            // setting it again reads 0. Setting the flag to the value it already has leaves the id
            // unchanged.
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
        /// Optional child element; null means absent, and no flag guards it.
        /// </summary>
        [global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("Description", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, typeof(global::Zalrevel.ScenarioFileLib.TranslatableStringType))]
        public global::Zalrevel.ScenarioFileLib.TranslatableStringType Description
        {
            get
            {
                return m_Description;
            }

            // Null clears the slot; any other child is given the element name Description before
            // it is stored, after the undo manager has seen the old and new objects.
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
        /// Optional Response child, stored under the element name Response like Description.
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
        /// No validity flag, so this attribute is always present and always readable.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("IdToTest", "", (global::LiquidTechnologies.Runtime.Conversions.ConversionType.xsd_string), null, (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve), "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public System.String IdToTest
        {
            get
            {
                return m_IdToTest;
            }

            // Whitespace handling runs after the undo record, so the undo manager holds the value
            // as passed in while the field holds the processed one.
            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "IdToTest", m_IdToTest, value);
                value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                m_IdToTest = value;
                base.NotifyPropertyChanged("IdToTest");
            }
        }

        /// <summary>
        /// Enum attribute with no flag; WHEN_TRUE comes from Init, since the metadata gives no
        /// default text.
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
        /// Optional count with default 0, guarded by IsValidMustBeTrueFor_Seconds.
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

            // A switch in either direction zeroes the count before storing the flag.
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
        /// Optional count with its own flag; assigning any value, 0 included, makes it readable
        /// again.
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

            // Clearing and then setting this flag again leaves 0 rather than the earlier timeout.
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
        /// Has its own flag, separate from the one for Timeout_Seconds; the metadata gives NONE as
        /// the default text.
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
                    m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
                    m_IsValidTypeOfTimeout = value;
                }
            }
        }

        /// <summary>
        /// Its flag starts false, so this getter throws on a fresh instance until a string is
        /// assigned.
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

            // A switch stores an empty string, matching Init.
            set
            {
                if (value != m_IsValidTimerId)
                {
                    m_TimerId = "";
                    m_IsValidTimerId = value;
                }
            }
        }

        /// <summary>
        /// Always-present string attribute with no flag; like IdToTest, the undo manager sees the
        /// raw value and the field stores the value returned by WhitespaceUtils.Preserve.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("StringValue", "", (global::LiquidTechnologies.Runtime.Conversions.ConversionType.xsd_string), null, (global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve), "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public System.String StringValue
        {
            get
            {
                return m_StringValue;
            }

            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "StringValue", m_StringValue, value);
                value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                m_StringValue = value;
                base.NotifyPropertyChanged("StringValue");
            }
        }

        /// <summary>
        /// Enum attribute with no flag; its metadata names ConditionOperatorEnumFromString and
        /// ConditionOperatorEnumToString as its text converters, and Init sets EQUAL.
        /// </summary>
        [global::LiquidTechnologies.Runtime.AttributeInfoEnum("TestOperator", "", typeof(global::Zalrevel.ScenarioFileLib.Enumerations), "ConditionOperatorEnumFromString", "ConditionOperatorEnumToString", null)]
        public global::Zalrevel.ScenarioFileLib.Enumerations.ConditionOperatorEnum TestOperator
        {
            get
            {
                return m_TestOperator;
            }

            set
            {
                UndoManagerAccess.UndoManager.OnChanged((this), "TestOperator", m_TestOperator, value);
                m_TestOperator = value;
                base.NotifyPropertyChanged("TestOperator");
            }
        }

        /// <summary>
        /// Returns the same namespace string as TargetNamespace.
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
        /// Init and Clone assign these protected fields directly, so those writes skip the undo
        /// manager and notifications.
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
        /// <summary>
        /// The two fields added over the simple condition; both need handling in Init and Clone.
        /// </summary>
        protected System.String m_StringValue;
        protected Enumerations.ConditionOperatorEnum m_TestOperator;
    }
}
