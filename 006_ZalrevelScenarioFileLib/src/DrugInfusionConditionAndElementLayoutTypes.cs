/*
 * Keeps four XML-mapped object types in memory: a drug infusion condition, a list of element
 * layouts, a single layout, and a layout extension that wraps one wildcard XML element. Each XML
 * attribute and child element has a protected field and a public property, and the attributes on
 * each property give its XML name, conversion, whitespace rule and default text. Every setter
 * first reports the old and new values to the shared UndoManager, then stores the value and raises
 * NotifyPropertyChanged with the property name. Optional attributes pair their value field with an
 * m_IsValid flag: the getter throws while the flag is false, and any set makes the flag true. The
 * layout types nest: ElementLayoutsType owns a collection of ElementLayoutType objects, each
 * owning a mandatory SizeLocationType and an optional ElementLayoutExtensionType. Clone copies
 * each child object through its own Clone, so a copy never shares a child with its source.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using LiquidTechnologies.Runtime;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace Zalrevel.ScenarioFileLib {
//**************************************************
// Drug Infusion Condition Type
//**************************************************
/// <summary>Drug Infusion Condition Type complex including attribute and element properties. <br />XML Namespace is: http://www.zalrevel.com/Scenario</summary>
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "DrugInfusionConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
public class DrugInfusionConditionType : Zalrevel.ScenarioFile.XmlCommonBase, IDrugConditionType, XmlObjectInterface, ICloneable, ISimpleConditionType, IConditionType
{
	/// <summary>Attribute Transition</summary>
	protected Zalrevel.ScenarioFileLib.Enumerations.TransitionEnum		 m_Transition;
	/// <summary>
	/// Each m_IsValid flag paired with an attribute field records whether that optional attribute
	/// is present. While the flag is false the public getter throws LtInvalidStateException, and
	/// the field holds only a placeholder default.
	/// </summary>
	protected bool		 m_IsValidTransition;

	/// <summary>Attribute NextExecutionElementStorageId</summary>
	protected uint		 m_NextExecutionElementStorageId;
	protected bool		 m_IsValidNextExecutionElementStorageId;

	/// <summary>Element Description</summary>
	protected TranslatableStringType		 m_Description;

	/// <summary>Element Response</summary>
	protected ResponseGroupType		 m_Response;
	/// <summary>
	/// IdToTest has no validity flag, so it can always be read. Init sets it to an empty string
	/// rather than marking it absent.
	/// </summary>
	protected string		 m_IdToTest;

	/// <summary>Attribute TrueWhen</summary>
	protected Zalrevel.ScenarioFileLib.Enumerations.TrueWhenEnum		 m_TrueWhen;

	/// <summary>Attribute MustBeTrueFor_Seconds</summary>
	protected uint		 m_MustBeTrueFor_Seconds;
	protected bool		 m_IsValidMustBeTrueFor_Seconds;

	/// <summary>Attribute Timeout_Seconds</summary>
	protected uint		 m_Timeout_Seconds;
	protected bool		 m_IsValidTimeout_Seconds;

	/// <summary>Attribute TypeOfTimeout</summary>
	protected Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum		 m_TypeOfTimeout;
	protected bool		 m_IsValidTypeOfTimeout;

	/// <summary>Attribute TimerId</summary>
	protected string		 m_TimerId;
	/// <summary>
	/// TimerId and RouteEnumId are the two flagged attributes of this type whose flags Init sets to
	/// false. Reading either on a fresh object throws until a value is assigned.
	/// </summary>
	protected bool		 m_IsValidTimerId;

	/// <summary>Attribute RouteEnumId</summary>
	protected string		 m_RouteEnumId;
	protected bool		 m_IsValidRouteEnumId;

	/// <summary>Attribute WhenStarted</summary>
	protected bool		 m_WhenStarted;

	/// <summary>
	/// The parameterless constructor uses the type name as the element name. Init then sets every
	/// field to its default.
	/// </summary>
	public DrugInfusionConditionType() : 
		base()
	{
		_elementName = "DrugInfusionConditionType";
		Init();
	}

	/// <summary>
	/// This overload lets an owning object choose the element name this instance is written under.
	/// Init still runs afterwards, so the result differs from the default constructor only in
	/// _elementName.
	/// </summary>
	public DrugInfusionConditionType(String elementName) : 
		base()
	{
		_elementName = elementName;
		Init();
	}

	/// <summary>Set default values to this DrugInfusionConditionType object</summary>
	protected override void Init()
	{
		Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
		// Flagged attributes that have a default start as valid and hold that default. A new
		// object therefore reads Transition and TypeOfTimeout as NONE, and all three second counts
		// and NextExecutionElementStorageId as 0, without any setter call.
		this.m_Transition = Enumerations.TransitionEnum.NONE;
		m_IsValidTransition = true;
		// Numeric defaults come from parsing the text "0" with the collapse whitespace rule. This
		// is the same default text listed in the property's attribute info, so Init and the
		// metadata agree.
		this.m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
		m_IsValidNextExecutionElementStorageId = true;
		// Description and Response are optional child elements and start as null. No child object
		// is created until one is assigned.
		this.m_Description = null;
		this.m_Response = null;
		this.m_IdToTest = "";
		this.m_TrueWhen = Enumerations.TrueWhenEnum.WHEN_TRUE;
		this.m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
		m_IsValidMustBeTrueFor_Seconds = true;
		this.m_Timeout_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
		m_IsValidTimeout_Seconds = true;
		this.m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
		m_IsValidTypeOfTimeout = true;
		this.m_TimerId = "";
		m_IsValidTimerId = false;
		this.m_RouteEnumId = "";
		m_IsValidRouteEnumId = false;
		this.m_WhenStarted = false;
	}

	/// <summary>Create a clone of this DrugInfusionConditionType object</summary>
	public override object Clone()
	{
		// Clone builds the copy through the named constructor, so Init runs first. Every field is
		// then overwritten with this object's state, including the validity flags, so an absent
		// attribute stays absent in the copy.
		DrugInfusionConditionType newObject = new DrugInfusionConditionType(_elementName);
		newObject.m_Transition = m_Transition;
		newObject.m_IsValidTransition = m_IsValidTransition;
		newObject.m_NextExecutionElementStorageId = m_NextExecutionElementStorageId;
		newObject.m_IsValidNextExecutionElementStorageId = m_IsValidNextExecutionElementStorageId;
		// Child elements are copied through their own Clone, so the copy and the original never
		// share a mutable child. A null child stays null.
		newObject.m_Description = null;
		if (m_Description != null) newObject.m_Description = (TranslatableStringType)m_Description.Clone();
		newObject.m_Response = null;
		if (m_Response != null) newObject.m_Response = (ResponseGroupType)m_Response.Clone();
		// String fields are shared by reference. This has no effect on independence because .NET
		// strings cannot be changed in place.
		newObject.m_IdToTest = m_IdToTest;
		newObject.m_TrueWhen = m_TrueWhen;
		newObject.m_MustBeTrueFor_Seconds = m_MustBeTrueFor_Seconds;
		newObject.m_IsValidMustBeTrueFor_Seconds = m_IsValidMustBeTrueFor_Seconds;
		newObject.m_Timeout_Seconds = m_Timeout_Seconds;
		newObject.m_IsValidTimeout_Seconds = m_IsValidTimeout_Seconds;
		newObject.m_TypeOfTimeout = m_TypeOfTimeout;
		newObject.m_IsValidTypeOfTimeout = m_IsValidTypeOfTimeout;
		newObject.m_TimerId = m_TimerId;
		newObject.m_IsValidTimerId = m_IsValidTimerId;
		newObject.m_RouteEnumId = m_RouteEnumId;
		newObject.m_IsValidRouteEnumId = m_IsValidRouteEnumId;
		newObject.m_WhenStarted = m_WhenStarted;
		return (DrugInfusionConditionType) newObject;
	}

	/// <summary>The namespace property (http://www.zalrevel.com/Scenario) </summary>
	/// <value>Returns the target namespace of this object </value>
	protected override string TargetNamespace
	{
		get
		{
			return "http://www.zalrevel.com/Scenario";
		}
	}

	/// <summary>Method to get the m_Transition attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoEnum("Transition", "", "IsValidTransition", typeof(Enumerations), "TransitionEnumFromString", "TransitionEnumToString", "NONE")]
	public Zalrevel.ScenarioFileLib.Enumerations.TransitionEnum Transition
	{
		get
		{ 
			// Absent-attribute guard: callers should check IsValidTransition before reading if the
			// attribute may be missing.
			if (!m_IsValidTransition) throw new LtInvalidStateException("The Property Transition is not valid. " + "Set TransitionValid = true");
			return this.m_Transition;
		}
		set
		{ 
			// The undo manager receives the previous field value before the assignment. The flag
			// is then forced to true, because assigning any value, even NONE, makes the attribute
			// present.
			UndoManagerAccess.UndoManager.OnChanged(this, "Transition", this.m_Transition, value);
			this.m_Transition = value;
			m_IsValidTransition = true;
			NotifyPropertyChanged("Transition");
		}
	}
	/// <summary>
	/// The flag setter acts only when the value changes. In either direction it resets the field to
	/// NONE, so clearing and then restoring validity reads NONE, not the earlier value. It records
	/// no undo entry and raises no change notification.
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
				this.m_Transition = Enumerations.TransitionEnum.NONE;
				m_IsValidTransition = value;
			}
		}
	}

	/// <summary>Method to get the m_NextExecutionElementStorageId attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId", Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1L, -1L, -1L, "0")]
	public uint NextExecutionElementStorageId
	{
		get
		{ 
			if (!m_IsValidNextExecutionElementStorageId) throw new LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. " + "Set NextExecutionElementStorageIdValid = true");
			return this.m_NextExecutionElementStorageId;
		}
		set
		{ 
			// This setter sets the flag before the value, while the Transition setter does the
			// reverse. Both steps are plain assignments, so the order has no visible effect.
			UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", this.m_NextExecutionElementStorageId, value);
			m_IsValidNextExecutionElementStorageId = true;
			this.m_NextExecutionElementStorageId = value;
			NotifyPropertyChanged("NextExecutionElementStorageId");
		}
	}
	public bool IsValidNextExecutionElementStorageId
	{
		get
		{
			return m_IsValidNextExecutionElementStorageId;
		}
		set
		{
			// Example: with NextExecutionElementStorageId at 7, setting the flag to false stores
			// 0. Setting it back to true leaves 0, so a later read returns 0, not 7.
			if (value != m_IsValidNextExecutionElementStorageId)
			{
				this.m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
				m_IsValidNextExecutionElementStorageId = value;
			}
		}
	}

	/// <summary>Method for Get'ing the m_Description element</summary>
	/// <value>Optional Element</value>
	[ElementInfoSeqClsOpt("Description", "", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]
	public TranslatableStringType Description
	{
		get
		{ 
			
			return this.m_Description;
		}
		set
		{ 
			// Only the reference swap is recorded for undo. The assigned child is stored as-is,
			// not copied, so later edits made through the caller's reference show up here.
			UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
			if (value == null) m_Description = null;
			else
			{
				// SetElementName renames the assigned child so it is written as Description,
				// whatever name it was constructed with. A null value skips this and simply clears
				// the element.
				SetElementName(value, "Description");
				m_Description = value;
			}
			this.NotifyPropertyChanged("Description");
		}
	}

	/// <summary>Method for Get'ing the m_Response element</summary>
	/// <value>Optional Element</value>
	[ElementInfoSeqClsOpt("Response", "", XmlObjectBase.XmlElementType.Element, typeof(ResponseGroupType))]
	public ResponseGroupType Response
	{
		get
		{ 
			
			return this.m_Response;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "Response", this.m_Response, value);
			if (value == null) m_Response = null;
			else
			{
				// Same renaming rule as Description: a ResponseGroupType built under any element
				// name is written as Response once assigned here.
				SetElementName(value, "Response");
				m_Response = value;
			}
			this.NotifyPropertyChanged("Response");
		}
	}

	/// <summary>Method to get the m_IdToTest attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("IdToTest", "", Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1L, -1L, -1L, null)]
	public string IdToTest
	{
		get
		{ 
			return this.m_IdToTest;
		}
		set
		{ 
			// The undo manager receives the incoming value before WhitespaceUtils.Preserve runs.
			// The field stores Preserve's result.
			UndoManagerAccess.UndoManager.OnChanged(this, "IdToTest", this.m_IdToTest, value);
			value = WhitespaceUtils.Preserve(value);
			this.m_IdToTest = value;
			NotifyPropertyChanged("IdToTest");
		}
	}

	/// <summary>Method to get the m_TrueWhen attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoEnum("TrueWhen", "", typeof(Enumerations), "TrueWhenEnumFromString", "TrueWhenEnumToString", null)]
	public Zalrevel.ScenarioFileLib.Enumerations.TrueWhenEnum TrueWhen
	{
		get
		{ 
			// TrueWhen has no validity flag. It defaults to WHEN_TRUE in Init and can always be
			// read.
			return this.m_TrueWhen;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "TrueWhen", this.m_TrueWhen, value);
			this.m_TrueWhen = value;
			NotifyPropertyChanged("TrueWhen");
		}
	}

	/// <summary>Method to get the m_MustBeTrueFor_Seconds attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("MustBeTrueFor_Seconds", "", "IsValidMustBeTrueFor_Seconds", Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1L, -1L, -1L, "0")]
	public uint MustBeTrueFor_Seconds
	{
		get
		{ 
			if (!m_IsValidMustBeTrueFor_Seconds) throw new LtInvalidStateException("The Property MustBeTrueFor_Seconds is not valid. " + "Set MustBeTrueFor_SecondsValid = true");
			return this.m_MustBeTrueFor_Seconds;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "MustBeTrueFor_Seconds", this.m_MustBeTrueFor_Seconds, value);
			m_IsValidMustBeTrueFor_Seconds = true;
			this.m_MustBeTrueFor_Seconds = value;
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
				// Resetting through the flag stores 0 regardless of direction. Example:
				// MustBeTrueFor_Seconds of 30, flag cleared, then set, reads 0.
				this.m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
				m_IsValidMustBeTrueFor_Seconds = value;
			}
		}
	}

	/// <summary>Method to get the m_Timeout_Seconds attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("Timeout_Seconds", "", "IsValidTimeout_Seconds", Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1L, -1L, -1L, "0")]
	public uint Timeout_Seconds
	{
		get
		{ 
			if (!m_IsValidTimeout_Seconds) throw new LtInvalidStateException("The Property Timeout_Seconds is not valid. " + "Set Timeout_SecondsValid = true");
			return this.m_Timeout_Seconds;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "Timeout_Seconds", this.m_Timeout_Seconds, value);
			m_IsValidTimeout_Seconds = true;
			this.m_Timeout_Seconds = value;
			NotifyPropertyChanged("Timeout_Seconds");
		}
	}
	/// <summary>
	/// Follows the same rules as the other numeric attributes: the getter throws while the flag is
	/// false, any set makes it true, and a flag change resets the value to 0.
	/// </summary>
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
				this.m_Timeout_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
				m_IsValidTimeout_Seconds = value;
			}
		}
	}

	/// <summary>Method to get the m_TypeOfTimeout attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoEnum("TypeOfTimeout", "", "IsValidTypeOfTimeout", typeof(Enumerations), "TimeoutEnumFromString", "TimeoutEnumToString", "NONE")]
	public Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum TypeOfTimeout
	{
		get
		{ 
			// TypeOfTimeout behaves like Transition. Its default is NONE, it is valid from Init,
			// and a flag change resets it to NONE.
			if (!m_IsValidTypeOfTimeout) throw new LtInvalidStateException("The Property TypeOfTimeout is not valid. " + "Set TypeOfTimeoutValid = true");
			return this.m_TypeOfTimeout;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "TypeOfTimeout", this.m_TypeOfTimeout, value);
			this.m_TypeOfTimeout = value;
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
				this.m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
				m_IsValidTypeOfTimeout = value;
			}
		}
	}

	/// <summary>Method to get the m_TimerId attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("TimerId", "", "IsValidTimerId", Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1L, -1L, -1L, null)]
	public string TimerId
	{
		get
		{ 
			// Because Init leaves this flag false, the getter throws on any object whose TimerId
			// was never assigned. Check IsValidTimerId first when the value may be missing.
			if (!m_IsValidTimerId) throw new LtInvalidStateException("The Property TimerId is not valid. " + "Set TimerIdValid = true");
			return this.m_TimerId;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "TimerId", this.m_TimerId, value);
			// Preserve is applied to the stored string. The flag becomes true even when the
			// assigned string is empty.
			value = WhitespaceUtils.Preserve(value);
			m_IsValidTimerId = true;
			this.m_TimerId = value;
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
			// A flag change empties the string. Setting the flag to true without calling the
			// setter therefore makes TimerId read as an empty string.
			if (value != m_IsValidTimerId)
			{
				this.m_TimerId = "";
				m_IsValidTimerId = value;
			}
		}
	}

	/// <summary>Method to get the m_RouteEnumId attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("RouteEnumId", "", "IsValidRouteEnumId", Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1L, -1L, -1L, null)]
	public string RouteEnumId
	{
		get
		{ 
			// Same as TimerId: the flag starts false, so the getter throws until RouteEnumId is
			// set or its flag is turned on.
			if (!m_IsValidRouteEnumId) throw new LtInvalidStateException("The Property RouteEnumId is not valid. " + "Set RouteEnumIdValid = true");
			return this.m_RouteEnumId;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "RouteEnumId", this.m_RouteEnumId, value);
			value = WhitespaceUtils.Preserve(value);
			m_IsValidRouteEnumId = true;
			this.m_RouteEnumId = value;
			NotifyPropertyChanged("RouteEnumId");
		}
	}
	public bool IsValidRouteEnumId
	{
		get
		{
			return m_IsValidRouteEnumId;
		}
		// A change in either direction resets RouteEnumId to an empty string, matching the TimerId
		// flag setter.
		set
		{
			if (value != m_IsValidRouteEnumId)
			{
				this.m_RouteEnumId = "";
				m_IsValidRouteEnumId = value;
			}
		}
	}

	/// <summary>Method to get the m_WhenStarted attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("WhenStarted", "", Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1L, -1L, -1L, null)]
	public bool WhenStarted
	{
		get
		{ 
			// WhenStarted is a plain boolean with no flag. It starts false and can always be read.
			return this.m_WhenStarted;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "WhenStarted", this.m_WhenStarted, value);
			this.m_WhenStarted = value;
			NotifyPropertyChanged("WhenStarted");
		}
	}

	/// <summary>Get the type namespace (http://www.zalrevel.com/Scenario) </summary>
	public override string Namespace
	{
		get
		{ 
			// Namespace only forwards TargetNamespace, so both always report the same namespace
			// string.
			return TargetNamespace;
		}
	}

	public override XmlObjectBase GetBase()
	{
		// GetBase returns the object itself.
		return this;
	}

}
// End of DrugInfusionConditionType

//**************************************************
// Element Layout Extension Type
//**************************************************
/// <summary>Element Layout Extension Type complex including any element. <br />XML Namespace is: http://www.zalrevel.com/Scenario</summary>
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "ElementLayoutExtensionType", "http://www.zalrevel.com/Scenario", true, false, false)]
public class ElementLayoutExtensionType : Zalrevel.ScenarioFile.XmlCommonBase
{
	/// <summary>Optional Element AnyElement (Wildcard##any is any), which is wildcard XML data</summary>
	protected Element		 m_AnyElement;

	/// <summary>
	/// Default construction names the element after the type. The string overload lets an owner
	/// such as ElementLayoutType choose another name.
	/// </summary>
	public ElementLayoutExtensionType() : 
		base()
	{
		_elementName = "ElementLayoutExtensionType";
		Init();
	}

	public ElementLayoutExtensionType(String elementName) : 
		base()
	{
		_elementName = elementName;
		Init();
	}

	/// <summary>Set default values to this ElementLayoutExtensionType object</summary>
	protected override void Init()
	{
		Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
		// The wildcard slot starts empty. An extension holding no element is the initial state.
		this.m_AnyElement = null;
	}

	/// <summary>Create a clone of this ElementLayoutExtensionType object</summary>
	public override object Clone()
	{
		ElementLayoutExtensionType newObject = new ElementLayoutExtensionType(_elementName);
		newObject.m_AnyElement = null;
		// A held element is copied through its own Clone, so edits to the copy do not reach the
		// original wildcard content.
		if (m_AnyElement != null) newObject.m_AnyElement = (Element)m_AnyElement.Clone();
		return (ElementLayoutExtensionType) newObject;
	}

	/// <summary>The namespace property (http://www.zalrevel.com/Scenario) </summary>
	/// <value>Returns the target namespace of this object </value>
	protected override string TargetNamespace
	{
		get
		{
			return "http://www.zalrevel.com/Scenario";
		}
	}

	/// <summary>Method for Get'ing the m_AnyElement element (Wildcard##any is any).</summary>
	/// <value>Allows Element classes as argument.</value>
	[ElementInfoSeqUntpdOpt("AnyElement", "", "##any", "http://www.zalrevel.com/Scenario")]
	public Element AnyElement
	{
		get
		{ 
			
			return this.m_AnyElement;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "AnyElement", this.m_AnyElement, value);
			// A non-null element's namespace is passed to TestNamespace with the ##any wildcard
			// and this type's target namespace before it is stored. Null clears the slot without
			// that check. Unlike the named child setters, the element is not renamed, so it keeps
			// its own name.
			if (value != null) TestNamespace(value.Namespace, "##any", "http://www.zalrevel.com/Scenario");
			this.m_AnyElement = value;
			this.NotifyPropertyChanged("AnyElement");
		}
	}

	/// <summary>Get the type namespace (http://www.zalrevel.com/Scenario) </summary>
	public override string Namespace
	{
		get
		{ 
			return TargetNamespace;
		}
	}

	public override XmlObjectBase GetBase()
	{
		return this;
	}

}
// End of ElementLayoutExtensionType

//**************************************************
// Element Layouts Type
//**************************************************
/// <summary>Element Layouts Type complex including attribute and element properties. <br />XML Namespace is: http://www.zalrevel.com/Scenario</summary>
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "ElementLayoutsType", "http://www.zalrevel.com/Scenario", true, false, false)]
public class ElementLayoutsType : Zalrevel.ScenarioFile.XmlCommonBase
{
	/// <summary>Attribute Version</summary>
	protected uint		 m_Version;
	/// <summary>
	/// Version is an optional attribute that Init marks valid with 0. The getter throws only after
	/// its flag has been cleared.
	/// </summary>
	protected bool		 m_IsValidVersion;

	/// <summary>Collection ElementLayout (1,unbounded)</summary>
	protected Zalrevel.ScenarioFile.XmlObjectCollection<ElementLayoutType>		 m_ElementLayoutCol;

	public ElementLayoutsType() : 
		base()
	{
		_elementName = "ElementLayoutsType";
		Init();
	}

	public ElementLayoutsType(String elementName) : 
		base()
	{
		_elementName = elementName;
		Init();
	}

	/// <summary>Set default values to this ElementLayoutsType object</summary>
	protected override void Init()
	{
		Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
		this.m_Version = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
		m_IsValidVersion = true;
		// The collection is created with the element name ElementLayout, a minimum of 1, and -1
		// for the maximum, which the class summary calls unbounded. It still starts empty, so a
		// new object holds fewer layouts than that minimum until one is added.
		this.m_ElementLayoutCol = new Zalrevel.ScenarioFile.XmlObjectCollection<ElementLayoutType>("ElementLayout", "", 1, -1, false);
	}

	/// <summary>Create a clone of this ElementLayoutsType object</summary>
	public override object Clone()
	{
		// Each layout is cloned into the new object's own collection, so the copy shares no layout
		// objects with the source. An empty collection gives an empty copy.
		ElementLayoutsType newObject = new ElementLayoutsType(_elementName);
		newObject.m_Version = m_Version;
		newObject.m_IsValidVersion = m_IsValidVersion;
		foreach(ElementLayoutType item in m_ElementLayoutCol) newObject.m_ElementLayoutCol.Add((ElementLayoutType)item.Clone());
		return (ElementLayoutsType) newObject;
	}

	/// <summary>The namespace property (http://www.zalrevel.com/Scenario) </summary>
	/// <value>Returns the target namespace of this object </value>
	protected override string TargetNamespace
	{
		get
		{
			return "http://www.zalrevel.com/Scenario";
		}
	}

	/// <summary>Method to get the m_Version attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("Version", "", "IsValidVersion", Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1L, -1L, -1L, "0")]
	public uint Version
	{
		get
		{ 
			if (!m_IsValidVersion) throw new LtInvalidStateException("The Property Version is not valid. " + "Set VersionValid = true");
			return this.m_Version;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "Version", this.m_Version, value);
			m_IsValidVersion = true;
			this.m_Version = value;
			NotifyPropertyChanged("Version");
		}
	}
	public bool IsValidVersion
	{
		get
		{
			return m_IsValidVersion;
		}
		set
		{
			if (value != m_IsValidVersion)
			{
				// A flag change resets Version to 0. For example, version 3 cleared and then
				// re-enabled reads 0.
				this.m_Version = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
				m_IsValidVersion = value;
			}
		}
	}

	/// <summary>Collection ElementLayout (1,unbounded)</summary>
	/// <value>Contains element(s) of type ElementLayoutType</value>
	[ElementInfoSeqClsCol("ElementLayout", "", XmlObjectBase.XmlElementType.Element)]
	public Zalrevel.ScenarioFile.XmlObjectCollection<ElementLayoutType> ElementLayoutCol
	{
		// There is no setter. Callers add, remove or replace layouts through the returned
		// collection, which remains the instance created in Init.
		get
		{
			return this.m_ElementLayoutCol;
		}
	}

	/// <summary>Get the type namespace (http://www.zalrevel.com/Scenario) </summary>
	public override string Namespace
	{
		get
		{ 
			return TargetNamespace;
		}
	}

	public override XmlObjectBase GetBase()
	{
		return this;
	}

}
// End of ElementLayoutsType

//**************************************************
// Element Layout Type
//**************************************************
/// <summary>Element Layout Type complex including attribute and element properties. <br />XML Namespace is: http://www.zalrevel.com/Scenario</summary>
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "ElementLayoutType", "http://www.zalrevel.com/Scenario", true, false, false)]
public class ElementLayoutType : Zalrevel.ScenarioFile.XmlCommonBase
{
	/// <summary>Attribute StorageId</summary>
	protected uint		 m_StorageId;
	/// <summary>
	/// StorageId starts valid at 0. Its getter throws only after IsValidStorageId has been set to
	/// false.
	/// </summary>
	protected bool		 m_IsValidStorageId;

	/// <summary>Attribute Tag</summary>
	protected string		 m_Tag;
	/// <summary>
	/// Tag starts with its flag false, so it is absent on a new layout and reading it throws until
	/// it is assigned.
	/// </summary>
	protected bool		 m_IsValidTag;

	/// <summary>Attribute IndexRelativeStorageId</summary>
	protected int		 m_IndexRelativeStorageId;
	/// <summary>
	/// IndexRelativeStorageId is the only signed attribute in this document. Its default is -1, not
	/// 0.
	/// </summary>
	protected bool		 m_IsValidIndexRelativeStorageId;

	/// <summary>Element SizeLocation</summary>
	protected SizeLocationType		 m_SizeLocation;

	/// <summary>Optional Element Extension</summary>
	protected ElementLayoutExtensionType		 m_Extension;

	public ElementLayoutType() : 
		base()
	{
		_elementName = "ElementLayoutType";
		Init();
	}

	/// <summary>
	/// Used with the name SizeLocation-style pattern by owners: Init below builds its
	/// SizeLocationType through the same kind of named constructor.
	/// </summary>
	public ElementLayoutType(String elementName) : 
		base()
	{
		_elementName = elementName;
		Init();
	}

	/// <summary>Set default values to this ElementLayoutType object</summary>
	protected override void Init()
	{
		Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
		this.m_StorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
		m_IsValidStorageId = true;
		this.m_Tag = "";
		m_IsValidTag = false;
		// The default comes from parsing the text "-1" with the i4 conversion. This is the same
		// text given as the default in the property's attribute info.
		this.m_IndexRelativeStorageId = Conversions.i4FromString("-1", WhitespaceUtils.WhitespaceRule.Collapse);
		m_IsValidIndexRelativeStorageId = true;
		// SizeLocation is a mandatory element, so Init creates one named SizeLocation instead of
		// leaving it null. A new layout therefore already has a location object to edit.
		this.m_SizeLocation = new SizeLocationType("SizeLocation");
		this.m_Extension = null;
	}

	/// <summary>Create a clone of this ElementLayoutType object</summary>
	public override object Clone()
	{
		ElementLayoutType newObject = new ElementLayoutType(_elementName);
		newObject.m_StorageId = m_StorageId;
		newObject.m_IsValidStorageId = m_IsValidStorageId;
		newObject.m_Tag = m_Tag;
		newObject.m_IsValidTag = m_IsValidTag;
		newObject.m_IndexRelativeStorageId = m_IndexRelativeStorageId;
		newObject.m_IsValidIndexRelativeStorageId = m_IsValidIndexRelativeStorageId;
		// Clone copies SizeLocation and Extension through their own Clone methods. Either one left
		// null stays null in the copy.
		newObject.m_SizeLocation = null;
		if (m_SizeLocation != null) newObject.m_SizeLocation = (SizeLocationType)m_SizeLocation.Clone();
		newObject.m_Extension = null;
		if (m_Extension != null) newObject.m_Extension = (ElementLayoutExtensionType)m_Extension.Clone();
		return (ElementLayoutType) newObject;
	}

	/// <summary>The namespace property (http://www.zalrevel.com/Scenario) </summary>
	/// <value>Returns the target namespace of this object </value>
	protected override string TargetNamespace
	{
		get
		{
			return "http://www.zalrevel.com/Scenario";
		}
	}

	/// <summary>Method to get the m_StorageId attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("StorageId", "http://www.zalrevel.com/Scenario", "IsValidStorageId", Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1L, -1L, -1L, "0")]
	public uint StorageId
	{
		// StorageId is declared with the target namespace as its attribute namespace. The other
		// attributes in this document use an empty namespace.
		get
		{ 
			if (!m_IsValidStorageId) throw new LtInvalidStateException("The Property StorageId is not valid. " + "Set StorageIdValid = true");
			return this.m_StorageId;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "StorageId", this.m_StorageId, value);
			m_IsValidStorageId = true;
			this.m_StorageId = value;
			NotifyPropertyChanged("StorageId");
		}
	}
	public bool IsValidStorageId
	{
		get
		{
			return m_IsValidStorageId;
		}
		set
		{
			if (value != m_IsValidStorageId)
			{
				// A flag change resets StorageId to 0 in either direction.
				this.m_StorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
				m_IsValidStorageId = value;
			}
		}
	}

	/// <summary>Method to get the m_Tag attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("Tag", "", "IsValidTag", Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1L, -1L, -1L, null)]
	public string Tag
	{
		get
		{ 
			// Reading Tag throws on any layout where it was never set, because Init leaves its
			// flag false.
			if (!m_IsValidTag) throw new LtInvalidStateException("The Property Tag is not valid. " + "Set TagValid = true");
			return this.m_Tag;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "Tag", this.m_Tag, value);
			// The stored tag is WhitespaceUtils.Preserve's result. The undo record receives the
			// value as it was passed in.
			value = WhitespaceUtils.Preserve(value);
			m_IsValidTag = true;
			this.m_Tag = value;
			NotifyPropertyChanged("Tag");
		}
	}
	public bool IsValidTag
	{
		get
		{
			return m_IsValidTag;
		}
		set
		{
			if (value != m_IsValidTag)
			{
				this.m_Tag = "";
				m_IsValidTag = value;
			}
		}
	}

	/// <summary>Method to get the m_IndexRelativeStorageId attribute</summary>
	/// <value>Attribute</value>
	[AttributeInfoPrimitive("IndexRelativeStorageId", "", "IsValidIndexRelativeStorageId", Conversions.ConversionType.type_i4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1L, -1L, -1L, "-1")]
	public int IndexRelativeStorageId
	{
		get
		{ 
			// Valid from Init with -1, so this getter throws only after the flag has been cleared.
			if (!m_IsValidIndexRelativeStorageId) throw new LtInvalidStateException("The Property IndexRelativeStorageId is not valid. " + "Set IndexRelativeStorageIdValid = true");
			return this.m_IndexRelativeStorageId;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "IndexRelativeStorageId", this.m_IndexRelativeStorageId, value);
			m_IsValidIndexRelativeStorageId = true;
			this.m_IndexRelativeStorageId = value;
			NotifyPropertyChanged("IndexRelativeStorageId");
		}
	}
	public bool IsValidIndexRelativeStorageId
	{
		get
		{
			return m_IsValidIndexRelativeStorageId;
		}
		set
		{
			if (value != m_IsValidIndexRelativeStorageId)
			{
				// A flag change resets the value to -1, not 0. Example: value 4, flag set to false
				// and then true, reads -1.
				this.m_IndexRelativeStorageId = Conversions.i4FromString("-1", WhitespaceUtils.WhitespaceRule.Collapse);
				m_IsValidIndexRelativeStorageId = value;
			}
		}
	}

	/// <summary>Method for Get'ing the m_SizeLocation element</summary>
	/// <value>Mandatory Element</value>
	[ElementInfoSeqClsMnd("SizeLocation", "", XmlObjectBase.XmlElementType.Element, typeof(SizeLocationType), false)]
	public SizeLocationType SizeLocation
	{
		get
		{ 
			
			return this.m_SizeLocation;
		}
		set
		{
			// The undo manager is notified before Throw_IfPropertyIsNull examines the value. The
			// element is renamed to SizeLocation only for a non-null value, and then it replaces
			// the current object.
			UndoManagerAccess.UndoManager.OnChanged(this, "SizeLocation", this.m_SizeLocation, value);
			Throw_IfPropertyIsNull(value, "SizeLocation");
			if (value != null) SetElementName(value, "SizeLocation");
			this.m_SizeLocation = value;
			this.NotifyPropertyChanged("SizeLocation");
		}
	}

	/// <summary>Method for Get'ing the m_Extension element</summary>
	/// <value>Optional Element</value>
	[ElementInfoSeqClsOpt("Extension", "", XmlObjectBase.XmlElementType.Element, typeof(ElementLayoutExtensionType))]
	public ElementLayoutExtensionType Extension
	{
		get
		{ 
			
			return this.m_Extension;
		}
		set
		{ 
			UndoManagerAccess.UndoManager.OnChanged(this, "Extension", this.m_Extension, value);
			// Extension is optional: null clears it without any call to SetElementName. A non-null
			// value is renamed to Extension before it is stored.
			if (value == null) m_Extension = null;
			else
			{
				SetElementName(value, "Extension");
				m_Extension = value;
			}
			this.NotifyPropertyChanged("Extension");
		}
	}

	/// <summary>Get the type namespace (http://www.zalrevel.com/Scenario) </summary>
	public override string Namespace
	{
		get
		{ 
			// Returns the same string as TargetNamespace, as in the other three types.
			return TargetNamespace;
		}
	}

	public override XmlObjectBase GetBase()
	{
		// GetBase returns the layout itself.
		return this;
	}

}
// End of ElementLayoutType

} // End of namespace Zalrevel.ScenarioFileLib
