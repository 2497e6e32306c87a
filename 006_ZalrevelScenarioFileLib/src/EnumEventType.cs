/*
 * Holds one enumerated scenario event as an in-memory XML element that the LiquidTechnologies
 * runtime maps through the attribute metadata on the class and its properties. Plain values are
 * attributes. Optional ones pair a value field with an IsValid flag: the getter throws while the
 * flag is false, the setter sets it, and clearing the flag resets the value. Nested parts
 * (keywords, roles, instructor properties, messages, unset event, explanation) are optional child
 * objects, while EnumValue children live in an owned collection. Each property setter first
 * reports the old and new value to the shared undo manager, then stores the value, then raises a
 * property-changed notification.
 */
namespace Zalrevel.ScenarioFileLib
{
	using global::System;
	using global::System.Text;
	using global::System.Xml;
	using global::System.Xml.Serialization;
	using global::System.IO;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::System.Runtime.InteropServices;
	using global::LiquidTechnologies.Runtime;
	using global::Zalrevel.ScenarioFile;
	
	
	#region Element EnumEventType
	
	/// <summary>
	/// Marks the type as a complex element whose children form an XML sequence, named
	/// "EnumEventType" in the scenario namespace that TargetNamespace and Namespace also return.
	/// </summary>
	[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.SEQUENCE, XmlObjectBase.XmlElementType.COMPLEX_OBJECT
	  , "EnumEventType", "http://www.zalrevel.com/Scenario", true, true, false)]
	public class EnumEventType: XmlCommonBase, global::Zalrevel.ScenarioFileLib.IValueEventType, XmlObjectInterface, ICloneable
	  , global::Zalrevel.ScenarioFileLib.IEventType, global::Zalrevel.ScenarioFileLib.IViewItemType
	{
		#region Constructor
		/// <summary>
		/// Uses the schema element name; Init then puts every field into its unset or default
		/// state.
		/// </summary>
		public EnumEventType()
		{
			_elementName = "EnumEventType";		
			Init();
		}
		
		/// <summary>
		/// Lets a parent store this object under a different element name, as the element-valued
		/// setters below do through SetElementName.
		/// </summary>
		public EnumEventType(string elementName)
		{
			_elementName = elementName;		
			Init();
		}
		
		
		#endregion
		
		#region Private Data
		/// <summary>
		/// Id is the one attribute with no validity flag, so it always reads back, as an empty
		/// string until it is assigned.
		/// </summary>
		protected string m_Id;
		/// <summary>
		/// Each m_IsValidX flag records whether the matching optional attribute is present; while
		/// it is false, the value field holds only its reset value ("", 0 or false).
		/// </summary>
		protected bool m_IsValidAlias;
		protected string m_Alias;
		protected bool m_IsValidLang;
		protected string m_Lang;
		protected bool m_IsValidDescription;
		protected string m_Description;
		protected bool m_IsValidKey;
		protected uint m_Key;
		protected bool m_IsValidMediaFileName;
		protected string m_MediaFileName;
		protected bool m_IsValidMediaHeight;
		protected uint m_MediaHeight;
		protected bool m_IsValidMediaWidth;
		protected uint m_MediaWidth;
		/// <summary>
		/// Optional child elements: null means the element is absent, and no validity flag is
		/// needed.
		/// </summary>
		protected global::Zalrevel.ScenarioFileLib.KeywordsType m_Keywords;
		protected global::Zalrevel.ScenarioFileLib.RolesType m_Roles;
		protected global::Zalrevel.ScenarioFileLib.InstructorPropertiesType m_InstructorProperties;
		protected global::Zalrevel.ScenarioFileLib.TranslatableStringType m_LogMessage;
		protected bool m_IsValidFilterTag;
		protected string m_FilterTag;
		protected bool m_IsValidAllowReportWithoutValue;
		protected bool m_AllowReportWithoutValue;
		protected bool m_IsValidShowAsSimple;
		protected bool m_ShowAsSimple;
		protected bool m_IsValidUnit;
		protected string m_Unit;
		protected global::Zalrevel.ScenarioFileLib.UnsetEventType m_UnsetEvent;
		protected bool m_IsValidAllowMultiple;
		protected bool m_AllowMultiple;
		/// <summary>
		/// Created once in Init and never replaced; callers add or remove EnumValue items through
		/// EnumValueCol rather than assigning a new collection.
		/// </summary>
		protected XmlObjectCollection<global::Zalrevel.ScenarioFileLib.EnumValueType> m_EnumValueCol;		
		protected global::Zalrevel.ScenarioFileLib.TranslatableStringType m_Explanation;
		#endregion

		#region Public methods
	
		/// <summary>
		/// Runs from both constructors; Clone relies on it to give the copy an empty EnumValue
		/// collection before the source items are added.
		/// </summary>
		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			m_Id = "";
			m_Alias = "";
			m_IsValidAlias = false;
			m_Lang = "";
			m_IsValidLang = false;
			m_Description = "";
			m_IsValidDescription = false;
			m_Key = 0;
			m_IsValidKey = false;
			m_MediaFileName = "";
			m_IsValidMediaFileName = false;
			m_MediaHeight = 0;
			m_IsValidMediaHeight = false;
			m_MediaWidth = 0;
			m_IsValidMediaWidth = false;
			m_Keywords = null;
			m_Roles = null;
			m_InstructorProperties = null;
			m_LogMessage = null;
			m_FilterTag = "";
			m_IsValidFilterTag = false;
			// The three boolean attributes start out valid and false, unlike the other optional
			// attributes, so their getters return false on a fresh object instead of throwing.
			m_AllowReportWithoutValue = Conversions.booleanFromString("false"
			  , WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidAllowReportWithoutValue = true;
			m_ShowAsSimple = Conversions.booleanFromString("false"
			  , WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidShowAsSimple = true;
			m_Unit = "";
			m_IsValidUnit = false;
			m_UnsetEvent = null;
			m_AllowMultiple = Conversions.booleanFromString("false"
			  , WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidAllowMultiple = true;
			// The collection is told its items use the element name "EnumValue".
			m_EnumValueCol = new XmlObjectCollection<global::Zalrevel.ScenarioFileLib.EnumValueType>("EnumValue", "", 1, -1, false);			
			m_Explanation = null;
		}
		
		/// <summary>
		/// Produces a deep copy: value fields and flags are copied, and each child object and each
		/// EnumValue item is copied through its own Clone, so editing the copy leaves this object
		/// unchanged.
		/// </summary>
		public override Object Clone()
		{
			// The copy keeps this object's element name, so a child cloned under a renamed element
			// keeps that name.
			EnumEventType newOb = new EnumEventType(_elementName);
			newOb.m_Id = m_Id;
			newOb.m_Alias = m_Alias;
			newOb.m_IsValidAlias = m_IsValidAlias;
			newOb.m_Lang = m_Lang;
			newOb.m_IsValidLang = m_IsValidLang;
			newOb.m_Description = m_Description;
			newOb.m_IsValidDescription = m_IsValidDescription;
			newOb.m_Key = m_Key;
			newOb.m_IsValidKey = m_IsValidKey;
			newOb.m_MediaFileName = m_MediaFileName;
			newOb.m_IsValidMediaFileName = m_IsValidMediaFileName;
			newOb.m_MediaHeight = m_MediaHeight;
			newOb.m_IsValidMediaHeight = m_IsValidMediaHeight;
			newOb.m_MediaWidth = m_MediaWidth;
			newOb.m_IsValidMediaWidth = m_IsValidMediaWidth;
			// Each child is first set to null and replaced only when the source has one, so an
			// absent child stays absent in the copy.
			newOb.m_Keywords = null;
			if (m_Keywords != null)
				newOb.m_Keywords = (KeywordsType)m_Keywords.Clone();
			newOb.m_Roles = null;
			if (m_Roles != null)
				newOb.m_Roles = (RolesType)m_Roles.Clone();
			newOb.m_InstructorProperties = null;
			if (m_InstructorProperties != null)
				newOb.m_InstructorProperties = (InstructorPropertiesType)m_InstructorProperties.Clone();
			newOb.m_LogMessage = null;
			if (m_LogMessage != null)
				newOb.m_LogMessage = (TranslatableStringType)m_LogMessage.Clone();
			newOb.m_FilterTag = m_FilterTag;
			newOb.m_IsValidFilterTag = m_IsValidFilterTag;
			newOb.m_AllowReportWithoutValue = m_AllowReportWithoutValue;
			newOb.m_IsValidAllowReportWithoutValue = m_IsValidAllowReportWithoutValue;
			newOb.m_ShowAsSimple = m_ShowAsSimple;
			newOb.m_IsValidShowAsSimple = m_IsValidShowAsSimple;
			newOb.m_Unit = m_Unit;
			newOb.m_IsValidUnit = m_IsValidUnit;
			newOb.m_UnsetEvent = null;
			if (m_UnsetEvent != null)
				newOb.m_UnsetEvent = (UnsetEventType)m_UnsetEvent.Clone();
			newOb.m_AllowMultiple = m_AllowMultiple;
			newOb.m_IsValidAllowMultiple = m_IsValidAllowMultiple;
			// Items are appended in source order into the copy's fresh collection, which keeps the
			// sequence order of the EnumValue elements.
			foreach(global::Zalrevel.ScenarioFileLib.EnumValueType oEnumValue in m_EnumValueCol)
			  newOb.m_EnumValueCol.Add((global::Zalrevel.ScenarioFileLib.EnumValueType)oEnumValue.Clone());			
			newOb.m_Explanation = null;
			if (m_Explanation != null)
				newOb.m_Explanation = (TranslatableStringType)m_Explanation.Clone();
			return newOb;
		}

		/// <summary>
		/// Namespace used by the base class; it is the same string as the class-level metadata and
		/// the Namespace property.
		/// </summary>
		protected override string TargetNamespace
		{
			get {
				return "http://www.zalrevel.com/Scenario";
			}
		} 
		#endregion
	
		#region Public Properties
		/// <summary>
		/// Id is bound to a namespaced attribute with preserved whitespace; the metadata has no
		/// validity-flag name, which matches the missing m_IsValidId field.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("Id", "http://www.zalrevel.com/Scenario"
		  , Conversions.ConversionType.XMLText, null, WhitespaceUtils.WhitespaceRule.PRESERVE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public string Id
		{
			get {
				return m_Id;
			}
			set {
				// The undo record is made before the assignment and receives the raw incoming
				// value, before whitespace handling.
				UndoManagerAccess.UndoManager.OnChanged(this, "Id", m_Id, value);
				// Under the preserve rule the text is passed on as given, matching the PRESERVE
				// rule in the metadata.
				value = WhitespaceUtils.Preserve(value);
				m_Id = value;
				NotifyPropertyChanged("Id");
			}
		}

		/// <summary>
		/// The third metadata argument names IsValidAlias, linking the attribute to its presence
		/// flag; the same pattern repeats for Lang, Description, MediaFileName, FilterTag and Unit.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("Alias", ""
		  , "IsValidAlias", Conversions.ConversionType.XMLText, null, WhitespaceUtils.WhitespaceRule.PRESERVE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public string Alias
		{
			get {
				// Reading an attribute that was never set or was cleared throws instead of
				// returning an empty string, so callers should test IsValidAlias first.
				if (m_IsValidAlias == false)
					throw new LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true");
				return m_Alias;
			}
			set {
				// Setting any value, including an empty string, marks the attribute present.
				UndoManagerAccess.UndoManager.OnChanged(this, "Alias", m_Alias, value);
				value = WhitespaceUtils.Preserve(value);
				// The flag is raised before the field is written, so a reader triggered by the
				// notification sees a valid value.
				m_IsValidAlias = true;
				m_Alias = value;
				NotifyPropertyChanged("Alias");
			}
		}
		/// <summary>
		/// Setting this flag changes nothing when the value is already the same. On a change it
		/// clears the stored text, and this path does not go through the undo manager or
		/// NotifyPropertyChanged.
		/// </summary>
		public bool IsValidAlias
		{
			get {
				return m_IsValidAlias;
			}
			set {
				// Example: after Alias = "x", setting IsValidAlias = false empties m_Alias and
				// lowers the flag; setting it to true later makes Alias readable again as ""
				// rather than "x".
				if (value != m_IsValidAlias)
				{
					// Clearing the text on every change means a flag turned on by hand always
					// exposes the default value.
					m_Alias = "";
					m_IsValidAlias = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("Lang", ""
		  , "IsValidLang", Conversions.ConversionType.XMLText, null, WhitespaceUtils.WhitespaceRule.PRESERVE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public string Lang
		{
			get {
				if (m_IsValidLang == false)
					throw new LtInvalidStateException("The Property Lang is not valid. Set LangValid = true");
				return m_Lang;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "Lang", m_Lang, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidLang = true;
				m_Lang = value;
				NotifyPropertyChanged("Lang");
			}
		}
		public bool IsValidLang
		{
			get {
				return m_IsValidLang;
			}
			set {
				if (value != m_IsValidLang)
				{
					m_Lang = "";
					m_IsValidLang = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("Description", ""
		  , "IsValidDescription", Conversions.ConversionType.XMLText, null, WhitespaceUtils.WhitespaceRule.PRESERVE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public string Description
		{
			get {
				if (m_IsValidDescription == false)
					throw new LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
				return m_Description;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidDescription = true;
				m_Description = value;
				NotifyPropertyChanged("Description");
			}
		}
		public bool IsValidDescription
		{
			get {
				return m_IsValidDescription;
			}
			set {
				if (value != m_IsValidDescription)
				{
					m_Description = "";
					m_IsValidDescription = value;
				}
			}
		}

		/// <summary>
		/// Key, MediaHeight and MediaWidth are bound as unsigned integers with collapsed
		/// whitespace, so their range is 0 to uint.MaxValue.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("Key", ""
		  , "IsValidKey", Conversions.ConversionType.XMLUnsignedInt, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public uint Key
		{
			get {
				if (m_IsValidKey == false)
					throw new LtInvalidStateException("The Property Key is not valid. Set KeyValid = true");
				return m_Key;
			}
			set {
				// Numeric setters skip the whitespace step because the value is already a uint.
				UndoManagerAccess.UndoManager.OnChanged(this, "Key", m_Key, value);
				m_IsValidKey = true;
				m_Key = value;
				NotifyPropertyChanged("Key");
			}
		}
		/// <summary>
		/// Same flag rule as IsValidAlias, but the reset value is 0; MediaHeight and MediaWidth
		/// follow the same rule.
		/// </summary>
		public bool IsValidKey
		{
			get {
				return m_IsValidKey;
			}
			set {
				if (value != m_IsValidKey)
				{
					// A cleared Key reads as 0 once the flag is turned back on.
					m_Key = 0;
					m_IsValidKey = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("MediaFileName", ""
		  , "IsValidMediaFileName", Conversions.ConversionType.XMLText, null, WhitespaceUtils.WhitespaceRule.PRESERVE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public string MediaFileName
		{
			get {
				if (m_IsValidMediaFileName == false)
					throw new LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true");
				return m_MediaFileName;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", m_MediaFileName, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidMediaFileName = true;
				m_MediaFileName = value;
				NotifyPropertyChanged("MediaFileName");
			}
		}
		public bool IsValidMediaFileName
		{
			get {
				return m_IsValidMediaFileName;
			}
			set {
				if (value != m_IsValidMediaFileName)
				{
					m_MediaFileName = "";
					m_IsValidMediaFileName = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("MediaHeight", ""
		  , "IsValidMediaHeight", Conversions.ConversionType.XMLUnsignedInt, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public uint MediaHeight
		{
			get {
				if (m_IsValidMediaHeight == false)
					throw new LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true");
				return m_MediaHeight;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", m_MediaHeight, value);
				m_IsValidMediaHeight = true;
				m_MediaHeight = value;
				NotifyPropertyChanged("MediaHeight");
			}
		}
		public bool IsValidMediaHeight
		{
			get {
				return m_IsValidMediaHeight;
			}
			set {
				if (value != m_IsValidMediaHeight)
				{
					m_MediaHeight = 0;
					m_IsValidMediaHeight = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("MediaWidth", ""
		  , "IsValidMediaWidth", Conversions.ConversionType.XMLUnsignedInt, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public uint MediaWidth
		{
			get {
				if (m_IsValidMediaWidth == false)
					throw new LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true");
				return m_MediaWidth;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaWidth", m_MediaWidth, value);
				m_IsValidMediaWidth = true;
				m_MediaWidth = value;
				NotifyPropertyChanged("MediaWidth");
			}
		}
		public bool IsValidMediaWidth
		{
			get {
				return m_IsValidMediaWidth;
			}
			set {
				if (value != m_IsValidMediaWidth)
				{
					m_MediaWidth = 0;
					m_IsValidMediaWidth = value;
				}
			}
		}

		/// <summary>
		/// An optional complex child: the metadata gives its element name and the type to create
		/// when it is read in.
		/// </summary>
		[ElementInfoSeqClsOptAttribute("Keywords", ""
		  , XmlObjectBase.XmlElementType.COMPLEX_OBJECT, typeof(global::Zalrevel.ScenarioFileLib.KeywordsType))]
		public global::Zalrevel.ScenarioFileLib.KeywordsType Keywords
		{
			get {
				return (KeywordsType)m_Keywords;
			}
			set {				
				// The undo manager receives the old and new object references, and the change is
				// recorded even when the value is null.
				UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", m_Keywords, value);
				// Assigning null removes the child element entirely; there is no separate validity
				// flag for element-valued properties.
				if (value == null)
					m_Keywords = null;
				else
				{
					// Renames the incoming object to "Keywords" before it is stored, so an object
					// built under another element name is written out under this one. The same
					// pattern applies to Roles, InstructorProperties, LogMessage, UnsetEvent and
					// Explanation.
					SetElementName(value, "Keywords");
					m_Keywords = value;
				}
				NotifyPropertyChanged("Keywords");									
			}
		}

		[ElementInfoSeqClsOptAttribute("Roles", ""
		  , XmlObjectBase.XmlElementType.COMPLEX_OBJECT, typeof(global::Zalrevel.ScenarioFileLib.RolesType))]
		public global::Zalrevel.ScenarioFileLib.RolesType Roles
		{
			get {
				return (RolesType)m_Roles;
			}
			set {				
				UndoManagerAccess.UndoManager.OnChanged(this, "Roles", m_Roles, value);
				if (value == null)
					m_Roles = null;
				else
				{
					SetElementName(value, "Roles");
					m_Roles = value;
				}
				NotifyPropertyChanged("Roles");									
			}
		}

		[ElementInfoSeqClsOptAttribute("InstructorProperties", ""
		  , XmlObjectBase.XmlElementType.COMPLEX_OBJECT, typeof(global::Zalrevel.ScenarioFileLib.InstructorPropertiesType))]
		public global::Zalrevel.ScenarioFileLib.InstructorPropertiesType InstructorProperties
		{
			get {
				return (InstructorPropertiesType)m_InstructorProperties;
			}
			set {				
				UndoManagerAccess.UndoManager.OnChanged(this, "InstructorProperties", m_InstructorProperties, value);
				if (value == null)
					m_InstructorProperties = null;
				else
				{
					SetElementName(value, "InstructorProperties");
					m_InstructorProperties = value;
				}
				NotifyPropertyChanged("InstructorProperties");									
			}
		}

		[ElementInfoSeqClsOptAttribute("LogMessage", ""
		  , XmlObjectBase.XmlElementType.COMPLEX_OBJECT, typeof(global::Zalrevel.ScenarioFileLib.TranslatableStringType))]
		public global::Zalrevel.ScenarioFileLib.TranslatableStringType LogMessage
		{
			get {
				return (TranslatableStringType)m_LogMessage;
			}
			set {				
				UndoManagerAccess.UndoManager.OnChanged(this, "LogMessage", m_LogMessage, value);
				if (value == null)
					m_LogMessage = null;
				else
				{
					SetElementName(value, "LogMessage");
					m_LogMessage = value;
				}
				NotifyPropertyChanged("LogMessage");									
			}
		}

		[AttributeInfoPrimitiveAttribute("FilterTag", ""
		  , "IsValidFilterTag", Conversions.ConversionType.XMLText, null, WhitespaceUtils.WhitespaceRule.PRESERVE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public string FilterTag
		{
			get {
				if (m_IsValidFilterTag == false)
					throw new LtInvalidStateException("The Property FilterTag is not valid. Set FilterTagValid = true");
				return m_FilterTag;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "FilterTag", m_FilterTag, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidFilterTag = true;
				m_FilterTag = value;
				NotifyPropertyChanged("FilterTag");
			}
		}
		public bool IsValidFilterTag
		{
			get {
				return m_IsValidFilterTag;
			}
			set {
				if (value != m_IsValidFilterTag)
				{
					m_FilterTag = "";
					m_IsValidFilterTag = value;
				}
			}
		}

		/// <summary>
		/// Boolean attributes carry a metadata default of "false", which Init and the IsValid
		/// setter both apply through Conversions.booleanFromString.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("AllowReportWithoutValue", ""
		  , "IsValidAllowReportWithoutValue", Conversions.ConversionType.XMLBoolean, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, "false")]
		public bool AllowReportWithoutValue
		{
			get {
				if (m_IsValidAllowReportWithoutValue == false)
					throw new LtInvalidStateException("The Property AllowReportWithoutValue is not valid. Set AllowReportWithoutValueValid = true");
				return m_AllowReportWithoutValue;
			}
			set {
				// Assigning either true or false marks the attribute present, so an explicit false
				// stays distinct from an absent attribute.
				UndoManagerAccess.UndoManager.OnChanged(this, "AllowReportWithoutValue", m_AllowReportWithoutValue, value);
				m_IsValidAllowReportWithoutValue = true;
				m_AllowReportWithoutValue = value;
				NotifyPropertyChanged("AllowReportWithoutValue");
			}
		}
		public bool IsValidAllowReportWithoutValue
		{
			get {
				return m_IsValidAllowReportWithoutValue;
			}
			// Clearing the flag resets the value to false. Because Init starts the flag as true,
			// the first change is usually from true to false, after which the getter throws.
			set {
				if (value != m_IsValidAllowReportWithoutValue)
				{
					m_AllowReportWithoutValue = Conversions.booleanFromString("false"
					  , WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidAllowReportWithoutValue = value;
				}
			}
		}

		/// <summary>
		/// Same layout as AllowReportWithoutValue: valid and false by default, with a
		/// collapsed-whitespace XML boolean.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("ShowAsSimple", ""
		  , "IsValidShowAsSimple", Conversions.ConversionType.XMLBoolean, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, "false")]
		public bool ShowAsSimple
		{
			get {
				if (m_IsValidShowAsSimple == false)
					throw new LtInvalidStateException("The Property ShowAsSimple is not valid. Set ShowAsSimpleValid = true");
				return m_ShowAsSimple;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowAsSimple", m_ShowAsSimple, value);
				m_IsValidShowAsSimple = true;
				m_ShowAsSimple = value;
				NotifyPropertyChanged("ShowAsSimple");
			}
		}
		public bool IsValidShowAsSimple
		{
			get {
				return m_IsValidShowAsSimple;
			}
			set {
				if (value != m_IsValidShowAsSimple)
				{
					// Like the other boolean reset paths, this parses the literal "false" rather
					// than assigning false directly.
					m_ShowAsSimple = Conversions.booleanFromString("false"
					  , WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidShowAsSimple = value;
				}
			}
		}

		/// <summary>
		/// Unit follows the optional-text pattern: preserved whitespace, starting absent with an
		/// empty string.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("Unit", ""
		  , "IsValidUnit", Conversions.ConversionType.XMLText, null, WhitespaceUtils.WhitespaceRule.PRESERVE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, null)]
		public string Unit
		{
			get {
				if (m_IsValidUnit == false)
					throw new LtInvalidStateException("The Property Unit is not valid. Set UnitValid = true");
				return m_Unit;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "Unit", m_Unit, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidUnit = true;
				m_Unit = value;
				NotifyPropertyChanged("Unit");
			}
		}
		public bool IsValidUnit
		{
			get {
				return m_IsValidUnit;
			}
			set {
				if (value != m_IsValidUnit)
				{
					m_Unit = "";
					m_IsValidUnit = value;
				}
			}
		}

		/// <summary>
		/// UnsetEvent is an optional nested child of type UnsetEventType; null means no UnsetEvent
		/// element.
		/// </summary>
		[ElementInfoSeqClsOptAttribute("UnsetEvent", ""
		  , XmlObjectBase.XmlElementType.COMPLEX_OBJECT, typeof(global::Zalrevel.ScenarioFileLib.UnsetEventType))]
		public global::Zalrevel.ScenarioFileLib.UnsetEventType UnsetEvent
		{
			get {
				return (UnsetEventType)m_UnsetEvent;
			}
			set {				
				UndoManagerAccess.UndoManager.OnChanged(this, "UnsetEvent", m_UnsetEvent, value);
				if (value == null)
					m_UnsetEvent = null;
				else
				{
					SetElementName(value, "UnsetEvent");
					m_UnsetEvent = value;
				}
				NotifyPropertyChanged("UnsetEvent");									
			}
		}

		/// <summary>
		/// AllowMultiple follows the same default-false, initially valid boolean pattern as
		/// ShowAsSimple.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("AllowMultiple", ""
		  , "IsValidAllowMultiple", Conversions.ConversionType.XMLBoolean, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, ""
		  , -1L, -1L, "", "", "", ""
		  , -1L, -1L, -1L, "false")]
		public bool AllowMultiple
		{
			get {
				if (m_IsValidAllowMultiple == false)
					throw new LtInvalidStateException("The Property AllowMultiple is not valid. Set AllowMultipleValid = true");
				return m_AllowMultiple;
			}
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "AllowMultiple", m_AllowMultiple, value);
				m_IsValidAllowMultiple = true;
				m_AllowMultiple = value;
				NotifyPropertyChanged("AllowMultiple");
			}
		}
		public bool IsValidAllowMultiple
		{
			get {
				return m_IsValidAllowMultiple;
			}
			set {
				if (value != m_IsValidAllowMultiple)
				{
					m_AllowMultiple = Conversions.booleanFromString("false"
					  , WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidAllowMultiple = value;
				}
			}
		}

		/// <summary>
		/// The metadata binds this collection to repeated EnumValue child elements in the sequence.
		/// </summary>
		[ElementInfoSeqClsColAttribute("EnumValue", ""
		  , XmlObjectBase.XmlElementType.COMPLEX_OBJECT)]
		public XmlObjectCollection<global::Zalrevel.ScenarioFileLib.EnumValueType> EnumValueCol
		{
			// Read-only access: callers always get the single collection created in Init, so
			// references to it held elsewhere stay current.
			get {
				return (XmlObjectCollection<global::Zalrevel.ScenarioFileLib.EnumValueType>)m_EnumValueCol;
			}
		}
		/// <summary>
		/// Explanation is the last child in the sequence and shares the TranslatableStringType of
		/// LogMessage; the two are told apart only by the element name SetElementName gives them.
		/// </summary>
		[ElementInfoSeqClsOptAttribute("Explanation", ""
		  , XmlObjectBase.XmlElementType.COMPLEX_OBJECT, typeof(global::Zalrevel.ScenarioFileLib.TranslatableStringType))]
		public global::Zalrevel.ScenarioFileLib.TranslatableStringType Explanation
		{
			get {
				return (TranslatableStringType)m_Explanation;
			}
			set {				
				UndoManagerAccess.UndoManager.OnChanged(this, "Explanation", m_Explanation, value);
				if (value == null)
					m_Explanation = null;
				else
				{
					SetElementName(value, "Explanation");
					m_Explanation = value;
				}
				NotifyPropertyChanged("Explanation");									
			}
		}
		#endregion
		
		/// <summary>
		/// Public counterpart of TargetNamespace, returning the same namespace string.
		/// </summary>
		public override string Namespace
		{
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}
		
		/// <summary>
		/// Returns this object itself as its XmlObjectBase.
		/// </summary>
		public override XmlObjectBase GetBase()
		{
			return this;
		}
		
	}
	#endregion
	
	
}
