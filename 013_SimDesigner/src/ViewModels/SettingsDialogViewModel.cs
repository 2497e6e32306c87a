/*
 * Backs the settings dialog by editing a clone of the global settings, so changes stay local until
 * OK. Most properties pass straight through to the clone and notify only on a real change. The
 * unit properties translate between localized display strings and enum values. OnOk refuses to
 * close while validation errors exist; otherwise it saves the clone through the settings manager
 * and refreshes the event library if the auto-complete mode changed. OnCancel restores the
 * capnometer unit captured at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.Views;
using UnifiedTools_CS;
using UnifiedTranslation;

namespace SimDesigner.ViewModels
{
    public class SettingsDialogViewModel : DialogViewModelBase
    {
        private Settings settings;
        /// <summary>
        /// The capnometer unit at construction time, restored by OnCancel.
        /// </summary>
        private CO2Unit co2Unit;

        public ValidationScope ValidationScope { get { return this.validationScope; } }
        /// <summary>
        /// Collects binding validation errors; OnOk reports the first one.
        /// </summary>
        private readonly ValidationScope validationScope = new ValidationScope();

        public SettingsDialogViewModel()
        {
            // Bound controls edit this private copy; the settings manager receives it only through
            // OnOk's Save call.
            settings = Globals.SettingsManager.Settings.Clone();

            this.co2Unit = settings.CapnometerUnit;
        }

        #region Presentation

        public string[] LanguageItems
        {
            get { return settings.LanguageDisplayNames; }
        }

        public string Language
        {
            get { return settings.LanguageDisplayName; }
            set
            {
                if (settings.LanguageDisplayName == value)
                    return;

                settings.LanguageDisplayName = value;
                NotifyOfPropertyChange(() => Language);
            }
        }

        public ShowEventOccurrencesEnum EventRegistrationBehavior
        {
            get { return settings.EventRegistrationBehavior; }
            set
            {
                if (settings.EventRegistrationBehavior != value)
                {
                    settings.EventRegistrationBehavior = value;
                    NotifyOfPropertyChange(() => EventRegistrationBehavior);
                }
            }
        }

        public string EventAutoComplete
        {
            get { return settings.EventAutoComplete.ToString(); }
            set
            {
                // Parsing ignores case, and a string that names no EventAutoCompleteEnum member
                // makes Enum.Parse throw. Unlike the other setters, this one notifies even when
                // the value is unchanged.
                settings.EventAutoComplete = (EventAutoCompleteEnum)Enum.Parse(typeof(EventAutoCompleteEnum), value, true);
                NotifyOfPropertyChange(() => EventAutoComplete);
            }
        }

        public bool UseMultipleWindows
        {
            get { return settings.UseMultipleWindows; }
            set
            {
                if (settings.UseMultipleWindows == value)
                    return;

                settings.UseMultipleWindows = value;
                NotifyOfPropertyChange(() => UseMultipleWindows);
            }
        }

        public bool ShowAllAutomaticResponses
        {
            get { return settings.ShowAllAutomaticResponses; }
            set
            {
                if (settings.ShowAllAutomaticResponses == value)
                    return;

                settings.ShowAllAutomaticResponses = value;
                NotifyOfPropertyChange(() => ShowAllAutomaticResponses);
            }
        }

        public bool UserWantToPrintVitalsInBW
        {
            get { return settings.UserWantToPrintVitalsInBW; }
            set
            {
                if (settings.UserWantToPrintVitalsInBW == value)
                    return;

                settings.UserWantToPrintVitalsInBW = value;
                NotifyOfPropertyChange(() => UserWantToPrintVitalsInBW);
            }
        }

        public bool ShowAutoBackup
        {
            get { return false; }
        }

        public string AutoBackupInterval { get; set; }

        public string[] AutoBackupItems
        {
            get
            {
                return null; 
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// The display strings are rebuilt from the current translations on each read, in the order
        /// Percent, mmHg, kPa.
        /// </summary>
        public string[] CapnometerUnitItems
        {
            get
            {
                return new string[]
                {
                    Localization.TranslateEnum<CO2Unit>(CO2Unit.Percent),
                    Localization.TranslateEnum<CO2Unit>(CO2Unit.mmHg),
                    Localization.TranslateEnum<CO2Unit>(CO2Unit.kPa)
                };
            }
        }

        public string CapnometerUnit
        {
            get { return Localization.TranslateEnum<CO2Unit>(settings.CapnometerUnit); }
            set
            {
                // Maps the chosen display string back by comparing it with each translation, and
                // text that matches none falls back to mmHg. For example, choosing the translated
                // kPa text sets kPa, and a change is notified only if the stored unit was
                // different.
                CO2Unit result = CO2Unit.mmHg;

                if (value == Localization.TranslateEnum<CO2Unit>(CO2Unit.Percent))
                    result = CO2Unit.Percent;
                else if (value == Localization.TranslateEnum<CO2Unit>(CO2Unit.mmHg))
                    result = CO2Unit.mmHg;
                else if (value == Localization.TranslateEnum<CO2Unit>(CO2Unit.kPa))
                    result = CO2Unit.kPa;

                if (settings.CapnometerUnit == result)
                    return;

                settings.CapnometerUnit = result;
                NotifyOfPropertyChange(() => CapnometerUnit);
            }
        }

        public string[] TemperatureUnitItems
        {
            get
            {
                return new string[]
                {
                    Localization.TranslateEnum<TemperatureUnitEnum>(TemperatureUnitEnum.Celsius),
                    Localization.TranslateEnum<TemperatureUnitEnum>(TemperatureUnitEnum.Fahrenheit)
                };
            }
        }

        public string TemperatureUnit
        {
            get { return Localization.TranslateEnum<TemperatureUnitEnum>(settings.TemperatureUnit); }
            set
            {
                // Same mapping as CapnometerUnit, but text that matches neither translation falls
                // back to Celsius.
                TemperatureUnitEnum result = TemperatureUnitEnum.Celsius;

                if (value == Localization.TranslateEnum<TemperatureUnitEnum>(TemperatureUnitEnum.Celsius))
                    result = TemperatureUnitEnum.Celsius;
                else if (value == Localization.TranslateEnum<TemperatureUnitEnum>(TemperatureUnitEnum.Fahrenheit))
                    result = TemperatureUnitEnum.Fahrenheit;

                if (settings.TemperatureUnit == result)
                    return;

                settings.TemperatureUnit = result;
                NotifyOfPropertyChange(() => TemperatureUnit);
            }
        }

        public string[] ICPUnitItems
        {
            get
            {
                return new string[]
                {
                    Localization.TranslateEnum<ICPUnitEnum>(ICPUnitEnum.mmHg),
                    Localization.TranslateEnum<ICPUnitEnum>(ICPUnitEnum.cmH2O)
                };
            }
        }

        public string ICPUnit
        {
            get { return Localization.TranslateEnum<ICPUnitEnum>(settings.ICPUnit); }
            set
            {
                // Text that matches neither translation falls back to mmHg.
                ICPUnitEnum result = ICPUnitEnum.mmHg;

                if (value == Localization.TranslateEnum<ICPUnitEnum>(ICPUnitEnum.mmHg))
                    result = ICPUnitEnum.mmHg;
                else if (value == Localization.TranslateEnum<ICPUnitEnum>(ICPUnitEnum.cmH2O))
                    result = ICPUnitEnum.cmH2O;

                if (settings.ICPUnit == result)
                    return;

                settings.ICPUnit = result;
                NotifyOfPropertyChange(() => ICPUnit);
            }
        }

        /// <summary>
        /// Exposes the view model itself so that bindings going through This can be refreshed by
        /// OnChanged.
        /// </summary>
        public SettingsDialogViewModel This { get { return this; } }

        #endregion

        #region Files

        public bool HasPaths
        {
            get { return true; }
        }

        public bool ApplyEventChangeToLibrary
        {
            get { return settings.ApplyEventChangeToLibrary; }
            set
            {
                if (settings.ApplyEventChangeToLibrary == value)
                    return;

                settings.ApplyEventChangeToLibrary = value;
                NotifyOfPropertyChange(() => ApplyEventChangeToLibrary);
            }
        }

        public bool ApplyEventChangeToScenario
        {
            get { return settings.ApplyEventChangeToScenario; }
            set
            {
                if (settings.ApplyEventChangeToScenario == value)
                    return;

                settings.ApplyEventChangeToScenario = value;
                NotifyOfPropertyChange(() => ApplyEventChangeToScenario);
            }
        }

        #endregion

        /// <summary>
        /// Called when the user presses Ok.
        /// </summary>
        /// <returns>False if the dialog has validation errors, otherwise true.</returns>
        protected override bool OnOk(out string error)
        {
            // Only the first validation error is reported, and the dialog stays open.
            if (this.ValidationScope.Errors.Count > 0)
            {
                error = this.ValidationScope.Errors[0].ErrorContent.ToString();
                return false;
            }

            // Taken before Save so that it compares the dialog's value with the settings that were
            // in effect before this dialog.
            bool eventAutocompileChanged = settings.EventAutoComplete != Globals.SettingsManager.Settings.EventAutoComplete;

            Globals.SettingsManager.Save(settings);

            // When auto-complete changed, the event library's filter text is set to a fixed string
            // and its id list is fetched again with true.
            if (eventAutocompileChanged)
            {
                Globals.EventLibraryViewModel.FilterText = "ForceRefresh";
                Globals.EventLibraryViewModel.GetEventIdList(true);
            }

            error = null;
            return true;
        }

        /// <summary>
        /// Called when the user cancels the dialog.
        /// </summary>
        protected override void OnCancel()
        {
            // Only the capnometer unit is reset on the clone. The other edits stay in the clone,
            // since this method does not call Save.
            settings.CapnometerUnit = this.co2Unit;
        }

        public void OnChanged()
        {
            // Raising a change for This makes every binding that goes through This read its values
            // again.
            NotifyOfPropertyChange(() => This);
        }
    }
}
