using LiquidTechnologies.Runtime;

namespace Zalrevel.DrugFile
{
	/// <summary>
	/// Repeated child elements of a generated drug file class type.
	/// </summary>
	public class XmlObjectCollection<T> : XmlTypeCollection<T> where T : XmlObjectBase
	{
		public XmlObjectCollection(string elementName, string namespaceUri, int minOccurs, int maxOccurs, bool isChoice)
			: base(elementName, namespaceUri, minOccurs, maxOccurs)
		{
		}
	}
}
