/*
 * Reads the computer's name, manufacturer, model and SKU through WMI and logs them as one entry
 * through a dedicated logger that writes a WMI_system file. It then copies that file into the
 * given folder. Outside Windows it logs a warning and returns.
 */
using System.Management;
using Telravio.Common.Logger.Utils.Models;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class SystemInfoLogCollector : ILogCollector
    {
        public Enums.LogType LogType => Enums.LogType.SYSTEM_INFO;

        public void CollectLogs(string destinationPath)
        {
            if (!Utils.SystemUtils.IsWindows())
            {
                LogCollectorService.Logger.Warn("Platform is not windows and OSInfoLogCollector uses WMI Queries; Cannot Proceed.");
                return;
            }

            var configuration = new Models.Configuration(
                loggingDirectory: Constants.TEMP_DIRECTORY_FOR_LOG_COLLECTOR,
                fileName: "WMI_system"
            );
            var WMILogger = LoggerFactory.Logger(configuration);

            var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
            var osInfo = new SystemInfo();
            // The last returned instance wins; the null-conditional chain turns a null value into
            // a null field instead of an exception.
            foreach (ManagementObject obj in searcher.Get())
            {
                osInfo.Name = obj?.Properties["Name"]?.Value?.ToString();
                osInfo.Manufacturer = obj?.Properties["Manufacturer"]?.Value?.ToString();
                osInfo.Model = obj?.Properties["Model"]?.Value?.ToString();
                osInfo.SKU = obj?.Properties["SystemSKUNumber"]?.Value?.ToString();
            }

            WMILogger.Info("SYSTEM.INFO", customEventData: osInfo);
            // Disposed before the copy reads the temp folder, which the service deletes after
            // zipping.
            WMILogger.Dispose();
            Utils.SystemUtils.CopyFiles(destinationPath, configuration.LoggingDirectory, string.Empty, "WMI_system", true, false, true);
        }
    }

}
