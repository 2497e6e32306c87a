/*
 * Resolves the paths, registry values and folder names the designer uses to find helper
 * executables, documentation and temporary scenario storage. Most path properties try a location
 * relative to the running program first and fall back to a machine-wide registry value, swallowing
 * any exception so callers get a string instead of a failure. The temporary-session id is created
 * on first read and then shared by every folder path built from it, so those paths agree for the
 * rest of the process.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using SimDesigner.Resources;

namespace SimDesigner
{
    public static class Params
    {
        //Number of bytes to upload to storage between ticks.
        internal static long StorageChunk { get { return (1024 * 1024) * 5; } }

        /// <summary>
        /// Built once by the static initializer when the class is first used, so the localized text
        /// is fixed at that moment; an exception here would make every Params member fail with a
        /// type-initialization error.
        /// </summary>
        internal static string CtgPresetSuffix = String.Format(" ({0})", Localization.PatchScenarioToTheme(Application.ZalrevelResponse_DefinedInScenario));
        internal static string CtgPresetFilename = "CtgPresets.xml";

        /// <summary>
        /// Splits the path at its last backslash: "HKEY_LOCAL_MACHINE\\Software\\X\\Name" reads
        /// value "Name" under key "...\\Software\\X". A missing key gives null, while a missing
        /// value gives the "" default, so callers see either.
        /// </summary>
        internal static string GetRegValue(string fullPath)
        {
            object val = Registry.GetValue(System.IO.Path.GetDirectoryName(fullPath), System.IO.Path.GetFileName(fullPath), "");
            return val != null ? val.ToString() : null;
        }

        internal static string DocumentationViewerPath
        {
            get
            {
                try
                {
                    // The fallback runs when the first read throws or finds no value.
                    // If both reads fail, the outer catch makes the result "".
                    try
                    {
                        string launchPath = GetRegValue("HKEY_LOCAL_MACHINE\\Software\\Zalrevel Medical\\Zalrevel Documentation Viewer\\LaunchPath");
                        if (String.IsNullOrEmpty(launchPath))
                            throw new FileNotFoundException();
                        return launchPath;
                    }
                    catch //if installed in another version of the documentationviewer then the newer windows installer will still only have the extracted version. as such it will not leverage the auto-update functionality but rely on the windows installer of the SimDesigner who has the href.
                    {
                        // The fallback yields the registry folder plus separator plus executable
                        // name; with no folder value, concatenation treats null as empty and only
                        // "\\DocumentationViewer.exe" remains.
                        return GetRegValue("HKEY_LOCAL_MACHINE\\Software\\Zalrevel Medical\\Zalrevel Documentation Viewer\\Path") + Path.DirectorySeparatorChar + "DocumentationViewer.exe";
                    }
                }
                catch (Exception)
                {
                }

                return "";
            }
        }

        internal static string ScenarioEditorPath
        {
            get
            {
                string path = "";
                try
                {
                    path = "External\\ScenarioEditor\\ScenarioEditor.exe";
                    string start = AppDomain.CurrentDomain.BaseDirectory;
                    string find = "simdesigner";
                    // The prefix ends just before the last "simdesigner" in the base folder,
                    // matched case-insensitively: for "C:\\Work\\SimDesigner\\bin\\" the index is
                    // 8, giving "C:\\Work\\External\\ScenarioEditor\\ScenarioEditor.exe". With no
                    // match the index is -1, Substring throws, and the relative path assigned
                    // above is returned.
                    path = start.Substring(0, start.ToLowerInvariant().LastIndexOf(find)) + path;

                    if (!File.Exists(path))
                        path = GetRegValue("HKEY_LOCAL_MACHINE\\Software\\Zalrevel Medical\\SimDesigner\\ScenarioEditor");
                }
                catch (Exception)
                {
                }

                return path;
            }
        }

        internal static string TrendEditorPath
        {
            get
            {
                string path = "";
                try
                {
                    path = "simdesigner-trend-editor\\TrendEditor\\bin\\Debug\\TrendEditor.exe";
                    string start = AppDomain.CurrentDomain.BaseDirectory;
                    string find = "simdesigner";
                    // Unlike the scenario editor lookup this uses the first "simdesigner", so for
                    // "C:\\simdesigner\\simdesigner\\bin\\" the prefix is "C:\\" rather than
                    // "C:\\simdesigner\\".
                    path = start.Substring(0, start.ToLowerInvariant().IndexOf(find)) + path;

                    if (!File.Exists(path))
                        path = GetRegValue("HKEY_LOCAL_MACHINE\\Software\\Zalrevel Medical\\SimDesigner\\TrendEditor");
                }
                catch (Exception)
                {
                }

                return path;
            }
        }

        internal static string CtgPresetEditorPath
        {
            get
            {
                string path = "";
                try
                {
                    path = "telravio-ctg\\CtgEditor\\bin\\Debug\\CtgEditor.exe";
                    string start = AppDomain.CurrentDomain.BaseDirectory;
                    string find = "simdesigner";
                    // Same first-occurrence rule as the trend editor; without a match the relative
                    // path is returned.
                    path = start.Substring(0, start.ToLowerInvariant().IndexOf(find)) + path;

                    if (!File.Exists(path))
                        path = GetRegValue("HKEY_LOCAL_MACHINE\\Software\\Zalrevel Medical\\SimDesigner\\CtgEditor");
                }
                catch (Exception)
                {
                }

                return path;
            }
        }

        internal static string GraphvizPath
        {
            get
            {
                string path = "";
                try
                {
                    path = "External\\Graphviz";
                    string start = AppDomain.CurrentDomain.BaseDirectory;
                    string find = "simdesigner";
                    path = start.Substring(0, start.ToLowerInvariant().LastIndexOf(find)) + path;

                    // Checks for a folder rather than a file, and the fallback appends the
                    // subfolder to the install path value.
                    if (!Directory.Exists(path))
                        path = GetRegValue("HKEY_LOCAL_MACHINE\\Software\\Zalrevel Medical\\SimDesigner\\Path") + Path.DirectorySeparatorChar + "Graphviz";
                }
                catch (Exception)
                {
                }

                return path;
            }
        }

        internal static string AudioFileConverterPath
        {
            get
            {
                string path = "";
                try
                {
                    path = "External\\SoX\\sox.exe";
                    string start = AppDomain.CurrentDomain.BaseDirectory;
                    string find = "simdesigner";
                    path = start.Substring(0, start.ToLowerInvariant().LastIndexOf(find)) + path;

                    if (!File.Exists(path))
                        path = GetRegValue("HKEY_LOCAL_MACHINE\\Software\\Zalrevel Medical\\SimDesigner\\AudioFileConverter");
                }
                catch (Exception)
                {
                }

                return path;
            }
        }

        private static string tmpSessionID = "";

        internal static string TempSessionID
        {
            get
            {
                // "" marks not yet created; the first read stores the id and every later read
                // returns it.
                if (tmpSessionID == "")
                {
                    tmpSessionID  = GetTempNumber();
                }
                return tmpSessionID;
            }
        }

        private static string GetTempNumber()
        {
            // Treats the current UTC tick count as a span since year 1, so the id is the whole
            // milliseconds elapsed (ticks / 10,000) as decimal digits.
            TimeSpan span = new TimeSpan(DateTime.UtcNow.Ticks);
            long milliseconds = (long)span.TotalMilliseconds;
            return "" + milliseconds;
        }

        internal static string TempScenarios = "tempScenarios";

        internal static string ScenarioFolder
        {
            // Plain concatenation, so the leading backslash of the files folder supplies the
            // separator: "tempScenarios\\files".
            get { return TempScenarios + ScenarioFilesFolder; }
        }
        private static string scenariofilesFolder = "";
        internal static string ScenarioFilesFolder
        {
            get {
                // It seems settings its properties here are a bit uncommon, but I just want to demonstrate that I (as Zalrevel) mean business when
                // I say that (as for now) it IS unwise to change this string unless you checkout the extensive files tab lib testing in dev+1.
                if (scenariofilesFolder == "")
                    scenariofilesFolder = "\\files"; // beware! Scenario Editor depends on this
                return scenariofilesFolder;
            }
        }

        internal static string TempScenarioFolder
        {
            get {
                // Gives "tempScenarios\\<session id>\\files"; Path.Combine adds the separator
                // before the id.
                return Path.Combine(TempScenarios, TempSessionID + ScenarioFilesFolder);
            }
        }

        internal static object Simstore_Cookie = null;
        internal static string SupportedDevices_PC = "PC";
        internal static string SupportedDevices_SimPad = "SimPad";
    }
}
