using System.Collections.Specialized;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFile
{
	/// <summary>
	/// Repeated child elements of a generated class type. Changes are reported to the undo
	/// manager like property changes.
	/// </summary>
	public class XmlObjectCollection<T> : XmlTypeCollection<T> where T : XmlObjectBase
	{
		public XmlObjectCollection(string elementName, string namespaceUri, int minOccurs, int maxOccurs, bool isChoice)
			: base(elementName, namespaceUri, minOccurs, maxOccurs)
		{
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.OnCollectionChanged(this, ElementName, this, e);
			base.OnCollectionChanged(e);
		}
	}

	/// <summary>
	/// Repeated child elements holding primitive values (strings, numbers).
	/// </summary>
	public class XmlSimpleTypeCollection<T> : XmlTypeCollection<T>
	{
		public XmlSimpleTypeCollection(string elementName, string namespaceUri, Conversions.ConversionType conversion, int minOccurs, int maxOccurs,
			string dateFormat, WhitespaceUtils.WhitespaceRule whitespace, PrimitiveRestrictions restrictions)
			: base(elementName, namespaceUri, conversion, minOccurs, maxOccurs, whitespace, restrictions)
		{
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.OnCollectionChanged(this, ElementName, this, e);
			base.OnCollectionChanged(e);
		}
	}

	/// <summary>
	/// Repeated child elements holding enum values, converted through the named
	/// Enumerations methods.
	/// </summary>
	public class XmlEnumTypeCollection<T> : XmlTypeCollection<T>
	{
		public XmlEnumTypeCollection(string elementName, string namespaceUri, int minOccurs, int maxOccurs,
			System.Type enumerations, string fromStringMethod, string toStringMethod)
			: base(elementName, namespaceUri, minOccurs, maxOccurs, enumerations, fromStringMethod, toStringMethod)
		{
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			Zalrevel.ScenarioFileLib.UndoManagerAccess.UndoManager.OnCollectionChanged(this, ElementName, this, e);
			base.OnCollectionChanged(e);
		}
	}
}
