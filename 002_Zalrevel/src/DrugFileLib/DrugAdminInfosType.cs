/*
 * Wraps a list of DrugAdminInfoType records that map to repeated DrugAdminInfo elements. Init
 * creates the collection once per instance. The DrugAdminInfoCol property has only a getter, so
 * callers add and remove items in place rather than replacing the list. Clone copies each record
 * through its own Clone and adds the copies in the order the collection enumerates them. An empty
 * list clones to an empty one.
 */
using System;
using Zalrevel.DrugFile;
using LiquidTechnologies.Runtime;
using static Zalrevel.DrugFileLib.Enumerations;
using static LiquidTechnologies.Runtime.Conversions;
using static LiquidTechnologies.Runtime.WhitespaceUtils;

namespace Zalrevel.DrugFileLib
{
  [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Seq, XmlObjectBase.XmlElementType.Cls, "DrugAdminInfosType", "http://www.zalrevel.com/DrugFile", true, false, false)]
  public class DrugAdminInfosType : XmlCommonBase
  {
    protected XmlObjectCollection<DrugAdminInfoType> m_DrugAdminInfoCol;

    public DrugAdminInfosType()
    {
      _elementName = "DrugAdminInfosType";

      Init();
    }

    public DrugAdminInfosType(String elementName)
    {
      _elementName = elementName;
      Init();
    }

    protected override void Init()
    {
      Registration.iRegistrationIndicator = 0;
      // The collection is named DrugAdminInfo, the same name the attribute on DrugAdminInfoCol
      // declares.
      this.m_DrugAdminInfoCol = new XmlObjectCollection<DrugAdminInfoType>("DrugAdminInfo", "", 1, -1, false);
    }

    public override Object Clone()
    {
      DrugAdminInfosType _target = new DrugAdminInfosType(this._elementName);
      // Each item is cloned, not added by reference, so editing a record in the copy leaves the
      // source record unchanged.
      foreach (DrugAdminInfoType _item in this.m_DrugAdminInfoCol)
        _target.m_DrugAdminInfoCol.Add((DrugAdminInfoType)_item.Clone());

      return _target;
    }

    protected override string TargetNamespace
    {
      get
      {
        return "http://www.zalrevel.com/DrugFile";
      }
    }

    [ElementInfoSeqClsColAttribute("DrugAdminInfo", "", XmlObjectBase.XmlElementType.Cls)]
    public XmlObjectCollection<DrugAdminInfoType> DrugAdminInfoCol
    {
      get
      {
        return this.m_DrugAdminInfoCol;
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
