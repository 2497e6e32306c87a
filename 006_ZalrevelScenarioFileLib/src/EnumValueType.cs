/*
 * Declares four classes that map elements of the scenario XML schema to objects, each derived from
 * XmlCommonBase. They share one pattern: a constructor stores the element name and then calls
 * Init, which loads the schema defaults. Every property setter reports the old and new value to
 * the undo manager before storing the value, then raises a property-changed notification. Optional
 * values carry a matching IsValid flag, and their getters throw while that flag is false. Clone
 * builds a new instance under the same element name and copies every field, cloning child objects
 * through their own Clone, while the attributes on each property tell the runtime how it maps to
 * XML.
 */
using System;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

#pragma warning disable 0108


namespace Zalrevel.ScenarioFileLib
{
	#region EnumValueType
	
	/// <summary>
	/// Binds the class to the EnumValueType complex type in the scenario namespace with a sequence
	/// content model; the runtime reads this attribute, not the class name, when reading or writing
	/// XML.
	/// </summary>
	[LiquidTechnologies.Runtime.XmlObjectInfo(XmlObjectBase.XmlElementGroupType.SEQUENCE,XmlObjectBase.XmlElementType.EXPLICIT, "EnumValueType", @"http://www.zalrevel.com/Scenario",true,false,false) ]
	public class EnumValueType : XmlCommonBase
	{	
		/// <summary>
		/// Each IsValid field says whether its paired value counts as present; while it is false
		/// the matching property getter throws instead of returning the stored value.
		/// </summary>
		protected bool m_IsValidIncludeInView;
		protected bool m_IncludeInView;
		protected bool m_IsValidPreselectInView;
		protected bool m_PreselectInView;
		/// <summary>
		/// Holds the element's text content, as opposed to its attributes.
		/// </summary>
		protected string _primitiveValue;
		
		public EnumValueType() 
		{
			// The parameterless constructor uses the schema type name as the element name, while
			// the string overload lets the caller choose it; Clone uses the overload so a copy
			// keeps the source's element name.
			_elementName = @"EnumValueType";
			Init();
		}

		public EnumValueType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}
				
		/// <summary>
		/// Runs from every constructor, so a new object, and also a clone before its fields are
		/// overwritten, starts from these schema defaults.
		/// </summary>
		protected override void Init()
		{
			// Every Init in this file resets this shared static indicator to 0, so constructing
			// any of these types changes process-wide state.
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;

			// The defaults are parsed from the same strings given as defaults in the attribute
			// metadata, so IncludeInView starts true and PreselectInView starts false, and both
			// are marked valid, so their getters do not throw on a new object.
			m_IncludeInView = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidIncludeInView = true;
			m_PreselectInView = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidPreselectInView = true;
			_primitiveValue = @"";
		}
		
		public override Object Clone()
		{
			// The named constructor runs Init first, and the assignments below then overwrite
			// those defaults with this object's values, validity flags included.
			EnumValueType obj = new EnumValueType(this._elementName);
			obj.m_IncludeInView = this.m_IncludeInView;
			obj.m_IsValidIncludeInView = this.m_IsValidIncludeInView;
			obj.m_PreselectInView = this.m_PreselectInView;
			obj.m_IsValidPreselectInView = this.m_IsValidPreselectInView;
			obj._primitiveValue = this._primitiveValue;
			
			return obj;
		}
		
		/// <summary>
		/// TargetNamespace and Namespace both return the same scenario namespace string, so the two
		/// must be changed together.
		/// </summary>
		protected override string TargetNamespace
		{
			get {return @"http://www.zalrevel.com/Scenario";}
		}	


		/// <summary>
		/// Maps IncludeInView to an XML attribute of the same name, converted as a boolean with
		/// collapsed whitespace, with schema default "true" and presence tracked by the
		/// IsValidIncludeInView property.
		/// </summary>
		[AttributeInfoPrimitive("IncludeInView", "", "IsValidIncludeInView",  Conversions.ConversionType.BOOLEAN, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "true") ]
		public bool IncludeInView
		{
			get
			{
				// Callers reading an optional value should check IsValidIncludeInView first, or
				// catch LtInvalidStateException.
				if( !m_IsValidIncludeInView ) throw new LtInvalidStateException("The Property IncludeInView is not valid. Set IncludeInViewValid = true");
				return m_IncludeInView;
			}
			set
			{
				// The undo manager is called while the field still holds the old value, so it can
				// record both sides of the change; moving this below the assignment would record
				// the new value twice.
				UndoManagerAccess.UndoManager.OnChanged(this, "IncludeInView", m_IncludeInView, value );				
				m_IsValidIncludeInView = true;				
				m_IncludeInView = value;
				NotifyPropertyChanged("IncludeInView");
			}
		} 
	
		public bool IsValidIncludeInView
		{
			get { return m_IsValidIncludeInView; }
		
			set
			{
				// A change of flag, in either direction, resets the value to the schema default,
				// so a value set earlier is lost: after IncludeInView = false, clearing and then
				// restoring the flag makes IncludeInView read true. This path calls neither the
				// undo manager nor NotifyPropertyChanged.
				if( value != m_IsValidIncludeInView )
				{
					m_IncludeInView = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidIncludeInView = value;
				}
			}
		}
		
	
		/// <summary>
		/// Maps PreselectInView to a boolean XML attribute with schema default "false", tracked by
		/// IsValidPreselectInView.
		/// </summary>
		[AttributeInfoPrimitive("PreselectInView", "", "IsValidPreselectInView",  Conversions.ConversionType.BOOLEAN, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "false") ]
		public bool PreselectInView
		{
			get
			{
				if( !m_IsValidPreselectInView ) throw new LtInvalidStateException("The Property PreselectInView is not valid. Set PreselectInViewValid = true");
				return m_PreselectInView;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "PreselectInView", m_PreselectInView, value );				
				m_IsValidPreselectInView = true;				
				m_PreselectInView = value;
				NotifyPropertyChanged("PreselectInView");
			}
		} 
	
		public bool IsValidPreselectInView
		{
			get { return m_IsValidPreselectInView; }
		
			set
			{
				// As with IncludeInView, toggling the flag resets PreselectInView to its default,
				// here false.
				if( value != m_IsValidPreselectInView )
				{
					m_PreselectInView = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidPreselectInView = value;
				}
			}
		}
		
	
		/// <summary>
		/// Marks this property as the element's simple text content, kept as a string with
		/// whitespace preserved.
		/// </summary>
		[PrimitiveValueInfo(Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1) ]
		public string PrimitiveValue
		{
			get
			{
				return _primitiveValue;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "PrimitiveValue", _primitiveValue, value );
				// The undo manager has already received the incoming value before Preserve runs,
				// and the stored value is the result of Preserve.
				value = WhitespaceUtils.Preserve(value);								
				_primitiveValue = value;
				NotifyPropertyChanged("PrimitiveValue");
			}
		} 
		
	
		public override String Namespace
		{
			get { return "http://www.zalrevel.com/Scenario"; }
		}
		
		/// <summary>
		/// Returns this same object typed as XmlObjectBase; no copy is made.
		/// </summary>
		public override XmlObjectBase GetBase()
		{
			return (XmlObjectBase) (this as XmlObjectBase);
		}
		
		
		
		
	}

	#endregion // EnumValueType	
	
	#region EquipmentCheckListType
	
	[LiquidTechnologies.Runtime.XmlObjectInfo(XmlObjectBase.XmlElementGroupType.SEQUENCE,XmlObjectBase.XmlElementType.EXPLICIT, "EquipmentCheckListType", @"http://www.zalrevel.com/Scenario",true,false,false) ]
	public class EquipmentCheckListType : XmlCommonBase
	{	
		/// <summary>
		/// Holds the EquipmentNeeded child elements in document order; there is no validity flag,
		/// so an empty collection is how absence is represented.
		/// </summary>
		protected XmlObjectCollection<TranslatableStringType> m_EquipmentNeededCol;
		
		public EquipmentCheckListType() 
		{
			_elementName = @"EquipmentCheckListType";
			Init();
		}

		public EquipmentCheckListType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}
				
		protected override void Init()
		{
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;

			// Init always builds a new, empty collection bound to the EquipmentNeeded element name
			// and the scenario namespace, so the collection is never null after construction.
			m_EquipmentNeededCol = new XmlObjectCollection<TranslatableStringType>("EquipmentNeeded", "http://www.zalrevel.com/Scenario", 0, -1, false);
		}
		
		public override Object Clone()
		{
			EquipmentCheckListType obj = new EquipmentCheckListType(this._elementName);
			// Each item is cloned and added to the copy's own collection, which its constructor
			// created empty, so editing an item in the copy does not change the original.
			foreach( TranslatableStringType i in m_EquipmentNeededCol )
				obj.m_EquipmentNeededCol.Add((TranslatableStringType) i.Clone());
			
			return obj;
		}
		
		protected override string TargetNamespace
		{
			get {return @"http://www.zalrevel.com/Scenario";}
		}	


		/// <summary>
		/// The property has only a getter: callers change the contents of the owned collection in
		/// place and cannot replace it.
		/// </summary>
		[ElementInfoSeqClsCol("EquipmentNeeded", "http://www.zalrevel.com/Scenario", XmlElementType.EXPLICIT) ]
		public XmlObjectCollection<TranslatableStringType> EquipmentNeededCol
		{
			get {return m_EquipmentNeededCol;}
		}
		
		public override String Namespace
		{
			get { return "http://www.zalrevel.com/Scenario"; }
		}
		
		public override XmlObjectBase GetBase()
		{
			return (XmlObjectBase) (this as XmlObjectBase);
		}
		
		
		
		
	}

	#endregion // EquipmentCheckListType	
	
	#region EventAliasType
	
	[LiquidTechnologies.Runtime.XmlObjectInfo(XmlObjectBase.XmlElementGroupType.SEQUENCE,XmlObjectBase.XmlElementType.EXPLICIT, "EventAliasType", @"http://www.zalrevel.com/Scenario",true,false,false) ]
	public class EventAliasType : XmlCommonBase
	{	
		/// <summary>
		/// ZalrevelEventId has no validity flag and is always readable, while Alias and Definition
		/// are optional and paired with IsValid flags.
		/// </summary>
		protected string m_ZalrevelEventId;
		protected bool m_IsValidAlias;
		protected string m_Alias;
		protected bool m_IsValidDefinition;
		protected string m_Definition;
		
		public EventAliasType() 
		{
			_elementName = @"EventAliasType";
			Init();
		}

		public EventAliasType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}
				
		protected override void Init()
		{
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;

			// Alias and Definition start invalid, so reading either on a new object throws until
			// it is assigned or its flag is set to true, which gives the empty string.
			m_ZalrevelEventId = @"";
			m_Alias = @"";
			m_IsValidAlias = false;
			m_Definition = @"";
			m_IsValidDefinition = false;
		}
		
		public override Object Clone()
		{
			EventAliasType obj = new EventAliasType(this._elementName);
			obj.m_ZalrevelEventId = this.m_ZalrevelEventId;
			obj.m_Alias = this.m_Alias;
			obj.m_IsValidAlias = this.m_IsValidAlias;
			obj.m_Definition = this.m_Definition;
			obj.m_IsValidDefinition = this.m_IsValidDefinition;
			
			return obj;
		}
		
		protected override string TargetNamespace
		{
			get {return @"http://www.zalrevel.com/Scenario";}
		}	


		/// <summary>
		/// Maps a mandatory child element; with no validity flag it is written even when it still
		/// holds the empty default.
		/// </summary>
		[ElementInfoSeqPrimMnd("ZalrevelEventId", "", null, Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null) ]
		public string ZalrevelEventId
		{
			get
			{
				return m_ZalrevelEventId;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ZalrevelEventId", m_ZalrevelEventId, value );
				value = WhitespaceUtils.Preserve(value);								
				m_ZalrevelEventId = value;
				NotifyPropertyChanged("ZalrevelEventId");
			}
		} 
		
	
		[ElementInfoSeqPrimOpt("Alias", "", "IsValidAlias", null, Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null) ]
		public string Alias
		{
			get
			{
				// On a freshly built EventAliasType this throws, because Init leaves
				// m_IsValidAlias false.
				if( !m_IsValidAlias ) throw new LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true");
				return m_Alias;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Alias", m_Alias, value );
				value = WhitespaceUtils.Preserve(value);								
				// Assigning any value, including an empty string, marks Alias as present.
				m_IsValidAlias = true;				
				m_Alias = value;
				NotifyPropertyChanged("Alias");
			}
		} 
	
		public bool IsValidAlias
		{
			get { return m_IsValidAlias; }
		
			set
			{
				// Toggling the flag in either direction clears the text to the empty string, so
				// turning it back on does not restore an earlier value.
				if( value != m_IsValidAlias )
				{
					m_Alias = "";
					m_IsValidAlias = value;
				}
			}
		}
		
	
		/// <summary>
		/// Definition follows the same optional-element pattern as Alias, with its own flag.
		/// </summary>
		[ElementInfoSeqPrimOpt("Definition", "", "IsValidDefinition", null, Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null) ]
		public string Definition
		{
			get
			{
				if( !m_IsValidDefinition ) throw new LtInvalidStateException("The Property Definition is not valid. Set DefinitionValid = true");
				return m_Definition;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Definition", m_Definition, value );
				value = WhitespaceUtils.Preserve(value);								
				m_IsValidDefinition = true;				
				m_Definition = value;
				NotifyPropertyChanged("Definition");
			}
		} 
	
		public bool IsValidDefinition
		{
			get { return m_IsValidDefinition; }
		
			set
			{
				// As with Alias, a change of flag resets Definition to the empty string.
				if( value != m_IsValidDefinition )
				{
					m_Definition = "";
					m_IsValidDefinition = value;
				}
			}
		}
		
	
		public override String Namespace
		{
			get { return "http://www.zalrevel.com/Scenario"; }
		}
		
		public override XmlObjectBase GetBase()
		{
			return (XmlObjectBase) (this as XmlObjectBase);
		}
		
		
		
		
	}

	#endregion // EventAliasType	
	
	#region EventCountConditionType
	
	/// <summary>
	/// Binds the class to the EventCountConditionType schema type; it also implements
	/// ISimpleConditionType, so it can be handled through that interface alongside other condition
	/// types.
	/// </summary>
	[LiquidTechnologies.Runtime.XmlObjectInfo(XmlObjectBase.XmlElementGroupType.SEQUENCE,XmlObjectBase.XmlElementType.EXPLICIT, "EventCountConditionType", @"http://www.zalrevel.com/Scenario",true,true,false) ]
	public class EventCountConditionType : XmlCommonBase, ISimpleConditionType
	{	
		protected Enumerations.TransitionEnum m_Transition;
		protected bool m_IsValidTransition;
		protected bool m_IsValidNextExecutionElementStorageId;
		protected uint m_NextExecutionElementStorageId;
		/// <summary>
		/// Description and Response are child objects that stay null until assigned; the other
		/// fields are attribute values.
		/// </summary>
		protected TranslatableStringType m_Description;
		protected ResponseGroupType m_Response;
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
		protected int m_Limit;
		protected Enumerations.ConditionOperatorEnum m_TestOperator;
		
		public EventCountConditionType() 
		{
			_elementName = @"EventCountConditionType";
			Init();
		}

		public EventCountConditionType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}
				
		/// <summary>
		/// Five of the optional values start valid with defaults (NONE, 0, 0, 0, NONE), TimerId
		/// starts invalid, and IdToTest, TrueWhen, Limit and TestOperator have no flag at all and
		/// are always readable.
		/// </summary>
		protected override void Init()
		{
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;

			m_Transition = Enumerations.TransitionEnum.NONE;
			m_IsValidTransition = true;
			// Parsing "0" as an unsigned 32-bit value gives 0; the same call supplies the 0
			// default for both second counts and is used again whenever their flags are toggled.
			m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidNextExecutionElementStorageId = true;
			m_Description = null;
			m_Response = null;
			m_IdToTest = @"";
			m_TrueWhen = Enumerations.TrueWhenEnum.WHEN_TRUE;
			m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidMustBeTrueFor_Seconds = true;
			m_Timeout_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidTimeout_Seconds = true;
			m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
			m_IsValidTypeOfTimeout = true;
			m_TimerId = @"";
			m_IsValidTimerId = false;
			m_Limit = 0;
			m_TestOperator = Enumerations.ConditionOperatorEnum.EQUAL;
		}
		
		public override Object Clone()
		{
			EventCountConditionType obj = new EventCountConditionType(this._elementName);
			obj.m_Transition = this.m_Transition;
			obj.m_IsValidTransition = this.m_IsValidTransition;
			obj.m_NextExecutionElementStorageId = this.m_NextExecutionElementStorageId;
			obj.m_IsValidNextExecutionElementStorageId = this.m_IsValidNextExecutionElementStorageId;
			// The copy's child is nulled first and cloned only when the source has one, so a
			// missing child stays missing and no child object is shared between the two instances.
			obj.m_Description = null;
			if( m_Description != null ) obj.m_Description = (TranslatableStringType) this.m_Description.Clone();
			obj.m_Response = null;
			if( m_Response != null ) obj.m_Response = (ResponseGroupType) this.m_Response.Clone();
			obj.m_IdToTest = this.m_IdToTest;
			obj.m_TrueWhen = this.m_TrueWhen;
			obj.m_MustBeTrueFor_Seconds = this.m_MustBeTrueFor_Seconds;
			obj.m_IsValidMustBeTrueFor_Seconds = this.m_IsValidMustBeTrueFor_Seconds;
			obj.m_Timeout_Seconds = this.m_Timeout_Seconds;
			obj.m_IsValidTimeout_Seconds = this.m_IsValidTimeout_Seconds;
			obj.m_TypeOfTimeout = this.m_TypeOfTimeout;
			obj.m_IsValidTypeOfTimeout = this.m_IsValidTypeOfTimeout;
			obj.m_TimerId = this.m_TimerId;
			obj.m_IsValidTimerId = this.m_IsValidTimerId;
			obj.m_Limit = this.m_Limit;
			obj.m_TestOperator = this.m_TestOperator;
			
			return obj;
		}
		
		protected override string TargetNamespace
		{
			get {return @"http://www.zalrevel.com/Scenario";}
		}	


		/// <summary>
		/// Maps Transition to an attribute converted through the named string functions on
		/// Enumerations, with default NONE.
		/// </summary>
		[AttributeInfoEnum("Transition", "", "IsValidTransition", typeof(Enumerations), "TransitionEnumFromString", "TransitionEnumToString", @"NONE") ]
		public Enumerations.TransitionEnum Transition
		{
			get
			{
				if( !m_IsValidTransition ) throw new LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
				return m_Transition;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Transition", m_Transition, value );				
				// Unlike the primitive properties, this setter stores the value before setting the
				// flag; since both happen before the notification, the order has no visible
				// effect.
				m_Transition = value;
				m_IsValidTransition = true;
				NotifyPropertyChanged("Transition");
			}
		} 
	
		public bool IsValidTransition
		{
			get { return m_IsValidTransition; }
		
			set
			{
				// Toggling the flag resets Transition to NONE, matching its Init default.
				if( value != m_IsValidTransition )
				{
					m_Transition = Enumerations.TransitionEnum.NONE;
					m_IsValidTransition = value;
				}
			}
		}
		
	
		/// <summary>
		/// Maps to an unsigned 32-bit attribute with default "0"; because the type is uint,
		/// negative values cannot be stored.
		/// </summary>
		[AttributeInfoPrimitive("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId",  Conversions.ConversionType.UINT32, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "0") ]
		public uint NextExecutionElementStorageId
		{
			get
			{
				if( !m_IsValidNextExecutionElementStorageId ) throw new LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
				return m_NextExecutionElementStorageId;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", m_NextExecutionElementStorageId, value );				
				m_IsValidNextExecutionElementStorageId = true;				
				m_NextExecutionElementStorageId = value;
				NotifyPropertyChanged("NextExecutionElementStorageId");
			}
		} 
	
		public bool IsValidNextExecutionElementStorageId
		{
			get { return m_IsValidNextExecutionElementStorageId; }
		
			set
			{
				if( value != m_IsValidNextExecutionElementStorageId )
				{
					m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidNextExecutionElementStorageId = value;
				}
			}
		}
		
	
		/// <summary>
		/// Maps an optional Description child element; presence is shown by a non-null reference
		/// rather than by an IsValid flag.
		/// </summary>
		[ElementInfoSeqClsOpt("Description", "", XmlElementType.EXPLICIT, typeof(TranslatableStringType)) ]
		public TranslatableStringType Description
		{
			get {return m_Description;}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value );
				
				// Null removes the child. Otherwise SetElementName renames the object passed in to
				// Description, so it is written under that name whatever name it was built with,
				// and the caller's object itself is changed.
				if( value == null ) m_Description = null;
				else
				{
					SetElementName(value, "Description");
					m_Description = value;
				}
				NotifyPropertyChanged("Description");
			}
		} 
		
	
		[ElementInfoSeqClsOpt("Response", "", XmlElementType.EXPLICIT, typeof(ResponseGroupType)) ]
		public ResponseGroupType Response
		{
			get {return m_Response;}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Response", m_Response, value );
				
				// Same rule as Description: null removes the child, and any other object is
				// renamed to Response before it is stored.
				if( value == null ) m_Response = null;
				else
				{
					SetElementName(value, "Response");
					m_Response = value;
				}
				NotifyPropertyChanged("Response");
			}
		} 
		
	
		/// <summary>
		/// This attribute metadata names no validity property, so IdToTest is always readable and
		/// starts as the empty string.
		/// </summary>
		[AttributeInfoPrimitive("IdToTest", "",  Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null) ]
		public string IdToTest
		{
			get
			{
				return m_IdToTest;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "IdToTest", m_IdToTest, value );
				value = WhitespaceUtils.Preserve(value);								
				m_IdToTest = value;
				NotifyPropertyChanged("IdToTest");
			}
		} 
		
	
		/// <summary>
		/// No default string is given in the metadata; the initial WHEN_TRUE comes only from Init.
		/// </summary>
		[AttributeInfoEnum("TrueWhen", "", typeof(Enumerations), "TrueWhenEnumFromString", "TrueWhenEnumToString", null) ]
		public Enumerations.TrueWhenEnum TrueWhen
		{
			get
			{
				return m_TrueWhen;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "TrueWhen", m_TrueWhen, value );				
				m_TrueWhen = value;
				NotifyPropertyChanged("TrueWhen");
			}
		} 
		
	
		/// <summary>
		/// Seconds are held as an unsigned 32-bit value; the default 0 is set both in Init and when
		/// the flag is toggled.
		/// </summary>
		[AttributeInfoPrimitive("MustBeTrueFor_Seconds", "", "IsValidMustBeTrueFor_Seconds",  Conversions.ConversionType.UINT32, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "0") ]
		public uint MustBeTrueFor_Seconds
		{
			get
			{
				if( !m_IsValidMustBeTrueFor_Seconds ) throw new LtInvalidStateException("The Property MustBeTrueFor_Seconds is not valid. Set MustBeTrueFor_SecondsValid = true");
				return m_MustBeTrueFor_Seconds;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "MustBeTrueFor_Seconds", m_MustBeTrueFor_Seconds, value );				
				m_IsValidMustBeTrueFor_Seconds = true;				
				m_MustBeTrueFor_Seconds = value;
				NotifyPropertyChanged("MustBeTrueFor_Seconds");
			}
		} 
	
		public bool IsValidMustBeTrueFor_Seconds
		{
			get { return m_IsValidMustBeTrueFor_Seconds; }
		
			set
			{
				if( value != m_IsValidMustBeTrueFor_Seconds )
				{
					m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidMustBeTrueFor_Seconds = value;
				}
			}
		}
		
	
		/// <summary>
		/// Timeout_Seconds follows the same pattern, with its own validity flag and default 0.
		/// </summary>
		[AttributeInfoPrimitive("Timeout_Seconds", "", "IsValidTimeout_Seconds",  Conversions.ConversionType.UINT32, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "0") ]
		public uint Timeout_Seconds
		{
			get
			{
				if( !m_IsValidTimeout_Seconds ) throw new LtInvalidStateException("The Property Timeout_Seconds is not valid. Set Timeout_SecondsValid = true");
				return m_Timeout_Seconds;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Timeout_Seconds", m_Timeout_Seconds, value );				
				m_IsValidTimeout_Seconds = true;				
				m_Timeout_Seconds = value;
				NotifyPropertyChanged("Timeout_Seconds");
			}
		} 
	
		public bool IsValidTimeout_Seconds
		{
			get { return m_IsValidTimeout_Seconds; }
		
			set
			{
				if( value != m_IsValidTimeout_Seconds )
				{
					m_Timeout_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidTimeout_Seconds = value;
				}
			}
		}
		
	
		/// <summary>
		/// TypeOfTimeout uses the Timeout conversion functions on Enumerations and defaults to
		/// NONE.
		/// </summary>
		[AttributeInfoEnum("TypeOfTimeout", "", "IsValidTypeOfTimeout", typeof(Enumerations), "TimeoutEnumFromString", "TimeoutEnumToString", @"NONE") ]
		public Enumerations.TimeoutEnum TypeOfTimeout
		{
			get
			{
				if( !m_IsValidTypeOfTimeout ) throw new LtInvalidStateException("The Property TypeOfTimeout is not valid. Set TypeOfTimeoutValid = true");
				return m_TypeOfTimeout;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "TypeOfTimeout", m_TypeOfTimeout, value );				
				m_TypeOfTimeout = value;
				m_IsValidTypeOfTimeout = true;
				NotifyPropertyChanged("TypeOfTimeout");
			}
		} 
	
		public bool IsValidTypeOfTimeout
		{
			get { return m_IsValidTypeOfTimeout; }
		
			set
			{
				if( value != m_IsValidTypeOfTimeout )
				{
					m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
					m_IsValidTypeOfTimeout = value;
				}
			}
		}
		
	
		/// <summary>
		/// TimerId is the only optional attribute of this class that starts invalid, so reading it
		/// on a new object throws until it is set.
		/// </summary>
		[AttributeInfoPrimitive("TimerId", "", "IsValidTimerId",  Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null) ]
		public string TimerId
		{
			get
			{
				if( !m_IsValidTimerId ) throw new LtInvalidStateException("The Property TimerId is not valid. Set TimerIdValid = true");
				return m_TimerId;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "TimerId", m_TimerId, value );
				value = WhitespaceUtils.Preserve(value);								
				m_IsValidTimerId = true;				
				m_TimerId = value;
				NotifyPropertyChanged("TimerId");
			}
		} 
	
		public bool IsValidTimerId
		{
			get { return m_IsValidTimerId; }
		
			set
			{
				if( value != m_IsValidTimerId )
				{
					// Toggling the flag clears TimerId to the empty string.
					m_TimerId = "";
					m_IsValidTimerId = value;
				}
			}
		}
		
	
		/// <summary>
		/// Limit is a signed 32-bit attribute with no validity flag; Init gives it 0, and negative
		/// values are accepted.
		/// </summary>
		[AttributeInfoPrimitive("Limit", "",  Conversions.ConversionType.INT32, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, null) ]
		public int Limit
		{
			get
			{
				return m_Limit;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Limit", m_Limit, value );				
				m_Limit = value;
				NotifyPropertyChanged("Limit");
			}
		} 
		
	
		/// <summary>
		/// TestOperator has no validity flag and starts as EQUAL from Init; conversion to and from
		/// text uses the ConditionOperator functions on Enumerations.
		/// </summary>
		[AttributeInfoEnum("TestOperator", "", typeof(Enumerations), "ConditionOperatorEnumFromString", "ConditionOperatorEnumToString", null) ]
		public Enumerations.ConditionOperatorEnum TestOperator
		{
			get
			{
				return m_TestOperator;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "TestOperator", m_TestOperator, value );				
				m_TestOperator = value;
				NotifyPropertyChanged("TestOperator");
			}
		} 
		
	
		public override String Namespace
		{
			get { return "http://www.zalrevel.com/Scenario"; }
		}
		
		/// <summary>
		/// As in the other classes, returns this same instance typed as XmlObjectBase.
		/// </summary>
		public override XmlObjectBase GetBase()
		{
			return (XmlObjectBase) (this as XmlObjectBase);
		}
		
		
	}

	#endregion // EventCountConditionType	
	
}



#pragma warning restore 0108
