using Telravio.Common.ConfigsStore.Core;

namespace Telravio.Common.Configs
{
    /// <summary>
    /// Settings of the CTG server; read by ConfigStore under the section "CtgServerSettings".
    /// </summary>
    public interface ICtgServerSettings
    {
        /// <summary>TCP port the CTG stream is served on.</summary>
        [Option(DefaultValue = 5500)]
        int BasePort { get; }
    }
}
