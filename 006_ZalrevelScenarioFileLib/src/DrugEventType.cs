/*
 * Holds one drug event of a scenario document as an in-memory object that the LiquidTechnologies
 * runtime reads and writes as XML. Its fields are driven by the runtime through the attribute
 * metadata on each property. Optional scalar values are paired with validity flags that gate their
 * getters. Child objects and the DrugAdmin collection are owned by the instance. Every property
 * setter reports the old and new value to the shared undo manager before changing state, then
 * raises a property-changed notification. Init sets up the defaults that both constructors and
 * Clone depend on.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib {
  /// <summary>
  /// The class attribute names the schema type and namespace the runtime uses for this class; its
  /// namespace string must stay equal to the ones returned by TargetNamespace and Namespace.
  /// </summary>
  [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence,XmlObjectBase.XmlElementType.Element,"DrugEventType","http://www.zalrevel.com/Scenario",true,true,false)]
  public class DrugEventType : Zalrevel.ScenarioFile.XmlCommonBase, IEventType, LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable, IViewItemType {
    /// <summary>
    /// Required attribute: it has no validity flag, starts as an empty string and its getter never
    /// throws.
    /// </summary>
    protected string m_Id;
    /// <summary>
    /// Each m_IsValidX flag records whether the optional attribute X is present; while it is false
    /// the matching getter throws instead of returning the stored default.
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
    /// Optional child elements; null means the element is absent, and there is no separate validity
    /// flag for them.
    /// </summary>
    protected KeywordsType m_Keywords;
    protected RolesType m_Roles;
    protected InstructorPropertiesType m_InstructorProperties;
    protected TranslatableStringType m_LogMessage;
    protected bool m_IsValidShowAsSimple;
    protected bool m_ShowAsSimple;
    protected bool m_IsValidAllowReportWithoutValue;
    protected bool m_AllowReportWithoutValue;
    /// <summary>
    /// Created once in Init and never replaced, so callers change the DrugAdmin items only through
    /// this collection's contents.
    /// </summary>
    protected Zalrevel.ScenarioFile.XmlObjectCollection<DrugAdminType> m_DrugAdminCol;
    
    /// <summary>
    /// Uses the schema type name as the element name; Init runs after the name is set.
    /// </summary>
    public DrugEventType() {
      this._elementName = "DrugEventType";
      this.Init();
    }
    
    /// <summary>
    /// Lets a parent give this object a different element name; the setters below do the same
    /// through SetElementName.
    /// </summary>
    public DrugEventType(string elementName) {
      this._elementName = elementName;
      this.Init();
    }
    
    /// <summary>
    /// Puts every field back to its starting state: empty strings and zeros with validity flags
    /// off, and no child objects. Both constructors call it, and Clone relies on it for the empty
    /// DrugAdmin collection it fills.
    /// </summary>
    protected override void Init() {
      // This member is reached through the Registration type rather than through this instance, so
      // every construction writes the same shared value.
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
      this.m_LogMessage = null;
      // ShowAsSimple starts from the schema default "false", converted with the same collapse rule
      // as parsed text, and its flag is set so the getter returns false instead of throwing.
      this.m_ShowAsSimple = LiquidTechnologies.Runtime.Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
      this.m_IsValidShowAsSimple = true;
      this.m_AllowReportWithoutValue = LiquidTechnologies.Runtime.Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
      this.m_IsValidAllowReportWithoutValue = true;
      // A fresh, empty collection is made here, so no instance shares its DrugAdmin list with
      // another.
      this.m_DrugAdminCol = new Zalrevel.ScenarioFile.XmlObjectCollection<DrugAdminType>("DrugAdmin","",0,-1,false);
      this.m_IsValidAllowReportWithoutValue = false;
    }
    
    /// <summary>
    /// Makes a deep copy. The new object is built with the same element name, so Init gives it
    /// defaults and an empty collection. Scalars and flags are then copied, strings by reference,
    /// which is harmless because strings are immutable. Each child object and each DrugAdmin item
    /// is cloned, so later edits to the copy never reach this instance. A null child stays null.
    /// </summary>
    public override object Clone() {
      DrugEventType tmpClone;
      tmpClone = new DrugEventType(this._elementName);
      tmpClone.m_Id = this.m_Id;
      tmpClone.m_Alias = this.m_Alias;
      tmpClone.m_IsValidAlias = this.m_IsValidAlias;
      tmpClone.m_Lang = this.m_Lang;
      tmpClone.m_IsValidLang = this.m_IsValidLang;
      tmpClone.m_Description = this.m_Description;
      tmpClone.m_IsValidDescription = this.m_IsValidDescription;
      tmpClone.m_Key = this.m_Key;
      tmpClone.m_IsValidKey = this.m_IsValidKey;
      tmpClone.m_MediaFileName = this.m_MediaFileName;
      tmpClone.m_IsValidMediaFileName = this.m_IsValidMediaFileName;
      tmpClone.m_MediaHeight = this.m_MediaHeight;
      tmpClone.m_IsValidMediaHeight = this.m_IsValidMediaHeight;
      tmpClone.m_MediaWidth = this.m_MediaWidth;
      tmpClone.m_IsValidMediaWidth = this.m_IsValidMediaWidth;
      // Null is assigned first so an absent child stays absent; a present child is replaced by its
      // own Clone instead of sharing the reference.
      tmpClone.m_Keywords = null;
      if ((this.m_Keywords != null)) {
        tmpClone.m_Keywords = ((KeywordsType)(this.m_Keywords.Clone()));
      }
      tmpClone.m_Roles = null;
      if ((this.m_Roles != null)) {
        tmpClone.m_Roles = ((RolesType)(this.m_Roles.Clone()));
      }
      tmpClone.m_InstructorProperties = null;
      if ((this.m_InstructorProperties != null)) {
        tmpClone.m_InstructorProperties = ((InstructorPropertiesType)(this.m_InstructorProperties.Clone()));
      }
      tmpClone.m_LogMessage = null;
      if ((this.m_LogMessage != null)) {
        tmpClone.m_LogMessage = ((TranslatableStringType)(this.m_LogMessage.Clone()));
      }
      tmpClone.m_ShowAsSimple = this.m_ShowAsSimple;
      tmpClone.m_IsValidShowAsSimple = this.m_IsValidShowAsSimple;
      tmpClone.m_AllowReportWithoutValue = this.m_AllowReportWithoutValue;
      tmpClone.m_IsValidAllowReportWithoutValue = this.m_IsValidAllowReportWithoutValue;
      // Items are cloned one by one into the collection that Init created for tmpClone, keeping
      // their order.
      foreach (DrugAdminType tmpItem in this.m_DrugAdminCol) {
        tmpClone.m_DrugAdminCol.Add(((DrugAdminType)(tmpItem.Clone())));
      }
      return tmpClone;
    }
    
    /// <summary>
    /// Same namespace string as the class attribute and Namespace; changing one without the others
    /// would make reading and writing disagree.
    /// </summary>
    protected override string TargetNamespace {
      get {
        return "http://www.zalrevel.com/Scenario";
      }
    }
    
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Id","http://www.zalrevel.com/Scenario",LiquidTechnologies.Runtime.Conversions.ConversionType.type_string,null,WhitespaceUtils.WhitespaceRule.Preserve,"",-1,-1,"","","","",-1,-1,-1,null)]
    public string Id {
      get {
        return this.m_Id;
      }
      set {
        // The undo manager is told before assignment because m_Id still holds the old value here;
        // after assignment the old value would be lost.
        UndoManagerAccess.UndoManager.OnChanged(this, "Id", this.m_Id, value);
        // Whitespace handling runs after the undo call, so the undo record holds the value as the
        // caller passed it, not the processed one.
        value = WhitespaceUtils.Preserve(value);
        this.m_Id = value;
        // Notification comes last, so listeners only see the new value once it is fully stored.
        this.NotifyPropertyChanged("Id");
      }
    }
    
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Alias","","IsValidAlias",LiquidTechnologies.Runtime.Conversions.ConversionType.type_string,null,WhitespaceUtils.WhitespaceRule.Preserve,"",-1,-1,"","","","",-1,-1,-1,null)]
    public string Alias {
      get {
        // Reading an absent optional attribute throws rather than returning "", so callers test
        // IsValidAlias first.
        if ((this.m_IsValidAlias == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true"));
        }
        return this.m_Alias;
      }
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "Alias", this.m_Alias, value);
        value = WhitespaceUtils.Preserve(value);
        // Assigning a value also marks the attribute present, so no separate flag call is needed.
        this.m_IsValidAlias = true;
        this.m_Alias = value;
        this.NotifyPropertyChanged("Alias");
      }
    }
    
    /// <summary>
    /// Turning the flag on or off clears the stored text. For example, after Alias = "x" then
    /// IsValidAlias = false, the value is ""; setting the flag back to true gives Alias == "", not
    /// "x". Changes through this flag bypass the undo manager and change notification.
    /// </summary>
    public bool IsValidAlias {
      get {
        return this.m_IsValidAlias;
      }
      set {
        // The guard leaves the value untouched when the flag already has the requested state, so
        // setting true on a valid Alias keeps its text.
        if ((value != this.m_IsValidAlias)) {
          this.m_Alias = "";
          this.m_IsValidAlias = value;
        }
      }
    }
    
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Lang","","IsValidLang",LiquidTechnologies.Runtime.Conversions.ConversionType.type_string,null,WhitespaceUtils.WhitespaceRule.Preserve,"",-1,-1,"","","","",-1,-1,-1,null)]
    public string Lang {
      get {
        if ((this.m_IsValidLang == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Lang is not valid. Set LangValid = true"));
        }
        return this.m_Lang;
      }
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "Lang", this.m_Lang, value);
        value = WhitespaceUtils.Preserve(value);
        this.m_IsValidLang = true;
        this.m_Lang = value;
        this.NotifyPropertyChanged("Lang");
      }
    }
    
    /// <summary>
    /// Same pattern as IsValidAlias: any change of the flag resets Lang to "".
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
    
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Description","","IsValidDescription",LiquidTechnologies.Runtime.Conversions.ConversionType.type_string,null,WhitespaceUtils.WhitespaceRule.Preserve,"",-1,-1,"","","","",-1,-1,-1,null)]
    public string Description {
      get {
        if ((this.m_IsValidDescription == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true"));
        }
        return this.m_Description;
      }
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
        value = WhitespaceUtils.Preserve(value);
        this.m_IsValidDescription = true;
        this.m_Description = value;
        this.NotifyPropertyChanged("Description");
      }
    }
    
    /// <summary>
    /// Any change of the flag resets Description to "", whichever way the flag moves.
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
    /// Key is an unsigned integer attribute; the collapse rule in the metadata applies when text is
    /// parsed, which is why the setter below has no whitespace step.
    /// </summary>
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Key","","IsValidKey",LiquidTechnologies.Runtime.Conversions.ConversionType.type_unsignedInt,null,WhitespaceUtils.WhitespaceRule.Collapse,"",-1,-1,"","","","",-1,-1,-1,null)]
    public uint Key {
      get {
        if ((this.m_IsValidKey == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Key is not valid. Set KeyValid = true"));
        }
        return this.m_Key;
      }
      set {
        // The undo manager gets both uint values before m_Key is overwritten.
        UndoManagerAccess.UndoManager.OnChanged(this, "Key", this.m_Key, value);
        this.m_IsValidKey = true;
        this.m_Key = value;
        this.NotifyPropertyChanged("Key");
      }
    }
    
    public bool IsValidKey {
      get {
        return this.m_IsValidKey;
      }
      set {
        // A change of the flag resets Key to 0, so re-enabling it yields 0 rather than the earlier
        // number.
        if ((value != this.m_IsValidKey)) {
          this.m_Key = 0;
          this.m_IsValidKey = value;
        }
      }
    }
    
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaFileName","","IsValidMediaFileName",LiquidTechnologies.Runtime.Conversions.ConversionType.type_string,null,WhitespaceUtils.WhitespaceRule.Preserve,"",-1,-1,"","","","",-1,-1,-1,null)]
    public string MediaFileName {
      get {
        if ((this.m_IsValidMediaFileName == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true"));
        }
        return this.m_MediaFileName;
      }
      // Same order as the other string setters: record for undo, apply whitespace preservation,
      // mark present, store, notify.
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", this.m_MediaFileName, value);
        value = WhitespaceUtils.Preserve(value);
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
    
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaHeight","","IsValidMediaHeight",LiquidTechnologies.Runtime.Conversions.ConversionType.type_unsignedInt,null,WhitespaceUtils.WhitespaceRule.Collapse,"",-1,-1,"","","","",-1,-1,-1,null)]
    public uint MediaHeight {
      get {
        if ((this.m_IsValidMediaHeight == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true"));
        }
        return this.m_MediaHeight;
      }
      // No whitespace step, because the value is already a number.
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", this.m_MediaHeight, value);
        this.m_IsValidMediaHeight = true;
        this.m_MediaHeight = value;
        this.NotifyPropertyChanged("MediaHeight");
      }
    }
    
    public bool IsValidMediaHeight {
      get {
        return this.m_IsValidMediaHeight;
      }
      set {
        // A flag change resets MediaHeight to 0; MediaWidth below follows the same rule
        // independently, so one can be present without the other.
        if ((value != this.m_IsValidMediaHeight)) {
          this.m_MediaHeight = 0;
          this.m_IsValidMediaHeight = value;
        }
      }
    }
    
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("MediaWidth","","IsValidMediaWidth",LiquidTechnologies.Runtime.Conversions.ConversionType.type_unsignedInt,null,WhitespaceUtils.WhitespaceRule.Collapse,"",-1,-1,"","","","",-1,-1,-1,null)]
    public uint MediaWidth {
      get {
        if ((this.m_IsValidMediaWidth == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true"));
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
    
    public bool IsValidMediaWidth {
      get {
        return this.m_IsValidMediaWidth;
      }
      set {
        // Resetting MediaWidth to 0 here does not touch MediaHeight or MediaFileName.
        if ((value != this.m_IsValidMediaWidth)) {
          this.m_MediaWidth = 0;
          this.m_IsValidMediaWidth = value;
        }
      }
    }
    
    [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Keywords","",LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element,typeof(KeywordsType))]
    public KeywordsType Keywords {
      get {
        return this.m_Keywords;
      }
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", this.m_Keywords, value);
        // Null removes the element; no element name is set in that case.
        if ((value == null)) {
          this.m_Keywords = null;
        }
        else {
          // Renames the child so it is written as a Keywords element whatever name it was created
          // with.
          this.SetElementName(value, "Keywords");
          this.m_Keywords = value;
        }
        this.NotifyPropertyChanged("Keywords");
      }
    }
    
    [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Roles","",LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element,typeof(RolesType))]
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
          // Same rule as Keywords: the object is renamed to Roles and stored without copying.
          this.SetElementName(value, "Roles");
          this.m_Roles = value;
        }
        this.NotifyPropertyChanged("Roles");
      }
    }
    
    [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("InstructorProperties","",LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element,typeof(InstructorPropertiesType))]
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
          // The child is renamed to InstructorProperties before it is stored, so it is written
          // under that element name.
          this.SetElementName(value, "InstructorProperties");
          this.m_InstructorProperties = value;
        }
        this.NotifyPropertyChanged("InstructorProperties");
      }
    }
    
    [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("LogMessage","",LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element,typeof(TranslatableStringType))]
    public TranslatableStringType LogMessage {
      get {
        return this.m_LogMessage;
      }
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "LogMessage", this.m_LogMessage, value);
        if ((value == null)) {
          this.m_LogMessage = null;
        }
        else {
          // A TranslatableStringType placed here is written as a LogMessage element, whatever its
          // previous element name.
          this.SetElementName(value, "LogMessage");
          this.m_LogMessage = value;
        }
        this.NotifyPropertyChanged("LogMessage");
      }
    }
    
    /// <summary>
    /// The last metadata argument carries the schema default "false" for this attribute.
    /// </summary>
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("ShowAsSimple","","IsValidShowAsSimple",LiquidTechnologies.Runtime.Conversions.ConversionType.type_boolean,null,WhitespaceUtils.WhitespaceRule.Collapse,"",-1,-1,"","","","",-1,-1,-1,"false")]
    public bool ShowAsSimple {
      get {
        if ((this.m_IsValidShowAsSimple == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property ShowAsSimple is not valid. Set ShowAsSimpleValid = true"));
        }
        return this.m_ShowAsSimple;
      }
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "ShowAsSimple", this.m_ShowAsSimple, value);
        // Setting either true or false marks the attribute present.
        this.m_IsValidShowAsSimple = true;
        this.m_ShowAsSimple = value;
        this.NotifyPropertyChanged("ShowAsSimple");
      }
    }
    
    public bool IsValidShowAsSimple {
      get {
        return this.m_IsValidShowAsSimple;
      }
      set {
        // A flag change resets the value to the schema default false, in either direction.
        if ((value != this.m_IsValidShowAsSimple)) {
          this.m_ShowAsSimple = LiquidTechnologies.Runtime.Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
          this.m_IsValidShowAsSimple = value;
        }
      }
    }
    
    /// <summary>
    /// Boolean attribute with the same default-and-flag pattern as ShowAsSimple.
    /// </summary>
    [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("AllowReportWithoutValue","","IsValidAllowReportWithoutValue",LiquidTechnologies.Runtime.Conversions.ConversionType.type_boolean,null,WhitespaceUtils.WhitespaceRule.Collapse,"",-1,-1,"","","","",-1,-1,-1,"false")]
    public bool AllowReportWithoutValue {
      get {
        if ((this.m_IsValidAllowReportWithoutValue == false)) {
          throw (new LiquidTechnologies.Runtime.LtInvalidStateException("The Property AllowReportWithoutValue is not valid. Set AllowReportWithoutValueValid = true"));
        }
        return this.m_AllowReportWithoutValue;
      }
      set {
        UndoManagerAccess.UndoManager.OnChanged(this, "AllowReportWithoutValue", this.m_AllowReportWithoutValue, value);
        this.m_IsValidAllowReportWithoutValue = true;
        this.m_AllowReportWithoutValue = value;
        this.NotifyPropertyChanged("AllowReportWithoutValue");
      }
    }
    
    public bool IsValidAllowReportWithoutValue {
      get {
        return this.m_IsValidAllowReportWithoutValue;
      }
      set {
        // A change of the flag resets AllowReportWithoutValue to false, matching the schema
        // default in the metadata.
        if ((value != this.m_IsValidAllowReportWithoutValue)) {
          this.m_AllowReportWithoutValue = LiquidTechnologies.Runtime.Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
          this.m_IsValidAllowReportWithoutValue = value;
        }
      }
    }
    
    /// <summary>
    /// Get-only: the collection is owned by this instance and maps to repeated DrugAdmin elements
    /// in sequence order.
    /// </summary>
    [LiquidTechnologies.Runtime.ElementInfoSeqClsColAttribute("DrugAdmin","",LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element)]
    public Zalrevel.ScenarioFile.XmlObjectCollection<DrugAdminType> DrugAdminCol {
      get {
        return this.m_DrugAdminCol;
      }
    }
    
    /// <summary>
    /// Public counterpart of TargetNamespace and returns the same string.
    /// </summary>
    public override string Namespace {
      get {
        return "http://www.zalrevel.com/Scenario";
      }
    }
    
    /// <summary>
    /// Returns this instance itself as the runtime base object; no copy is made.
    /// </summary>
    public override LiquidTechnologies.Runtime.XmlObjectBase GetBase() {
      return this;
    }
  }
}
