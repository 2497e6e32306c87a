using Serilog.Events;

namespace Telravio.Common.Logger.Enums
{
    public static class LoggingLevelExtension
    {
        /// <summary>
        /// Translates the library's level into Serilog's level. Adding a LoggingLevel member
        /// without a case here makes this throw.
        /// </summary>
        public static LogEventLevel SerilogLoggingLevel(this LoggingLevel level)
        {
            switch (level)
            {
                case LoggingLevel.DEBUG:
                    return LogEventLevel.Debug;
                case LoggingLevel.ERROR:
                    return LogEventLevel.Error;
                case LoggingLevel.INFO:
                    return LogEventLevel.Information;
                case LoggingLevel.WARN:
                    return LogEventLevel.Warning;
                default:
                    throw new System.Exception("Unknown Logging Level");
            }
        }
    }
}
