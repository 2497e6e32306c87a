/*
 * Lists, adds and removes the additional-symptom responses kept in the single-value group of a
 * ResponsesType, keeping that data and the ObservableCollection of response view models in step.
 * Entries come in from the library dialog, the CTG preset browser or the ResponseIdList picker,
 * and all of them go through AddResponse, which first clears conflicting CTG entries, then rejects
 * duplicates and copies linked values. Removal goes through DeleteResponse or
 * RemoveAdditionalSymptom, and each sets the single-value group back to null once it is empty. The
 * picker list is built lazily and rebuilt after every add or delete, so ids already in use drop
 * out of it.
 */
using Caliburn.Micro;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using Zalrevel.ScenarioFileLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SimDesigner.ViewModels
{
    public class AdditionalSymptomsViewModel : ViewModelBase, IResponseListViewModel
    {
        /// <summary>
        /// Scenario being edited; its type, platform and manikin decide which responses are offered
        /// and linked.
        /// </summary>
        private readonly Scenario scenario;

        /// <summary>
        /// Response data edited in place; SingleValueResponses may be null, and is reset to null
        /// whenever it becomes empty.
        /// </summary>
        private ResponsesType allResponses;

        /// <summary>
        /// Group last chosen in the library dialog, passed back in so the next browse opens on it;
        /// -1 until the dialog has reported one.
        /// </summary>
        private int selectedResponseGroupIndex = -1;

        private ObservableCollection<IResponseBase> responses;
        private IResponseBase selectedItem;

        /// <summary>
        /// Cached result of ResponseIdList; null means it must be rebuilt on the next read.
        /// </summary>
        private List<IResponseId> responseList = null;
        private IResponseId selectedResponseId;

        public AdditionalSymptomsViewModel(Scenario scenario, ResponsesType allResponses)
        {
            this.scenario = scenario;
            // Only allResponses is checked here; a null scenario is not caught until it is first
            // used.
            if (allResponses == null)
            {
                throw new ArgumentException("allResponses must not be null");
            }
            this.allResponses = allResponses;

            responses = new ObservableCollection<IResponseBase>();

            if (allResponses.SingleValueResponses != null)
            {
                foreach (var response in allResponses.SingleValueResponses.SingleValueResponseCol)
                {
                    // Only ids the factory counts as additional symptoms are shown; other
                    // single-value responses stay in the data but get no view model.
                    if (ResponseFactory.IsAdditionalSymptomResponse(response.IdEnum()))
                    {
                        // The last argument is false because these entries are loaded from
                        // existing data rather than created in the UI.
                        AdditionalSymptomResponseBase r = ResponseFactory.CreateResponse(
                            scenario,
                            response,
                            new DeleteResponseDelegate(this.DeleteResponse),
                            false);

                        // A response the factory cannot build is skipped, so the list can hold
                        // fewer items than the matching data entries.
                        if (r != null) 
                        { 
                            responses.Add(r);
                        }
                    }
                }
            }
        }

        public ObservableCollection<IResponseBase> ResponseList
        {
            get
            {
                return responses;
            }
            set
            {
                responses = value;
                NotifyOfPropertyChange(() => ResponseList);
            }
        }

        public IResponseBase SelectedResponse
        {
            get
            {
                return selectedItem;
            }
            set
            {
                selectedItem = value;
                NotifyOfPropertyChange(() => SelectedResponse);
            }
        }

        private void ResponseBrowse()
        {
            // Collects the ids already present so the library dialog knows them: every id for
            // tutor-based training, otherwise only ids whose text starts with
            // "Zalrevel.Response.Simulation".
            var idList = new List<AllResponsesEnum>();
            if (allResponses.SingleValueResponses != null)
            {
                foreach (var v in allResponses.SingleValueResponses.SingleValueResponseCol)
                {
                    if (scenario.ScenarioType == ScenarioTypeEnum.TutorBasedTraining || v.Id.StartsWith("Zalrevel.Response.Simulation"))
                    {
                        idList.Add(v.IdEnum());
                    }
                }
            }

            var vm = new AdditionalSymptomsLibraryViewModel(
                scenario,
                idList, 
                selectedResponseGroupIndex);
            // The dialog either asks for the CTG editor or returns a list of selections; the group
            // index is saved even on cancel, but responses are added only when the dialog is
            // confirmed.
            vm.Closed += delegate(object sender, bool canceled) 
            {
                if (vm.LaunchCTGEditor)
                {
                    if (!canceled)
                    {
                        ShowCtgEditor();
                    }
                }
                else
                {
                    selectedResponseGroupIndex = vm.SelectedResponseGroupIndex;
                    if (!canceled)
                    {
                        // Each selection goes through EnterResponse, so duplicates are reported
                        // one by one and the last added response ends up selected and in edit
                        // mode.
                        foreach (ResponseId resp in vm.ResponsesSelected)
                        {
                            EnterResponse(resp);
                        }
                    }
                }
            };

            // Shown modally; the Closed handler above runs when the dialog is closed.
            Globals.WindowManager.ShowDialog(vm);
        }

        private void ShowCtgEditor()
        {
            if (allResponses.SingleValueResponses == null)
            {
                allResponses.SingleValueResponses = new SingleValueResponsesType();
            }

            // Any one of the four pattern ids or either baseline id counts as existing EFM
            // settings, which the presets below would overwrite.
            bool alreadyHasCtgSettings = false;
            foreach (SingleValueResponseType r in allResponses.SingleValueResponses.SingleValueResponseCol)
            {
                if (r.IdEnum() == AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_TACHYSYSTOLE_FACCEL ||
                    r.IdEnum() == AllResponsesEnum.UABaseline ||
                    r.IdEnum() == AllResponsesEnum.ZalrevelResponsePCV_250_120_120_250_BRADYCARDIA_VARIABLE ||
                    r.IdEnum() == AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_SACCEL ||
                    r.IdEnum() == AllResponsesEnum.ZalrevelResponsePCV_250_500_100_250_SINUSOIDAL ||
                    r.IdEnum() == AllResponsesEnum.FHRBaseline
                    )
                {
                    alreadyHasCtgSettings = true;
                    break;
                }
            }

            bool canLaunch = true;
            if (alreadyHasCtgSettings)
            {
                canLaunch = Globals.MessageBox("This will overwrite existing EFM settings. Continue ?", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
            }
            else
            {
                canLaunch = true;
            }
            if (canLaunch)
            {
                // Blocks on the browse task and receives a tuple: a pattern collection and a
                // delimited text of baseline values.
                var patterns = CTGPresetHelper.Browse().Result;
                var m_Patterns = patterns.Item1;
                var text = patterns.Item2;

                if (m_Patterns != null)
                {
                    if (m_Patterns.PatternCol.Count > 0)
                    {
                        if (allResponses.SingleValueResponses == null)
                        {
                            allResponses.SingleValueResponses = new SingleValueResponsesType();
                        }
                        // Each pattern is added through AddResponse, so CTG cleanup applies within
                        // this loop too: a second Accel pattern replaces the first, and a
                        // Tachysystole pattern removes every pattern added before it, so
                        // PatternCol order decides what remains.
                        foreach (var pattern in m_Patterns.PatternCol)
                        {
                            SingleValueResponseType sv = new SingleValueResponseType();
                            if (pattern.Type == CtgPatternEnum.Accel)
                            {
                                sv.Id = AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_SACCEL);
                            }
                            if (pattern.Type == CtgPatternEnum.Decel)
                            {
                                sv.Id = AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_120_120_250_BRADYCARDIA_VARIABLE);
                            }
                            if (pattern.Type == CtgPatternEnum.Sinusoidal)
                            {
                                sv.Id = AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_500_100_250_SINUSOIDAL);
                            }
                            if (pattern.Type == CtgPatternEnum.Tachysystole)
                            {
                                sv.Id = AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_TACHYSYSTOLE_FACCEL);
                            }

                            sv.NewValue = pattern.Id;
                            AddResponse(sv);
                        }
                    }
                }
                if (text != null && !string.IsNullOrEmpty(text))
                {
                    // Text is read as '|'-separated "name;value" entries; for example
                    // "FHRBaseline;140|UABaseline;10" adds FHRBaseline with "140" and UABaseline
                    // with "10", and entries without ';' or with other names are ignored.
                    string[] entries = text.Split('|');
                    foreach (var entry in entries)
                    {
                        // The name is matched case-insensitively by prefix; Contains(";") ensures
                        // val has a second element.
                        if (entry.ToLowerInvariant().StartsWith("fhrbaseline") && entry.Contains(";"))
                        {
                            var val = entry.Split(';');
                            SingleValueResponseType sv = new SingleValueResponseType();
                            sv.Id = AllResponsesEnumToString(AllResponsesEnum.FHRBaseline);
                            sv.NewValue = val[1];
                            AddResponse(sv);
                            continue;
                        }
                        if (entry.ToLowerInvariant().StartsWith("uabaseline") && entry.Contains(";"))
                        {
                            var val = entry.Split(';');
                            SingleValueResponseType sv = new SingleValueResponseType();
                            sv.Id = AllResponsesEnumToString(AllResponsesEnum.UABaseline);
                            sv.NewValue = val[1];
                            AddResponse(sv);
                            continue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes existing entries that conflict with the response about to be added: a
        /// tachysystole id clears all four pattern ids, each other pattern id clears itself and
        /// tachysystole, and each baseline id clears only itself; any other id changes nothing.
        /// </summary>
        private void CleanupCtgPresets(AllResponsesEnum responseEnum)
        {
            // Nothing to remove when there is no data or the single-value group is empty.
            if (allResponses == null || allResponses.SingleValueResponses == null || allResponses.SingleValueResponses.SingleValueResponseCol.Count == 0) return;
            // Walks a clone because RemoveAdditionalSymptom removes from the live collection
            // during the loop.
            foreach (var o in ((SingleValueResponsesType)allResponses.SingleValueResponses.Clone()).SingleValueResponseCol)
            {
                if (responseEnum == AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_TACHYSYSTOLE_FACCEL)
                {
                    if (o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_SACCEL)
                        || o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_120_120_250_BRADYCARDIA_VARIABLE)
                        || o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_500_100_250_SINUSOIDAL)
                        || o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_TACHYSYSTOLE_FACCEL)
                        )
                    {
                        RemoveAdditionalSymptom(o);
                    }
                }
                else if (responseEnum == AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_SACCEL)
                {
                    if (o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_TACHYSYSTOLE_FACCEL)
                        || o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_SACCEL)
                        )
                    {
                        RemoveAdditionalSymptom(o);
                    }
                }
                else if (responseEnum == AllResponsesEnum.ZalrevelResponsePCV_250_120_120_250_BRADYCARDIA_VARIABLE)
                {
                    if (o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_TACHYSYSTOLE_FACCEL)
                        || o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_120_120_250_BRADYCARDIA_VARIABLE)
                        )
                    {
                        RemoveAdditionalSymptom(o);
                    }
                    
                }
                else if (responseEnum == AllResponsesEnum.ZalrevelResponsePCV_250_500_100_250_SINUSOIDAL)
                {
                    if (o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_250_450_450_TACHYSYSTOLE_FACCEL)
                        || o.Id == AllResponsesEnumToString(AllResponsesEnum.ZalrevelResponsePCV_250_500_100_250_SINUSOIDAL)
                        )
                    {
                        RemoveAdditionalSymptom(o);
                    }
                }
                else if (responseEnum == AllResponsesEnum.FHRBaseline)
                {
                    if (o.Id == AllResponsesEnumToString(AllResponsesEnum.FHRBaseline))
                    {
                        RemoveAdditionalSymptom(o);
                    }
                }
                else if (responseEnum == AllResponsesEnum.UABaseline)
                {
                    if (o.Id == AllResponsesEnumToString(AllResponsesEnum.UABaseline))
                    {
                        RemoveAdditionalSymptom(o);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first view model and the first data entry with the response's id, then nulls
        /// the single-value group if it is now empty; callers must not rely on that group still
        /// existing afterwards.
        /// </summary>
        private void RemoveAdditionalSymptom(SingleValueResponseType response)
        {
            foreach (IResponseBase i in ResponseList)
            {
                // Every item is cast to AdditionalSymptomResponseBase, so the list is expected to
                // hold only that kind.
                if (((AdditionalSymptomResponseBase)i).Id == response.IdEnum())
                {
                    ResponseList.Remove(i);
                    // Stops right after the removal, since continuing to enumerate a modified
                    // collection throws.
                    break;
                }
            }
            foreach (SingleValueResponseType v in allResponses.SingleValueResponses.SingleValueResponseCol)
            {
                if (v.IdEnum() == response.IdEnum())
                {
                    allResponses.SingleValueResponses.SingleValueResponseCol.Remove(v);
                    break;
                }
            }

            if (allResponses.SingleValueResponses.SingleValueResponseCol.Count == 0)
            {
                allResponses.SingleValueResponses = null;
            }
        }

        public ICommand BrowseResponseCommand
        {
            get
            {
                // Each read creates a new command that opens the library dialog.
                return new DelegateCommand((o) =>
                {
                    ResponseBrowse();
                }, null);
            }
        }

        /// <summary>
        /// Called through the delete delegate given to each response; it acts only on the currently
        /// selected response and does nothing for any other.
        /// </summary>
        public void DeleteResponse(IResponseBase response)
        {
            if (response != SelectedResponse)
            {
                return;
            }

            ResponseList.Remove(response);
            bool removed = false;
            if (allResponses.SingleValueResponses != null)
            {
                // Removal fails when the single-value group is null or holds no matching entry,
                // and that ends in the exception below.
                removed = AdditionalSymptomResponseBase.Remove<SingleValueResponseType, IResponseBase>(
                    allResponses.SingleValueResponses.SingleValueResponseCol, 
                    response);

                if (allResponses.SingleValueResponses.SingleValueResponseCol.Count == 0)
                    allResponses.SingleValueResponses = null;
            }
            if (!removed)
            {
                throw new Exception("Unable to remove response: " + response.DisplayName);
            }

            // Invalidates the picker cache so the deleted id can be offered again.
            ClearResponseList();
        }

        /// <summary>
        /// Builds an entry holding only the id and adds it; on success the new response becomes the
        /// selection and opens in edit mode, while a duplicate returns early after AddResponse's
        /// message.
        /// </summary>
        private void EnterResponse(IResponseId response)
        {
            ResponseId r = response as ResponseId;
            if (r == null)
            {
                throw new Exception("Unable to convert IResponseId to ResponseId");
            }

            var v = new SingleValueResponseType();
            v.Id = AllResponsesEnumToString(r.EnumId);
            var i = AddResponse(v);
            if (i == null)
            {
                return;
            }

            SelectedResponse = i;
            i.IsEditing = true;
        }

        /// <summary>
        /// Central add path. Returns null when the id is already present (after showing a message)
        /// and throws when the factory cannot build a view model; otherwise the data entry and the
        /// view model are both added.
        /// </summary>
        private AdditionalSymptomResponseBase AddResponse(SingleValueResponseType response)
        {
            // Runs before the duplicate check, so a CTG pattern or baseline id replaces its
            // earlier entry instead of being reported as a duplicate; other ids still hit the
            // check.
            CleanupCtgPresets(response.IdEnum());

            // Cleanup may have set the group to null, so it is recreated here.
            if (this.allResponses.SingleValueResponses == null)
            {
                this.allResponses.SingleValueResponses = new SingleValueResponsesType();
            }

            foreach (SingleValueResponseType r in this.allResponses.SingleValueResponses.SingleValueResponseCol)
            {
                if (r.IdEnum() == response.IdEnum())
                {
                    Globals.MessageBox("Item has already been added to the list", MessageBoxButton.OK);
                    return null;
                }
            }

            // Must run after the group exists, because it reads the group's current entries.
            EnsureLinkedResponseInitialValue(response);

            this.allResponses.SingleValueResponses.SingleValueResponseCol.Add(response);

            AdditionalSymptomResponseBase ret = ResponseFactory.CreateResponse(
                scenario,
                response,
                new DeleteResponseDelegate(this.DeleteResponse),
                true);
            if (ret == null) 
            { 
                throw new Exception("Could not create object from id " + response);
            }

            ResponseList.Add(ret);

            // The added id must drop out of the picker, so the cache is cleared and the list
            // property is raised.
            ClearResponseList();

            return ret;
        }

        /// <summary>
        /// TitanisierenDesBabysGradAid and CyanosePlug share a value: a new entry of either takes
        /// the value of the other if the other is already present; otherwise its value stays
        /// unchanged.
        /// </summary>
        private void EnsureLinkedResponseInitialValue(SingleValueResponseType response)
        {
            if (response.IdEnum() == AllResponsesEnum.TitanisierenDesBabysGradAid)
            {
                foreach (SingleValueResponseType r in allResponses.SingleValueResponses.SingleValueResponseCol)
                {
                    if (r.IdEnum() == AllResponsesEnum.CyanosePlug)
                    {
                        response.NewValue = r.NewValue;
                        break;
                    }
                }
            }
            else if (response.IdEnum() == AllResponsesEnum.CyanosePlug)
            {
                foreach (SingleValueResponseType r in allResponses.SingleValueResponses.SingleValueResponseCol)
                {
                    if (r.IdEnum() == AllResponsesEnum.TitanisierenDesBabysGradAid)
                    {
                        response.NewValue = r.NewValue;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For the NRB_HAL_S3010 manikin only, copies the TitanisierenDesBabysGradAid value onto a
        /// differing CyanosePlug response; returns true only when a value was changed.
        /// </summary>
        public bool UpdateLinkedResponses()
        {
            bool ret = false;

            if (scenario.ManikinName == ManikinNameEnum.NRB_HAL_S3010)
            {
                bool foundGrade = false;
                string grade = "";
                // Only EnumResponse items are considered; without a grade response the second loop
                // changes nothing.
                foreach (IResponseBase response in responses)
                {
                    if (response is EnumResponse && ((response as EnumResponse).Id == AllResponsesEnum.TitanisierenDesBabysGradAid))
                    {
                        foundGrade = true;
                        grade = (response as EnumResponse).Value;
                        break;
                    }
                }
                foreach (IResponseBase response in responses)
                {
                    if (response is EnumResponse)
                    {
                        if (foundGrade)
                        {
                            if ((response as EnumResponse).Id == AllResponsesEnum.CyanosePlug)
                            {
                                if ((response as EnumResponse).Value != grade)
                                {
                                    (response as EnumResponse).Value = grade;
                                    ret = true;
                                    // Stops after the first change, so at most one CyanosePlug
                                    // response is updated per call.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        public ICommand EnterResponseCommand
        {
            get
            {
                return new DelegateCommand((o) =>
                {
                    // The command parameter is cast with 'as'; anything other than a ResponseId
                    // becomes null and EnterResponse throws.
                    EnterResponse(o as ResponseId);
                }, null);
            }
        }

        private void ClearResponseList()
        {
            // Setting SelectedResponseId through the property raises its change notice as well.
            responseList = null; SelectedResponseId = null;
            NotifyOfPropertyChange(() => ResponseIdList);
        }

        /// <summary>
        /// Built on first read after invalidation. It offers each id that passes the scenario-type,
        /// manikin-feature and read-only filters and the manikin-specific rules, is an additional
        /// symptom but not an advanced EFM setting, and is not already in the list.
        /// </summary>
        public List<IResponseId> ResponseIdList
        {
            get
            {
                if (responseList == null)
                {
                    responseList = new List<IResponseId>();
                    foreach (AllResponsesEnum e in Tools.GetNames<AllResponsesEnum>())
                    {
                        // Outside tutor-based training only enum names starting with
                        // "ZalrevelResponseSimulation" are offered.
                        if (scenario.ScenarioType != ScenarioTypeEnum.TutorBasedTraining && !e.ToString().StartsWith("ZalrevelResponseSimulation"))
                            continue;
                        bool hasFeature = SimDesignerManikinCapabilitiesModel.get().HasFeature(e, scenario.Platform, scenario.ManikinName);
                        if (!hasFeature)
                            continue;
                        // A missing read-only flag counts as false, so the id stays in the list.
                        if (Globals.ManikinCapabilities.GetReadOnly(e).GetValueOrDefault())
                        {
                            continue;
                        }
                        if (e == AllResponsesEnum.Cyanosis &&
                            (scenario.ManikinName == ManikinNameEnum.BLUE_SIM_ALEF_BIRTH || scenario.ManikinName == ManikinNameEnum.BLUE_SIM_VERSION))
                            continue;
                        // For GoodBaby targets this id is offered only when the shell scenario's
                        // configuration has a FetalPresentation entry whose value is Other; a
                        // missing configuration or entry hides it.
                        if (e == AllResponsesEnum.DelayerEnableProlongedDecel &&
                            ManikinCapabilitiesModel.GetFilteredManikinEnumFromString(scenario.ScenarioInfo.TargetedManikin) == ManikinNameEnum.GoodBaby)
                        {
                            var info = Globals.Shell.GetScenario().ScenarioInfo;
                            SingleValueResponseType fpResponse = info.Configurations == null ? null : info.Configurations.SingleValueResponseCol.FirstOrDefault(x => x.IdEnum() == AllResponsesEnum.FetalPresentation);
                            if (fpResponse == null || FetalPresentationEnumFromString(fpResponse.NewValue) != FetalPresentationEnum.Other)
                                continue;
                        }
                        if (Globals.HasShell && Globals.Shell.IsTheme && e == AllResponsesEnum.FetalPosition)
                            continue;

                        if (!IsAdvancedEFMSetting(e) && ResponseFactory.IsAdditionalSymptomResponse(e))
                        {
                            bool found = false;
                            foreach (AdditionalSymptomResponseBase r in responses)
                            {
                                if (e == r.Id)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                responseList.Add(new ResponseId(e, ""));
                            }

                        }

                    }
                }

                return responseList;
            }
        }
        /// <summary>
        /// Nine EFM ids that are never offered in the picker list.
        /// </summary>
        private bool IsAdvancedEFMSetting(AllResponsesEnum e)
        {
            return e == AllResponsesEnum.UAContractionFrequency ||
                    e == AllResponsesEnum.FHRVariability ||
                    e == AllResponsesEnum.FHRAccelerations ||
                    e == AllResponsesEnum.FHRDecelerations ||
                    e == AllResponsesEnum.FHRChanges ||
                    e == AllResponsesEnum.TempoBaby ||
                    e == AllResponsesEnum.TempoInkubationEhemals ||
                    e == AllResponsesEnum.SymptomSharedCodingCatheterReinigung ||
                    e == AllResponsesEnum.UAContractionIntensity;
        }

        public IResponseId SelectedResponseId
        {
            get
            {
                return selectedResponseId;
            }
            set
            {
                // An unchanged value returns early so no change notice is raised.
                if (value == selectedResponseId)
                {
                    return;
                }
                selectedResponseId = value;
                NotifyOfPropertyChange(() => SelectedResponseId);
            }
        }

        /// <summary>
        /// Clears the selection when focus leaves the list, except while focus is still inside the
        /// source's parent, while a ComboBoxItem in the same window holds focus, or while the
        /// selected response is being edited.
        /// </summary>
        public void Deselect(object source)
        {
            if ((source as FrameworkElement).IsFocusInsideParent())
            {
                return;
            }

            var w = Window.GetWindow(source as FrameworkElement);
            if (w != null && FocusManager.GetFocusedElement(w) is ComboBoxItem)
            {
                return;
            }

            if (SelectedResponse != null)
            {
                if (!SelectedResponse.IsEditing)
                {
                    SelectedResponse = null;
                }
            }
        }

        public bool HasResponseIdList
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True only for simulator-based training; HasSimulatedSymptoms is its negation, so one of
        /// the two is always true.
        /// </summary>
        public bool HasAdditionalSymptoms
        {
            get
            {
                return scenario.ScenarioType == ScenarioTypeEnum.SimulatorBasedTraining;
            }
        }

        public bool HasSimulatedSymptoms
        {
            get
            {
                return !HasAdditionalSymptoms ;
            }
        }


    }
}
