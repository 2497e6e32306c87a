/*
 * Completes a product's installation details in stages, where explicit values outrank file values.
 * InitializeAutoUpdate merges Updater.xml attributes into fields that are still null, derives a
 * registry path if neither source gave one, and reads the registry only when a path exists. It
 * then defers to the base class.
 */
using System.IO;
using System.Xml.Linq;

namespace UnifiedTools
{
    /// <summary>
    /// A product described by its updater: what the constructor leaves null is read from the
    /// attributes of Updater.xml in updaterPath (ProductName, Version, RegistryPath, InstallPath,
    /// MainExecutable, Icon, UpdateURL, BetaUpdateURL), then from the product's registry key.
    /// </summary>
    public class UpdaterBasedInstallationProductInfo : InstallationProductInfo
    {
        public const string UpdaterFileName = "Updater.xml";
        public string UpdaterPath { get; }

        public UpdaterBasedInstallationProductInfo(string productName, string version, string mainRegistryPath,
            string installPath, string mainExecutable, string icon,
            string updateURL, string updaterPath, string betaUpdateURL)
        {
            ProductName = productName;
            Version = version;
            MainRegistryPath = mainRegistryPath;
            InstallPath = installPath;
            MainExecutable = mainExecutable;
            Icon = icon;
            UpdateURL = updateURL;
            UpdaterPath = updaterPath;
            BetaUpdateURL = betaUpdateURL;
        }

        public override bool InitializeAutoUpdate(bool startInConfigure)
        {
            // A null UpdaterPath skips the file entirely, leaving every field as the constructor
            // set it.
            string file = UpdaterPath == null ? null : Path.Combine(UpdaterPath, UpdaterFileName);
            if (file != null && File.Exists(file))
            {
                var root = XDocument.Load(file).Root;
                // The string cast yields null for a missing attribute, so an absent attribute
                // leaves the field null rather than throwing.
                ProductName = ProductName ?? (string)root.Attribute("ProductName");
                Version = Version ?? (string)root.Attribute("Version");
                MainRegistryPath = MainRegistryPath ?? (string)root.Attribute("RegistryPath");
                // InstallPath has a third fallback: with neither an argument nor an attribute, the
                // folder holding Updater.xml is used.
                InstallPath = InstallPath ?? (string)root.Attribute("InstallPath") ?? UpdaterPath;
                MainExecutable = MainExecutable ?? (string)root.Attribute("MainExecutable");
                Icon = Icon ?? (string)root.Attribute("Icon");
                UpdateURL = UpdateURL ?? (string)root.Attribute("UpdateURL");
                BetaUpdateURL = BetaUpdateURL ?? (string)root.Attribute("BetaUpdateURL");
            }
            // Runs after the file merge so a RegistryPath attribute wins; for example, ProductName
            // X gives CompanyRegistryPath followed by \X.
            if (MainRegistryPath == null && ProductName != null)
                MainRegistryPath = InstallationManager.CompanyRegistryPath + @"\" + ProductName;
            if (MainRegistryPath != null)
                ReadRegistry();
            return base.InitializeAutoUpdate(startInConfigure);
        }
    }
}
