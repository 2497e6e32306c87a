/*
 * Edits a response whose value is one choice from a capability enum map. The maps are cached in
 * static dictionaries keyed by response id and shared by all instances. One map is filtered for
 * the current platform and manikin and supplies the choices and the optional default. The other is
 * the full map for the platform with the unknown manikin, used to turn any stored value back into
 * a choice name. The constructor first clears the caches when the platform or manikin differ from
 * the last ones used, then lists the choices and fills an empty value from the default or the
 * first choice.
 */
using System;
using System.Collections.Generic;
using Zalrevel.ScenarioFileLib;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ManikinCapabilitiesLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    using Resources = SimDesigner.Resources.Application;
    public class EnumResponse : AdditionalSymptomResponseBase
    {
        /// <summary>
        /// Response id used as the key into all three static caches.
        /// </summary>
        private AllResponsesEnum idEnum;

        public EnumResponse(PlatformNameEnum _platform, ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, DeleteResponseDelegate delete)
                                                 : base(manikinName, responseData, displayName, delete)
        {
            idEnum = responseData.IdEnum();
            // Must run before enumMap is first read below, so maps built for a previous platform
            // or manikin are dropped.
            updateEnumMaps(_platform, manikinName);
            
            List<ChoiceItem> choices = this.enumMap.GetChoices();
            this.Items = new List<EnumReponseItem>();
            foreach (ChoiceItem choice in choices)
            {
                this.Items.Add(new EnumReponseItem(choice.DisplayName, choice.Name));
            }
            
            // The capability default, recorded when the filtered map was loaded for the choices
            // above, wins over the first choice. With no choices the value stays null.
            if (String.IsNullOrEmpty(this.Value))
            {
                if (defaultValues.ContainsKey(idEnum))
                {
                    Value = defaultValues[idEnum];
                }
                else if (this.Items != null && this.Items.Count > 0)
                {
                    Value = this.Items[0].Value;
                }
                else
                    Value = null;
            }
        }

        public override string ValueText
        {
            get 
            {
                var v = this.Value;
                // The choice name is matched against the items. A stored value outside the current
                // manikin's choices is shown by name with the not-supported postfix.
                foreach (EnumReponseItem item in this.Items)
                {
                    if (item.Value == v)
                        return item.Text;
                }
                return v + Resources.NOT_SUPPORTED_POSTFIX;
            }
        }

        public override bool HasNumericComparison
        {
            get { return false; }
        }

        public override bool HasStringComparison
        {
            get { return true; }
        }
        public List<EnumReponseItem> Items { get; private set; }
        
        public string Value 
        {
            get 
            {
                // The reverse lookup uses the full platform map, so values valid only for another
                // manikin still resolve to a name.
                if (String.IsNullOrEmpty(this.StringValue)) return null;
                return this.fullEnumMap.ReverseLookUp(this.StringValue); 
            }
            set 
            {
                // Writing null leaves the stored string untouched but still notifies. A name is
                // turned into the stored string by the filtered map.
                if (value != null)
                    this.StringValue = this.enumMap.LookUp(value); 
                NotifyOfPropertyChange(() => this.Value);
                NotifyOfPropertyChange(() => this.ValueText);
            }
        }

        /// <summary>
        /// Platform and manikin the cached maps were built for, shared across all instances.
        /// </summary>
        private static PlatformNameEnum platform= PlatformNameEnum.PlatformNameEnum_PC;
        private static ManikinNameEnum manikin = ManikinNameEnum.Unknown;
        
        private void updateEnumMaps(PlatformNameEnum _platform, ManikinNameEnum _manikin)
        {
            // A platform change drops every cache, including the full maps. A manikin change alone
            // keeps the full maps, which are always built with the unknown manikin.
            if (platform != _platform)
            {
                enumMapDict.Clear();
                fullEnumMapDict.Clear();
                defaultValues.Clear();
                platform = _platform;
                manikin = _manikin;
            }
            else if (manikin != _manikin)
            {
                enumMapDict.Clear();
                defaultValues.Clear();
                manikin = _manikin;
            }
        }


        private static Dictionary<AllResponsesEnum, IEnumMap> enumMapDict = new Dictionary<AllResponsesEnum, IEnumMap>();
        private static Dictionary<AllResponsesEnum, IEnumMap> fullEnumMapDict = new Dictionary<AllResponsesEnum, IEnumMap>();
        private static Dictionary<AllResponsesEnum, string> defaultValues = new Dictionary<AllResponsesEnum, string>();

        private IEnumMap enumMap
        {
            get
            {
                if (!enumMapDict.ContainsKey(idEnum))
                {
                    var manikinCapabilities = DataModels.SimDesignerManikinCapabilitiesModel.get();
                    string defaultValue;
                    // The filtered map is loaded once per id, and its default value is recorded
                    // alongside it when one is given.
                    enumMapDict.Add(idEnum, manikinCapabilities.GetEnumMap(idEnum, out defaultValue, platform, manikin));
                    if (!string.IsNullOrEmpty(defaultValue))
                        defaultValues.Add(idEnum, defaultValue);
                }
                return enumMapDict[idEnum];
            }
        }
        private IEnumMap fullEnumMap
        {
            get
            {
                if (!fullEnumMapDict.ContainsKey(idEnum))
                {
                    var manikinCapabilities = DataModels.SimDesignerManikinCapabilitiesModel.get();
                    string defaultValue;
                    // Loaded with the unknown manikin; the default value returned here is
                    // discarded.
                    fullEnumMapDict.Add(idEnum, manikinCapabilities.GetEnumMap(idEnum, out defaultValue, platform, ManikinNameEnum.Unknown));
                }
                return fullEnumMapDict[idEnum];
            }
        }
    }

    /// <summary>
    /// One choice as shown in the list: Text for display, also returned by ToString, and Value as
    /// the choice name that the Value setter looks up.
    /// </summary>
    public class EnumReponseItem
    {
        public string Text { get; private set; }
        public string Value { get; private set; }

        public EnumReponseItem(string text, string value)
        {
            this.Text = text;
            this.Value = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
