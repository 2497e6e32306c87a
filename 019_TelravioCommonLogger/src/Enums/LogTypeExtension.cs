/*
 * Maps each LogType value to a new collector instance on every call, so a list of requested types
 * can be turned into collectors to run. An unrecognized value, which can only come from an integer
 * cast outside the nine members, is logged as a warning and yields null.
 */
using Telravio.Common.Logger.LogCollector;
using Telravio.Common.Logger.LogCollector.LogCollectors;

namespace Telravio.Common.Logger.Enums
{
    internal static class LogTypeExtension
    {
        internal static ILogCollector LogCollector(this LogType logType)
        {
            switch(logType)
            {
                case LogType.APPLICATIONS:
                    return new ApplicationsLogCollector();
                case LogType.EVENT:
                    return new EventLogCollector();
                case LogType.INSTALLATION:
                    return new InstallationLogCollector();
                case LogType.MDT:
                    return new MDTLogCollector();
                case LogType.LICENSE:
                    return new LicenseLogCollector();
                case LogType.PROCESS_INFO:
                    return new ProcessInfoLogCollector();
                case LogType.OS_INFO:
                    return new OSInfoLogCollector();
                case LogType.SYSTEM_INFO:
                    return new SystemInfoLogCollector();
                case LogType.VERSIONS:
                    return new VersionsLogCollector();
                default:
                    // The null-conditional call means a missing static logger does not throw here,
                    // but the null return still reaches the caller.
                    LogCollectorService.Logger?.Warn($"Unknown LogType: {logType}");
                    return null;
            }
        }
    }    
}
