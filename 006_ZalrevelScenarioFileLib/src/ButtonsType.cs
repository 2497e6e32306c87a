/*
 * Holds a sequence of Text elements, each a string with whitespace preserved, as one XML element
 * object in the scenario namespace. Init creates the collection, which is exposed only through the
 * read-only TextCol property, so callers add or remove strings on it in place. Clone builds a new
 * object and copies each string into that object's own collection.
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

	[XmlObjectInfo(XmlElementGroupType.Element,XmlElementType.Unknown,"ButtonsType","http://www.zalrevel.com/Scenario",true,false,false)]
	public class ButtonsType :  XmlCommonBase 
	{
		protected XmlSimpleTypeCollection<string>  m_TextCol;

		public ButtonsType()
		 : base()
		{
			_elementName = "ButtonsType";
			this.Init();
		}

		public ButtonsType(string elementName)
		 : base()
		{
			_elementName = elementName;
			this.Init();
		}

		protected override void Init()
		{
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator=0;
			// Configures the collection with the element name Text, string conversion and the
			// preserve whitespace rule.
			m_TextCol = new XmlSimpleTypeCollection<string>("Text","",Conversions.ConversionType.STRING_TYPE,1,-1,null,WhitespaceUtils.WhitespaceRule.PRESERVE,new PrimitiveRestrictions("",-1,-1,"","","","",-1,-1,-1));
		}

		public override object Clone()
		{
			ButtonsType retObj = new  ButtonsType(this._elementName);
			// Strings are immutable, so adding the same instances gives the copy an independent
			// list.
			foreach(string iter in m_TextCol)
			{
				retObj.m_TextCol.Add(iter);
			}
			return (System.Object) retObj;
		}

		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

		[ElementInfoSeqPrimColAttribute("Text","")]
		 public XmlSimpleTypeCollection<string> TextCol
		{
			get { return m_TextCol; }
		}

		public override string Namespace { get { return "http://www.zalrevel.com/Scenario"; } }
		public override XmlObjectBase GetBase() { return this; }

	} //End of class

} //End of namespace
#pragma warning restore 1591
