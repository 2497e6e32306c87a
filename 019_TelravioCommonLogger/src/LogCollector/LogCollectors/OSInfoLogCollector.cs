/*
 * Reads operating system details through a WMI query and writes them as one log entry through a
 * dedicated logger in the collector temp folder. It then copies that file into the given folder.
 * Outside Windows it logs a warning and returns.
 */
using System;
using System.Management;
using Telravio.Common.Logger.Utils.Models;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class OSInfoLogCollector : ILogCollector
    {
        public Enums.LogType LogType => Enums.LogType.OS_INFO;

        public void CollectLogs(string destinationPath)
        {
            if (!Utils.SystemUtils.IsWindows())
            {
                LogCollectorService.Logger.Warn("Platform is not windows and OSInfoLogCollector uses WMI Queries; Cannot Proceed.");
                return;
            }

            // The name "WMI_os" lets the copy below find this file by that pattern; the service
            // deletes this temp folder after zipping.
            var configuration = new Models.Configuration(
                loggingDirectory: Constants.TEMP_DIRECTORY_FOR_LOG_COLLECTOR,
                fileName: "WMI_os"
            );
            var WMILogger = LoggerFactory.Logger(configuration);

            // A failing query throws out of this method, and the service logs it under this type.
            var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
            var osInfo = new OSInfo();
            // Each returned instance overwrites the fields, so only the last one is logged, and
            // with no instances a default OSInfo is logged. Convert turns a null property into 0,
            // false or an empty string instead of throwing.
            foreach (ManagementObject obj in searcher.Get())
            {
                osInfo.CountryCode = Convert.ToUInt32(obj.Properties["CountryCode"].Value);
                osInfo.DataExecutionPrevention_Available = Convert.ToBoolean(obj.Properties["DataExecutionPrevention_Available"].Value);
                osInfo.DataExecutionPrevention_32BitApplications = Convert.ToBoolean(obj.Properties["DataExecutionPrevention_32BitApplications"].Value);
                osInfo.DataExecutionPrevention_Drivers = Convert.ToBoolean(obj.Properties["DataExecutionPrevention_Drivers"].Value);
                osInfo.DataExecutionPrevention_SupportPolicy = Convert.ToUInt32(obj.Properties["DataExecutionPrevention_SupportPolicy"].Value);
                osInfo.Distributed = Convert.ToBoolean(obj.Properties["Distributed"].Value);
                osInfo.EncryptionLevel = Convert.ToUInt32(obj.Properties["EncryptionLevel"].Value);
                osInfo.FreePhysicalMemory = Convert.ToUInt32(obj.Properties["FreePhysicalMemory"].Value);
                osInfo.FreeSpaceInPagingFiles = Convert.ToUInt32(obj.Properties["FreeSpaceInPagingFiles"].Value);
                osInfo.FreeVirtualMemory = Convert.ToUInt32(obj.Properties["FreeVirtualMemory"].Value);
                // Both dates stay as the raw WMI strings; nothing parses them here.
                osInfo.InstallDate = Convert.ToString(obj.Properties["InstallDate"].Value);
                osInfo.LocalDateTime = Convert.ToString(obj.Properties["LocalDateTime"].Value);
                osInfo.TotalSwapSpaceSize = Convert.ToUInt32(obj.Properties["TotalSwapSpaceSize"].Value);
                osInfo.TotalVirtualMemorySize = Convert.ToUInt32(obj.Properties["TotalVirtualMemorySize"].Value);
                osInfo.TotalVisibleMemorySize = Convert.ToUInt32(obj.Properties["TotalVisibleMemorySize"].Value);
                osInfo.MaxProcessMemorySize = Convert.ToString(obj.Properties["MaxProcessMemorySize"].Value);
                osInfo.MaxNumberOfProcesses = Convert.ToUInt32(obj.Properties["MaxNumberOfProcesses"].Value);
                osInfo.Organization = Convert.ToString(obj.Properties["Organization"].Value);
            }
            WMILogger.Info("OS.INFO", customEventData: osInfo);
            // Disposed before the copy so the logger is finished with its folder when CopyFiles
            // reads it.
            WMILogger.Dispose();
            Utils.SystemUtils.CopyFiles(destinationPath, configuration.LoggingDirectory, string.Empty, "WMI_os", true, false, true);

        }
    }
}
