/*
 * Copies every file in the temp folder matching *Install.txt into the given folder, passing
 * "Installation_" along with it.
 */
using System.IO;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class InstallationLogCollector : ILogCollector
    {
        public Enums.LogType LogType => Enums.LogType.INSTALLATION;

        public void CollectLogs(string destinationPath)
        {
            Utils.SystemUtils.CopyFiles(destinationPath, Path.GetTempPath(), "Installation_", "*Install.txt", true, true, true);
        }
    }
}
