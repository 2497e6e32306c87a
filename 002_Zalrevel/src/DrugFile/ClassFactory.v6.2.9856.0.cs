/*
 * Turns XML text, files, streams or elements into typed objects from the schema's class library.
 * Each input path loads an XmlDocument and passes its root element to FromXmlElement.
 * FromXmlElement chooses a class from a static map keyed first by namespace URI and then by type
 * name, and asks that object to read the element. The static constructor fills the map once, with
 * ten type names under a single namespace. Overloads that take no context use
 * SerializationContext.Default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using LiquidTechnologies.Runtime;


namespace Zalrevel.DrugFile
{	
	/// <summary>
	/// ClassFactory for DrugFileLib.
	/// </summary>
	public static class  ClassFactory
	{
		/// <summary>
		/// The outer key is a namespace URI and the inner key is a type or element name, so a
		/// lookup needs both parts to match.
		/// </summary>
		static Dictionary<string, Dictionary<string, Type>> _nsMap = null;

		static ClassFactory()
		{
			_nsMap = new Dictionary<string, Dictionary<string, Type>>();
			Dictionary<string, Type> _nscMap = null;
			
			_nscMap = new Dictionary<string, Type>();
			_nscMap.Add("ColorType", typeof(Zalrevel.DrugFileLib.ColorType));
			_nscMap.Add("DrugAdminInfosType", typeof(Zalrevel.DrugFileLib.DrugAdminInfosType));
			_nscMap.Add("DrugAdminInfoType", typeof(Zalrevel.DrugFileLib.DrugAdminInfoType));
			_nscMap.Add("DrugInfosType", typeof(Zalrevel.DrugFileLib.DrugInfosType));
			_nscMap.Add("DrugInfoType", typeof(Zalrevel.DrugFileLib.DrugInfoType));
			_nscMap.Add("DrugLib", typeof(Zalrevel.DrugFileLib.DrugLib));
			_nscMap.Add("TemperatureUnitType", typeof(Zalrevel.DrugFileLib.TemperatureUnitType));
			_nscMap.Add("Unit", typeof(Zalrevel.DrugFileLib.Unit));
			_nscMap.Add("UnitElementType", typeof(Zalrevel.DrugFileLib.UnitElementType));
			_nscMap.Add("UnitValueType", typeof(Zalrevel.DrugFileLib.UnitValueType));
			// All ten names sit under one namespace URI, so an element in any other namespace
			// finds no class.
			_nsMap.Add("http://www.zalrevel.com/DrugFile", _nscMap);
			
		}
		public static XmlObjectBase FromXml(string xmlIn)
		{
			return FromXml(xmlIn, SerializationContext.Default);
		}
		
		public static XmlObjectBase FromXml(string xmlIn, SerializationContext context)
		{
			XmlDocument xmlDoc = XmlObjectBase.LoadXmlDocument(xmlIn, context);
			return FromXmlElement(xmlDoc.DocumentElement, context);
		}

		public static XmlObjectBase FromXmlFile(string FileName)
		{
			return FromXmlFile(FileName, SerializationContext.Default);
		}

		public static XmlObjectBase FromXmlFile(string FileName, SerializationContext context)
		{
			// FileShare.Read lets other readers open the file at the same time, and the using
			// block closes the stream even if parsing throws.
			using (Stream fp = new FileStream(FileName,
				FileMode.Open,
				FileAccess.Read,
				FileShare.Read)) {
				
				return FromXmlStream(fp, context);
			}
		}

		public static XmlObjectBase FromXmlStream(Stream stream)
		{
			return FromXmlStream(stream, SerializationContext.Default);
		}

		public static XmlObjectBase FromXmlStream(Stream stream, SerializationContext context)
		{
			XmlDocument xmlDoc = XmlObjectBase.LoadXmlDocument(stream, context);
			return FromXmlElement(xmlDoc.DocumentElement, context);
		}

		public static XmlObjectBase FromXmlElement(XmlElement xmlParent)
		{
			return FromXmlElement(xmlParent, SerializationContext.Default);
		}

		public static XmlObjectBase FromXmlElement(XmlElement xmlParent, SerializationContext context)
		{
			XmlObjectBase xmlObject = null;
			string elementName = null;
			string elementNamespaceUri = null;

			// When the helper reports an empty type, the element's own local name and namespace
			// choose the class. Otherwise the type name and namespace from the helper win, so an
			// element named Unit that declares UnitValueType is built as UnitValueType.
			if (ClassFactoryHelper.GetElementType(xmlParent) == "" )
			{
				elementName = xmlParent.LocalName;
				elementNamespaceUri = xmlParent.NamespaceURI;
			}
			else
			{
				elementName = ClassFactoryHelper.GetElementType(xmlParent);
				elementNamespaceUri = ClassFactoryHelper.GetElementTypeNamespaceUri(xmlParent);
			}

			xmlObject = ClassFactoryHelper.CreateObject(_nsMap, elementName, elementNamespaceUri, context);

			// A null result means the name and namespace pair has no entry in the map, and both
			// appear in the exception message.
			if (xmlObject == null)
				throw new LtException(string.Format("Failed load the element {0}:{1}. No appropriate class exists to load the data into. Ensure that the XML document complies with the schema.", elementName, elementNamespaceUri));

			// The object is built empty first and only then filled from the element, using the
			// same context.
			xmlObject.FromXmlElement(xmlParent, context);
			return xmlObject;
		}
	}
}
