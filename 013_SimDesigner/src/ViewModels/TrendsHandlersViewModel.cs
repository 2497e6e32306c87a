/*
 * Shows a flat list of trend, handler, stop-all-other and trend max/min responses drawn from a
 * ResponsesType. Wrap rebuilds that list, and every entry gets DeleteResponse and BrowseResponse
 * as callbacks. BrowseResponse stops undo recording and opens TrendsHandlersDialogViewModel on a
 * clone of the responses. On accept it copies the clone back and rebuilds the list, and undo
 * recording resumes either way. DeleteResponse removes the selected entry from both the list and
 * the model. TrendStopResponse is an entry type with no value and no delay.
 */
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using System;
using System.Collections.Generic;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
    public class TrendsHandlersViewModel : ViewModelBase, IResponseListViewModel
    {
        private ObservableCollection<IResponseBase> responses = new ObservableCollection<IResponseBase>();
        private IResponseBase selectedItem = null;
        private ResponsesType allResponses = null;
        private bool showHandler;
        private readonly Scenario scenario;

        #region Constructors

        /// <summary>
        /// When the scenario is a handler, the showHandler argument is overridden to false.
        /// </summary>
        public TrendsHandlersViewModel(Scenario scenario, ResponsesType allResponses, bool showHandler)
            : base()
        {
            this.scenario = scenario;
            this.showHandler = showHandler;
            if (this.scenario.IsHandler)
            {
                this.showHandler = false;
            }

            if (allResponses == null)
            {
                throw new ArgumentException("allResponses must not be null");
            }
            this.allResponses = allResponses;

            Wrap();
        }

        private void Wrap()
        {
            // The list is rebuilt in a fixed order: trends, handlers, the handler stop marker,
            // then at most one max/min group entry.
            responses.Clear();
            if (allResponses.TrendResponse != null)
            {
                foreach (TrendType t in allResponses.TrendResponse.TrendCol)
                {
                    var response = new TrendResponse(t, DeleteResponse, BrowseResponse);
                    responses.Add(response);
                }
            }
            if (allResponses.HandlerResponse != null)
            {
                foreach (HandlerType h in allResponses.HandlerResponse.HandlerCol)
                {
                    var response = new HandlerResponse(h, DeleteResponse, BrowseResponse);
                    responses.Add(response);
                }

                // StopAllOther has no item of its own in the model, so it is shown as a separate
                // list entry.
                if (allResponses.HandlerResponse.StopAllOther == true)
                {
                    var response = new HandlerStopResponse(DeleteResponse, BrowseResponse);
                    responses.Add(response);
                }
            }

            if (allResponses.SingleValueResponses != null)
            {
                foreach (SingleValueResponseType h in allResponses.SingleValueResponses.SingleValueResponseCol)
                {
                    // Several min/max single values still produce only one group entry; the loop
                    // breaks at the first match.
                    if (ResponseFactory.IsTrendMinMaxResponse(Enumerations.AllResponsesEnumFromString(h.Id)))
                    {
                        responses.Add(new TrendMaxMinGroupResponse(DeleteResponse, BrowseResponse));
                        break;
                    }
                }
            }

        }
        #endregion //Constructors

        #region Properties
        public ObservableCollection<IResponseBase> ResponseList 
        { 
            get { return responses; }
            set
            {
                responses = value;
                NotifyOfPropertyChange(() => ResponseList);
            }
        }

        public IResponseBase SelectedResponse
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                NotifyOfPropertyChange(() => SelectedResponse);
            }
        }

        private void BrowseResponse(IResponseBase response)
        {
            // PushIgnore is paired with the PopIgnore in the Closed callback, which runs on both
            // accept and cancel.
            UndoManagerAccess.UndoManager.PushIgnore();

            // The selected editing dialog must work with a copy of the responses to prepare for
            // the editing dialog potentially cancelling the entire endeavor
            ResponsesType allResponsesCopy = (ResponsesType)allResponses.Clone();
            // Handlers are also hidden in the dialog while the shell is in theme mode.
            var vm = new TrendsHandlersDialogViewModel(scenario, allResponsesCopy, showHandler && !Globals.Shell.IsTheme);
            vm.Closed = (sender, canceled) =>
            {
                // On cancel the clone is simply dropped, so allResponses stays as it was.
                if (!canceled)
                {
                    // Entire editing dialog was accepted, update real responses data model
                    // with potential changes
                    vm.CopyTo(allResponses);

                    // Update list of responses as new ones could potentially have been added
                    Wrap();
                }

                //Undo has been halted so we can restart it.
                UndoManagerAccess.UndoManager.PopIgnore();
            };
            Globals.WindowManager.ShowDialog(vm);
        }

        public ICommand BrowseResponseCommand
        {
            get
            {
                // The command passes null; BrowseResponse does not use its argument.
                return new DelegateCommand(o => BrowseResponse(null));
            }
        }

        public void DeleteResponse(IResponseBase response)
        {
            // Only the currently selected entry can be deleted; any other call returns without
            // changes.
            if (response != SelectedResponse)
            {
                return;
            }
            ResponseList.Remove(response);
            bool done = false;
            // Stop entries are removed by clearing their flag, because they have no model item to
            // delete.
            if (response is TrendStopResponse)
            {
                allResponses.TrendResponse.StopAllOther = false;
                done = true;
            }
            else if (response is HandlerStopResponse)
            {
                allResponses.HandlerResponse.StopAllOther = false;
                done = true;
            }
            else if (response is TrendResponse)
            {
                // Remove reports whether a matching model item was found; false leads to the
                // exception below.
                done = AdditionalSymptomResponseBase.Remove<TrendType, IResponseBase>(allResponses.TrendResponse.TrendCol, response);
            }
            else if (response is HandlerResponse)
            {
                done = AdditionalSymptomResponseBase.Remove<HandlerType, IResponseBase>(allResponses.HandlerResponse.HandlerCol, response);
            }
            else if (response is TrendMaxMinGroupResponse)
            {
                // The scan restarts after each RemoveAt instead of removing inside the foreach.
                // Example: ids [min, x, max] — the first pass removes index 0, the second removes
                // max at index 1, and the third finds none and ends.
                do
                {
                    done = false;
                    var c = 0;
                    if (allResponses.SingleValueResponses != null)
                    {
                        foreach (var d in allResponses.SingleValueResponses.SingleValueResponseCol)
                        {
                            if (ResponseFactory.IsTrendMinMaxResponse(Enumerations.AllResponsesEnumFromString(d.Id)))
                            {
                                done = true;
                                allResponses.SingleValueResponses.SingleValueResponseCol.RemoveAt(c);
                                break;
                            }
                            c++;
                        }
                    }
                } while (done);
                // This assumes SingleValueResponses is non-null, as it was when Wrap created the
                // group entry; an emptied section is set to null.
                if (allResponses.SingleValueResponses.SingleValueResponseCol.Count == 0)
                {
                    allResponses.SingleValueResponses = null;
                }
                done = true;
            }
            if (!done)
            {
                throw new System.Exception("Tried to delete a trend or handler which does not exist in the data model");
            }
        }

        #endregion //Methods


        #region IResponseListViewModel
        public void Deselect(object source)
        {
            // The selection is kept while focus stays inside the source element's parent.
            if (Extensions.IsFocusInsideParent(source as System.Windows.FrameworkElement)) return;

            // An entry that is being edited keeps the selection.
            if (SelectedResponse != null && !SelectedResponse.IsEditing)
            {
                SelectedResponse = null;
            }
        }

        /// <summary>
        /// This list has no response-id picker, so these members return null or false and the
        /// setter ignores its value.
        /// </summary>
        public ICommand EnterResponseCommand { get { return null; } }
        public List<IResponseId> ResponseIdList { get { return null; } }
        public IResponseId SelectedResponseId { get { return null; } set { } }
        public bool HasResponseIdList { get { return false; } }


        #endregion
    }

    /// <summary>
    /// Entry for a trend stop-all-other flag: it has no value text, cannot take a delay, and equals
    /// any other TrendStopResponse.
    /// </summary>
    public class TrendStopResponse : ResponseBase
    {
        public TrendStopResponse(DeleteResponseDelegate delete, BrowseResponseDelegate browse)
            : base(null, delete, browse)
        {
        }


        public override bool CanSetDelay
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Equality is by type alone, since the entry carries no data.
        /// </summary>
        public override bool EqualsResponse(IResponseType other)
        {
            return other is TrendStopResponse;
        }
        #region Properties
        public override string ValueText
        {
            get
            {
                return null;
            }
        }

        public override string DisplayName
        {
            get
            {
                return Resources.Application.TrendStopResponse_Description;
            }
        }

        #endregion //Properties
    }

}
