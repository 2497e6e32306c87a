/*
 * Builds the Serilog file pipeline that a Configuration describes, installs it as the process-wide
 * Log.Logger, and only then creates the Logger that captures it. Each call replaces the global
 * pipeline without disposing the previous one. The file sink's lifecycle hooks are assembled from
 * Configuration.Hooks, with encryption placed first and header writing chained after it.
 */
using Telravio.Common.Logger.Enums;
using Telravio.Common.Logger.Models;
using Telravio.Common.Logger.Utils;
using Telravio.Common.Logger.Utils.Hooks;
using Newtonsoft.Json;
using Serilog;
using Serilog.Sinks.File;
using Serilog.Templates;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Telravio.Common.Logger
{
    public static class LoggerFactory
    {
        public static ILogger Logger(Configuration configuration = null)
        {
            // Records the assembly that called this factory in static state on SystemUtils.
            SystemUtils.Assembly = Assembly.GetCallingAssembly();

            if (configuration == null)
            {
                // Defaults, given positionally: the application name is TELRAVIO, the level is DEBUG,
                // and the flags and counts (100, 5) follow the order of the Configuration
                // constructor.
                configuration = new Configuration(
                    "TELRAVIO",
                    "",
                    LoggingLevel.Debug,
                    true,
                    100,
                    true,
                    5,
                    false,
                    false,
                    null,
                    null,
                    null,
                    null
                    );
            }

            // Order matters here: the Logger constructor copies Log.Logger, which ConfigureLogger
            // has just replaced.
            ConfigureLogger(configuration);
            return new Logger(configuration);
        }

        private static void ConfigureLogger(Configuration configuration)
        {
            // Makes sure the log folder exists before the old file is checked and before the sink
            // opens it.
            SystemUtils.CreateDirectory(configuration.LoggingDirectory);

            // Deleted before the sink opens the file; rolled files with a size suffix are left in
            // place.
            if (configuration.OverwriteLog && File.Exists(configuration.CompleteLoggingFilePath))
            {
                File.Delete(configuration.CompleteLoggingFilePath);
            }

            var logger = new LoggerConfiguration();
            logger.MinimumLevel.Is(configuration.Level.SerilogLoggingLevel());
            // Serilog treats a null retention limit as keeping every rolled file, so with auto
            // clean-up off nothing is deleted.
            int? fileRetentionCount = configuration.EnableAutoCleanUp ? configuration.FileRetentionCount : (int?)null;

            // The two branches differ only in the Async wrapper, which moves file writes onto a
            // background worker so logging calls return before the disk write. Events still queued
            // are written when the pipeline is closed and flushed.
            if (!configuration.EnableAsyncLogging)
            {
                logger.WriteTo.File(
                    formatter: new ExpressionTemplate(Constants.LOG_EVENT_ENTRY_FORMAT),
                    path: configuration.CompleteLoggingFilePath,
                    shared: false,
                    rollingInterval: RollingInterval.Infinite,
                    hooks: GetHooks(configuration),
                    rollOnFileSizeLimit: configuration.EnableRollingLogsBySize,
                    fileSizeLimitBytes: configuration.RollingLogsFileSizeLimitInBytes,
                    retainedFileCountLimit: fileRetentionCount
                 );
            }
            else
            {
                logger.WriteTo.Async(FileLogging => FileLogging.File(
                    formatter: new ExpressionTemplate(Constants.LOG_EVENT_ENTRY_FORMAT),
                    path: configuration.CompleteLoggingFilePath,
                    shared: false,
                    rollingInterval: RollingInterval.Infinite,
                    hooks: GetHooks(configuration),
                    rollOnFileSizeLimit: configuration.EnableRollingLogsBySize,
                    fileSizeLimitBytes: configuration.RollingLogsFileSizeLimitInBytes,
                    retainedFileCountLimit: fileRetentionCount
                    ));
            }


            Log.Logger = logger.CreateLogger();
        }

        private static FileLifecycleHooks GetHooks(Configuration configuration)
        {
            FileLifecycleHooks hooks = null;
            // Encryption is checked outside the loop so it always starts the chain, whatever its
            // position in the list.
            if (configuration.Hooks.Contains(HookType.ENCRYPTION_HOOK))
            {
                hooks = new StreamEncryptionHook();
            }

            //Prepare the log header to store the app version
            var logHeader = new LogHeader()
            {
                ApplicationVersion = configuration.ApplicationVersion
            };

            foreach (var hook in configuration.Hooks)
            {
                switch(hook)
                {
                    case HookType.HEADER_WRITER_HOOK:
                        {
                            // Serialization is passed as a delegate, so the header text is
                            // produced when the hook asks for it rather than at this point.
                            FileLifecycleHooks headerWriterHook = new HeaderWriterHook(() => JsonConvert.SerializeObject(logHeader), isEncrypt: false);
                            // Then chains the hooks, so the header hook receives the stream
                            // returned by the hook before it; each HEADER_WRITER_HOOK entry in the
                            // list adds one header hook.
                            hooks = hooks == null ? headerWriterHook : hooks.Then(headerWriterHook); // Adding to existing hook will likely add a delay & another IO cycle
                        }
                        break;
                }
            }

            // Returns null when no hook applies, and the file sink treats null as having no hooks.
            return hooks;
        }
    }
}
