/*
 * Models one scenario event mapped to XML by the runtime. It has a namespaced Id, seven optional
 * attributes (Alias, Lang, Description, Key, MediaFileName, MediaHeight, MediaWidth), each paired
 * with a validity flag, and four optional child elements held as object references. Init leaves
 * every flagged attribute invalid and every child null, so among the attributes only Id reads back
 * on a fresh object. Attribute setters share one order: report old and new value to the undo
 * manager, run strings through Preserve, mark valid where a flag exists, store, then notify. Clone
 * copies scalar fields directly and clones each non-null child.
 */
namespace Zalrevel.ScenarioFileLib
{
    using LiquidTechnologies.Runtime;
    using System;
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.Normal, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal, "EventType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class EventType : Zalrevel.ScenarioFile.XmlCommonBase, Zalrevel.ScenarioFileLib.IEventType, Zalrevel.ScenarioFileLib.IViewItemType
    {
        #region Fields
        
        /// <summary>
        /// Id has no validity flag, so it reads as an empty string until set.
        /// </summary>
        protected string m_Id;
        
        /// <summary>
        /// Each m_IsValid flag below guards the field after it: false means the attribute is absent
        /// and its getter throws. Init sets every one of them to false.
        /// </summary>
        protected bool m_IsValidAlias;
        
        protected string m_Alias;
        
        protected bool m_IsValidLang;
        
        protected string m_Lang;
        
        protected bool m_IsValidDescription;
        
        protected string m_Description;
        
        protected bool m_IsValidKey;
        
        /// <summary>
        /// Key, MediaHeight and MediaWidth default to 0, but that 0 is not returned while their
        /// flags are false.
        /// </summary>
        protected uint m_Key;
        
        protected bool m_IsValidMediaFileName;
        
        protected string m_MediaFileName;
        
        protected bool m_IsValidMediaHeight;
        
        /// <summary>
        /// The media dimensions are unsigned, so negative sizes cannot be stored, and the largest
        /// value is uint.MaxValue.
        /// </summary>
        protected uint m_MediaHeight;
        
        protected bool m_IsValidMediaWidth;
        
        protected uint m_MediaWidth;
        
        /// <summary>
        /// The four child elements start null. Null means the element is absent, so they need no
        /// validity flags.
        /// </summary>
        protected Zalrevel.ScenarioFileLib.KeywordsType m_Keywords;
        
        protected Zalrevel.ScenarioFileLib.RolesType m_Roles;
        
        protected Zalrevel.ScenarioFileLib.InstructorPropertiesType m_InstructorProperties;
        
        /// <summary>
        /// LogMessage is a TranslatableStringType child rather than a plain string, so it is cloned
        /// and named like the other children.
        /// </summary>
        protected Zalrevel.ScenarioFileLib.TranslatableStringType m_LogMessage;
        #endregion
        #region Constructors
        
        public EventType() : 
                base()
        {
            this._elementName = "EventType";
            this.Init();
        }
        
        public EventType(string elementName) : 
                base()
        {
            this._elementName = elementName;
            this.Init();
        }
        #endregion
        #region Properties
        
        /// <summary>
        /// Called from both constructors, including the one Clone uses, so every copy begins from
        /// these defaults. The first statement writes 0 to the static
        /// Registration.iRegistrationIndicator, which every class here writes.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            this.m_Id = "";
            this.m_Alias = "";
            // Each optional attribute gets a placeholder of "" or 0, and its flag is cleared.
            // These are the same values the IsValid setters reset to, so enabling a flag exposes
            // these defaults.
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
            // Children start null rather than as empty objects, so code reading Keywords, Roles,
            // InstructorProperties or LogMessage must handle null.
            this.m_Keywords = null;
            this.m_Roles = null;
            this.m_InstructorProperties = null;
            this.m_LogMessage = null;
        }
        
        /// <summary>
        /// Copies every attribute value and flag straight into fields, skipping the getters.
        /// Invalid attributes therefore copy without throwing, and the copy raises no undo entry or
        /// notification.
        /// </summary>
        public override object Clone()
        {
            Zalrevel.ScenarioFileLib.EventType local = new Zalrevel.ScenarioFileLib.EventType(this._elementName);
            local.m_Id = this.m_Id;
            local.m_Alias = this.m_Alias;
            local.m_IsValidAlias = this.m_IsValidAlias;
            local.m_Lang = this.m_Lang;
            local.m_IsValidLang = this.m_IsValidLang;
            local.m_Description = this.m_Description;
            local.m_IsValidDescription = this.m_IsValidDescription;
            local.m_Key = this.m_Key;
            local.m_IsValidKey = this.m_IsValidKey;
            local.m_MediaFileName = this.m_MediaFileName;
            local.m_IsValidMediaFileName = this.m_IsValidMediaFileName;
            local.m_MediaHeight = this.m_MediaHeight;
            local.m_IsValidMediaHeight = this.m_IsValidMediaHeight;
            local.m_MediaWidth = this.m_MediaWidth;
            local.m_IsValidMediaWidth = this.m_IsValidMediaWidth;
            // Each child is first set to null and replaced only when this object has one. An
            // absent element stays absent in the copy, and a present one is stored in the copy as
            // the result of its Clone.
            local.m_Keywords = null;
            if ((this.m_Keywords != null))
            {
                local.m_Keywords = ((Zalrevel.ScenarioFileLib.KeywordsType)(this.m_Keywords.Clone()));
            }
            local.m_Roles = null;
            if ((this.m_Roles != null))
            {
                local.m_Roles = ((Zalrevel.ScenarioFileLib.RolesType)(this.m_Roles.Clone()));
            }
            local.m_InstructorProperties = null;
            if ((this.m_InstructorProperties != null))
            {
                local.m_InstructorProperties = ((Zalrevel.ScenarioFileLib.InstructorPropertiesType)(this.m_InstructorProperties.Clone()));
            }
            local.m_LogMessage = null;
            if ((this.m_LogMessage != null))
            {
                local.m_LogMessage = ((Zalrevel.ScenarioFileLib.TranslatableStringType)(this.m_LogMessage.Clone()));
            }
            return local;
        }
        
        /// <summary>
        /// Same string as Namespace below.
        /// </summary>
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Id
        ///    XmlNamespace = http://www.zalrevel.com/Scenario
        ///    ConversionType = ConversionType.String
        ///    XmlWhiteSpaceRule = Preserve
        ///    XmlType = http://www.w3.org/2001/XMLSchema:string
        ///    Sibling Attributes:
        ///      XmlName = Id
        ///      XmlNamespace = http://www.zalrevel.com/Scenario
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Id", "http://www.zalrevel.com/Scenario", LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Id
        {
            get
            {
                return this.m_Id;
            }
            set
            {
                // The attribute info above gives Id the scenario namespace, where every other
                // attribute here passes an empty namespace string.
                UndoManagerAccess.UndoManager.OnChanged(this, "Id", this.m_Id, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_Id = value;
                base.NotifyPropertyChanged("Id");
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Alias
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidAlias
        ///    ConversionType = ConversionType.String
        ///    XmlWhiteSpaceRule = Preserve
        ///    XmlType = http://www.w3.org/2001/XMLSchema:string
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Alias", "", "IsValidAlias", LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Alias
        {
            get
            {
                // Reading Alias before it has been assigned throws, because Init leaves the flag
                // false.
                if ((this.m_IsValidAlias == false))
                {
                    throw new LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true");
                }
                return this.m_Alias;
            }
            set
            {
                // Undo receives the old alias, possibly the unset empty string, and the raw new
                // value. Preserve is applied only to the stored value.
                UndoManagerAccess.UndoManager.OnChanged(this, "Alias", this.m_Alias, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                // Any assignment, even an empty string, makes the attribute present.
                this.m_IsValidAlias = true;
                this.m_Alias = value;
                base.NotifyPropertyChanged("Alias");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidAlias
        {
            get
            {
                return this.m_IsValidAlias;
            }
            set
            {
                // A change of the flag in either direction empties the alias. After Alias = "A1",
                // setting IsValidAlias = false and then true leaves Alias reading "" instead of
                // "A1". Setting the flag to true while it is already true keeps "A1". This setter
                // records no undo entry and raises no notification.
                if ((value != this.m_IsValidAlias))
                {
                    this.m_Alias = "";
                    this.m_IsValidAlias = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Lang
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidLang
        ///    ConversionType = ConversionType.String
        ///    XmlWhiteSpaceRule = Preserve
        ///    XmlType = http://www.w3.org/2001/XMLSchema:string
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Lang", "", "IsValidLang", LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Lang
        {
            get
            {
                // Lang is flagged here, unlike the Lang of EventLibraryStandard, so it throws
                // while unset.
                if ((this.m_IsValidLang == false))
                {
                    throw new LtInvalidStateException("The Property Lang is not valid. Set LangValid = true");
                }
                return this.m_Lang;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Lang", this.m_Lang, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidLang = true;
                this.m_Lang = value;
                base.NotifyPropertyChanged("Lang");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidLang
        {
            get
            {
                return this.m_IsValidLang;
            }
            set
            {
                if ((value != this.m_IsValidLang))
                {
                    // Clears the language whenever the flag changes, as for Alias.
                    this.m_Lang = "";
                    this.m_IsValidLang = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Description
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidDescription
        ///    ConversionType = ConversionType.String
        ///    XmlWhiteSpaceRule = Preserve
        ///    XmlType = http://www.w3.org/2001/XMLSchema:string
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Description", "", "IsValidDescription", LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Description
        {
            get
            {
                // Throws until Description is assigned or its flag is set true.
                if ((this.m_IsValidDescription == false))
                {
                    throw new LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
                }
                return this.m_Description;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidDescription = true;
                this.m_Description = value;
                base.NotifyPropertyChanged("Description");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidDescription
        {
            get
            {
                return this.m_IsValidDescription;
            }
            set
            {
                if ((value != this.m_IsValidDescription))
                {
                    // Turning the flag on for the first time yields an empty, readable
                    // description.
                    this.m_Description = "";
                    this.m_IsValidDescription = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Key
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidKey
        ///    ConversionType = ConversionType.UnsignedInt
        ///    XmlWhiteSpaceRule = Collapse
        ///    XmlType = http://www.w3.org/2001/XMLSchema:unsignedInt
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Key", "", "IsValidKey", LiquidTechnologies.Runtime.Conversions.ConversionType.UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint Key
        {
            get
            {
                // Key reads only after assignment. A fresh event throws here instead of returning
                // 0.
                if ((this.m_IsValidKey == false))
                {
                    throw new LtInvalidStateException("The Property Key is not valid. Set KeyValid = true");
                }
                return this.m_Key;
            }
            set
            {
                // Numbers skip the whitespace step. The undo entry records old and new key, for
                // example 0 to 7 on the first assignment.
                UndoManagerAccess.UndoManager.OnChanged(this, "Key", this.m_Key, value);
                this.m_IsValidKey = true;
                this.m_Key = value;
                base.NotifyPropertyChanged("Key");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidKey
        {
            get
            {
                return this.m_IsValidKey;
            }
            set
            {
                // Resets Key to 0 on any flag change. Setting IsValidKey = true on a fresh event
                // makes Key read 0, and after Key = 7, clearing and then re-setting the flag also
                // gives 0.
                if ((value != this.m_IsValidKey))
                {
                    this.m_Key = 0;
                    this.m_IsValidKey = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = MediaFileName
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidMediaFileName
        ///    ConversionType = ConversionType.String
        ///    XmlWhiteSpaceRule = Preserve
        ///    XmlType = http://www.w3.org/2001/XMLSchema:string
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaFileName", "", "IsValidMediaFileName", LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string MediaFileName
        {
            get
            {
                if ((this.m_IsValidMediaFileName == false))
                {
                    // Throws while no media file name has been assigned.
                    throw new LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true");
                }
                return this.m_MediaFileName;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", this.m_MediaFileName, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidMediaFileName = true;
                this.m_MediaFileName = value;
                base.NotifyPropertyChanged("MediaFileName");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidMediaFileName
        {
            get
            {
                return this.m_IsValidMediaFileName;
            }
            set
            {
                // Same reset rule as the other flags: a flag change empties the file name.
                if ((value != this.m_IsValidMediaFileName))
                {
                    this.m_MediaFileName = "";
                    this.m_IsValidMediaFileName = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = MediaHeight
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidMediaHeight
        ///    ConversionType = ConversionType.UnsignedInt
        ///    XmlWhiteSpaceRule = Collapse
        ///    XmlType = http://www.w3.org/2001/XMLSchema:unsignedInt
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaHeight", "", "IsValidMediaHeight", LiquidTechnologies.Runtime.Conversions.ConversionType.UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint MediaHeight
        {
            get
            {
                // Height and width have independent flags, so one may be readable while the other
                // throws.
                if ((this.m_IsValidMediaHeight == false))
                {
                    throw new LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true");
                }
                return this.m_MediaHeight;
            }
            set
            {
                // Records the old height before it is overwritten.
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", this.m_MediaHeight, value);
                this.m_IsValidMediaHeight = true;
                this.m_MediaHeight = value;
                base.NotifyPropertyChanged("MediaHeight");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidMediaHeight
        {
            get
            {
                return this.m_IsValidMediaHeight;
            }
            set
            {
                if ((value != this.m_IsValidMediaHeight))
                {
                    // Flag changes reset the height to 0.
                    this.m_MediaHeight = 0;
                    this.m_IsValidMediaHeight = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = MediaWidth
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidMediaWidth
        ///    ConversionType = ConversionType.UnsignedInt
        ///    XmlWhiteSpaceRule = Collapse
        ///    XmlType = http://www.w3.org/2001/XMLSchema:unsignedInt
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaWidth", "", "IsValidMediaWidth", LiquidTechnologies.Runtime.Conversions.ConversionType.UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint MediaWidth
        {
            get
            {
                if ((this.m_IsValidMediaWidth == false))
                {
                    // Throws until a width is assigned, even when MediaHeight is already set.
                    throw new LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true");
                }
                return this.m_MediaWidth;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaWidth", this.m_MediaWidth, value);
                this.m_IsValidMediaWidth = true;
                this.m_MediaWidth = value;
                base.NotifyPropertyChanged("MediaWidth");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidMediaWidth
        {
            get
            {
                return this.m_IsValidMediaWidth;
            }
            set
            {
                if ((value != this.m_IsValidMediaWidth))
                {
                    // Flag changes reset the width to 0, independently of the height.
                    this.m_MediaWidth = 0;
                    this.m_IsValidMediaWidth = value;
                }
            }
        }
        
        /// <summary>
        /// XML Element Info:
        ///   XMLName = Keywords
        ///   XMLNamespace = 
        ///   CSName = Keywords
        ///   CSType = Zalrevel.ScenarioFileLib.KeywordsType
        ///   XMLType = http://www.zalrevel.com/Scenario:KeywordsType
        ///   MinOccurs = 0
        ///   IsSequenceElement = True
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Keywords", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal, typeof(Zalrevel.ScenarioFileLib.KeywordsType))]
        public Zalrevel.ScenarioFileLib.KeywordsType Keywords
        {
            get
            {
                // Null while the Keywords element is absent.
                return this.m_Keywords;
            }
            set
            {
                // The undo entry is taken before the branch, so clearing to null is recorded like
                // any other change.
                UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", this.m_Keywords, value);
                if ((value == null))
                {
                    this.m_Keywords = null;
                }
                else
                {
                    // A non-null child is passed with the element name Keywords to SetElementName
                    // before it is stored, whatever element name it was constructed with.
                    this.SetElementName(value, "Keywords");
                    this.m_Keywords = value;
                }
                // Notification fires for null and non-null assignments alike.
                base.NotifyPropertyChanged("Keywords");
            }
        }
        
        /// <summary>
        /// XML Element Info:
        ///   XMLName = Roles
        ///   XMLNamespace = 
        ///   CSName = Roles
        ///   CSType = Zalrevel.ScenarioFileLib.RolesType
        ///   XMLType = http://www.zalrevel.com/Scenario:RolesType
        ///   MinOccurs = 0
        ///   IsSequenceElement = True
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Roles", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal, typeof(Zalrevel.ScenarioFileLib.RolesType))]
        public Zalrevel.ScenarioFileLib.RolesType Roles
        {
            get
            {
                return this.m_Roles;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Roles", this.m_Roles, value);
                // The null check decides between clearing and naming, so SetElementName is only
                // reached with a non-null value.
                if ((value == null))
                {
                    this.m_Roles = null;
                }
                else
                {
                    // Same pattern as Keywords, with the element name Roles.
                    this.SetElementName(value, "Roles");
                    this.m_Roles = value;
                }
                base.NotifyPropertyChanged("Roles");
            }
        }
        
        /// <summary>
        /// XML Element Info:
        ///   XMLName = InstructorProperties
        ///   XMLNamespace = 
        ///   CSName = InstructorProperties
        ///   CSType = Zalrevel.ScenarioFileLib.InstructorPropertiesType
        ///   XMLType = http://www.zalrevel.com/Scenario:InstructorPropertiesType
        ///   MinOccurs = 0
        ///   IsSequenceElement = True
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("InstructorProperties", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal, typeof(Zalrevel.ScenarioFileLib.InstructorPropertiesType))]
        public Zalrevel.ScenarioFileLib.InstructorPropertiesType InstructorProperties
        {
            get
            {
                return this.m_InstructorProperties;
            }
            set
            {
                // Assigning null removes the InstructorProperties element, and that path does not
                // call SetElementName.
                UndoManagerAccess.UndoManager.OnChanged(this, "InstructorProperties", this.m_InstructorProperties, value);
                if ((value == null))
                {
                    this.m_InstructorProperties = null;
                }
                else
                {
                    // Named InstructorProperties before storing, matching the element info above.
                    this.SetElementName(value, "InstructorProperties");
                    this.m_InstructorProperties = value;
                }
                base.NotifyPropertyChanged("InstructorProperties");
            }
        }
        
        /// <summary>
        /// XML Element Info:
        ///   XMLName = LogMessage
        ///   XMLNamespace = 
        ///   CSName = LogMessage
        ///   CSType = Zalrevel.ScenarioFileLib.TranslatableStringType
        ///   XMLType = http://www.zalrevel.com/Scenario:TranslatableStringType
        ///   MinOccurs = 0
        ///   IsSequenceElement = True
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("LogMessage", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal, typeof(Zalrevel.ScenarioFileLib.TranslatableStringType))]
        public Zalrevel.ScenarioFileLib.TranslatableStringType LogMessage
        {
            get
            {
                return this.m_LogMessage;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "LogMessage", this.m_LogMessage, value);
                if ((value == null))
                {
                    this.m_LogMessage = null;
                }
                else
                {
                    // LogMessage follows the same order as the other children: undo record, name,
                    // store, notify.
                    this.SetElementName(value, "LogMessage");
                    this.m_LogMessage = value;
                }
                base.NotifyPropertyChanged("LogMessage");
            }
        }
        #endregion
        #region IRoot Implementation
        
        public override string Namespace
        {
            get
            {
                // Matches TargetNamespace; both return the scenario namespace.
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// Get the base instance for this object
        /// </summary>
        /// <returns>The base instance for this object</returns>
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
        {
            // Returns this object itself.
            return this;
        }
        #endregion
    }
}
