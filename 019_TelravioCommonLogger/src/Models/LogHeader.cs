/*
 * Captures a snapshot of process, runtime, machine, user and network facts when an instance is
 * constructed. Every value is copied from SystemUtils static properties or from NetworkUtils at
 * that moment and is not refreshed afterwards, so a header describes the moment it was created.
 */
using System;
using System.Collections.Generic;
using Telravio.Common.Logger.Utils;
using Telravio.Common.Logger.Utils.Models;

namespace Telravio.Common.Logger.Models
{
    public class LogHeader
    {
        public DateTime TimeStamp { get; set; }
        public string AssemblyName { get; set; }
        public Version AssemblyVersion { get; set; }
        public string ApplicationVersion { get; set; }
        public long ProcessId { get; set; }
        public string DotnetVersion { get; set; }
        public string MachineName { get; set; }
        public int ProcessorCount { get; set; }
        public string OsVersion { get; set; }
        public bool Is64BitOperatingSystem { get; set; }
        public bool Is64BitProcess { get; set; }
        public long WorkingSet { get; set; }
        public string CommandLine { get; set; }
        public string UserName { get; set; }
        public string UserDomainName { get; set; }
        public IList<NetworkInfo> LocalNetwork { get; set; }

        public LogHeader()
        {
            // Stored in UTC, unlike the local-time file name timestamp in Configuration.
            this.TimeStamp = DateTime.UtcNow;
            // If SystemUtils.Assembly has not been set yet, this falls back to the SystemUtils
            // namespace, and AssemblyVersion on the next line becomes null.
            this.AssemblyName = SystemUtils.Namespace;
            this.AssemblyVersion = SystemUtils.AssemblyVersion;
            this.ProcessId = SystemUtils.ProcessId;
            this.DotnetVersion = SystemUtils.DotnetVersion;
            this.MachineName = SystemUtils.MachineName;
            this.ProcessorCount = SystemUtils.ProcessorCount;
            this.OsVersion = SystemUtils.OsVersion;
            this.Is64BitOperatingSystem = SystemUtils.Is64BitOperatingSystem;
            this.Is64BitProcess = SystemUtils.Is64BitProcess;
            // Working set in bytes at construction time only.
            this.WorkingSet = SystemUtils.WorkingSet;
            this.CommandLine = SystemUtils.CommandLine;
            this.UserName = SystemUtils.UserName;
            this.UserDomainName = SystemUtils.UserDomainName;
            // Enumerates the network adapters anew on every construction, so creating headers
            // often repeats that work.
            this.LocalNetwork = NetworkUtils.GetNetworkInformation();
        }

    }
}
