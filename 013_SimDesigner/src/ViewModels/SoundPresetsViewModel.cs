/*
 * Backs a dialog for editing a scenario's sound presets, grouped by sound type. The constructor
 * creates a group for each sound feature the scenario's manikin supports, and only those groups
 * ever hold presets. ImportPresets, reached from a preset list, XML text or a chosen file, refills
 * the groups, fills empty ones from the manikin's defaults and selects first entries.
 * ExportPresets flattens the groups back into cloned presets for XML or for the scenario. The
 * static Edit opens one editor at a time and, when it closes through Ok, replaces the scenario's
 * presets with the exported ones.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Caliburn.Micro;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Legacy;
using SimDesigner.DataModels;
using UnifiedTools;

namespace SimDesigner.ViewModels
{
    public class SoundPresetsViewModel : ViewModelBase
    {
        private SoundPresetGroup selectedGroup;
        private readonly Scenario scenario;
        /// <summary>
        /// Keys are fixed in the constructor; on import, presets for a group without a key are
        /// dropped.
        /// </summary>
        public Dictionary<SoundPresetEnum, SoundPresetGroup> Groups { get; private set; }

        public SoundPresetGroup SelectedGroup
        {
            get
            {
                return selectedGroup;
            }
            set
            {
                selectedGroup = value;
                NotifyOfPropertyChange(() => SelectedGroup);
            }
        }
        /// <summary>
        /// Static, so it is shared by all instances: it blocks a second editor while one is open
        /// and is reset only in the Closed handler set up by Edit.
        /// </summary>
        private static bool isEditingPresets = false;
        /// <summary>
        /// Starts true so any close other than Ok, including Cancel, reports a cancel.
        /// </summary>
        private bool canceled = true;

        public SoundPresetsViewModel(Scenario scenario)
        {
            this.scenario = scenario;
            Groups = new Dictionary<SoundPresetEnum, SoundPresetGroup>();

            //Do not add empty structures to xml (optimization):
            if (Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.HEART_NOISE, scenario.Platform, scenario.ManikinName))
            {
                Groups.Add(SoundPresetEnum.HEART_NOISE, new SoundPresetGroup(scenario) { GroupId = SoundPresetEnum.HEART_NOISE });
            }
            if (Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.LUNG_NOISE, scenario.Platform, scenario.ManikinName))
            {
                Groups.Add(SoundPresetEnum.LUNG_NOISE, new SoundPresetGroup(scenario) { GroupId = SoundPresetEnum.LUNG_NOISE });
            }
            if (Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.BOWEL_NOISE, scenario.Platform, scenario.ManikinName))
            {
                Groups.Add(SoundPresetEnum.BOWEL_NOISE, new SoundPresetGroup(scenario) { GroupId = SoundPresetEnum.BOWEL_NOISE });
            }
            if (Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.SPEECH, scenario.Platform, scenario.ManikinName))
            {
                // The PA group depends on the speech feature, not on a feature of its own name.
                Groups.Add(SoundPresetEnum.PA, new SoundPresetGroup(scenario) { GroupId = SoundPresetEnum.PA });
            }
        }

        public ICommand ImportCommand
        {
            get
            {
                // Each read builds a new command that wraps the private method.
                return new DelegateCommand((a) => Import());
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                return new DelegateCommand((a) => Export());
            }
        }

        public ICommand OkCommand
        {
            get
            {
                return new DelegateCommand((a) => Ok());
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand((a) => Cancel());
            }
        }

        public void ImportPresets(List<SoundPreset> presets, ManikinNameEnum manikin)
        {
            SoundPresets.PresetCompatibilityCheck(manikin, presets);

            //Clear current elements
            Groups.Values.Apply(g => g.Presets.Clear());

            //Fill current elements
            foreach (var preset in presets)
            {
                // Presets whose group was not created for this manikin are skipped without notice.
                if (Groups.ContainsKey(preset.Part.Group()))
                {
                    AddPresetToGroup(Groups[preset.Part.Group()], preset, manikin);
                }
            }

            FillEmptyGroupsFromDefaults(manikin);

            // Each non-empty group selects its first preset; groups still empty after the defaults
            // get no selection set here.
            Groups.Values.Apply(g =>
            {
                if (g.Presets.Any())
                {
                    g.SelectedPreset = g.Presets[0];
                }
            });

            // Picks the first group in dictionary order; with no groups, SelectedGroup keeps its
            // previous value.
            if (Groups.Values.Any())
            {
                SelectedGroup = Groups.Values.First();
            }
        }

        private void FillEmptyGroupsFromDefaults(ManikinNameEnum manikin)
        {
            // Materialized so the set of empty groups is fixed before any presets are added.
            List<KeyValuePair<SoundPresetEnum, SoundPresetGroup>> emptyGroupKVPs = Groups.Where(kvp => kvp.Value.Presets.Count == 0).ToList();
            if (!emptyGroupKVPs.Any())
            {
                return;
            }

            //This does not use a platform, so it will only return if the signal can be found on the given manikin
            List<SoundPreset> Defaultpresets = Scenario.LoadAndReturnDefaultSoundPresets(manikin);

            foreach (var kvp in emptyGroupKVPs)
            {
                // Only defaults whose part maps to this group's key are added, so a group with no
                // matching default stays empty.
                foreach (var preset in Defaultpresets.Where(d => d.Part.Group() == kvp.Key))
                {
                    AddPresetToGroup(kvp.Value, preset, manikin);
                }

            }
        }

        /// <summary>
        /// Static function to add a preset to a group, clone the preset and assigned it to the give manikin
        /// </summary>
        /// <param name="group"></param>
        /// <param name="preset"></param>
        /// <param name="manikin"></param>
        private static void AddPresetToGroup(SoundPresetGroup group, SoundPreset preset, ManikinNameEnum manikin)
        {
            //All sounds within a preset should also have the same manikin
            foreach (var s in preset.Sounds)
            {
                // This writes to the sounds of the incoming preset itself, before cloning, so the
                // caller's objects are changed too.
                s.ManikinName = manikin;
            }
            group.AddPreset(preset.Clone());
        }

        public void ImportXml(string xml)
        {
            // The XML passes through the library's conversion step with the scenario's manikin,
            // then is imported for that same manikin.
            ImportPresets(SoundPresets.FromXml_ConvertIfNeeded(xml, scenario.ManikinName), scenario.ManikinName);
        }

        public string ExportXml()
        {
            List<SoundPreset> allpresets = ExportPresets();
            return SoundPresets.ToXml(scenario.ManikinName, allpresets);
        }

        public List<SoundPreset> ExportPresets()
        {
            // Presets come out group by group in dictionary order, each passed through Clone.
            return Groups.Values.SelectMany(g => g.Presets).Select(p => p.Clone()).ToList();
        }

        private void Import()
        {
            CustomOpenFileDialog dialog = new CustomOpenFileDialog(FileLocationEnum.MANIKINDIR);
            dialog.Multiselect = false;
            bool success = false;
            //Repeat dialog until sound preset file is selected (or cancel)
            while (!success)
            {
                if (dialog.ShowDialog() == true)
                {
                    // The reader detects the encoding from the byte order mark, so UTF-16 files
                    // written by Export read back correctly.
                    using (var fileStream = dialog.File.OpenRead())
                    using (var streamReader = new StreamReader(fileStream, true))
                    {
                        string file = streamReader.ReadToEnd();
                        // Only a substring test for soundPresets; a file without it shows a
                        // warning and the dialog opens again.
                        if (file.Contains("soundPresets"))
                        {
                            ImportXml(file);
                            success = true;
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(SimDesigner.Resources.Application.Warning_NotPresetFile);
                        }
                    }
                }
                else success = true;
            }
        }

        private void Export()
        {
            // The file is written with Encoding.Unicode, which is UTF-16 little-endian with a byte
            // order mark.
            CustomSaveFileDialog dialog = new CustomSaveFileDialog("", FileLocationEnum.MANIKINDIR, scenario.ManikinName);

            //Show dialog
            if (dialog.ShowDialog() == true)
            {
                //Get xml
                var xml = ExportXml();

                //Save to specified filename        
                using (var fileStream = dialog.OpenFile())
                using (var streamWriter = new StreamWriter(fileStream, System.Text.Encoding.Unicode))
                {
                    streamWriter.Write(xml);
                }
            }
        }

        public bool Canceled
        {
            get { return canceled; }
        }

        public void Ok()
        {
            // The flag is cleared before closing so OnDeactivateAsync reports the dialog as
            // accepted.
            canceled = false;
            TryCloseAsync();
        }

        public void Cancel()
        {
            TryCloseAsync();
        }

        public event ClosedEventHandler Closed;

        /// <summary>
        /// Closed is raised only on a real close, not on plain deactivation, and carries the
        /// Canceled flag.
        /// </summary>
        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (close && Closed != null)
            {
                Closed(this, Canceled);
            }
            return base.OnDeactivateAsync(close, cancellationToken);
        }

        public static void Edit(Scenario scenario)
        {
            // Returns at once if an editor is already open anywhere in the application.
            if (isEditingPresets) return;
            isEditingPresets = true;
            var soundPresets = new SoundPresetsViewModel(scenario);
            soundPresets.ImportPresets(scenario.SoundPresets, scenario.ManikinName);
            // On Ok, the scenario's list is cleared and refilled with clones of the exported
            // presets; the guard is released in both cases.
            soundPresets.Closed += (sender, canceled) =>
            {
                if (!canceled)
                {
                    scenario.SoundPresets.Clear();
                    foreach (var preset in soundPresets.ExportPresets())
                    {
                        scenario.SoundPresets.Add(preset.Clone());
                    }
                }
                isEditingPresets = false;
            };
            Globals.WindowManager.ShowDialog(soundPresets);
        }

        /// <summary>
        /// Collects the names of presets whose Part equals part, in list order, and returns whether
        /// any matched; when none match, items is an empty list, not null.
        /// </summary>
        public static bool GetPresetNames(List<SoundPreset> presets, SoundPresetEnum part, out List<string> items)
        {
            items = new List<string>();
            bool found = false;
            foreach (var preset in presets)
            {
                if (preset.Part == part)
                {
                    found = true;
                    items.Add(preset.Name);
                }
            }
            return found;
        }
    }
}
