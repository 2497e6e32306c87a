/*
 * Models three XML-bound records: a condition element that carries transition, truth, timing,
 * timer and route settings, plus optional description, response, amount and concentration
 * children; an amount record with an operator, a number, a weight-relative flag and an equality
 * tolerance; and a concentration record with a value and two unit strings. Each class sets its
 * element name in a constructor and then fills its defaults in Init. Clone builds a fresh
 * instance, copies value fields and deep-clones child elements. Optional attributes keep a value
 * beside an IsValid flag, and their getter throws while the flag is false. Data-property setters
 * report the old and new value to the shared undo manager, store the value, then raise a
 * property-change notification.
 */
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace Zalrevel.ScenarioFileLib
{
    using System;
    using LiquidTechnologies.Runtime;

/// <summary>
/// Condition record that groups a transition target, a truth rule with hold time and timeout,
/// optional timer and route identifiers, and optional amount and concentration sub-records. Common
/// XML behaviour comes from XmlCommonBase, and the class is also usable through IDrugConditionType.
/// </summary>
[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "DrugAmountConditionType", @"http://www.zalrevel.com/Scenario",true , true, false)]
    public class DrugAmountConditionType : Zalrevel.ScenarioFile.XmlCommonBase, IDrugConditionType
{
    /// <summary>
    /// Both constructors run this after _elementName is set, so every field starts from its
    /// default: numeric attributes 0, enums NONE or WHEN_TRUE, strings empty and child elements
    /// null. TimerId and RouteEnumId start invalid, so reading either on a fresh object throws
    /// until it is assigned or its flag is set true. Transition, NextExecutionElementStorageId,
    /// MustBeTrueFor_Seconds, Timeout_Seconds and TypeOfTimeout start valid.
    /// </summary>
    override protected void Init()
    {
        // Writes zero to a shared static on every construction, including the one made inside
        // Clone; the field is not per instance.
        Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
        m_Transition = TransitionEnum.NONE;
        m_IsValidTransition = true;
        // The default is parsed from the text "0" with collapse rules, matching the default named
        // in the property's attribute metadata, so the field holds 0.
        m_NextExecutionElementStorageId = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidNextExecutionElementStorageId = true;
        m_Description = null;
        m_Response=null;
        // IdToTest is a required attribute with no validity flag, so it starts as an empty string
        // rather than null and its getter never throws.
        m_IdToTest = "";
        m_TrueWhen = TrueWhenEnum.WHEN_TRUE;
        m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidMustBeTrueFor_Seconds = true;
        m_Timeout_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidTimeout_Seconds = true;
        m_TypeOfTimeout = TimeoutEnum.NONE;
        m_IsValidTypeOfTimeout = true;
        m_TimerId = "";
        m_IsValidTimerId = false;
        m_RouteEnumId = "";
        m_IsValidRouteEnumId = false;
        m_Amount=null;
        m_Concentration=null;
    }
    /// <summary>
    /// Each optional attribute is a value field paired with an m_IsValid flag; the value only
    /// counts as present while its flag is true.
    /// </summary>
    protected TransitionEnum m_Transition;
    protected bool m_IsValidTransition;
    protected bool m_IsValidNextExecutionElementStorageId;
    protected uint m_NextExecutionElementStorageId;
    /// <summary>
    /// Child elements are held by reference, and null means the element is absent from the record.
    /// </summary>
    protected TranslatableStringType m_Description;
    protected ResponseGroupType m_Response;
    protected string m_IdToTest;
    protected TrueWhenEnum m_TrueWhen;
    protected bool m_IsValidMustBeTrueFor_Seconds;
    protected uint m_MustBeTrueFor_Seconds;
    protected bool m_IsValidTimeout_Seconds;
    protected uint m_Timeout_Seconds;
    protected TimeoutEnum m_TypeOfTimeout;
    protected bool m_IsValidTypeOfTimeout;
    protected bool m_IsValidTimerId;
    protected string m_TimerId;
    protected bool m_IsValidRouteEnumId;
    protected string m_RouteEnumId;
    protected DrugAmountType m_Amount;
    protected DrugConcentrationType m_Concentration;

    /// <summary>
    /// The default constructor uses the type name as the element name, while the overload below
    /// lets a parent give the child a slot-specific name.
    /// </summary>
    public DrugAmountConditionType()
    {
        _elementName = "DrugAmountConditionType";
        Init();
    }
    public DrugAmountConditionType(string elementName)
    {
        _elementName = elementName;
        Init();
    }
    /// <summary>
    /// Constructs a new instance under the same element name, which runs Init, then overwrites
    /// every field so the copy matches the source, flags included. Each non-null child is cloned
    /// through its own Clone, so the copy never shares its description, response, amount or
    /// concentration objects with the source, and later edits to one do not reach the other.
    /// </summary>
    public override Object Clone()
    {
        DrugAmountConditionType newObj = new DrugAmountConditionType(_elementName);
        newObj.m_Transition = this.m_Transition;
        newObj.m_IsValidTransition = this.m_IsValidTransition;
        newObj.m_NextExecutionElementStorageId = this.m_NextExecutionElementStorageId;
        newObj.m_IsValidNextExecutionElementStorageId = this.m_IsValidNextExecutionElementStorageId;
        newObj.m_Description = null;
        if (m_Description != null)
            newObj.m_Description = (TranslatableStringType)((XmlObjectBase)this.m_Description).Clone();
        newObj.m_Response = null;
        if (m_Response != null)
            newObj.m_Response = (ResponseGroupType)((XmlObjectBase)this.m_Response).Clone();
        newObj.m_IdToTest = this.m_IdToTest;
        newObj.m_TrueWhen = this.m_TrueWhen;
        newObj.m_MustBeTrueFor_Seconds = this.m_MustBeTrueFor_Seconds;
        newObj.m_IsValidMustBeTrueFor_Seconds = this.m_IsValidMustBeTrueFor_Seconds;
        newObj.m_Timeout_Seconds = this.m_Timeout_Seconds;
        newObj.m_IsValidTimeout_Seconds = this.m_IsValidTimeout_Seconds;
        newObj.m_TypeOfTimeout = this.m_TypeOfTimeout;
        newObj.m_IsValidTypeOfTimeout = this.m_IsValidTypeOfTimeout;
        newObj.m_TimerId = this.m_TimerId;
        newObj.m_IsValidTimerId = this.m_IsValidTimerId;
        newObj.m_RouteEnumId = this.m_RouteEnumId;
        newObj.m_IsValidRouteEnumId = this.m_IsValidRouteEnumId;
        newObj.m_Amount = null;
        if (m_Amount != null)
            newObj.m_Amount = (DrugAmountType)((XmlObjectBase)this.m_Amount).Clone();
        newObj.m_Concentration = null;
        if (m_Concentration != null)
            newObj.m_Concentration = (DrugConcentrationType)((XmlObjectBase)this.m_Concentration).Clone();
        return newObj;
    }
    protected override string TargetNamespace
    {
        get { return @"http://www.zalrevel.com/Scenario"; }
    }

    /// <summary>
    /// The metadata ties the property to its XML attribute name, to the IsValidTransition property
    /// that guards it, to the Enumerations methods that convert the enum to and from text, and to
    /// the default NONE.
    /// </summary>
    [AttributeInfoEnumAttribute("Transition","", "IsValidTransition", typeof(Enumerations), "TransitionEnumFromString", "TransitionEnumToString", "NONE")]    
    public TransitionEnum Transition
    {
        // Throws LtInvalidStateException instead of returning a default while the attribute is
        // marked absent, so callers reading an optional value check IsValidTransition first.
        get
        {
            if (!m_IsValidTransition)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
            return m_Transition;
        }
        // The undo manager receives the old value before it is overwritten. The flag is then
        // forced true, so assigning any value, even NONE, marks the attribute present.
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "Transition", m_Transition, value);            
            m_Transition = value;
            m_IsValidTransition = true;
            NotifyPropertyChanged("Transition");   
        }
    }
    /// <summary>
    /// Changing the flag in either direction resets the value to NONE, and setting it to its
    /// current state does nothing. Example: with Transition set to a value other than NONE and the
    /// flag true, setting the flag false stores NONE. Setting it true again reads NONE, not the
    /// earlier value. This setter records no undo step and raises no change notification.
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
                m_Transition = TransitionEnum.NONE;
                m_IsValidTransition = value;
            }
        }
    }

    [AttributeInfoPrimitiveAttribute("NextExecutionElementStorageId","", "IsValidNextExecutionElementStorageId", Conversions.ConversionType.type_ui4, null ,WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0" )]    
    public uint NextExecutionElementStorageId
    {
        get
        {
            if (!m_IsValidNextExecutionElementStorageId)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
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
    /// <summary>
    /// Toggling resets the id to 0. With the id at 42 and the flag true, setting the flag false
    /// stores 0 and makes the getter throw. Setting the flag true afterwards reads 0, not 42.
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
                m_NextExecutionElementStorageId = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
                m_IsValidNextExecutionElementStorageId = value;
            }
        }
    }
    /// <summary>
    /// Optional child element; its getter returns null when absent instead of throwing, unlike the
    /// flagged attributes.
    /// </summary>
    [ElementInfoSeqClsOptAttribute("Description","",XmlObjectBase.XmlElementType.Element,typeof(TranslatableStringType))]    
    public TranslatableStringType Description
    {
        get
        {
            return m_Description;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);            
            // Null clears the slot without renaming anything. A non-null child is first given the
            // name Description through the base SetElementName and then stored by reference, so
            // the caller's object becomes part of this record.
            if (value == null)
                m_Description = null;
            else
            {
                base.SetElementName(value, "Description");
                m_Description = value;
            }
            NotifyPropertyChanged("Description");            
        }
    }
    [ElementInfoSeqClsOptAttribute("Response","",XmlObjectBase.XmlElementType.Element,typeof(ResponseGroupType))]    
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
                base.SetElementName(value, "Response");
                m_Response = value;
            }
            NotifyPropertyChanged("Response");            
        }
    }

    /// <summary>
    /// Required string attribute with the Preserve whitespace rule and no validity property.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("IdToTest","", Conversions.ConversionType.type_string, null ,WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]    
    public string IdToTest
    {
        get
        {
            return m_IdToTest;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "IdToTest", m_IdToTest, value);            
            // The undo manager was given the raw incoming string above, while the stored value is
            // the one returned by WhitespaceUtils.Preserve.
            value = WhitespaceUtils.Preserve(value);
            m_IdToTest = value;
            NotifyPropertyChanged("IdToTest");            
        }
    }

    /// <summary>
    /// Required enum with no validity flag; it starts at WHEN_TRUE from Init, and its getter never
    /// throws.
    /// </summary>
    [AttributeInfoEnumAttribute("TrueWhen","", typeof(Enumerations), "TrueWhenEnumFromString", "TrueWhenEnumToString", null)]    
    public TrueWhenEnum TrueWhen
    {
        get
        {
            return m_TrueWhen;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "TrueWhen", m_TrueWhen, value);            
            m_TrueWhen = value;
            NotifyPropertyChanged("TrueWhen");            
        }
    }

    /// <summary>
    /// Stored as an unsigned 32-bit value, so a negative duration cannot be held; the default is 0.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("MustBeTrueFor_Seconds","", "IsValidMustBeTrueFor_Seconds", Conversions.ConversionType.type_ui4, null ,WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0" )]    
    public uint MustBeTrueFor_Seconds
    {
        get
        {
            if (!m_IsValidMustBeTrueFor_Seconds)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MustBeTrueFor_Seconds is not valid. Set MustBeTrueFor_SecondsValid = true");
            return m_MustBeTrueFor_Seconds;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "MustBeTrueFor_Seconds", m_MustBeTrueFor_Seconds, value);            
            m_IsValidMustBeTrueFor_Seconds = true;
            m_MustBeTrueFor_Seconds = value;
            NotifyPropertyChanged("MustBeTrueFor_Seconds");   
        }
    }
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
                m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
                m_IsValidMustBeTrueFor_Seconds = value;
            }
        }
    }

    /// <summary>
    /// Timeout_Seconds and TypeOfTimeout each have their own flag, so one can be present while the
    /// other is absent.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("Timeout_Seconds","", "IsValidTimeout_Seconds", Conversions.ConversionType.type_ui4, null ,WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0" )]    
    public uint Timeout_Seconds
    {
        get
        {
            if (!m_IsValidTimeout_Seconds)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Timeout_Seconds is not valid. Set Timeout_SecondsValid = true");
            return m_Timeout_Seconds;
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
            // Toggling resets the timeout to 0 and leaves TypeOfTimeout untouched.
            if (value != m_IsValidTimeout_Seconds)
            {
                m_Timeout_Seconds = Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
                m_IsValidTimeout_Seconds = value;
            }
        }
    }

    [AttributeInfoEnumAttribute("TypeOfTimeout","", "IsValidTypeOfTimeout", typeof(Enumerations), "TimeoutEnumFromString", "TimeoutEnumToString", "NONE")]    
    public TimeoutEnum TypeOfTimeout
    {
        get
        {
            if (!m_IsValidTypeOfTimeout)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property TypeOfTimeout is not valid. Set TypeOfTimeoutValid = true");
            return m_TypeOfTimeout;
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
            // Toggling resets the timeout kind to NONE and leaves Timeout_Seconds untouched.
            if (value != m_IsValidTypeOfTimeout)
            {
                m_TypeOfTimeout = TimeoutEnum.NONE;
                m_IsValidTypeOfTimeout = value;
            }
        }
    }

    /// <summary>
    /// Starts invalid. The first assignment, even of an empty string, makes the attribute present
    /// and lets the getter return.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("TimerId","", "IsValidTimerId", Conversions.ConversionType.type_string, null ,WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]    
    public string TimerId
    {
        get
        {
            if (!m_IsValidTimerId)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property TimerId is not valid. Set TimerIdValid = true");
            return m_TimerId;
        }
        set
        {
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
            // Toggling the flag resets the id to an empty string, so marking it valid without
            // assigning yields "" as the present value.
            if (value != m_IsValidTimerId)
            {
                m_TimerId = "";
                m_IsValidTimerId = value;
            }
        }
    }

    /// <summary>
    /// Behaves like TimerId: it starts invalid, any assignment marks it present, and the value
    /// passes through Preserve before it is stored.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("RouteEnumId","", "IsValidRouteEnumId", Conversions.ConversionType.type_string, null ,WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]    
    public string RouteEnumId
    {
        get
        {
            if (!m_IsValidRouteEnumId)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property RouteEnumId is not valid. Set RouteEnumIdValid = true");
            return m_RouteEnumId;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "RouteEnumId", m_RouteEnumId, value);            
            value = WhitespaceUtils.Preserve(value);
            m_IsValidRouteEnumId = true;
            m_RouteEnumId = value;
            NotifyPropertyChanged("RouteEnumId");   
        }
    }
    public bool IsValidRouteEnumId
    {
        get
        {
            return m_IsValidRouteEnumId;
        }
        set
        {
            if (value != m_IsValidRouteEnumId)
            {
                m_RouteEnumId = "";
                m_IsValidRouteEnumId = value;
            }
        }
    }
    /// <summary>
    /// Amount and Concentration are independent optional children. Nothing in this class requires
    /// either one or stops both from being set.
    /// </summary>
    [ElementInfoSeqClsOptAttribute("Amount","",XmlObjectBase.XmlElementType.Element,typeof(DrugAmountType))]    
    public DrugAmountType Amount
    {
        get
        {
            return m_Amount;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "Amount", m_Amount, value);            
            if (value == null)
                m_Amount = null;
            else
            {
                // Renames the incoming amount record to Amount before storing it, so a
                // DrugAmountType built under its default name takes on this slot's name.
                base.SetElementName(value, "Amount");
                m_Amount = value;
            }
            NotifyPropertyChanged("Amount");            
        }
    }
    [ElementInfoSeqClsOptAttribute("Concentration","",XmlObjectBase.XmlElementType.Element,typeof(DrugConcentrationType))]    
    public DrugConcentrationType Concentration
    {
        get
        {
            return m_Concentration;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "Concentration", m_Concentration, value);            
            if (value == null)
                m_Concentration = null;
            else
            {
                base.SetElementName(value, "Concentration");
                m_Concentration = value;
            }
            NotifyPropertyChanged("Concentration");            
        }
    }

    /// <summary>
    /// Returns the same fixed namespace string as TargetNamespace.
    /// </summary>
    public override string Namespace
    {
        get { return @"http://www.zalrevel.com/Scenario"; }
    }
    /// <summary>
    /// Returns this instance typed as the runtime base class.
    /// </summary>
    public override XmlObjectBase GetBase()
    {
        return (XmlObjectBase)this;
    }
}
/// <summary>
/// Amount record made of a comparison operator, a numeric value, an optional weight-relative flag
/// and an optional equality tolerance. It has no child elements.
/// </summary>
[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "DrugAmountType", @"http://www.zalrevel.com/Scenario",true , false, false)]
    public class DrugAmountType : Zalrevel.ScenarioFile.XmlCommonBase
{
    /// <summary>
    /// Both optional attributes start valid (false and 0), so a fresh instance can be read without
    /// any property throwing.
    /// </summary>
    override protected void Init()
    {
        Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
        m_TestOperator = ConditionOperatorEnum.EQUAL;
        m_DoubleValue = 0;
        m_IsRelativePatientWeight = Conversions.booleanFromString("false",WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidIsRelativePatientWeight = true;
        m_EqualTolerance = Conversions.r8FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidEqualTolerance = true;
    }
    protected ConditionOperatorEnum m_TestOperator;
    /// <summary>
    /// DoubleValue is a required attribute with no validity flag.
    /// </summary>
    protected double m_DoubleValue;
    protected bool m_IsValidIsRelativePatientWeight;
    protected bool m_IsRelativePatientWeight;
    protected bool m_IsValidEqualTolerance;
    protected double m_EqualTolerance;

    public DrugAmountType()
    {
        _elementName = "DrugAmountType";
        Init();
    }
    public DrugAmountType(string elementName)
    {
        _elementName = elementName;
        Init();
    }
    /// <summary>
    /// All fields are value types, so copying them field by field gives a fully independent copy.
    /// </summary>
    public override Object Clone()
    {
        DrugAmountType newObj = new DrugAmountType(_elementName);
        newObj.m_TestOperator = this.m_TestOperator;
        newObj.m_DoubleValue = this.m_DoubleValue;
        newObj.m_IsRelativePatientWeight = this.m_IsRelativePatientWeight;
        newObj.m_IsValidIsRelativePatientWeight = this.m_IsValidIsRelativePatientWeight;
        newObj.m_EqualTolerance = this.m_EqualTolerance;
        newObj.m_IsValidEqualTolerance = this.m_IsValidEqualTolerance;
        return newObj;
    }
    protected override string TargetNamespace
    {
        get { return @"http://www.zalrevel.com/Scenario"; }
    }

    /// <summary>
    /// Required enum with no flag; the default EQUAL comes from Init.
    /// </summary>
    [AttributeInfoEnumAttribute("TestOperator","", typeof(Enumerations), "ConditionOperatorEnumFromString", "ConditionOperatorEnumToString", null)]    
    public ConditionOperatorEnum TestOperator
    {
        get
        {
            return m_TestOperator;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "TestOperator", m_TestOperator, value);            
            m_TestOperator = value;
            NotifyPropertyChanged("TestOperator");            
        }
    }

    /// <summary>
    /// Stored as a double with no range check, so NaN, infinities or negatives are kept as given.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("DoubleValue","", Conversions.ConversionType.type_r8, null ,WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]    
    public double DoubleValue
    {
        get
        {
            return m_DoubleValue;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "DoubleValue", m_DoubleValue, value);            
            m_DoubleValue = value;
            NotifyPropertyChanged("DoubleValue");   
        }
    }

    /// <summary>
    /// The metadata names the boolean conversion and the default "false", which Init also uses.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("IsRelativePatientWeight","", "IsValidIsRelativePatientWeight", Conversions.ConversionType.type_boolean, null ,WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false" )]    
    public bool IsRelativePatientWeight
    {
        get
        {
            if (!m_IsValidIsRelativePatientWeight)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property IsRelativePatientWeight is not valid. Set IsRelativePatientWeightValid = true");
            return m_IsRelativePatientWeight;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "IsRelativePatientWeight", m_IsRelativePatientWeight, value);            
            m_IsValidIsRelativePatientWeight = true;
            m_IsRelativePatientWeight = value;
            NotifyPropertyChanged("IsRelativePatientWeight");   
        }
    }
    public bool IsValidIsRelativePatientWeight
    {
        get
        {
            return m_IsValidIsRelativePatientWeight;
        }
        set
        {
            // Toggling resets the value to false. With the value true and the flag true, setting
            // the flag false stores false, and setting it true again reads false.
            if (value != m_IsValidIsRelativePatientWeight)
            {
                m_IsRelativePatientWeight = Conversions.booleanFromString("false",WhitespaceUtils.WhitespaceRule.Collapse);
                m_IsValidIsRelativePatientWeight = value;
            }
        }
    }

    /// <summary>
    /// No sign or range check is made, so a negative tolerance is stored as given.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("EqualTolerance","", "IsValidEqualTolerance", Conversions.ConversionType.type_r8, null ,WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0" )]    
    public double EqualTolerance
    {
        get
        {
            if (!m_IsValidEqualTolerance)
                throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property EqualTolerance is not valid. Set EqualToleranceValid = true");
            return m_EqualTolerance;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "EqualTolerance", m_EqualTolerance, value);            
            m_IsValidEqualTolerance = true;
            m_EqualTolerance = value;
            NotifyPropertyChanged("EqualTolerance");   
        }
    }
    public bool IsValidEqualTolerance
    {
        get
        {
            return m_IsValidEqualTolerance;
        }
        set
        {
            // Toggling resets the tolerance to 0, parsed from the text "0".
            if (value != m_IsValidEqualTolerance)
            {
                m_EqualTolerance = Conversions.r8FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
                m_IsValidEqualTolerance = value;
            }
        }
    }

    public override string Namespace
    {
        get { return @"http://www.zalrevel.com/Scenario"; }
    }
    public override XmlObjectBase GetBase()
    {
        return (XmlObjectBase)this;
    }
}
/// <summary>
/// Concentration record made of a numeric value and two unit strings. None has a validity flag, so
/// every getter returns without throwing.
/// </summary>
[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "DrugConcentrationType", @"http://www.zalrevel.com/Scenario",true , false, false)]
    public class DrugConcentrationType : Zalrevel.ScenarioFile.XmlCommonBase
{
    /// <summary>
    /// Units start as empty strings rather than null.
    /// </summary>
    override protected void Init()
    {
        Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
        m_ConcentrationValue = 0;
        m_DividendUnit = "";
        m_DivisorUnit = "";
    }
    protected double m_ConcentrationValue;
    protected string m_DividendUnit;
    protected string m_DivisorUnit;

    public DrugConcentrationType()
    {
        _elementName = "DrugConcentrationType";
        Init();
    }
    public DrugConcentrationType(string elementName)
    {
        _elementName = elementName;
        Init();
    }
    /// <summary>
    /// Strings are copied by reference, which is enough because .NET strings are immutable.
    /// </summary>
    public override Object Clone()
    {
        DrugConcentrationType newObj = new DrugConcentrationType(_elementName);
        newObj.m_ConcentrationValue = this.m_ConcentrationValue;
        newObj.m_DividendUnit = this.m_DividendUnit;
        newObj.m_DivisorUnit = this.m_DivisorUnit;
        return newObj;
    }
    protected override string TargetNamespace
    {
        get { return @"http://www.zalrevel.com/Scenario"; }
    }

    /// <summary>
    /// Zero and negative concentrations are accepted, since the setter makes no check.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("ConcentrationValue","", Conversions.ConversionType.type_r8, null ,WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]    
    public double ConcentrationValue
    {
        get
        {
            return m_ConcentrationValue;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "ConcentrationValue", m_ConcentrationValue, value);            
            m_ConcentrationValue = value;
            NotifyPropertyChanged("ConcentrationValue");   
        }
    }

    /// <summary>
    /// Free text with the Preserve rule; the setter does not check it against any list of units.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("DividendUnit","", Conversions.ConversionType.type_string, null ,WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]    
    public string DividendUnit
    {
        get
        {
            return m_DividendUnit;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "DividendUnit", m_DividendUnit, value);            
            value = WhitespaceUtils.Preserve(value);
            m_DividendUnit = value;
            NotifyPropertyChanged("DividendUnit");   
        }
    }

    /// <summary>
    /// Same handling as DividendUnit: raw text goes to the undo manager, and the preserved text is
    /// stored.
    /// </summary>
    [AttributeInfoPrimitiveAttribute("DivisorUnit","", Conversions.ConversionType.type_string, null ,WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]    
    public string DivisorUnit
    {
        get
        {
            return m_DivisorUnit;
        }
        set
        {
            UndoManagerAccess.UndoManager.OnChanged(this, "DivisorUnit", m_DivisorUnit, value);            
            value = WhitespaceUtils.Preserve(value);
            m_DivisorUnit = value;
            NotifyPropertyChanged("DivisorUnit");   
        }
    }

    public override string Namespace
    {
        get { return @"http://www.zalrevel.com/Scenario"; }
    }
    public override XmlObjectBase GetBase()
    {
        return (XmlObjectBase)this;
    }
}
}
