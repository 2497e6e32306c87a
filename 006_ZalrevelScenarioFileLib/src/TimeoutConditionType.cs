/*
 * Holds one timeout condition of a scenario document as an object that the
 * LiquidTechnologies.Runtime XML layer reads and writes through the attribute metadata on the
 * class and its properties. Both constructors set the element name and then call Init, which gives
 * every field its default. Clone builds a fresh instance the same way, overwrites its fields, and
 * deep-copies the Description and Response children. Each property setter first reports the old
 * and new value to UndoManagerAccess.UndoManager, then stores the value and raises
 * NotifyPropertyChanged. Transition, NextExecutionElementStorageId, TimerId and TestOperator are
 * gated by m_IsValid flags that their getters check and their setters switch on.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, "TimeoutConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class TimeoutConditionType : Zalrevel.ScenarioFile.XmlCommonBase, IConditionType , XmlObjectInterface, ICloneable
    {
        /// <summary>
        /// Each flagged value is paired with an m_IsValid field, and that flag, not the stored
        /// value, decides whether the matching getter throws LtInvalidStateException.
        /// </summary>
        protected Enumerations.TransitionEnum m_Transition;
        protected bool m_IsValidTransition;
        protected bool m_IsValidNextExecutionElementStorageId;
        protected uint m_NextExecutionElementStorageId;
        protected TranslatableStringType m_Description;
        protected ResponseGroupType m_Response;
        /// <summary>
        /// TypeOfTimeout and Seconds have no validity flag, so they can always be read; Init starts
        /// them at NONE and 0.
        /// </summary>
        protected Enumerations.TimeoutEnum m_TypeOfTimeout;
        /// <summary>
        /// Starts false in Init, so reading TimerId on a fresh object throws until a value is
        /// assigned.
        /// </summary>
        protected bool m_IsValidTimerId;
        protected string m_TimerId;
        protected uint m_Seconds;
        protected Enumerations.TimeoutOperatorEnum m_TestOperator;
        protected bool m_IsValidTestOperator;
        #region Constructors

        public TimeoutConditionType ():base()
        {
            _elementName = "TimeoutConditionType";
            Init();
        }

        public TimeoutConditionType (string elementName):base()
        {
            _elementName = elementName;
            Init();
        }
        #endregion

        #region Clear/Clone/Init/TargetNamespace

        protected override void Init()
        {
            // Every construction, including the one inside Clone, writes 0 to this shared static
            // field, so creating an object changes state outside it.
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            m_Transition = Enumerations.TransitionEnum.NONE;
            m_IsValidTransition = true;
            // Parses the literal "0" so the field agrees with the "0" default declared in the
            // NextExecutionElementStorageId attribute metadata.
            m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidNextExecutionElementStorageId = true;
            m_Description = null;
            m_Response = null;
            m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
            m_TimerId = "";
            m_IsValidTimerId = false;
            m_Seconds = 0;
            // LESS_EQUAL is only a placeholder here: m_IsValidTestOperator is false, so the
            // TestOperator getter throws until the setter runs or IsValidTestOperator is set true.
            m_TestOperator = Enumerations.TimeoutOperatorEnum.LESS_EQUAL;
            m_IsValidTestOperator = false;
        }

        public override object Clone()
        {
            // Going through the element-name constructor runs Init first, so the assignments below
            // overwrite defaults and the copy keeps this object's element name.
            TimeoutConditionType t = new TimeoutConditionType(_elementName);
            t.m_Transition = m_Transition;
            t.m_IsValidTransition = m_IsValidTransition;
            t.m_NextExecutionElementStorageId = m_NextExecutionElementStorageId;
            t.m_IsValidNextExecutionElementStorageId = m_IsValidNextExecutionElementStorageId;
            t.m_Description = null;
            // The child is cloned rather than shared, so editing the copy's Description leaves
            // this object's untouched; a null child stays null.
            if (m_Description != null) t.m_Description = (TranslatableStringType) m_Description.Clone();
            t.m_Response = null;
            if (m_Response != null) t.m_Response = (ResponseGroupType) m_Response.Clone();
            t.m_TypeOfTimeout = m_TypeOfTimeout;
            t.m_TimerId = m_TimerId;
            t.m_IsValidTimerId = m_IsValidTimerId;
            t.m_Seconds = m_Seconds;
            t.m_TestOperator = m_TestOperator;
            t.m_IsValidTestOperator = m_IsValidTestOperator;
            return t;
        }

        protected override string TargetNamespace
        {
            get { return "http://www.zalrevel.com/Scenario";}
        }
        #endregion

        #region Properties
        [AttributeInfoEnum("Transition", "", "IsValidTransition", typeof (Zalrevel.ScenarioFileLib.Enumerations), "TransitionEnumFromString", "TransitionEnumToString", "NONE")]
        public Enumerations.TransitionEnum Transition
        {
            get 
            { 
                // An unset attribute is an error here rather than reading as NONE; check
                // IsValidTransition first when the attribute may be absent.
                if (!m_IsValidTransition) throw new LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
                return m_Transition;
            }
            set 
            {
                // Reported before the assignment so the undo record gets the previous value; the
                // flag is then forced on even if it was off.
                UndoManagerAccess.UndoManager.OnChanged(this, "Transition", m_Transition, value);
                m_Transition = value; 
                m_IsValidTransition = true;
				NotifyPropertyChanged("Transition");
            }
        }
        public bool IsValidTransition
        {
            get { return m_IsValidTransition; }
            // Any change of the flag resets the value to NONE, so switching it off and back on
            // does not restore the earlier transition. For example, after a Transition is set and
            // IsValidTransition goes false then true, the getter returns NONE. This path makes no
            // undo record and raises no NotifyPropertyChanged.
            set { if (value == m_IsValidTransition) return; m_Transition = Enumerations.TransitionEnum.NONE;
                  m_IsValidTransition = value;}
        }

        [AttributeInfoPrimitive("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId", Conversions.ConversionType.UInt4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "0")]
        public uint NextExecutionElementStorageId
        {
            get 
            { 
                if (!m_IsValidNextExecutionElementStorageId) throw new LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
                return m_NextExecutionElementStorageId;
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", m_NextExecutionElementStorageId, value);
                m_IsValidNextExecutionElementStorageId = true; 
                m_NextExecutionElementStorageId = value;
				NotifyPropertyChanged("NextExecutionElementStorageId");
            }
        }
        public bool IsValidNextExecutionElementStorageId
        {
            get { return m_IsValidNextExecutionElementStorageId; }
            // Uses the same reset rule as IsValidTransition: any change of the flag sets the id
            // back to 0, so clearing and re-enabling gives 0 rather than the old id.
            set { if (value == m_IsValidNextExecutionElementStorageId) return; m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
                  m_IsValidNextExecutionElementStorageId = value;}
        }

        [ElementInfoSeqClsOpt("Description", "", XmlObjectBase.XmlElementType.Class, typeof (Zalrevel.ScenarioFileLib.TranslatableStringType))]
        public TranslatableStringType Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);
				if (value == null) 
					m_Description = null; 
				else
				{
					// Renames the supplied object to the Description element before storing it.
					// The object is kept by reference, so later changes made through the caller's
					// reference show up here.
					SetElementName(value,"Description");
					m_Description = value;
				}

				NotifyPropertyChanged("Description");
            }
        }

        [ElementInfoSeqClsOpt("Response", "", XmlObjectBase.XmlElementType.Class, typeof (Zalrevel.ScenarioFileLib.ResponseGroupType))]
        public ResponseGroupType Response
        {
            get
            {
                return m_Response;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Response", m_Response, value);
				if (value == null) 
					m_Response = null; 
				else
				{
					// As with Description, the given object is renamed to Response and stored by
					// reference; assigning null removes the optional child.
					SetElementName(value,"Response");
					m_Response = value;
				}

				NotifyPropertyChanged("Response");
            }
        }

        [AttributeInfoEnum("TypeOfTimeout", "", typeof (Zalrevel.ScenarioFileLib.Enumerations), "TimeoutEnumFromString", "TimeoutEnumToString", null)]
        public Enumerations.TimeoutEnum TypeOfTimeout
        {
            get { return m_TypeOfTimeout;}
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "TypeOfTimeout", m_TypeOfTimeout, value);
                m_TypeOfTimeout = value; 
				NotifyPropertyChanged("TypeOfTimeout");
            }
        }

        [AttributeInfoPrimitive("TimerId", "", "IsValidTimerId", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
        public string TimerId
        {
            get 
            { 
                if (!m_IsValidTimerId) throw new LtInvalidStateException("The Property TimerId is not valid. Set TimerIdValid = true");
                return m_TimerId;
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "TimerId", m_TimerId, value);
                // The undo record above receives the value as passed in, before
                // WhitespaceUtils.Preserve is applied.
                value = WhitespaceUtils.Preserve(value);
                m_IsValidTimerId = true; 
                m_TimerId = value;
				NotifyPropertyChanged("TimerId");
            }
        }
        public bool IsValidTimerId
        {
            get { return m_IsValidTimerId; }
            // Toggling the flag empties the id, so setting IsValidTimerId = true without assigning
            // TimerId makes the getter return an empty string instead of throwing.
            set { if (value == m_IsValidTimerId) return; m_TimerId = "";
                  m_IsValidTimerId = value;}
        }
        [AttributeInfoPrimitive("Seconds", "", Conversions.ConversionType.UInt4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
        public uint Seconds
        {
            get { return m_Seconds;}
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Seconds", m_Seconds, value);
                m_Seconds = value; 
				NotifyPropertyChanged("Seconds");
            }
        }
        [AttributeInfoEnum("TestOperator", "", "IsValidTestOperator", typeof (Zalrevel.ScenarioFileLib.Enumerations), "TimeoutOperatorEnumFromString", "TimeoutOperatorEnumToString", null)]
        public Enumerations.TimeoutOperatorEnum TestOperator
        {
            get 
            { 
                // Throws on a fresh object, because Init leaves this flag false.
                if (!m_IsValidTestOperator) throw new LtInvalidStateException("The Property TestOperator is not valid. Set TestOperatorValid = true");
                return m_TestOperator;
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "TestOperator", m_TestOperator, value);
                m_TestOperator = value; 
                m_IsValidTestOperator = true;
				NotifyPropertyChanged("TestOperator");
            }
        }
        public bool IsValidTestOperator
        {
            get { return m_IsValidTestOperator; }
            // Toggling resets the operator to LESS_EQUAL. For example, IsValidTestOperator = true
            // on a fresh object makes TestOperator read LESS_EQUAL without any setter call.
            set { if (value == m_IsValidTestOperator) return; m_TestOperator = Enumerations.TimeoutOperatorEnum.LESS_EQUAL;
                  m_IsValidTestOperator = value;}
        }


        #endregion

        #region Namespace
        /// <summary>
        /// Returns the same namespace as TargetNamespace, so serialisation and namespace lookups
        /// agree.
        /// </summary>
        public override string Namespace 
        { get { return "http://www.zalrevel.com/Scenario"; }
        }

        #endregion

        /// <summary>
        /// There is no wrapper: the object serves as its own XmlObjectBase.
        /// </summary>
        public override XmlObjectBase GetBase() { return this; }
    }

}
