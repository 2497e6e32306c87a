/*
 * Defines XML-bound element classes for scenario data: an equipment list, learning objectives, a
 * set of media responses, one media response, a medical event library header and a monitor
 * parameter set. Every class follows one pattern. A constructor stores the element name and calls
 * Init, which sets each field to its schema default and creates the child collections. Clone
 * builds a fresh instance through the element-name constructor and then copies or deep-clones each
 * field over it. Scalar and child-object setters report the old and new value to the shared undo
 * manager before storing, and raise a property-changed notification afterwards. Optional numeric
 * and enum attributes carry an IsValid flag: reading one while its flag is false throws, and
 * assigning a value turns the flag back on.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using LiquidTechnologies.Runtime;
using static LiquidTechnologies.Runtime.Conversions;
using static LiquidTechnologies.Runtime.WhitespaceUtils;
using Zalrevel.ScenarioFile;
namespace Zalrevel.ScenarioFileLib
{
/// <summary>
/// Holds a list of plain string entries written as ZalrevelEquipmentNeeded elements in the scenario
/// namespace; it has no attributes, so its whole state is that one collection.
/// </summary>
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementOrType, "ZalrevelEquipmentType", @"http://www.zalrevel.com/Scenario", true, false, false)]
  public class ZalrevelEquipmentType : XmlCommonBase
  {
  

    #region Internal Fields
      /// <summary>
      /// Only created in Init here, and the property exposes this same instance, so callers add and
      /// remove entries through it rather than assigning a new list.
      /// </summary>
      protected XmlSimpleTypeCollection<string> m_ZalrevelEquipmentNeededCol;
    #endregion Internal Fields
  
  #region Constructors
      public ZalrevelEquipmentType() :
                base()
    {
      // The parameterless form names the element after the type; the other constructor lets a
      // parent choose the element name, which Clone relies on so a copy keeps the source's name.
      _elementName = "ZalrevelEquipmentType";
      Init();
    }
    
    public ZalrevelEquipmentType(string elementName) :
                base()
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      // Entries use the Preserve whitespace rule, so leading or trailing spaces in an equipment
      // entry are kept as given.
      m_ZalrevelEquipmentNeededCol = new Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string>("ZalrevelEquipmentNeeded", "http://www.zalrevel.com/Scenario", ConversionType.StringType, 0, -1, null, WhitespaceRule.Preserve, new PrimitiveRestrictions("", -1L, -1L, "", "", "", "", -1L, -1L, -1L));
}
    #endregion Constructors
    
    #region Public Methods
    public override Object Clone()
    {
      ZalrevelEquipmentType clonedObject = new ZalrevelEquipmentType(_elementName);
      // Strings are immutable, so adding the same references gives an independent list; the
      // clone's collection is empty at this point because its constructor ran Init.
      foreach (string m_ZalrevelEquipmentNeededColitem in m_ZalrevelEquipmentNeededCol)
      
        clonedObject.m_ZalrevelEquipmentNeededCol.Add(m_ZalrevelEquipmentNeededColitem);
      
      return clonedObject;
    }
    #endregion Public Methods


    #region Overrides
    /// <summary>
    /// TargetNamespace and Namespace return the same namespace string; if one changes, the other
    /// must change with it.
    /// </summary>
    protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

    #endregion Overrides
    
    #region Public Properties

  /// <summary>
  /// There is no setter, so this class raises no undo record or property-changed notification of
  /// its own when entries are added or removed.
  /// </summary>
  [ElementInfoSeqPrimCol("ZalrevelEquipmentNeeded", @"http://www.zalrevel.com/Scenario")]
  public XmlSimpleTypeCollection<string> ZalrevelEquipmentNeededCol
  {
    get { return  m_ZalrevelEquipmentNeededCol;
    }
  }
 
  public override  string Namespace
  {
    get { return "http://www.zalrevel.com/Scenario";   
    }
  }
  #endregion Public Properties


  /// <summary>
  /// Returns the instance itself; each class in this file does the same.
  /// </summary>
  public override XmlObjectBase GetBase()
  {
    return this;
  }
  }
  //End Class
  
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementOrType, "LearningObjectivesType", @"http://www.zalrevel.com/Scenario", true, false, false)]
  public class LearningObjectivesType : XmlCommonBase
  {
  

    #region Internal Fields
      /// <summary>
      /// Holds the learning objectives as TranslatableStringType children named LearningObjective
      /// in the scenario namespace; because each entry is an object rather than a string, Clone
      /// copies them deeply.
      /// </summary>
      protected XmlObjectCollection<TranslatableStringType> m_LearningObjectiveCol;
    #endregion Internal Fields
  
  #region Constructors
      public LearningObjectivesType() :
                base()
    {
      _elementName = "LearningObjectivesType";
      Init();
    }
    
    public LearningObjectivesType(string elementName) :
                base()
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      m_LearningObjectiveCol = new Zalrevel.ScenarioFile.XmlObjectCollection<TranslatableStringType>("LearningObjective", "http://www.zalrevel.com/Scenario", 0, -1, false);
}
    #endregion Constructors
    
    #region Public Methods
    public override Object Clone()
    {
      LearningObjectivesType clonedObject = new LearningObjectivesType(_elementName);
      // Each objective is cloned, so editing an objective in the copy leaves the source untouched.
      foreach (TranslatableStringType m_LearningObjectiveColitem in m_LearningObjectiveCol)
      
        clonedObject.m_LearningObjectiveCol.Add((TranslatableStringType)m_LearningObjectiveColitem.Clone());
      
      return clonedObject;
    }
    #endregion Public Methods


    #region Overrides
    protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

    #endregion Overrides
    
    #region Public Properties

  [ElementInfoSeqClsCol("LearningObjective", @"http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.ElementOrType)]
  public XmlObjectCollection<TranslatableStringType> LearningObjectiveCol
  {
    get { return  m_LearningObjectiveCol;
    }
  }
 
  public override  string Namespace
  {
    get { return "http://www.zalrevel.com/Scenario";   
    }
  }
  #endregion Public Properties


  public override XmlObjectBase GetBase()
  {
    return this;
  }
  }
  //End Class
  
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementOrType, "MediaResponsesType", @"http://www.zalrevel.com/Scenario", true, false, false)]
  public class MediaResponsesType : XmlCommonBase
  {
  

    #region Internal Fields
      /// <summary>
      /// Wraps the ordered list of MediaResponseType children; Clone deep-copies each one so the
      /// copy can be edited independently.
      /// </summary>
      protected XmlObjectCollection<MediaResponseType> m_MediaResponseCol;
    #endregion Internal Fields
  
  #region Constructors
      public MediaResponsesType() :
                base()
    {
      _elementName = "MediaResponsesType";
      Init();
    }
    
    public MediaResponsesType(string elementName) :
                base()
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      // MediaResponse elements use an empty namespace string, not the scenario namespace used for
      // LearningObjective, and this collection is built with 1 where the other collections in this
      // file pass 0.
      m_MediaResponseCol = new Zalrevel.ScenarioFile.XmlObjectCollection<MediaResponseType>("MediaResponse", "", 1, -1, false);
}
    #endregion Constructors
    
    #region Public Methods
    public override Object Clone()
    {
      MediaResponsesType clonedObject = new MediaResponsesType(_elementName);
      foreach (MediaResponseType m_MediaResponseColitem in m_MediaResponseCol)
      
        clonedObject.m_MediaResponseCol.Add((MediaResponseType)m_MediaResponseColitem.Clone());
      
      return clonedObject;
    }
    #endregion Public Methods


    #region Overrides
    protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

    #endregion Overrides
    
    #region Public Properties

  /// <summary>
  /// This empty namespace must stay in step with the one passed to the collection in Init.
  /// </summary>
  [ElementInfoSeqClsCol("MediaResponse", @"", XmlObjectBase.XmlElementType.ElementOrType)]
  public XmlObjectCollection<MediaResponseType> MediaResponseCol
  {
    get { return  m_MediaResponseCol;
    }
  }
 
  public override  string Namespace
  {
    get { return "http://www.zalrevel.com/Scenario";   
    }
  }
  #endregion Public Properties


  public override XmlObjectBase GetBase()
  {
    return this;
  }
  }
  //End Class

  
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementOrType, "MediaResponseType", @"http://www.zalrevel.com/Scenario", true, true, false)]

public class MediaResponseType : XmlCommonBase, IResponseType
  {
  

    #region Internal Fields
      /// <summary>
      /// Each IsValid flag pairs with its neighbouring field and marks whether that optional
      /// attribute holds a value; FileName, MediaType and ForceDisplay have no flag and can always
      /// be read.
      /// </summary>
      protected bool m_IsValidDelay_Seconds;
      protected uint m_Delay_Seconds;
      protected string m_FileName;
      protected Enumerations.MediaTypeEnum m_MediaType;
      protected bool m_ForceDisplay;
      protected bool m_IsValidWaitForOngoing;
      protected bool m_WaitForOngoing;
      protected Enumerations.MediaSizeEnum m_MediaSize;
      protected bool m_IsValidMediaSize;
      protected bool m_IsValidAutoCloseAfter_Seconds;
      protected int m_AutoCloseAfter_Seconds;
      protected bool m_IsValidManualCloseAfter_Seconds;
      protected int m_ManualCloseAfter_Seconds;
      /// <summary>
      /// DisplayName is mandatory and starts as an empty object; ReporterRoleIds is optional and
      /// starts null.
      /// </summary>
      protected TranslatableStringType m_DisplayName;
      protected ReporterRoleIdsType m_ReporterRoleIds;
    #endregion Internal Fields
  
  #region Constructors
      public MediaResponseType() :
                base()
    {
      _elementName = "MediaResponseType";
      Init();
    }
    
    public MediaResponseType(string elementName) :
                base()
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      // Defaults come from parsing the same strings the property attributes list as defaults ("0",
      // "false", and NORMAL for the size). If a default changes, Init, the attribute and the
      // IsValid reset branch must all be changed together.
      m_Delay_Seconds = Conversions.ui4FromString(@"0", WhitespaceRule.Collapse);
      m_IsValidDelay_Seconds = true;
      m_FileName = "";
      // MediaType has no validity flag, so a new response reports LAB until the attribute is set.
      m_MediaType = Enumerations.MediaTypeEnum.LAB;
      m_ForceDisplay = false;
      m_WaitForOngoing = Conversions.booleanFromString(@"false", WhitespaceRule.Collapse);
      m_IsValidWaitForOngoing = true;
      m_MediaSize = Enumerations.MediaSizeEnum.NORMAL;
      m_IsValidMediaSize = true;
      m_AutoCloseAfter_Seconds = Conversions.i4FromString(@"0", WhitespaceRule.Collapse);
      m_IsValidAutoCloseAfter_Seconds = true;
      m_ManualCloseAfter_Seconds = Conversions.i4FromString(@"0", WhitespaceRule.Collapse);
      m_IsValidManualCloseAfter_Seconds = true;
      // A fresh object named DisplayName, so a newly built response never has a null DisplayName.
      m_DisplayName = new Zalrevel.ScenarioFileLib.TranslatableStringType("DisplayName");
      m_ReporterRoleIds = null;
}
    #endregion Constructors
    
    #region Public Methods
    public override Object Clone()
    {
      MediaResponseType clonedObject = new MediaResponseType(_elementName);
      // Scalar fields are copied by value, and the IsValid flags are copied with them, so an
      // attribute that was unset stays unset in the copy.
      clonedObject.m_Delay_Seconds = m_Delay_Seconds;
      clonedObject.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
        
      clonedObject.m_FileName = m_FileName;
        
      clonedObject.m_MediaType = m_MediaType;
        
      clonedObject.m_ForceDisplay = m_ForceDisplay;
        
      clonedObject.m_WaitForOngoing = m_WaitForOngoing;
      clonedObject.m_IsValidWaitForOngoing = m_IsValidWaitForOngoing;
        
      clonedObject.m_MediaSize = m_MediaSize;
      clonedObject.m_IsValidMediaSize = m_IsValidMediaSize;
        
      clonedObject.m_AutoCloseAfter_Seconds = m_AutoCloseAfter_Seconds;
      clonedObject.m_IsValidAutoCloseAfter_Seconds = m_IsValidAutoCloseAfter_Seconds;
        
      clonedObject.m_ManualCloseAfter_Seconds = m_ManualCloseAfter_Seconds;
      clonedObject.m_IsValidManualCloseAfter_Seconds = m_IsValidManualCloseAfter_Seconds;
        
      // The clone's Init already built its own DisplayName. That object is discarded here and
      // replaced with a deep copy of this one, or left null if this one is null.
      clonedObject.m_DisplayName = null;
      if (m_DisplayName != null)
          
        clonedObject.m_DisplayName = (TranslatableStringType)m_DisplayName.Clone();
      
      // ReporterRoleIds is deep-cloned too, so the copy shares no child objects with the source.
      clonedObject.m_ReporterRoleIds = null;
      if (m_ReporterRoleIds != null)
          
        clonedObject.m_ReporterRoleIds = (ReporterRoleIdsType)m_ReporterRoleIds.Clone();
      
      return clonedObject;
    }
    #endregion Public Methods


    #region Overrides
    protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

    #endregion Overrides
    
    #region Public Properties
    /// <summary>
    /// Reading this property while IsValidDelay_Seconds is false throws LtInvalidStateException
    /// instead of returning the stored 0.
    /// </summary>
    [AttributeInfoPrimitive("Delay_Seconds", "", "IsValidDelay_Seconds", ConversionType.UInt32Type, (string) null, WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "0")]
    public uint Delay_Seconds
    {
      get
      {
        if(!m_IsValidDelay_Seconds)
          throw new LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
        return m_Delay_Seconds;
      }
      set
      {
       
           // The undo manager receives the old stored value and the new one before anything
           // changes. There is no equality check, so assigning the current value again still
           // records an entry and raises a notification.
           UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", m_Delay_Seconds, value);

        // Assigning any value makes the attribute valid again: after IsValidDelay_Seconds is set
        // to false, setting Delay_Seconds to 5 makes it readable, and it returns 5.
        m_IsValidDelay_Seconds = true;
        m_Delay_Seconds = value;
        NotifyPropertyChanged("Delay_Seconds");
      }
    }


    /// <summary>
    /// Acts only when the flag actually changes, and then resets the value to its default of 0. For
    /// example, setting Delay_Seconds to 5, then the flag to false, then back to true leaves the
    /// getter returning 0, not 5. Toggling the flag goes through neither the undo manager nor the
    /// change notification.
    /// </summary>
    public  bool IsValidDelay_Seconds 
    { 
      get { return m_IsValidDelay_Seconds; }
      set
      {
        if(value != m_IsValidDelay_Seconds)
        {
          m_Delay_Seconds = Conversions.ui4FromString(@"0", WhitespaceRule.Collapse);
          m_IsValidDelay_Seconds = value;
        }
      }
    }

    [AttributeInfoPrimitive("FileName", "", ConversionType.StringType, (string) null, WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string) null)]
    public string FileName
    {
      get { return m_FileName; }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "FileName", m_FileName, value);

        // The undo entry above receives the raw value, while the stored value is whatever
        // WhitespaceUtils.Preserve returns for it.
        value = WhitespaceUtils.Preserve(value);
        m_FileName = value;
        NotifyPropertyChanged("FileName");
      }
    }
    /// <summary>
    /// The attribute's text is converted through the MediaTypeEnumFromString and
    /// MediaTypeEnumToString methods on Enumerations that are named here.
    /// </summary>
    [AttributeInfoEnum("MediaType", "", typeof(Enumerations), "MediaTypeEnumFromString", "MediaTypeEnumToString", (string) null)]
    public Enumerations.MediaTypeEnum MediaType
    {
      get { return m_MediaType; }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "MediaType", m_MediaType, value);

        m_MediaType = value;
        NotifyPropertyChanged("MediaType");
      }
    }
    /// <summary>
    /// There is no IsValid flag, so the value can always be read; Init sets it to false.
    /// </summary>
    [AttributeInfoPrimitive("ForceDisplay", "", ConversionType.BooleanType, (string) null, WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string) null)]
    public bool ForceDisplay
    {
      get { return m_ForceDisplay; }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "ForceDisplay", m_ForceDisplay, value);

        m_ForceDisplay = value;
        NotifyPropertyChanged("ForceDisplay");
      }
    }
    /// <summary>
    /// Follows the same validity pattern as Delay_Seconds, with false as the default that Init and
    /// the flag reset restore.
    /// </summary>
    [AttributeInfoPrimitive("WaitForOngoing", "", "IsValidWaitForOngoing", ConversionType.BooleanType, (string) null, WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "false")]
    public bool WaitForOngoing
    {
      get
      {
        if(!m_IsValidWaitForOngoing)
          throw new LtInvalidStateException("The Property WaitForOngoing is not valid. Set WaitForOngoingValid = true");
        return m_WaitForOngoing;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "WaitForOngoing", m_WaitForOngoing, value);

        m_IsValidWaitForOngoing = true;
        m_WaitForOngoing = value;
        NotifyPropertyChanged("WaitForOngoing");
      }
    }


    public  bool IsValidWaitForOngoing 
    { 
      get { return m_IsValidWaitForOngoing; }
      set
      {
        if(value != m_IsValidWaitForOngoing)
        {
          m_WaitForOngoing = Conversions.booleanFromString(@"false", WhitespaceRule.Collapse);
          m_IsValidWaitForOngoing = value;
        }
      }
    }
    /// <summary>
    /// Same validity pattern. The setter stores the value before raising the flag, which gives the
    /// same result as the other properties' order, since nothing runs between the two assignments.
    /// </summary>
    [AttributeInfoEnum("MediaSize", "", "IsValidMediaSize", typeof(Enumerations), "MediaSizeEnumFromString", "MediaSizeEnumToString", "NORMAL")]
    public Enumerations.MediaSizeEnum MediaSize
    {
      get
      {
        if(!m_IsValidMediaSize)
          throw new LtInvalidStateException("The Property MediaSize is not valid. Set MediaSizeValid = true");
        return m_MediaSize;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "MediaSize", m_MediaSize, value);

        m_MediaSize = value;
        m_IsValidMediaSize = true;
        NotifyPropertyChanged("MediaSize");
      }
    }


    /// <summary>
    /// Switching the flag either way resets the size to NORMAL.
    /// </summary>
    public  bool IsValidMediaSize 
    { 
      get { return m_IsValidMediaSize; }
      set
      {
        if(value != m_IsValidMediaSize)
        {
          m_MediaSize = Enumerations.MediaSizeEnum.NORMAL;
          m_IsValidMediaSize = value;
        }
      }
    }

    /// <summary>
    /// The type is signed, unlike Delay_Seconds, and the setter makes no range check, so negative
    /// values are stored as given.
    /// </summary>
    [AttributeInfoPrimitive("AutoCloseAfter_Seconds", "", "IsValidAutoCloseAfter_Seconds", ConversionType.Int32Type, (string) null, WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "0")]
    public int AutoCloseAfter_Seconds
    {
      get
      {
        if(!m_IsValidAutoCloseAfter_Seconds)
          throw new LtInvalidStateException("The Property AutoCloseAfter_Seconds is not valid. Set AutoCloseAfter_SecondsValid = true");
        return m_AutoCloseAfter_Seconds;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "AutoCloseAfter_Seconds", m_AutoCloseAfter_Seconds, value);

        m_IsValidAutoCloseAfter_Seconds = true;
        m_AutoCloseAfter_Seconds = value;
        NotifyPropertyChanged("AutoCloseAfter_Seconds");
      }
    }


    public  bool IsValidAutoCloseAfter_Seconds 
    { 
      get { return m_IsValidAutoCloseAfter_Seconds; }
      set
      {
        if(value != m_IsValidAutoCloseAfter_Seconds)
        {
          m_AutoCloseAfter_Seconds = Conversions.i4FromString(@"0", WhitespaceRule.Collapse);
          m_IsValidAutoCloseAfter_Seconds = value;
        }
      }
    }

    /// <summary>
    /// Same pattern and default of 0 as AutoCloseAfter_Seconds.
    /// </summary>
    [AttributeInfoPrimitive("ManualCloseAfter_Seconds", "", "IsValidManualCloseAfter_Seconds", ConversionType.Int32Type, (string) null, WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "0")]
    public int ManualCloseAfter_Seconds
    {
      get
      {
        if(!m_IsValidManualCloseAfter_Seconds)
          throw new LtInvalidStateException("The Property ManualCloseAfter_Seconds is not valid. Set ManualCloseAfter_SecondsValid = true");
        return m_ManualCloseAfter_Seconds;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "ManualCloseAfter_Seconds", m_ManualCloseAfter_Seconds, value);

        m_IsValidManualCloseAfter_Seconds = true;
        m_ManualCloseAfter_Seconds = value;
        NotifyPropertyChanged("ManualCloseAfter_Seconds");
      }
    }


    public  bool IsValidManualCloseAfter_Seconds 
    { 
      get { return m_IsValidManualCloseAfter_Seconds; }
      set
      {
        if(value != m_IsValidManualCloseAfter_Seconds)
        {
          m_ManualCloseAfter_Seconds = Conversions.i4FromString(@"0", WhitespaceRule.Collapse);
          m_IsValidManualCloseAfter_Seconds = value;
        }
      }
    }

  /// <summary>
  /// Mandatory child element; its setter checks for null, while the optional ReporterRoleIds setter
  /// accepts null.
  /// </summary>
  [ElementInfoSeqClsMnd("DisplayName", "", XmlObjectBase.XmlElementType.ElementOrType, typeof(TranslatableStringType), false)]
    public TranslatableStringType DisplayName
    { 
      get { return m_DisplayName;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "DisplayName", m_DisplayName, value);

        // Throw_IfPropertyIsNull is applied to the incoming value after the undo call. The null
        // test on the next line only guards the call that gives a non-null child the DisplayName
        // element name.
        Throw_IfPropertyIsNull(value, "DisplayName");
        if(value != null) SetElementName(value, "DisplayName");
        m_DisplayName = value;
        NotifyPropertyChanged("DisplayName");
      }
    }
  [ElementInfoSeqClsOpt("ReporterRoleIds", "", XmlObjectBase.XmlElementType.ElementOrType, typeof(ReporterRoleIdsType))]
    public ReporterRoleIdsType ReporterRoleIds
    { 
      get { return m_ReporterRoleIds;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "ReporterRoleIds", m_ReporterRoleIds, value);

        // Null is accepted and clears the optional element; a non-null value is given the
        // ReporterRoleIds element name before it is stored.
        if (value == null)
          m_ReporterRoleIds = null;
        else
        {
          SetElementName(value, "ReporterRoleIds");
          m_ReporterRoleIds = value;
        }
        NotifyPropertyChanged("ReporterRoleIds");
      }
    }
 
  public override  string Namespace
  {
    get { return "http://www.zalrevel.com/Scenario";   
    }
  }
  #endregion Public Properties


  public override XmlObjectBase GetBase()
  {
    return this;
  }
  }
  //End Class

  
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementOrType, "MedicalEventLibrary", @"http://www.zalrevel.com/Scenario", true, false, false)]
  public class MedicalEventLibrary : XmlCommonBase
  {
  

    #region Internal Fields
      /// <summary>
      /// Holds a library header: SchemaVersion with a validity flag, a free-text LibraryVersion,
      /// and an optional ViewItems child.
      /// </summary>
      protected bool m_IsValidSchemaVersion;
      protected uint m_SchemaVersion;
      protected string m_LibraryVersion;
      protected ViewItemsType m_ViewItems;
    #endregion Internal Fields
  
  #region Constructors
      public MedicalEventLibrary() :
                base()
    {
      _elementName = "MedicalEventLibrary";
      Init();
    }
    
    public MedicalEventLibrary(string elementName) :
                base()
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      // SchemaVersion defaults to 1, matching the attribute's default and the reset in
      // IsValidSchemaVersion.
      m_SchemaVersion = Conversions.ui4FromString(@"1", WhitespaceRule.Collapse);
      m_IsValidSchemaVersion = true;
      m_LibraryVersion = "";
      m_ViewItems = null;
}
    #endregion Constructors
    
    #region Public Methods
    public override Object Clone()
    {
      MedicalEventLibrary clonedObject = new MedicalEventLibrary(_elementName);
      clonedObject.m_SchemaVersion = m_SchemaVersion;
      clonedObject.m_IsValidSchemaVersion = m_IsValidSchemaVersion;
        
      clonedObject.m_LibraryVersion = m_LibraryVersion;
        
      // ViewItems is deep-cloned when present, and left null in the clone otherwise.
      clonedObject.m_ViewItems = null;
      if (m_ViewItems != null)
          
        clonedObject.m_ViewItems = (ViewItemsType)m_ViewItems.Clone();
      
      return clonedObject;
    }
    #endregion Public Methods


    #region Overrides
    protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

    #endregion Overrides
    
    #region Public Properties
    /// <summary>
    /// Reading this property while IsValidSchemaVersion is false throws LtInvalidStateException.
    /// </summary>
    [AttributeInfoPrimitive("SchemaVersion", "", "IsValidSchemaVersion", ConversionType.UInt32Type, (string) null, WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "1")]
    public uint SchemaVersion
    {
      get
      {
        if(!m_IsValidSchemaVersion)
          throw new LtInvalidStateException("The Property SchemaVersion is not valid. Set SchemaVersionValid = true");
        return m_SchemaVersion;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "SchemaVersion", m_SchemaVersion, value);

        m_IsValidSchemaVersion = true;
        m_SchemaVersion = value;
        NotifyPropertyChanged("SchemaVersion");
      }
    }


    public  bool IsValidSchemaVersion 
    { 
      get { return m_IsValidSchemaVersion; }
      set
      {
        // Toggling the flag in either direction resets SchemaVersion to 1.
        if(value != m_IsValidSchemaVersion)
        {
          m_SchemaVersion = Conversions.ui4FromString(@"1", WhitespaceRule.Collapse);
          m_IsValidSchemaVersion = value;
        }
      }
    }

    [AttributeInfoPrimitive("LibraryVersion", "", ConversionType.StringType, (string) null, WhitespaceRule.Preserve, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, (string) null)]
    public string LibraryVersion
    {
      get { return m_LibraryVersion; }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "LibraryVersion", m_LibraryVersion, value);

        // As with FileName, the undo entry holds the value from before whitespace handling.
        value = WhitespaceUtils.Preserve(value);
        m_LibraryVersion = value;
        NotifyPropertyChanged("LibraryVersion");
      }
    }
  [ElementInfoSeqClsOpt("ViewItems", "", XmlObjectBase.XmlElementType.ElementOrType, typeof(ViewItemsType))]
    public ViewItemsType ViewItems
    { 
      get { return m_ViewItems;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "ViewItems", m_ViewItems, value);

        // Setting null removes the optional element; a non-null value is renamed to ViewItems
        // before it is stored.
        if (value == null)
          m_ViewItems = null;
        else
        {
          SetElementName(value, "ViewItems");
          m_ViewItems = value;
        }
        NotifyPropertyChanged("ViewItems");
      }
    }
 
  public override  string Namespace
  {
    get { return "http://www.zalrevel.com/Scenario";   
    }
  }
  #endregion Public Properties


  public override XmlObjectBase GetBase()
  {
    return this;
  }
  }
  //End Class
  
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementOrType, "MonitorParameters", @"http://www.zalrevel.com/Scenario", true, false, false)]
  public class MonitorParameters : XmlCommonBase
  {
  

    #region Internal Fields
      /// <summary>
      /// Holds a Version number with a validity flag, plus a list of MonitorParameterType children
      /// named MonitorParameter with an empty namespace string.
      /// </summary>
      protected bool m_IsValidVersion;
      protected uint m_Version;
      protected XmlObjectCollection<MonitorParameterType> m_MonitorParameterCol;
    #endregion Internal Fields
  
  #region Constructors
      public MonitorParameters() :
                base()
    {
      _elementName = "MonitorParameters";
      Init();
    }
    
    public MonitorParameters(string elementName) :
                base()
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      // Version starts at 1 and is valid; the parameter collection starts empty.
      m_Version = Conversions.ui4FromString(@"1", WhitespaceRule.Collapse);
      m_IsValidVersion = true;
      m_MonitorParameterCol = new Zalrevel.ScenarioFile.XmlObjectCollection<MonitorParameterType>("MonitorParameter", "", 0, -1, false);
}
    #endregion Constructors
    
    #region Public Methods
    public override Object Clone()
    {
      MonitorParameters clonedObject = new MonitorParameters(_elementName);
      // Version and its flag are copied by value, and each parameter is cloned, so the copy's list
      // holds new objects.
      clonedObject.m_Version = m_Version;
      clonedObject.m_IsValidVersion = m_IsValidVersion;
        foreach (MonitorParameterType m_MonitorParameterColitem in m_MonitorParameterCol)
      
        clonedObject.m_MonitorParameterCol.Add((MonitorParameterType)m_MonitorParameterColitem.Clone());
      
      return clonedObject;
    }
    #endregion Public Methods


    #region Overrides
    protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

    #endregion Overrides
    
    #region Public Properties
    /// <summary>
    /// Reading this property while IsValidVersion is false throws; assigning a value marks it valid
    /// again.
    /// </summary>
    [AttributeInfoPrimitive("Version", "", "IsValidVersion", ConversionType.UInt32Type, (string) null, WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "1")]
    public uint Version
    {
      get
      {
        if(!m_IsValidVersion)
          throw new LtInvalidStateException("The Property Version is not valid. Set VersionValid = true");
        return m_Version;
      }
      set
      {
       
           UndoManagerAccess.UndoManager.OnChanged(this, "Version", m_Version, value);

        m_IsValidVersion = true;
        m_Version = value;
        NotifyPropertyChanged("Version");
      }
    }


    public  bool IsValidVersion 
    { 
      get { return m_IsValidVersion; }
      set
      {
        // Whenever the flag changes, Version is reset to 1, so any earlier value is lost.
        if(value != m_IsValidVersion)
        {
          m_Version = Conversions.ui4FromString(@"1", WhitespaceRule.Collapse);
          m_IsValidVersion = value;
        }
      }
    }

  [ElementInfoSeqClsCol("MonitorParameter", "", XmlObjectBase.XmlElementType.ElementOrType)]
  public XmlObjectCollection<MonitorParameterType> MonitorParameterCol
  {
    get { return  m_MonitorParameterCol;
    }
  }
 
  public override  string Namespace
  {
    get { return "http://www.zalrevel.com/Scenario";   
    }
  }
  #endregion Public Properties


  /// <summary>
  /// Returns this object, as the other classes in this file do.
  /// </summary>
  public override XmlObjectBase GetBase()
  {
    return this;
  }
  }
  //End Class
  
}
