/*
 * Static helpers for the logger: environment facts used by LogHeader, file and directory
 * operations for collecting logs, and DPAPI-protected file storage with random byte generation.
 * The copy helpers can decrypt log files, rename to avoid overwrites and prefix names, and a zip
 * helper packs a collected folder. Most file operations swallow exceptions or report them through
 * LogCollectorService.Logger, so callers get no failure signal. ZipDirectory rethrows, and the
 * protected-file methods let their exceptions through.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Telravio.Common.Logger.LogCollector;

namespace Telravio.Common.Logger.Utils
{

    public static class SystemUtils
    {
        #region Properties

        /// <summary>
        /// Backing field for Assembly; it stays null until a non-null value is set.
        /// </summary>
        private static Assembly assembly;
        /// <summary>
        /// Write-once: after a non-null value is stored, later assignments are ignored. Set it
        /// before the first LogHeader is built, or Namespace and AssemblyVersion describe the
        /// fallback instead.
        /// </summary>
        public static Assembly Assembly
        {
            get => assembly; set
            {
                if (assembly == null)
                    assembly = value;
            }
        }

        public static string Namespace => Assembly != null ? Assembly.GetName().Name : typeof(SystemUtils).Namespace;
        public static Version AssemblyVersion => Assembly?.GetName().Version;

        /// <summary>
        /// Each access calls Process.GetCurrentProcess, so values are read fresh every time.
        /// </summary>
        public static long ProcessId => Process.GetCurrentProcess().Id;
        public static string DotnetVersion => RuntimeInformation.FrameworkDescription;
        public static string MachineName => Environment.MachineName;
        public static int ProcessorCount => Environment.ProcessorCount;
        public static string OsVersion => Environment.OSVersion?.ToString();
        public static bool Is64BitOperatingSystem => Environment.Is64BitOperatingSystem;
        public static bool Is64BitProcess => Environment.Is64BitProcess;
        public static long WorkingSet => Environment.WorkingSet;
        public static string CommandLine => Environment.CommandLine;
        public static string UserName => Environment.UserName;
        public static string UserDomainName => Environment.UserDomainName;
        #endregion

        #region Public Methods

        /// <summary>
        /// A missing directory is created. An existing one is emptied by deleting and recreating it
        /// only when force is true. All errors are ignored, so callers can't tell whether the
        /// directory exists afterwards.
        /// </summary>
        public static void CreateDirectory(string targetDir, bool force = false)
        {
            // if directory does not exist create one
            if (!Directory.Exists(targetDir))
            {
                try
                {
                    Directory.CreateDirectory(targetDir);
                }
                catch (Exception) { }
            }
            else
            {
                if (force)
                {
                    try
                    {
                        // DeleteDirectory swallows its own errors; if the delete fails, the next
                        // CreateDirectory does nothing and the old contents remain.
                        SystemUtils.DeleteDirectory(targetDir);
                        Directory.CreateDirectory(targetDir);
                    }
                    catch (Exception) { }
                }
            }
        }
        /// <summary>
        /// Copies files matching filter from sourceDir into targetDir, keeping the subfolder
        /// layout. When decryptBeforeCopying is set, files are decrypted on the way. A missing or
        /// empty sourceDir makes it return without doing anything.
        /// </summary>
        public static void CopyFiles(string targetDir, string sourceDir, string prependWith = "", string filter = "*", bool overwrite = true, bool decryptBeforeCopying = false, bool recursivelyCopy = true)
        {
            // To make sure the directory exists before copying
            if (!String.IsNullOrEmpty(sourceDir) && Directory.Exists(sourceDir))
            {
                if (!Directory.Exists(targetDir))
                {
                    SystemUtils.CreateDirectory(targetDir);
                }

                // Make sure the directory does not end with a separator
                sourceDir = sourceDir.TrimEnd(Path.DirectorySeparatorChar);
                // Trimming both paths keeps the prefix test below and the Replace call in the loop
                // aligned on the same text.
                targetDir = targetDir.TrimEnd(Path.DirectorySeparatorChar);

                // When the target lies under the source, only the top level is searched, so copies
                // already written are not picked up again.
                SearchOption searchOption = (recursivelyCopy && !(targetDir + Path.DirectorySeparatorChar).StartsWith(sourceDir + Path.DirectorySeparatorChar, StringComparison.Ordinal)) ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

                try
                {
                    foreach (string sourcePath in Directory.GetFiles(sourceDir, filter, searchOption))
                    {
                        try
                        {
                            // Maps the source folder onto the target by replacing the source path
                            // text. For example, with source "C:\Logs" and target "D:\Out", file
                            // "C:\Logs\a\x.json" maps to folder "D:\Out\a".
                            var dir = (new FileInfo(sourcePath.Replace(sourceDir, targetDir))).DirectoryName;
                            var fileName = GetFileName(sourcePath, dir, prependWith);
                            string destPath = Path.Combine(dir, fileName);

                            // Recreates the matching subfolder in the target before copying into
                            // it.
                            Directory.CreateDirectory(Path.GetDirectoryName(destPath)); // Create directory if it does not already exist

                            // If we do not want to overwrite the file
                            if (!overwrite && File.Exists(destPath))
                            {
                                // Picks a numbered name. For example, if "x.json" already exists
                                // in dir, the destination becomes "x (1).json".
                                fileName = GetFileName(sourcePath, dir, prependWith, overwrite);
                                destPath = Path.Combine(dir, fileName); // Update destination path

                                // overwrite is false here, so File.Copy throws if the numbered
                                // name also exists; that is caught below and logged.
                                SystemUtils.DecryptAndCopy(sourcePath, destPath, decryptBeforeCopying, overwrite);
                            }
                            else
                            {
                                SystemUtils.DecryptAndCopy(sourcePath, destPath, decryptBeforeCopying, overwrite);
                            }
                        }
                        catch (Exception exception)
                        {
                            // A failed file is logged and the loop goes on with the next one.
                            LogCollectorService.Logger?.Error("Failed to copy file: " + exception.Message, exception);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A failure while listing files, such as access denied, ends the whole copy.
                    LogCollectorService.Logger?.Error("Failed to iterate files: " + exception.Message, exception);
                }
            }
        }


        /// <summary>
        /// To copy source directory and all its contents to destination directory.
        /// </summary>
        /// <param name="targetDir">Directory where copied files will be saved.</param>
        /// <param name="sourceDir">Directory contianing files that needs to be copied.</param>
        /// <param name="prependWith">Each file's name will be prepended with 'prependWith'. This could be used to label log files collected from a specific device.</param>
        public static void CopyDirectory(string targetDir, string sourceDir, string prependWith = "")
        {
            try
            {
                // Make sure the directory exists and we don't need to copy target (will cause recursion overflow) before copying
                if (!String.IsNullOrEmpty(sourceDir) && !(targetDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(sourceDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal) && Directory.Exists(sourceDir))
                {
                    // Subfolders are copied first. The prefix is applied to every folder level but
                    // not to file names. For example, with prefix "dev1_", source\a\b\f.txt
                    // becomes target\dev1_a\dev1_b\f.txt.
                    foreach (string dir in Directory.GetDirectories(sourceDir, "*", SearchOption.TopDirectoryOnly))
                    {
                        try
                        {
                            var newDir = new DirectoryInfo(dir);
                            string folderName = prependWith + newDir.Name;
                            var directory = Path.Combine(targetDir, folderName);
                            // Errors here are swallowed. If the folder can't be created, the
                            // recursive call's file copies fail one by one and are logged.
                            SystemUtils.CreateDirectory(directory);

                            // Recursively copy from the chil directory
                            SystemUtils.CopyDirectory(directory, dir, prependWith);
                        }
                        catch (Exception exception)
                        {
                            LogCollectorService.Logger?.Error("Failed to copy file: " + exception.Message, exception);
                        }
                    }

                    foreach (var file in Directory.GetFiles(sourceDir, "*.*", SearchOption.TopDirectoryOnly))
                    {
                        try
                        {
                            var sourceFile = new FileInfo(file);
                            var destfilePath = Path.Combine(targetDir, sourceFile.Name);
                            // Existing files of the same name in the target are overwritten.
                            File.Copy(file, destfilePath, true);
                        }
                        catch (Exception exception)
                        {
                            LogCollectorService.Logger?.Error("Failed to copy file: " + exception.Message, exception);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LogCollectorService.Logger?.Error("Failed to iterate files: " + exception.Message, exception);
            }
        }
        /// <summary>
        /// Hands the folder path to Process.Start. A missing folder or any start failure is ignored
        /// without notice.
        /// </summary>
        public static void OpenFileExplorer(string targetDir)
        {
            try
            {
                if (Directory.Exists(targetDir))
                {
                    _ = Process.Start(targetDir);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Deletes recursively. Null, empty or missing paths are ignored, as is any error.
        /// </summary>
        public static void DeleteDirectory(string dirPath)
        {
            try
            {
                if (!String.IsNullOrEmpty(dirPath) && Directory.Exists(dirPath))
                {
                    Directory.Delete(dirPath, true);
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Create Zip for the specified directory
        /// </summary>
        public static void ZipDirectory(string targetZipFile, string sourceDirPath)
        {
            // Null or empty arguments return without creating any zip.
            if (String.IsNullOrEmpty(targetZipFile) || String.IsNullOrEmpty(sourceDirPath))
            {
                return;
            }

            // force is true, so the zip's parent folder is deleted and recreated first. Any other
            // files in it, including an earlier zip or a source folder placed inside it, are
            // removed.
            SystemUtils.CreateDirectory(Path.GetDirectoryName(targetZipFile), true);

            try
            {
                ZipFile.CreateFromDirectory(sourceDirPath, targetZipFile);
            }
            catch (Exception ex)
            {
                // Zip failures are reported on the console and passed on to the caller.
                Console.WriteLine($"Failed to zip up collected logs {ex}");
                // Unlike the other helpers, a zip failure reaches the caller.
                throw;
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Builds the destination file name, with prependWith placed before it. For example,
        /// "C:\Logs\app.log" with prefix "dev_" and overwrite true gives "dev_app.log".
        /// </summary>
        private static string GetFileName(string currentFilePath, string targetDir, string prependWith = "", bool overwrite = true)
        {
            FileInfo fileInfo = new FileInfo(currentFilePath);
            string extension = fileInfo.Extension;
            string fileName = String.IsNullOrEmpty(extension) ? fileInfo.Name : fileInfo.Name.Replace(extension, String.Empty);

            // If we want to overwrite existing files and directory then don't edit the file name
            if (overwrite)
            {
                return String.IsNullOrEmpty(prependWith) ? (fileName + extension) : (prependWith + fileName + extension);
            }

            // Look for all files in the target directory
            string searchPattern = fileName + "*" + extension;
            // The count includes the existing original, so the first duplicate gets (1). With
            // "app.log" and "app (1).log" already present, the pattern "app*.log" matches 2 and
            // the result is "app (2).log".
            int numOfCopies = Directory.GetFiles(targetDir, searchPattern, SearchOption.TopDirectoryOnly).Length;
            string result = $"{fileName} ({numOfCopies}){extension}";

            return String.IsNullOrEmpty(prependWith) ? result : (prependWith + result);
        }

        private static void DecryptAndCopy(string source, string target, bool decryptBeforeCopying, bool overwrite)
        {
            if (decryptBeforeCopying)
            {
                // FileShare.ReadWrite allows reading a log file that another stream still has open
                // for writing.
                using (var sourceStream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var encryptionStream = new EncryptionStream(sourceStream, false))
                {
                    // The whole decrypted file is held in memory, and the int cast limits it to
                    // what a single array can hold.
                    var dataLength = encryptionStream.Length;
                    var data = new byte[dataLength];
                    // The stored IV header is not returned, so the copy is cut to the bytes read.
                    Array.Resize(ref data, encryptionStream.Read(data, 0, (int)dataLength));

                    File.WriteAllBytes(target, data);
                }
            }
            else
            {
                // Without decryption the file is copied byte for byte, and overwrite decides
                // whether an existing target is replaced.
                File.Copy(source, target, overwrite);
            }
        }

        // https://stackoverflow.com/questions/8973720/how-can-i-get-the-file-path-of-the-main-module-if-it-was-started-with-net
        public static string ProcessExecutablePath(Process process)
        {
            try
            {
                return process.MainModule.FileName;
            }
            catch
            {
                var query = "SELECT ExecutablePath, ProcessID FROM Win32_Process";

                ManagementObjectSearcher search = new ManagementObjectSearcher(query);

                foreach (ManagementObject item in search.Get())
                {
                    var selectedProcessId = item["ProcessID"];
                    var selectedProcessPath = item["ExecutablePath"];

                    if (selectedProcessPath != null)
                        if (selectedProcessId.ToString() == process.Id.ToString())
                            return selectedProcessPath.ToString();
                }
            }

            return string.Empty;
        }


        #endregion

        #region Store/Read Encrypted Data
        /// <summary>
        /// True only for the Win32NT platform id.
        /// </summary>
        public static bool IsWindows() => Environment.OSVersion.Platform.Equals(PlatformID.Win32NT);

        /// <summary>
        /// Encrypts with DPAPI and no extra entropy, then creates the parent folder and replaces
        /// any existing file. With the LocalMachine scope any account on the same machine can
        /// decrypt it; CurrentUser ties it to the calling user.
        /// </summary>
        public static void WriteToProtectedFile(byte[] data, string filePath, DataProtectionScope scope = DataProtectionScope.LocalMachine)
        {
            if (!IsWindows())
            {
                throw new NotImplementedException("Logger is not designed to work on platforms other than Windows.");
            }

            var encData = ProtectedData.Protect(data, null, scope);
            var dir = new FileInfo(filePath);

            Directory.CreateDirectory(dir.Directory.FullName);
            File.WriteAllBytes(filePath, encData);
        }

        public static byte[] ReadFromProtectedFile(string filePath, DataProtectionScope scope = DataProtectionScope.LocalMachine)
        {
            // A missing file also raises NotImplementedException, with the same platform message.
            if (!File.Exists(filePath) || !IsWindows())
            {
                throw new NotImplementedException("Logger is not designed to work on platforms other than Windows.");
            }

            // The scope must match the one used by WriteToProtectedFile, or Unprotect throws.
            return ProtectedData.Unprotect(File.ReadAllBytes(filePath), null, scope);
        }

        /// <summary>
        /// Fills the whole buffer again until no byte equals the newline value. For 16 bytes a draw
        /// is free of it with probability (255/256)^16, about 0.94, so about 1.07 draws are needed
        /// on average. A length of 0 returns an empty array after one draw.
        /// </summary>
        public static byte[] GenerateRandomBytes(int length)
        {
            var randomBytes = new byte[length];
            using (var rng = new RNGCryptoServiceProvider())
            {
                do
                {
                    rng.GetBytes(randomBytes);
                } while (randomBytes.Contains((byte)Constants.NEW_LINE_CHAR)); // cannot have 0xA, which is '\n'
            }
            return randomBytes;
        }
        #endregion
    }
}
