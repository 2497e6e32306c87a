using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace UnifiedTools
{
    /// <summary>
    /// One update channel of a product. CheckForUpdate reads the channel's version files (first
    /// line: a version such as 2.1.0) over HTTP; each answer is cached in the temp folder and
    /// reused while younger than the given age unless forced.
    /// </summary>
    public class Updater
    {
        public string Name { get; }
        public Version CurrentVersion { get; }
        public string VersionURL { get; }
        public string FullVersionURL { get; }

        public Version AvailableVersion { get; private set; }
        public Version AvailableFullVersion { get; private set; }

        public Updater(string name, Version currentVersion, string downloadURL, string versionURL,
            string fullDownloadURL, string fullVersionURL, string informationURL)
        {
            Name = name;
            CurrentVersion = currentVersion;
            VersionURL = versionURL;
            FullVersionURL = fullVersionURL;
        }

        /// <summary>
        /// A version file that can't be read leaves its version null; throws when neither can be.
        /// </summary>
        public void CheckForUpdate(TimeSpan maxCacheAge, bool force)
        {
            Exception error = null;
            try { AvailableVersion = ReadVersion(VersionURL, maxCacheAge, force); }
            catch (Exception ex) { AvailableVersion = null; error = ex; }
            try { AvailableFullVersion = ReadVersion(FullVersionURL, maxCacheAge, force); }
            catch (Exception ex) { AvailableFullVersion = null; if (AvailableVersion == null) throw new Exception("No version file of " + Name + " could be read", error ?? ex); }
        }

        private static Version ReadVersion(string url, TimeSpan maxCacheAge, bool force)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentException("No update address");
            string cacheFile = CacheFile(url);
            string text;
            if (!force && File.Exists(cacheFile) && DateTime.UtcNow - File.GetLastWriteTimeUtc(cacheFile) < maxCacheAge)
            {
                text = File.ReadAllText(cacheFile);
            }
            else
            {
                using (var client = new WebClient())
                    text = client.DownloadString(url);
                File.WriteAllText(cacheFile, text);
            }
            return new Version(text.Split('\n')[0].Trim());
        }

        private static string CacheFile(string url)
        {
            string folder = Path.Combine(Path.GetTempPath(), "Zalrevel Medical", "Updater", "Cache");
            Directory.CreateDirectory(folder);
            using (var sha = SHA1.Create())
                return Path.Combine(folder, BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(url))).Replace("-", "") + ".txt");
        }
    }
}
