/*
 * Holds one condition record of a scenario as an object that a serialization runtime reads and
 * writes as the XML element named by _elementName, with its plain values declared through
 * AttributeInfo metadata and two optional child elements declared through ElementInfo metadata.
 * Each constructor stores the element name and then calls Init, which gives every field its
 * default. Optional attributes pair a value field with an m_IsValid flag: the getter throws
 * LtInvalidStateException while the flag is false, the setter sets it, and the matching IsValid
 * property resets the value to its default whenever the flag changes. Every property setter
 * reports the old and new values to the shared undo manager, then stores the value, then raises a
 * change notification.
 */
namespace Zalrevel.ScenarioFileLib
{
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design.Serialization;
  using LiquidTechnologies.Runtime;

  [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Standard, XmlObjectBase.XmlElementType.Standard, "ValueSetConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
  public class ValueSetConditionType : Zalrevel.ScenarioFile.XmlCommonBase, ISimpleConditionType
  {
     /// <summary>
     /// Create an instance of ValueSetConditionType
     /// </summary>
     public ValueSetConditionType()
     {
        // The default element name is the type name; the other constructor lets a parent choose
        // the element name this object appears under, which is how Clone keeps the source's name.
        _elementName = "ValueSetConditionType";
        Init();
      }

     /// <summary>
     /// Create an instance of ValueSetConditionType
     /// </summary>
     /// <param name="elementName">Specify the name to use for the root element of this class instance when used in Serialization</param>
     public ValueSetConditionType(string elementName)
     {
        _elementName = elementName;
        Init();
     }

     /// <summary>
     /// Initialize all the class members
     /// </summary>
     protected override void Init()
     {
        Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
          // Init's defaults match the default strings in the property metadata (NONE, 0, true,
          // EQUAL), and every optional attribute except TimerId starts valid, so its getter
          // returns the default instead of throwing.
          m_Transition = Enumerations.TransitionEnum.NONE;
          m_IsValidTransition = true;
          // Numeric defaults are parsed from the text "0" with the collapse rule, the same text
          // the metadata lists as the default, giving 0.
          m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
          m_IsValidNextExecutionElementStorageId = true;
          // Both child elements start absent, so code reading Description or Response must be
          // ready for null.
          m_Description = null;
          m_Response = null;
        // IdToTest, TrueWhen and StringValue have no validity flag, so their getters never throw;
        // they start as an empty string, WHEN_TRUE and an empty string.
        m_IdToTest = "";
        m_TrueWhen = Enumerations.TrueWhenEnum.WHEN_TRUE;
        m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidMustBeTrueFor_Seconds = true;
        m_Timeout_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidTimeout_Seconds = true;
          m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
          m_IsValidTypeOfTimeout = true;
        m_TimerId = "";
        // TimerId alone starts invalid: reading it on a fresh object throws until a value is
        // assigned, or until IsValidTimerId is set to true, which exposes an empty string.
        m_IsValidTimerId = false;
        m_StringValue = "";
        // Parsing "true" yields true, so a fresh condition has TestIfContains set.
        m_TestIfContains = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidTestIfContains = true;
          m_TestOperator = Enumerations.ConditionOperatorEnum.EQUAL;
          m_IsValidTestOperator = true;
     }

     public override object Clone()
     {
        // The clone is built with the same element name and runs Init, then each field is
        // overwritten directly without going through the setters, so no undo record or change
        // notification is produced.
        ValueSetConditionType clone = new ValueSetConditionType(_elementName);
        clone.m_Transition = m_Transition;
        clone.m_IsValidTransition = m_IsValidTransition;
        clone.m_NextExecutionElementStorageId = m_NextExecutionElementStorageId;
        clone.m_IsValidNextExecutionElementStorageId = m_IsValidNextExecutionElementStorageId;
        // Child elements are copied through their own Clone, so edits on the copy don't reach the
        // source; a null child stays null. Strings and value fields are copied as they are, which
        // is enough because strings can't be changed in place.
        clone.m_Description = null;
        if (m_Description != null) clone.m_Description = (TranslatableStringType) m_Description.Clone();
        clone.m_Response = null;
        if (m_Response != null) clone.m_Response = (ResponseGroupType) m_Response.Clone();
        clone.m_IdToTest = m_IdToTest;
        clone.m_TrueWhen = m_TrueWhen;
        clone.m_MustBeTrueFor_Seconds = m_MustBeTrueFor_Seconds;
        clone.m_IsValidMustBeTrueFor_Seconds = m_IsValidMustBeTrueFor_Seconds;
        clone.m_Timeout_Seconds = m_Timeout_Seconds;
        clone.m_IsValidTimeout_Seconds = m_IsValidTimeout_Seconds;
        clone.m_TypeOfTimeout = m_TypeOfTimeout;
        clone.m_IsValidTypeOfTimeout = m_IsValidTypeOfTimeout;
        clone.m_TimerId = m_TimerId;
        clone.m_IsValidTimerId = m_IsValidTimerId;
        clone.m_StringValue = m_StringValue;
        clone.m_TestIfContains = m_TestIfContains;
        clone.m_IsValidTestIfContains = m_IsValidTestIfContains;
        clone.m_TestOperator = m_TestOperator;
        clone.m_IsValidTestOperator = m_IsValidTestOperator;
        return clone;
     }

     /// <summary>
     /// Returns the same namespace string as the Namespace property and the class metadata.
     /// </summary>
     protected override string TargetNamespace
     {
        get
        {
          return "http://www.zalrevel.com/Scenario";
        }
     }

    /// <summary>
    /// The Transition value is only meaningful while m_IsValidTransition is true.
    /// </summary>
    protected Enumerations.TransitionEnum m_Transition;
    protected bool m_IsValidTransition;

    [AttributeInfoEnum("Transition", "", "IsValidTransition", typeof(Enumerations), "TransitionEnumFromString", "TransitionEnumToString","NONE")]
    public Enumerations.TransitionEnum Transition
    {
      get 
      {
        // Reading an invalid optional value fails instead of returning the default, so check
        // IsValidTransition first when the attribute may be absent.
        if (m_IsValidTransition == false) throw new LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
        return m_Transition;
      }
      set
      {
        // The undo manager gets the old value before it is overwritten, because afterwards it can
        // no longer be recovered; the flag is then set so the value becomes readable, and the
        // notification goes out last, once the new state is complete.
        UndoManagerAccess.UndoManager.OnChanged(this, "Transition", m_Transition, value);
        m_Transition = value;
        m_IsValidTransition = true;
        this.NotifyPropertyChanged("Transition");
      }
    }

    public bool IsValidTransition
    {
       get { return m_IsValidTransition; }
       // Only a real change of the flag has an effect: turning it off resets the value to NONE,
       // turning it on makes the current value readable, and setting the same flag again does
       // nothing. This path doesn't call the undo manager or NotifyPropertyChanged.
       set { if (value != m_IsValidTransition){ m_Transition = Enumerations.TransitionEnum.NONE; m_IsValidTransition = value; }}
    }

    protected uint m_NextExecutionElementStorageId;
    protected bool m_IsValidNextExecutionElementStorageId;

    [AttributeInfoPrimitive("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId", Conversions.ConversionType.UInt32, null, WhitespaceUtils.WhitespaceRule.Collapse, "",  -1, -1, "", "", "", "", -1, -1, -1, "0")]
    public uint NextExecutionElementStorageId
    {
      get 
      {
        if (m_IsValidNextExecutionElementStorageId == false) throw new LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
        return m_NextExecutionElementStorageId;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", m_NextExecutionElementStorageId, value);
        // Here the flag is set before the value, the reverse of Transition; the order doesn't
        // matter because nothing between the two lines reads either field.
        m_IsValidNextExecutionElementStorageId = true;
        m_NextExecutionElementStorageId = value;
        this.NotifyPropertyChanged("NextExecutionElementStorageId");
      }
    }

    public bool IsValidNextExecutionElementStorageId
    {
       get { return m_IsValidNextExecutionElementStorageId; }
       // Example: with the id at 42 and valid, setting this to false resets it to 0 and makes the
       // getter throw; setting it back to true exposes 0, not 42.
       set { if (value != m_IsValidNextExecutionElementStorageId){ m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse); m_IsValidNextExecutionElementStorageId = value; }}
    }

    protected TranslatableStringType m_Description;

    [ElementInfoSeqClsOpt("Description", "", XmlElementType.Standard, typeof(TranslatableStringType))]
    public TranslatableStringType Description
    {
      get 
      {
        // Returns null while the element is absent, which is its state after Init.
        return m_Description;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);
        // Assigning null removes the child. A non-null child is passed to SetElementName with
        // "Description" before it is stored, which ties it to this element name.
        if (value == null) m_Description = null;
        else
        {
          SetElementName(value, "Description");
          m_Description = value;
        }
        this.NotifyPropertyChanged("Description");
      }
    }

    protected ResponseGroupType m_Response;

    [ElementInfoSeqClsOpt("Response", "", XmlElementType.Standard, typeof(ResponseGroupType))]
    public ResponseGroupType Response
    {
      get 
      {
        return m_Response;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "Response", m_Response, value);
        // Follows the same pattern as Description: null clears the child, and any other group is
        // given the element name Response before it is stored.
        if (value == null) m_Response = null;
        else
        {
          SetElementName(value, "Response");
          m_Response = value;
        }
        this.NotifyPropertyChanged("Response");
      }
    }

    protected string m_IdToTest;

    [AttributeInfoPrimitive("IdToTest", "", Conversions.ConversionType.StringToken, null, WhitespaceUtils.WhitespaceRule.Preserve, "",  -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string IdToTest
    {
      get
      {
        return m_IdToTest;
      }
      set
      {
        // The undo record receives the value as it was passed in, before WhitespaceUtils.Preserve
        // is applied to the stored copy.
        UndoManagerAccess.UndoManager.OnChanged(this, "IdToTest", m_IdToTest, value);
        value = WhitespaceUtils.Preserve(value);
        m_IdToTest = value;
        this.NotifyPropertyChanged("IdToTest");
      }
    }

    protected Enumerations.TrueWhenEnum m_TrueWhen;

    /// <summary>
    /// TrueWhen has no validity flag and its metadata lists no default, so it always reads the
    /// stored enum value, which is WHEN_TRUE after Init.
    /// </summary>
    [AttributeInfoEnum("TrueWhen", "", typeof(Enumerations), "TrueWhenEnumFromString", "TrueWhenEnumToString", null)]
    public Enumerations.TrueWhenEnum TrueWhen
    {
      get 
      {
        return m_TrueWhen;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "TrueWhen", m_TrueWhen, value);
        m_TrueWhen = value;
        this.NotifyPropertyChanged("TrueWhen");
      }
    }

    protected uint m_MustBeTrueFor_Seconds;
    protected bool m_IsValidMustBeTrueFor_Seconds;

    [AttributeInfoPrimitive("MustBeTrueFor_Seconds", "", "IsValidMustBeTrueFor_Seconds", Conversions.ConversionType.UInt32, null, WhitespaceUtils.WhitespaceRule.Collapse, "",  -1, -1, "", "", "", "", -1, -1, -1, "0")]
    public uint MustBeTrueFor_Seconds
    {
      get 
      {
        if (m_IsValidMustBeTrueFor_Seconds == false) throw new LtInvalidStateException("The Property MustBeTrueFor_Seconds is not valid. Set MustBeTrueFor_SecondsValid = true");
        return m_MustBeTrueFor_Seconds;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "MustBeTrueFor_Seconds", m_MustBeTrueFor_Seconds, value);
        m_IsValidMustBeTrueFor_Seconds = true;
        m_MustBeTrueFor_Seconds = value;
        this.NotifyPropertyChanged("MustBeTrueFor_Seconds");
      }
    }

    public bool IsValidMustBeTrueFor_Seconds
    {
       get { return m_IsValidMustBeTrueFor_Seconds; }
       // Changing the flag resets the duration to 0 seconds. The field is a uint, so negative
       // durations can't be stored.
       set { if (value != m_IsValidMustBeTrueFor_Seconds){ m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse); m_IsValidMustBeTrueFor_Seconds = value; }}
    }

    protected uint m_Timeout_Seconds;
    protected bool m_IsValidTimeout_Seconds;

    [AttributeInfoPrimitive("Timeout_Seconds", "", "IsValidTimeout_Seconds", Conversions.ConversionType.UInt32, null, WhitespaceUtils.WhitespaceRule.Collapse, "",  -1, -1, "", "", "", "", -1, -1, -1, "0")]
    public uint Timeout_Seconds
    {
      get 
      {
        if (m_IsValidTimeout_Seconds == false) throw new LtInvalidStateException("The Property Timeout_Seconds is not valid. Set Timeout_SecondsValid = true");
        return m_Timeout_Seconds;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "Timeout_Seconds", m_Timeout_Seconds, value);
        m_IsValidTimeout_Seconds = true;
        m_Timeout_Seconds = value;
        this.NotifyPropertyChanged("Timeout_Seconds");
      }
    }

    public bool IsValidTimeout_Seconds
    {
       get { return m_IsValidTimeout_Seconds; }
       // Follows the same reset rule as MustBeTrueFor_Seconds: a change of validity puts the
       // timeout back to 0.
       set { if (value != m_IsValidTimeout_Seconds){ m_Timeout_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse); m_IsValidTimeout_Seconds = value; }}
    }

    protected Enumerations.TimeoutEnum m_TypeOfTimeout;
    protected bool m_IsValidTypeOfTimeout;

    [AttributeInfoEnum("TypeOfTimeout", "", "IsValidTypeOfTimeout", typeof(Enumerations), "TimeoutEnumFromString", "TimeoutEnumToString","NONE")]
    public Enumerations.TimeoutEnum TypeOfTimeout
    {
      get 
      {
        if (m_IsValidTypeOfTimeout == false) throw new LtInvalidStateException("The Property TypeOfTimeout is not valid. Set TypeOfTimeoutValid = true");
        return m_TypeOfTimeout;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "TypeOfTimeout", m_TypeOfTimeout, value);
        m_TypeOfTimeout = value;
        m_IsValidTypeOfTimeout = true;
        this.NotifyPropertyChanged("TypeOfTimeout");
      }
    }

    public bool IsValidTypeOfTimeout
    {
       get { return m_IsValidTypeOfTimeout; }
       // A change of validity resets the timeout kind to NONE, which matches the default in its
       // metadata.
       set { if (value != m_IsValidTypeOfTimeout){ m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE; m_IsValidTypeOfTimeout = value; }}
    }

    protected string m_TimerId;
    protected bool m_IsValidTimerId;

    [AttributeInfoPrimitive("TimerId", "", "IsValidTimerId", Conversions.ConversionType.StringToken, null, WhitespaceUtils.WhitespaceRule.Preserve, "",  -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string TimerId
    {
      get
      {
        // Throws on a fresh object, because Init leaves TimerId invalid.
        if (m_IsValidTimerId == false) throw new LtInvalidStateException("The Property TimerId is not valid. Set TimerIdValid = true");
        return m_TimerId;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "TimerId", m_TimerId, value);
        // Assigning any value, even an empty string, makes TimerId valid; Preserve is applied
        // after the undo record is taken.
        value = WhitespaceUtils.Preserve(value);
        m_IsValidTimerId = true;
        m_TimerId = value;
        this.NotifyPropertyChanged("TimerId");
      }
    }

    public bool IsValidTimerId
    {
       get { return m_IsValidTimerId; }
       // A change of validity clears TimerId to an empty string.
       set { if (value != m_IsValidTimerId){ m_TimerId = ""; m_IsValidTimerId = value; }}
    }

    protected string m_StringValue;

    [AttributeInfoPrimitive("StringValue", "", Conversions.ConversionType.StringToken, null, WhitespaceUtils.WhitespaceRule.Preserve, "",  -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string StringValue
    {
      get
      {
        return m_StringValue;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "StringValue", m_StringValue, value);
        // Like IdToTest, the value is stored after Preserve and is always readable, because it has
        // no flag.
        value = WhitespaceUtils.Preserve(value);
        m_StringValue = value;
        this.NotifyPropertyChanged("StringValue");
      }
    }

    protected bool m_TestIfContains;
    protected bool m_IsValidTestIfContains;

    [AttributeInfoPrimitive("TestIfContains", "", "IsValidTestIfContains", Conversions.ConversionType.Boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "",  -1, -1, "", "", "", "", -1, -1, -1, "true")]
    public bool TestIfContains
    {
      get 
      {
        if (m_IsValidTestIfContains == false) throw new LtInvalidStateException("The Property TestIfContains is not valid. Set TestIfContainsValid = true");
        return m_TestIfContains;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "TestIfContains", m_TestIfContains, value);
        m_IsValidTestIfContains = true;
        m_TestIfContains = value;
        this.NotifyPropertyChanged("TestIfContains");
      }
    }

    public bool IsValidTestIfContains
    {
       get { return m_IsValidTestIfContains; }
       // A change of validity resets the value to true, the metadata default, not to false.
       set { if (value != m_IsValidTestIfContains){ m_TestIfContains = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse); m_IsValidTestIfContains = value; }}
    }

    protected Enumerations.ConditionOperatorEnum m_TestOperator;
    protected bool m_IsValidTestOperator;

    [AttributeInfoEnum("TestOperator", "", "IsValidTestOperator", typeof(Enumerations), "ConditionOperatorEnumFromString", "ConditionOperatorEnumToString","EQUAL")]
    public Enumerations.ConditionOperatorEnum TestOperator
    {
      get 
      {
        if (m_IsValidTestOperator == false) throw new LtInvalidStateException("The Property TestOperator is not valid. Set TestOperatorValid = true");
        return m_TestOperator;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "TestOperator", m_TestOperator, value);
        m_TestOperator = value;
        m_IsValidTestOperator = true;
        this.NotifyPropertyChanged("TestOperator");
      }
    }

    public bool IsValidTestOperator
    {
       get { return m_IsValidTestOperator; }
       // A change of validity resets the operator to EQUAL, matching Init and the metadata
       // default.
       set { if (value != m_IsValidTestOperator){ m_TestOperator = Enumerations.ConditionOperatorEnum.EQUAL; m_IsValidTestOperator = value; }}
    }

    public override String Namespace
    {
      get
      {
        return "http://www.zalrevel.com/Scenario";
      }
    }

    /// <summary>
    /// Returns self
    /// </summary>
    override public XmlObjectBase GetBase()
    {
      // No wrapper is involved, so callers get back the same reference they called on.
      return this;
    }
  }
}
