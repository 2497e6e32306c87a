/*
 * Operating system description. The seven expression-bodied properties read the live environment
 * on every access. The remaining settable properties are plain storage whose names follow the
 * Win32_OperatingSystem WMI class; nothing in this class fills them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;


namespace Telravio.Common.Logger.Utils.Models
{
    public class OSInfo
    {
        public string OSPlatform => Environment.OSVersion.Platform.ToString();
        public string OSVersion => Environment.OSVersion.VersionString.ToString();
        /// <summary>
        /// StandardName returns the standard-time name even while daylight saving is in effect.
        /// </summary>
        public string OSTimeZone => TimeZoneInfo.Local.StandardName.ToString();
        /// <summary>
        /// The culture of the thread reading the property, which can differ between threads;
        /// OSLanguage below is the installed UI culture instead.
        /// </summary>
        public string Locale => Thread.CurrentThread.CurrentCulture.ToString();
        public string OSLanguage => CultureInfo.InstalledUICulture.Name;
        /// <summary>
        /// Root of the system directory, for example "C:\".
        /// </summary>
        public string SystemDrive => Path.GetPathRoot(Environment.SystemDirectory);
        public string SystemDirectory => Constants.SYSTEM_ROOT_PATH;
        public uint CountryCode { set; get; }
        public bool DataExecutionPrevention_Available { set; get; }
        public bool DataExecutionPrevention_32BitApplications { set; get; }
        public bool DataExecutionPrevention_Drivers { set; get; }
        public uint DataExecutionPrevention_SupportPolicy { set; get; }
        public bool Distributed { set; get; }
        public uint EncryptionLevel { set; get; }
        public uint FreePhysicalMemory { set; get; }
        public uint FreeSpaceInPagingFiles { set; get; }
        public uint FreeVirtualMemory { set; get; }
        /// <summary>
        /// Kept as the raw string rather than a parsed DateTime; the same holds for LocalDateTime.
        /// </summary>
        public string InstallDate { set; get; }
        public string LocalDateTime { set; get; }
        public string MaxProcessMemorySize { set; get; }
        public uint MaxNumberOfProcesses { set; get; }
        public string Organization { set; get; }
        public uint TotalSwapSpaceSize { set; get; }
        public uint TotalVirtualMemorySize { set; get; }
        public uint TotalVisibleMemorySize { set; get; }
    }
}
