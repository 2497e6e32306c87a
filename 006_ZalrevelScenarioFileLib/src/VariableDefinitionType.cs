/*
 * Describes one scenario variable: a mandatory translatable Name, a mandatory Type enum, and the
 * optional elements InitialValue, AllowedValues and SignificantChangeForLogging. The constructors
 * set the element name and call Init, which creates a Name child up front so a fresh object
 * already has one, and sets the type to DYNAMIC. Optional primitive elements use a value field
 * plus a validity flag, and their getters throw until a value is assigned. Every setter records
 * the change with the undo manager before storing the value and raising a notification.
 */
namespace Zalrevel.ScenarioFileLib
{
  using System;
  using System.ComponentModel.Design.Serialization;
  using LiquidTechnologies.Runtime;

  [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Standard, XmlObjectBase.XmlElementType.Standard, "VariableDefinitionType", "http://www.zalrevel.com/Scenario", true, false, false)]
  public class VariableDefinitionType : Zalrevel.ScenarioFile.XmlCommonBase
  {
     /// <summary>
     /// Create an instance of VariableDefinitionType
     /// </summary>
     public VariableDefinitionType()
     {
        _elementName = "VariableDefinitionType";
        Init();
      }

     /// <summary>
     /// Create an instance of VariableDefinitionType
     /// </summary>
     /// <param name="elementName">Specify the name to use for the root element of this class instance when used in Serialization</param>
     public VariableDefinitionType(string elementName)
     {
        _elementName = elementName;
        Init();
     }

     /// <summary>
     /// Initialize all the class members
     /// </summary>
     protected override void Init()
     {
        Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
        // Name is created with the element name Name, so it isn't null after construction.
        // InitialValue and SignificantChangeForLogging start invalid and AllowedValues starts
        // absent, so a new definition has only Name and Type.
        m_Name = new TranslatableStringType("Name");
          m_Type = Enumerations.VariableTypeEnum.DYNAMIC;
        m_InitialValue = "";
        m_IsValidInitialValue = false;
          m_AllowedValues = null;
        // The "0" default parses to 0.0, but it stays hidden while the flag is false.
        m_SignificantChangeForLogging = Conversions.r8FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
        m_IsValidSignificantChangeForLogging = false;
     }

     public override object Clone()
     {
        VariableDefinitionType clone = new VariableDefinitionType(_elementName);
        // Name and AllowedValues get their own copies through Clone, so the clone doesn't hold the
        // source's child objects; a null child stays null.
        clone.m_Name = null;
        if (m_Name != null) clone.m_Name = (TranslatableStringType) m_Name.Clone();
        clone.m_Type = m_Type;
        clone.m_InitialValue = m_InitialValue;
        clone.m_IsValidInitialValue = m_IsValidInitialValue;
        clone.m_AllowedValues = null;
        if (m_AllowedValues != null) clone.m_AllowedValues = (AllowedValuesType) m_AllowedValues.Clone();
        clone.m_SignificantChangeForLogging = m_SignificantChangeForLogging;
        clone.m_IsValidSignificantChangeForLogging = m_IsValidSignificantChangeForLogging;
        return clone;
     }

     protected override string TargetNamespace
     {
        get
        {
          return "http://www.zalrevel.com/Scenario";
        }
     }

    protected TranslatableStringType m_Name;

    [ElementInfoSeqClsMnd("Name", "", XmlElementType.Standard, typeof(TranslatableStringType), false)]
    public TranslatableStringType Name
    {
      get 
      {
        return m_Name;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "Name", m_Name, value);
        // Throw_IfPropertyIsNull runs before the assignment, and SetElementName is only called for
        // a non-null value, which gives the child the element name Name.
        Throw_IfPropertyIsNull(value, "Name");
        if (value != null) SetElementName(value, "Name");
        m_Name = value;
        this.NotifyPropertyChanged("Name");
      }
    }

    protected Enumerations.VariableTypeEnum m_Type;

    [ElementInfoSeqEnumMnd("Type", "", null, typeof(Enumerations), "VariableTypeEnumFromString", "VariableTypeEnumToString","DYNAMIC")]
    public Enumerations.VariableTypeEnum Type
    {
      get 
      {
        // Type has no validity flag, so it is always readable; it is DYNAMIC after Init.
        return m_Type;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "Type", m_Type, value);
        m_Type = value;
        this.NotifyPropertyChanged("Type");
      }
    }

    protected string m_InitialValue;
    protected bool m_IsValidInitialValue;

    [ElementInfoSeqPrimOpt("InitialValue", "", "IsValidInitialValue", null, Conversions.ConversionType.StringToken, null, WhitespaceUtils.WhitespaceRule.Preserve, "",  -1, -1, "", "", "", "", -1, -1, -1, null)]
    public string InitialValue
    {
      get
      {
        // Throws on a fresh object because InitialValue starts invalid, so assign a value or set
        // IsValidInitialValue first.
        if (m_IsValidInitialValue == false) throw new LtInvalidStateException("The Property InitialValue is not valid. Set InitialValueValid = true");
        return m_InitialValue;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "InitialValue", m_InitialValue, value);
        // The undo record keeps the raw value, while the stored copy has passed through Preserve;
        // any assignment, even "", marks the value valid.
        value = WhitespaceUtils.Preserve(value);
        m_IsValidInitialValue = true;
        m_InitialValue = value;
        this.NotifyPropertyChanged("InitialValue");
      }
    }

    public bool IsValidInitialValue
    {
       get { return m_IsValidInitialValue; }
       // A change of the flag empties InitialValue, so turning it back on exposes "", not the
       // earlier value.
       set { if (value != m_IsValidInitialValue){ m_InitialValue = ""; m_IsValidInitialValue = value; }}
    }

    protected AllowedValuesType m_AllowedValues;

    [ElementInfoSeqClsOpt("AllowedValues", "", XmlElementType.Standard, typeof(AllowedValuesType))]
    public AllowedValuesType AllowedValues
    {
      get 
      {
        return m_AllowedValues;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "AllowedValues", m_AllowedValues, value);
        // Null removes the allowed values; a non-null object is given the element name
        // AllowedValues before it is stored.
        if (value == null) m_AllowedValues = null;
        else
        {
          SetElementName(value, "AllowedValues");
          m_AllowedValues = value;
        }
        this.NotifyPropertyChanged("AllowedValues");
      }
    }

    protected double m_SignificantChangeForLogging;
    protected bool m_IsValidSignificantChangeForLogging;

    [ElementInfoSeqPrimOpt("SignificantChangeForLogging", "", "IsValidSignificantChangeForLogging", null, Conversions.ConversionType.Double, null, WhitespaceUtils.WhitespaceRule.Collapse, "",  -1, -1, "", "", "", "", -1, -1, -1, "0")]
    public double SignificantChangeForLogging
    {
      get 
      {
        // Example: after assigning 0.5 the getter returns 0.5; after
        // IsValidSignificantChangeForLogging is set to false it throws, and setting the flag back
        // to true gives 0.0.
        if (m_IsValidSignificantChangeForLogging == false) throw new LtInvalidStateException("The Property SignificantChangeForLogging is not valid. Set SignificantChangeForLoggingValid = true");
        return m_SignificantChangeForLogging;
      }
      set
      {
        UndoManagerAccess.UndoManager.OnChanged(this, "SignificantChangeForLogging", m_SignificantChangeForLogging, value);
        m_IsValidSignificantChangeForLogging = true;
        m_SignificantChangeForLogging = value;
        this.NotifyPropertyChanged("SignificantChangeForLogging");
      }
    }

    public bool IsValidSignificantChangeForLogging
    {
       get { return m_IsValidSignificantChangeForLogging; }
       set { if (value != m_IsValidSignificantChangeForLogging){ m_SignificantChangeForLogging = Conversions.r8FromString("0", WhitespaceUtils.WhitespaceRule.Collapse); m_IsValidSignificantChangeForLogging = value; }}
    }

    public override String Namespace
    {
      get
      {
        return "http://www.zalrevel.com/Scenario";
      }
    }

    /// <summary>
    /// Returns self
    /// </summary>
    override public XmlObjectBase GetBase()
    {
      // Hands back this same instance.
      return this;
    }
  }
}
