/*
 * Creates log collector services from an output location and source folders. The overloads add a
 * size cap in megabytes, an explicit output file name and a flag for opening Explorer when done.
 */
namespace Telravio.Common.Logger.LogCollector
{
    public interface ILogCollectorServiceFactory
    {
        ILogCollectorService LogCollector(string outputPath, params string[] pathsToCollectFrom);

        ILogCollectorService LogCollector(string outputPath, long maxFileSizeInMBs, params string[] pathsToCollectFrom);

        ILogCollectorService LogCollector(string outputFolder, string outputFilename, long maxFileSizeInMBs, bool openExplorerWhenDone, params string[] pathsToCollectFrom);
    }
}
