using System;
using Telravio.Common.Logger;

namespace UpdaterHelper
{
    /// <summary>
    /// Static facade over the common logger for this library, set up from the "Logger:" appSettings
    /// of the running program.
    /// </summary>
    public abstract class Log : AppSettingsLog<Log>
    {
        public static void Info(string message) { Send(() => Logger.Info(message)); }
        public static void Warning(string message) { Send(() => Logger.Warn(message)); }
        public static void Error(string message) { Send(() => Logger.Error(message)); }
        public static void Error(Exception ex, string message) { Send(() => Logger.Error(message, ex)); }
    }
}
