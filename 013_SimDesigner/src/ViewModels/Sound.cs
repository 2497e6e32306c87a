/*
 * Holds the sound settings that a scenario editor binds to. Each Sound is one speaker area with an
 * enum-valued sound, a manikin name and a volume, and is persisted through a "TypeName:Member"
 * string that is resolved by reflection. A SoundPreset is a named list of Sounds that reads its
 * capability flags from its parent SoundPresetGroup and passes deletions on to it. The group works
 * out those flags once from the scenario, keeps at least one preset, and prunes nameless presets
 * whenever the selection is assigned.
 */
using Caliburn.Micro;
using static Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace SimDesigner.ViewModels
{
    public class Sound : PropertyChangedBase
    {
        /// <summary>
        /// The Value setter resolves the type-name part of its string only among the public nested
        /// types of this type.
        /// </summary>
        public static Type TypeContainingEnumerations = typeof(Zalrevel.ScenarioFileLib.Enumerations);
        private Legacy.SoundAreaEnum soundArea;
        private Enum soundType;
        private ManikinNameEnum manikinName;
        /// <summary>
        /// This matches the volume that AddPreset() gives each sound in a new preset.
        /// </summary>
        private int volume = 5;


        /// <summary>
        /// Values are copied through the property setters, so cloning a Sound whose ValueEnum was
        /// never set throws from the ValueEnum setter.
        /// </summary>
        public Sound Clone() => new Sound { Area = Area, ValueEnum = ValueEnum, ManikinName = ManikinName, Volume = Volume };

        public Legacy.SoundAreaEnum Area
        {
            get
            {
                return soundArea;
            }
            set
            {
                if (soundArea == value) return;
                soundArea = value;
                NotifyOfPropertyChange(() => Area);
            }
        }
        
        /// <summary>
        /// The serializer skips this property, so the sound is persisted only through the Value
        /// string.
        /// </summary>
        [XmlIgnore]
        public Enum ValueEnum
        {
            get
            {
                return soundType;
            }
            set
            {
                if (value == null) throw new Exception("Cannot set the ValueEnum to a null value");
                // Both operands are boxed Enum objects, so == compares references and an equal
                // value boxed separately still raises notifications.
                if (soundType == value) return;
                soundType = value;
                NotifyOfPropertyChange(() => ValueEnum);
                // Value is derived from soundType, so its bindings have to refresh as well.
                NotifyOfPropertyChange(() => Value);
            }
        }

        public string Value
        {
            get
            {
                // Name gives only the simple type name, so a nested enum Foo with member Bar is
                // written as "Foo:Bar".
                string type = soundType.GetType().Name.ToString();

                return type + ":" + soundType.ToString();
            }

            set
            {
                // Input without a colon makes s[1] throw IndexOutOfRangeException, and an unknown
                // type name leaves type null, which Enum.Parse rejects with an exception.
                string[] s = value.Split(':');
                Type type = TypeContainingEnumerations.GetNestedType(s[0], System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                string val = s[1];

                // The field is written directly, so only Value is notified here and bindings to
                // ValueEnum are not refreshed.
                soundType = (Enum)Enum.Parse(type,val);
                if (soundType == null) throw new Exception("Unable to convert sound type");
                NotifyOfPropertyChange(() => Value);
            }
        }

        [XmlIgnore]
        public List<Enum> ValueEnumItems
        {
            get
            {
                // This throws NullReferenceException until a sound value has been set.
                Type type = soundType.GetType();

                // The area is converted through its integer value, so the lookup depends on each
                // SoundAreaEnum member having the same number as the matching AllResponsesEnum
                // member.
                AllResponsesEnum part = (AllResponsesEnum)Convert.ToInt32(Area);
                List<Enum> list = Globals.ManikinCapabilities.GetEnumChoices(type, part, manikinName, (GetDependencyValueDelegate)null);

                return list;
            }
        }
  
        public ManikinNameEnum ManikinName
        {
            get
            {
                return manikinName;
            }
            set
            {
                if (manikinName == value) return;
                manikinName = value;
                NotifyOfPropertyChange(() => ManikinName);
            }
        }

        public int Volume
        {
            get
            {
                return volume;
            }
            set
            {
                if (volume == value) return;
                volume = value;
                NotifyOfPropertyChange(() => Volume);
            }
        }

        /// <summary>
        /// For example, area Left, value "Foo:Bar" and volume 5 produce "Left+Foo:Bar+5".
        /// </summary>
        public override string ToString()
        {
            return Area.ToString() + "+" + Value + "+" + Volume.ToString();
        }
    }

    public class SoundPreset : PropertyChangedBase
    {
        private Legacy.SoundPresetEnum part;
        private string name;
        private ObservableCollection<Sound> sounds = new ObservableCollection<Sound>();

        /// <summary>
        /// These four flags come from the parent group and are false while no group is attached; no
        /// change notification is raised for them here.
        /// </summary>
        public bool CanShowWholeBowel
        {
            get
            {
                if (ParentGroup == null) return false;
                return ParentGroup.CanShowWholeBowel;
            }
        }
        public bool CanShowWholeHeart
        {
            get
            {
                if (ParentGroup == null) return false;
                return ParentGroup.CanShowWholeHeart;
            }
        }
        public bool CanShowMiddleLung
        {
            get
            {
                if (ParentGroup == null) return false;
                return ParentGroup.CanShowMiddleLung;
            }
        }
        public bool HaveTwoLowerPosteriorSpeakers
        {
            get
            {
                if (ParentGroup == null) return false;
                return ParentGroup.HaveTwoLowerPosteriorSpeakers;
            }
        }

        public Legacy.SoundPresetEnum Part
        {
            get
            {
                return part;
            }
            set
            {
                if (part == value) return;
                part = value;
                NotifyOfPropertyChange(() => Part);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value) return;
                name = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => DisplayName);
            }
        }

        public string DisplayName
        {
            get
            {
                string s = Name;
                // For example, Name "Rest" is looked up under the key "StandardPresets_Rest". A
                // result that still contains the prefix is treated as untranslated, and the raw
                // Name is shown instead.
                string localized = Localization.TranslateGUI("StandardPresets_" + s);
                if (localized.Contains("StandardPresets_"))
                {
                    localized = s;
                }
                return localized;
            }
            set
            {
                if (Name == value) return;
                // The Name setter already notifies both Name and DisplayName.
                Name = value;

                NotifyOfPropertyChange(() => DisplayName);
            }
        }



        public ObservableCollection<Sound> Sounds => sounds;

        /// <summary>
        /// This deep-copies each Sound through Sound.Clone and writes the fields directly, so no
        /// notifications fire. The copy shares ParentGroup but is not added to that group's
        /// Presets.
        /// </summary>
        public SoundPreset Clone()
        {
            SoundPreset preset = new SoundPreset();
            preset.name = name;
            sounds.Apply(sound =>
            {
                preset.sounds.Add(sound.Clone());
            });

            preset.part = part;
            preset.ParentGroup = ParentGroup;

            return preset;
        }

        public SoundPreset This => this;

        /// <summary>
        /// Returns the first sound whose area enum name equals id, or null when none matches.
        /// </summary>
        public Sound this[string id]
        {
            get
            {
                foreach (var a in sounds)
                {
                    if (a.Area.ToString() == id)
                    {
                        return a;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The serializer skips this back-reference, so after deserialization it stays null until
        /// assigned. Until then the capability flags read false and DeletePreset does nothing.
        /// </summary>
        [XmlIgnore]
        public SoundPresetGroup ParentGroup
        {
            get;
            set;
        }

        public void DeletePreset(SoundPreset preset)
        {
            if (ParentGroup != null)
            {
                ParentGroup.DeletePreset(preset);
            }
        }
    }

    public class SoundPresetGroup : PropertyChangedBase, ITabItem
    {
        private SoundPreset selectedPreset = null;

        public Legacy.SoundPresetEnum GroupId
        {
            get; set;
        }

        public bool CanShowWholeBowel
        {
            get;
            set;
        }
        public bool CanShowWholeHeart
        {
            get;
            set;
        }
        public bool CanShowMiddleLung
        {
            get;
            set;
        }
        public bool HaveTwoLowerPosteriorSpeakers
        {
            get;
            set;
        }
        /// <summary>
        /// The flags are computed once from the scenario's platform and manikin and are not
        /// refreshed later.
        /// </summary>
        public SoundPresetGroup(Scenario scenario)
        {
            CanShowWholeBowel = Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.Features_Simulate_Bowel_Sounds, scenario.Platform,scenario.ManikinName);
            CanShowWholeHeart = Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.Features_Simulate_Heart_Sounds_Case2, scenario.Platform,scenario.ManikinName);
            CanShowMiddleLung = Globals.ManikinCapabilities.HasFeature(AllResponsesEnum.Features_Simulate_Lung_Sounds_Middle, scenario.Platform,scenario.ManikinName);
            // Only the two listed manikins report a single lower posterior speaker.
            HaveTwoLowerPosteriorSpeakers = scenario.ManikinName != ManikinNameEnum.Lemonie && scenario.ManikinName != ManikinNameEnum.StmSimService_LungUpper;
         }

        private ObservableCollection<SoundPreset> presets = new ObservableCollection<SoundPreset>();
        public ObservableCollection<SoundPreset> Presets
        {
            get
            {
                return presets;
            }
            set
            {
                if(presets == value)return;
                presets = value;
           
                NotifyOfPropertyChange(() => Presets);
            }
        }

        public void DeletePreset(SoundPreset preset)
        {
            SecureRemove(preset);
        }

        public SoundPreset SelectedPreset
        {
            get
            {
                return selectedPreset;
            }
            set
            {
                // Pruning runs before the equality check, so every assignment, even of the current
                // value, removes nameless presets.
                RemoveAnyEmpty();

                if (selectedPreset == value) return;
                selectedPreset = value;
                NotifyOfPropertyChange(() => SelectedPreset);
            }
        }

		public string Description
        {
            get
            {
                // Localization.TranslateEnum(GroupId, false) supplies the text, and the empty
                // setter discards any value that is assigned.
                return Localization.TranslateEnum(GroupId, false);
            }

            set
            {

            }
        }

        private void SecureRemove(SoundPreset preset)
        {
            // If exactly one preset remains it is never removed, whatever preset was passed in. A
            // blank name is replaced by the default name instead, so the list never becomes empty
            // and that last preset stops counting as nameless.
            if (presets.Count <= 0) throw new Exception("Sound preset list cannot be empty");
            if (presets.Count == 1)
            {
                if (string.IsNullOrWhiteSpace(Presets.First().Name))
                {
                    Presets.First().Name = Resources.Application.Text_DefaultPresetName;
                }
                return;
            }
            int selectedIdx = -1;
            // The index of the removed preset is recorded only if it is the selected one, so that
            // a neighbour can take over the selection.
            if (SelectedPreset == preset)
            {
                int i = -1;
                foreach (var a in Presets)
                {
                    i++;
                    if (a == preset)
                    {
                        break;
                    }
                }
                selectedIdx = i;
            }
            presets.Remove(preset);

            if (selectedIdx != -1)
            {
                // Example with presets A, B, C: removing the selected C leaves two presets, so
                // index 2 is clamped to 1 and B is selected. Removing the selected B selects C,
                // which has moved to index 1.
                if (selectedIdx >= presets.Count)
                {
                    selectedIdx = presets.Count - 1;
                }
                // Going through the setter here starts RemoveAnyEmpty again.
                SelectedPreset = presets[selectedIdx];

                

            }
        }



        private void RemoveAnyEmpty()
        {
            // ToList takes a snapshot, so SecureRemove can change presets during the loop.
            foreach (var v in presets.Where(p => string.IsNullOrWhiteSpace(p.Name)).ToList())
            {
                SecureRemove(v);
            }
        }

        public void AddPreset(SoundPreset preset)
        {
            // The back-reference is set first so the preset's flags and DeletePreset work at once.
            // The selection is left unchanged.
            preset.ParentGroup = this;
            presets.Add(preset);
        }


        public void AddPreset()
        {
            // The new preset is modelled on the first one, so an empty list is rejected.
            if (Presets.Count == 0) throw new Exception("There must always be one preset in the preset list");
            SoundPreset preset = Presets.First().Clone();
            preset.Name = "";
            preset.ParentGroup = this;

            // Each sound is reset to the first choice allowed for its type, area and manikin, with
            // volume 5. A failure, such as First on an empty choice list, leaves that sound with
            // its cloned value.
            foreach (var sound in preset.Sounds)
            {
                try
                {
                    sound.ValueEnum = sound.ValueEnumItems.First();
                    sound.Volume = 5;
                }
                catch { }
            }

            Presets.Add(preset);
            // The field is written directly because the setter's RemoveAnyEmpty would at once
            // delete this still-nameless preset. It is pruned at the next selection assignment
            // unless it has been given a name by then.
            selectedPreset = preset;
            NotifyOfPropertyChange(() => SelectedPreset);

        }
    }
}
