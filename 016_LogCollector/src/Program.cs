/*
 * Runs a console log collection: it reads prefixed switches for an output folder, a file and a
 * show flag, then loads the base log and config folders from the configuration store. Folders
 * whose values differ from the defaults on their option attributes go to the collector as extra
 * folders. The collector comes from the factory that Main creates before calling
 * GenerateTELRAVIOLogs, and any exception from the collection is printed instead of rethrown.
 */
using Telravio.Common.Configs;
using Telravio.Common.Logger.Enums;
using Telravio.Common.Logger.LogCollector;
using Telravio.Common.Logger.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Telravio.Common.ConfigsStore.Core;

namespace LogCollector
{
    static class Program
    {
        private static ILogCollectorServiceFactory LOG_COLLECTOR_SERVICE_FACTORY;
        /// <summary>
        /// Each switch matches by prefix, and its value is the rest of the argument, trimmed; for
        /// example, -file:out.zip gives out.zip.
        /// </summary>
        private const string ARG_FOLDER = "-folder:";
        private const string ARG_FILE = "-file:";
        private const string ARG_SHOW = "-show:";

        static void Main(string[] args)
        {
            LOG_COLLECTOR_SERVICE_FACTORY = new LogCollectorServiceFactory(new CommandLine());
            GenerateTELRAVIOLogs();
        }

        private static void GenerateTELRAVIOLogs()
        {
            string customFolder = null;
            string customFile = null;
            bool show = true;
            // Reads the process's own arguments, not Main's args, so the first element is the
            // program path, which matches no prefix. If a switch is repeated, the last one wins.
            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (arg.StartsWith(ARG_FOLDER))
                {
                    customFolder = arg.Substring(ARG_FOLDER.Length).Trim();
                }
                if (arg.StartsWith(ARG_FILE))
                {
                    customFile = arg.Substring(ARG_FILE.Length).Trim();
                }
                if (arg.StartsWith(ARG_SHOW))
                {
                    // bool.Parse accepts only true or false, in any letter case; any other text
                    // throws here, before the try below.
                    show = bool.Parse(arg.Substring(ARG_SHOW.Length).Trim());
                }
            }
            var configStore = new ConfigStore(null, null);
            var config = configStore.Build<SharedConfigurations.IBaseFolders>();
            List<string> customConfigFolders = new List<string>();
            string logFolder = config.LogFolder?.ToString();
            string configFolder = config.ConfigFolder?.ToString();
            var logFolderAttribute = typeof(SharedConfigurations.IBaseFolders)
                .GetProperty(nameof(SharedConfigurations.IBaseFolders.LogFolder))
                .GetCustomAttribute(typeof(OptionAttribute)) as OptionAttribute;
            var configFolderAttribute = typeof(SharedConfigurations.IBaseFolders)
                .GetProperty(nameof(SharedConfigurations.IBaseFolders.ConfigFolder))
                .GetCustomAttribute(typeof(OptionAttribute)) as OptionAttribute;
            string defaultLogFolder = Environment.ExpandEnvironmentVariables(logFolderAttribute?.DefaultValue?.ToString());
            string defaultConfigFolder = Environment.ExpandEnvironmentVariables(configFolderAttribute?.DefaultValue?.ToString());
            // A folder counts as custom only when its configured value differs from the attribute
            // default after the environment variables in that default are expanded, so the
            // collector gets only overridden folders.
            if (logFolder != defaultLogFolder)
            {
                customConfigFolders.Add(config.LogFolder);
            }
            if (configFolder != defaultConfigFolder)
            {
                customConfigFolders.Add(config.ConfigFolder);
            }
            ILogCollectorService collector = LOG_COLLECTOR_SERVICE_FACTORY.LogCollector(
                customFolder,
                customFile,
                4,
                show,
                customConfigFolders.ToArray()
            );
            List<Telravio.Common.Logger.Enums.LogType> logtypes = new List<Telravio.Common.Logger.Enums.LogType>() 
            { 
                LogType.APPLICATIONS, 
                LogType.EVENT, 
                LogType.INSTALLATION, 
                LogType.MDT, 
                LogType.LICENSE, 
                LogType.PROCESS_INFO, 
                LogType.OS_INFO,
                LogType.SYSTEM_INFO,
                LogType.VERSIONS
            };
            try
            {
                collector.CollectLogs(logtypes, true);
            }
            catch (Exception ex)
            {
                // The exception is written to the console and not rethrown, so the process still
                // ends normally.
                Console.WriteLine($"Failed to collect logs. Exception: {ex}");
            }
        }
    }
}
