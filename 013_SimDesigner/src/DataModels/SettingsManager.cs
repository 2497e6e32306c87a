/*
 * Loads the application settings from Settings.xml in the system storage folder, falls back to
 * freshly created defaults that are written back at once, then prepares per-manikin and
 * per-scenario-type resource folders and applies the settings to the registry. Load runs from the
 * constructor, so Settings is usable once an instance exists; its getter throws while the object
 * is still null. Save serializes the current object. Unless it is the first save, it then pushes
 * registry and language settings and calls Load again, which replaces the settings object with the
 * re-read copy.
 */
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using UnifiedTools_CS;
using static UnifiedTools_CS.CopyOperation;

namespace SimDesigner.DataModels
{
    public class SettingsManager
    {
        Settings settings;
        public Settings Settings
        {
            get
            {
                if (settings == null)
                {
                    throw new Exception("SettingsManager.Load() must be called before the SettingsManager.Settings is used");
                }
                return settings;
            }
        }

        public SettingsManager(Globals instance)
        {
            Load();
        }

        /// <summary>
        /// Copies the edited values into the existing settings object rather than replacing it,
        /// then does a full save, which also reloads from disk.
        /// </summary>
        public void Save(Settings newSettings)
        {
            settings.CopyFrom(newSettings);
            Save(false);
        }

        public void Save(bool firstSave=false)
        {
            Stream stream = new MemoryStream();
            Settings.ToXml(Settings, stream);

            Storage.WriteFile("Settings.xml", stream, RootFolder.System);
            // The first save comes from Load while it is still running, so it skips the registry
            // updates and the nested reload.
            if (!firstSave)
            {
                settings.UpdateSimManConfigRegistry();
                Localization.SetRegistryFromLanguageSettings();
                Load();
            }
        }

        public void Load()
        {
            Stream stream = new MemoryStream();
            Result ret = Storage.ReadFile("Settings.xml", ref stream, RootFolder.System);
            if (ret == Result.Ok)
            {
                // A file that fails to parse is ignored and settings stays as it was; on the first
                // load it is null, so defaults are created below.
                try
                {
                    settings = Settings.FromXml(stream);
                }
                catch
                { }
            }
            if (settings == null)
            {
                settings = Settings.NewSettings();
                Save(firstSave: true);
            }

            var manikins = new List<string>();
            foreach (ManikinNameEnum e in SimDesigner.Tools.GetNames<ManikinNameEnum>())
            {
                manikins.Add(e.ToString());
            }
            var scenarioTypes = new List<string>();
            scenarioTypes.Add(ScenarioTypeEnum.TaskTrainer.ToString());
            scenarioTypes.Add(ScenarioTypeEnum.StandardizedPatient.ToString());

            // Without an entry assembly, Load stops here, skipping folder creation, resource
            // copies and the registry steps.
            if (Assembly.GetEntryAssembly() == null)
            {
                return;
            }

            List<CopyOperation> copyOperations = settings.FileLocations.CreateDirectories(manikins, scenarioTypes);
            // Collects the target file names of copies that failed or of files marked removed,
            // appending the removed marker to the latter.
            var failedOperations = copyOperations.Where(op => op.Operation == OperationResult.Failed || op.Operation == OperationResult.Removed).Select((CopyOperation item) =>
            {
                return System.IO.Path.GetFileName( item.Target) + (item.Operation == OperationResult.Removed ? Resources.GUI.FileRemovedMarker : String.Empty);
            }).ToList();
            if (failedOperations.Count > 0)
            {
                string sFiles = "";
                int i = 0;
                // At most 21 names are listed: after the 21st, i is 21, so "..." is added and the
                // loop ends.
                foreach (var f in failedOperations)
                {
                    i++;
                    sFiles = sFiles + f + Environment.NewLine;
                    if (i > 20)
                    {
                        sFiles += "...";
                        break;
                    }
                }
                // The prompt is queued on the UI dispatcher, so Load goes on and the registry
                // steps below run before the user answers; the copies run only after OK.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (Globals.MessageBox(Resources.Application.Warning_ShouldResourcesBeOverwrittenWithUpdatedVersions1 + Environment.NewLine + sFiles, MessageBoxButton.OK) == MessageBoxResult.OK)
                    {
                        ResourceCopy.ExecuteCopyOperations(copyOperations);
                    }
                }
                ));

            }
            else
            {
                ResourceCopy.ExecuteCopyOperations(copyOperations);
            }

            settings.GetRegistrySettings();
            settings.UpdateSimManConfigRegistry();
            // Multiple windows are turned off after every full load, whatever the file held.
            settings.UseMultipleWindows = false;

        }

        
   

    }
}
