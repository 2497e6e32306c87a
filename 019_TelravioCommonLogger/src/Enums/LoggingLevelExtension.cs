/*
 * Translates LoggingLevel one to one into Serilog's LogEventLevel, so callers can set severity
 * without referencing Serilog types.
 */
using Serilog.Events;

namespace Telravio.Common.Logger.Enums
{
    public static class LoggingLevelExtension
    {
        public static LogEventLevel SerilogLoggingLevel(this LoggingLevel level)
        {
            switch (level)
            {
                case LoggingLevel.Debug:
                    return LogEventLevel.Debug;
                case LoggingLevel.Error:
                    return LogEventLevel.Error;
                case LoggingLevel.Information:
                    return LogEventLevel.Information;
                case LoggingLevel.Warning:
                    return LogEventLevel.Warning;
                // Only reached by a value cast from an integer outside the four members; it throws
                // instead of falling back to a level.
                default:
                    throw new System.Exception("Unknown Logging Level");
            }
        }
    }
}
