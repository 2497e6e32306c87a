/*
 * Settings either come straight from constructor arguments or are read as raw strings from a
 * NameValueCollection. Each raw string passes through ParseOrDefault, which falls back to a
 * per-setting default when the key is missing or can't be converted. The hook list is a separated
 * string, turned into enum values by ParseHookList. The derived properties combine LogLocation,
 * ApplicationName and FileName into the log directory and full file path, and turn the megabyte
 * size limit into bytes through the Constants helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using Telravio.Common.Logger.Enums;

namespace Telravio.Common.Logger.Models
{
    /// <summary>
    /// Logger settings, either from constructor arguments or from "Logger:" appSettings keys. The
    /// two paths have different defaults: ApplicationName is "TELRAVIO" or "Unknown", and Level is
    /// DEBUG or INFO.
    /// </summary>
    public class Configuration
    {
        #region Logging
        /// <summary>
        /// Both constructors assign this and every other property initializer below, so these
        /// initial values are always replaced.
        /// </summary>
        public string ApplicationName { get; private set; } = "TELRAVIO";
        public string ApplicationVersion { get; private set; } = String.Empty;
        public string LogLocation { get; private set; } = Path.Combine(Path.GetTempPath(), "Zalrevel Simulation", "Logs");
        public LoggingLevel Level { get; private set; }
        /// <summary>
        /// Unlike the other settings, Hooks has a public setter, so it can be replaced after
        /// construction.
        /// </summary>
        public IEnumerable<HookType> Hooks { get; set; }
        public bool EnableAutoCleanUp { get; private set; } = true;
        /// <summary>
        /// Nullable, but both constructors always assign a number (100 unless given).
        /// </summary>
        public int? FileRetentionCount { get; private set; }
        public bool EnableRollingLogsBySize { get; private set; }
        public long RollingLogsFileSizeLimitInMB { get; private set; }

        public bool EnableAsyncLogging { get; private set; }

        public string SessionId { get; private set; }
        public bool OverwriteLog { get; private set; }
        public string FileName { get; private set; }

        /// <summary>
        /// For example, &lt;LogLocation&gt;\TELRAVIO\Log-….json.
        /// </summary>
        public string CompleteLoggingFilePath => Path.Combine(LoggingDirectory, FileName);
        /// <summary>
        /// With the default location and name this is &lt;temp&gt;\Zalrevel
        /// Simulation\Logs\TELRAVIO.
        /// </summary>
        public string LoggingDirectory => Path.Combine(LogLocation, ApplicationName);

        /// <summary>
        /// Read only inside the assembly; it is computed from RollingLogsFileSizeLimitInMB on each
        /// access.
        /// </summary>
        internal long RollingLogsFileSizeLimitInBytes => Constants.GET_BYTES_FROM_MB(RollingLogsFileSizeLimitInMB);
        #endregion


        /// <summary>
        /// Every parameter is optional. Null loggingDirectory, hooks, sessionId or fileName are
        /// replaced by a temp-folder path, an empty hook list, a new GUID and a timestamped name.
        /// </summary>
        public Configuration(
            string applicationName = "TELRAVIO",
            string applicationVersion = "",
            LoggingLevel level = LoggingLevel.Debug,
            bool enableAutoCleanUp = true,
            int fileRetentionCount = 100,
            bool enableRollingLogsBySize = true,
            long rollingLogsFileSizeLimitInMB = 5,
            bool enableAsyncLogging = false,
            bool overwriteLog = false,
            IEnumerable<HookType> hooks = null,
            string loggingDirectory = null,
            string sessionId = null,
            string fileName = null
            )
        {
            this.ApplicationName = applicationName;
            this.ApplicationVersion = applicationVersion;
            this.LogLocation = loggingDirectory ?? Path.Combine(Path.GetTempPath(), "Zalrevel Simulation", "Logs");
            this.Level = level;
            this.EnableAutoCleanUp = enableAutoCleanUp;
            this.FileRetentionCount = fileRetentionCount;
            this.EnableRollingLogsBySize = enableRollingLogsBySize;
            this.RollingLogsFileSizeLimitInMB = rollingLogsFileSizeLimitInMB;
            this.EnableAsyncLogging = enableAsyncLogging;
            this.Hooks = hooks ?? new List<HookType>();
            // Each instance built without a sessionId gets its own GUID, so two Configurations
            // created this way never share a session.
            this.SessionId = sessionId ?? Guid.NewGuid().ToString();
            this.OverwriteLog = overwriteLog;
            // The timestamp is taken from the local clock when the object is built, so the name is
            // fixed for the lifetime of this Configuration.
            this.FileName = fileName ?? "Log-" + DateTime.Now.ToString("yyyyMMddThhmmssZzz") + ".json" ;
        }

        /// <summary>
        /// Missing or unparsable keys take the defaults passed here. Keys are looked up exactly as
        /// written, including "Logger:EnableRollingsLogsBySize" and "Logger:OverWriteLog".
        /// </summary>
        public Configuration(NameValueCollection AppSettings)
        {
            this.ApplicationName = this.ParseOrDefault<string>(AppSettings["Logger:ApplicationName"], "Unknown");
            this.ApplicationVersion = this.ParseOrDefault<string>(AppSettings["Logger:ApplicationVersion"], "Unknown");
            this.LogLocation = this.ParseOrDefault<string>(AppSettings["Logger:LogLocation"], Path.Combine(Path.GetTempPath(), "Zalrevel Simulation", "Logs"));
            // Only an exact member name of LoggingLevel is parsed as an enum. Any other text goes
            // to Convert.ChangeType, and if that throws, Level stays Information.
            this.Level = this.ParseOrDefault<LoggingLevel>(AppSettings["Logger:Level"], LoggingLevel.Information);
            this.EnableAutoCleanUp = this.ParseOrDefault<bool>(AppSettings["Logger:EnableAutoCleanUp"], true);
            // A value such as "abc" makes Convert.ChangeType throw, so the count falls back to
            // 100.
            this.FileRetentionCount = this.ParseOrDefault<int>(AppSettings["Logger:FileRetentionCount"], 100);
            this.EnableRollingLogsBySize = this.ParseOrDefault<bool>(AppSettings["Logger:EnableRollingsLogsBySize"], true);
            this.RollingLogsFileSizeLimitInMB = this.ParseOrDefault<long>(AppSettings["Logger:RollingLogsFileSizeLimitInMB"], 5);
            this.EnableAsyncLogging = this.ParseOrDefault<bool>(AppSettings["Logger:EnableAsyncLogging"], false);
            this.OverwriteLog = this.ParseOrDefault<bool>(AppSettings["Logger:OverWriteLog"], false);
            this.FileName = this.ParseOrDefault<string>(AppSettings["Logger:FileName"], "Log-" + DateTime.Now.ToString("yyyyMMddThhmmssZzz") + ".json");

            // A missing key gives an empty string, which ParseHookList turns into an empty list.
            string hooks = this.ParseOrDefault<string>(AppSettings["Logger:Hooks"], String.Empty);
            this.Hooks = ParseHookList(hooks);
        }

        /// <summary>
        /// Null returns the default at once. An enum T is parsed only when the text is a defined
        /// name; every other T uses Convert.ChangeType, and any exception yields the default. For
        /// string T the text comes back unchanged, so a key set to "" gives "" rather than the
        /// default, while "" for a bool throws and gives the default.
        /// </summary>
        private T ParseOrDefault<T>(string value, T defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            try
            {
                return typeof(T).IsEnum && Enum.IsDefined(typeof(T), value) ? (T)Enum.Parse(typeof(T), value) : (T)Convert.ChangeType(value, typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Each piece between separators is tried with Enum.TryParse; pieces that fail are dropped
        /// without error and duplicates are kept. For "" the split yields one empty piece, which
        /// fails, so the result is an empty list.
        /// </summary>
        private static IEnumerable<HookType> ParseHookList(string value, char seperator = ',')
        {
            var items = new List<HookType>();

            value.Split(seperator)
                .ToList()
                .ForEach(itemString =>
                {
                    if (Enum.TryParse<HookType>(itemString, out var hookItem))
                    {
                        items.Add(hookItem);
                    }
                });

            return items;
        }
    }
}
