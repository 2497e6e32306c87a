using System;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;
namespace Zalrevel.ScenarioFileLib
{
  /// <Summary>
  ///Denotes a single event with a value of string as opposed to reference to a single or multiple other events
  ///(<link_id>) and boolean operations. The remarks are just tips, they may not be followed by the software. When the event is shown in the
  ///trigger event selector, the logmessage is used as the text.Time is registered when value is true.
  ///You almost always want to add instructorproperties in order to give the instructor the necessary information to trigger the event."
  /// </Summary>
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "StringEventType", "http://www.zalrevel.com/Scenario", true, true, false)]
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
  public class StringEventType : XmlCommonBase, IValueEventType
  {
    /// <Summary>
    /// Denotes a unique ID for an event. Does not need to be sent to the software. </Summary>
    [AttributeInfoPrimitiveAttribute("Id", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.Identity, (string?)null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public string Id {
      get { return m_Id; }
      set { 
              // The old and new values go to the undo manager before anything changes, so undo can
              // restore the earlier value. The value it records is the raw input, taken before
              // whitespace handling.
              UndoManagerAccess.UndoManager.OnChanged(this, "Id", m_Id, value); 
              // Id uses the Preserve rule from its attribute metadata, so leading, trailing and
              // inner whitespace all stay as given.
              value = WhitespaceUtils.Preserve(value);
              m_Id = value;
              NotifyPropertyChanged("Id");
            }
    }
    protected string m_Id;

    /// <Summary>
    /// Denotes an alternative name, which may be used along with the Id in calls to GetEvent/GetTrigger Event.  </Summary>
    [AttributeInfoPrimitiveAttribute("Alias", "", "IsValidAlias", Conversions.ConversionType.Identity, (string?)null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public string Alias {
      // Reading while the flag is false throws instead of returning the stored empty string. This
      // keeps a missing optional attribute apart from one that is present but empty.
      get { if (!m_IsValidAlias) throw new LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true"); return m_Alias; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "Alias", m_Alias, value); 
              value = WhitespaceUtils.Preserve(value);
              // Assigning any value, including an empty string, marks the attribute present, so it
              // is written out on save.
              m_IsValidAlias = true;
              m_Alias = value;
              NotifyPropertyChanged("Alias");
            }
    }
    public bool IsValidAlias {
      get { return m_IsValidAlias; }
      // Changing the flag in either direction resets the stored value to empty. Setting it to true
      // therefore gives a present but empty attribute, and setting it to false drops whatever was
      // there. This path neither records undo nor raises a change notification, and setting the
      // flag to its current value does nothing.
      set { if (value != m_IsValidAlias) { m_Alias = ""; m_IsValidAlias = value; } }
    }
    protected bool m_IsValidAlias;
    protected string m_Alias;

    /// <Summary>
    /// Language id. Other words should use same Id, and different Lang. &lt;b&gt;NOTE: &lt;/b&gt; Other languages can not reference this element.  </Summary>
    [AttributeInfoPrimitiveAttribute("Lang", "", "IsValidLang", Conversions.ConversionType.Identity, (string?)null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public string Lang {
      get { if (!m_IsValidLang) throw new LtInvalidStateException("The Property Lang is not valid. Set LangValid = true"); return m_Lang; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "Lang", m_Lang, value); 
              value = WhitespaceUtils.Preserve(value);
              m_IsValidLang = true;
              m_Lang = value;
              NotifyPropertyChanged("Lang");
            }
    }
    public bool IsValidLang {
      get { return m_IsValidLang; }
      set { if (value != m_IsValidLang) { m_Lang = ""; m_IsValidLang = value; } }
    }
    protected bool m_IsValidLang;
    protected string m_Lang;

    /// <Summary>
    /// Internal documentation and comments. This should not be shown to the trainee at the sim center. </Summary>
    [AttributeInfoPrimitiveAttribute("Description", "", "IsValidDescription", Conversions.ConversionType.Identity, (string?)null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public string Description {
      get { if (!m_IsValidDescription) throw new LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true"); return m_Description; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value); 
              value = WhitespaceUtils.Preserve(value);
              m_IsValidDescription = true;
              m_Description = value;
              NotifyPropertyChanged("Description");
            }
    }
    public bool IsValidDescription {
      get { return m_IsValidDescription; }
      set { if (value != m_IsValidDescription) { m_Description = ""; m_IsValidDescription = value; } }
    }
    protected bool m_IsValidDescription;
    protected string m_Description;

    /// <Summary>
    /// Joins the modifier with a modifier. A joined modifier is NOT a value modifier. # </Summary>
    [AttributeInfoPrimitiveAttribute("Key", "", "IsValidKey", Conversions.ConversionType.Unsigned, (string?)null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public uint Key {
      // Key is unsigned, so it only holds values from 0 through 4294967295. Its Collapse
      // whitespace rule applies when the text is converted on load.
      get { if (!m_IsValidKey) throw new LtInvalidStateException("The Property Key is not valid. Set KeyValid = true"); return m_Key; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "Key", m_Key, value); 
              // For numeric attributes there is no whitespace step, so the value is checked for
              // validity and stored directly.
              m_IsValidKey = true;
              m_Key = value;
              NotifyPropertyChanged("Key");
            }
    }
    public bool IsValidKey {
      get { return m_IsValidKey; }
      // Turning validity on or off resets Key to 0. A 0 read after re-enabling it is therefore a
      // reset value, not one that was loaded.
      set { if (value != m_IsValidKey) { m_Key = 0; m_IsValidKey = value; } }
    }
    protected bool m_IsValidKey;
    protected uint m_Key;

    /// <Summary>
    /// Points to a PNG file with an animation. Used instead of a text to make the action in a more visual fashion. The pictures should be 128x128, and the animation should be contained within 100x100, to avoid that the animation is cut off at the corners. </Summary>
    [AttributeInfoPrimitiveAttribute("MediaFileName", "", "IsValidMediaFileName", Conversions.ConversionType.Identity, (string?)null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public string MediaFileName {
      get { if (!m_IsValidMediaFileName) throw new LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true"); return m_MediaFileName; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", m_MediaFileName, value); 
              value = WhitespaceUtils.Preserve(value);
              m_IsValidMediaFileName = true;
              m_MediaFileName = value;
              NotifyPropertyChanged("MediaFileName");
            }
    }
    public bool IsValidMediaFileName {
      get { return m_IsValidMediaFileName; }
      set { if (value != m_IsValidMediaFileName) { m_MediaFileName = ""; m_IsValidMediaFileName = value; } }
    }
    protected bool m_IsValidMediaFileName;
    protected string m_MediaFileName;

    /// <Summary>
    /// Height of the image. This is used by the Silicon Studio software to choose the PSU size of the imamge. A height of 128 and width of 128
    ///will be ideally suited to the trainer console. </Summary>
    [AttributeInfoPrimitiveAttribute("MediaHeight", "", "IsValidMediaHeight", Conversions.ConversionType.Unsigned, (string?)null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public uint MediaHeight {
      // MediaHeight and MediaWidth are unsigned and are kept separately. Nothing here compares
      // them with each other or with 128.
      get { if (!m_IsValidMediaHeight) throw new LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true"); return m_MediaHeight; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", m_MediaHeight, value); 
              m_IsValidMediaHeight = true;
              m_MediaHeight = value;
              NotifyPropertyChanged("MediaHeight");
            }
    }
    public bool IsValidMediaHeight {
      get { return m_IsValidMediaHeight; }
      // Toggling the flag resets the height to 0 without recording undo.
      set { if (value != m_IsValidMediaHeight) { m_MediaHeight = 0; m_IsValidMediaHeight = value; } }
    }
    protected bool m_IsValidMediaHeight;
    protected uint m_MediaHeight;

    /// <Summary>
    /// Width of the image. This is used by the Silicon Studio software to choose the PSU size of the imamge. A height of 128 and width of 128
    ///will be ideally suited to the trainer console. </Summary>
    [AttributeInfoPrimitiveAttribute("MediaWidth", "", "IsValidMediaWidth", Conversions.ConversionType.Unsigned, (string?)null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public uint MediaWidth {
      get { if (!m_IsValidMediaWidth) throw new LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true"); return m_MediaWidth; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "MediaWidth", m_MediaWidth, value); 
              m_IsValidMediaWidth = true;
              m_MediaWidth = value;
              NotifyPropertyChanged("MediaWidth");
            }
    }
    public bool IsValidMediaWidth {
      get { return m_IsValidMediaWidth; }
      // Toggling the flag resets the width to 0 without recording undo.
      set { if (value != m_IsValidMediaWidth) { m_MediaWidth = 0; m_IsValidMediaWidth = value; } }
    }
    protected bool m_IsValidMediaWidth;
    protected uint m_MediaWidth;

    /// <Summary>
    /// No longer used. Roles are now part of Folder elements. Keywords describing this elements type of
    ///role, really used for grouping.  </Summary>
    [ElementInfoSeqClsOptAttribute("Keywords", "", XmlObjectBase.XmlElementType.Element, typeof(KeywordsType))]    
    public KeywordsType Keywords {
      get { return m_Keywords; }
      set {         
              UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", m_Keywords, value);
              // Assigning null removes the optional child element. No element name is set on null,
              // so the name step only runs for a real object.
              if (value == null) m_Keywords = null;
              else
              {
                // The child takes the name "Keywords", whatever name it had before, so it is
                // written under the name of the property it sits in. The same object assigned to a
                // different property is renamed again.
                SetElementName(value, "Keywords");
                m_Keywords = value;
              }                
              NotifyPropertyChanged("Keywords");
            }
    }
    protected KeywordsType m_Keywords;

    /// <Summary>
    /// The role descriptions valid for this element  </Summary>
    [ElementInfoSeqClsOptAttribute("Roles", "", XmlObjectBase.XmlElementType.Element, typeof(RolesType))]    
    public RolesType Roles {
      get { return m_Roles; }
      set {         
              UndoManagerAccess.UndoManager.OnChanged(this, "Roles", m_Roles, value);
              if (value == null) m_Roles = null;
              else
              {
                // The child is renamed to "Roles" so that it is written under this property's
                // element name.
                SetElementName(value, "Roles");
                m_Roles = value;
              }                
              NotifyPropertyChanged("Roles");
            }
    }
    protected RolesType m_Roles;

    /// <Summary>
    /// It is important to add InstructorProperties to ALL events except Commands in order to avoid that these events are not shown in
    ///Instructor software triggers, Record trigger selector etc. NOTE: InstructorProperties should toggle the
    ///value to "true" when action with this event occur! </Summary>
    [ElementInfoSeqClsOptAttribute("InstructorProperties", "", XmlObjectBase.XmlElementType.Element, typeof(InstructorPropertiesType))]    
    public InstructorPropertiesType InstructorProperties {
      get { return m_InstructorProperties; }
      set {         
              UndoManagerAccess.UndoManager.OnChanged(this, "InstructorProperties", m_InstructorProperties, value);
              if (value == null) m_InstructorProperties = null;
              else
              {
                // The child is renamed to "InstructorProperties" so that it is written under this
                // property's element name.
                SetElementName(value, "InstructorProperties");
                m_InstructorProperties = value;
              }                
              NotifyPropertyChanged("InstructorProperties");
            }
    }
    protected InstructorPropertiesType m_InstructorProperties;

    /// <Summary>
    /// No longer used. LogMessage is what will be shown in the Instructor software, Record monitoring, Record command lists etc. Previously, if
    ///LogMessage was missing, the Description element was used instead. </Summary>
    [ElementInfoSeqClsOptAttribute("LogMessage", "", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]    
    public TranslatableStringType LogMessage {
      get { return m_LogMessage; }
      set {         
              UndoManagerAccess.UndoManager.OnChanged(this, "LogMessage", m_LogMessage, value);
              if (value == null) m_LogMessage = null;
              else
              {
                // LogMessage and Explanation share a type, and renaming is what tells them apart
                // when they are written. This one becomes "LogMessage".
                SetElementName(value, "LogMessage");
                m_LogMessage = value;
              }                
              NotifyPropertyChanged("LogMessage");
            }
    }
    protected TranslatableStringType m_LogMessage;

    /// <Summary>
    /// Filter tags can be used to filter out certain events. Filtering does not work in all version of the software.  </Summary>
    [AttributeInfoPrimitiveAttribute("FilterTag", "", "IsValidFilterTag", Conversions.ConversionType.Identity, (string?)null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public string FilterTag {
      get { if (!m_IsValidFilterTag) throw new LtInvalidStateException("The Property FilterTag is not valid. Set FilterTagValid = true"); return m_FilterTag; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "FilterTag", m_FilterTag, value); 
              value = WhitespaceUtils.Preserve(value);
              m_IsValidFilterTag = true;
              m_FilterTag = value;
              NotifyPropertyChanged("FilterTag");
            }
    }
    public bool IsValidFilterTag {
      get { return m_IsValidFilterTag; }
      set { if (value != m_IsValidFilterTag) { m_FilterTag = ""; m_IsValidFilterTag = value; } }
    }
    protected bool m_IsValidFilterTag;
    protected string m_FilterTag;

    /// <Summary>
    /// Default=false. When set to true, this trigger will be sent/activated without a value, which may then be used to activate
    ///ShortcutCommand elements, that check for this spesific event where the value is actually missing. </Summary>
    [AttributeInfoPrimitiveAttribute("AllowReportWithoutValue", "", "IsValidAllowReportWithoutValue", Conversions.ConversionType.Boolean, (string?)null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "false")]
    public bool AllowReportWithoutValue {
      // Because Init starts this flag as true, reading it only throws after
      // IsValidAllowReportWithoutValue has been set to false on purpose.
      get { if (!m_IsValidAllowReportWithoutValue) throw new LtInvalidStateException("The Property AllowReportWithoutValue is not valid. Set AllowReportWithoutValueValid = true"); return m_AllowReportWithoutValue; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "AllowReportWithoutValue", m_AllowReportWithoutValue, value); 
              m_IsValidAllowReportWithoutValue = true;
              m_AllowReportWithoutValue = value;
              NotifyPropertyChanged("AllowReportWithoutValue");
            }
    }
    public bool IsValidAllowReportWithoutValue {
      get { return m_IsValidAllowReportWithoutValue; }
      // In both directions the reset restores the schema default of false rather than a zero
      // value, so the property reads false again once it is re-enabled.
      set { if (value != m_IsValidAllowReportWithoutValue) { m_AllowReportWithoutValue = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse); m_IsValidAllowReportWithoutValue = value; } }
    }
    protected bool m_IsValidAllowReportWithoutValue;
    protected bool m_AllowReportWithoutValue;

    /// <Summary>
    /// In Silicon Studio, this tells the software to use the simple PSU icon instead of the normal icon. Simple icons are faster to view,
    ///and have therefore used less in resource consuming cases. </Summary>
    [AttributeInfoPrimitiveAttribute("ShowAsSimple", "", "IsValidShowAsSimple", Conversions.ConversionType.Boolean, (string?)null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "false")]
    public bool ShowAsSimple {
      // Like AllowReportWithoutValue, this is valid from construction, so reading it only throws
      // after the flag has been cleared.
      get { if (!m_IsValidShowAsSimple) throw new LtInvalidStateException("The Property ShowAsSimple is not valid. Set ShowAsSimpleValid = true"); return m_ShowAsSimple; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "ShowAsSimple", m_ShowAsSimple, value); 
              m_IsValidShowAsSimple = true;
              m_ShowAsSimple = value;
              NotifyPropertyChanged("ShowAsSimple");
            }
    }
    public bool IsValidShowAsSimple {
      get { return m_IsValidShowAsSimple; }
      // In both directions the reset restores the schema default of false, the same as the initial
      // state from Init.
      set { if (value != m_IsValidShowAsSimple) { m_ShowAsSimple = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse); m_IsValidShowAsSimple = value; } }
    }
    protected bool m_IsValidShowAsSimple;
    protected bool m_ShowAsSimple;

    /// <Summary>
    /// No longer used. Was intended to define the unit of a measured value, but is not used by the software  </Summary>
    [AttributeInfoPrimitiveAttribute("Unit", "", "IsValidUnit", Conversions.ConversionType.Identity, (string?)null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public string Unit {
      get { if (!m_IsValidUnit) throw new LtInvalidStateException("The Property Unit is not valid. Set UnitValid = true"); return m_Unit; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "Unit", m_Unit, value); 
              value = WhitespaceUtils.Preserve(value);
              m_IsValidUnit = true;
              m_Unit = value;
              NotifyPropertyChanged("Unit");
            }
    }
    public bool IsValidUnit {
      get { return m_IsValidUnit; }
      set { if (value != m_IsValidUnit) { m_Unit = ""; m_IsValidUnit = value; } }
    }
    protected bool m_IsValidUnit;
    protected string m_Unit;

    /// <Summary>
    /// No longer used. It was intended to ensure that a given event expires, and therefore must be retriggered, such as a continuously
    ///pressed button from a trainee. This function did not work, and has been discontinued. </Summary>
    [ElementInfoSeqClsOptAttribute("UnsetEvent", "", XmlObjectBase.XmlElementType.Element, typeof(UnsetEventType))]    
    public UnsetEventType UnsetEvent {
      get { return m_UnsetEvent; }
      set {         
              UndoManagerAccess.UndoManager.OnChanged(this, "UnsetEvent", m_UnsetEvent, value);
              if (value == null) m_UnsetEvent = null;
              else
              {
                SetElementName(value, "UnsetEvent");
                m_UnsetEvent = value;
              }                
              NotifyPropertyChanged("UnsetEvent");
            }
    }
    protected UnsetEventType m_UnsetEvent;

    /// <Summary>
    /// No longer used. Planned use was to set the value in the Instructor software whenever the manikin sent an event preselected in the instructor
    ///trigger events. </Summary>
    [AttributeInfoPrimitiveAttribute("PreselectedValue", "", "IsValidPreselectedValue", Conversions.ConversionType.Identity, (string?)null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string?)null)]
    public string PreselectedValue {
      get { if (!m_IsValidPreselectedValue) throw new LtInvalidStateException("The Property PreselectedValue is not valid. Set PreselectedValueValid = true"); return m_PreselectedValue; }
      set { 
              UndoManagerAccess.UndoManager.OnChanged(this, "PreselectedValue", m_PreselectedValue, value); 
              value = WhitespaceUtils.Preserve(value);
              m_IsValidPreselectedValue = true;
              m_PreselectedValue = value;
              NotifyPropertyChanged("PreselectedValue");
            }
    }
    public bool IsValidPreselectedValue {
      get { return m_IsValidPreselectedValue; }
      set { if (value != m_IsValidPreselectedValue) { m_PreselectedValue = ""; m_IsValidPreselectedValue = value; } }
    }
    protected bool m_IsValidPreselectedValue;
    protected string m_PreselectedValue;

    /// <Summary>
    /// No longer used. Was intended as a placeholder/hint for the Instructor software when setting the value \n
    /// </Summary>
    [ElementInfoSeqClsOptAttribute("Explanation", "", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]    
    public TranslatableStringType Explanation {
      get { return m_Explanation; }
      set {         
              UndoManagerAccess.UndoManager.OnChanged(this, "Explanation", m_Explanation, value);
              if (value == null) m_Explanation = null;
              else
              {
                // The same type as LogMessage, renamed here to "Explanation" so the two are
                // written as different elements.
                SetElementName(value, "Explanation");
                m_Explanation = value;
              }                
              NotifyPropertyChanged("Explanation");
            }
    }
    protected TranslatableStringType m_Explanation;

    public StringEventType() : base()
    {
      // The default element name matches the type name given in the class's XmlObjectInfo
      // attribute.
      _elementName = "StringEventType";
      Init();
    }

    /// <summary>
    /// Lets the same type be written under a different element name, for example when it sits
    /// inside a parent element. Init still runs, so every field starts from the same defaults.
    /// </summary>
    public StringEventType(string elementName) : base()
    {
      _elementName = elementName;
      Init();
    }

    /// <summary>
    /// Every optional attribute starts out invalid, so reading it throws until it is assigned or
    /// its IsValid flag is set to true. Only AllowReportWithoutValue and ShowAsSimple start valid,
    /// holding their schema default of false, so they can be read straight after construction. Id
    /// has no validity flag and always reads as a string, which is empty at first.
    /// </summary>
    protected override void Init() 
    {       
      // This registration assignment comes before any field is set.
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
      // The default comes from the same "false" string the attribute metadata declares, so the
      // initial value matches what the schema implies when the attribute is missing from a file.
      m_AllowReportWithoutValue = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
      m_IsValidAllowReportWithoutValue = true;
      m_ShowAsSimple = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
      m_IsValidShowAsSimple = true;
      m_Unit = "";
      m_IsValidUnit = false;
      m_UnsetEvent = null;
      m_PreselectedValue = "";
      m_IsValidPreselectedValue = false;
      m_Explanation = null;
    }

    /// <summary>
    /// Deep copy: string and value fields are copied directly, while each child element is cloned,
    /// so editing a child on the copy never changes the source. Validity flags travel with their
    /// values, so a field unset on the source stays unset and still throws on read in the copy.
    /// </summary>
    public override object Clone() 
    {
      // Passing the current element name keeps a copy made from an instance built with a custom
      // name under that same name, rather than resetting it to "StringEventType". This constructor
      // runs Init first, and every field is overwritten below.
      StringEventType b = new StringEventType(_elementName);
      b.m_Id = m_Id;
      b.m_Alias = m_Alias;
      b.m_IsValidAlias = m_IsValidAlias;
      b.m_Lang = m_Lang;
      b.m_IsValidLang = m_IsValidLang;
      b.m_Description = m_Description;
      b.m_IsValidDescription = m_IsValidDescription;
      b.m_Key = m_Key;
      b.m_IsValidKey = m_IsValidKey;
      b.m_MediaFileName = m_MediaFileName;
      b.m_IsValidMediaFileName = m_IsValidMediaFileName;
      b.m_MediaHeight = m_MediaHeight;
      b.m_IsValidMediaHeight = m_IsValidMediaHeight;
      b.m_MediaWidth = m_MediaWidth;
      b.m_IsValidMediaWidth = m_IsValidMediaWidth;
      // Clearing the field before the conditional clone means a null child on the source stays
      // null on the copy instead of keeping anything set during construction.
      b.m_Keywords = null;
      if (m_Keywords != null) b.m_Keywords = (KeywordsType) m_Keywords.Clone();
      b.m_Roles = null;
      if (m_Roles != null) b.m_Roles = (RolesType) m_Roles.Clone();
      b.m_InstructorProperties = null;
      if (m_InstructorProperties != null) b.m_InstructorProperties = (InstructorPropertiesType) m_InstructorProperties.Clone();
      b.m_LogMessage = null;
      if (m_LogMessage != null) b.m_LogMessage = (TranslatableStringType) m_LogMessage.Clone();
      b.m_FilterTag = m_FilterTag;
      b.m_IsValidFilterTag = m_IsValidFilterTag;
      b.m_AllowReportWithoutValue = m_AllowReportWithoutValue;
      b.m_IsValidAllowReportWithoutValue = m_IsValidAllowReportWithoutValue;
      b.m_ShowAsSimple = m_ShowAsSimple;
      b.m_IsValidShowAsSimple = m_IsValidShowAsSimple;
      b.m_Unit = m_Unit;
      b.m_IsValidUnit = m_IsValidUnit;
      b.m_UnsetEvent = null;
      if (m_UnsetEvent != null) b.m_UnsetEvent = (UnsetEventType) m_UnsetEvent.Clone();
      b.m_PreselectedValue = m_PreselectedValue;
      b.m_IsValidPreselectedValue = m_IsValidPreselectedValue;
      b.m_Explanation = null;
      if (m_Explanation != null) b.m_Explanation = (TranslatableStringType) m_Explanation.Clone();
      return b;
    }

    /// <summary>
    /// This matches the namespace in the class and Id attribute metadata. Other attributes carry an
    /// empty namespace, so they are unqualified.
    /// </summary>
    protected override string TargetNamespace {
      get {return "http://www.zalrevel.com/Scenario";}
    }

    public override string Namespace {      
      get {return "http://www.zalrevel.com/Scenario";}
    }

    public override XmlObjectBase GetBase() { return this; }
  }
}
