/*
 * Wraps a list of DrugInfoType records that map to repeated DrugInfo elements, following the same
 * pattern as DrugAdminInfosType. The list is created in Init and exposed through a get-only
 * property, so its contents change in place. Clone fills the new instance's list with copies of
 * each item, made by that item's own Clone, in enumeration order. An empty source yields an empty
 * copy.
 */
using System;
using Zalrevel.DrugFile;
using LiquidTechnologies.Runtime;
using static Zalrevel.DrugFileLib.Enumerations;
using static LiquidTechnologies.Runtime.Conversions;
using static LiquidTechnologies.Runtime.WhitespaceUtils;

namespace Zalrevel.DrugFileLib
{
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Seq, XmlObjectBase.XmlElementType.Cls, "DrugInfosType", "http://www.zalrevel.com/DrugFile", true, false, false)]
  public class DrugInfosType : XmlCommonBase
  {
    protected XmlObjectCollection<DrugInfoType> m_DrugInfoCol;

    public DrugInfosType()
    {
      _elementName = "DrugInfosType";

      Init();
    }

    public DrugInfosType(String elementName)
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      // Named DrugInfo, matching the element name in the attribute on DrugInfoCol.
      this.m_DrugInfoCol = new XmlObjectCollection<DrugInfoType>("DrugInfo", "", 1, -1, false);
    }

    public override Object Clone()
    {
      DrugInfosType _target = new DrugInfosType(this._elementName);
      foreach (DrugInfoType _item in this.m_DrugInfoCol)
        _target.m_DrugInfoCol.Add((DrugInfoType)_item.Clone());

      return _target;
    }

    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    [ElementInfoSeqClsColAttribute("DrugInfo", "", XmlObjectBase.XmlElementType.Cls)]
    public XmlObjectCollection<DrugInfoType> DrugInfoCol
    {
      get
      {
        // Returns the live list, so changes made through it change this instance.
        return this.m_DrugInfoCol;
      }
    }
    public override string Namespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }
    public override XmlObjectBase GetBase()
    {
      return this;
    }
  }
}
