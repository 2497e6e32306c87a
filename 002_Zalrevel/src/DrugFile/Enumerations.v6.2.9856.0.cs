/*
 * Empty class with no members.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using LiquidTechnologies.Runtime;

namespace Zalrevel.DrugFile 
{
	public class Enumerations
	{
	}
}
