using System;
using System.IO;
using System.Xml.Linq;
using UnifiedTools;
using UpdateServer;
using UpdaterHelper;

namespace Examples
{
    /// <summary>
    /// 010 UpdaterHelper: checks data/010 (Updater.xml, version 1.0.0) for updates against the
    /// update server stand-in, started on the 127.0.0.1 port that Updater.xml's UpdateURL names;
    /// then stores an update choice, overrides the settings to the beta channel, and asks for the
    /// dev channel without a valid passphrase (which falls back to release).
    /// </summary>
    static class UpdaterExample
    {
        public static int Run(string[] args)
        {
            string updaterPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "010");
            var updateURL = new Uri((string)XDocument.Load(Path.Combine(updaterPath, "Updater.xml")).Root.Attribute("UpdateURL"));
            using (var server = new UpdateServerStandIn(Path.Combine(updaterPath, "server"), updateURL.Port) { Log = Console.WriteLine })
            {
                var manager = new UpdaterManager(updaterPath);
                Console.WriteLine($"Product {manager.GetTitle()} {manager.GetVersionString()}, update server {updateURL}");

                Print("Release channel", manager.CheckForUpdates(true));

                var updater = manager.CheckForUpdates(true);
                string version = updater?.AvailableVersion?.ToString() ?? "";
                manager.SetUpdateChoice(UpdaterManager.UpdateChoiceEnum.Download, version);
                Console.WriteLine($"Update choice stored for {version}: {manager.GetUpdateChoice(version)}");

                manager.OverrideSettings(UpdaterManager.BetaBehaviourEnum.Beta, "", 0, "");
                Print("Beta channel (settings override)", manager.CheckForUpdates(true));

                manager.OverrideSettings(UpdaterManager.BetaBehaviourEnum.Dev, "", 0, "not-a-passphrase");
                Print("Dev channel with a wrong passphrase", manager.CheckForUpdates(true));
            }
            return 0;
        }

        private static void Print(string title, Updater updater)
        {
            Console.WriteLine(updater == null
                ? $"{title}: no update"
                : $"{title}: update found on {updater.VersionURL}: version {updater.AvailableVersion}, full version {updater.AvailableFullVersion}");
        }
    }
}
