/*
 * Holds one timer-variable response of a scenario document, read and written through the
 * LiquidTechnologies.Runtime attribute metadata on its properties. The constructors set the
 * element name and call Init for defaults, and Clone copies every field into a new instance. Each
 * property setter reports the change to the undo manager before storing it and raising
 * NotifyPropertyChanged. Delay_Seconds, NewSecondsValue and SetType carry validity flags, and
 * their getters throw LtInvalidStateException when the flag is off; Id and RunningStatus have no
 * flag and always read back.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, "TimerVariableResponseType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class TimerVariableResponseType : Zalrevel.ScenarioFile.XmlCommonBase, IResponseType , XmlObjectInterface, ICloneable
    {
        protected bool m_IsValidDelay_Seconds;
        protected uint m_Delay_Seconds;
        protected string m_Id;
        protected bool m_IsValidNewSecondsValue;
        /// <summary>
        /// Init starts this flag false, so NewSecondsValue must be assigned before it can be read,
        /// while the other flagged fields start valid.
        /// </summary>
        protected double m_NewSecondsValue;
        protected Enumerations.SetTypeEnum m_SetType;
        protected bool m_IsValidSetType;
        protected Enumerations.TimerStatusEnum m_RunningStatus;
        #region Constructors

        public TimerVariableResponseType ():base()
        {
            _elementName = "TimerVariableResponseType";
            Init();
        }

        public TimerVariableResponseType (string elementName):base()
        {
            _elementName = elementName;
            Init();
        }
        #endregion

        #region Clear/Clone/Init/TargetNamespace

        protected override void Init()
        {
            // Every construction, Clone included, writes 0 to this shared static indicator.
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // Parsed from "0" to agree with the "0" default in the Delay_Seconds attribute
            // metadata.
            m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidDelay_Seconds = true;
            m_Id = "";
            m_NewSecondsValue = 0;
            m_IsValidNewSecondsValue = false;
            m_SetType = Enumerations.SetTypeEnum.SET_ABSOLUTE;
            m_IsValidSetType = true;
            m_RunningStatus = Enumerations.TimerStatusEnum.START;
        }

        public override object Clone()
        {
            // Every field is a value type or a string, so copying the fields gives a copy that
            // shares nothing mutable with this one.
            TimerVariableResponseType t = new TimerVariableResponseType(_elementName);
            t.m_Delay_Seconds = m_Delay_Seconds;
            t.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
            t.m_Id = m_Id;
            t.m_NewSecondsValue = m_NewSecondsValue;
            t.m_IsValidNewSecondsValue = m_IsValidNewSecondsValue;
            t.m_SetType = m_SetType;
            t.m_IsValidSetType = m_IsValidSetType;
            t.m_RunningStatus = m_RunningStatus;
            return t;
        }

        protected override string TargetNamespace
        {
            get { return "http://www.zalrevel.com/Scenario";}
        }
        #endregion

        #region Properties
        [AttributeInfoPrimitive("Delay_Seconds", "", "IsValidDelay_Seconds", Conversions.ConversionType.UInt4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "0")]
        public uint Delay_Seconds
        {
            get 
            { 
                if (!m_IsValidDelay_Seconds) throw new LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
                return m_Delay_Seconds;
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", m_Delay_Seconds, value);
                m_IsValidDelay_Seconds = true; 
                m_Delay_Seconds = value;
				NotifyPropertyChanged("Delay_Seconds");
            }
        }
        public bool IsValidDelay_Seconds
        {
            get { return m_IsValidDelay_Seconds; }
            // Any change of the flag resets the delay to 0. For example, Delay_Seconds = 5
            // followed by IsValidDelay_Seconds = false and then true reads 0. No undo record or
            // change notification is raised here.
            set { if (value == m_IsValidDelay_Seconds) return; m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
                  m_IsValidDelay_Seconds = value;}
        }

        /// <summary>
        /// Unlike the other attributes in these files, Id is declared with the schema namespace
        /// instead of an empty one. It has no validity flag, so an unset Id reads as the empty
        /// string that Init stores.
        /// </summary>
        [AttributeInfoPrimitive("Id", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
        public string Id
        {
            get { return m_Id;}
            set 
            {        
                UndoManagerAccess.UndoManager.OnChanged(this, "Id", m_Id, value);
                value = WhitespaceUtils.Preserve(value);
                m_Id = value; 
				NotifyPropertyChanged("Id");
            }
        }
        [AttributeInfoPrimitive("NewSecondsValue", "", "IsValidNewSecondsValue", Conversions.ConversionType.Double, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
        public double NewSecondsValue
        {
            get 
            { 
                // Throws on a fresh object until a value is assigned or IsValidNewSecondsValue is
                // set true.
                if (!m_IsValidNewSecondsValue) throw new LtInvalidStateException("The Property NewSecondsValue is not valid. Set NewSecondsValueValid = true");
                return m_NewSecondsValue;
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "NewSecondsValue", m_NewSecondsValue, value);
                m_IsValidNewSecondsValue = true; 
                m_NewSecondsValue = value;
				NotifyPropertyChanged("NewSecondsValue");
            }
        }
        public bool IsValidNewSecondsValue
        {
            get { return m_IsValidNewSecondsValue; }
            // Toggling resets the value to 0, so enabling the flag alone makes the getter return
            // 0.0.
            set { if (value == m_IsValidNewSecondsValue) return; m_NewSecondsValue = 0;
                  m_IsValidNewSecondsValue = value;}
        }

        [AttributeInfoEnum("SetType", "", "IsValidSetType", typeof (Zalrevel.ScenarioFileLib.Enumerations), "SetTypeEnumFromString", "SetTypeEnumToString", "SET_ABSOLUTE")]
        public Enumerations.SetTypeEnum SetType
        {
            get 
            { 
                if (!m_IsValidSetType) throw new LtInvalidStateException("The Property SetType is not valid. Set SetTypeValid = true");
                return m_SetType;
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "SetType", m_SetType, value);
                m_SetType = value; 
                m_IsValidSetType = true;
				NotifyPropertyChanged("SetType");
            }
        }
        public bool IsValidSetType
        {
            get { return m_IsValidSetType; }
            // Whenever the flag changes, the value resets to SET_ABSOLUTE, which matches the
            // attribute's declared default.
            set { if (value == m_IsValidSetType) return; m_SetType = Enumerations.SetTypeEnum.SET_ABSOLUTE;
                  m_IsValidSetType = value;}
        }

        /// <summary>
        /// RunningStatus has no validity flag; it defaults to START from Init and is always
        /// readable.
        /// </summary>
        [AttributeInfoEnum("RunningStatus", "", typeof (Zalrevel.ScenarioFileLib.Enumerations), "TimerStatusEnumFromString", "TimerStatusEnumToString", null)]
        public Enumerations.TimerStatusEnum RunningStatus
        {
            get { return m_RunningStatus;}
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "RunningStatus", m_RunningStatus, value);
                m_RunningStatus = value; 
				NotifyPropertyChanged("RunningStatus");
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
