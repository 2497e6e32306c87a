using System;
using System.Collections.Specialized;
using System.Configuration;
using Telravio.Common.Logger;
using Serilog.Debugging;

namespace CtgStreaming
{
    /// <summary>
    /// Static facade over the common logger for this library (as SimDesigner.Log is for 013). The
    /// logger is set up from the "Logger:" appSettings of the running program.
    /// </summary>
    public static class Log
    {
        private static ILogger _logger = LoggerFactory.Logger(new Telravio.Common.Logger.Models.Configuration(new NameValueCollection(ConfigurationManager.AppSettings)));

        public static void Info(string message)
        {
            Send(() => _logger.Info(message));
        }

        public static void Warning(string message)
        {
            Send(() => _logger.Warn(message));
        }

        public static void Error(Exception ex, string message)
        {
            Send(() => _logger.Error(message, ex));
        }

        /// <summary>
        /// Logging failures never reach the caller; they go to Serilog's SelfLog.
        /// </summary>
        private static void Send(Action write)
        {
            try
            {
                write();
            }
            catch (Exception e)
            {
                SelfLog.WriteLine($"Failed to write to log. Logger Error: {e.Message}");
            }
        }
    }
}
