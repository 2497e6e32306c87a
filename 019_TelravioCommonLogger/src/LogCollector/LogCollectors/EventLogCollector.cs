/*
 * Exports recent Windows Application event log entries to JSON through PowerShell and copies the
 * result into the given folder; on other platforms it only logs a warning.
 */
using System.IO;
using System.Diagnostics;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class EventLogCollector : ILogCollector
    {
        public Enums.LogType LogType => Enums.LogType.EVENT;

        public void CollectLogs(string destinationPath)
        {
            if (!Utils.SystemUtils.IsWindows())
            {
                LogCollectorService.Logger.Warn("Platform is not windows; Cannot Proceed.");
                return;
            }

            var outputFilePath = Path.Combine(Path.GetTempPath(), $"WindowsEventsApplications.json");
            // Removing an earlier export first keeps a stale file from being copied when
            // PowerShell writes nothing; deleting a missing file is not an error.
            File.Delete(outputFilePath);

            // Doubles single quotes for the single-quoted PowerShell string, e.g. C:\Temp\a'b
            // becomes C:\Temp\a''b.
            var quotedOutputFilePath = outputFilePath.Replace("'", "''");
            // Takes levels 1 to 3, the critical, error and warning entries, from the last seven
            // days; the doubled braces produce the literal @{...} hashtable.
            var powershell = $"Get-WinEvent -FilterHashtable @{{LogName = 'Application'; Level   = 1, 2, 3 ;  StartTime = (Get-Date).AddDays(-7)}} | ConvertTo-Json | Out-File '{quotedOutputFilePath}'  -Encoding ascii";
            var process = Process.Start("powershell", $"-command \"{powershell}\"");

            // On timeout, the process is left running and nothing is copied.
            if (process.WaitForExit(Constants.DEFAULT_PROCESS_WAIT_TIME_IN_MS))
                Utils.SystemUtils.CopyFiles(destinationPath, Path.GetDirectoryName(outputFilePath), string.Empty, Path.GetFileName(outputFilePath), true, false, true);
            else
                LogCollectorService.Logger.Warn("Failed to collect event info within the alloted time.");
        }
    }
}
