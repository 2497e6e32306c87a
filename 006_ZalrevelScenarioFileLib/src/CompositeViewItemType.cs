/*
 * Holds one composite view item of a scenario document as an in-memory object for the
 * LiquidTechnologies XML runtime. Attribute metadata on each property names the XML attribute or
 * child element it corresponds to. Both constructors set the element name and then run Init, so
 * every instance starts with a fresh ViewItems child and most optional attributes marked absent.
 * Every setter reports the old and new value to UndoManagerAccess.UndoManager, then stores the
 * value, then raises NotifyPropertyChanged, so an undo record exists before any listener hears of
 * the change. Optional attributes pair a value field with an IsValid flag that gates reading it,
 * and Clone builds a copy whose child objects are cloned rather than shared.
 */
namespace Zalrevel.ScenarioFileLib {
    using LiquidTechnologies.Runtime;
    
    
    /// <summary>
    /// Most optional attribute fields come in pairs, m_IsValidX and m_X, where the flag says
    /// whether m_X holds a value; Id, CompositeType and the child-object fields have no flag, and
    /// callers test the child fields for null instead.
    /// </summary>
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.NONE, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, "CompositeViewItemType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class CompositeViewItemType : Zalrevel.ScenarioFile.XmlCommonBase, IViewItemType, LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable {
        
        /// <summary>
        /// Id has no validity flag, so it is always readable; Init leaves it as an empty string.
        /// </summary>
        protected string m_Id;
        
        /// <summary>
        /// While this flag is false, m_Alias is "" and reading Alias throws; the same holds for the
        /// Lang, Description and MediaFileName pairs below.
        /// </summary>
        protected bool m_IsValidAlias;
        
        protected string m_Alias;
        
        protected bool m_IsValidLang;
        
        protected string m_Lang;
        
        protected bool m_IsValidDescription;
        
        protected string m_Description;
        
        protected bool m_IsValidKey;
        
        /// <summary>
        /// Key, MediaHeight and MediaWidth are unsigned, and each is reset to 0 whenever its flag
        /// changes.
        /// </summary>
        protected uint m_Key;
        
        protected bool m_IsValidMediaFileName;
        
        protected string m_MediaFileName;
        
        protected bool m_IsValidMediaHeight;
        
        protected uint m_MediaHeight;
        
        protected bool m_IsValidMediaWidth;
        
        protected uint m_MediaWidth;
        
        /// <summary>
        /// The optional child objects stay null until assigned; Init and Clone set them to null
        /// first.
        /// </summary>
        protected KeywordsType m_Keywords;
        
        protected RolesType m_Roles;
        
        protected InstructorPropertiesType m_InstructorProperties;
        
        /// <summary>
        /// CompositeType has no validity flag and always holds some enum value, CHECKBOX after
        /// Init.
        /// </summary>
        protected Enumerations.CompositeTypeEnum m_CompositeType;
        
        /// <summary>
        /// This is the one flag in this class that Init sets to true, so ShowAsSimple is readable
        /// on a fresh object.
        /// </summary>
        protected bool m_IsValidShowAsSimple;
        
        protected bool m_ShowAsSimple;
        
        /// <summary>
        /// The only required child; Init always creates it, so it is non-null on a new object.
        /// </summary>
        protected CompositeSubEventsType m_ViewItems;
        
        protected TranslatableStringType m_Explanation;
        
        /// <summary>
        /// Names the element after the type itself; the overload below lets a parent give the
        /// element the name it appears under, as Init does when it builds the ViewItems child.
        /// </summary>
        public CompositeViewItemType() {
            this._elementName = "CompositeViewItemType";
            this.Init();
        }
        
        public CompositeViewItemType(string elementName) {
            this._elementName = elementName;
            this.Init();
        }
        
        /// <summary>
        /// Puts every field at its default: strings to "", numbers to 0, optional children to null
        /// and CompositeType to CHECKBOX. ShowAsSimple is set to false with its flag already true.
        /// Alias, Lang, Description, Key, MediaFileName, MediaHeight and MediaWidth start with
        /// their flags false, so their getters throw until they are set. It also writes 0 to
        /// Registration.iRegistrationIndicator on every construction.
        /// </summary>
        protected override void Init() {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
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
            this.m_CompositeType = Enumerations.CompositeTypeEnum.CHECKBOX;
            // The default is parsed from the text "false", the same literal that the ShowAsSimple
            // attribute metadata declares as its default, so the field and the declared default
            // agree.
            this.m_ShowAsSimple = LiquidTechnologies.Runtime.Conversions.booleanFromString("false", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidShowAsSimple = true;
            // Created here rather than left null, so a new object already has a ViewItems child
            // with that element name.
            this.m_ViewItems = new CompositeSubEventsType("ViewItems");
            this.m_Explanation = null;
        }
        
        /// <summary>
        /// Builds the copy through the element-name constructor, so Init runs first and every field
        /// is then overwritten. Strings, numbers, the enum and all flags are copied as they are,
        /// and each non-null child object is replaced by its own Clone. Fields are written
        /// directly, not through the setters, so cloning records nothing with the undo manager and
        /// raises no property-changed events.
        /// </summary>
        public override object Clone() {
            CompositeViewItemType t = new CompositeViewItemType(this._elementName);
            t.m_Id = this.m_Id;
            t.m_Alias = this.m_Alias;
            t.m_IsValidAlias = this.m_IsValidAlias;
            t.m_Lang = this.m_Lang;
            t.m_IsValidLang = this.m_IsValidLang;
            t.m_Description = this.m_Description;
            t.m_IsValidDescription = this.m_IsValidDescription;
            t.m_Key = this.m_Key;
            t.m_IsValidKey = this.m_IsValidKey;
            t.m_MediaFileName = this.m_MediaFileName;
            t.m_IsValidMediaFileName = this.m_IsValidMediaFileName;
            t.m_MediaHeight = this.m_MediaHeight;
            t.m_IsValidMediaHeight = this.m_IsValidMediaHeight;
            t.m_MediaWidth = this.m_MediaWidth;
            t.m_IsValidMediaWidth = this.m_IsValidMediaWidth;
            t.m_Keywords = null;
            if ((this.m_Keywords != null)) {
                t.m_Keywords = ((KeywordsType)(this.m_Keywords.Clone()));
            }
            t.m_Roles = null;
            if ((this.m_Roles != null)) {
                t.m_Roles = ((RolesType)(this.m_Roles.Clone()));
            }
            t.m_InstructorProperties = null;
            if ((this.m_InstructorProperties != null)) {
                t.m_InstructorProperties = ((InstructorPropertiesType)(this.m_InstructorProperties.Clone()));
            }
            t.m_CompositeType = this.m_CompositeType;
            t.m_ShowAsSimple = this.m_ShowAsSimple;
            t.m_IsValidShowAsSimple = this.m_IsValidShowAsSimple;
            // The ViewItems that Init created in the copy is dropped here; the copy ends with a
            // clone of the source's ViewItems, or null if the source's was null.
            t.m_ViewItems = null;
            if ((this.m_ViewItems != null)) {
                t.m_ViewItems = ((CompositeSubEventsType)(this.m_ViewItems.Clone()));
            }
            t.m_Explanation = null;
            if ((this.m_Explanation != null)) {
                t.m_Explanation = ((TranslatableStringType)(this.m_Explanation.Clone()));
            }
            return t;
        }
        
        /// <summary>
        /// Returns the same namespace string as Namespace and the class-level attribute.
        /// </summary>
        protected override string TargetNamespace {
            get {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// Unlike the other attributes here, the Id metadata carries the scenario namespace rather
        /// than an empty one. The setter records the value for undo as passed in, then runs it
        /// through WhitespaceUtils.Preserve before storing it.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Id", "http://www.zalrevel.com/Scenario", LiquidTechnologies.Runtime.Conversions.ConversionType.STRING, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Id {
            get {
                return this.m_Id;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Id", this.m_Id, value);
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_Id = value;
                this.NotifyPropertyChanged("Id");
            }
        }
        
        /// <summary>
        /// The getter throws LtInvalidStateException while m_IsValidAlias is false. Assigning any
        /// value, even "", marks the attribute valid. For example, on a fresh object reading Alias
        /// throws, and after Alias = "x" it returns "x".
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Alias", "", "IsValidAlias", LiquidTechnologies.Runtime.Conversions.ConversionType.STRING, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Alias {
            get {
                if ((this.m_IsValidAlias == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true");
                }
                return this.m_Alias;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Alias", this.m_Alias, value);
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidAlias = true;
                this.m_Alias = value;
                this.NotifyPropertyChanged("Alias");
            }
        }
        
        /// <summary>
        /// Changing the flag in either direction clears m_Alias to "", while setting it to its
        /// current value does nothing. So IsValidAlias = true on an absent Alias makes it readable
        /// as "", and setting false then true loses a value set earlier.
        /// </summary>
        public bool IsValidAlias {
            get {
                return this.m_IsValidAlias;
            }
            set {
                if ((value != this.m_IsValidAlias)) {
                    this.m_Alias = "";
                    this.m_IsValidAlias = value;
                }
            }
        }
        
        /// <summary>
        /// Follows the same flag rules as Alias: reading throws until a value is assigned or
        /// IsValidLang is set to true.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Lang", "", "IsValidLang", LiquidTechnologies.Runtime.Conversions.ConversionType.STRING, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Lang {
            get {
                if ((this.m_IsValidLang == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Lang is not valid. Set LangValid = true");
                }
                return this.m_Lang;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Lang", this.m_Lang, value);
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidLang = true;
                this.m_Lang = value;
                this.NotifyPropertyChanged("Lang");
            }
        }
        
        /// <summary>
        /// Any change of the flag resets m_Lang to "", so a value cannot survive being switched off
        /// and on again.
        /// </summary>
        public bool IsValidLang {
            get {
                return this.m_IsValidLang;
            }
            set {
                if ((value != this.m_IsValidLang)) {
                    this.m_Lang = "";
                    this.m_IsValidLang = value;
                }
            }
        }
        
        /// <summary>
        /// This is a plain string attribute with the same flag rules as Alias; it is not the
        /// TranslatableStringType Description used by ConditionType.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Description", "", "IsValidDescription", LiquidTechnologies.Runtime.Conversions.ConversionType.STRING, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Description {
            get {
                if ((this.m_IsValidDescription == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
                }
                return this.m_Description;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidDescription = true;
                this.m_Description = value;
                this.NotifyPropertyChanged("Description");
            }
        }
        
        /// <summary>
        /// Any change of the flag resets m_Description to "".
        /// </summary>
        public bool IsValidDescription {
            get {
                return this.m_IsValidDescription;
            }
            set {
                if ((value != this.m_IsValidDescription)) {
                    this.m_Description = "";
                    this.m_IsValidDescription = value;
                }
            }
        }
        
        /// <summary>
        /// Its metadata uses the UI4 conversion and the Collapse whitespace rule, unlike the
        /// Preserve rule of the string attributes. The setter has no whitespace step because the
        /// value is already a number, and any uint, including 0, marks Key valid.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Key", "", "IsValidKey", LiquidTechnologies.Runtime.Conversions.ConversionType.UI4, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint Key {
            get {
                if ((this.m_IsValidKey == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Key is not valid. Set KeyValid = true");
                }
                return this.m_Key;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Key", this.m_Key, value);
                this.m_IsValidKey = true;
                this.m_Key = value;
                this.NotifyPropertyChanged("Key");
            }
        }
        
        /// <summary>
        /// Toggling resets m_Key to 0, so a Key switched off and on again reads 0, not its earlier
        /// value.
        /// </summary>
        public bool IsValidKey {
            get {
                return this.m_IsValidKey;
            }
            set {
                if ((value != this.m_IsValidKey)) {
                    this.m_Key = 0;
                    this.m_IsValidKey = value;
                }
            }
        }
        
        /// <summary>
        /// Follows the same flag rules as Alias, and the value is passed through
        /// WhitespaceUtils.Preserve after the undo record is made.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaFileName", "", "IsValidMediaFileName", LiquidTechnologies.Runtime.Conversions.ConversionType.STRING, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string MediaFileName {
            get {
                if ((this.m_IsValidMediaFileName == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true");
                }
                return this.m_MediaFileName;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", this.m_MediaFileName, value);
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidMediaFileName = true;
                this.m_MediaFileName = value;
                this.NotifyPropertyChanged("MediaFileName");
            }
        }
        
        public bool IsValidMediaFileName {
            get {
                return this.m_IsValidMediaFileName;
            }
            set {
                if ((value != this.m_IsValidMediaFileName)) {
                    this.m_MediaFileName = "";
                    this.m_IsValidMediaFileName = value;
                }
            }
        }
        
        /// <summary>
        /// Same handling as Key: the value is stored as uint, the UI4 conversion applies, and
        /// reading it throws until a value is set or the flag is turned on.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaHeight", "", "IsValidMediaHeight", LiquidTechnologies.Runtime.Conversions.ConversionType.UI4, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint MediaHeight {
            get {
                if ((this.m_IsValidMediaHeight == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true");
                }
                return this.m_MediaHeight;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", this.m_MediaHeight, value);
                this.m_IsValidMediaHeight = true;
                this.m_MediaHeight = value;
                this.NotifyPropertyChanged("MediaHeight");
            }
        }
        
        /// <summary>
        /// Any change of the flag resets the height to 0.
        /// </summary>
        public bool IsValidMediaHeight {
            get {
                return this.m_IsValidMediaHeight;
            }
            set {
                if ((value != this.m_IsValidMediaHeight)) {
                    this.m_MediaHeight = 0;
                    this.m_IsValidMediaHeight = value;
                }
            }
        }
        
        /// <summary>
        /// Same handling as MediaHeight, with its own independent flag, so one dimension can be
        /// valid while the other is not.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaWidth", "", "IsValidMediaWidth", LiquidTechnologies.Runtime.Conversions.ConversionType.UI4, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint MediaWidth {
            get {
                if ((this.m_IsValidMediaWidth == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true");
                }
                return this.m_MediaWidth;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "MediaWidth", this.m_MediaWidth, value);
                this.m_IsValidMediaWidth = true;
                this.m_MediaWidth = value;
                this.NotifyPropertyChanged("MediaWidth");
            }
        }
        
        /// <summary>
        /// Any change of the flag resets the width to 0.
        /// </summary>
        public bool IsValidMediaWidth {
            get {
                return this.m_IsValidMediaWidth;
            }
            set {
                if ((value != this.m_IsValidMediaWidth)) {
                    this.m_MediaWidth = 0;
                    this.m_IsValidMediaWidth = value;
                }
            }
        }
        
        /// <summary>
        /// An optional child with no flag: assigning null clears it. A non-null object is passed to
        /// SetElementName with "Keywords" before it is stored, and the undo record is made before
        /// that call.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Keywords", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, typeof(KeywordsType))]
        public KeywordsType Keywords {
            get {
                return this.m_Keywords;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", this.m_Keywords, value);
                if ((value == null)) {
                    this.m_Keywords = null;
                }
                else {
                    this.SetElementName(value, "Keywords");
                    this.m_Keywords = value;
                }
                this.NotifyPropertyChanged("Keywords");
            }
        }
        
        /// <summary>
        /// Same pattern as Keywords: null clears the child, and a non-null object is passed to
        /// SetElementName with "Roles" first.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Roles", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, typeof(RolesType))]
        public RolesType Roles {
            get {
                return this.m_Roles;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Roles", this.m_Roles, value);
                if ((value == null)) {
                    this.m_Roles = null;
                }
                else {
                    this.SetElementName(value, "Roles");
                    this.m_Roles = value;
                }
                this.NotifyPropertyChanged("Roles");
            }
        }
        
        /// <summary>
        /// Same pattern as Keywords, with the element name "InstructorProperties".
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("InstructorProperties", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, typeof(InstructorPropertiesType))]
        public InstructorPropertiesType InstructorProperties {
            get {
                return this.m_InstructorProperties;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "InstructorProperties", this.m_InstructorProperties, value);
                if ((value == null)) {
                    this.m_InstructorProperties = null;
                }
                else {
                    this.SetElementName(value, "InstructorProperties");
                    this.m_InstructorProperties = value;
                }
                this.NotifyPropertyChanged("InstructorProperties");
            }
        }
        
        /// <summary>
        /// Always readable because it has no validity flag. Its metadata names
        /// CompositeTypeEnumFromString and CompositeTypeEnumToString on Enumerations as the
        /// conversions to and from text.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoEnumAttribute("CompositeType", "", typeof(Enumerations), "CompositeTypeEnumFromString", "CompositeTypeEnumToString", null)]
        public Enumerations.CompositeTypeEnum CompositeType {
            get {
                return this.m_CompositeType;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "CompositeType", this.m_CompositeType, value);
                this.m_CompositeType = value;
                this.NotifyPropertyChanged("CompositeType");
            }
        }
        
        /// <summary>
        /// Unlike the other flagged attributes here, its flag starts true and its metadata declares
        /// a default of "false". It therefore reads false on a new object instead of throwing.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("ShowAsSimple", "", "IsValidShowAsSimple", LiquidTechnologies.Runtime.Conversions.ConversionType.BOOLEAN, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
        public bool ShowAsSimple {
            get {
                if ((this.m_IsValidShowAsSimple == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property ShowAsSimple is not valid. Set ShowAsSimpleValid = true");
                }
                return this.m_ShowAsSimple;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "ShowAsSimple", this.m_ShowAsSimple, value);
                this.m_IsValidShowAsSimple = true;
                this.m_ShowAsSimple = value;
                this.NotifyPropertyChanged("ShowAsSimple");
            }
        }
        
        /// <summary>
        /// Any change of the flag resets the value to false, parsed from the same literal as in
        /// Init. Setting the flag to false makes the getter throw until a value is assigned again.
        /// </summary>
        public bool IsValidShowAsSimple {
            get {
                return this.m_IsValidShowAsSimple;
            }
            set {
                if ((value != this.m_IsValidShowAsSimple)) {
                    this.m_ShowAsSimple = LiquidTechnologies.Runtime.Conversions.booleanFromString("false", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidShowAsSimple = value;
                }
            }
        }
        
        /// <summary>
        /// Its metadata uses ElementInfoSeqClsMndAttribute, while the optional children use
        /// ElementInfoSeqClsOptAttribute. The undo record is made before Throw_IfPropertyIsNull is
        /// called. Only a non-null value is passed to SetElementName, but the value is stored
        /// either way.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsMndAttribute("ViewItems", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, typeof(CompositeSubEventsType), false)]
        public CompositeSubEventsType ViewItems {
            get {
                return this.m_ViewItems;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "ViewItems", this.m_ViewItems, value);
                this.Throw_IfPropertyIsNull(value, "ViewItems");
                if ((value != null)) {
                    this.SetElementName(value, "ViewItems");
                }
                this.m_ViewItems = value;
                this.NotifyPropertyChanged("ViewItems");
            }
        }
        
        /// <summary>
        /// Same optional-child pattern as Keywords, with the element name "Explanation".
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Explanation", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, typeof(TranslatableStringType))]
        public TranslatableStringType Explanation {
            get {
                return this.m_Explanation;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Explanation", this.m_Explanation, value);
                if ((value == null)) {
                    this.m_Explanation = null;
                }
                else {
                    this.SetElementName(value, "Explanation");
                    this.m_Explanation = value;
                }
                this.NotifyPropertyChanged("Explanation");
            }
        }
        
        /// <summary>
        /// Public counterpart of TargetNamespace, returning the same string.
        /// </summary>
        public override string Namespace {
            get {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// Returns the instance itself as its XmlObjectBase.
        /// </summary>
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase() {
            return this;
        }
    }
}
