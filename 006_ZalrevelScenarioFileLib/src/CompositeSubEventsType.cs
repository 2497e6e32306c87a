/*
 * Holds an ordered list of view-item child elements of a scenario document, each written under the
 * ViewItem tag. The list may be empty or any length, and Clone deep-copies it item by item.
 */
using System.Windows;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
    [XmlObjectInfo( XmlObjectBase.XmlElementGroupType.Sequence , XmlObjectBase.XmlElementType.Element , "CompositeSubEventsType" , "http://www.zalrevel.com/Scenario" , true , false , false )]
    public class CompositeSubEventsType : XmlCommonBase
    {
      protected XmlObjectCollection<AnyViewItemType> m_ViewItemCol;

      public CompositeSubEventsType()
      {
        _elementName = "CompositeSubEventsType" ;
        Init();
      }
      public CompositeSubEventsType(string elementName)
      {
        _elementName = elementName ;
        Init();
      }

      protected override void Init()
      {
        Registration.iRegistrationIndicator = 0 ;
        // Arguments give the tag "ViewItem", a minimum of 0 and a maximum of -1, which the inline
        // note marks as unbounded, so an empty list is valid.
        m_ViewItemCol = new XmlObjectCollection<AnyViewItemType>("ViewItem" , "" , 0 ,   -1 , false );	// Min Occurrence: 0 Max Occurance: -1
      }

      public override object Clone()
      {
        CompositeSubEventsType newObj = new CompositeSubEventsType(_elementName);
        // Each item is cloned and added in enumeration order, so the copy keeps the order and
        // shares no items with the source.
        foreach (AnyViewItemType element in m_ViewItemCol)
          newObj.m_ViewItemCol.Add((AnyViewItemType)element.Clone()); 
        return newObj;
      }

      protected override string TargetNamespace
      {
        get
        {
          return "http://www.zalrevel.com/Scenario" ;
        }
      }

      #region ViewItemList Property
      /// <summary>
      /// Only a getter exists: callers add or remove items through the collection itself, and the
      /// field is only assigned in Init.
      /// </summary>
      [ElementInfoSeqClsCol("ViewItem" , "" , XmlElementType.Element )]
      public XmlObjectCollection<AnyViewItemType> ViewItemCol
      {
        get
        {
          return m_ViewItemCol;
        }
      }
      #endregion

      public override string Namespace
      {
        get
        {
          return "http://www.zalrevel.com/Scenario";
        }
      }

      public override  XmlObjectBase GetBase() 
      {
        return this;
      }
    }
}
