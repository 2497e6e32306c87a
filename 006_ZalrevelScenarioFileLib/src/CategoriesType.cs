/*
 * Holds a sequence of Category child elements, each a CategoryType object, as one XML element
 * object in the scenario namespace. Init creates the collection, and CategoryCol exposes it
 * without a setter, so it is edited in place. Clone builds a new object whose collection is filled
 * with the result of each category's own Clone.
 */
#pragma warning disable 1591

namespace Zalrevel.ScenarioFileLib
{
	using System;
	using System.Xml.XPath;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using LiquidTechnologies.Runtime;
	using Zalrevel.ScenarioFile;

	[XmlObjectInfo(XmlElementGroupType.Element,XmlElementType.Unknown,"CategoriesType","http://www.zalrevel.com/Scenario",true,false,false)]
	public class CategoriesType :  XmlCommonBase 
	{
		protected XmlObjectCollection<CategoryType>  m_CategoryCol;

		public CategoriesType()
		 : base()
		{
			_elementName = "CategoriesType";
			this.Init();
		}

		public CategoriesType(string elementName)
		 : base()
		{
			_elementName = elementName;
			this.Init();
		}

		protected override void Init()
		{
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator=0;
			// Items of this collection are tied to the element name Category.
			m_CategoryCol = new XmlObjectCollection<CategoryType>("Category","",1,-1,false);
		}

		public override object Clone()
		{
			CategoriesType retObj = new  CategoriesType(this._elementName);
			// The copy's list is filled with new objects returned by each item's Clone, not with
			// the items themselves.
			foreach(CategoryType iter in m_CategoryCol)
			{
				retObj.m_CategoryCol.Add((CategoryType)iter.Clone());
			}
			return (System.Object) retObj;
		}

		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

		[ElementInfoSeqClsColAttribute("Category","",XmlElementType.Unknown)]
		 public XmlObjectCollection<CategoryType> CategoryCol
		{
			get { return m_CategoryCol; }
		}

		public override string Namespace { get { return "http://www.zalrevel.com/Scenario"; } }
		public override XmlObjectBase GetBase() { return this; }

	} //End of class

} //End of namespace
#pragma warning restore 1591
