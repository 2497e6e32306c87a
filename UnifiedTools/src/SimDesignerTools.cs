using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using UnifiedTools_CS;

// Members of the shared UnifiedTools library that SimDesigner (013) uses: the user's file
// locations and their suffixes, the resource copy of installed content into them, the
// translation lookup and a few Windows helpers.
namespace UnifiedTools
{
    /// <summary>
    /// The kinds of files the programs keep in the user's folders.
    /// </summary>
    public enum FileLocationEnum
    {
        Scenario,
        Theme,
        Handler,
        Trends,
        Phase,
        Sounds,
        VocalSounds,
        ColorImages,
        CustomResources,
        EquipmentCheckList,
        Container,
        MonitorLayout,
        LLEAPGUILayout,
        ItalianSoundFunction,
        NeoAmiiPresetsFolder,
        GlModels,
        CTGs,
        MANIKINDIR,
        SIMDESIGNER,
        CUSTOM,
        sseb,
        /// <summary>Adds the spreadsheet suffix to a save filter.</summary>
        AllowSaveAsXLS,
    }

    /// <summary>File kinds by suffix.</summary>
    public enum FileSuffixEnum
    {
        XML,
        CSV,
        HND,
        sdh,
        HandlerFile,
        TRD,
        MediaFile,
    }

    /// <summary>Suffixes and open/save dialog filters of the file locations.</summary>
    public static class FileLocationFilter
    {
        static readonly Dictionary<FileLocationEnum, string[]> locationSuffixes = new Dictionary<FileLocationEnum, string[]>
        {
            { FileLocationEnum.Scenario, new[] { ".scx", ".sce", ".esc" } },
            { FileLocationEnum.Theme, new[] { ".thx" } },
            { FileLocationEnum.Handler, new[] { ".sdh", ".hnd" } },
            { FileLocationEnum.Trends, new[] { ".trd" } },
            { FileLocationEnum.Phase, new[] { ".xml" } },
            { FileLocationEnum.Sounds, new[] { ".wav", ".mp3" } },
            { FileLocationEnum.VocalSounds, new[] { ".wav", ".mp3" } },
            { FileLocationEnum.ItalianSoundFunction, new[] { ".wav", ".mp3" } },
            { FileLocationEnum.ColorImages, new[] { ".png", ".jpg", ".bmp", ".gif" } },
            { FileLocationEnum.CustomResources, new[] { ".*" } },
            { FileLocationEnum.EquipmentCheckList, new[] { ".pdf", ".doc", ".docx", ".txt" } },
            { FileLocationEnum.Container, new[] { ".pdf", ".doc", ".docx", ".txt" } },
            { FileLocationEnum.MonitorLayout, new[] { ".xml" } },
            { FileLocationEnum.LLEAPGUILayout, new[] { ".xml" } },
            { FileLocationEnum.NeoAmiiPresetsFolder, new[] { ".xml" } },
            { FileLocationEnum.GlModels, new[] { ".xml" } },
            { FileLocationEnum.CTGs, new[] { ".xml" } },
            { FileLocationEnum.MANIKINDIR, new[] { ".xml" } },
            { FileLocationEnum.SIMDESIGNER, new[] { ".xml" } },
            { FileLocationEnum.CUSTOM, new[] { ".xml" } },
            { FileLocationEnum.sseb, new[] { ".sseb" } },
            { FileLocationEnum.AllowSaveAsXLS, new[] { ".xls", ".xlsx" } },
        };

        static readonly Dictionary<FileSuffixEnum, string[]> suffixes = new Dictionary<FileSuffixEnum, string[]>
        {
            { FileSuffixEnum.XML, new[] { ".xml" } },
            { FileSuffixEnum.CSV, new[] { ".csv" } },
            { FileSuffixEnum.HND, new[] { ".hnd" } },
            { FileSuffixEnum.sdh, new[] { ".sdh" } },
            { FileSuffixEnum.HandlerFile, new[] { ".sdh", ".hnd" } },
            { FileSuffixEnum.TRD, new[] { ".trd" } },
            { FileSuffixEnum.MediaFile, new[] { ".wav", ".mp3", ".png", ".jpg", ".bmp", ".gif", ".avi", ".mp4", ".wmv", ".pdf" } },
        };

        static string Format(string suffix, bool withDot) => withDot ? suffix : suffix.TrimStart('.');

        /// <summary>The first suffix of the location, e.g. ".scx" (or "scx").</summary>
        public static string GetDefaultSuffix(FileLocationEnum location, bool withDot) => Format(locationSuffixes[location][0], withDot);

        public static string GetDefaultSuffix(FileSuffixEnum suffix, bool withDot) => Format(suffixes[suffix][0], withDot);

        /// <summary>The search patterns of the suffix, separated by ';', e.g. "*.sdh;*.hnd".</summary>
        public static string GetSuffices(FileSuffixEnum suffix) => string.Join(";", suffixes[suffix].Select(s => "*" + s));

        /// <summary>
        /// A dialog filter with one entry per location ("Scenario (*.scx;*.sce)|*.scx;*.sce"); with
        /// firstSuffixOnly, each entry has only the default suffix.
        /// </summary>
        public static string GetFilter(bool firstSuffixOnly, params FileLocationEnum[] locations)
        {
            return string.Join("|", locations.Select(location =>
            {
                var patterns = string.Join(";", (firstSuffixOnly ? locationSuffixes[location].Take(1) : locationSuffixes[location]).Select(s => "*" + s));
                return location + " (" + patterns + ")|" + patterns;
            }));
        }

        public static string GetFilter(bool firstSuffixOnly, params FileSuffixEnum[] kinds)
        {
            return string.Join("|", kinds.Select(kind =>
            {
                var patterns = string.Join(";", (firstSuffixOnly ? suffixes[kind].Take(1) : suffixes[kind]).Select(s => "*" + s));
                return kind + " (" + patterns + ")|" + patterns;
            }));
        }
    }

    /// <summary>
    /// The user's folders for each file location, under the documents folder, per manikin type
    /// where the location is per manikin. Creating them copies the installed content (the
    /// Resources folder beside the program) into them.
    /// </summary>
    public partial class FileLocationManager
    {
        readonly bool createFolders;
        readonly string systemFolder;
        string manikinType = string.Empty;
        string gender = string.Empty;
        double age;
        double ageThresholdGeriatric = 65, ageThresholdAdult = 18, ageThresholdChild = 1;

        public FileLocationManager(bool createFolders, string systemFolder, string language)
        {
            this.createFolders = createFolders;
            this.systemFolder = systemFolder;
            Language = language;
            Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Zalrevel Medical");
        }

        /// <summary>The folder that holds all locations.</summary>
        public string Root { get; set; }

        public string Language { get; set; }

        /// <summary>When set, the language of localized content folders; else Language.</summary>
        public CultureInfo ForcedLocale { get; set; }

        /// <summary>The installed content copied by CreateDirectories.</summary>
        public string InstalledResourcesFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

        static readonly HashSet<FileLocationEnum> perManikin = new HashSet<FileLocationEnum>
        {
            FileLocationEnum.Scenario, FileLocationEnum.Theme, FileLocationEnum.MANIKINDIR, FileLocationEnum.MonitorLayout,
            FileLocationEnum.LLEAPGUILayout, FileLocationEnum.Trends,
        };

        static string FolderName(FileLocationEnum location)
        {
            switch (location)
            {
                case FileLocationEnum.SIMDESIGNER: return "SimDesigner";
                case FileLocationEnum.CUSTOM: return Path.Combine("SimDesigner", "Custom Events");
                case FileLocationEnum.sseb: return Path.Combine("SimDesigner", "Event Library");
                case FileLocationEnum.MANIKINDIR: return "Manikins";
                case FileLocationEnum.AllowSaveAsXLS: return "Phases";
                case FileLocationEnum.Phase: return "Phases";
                default: return location.ToString();
            }
        }

        /// <summary>The folder of the location (for the current manikin type where it is per manikin).</summary>
        public string GetPath(FileLocationEnum location, bool createIfNotExist = false)
        {
            var path = Path.Combine(Root, FolderName(location));
            if (perManikin.Contains(location) && !string.IsNullOrEmpty(manikinType))
                path = Path.Combine(path, manikinType);
            return Ensure(path, createIfNotExist);
        }

        /// <summary>The folder of the location without the manikin part.</summary>
        public string GetPathWithoutCategory(FileLocationEnum location, bool createIfNotExist, bool localized)
        {
            var path = Path.Combine(Root, FolderName(location));
            if (localized)
                path = Path.Combine(path, (ForcedLocale ?? CultureInfo.GetCultureInfo(string.IsNullOrEmpty(Language) ? "en" : Language)).Name);
            return Ensure(path, createIfNotExist);
        }

        public string GetManikinTypePath(FileLocationEnum location, string manikin, bool createIfNotExist = true)
            => Ensure(Path.Combine(Root, FolderName(location), manikin ?? string.Empty), createFolders && createIfNotExist);

        public string GetScenarioTypePath(FileLocationEnum location, string scenarioType)
            => Ensure(Path.Combine(Root, FolderName(location), scenarioType ?? string.Empty), createFolders);

        string Ensure(string path, bool create)
        {
            if (create && !Directory.Exists(path))
            {
                try { Directory.CreateDirectory(path); }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return path;
        }

        public void ManikinTypeChanged(string manikin) => manikinType = manikin ?? string.Empty;

        public void ManikinGenderChanged(string sex) => gender = sex ?? string.Empty;

        public void ManikinAgeChanged(double years) => age = years;

        public void SetAgeThresholds(double geriatricYears, double adultYears, double childYears)
        {
            ageThresholdGeriatric = geriatricYears;
            ageThresholdAdult = adultYears;
            ageThresholdChild = childYears;
        }

        /// <summary>
        /// Creates the folders of every location, per manikin and per scenario type, and lists the
        /// copies of installed content into them: a missing file is Copied, an identical one
        /// Unchanged, one that differs from the installed version Failed (it would be overwritten).
        /// Nothing is copied here; ResourceCopy.ExecuteCopyOperations does that.
        /// </summary>
        public List<CopyOperation> CreateDirectories(IEnumerable<string> manikins, IEnumerable<string> scenarioTypes)
        {
            var operations = new List<CopyOperation>();
            foreach (FileLocationEnum location in Enum.GetValues(typeof(FileLocationEnum)).Cast<FileLocationEnum>().Distinct())
            {
                if (location == FileLocationEnum.AllowSaveAsXLS)
                    continue;
                var folder = Path.Combine(Root, FolderName(location));
                Ensure(folder, createFolders);
                if (perManikin.Contains(location))
                {
                    foreach (var manikin in manikins ?? Enumerable.Empty<string>())
                        Ensure(Path.Combine(folder, manikin), createFolders);
                    foreach (var scenarioType in scenarioTypes ?? Enumerable.Empty<string>())
                        Ensure(Path.Combine(folder, scenarioType), createFolders);
                }
                var installed = Path.Combine(InstalledResourcesFolder, FolderName(location));
                if (!Directory.Exists(installed))
                    continue;
                foreach (var source in Directory.GetFiles(installed, "*", SearchOption.AllDirectories))
                {
                    var target = Path.Combine(folder, source.Substring(installed.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                    operations.Add(new CopyOperation(source, target, Compare(source, target)));
                }
            }
            return operations;
        }

        static CopyOperation.OperationResult Compare(string source, string target)
        {
            if (!File.Exists(target))
                return CopyOperation.OperationResult.Copied;
            var a = new FileInfo(source);
            var b = new FileInfo(target);
            if (a.Length == b.Length && File.ReadAllBytes(source).SequenceEqual(File.ReadAllBytes(target)))
                return CopyOperation.OperationResult.Unchanged;
            return CopyOperation.OperationResult.Failed;
        }
    }

    public partial class InstallationProductInfo
    {
        /// <summary>
        /// A value under the product's registry key: the path names subkeys and, last, the value,
        /// e.g. "Languages\\SimDesigner\\Selected". Null when it is not there.
        /// </summary>
        public string GetProductRegistryEntry(string path)
        {
            int split = path.LastIndexOf('\\');
            string subKey = split < 0 ? MainRegistryPath : MainRegistryPath + "\\" + path.Substring(0, split);
            string valueName = split < 0 ? path : path.Substring(split + 1);
            using (var key = Telravio.Common.Abstractions.RegistryAccessor.LocalMachine.OpenSubKey(subKey, false))
                return key?.GetValue(valueName) as string;
        }
    }

    /// <summary>Sets the folder that native DLLs shipped with the program are loaded from.</summary>
    public static class NativeDllHelper
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool SetDllDirectory(string path);

        /// <summary>
        /// The files are paths relative to the program folder; the folder of the first that exists
        /// becomes the DLL search folder. Returns false when none exists or the folder can't be set.
        /// </summary>
        public static bool SetupNativeDllFolder(IEnumerable<string> relativeFiles)
        {
            foreach (var file in relativeFiles)
            {
                var full = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                if (!File.Exists(full))
                    continue;
                try
                {
                    return SetDllDirectory(Path.GetDirectoryName(full));
                }
                catch (DllNotFoundException)
                {
                    return false;
                }
                catch (EntryPointNotFoundException)
                {
                    return false;
                }
            }
            return false;
        }
    }

    public static partial class WindowHelper
    {
        /// <summary>Restores the window and brings it to the front.</summary>
        public static bool ForceAppForeground(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return false;
            ShowWindow(handle, SW_RESTORE);
            return SetForegroundWindow(handle);
        }

        /// <summary>Brings the running program of that executable to the front; false when it isn't running.</summary>
        public static bool BringToFrontIfExist(string exeFilename)
        {
            var name = Path.GetFileNameWithoutExtension(exeFilename);
            foreach (var process in Process.GetProcessesByName(name))
            {
                if (ForceAppForeground(process))
                    return true;
            }
            return false;
        }
    }

    /// <summary>Monitor and work-area calls of user32.</summary>
    public static class OSInterop
    {
        public const int SM_CMONITORS = 80;
        public const int SPI_GETWORKAREA = 0x0030;
        public const int MONITOR_DEFAULTTONEAREST = 0x00000002;

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public int width => right - left;
            public int height => bottom - top;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 4)]
        public class MONITORINFOEX
        {
            public int cbSize = Marshal.SizeOf(typeof(MONITORINFOEX));
            public RECT rcMonitor = new RECT();
            public RECT rcWork = new RECT();
            public int dwFlags = 0;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szDevice = new char[32];
        }

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SystemParametersInfo(int uiAction, int uiParam, ref RECT pvParam, int fWinIni);

        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromWindow(HandleRef hwnd, int dwFlags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetMonitorInfo(HandleRef hmonitor, [In, Out] MONITORINFOEX info);
    }
}

namespace UnifiedTools_CS
{
    /// <summary>One planned copy of an installed file into the user's folders.</summary>
    public class CopyOperation
    {
        public enum OperationResult
        {
            /// <summary>The target is missing and will be copied.</summary>
            Copied,
            /// <summary>The target equals the installed file.</summary>
            Unchanged,
            /// <summary>The target differs from the installed file and will be overwritten.</summary>
            Failed,
            /// <summary>The target is no longer installed and will be removed.</summary>
            Removed,
        }

        public CopyOperation(string source, string target, OperationResult operation)
        {
            Source = source;
            Target = target;
            Operation = operation;
        }

        public string Source { get; }
        public string Target { get; }
        public OperationResult Operation { get; set; }
    }

    public static class ResourceCopy
    {
        /// <summary>Carries out the operations: copies (overwriting) or removes; unchanged files are left.</summary>
        public static void ExecuteCopyOperations(IEnumerable<CopyOperation> operations)
        {
            foreach (var operation in operations)
            {
                try
                {
                    switch (operation.Operation)
                    {
                        case CopyOperation.OperationResult.Copied:
                        case CopyOperation.OperationResult.Failed:
                            Directory.CreateDirectory(Path.GetDirectoryName(operation.Target));
                            File.Copy(operation.Source, operation.Target, true);
                            break;
                        case CopyOperation.OperationResult.Removed:
                            if (File.Exists(operation.Target))
                                File.Delete(operation.Target);
                            break;
                    }
                }
                catch (IOException ex)
                {
                    Trace.WriteLine("Copy of " + operation.Target + " failed: " + ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    Trace.WriteLine("Copy of " + operation.Target + " failed: " + ex.Message);
                }
            }
        }
    }
}

namespace UnifiedTranslation
{
    /// <summary>
    /// The state of one translation session: the language looked up, the units of response
    /// values and the texts the scenario brings (its translation files and event libraries).
    /// </summary>
    public class SessionTranslationData
    {
        readonly Dictionary<string, string> responseValueUnits = new Dictionary<string, string>();
        readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public CultureInfo LookupLanguage { get; set; } = CultureInfo.InvariantCulture;

        public void SetResponseValueUnits(IDictionary<string, string> units)
        {
            responseValueUnits.Clear();
            if (units != null)
                foreach (var pair in units)
                    responseValueUnits[pair.Key] = pair.Value;
        }

        public string GetResponseValueUnit(string responseId)
        {
            string unit;
            return responseId != null && responseValueUnits.TryGetValue(responseId, out unit) ? unit : null;
        }

        /// <summary>Forgets the texts of the session (not the units).</summary>
        public void Clear() => tables.Clear();

        /// <summary>
        /// Adds the texts of a translation file of the scenario, "Name.&lt;language&gt;.resx" (data
        /// elements: name attribute, value child).
        /// </summary>
        public void AddTranslationResource(string fileName, Stream stream) => AddResx(fileName, stream);

        /// <summary>Adds the translated texts of an event library file ("Library.xml.&lt;language&gt;.resx").</summary>
        public void AddEventStandardTranslationResource(string fileName, Stream stream) => AddResx(fileName, stream);

        /// <summary>
        /// Adds the neutral texts of an event library file: each element with an Id and a
        /// DisplayName child gives the text of that id.
        /// </summary>
        public void AddEventStandardFromStream(string fileName, Stream stream)
        {
            var table = Table(string.Empty);
            foreach (var element in XDocument.Load(stream).Descendants())
            {
                var id = element.Elements().FirstOrDefault(e => e.Name.LocalName == "Id")?.Value;
                var name = element.Elements().FirstOrDefault(e => e.Name.LocalName == "DisplayName")?.Value;
                if (!string.IsNullOrEmpty(id) && name != null)
                    table[id] = name;
            }
        }

        void AddResx(string fileName, Stream stream)
        {
            var parts = Path.GetFileName(fileName).Split('.');
            var language = parts.Length >= 3 ? parts[parts.Length - 2] : string.Empty;
            var table = Table(language);
            foreach (var data in XDocument.Load(stream).Descendants("data"))
            {
                var name = (string)data.Attribute("name");
                var value = data.Element("value");
                if (name != null && value != null)
                    table[name] = value.Value;
            }
        }

        Dictionary<string, string> Table(string language)
        {
            Dictionary<string, string> table;
            if (!tables.TryGetValue(language, out table))
                tables[language] = table = new Dictionary<string, string>();
            return table;
        }

        /// <summary>The session's own text of the key in the language or its parents, or null.</summary>
        internal string Find(string key, CultureInfo culture)
        {
            string text;
            for (var c = culture ?? CultureInfo.InvariantCulture; ; c = c.Parent)
            {
                Dictionary<string, string> table;
                if (tables.TryGetValue(c.Name, out table) && table.TryGetValue(key, out text))
                    return text;
                if (c.Equals(CultureInfo.InvariantCulture))
                    return null;
            }
        }
    }

    /// <summary>
    /// Looks texts up in the translation tables: one XML file per language in the Translations
    /// folder beside the program (Translations/&lt;language&gt;.xml, elements
    /// &lt;Text key="..."&gt;text&lt;/Text&gt;), the neutral language as fallback. A key with no
    /// text comes back unchanged.
    /// </summary>
    public static class Translator
    {
        static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The folder of the translation tables.</summary>
        public static string TranslationsFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations");

        /// <summary>The manikin of the scenario being edited (texts may differ per manikin).</summary>
        public static string ManikinUsed { get; set; }

        /// <summary>The anaesthetic gas label chosen for the scenario.</summary>
        public static string AGT_LabelUsed { get; set; }

        static Dictionary<string, string> Table(string language)
        {
            lock (tables)
            {
                Dictionary<string, string> table;
                if (tables.TryGetValue(language, out table))
                    return table;
                table = new Dictionary<string, string>();
                var file = Path.Combine(TranslationsFolder, (string.IsNullOrEmpty(language) ? "neutral" : language) + ".xml");
                if (File.Exists(file))
                {
                    foreach (var text in XDocument.Load(file).Descendants("Text"))
                    {
                        var key = (string)text.Attribute("key");
                        if (key != null)
                            table[key] = text.Value;
                    }
                }
                tables[language] = table;
                return table;
            }
        }

        static string Lookup(string key, CultureInfo culture)
        {
            if (key == null)
                return null;
            string text;
            for (var c = culture ?? CultureInfo.InvariantCulture; ; c = c.Parent)
            {
                if (Table(c.Name).TryGetValue(key, out text))
                    return text;
                if (c.Equals(CultureInfo.InvariantCulture))
                    return key;
            }
        }

        /// <summary>The session's texts (the scenario's translations) come before the program's tables.</summary>
        static string Lookup(string key, bool shortText, SessionTranslationData session)
        {
            var culture = session?.LookupLanguage;
            if (shortText)
            {
                var text = session?.Find(key + "_Short", culture) ?? Lookup(key + "_Short", culture);
                if (text != key + "_Short")
                    return text;
            }
            return session?.Find(key, culture) ?? Lookup(key, culture);
        }

        public static string Translate(string key, bool shortText = false, SessionTranslationData session = null, bool doTrace = false)
        {
            var text = Lookup(key, shortText, session);
            if (doTrace && text == key)
                Trace.WriteLine("No translation for '" + key + "'");
            return text;
        }

        public static string TranslateSession(string key, bool shortText, string manikin, SessionTranslationData session)
            => Lookup(key, shortText, session);

        public static string TranslatePresentation(string key, CultureInfo language) => Lookup(key, language);

        public static string TranslateEvent(string id, bool shortText = false, SessionTranslationData session = null) => Lookup(id, shortText, session);

        public static string TranslateEventValue(string enumName, string enumValue, bool shortText, SessionTranslationData session)
            => Lookup(enumName + "_" + enumValue, shortText, session);

        public static string TranslateResponse(string id, bool shortText = false, SessionTranslationData session = null) => Lookup(id, shortText, session);

        public static string TranslateResponseValue(string enumName, string enumValue, bool shortText, SessionTranslationData session)
            => Lookup(enumName + "_" + enumValue, shortText, session);

        public static string TranslateResponseMappingEnum(string id, string mappingEnum, bool shortText, SessionTranslationData session)
            => Lookup(id + "_" + mappingEnum, shortText, session);

        /// <summary>The unit of the response's value in the session's language, or "" when it has none.</summary>
        public static string TranslateResponseValueUnit(string id, SessionTranslationData session)
        {
            var unit = session?.GetResponseValueUnit(id);
            return string.IsNullOrEmpty(unit) ? string.Empty : Lookup(unit, false, session);
        }

        public static string TranslateDrug(string text, bool shortText = false, SessionTranslationData session = null) => Lookup(text, shortText, session);

        public static string TranslateDrugName(string drugId, bool shortText = false, SessionTranslationData session = null) => Lookup(drugId, shortText, session);

        public static string TranslateDrugCategory(string categoryId, bool shortText = false, SessionTranslationData session = null) => Lookup(categoryId, shortText, session);

        public static string TranslateDrugRoute(string routeId, SessionTranslationData session = null) => Lookup(routeId, false, session);
    }
}
