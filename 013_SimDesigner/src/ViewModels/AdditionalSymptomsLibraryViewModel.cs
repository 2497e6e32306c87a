/*
 * Builds a dialog of responses that can be added to a scenario, grouped into tabs, and hands the
 * user's picks back through the Closed event. The constructor filters every AllResponsesEnum value
 * by scenario type, existing responses, read-only state and manikin support. It then sorts the
 * remaining values into groups by name prefix, with special rules for the EFM, pulses, obstetrics
 * and automatic delivery groups. Each ResponseGroup keeps its own selection, and ResponsesSelected
 * merges them. Ok runs ValidateSelections before closing, and OnDeactivateAsync raises Closed with
 * the Canceled flag, which stays true unless Ok passed validation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
	public partial class AdditionalSymptomsLibraryViewModel : ViewModelBase
	{
        
        DateTime lastGridClick = DateTime.MinValue;
        /// <summary>
        /// Treats two calls within half of Constants.DoubleClickSpeed as a double click and
        /// confirms through Ok if anything is selected. For example, with a speed of 500 ms, a
        /// second call 200 ms after the first confirms, while one 300 ms later only restarts the
        /// timer.
        /// </summary>
        public void Select()
        {
            if ((DateTime.Now.Subtract(this.lastGridClick)).TotalMilliseconds < Constants.DoubleClickSpeed / 2 && ResponsesSelected.Count > 0)
            {

                Ok();
                return;
            }

            lastGridClick = DateTime.Now;

        }
          

        /// <summary>
        /// Starts true, so closing by any route other than an Ok that passes validation reports a
        /// cancel.
        /// </summary>
        bool canceled = true;


        /// <summary>
        /// existingResponseIds are left out of the offer and are checked again in
        /// ValidateSelections. selectedResponseGroupIndex picks the starting tab and falls back to
        /// 0 when it is out of range.
        /// </summary>
        public AdditionalSymptomsLibraryViewModel(Scenario scenario,List<Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum> existingResponseIds, int selectedResponseGroupIndex=-1)
        {
            this._existingResponseIds = existingResponseIds;
            responseGroups = new ObservableCollection<ResponseGroup>();

            //Create a list of all the responses that we can add (filter out readonly or not supported)
            List<AllResponsesEnum> availableResponseItems = new List<AllResponsesEnum>();
            foreach (var response in Tools.GetNames<AllResponsesEnum>())
            {
                //filter-out stateless/ZalrevelResponseSimulation_ for stateless scenario
                if (scenario.ScenarioType == ScenarioTypeEnum.Stateless && (!response.ToString().StartsWith("ZalrevelResponseSimulation"))) continue;

                if (_existingResponseIds.Contains(response)) continue;
                // A null read-only answer counts as writable.
                bool? isReadOnly = Globals.ManikinCapabilities.GetReadOnly(response);
                if (!isReadOnly.HasValue || !(isReadOnly.Value))
                {
                    if (Globals.ManikinCapabilities.HasFeature(response, scenario.Platform, scenario.ManikinName))
                    {
                        //the stage response should only be allowed in the theme
                        if (response != AllResponsesEnum.ZalrevelResponse_Stage1Time || (Globals.HasShell && Globals.Shell.IsTheme))
                            availableResponseItems.Add(response);
                    }
                }
            }


            //for each group, find the IDs that match and add a child-VM for it
            bool singlePulseGroup = true;
            // Each group entry pairs a key, used for the group rules and the translated tab title,
            // with a list of name prefixes. An item that matches several prefixes of one group is
            // tested once for each prefix.
            foreach (var group in ResponseFactory.AdditionalSymptomsGroups)
            {
                List<ResponseId> availableResponses = new List<ResponseId>();


                foreach (var prefix in group.Value)
                {
                 
                    foreach (var availableResponseItem in availableResponseItems)
                    {
                        if(availableResponseItem.ToString().StartsWith(prefix))
                        {
                            // singlePulseGroup is declared outside the group loop, so the combined
                            // CtgPresetSpecial entry, labelled with its translation, is added at
                            // most once in total, just before the first EFM match.
                            if (group.Key.ToLowerInvariant() == "efm" && singlePulseGroup)
                            {
                                availableResponses.Add(new ResponseId(AllResponsesEnum.ZalrevelResponse_CtgPresetSpecial, Localization.Translate("ZalrevelResponse_CtgPresetSpecial")));
                                singlePulseGroup = false;
                            }

                            // Within EFM, names that do not end in pattern are kept only if they
                            // end in fhrbaseline or uabaseline. Names that do end in pattern skip
                            // this branch, match no other key, reach the final else and are added.
                            if (group.Key.ToLowerInvariant() == "efm" && !availableResponseItem.ToString().ToLowerInvariant().EndsWith("pattern"))
                            {
                                //only accept fhr signal, and UA signal, donot accept fhr pattern, and UA pattern as their own, we want combined
                                if(availableResponseItem.ToString().ToLowerInvariant().EndsWith("fhrbaseline")|| availableResponseItem.ToString().ToLowerInvariant().EndsWith("uabaseline"))
                                {
                                    availableResponses.Add(new ResponseId(availableResponseItem, ""));
                                }
                            }
                            else if (group.Key.ToLowerInvariant() == "pulses")
                            {
                                availableResponses.Add(new ResponseId(availableResponseItem, ""));
                            }
                            else if (group.Key.ToLowerInvariant() == "obstetrics")
                            {
                                // Obstetrics items are offered only when the targeted manikin
                                // resolves to OB or OB_NURSE.
                                if (ManikinNameEnum.OB == ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenario.ScenarioInfo.TargetedManikin) || ManikinNameEnum.OB_NURSE == ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenario.ScenarioInfo.TargetedManikin))
                                {
                                    availableResponses.Add(new ResponseId(availableResponseItem, ""));
                                }
                            }
                            else if (group.Key.ToLowerInvariant() == "automatic delivery")
                            {
                                // Automatic delivery requires OB67 or OB83. For OB67, the
                                // StateMode item is further limited to scenarios whose configured
                                // presentation is Breech.
                                if (ManikinNameEnum.OB67 == ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenario.ScenarioInfo.TargetedManikin) || ManikinNameEnum.OB83 == ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenario.ScenarioInfo.TargetedManikin))
                                {
                                    if (availableResponseItem == AllResponsesEnum.ZalrevelResponseSimulation_StateMode && ManikinNameEnum.OB67 == ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenario.ScenarioInfo.TargetedManikin))
                                    {
                                        // Presentation is read from the scenario the shell
                                        // currently holds. A null Configurations leaves
                                        // presentationResponse null, and then StateMode is not
                                        // offered.
                                        var curr=Globals.Shell.GetScenario().ScenarioInfo;
                                        var presentationResponse = curr.Configurations?.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.ZalrevelResponse_Presentation);
                                        if (presentationResponse != null && FetalPresentationEnumFromString(presentationResponse.NewValue) == FetalPresentationEnum.Breech)
                                        {
                                            availableResponses.Add(new ResponseId(availableResponseItem, ""));
                                        }

                                    }
                                    else
                                    {
                                        availableResponses.Add(new ResponseId(availableResponseItem, ""));
                                    }
                                }
                            }
                            else
                            {
                                availableResponses.Add(new ResponseId(availableResponseItem,"" ));
                            }
                        }
                        
                    }

                }

                // A group with no entries gets no tab.
                if (availableResponses.Count > 0)
                {
                    ResponseGroups.Add(new ResponseGroup() { Description = Localization.Translate("ResponseGroup_" + group.Key), ResponseIdList=availableResponses});
                }
            }

            // Any negative or too-large index becomes 0; for example, 5 with three groups selects
            // the first tab.
            if((selectedResponseGroupIndex==-1) ||selectedResponseGroupIndex<0 || selectedResponseGroupIndex > ResponseGroups.Count - 1)
            {
                selectedResponseGroupIndex = 0;
            }

            SelectedResponseGroupIndex = selectedResponseGroupIndex;

        }

        private List<AllResponsesEnum> _existingResponseIds { get; set; }


        ObservableCollection<ResponseGroup> responseGroups;
        public ObservableCollection<ResponseGroup> ResponseGroups
        {
            get { return responseGroups; }
            set
            {
                responseGroups = value;
                NotifyOfPropertyChange(() => ResponseGroups);
            }
        }

        public ResponseGroup SelectedResponseGroup
        {
            get
            {
                // Indexes ResponseGroups directly with the stored index.
                return ResponseGroups[selectedResponseGroupIndex];
            }
        }

        int selectedResponseGroupIndex;
        public int SelectedResponseGroupIndex
        {
            get
            {
                return selectedResponseGroupIndex;
            }
            set
            {
                selectedResponseGroupIndex = value;
                NotifyOfPropertyChange(() => selectedResponseGroupIndex);
            }
        }


        /// <summary>
        /// Merges each group's selection in tab order, skipping entries already collected (checked
        /// with Contains). The list is rebuilt on every read.
        /// </summary>
        public List<ResponseId> ResponsesSelected
        {
            get
            {
                var selectedIds = new List<ResponseId>();
                foreach (var group in ResponseGroups)
                {
                    foreach (var selectedResponse in group.ResponsesSelected.ToList())
                    {
                        if (!selectedIds.Contains(selectedResponse))
                            selectedIds.Add(selectedResponse);
                    }
                }

                return selectedIds;
            }
        }

        /// <summary>
        /// One tab. ResponseIdList holds what the tab offers, and ResponsesSelected is a single
        /// fixed instance that is filled in place with the chosen entries.
        /// </summary>
        public class ResponseGroup : ITabItem
        {
            public List<ResponseId> ResponseIdList
            {
                get;
                set;
            }

            public string Description { get; set; }

            ObservableCollection<ResponseId> responsesSelected = new ObservableCollection<ResponseId>();
            public ObservableCollection<ResponseId> ResponsesSelected
            {
                get { return responsesSelected; }
            }
        }

        public bool Canceled
        {
            get { return canceled; }
        }

        /// <summary>
        /// Only a passing validation clears canceled and closes the dialog. A failing validation
        /// leaves the dialog open and sets canceled back to true.
        /// </summary>
        public void Ok()
        {
            if (ValidateSelections())
            {
                canceled = false;
                TryCloseAsync();
            }
            else
                this.canceled = true;
        }

        public bool LaunchCTGEditor { get; private set; }

        /// <summary>
        /// Scans the merged selection to set LaunchCTGEditor and the combined and individual flags,
        /// then applies the EFM rules in order. The first failing rule shows a message and returns
        /// false. Each overwrite prompt returns true at once when confirmed, which skips the checks
        /// after it.
        /// </summary>
        private bool ValidateSelections()
        {
            LaunchCTGEditor = false;
            bool wantsCombinedPattern=false, wantsIndividualPatterns=false;
            foreach (var selectedId in ResponsesSelected)
            {
                if (selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPresetSpecial)
                {
                    // A CtgPresetSpecial entry labelled with its translation opens the CTG editor;
                    // one with any other label counts as a combined pattern.
                    LaunchCTGEditor = selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPresetSpecial && selectedId.DisplayName == Localization.Translate("ZalrevelResponse_CtgPresetSpecial");
                    wantsCombinedPattern = selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPresetSpecial && selectedId.DisplayName != Localization.Translate("ZalrevelResponse_CtgPresetSpecial");


                }
                else if (selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPatternEcg || selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPatternFhrBaseline || selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPatternUaBaseline)
                {
                    wantsIndividualPatterns = selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPatternEcg || selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPatternFhrBaseline || selectedId.EnumId == AllResponsesEnum.ZalrevelResponse_CtgPatternUaBaseline;
                }
            }


            // Combined and individual EFM patterns cannot be picked together.
            if (wantsIndividualPatterns && wantsCombinedPattern)
            {
                Globals.MessageBox("Cannot select Combined and individual EFM patterns!", MessageBoxButton.OK);
                return false;
            }

            // The editor entry must be picked alone; for example, the editor entry plus one pulse
            // makes a count of 2, and validation fails.
            if(LaunchCTGEditor && ResponsesSelected.Count>1)
            {
                Globals.MessageBox(string.Format("{0} must be selected alone!", Localization.Translate("ZalrevelResponse_CtgPresetSpecial")), MessageBoxButton.OK);
                return false;
            }

            // Picking a combined pattern when individual ones already exist needs confirmation
            // before the EFM settings are overwritten.
            if(wantsCombinedPattern)
            {
                if(_existingResponseIds.Contains(AllResponsesEnum.ZalrevelResponse_CtgPatternEcg) || _existingResponseIds.Contains(AllResponsesEnum.ZalrevelResponse_CtgPatternFhrBaseline) || _existingResponseIds.Contains(AllResponsesEnum.ZalrevelResponse_CtgPatternUaBaseline))
                {
                    if(Globals.MessageBox("Individual EFM patterns have already been added!\nContinue and overwrite current EFM settings?", MessageBoxButton.OKCancel)== MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                    return true;
                }
            }

            // Picking individual patterns over an existing combined preset needs the same
            // confirmation.
            if(wantsIndividualPatterns && _existingResponseIds.Contains(AllResponsesEnum.ZalrevelResponse_CtgPresetSpecial))
            {
                if (Globals.MessageBox("A Combined EFM pattern has already been added!\nContinue and overwrite current EFM settings?", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                {
                    return false;
                }
                return true;
            }




            return true;
        }

        public void Cancel()
        {
            // Closes without changing canceled, so Closed reports a cancel unless an earlier Ok
            // passed validation.
            TryCloseAsync();
        }

        #region Closed

        public event ClosedEventHandler Closed;

        /// <summary>
        /// Closed fires only on a real close, not on a plain deactivation, and receives Canceled so
        /// listeners can tell Ok from Cancel; LaunchCTGEditor can still be read afterwards.
        /// </summary>
        protected override System.Threading.Tasks.Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (close)
            {
                if(Closed!=null)
                Closed.Invoke(this, this.Canceled);
            }
            return base.OnDeactivateAsync(close, cancellationToken);
        }
        #endregion
    }
}
