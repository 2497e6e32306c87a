/*
 * Holds one response entry of a scenario as a set of XML attributes: an Id, a NewValue text, and
 * optional numeric timings and enum choices for the delay, the set type, the set duration and its
 * curve, and the set-back timing and its curve. Each optional attribute keeps a value field paired
 * with a validity flag. Init, run by both constructors, fills in defaults and marks every flag
 * valid. Getters refuse to read a value whose flag is cleared, and setters record the old value
 * with the undo manager before storing the new one and raising a property-changed notice. Clone
 * copies all fields straight across, and the metadata on each property ties it to its XML name,
 * its validity property and its default.
 */
namespace Zalrevel.ScenarioFileLib
{
    #region Using Directives

    using Zalrevel.ScenarioFile;
    using LiquidTechnologies.Runtime;
    using System;

    #endregion
    ///<summary>
    /// Class for SingleValueResponseType
    ///</summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Element, XmlObjectBase.XmlElementType.Local, "SingleValueResponseType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class SingleValueResponseType : XmlCommonBase, IResponseType
    {
        #region Private Variables

        /// <summary>
        /// Each optional attribute below is stored as a value plus an m_IsValid flag, and the flag,
        /// not the value, decides whether the attribute counts as present; Id and NewValue have no
        /// flag, so they can always be read.
        /// </summary>
        protected bool m_IsValidDelay_Seconds;
        protected uint m_Delay_Seconds;
        protected string m_Id;
        protected string m_NewValue;
        protected Enumerations.SetTypeEnum m_SetType;
        protected bool m_IsValidSetType;
        protected bool m_IsValidSetDuration_Seconds;
        protected uint m_SetDuration_Seconds;
        protected Enumerations.TrendCurveEnum m_SetDurationCurveType;
        protected bool m_IsValidSetDurationCurveType;
        protected bool m_IsValidSetBackAfter_Seconds;
        protected uint m_SetBackAfter_Seconds;
        protected bool m_IsValidSetBackDuration_Seconds;
        protected uint m_SetBackDuration_Seconds;
        protected Enumerations.TrendCurveEnum m_SetBackDurationCurveType;
        protected bool m_IsValidSetBackDurationCurveType;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor for SingleValueResponseType
        /// </summary>
        public SingleValueResponseType()
        {
            _elementName = "SingleValueResponseType";
            Init();
        }

        /// <summary>
        /// Constructor for SingleValueResponseType with an element name
        /// </summary>
        public SingleValueResponseType(string elementName)
        {
            _elementName = elementName;
            Init();
        }
        #endregion
        #region Clone Method

        /// <summary>
        /// Called by both constructors, so a new object starts with every optional attribute valid
        /// and at its default: numeric timings converted from the text "0", SetType SET_ABSOLUTE,
        /// both curve types LINEAR, and Id and NewValue empty. These defaults match the last
        /// argument of each property's metadata attribute and the values the IsValid setters reset
        /// to, so a change here must be made in all three places.
        /// </summary>
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;                
            #region Initialize Child Elements

            m_Delay_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidDelay_Seconds = true;
            m_Id = "";
            m_NewValue = "";
            m_SetType = Enumerations.SetTypeEnum.SET_ABSOLUTE;
            m_IsValidSetType = true;
            m_SetDuration_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidSetDuration_Seconds = true;
            m_SetDurationCurveType = Enumerations.TrendCurveEnum.LINEAR;
            m_IsValidSetDurationCurveType = true;
            m_SetBackAfter_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidSetBackAfter_Seconds = true;
            m_SetBackDuration_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidSetBackDuration_Seconds = true;
            m_SetBackDurationCurveType = Enumerations.TrendCurveEnum.LINEAR;
            m_IsValidSetBackDurationCurveType = true;

            #endregion
        }

        /// <summary>
        /// Function used to clone a new instance of SingleValueResponseType from the current instance.
        /// </summary> 
        /// <returns>SingleValueResponseType This returns a SingleValueResponseType.</returns>
        public override object Clone()
        {
            // The constructor runs Init first, then every field is overwritten from this instance;
            // assigning the fields directly skips the property setters, so cloning records nothing
            // with the undo manager and raises no change notices.
            SingleValueResponseType newObject = new SingleValueResponseType(this._elementName);
            newObject.m_Delay_Seconds = this.m_Delay_Seconds;            
            // Copying the flag matters: without it the copy would keep Init's valid flag, and an
            // attribute cleared here would reappear in the copy with its default.
            newObject.m_IsValidDelay_Seconds = this.m_IsValidDelay_Seconds;
            newObject.m_Id = this.m_Id;
            newObject.m_NewValue = this.m_NewValue;
            newObject.m_SetType = this.m_SetType;            
            newObject.m_IsValidSetType = this.m_IsValidSetType;
            newObject.m_SetDuration_Seconds = this.m_SetDuration_Seconds;            
            newObject.m_IsValidSetDuration_Seconds = this.m_IsValidSetDuration_Seconds;
            newObject.m_SetDurationCurveType = this.m_SetDurationCurveType;            
            newObject.m_IsValidSetDurationCurveType = this.m_IsValidSetDurationCurveType;
            newObject.m_SetBackAfter_Seconds = this.m_SetBackAfter_Seconds;            
            newObject.m_IsValidSetBackAfter_Seconds = this.m_IsValidSetBackAfter_Seconds;
            newObject.m_SetBackDuration_Seconds = this.m_SetBackDuration_Seconds;            
            newObject.m_IsValidSetBackDuration_Seconds = this.m_IsValidSetBackDuration_Seconds;
            newObject.m_SetBackDurationCurveType = this.m_SetBackDurationCurveType;            
            newObject.m_IsValidSetBackDurationCurveType = this.m_IsValidSetBackDurationCurveType;            
            return (newObject);
        }

        #endregion
        #region XML Info

        /// <summary>
        /// Returns the same literal as Namespace below; the two must be kept identical.
        /// </summary>
        protected override string TargetNamespace
        {
            get { return "http://www.zalrevel.com/Scenario"; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The metadata names the XML attribute, the property that holds its validity flag, and the
        /// default text "0" that matches Init.
        /// </summary>
        [AttributeInfoPrimitive("Delay_Seconds","", "IsValidDelay_Seconds", Conversions.ConversionType.Ui1_Ui2_Ui4_Integer_NonNegativeInt, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint Delay_Seconds
        {
            get 
            {
                // Reading a cleared attribute throws instead of returning the stored default, so
                // callers that may meet an absent attribute should check IsValidDelay_Seconds
                // first.
                if (!m_IsValidDelay_Seconds) throw new LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
                return m_Delay_Seconds; 
            }
            set 
            {
                // The undo manager is told before the assignment so it receives the old value
                // alongside the new one; assigning also marks the attribute valid, which is how a
                // cleared attribute is brought back.
                UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", m_Delay_Seconds, value);
                m_IsValidDelay_Seconds = true;
                m_Delay_Seconds = value;
                NotifyPropertyChanged("Delay_Seconds");
            }                
        }
        public bool IsValidDelay_Seconds
        {
            get { return (m_IsValidDelay_Seconds); }
            set 
            {
                // Only a real change of the flag does anything, and the value is reset to the "0"
                // default either way, so clearing and then restoring the flag loses the earlier
                // value: with Delay_Seconds at 30, setting the flag false then true leaves it
                // readable but back at its default. This path calls neither the undo manager nor
                // NotifyPropertyChanged.
                if (value != m_IsValidDelay_Seconds)
                {
                    m_Delay_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);                            
                    m_IsValidDelay_Seconds = value;
                }
            }
        }
        /// <summary>
        /// Unlike the other attributes, Id's metadata has a non-empty second argument and names no
        /// validity property, so Id can always be read and starts as an empty string.
        /// </summary>
        [AttributeInfoPrimitive("Id","http://www.zalrevel.com/Scenario", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Id
        {
            get { return (m_Id); }
            set { 
               // OnChanged gets the value as passed in, while the field stores it after
               // WhitespaceUtils.Preserve, matching the Preserve rule named in the metadata.
               UndoManagerAccess.UndoManager.OnChanged(this, "Id", m_Id, value);
               value=WhitespaceUtils.Preserve(value);
               m_Id = value; NotifyPropertyChanged("Id");}
        }
        [AttributeInfoPrimitive("NewValue","", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string NewValue
        {
            get { return (m_NewValue); }
            set { 
               // Same order as Id: the undo manager sees the incoming text before it passes
               // through WhitespaceUtils.Preserve, and NewValue also has no validity flag and
               // defaults to empty.
               UndoManagerAccess.UndoManager.OnChanged(this, "NewValue", m_NewValue, value);
               value=WhitespaceUtils.Preserve(value);
               m_NewValue = value; NotifyPropertyChanged("NewValue");}
        }
        /// <summary>
        /// Enum attributes name their Enumerations conversion methods and their default as strings,
        /// so renaming those methods or the SET_ABSOLUTE member means editing this text too.
        /// </summary>
        [AttributeInfoEnum("SetType","", "IsValidSetType", typeof(Enumerations), "SetTypeEnumFromString", "SetTypeEnumToString", "SET_ABSOLUTE")]
        public Enumerations.SetTypeEnum SetType
        {
            get 
            {
                if (!m_IsValidSetType) throw new LtInvalidStateException("The Property SetType is not valid. Set SetTypeValid = true");
                return m_SetType; 
            }
            set 
            {
                // Here the value is stored before the flag is set, the reverse of the numeric
                // setters; both orders end with the attribute valid and holding the new value.
                UndoManagerAccess.UndoManager.OnChanged(this, "SetType", m_SetType, value);
                m_SetType = value;
                m_IsValidSetType = true;
                NotifyPropertyChanged("SetType");
            }                
        }
        public bool IsValidSetType
        {
            get { return (m_IsValidSetType); }
            set 
            {
                if (value != m_IsValidSetType)
                {
                    // A change of flag resets SetType to SET_ABSOLUTE, the same default as Init
                    // and the metadata.
                    m_SetType = Enumerations.SetTypeEnum.SET_ABSOLUTE;                            
                    m_IsValidSetType = value;
                }
            }
        }
        [AttributeInfoPrimitive("SetDuration_Seconds","", "IsValidSetDuration_Seconds", Conversions.ConversionType.Ui1_Ui2_Ui4_Integer_NonNegativeInt, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint SetDuration_Seconds
        {
            get 
            {
                // Throws LtInvalidStateException whenever the flag is cleared, as every optional
                // getter in this class does.
                if (!m_IsValidSetDuration_Seconds) throw new LtInvalidStateException("The Property SetDuration_Seconds is not valid. Set SetDuration_SecondsValid = true");
                return m_SetDuration_Seconds; 
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "SetDuration_Seconds", m_SetDuration_Seconds, value);
                m_IsValidSetDuration_Seconds = true;
                m_SetDuration_Seconds = value;
                NotifyPropertyChanged("SetDuration_Seconds");
            }                
        }
        public bool IsValidSetDuration_Seconds
        {
            get { return (m_IsValidSetDuration_Seconds); }
            set 
            {
                if (value != m_IsValidSetDuration_Seconds)
                {
                    // Any change of the flag resets the duration to the "0" default, so a value
                    // cleared and restored is not recovered.
                    m_SetDuration_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);                            
                    m_IsValidSetDuration_Seconds = value;
                }
            }
        }
        /// <summary>
        /// Shares the TrendCurveEnum conversion methods and the LINEAR default with
        /// SetBackDurationCurveType.
        /// </summary>
        [AttributeInfoEnum("SetDurationCurveType","", "IsValidSetDurationCurveType", typeof(Enumerations), "TrendCurveEnumFromString", "TrendCurveEnumToString", "LINEAR")]
        public Enumerations.TrendCurveEnum SetDurationCurveType
        {
            get 
            {
                if (!m_IsValidSetDurationCurveType) throw new LtInvalidStateException("The Property SetDurationCurveType is not valid. Set SetDurationCurveTypeValid = true");
                return m_SetDurationCurveType; 
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "SetDurationCurveType", m_SetDurationCurveType, value);
                m_SetDurationCurveType = value;
                m_IsValidSetDurationCurveType = true;
                NotifyPropertyChanged("SetDurationCurveType");
            }                
        }
        public bool IsValidSetDurationCurveType
        {
            get { return (m_IsValidSetDurationCurveType); }
            set 
            {
                if (value != m_IsValidSetDurationCurveType)
                {
                    // Resets to LINEAR on any change of the flag, whichever way it goes.
                    m_SetDurationCurveType = Enumerations.TrendCurveEnum.LINEAR;                            
                    m_IsValidSetDurationCurveType = value;
                }
            }
        }
        /// <summary>
        /// SetBackAfter_Seconds and SetBackDuration_Seconds follow the same valid-flag pattern;
        /// each has its own flag, so clearing one leaves the other readable.
        /// </summary>
        [AttributeInfoPrimitive("SetBackAfter_Seconds","", "IsValidSetBackAfter_Seconds", Conversions.ConversionType.Ui1_Ui2_Ui4_Integer_NonNegativeInt, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint SetBackAfter_Seconds
        {
            get 
            {
                if (!m_IsValidSetBackAfter_Seconds) throw new LtInvalidStateException("The Property SetBackAfter_Seconds is not valid. Set SetBackAfter_SecondsValid = true");
                return m_SetBackAfter_Seconds; 
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "SetBackAfter_Seconds", m_SetBackAfter_Seconds, value);
                m_IsValidSetBackAfter_Seconds = true;
                m_SetBackAfter_Seconds = value;
                NotifyPropertyChanged("SetBackAfter_Seconds");
            }                
        }
        public bool IsValidSetBackAfter_Seconds
        {
            get { return (m_IsValidSetBackAfter_Seconds); }
            set 
            {
                if (value != m_IsValidSetBackAfter_Seconds)
                {
                    m_SetBackAfter_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);                            
                    m_IsValidSetBackAfter_Seconds = value;
                }
            }
        }
        [AttributeInfoPrimitive("SetBackDuration_Seconds","", "IsValidSetBackDuration_Seconds", Conversions.ConversionType.Ui1_Ui2_Ui4_Integer_NonNegativeInt, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint SetBackDuration_Seconds
        {
            get 
            {
                if (!m_IsValidSetBackDuration_Seconds) throw new LtInvalidStateException("The Property SetBackDuration_Seconds is not valid. Set SetBackDuration_SecondsValid = true");
                return m_SetBackDuration_Seconds; 
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "SetBackDuration_Seconds", m_SetBackDuration_Seconds, value);
                m_IsValidSetBackDuration_Seconds = true;
                m_SetBackDuration_Seconds = value;
                NotifyPropertyChanged("SetBackDuration_Seconds");
            }                
        }
        public bool IsValidSetBackDuration_Seconds
        {
            get { return (m_IsValidSetBackDuration_Seconds); }
            set 
            {
                if (value != m_IsValidSetBackDuration_Seconds)
                {
                    m_SetBackDuration_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);                            
                    m_IsValidSetBackDuration_Seconds = value;
                }
            }
        }
        [AttributeInfoEnum("SetBackDurationCurveType","", "IsValidSetBackDurationCurveType", typeof(Enumerations), "TrendCurveEnumFromString", "TrendCurveEnumToString", "LINEAR")]
        public Enumerations.TrendCurveEnum SetBackDurationCurveType
        {
            get 
            {
                if (!m_IsValidSetBackDurationCurveType) throw new LtInvalidStateException("The Property SetBackDurationCurveType is not valid. Set SetBackDurationCurveTypeValid = true");
                return m_SetBackDurationCurveType; 
            }
            set 
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "SetBackDurationCurveType", m_SetBackDurationCurveType, value);
                m_SetBackDurationCurveType = value;
                m_IsValidSetBackDurationCurveType = true;
                NotifyPropertyChanged("SetBackDurationCurveType");
            }                
        }
        public bool IsValidSetBackDurationCurveType
        {
            get { return (m_IsValidSetBackDurationCurveType); }
            set 
            {
                if (value != m_IsValidSetBackDurationCurveType)
                {
                    m_SetBackDurationCurveType = Enumerations.TrendCurveEnum.LINEAR;                            
                    m_IsValidSetBackDurationCurveType = value;
                }
            }
        }        
        #endregion

        #region Namespace Property
        /// <summary>
        /// Returns the same literal as TargetNamespace; keep the two in step.
        /// </summary>
        public override string Namespace 
        {
            get 
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        #endregion

        #region Other

        /// <summary>
        /// The object is its own XmlObjectBase, so it returns itself.
        /// </summary>
        public override XmlObjectBase GetBase()
        {
            return (this);
        }
        #endregion        
    }
}
