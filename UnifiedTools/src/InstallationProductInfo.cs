using System;
using Telravio.Common.Abstractions;

namespace UnifiedTools
{
    /// <summary>
    /// An installed product as its registry key (HKLM\SOFTWARE\Zalrevel Medical\&lt;Product&gt;)
    /// describes it: values InstallPath, Version, MainExecutable, Icon and AutoUpdateURL (the base
    /// address of its update server). MainRegistryPath is relative to HKEY_LOCAL_MACHINE.
    /// </summary>
    public partial class InstallationProductInfo
    {
        public string ProductName { get; set; }
        public string Version { get; protected set; }
        public string InstallPath { get; protected set; }
        public string MainRegistryPath { get; protected set; }
        public string MainExecutable { get; protected set; }
        public string Icon { get; protected set; }
        public string UpdateURL { get; protected set; }
        /// <summary>Base address of the beta channel; null: UpdateURL/beta.</summary>
        public string BetaUpdateURL { get; protected set; }

        protected InstallationProductInfo()
        {
        }

        public InstallationProductInfo(InstallationManager.InstallationEnum product)
        {
            ProductName = product.ToString();
            MainRegistryPath = InstallationManager.GetProductRegistryPath(product);
            ReadRegistry();
        }

        protected void ReadRegistry()
        {
            using (var key = RegistryAccessor.LocalMachine.OpenSubKey(MainRegistryPath, false))
            {
                if (key == null)
                    return;
                InstallPath = InstallPath ?? key.GetValue("InstallPath") as string;
                Version = Version ?? key.GetValue("Version") as string;
                MainExecutable = MainExecutable ?? key.GetValue("MainExecutable") as string;
                Icon = Icon ?? key.GetValue("Icon") as string;
                UpdateURL = UpdateURL ?? key.GetValue("AutoUpdateURL") as string;
            }
        }

        /// <summary>
        /// True when the product has an update server to ask.
        /// </summary>
        public virtual bool InitializeAutoUpdate(bool startInConfigure)
        {
            return !string.IsNullOrEmpty(UpdateURL);
        }

        /// <summary>Address of the update (full: the full installer) of the given channel.</summary>
        public string GetUpdateDownloadURL(bool fullVersion, AutoUpdateURLHelper.AutoUpdateLocationEnum location, string custom)
        {
            return AutoUpdateURLHelper.GetURL(this, location, custom, fullVersion ? "full/setup.exe" : "update.exe");
        }

        /// <summary>Address of the version file of the update (full: of the full installer).</summary>
        public string GetUpdateVersionURL(bool fullVersion, AutoUpdateURLHelper.AutoUpdateLocationEnum location, string custom)
        {
            return AutoUpdateURLHelper.GetURL(this, location, custom, fullVersion ? "full/version.txt" : "version.txt");
        }

        public string GetUpdateInformationURL(AutoUpdateURLHelper.AutoUpdateLocationEnum location, string custom)
        {
            return AutoUpdateURLHelper.GetURL(this, location, custom, "info.html");
        }
    }
}
