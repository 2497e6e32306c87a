using Telravio.Common.Logger.Enums;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    /// <summary>
    /// Interface used by LogCollector
    /// </summary>
    public interface ILogCollector
    {
        /// <summary>
        /// Writes this collector's output into destinationPath.
        /// </summary>
        void CollectLogs(string destinationPath);
        LogType LogType { get; }
    }
}
