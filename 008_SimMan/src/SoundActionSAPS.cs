/*
 * Edits one auscultation-sound action. The user picks a heart, left lung, right lung and bowel
 * preset from drop-down lists, and each choice is stored as an integer entry in the inherited
 * variable-action element list. Every list holds "No change" at position 0, followed by one slot
 * per preset of its type, so a list position is always the preset's typeIndex plus one, and every
 * read or write of the elements converts with that offset. UnPackAttributes sets the lists from
 * stored entries, and getAttributes writes them back before the base class builds the string;
 * writeToUnifiedFormat and getIdentification turn the same selections into responses and a
 * summary. fromOldSoundAction maps the numbered sounds of an older SoundAction onto named presets
 * from a separate conversion file, saves them into the shared preset set and selects them.
 */
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SapsCommonResources;
using SimMan.midero_common_scenario_files;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SimMan
{
    /// <summary>
    /// The combined lungs list and label are hidden in the layout, but the combined lungs element
    /// is still registered, written by getAttributes and migrated to the two side entries by
    /// UnPackAttributes.
    /// </summary>
    public class SoundActionSAPS : SimMan.midero_common_scenario_files.GenericVariableAction
    {
        /// <summary>
        /// Element keys: each constant is both the key into elementList and the name given to the
        /// element it identifies. initGenericVariableAction, UnPackAttributes and getAttributes all
        /// reach entries only through these constants, so the five values must stay distinct or two
        /// selections would share one entry.
        /// </summary>
        private const string VOCAL_LUNGS = "VOCAL Auscultation tool lungs";

        /// <summary>
        /// Left and right lung keys; UnPackAttributes fills these from the combined lungs entry
        /// when only that entry is in use.
        /// </summary>
        private const string VOCAL_LEFTLUNG = "VOCAL Auscultation tool left lung";

        private const string VOCAL_RIGHTLUNG = "VOCAL Auscultation tool right lung";

        /// <summary>
        /// Heart and bowel keys follow the same integer convention as the lung keys: the stored
        /// value is a typeIndex, with no entry in use meaning "No change".
        /// </summary>
        private const string VOCAL_HEART = "VOCAL Auscultation tool Heart";

        private const string VOCAL_BOWEL = "VOCAL Auscultation tool Bowel";

        /// <summary>
        /// Preset set currently shown in the lists, replaced from the shared manager on every
        /// populateComboBoxes call. FindIndex, FindScenarioPreset and writeToUnifiedFormat look
        /// presets up in it by type plus name or typeIndex.
        /// </summary>
        private soundPresets myPresets;

        /// <summary>
        /// Presets read from the conversion file. Only fromOldSoundAction sets this; before that it
        /// is null and FindConversionPreset returns null for every name.
        /// </summary>
        private soundPresets conversionPresets;

        /// <summary>
        /// Disposed together with the form by Dispose when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Label texts are set twice: placeholders in InitializeComponent, then translated text in
        /// the constructor.
        /// </summary>
        private System.Windows.Forms.Label heartLabel;

        private System.Windows.Forms.Label lungsLabel;

        private System.Windows.Forms.Label bowelLabel;

        /// <summary>
        /// Each of the five lists holds the shared "No change" preset at position 0, then one entry
        /// per preset of its type in typeIndex order.
        /// </summary>
        private System.Windows.Forms.ComboBox bowelComboBox;

        /// <summary>
        /// Combined lungs list, made invisible by InitializeComponent; getAttributes still copies
        /// its selection into the combined lungs element.
        /// </summary>
        private System.Windows.Forms.ComboBox lungsComboBox;

        private System.Windows.Forms.ComboBox heartComboBox;

        /// <summary>
        /// Opens the preset editor through editPresetButton_Click.
        /// </summary>
        private System.Windows.Forms.Button editPresetButton;

        /// <summary>
        /// Side lists, read and written with the same +1 offset as the heart and bowel lists.
        /// </summary>
        private System.Windows.Forms.ComboBox rightLungComboBox;

        private System.Windows.Forms.Label rightLungLabel;

        private System.Windows.Forms.ComboBox leftLungComboBox;

        private System.Windows.Forms.Label leftLungLabel;

        /// <summary>
        /// Returns the typeIndex of the heart preset with this name, or -1 if there is none. Adding
        /// 1 gives the list position, so a miss maps to 0, "No change", which fromOldSoundAction
        /// relies on.
        /// </summary>
        public int FindHeartIndex(string internalName)
        {
            return this.FindIndex(internalName, soundPreset.type.HEART);
        }

        /// <summary>
        /// Same lookup for the combined lungs type.
        /// </summary>
        public int FindLungIndex(string internalName)
        {
            return this.FindIndex(internalName, soundPreset.type.LUNGS);
        }

        /// <summary>
        /// Same lookup for left lung presets; fromOldSoundAction uses it to select a converted
        /// preset.
        /// </summary>
        public int FindLeftLungIndex(string internalName)
        {
            return this.FindIndex(internalName, soundPreset.type.LEFTLUNG);
        }

        /// <summary>
        /// Right-lung counterpart of FindLeftLungIndex.
        /// </summary>
        public int FindRightLungIndex(string internalName)
        {

            return this.FindIndex(internalName, soundPreset.type.RIGHTLUNG);
        }

        /// <summary>
        /// Same lookup for bowel presets.
        /// </summary>
        public int FindBowelIndex(string internalName)
        {
            return this.FindIndex(internalName, soundPreset.type.BOWEL);
        }

        /// <summary>
        /// Scans myPresets in order and stops at the first preset whose type and Name both match
        /// exactly; its typeIndex is the result. A null preset set, or no match, gives -1. It
        /// compares Name, not the translated display text held in the lists.
        /// </summary>
        private int FindIndex(string internalName, soundPreset.type _type)
        {
            int result;
            if (this.myPresets == null)
            {
                result = -1;
            }
            else
            {
                foreach (soundPreset preset in this.myPresets.Presets)
                {
                    if (preset.myType == _type && preset.Name == internalName)
                    {
                        result = preset.typeIndex;
                        return result;
                    }
                }
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Registers the five sound elements as integer values from Source.DOC, keyed by the
        /// constants, and names the action "SoundAction". It has to run before UnPackAttributes or
        /// getAttributes, because both index elementList by these keys.
        /// </summary>
        public void initGenericVariableAction()
        {
            this.elementList[SoundActionSAPS.VOCAL_LUNGS] = new GenericVariableAction.GenericVariableActionElement(GenericVariableAction.Source.DOC, GenericVariableAction.Type.INT, SoundActionSAPS.VOCAL_LUNGS);
            this.elementList[SoundActionSAPS.VOCAL_LEFTLUNG] = new GenericVariableAction.GenericVariableActionElement(GenericVariableAction.Source.DOC, GenericVariableAction.Type.INT, SoundActionSAPS.VOCAL_LEFTLUNG);
            this.elementList[SoundActionSAPS.VOCAL_RIGHTLUNG] = new GenericVariableAction.GenericVariableActionElement(GenericVariableAction.Source.DOC, GenericVariableAction.Type.INT, SoundActionSAPS.VOCAL_RIGHTLUNG);
            this.elementList[SoundActionSAPS.VOCAL_HEART] = new GenericVariableAction.GenericVariableActionElement(GenericVariableAction.Source.DOC, GenericVariableAction.Type.INT, SoundActionSAPS.VOCAL_HEART);
            this.elementList[SoundActionSAPS.VOCAL_BOWEL] = new GenericVariableAction.GenericVariableActionElement(GenericVariableAction.Source.DOC, GenericVariableAction.Type.INT, SoundActionSAPS.VOCAL_BOWEL);
            this.setActionName("SoundAction");
        }

        /// <summary>
        /// Order matters here. InitializeComponent creates the controls that the translation lines
        /// and populateComboBoxes touch, and initGenericVariableAction registers the elements
        /// before a caller can unpack stored attributes.
        /// </summary>
        public SoundActionSAPS()
        {
            this.InitializeComponent();
            this.AdjustLayout();
            this.initGenericVariableAction();
            this.Text = Params.resTranslate("Auscultation");
            this.heartLabel.Text = Params.resTranslate("Heart:");
            this.lungsLabel.Text = Params.resTranslate("Lungs:");
            this.leftLungLabel.Text = Params.resTranslate("Left lung:");
            this.rightLungLabel.Text = Params.resTranslate("Right lung:");
            this.bowelLabel.Text = Params.resTranslate("Bowel:");
            this.editPresetButton.Text = myResources.EditPresetsButton;
            this.populateComboBoxes();
        }

        /// <summary>
        /// Rebuilds all five lists from the shared preset manager. Clearing the items also drops
        /// each list's selection, so callers restore selections afterwards. Placeholder objects
        /// first reserve one slot per preset, so each preset can then be written straight to
        /// position typeIndex + 1, whatever order the presets arrive in. This requires every
        /// typeIndex to lie in 0..count-1 for its type, otherwise the indexer throws. Example:
        /// HeartCount 3 gives "No change" plus three placeholders (4 items), and a heart preset
        /// with typeIndex 2 lands at position 3.
        /// </summary>
        private void populateComboBoxes()
        {
            this.heartComboBox.Items.Clear();
            this.lungsComboBox.Items.Clear();
            this.leftLungComboBox.Items.Clear();
            this.rightLungComboBox.Items.Clear();
            this.bowelComboBox.Items.Clear();
            // A failed reload is reported on the console and in a message box. The previous
            // myPresets stays in use if there was one; with none at all, the scenario editor is
            // closed and the application exits.
            try
            {
                soundPresetManager.get().reloadSavePresets();
                this.myPresets = soundPresetManager.get().Presets;
            }
            catch (Exception ex)
            {
                string caption = "Exception";
                string text = ex.Message + ((ex.InnerException != null) ? ex.InnerException.Message : "");
                global::System.Console.WriteLine(caption + ":" + text);
                MessageBox.Show(text, caption);
                if (this.myPresets == null)
                {
                    ScenEdit.CurrentInstance.Close();
                    global::System.Windows.Forms.Application.Exit();
                    return;
                }
            }
            // One shared "No change" entry goes to position 0 of every list; every index
            // conversion in this class adds or subtracts 1 because of it.
            soundPreset noChange = new soundPreset
            {
                Name = Params.resTranslate("No change")
            };
            this.heartComboBox.Items.Add(noChange);
            this.lungsComboBox.Items.Add(noChange);
            this.leftLungComboBox.Items.Add(noChange);
            this.rightLungComboBox.Items.Add(noChange);
            this.bowelComboBox.Items.Add(noChange);
            // Reserve a slot per preset of each type, so the loop below can assign by position
            // instead of appending.
            int count = this.myPresets.HeartCount;
            for (int i = 0; i < count; i++)
            {
                this.heartComboBox.Items.Add(new object());
            }
            count = this.myPresets.LungsCount;
            for (int i = 0; i < count; i++)
            {
                this.lungsComboBox.Items.Add(new object());
            }
            count = this.myPresets.LeftLungCount;
            for (int i = 0; i < count; i++)
            {
                this.leftLungComboBox.Items.Add(new object());
            }
            count = this.myPresets.RightLungCount;
            for (int i = 0; i < count; i++)
            {
                this.rightLungComboBox.Items.Add(new object());
            }
            count = this.myPresets.BowelCount;
            for (int i = 0; i < count; i++)
            {
                this.bowelComboBox.Items.Add(new object());
            }
            // Each slot receives the translated display value of the preset, so SelectedItem later
            // yields that value rather than the preset object. Presets of any other type are
            // skipped by the switch.
            foreach (soundPreset current in this.myPresets.Presets)
            {
                switch (current.myType)
                {
                    case soundPreset.type.HEART:
                        this.heartComboBox.Items[current.typeIndex + 1] = Translator.gettextTranslate(current.ToString(), false);
                        break;
                    case soundPreset.type.LUNGS:
                        this.lungsComboBox.Items[current.typeIndex + 1] = Translator.gettextTranslate(current.ToString(), false);
                        break;
                    case soundPreset.type.LEFTLUNG:
                        this.leftLungComboBox.Items[current.typeIndex + 1] = Translator.gettextTranslate(current.ToString(), false);
                        break;
                    case soundPreset.type.RIGHTLUNG:
                        this.rightLungComboBox.Items[current.typeIndex + 1] = Translator.gettextTranslate(current.ToString(), false);
                        break;
                    case soundPreset.type.BOWEL:
                        this.bowelComboBox.Items[current.typeIndex + 1] = Translator.gettextTranslate(current.ToString(), false);
                        break;
                }
            }
        }

        public override bool isEventType()
        {
            return false;
        }

        private void editPresetButton_Click(object sender, EventArgs e)
        {
            // Selections are read as positions before the preset editor runs, then written back
            // after the lists are rebuilt. This only keeps the same preset selected when the
            // editor did not reorder or remove presets. A saved position beyond the new list
            // length falls back to "No change".
            int selectedIndex = this.heartComboBox.SelectedIndex;
            int selectedIndex2 = this.lungsComboBox.SelectedIndex;
            int selectedIndex3 = this.leftLungComboBox.SelectedIndex;
            int selectedIndex4 = this.rightLungComboBox.SelectedIndex;
            int selectedIndex5 = this.bowelComboBox.SelectedIndex;
            // The editor receives this form's background colour. ShowDialog blocks until it
            // closes, so the lists are rebuilt only afterwards.
            soundPresetEditor soundPresetEditor = new soundPresetEditor(this.BackColor);
            soundPresetEditor.ShowDialog();
            this.populateComboBoxes();
            // A saved position of -1 (nothing was selected) passes the bounds check and is
            // assigned back as -1, leaving that list without a selection.
            this.heartComboBox.SelectedIndex = (selectedIndex < this.heartComboBox.Items.Count) ? selectedIndex : 0;
            this.lungsComboBox.SelectedIndex = (selectedIndex2 < this.lungsComboBox.Items.Count) ? selectedIndex2 : 0;
            this.leftLungComboBox.SelectedIndex = (selectedIndex3 < this.leftLungComboBox.Items.Count) ? selectedIndex3 : 0;
            this.rightLungComboBox.SelectedIndex = (selectedIndex4 < this.rightLungComboBox.Items.Count) ? selectedIndex4 : 0;
            this.bowelComboBox.SelectedIndex = (selectedIndex5 < this.bowelComboBox.Items.Count) ? selectedIndex5 : 0;
        }

        /// <summary>
        /// The base class first parses the stored string into the elements. Each list is then set
        /// to its stored value + 1. Any failure, such as non-numeric data (FormatException) or a
        /// position past the end of the list (ArgumentOutOfRangeException from ComboBox), falls
        /// back to "No change" for that list only. Example: heart data "2" selects position 3, the
        /// heart preset whose typeIndex is 2.
        /// </summary>
        public override void UnPackAttributes(string attributes)
        {
            base.UnPackAttributes(attributes);
            try
            {
                if (this.elementList[SoundActionSAPS.VOCAL_HEART].inUse)
                {
                    this.heartComboBox.SelectedIndex = Convert.ToInt32(this.elementList[SoundActionSAPS.VOCAL_HEART].data) + 1;
                }
                else
                {
                    this.heartComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                this.heartComboBox.SelectedIndex = 0;
            }
            // Migrates an older single lungs value. When only the combined entry is in use, its
            // value is copied to both sides and the combined entry is cleared, so the side lists
            // below pick it up and the next getAttributes writes side values instead. It must run
            // before the left and right lists are read.
            if (this.elementList[SoundActionSAPS.VOCAL_LUNGS].inUse && !this.elementList[SoundActionSAPS.VOCAL_LEFTLUNG].inUse && !this.elementList[SoundActionSAPS.VOCAL_RIGHTLUNG].inUse)
            {
                this.elementList[SoundActionSAPS.VOCAL_LEFTLUNG].data = this.elementList[SoundActionSAPS.VOCAL_LUNGS].data;
                this.elementList[SoundActionSAPS.VOCAL_RIGHTLUNG].data = this.elementList[SoundActionSAPS.VOCAL_LUNGS].data;
                this.elementList[SoundActionSAPS.VOCAL_LEFTLUNG].inUse = true;
                this.elementList[SoundActionSAPS.VOCAL_RIGHTLUNG].inUse = true;
                this.elementList[SoundActionSAPS.VOCAL_LUNGS].data = "";
                this.elementList[SoundActionSAPS.VOCAL_LUNGS].inUse = false;
                // Resetting the hidden combined list makes the next getAttributes mark the
                // combined element not in use, so the migration is not undone.
                this.lungsComboBox.SelectedIndex = 0;
            }
            try
            {
                if (this.elementList[SoundActionSAPS.VOCAL_LEFTLUNG].inUse)
                {
                    this.leftLungComboBox.SelectedIndex = Convert.ToInt32(this.elementList[SoundActionSAPS.VOCAL_LEFTLUNG].data) + 1;
                }
                else
                {
                    this.leftLungComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                this.leftLungComboBox.SelectedIndex = 0;
            }
            // Right lung and bowel follow the same pattern as the heart and left lung above, each
            // with its own fallback, so one bad entry does not affect the others.
            try
            {
                if (this.elementList[SoundActionSAPS.VOCAL_RIGHTLUNG].inUse)
                {
                    this.rightLungComboBox.SelectedIndex = Convert.ToInt32(this.elementList[SoundActionSAPS.VOCAL_RIGHTLUNG].data) + 1;
                }
                else
                {
                    this.rightLungComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                this.rightLungComboBox.SelectedIndex = 0;
            }
            try
            {
                if (this.elementList[SoundActionSAPS.VOCAL_BOWEL].inUse)
                {
                    this.bowelComboBox.SelectedIndex = Convert.ToInt32(this.elementList[SoundActionSAPS.VOCAL_BOWEL].data) + 1;
                }
                else
                {
                    this.bowelComboBox.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {
                this.bowelComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Copies the list selections into the elements before the base class builds the attribute
        /// string. A selected preset stores its position - 1, which is its typeIndex, as text. "No
        /// change" (0) or no selection (-1) marks the element not in use. Example: the bowel list
        /// at position 4 stores "3". The hidden combined lungs list is handled the same way.
        /// </summary>
        public override string getAttributes()
        {
            if (this.heartComboBox.SelectedIndex > 0)
            {
                this.elementList[SoundActionSAPS.VOCAL_HEART].data = Convert.ToString(this.heartComboBox.SelectedIndex - 1);
            }
            else
            {
                this.elementList[SoundActionSAPS.VOCAL_HEART].inUse = false;
            }
            if (this.lungsComboBox.SelectedIndex > 0)
            {
                this.elementList[SoundActionSAPS.VOCAL_LUNGS].data = Convert.ToString(this.lungsComboBox.SelectedIndex - 1);
            }
            else
            {
                this.elementList[SoundActionSAPS.VOCAL_LUNGS].inUse = false;
            }
            if (this.leftLungComboBox.SelectedIndex > 0)
            {
                this.elementList[SoundActionSAPS.VOCAL_LEFTLUNG].data = Convert.ToString(this.leftLungComboBox.SelectedIndex - 1);
            }
            else
            {
                this.elementList[SoundActionSAPS.VOCAL_LEFTLUNG].inUse = false;
            }
            if (this.rightLungComboBox.SelectedIndex > 0)
            {
                this.elementList[SoundActionSAPS.VOCAL_RIGHTLUNG].data = Convert.ToString(this.rightLungComboBox.SelectedIndex - 1);
            }
            else
            {
                this.elementList[SoundActionSAPS.VOCAL_RIGHTLUNG].inUse = false;
            }
            if (this.bowelComboBox.SelectedIndex > 0)
            {
                this.elementList[SoundActionSAPS.VOCAL_BOWEL].data = Convert.ToString(this.bowelComboBox.SelectedIndex - 1);
            }
            else
            {
                this.elementList[SoundActionSAPS.VOCAL_BOWEL].inUse = false;
            }
            // The returned string comes from the base class, built from the element values set
            // above.
            return base.getAttributes();
        }

        /// <summary>
        /// Adds a single-value response for each of heart, left lung, right lung and bowel that has
        /// a preset chosen; the combined lungs list is not written. Each value comes from a scan of
        /// myPresets for the preset of that type whose typeIndex equals the list position - 1, and
        /// NewValue is that preset's ToString(), not the translated list text. If no preset
        /// matches, the response keeps its Id but no NewValue is assigned.
        /// </summary>
        public override void writeToUnifiedFormat(ResponseGroupType responseGroup)
        {
            if (this.heartComboBox.SelectedIndex > 0)
            {
                SingleValueResponseType singleValueResponse = Unified.getSingleValueResponse(responseGroup);
                singleValueResponse.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Sound_AuscultationSoundPresetHeart);
                // This scan finds the first match only, so it depends on typeIndex being unique
                // within the heart type, as populateComboBoxes also assumes.
                foreach (soundPreset current in this.myPresets.Presets)
                {
                    if (current.myType == soundPreset.type.HEART && current.typeIndex == this.heartComboBox.SelectedIndex - 1)
                    {
                        singleValueResponse.NewValue = current.ToString();
                        break;
                    }
                }
            }
            if (this.leftLungComboBox.SelectedIndex > 0)
            {
                SingleValueResponseType singleValueResponse2 = Unified.getSingleValueResponse(responseGroup);
                singleValueResponse2.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Sound_AuscultationSoundPresetLeftLung);
                foreach (soundPreset current2 in this.myPresets.Presets)
                {
                    if (current2.myType == soundPreset.type.LEFTLUNG && current2.typeIndex == this.leftLungComboBox.SelectedIndex - 1)
                    {
                        singleValueResponse2.NewValue = current2.ToString();
                        break;
                    }
                }
            }
            if (this.rightLungComboBox.SelectedIndex > 0)
            {
                SingleValueResponseType singleValueResponse3 = Unified.getSingleValueResponse(responseGroup);
                singleValueResponse3.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Sound_AuscultationSoundPresetRightLung);
                foreach (soundPreset current3 in this.myPresets.Presets)
                {
                    if (current3.myType == soundPreset.type.RIGHTLUNG && current3.typeIndex == this.rightLungComboBox.SelectedIndex - 1)
                    {
                        singleValueResponse3.NewValue = current3.ToString();
                        break;
                    }
                }
            }
            if (this.bowelComboBox.SelectedIndex > 0)
            {
                SingleValueResponseType singleValueResponse4 = Unified.getSingleValueResponse(responseGroup);
                singleValueResponse4.Id = Unified.toUnifiedResponseId(AllResponsesEnum.Sound_AuscultationSoundPresetBowel);
                foreach (soundPreset current4 in this.myPresets.Presets)
                {
                    if (current4.myType == soundPreset.type.BOWEL && current4.typeIndex == this.bowelComboBox.SelectedIndex - 1)
                    {
                        singleValueResponse4.NewValue = current4.ToString();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a one-line summary: the header, then a "Name: item" segment for each list with a
        /// preset chosen, each followed by "§  ". If every list is at "No change" or has no
        /// selection, the text still equals the header and an empty string is returned. Otherwise
        /// the last two characters, the trailing spaces, are cut, so the text ends in "§". Example:
        /// with only the heart at "Normal", the result is "Auscultation sounds§  Heart: Normal§",
        /// using the translated words.
        /// </summary>
        public override string getIdentification()
        {
            string text = Params.resTranslate("Auscultation sounds") + "§  ";
            // Copy of the header alone, kept so the code can tell afterwards whether any segment
            // was appended.
            string text2 = text;
            if (this.heartComboBox.SelectedIndex > 0)
            {
                text = text + Params.resTranslate("Heart") + ": " + this.heartComboBox.SelectedItem.ToString() + "§  ";
            }
            if (this.lungsComboBox.SelectedIndex > 0)
            {
                text = text + Params.resTranslate("Lungs") + ": " + this.lungsComboBox.SelectedItem.ToString() + "§  ";
            }
            if (this.leftLungComboBox.SelectedIndex > 0)
            {
                text = text + Params.resTranslate("Left lung") + ": " + this.leftLungComboBox.SelectedItem.ToString() + "§  ";
            }
            if (this.rightLungComboBox.SelectedIndex > 0)
            {
                text = text + Params.resTranslate("Right lung") + ": " + this.rightLungComboBox.SelectedItem.ToString() + "§  ";
            }
            if (this.bowelComboBox.SelectedIndex > 0)
            {
                text = text + Params.resTranslate("Bowel") + ": " + this.bowelComboBox.SelectedItem.ToString() + "§  ";
            }
            if (text == text2)
            {
                return "";
            }
            // This always holds at this point, because every appended segment ends with the same
            // marker as the header.
            if (text.EndsWith("§  "))
            {
                text = text.Substring(0, text.Length - 2);
            }
            return text;
        }

        /// <summary>
        /// Builds one combined lungs preset from an old left and right sound number. A side whose
        /// number maps to "NoChange" gets a local preset whose lobe sounds are all "NoChange" with
        /// volume -1. The other side is looked up as a LUNGS preset in conversionPresets. If either
        /// lookup fails, a warning is shown and null is returned. Each lobe volume in the result is
        /// the passed side volume, which also overwrites the -1 on a NoChange side.
        /// </summary>
        private soundPresetLungs convertLungSound(int leftIndex, int rightIndex, int leftVolume, int rightVolume)
        {
            string text = this.lungIndexToName(leftIndex);
            string text2 = this.lungIndexToName(rightIndex);
            // Both sides unchanged means there is nothing to convert, and null is returned without
            // a warning.
            if (text == "NoChange" && text2 == "NoChange")
            {
                return null;
            }
            soundPresetLungs soundPresetLungs = null;
            soundPresetLungs soundPresetLungs2 = null;
            if (text == "NoChange")
            {
                soundPresetLungs = new soundPresetLungs(text);
                soundPresetLungs.LeftLowerLobeAnteriorPresetLungsAudio = "NoChange";
                soundPresetLungs.LeftLowerLobeAnteriorPresetVolumeLungsAudio = -1;
                soundPresetLungs.LeftLowerLobePosteriorPresetLungsAudio = "NoChange";
                soundPresetLungs.LeftLowerLobePosteriorPresetVolumeLungsAudio = -1;
                soundPresetLungs.LeftUpperLobeAnteriorPresetLungsAudio = "NoChange";
                soundPresetLungs.LeftUpperLobeAnteriorPresetVolumeLungsAudio = -1;
                soundPresetLungs.LeftUpperLobePosteriorPresetLungsAudio = "NoChange";
                soundPresetLungs.LeftUpperLobePosteriorPresetVolumeLungsAudio = -1;
            }
            if (text2 == "NoChange")
            {
                soundPresetLungs2 = new soundPresetLungs(text2);
                soundPresetLungs2.RightLowerLobeAnteriorPresetLungsAudio = "NoChange";
                soundPresetLungs2.RightLowerLobeAnteriorPresetVolumeLungsAudio = -1;
                soundPresetLungs2.RightLowerLobePosteriorPresetLungsAudio = "NoChange";
                soundPresetLungs2.RightLowerLobePosteriorPresetVolumeLungsAudio = -1;
                soundPresetLungs2.RightMiddleLobeAnteriorPresetLungsAudio = "NoChange";
                soundPresetLungs2.RightMiddleLobeAnteriorPresetVolumeLungsAudio = -1;
                soundPresetLungs2.RightUpperLobeAnteriorPresetLungsAudio = "NoChange";
                soundPresetLungs2.RightUpperLobeAnteriorPresetVolumeLungsAudio = -1;
                soundPresetLungs2.RightUpperLobePosteriorPresetLungsAudio = "NoChange";
                soundPresetLungs2.RightUpperLobePosteriorPresetVolumeLungsAudio = -1;
            }
            if (soundPresetLungs == null)
            {
                soundPresetLungs = (soundPresetLungs)this.FindConversionPreset(text, soundPreset.type.LUNGS);
            }
            if (soundPresetLungs2 == null)
            {
                soundPresetLungs2 = (soundPresetLungs)this.FindConversionPreset(text2, soundPreset.type.LUNGS);
            }
            if (soundPresetLungs2 == null || soundPresetLungs == null)
            {
                MessageBox.Show(Params.resTranslate("WarningCouldNotConvertAusculationSounds"), Params.resTranslate("WarningConversion"));
                return null;
            }
            string text3 = "";
            // Naming example: left 1 and right 6 give "Left: Normal Right: Wheezes"; left 2 and
            // right 2 give just "Crackles".
            if (soundPresetLungs.Name == soundPresetLungs2.Name)
            {
                text3 = soundPresetLungs.Name;
            }
            else
            {
                text3 = "Left: " + soundPresetLungs.Name + " Right: " + soundPresetLungs2.Name;
            }
            return new soundPresetLungs(text3)
            {
                LeftLowerLobeAnteriorPresetLungsAudio = soundPresetLungs.LeftLowerLobeAnteriorPresetLungsAudio,
                LeftLowerLobeAnteriorPresetVolumeLungsAudio = leftVolume,
                LeftLowerLobePosteriorPresetLungsAudio = soundPresetLungs.LeftLowerLobePosteriorPresetLungsAudio,
                LeftLowerLobePosteriorPresetVolumeLungsAudio = leftVolume,
                LeftUpperLobeAnteriorPresetLungsAudio = soundPresetLungs.LeftUpperLobeAnteriorPresetLungsAudio,
                LeftUpperLobeAnteriorPresetVolumeLungsAudio = leftVolume,
                LeftUpperLobePosteriorPresetLungsAudio = soundPresetLungs.LeftUpperLobePosteriorPresetLungsAudio,
                LeftUpperLobePosteriorPresetVolumeLungsAudio = leftVolume,
                RightLowerLobeAnteriorPresetLungsAudio = soundPresetLungs2.RightLowerLobeAnteriorPresetLungsAudio,
                RightLowerLobeAnteriorPresetVolumeLungsAudio = rightVolume,
                RightLowerLobePosteriorPresetLungsAudio = soundPresetLungs2.RightLowerLobePosteriorPresetLungsAudio,
                RightLowerLobePosteriorPresetVolumeLungsAudio = rightVolume,
                RightMiddleLobeAnteriorPresetLungsAudio = soundPresetLungs2.RightMiddleLobeAnteriorPresetLungsAudio,
                RightMiddleLobeAnteriorPresetVolumeLungsAudio = rightVolume,
                RightUpperLobeAnteriorPresetLungsAudio = soundPresetLungs2.RightUpperLobeAnteriorPresetLungsAudio,
                RightUpperLobeAnteriorPresetVolumeLungsAudio = rightVolume,
                RightUpperLobePosteriorPresetLungsAudio = soundPresetLungs2.RightUpperLobePosteriorPresetLungsAudio,
                RightUpperLobePosteriorPresetVolumeLungsAudio = rightVolume
            };
        }

        /// <summary>
        /// Converts an old left-lung sound number into a new left-lung preset. The number is mapped
        /// to a name, the LEFTLUNG preset of that name in conversionPresets supplies the four lobe
        /// sounds, and every lobe volume is set to leftVolume. "NoChange" returns null without a
        /// warning; a missing preset shows a warning and also returns null. The result is a new
        /// object with the looked-up name, so this method does not modify the conversion set.
        /// </summary>
        private soundPresetLeftLung convertLeftLungSound(int leftIndex, int leftVolume)
        {
            string text = this.lungIndexToName(leftIndex);
            if (text == "NoChange")
            {
                return null;
            }
            soundPresetLeftLung soundPresetLeftLung = null;
            if (soundPresetLeftLung == null)
            {
                soundPresetLeftLung = (soundPresetLeftLung)this.FindConversionPreset(text, soundPreset.type.LEFTLUNG);
            }
            if (soundPresetLeftLung == null)
            {
                MessageBox.Show(Params.resTranslate("WarningCouldNotConvertAusculationSounds"), "Conversion warning");
                return null;
            }
            return new soundPresetLeftLung(soundPresetLeftLung.Name)
            {
                LeftLowerLobeAnteriorPresetLungsAudio = soundPresetLeftLung.LeftLowerLobeAnteriorPresetLungsAudio,
                LeftLowerLobeAnteriorPresetVolumeLungsAudio = leftVolume,
                LeftLowerLobePosteriorPresetLungsAudio = soundPresetLeftLung.LeftLowerLobePosteriorPresetLungsAudio,
                LeftLowerLobePosteriorPresetVolumeLungsAudio = leftVolume,
                LeftUpperLobeAnteriorPresetLungsAudio = soundPresetLeftLung.LeftUpperLobeAnteriorPresetLungsAudio,
                LeftUpperLobeAnteriorPresetVolumeLungsAudio = leftVolume,
                LeftUpperLobePosteriorPresetLungsAudio = soundPresetLeftLung.LeftUpperLobePosteriorPresetLungsAudio,
                LeftUpperLobePosteriorPresetVolumeLungsAudio = leftVolume
            };
        }

        /// <summary>
        /// Right-lung counterpart of convertLeftLungSound. It copies five lobe sounds, including
        /// the middle lobe, and sets each volume to rightVolume.
        /// </summary>
        private soundPresetRightLung convertRightLungSound(int rightIndex, int rightVolume)
        {
            string text = this.lungIndexToName(rightIndex);
            if (text == "NoChange")
            {
                return null;
            }
            soundPresetRightLung soundPresetRightLung = null;
            if (soundPresetRightLung == null)
            {
                soundPresetRightLung = (soundPresetRightLung)this.FindConversionPreset(text, soundPreset.type.RIGHTLUNG);
            }
            if (soundPresetRightLung == null)
            {
                MessageBox.Show(Params.resTranslate("WarningCouldNotConvertAusculationSounds"), Params.resTranslate("WarningConversion"));
                return null;
            }
            return new soundPresetRightLung(soundPresetRightLung.Name)
            {
                RightLowerLobeAnteriorPresetLungsAudio = soundPresetRightLung.RightLowerLobeAnteriorPresetLungsAudio,
                RightLowerLobeAnteriorPresetVolumeLungsAudio = rightVolume,
                RightLowerLobePosteriorPresetLungsAudio = soundPresetRightLung.RightLowerLobePosteriorPresetLungsAudio,
                RightLowerLobePosteriorPresetVolumeLungsAudio = rightVolume,
                RightMiddleLobeAnteriorPresetLungsAudio = soundPresetRightLung.RightMiddleLobeAnteriorPresetLungsAudio,
                RightMiddleLobeAnteriorPresetVolumeLungsAudio = rightVolume,
                RightUpperLobeAnteriorPresetLungsAudio = soundPresetRightLung.RightUpperLobeAnteriorPresetLungsAudio,
                RightUpperLobeAnteriorPresetVolumeLungsAudio = rightVolume,
                RightUpperLobePosteriorPresetLungsAudio = soundPresetRightLung.RightUpperLobePosteriorPresetLungsAudio,
                RightUpperLobePosteriorPresetVolumeLungsAudio = rightVolume
            };
        }

        /// <summary>
        /// Maps an old lung sound number to a preset name in the conversion file. Numbers 1..9 have
        /// names. Every other value, including 0 and negatives, gives "NoChange", which the
        /// converters treat as nothing to convert.
        /// </summary>
        private string lungIndexToName(int index)
        {
            string result;
            switch (index)
            {
                case 1:
                    result = "Normal";
                    return result;
                case 2:
                    result = "Crackles";
                    return result;
                case 3:
                    result = "GurglingRhonchi";
                    return result;
                case 4:
                    result = "Pneumonia";
                    return result;
                case 5:
                    result = "Stridor";
                    return result;
                case 6:
                    result = "Wheezes";
                    return result;
                case 7:
                    result = "PleuralRub";
                    return result;
                case 8:
                    result = "Rhonchi";
                    return result;
                case 9:
                    result = "FineCrackles";
                    return result;
                default:
                    result = "NoChange";
                    return result;
            }
        }

        /// <summary>
        /// Looks up the HEART conversion preset named for the old number and sets its four valve
        /// volumes to heartVolume. Unlike the lung converters, it builds no new preset: the volumes
        /// are set on the object the lookup returned, and that object is returned. A missing preset
        /// shows a warning and returns null.
        /// </summary>
        private soundPresetHeart convertHeartSound(int heartIndex, int heartVolume)
        {
            string text = this.heartIndexToName(heartIndex);
            if (text == "NoChange")
            {
                return null;
            }
            soundPresetHeart soundPresetHeart = (soundPresetHeart)this.FindConversionPreset(text, soundPreset.type.HEART);
            if (soundPresetHeart == null)
            {
                MessageBox.Show(Params.resTranslate("WarningCouldNotConvertAusculationSounds"), Params.resTranslate("WarningConversion"));
                return null;
            }
            soundPresetHeart.AorticVolume = heartVolume;
            soundPresetHeart.MitralVolume = heartVolume;
            soundPresetHeart.PulmonaryVolume = heartVolume;
            soundPresetHeart.TricuspidVolume = heartVolume;
            return soundPresetHeart;
        }

        /// <summary>
        /// Bowel conversion never warns. When the conversion file has no BOWEL preset of that name,
        /// a new preset with that name and Bowel sound is created instead. As with hearts, a found
        /// preset gets the volume set on it and is returned as is.
        /// </summary>
        private soundPresetBowel convertBowelSound(int bowelIndex, int bowelVolume)
        {
            string text = this.bowelIndexToName(bowelIndex);
            if (text == "NoChange")
            {
                return null;
            }
            soundPresetBowel soundPresetBowel = (soundPresetBowel)this.FindConversionPreset(text, soundPreset.type.BOWEL);
            if (soundPresetBowel == null)
            {
                soundPresetBowel = new soundPresetBowel(text);
                soundPresetBowel.Bowel = text;
            }
            soundPresetBowel.BowelVolume = bowelVolume;
            return soundPresetBowel;
        }

        /// <summary>
        /// Heart numbers 1..8 have names; any other value gives "NoChange".
        /// </summary>
        private string heartIndexToName(int index)
        {
            string result;
            switch (index)
            {
                case 1:
                    result = "Normal";
                    return result;
                case 2:
                    result = "SystolicMurmur";
                    return result;
                case 3:
                    result = "DiastolicMurmur";
                    return result;
                case 4:
                    result = "FrictionRub";
                    return result;
                case 5:
                    result = "MitralValveProlapse";
                    return result;
                case 6:
                    result = "AorticStenosis";
                    return result;
                case 7:
                    result = "AustinFlintMurmur";
                    return result;
                case 8:
                    result = "OS70";
                    return result;
                default:
                    result = "NoChange";
                    return result;
            }
        }

        /// <summary>
        /// Bowel numbers 1..14 have names; any other value gives "NoChange".
        /// </summary>
        private string bowelIndexToName(int index)
        {
            string result;
            switch (index)
            {
                case 1:
                    result = "Normal";
                    return result;
                case 2:
                    result = "Hypoactive";
                    return result;
                case 3:
                    result = "Hyperactive";
                    return result;
                case 4:
                    result = "Borborygmus";
                    return result;
                case 5:
                    result = "NormalBowel20yearold";
                    return result;
                case 6:
                    result = "NormalBowel60yearold";
                    return result;
                case 7:
                    result = "CrohnsDisease";
                    return result;
                case 8:
                    result = "Diarrhea";
                    return result;
                case 9:
                    result = "Hyperactivebowel16YearOld";
                    return result;
                case 10:
                    result = "HypoactiveBowelCodeine";
                    return result;
                case 11:
                    result = "HypoactiveBowelPostop";
                    return result;
                case 12:
                    result = "HypoactiveBowelPreop";
                    return result;
                case 13:
                    result = "IrritableBowelSyndrome";
                    return result;
                case 14:
                    result = "UlcerativeColitis";
                    return result;
                default:
                    result = "NoChange";
                    return result;
            }
        }

        /// <summary>
        /// Searches the presets read from the conversion file; returns null until
        /// fromOldSoundAction has loaded them.
        /// </summary>
        private soundPreset FindConversionPreset(string internalName, soundPreset.type _type)
        {
            return this.FindPreset(this.conversionPresets, internalName, _type);
        }

        /// <summary>
        /// Searches the scenario's own presets, the set shown in the lists.
        /// </summary>
        private soundPreset FindScenarioPreset(string internalName, soundPreset.type _type)
        {
            return this.FindPreset(this.myPresets, internalName, _type);
        }

        /// <summary>
        /// Scans in order and returns the first preset with the given type and a Name equal to
        /// internalName (exact, case-sensitive string comparison), or null when the set is null or
        /// has no match.
        /// </summary>
        private soundPreset FindPreset(soundPresets presets, string internalName, soundPreset.type _type)
        {
            soundPreset result;
            if (presets == null)
            {
                result = null;
            }
            else
            {
                foreach (soundPreset preset in presets.Presets)
                {
                    if (preset.myType == _type && preset.Name == internalName)
                    {
                        result = preset;
                        return result;
                    }
                }
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Converts an older SoundAction. It loads the conversion preset file, then converts the
        /// left lung, right lung, heart and bowel numbers and volumes into named presets. Each
        /// converted preset is put into myPresets in place of the scenario preset with the same
        /// name and type. The set is then saved, the lists are rebuilt and the converted presets
        /// are selected. If the conversion file does not exist, a warning is shown and nothing
        /// changes.
        /// </summary>
        public void fromOldSoundAction(SoundAction oldSound)
        {
            FileInfo conversionSoundPresetFileInfo = FolderManager.get().getConversionSoundPresetFileInfo();
            if (conversionSoundPresetFileInfo.Exists)
            {
                this.conversionPresets = soundPresetManager.get().loadPresets(conversionSoundPresetFileInfo.FullName);
            }
            else
            {
                MessageBox.Show(Params.resTranslate("WarningCouldNotConvertAusculationSounds"), Params.resTranslate("WarningConversion"));
                return;
            }
            // Each converter returns null for "NoChange" or for a failed lookup; those parts are
            // skipped below and their lists end at "No change".
            soundPresetLeftLung soundPresetLeftLung = this.convertLeftLungSound(oldSound.getLeftLungId(), oldSound.getLeftLungVol());
            soundPresetRightLung soundPresetRightLung = this.convertRightLungSound(oldSound.getRightLungId(), oldSound.getRightLungVol());
            soundPresetHeart soundPresetHeart = this.convertHeartSound(oldSound.getHeartId(), oldSound.getHeartVol());
            soundPresetBowel soundPresetBowel = this.convertBowelSound(oldSound.getBowelId(), oldSound.getBowelVol());
            if (soundPresetLeftLung != null)
            {
                // The scenario preset found by name may be null when the scenario has no preset of
                // that name; it is passed to replacePreset either way.
                soundPresetLeftLung soundPresetLeftLung2 = (soundPresetLeftLung)this.FindScenarioPreset(soundPresetLeftLung.Name, soundPreset.type.LEFTLUNG);
                this.myPresets.replacePreset(soundPresetLeftLung2, soundPresetLeftLung);
            }
            if (soundPresetRightLung != null)
            {
                soundPresetRightLung soundPresetRightLung2 = (soundPresetRightLung)this.FindScenarioPreset(soundPresetRightLung.Name, soundPreset.type.RIGHTLUNG);
                this.myPresets.replacePreset(soundPresetRightLung2, soundPresetRightLung);
            }
            if (soundPresetHeart != null)
            {
                soundPresetHeart soundPresetHeart2 = (soundPresetHeart)this.FindScenarioPreset(soundPresetHeart.Name, soundPreset.type.HEART);
                this.myPresets.replacePreset(soundPresetHeart2, soundPresetHeart);
            }
            if (soundPresetBowel != null)
            {
                soundPresetBowel soundPresetBowel2 = (soundPresetBowel)this.FindScenarioPreset(soundPresetBowel.Name, soundPreset.type.BOWEL);
                this.myPresets.replacePreset(soundPresetBowel2, soundPresetBowel);
            }
            // The set is handed to the manager and saved before populateComboBoxes runs, because
            // that method reloads from the manager and replaces myPresets.
            soundPresetManager.get().Presets = this.myPresets;
            soundPresetManager.get().savePresetsToFile();
            this.populateComboBoxes();
            // Positions come from a fresh name lookup after the rebuild, since typeIndex values
            // come from the rebuilt set. A failed lookup gives -1 + 1 = 0, which is "No change".
            if (soundPresetLeftLung == null)
            {
                this.leftLungComboBox.SelectedIndex = 0;
            }
            else
            {
                this.leftLungComboBox.SelectedIndex = this.FindLeftLungIndex(soundPresetLeftLung.Name) + 1;
            }
            if (soundPresetRightLung == null)
            {
                this.rightLungComboBox.SelectedIndex = 0;
            }
            else
            {
                this.rightLungComboBox.SelectedIndex = this.FindRightLungIndex(soundPresetRightLung.Name) + 1;
            }
            if (soundPresetHeart == null)
            {
                this.heartComboBox.SelectedIndex = 0;
            }
            else
            {
                this.heartComboBox.SelectedIndex = this.FindHeartIndex(soundPresetHeart.Name) + 1;
            }
            if (soundPresetBowel == null)
            {
                this.bowelComboBox.SelectedIndex = 0;
            }
            else
            {
                this.bowelComboBox.SelectedIndex = this.FindBowelIndex(soundPresetBowel.Name) + 1;
            }
        }

        /// <summary>
        /// Disposes the component container when disposing is true and the container exists, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Adds the labels, lists and edit button to the inherited contentPanel
        /// and resizes the inherited panels, with layout suspended on each panel until the end. The
        /// combined lungs label and list are created but made invisible, so only heart, left lung,
        /// right lung and bowel show. The lists use DropDownList style, so only existing entries
        /// can be chosen, and the edit button's Click is wired to editPresetButton_Click. The
        /// constructor replaces the angle-bracket texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.heartLabel = new global::System.Windows.Forms.Label();
            this.lungsLabel = new global::System.Windows.Forms.Label();
            this.bowelLabel = new global::System.Windows.Forms.Label();
            this.heartComboBox = new global::System.Windows.Forms.ComboBox();
            this.lungsComboBox = new global::System.Windows.Forms.ComboBox();
            this.bowelComboBox = new global::System.Windows.Forms.ComboBox();
            this.editPresetButton = new global::System.Windows.Forms.Button();
            this.leftLungComboBox = new global::System.Windows.Forms.ComboBox();
            this.leftLungLabel = new global::System.Windows.Forms.Label();
            this.rightLungComboBox = new global::System.Windows.Forms.ComboBox();
            this.rightLungLabel = new global::System.Windows.Forms.Label();
            this.contentPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.performWhenPanel.SuspendLayout();
            this.grpPerformWhen.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.secondUpDown).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.minuteUpDown).BeginInit();
            this.OKCancelPanel.SuspendLayout();
            base.SuspendLayout();
            this.contentPanel.Controls.Add(this.rightLungComboBox);
            this.contentPanel.Controls.Add(this.rightLungLabel);
            this.contentPanel.Controls.Add(this.leftLungComboBox);
            this.contentPanel.Controls.Add(this.leftLungLabel);
            this.contentPanel.Controls.Add(this.editPresetButton);
            this.contentPanel.Controls.Add(this.bowelComboBox);
            this.contentPanel.Controls.Add(this.lungsComboBox);
            this.contentPanel.Controls.Add(this.heartComboBox);
            this.contentPanel.Controls.Add(this.bowelLabel);
            this.contentPanel.Controls.Add(this.lungsLabel);
            this.contentPanel.Controls.Add(this.heartLabel);
            this.contentPanel.Size = new global::System.Drawing.Size(487, 284);
            this.bottomPanel.Location = new global::System.Drawing.Point(0, 284);
            this.bottomPanel.Size = new global::System.Drawing.Size(487, 104);
            this.testButton.Location = new global::System.Drawing.Point(3, 0);
            this.OKCancelPanel.Size = new global::System.Drawing.Size(127, 29);
            this.theCancelButton.Location = new global::System.Drawing.Point(67, 4);
            this.heartLabel.AutoSize = true;
            this.heartLabel.Location = new global::System.Drawing.Point(119, 66);
            this.heartLabel.Name = "heartLabel";
            this.heartLabel.Size = new global::System.Drawing.Size(55, 14);
            this.heartLabel.TabIndex = 0;
            this.heartLabel.Text = "<Heart>";
            this.lungsLabel.AutoSize = true;
            this.lungsLabel.Location = new global::System.Drawing.Point(119, 253);
            this.lungsLabel.Name = "lungsLabel";
            this.lungsLabel.Size = new global::System.Drawing.Size(57, 14);
            this.lungsLabel.TabIndex = 1;
            this.lungsLabel.Text = "<Lungs>";
            this.lungsLabel.Visible = false;
            this.bowelLabel.AutoSize = true;
            this.bowelLabel.Location = new global::System.Drawing.Point(119, 184);
            this.bowelLabel.Name = "bowelLabel";
            this.bowelLabel.Size = new global::System.Drawing.Size(58, 14);
            this.bowelLabel.TabIndex = 2;
            this.bowelLabel.Text = "<Bowel>";
            this.heartComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.heartComboBox.FormattingEnabled = true;
            this.heartComboBox.Location = new global::System.Drawing.Point(192, 63);
            this.heartComboBox.Name = "heartComboBox";
            this.heartComboBox.Size = new global::System.Drawing.Size(165, 22);
            this.heartComboBox.TabIndex = 3;
            this.lungsComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lungsComboBox.FormattingEnabled = true;
            this.lungsComboBox.Location = new global::System.Drawing.Point(192, 250);
            this.lungsComboBox.Name = "lungsComboBox";
            this.lungsComboBox.Size = new global::System.Drawing.Size(165, 22);
            this.lungsComboBox.TabIndex = 4;
            this.lungsComboBox.Visible = false;
            this.bowelComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.bowelComboBox.FormattingEnabled = true;
            this.bowelComboBox.Location = new global::System.Drawing.Point(192, 181);
            this.bowelComboBox.Name = "bowelComboBox";
            this.bowelComboBox.Size = new global::System.Drawing.Size(165, 22);
            this.bowelComboBox.TabIndex = 5;
            this.editPresetButton.Location = new global::System.Drawing.Point(244, 221);
            this.editPresetButton.Name = "editPresetButton";
            this.editPresetButton.Size = new global::System.Drawing.Size(113, 23);
            this.editPresetButton.TabIndex = 6;
            this.editPresetButton.Text = "<Edit presets...>";
            this.editPresetButton.UseVisualStyleBackColor = true;
            this.editPresetButton.Click += new global::System.EventHandler(this.editPresetButton_Click);
            this.leftLungComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.leftLungComboBox.FormattingEnabled = true;
            this.leftLungComboBox.Location = new global::System.Drawing.Point(192, 103);
            this.leftLungComboBox.Name = "leftLungComboBox";
            this.leftLungComboBox.Size = new global::System.Drawing.Size(165, 22);
            this.leftLungComboBox.TabIndex = 8;
            this.leftLungLabel.AutoSize = true;
            this.leftLungLabel.Location = new global::System.Drawing.Point(119, 106);
            this.leftLungLabel.Name = "leftLungLabel";
            this.leftLungLabel.Size = new global::System.Drawing.Size(74, 14);
            this.leftLungLabel.TabIndex = 7;
            this.leftLungLabel.Text = "<Left lung>";
            this.rightLungComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rightLungComboBox.FormattingEnabled = true;
            this.rightLungComboBox.Location = new global::System.Drawing.Point(192, 141);
            this.rightLungComboBox.Name = "rightLungComboBox";
            this.rightLungComboBox.Size = new global::System.Drawing.Size(165, 22);
            this.rightLungComboBox.TabIndex = 10;
            this.rightLungLabel.AutoSize = true;
            this.rightLungLabel.Location = new global::System.Drawing.Point(119, 144);
            this.rightLungLabel.Name = "rightLungLabel";
            this.rightLungLabel.Size = new global::System.Drawing.Size(80, 14);
            this.rightLungLabel.TabIndex = 9;
            this.rightLungLabel.Text = "<Right lung>";
            base.AutoScaleDimensions = new global::System.Drawing.SizeF(7f, 14f);
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new global::System.Drawing.Size(487, 388);
            base.Name = "SoundActionSAPS";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.performWhenPanel.ResumeLayout(false);
            this.grpPerformWhen.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)this.secondUpDown).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.minuteUpDown).EndInit();
            this.OKCancelPanel.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
