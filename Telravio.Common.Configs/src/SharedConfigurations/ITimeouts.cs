using Telravio.Common.ConfigsStore.Core;

namespace Telravio.Common.Configs
{
    public static partial class SharedConfigurations
    {
        /// <summary>
        /// Timeouts shared by the applications; read by ConfigStore under the section "Timeouts".
        /// </summary>
        public interface ITimeouts
        {
            [Option(DefaultValue = 10000)]
            int WebRequestTimeoutMs { get; }
        }
    }
}
