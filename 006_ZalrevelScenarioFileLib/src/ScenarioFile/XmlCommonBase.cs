using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFile
{
    /// <summary>
    /// Shared base for the generated scenario classes, so each derives from the runtime's
    /// generated-class type. Every one lives in the scenario namespace and is its own base object;
    /// most generated classes also say so themselves.
    /// </summary>
    public abstract class XmlCommonBase : LiquidTechnologies.Runtime.XmlGeneratedClass
    {
        protected XmlCommonBase() : base()
        {
        }

        protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

        public override string Namespace { get { return "http://www.zalrevel.com/Scenario"; } }

        public override XmlObjectBase GetBase() { return this; }
    }
}
