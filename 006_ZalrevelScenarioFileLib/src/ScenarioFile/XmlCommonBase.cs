using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFile
{
    /// <summary>
    /// Shared base for the generated scenario classes, so each derives from the runtime's
    /// generated-class type.
    /// </summary>
    public abstract class XmlCommonBase : LiquidTechnologies.Runtime.XmlGeneratedClass
    {
        protected XmlCommonBase() : base()
        {
        }
    }
}
