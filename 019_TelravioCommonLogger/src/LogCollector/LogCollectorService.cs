/*
 * Gathers diagnostic files into a temporary folder and packs them into one zip report. CollectLogs
 * drives the run: it picks one collector per requested log type and lets each fill a subfolder
 * named after its type, either in sequence or as parallel tasks. It then copies extra caller-given
 * paths and this service's own log files, deletes oversized files and zips the folder. Every
 * constructor replaces the static Logger, which several collectors also write to, so they report
 * through whichever service was built last.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;

using Telravio.Common.Logger.Enums;
using Telravio.Common.Logger.LogCollector.LogCollectors;

namespace Telravio.Common.Logger.LogCollector
{
    /// <summary>
    /// Builds one zipped diagnostic report from a temp gathering folder; an instance is meant for
    /// one CollectLogs run, since the run disposes the shared logger and, once zipped, deletes both
    /// temp folders.
    /// </summary>
    public class LogCollectorService : ILogCollectorService
    {
        /// <summary>
        /// CollectLogs disposes it after the zip step, whether the zip succeeds or fails.
        /// </summary>
        public static ILogger Logger;

        /// <summary>
        /// Full zip path; an -out: argument overrides it for one run without changing this field.
        /// </summary>
        private readonly string destinationPath;
        private readonly long maxFileSize;
        /// <summary>
        /// Only the second constructor sets this, so services built with the first one always open
        /// the file explorer.
        /// </summary>
        private readonly bool openExplorerWhenDone = true;
        private readonly string[] additionalPaths;
        private readonly Utils.ICommandLine commandLine;

        /// <summary>
        /// Rebuilt on each CollectLogs call; the collect methods look collectors up here by type.
        /// </summary>
        private IDictionary<Enums.LogType, ILogCollector> logCollectors;

        internal LogCollectorService(string destinationPath, long maxFileSize, Utils.ICommandLine commandLine, string[] pathsToCollectFrom)
        {
            var destinationFilename = $"report_{{{Guid.NewGuid().ToString()}}}.zip";
            var destinationFolder = Path.Combine(destinationPath, "Zalrevel Report Zipped");
            // Example: a path of C:\out gives C:\out\Zalrevel Report Zipped\report_{<guid>}.zip,
            // where the tripled braces leave literal braces around the GUID.
            this.destinationPath = Path.Combine(destinationFolder, destinationFilename);

            this.maxFileSize = maxFileSize;
            this.additionalPaths = pathsToCollectFrom;
            this.commandLine = commandLine;

            Logger = LoggerFactory.Logger(new Models.Configuration(
                GetType().Name, "", default(Enums.LoggingLevel), true, 100, true, 5L, false, false,
                new Enums.HookType[0], Constants.TEMP_DIRECTORY_FOR_LOG_COLLECTOR, null, null
            ));
        }

        internal LogCollectorService(
            string destinationFolder,
            string destinationFilename,
            long maxFileSize,
            bool openExplorerWhenDone,
            Utils.ICommandLine commandLine,
            string[] pathsToCollectFrom
        )
        {
            // A null folder or name falls back to the default folder and a generated
            // report_{<guid>}.zip; unlike the first constructor, no subfolder is added.
            destinationFolder = destinationFolder ?? Constants.DEFAULT_OUTPUT_FOR_COLLECTED_LOGS;
            destinationFilename = destinationFilename ?? $"report_{{{Guid.NewGuid().ToString()}}}.zip";

            this.destinationPath = Path.Combine(destinationFolder, destinationFilename);
            this.maxFileSize = maxFileSize;
            this.openExplorerWhenDone = openExplorerWhenDone;
            this.additionalPaths = pathsToCollectFrom;
            this.commandLine = commandLine;

            Logger = LoggerFactory.Logger(new Models.Configuration(
                GetType().Name, "", default(Enums.LoggingLevel), true, 100, true, 5L, false, false,
                new Enums.HookType[0], Constants.TEMP_DIRECTORY_FOR_LOG_COLLECTOR, null, null
            ));
        }

        /// <summary>
        /// Per-type collection failures are logged and the run goes on, while a failure in the zip
        /// stage is rethrown after the logger is disposed. The gathering folder must exist before
        /// the collectors write, and extra files must be copied before the size pass and the zip.
        /// </summary>
        public void CollectLogs(List<Enums.LogType> logTypes, bool collectAsynchronously = false)
        {
            Logger.Info("Getting the logs in progress. This process will take some time, Please wait...");

            // Copy Of DestinationPath to make it changable by command.
            var correctDestinationPath = destinationPath;
            // Getting Log Collectors based on LogTypes
            logCollectors = GetLogCollectors(logTypes);

            // Creating llTemp Directory
            Utils.SystemUtils.CreateDirectory(Constants.TEMP_DIRECTORY_FOR_GATHERING_LOGS, true);

            if (collectAsynchronously)
                CollectLogsAsync(logTypes);
            else
                CollectLogsSync(logTypes);

            // This call sits outside the try block, so an exception from these copies reaches the
            // caller before zipping starts and without the logger being disposed.
            CollectLogsFromAdditionalPaths(Constants.TEMP_DIRECTORY_FOR_GATHERING_LOGS, additionalPaths);

            // Log Zip
            Logger.Info("Zipping Logs...");
            try
            {
                // The first argument starting with -out: wins: -out:D:\r\report.zip gives
                // D:\r\report.zip after trimming. If -out: appears only inside another argument,
                // the configured path stays.
                if (commandLine.Cmd.Contains("-out:"))
                {
                    foreach (var item in commandLine.GetCommandLineArgs())
                    {
                        var line = item;
                        if (line.StartsWith("-out:"))
                        {
                            correctDestinationPath = line.Substring("-out:".Length).Trim();
                            break;
                        }
                    }
                }

                // Reduce Log Size
                ReduceLogSize(Constants.TEMP_DIRECTORY_FOR_GATHERING_LOGS, maxFileSize);

                // A failure while zipping is logged and passed on to the caller, and the temp
                // folders are kept so the gathered logs are not lost.
                Utils.SystemUtils.ZipDirectory(correctDestinationPath, Constants.TEMP_DIRECTORY_FOR_GATHERING_LOGS);
            }
            catch (Exception exception)
            {
                Logger.Error($"Error zipping logs: {exception}");
                Logger.Dispose();
                throw;
            }

            // Cleaning up -- dispose logger before deleting
            Logger.Dispose();

            Utils.SystemUtils.DeleteDirectory(Constants.TEMP_DIRECTORY_FOR_GATHERING_LOGS);
            Utils.SystemUtils.DeleteDirectory(Constants.TEMP_DIRECTORY_FOR_LOG_COLLECTOR);

            // Opens the parent of the zip's folder, which is C:\out for the earlier example. With
            // the second constructor or an -out: path, it is one level above the folder that holds
            // the zip.
            if (openExplorerWhenDone)
                Utils.SystemUtils.OpenFileExplorer(Path.GetDirectoryName(Path.GetDirectoryName(correctDestinationPath)));
        }

        public void ReduceLogSize(string pathToLogs, long maxFileSize)
        {
            IgnoreFilesOnSize(pathToLogs, maxFileSize);
        }

        /// <summary>
        /// Types whose LogCollector() returns null are left out, and a repeated type is added once.
        /// The collect methods still walk the full list, so a repeated type runs again, and a type
        /// with no entry throws KeyNotFoundException inside their try blocks, which is logged as an
        /// error.
        /// </summary>
        public IDictionary<Enums.LogType, ILogCollector> GetLogCollectors(List<Enums.LogType> logTypes)
        {
            var newLogCollectors = new Dictionary<Enums.LogType, ILogCollector>();
            foreach (var _logType in logTypes)
            {
                var logCollector = _logType.LogCollector();

                if (!newLogCollectors.ContainsKey(_logType) && logCollector != null)
                    newLogCollectors.Add(_logType, logCollector);
            }

            return newLogCollectors;
        }

        #region Private Methods
        /// <summary>
        /// Subfolders are created on the calling thread before each task starts.
        /// </summary>
        private void CollectLogsAsync(List<Enums.LogType> logTypes)
        {
            var logCollectorTasks = new List<Task>();
            foreach (var logType in logTypes)
            {
                var logCollectorFolder = Path.Combine(Constants.TEMP_DIRECTORY_FOR_GATHERING_LOGS, logType.ToString());
                Utils.SystemUtils.CreateDirectory(logCollectorFolder, false);

                // An exception inside a task is caught and logged per type, as in the sync path.
                var logCollectorTask = Task.Run(() =>
                {
                    try
                    {
                        logCollectors[logType].CollectLogs(logCollectorFolder);
                    }
                    catch (Exception exception)
                    {
                        Logger.Error($"Error Generating Logs for {logType}: {exception}");
                    }
                });
                logCollectorTasks.Add(logCollectorTask);
            }

            // On timeout, unfinished tasks are not cancelled and keep running while zipping
            // proceeds.
            if (!Task.WaitAll(logCollectorTasks.ToArray(), Constants.ASYNC_LOG_COLLECTOR_TIMEOUT))
                Logger.Warn($"Failed to complete tasks in {Constants.ASYNC_LOG_COLLECTOR_TIMEOUT}");
        }

        private void CollectLogsSync(List<Enums.LogType> logTypes)
        {
            foreach (var logType in logTypes)
            {
                Logger.Info($"Getting {logType} Logs In Progress...");
                try
                {
                    var logCollectorFolder = Path.Combine(Constants.TEMP_DIRECTORY_FOR_GATHERING_LOGS, logType.ToString());
                    Utils.SystemUtils.CreateDirectory(logCollectorFolder, false);
                    logCollectors[logType].CollectLogs(logCollectorFolder);
                }
                catch (Exception exception)
                {
                    Logger.Error($"Error Generating Logs for {logType}: {exception}");
                }
                Logger.Info($"{logType} Logs Collection Complete...");
            }
        }

        /// <summary>
        /// Deletes, across all subfolders, each file whose size is at least the limit. Files ending
        /// in Application.evtx or msinfo.nfo, or whose full path contains 3G anywhere, are kept.
        /// With a 5 MB limit, a file of exactly 5 MB is deleted. A null, empty or missing folder is
        /// skipped.
        /// </summary>
        private void IgnoreFilesOnSize(string pathToLogs, long fileSizeInMBs = Constants.DEFAULT_MAX_FILE_SIZE_IN_MBS)
        {
            if (!string.IsNullOrEmpty(pathToLogs) && Directory.Exists(pathToLogs))
            {
                // One try wraps the whole loop, so the first failing file ends the pass and later
                // files stay.
                try
                {
                    foreach (var file in Directory.GetFiles(pathToLogs, "*.*", SearchOption.AllDirectories))
                    {
                        if (!file.EndsWith("Application.evtx") && !file.EndsWith("msinfo.nfo") && !file.Contains("3G"))
                        {
                            var info = new FileInfo(file);
                            var fileSize = info.Length;
                            var maxSize = Constants.GET_BYTES_FROM_MB(fileSizeInMBs);

                            if (fileSize >= maxSize)
                            {
                                File.Delete(file);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    Logger.Error($"Failed to reduce filesize: {exception}");
                }
            }
        }

        private void CollectLogsFromAdditionalPaths(string destinationPath, String[] paths)
        {
            foreach (var pathsFrom in paths)
            {
                Logger.Info("Getting Additional Logs from " + pathsFrom + " In Progress...");
                Utils.SystemUtils.CopyFiles(destinationPath, pathsFrom, "", "*", true, true, true);
                Logger.Info("Getting Additional Logs from " + pathsFrom + " Complete...");
            }

            // Getting LogCollector Logs too!
            Utils.SystemUtils.CopyFiles(destinationPath, Logger.Config.LoggingDirectory, "LogCollector_", "*", true, true, true);
        }
        #endregion
    }
}
