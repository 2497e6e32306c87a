/*
 * Presents a CTG pattern response as a choice among presets. The constructor builds one item per
 * preset returned for the response id, and presets that carry scenario info get a themed suffix on
 * their display text. The Value setter strips that suffix before storing into the base class's
 * StringValue and records its presence in IsScenarioCtgPreset. The Value getter adds the current
 * themed suffix back while that flag is set. SelectedIndex and Value stay in step: choosing an
 * index writes that item's text through Value, and the constructor maps the stored value back to
 * an index, first as is and then with the suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrevel.ScenarioFileLib;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ManikinCapabilitiesLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class CtgResponse : AdditionalSymptomResponseBase
    {
        /// <summary>
        /// Index into items of the current choice; -1 when the stored value matches no item or
        /// there are no items.
        /// </summary>
        int selectedIndex;
        List<CtgResponseItem> items;
        /// <summary>
        /// True when the stored value names a preset that is displayed with the scenario suffix.
        /// </summary>
        bool isScenarioCtgPreset;

        public CtgResponse(ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, Scenario scenario, AllResponsesEnum id, DeleteResponseDelegate delete)
                                    : base(manikinName, responseData, displayName, delete)
        {
            // Get manikin parameters presets
            items = new List<CtgResponseItem>();
            foreach (KeyValuePair<Zalrevel.ScenarioFileLib.CtgPatternType, bool> ctgPattern in CTGPresetHelper.GetPresetsWithScenarioInfo(id))
            {
                // Example: a preset with id P and scenario info gets the text P followed by the
                // themed suffix; one without scenario info keeps just P.
                items.Add(new CtgResponseItem(
                    ctgPattern.Key.Id + (ctgPattern.Value ? Localization.PatchScenarioToTheme(Params.CtgPresetSuffix) : ""),
                    ctgPattern.Key));
            }

            isScenarioCtgPreset = false;

            // With no stored value, the first preset is used through the Value setter, so a
            // suffixed first item is stored without its suffix and the flag is set. With no
            // presets the value becomes empty; the index is set to 0 in both cases.
            if (String.IsNullOrEmpty(this.Value))
            {
                this.Value = (items.Count > 0) ? items[0].Text : "";
                this.selectedIndex = 0;
            }
            else
            {
                if (items.Count > 0)
                {
                    selectedIndex = -1;
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i].Text.Equals(this.Value))
                        {
                            this.selectedIndex = i;
                            break;
                        }
                    }

                    // Stored values are saved without the suffix, so a preset shown with a suffix
                    // only matches once the current themed suffix is appended. The flag is set
                    // whether or not this second search finds an item.
                    if (this.selectedIndex < 0)
                    {
                        // try adding the theme suffix

                        string newSuffix = Localization.PatchScenarioToTheme(Params.CtgPresetSuffix);
                        string checkedValueWithSuffix = String.Format("{0}{1}", this.Value, newSuffix);
                        
                        this.selectedIndex = -1;
                        for (int i = 0; i < items.Count; i++)
                        {
                            if (items[i].Text.Equals(checkedValueWithSuffix))
                            {
                                this.selectedIndex = i;
                                break;
                            }
                        }

                        this.isScenarioCtgPreset = true;
                    }
                }
                else
                {
                    this.selectedIndex = -1;
                }
            }


            
        }

        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                if (this.selectedIndex == value)
                    return;

                this.selectedIndex = value;
                // A negative index clears the value. Otherwise the index must be below
                // Items.Count, and the item's text goes through the Value setter, which strips any
                // suffix and updates the flag.
                this.Value = (this.selectedIndex >= 0) ? this.Items[this.selectedIndex].Text : "";
                NotifyOfPropertyChange(() => this.SelectedIndex);
            }
        }

        public override string ValueText
        {
            // Shows the stored value, which is kept without the suffix.
            get { return this.StringValue; }
        }

        public override bool HasNumericComparison
        {
            get { return false; }
        }

        public override bool HasStringComparison
        {
            get { return true; }
        }

        public List<CtgResponseItem> Items
        {
            get { return this.items; }
        }

        public string Value
        {
            get 
            {
                if (this.IsScenarioCtgPreset)
                {
                    // The suffix is recomputed from the current theme on each read, so a stored
                    // value is always shown with whichever theme is active.
                    string newSuffix = Localization.PatchScenarioToTheme(Params.CtgPresetSuffix);
                    return String.Format("{0}{1}", this.StringValue, newSuffix);
                }
                return this.StringValue; 
            }
            set 
            {
                string newSuffix = Localization.PatchScenarioToTheme(Params.CtgPresetSuffix);

                // Any occurrence of the suffix is removed, not only a trailing one; value must not
                // be null. Example: P plus the suffix stores P and sets the flag.
                if (value.Contains(newSuffix))
                {
                    this.StringValue = value.Replace(newSuffix, "");
                    this.IsScenarioCtgPreset = true;
                }
                else
                {
                    this.StringValue = value;
                    this.IsScenarioCtgPreset = false;
                }
                NotifyOfPropertyChange(() => this.Value); 
                // ValueText reads the same stored string, so it is notified together with Value.
                NotifyOfPropertyChange(() => this.ValueText); 
            }
        }

        public override bool IsScenarioCtgPreset
        { 
            get { return this.isScenarioCtgPreset; }
            set
            {
                if (this.isScenarioCtgPreset == value)
                    return;

                this.isScenarioCtgPreset = value;
                NotifyOfPropertyChange(() => this.IsScenarioCtgPreset);
            }
        }
    }

    /// <summary>
    /// One preset choice: the display text shown and matched against, the preset itself, and its
    /// description when the preset reports a valid one. Otherwise Description stays null.
    /// </summary>
    public class CtgResponseItem
    {
        public string Text { get; set; }
        public string Description { get; set; }
        public Zalrevel.ScenarioFileLib.CtgPatternType Pattern { get; set; }

        public CtgResponseItem(string displayText, Zalrevel.ScenarioFileLib.CtgPatternType aPatternType)
        {
            this.Text = displayText;
            this.Pattern = aPatternType;

            if(aPatternType != null && aPatternType.IsValidDescription)
            {
                this.Description = aPatternType.Description;
            }

        }        
    }
}
