/*
 * Converts stethoscope sound presets between legacy per-part preset objects and the
 * SoundPreset/Sound model, and reads and writes both as XML. Reading enters through
 * FromXml_ConvertIfNeeded, which picks the format from the XML text. Legacy objects are mapped by
 * reflection, building property names from an area prefix plus a part-specific suffix. Volumes are
 * then rescaled if needed, and Crackles is swapped for CoarseCrackles. Writing through ToXml first
 * fills negative volumes from the manikin's default presets, then emits either the legacy format
 * or XmlSerializer output. The static dictionaries below are shared lookup tables read by both
 * directions and never modified.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    public static class SoundPresets
    {
        /// <summary>
        /// Each string equals its enum member's name and is what the legacy format stores.
        /// ConvertArea reads this table both ways: by key when writing, and by case-insensitive
        /// value scan when parsing.
        /// </summary>
        private static readonly Dictionary<HeartSoundEnum, string> HeartSoundMap = new Dictionary<HeartSoundEnum, string>
        {
            { HeartSoundEnum.Normal, "Normal" },
            { HeartSoundEnum.AorticStenosis, "AorticStenosis" },
            { HeartSoundEnum.AustinFlintMurmur, "AustinFlintMurmur" },
            { HeartSoundEnum.FrictionRub, "FrictionRub" },
            { HeartSoundEnum.MitralValveProlapse, "MitralValveProlapse" },
            { HeartSoundEnum.SystolicMurmur, "SystolicMurmur" },
            { HeartSoundEnum.DiastolicMurmur, "DiastolicMurmur" },
            { HeartSoundEnum.OS70, "OS70" },
            { HeartSoundEnum.StillsMurmur, "StillsMurmur" },
            { HeartSoundEnum.VentricularSeptalDefect, "VentricularSeptalDefect" },
            { HeartSoundEnum.AtrialSeptalDefect, "AtrialSeptalDefect" },
            { HeartSoundEnum.PulmonaryStenosis, "PulmonaryStenosis" },
            { HeartSoundEnum.HolosystolicMurmur, "HolosystolicMurmur" },
            { HeartSoundEnum.EarlySystolicMurmur, "EarlySystolicMurmur" },
            { HeartSoundEnum.Gallop, "Gallop" },
            { HeartSoundEnum.ContinuousMurmur, "ContinuousMurmur" },
            { HeartSoundEnum.NoSound, "NoSound" }
        };

        /// <summary>
        /// Left and right lungs share this table, so a lung sound name parses the same for either
        /// side.
        /// </summary>
        private static readonly Dictionary<LungSoundEnum, string> LungSoundMap = new Dictionary<LungSoundEnum, string>
        {
            { LungSoundEnum.Normal, "Normal" },
            { LungSoundEnum.CoarseCrackles, "CoarseCrackles" },
            { LungSoundEnum.Crackles, "Crackles" },
            { LungSoundEnum.FineCrackles, "FineCrackles" },
            { LungSoundEnum.PleuralRub, "PleuralRub" },
            { LungSoundEnum.Pneumonia, "Pneumonia" },
            { LungSoundEnum.GurglingRhonchi, "GurglingRhonchi" },
            { LungSoundEnum.Rhonchi, "Rhonchi" },
            { LungSoundEnum.Stridor, "Stridor" },
            { LungSoundEnum.Wheezes, "Wheezes" }
        };

        /// <summary>
        /// The fetal entries keep their BPM suffix here. ConvertArea also accepts the suffix-free
        /// form found in older files.
        /// </summary>
        private static readonly Dictionary<BowelSoundEnum, string> BowelSoundMap = new Dictionary<BowelSoundEnum, string>
        {
            { BowelSoundEnum.Normal, "Normal" },
            { BowelSoundEnum.NormalBowel20yearold, "NormalBowel20yearold" },
            { BowelSoundEnum.NormalBowel60yearold, "NormalBowel60yearold" },
            { BowelSoundEnum.Borborygmus, "Borborygmus" },
            { BowelSoundEnum.CrohnsDisease, "CrohnsDisease" },
            { BowelSoundEnum.Diarrhea, "Diarrhea" },
            { BowelSoundEnum.Hyperactive, "Hyperactive" },
            { BowelSoundEnum.Hyperactivebowel16YearOld, "Hyperactivebowel16YearOld" },
            { BowelSoundEnum.Hypoactive, "Hypoactive" },

            { BowelSoundEnum.HypoactiveBowelCodeine, "HypoactiveBowelCodeine" },
            { BowelSoundEnum.HypoactiveBowelPostop, "HypoactiveBowelPostop" },
            { BowelSoundEnum.HypoactiveBowelPreop, "HypoactiveBowelPreop" },
            { BowelSoundEnum.IrritableBowelSyndrome, "IrritableBowelSyndrome" },
            { BowelSoundEnum.UlcerativeColitis, "UlcerativeColitis" },
            { BowelSoundEnum.Hypoactive50Sec, "Hypoactive50Sec" },

            { BowelSoundEnum.FetalNormal140BPM, "FetalNormal140BPM" },
            { BowelSoundEnum.FetalTachy200BPM, "FetalTachy200BPM" },
            { BowelSoundEnum.FetalBrady100BPM, "FetalBrady100BPM" },
            { BowelSoundEnum.NoSound, "NoSound" },
        };

        /// <summary>
        /// Is a one-to-one pairing of model part and legacy type. Convert(soundPreset, ...) scans
        /// it by value to recover the part from src.myType.
        /// </summary>
        private static readonly Dictionary<Legacy.SoundPresetEnum, Legacy.soundPreset.type> AreaPresetType = new Dictionary<Legacy.SoundPresetEnum, Legacy.soundPreset.type>
        {
            { Legacy.SoundPresetEnum.Heart, Legacy.soundPreset.type.HEART },
            { Legacy.SoundPresetEnum.LungLeft, Legacy.soundPreset.type.LEFTLUNG },
            { Legacy.SoundPresetEnum.LungRight, Legacy.soundPreset.type.RIGHTLUNG },
            { Legacy.SoundPresetEnum.Bowel, Legacy.soundPreset.type.BOWEL },
        };

        /// <summary>
        /// Index 0 is the suffix of the legacy property holding the sound name, and index 1 is the
        /// suffix of the volume property. For example, HeartAortic gives AorticArea and
        /// AorticVolume, while Bowel gives Bowel and BowelVolume because its name suffix is empty.
        /// </summary>
        static readonly Dictionary<Legacy.SoundPresetEnum, string[]> AreaVolumePostfixMap = new Dictionary<Legacy.SoundPresetEnum, string[]>
        {
            { Legacy.SoundPresetEnum.Heart, new string[] { "Area", "Volume" } },
            { Legacy.SoundPresetEnum.LungLeft, new string[] { "PresetLungsAudio", "PresetVolumeLungsAudio" } },
            { Legacy.SoundPresetEnum.LungRight, new string[] { "PresetLungsAudio", "PresetVolumeLungsAudio" }},
            { Legacy.SoundPresetEnum.Bowel, new string[] { "", "Volume" } },
        };

        /// <summary>
        /// Gives the legacy property-name prefix for each area. Every area listed in PresetMap
        /// needs an entry here, or the dictionary lookup in either Convert throws.
        /// </summary>
        static readonly Dictionary<Legacy.SoundAreaEnum, string> AreaStringMap = new Dictionary<Legacy.SoundAreaEnum, string>
        {
            { Legacy.SoundAreaEnum.HeartAortic, "Aortic" },
            { Legacy.SoundAreaEnum.HeartPulmonary, "Pulmonary" },
            { Legacy.SoundAreaEnum.HeartTricuspid, "Tricuspid" },
            { Legacy.SoundAreaEnum.HeartMitral, "Mitral" },

            { Legacy.SoundAreaEnum.LungLeftUpperAnterior, "LeftUpperLobeAnterior" },
            { Legacy.SoundAreaEnum.LungLeftLowerAnterior, "LeftLowerLobeAnterior" },
            { Legacy.SoundAreaEnum.LungLeftUpperPosterior, "LeftUpperLobePosterior" },
            { Legacy.SoundAreaEnum.LungLeftLowerPosterior, "LeftLowerLobePosterior" },

            { Legacy.SoundAreaEnum.LungRightUpperAnterior, "RightUpperLobeAnterior" },
            { Legacy.SoundAreaEnum.LungRightMiddleAnterior, "RightMiddleLobeAnterior" },
            { Legacy.SoundAreaEnum.LungRightLowerAnterior, "RightLowerLobeAnterior" },
            { Legacy.SoundAreaEnum.LungRightUpperPosterior, "RightUpperLobePosterior" },
            { Legacy.SoundAreaEnum.LungRightLowerPosterior, "RightLowerLobePosterior" },
            
            { Legacy.SoundAreaEnum.Bowel, "Bowel" },


            { Legacy.SoundAreaEnum.HeartWhole, "HeartWhole" },
            { Legacy.SoundAreaEnum.BowelLowerLeft, "BowelLowerLeft" },
            { Legacy.SoundAreaEnum.BowelUpperLeft, "BowelUpperLeft" },
            { Legacy.SoundAreaEnum.BowelLowerRight, "BowelLowerRight" },
            { Legacy.SoundAreaEnum.BowelUpperRight, "BowelUpperRight" },
        };

        /// <summary>
        /// Lists the areas that make up each part: five heart, four left lung, five right lung and
        /// five bowel. When reading legacy data, this order becomes the order of
        /// SoundPreset.Sounds.
        /// </summary>
        static readonly Dictionary<Legacy.SoundPresetEnum, Legacy.SoundAreaEnum[]> PresetMap = new Dictionary<Legacy.SoundPresetEnum, Legacy.SoundAreaEnum[]>
        {
            {
                Legacy.SoundPresetEnum.Heart,
                new [] {
                    Legacy.SoundAreaEnum.HeartAortic,
                    Legacy.SoundAreaEnum.HeartPulmonary,
                    Legacy.SoundAreaEnum.HeartTricuspid,
                    Legacy.SoundAreaEnum.HeartMitral,
                    Legacy.SoundAreaEnum.HeartWhole,
                }
            },
            {
                Legacy.SoundPresetEnum.LungLeft,
                new []
                {
                    Legacy.SoundAreaEnum.LungLeftUpperAnterior,
                    Legacy.SoundAreaEnum.LungLeftLowerAnterior,
                    Legacy.SoundAreaEnum.LungLeftUpperPosterior,
                    Legacy.SoundAreaEnum.LungLeftLowerPosterior,
                }
            },
            {
                Legacy.SoundPresetEnum.LungRight,
                new []
                {
                    Legacy.SoundAreaEnum.LungRightUpperAnterior,
                    Legacy.SoundAreaEnum.LungRightMiddleAnterior,
                    Legacy.SoundAreaEnum.LungRightLowerAnterior,
                    Legacy.SoundAreaEnum.LungRightUpperPosterior,
                    Legacy.SoundAreaEnum.LungRightLowerPosterior
                }
            },
            {
                Legacy.SoundPresetEnum.Bowel,
                new []
                {
                    Legacy.SoundAreaEnum.Bowel,
                    Legacy.SoundAreaEnum.BowelLowerLeft,
                    Legacy.SoundAreaEnum.BowelUpperLeft,
                    Legacy.SoundAreaEnum.BowelLowerRight,
                    Legacy.SoundAreaEnum.BowelUpperRight
                }
            }
        };

        /// <summary>
        /// Parses a stored sound name into the enum family of the given part. Spaces are removed
        /// first, so "Coarse Crackles" matches CoarseCrackles. A null or unknown name falls back to
        /// that family's Normal rather than failing.
        /// </summary>
        private static Enum ConvertArea(string name, Legacy.SoundPresetEnum area)
        {
            name = name?.Replace(" ", "");

            if (area == Legacy.SoundPresetEnum.Heart)
            {
                foreach (var kv in HeartSoundMap)
                {
                    // Case-insensitive invariant comparison, so "wheezes" and "WHEEZES" both map
                    // to Wheezes. A null name compares unequal to every entry.
                    if (string.Compare(kv.Value, name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        return kv.Key;
                    }
                }

                return HeartSoundEnum.Normal; 
            }
            else if (area == Legacy.SoundPresetEnum.LungLeft || area == Legacy.SoundPresetEnum.LungRight)
            {
                foreach (var kv in LungSoundMap)
                {
                    if (string.Compare(kv.Value, name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        return kv.Key;
                    }
                }

                return LungSoundEnum.Normal;
            }
            else if (area == Legacy.SoundPresetEnum.Bowel)
            {
                foreach (var kv in BowelSoundMap)
                {
                    // For backward compatibility, since these sounds had BPM in their names in older version of file format
                    if (string.Compare(kv.Value, name, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                        string.Compare(kv.Value.Replace("140BPM", "").Replace("200BPM", "").Replace("100BPM", ""), name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        return kv.Key;
                    }
                }

                return BowelSoundEnum.Normal;
            }

            // Is reached only for a part value outside the four handled above.
            throw new Exception("Not all enumeration values in SoundPresetEnum were handled");
        }

        /// <summary>
        /// Is the reverse of the parser: it turns an enum value back into its stored name. The cast
        /// must match the part's family, so a heart value passed for a lung part throws
        /// InvalidCastException.
        /// </summary>
        private static string ConvertArea(Legacy.SoundPresetEnum area, Enum e)
        {
            if (e == null)
            {
                throw new Exception("ConvertArea called with null argument");
            }

            if (area == Legacy.SoundPresetEnum.Heart)
            {
                return HeartSoundMap[(HeartSoundEnum)e];
            }
            else if (area == Legacy.SoundPresetEnum.LungLeft || area == Legacy.SoundPresetEnum.LungRight)
            {
                return LungSoundMap[(LungSoundEnum)e];
            }
            else if (area == Legacy.SoundPresetEnum.Bowel)
            {
                return BowelSoundMap[(BowelSoundEnum)e];
            }

            throw new Exception("Not all enumeration values in SoundPresetEnum were handled (2)");
        }

        /// <summary>
        /// Builds a model preset from one legacy object. It reads each area's name and volume
        /// properties by reflection, using the prefix from AreaStringMap and the suffixes from
        /// AreaVolumePostfixMap.
        /// </summary>
        static SoundPreset Convert(Legacy.soundPreset src, ManikinNameEnum manikinName)
        {
            // Find out the part
            var part = Legacy.SoundPresetEnum.Bowel;
            var found = false;
            foreach (var kv in AreaPresetType)
            {
                if (kv.Value == src.myType)
                {
                    part = kv.Key;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                throw new Exception("Unknown legacy area type");
            }

            var result = new SoundPreset();
            result.Part = part;
            result.Name = src.Name;

            var postfixes = AreaVolumePostfixMap[part];

            foreach (var area in PresetMap[part])
            {
                var sound = new Sound();
                sound.ManikinName = manikinName;
                sound.Area = area;
                var propName = AreaStringMap[area] + postfixes[0];
                // For the left-lung area LungLeftUpperAnterior this looks up
                // LeftUpperLobeAnteriorPresetLungsAudio, and the volume lookup below uses
                // LeftUpperLobeAnteriorPresetVolumeLungsAudio.
                var v1 = src.GetType().GetProperty(propName);
                sound.ValueEnum = ConvertArea(v1.GetValue(src, null) as string, part);

                var v2 = src.GetType().GetProperty(AreaStringMap[area] + postfixes[1]);
                // Volume is unboxed straight to int, so the legacy volume property must be an int.
                sound.Volume = (int)v2.GetValue(src, null);

                result.Sounds.Add(sound);
            }

            return result;
        }


        /// <summary>
        /// Returns null for a part it does not handle; the caller turns that into an exception.
        /// </summary>
        static Legacy.soundPreset Create(Legacy.SoundPresetEnum part, string name)
        {
            Legacy.soundPreset result = null;

            if (part == Legacy.SoundPresetEnum.Heart)
            {
                result = new Legacy.soundPresetHeart(name);
            }
            else if (part == Legacy.SoundPresetEnum.LungLeft)
            {
                result = new Legacy.soundPresetLeftLung(name);
            }
            else if (part == Legacy.SoundPresetEnum.LungRight)
            {
                result = new Legacy.soundPresetRightLung(name);
            }
            else if (part == Legacy.SoundPresetEnum.Bowel)
            {
                result = new Legacy.soundPresetBowel(name);
            }
            
            return result;
        }

        /// <summary>
        /// Writes a model preset back into a new legacy object through the same reflected property
        /// names that Convert(soundPreset, ...) reads.
        /// </summary>
        static Legacy.soundPreset Convert(SoundPreset src)
        {
            Legacy.soundPreset result = Create(src.Part, src.Name);
            if (result == null)
            {
                throw new Exception("Unable to create legacy sound preset");
            }
            var postfixes = AreaVolumePostfixMap[src.Part];
            
            foreach (var sound in src.Sounds)
            {
                var v1 = result.GetType().GetProperty(AreaStringMap[sound.Area] + postfixes[0]);
                var v2 = result.GetType().GetProperty(AreaStringMap[sound.Area] + postfixes[1]);
                // This runs before the volume check, so every sound needs a non-null ValueEnum of
                // the part's family, even one that is then skipped.
                var x = ConvertArea(src.Part, sound.ValueEnum);
                // A sound with negative volume is not written, so both of its legacy properties
                // keep whatever the legacy constructor set.
                if (sound.Volume >= 0)
                {
                    v1.SetValue(result, x, null);
                    v2.SetValue(result, sound.Volume, null);
                }
            }

            return result;
        }

        /// <summary>
        /// Converts a whole legacy collection for one manikin and then adjusts the results as a
        /// group: volumes are rescaled, then Crackles values are replaced.
        /// </summary>
        public static List<SoundPreset> Convert(Legacy.soundPresets presets, ManikinNameEnum manikinName)
        {
            var result = new List<SoundPreset>();

            foreach (var p in presets.Presets)
            {
                result.Add(Convert(p, manikinName));
            }

            // Normalize volumes if needed
            if (result.Where(preset => preset.Sounds.Where(sound => sound.Volume > 10).Count() > 0).Count() > 0)
            {
                result.ForEach(preset =>
                {
                    // ToList only provides ForEach. The Sound objects are shared, so the
                    // assignments change the presets in result.
                    preset.Sounds.ToList().ForEach(sound =>
                    {
                        // Range is -1..9 currently, not 0..100. +0.5 is just here for rounding
                        sound.Volume = sound.Volume < 0 ? sound.Volume : (int)(sound.Volume * 9d / 100d + 0.5);
                    });
                });
            }

            ValidateCrackles(result);

            return result;
        }

        /// <summary>
        /// Converts each model preset in list order and adds it to a new legacy container.
        /// </summary>
        public static Legacy.soundPresets Convert(List<SoundPreset> presets)
        {
            var result = new Legacy.soundPresets();

            foreach (var x in presets)
            {
                result.addPreset(Convert(x));
            }

            return result;
        }

        /// <summary>
        /// Also mutates soundPresets: negative volumes are filled from the defaults before either
        /// format is written. Callers get the legacy format unless they pass false.
        /// </summary>
        public static string ToXml(ManikinNameEnum manikinName, List<SoundPreset> soundPresets, bool writeOldFormat = true)
        {
            PresetCompatibilityCheck(manikinName, soundPresets);

            if (writeOldFormat)
            {
                return Legacy.SoundPresetsLegacy.ToXml(Convert(soundPresets));
            }

            var settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            // Entitize writes line breaks inside text as character references, so they survive a
            // round trip through the indented output.
            settings.NewLineHandling = NewLineHandling.Entitize;

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding xsi
            // and xsd namespace declarations to the root.
            ns.Add("", "");

            //this will avoid serialization of flase property
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            XmlAttributes ignore = new XmlAttributes();
            ignore.XmlIgnore = true;
            overrides.Add(typeof(Caliburn.Micro.PropertyChangedBase), nameof(Caliburn.Micro.PropertyChangedBase.IsNotifying), ignore);


            // The root element of a serialized List<SoundPreset> is ArrayOfSoundPreset by default,
            // which is the marker FromXml_ConvertIfNeeded checks for.
            var ser = new XmlSerializer(typeof(List<SoundPreset>), overrides);
            var sw = new StringWriter();
            using (var writer = XmlWriter.Create(sw, settings))
            {
                ser.Serialize(writer, soundPresets, ns);
            }

            return sw.ToString();
        }

        /// <summary>
        /// Reads the ArrayOfSoundPreset format. Crackles replacement runs first, then negative
        /// volumes are filled from the manikin's defaults, so defaults are taken as stored.
        /// </summary>
        public static List<SoundPreset> FromXml(ManikinNameEnum manikinName, string xml)
        {
            object result = null;
            var ser = new XmlSerializer(typeof(List<SoundPreset>));
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                result = ser.Deserialize(reader);
            }

            // The as casts yield null if the XML deserializes to anything other than a
            // List<SoundPreset>.
            ValidateCrackles(result as List<SoundPreset>);
            PresetCompatibilityCheck(manikinName, result as List<SoundPreset>);

            return result as List<SoundPreset>;
        }

        /// <summary>
        /// Fills in any sound whose volume is negative, copying volume, Value and ValueEnum from
        /// the matching default. Sounds with a volume of zero or more, and presets with no default
        /// of the same Name and Part, are left untouched.
        /// </summary>
        public static void PresetCompatibilityCheck(ManikinNameEnum manikinName, List<SoundPreset> sounds)
        {
            // The defaults are loaded again on every call, once per manikin name.
            var defaultSounds = Scenario.LoadAndReturnDefaultSoundPresets(manikinName);

            foreach (var preset in sounds)
            {
                SoundPreset def = null;
                foreach (var tmp in defaultSounds)
                {
                    // Only the first default with the same Name and Part is used.
                    if (tmp.Name == preset.Name && tmp.Part == preset.Part)
                    {
                        def = tmp;
                        break;
                    }
                }

                if (def != null)
                {
                    foreach (var sound in preset.Sounds)
                    {
                        Sound d = null;
                        foreach (var tmp in def.Sounds)
                        {
                            // Default sounds that are themselves negative are skipped. For
                            // example, an Aortic sound at -1 takes the first Aortic default whose
                            // volume is 0 or more; if there is none, it stays at -1.
                            if (tmp.Area == sound.Area && tmp.Volume >= 0)
                            {
                                d = tmp;
                                break;
                            }
                        }

                        if (d != null && sound.Volume < 0)
                        {
                            sound.Volume = d.Volume;
                            sound.Value = d.Value;
                            sound.ValueEnum = d.ValueEnum;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mutates the presets in place and works on any part.
        /// </summary>
        public static void ValidateCrackles(List<SoundPreset> sounds)
        {
            // 'Crackles' is replaced by 'CoarseCrackles'
            foreach (var preset in sounds)
            {
                foreach (var sound in preset.Sounds)
                {
                    // Equals on the boxed enum also checks its type, so a heart or bowel value
                    // with the same underlying number as Crackles is never replaced.
                    if (sound.ValueEnum.Equals(LungSoundEnum.Crackles))
                    {
                        sound.ValueEnum = LungSoundEnum.CoarseCrackles;
                    }
                }
            }
        }

        /// <summary>
        /// This is the entry point for stored preset XML. The format is chosen by case-sensitive
        /// substring tests, with the serializer format checked first. That path always applies
        /// defaults and ignores isDefaultValues.
        /// </summary>
        public static List<SoundPreset> FromXml_ConvertIfNeeded(string xml, ManikinNameEnum manikinName, bool isDefaultValues = false)
        {
            if (xml.Contains("ArrayOfSoundPreset"))
            {
                return FromXml(manikinName, xml);
            }

            if (!xml.Contains("soundPresets"))
            {
                throw new Exception("Unknown sound preset format");
            }
            
            // Backward compatibility
            var oldPresets = Legacy.SoundPresetsLegacy.FromXml(xml);
            // Only presets held in Presets are converted, so data counted by LungsCount is
            // rejected rather than lost.
            if (oldPresets.LungsCount != 0)
            {
                throw new Exception("Unable to handle the situation where LungsCount is not zero");
            }

            var result = Convert(oldPresets, manikinName);
            // When isDefaultValues is true, the legacy result is returned without filling negative
            // volumes, and no defaults are loaded.
            if (!isDefaultValues)
            {
                PresetCompatibilityCheck(manikinName, result);
            }
            return result;
        }
    }
}
