/*
 * Plain record for one process: its name, description, executable path and memory figures as
 * 64-bit values, with no behavior.
 */
namespace Telravio.Common.Logger.Utils.Models
{
    // https://stackoverflow.com/questions/3005972/how-can-i-get-a-list-of-all-running-processes-in-c
    public class ProcInfo
    {
        public string Process { set; get; }
        public string Description { set; get; }
        public string ExecPath { set; get; }

        public long AllocatedPagedMemory { set; get; }
        public long AllocatedNonPagedMemory { set; get; }
        public long AllocatedPhysicalMemory { set; get; }
        public long PeakPhysicalMemory { set; get; }
        public long PeakUsedMemory { set; get; }
    }
}
