/*
 * Copies only BDD.log from the Temp\DeploymentLogs folder under the system root path into the
 * given folder.
 */
using System.IO;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class MDTLogCollector : ILogCollector
    {
        public Enums.LogType LogType => Enums.LogType.MDT;

        public void CollectLogs(string destinationPath)
        {
            var depLoyLogs = Path.Combine(Constants.SYSTEM_ROOT_PATH, "Temp", "DeploymentLogs");
            Utils.SystemUtils.CopyFiles(destinationPath, depLoyLogs, string.Empty, "BDD.log", true, true, true);
        }
    }

}
