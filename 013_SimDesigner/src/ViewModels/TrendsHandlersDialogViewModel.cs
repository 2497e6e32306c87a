/*
 * Builds the editing state for a dialog that lists trend and handler responses. The constructor
 * needs a non-null ResponsesType and calls Wrap. Wrap fills two bound lists from the trends and
 * handlers the responses already hold. It then appends scenario trends and handlers whose UniqueId
 * is not yet present, marks them NoChange and also adds them to the model collections. The add
 * commands append browsed items to both the model and the list. CopyTo commits the result: it
 * first strips the NoChange entries from the working model, then writes the trend, handler and
 * single-value sections into the destination, or null when a section is empty.
 */
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using System;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace SimDesigner.ViewModels
{
    public class TrendsHandlersDialogViewModel : DialogViewModelBase
    {
        /// <summary>
        /// Bound list of trend entries; each wraps the model's TrendType and gets null delete and
        /// browse callbacks, so entries here cannot delete or browse themselves.
        /// </summary>
        private ObservableCollection<TrendResponse> trendResponses = new ObservableCollection<TrendResponse>();
        private ObservableCollection<HandlerResponse> handlerResponses = new ObservableCollection<HandlerResponse>();
        /// <summary>
        /// Working model that Wrap, the add methods and StopAllOtherHandlers change in place;
        /// TrendsHandlersViewModel passes a clone so a cancelled dialog leaves the real data
        /// untouched.
        /// </summary>
        private ResponsesType allResponses = null;
        private bool showHandler;
        public bool ShowHandler
        {
            get
            {
                return showHandler;
            }
        }
        private readonly Scenario scenario;

        #region Constructors

        /// <summary>
        /// The title is set before the null check, so a null allResponses still throws after
        /// DisplayName was assigned.
        /// </summary>
        public TrendsHandlersDialogViewModel(Scenario scenario, ResponsesType allResponses, bool showHandler)
            : base()
        {
            this.scenario = scenario;
            this.showHandler = showHandler;
            if (!showHandler)
            {
                // The key is built from the runtime type name, e.g.
                // "WindowTitle_TrendsHandlersDialogViewModel_NoHandlers".
                DisplayName = Localization.Translate("WindowTitle_" + GetType().Name + "_NoHandlers");
            }

            if (allResponses == null)
            {
                throw new ArgumentException("allResponses must not be null");
            }
            this.allResponses = allResponses;
            // Wrap reads allResponses, so it must run after the field is assigned.
            Wrap();
        }

        private TrendMaxMinContainer trendMaxMinContainer;
        private void Wrap()
        {
            trendResponses.Clear();
            // Only ids from the responses go into this list, so only those block a scenario trend;
            // duplicates within scenario.Trends itself are not filtered.
            var scenarioTrendIds = new List<string>();
            if (allResponses.TrendResponse != null)
            {
                foreach (TrendType t in allResponses.TrendResponse.TrendCol)
                {
                    var trendResponse = new TrendResponse(t, null, null);
                    trendResponses.Add(trendResponse);
                    scenarioTrendIds.Add(trendResponse.UniqueId);
                }
            }

            // Add Trends from scenario file that don't cause problems
            if (scenario.Trends != null)
            {
                foreach (TrendType t in scenario.Trends)
                {
                    var response = new TrendResponse(t, null, null);
                    // Example: responses hold trends A and B, and the scenario has B and C; B is
                    // skipped and the list ends A, B, C, with C marked NoChange.
                    if (scenarioTrendIds.Contains(response.UniqueId) == false)
                    {
                        // NoChange tags the entries that came from the scenario rather than the
                        // responses, so CopyTo can remove them before committing.
                        response.NewState = NewStateEnum.NoChange;
                        trendResponses.Add(response);
                        
                        //if allResponses.TrendResponse is null the copyTo will fail
                        if (allResponses.TrendResponse == null)
                        {
                            allResponses.TrendResponse = new TrendResponseType();
                        }
                        allResponses.TrendResponse.TrendCol.Add(t);
                    }
                }
            }

            // Handlers get the same merge as trends: response entries first, then scenario
            // handlers not already present, marked NoChange.
            var scenarioHandlerIds = new List<string>();
            handlerResponses.Clear();
            if (allResponses.HandlerResponse != null)
            {
                foreach (HandlerType t in allResponses.HandlerResponse.HandlerCol)
                {
                    var handlerResponse = new HandlerResponse(t, null, null);
                    handlerResponses.Add(handlerResponse);
                    scenarioHandlerIds.Add(handlerResponse.UniqueId);
                }
            }

            // Add handler from scenario file that don't cause problems
            if (scenario.Handlers != null)
            {
                foreach (HandlerType t in scenario.Handlers)
                {
                    var response = new HandlerResponse(t, null, null);
                    if (scenarioHandlerIds.Contains(response.UniqueId) == false)
                    {
                        response.NewState = NewStateEnum.NoChange;
                        handlerResponses.Add(response);
                        //if allResponses.HandlerResponse is null the copyTo will fail
                        if (allResponses.HandlerResponse == null)
                        {
                            allResponses.HandlerResponse = new HandlerResponseType();
                        }
                        allResponses.HandlerResponse.HandlerCol.Add(t);
                    }
                }
            }
            // Built last so the container sees the merged trend and handler collections.
            trendMaxMinContainer = new TrendMaxMinContainer(scenario, allResponses);
        }

        #endregion //Constructors

        #region Properties

        public TrendMaxMinContainer TrendMaxMinContainer
        {
            get { return trendMaxMinContainer; }
        }

        public bool ShowCTG
        {
            get
            {
                // Evaluated on every read against the scenario's manikin; the result is not
                // cached.
                return ManikinCapabilitiesModel.get().HasFeature(AllResponsesEnum.TrendPrintCtgStripfile, scenario.ManikinName);
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Remove trends and add act as the new ones.
        /// </summary>
        public void CopyTo(ResponsesType dst)
        {
            // The null check runs before the working model is changed, so a failed call leaves it
            // intact.
            if (dst == null)
            {
                throw new ArgumentException("ResponsesType must not be null");
            }
            // Removes the same TrendType objects that Wrap added for NoChange entries, leaving
            // only the original responses plus trends the user added.
            if (allResponses.TrendResponse != null)
            {
                foreach (TrendResponse trendResponse in TrendResponses)
                {
                    if (trendResponse.NewState == NewStateEnum.NoChange)
                    {
                        allResponses.TrendResponse.TrendCol.Remove(trendResponse.Trend);
                    }
                }
            }
            if (allResponses.HandlerResponse != null)
            {
                foreach (HandlerResponse handlerResponse in HandlerResponses)
                {
                    if (handlerResponse.NewState == NewStateEnum.NoChange)
                    {
                        allResponses.HandlerResponse.HandlerCol.Remove(handlerResponse.Handler);
                    }
                }
            }
            // With ?., a missing section gives null, and both null > 0 and null == true are false,
            // so dst gets null. A section with zero trends is still kept when IsValidStopAllOther
            // is true.
            if ((allResponses.TrendResponse?.TrendCol.Count > 0) || allResponses.TrendResponse?.IsValidStopAllOther == true)
            {
                // dst receives the result of Clone rather than this dialog's own section object.
                dst.TrendResponse = (TrendResponseType)allResponses.TrendResponse.Clone();
            }
            else
            {
                dst.TrendResponse = null;
            }

            if ((allResponses.HandlerResponse?.HandlerCol.Count > 0) || allResponses.HandlerResponse?.IsValidStopAllOther == true)
            {
                dst.HandlerResponse = (HandlerResponseType)allResponses.HandlerResponse.Clone();
            }
            else
            {
                dst.HandlerResponse = null;
            }
            // Single values are only copied when at least one exists; otherwise the destination
            // section is cleared.
            if((allResponses.SingleValueResponses != null) && (allResponses.SingleValueResponses.SingleValueResponseCol.Count > 0))
            {
                dst.SingleValueResponses = (SingleValueResponsesType)allResponses.SingleValueResponses.Clone();
            }
            else
            {
                dst.SingleValueResponses = null;
            }
        }

        public ObservableCollection<TrendResponse> TrendResponses
        {
            get { return trendResponses; }
            // Replacing the collection notifies the view; Wrap clears and refills the current
            // field instead.
            set
            {
                trendResponses = value;
                NotifyOfPropertyChange(() => TrendResponses);
            }
        }

        public ObservableCollection<HandlerResponse> HandlerResponses
        {
            get { return handlerResponses; }
            set
            {
                handlerResponses = value;
                NotifyOfPropertyChange(() => HandlerResponses);
            }
        }

        /// <summary>
        /// The browse callback runs once for each chosen trend. It creates the TrendResponse
        /// section on first use and adds the trend to both the model and the list without NoChange,
        /// so the trend survives CopyTo.
        /// </summary>
        void AddTrend()
        {
            ResourcesDialogViewModel.TrendsBrowse(scenario,
                t =>
                {
                    // If trendresponse element doesn't exist yet, we need to create it
                    if (allResponses.TrendResponse == null)
                    {
                        allResponses.TrendResponse = new TrendResponseType();
                    }

                    allResponses.TrendResponse.TrendCol.Add(t);
                    TrendResponses.Add(new TrendResponse(t, null, null));
                });
        }

        public ICommand AddTrendCommand
        {
            get
            {
                // Each read returns a new command instance.
                return new DelegateCommand(a => AddTrend());
            }
        }

        void AddHandler()
        {
            // This mirrors AddTrend for handlers: the section is created when missing, and the
            // handler is added to the model and the list without NoChange.
            ResourcesDialogViewModel.HandlersBrowse(scenario,
                h =>
                {
                    // If HandlerResponse element doesn't exist yet, we need to create it
                    if (allResponses.HandlerResponse == null)
                    {
                        allResponses.HandlerResponse = new HandlerResponseType();
                    }

                    allResponses.HandlerResponse.HandlerCol.Add(h);
                    HandlerResponses.Add(new HandlerResponse(h, null, null));
                });
        }
        public ICommand AddHandlerCommand
        {
            get
            {
                return new DelegateCommand(a => AddHandler());
            }
        }

        public bool StopAllOtherHandlers
        {
            get
            {
                // Reads as false when there is no HandlerResponse section.
                return allResponses == null || allResponses.HandlerResponse == null ? false : allResponses.HandlerResponse.StopAllOther;
            }
            set
            {
                // Any assignment, even false, creates an empty HandlerResponse section when there
                // was none.
                if (allResponses.HandlerResponse == null)
                {
                    allResponses.HandlerResponse = new HandlerResponseType();
                }

                allResponses.HandlerResponse.StopAllOther = value;
                NotifyOfPropertyChange(() => StopAllOtherHandlers);
            }
        }

        #endregion //Methods

    }
}
