/*
 * Registers the serialization runtime, sets the default context to XSD and adds two namespace
 * aliases only if each is absent, once, when Registration is first initialized.
 */
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFile
{
	internal class Registration
	{
		private static int RegisterLicense()
		{
			XmlObjectBase.Register("Zalrevel Medical AS ", "Scenario.xsd", "LICENSE_KEY_PLACEHOLDER");

			SerializationContext.Default.SchemaType = SchemaType.XSD;
			if ( ! SerializationContext.Default.NamespaceAliases.ContainsKey("xs"))
			{
				SerializationContext.Default.NamespaceAliases.Add("xs", "http://www.w3.org/2001/XMLSchema-instance");
			}
			if ( ! SerializationContext.Default.NamespaceAliases.ContainsKey("ScenarioFileLib"))
			{
				SerializationContext.Default.NamespaceAliases.Add("ScenarioFileLib", "http://www.zalrevel.com/Scenario");
			}

			return 1;
		}

		/// <summary>
		/// Each Init assigns this field, which forces this initializer to run first; the stored
		/// value is never read.
		/// </summary>
		public static int iRegistrationIndicator = RegisterLicense();
	}
}
