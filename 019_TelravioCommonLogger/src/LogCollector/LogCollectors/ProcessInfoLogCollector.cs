/*
 * Saves the output of tasklist, run through cmd, to a temp text file and copies it into the given
 * folder; outside Windows it only logs a warning.
 */
using System.Diagnostics;
using System.IO;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class ProcessInfoLogCollector : ILogCollector
    {
        public Enums.LogType LogType => Enums.LogType.PROCESS_INFO;

        public void CollectLogs(string destinationPath)
        {
            if (!Utils.SystemUtils.IsWindows())
            {
                LogCollectorService.Logger.Warn("Platform is not windows; Cannot Proceed.");
                return;
            }

            string filePath = Path.Combine(Path.GetTempPath(), "TELRAVIO_process_info.txt");
            File.Delete(filePath);

            // The quotes keep a temp path that contains spaces intact in the redirect.
            var arguments = $"/C tasklist>\"{filePath}\"";


            var process = Process.Start("cmd", arguments);
            // A timeout leaves nothing copied, and the delete above keeps an older list from being
            // copied instead.
            if (process.WaitForExit(Constants.DEFAULT_PROCESS_WAIT_TIME_IN_MS))
                Utils.SystemUtils.CopyFiles(destinationPath, Path.GetDirectoryName(filePath), string.Empty, Path.GetFileName(filePath), true, false, true);
            else
                LogCollectorService.Logger.Warn("Failed to collect process info within the alloted time.");
        }
    }
}
