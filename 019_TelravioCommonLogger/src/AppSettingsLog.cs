using System;
using System.Collections.Specialized;
using System.Configuration;
using Telravio.Common.Logger.Utils;
using Serilog.Debugging;

namespace Telravio.Common.Logger
{
    /// <summary>
    /// Base of the static log facades of the libraries (UpdaterHelper.Log, CtgStreaming.Log, as
    /// SimDesigner.Log is for 013): one logger per facade, set up from the "Logger:" appSettings
    /// of the running program. The facades call Logger themselves, so that each entry names their
    /// assembly.
    /// </summary>
    public abstract class AppSettingsLog<TLog>
    {
        protected static readonly ILogger Logger = Create();

        /// <summary>
        /// The log header names the facade's library, as LoggerFactory.Logger records its caller's
        /// assembly.
        /// </summary>
        private static ILogger Create()
        {
            SystemUtils.Assembly = typeof(TLog).Assembly;
            return LoggerFactory.Logger(new Models.Configuration(new NameValueCollection(ConfigurationManager.AppSettings)));
        }

        /// <summary>
        /// Logging failures never reach the caller; they go to Serilog's SelfLog.
        /// </summary>
        protected static void Send(Action write)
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
