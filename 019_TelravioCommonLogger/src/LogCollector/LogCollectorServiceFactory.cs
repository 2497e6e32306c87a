/*
 * Creates collector services that share one command-line source. The first two overloads put a
 * generated file name under a fixed subfolder of the output path, falling back to the default
 * output folder when the path is null. The third passes folder, file name and explorer flag
 * through unchanged and lets the service fill in defaults for nulls.
 */
namespace Telravio.Common.Logger.LogCollector
{
    public class LogCollectorServiceFactory : ILogCollectorServiceFactory
    {
        private readonly Utils.ICommandLine commandLine;
        public LogCollectorServiceFactory(Utils.ICommandLine commandLine)
        {
            this.commandLine = commandLine;
        }

        /// <summary>
        /// Uses the default megabyte limit.
        /// </summary>
        public ILogCollectorService LogCollector(string outputPath, params string[] pathsToCollectFrom)
        {
            return new LogCollectorService(
                outputPath ?? Constants.DEFAULT_OUTPUT_FOR_COLLECTED_LOGS,
                Constants.DEFAULT_MAX_FILE_SIZE_IN_MBS,
                commandLine,
                pathsToCollectFrom
            );
        }
        public ILogCollectorService LogCollector(string outputPath, long maxFileSizeInMBs, params string[] pathsToCollectFrom)
        {
            return new LogCollectorService(
                outputPath ?? Constants.DEFAULT_OUTPUT_FOR_COLLECTED_LOGS,
                maxFileSizeInMBs,
                commandLine,
                pathsToCollectFrom
            );
        }
        public ILogCollectorService LogCollector(
            string outputFolder, string outputFilename,
            long maxFileSizeInMBs,
            bool openExplorerWhenDone,
            params string[] pathsToCollectFrom
        )
        {
            return new LogCollectorService(
                outputFolder, outputFilename,
                maxFileSizeInMBs,
                openExplorerWhenDone,
                commandLine,
                pathsToCollectFrom
            );
        }
    }
}
