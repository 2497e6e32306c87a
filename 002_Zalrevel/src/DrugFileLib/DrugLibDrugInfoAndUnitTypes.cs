/*
 * Defines XML-bound data classes for a drug file schema. DrugLib is the root and holds two
 * nullable containers, one for drug information and one for administration information.
 * DrugInfoType is a per-drug record of flags, route-specific variable names, a category and an
 * optional molar-mass child. TemperatureUnitType pairs a value with a temperature type, and Unit
 * is a list of UnitElementType items, each made of a prefix, a unit and an exponent. Every class
 * derives from XmlCommonBase, and its property attributes declare the element name, conversion,
 * whitespace rule and, for some elements, a default. Constructors set the element name and call
 * Init, setters store and then notify by property name, and Clone writes fields directly and
 * clones nested children.
 */
namespace Zalrevel.DrugFileLib
{
  using LiquidTechnologies.Runtime;
  using System;
  /// <summary>
  /// Data type for DrugInfoDataType.
  /// </summary>
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.SeqElements, XmlObjectBase.XmlElementType.XmlElement, "DrugInfoType", "http://www.zalrevel.com/DrugFile", true, false,false)]
  public class DrugInfoType : Zalrevel.DrugFile.XmlCommonBase
  {
    #region Construction Related
    /// <summary>
    /// The parameterless form uses the schema type name as the element name; the string overload
    /// lets a parent place the same type under another element name.
    /// </summary>
    public DrugInfoType()
    {
      _elementName = "DrugInfoType";
      // Init assigns every field, so a new instance starts with the schema defaults rather than
      // bare CLR zero values.
      this.Init();
    }

    /// <summary>
    /// Same setup as the parameterless constructor; only the stored element name differs.
    /// </summary>
    public DrugInfoType(string elementName)
    {
      _elementName = elementName;
      this.Init();
    }

    /// <summary>
    /// Resets the shared static indicator and gives each field its starting value: flags are parsed
    /// from literal strings, every string starts empty rather than null, and the molar-mass child
    /// starts absent.
    /// </summary>
    protected override void Init()
    {
      // Writes a static field, so constructing any of the types in this file sets this shared
      // value back to zero, including the construction inside every Clone.
      Zalrevel.DrugFile.Registration.iRegistrationIndicator = 0;
      m_DrugId = Enumerations.DrugEnum.ACETYLSALICYLIC;
      // Parsed from the same literal that the convertVolumeToAmount attribute lists as its
      // default, so a fresh instance agrees with the schema default; this is the only flag that
      // starts true.
      m_ConvertVolumeToAmount = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
      // InDemo and InEdition both start false, matching the "false" default on their attributes.
      m_InDemo = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
      m_InEdition = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
      m_ActionEnum = Enumerations.ActionEnum.MAGICALGROUPSTART;
      // Empty strings rather than null, so code reading a fresh instance can use these values
      // without a null check.
      m_DisplayName = "";
      m_VariableBase = "";
      m_VariableBolusName = "";
      m_VariableBolusLargeName = "";
      m_VariableBolusIMName = "";
      m_VariableRectalName = "";
      m_VariableEndotrachealName = "";
      m_VariableSubcutaneousName = "";
      m_VariableOralName = "";
      m_VariableGastricTubeName = "";
      m_VariableNebulizedName = "";
      m_VariableSprayName = "";
      m_VariableInfusionName = "";
      m_VariableConcentration = "";
      m_VariableConcentrationNebulizer = "";
      m_VariableDermalName = "";
      m_Category = Enumerations.DrugCategoryEnum.UNINITIALIZED;
      // The molar-mass element stays absent until something is assigned through GramPrMol.
      m_GramPrMol = null;
    }

    /// <summary>
    /// Builds a new instance with the same element name, so its Init runs first and is then
    /// overwritten field by field. Assigning fields directly means the copy raises no
    /// property-change notifications.
    /// </summary>
    public override System.Object Clone()
    {
      DrugInfoType clonedDrugInfoType = new DrugInfoType(_elementName);
            // Enums, booleans and strings are copied by assignment; strings are immutable, so
            // sharing the reference is harmless.
            clonedDrugInfoType.m_DrugId = m_DrugId;
            clonedDrugInfoType.m_ConvertVolumeToAmount = m_ConvertVolumeToAmount;
            clonedDrugInfoType.m_InDemo = m_InDemo;
            clonedDrugInfoType.m_InEdition = m_InEdition;
            clonedDrugInfoType.m_ActionEnum = m_ActionEnum;
            clonedDrugInfoType.m_DisplayName = m_DisplayName;
            clonedDrugInfoType.m_VariableBase = m_VariableBase;
            clonedDrugInfoType.m_VariableBolusName = m_VariableBolusName;
            clonedDrugInfoType.m_VariableBolusLargeName = m_VariableBolusLargeName;
            clonedDrugInfoType.m_VariableBolusIMName = m_VariableBolusIMName;
            clonedDrugInfoType.m_VariableRectalName = m_VariableRectalName;
            clonedDrugInfoType.m_VariableEndotrachealName = m_VariableEndotrachealName;
            clonedDrugInfoType.m_VariableSubcutaneousName = m_VariableSubcutaneousName;
            clonedDrugInfoType.m_VariableOralName = m_VariableOralName;
            clonedDrugInfoType.m_VariableGastricTubeName = m_VariableGastricTubeName;
            clonedDrugInfoType.m_VariableNebulizedName = m_VariableNebulizedName;
            clonedDrugInfoType.m_VariableSprayName = m_VariableSprayName;
            clonedDrugInfoType.m_VariableInfusionName = m_VariableInfusionName;
            clonedDrugInfoType.m_VariableConcentration = m_VariableConcentration;
            clonedDrugInfoType.m_VariableConcentrationNebulizer = m_VariableConcentrationNebulizer;
            clonedDrugInfoType.m_VariableDermalName = m_VariableDermalName;
            clonedDrugInfoType.m_Category = m_Category;
      // Cleared first so the copy has no child when the source has none; otherwise the child's own
      // Clone is called rather than the reference being shared.
      clonedDrugInfoType.m_GramPrMol = null;
      if (null != m_GramPrMol)
        clonedDrugInfoType.m_GramPrMol = (UnitValueType)m_GramPrMol.Clone();
      return clonedDrugInfoType;
    }


    #endregion Construction Related

    #region Constant Members
    /// <summary>
    /// Returns the same URI as the class attribute and the Namespace property, so a change here
    /// must be made in all three places.
    /// </summary>
    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }


    #endregion Constant Members

    #region Data Members
      /// <summary>
      /// Fields are protected and written directly by Init and Clone; outside code goes through the
      /// properties, which add notification and, for strings, whitespace handling.
      /// </summary>
      protected 
        Enumerations.DrugEnum               m_DrugId;
      protected
        bool            m_ConvertVolumeToAmount;
      protected
        bool            m_InDemo;
      protected
        bool            m_InEdition;
      protected
        Enumerations.ActionEnum             m_ActionEnum;
      protected
        string          m_DisplayName;
      protected
        string          m_VariableBase;
      protected
        string          m_VariableBolusName;
      protected
        string          m_VariableBolusLargeName;
      protected
        string          m_VariableBolusIMName;
      protected
        string          m_VariableRectalName;
      protected
        string          m_VariableEndotrachealName;
      protected
        string          m_VariableSubcutaneousName;
      protected
        string          m_VariableOralName;
      protected
        string          m_VariableGastricTubeName;
      protected
        string          m_VariableNebulizedName;
      protected
        string          m_VariableSprayName;
      protected
        string          m_VariableInfusionName;
      protected
        string          m_VariableConcentration;
      protected
        string          m_VariableConcentrationNebulizer;
      protected
        string          m_VariableDermalName;
      protected
        Enumerations.DrugCategoryEnum       m_Category;
      /// <summary>
      /// The only reference-typed child of DrugInfoType; null means the element is absent.
      /// </summary>
      protected
        UnitValueType  m_GramPrMol;
    #endregion Data Members

    #region Access Methods 

      /// <summary>
      /// The attribute names the Enumerations methods that convert the DrugId element text to the
      /// enum and back.
      /// </summary>
      [ElementInfoSeqEnumMndAttribute("DrugId", "", null, typeof(Enumerations), "DrugEnumFromString", "DrugEnumToString", null)]
      public Enumerations.DrugEnum DrugId
    {
      get
      {
        return m_DrugId;
      }

      // Stores first and notifies afterwards, so a handler that reads DrugId sees the new value.
      set
      {
        m_DrugId = value;
       base.NotifyPropertyChanged("DrugId");
      }
    }

      /// <summary>
      /// The XML element name is lowercase here while the property name is capitalized, so
      /// serialization follows the attribute. The trailing "true" is the same default that Init
      /// assigns.
      /// </summary>
      [ElementInfoSeqPrimMndAttribute("convertVolumeToAmount", "", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, 
        "", "", "", "", -1, -1, -1, "true")]
      public bool ConvertVolumeToAmount
    {
      get
      {
        return m_ConvertVolumeToAmount;
      }

      set
      {
        m_ConvertVolumeToAmount = value;
       base.NotifyPropertyChanged("ConvertVolumeToAmount");
      }
    }

      /// <summary>
      /// Same boolean mapping as convertVolumeToAmount, with "false" as the declared default,
      /// matching Init.
      /// </summary>
      [ElementInfoSeqPrimMndAttribute("InDemo", "", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, 
        "", "", "", "", -1, -1, -1, "false")]
      public bool InDemo
    {
      get
      {
        return m_InDemo;
      }

      set
      {
        m_InDemo = value;
       base.NotifyPropertyChanged("InDemo");
      }
    }

      [ElementInfoSeqPrimMndAttribute("InEdition", "", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, 
        "", "", "", "", -1, -1, -1, "false")]
      public bool InEdition
    {
      get
      {
        return m_InEdition;
      }

      set
      {
        m_InEdition = value;
       base.NotifyPropertyChanged("InEdition");
      }
    }

      /// <summary>
      /// Converted through ActionEnumFromString and ActionEnumToString on Enumerations; Init starts
      /// it at MAGICALGROUPSTART.
      /// </summary>
      [ElementInfoSeqEnumMndAttribute("ActionEnum", "", null, typeof(Enumerations), "ActionEnumFromString", "ActionEnumToString", null)]
      public Enumerations.ActionEnum ActionEnum
    {
      get
      {
        return m_ActionEnum;
      }

      set
      {
        m_ActionEnum = value;
       base.NotifyPropertyChanged("ActionEnum");
      }
    }

      /// <summary>
      /// String elements use the Preserve whitespace rule and declare no default, unlike the
      /// boolean elements above.
      /// </summary>
      [ElementInfoSeqPrimMndAttribute("DisplayName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string DisplayName
    {
      get
      {
        return m_DisplayName;
      }

      set
      {
        // Runs the incoming value through the library's Preserve rule before storing it, the same
        // rule the attribute declares for this element.
        value = WhitespaceUtils.Preserve(value);
        m_DisplayName = value;
       base.NotifyPropertyChanged("DisplayName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableBase", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableBase
    {
      get
      {
        return m_VariableBase;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableBase = value;
       base.NotifyPropertyChanged("VariableBase");
      }
    }

      /// <summary>
      /// VariableBolusName through VariableDermalName all repeat this attribute-and-setter pattern.
      /// A new route needs four matching additions: a field, its reset in Init, its copy in Clone,
      /// and a property like this one.
      /// </summary>
      [ElementInfoSeqPrimMndAttribute("VariableBolusName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableBolusName
    {
      get
      {
        return m_VariableBolusName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableBolusName = value;
       base.NotifyPropertyChanged("VariableBolusName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableBolusLargeName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableBolusLargeName
    {
      get
      {
        return m_VariableBolusLargeName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableBolusLargeName = value;
       base.NotifyPropertyChanged("VariableBolusLargeName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableBolusIMName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableBolusIMName
    {
      get
      {
        return m_VariableBolusIMName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableBolusIMName = value;
       base.NotifyPropertyChanged("VariableBolusIMName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableRectalName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableRectalName
    {
      get
      {
        return m_VariableRectalName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableRectalName = value;
       base.NotifyPropertyChanged("VariableRectalName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableEndotrachealName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableEndotrachealName
    {
      get
      {
        return m_VariableEndotrachealName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableEndotrachealName = value;
       base.NotifyPropertyChanged("VariableEndotrachealName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableSubcutaneousName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableSubcutaneousName
    {
      get
      {
        return m_VariableSubcutaneousName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableSubcutaneousName = value;
       base.NotifyPropertyChanged("VariableSubcutaneousName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableOralName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableOralName
    {
      get
      {
        return m_VariableOralName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableOralName = value;
       base.NotifyPropertyChanged("VariableOralName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableGastricTubeName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableGastricTubeName
    {
      get
      {
        return m_VariableGastricTubeName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableGastricTubeName = value;
       base.NotifyPropertyChanged("VariableGastricTubeName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableNebulizedName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableNebulizedName
    {
      get
      {
        return m_VariableNebulizedName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableNebulizedName = value;
       base.NotifyPropertyChanged("VariableNebulizedName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableSprayName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableSprayName
    {
      get
      {
        return m_VariableSprayName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableSprayName = value;
       base.NotifyPropertyChanged("VariableSprayName");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableInfusionName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableInfusionName
    {
      get
      {
        return m_VariableInfusionName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableInfusionName = value;
       base.NotifyPropertyChanged("VariableInfusionName");
      }
    }

      /// <summary>
      /// The two concentration names follow the same Preserve-then-store pattern as the route
      /// names.
      /// </summary>
      [ElementInfoSeqPrimMndAttribute("VariableConcentration", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableConcentration
    {
      get
      {
        return m_VariableConcentration;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableConcentration = value;
       base.NotifyPropertyChanged("VariableConcentration");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableConcentrationNebulizer", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableConcentrationNebulizer
    {
      get
      {
        return m_VariableConcentrationNebulizer;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableConcentrationNebulizer = value;
       base.NotifyPropertyChanged("VariableConcentrationNebulizer");
      }
    }

      [ElementInfoSeqPrimMndAttribute("VariableDermalName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public string VariableDermalName
    {
      get
      {
        return m_VariableDermalName;
      }

      set
      {
        value = WhitespaceUtils.Preserve(value);
        m_VariableDermalName = value;
       base.NotifyPropertyChanged("VariableDermalName");
      }
    }

      /// <summary>
      /// Converted through DrugCategoryEnumFromString and DrugCategoryEnumToString; Init starts it
      /// at UNINITIALIZED.
      /// </summary>
      [ElementInfoSeqEnumMndAttribute("Category", "", null, typeof(Enumerations), "DrugCategoryEnumFromString", "DrugCategoryEnumToString", null)]
      public Enumerations.DrugCategoryEnum Category
    {
      get
      {
        return m_Category;
      }

      set
      {
        m_Category = value;
       base.NotifyPropertyChanged("Category");
      }
    }

    /// <summary>
    /// gramPrMol definition (class).
    /// </summary>
      [ElementInfoSeqClsOptAttribute("gramPrMol", "", XmlObjectBase.XmlElementType.XmlElement, typeof(UnitValueType))]
      public  UnitValueType GramPrMol
    {
      get
      {
        return m_GramPrMol;
      }

      // A non-null child is renamed to gramPrMol before it is stored, so its element name matches
      // this property's attribute whatever name it was built with. Null simply drops the child
      // without renaming. The notification fires in both cases.
      set
      {
        if (value == null)
          m_GramPrMol = null;
        else
        {
          this.SetElementName(value, "gramPrMol");
          m_GramPrMol = value;
        }
       base.NotifyPropertyChanged("GramPrMol");
      }
    }
    #endregion Access Methods   

    #region XmlObject Access 
    /// <summary>
    /// Returns the same URI as TargetNamespace; change both together.
    /// </summary>
    public override String Namespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    /// <summary>
    /// Hands back the instance itself as its XmlObjectBase.
    /// </summary>
    public override XmlObjectBase GetBase()
    {
      return (this);
    }

    #endregion XmlObject Access 
  }
  /// <summary>
  /// Data type for DrugLibDataType.
  /// </summary>
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.SeqElements, XmlObjectBase.XmlElementType.XmlElement, "DrugLib", "http://www.zalrevel.com/DrugFile", true, false,false)]
  public class DrugLib : Zalrevel.DrugFile.XmlCommonBase
  {
    #region Construction Related
    /// <summary>
    /// Root element name is DrugLib unless the string overload supplies another one.
    /// </summary>
    public DrugLib()
    {
      _elementName = "DrugLib";
      this.Init();
    }

    public DrugLib(string elementName)
    {
      _elementName = elementName;
      this.Init();
    }

    /// <summary>
    /// Both containers start null, and nothing is created until one is assigned.
    /// </summary>
    protected override void Init()
    {
      Zalrevel.DrugFile.Registration.iRegistrationIndicator = 0;
      m_DrugInfos = null;
      m_DrugAdminInfos = null;
    }

    /// <summary>
    /// Each container is cloned only when present; otherwise the copy keeps the null set just
    /// before.
    /// </summary>
    public override System.Object Clone()
    {
      DrugLib clonedDrugLib = new DrugLib(_elementName);
      clonedDrugLib.m_DrugInfos = null;
      if (null != m_DrugInfos)
        clonedDrugLib.m_DrugInfos = (DrugInfosType)m_DrugInfos.Clone();
      clonedDrugLib.m_DrugAdminInfos = null;
      if (null != m_DrugAdminInfos)
        clonedDrugLib.m_DrugAdminInfos = (DrugAdminInfosType)m_DrugAdminInfos.Clone();
      return clonedDrugLib;
    }


    #endregion Construction Related

    #region Constant Members
    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }


    #endregion Constant Members

    #region Data Members
      /// <summary>
      /// Root-level containers; null means the corresponding element is absent.
      /// </summary>
      protected DrugInfosType       m_DrugInfos;
      protected DrugAdminInfosType  m_DrugAdminInfos;
    #endregion Data Members

    #region Access Methods 

      [ElementInfoSeqClsOptAttribute("DrugInfos", "", XmlObjectBase.XmlElementType.XmlElement, typeof(DrugInfosType))]
      public  DrugInfosType DrugInfos
    {
      get
      {
        return m_DrugInfos;
      }

      // Renames the assigned container to DrugInfos before storing it, so its element name matches
      // this property even if it was created under another name.
      set
      {
        if (value == null)
          m_DrugInfos = null;
        else
        {
          this.SetElementName(value, "DrugInfos");
          m_DrugInfos = value;
        }
       base.NotifyPropertyChanged("DrugInfos");
      }
    }

      [ElementInfoSeqClsOptAttribute("DrugAdminInfos", "", XmlObjectBase.XmlElementType.XmlElement, typeof(DrugAdminInfosType))]
      public  DrugAdminInfosType DrugAdminInfos
    {
      get
      {
        return m_DrugAdminInfos;
      }

      // Same rename-then-store rule as DrugInfos, using the DrugAdminInfos element name.
      set
      {
        if (value == null)
          m_DrugAdminInfos = null;
        else
        {
          this.SetElementName(value, "DrugAdminInfos");
          m_DrugAdminInfos = value;
        }
       base.NotifyPropertyChanged("DrugAdminInfos");
      }
    }
    #endregion Access Methods   

    #region XmlObject Access 
    /// <summary>
    /// Same URI as TargetNamespace and the class attribute.
    /// </summary>
    public override String Namespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    public override XmlObjectBase GetBase()
    {
      return (this);
    }

    #endregion XmlObject Access 
  }
  /// <summary>
  /// Data type for TemperatureUnitTypeDataType.
  /// </summary>
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.SeqElements, XmlObjectBase.XmlElementType.XmlElement, "TemperatureUnitType", "http://www.zalrevel.com/DrugFile", true, false,false)]
  public class TemperatureUnitType : Zalrevel.DrugFile.XmlCommonBase
  {
    #region Construction Related
    public TemperatureUnitType()
    {
      _elementName = "TemperatureUnitType";
      this.Init();
    }

    public TemperatureUnitType(string elementName)
    {
      _elementName = elementName;
      this.Init();
    }

    /// <summary>
    /// Starts at 0.0 with TempType Temp_C, and resets the shared static indicator like every other
    /// Init here.
    /// </summary>
    protected override void Init()
    {
      Zalrevel.DrugFile.Registration.iRegistrationIndicator = 0;
      m_Value = 0.0;
      m_TempType = Enumerations.TemperatureTypeEnum.Temp_C;
    }

    /// <summary>
    /// Both fields are a double and an enum, so assigning them gives the copy independent values.
    /// </summary>
    public override System.Object Clone()
    {
      TemperatureUnitType clonedTemperatureUnitType = new TemperatureUnitType(_elementName);
            clonedTemperatureUnitType.m_Value = m_Value;
            clonedTemperatureUnitType.m_TempType = m_TempType;
      return clonedTemperatureUnitType;
    }


    #endregion Construction Related

    #region Constant Members
    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }


    #endregion Constant Members

    #region Data Members
      /// <summary>
      /// The number is paired with m_TempType, which says which temperature type it is expressed
      /// in.
      /// </summary>
      protected
        double          m_Value;
      protected
        Enumerations.TemperatureTypeEnum    m_TempType;
    #endregion Data Members

    #region Access Methods 

      /// <summary>
      /// Mapped with the double conversion and the Collapse whitespace rule, with no declared
      /// default.
      /// </summary>
      [ElementInfoSeqPrimMndAttribute("Value", "", null, Conversions.ConversionType.type_double, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public double Value
    {
      get
      {
        return m_Value;
      }

      set
      {
        m_Value = value;
       base.NotifyPropertyChanged("Value");
      }
    }

      /// <summary>
      /// Converted through TemperatureTypeEnumFromString and TemperatureTypeEnumToString on
      /// Enumerations.
      /// </summary>
      [ElementInfoSeqEnumMndAttribute("TempType", "", null, typeof(Enumerations), "TemperatureTypeEnumFromString", "TemperatureTypeEnumToString", null)]
      public Enumerations.TemperatureTypeEnum TempType
    {
      get
      {
        return m_TempType;
      }

      set
      {
        m_TempType = value;
       base.NotifyPropertyChanged("TempType");
      }
    }
    #endregion Access Methods   

    #region XmlObject Access 
    /// <summary>
    /// Same URI as TargetNamespace and the class attribute.
    /// </summary>
    public override String Namespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    public override XmlObjectBase GetBase()
    {
      return (this);
    }

    #endregion XmlObject Access 
  }
  /// <summary>
  /// Data type for UnitDataType.
  /// </summary>
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.SeqElements, XmlObjectBase.XmlElementType.XmlElement, "Unit", "http://www.zalrevel.com/DrugFile", true, false,false)]
  public class Unit : Zalrevel.DrugFile.XmlCommonBase
  {
    #region Construction Related
    public Unit()
    {
      _elementName = "Unit";
      this.Init();
    }

    public Unit(string elementName)
    {
      _elementName = elementName;
      this.Init();
    }

    /// <summary>
    /// Creates the element collection once, with UnitElement as the per-item element name, matching
    /// the attribute on UnitElementCol.
    /// </summary>
    protected override void Init()
    {
      Zalrevel.DrugFile.Registration.iRegistrationIndicator = 0;
      m_UnitElementCol = new Zalrevel.DrugFile.XmlObjectCollection<UnitElementType>("UnitElement", "", 1, -1, false);
    }

    /// <summary>
    /// Adds a clone of each element, in order, to the fresh collection built by the new instance's
    /// Init. For example, a unit with two elements yields a copy whose collection holds two new
    /// UnitElementType objects with equal Prefix, UnitType and Exponent, in the same order.
    /// </summary>
    public override System.Object Clone()
    {
      Unit clonedUnit = new Unit(_elementName);
      foreach (UnitElementType x in m_UnitElementCol)
        clonedUnit.m_UnitElementCol.Add((UnitElementType)x.Clone());
      return clonedUnit;
    }


    #endregion Construction Related

    #region Constant Members
    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }


    #endregion Constant Members

    #region Data Members
      /// <summary>
      /// Holds the ordered list of unit elements that make up one unit.
      /// </summary>
      protected
        Zalrevel.DrugFile.XmlObjectCollection<UnitElementType>     m_UnitElementCol;
    #endregion Data Members

    #region Access Methods 

      /// <summary>
      /// No setter: the collection created in Init cannot be replaced, so callers change its
      /// contents. Unlike the single-child properties, items are not passed through SetElementName
      /// here.
      /// </summary>
      [ElementInfoSeqClsColAttribute("UnitElement", "", XmlObjectBase.XmlElementType.XmlElement)]
      public 
      Zalrevel.DrugFile.XmlObjectCollection<UnitElementType>     UnitElementCol
    {
      get
      {
       return m_UnitElementCol;
      }
    }
    #endregion Access Methods   

    #region XmlObject Access 
    /// <summary>
    /// Same URI as TargetNamespace and the class attribute.
    /// </summary>
    public override String Namespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    public override XmlObjectBase GetBase()
    {
      return (this);
    }

    #endregion XmlObject Access 
  }
  /// <summary>
  /// Data type for UnitElementTypeDataType.
  /// </summary>
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.SeqElements, XmlObjectBase.XmlElementType.XmlElement, "UnitElementType", "http://www.zalrevel.com/DrugFile", true, false,false)]
  public class UnitElementType : Zalrevel.DrugFile.XmlCommonBase
  {
    #region Construction Related
    public UnitElementType()
    {
      _elementName = "UnitElementType";
      this.Init();
    }

    public UnitElementType(string elementName)
    {
      _elementName = elementName;
      this.Init();
    }

    /// <summary>
    /// Every field is an enum or a number, so these three assignments fully define a fresh element:
    /// NANO prefix, UNIT_G, exponent 0.
    /// </summary>
    protected override void Init()
    {
      Zalrevel.DrugFile.Registration.iRegistrationIndicator = 0;
      m_Prefix = Enumerations.UnitPrefixEnum.NANO;
      m_UnitType = Enumerations.UnitEnum.UNIT_G;
      // The explicit cast turns the int literal into the BigInteger type of the field.
      m_Exponent = (BigInteger)0;
    }

    /// <summary>
    /// Copies the three fields by assignment into a new instance that has the same element name.
    /// </summary>
    public override System.Object Clone()
    {
      UnitElementType clonedUnitElementType = new UnitElementType(_elementName);
            clonedUnitElementType.m_Prefix = m_Prefix;
            clonedUnitElementType.m_UnitType = m_UnitType;
            clonedUnitElementType.m_Exponent = m_Exponent;
      return clonedUnitElementType;
    }


    #endregion Construction Related

    #region Constant Members
    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }


    #endregion Constant Members

    #region Data Members
      protected 
        Enumerations.UnitPrefixEnum         m_Prefix;
      protected 
        Enumerations.UnitEnum               m_UnitType;
      /// <summary>
      /// BigInteger fits the unbounded XML integer conversion that the Exponent attribute declares.
      /// </summary>
      protected 
        BigInteger        m_Exponent;
    #endregion Data Members

    #region Access Methods 

      [ElementInfoSeqEnumMndAttribute("Prefix", "", null, typeof(Enumerations), "UnitPrefixEnumFromString", "UnitPrefixEnumToString", null)]
      public Enumerations.UnitPrefixEnum Prefix
    {
      get
      {
        return m_Prefix;
      }

      set
      {
        m_Prefix = value;
       base.NotifyPropertyChanged("Prefix");
      }
    }

      [ElementInfoSeqEnumMndAttribute("UnitType", "", null, typeof(Enumerations), "UnitEnumFromString", "UnitEnumToString", null)]
      public Enumerations.UnitEnum UnitType
    {
      get
      {
        return m_UnitType;
      }

      set
      {
        m_UnitType = value;
       base.NotifyPropertyChanged("UnitType");
      }
    }

      /// <summary>
      /// Uses the integer conversion with Collapse whitespace and no declared default.
      /// </summary>
      [ElementInfoSeqPrimMndAttribute("Exponent", "", null, Conversions.ConversionType.type_integer, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, 
        "", "", "", "", -1, -1, -1, null)]
      public BigInteger Exponent
    {
      get
      {
        return m_Exponent;
      }

      set
      {
        m_Exponent = value;
       base.NotifyPropertyChanged("Exponent");
      }
    }
    #endregion Access Methods   

    #region XmlObject Access 
    /// <summary>
    /// Same URI as TargetNamespace and the class attribute.
    /// </summary>
    public override String Namespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    /// <summary>
    /// Hands back the instance itself as its XmlObjectBase.
    /// </summary>
    public override XmlObjectBase GetBase()
    {
      return (this);
    }

    #endregion XmlObject Access 
  }

}
