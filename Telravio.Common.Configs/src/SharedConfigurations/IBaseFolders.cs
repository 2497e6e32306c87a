using Telravio.Common.ConfigsStore.Core;

namespace Telravio.Common.Configs
{
    /// <summary>
    /// Configuration interfaces shared by the applications (nested, so callers write
    /// SharedConfigurations.IBaseFolders).
    /// </summary>
    public static partial class SharedConfigurations
    {
        /// <summary>
        /// Folders shared by the applications; read by ConfigStore under the section "BaseFolders".
        /// The defaults are the folders the log collectors already gather from.
        /// </summary>
        public interface IBaseFolders
        {
            [Option(DefaultValue = @"%TEMP%\Zalrevel Simulation\Logs")]
            string LogFolder { get; }

            [Option(DefaultValue = @"%ProgramData%\Zalrevel Medical\TELRAVIO\Config")]
            string ConfigFolder { get; }
        }
    }
}
