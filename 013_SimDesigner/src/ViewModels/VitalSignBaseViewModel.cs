/*
 * Abstract view model for one vital sign, backed by the shared SingleValueResponses data and by
 * the list of responses registered with it. The list decides whether the sign counts as set, and
 * that in turn drives its colours. Changed pushes refreshes down to the responses and then raises
 * property changes for every displayed value. EditValues edits a clone in a dialog, so the live
 * instance stays untouched until the dialog closes. On close, the clone's data is copied back or
 * this instance's values are removed, and the clone's values are always discarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Caliburn.Micro;
using SimDesigner.DataModels;
using System.Windows;

namespace SimDesigner.ViewModels
{
    public abstract class VitalSignBaseViewModel : ViewModelBase
    {
        private SingleValueResponses signs;

        public SingleValueResponses Signs => signs;

        private List<SingleValueResponse> list = new List<SingleValueResponse>();
        private string id;
        private string highlightColor;

        public VitalSignBaseViewModel(string id, SingleValueResponses signs)
        {
            this.id = id;
            this.signs = signs;

            // The colour key comes from the runtime type name minus the "VitalSignViewModel"
            // suffix, so every subclass name must end in it. For example, WPVitalSignViewModel
            // gives "WP" and the key "Color_VitalSign_WP", which the scenario may adjust when a
            // shell exists.
            var colorName = this.GetType().Name;
            colorName = colorName.Substring(0, colorName.Length - "VitalSignViewModel".Length);
            var colorResourceName = "Color_VitalSign_";
            if (Globals.Shell != null)
                colorResourceName += Globals.Shell.GetScenario().AdjustKeyForAgentLabels(colorName);
            else
                colorResourceName += colorName;
            highlightColor = Resources.Application.ResourceManager.GetString(colorResourceName);
        }

        /// <summary>
        /// Returns "Black" only when the sign is set and black-and-white vitals are on; otherwise
        /// it returns the resource colour, set or not.
        /// </summary>
        public string HighlightColor
        {
            get
            {
                if (IsSet)
                {
                    if (Globals.SettingsManager.Settings.ShowVitalsInBW)
                        return "Black";
                    return highlightColor;
                }
                return highlightColor;
            }
        }
        /// <summary>
        /// Unlike HighlightColor, an unset sign falls back to the neutral "none" colour resource.
        /// </summary>
        public string Color
        {
            get
            {
                if (IsSet)
                {
                    if (Globals.SettingsManager.Settings.ShowVitalsInBW)
                        return "Black";
                    return highlightColor;
                }
                else
                    return Resources.Application.Color_VitalSign_None;
            }
        }

        public void Register(SingleValueResponse item)
        {
            list.Add(item);
        }

        private void Remove()
        {
            // Remove all responses
            foreach (var response in list)
                response.Remove();
        }

        /// <summary>
        /// Optional responses are skipped, so they stay unset even after defaults are created.
        /// </summary>
        private void CreateValues()
        {
            // Create values in all responses to get default "LastActionValue"
            foreach (var response in list)
                if (!response.IsOptional)
                    response.CreateValue();
        }

        /// <summary>
        /// Children are refreshed first, so bindings re-read the derived properties below against
        /// current response state.
        /// </summary>
        public virtual void Changed()
        {
            // Notify all children (Badge)
            foreach (var response in list)
                response.OnChanged();

            NotifyOfPropertyChange(() => HighlightColor);
            NotifyOfPropertyChange(() => Color);
            NotifyOfPropertyChange(() => Signs);
            NotifyOfPropertyChange(() => IsSet);
            NotifyOfPropertyChange(() => ShortTitleText);
            NotifyOfPropertyChange(() => LongTitleText);
            NotifyOfPropertyChange(() => ValueText);
            NotifyOfPropertyChange(() => HasECGIcon);
            NotifyOfPropertyChange(() => ECGIcon);
        }

        public void CopyFrom(VitalSignBaseViewModel src)
        {
            Signs.CopyFrom(src.Signs);
            Changed();
        }

        public string Id => id;

        /// <summary>
        /// True as soon as any registered response is set; with nothing registered it is false.
        /// </summary>
        public bool IsSet
        {
            get
            {
                if (list.Count == 0)
                    return false;
                foreach (var response in list)
                    if (response.IsSet)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Unlike the constructor, this reads Globals.Shell without a null check.
        /// </summary>
        public virtual string ShortTitleText
        {
            get
            {
                return Localization.Translate("VitalSign_" + Globals.Shell.GetScenario().AdjustKeyForAgentLabels(Id));
            }
        }
        public string LongTitleText
        {
            get
            {
                return Localization.Translate("VitalSign_Long_" + Globals.Shell.GetScenario().AdjustKeyForAgentLabels(Id));
            }
        }

        public virtual bool IsPEA => false;

        public virtual bool HasECGIcon => false;
        public virtual string ECGIcon => "";

        public abstract string ValueText
        {
            get;
        }

        public abstract VitalSignBaseViewModel Clone();

        public event EventHandler OnValuesCreated;
        
        /// <summary>
        /// Edit responses
        /// </summary>
        public void EditValues()
        {
            // Clone object
            var clone = Clone();

            // If not set, create default values in all responses
            // to get "LastActionValue" for each response
            if (!clone.IsSet)
            {
                // Defaults go only into the clone, so an unset live sign gains values only if the
                // dialog copies them back.
                clone.CreateValues();
                // Raised on the clone, so only handlers attached to the clone instance see it.
                if (clone.OnValuesCreated != null)
                    clone.OnValuesCreated(clone, new EventArgs());
            }

            // Open dialog
            var dlg = new VitalSignEditViewModel(clone);

            // Get dialog result
            dlg.DialogClosed += (sender, result) =>
            {
                // HasChanges is tested on every result. When the clone reports no changes, this
                // sign's values are removed even on Ok or Cancel. With the base HasChanges (always
                // true), only Remove clears values.
                if (result == VitalSignEditViewModel.DialogResult.Remove || !clone.HasChanges)
                {
                    Remove();
                    Changed();
                }
                else if (result == VitalSignEditViewModel.DialogResult.Ok)
                {
                    // dlg.ViewModel is the clone, so Ok copies the edited data into this sign and
                    // refreshes it through CopyFrom.
                    CopyFrom(dlg.ViewModel);
                }
                // Runs for every result, discarding the clone's values once they have been copied
                // or dropped.
                clone.Remove();
            };

            // The close handler is attached before showing, so it receives the result raised on
            // deactivation.
            Globals.WindowManager.ShowDialog(dlg);
        }

        public virtual bool HasChanges
        {
            get
            {
                // Indicate that there always are changes
                // When started from the Scenario editor, we don't want to be
                // able to remove events implicitly by clicking "X" followed by "OK"
                return true;
            }
        }
    }
}
