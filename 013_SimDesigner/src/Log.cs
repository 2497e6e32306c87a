/*
 * Static logging facade. The Info, Warning and Error overloads all forward to one of two private
 * helpers, which pass the message to a single ILogger built when the class is first used. That
 * logger's configuration comes from the application settings, with the log location taken from the
 * configured log folder. Exceptions thrown by the logger are caught and written to Serilog's
 * SelfLog, so a logging failure does not reach the code that logged.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using static Telravio.Common.Configs.SharedConfigurations;
using Telravio.Common.Logger;
using Telravio.Common.Logger.Enums;
using Telravio.Common.Logger.Models;
using Configuration = Telravio.Common.Logger.Models.Configuration;
using Serilog.Debugging;

namespace SimDesigner
{
    public static class Log
    {
        /// <summary>
        /// Created by the static initializer. If building the configuration fails, any use of Log
        /// throws a TypeInitializationException.
        /// </summary>
        private static ILogger _logger = LoggerFactory.Logger(GetLoggerConfiguration());

        public static string FilePath => _logger.Config.CompleteLoggingFilePath;

        public static void Info(string format)
        {
            // Passes an empty argument array so that overloads with and without arguments go
            // through the same helper.
            SendToLogger(format, Array.Empty<object>(), LoggingLevel.Information);
        }

        public static void Info(string format, params object[] args)
        {
            SendToLogger(format, args, LoggingLevel.Information);
        }

        public static void Info(Exception ex, string message)
        {
            SendExceptionToLogger(message, ex, LoggingLevel.Information);
        }

        public static void Warning(string format)
        {
            SendToLogger(format, Array.Empty<object>(), LoggingLevel.Warning);
        }

        public static void Warning(string format, params object[] args)
        {
            SendToLogger(format, args, LoggingLevel.Warning);
        }

        public static void Warning(Exception ex, string message)
        {
            SendExceptionToLogger(message, ex, LoggingLevel.Warning);
        }

        public static void Error(string format)
        {
            SendToLogger(format, Array.Empty<object>(), LoggingLevel.Error);
        }

        public static void Error(string format, params object[] args)
        {
            SendToLogger(format, args, LoggingLevel.Error);
        }

        public static void Error(Exception ex, string message)
        {
            SendExceptionToLogger(message, ex, LoggingLevel.Error);
        }

        /// <summary>
        /// Maps the level to the matching logger call. No public method here passes Debug, and any
        /// unlisted level is logged as Info.
        /// </summary>
        private static void SendToLogger(string format, object[] args, LoggingLevel level)
        {
            try
            {
                switch (level)
                {
                    case LoggingLevel.Debug:
                        _logger.Debug(format, args);
                        break;
                    case LoggingLevel.Warning:
                        _logger.Warn(format, args);
                        break;
                    case LoggingLevel.Information:
                        _logger.Info(format, args);
                        break;
                    case LoggingLevel.Error:
                        _logger.Error(format, args);
                        break;
                    default:
                        _logger.Info(format, args);
                        break;
                }   
            }
            catch (Exception e)
            {
                SelfLog.WriteLine($"Failed to write to log. Original Message: {format}, Args: {args}. Logger Error: {e.Message}");
            }
        }

        /// <summary>
        /// Exception variant of the same mapping. Here unlisted levels fall back to Error, not
        /// Info.
        /// </summary>
        private static void SendExceptionToLogger(string message, Exception exception, LoggingLevel level)
        {
            try
            {
                switch (level)
                {
                    case LoggingLevel.Debug:
                        _logger.Debug(message, exception);
                        break;
                    case LoggingLevel.Warning:
                        _logger.Warn(message, exception);
                        break;
                    case LoggingLevel.Information:
                        _logger.Info(message, exception);
                        break;
                    case LoggingLevel.Error:
                        _logger.Error(message, exception);
                        break;
                    default:
                        _logger.Error(message, exception);
                        break;
                }   
            }
            catch (Exception e)
            {
                SelfLog.WriteLine($"Failed to write to log. Original Message: {message}. Logger Error: {e.Message}");
            }
        }

        private static Configuration GetLoggerConfiguration()
        {
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            // Stores the log folder from ConfigStore's IBaseFolders under "Logger:LogLocation",
            // replacing any value from the config file, before Configuration reads the settings.
            appSettings["Logger:LogLocation"] = new Telravio.Common.Configs.ConfigStore().Build<IBaseFolders>().LogFolder;

            return new Configuration(appSettings);
        }
    }
}
