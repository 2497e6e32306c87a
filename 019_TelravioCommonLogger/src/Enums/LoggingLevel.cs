/*
 * Four logging severities offered to callers in place of Serilog's own enum.
 */
namespace Telravio.Common.Logger.Enums
{
    public enum LoggingLevel
    {
        Debug, Error, Information, Warning
    }
}
