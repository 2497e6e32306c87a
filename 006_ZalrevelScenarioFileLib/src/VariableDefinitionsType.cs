/*
 * Holds a scenario's list of variable definitions, each serialized as a VariableDefinition
 * element. Init creates an empty collection, and the property exposes it without a setter, so the
 * list object stays fixed and callers change only its contents. Clone copies each entry in turn.
 */
namespace Zalrevel.ScenarioFileLib
{
  using System;
  using System.ComponentModel.Design.Serialization;
  using LiquidTechnologies.Runtime;

  [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Standard, XmlObjectBase.XmlElementType.Standard, "VariableDefinitionsType", "http://www.zalrevel.com/Scenario", true, false, false)]
  public class VariableDefinitionsType : Zalrevel.ScenarioFile.XmlCommonBase
  {
     /// <summary>
     /// Create an instance of VariableDefinitionsType
     /// </summary>
     public VariableDefinitionsType()
     {
        _elementName = "VariableDefinitionsType";
        Init();
      }

     /// <summary>
     /// Create an instance of VariableDefinitionsType
     /// </summary>
     /// <param name="elementName">Specify the name to use for the root element of this class instance when used in Serialization</param>
     public VariableDefinitionsType(string elementName)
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
        // A new empty list is created on every construction, so VariableDefinitionCol starts out
        // non-null even when a document has no definitions.
        m_VariableDefinitionCol = new Zalrevel.ScenarioFile.XmlObjectCollection<VariableDefinitionType>("VariableDefinition", "", 0, -1, false);
     }

     public override object Clone()
     {
        VariableDefinitionsType clone = new VariableDefinitionsType(_elementName);
        // The clone's list already exists from Init, and items are added to it in the source's
        // order. Each item's own Clone copies its Name and AllowedValues, so the clone gets
        // separate definition objects.
        foreach (VariableDefinitionType item in m_VariableDefinitionCol) clone.m_VariableDefinitionCol.Add((VariableDefinitionType) item.Clone());
        return clone;
     }

     protected override string TargetNamespace
     {
        get
        {
          return "http://www.zalrevel.com/Scenario";
        }
     }

    protected Zalrevel.ScenarioFile.XmlObjectCollection<VariableDefinitionType> m_VariableDefinitionCol;

    [ElementInfoSeqClsCol("VariableDefinition", "", XmlElementType.Standard)]
    public Zalrevel.ScenarioFile.XmlObjectCollection<VariableDefinitionType> VariableDefinitionCol
    {
      // The property returns a reference without a setter, so callers change the list through its
      // contents and can't replace the list itself.
      get
      {
        return m_VariableDefinitionCol;
      }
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
      return this;
    }
  }
}
