/*
 * Copies every file from the SimSW Errors folder under common application data into the given
 * folder; no other source is read.
 */
using System.IO;
using Telravio.Common.Logger.Utils;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class LicenseLogCollector : ILogCollector
    {
        public Enums.LogType LogType => Enums.LogType.LICENSE;

        public void CollectLogs(string destinationPath)
        {
            var simSWErrorFolder = Path.Combine(Constants.COMMON_APP_DATA_PATH, "Zalrevel Medical", "SimSW", "Errors");
            SystemUtils.CopyFiles(destinationPath, simSWErrorFolder, "", "*", true, true, true);
        }
    }
}
