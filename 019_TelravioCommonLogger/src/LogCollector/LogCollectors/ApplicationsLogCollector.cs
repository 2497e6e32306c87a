/*
 * Copies logs and settings of several related desktop applications into the given folder, reading
 * each source through SystemUtils.CopyFiles with its own name string and file pattern. Per-user
 * sources sit under the temp and app-data paths, and shared ones under common app data and program
 * files. The TELRAVIO folders each get their own subfolder in the destination.
 */
using System.IO;
using System.Collections.Generic;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class ApplicationsLogCollector : ILogCollector
    {
        public Enums.LogType LogType => Enums.LogType.APPLICATIONS;

        /// <summary>
        /// Built once when the type is first used, so the temp path is read at that moment rather
        /// than on each call.
        /// </summary>
        private static readonly IList<string> APPLICATIONS_LOGS = new List<string>
        {
            Path.Combine(Path.GetTempPath(), "SimSW", "ClientLogs"),
            Path.Combine(Path.GetTempPath(), "Zalrevel Simulation Setup Assistant", "Logs"),
            Path.Combine(Path.GetTempPath(), "SimStore2020", "Logs"),
            Path.Combine(Path.GetTempPath(), "ZalrevelScenarioCloud", "Logs"),
            Path.Combine(Path.GetTempPath(), "Zalrevel Simulation", "Logs"),
            Path.Combine(Path.GetTempPath(), "Zalrevel Simulation", "Smalldump")
        };

        private static readonly IList<string> CONFIG_LOGS = new List<string>
        {
            Path.Combine(Constants.APP_DATA_PATH, "Zalrevel Network Configuration", "Logs"),
            Path.Combine(Constants.APP_DATA_PATH, "Zalrevel Network Configuration", "WRN500")
        };

        /// <summary>
        /// No source folder is checked for existence here; that is left to CopyFiles.
        /// </summary>
        public void CollectLogs(string destinationPath)
        {
            foreach (var appLogs in APPLICATIONS_LOGS)
            {
                Utils.SystemUtils.CopyFiles(destinationPath, appLogs, "", "*", true, true, true);
            }
            foreach (var configlogs in CONFIG_LOGS)
            {
                Utils.SystemUtils.CopyFiles(destinationPath, configlogs, "3GClient_", "*", true, false, true);
            }

            var manikinUpdateLogPath = Path.Combine(Constants.APP_DATA_PATH, "zalrevel manikin update", "Logs");
            Utils.SystemUtils.CopyFiles(destinationPath, manikinUpdateLogPath, "ManikinUpdate_", "*", true, false, true);

            var simManLogPath = Path.Combine(Constants.APP_DATA_PATH, "SimMan 3G Configuration Tool", "Logs");
            Utils.SystemUtils.CopyFiles(destinationPath, simManLogPath, "3GUpdate_", "*", true, false, true);

            // TELRAVIO config folder
            var configFolders = new Dictionary<string, string>
            {
                { "Optimization", string.Empty },
                { "Config", string.Empty },
                { "Data", string.Empty },
                { "Features", string.Empty },
                { "Plugins", "*.json" }
            };
            // Each key names both the source folder and a destination subfolder, e.g. Config is
            // copied from the common app data Zalrevel Medical\TELRAVIO\Config folder into Config
            // under the destination. The value is the file pattern, which only Plugins sets, to
            // *.json.
            foreach (var folder in configFolders)
            {
                var folderPath = Path.Combine(Constants.COMMON_APP_DATA_PATH, "Zalrevel Medical", "TELRAVIO", folder.Key);
                Utils.SystemUtils.CopyFiles(
                    Path.Combine(destinationPath, folder.Key),
                    folderPath,
                    "Client_", folder.Value, true, false, true
                );
            }

            // Getting SimViewer Configs
            var simViewerPath = Path.Combine(Constants.COMMON_APP_DATA_PATH, "SimVentures", "SimViewer");
            // Only files matching *SimViewer_* are taken from the SimViewer folder.
            Utils.SystemUtils.CopyFiles(destinationPath, simViewerPath, "SV_", "*SimViewer_*", true, false, true);

            // Getting SimConnector Logs
            var simConnectorPath = Path.Combine(Constants.COMMON_APP_DATA_PATH, "B-Line Medical", "Meteor.Zalrevel.Telravio.UiPlugin", "Logs");
            Utils.SystemUtils.CopyFiles(destinationPath, simConnectorPath, "SC_", "*", true, false, true);

            // Getting ASLConnector logs
            var aslConnectorPath = Path.Combine(Constants.PROGRAM_FILES_PATH, "IngMar Medical", "ASLConnector", "Logs");
            Utils.SystemUtils.CopyFiles(destinationPath, aslConnectorPath, "Client_ASL5000_", "*", true, false, true);

            // Connectifi Installation Logs
            Utils.SystemUtils.CopyFiles(destinationPath, Path.GetTempPath(), "Connectify_", "ConnectifyUnicodeInstall.txt", true, false, true);

            // BLEQcpr Logs - Temp
            Utils.SystemUtils.CopyFiles(destinationPath, Path.GetTempPath(), string.Empty, "*BLEQcprLog_*", true, false, true);

            // BLEQcpr Logs - AppData
            Utils.SystemUtils.CopyFiles(
                destinationPath, Path.Combine(Constants.COMMON_APP_DATA_PATH, "Zalrevel Medical", "BLEQcpr", "Logs"),
                string.Empty, "*BLEQcprLog_*", false, false, true
            );
        }
    }
}
