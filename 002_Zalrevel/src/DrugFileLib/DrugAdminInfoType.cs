/*
 * Models one drug administration record as an ordered sequence of 25 elements. These mix mandatory
 * values, optional values guarded by validity flags, and nested UnitValueType, TemperatureUnitType
 * and ColorType objects. Constructors set the element name and then call Init, which gives every
 * field a default. Clone starts from such a default instance and overwrites each field, cloning
 * nested objects instead of sharing their references. An optional value works with its IsValid
 * flag: setting the value turns the flag on, reading it while the flag is off throws, and changing
 * the flag resets the value to its default.
 */
using System;
using Zalrevel.DrugFile;
using LiquidTechnologies.Runtime;
using static Zalrevel.DrugFileLib.Enumerations;
using static LiquidTechnologies.Runtime.Conversions;
using static LiquidTechnologies.Runtime.WhitespaceUtils;

namespace Zalrevel.DrugFileLib
{
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Seq, XmlObjectBase.XmlElementType.Cls, "DrugAdminInfoType", "http://www.zalrevel.com/DrugFile", true, false, false)]
  public class DrugAdminInfoType : XmlCommonBase
  {
    /// <summary>
    /// A mandatory nested value. Init creates it under the name DefaultValue, and its setter sends
    /// each new value through Throw_IfPropertyIsNull before storing it.
    /// </summary>
    protected UnitValueType m_DefaultValue;
    protected double m_DefaultInfVolumeML;
    /// <summary>
    /// Optional nested values, where null means the element is absent. Init leaves both null, and
    /// Clone keeps a null field null in the copy.
    /// </summary>
    protected UnitValueType m_MaxValue;
    protected UnitValueType m_Concentration;
    /// <summary>
    /// A mandatory flag stored beside Temp. Init gives Temp an object whatever this flag holds, and
    /// no code here ties reading Temp to it.
    /// </summary>
    protected bool m_TempUsed;
    protected TemperatureUnitType m_Temp;
    protected bool m_SlowDefault;
    /// <summary>
    /// Each IsValid field records whether its paired optional value is present. The getter of that
    /// value throws LtInvalidStateException while the field is false.
    /// </summary>
    protected bool m_IsValidTitle;
    protected string m_Title;
    protected string m_AdminName;
    protected bool m_IsValidDescription;
    protected string m_Description;
    protected string m_TsNote;
    protected bool m_InDemo;
    protected EditionTypeEnum m_Edition;
    protected bool m_IsValidEdition;
    protected bool m_IsValidEditionDefault;
    /// <summary>
    /// Holds -1 both after Init and after any change of IsValidEditionDefault, matching the "-1"
    /// default in the property's attribute.
    /// </summary>
    protected BigInteger m_EditionDefault;
    protected BigInteger m_VersionLevel;
    protected DrugLocationEnum m_Location;
    protected bool m_IsValidLocation;
    protected bool m_DrugAvailable;
    protected bool m_MetaAvailable;
    protected string m_DrugRFID;
    protected AdminTypeEnum m_AdminType;
    protected AdminUnitTypeEnum m_UnitType;
    protected FocusPictureTypeEnum m_FocusPicture;
    protected BigInteger m_DisplayDecimals;
    protected ColorType m_Color;
    protected DrugEnum m_DrugId;

    public DrugAdminInfoType()
    {
      _elementName = "DrugAdminInfoType";

      Init();
    }

    public DrugAdminInfoType(String elementName)
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      // Mandatory nested objects are created under the same element names their setters pass to
      // SetElementName. A fresh instance therefore already holds DefaultValue, Temp and Color
      // objects named for their slots.
      this.m_DefaultValue = new UnitValueType("DefaultValue");
      // Defaults are parsed from the same strings the property attributes list, so Init and the
      // declared defaults agree. For example, "0.0" through r8FromString gives 0.0, and "false"
      // through booleanFromString gives false.
      this.m_DefaultInfVolumeML = Conversions.r8FromString("0.0", WhitespaceRule.COLLAPSE_WHITESPACE);
      this.m_MaxValue = null;
      this.m_Concentration = null;
      this.m_TempUsed = Conversions.booleanFromString("false", WhitespaceRule.COLLAPSE_WHITESPACE);
      this.m_Temp = new TemperatureUnitType("Temp");
      this.m_SlowDefault = Conversions.booleanFromString("false", WhitespaceRule.COLLAPSE_WHITESPACE);
      // Optional strings start empty with their flags false. Title and Description therefore throw
      // on read until a value is assigned or their flag is turned on.
      this.m_Title = "";
      this.m_IsValidTitle = false;
      this.m_AdminName = "";
      this.m_Description = "";
      this.m_IsValidDescription = false;
      this.m_TsNote = "";
      this.m_InDemo = Conversions.booleanFromString("false", WhitespaceRule.COLLAPSE_WHITESPACE);
      this.m_Edition = EditionTypeEnum.NONE;
      this.m_IsValidEdition = false;
      // The -1 stored here stays hidden while its flag is false. Turning IsValidEditionDefault on
      // exposes -1.
      this.m_EditionDefault = Conversions.integerFromString("-1", WhitespaceRule.COLLAPSE_WHITESPACE);
      this.m_IsValidEditionDefault = false;
      this.m_VersionLevel = Conversions.integerFromString("0", WhitespaceRule.COLLAPSE_WHITESPACE);
      this.m_Location = DrugLocationEnum.ALL;
      this.m_IsValidLocation = false;
      // These two flags start true, unlike the other booleans, matching the "true" defaults in
      // their attributes.
      this.m_DrugAvailable = Conversions.booleanFromString("true", WhitespaceRule.COLLAPSE_WHITESPACE);
      this.m_MetaAvailable = Conversions.booleanFromString("true", WhitespaceRule.COLLAPSE_WHITESPACE);
      this.m_DrugRFID = "";
      // Mandatory enums start at fixed members. Only AdminType's attribute also names a default,
      // BOLUS; the others declare none.
      this.m_AdminType = AdminTypeEnum.BOLUS;
      this.m_UnitType = AdminUnitTypeEnum.UNITS_BOLUS;
      this.m_FocusPicture = FocusPictureTypeEnum.PICT_NONE;
      this.m_DisplayDecimals = Conversions.integerFromString("0", WhitespaceRule.COLLAPSE_WHITESPACE);
      this.m_Color = new ColorType("Color");
      this.m_DrugId = DrugEnum.ACETYLSALICYLIC;
    }

    public override Object Clone()
    {
      // The element-name constructor runs Init, so the target begins with default nested objects
      // that the lines below replace.
      DrugAdminInfoType _target = new DrugAdminInfoType(this._elementName);
      // Nulling the field first means a null source field yields a null copy instead of keeping
      // the object Init created. The same pattern repeats for MaxValue, Concentration, Temp and
      // Color.
      _target.m_DefaultValue = null;
      if (this.m_DefaultValue != null) _target.m_DefaultValue = (UnitValueType)this.m_DefaultValue.Clone();
      _target.m_DefaultInfVolumeML = this.m_DefaultInfVolumeML;
      _target.m_MaxValue = null;
      if (this.m_MaxValue != null) _target.m_MaxValue = (UnitValueType)this.m_MaxValue.Clone();
      _target.m_Concentration = null;
      if (this.m_Concentration != null) _target.m_Concentration = (UnitValueType)this.m_Concentration.Clone();
      _target.m_TempUsed = this.m_TempUsed;
      _target.m_Temp = null;
      if (this.m_Temp != null) _target.m_Temp = (TemperatureUnitType)this.m_Temp.Clone();
      _target.m_SlowDefault = this.m_SlowDefault;
      // Each optional value is copied together with its flag, so the copy keeps both the text and
      // whether it is present.
      _target.m_Title = this.m_Title;
      _target.m_IsValidTitle = this.m_IsValidTitle;
      _target.m_AdminName = this.m_AdminName;
      _target.m_Description = this.m_Description;
      _target.m_IsValidDescription = this.m_IsValidDescription;
      _target.m_TsNote = this.m_TsNote;
      _target.m_InDemo = this.m_InDemo;
      _target.m_Edition = this.m_Edition;
      _target.m_IsValidEdition = this.m_IsValidEdition;
      _target.m_EditionDefault = this.m_EditionDefault;
      _target.m_IsValidEditionDefault = this.m_IsValidEditionDefault;
      _target.m_VersionLevel = this.m_VersionLevel;
      _target.m_Location = this.m_Location;
      _target.m_IsValidLocation = this.m_IsValidLocation;
      _target.m_DrugAvailable = this.m_DrugAvailable;
      _target.m_MetaAvailable = this.m_MetaAvailable;
      _target.m_DrugRFID = this.m_DrugRFID;
      _target.m_AdminType = this.m_AdminType;
      _target.m_UnitType = this.m_UnitType;
      _target.m_FocusPicture = this.m_FocusPicture;
      _target.m_DisplayDecimals = this.m_DisplayDecimals;
      _target.m_Color = null;
      if (this.m_Color != null) _target.m_Color = (ColorType)this.m_Color.Clone();
      _target.m_DrugId = this.m_DrugId;

      return _target;
    }

    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    //0 DefaultValue
    [ElementInfoSeqClsMndAttribute("DefaultValue", "", XmlObjectBase.XmlElementType.Cls, typeof(UnitValueType), true)]
    public UnitValueType DefaultValue
    {
      get
      {
        return this.m_DefaultValue;
      }
      set
      {
        // The null guard runs before the rename, and SetElementName receives "DefaultValue" only
        // for a non-null value. The same UnitValueType class also fills MaxValue and
        // Concentration, so this name is what marks the slot.
        Throw_IfPropertyIsNull(value, "DefaultValue");
        if (value != null)
          SetElementName(value, "DefaultValue");
        this.m_DefaultValue = value;
        NotifyPropertyChanged("DefaultValue");
      }
    }

    //1 DefaultInfVolumeML
    [ElementInfoSeqPrimMndAttribute("DefaultInfVolumeML", "", null, ConversionType.R8, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "0.0")]
    public double DefaultInfVolumeML
    {
      get
      {
        return this.m_DefaultInfVolumeML;
      }
      set
      {
        this.m_DefaultInfVolumeML = value;
        NotifyPropertyChanged("DefaultInfVolumeML");
      }
    }

    //2 MaxValue
    [ElementInfoSeqClsOptAttribute("MaxValue", "", XmlObjectBase.XmlElementType.Cls, typeof(UnitValueType))]
    public UnitValueType MaxValue
    {
      get
      {
        return this.m_MaxValue;
      }
      set
      {
        // Null clears the optional element. Only a non-null value is renamed to "MaxValue". A
        // change notification is raised in both cases.
        if (value == null)
          this.m_MaxValue = null;
        else
        {
          SetElementName(value, "MaxValue");
          this.m_MaxValue = value;
        }
        NotifyPropertyChanged("MaxValue");
      }
    }

    //3 Concentration
    [ElementInfoSeqClsOptAttribute("Concentration", "", XmlObjectBase.XmlElementType.Cls, typeof(UnitValueType))]
    public UnitValueType Concentration
    {
      get
      {
        return this.m_Concentration;
      }
      set
      {
        // Same rules as MaxValue, using the name "Concentration".
        if (value == null)
          this.m_Concentration = null;
        else
        {
          SetElementName(value, "Concentration");
          this.m_Concentration = value;
        }
        NotifyPropertyChanged("Concentration");
      }
    }

    //4 TempUsed
    [ElementInfoSeqPrimMndAttribute("TempUsed", "", null, ConversionType.Boolean, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
    public bool TempUsed
    {
      get
      {
        return this.m_TempUsed;
      }
      set
      {
        this.m_TempUsed = value;
        NotifyPropertyChanged("TempUsed");
      }
    }

    //5 Temp
    [ElementInfoSeqClsMndAttribute("Temp", "", XmlObjectBase.XmlElementType.Cls, typeof(TemperatureUnitType), true)]
    public TemperatureUnitType Temp
    {
      get
      {
        return this.m_Temp;
      }
      set
      {
        // Same guard and rename as DefaultValue, using the name "Temp", which matches the name
        // Init gives the default object.
        Throw_IfPropertyIsNull(value, "Temp");
        if (value != null)
          SetElementName(value, "Temp");
        this.m_Temp = value;
        NotifyPropertyChanged("Temp");
      }
    }

    //6 SlowDefault
    [ElementInfoSeqPrimMndAttribute("SlowDefault", "", null, ConversionType.Boolean, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
    public bool SlowDefault
    {
      get
      {
        return this.m_SlowDefault;
      }
      set
      {
        this.m_SlowDefault = value;
        NotifyPropertyChanged("SlowDefault");
      }
    }

    //7 Title
    [ElementInfoSeqPrimOptAttribute("Title", "", "IsValidTitle", null, ConversionType.String, null, WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string Title
    {
      get
      {
        // Reading an absent optional value throws instead of returning the empty placeholder, so
        // check IsValidTitle first.
        if (!this.m_IsValidTitle)
          throw new LtInvalidStateException("The Property Title is not valid. Set TitleValid = true");
        return this.m_Title;
      }
      set
      {
        // Whitespace follows the PRESERVE rule declared in the attribute. Assigning any value,
        // including "", marks Title present.
        value = WhitespaceUtils.Preserve(value);
        this.m_IsValidTitle = true;
        this.m_Title = value;
        NotifyPropertyChanged("Title");
      }
    }
    public bool IsValidTitle
    {
      get
      {
        return this.m_IsValidTitle;
      }
      set
      {
        // Only a real change clears the text. For example, with Title "A" valid, setting
        // IsValidTitle to false empties it, and setting it back to true reads "" rather than "A".
        // Assigning the current flag value leaves Title untouched. No change notification is
        // raised here.
        if (value != this.m_IsValidTitle)
        {
          this.m_Title = "";
          this.m_IsValidTitle = value;
        }
      }
    }

    //8 AdminName
    [ElementInfoSeqPrimMndAttribute("AdminName", "", null, ConversionType.String, null, WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string AdminName
    {
      get
      {
        return this.m_AdminName;
      }
      set
      {
        // A mandatory string with no flag, so it reads "" until assigned.
        value = WhitespaceUtils.Preserve(value);
        this.m_AdminName = value;
        NotifyPropertyChanged("AdminName");
      }
    }

    //9 Description
    [ElementInfoSeqPrimOptAttribute("Description", "", "IsValidDescription", null, ConversionType.String, null, WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string Description
    {
      get
      {
        // Same presence rule as Title, guarded by IsValidDescription.
        if (!this.m_IsValidDescription)
          throw new LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
        return this.m_Description;
      }
      set
      {
        value = WhitespaceUtils.Preserve(value);
        this.m_IsValidDescription = true;
        this.m_Description = value;
        NotifyPropertyChanged("Description");
      }
    }
    public bool IsValidDescription
    {
      get
      {
        return this.m_IsValidDescription;
      }
      set
      {
        // As with IsValidTitle, the text is reset to "" only when the flag actually changes.
        if (value != this.m_IsValidDescription)
        {
          this.m_Description = "";
          this.m_IsValidDescription = value;
        }
      }
    }

    //10 TsNote
    [ElementInfoSeqPrimMndAttribute("TsNote", "", null, ConversionType.String, null, WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string TsNote
    {
      get
      {
        return this.m_TsNote;
      }
      set
      {
        // A mandatory string with no flag, kept under the PRESERVE rule and defaulting to "".
        value = WhitespaceUtils.Preserve(value);
        this.m_TsNote = value;
        NotifyPropertyChanged("TsNote");
      }
    }

    //11 InDemo
    [ElementInfoSeqPrimMndAttribute("InDemo", "", null, ConversionType.Boolean, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
    public bool InDemo
    {
      get
      {
        return this.m_InDemo;
      }
      set
      {
        this.m_InDemo = value;
        NotifyPropertyChanged("InDemo");
      }
    }

    //12 Edition
    [ElementInfoSeqEnumOptAttribute("Edition", "", "IsValidEdition", null, typeof(Enumerations), "EditionTypeEnumFromString", "EditionTypeEnumToString", null)]
    public EditionTypeEnum Edition
    {
      get
      {
        // Throws while the flag is off, even though the field still holds NONE.
        if (!this.m_IsValidEdition)
          throw new LtInvalidStateException("The Property Edition is not valid. Set EditionValid = true");
        return this.m_Edition;
      }
      set
      {
        // The value and the flag are both set before the notification, so a listener reading
        // Edition gets the new member without an exception.
        this.m_Edition = value;
        this.m_IsValidEdition = true;
        NotifyPropertyChanged("Edition");
      }
    }
    public bool IsValidEdition
    {
      get
      {
        return this.m_IsValidEdition;
      }
      set
      {
        // A change of the flag resets the value to NONE. A re-enabled Edition therefore reads NONE
        // rather than its earlier member.
        if (value != this.m_IsValidEdition)
        {
          this.m_Edition = EditionTypeEnum.NONE;
          this.m_IsValidEdition = value;
        }
      }
    }

    //13 EditionDefault
    [ElementInfoSeqPrimOptAttribute("EditionDefault", "", "IsValidEditionDefault", null, ConversionType.Int, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "-1")]
    public BigInteger EditionDefault
    {
      get
      {
        // Same presence rule as Title. An absent EditionDefault throws even though the field holds
        // -1.
        if (!this.m_IsValidEditionDefault)
          throw new LtInvalidStateException("The Property EditionDefault is not valid. Set EditionDefaultValid = true");
        return this.m_EditionDefault;
      }
      set
      {
        this.m_IsValidEditionDefault = true;
        this.m_EditionDefault = value;
        NotifyPropertyChanged("EditionDefault");
      }
    }
    public bool IsValidEditionDefault
    {
      get
      {
        return this.m_IsValidEditionDefault;
      }
      set
      {
        if (value != this.m_IsValidEditionDefault)
        {
          // Resets to the same -1 that Init uses. For example, EditionDefault 3 with its flag
          // turned off and then on reads -1.
          this.m_EditionDefault = Conversions.integerFromString("-1", WhitespaceRule.COLLAPSE_WHITESPACE);
          this.m_IsValidEditionDefault = value;
        }
      }
    }

    //14 VersionLevel
    [ElementInfoSeqPrimMndAttribute("VersionLevel", "", null, ConversionType.Int, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
    public BigInteger VersionLevel
    {
      get
      {
        return this.m_VersionLevel;
      }
      set
      {
        // A mandatory integer with default 0. It has no presence flag, unlike EditionDefault.
        this.m_VersionLevel = value;
        NotifyPropertyChanged("VersionLevel");
      }
    }

    //15 Location
    [ElementInfoSeqEnumOptAttribute("Location", "", "IsValidLocation", null, typeof(Enumerations), "DrugLocationEnumFromString", "DrugLocationEnumToString", null)]
    public DrugLocationEnum Location
    {
      get
      {
        // Same presence rule as Edition, guarded by IsValidLocation.
        if (!this.m_IsValidLocation)
          throw new LtInvalidStateException("The Property Location is not valid. Set LocationValid = true");
        return this.m_Location;
      }
      set
      {
        this.m_Location = value;
        this.m_IsValidLocation = true;
        NotifyPropertyChanged("Location");
      }
    }
    public bool IsValidLocation
    {
      get
      {
        return this.m_IsValidLocation;
      }
      set
      {
        if (value != this.m_IsValidLocation)
        {
          // A change of the flag resets the value to ALL, the same member Init uses.
          this.m_Location = DrugLocationEnum.ALL;
          this.m_IsValidLocation = value;
        }
      }
    }

    //16 DrugAvailable
    [ElementInfoSeqPrimMndAttribute("DrugAvailable", "", null, ConversionType.Boolean, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "true")]
    public bool DrugAvailable
    {
      get
      {
        return this.m_DrugAvailable;
      }
      set
      {
        this.m_DrugAvailable = value;
        NotifyPropertyChanged("DrugAvailable");
      }
    }

    //17 MetaAvailable
    [ElementInfoSeqPrimMndAttribute("MetaAvailable", "", null, ConversionType.Boolean, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "true")]
    public bool MetaAvailable
    {
      get
      {
        return this.m_MetaAvailable;
      }
      set
      {
        this.m_MetaAvailable = value;
        NotifyPropertyChanged("MetaAvailable");
      }
    }

    //18 DrugRFID
    [ElementInfoSeqPrimMndAttribute("DrugRFID", "", null, ConversionType.String, null, WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string DrugRFID
    {
      get
      {
        return this.m_DrugRFID;
      }
      set
      {
        // A mandatory string kept under the PRESERVE rule, defaulting to "".
        value = WhitespaceUtils.Preserve(value);
        this.m_DrugRFID = value;
        NotifyPropertyChanged("DrugRFID");
      }
    }

    //19 AdminType
    [ElementInfoSeqEnumMndAttribute("AdminType", "", null, typeof(Enumerations), "AdminTypeEnumFromString", "AdminTypeEnumToString", "BOLUS")]
    public AdminTypeEnum AdminType
    {
      get
      {
        return this.m_AdminType;
      }
      set
      {
        // A mandatory enum. The attribute converts it with AdminTypeEnumFromString and
        // AdminTypeEnumToString.
        this.m_AdminType = value;
        NotifyPropertyChanged("AdminType");
      }
    }

    //20 UnitType
    [ElementInfoSeqEnumMndAttribute("UnitType", "", null, typeof(Enumerations), "AdminUnitTypeEnumFromString", "AdminUnitTypeEnumToString", null)]
    public AdminUnitTypeEnum UnitType
    {
      get
      {
        return this.m_UnitType;
      }
      set
      {
        this.m_UnitType = value;
        NotifyPropertyChanged("UnitType");
      }
    }

    //21 FocusPicture
    [ElementInfoSeqEnumMndAttribute("FocusPicture", "", null, typeof(Enumerations), "FocusPictureTypeEnumFromString", "FocusPictureTypeEnumToString", null)]
    public FocusPictureTypeEnum FocusPicture
    {
      get
      {
        return this.m_FocusPicture;
      }
      set
      {
        this.m_FocusPicture = value;
        NotifyPropertyChanged("FocusPicture");
      }
    }

    //22 DisplayDecimals
    [ElementInfoSeqPrimMndAttribute("DisplayDecimals", "", null, ConversionType.Int, null, WhitespaceRule.COLLAPSE_WHITESPACE, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
    public BigInteger DisplayDecimals
    {
      get
      {
        return this.m_DisplayDecimals;
      }
      set
      {
        // A mandatory integer with default 0, parsed from "0" as in its attribute.
        this.m_DisplayDecimals = value;
        NotifyPropertyChanged("DisplayDecimals");
      }
    }

    //23 Color
    [ElementInfoSeqClsMndAttribute("Color", "", XmlObjectBase.XmlElementType.Cls, typeof(ColorType), true)]
    public ColorType Color
    {
      get
      {
        return this.m_Color;
      }
      set
      {
        // Same guard and rename as DefaultValue, naming the colour "Color" to match the object
        // Init creates.
        Throw_IfPropertyIsNull(value, "Color");
        if (value != null)
          SetElementName(value, "Color");
        this.m_Color = value;
        NotifyPropertyChanged("Color");
      }
    }

    //24 DrugId
    [ElementInfoSeqEnumMndAttribute("DrugId", "", null, typeof(Enumerations), "DrugEnumFromString", "DrugEnumToString", null)]
    public DrugEnum DrugId
    {
      get
      {
        return this.m_DrugId;
      }
      set
      {
        // A mandatory enum that Init sets to ACETYLSALICYLIC. Its attribute names no default.
        this.m_DrugId = value;
        NotifyPropertyChanged("DrugId");
      }
    }

    /// <summary>
    /// Matches TargetNamespace; both return the namespace given in the class attribute.
    /// </summary>
    public override string Namespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }
    /// <summary>
    /// Returns the instance itself, since the object serves as its own XmlObjectBase.
    /// </summary>
    public override XmlObjectBase GetBase()
    {
      return this;
    }
  }
}
