/*
 * Represents one composite event condition of a scenario document as an XML-bound object. Each
 * property maps to an attribute or child element through its metadata attribute, and each setter
 * records the change with the undo manager, stores the value and then raises a property-changed
 * notification. Most optional attributes pair a value field with an IsValid flag: the getter
 * throws while the flag is false, assigning the property sets the flag, and changing the flag
 * resets the value to its default. Init supplies those defaults both for the constructors and for
 * Clone, which then overwrites every field and deep-copies the two child elements.
 */
using System.ComponentModel;
using System.Windows;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
    /// <summary>
    /// Metadata that binds this class to the CompositeEventConditionType element in the scenario
    /// namespace, with its child elements read as a sequence.
    /// </summary>
    [XmlObjectInfo( XmlObjectBase.XmlElementGroupType.Sequence , XmlObjectBase.XmlElementType.Element , "CompositeEventConditionType" , "http://www.zalrevel.com/Scenario" , true , true , false )]
    public class CompositeEventConditionType : XmlCommonBase , ISimpleConditionType
    {
      /// <summary>
      /// Each m_IsValid flag says whether the paired optional attribute is present; the paired
      /// value field only means something while its flag is true.
      /// </summary>
      protected Enumerations.TransitionEnum m_Transition;
      protected bool m_IsValidTransition;
      protected bool m_IsValidNextExecutionElementStorageId;
      protected uint m_NextExecutionElementStorageId;
      /// <summary>
      /// The two child elements have no flag; null stands for an absent element.
      /// </summary>
      protected TranslatableStringType m_Description;
      protected ResponseGroupType m_Response;
      /// <summary>
      /// IdToTest and TrueWhen have no validity flag, so their getters never throw.
      /// </summary>
      protected string m_IdToTest;
      protected Enumerations.TrueWhenEnum m_TrueWhen;
      protected bool m_IsValidMustBeTrueFor_Seconds;
      protected uint m_MustBeTrueFor_Seconds;
      protected bool m_IsValidTimeout_Seconds;
      protected uint m_Timeout_Seconds;
      protected Enumerations.TimeoutEnum m_TypeOfTimeout;
      protected bool m_IsValidTypeOfTimeout;
      protected bool m_IsValidTimerId;
      protected string m_TimerId;
      protected bool m_IsValidTrueWhenAll;
      protected bool m_TrueWhenAll;

      /// <summary>
      /// The default constructor uses the type name as the element name; the string overload lets a
      /// parent or Clone give another tag.
      /// </summary>
      public CompositeEventConditionType()
      {
        _elementName = "CompositeEventConditionType" ;
        Init();
      }
      public CompositeEventConditionType(string elementName)
      {
        _elementName = elementName ;
        Init();
      }

      /// <summary>
      /// Every flag starts true except m_IsValidTimerId, so a new object reports every optional
      /// attribute present except TimerId, and reading TimerId throws until it is assigned.
      /// </summary>
      protected override void Init()
      {
        Registration.iRegistrationIndicator = 0 ;
        m_Transition = Enumerations.TransitionEnum.NONE;
        m_IsValidTransition = true;
        // The schema default text "0" is converted to the uint 0; the same pattern later turns
        // "false" into false for TrueWhenAll.
        m_NextExecutionElementStorageId = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted);
        m_IsValidNextExecutionElementStorageId = true;
        m_Description = null;
        m_Response = null;
        m_IdToTest = "";
        m_TrueWhen = Enumerations.TrueWhenEnum.WHEN_TRUE;
        m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted);
        m_IsValidMustBeTrueFor_Seconds = true;
        m_Timeout_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted);
        m_IsValidTimeout_Seconds = true;
        m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
        m_IsValidTypeOfTimeout = true;
        m_TimerId = "";
        m_IsValidTimerId = false;
        m_TrueWhenAll = Conversions.booleanFromString("false",WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted);
        m_IsValidTrueWhenAll = true;
      }

      /// <summary>
      /// The new instance runs Init in its constructor, and every field is then copied over those
      /// defaults, so flags and values match the source. A field left out here would quietly keep
      /// its Init default in the copy.
      /// </summary>
      public override object Clone()
      {
        CompositeEventConditionType newObj = new CompositeEventConditionType(_elementName);
        newObj.m_Transition = m_Transition;
        newObj.m_IsValidTransition = m_IsValidTransition;
        newObj.m_NextExecutionElementStorageId = m_NextExecutionElementStorageId;
        newObj.m_IsValidNextExecutionElementStorageId = m_IsValidNextExecutionElementStorageId;
        newObj.m_Description = null;
        // Description and Response are cloned rather than shared, so edits to the copy's children
        // never reach the source; the strings are shared, which is harmless because .NET strings
        // are immutable.
        if (m_Description != null)
          newObj.m_Description = (TranslatableStringType)m_Description.Clone();
        newObj.m_Response = null;
        if (m_Response != null)
          newObj.m_Response = (ResponseGroupType)m_Response.Clone();
        newObj.m_IdToTest = m_IdToTest;
        newObj.m_TrueWhen = m_TrueWhen;
        newObj.m_MustBeTrueFor_Seconds = m_MustBeTrueFor_Seconds;
        newObj.m_IsValidMustBeTrueFor_Seconds = m_IsValidMustBeTrueFor_Seconds;
        newObj.m_Timeout_Seconds = m_Timeout_Seconds;
        newObj.m_IsValidTimeout_Seconds = m_IsValidTimeout_Seconds;
        newObj.m_TypeOfTimeout = m_TypeOfTimeout;
        newObj.m_IsValidTypeOfTimeout = m_IsValidTypeOfTimeout;
        newObj.m_TimerId = m_TimerId;
        newObj.m_IsValidTimerId = m_IsValidTimerId;
        newObj.m_TrueWhenAll = m_TrueWhenAll;
        newObj.m_IsValidTrueWhenAll = m_IsValidTrueWhenAll;
        return newObj;
      }

      /// <summary>
      /// Both TargetNamespace and Namespace return the scenario schema URI, so the two must stay in
      /// step.
      /// </summary>
      protected override string TargetNamespace
      {
        get
        {
          return "http://www.zalrevel.com/Scenario" ;
        }
      }

      #region TransitionEnum Property
      /// <summary>
      /// The attribute refers to IsValidTransition and to the Enumerations conversion methods by
      /// name, with "NONE" as default, so those names must stay in step with it.
      /// </summary>
      [AttributeInfoEnum("Transition" , "" , "IsValidTransition" , typeof(Enumerations) , "TransitionEnumFromString" , "TransitionEnumToString" , "NONE" )]
      public Enumerations.TransitionEnum Transition
      {
        get
        {
          // While the flag is false the getter throws LtInvalidStateException instead of returning
          // the stored default.
          if (!m_IsValidTransition)
            throw new LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
          return(m_Transition);
        }
        set
        {
          // OnChanged is called before the assignment, so it receives the old value; the field and
          // flag are updated before NotifyPropertyChanged, so listeners see the new state.
          UndoManagerAccess.UndoManager.OnChanged(this, "Transition", m_Transition, value);          
          m_Transition = value;
          m_IsValidTransition = true;
          NotifyPropertyChanged("Transition");
        }
      }
      
      /// <summary>
      /// Setting the flag to its current value does nothing. Changing it resets the value to NONE
      /// in either direction: setting Transition to some value, then IsValidTransition to false and
      /// back to true leaves Transition NONE. Flag changes are neither passed to the undo manager
      /// nor notified.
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
      #endregion

      #region NextExecutionElementStorageId Property
      [AttributeInfoPrimitive("NextExecutionElementStorageId" , "" , "IsValidNextExecutionElementStorageId" , Conversions.ConversionType.ConvertUInt32 , null , WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted , "" , -1 , -1 , "" , "" , "" , "" , -1 , -1 , -1 , "0" )]
      public uint NextExecutionElementStorageId
      {
        get
        {
          if (!m_IsValidNextExecutionElementStorageId)
            throw new LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
          return(m_NextExecutionElementStorageId);
        }
        set
        {
          // Here the flag is set before the value, but both happen before the notification, so
          // listeners see the same result as with Transition.
          UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", m_NextExecutionElementStorageId, value);          
          m_IsValidNextExecutionElementStorageId = true;
          m_NextExecutionElementStorageId = value;
          NotifyPropertyChanged("NextExecutionElementStorageId");
        }
      }
      
      /// <summary>
      /// Changing the flag resets the stored id to 0, so turning it off and on again loses the
      /// earlier value.
      /// </summary>
      public bool IsValidNextExecutionElementStorageId
      {
        get
        {
          return m_IsValidNextExecutionElementStorageId;
        }
        set
        {
          if (value != m_IsValidNextExecutionElementStorageId)
          {
            m_NextExecutionElementStorageId = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted);
            m_IsValidNextExecutionElementStorageId = value;
          }
        }
      }
      #endregion

      #region Description Property
      /// <summary>
      /// Marks Description as an optional class-typed child element of the sequence.
      /// </summary>
      [ElementInfoSeqClsOpt("Description" , "" , XmlElementType.Element , typeof(TranslatableStringType) )]
      public TranslatableStringType Description
      {
        get
        {
          return(m_Description);
        }
        set
        {
          // The undo entry gets the old reference, which may be null when no Description was
          // present.
          UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);          
          if (value == null)
            m_Description= null;
          else
          {
            // Before storing, the child is passed to SetElementName with the tag this property
            // maps to; a null assignment skips this and just clears the element.
            SetElementName(value, "Description");
            m_Description = value;
          }
          NotifyPropertyChanged("Description");
        }
      }
      #endregion

      #region Response Property
      [ElementInfoSeqClsOpt("Response" , "" , XmlElementType.Element , typeof(ResponseGroupType) )]
      public ResponseGroupType Response
      {
        get
        {
          return(m_Response);
        }
        set
        {
          // Same steps as Description: undo entry with the old reference, SetElementName with
          // "Response" for a non-null value, then notification.
          UndoManagerAccess.UndoManager.OnChanged(this, "Response", m_Response, value);          
          if (value == null)
            m_Response= null;
          else
          {
            SetElementName(value, "Response");
            m_Response = value;
          }
          NotifyPropertyChanged("Response");
        }
      }
      #endregion

      #region IdToTest Property
      [AttributeInfoPrimitive("IdToTest" , "" , Conversions.ConversionType.ConvertString , null , WhitespaceUtils.WhitespaceRule.Collapse , "" , -1 , -1 , "" , "" , "" , "" , -1 , -1 , -1 , null )]
      public string IdToTest
      {
        get
        {
          return(m_IdToTest);
        }
        set
        {
          // OnChanged receives the incoming value before WhitespaceUtils.Preserve is applied, so
          // the undo entry holds the text as assigned rather than as stored.
          UndoManagerAccess.UndoManager.OnChanged(this, "IdToTest", m_IdToTest, value);          
          value = WhitespaceUtils.Preserve(value);
          m_IdToTest = value;
          NotifyPropertyChanged("IdToTest");
        }
      }
      #endregion

      #region TrueWhenEnum Property
      /// <summary>
      /// No IsValid property is named and the default is null, matching the field having no flag;
      /// Init starts it at WHEN_TRUE.
      /// </summary>
      [AttributeInfoEnum("TrueWhen" , "" , typeof(Enumerations) , "TrueWhenEnumFromString" , "TrueWhenEnumToString" , (string)null )]
      public Enumerations.TrueWhenEnum TrueWhen
      {
        get
        {
          return(m_TrueWhen);
        }
        set
        {
          UndoManagerAccess.UndoManager.OnChanged(this, "TrueWhen", m_TrueWhen, value);          
          m_TrueWhen = value;
          NotifyPropertyChanged("TrueWhen");
        }
      }
      #endregion

      #region MustBeTrueFor_Seconds Property
      /// <summary>
      /// Stored as uint, so negative durations cannot be held; the default is 0.
      /// </summary>
      [AttributeInfoPrimitive("MustBeTrueFor_Seconds" , "" , "IsValidMustBeTrueFor_Seconds" , Conversions.ConversionType.ConvertUInt32 , null , WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted , "" , -1 , -1 , "" , "" , "" , "" , -1 , -1 , -1 , "0" )]
      public uint MustBeTrueFor_Seconds
      {
        get
        {
          if (!m_IsValidMustBeTrueFor_Seconds)
            throw new LtInvalidStateException("The Property MustBeTrueFor_Seconds is not valid. Set MustBeTrueFor_SecondsValid = true");
          return(m_MustBeTrueFor_Seconds);
        }
        set
        {
          // Same order as NextExecutionElementStorageId: undo entry with the old value, flag and
          // value set, then notification.
          UndoManagerAccess.UndoManager.OnChanged(this, "MustBeTrueFor_Seconds", m_MustBeTrueFor_Seconds, value);          
          m_IsValidMustBeTrueFor_Seconds = true;
          m_MustBeTrueFor_Seconds = value;
          NotifyPropertyChanged("MustBeTrueFor_Seconds");
        }
      }
      
      /// <summary>
      /// Changing the flag resets the duration to 0.
      /// </summary>
      public bool IsValidMustBeTrueFor_Seconds
      {
        get
        {
          return m_IsValidMustBeTrueFor_Seconds;
        }
        set
        {
          if (value != m_IsValidMustBeTrueFor_Seconds)
          {
            m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted);
            m_IsValidMustBeTrueFor_Seconds = value;
          }
        }
      }
      #endregion

      #region Timeout_Seconds Property
      /// <summary>
      /// Same flag-and-value scheme as MustBeTrueFor_Seconds, with 0 as default.
      /// </summary>
      [AttributeInfoPrimitive("Timeout_Seconds" , "" , "IsValidTimeout_Seconds" , Conversions.ConversionType.ConvertUInt32 , null , WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted , "" , -1 , -1 , "" , "" , "" , "" , -1 , -1 , -1 , "0" )]
      public uint Timeout_Seconds
      {
        get
        {
          if (!m_IsValidTimeout_Seconds)
            throw new LtInvalidStateException("The Property Timeout_Seconds is not valid. Set Timeout_SecondsValid = true");
          return(m_Timeout_Seconds);
        }
        set
        {
          UndoManagerAccess.UndoManager.OnChanged(this, "Timeout_Seconds", m_Timeout_Seconds, value);          
          m_IsValidTimeout_Seconds = true;
          m_Timeout_Seconds = value;
          NotifyPropertyChanged("Timeout_Seconds");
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
            // Changing the flag resets the timeout to 0, so a value set earlier is lost.
            m_Timeout_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted);
            m_IsValidTimeout_Seconds = value;
          }
        }
      }
      #endregion

      #region TimeoutEnum Property
      /// <summary>
      /// Default is "NONE", the same value Init and the flag reset use.
      /// </summary>
      [AttributeInfoEnum("TypeOfTimeout" , "" , "IsValidTypeOfTimeout" , typeof(Enumerations) , "TimeoutEnumFromString" , "TimeoutEnumToString" , "NONE" )]
      public Enumerations.TimeoutEnum TypeOfTimeout
      {
        get
        {
          if (!m_IsValidTypeOfTimeout)
            throw new LtInvalidStateException("The Property TypeOfTimeout is not valid. Set TypeOfTimeoutValid = true");
          return(m_TypeOfTimeout);
        }
        set
        {
          UndoManagerAccess.UndoManager.OnChanged(this, "TypeOfTimeout", m_TypeOfTimeout, value);          
          m_TypeOfTimeout = value;
          m_IsValidTypeOfTimeout = true;
          NotifyPropertyChanged("TypeOfTimeout");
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
            // Changing the flag resets the type to NONE.
            m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
            m_IsValidTypeOfTimeout = value;
          }
        }
      }
      #endregion

      #region TimerId Property
      /// <summary>
      /// TimerId is the only attribute whose flag Init leaves false, so it stays unreadable until
      /// assigned or flagged valid.
      /// </summary>
      [AttributeInfoPrimitive("TimerId" , "" , "IsValidTimerId" , Conversions.ConversionType.ConvertString , null , WhitespaceUtils.WhitespaceRule.Collapse , "" , -1 , -1 , "" , "" , "" , "" , -1 , -1 , -1 , null )]
      public string TimerId
      {
        get
        {
          if (!m_IsValidTimerId)
            throw new LtInvalidStateException("The Property TimerId is not valid. Set TimerIdValid = true");
          return(m_TimerId);
        }
        set
        {
          // As with IdToTest, the undo entry holds the value before WhitespaceUtils.Preserve is
          // applied; assigning also makes the attribute present.
          UndoManagerAccess.UndoManager.OnChanged(this, "TimerId", m_TimerId, value);          
          value = WhitespaceUtils.Preserve(value);
          m_IsValidTimerId = true;
          m_TimerId = value;
          NotifyPropertyChanged("TimerId");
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
          // Changing the flag resets the id to the empty string.
          if (value != m_IsValidTimerId)
          {
            m_TimerId = ""; 
            m_IsValidTimerId = value;
          }
        }
      }
      #endregion

      #region TrueWhenAll Property
      /// <summary>
      /// if true, all items must be true, if false if one item is true then the condition is true.
      /// </summary>
      [AttributeInfoPrimitive("TrueWhenAll" , "" , "IsValidTrueWhenAll" , Conversions.ConversionType.ConvertBoolean , null , WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted , "" , -1 , -1 , "" , "" , "" , "" , -1 , -1 , -1 , "false" )]
      public bool TrueWhenAll
      {
        get
        {
          // TrueWhenAll starts valid with false, so it only throws after IsValidTrueWhenAll is set
          // false.
          if (!m_IsValidTrueWhenAll)
            throw new LtInvalidStateException("The Property TrueWhenAll is not valid. Set TrueWhenAllValid = true");
          return(m_TrueWhenAll);
        }
        set
        {
          UndoManagerAccess.UndoManager.OnChanged(this, "TrueWhenAll", m_TrueWhenAll, value);          
          m_IsValidTrueWhenAll = true;
          m_TrueWhenAll = value;
          NotifyPropertyChanged("TrueWhenAll");
        }
      }
      
      public bool IsValidTrueWhenAll
      {
        get
        {
          return m_IsValidTrueWhenAll;
        }
        set
        {
          // Changing the flag resets the value to false.
          if (value != m_IsValidTrueWhenAll)
          {
            m_TrueWhenAll = Conversions.booleanFromString("false",WhitespaceUtils.WhitespaceRule.PreserveWhenUnformatted);
            m_IsValidTrueWhenAll = value;
          }
        }
      }
      #endregion

      public override string Namespace
      {
        get
        {
          return "http://www.zalrevel.com/Scenario";
        }
      }

      /// <summary>
      /// Returns this object itself, not a wrapper or copy.
      /// </summary>
      public override  XmlObjectBase GetBase() 
      {
        return this;
      }
    }
}
