/*
 * Holds one double-valued event definition from a scenario document as an object that the XML
 * runtime library can read and write: attributes map to scalar fields, and optional child elements
 * map to nested objects. Most optional attributes pair a value field with a validity flag. The
 * getter throws while the flag is false, the value setter raises the flag, and the flag setter
 * resets the value to its default. Every value setter first reports the old and new value to the
 * shared undo manager, then stores the value, then raises a property-changed notification. Clone
 * copies scalars and clones each non-null child instead of sharing it.
 */
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Zalrevel
{
namespace ScenarioFileLib {    
    /// <summary>
    /// The attribute gives the runtime the element name, namespace and kind for this class. The
    /// constructors set _elementName separately, so an instance made with the string constructor
    /// can carry a different element name than the one given here.
    /// </summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.ELEMENT_GROUP_NONE, XmlObjectBase.XmlElementType.ELEMENT_LOCAL, "DoubleEventType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class DoubleEventType : XmlCommonBase, IValueEventType
    {
        /// <summary>
        /// Id has no validity flag: it starts as an empty string and its getter never throws,
        /// unlike the flagged attributes below.
        /// </summary>
        protected    string 				m_Id;
        /// <summary>
        /// Each m_IsValidX flag records whether the matching optional attribute is present. While
        /// it is false the public getter throws LtInvalidStateException, and the stored value is
        /// only a default.
        /// </summary>
        protected  bool m_IsValidAlias;
        protected    string 				m_Alias;
        protected  bool m_IsValidLang;
        protected    string 				m_Lang;
        protected  bool m_IsValidDescription;
        protected    string 				m_Description;
        protected  bool m_IsValidKey;
        protected    uint 					m_Key;
        protected  bool m_IsValidMediaFileName;
        protected    string 				m_MediaFileName;
        protected  bool m_IsValidMediaHeight;
        protected    uint 					m_MediaHeight;
        protected  bool m_IsValidMediaWidth;
        protected    uint 					m_MediaWidth;
        /// <summary>
        /// Child element fields are null when the element is absent. They have no separate flag,
        /// and their getters return null rather than throwing.
        /// </summary>
        protected      KeywordsType 				m_Keywords;
        protected      RolesType 				m_Roles;
        protected      InstructorPropertiesType 				m_InstructorProperties;
        protected      TranslatableStringType 				m_LogMessage;
        protected  bool m_IsValidFilterTag;
        protected    string 				m_FilterTag;
        protected  bool m_IsValidAllowReportWithoutValue;
        protected  bool 					m_AllowReportWithoutValue;
        protected  bool m_IsValidShowAsSimple;
        protected  bool 					m_ShowAsSimple;
        protected  bool m_IsValidUnit;
        protected    string 				m_Unit;
        protected      UnsetEventType 				m_UnsetEvent;
        protected  bool m_IsValidPreselectedValue;
        protected  double 					m_PreselectedValue;
        /// <summary>
        /// MaxValue and MinValue have no validity flag, so they can always be read and default to
        /// 0.0. Nothing here compares them with each other or with PreselectedValue.
        /// </summary>
        protected  double 					m_MaxValue;
        protected  double 					m_MinValue;
        protected  bool m_IsValidStepSize;
        protected  double 					m_StepSize;
        protected      TranslatableStringType 				m_Explanation;

        /// <summary>
        /// Creates the object under its default element name and fills every field with the
        /// defaults from Init.
        /// </summary>
        public DoubleEventType()
        {
            _elementName = "DoubleEventType";
            Init();
        }
        
        /// <summary>
        /// Lets the element name differ from the type name. Clone uses it to keep the source's
        /// name. The name is stored before Init runs, and Init does not change it.
        /// </summary>
        public DoubleEventType( string elementName)
        {
            _elementName = elementName;
            Init();
        }

        /// <summary>
        /// Resets every field to the state of an element with no optional parts: strings empty,
        /// numbers zero, children null and flags false. The exceptions are the three attributes
        /// whose metadata names a default.
        /// </summary>
        protected override void Init()
        {
          Registration.iRegistrationIndicator = 0;
            this.m_Id = "";
            this.m_Alias = "";
            this.m_IsValidAlias = false;
            this.m_Lang = "";
            this.m_IsValidLang = false;
            this.m_Description = "";
            this.m_IsValidDescription = false;
            this.m_Key = 0;
            this.m_IsValidKey = false;
            this.m_MediaFileName = "";
            this.m_IsValidMediaFileName = false;
            this.m_MediaHeight = 0;
            this.m_IsValidMediaHeight = false;
            this.m_MediaWidth = 0;
            this.m_IsValidMediaWidth = false;
            this.m_Keywords = null;
            this.m_Roles = null;
            this.m_InstructorProperties = null;
            this.m_LogMessage = null;
            this.m_FilterTag = "";
            this.m_IsValidFilterTag = false;
            // AllowReportWithoutValue and ShowAsSimple start valid with false, parsed from the
            // same text as the default in their attribute metadata, so their getters do not throw
            // on a new object.
            this.m_AllowReportWithoutValue = Conversions.booleanFromString( "false", WhitespaceUtils.WhitespaceRule.WS_COLLAPSE);
            this.m_IsValidAllowReportWithoutValue = true;
            this.m_ShowAsSimple = Conversions.booleanFromString( "false", WhitespaceUtils.WhitespaceRule.WS_COLLAPSE);
            this.m_IsValidShowAsSimple = true;
            this.m_Unit = "";
            this.m_IsValidUnit = false;
            this.m_UnsetEvent = null;
            this.m_PreselectedValue = 0.0;
            this.m_IsValidPreselectedValue = false;
            this.m_MaxValue = 0.0;
            this.m_MinValue = 0.0;
            // StepSize starts valid at 1, parsed from the text "1" with whitespace collapsing to
            // match the default in its metadata. A new object therefore reports a step of 1.0
            // rather than throwing.
            this.m_StepSize = Conversions.r8FromString( "1", WhitespaceUtils.WhitespaceRule.WS_COLLAPSE);
            this.m_IsValidStepSize = true;
            this.m_Explanation = null;
        }

        /// <summary>
        /// Builds an independent copy. The new instance first gets the Init defaults through the
        /// named constructor, then every field is overwritten from this one. Strings and numbers
        /// are copied by assignment. Each child element is copied through its own Clone, so the
        /// copy holds a different child instance from the source. Fields are written directly, so
        /// copying records no undo entry and raises no change notification.
        /// </summary>
        public override Object Clone()
        {
            // Passing _elementName keeps the copy under the same element name as the source. The
            // defaults that the constructor's Init call sets are then overwritten by the lines
            // that follow.
            DoubleEventType clonedObject = new DoubleEventType( _elementName);
            clonedObject.m_Id = m_Id;
            clonedObject.m_Alias = m_Alias;
            clonedObject.m_IsValidAlias = m_IsValidAlias;
            clonedObject.m_Lang = m_Lang;
            clonedObject.m_IsValidLang = m_IsValidLang;
            clonedObject.m_Description = m_Description;
            clonedObject.m_IsValidDescription = m_IsValidDescription;
            clonedObject.m_Key = m_Key;
            clonedObject.m_IsValidKey = m_IsValidKey;
            clonedObject.m_MediaFileName = m_MediaFileName;
            clonedObject.m_IsValidMediaFileName = m_IsValidMediaFileName;
            clonedObject.m_MediaHeight = m_MediaHeight;
            clonedObject.m_IsValidMediaHeight = m_IsValidMediaHeight;
            clonedObject.m_MediaWidth = m_MediaWidth;
            clonedObject.m_IsValidMediaWidth = m_IsValidMediaWidth;
            // The child is set to null first, so a null child in the source leaves the copy's
            // child null. Only a non-null child is cloned and cast back to its type.
            clonedObject.m_Keywords = null;
            if (m_Keywords != null)
                clonedObject.m_Keywords = (KeywordsType) m_Keywords.Clone();
            clonedObject.m_Roles = null;
            if (m_Roles != null)
                clonedObject.m_Roles = (RolesType) m_Roles.Clone();
            clonedObject.m_InstructorProperties = null;
            if (m_InstructorProperties != null)
                clonedObject.m_InstructorProperties = (InstructorPropertiesType) m_InstructorProperties.Clone();
            clonedObject.m_LogMessage = null;
            if (m_LogMessage != null)
                clonedObject.m_LogMessage = (TranslatableStringType) m_LogMessage.Clone();
            clonedObject.m_FilterTag = m_FilterTag;
            clonedObject.m_IsValidFilterTag = m_IsValidFilterTag;
            clonedObject.m_AllowReportWithoutValue = m_AllowReportWithoutValue;
            clonedObject.m_IsValidAllowReportWithoutValue = m_IsValidAllowReportWithoutValue;
            clonedObject.m_ShowAsSimple = m_ShowAsSimple;
            clonedObject.m_IsValidShowAsSimple = m_IsValidShowAsSimple;
            clonedObject.m_Unit = m_Unit;
            clonedObject.m_IsValidUnit = m_IsValidUnit;
            clonedObject.m_UnsetEvent = null;
            if (m_UnsetEvent != null)
                clonedObject.m_UnsetEvent = (UnsetEventType) m_UnsetEvent.Clone();
            clonedObject.m_PreselectedValue = m_PreselectedValue;
            clonedObject.m_IsValidPreselectedValue = m_IsValidPreselectedValue;
            clonedObject.m_MaxValue = m_MaxValue;
            clonedObject.m_MinValue = m_MinValue;
            clonedObject.m_StepSize = m_StepSize;
            clonedObject.m_IsValidStepSize = m_IsValidStepSize;
            clonedObject.m_Explanation = null;
            if (m_Explanation != null)
                clonedObject.m_Explanation = (TranslatableStringType) m_Explanation.Clone();
            return (Object) clonedObject;
        }

        /// <summary>
        /// Namespace the runtime uses for this type's elements. It returns the same text as the
        /// Namespace property at the end of the class.
        /// </summary>
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

        /// <summary>
        /// Unlike the other attributes, Id's metadata names the scenario namespace and names no
        /// validity-flag property.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "Id", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.XML_TYPE_STRING, null, 
   WhitespaceUtils.WhitespaceRule.WS_PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                // The undo manager is told of the change before the field is written, while
                // this.m_Id still holds the old value. Swapping these lines would record the new
                // value as the old one.
                UndoManagerAccess.UndoManager.OnChanged(this, "Id", this.m_Id, value);
                // This runs after the undo call, so the undo manager sees the value as the caller
                // passed it, while the field stores the whitespace-preserved form.
                value = WhitespaceUtils.Preserve(value);
                m_Id = value;
                // The notification is raised after the field is written, so listeners that read Id
                // in their handler see the new value.
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Alias is optional: its metadata names IsValidAlias as the flag saying whether the
        /// attribute is present. The same getter, setter and flag pattern repeats for Lang,
        /// Description, Key, MediaFileName, MediaHeight, MediaWidth, FilterTag, Unit,
        /// PreselectedValue and the defaulted attributes.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "Alias", "", "IsValidAlias", Conversions.ConversionType.XML_TYPE_STRING, null, 
   WhitespaceUtils.WhitespaceRule.WS_PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Alias
        {
            get
            {
                // Reading an absent attribute throws instead of returning the empty default, so
                // callers should test IsValidAlias first. A new object starts with the flag false.
                if (m_IsValidAlias == false)
                    throw new LtInvalidStateException( "The Property Alias is not valid. Set AliasValid = true");
                return m_Alias;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Alias", this.m_Alias, value);
                value = WhitespaceUtils.Preserve(value);
                // Assigning any value, including an empty string, marks the attribute present.
                // Only setting IsValidAlias to false removes it again.
                m_IsValidAlias = true;
                m_Alias = value;
                NotifyPropertyChanged("Alias");
            }
        }
        /// <summary>
        /// Presence flag for Alias. Setting it to its current value does nothing, so an existing
        /// alias survives IsValidAlias = true. Changing it in either direction clears the alias to
        /// an empty string: turning it off drops the value, and turning it on from false exposes an
        /// empty alias. This setter calls neither the undo manager nor NotifyPropertyChanged.
        /// </summary>
        public bool IsValidAlias
        {
            get
            {
                return m_IsValidAlias;
            }
            set
            {
                if (value != m_IsValidAlias)
                {
                    m_Alias = "";
                    m_IsValidAlias = value;
                }
            }
        }

        /// <summary>
        /// Lang follows the Alias pattern. It is absent by default, its getter throws until a value
        /// is set or IsValidLang is turned on, and the value is whitespace-preserved on assignment.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "Lang", "", "IsValidLang", Conversions.ConversionType.XML_TYPE_STRING, null, 
   WhitespaceUtils.WhitespaceRule.WS_PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Lang
        {
            get
            {
                if (m_IsValidLang == false)
                    throw new LtInvalidStateException( "The Property Lang is not valid. Set LangValid = true");
                return m_Lang;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Lang", this.m_Lang, value);
                value = WhitespaceUtils.Preserve(value);
                m_IsValidLang = true;
                m_Lang = value;
                NotifyPropertyChanged("Lang");
            }
        }
        public bool IsValidLang
        {
            get
            {
                return m_IsValidLang;
            }
            set
            {
                if (value != m_IsValidLang)
                {
                    // Example: with Lang set to a value, IsValidLang = false clears it to empty. A
                    // later IsValidLang = true leaves Lang readable but empty.
                    m_Lang = "";
                    m_IsValidLang = value;
                }
            }
        }

        /// <summary>
        /// Optional string attribute with the same presence rules as Alias.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "Description", "", "IsValidDescription", Conversions.ConversionType.XML_TYPE_STRING, null, 
   WhitespaceUtils.WhitespaceRule.WS_PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Description
        {
            get
            {
                if (m_IsValidDescription == false)
                    throw new LtInvalidStateException( "The Property Description is not valid. Set DescriptionValid = true");
                return m_Description;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
                value = WhitespaceUtils.Preserve(value);
                m_IsValidDescription = true;
                m_Description = value;
                NotifyPropertyChanged("Description");
            }
        }
        public bool IsValidDescription
        {
            get
            {
                return m_IsValidDescription;
            }
            set
            {
                if (value != m_IsValidDescription)
                {
                    m_Description = "";
                    m_IsValidDescription = value;
                }
            }
        }

        /// <summary>
        /// Key is an optional unsigned attribute. Its metadata uses the collapse whitespace rule
        /// for parsing. Its setter, like the other numeric setters, does no whitespace handling
        /// because the value is already a number.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "Key", "", "IsValidKey", Conversions.ConversionType.XML_TYPE_UNSIGNED_INT, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint Key
        {
            get
            {
                if (m_IsValidKey == false)
                    throw new LtInvalidStateException( "The Property Key is not valid. Set KeyValid = true");
                return m_Key;
            }
            set
            {
                // Setting 0 is distinct from absent: the flag becomes true and the getter returns
                // 0 instead of throwing.
                UndoManagerAccess.UndoManager.OnChanged(this, "Key", this.m_Key, value);
                m_IsValidKey = true;
                m_Key = value;
                NotifyPropertyChanged("Key");
            }
        }
        public bool IsValidKey
        {
            get
            {
                return m_IsValidKey;
            }
            set
            {
                // Toggling the flag zeroes the key, so turning presence off and back on gives Key
                // 0, not the earlier number.
                if (value != m_IsValidKey)
                {
                    m_Key = 0;
                    m_IsValidKey = value;
                }
            }
        }

        /// <summary>
        /// Optional string attribute, stored whitespace-preserved and readable only while
        /// IsValidMediaFileName is true.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "MediaFileName", "", "IsValidMediaFileName", Conversions.ConversionType.XML_TYPE_STRING, null, 
   WhitespaceUtils.WhitespaceRule.WS_PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string MediaFileName
        {
            get
            {
                if (m_IsValidMediaFileName == false)
                    throw new LtInvalidStateException( "The Property MediaFileName is not valid. Set MediaFileNameValid = true");
                return m_MediaFileName;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", this.m_MediaFileName, value);
                value = WhitespaceUtils.Preserve(value);
                m_IsValidMediaFileName = true;
                m_MediaFileName = value;
                NotifyPropertyChanged("MediaFileName");
            }
        }
        public bool IsValidMediaFileName
        {
            get
            {
                return m_IsValidMediaFileName;
            }
            set
            {
                if (value != m_IsValidMediaFileName)
                {
                    m_MediaFileName = "";
                    m_IsValidMediaFileName = value;
                }
            }
        }

        /// <summary>
        /// MediaHeight and MediaWidth are independent optional unsigned attributes. Setting one
        /// does not mark the other present, so code that reads both should check both flags.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "MediaHeight", "", "IsValidMediaHeight", Conversions.ConversionType.XML_TYPE_UNSIGNED_INT, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint MediaHeight
        {
            get
            {
                if (m_IsValidMediaHeight == false)
                    throw new LtInvalidStateException( "The Property MediaHeight is not valid. Set MediaHeightValid = true");
                return m_MediaHeight;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", this.m_MediaHeight, value);
                m_IsValidMediaHeight = true;
                m_MediaHeight = value;
                NotifyPropertyChanged("MediaHeight");
            }
        }
        public bool IsValidMediaHeight
        {
            get
            {
                return m_IsValidMediaHeight;
            }
            set
            {
                if (value != m_IsValidMediaHeight)
                {
                    m_MediaHeight = 0;
                    m_IsValidMediaHeight = value;
                }
            }
        }

        /// <summary>
        /// Same rules as MediaHeight. A new object has neither dimension present.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "MediaWidth", "", "IsValidMediaWidth", Conversions.ConversionType.XML_TYPE_UNSIGNED_INT, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint MediaWidth
        {
            get
            {
                if (m_IsValidMediaWidth == false)
                    throw new LtInvalidStateException( "The Property MediaWidth is not valid. Set MediaWidthValid = true");
                return m_MediaWidth;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaWidth", this.m_MediaWidth, value);
                m_IsValidMediaWidth = true;
                m_MediaWidth = value;
                NotifyPropertyChanged("MediaWidth");
            }
        }
        public bool IsValidMediaWidth
        {
            get
            {
                return m_IsValidMediaWidth;
            }
            set
            {
                if (value != m_IsValidMediaWidth)
                {
                    m_MediaWidth = 0;
                    m_IsValidMediaWidth = value;
                }
            }
        }

        /// <summary>
        /// Optional child element held by reference. Null means the element is absent, and the
        /// getter returns null rather than throwing.
        /// </summary>
        [ElementInfoSeqClsOptAttribute( "Keywords", "", XmlElementType.ELEMENT_LOCAL, typeof(KeywordsType))]
        public KeywordsType Keywords
        {
            get
            {
                return m_Keywords;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", this.m_Keywords, value);
                // Null clears the child without calling SetElementName. A non-null child is first
                // passed to SetElementName with the element name of this property, then stored.
                // The instance itself is stored, not a copy, so later edits to it are seen through
                // this property.
                if (value == null)
                    m_Keywords = null;
                else
                {
                    SetElementName( value, "Keywords");
                    m_Keywords = value;
                }
                NotifyPropertyChanged("Keywords");
            }
        }

        /// <summary>
        /// Same nullable child-element pattern as Keywords, under the element name Roles.
        /// </summary>
        [ElementInfoSeqClsOptAttribute( "Roles", "", XmlElementType.ELEMENT_LOCAL, typeof(RolesType))]
        public RolesType Roles
        {
            get
            {
                return m_Roles;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Roles", this.m_Roles, value);
                if (value == null)
                    m_Roles = null;
                else
                {
                    SetElementName( value, "Roles");
                    m_Roles = value;
                }
                NotifyPropertyChanged("Roles");
            }
        }

        /// <summary>
        /// Same nullable child-element pattern as Keywords, under the element name
        /// InstructorProperties.
        /// </summary>
        [ElementInfoSeqClsOptAttribute( "InstructorProperties", "", XmlElementType.ELEMENT_LOCAL, typeof(InstructorPropertiesType))]
        public InstructorPropertiesType InstructorProperties
        {
            get
            {
                return m_InstructorProperties;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "InstructorProperties", this.m_InstructorProperties, value);
                if (value == null)
                    m_InstructorProperties = null;
                else
                {
                    SetElementName( value, "InstructorProperties");
                    m_InstructorProperties = value;
                }
                NotifyPropertyChanged("InstructorProperties");
            }
        }

        /// <summary>
        /// LogMessage and Explanation both hold TranslatableStringType. Their distinct element
        /// names come from the SetElementName call in each setter, not from the type.
        /// </summary>
        [ElementInfoSeqClsOptAttribute( "LogMessage", "", XmlElementType.ELEMENT_LOCAL, typeof(TranslatableStringType))]
        public TranslatableStringType LogMessage
        {
            get
            {
                return m_LogMessage;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "LogMessage", this.m_LogMessage, value);
                if (value == null)
                    m_LogMessage = null;
                else
                {
                    SetElementName( value, "LogMessage");
                    m_LogMessage = value;
                }
                NotifyPropertyChanged("LogMessage");
            }
        }

        /// <summary>
        /// Optional string attribute with the Alias presence rules, stored whitespace-preserved.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "FilterTag", "", "IsValidFilterTag", Conversions.ConversionType.XML_TYPE_STRING, null, 
   WhitespaceUtils.WhitespaceRule.WS_PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string FilterTag
        {
            get
            {
                if (m_IsValidFilterTag == false)
                    throw new LtInvalidStateException( "The Property FilterTag is not valid. Set FilterTagValid = true");
                return m_FilterTag;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "FilterTag", this.m_FilterTag, value);
                value = WhitespaceUtils.Preserve(value);
                m_IsValidFilterTag = true;
                m_FilterTag = value;
                NotifyPropertyChanged("FilterTag");
            }
        }
        public bool IsValidFilterTag
        {
            get
            {
                return m_IsValidFilterTag;
            }
            set
            {
                if (value != m_IsValidFilterTag)
                {
                    m_FilterTag = "";
                    m_IsValidFilterTag = value;
                }
            }
        }

        /// <summary>
        /// Boolean attribute whose metadata gives the default false. Init marks it present with
        /// that default, so unlike Alias it can be read on a new object without throwing.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "AllowReportWithoutValue", "", "IsValidAllowReportWithoutValue", Conversions.ConversionType.XML_TYPE_BOOLEAN, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
        public bool AllowReportWithoutValue
        {
            get
            {
                if (m_IsValidAllowReportWithoutValue == false)
                    throw new LtInvalidStateException( "The Property AllowReportWithoutValue is not valid. Set AllowReportWithoutValueValid = true");
                return m_AllowReportWithoutValue;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "AllowReportWithoutValue", this.m_AllowReportWithoutValue, value);
                m_IsValidAllowReportWithoutValue = true;
                m_AllowReportWithoutValue = value;
                NotifyPropertyChanged("AllowReportWithoutValue");
            }
        }
        public bool IsValidAllowReportWithoutValue
        {
            get
            {
                return m_IsValidAllowReportWithoutValue;
            }
            set
            {
                // Toggling the flag resets the value to false, the metadata default. Example:
                // after AllowReportWithoutValue = true, setting the flag false and then true reads
                // back false.
                if (value != m_IsValidAllowReportWithoutValue)
                {
                    m_AllowReportWithoutValue = Conversions.booleanFromString( "false", WhitespaceUtils.WhitespaceRule.WS_COLLAPSE);
                    m_IsValidAllowReportWithoutValue = value;
                }
            }
        }

        /// <summary>
        /// Same defaulted boolean pattern as AllowReportWithoutValue: present and false on a new
        /// object.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "ShowAsSimple", "", "IsValidShowAsSimple", Conversions.ConversionType.XML_TYPE_BOOLEAN, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
        public bool ShowAsSimple
        {
            get
            {
                if (m_IsValidShowAsSimple == false)
                    throw new LtInvalidStateException( "The Property ShowAsSimple is not valid. Set ShowAsSimpleValid = true");
                return m_ShowAsSimple;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "ShowAsSimple", this.m_ShowAsSimple, value);
                m_IsValidShowAsSimple = true;
                m_ShowAsSimple = value;
                NotifyPropertyChanged("ShowAsSimple");
            }
        }
        public bool IsValidShowAsSimple
        {
            get
            {
                return m_IsValidShowAsSimple;
            }
            set
            {
                if (value != m_IsValidShowAsSimple)
                {
                    m_ShowAsSimple = Conversions.booleanFromString( "false", WhitespaceUtils.WhitespaceRule.WS_COLLAPSE);
                    m_IsValidShowAsSimple = value;
                }
            }
        }

        /// <summary>
        /// Optional string attribute with the Alias presence rules.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "Unit", "", "IsValidUnit", Conversions.ConversionType.XML_TYPE_STRING, null, 
   WhitespaceUtils.WhitespaceRule.WS_PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Unit
        {
            get
            {
                if (m_IsValidUnit == false)
                    throw new LtInvalidStateException( "The Property Unit is not valid. Set UnitValid = true");
                return m_Unit;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Unit", this.m_Unit, value);
                value = WhitespaceUtils.Preserve(value);
                m_IsValidUnit = true;
                m_Unit = value;
                NotifyPropertyChanged("Unit");
            }
        }
        public bool IsValidUnit
        {
            get
            {
                return m_IsValidUnit;
            }
            set
            {
                if (value != m_IsValidUnit)
                {
                    m_Unit = "";
                    m_IsValidUnit = value;
                }
            }
        }

        /// <summary>
        /// Same nullable child-element pattern as Keywords. Null means there is no UnsetEvent
        /// element.
        /// </summary>
        [ElementInfoSeqClsOptAttribute( "UnsetEvent", "", XmlElementType.ELEMENT_LOCAL, typeof(UnsetEventType))]
        public UnsetEventType UnsetEvent
        {
            get
            {
                return m_UnsetEvent;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "UnsetEvent", this.m_UnsetEvent, value);
                if (value == null)
                    m_UnsetEvent = null;
                else
                {
                    SetElementName( value, "UnsetEvent");
                    m_UnsetEvent = value;
                }
                NotifyPropertyChanged("UnsetEvent");
            }
        }

        /// <summary>
        /// Optional double attribute, absent on a new object, so its getter throws until a value is
        /// assigned. Nothing here checks it against MinValue, MaxValue or StepSize.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "PreselectedValue", "", "IsValidPreselectedValue", Conversions.ConversionType.XML_TYPE_DOUBLE, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public double PreselectedValue
        {
            get
            {
                if (m_IsValidPreselectedValue == false)
                    throw new LtInvalidStateException( "The Property PreselectedValue is not valid. Set PreselectedValueValid = true");
                return m_PreselectedValue;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "PreselectedValue", this.m_PreselectedValue, value);
                m_IsValidPreselectedValue = true;
                m_PreselectedValue = value;
                NotifyPropertyChanged("PreselectedValue");
            }
        }
        public bool IsValidPreselectedValue
        {
            get
            {
                return m_IsValidPreselectedValue;
            }
            set
            {
                // Toggling the flag resets the value to 0.0. Example: with MinValue 5 and MaxValue
                // 10, setting IsValidPreselectedValue = true on an absent attribute reads back
                // 0.0, outside that range.
                if (value != m_IsValidPreselectedValue)
                {
                    m_PreselectedValue = 0.0;
                    m_IsValidPreselectedValue = value;
                }
            }
        }

        /// <summary>
        /// Attribute with no presence flag: its metadata names no flag property, and the getter
        /// always returns the stored value, which is 0.0 on a new object.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "MaxValue", "", Conversions.ConversionType.XML_TYPE_DOUBLE, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public double MaxValue
        {
            get
            {
                return m_MaxValue;
            }
            set
            {
                // Any double is accepted, including one below MinValue. The undo manager still
                // records the old value first.
                UndoManagerAccess.UndoManager.OnChanged(this, "MaxValue", this.m_MaxValue, value);
                m_MaxValue = value;
                NotifyPropertyChanged("MaxValue");
            }
        }

        /// <summary>
        /// Same unflagged pattern as MaxValue and also defaults to 0.0, so on a new object MinValue
        /// equals MaxValue.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "MinValue", "", Conversions.ConversionType.XML_TYPE_DOUBLE, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public double MinValue
        {
            get
            {
                return m_MinValue;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "MinValue", this.m_MinValue, value);
                m_MinValue = value;
                NotifyPropertyChanged("MinValue");
            }
        }

        /// <summary>
        /// Optional double attribute whose metadata default is 1. Unlike PreselectedValue, it is
        /// present on a new object. A zero or negative step is not rejected here.
        /// </summary>
        [AttributeInfoPrimitiveAttribute( "StepSize", "", "IsValidStepSize", Conversions.ConversionType.XML_TYPE_DOUBLE, null, 
   WhitespaceUtils.WhitespaceRule.WS_COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "1")]
        public double StepSize
        {
            get
            {
                if (m_IsValidStepSize == false)
                    throw new LtInvalidStateException( "The Property StepSize is not valid. Set StepSizeValid = true");
                return m_StepSize;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "StepSize", this.m_StepSize, value);
                m_IsValidStepSize = true;
                m_StepSize = value;
                NotifyPropertyChanged("StepSize");
            }
        }
        public bool IsValidStepSize
        {
            get
            {
                return m_IsValidStepSize;
            }
            set
            {
                // Toggling the flag restores 1 rather than 0. Example: after StepSize = 0.25,
                // IsValidStepSize = false makes the getter throw, and IsValidStepSize = true
                // afterwards reads 1.0, not 0.25.
                if (value != m_IsValidStepSize)
                {
                    m_StepSize = Conversions.r8FromString( "1", WhitespaceUtils.WhitespaceRule.WS_COLLAPSE);
                    m_IsValidStepSize = value;
                }
            }
        }

        /// <summary>
        /// Same nullable child-element pattern as Keywords, stored under the element name
        /// Explanation.
        /// </summary>
        [ElementInfoSeqClsOptAttribute( "Explanation", "", XmlElementType.ELEMENT_LOCAL, typeof(TranslatableStringType))]
        public TranslatableStringType Explanation
        {
            get
            {
                return m_Explanation;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Explanation", this.m_Explanation, value);
                if (value == null)
                    m_Explanation = null;
                else
                {
                    SetElementName( value, "Explanation");
                    m_Explanation = value;
                }
                NotifyPropertyChanged("Explanation");
            }
        }
        
       /// <summary>
       /// Returns the same namespace text as TargetNamespace. If the namespace changes, keep the
       /// two in step with each other and with the class-level XmlObjectInfo attribute.
       /// </summary>
       public override  string Namespace{
            get{ return "http://www.zalrevel.com/Scenario";}
        }

        /// <summary>
        /// Returns this same instance typed as XmlObjectBase, not a copy.
        /// </summary>
        public override XmlObjectBase GetBase ()
        {
            return (XmlObjectBase) this;
        }
    }
}
}
