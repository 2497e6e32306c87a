using Telravio.Common.Logger.Enums;
using Telravio.Common.Logger.LogCollector.LogCollectors;
using System.Collections.Generic;

namespace Telravio.Common.Logger.LogCollector
{
    /// <summary>
    /// TELRAVIO Log Collector Service Interface
    /// </summary>
    public interface ILogCollectorService
    {
        /// <summary>
        /// Method that is used to gathers the list of specified logs which is defined via LogTypes,
        /// adds the LCDashboard.json with information (such as Session) and compress them into a zip file.
        /// </summary>
        void CollectLogs(List<LogType> logTypes, bool collectAsynchronously = false);

        /// <summary>
        /// Minimizes the log size of every log with the given extension that exists in the pathToLogs
        /// </summary>
        /// <param name="pathToLogs">The path of the logs</param>
        /// <param name="maxFileSize">The maximum log size</param>
        void ReduceLogSize(string pathToLogs, long maxFileSize);

        /// <param name="logTypes">A list of logs types to get LogCollectors for</param>
        /// <returns>A dictionary that has LogType as key and LogCollector as value</returns>
        IDictionary<LogType, ILogCollector> GetLogCollectors(List<LogType> logTypes);
    }
}
