/*
 * Writes the Windows edition name and the installed versions of several products into an indented
 * JSON file, then copies that file into the destination folder. The product list is a fixed table
 * of registry key paths and value names, and each entry is read once per call. The file is built
 * in the system temp folder under a fixed name. On non-Windows platforms the collector logs a
 * warning and writes nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telravio.Common.Logger.Enums;
using Telravio.Common.Logger.Utils;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace Telravio.Common.Logger.LogCollector.LogCollectors
{
    public class VersionsLogCollector : ILogCollector
    {
        /// <summary>
        /// Maps a display label to a registry key path and the value name to read there. The two
        /// SOM entries read DisplayVersion from the same key under the plain SOFTWARE branch and
        /// under WOW6432Node.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, string>> RegLocations = new Dictionary<string, Tuple<string, string>>
        {
        {"TELRAVIO InstructorApplication", new Tuple<string, string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Zalrevel Instructor Application", "VersionNr")},
        {"TELRAVIO InstructorApplication Distribution", new Tuple<string, string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Instructor Application Distribution", "VersionNr")},
        {"TELRAVIO PatientMonitor", new Tuple<string, string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Zalrevel Patient Monitor Application", "VersionNr")},
        {"TELRAVIO PatientMonitor Distribution", new Tuple<string, string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Zalrevel Patient Monitor Distribution", "VersionNr")},
        {"TELRAVIO SimDesigner", new Tuple<string, string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Zalrevel SimDesigner", "VersionNr")},
        {"TELRAVIO SimDesigner Distribution", new Tuple<string, string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\Zalrevel SimDesigner Distribution", "VersionNr")},
        {"TELRAVIO SOM x86", new Tuple<string, string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\SimSW SAPS SOM install", "DisplayVersion")},
        {"TELRAVIO SOM x64", new Tuple<string, string>(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\SimSW SAPS SOM install", "DisplayVersion")}
        };
        public LogType LogType { get { return LogType.VERSIONS; } }

        public void CollectLogs(string destinationPath)
        {
            if (!SystemUtils.IsWindows())
            {
                LogCollectorService.Logger.Warn("Platform is not windows; Cannot Proceed.");
                return;
            }

            var initialPath = Path.Combine(Path.GetTempPath(), "TELRAVIOVersions.json");
            // File.Delete does not throw when the file is absent, so a first run proceeds normally
            // while output from an earlier run is removed.
            File.Delete(initialPath);
            var caption = string.Empty;
            var windowersClass = "select * from Win32_OperatingSystem";

            // Only the first Win32_OperatingSystem result is used. If the query returns none,
            // "Windows" is recorded as an empty string.
            foreach (System.Management.ManagementObject queryObj in new System.Management.ManagementObjectSearcher(windowersClass).Get())
            {
                caption = queryObj["Caption"] as string;
                break;
            }

            var versions = new Dictionary<string, string>();
            versions["Windows"] = caption;

            foreach (var entry in RegLocations)
            {
                // Registry.GetValue returns the empty-string default when the value name is
                // missing but null when the key itself is absent, so a product that is not
                // installed appears as null in the JSON.
                versions[entry.Key] = (string)Registry.GetValue(entry.Value.Item1, entry.Value.Item2, string.Empty);
            }

            using (var fs = File.Create(initialPath))
            {
                // UTF8Encoding(false) omits the byte-order mark, so the file begins directly with
                // the JSON opening brace.
                using (StreamWriter streamWriter = new StreamWriter(fs, new System.Text.UTF8Encoding(false)))
                {
                    streamWriter.Write(JsonConvert.SerializeObject(versions, Formatting.Indented));
                }
            }

            SystemUtils.CopyFiles(destinationPath, Path.GetDirectoryName(initialPath), string.Empty, Path.GetFileName(initialPath));
        }
    }
}
