/*
 * Presents one execution element of a scenario as an editable, bindable view model: its title,
 * initial-state flag, canvas location, response settings, shock and trend options, and outgoing
 * connections to other frames. Assigning Frame runs Wrap, which puts the element's single response
 * group on the entry or exit side. Wrap then builds the vital-sign container and the three
 * response child view models over that group's one ResponsesType object, so they all edit the same
 * data. It ends by rebuilding the ConditionViewModel list from the element's conditions. Lifecycle
 * membership is kept per instance in a shared LifeCycleSelector, and edits go through a modal
 * dialog whose OK path ends in NotifyEditUpdates.
 */
using Caliburn.Micro;
using Zalrevel.ManikinCapabilitiesHelper;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using SimDesigner.ApplicationEvents;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.Toolbar;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using UnifiedTranslation;

namespace SimDesigner.ViewModels
{

	public class FrameViewModel : ViewModelBase, IEdit, IEditViewable, IEditable
	{
		/// <summary>
		/// Chooses whether the response group lives in the element's EntryResponse or ExitResponse;
		/// Wrap enforces that only the chosen one is kept.
		/// </summary>
		public enum ResponseLocationEnum { Entry, Exit };

		private ExecutionElementType frame;
		private bool isInitialState;

		private VitalSignContainer vitalSignContainer;

		private AdditionalSymptomsViewModel additionalSymptomsViewModel;

		private TrendsHandlersViewModel trendsHandlersViewModel;
		protected NonMedicalResponsesViewModel nonMedicalResponsesViewModel;

		protected bool showHandler = true;
		private bool isEditingLifecycle;
		private bool isSelected;

		protected readonly Scenario scenario;

		private ObservableCollection<ConditionViewModel> conditions = new ObservableCollection<ConditionViewModel>();

		/// <summary>
		/// Starts as Entry, the enum's first value, until ResponseLocation or CopyFrom changes it.
		/// </summary>
		private ResponseLocationEnum responseLocation;
		private SingleValueResponses singleValueResponses;

		/// <summary>
		/// Orders responses by ascending delay: the sign of a minus b puts the smaller delay first,
		/// so delays 10 and 4 give a positive value and 4 sorts ahead.
		/// </summary>
		private static readonly Comparison<IResponseBase> SortByDelayComparer =
			delegate (IResponseBase a, IResponseBase b)
			{
				return (int)(a.Delay_Seconds - b.Delay_Seconds);
			};

        #region Properties
        #region Data
        /// <summary>
        /// Title appends an initial-state suffix, so a change here also raises Title.
        /// </summary>
        public bool IsInitialState
		{
			get { return isInitialState; }
			set
			{
				if (isInitialState != value)
				{
					isInitialState = value;
					NotifyOfPropertyChange(() => IsInitialState);
					NotifyOfPropertyChange(() => Title);
				}
			}
		}

		public VitalSignContainer VitalSignContainer
		{
			get
			{
				return vitalSignContainer;
			}
		}

		public bool IsOkEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// True only for simulator-based training scenarios; HasSimulatedSymptoms is its inverse,
		/// so views show exactly one of the two panels.
		/// </summary>
		public bool HasAdditionalSymptoms
		{
			get { return scenario.ScenarioType == ScenarioTypeEnum.SimulatorBasedTraining; }
		}

		public bool HasSimulatedSymptoms
		{
			get { return !HasAdditionalSymptoms; }
		}

		public AdditionalSymptomsViewModel AdditionalSymptomsViewModel
		{
			get
			{
				return additionalSymptomsViewModel;
			}
		}

		public TrendsHandlersViewModel TrendsHandlersViewModel
		{
			get
			{
				return trendsHandlersViewModel;
			}
		}

		public NonMedicalResponsesViewModel NonMedicalResponsesViewModel
		{
			get
			{
				return nonMedicalResponsesViewModel;
			}
		}

		/// <summary>
		/// Builds a new list on each read: additional symptoms first, then trend handlers, then
		/// non-medical responses, each group sorted by delay on its own. A response with delay 2 in
		/// the last group still follows one with delay 30 in the first.
		/// </summary>
		public List<IResponseBase> SortedResponseList
		{
			get
			{
				List<IResponseBase> list = new List<IResponseBase>();

				List<IResponseBase> tempList = new List<IResponseBase>(AdditionalSymptomsViewModel.ResponseList);
				tempList.Sort(SortByDelayComparer);
				list.AddRange(tempList);

				tempList = new List<IResponseBase>(TrendsHandlersViewModel.ResponseList);
				tempList.Sort(SortByDelayComparer);
				list.AddRange(tempList);

				tempList = new List<IResponseBase>(NonMedicalResponsesViewModel.ResponseList);
				tempList.Sort(SortByDelayComparer);
				list.AddRange(tempList);

				return list;
			}
		}

		public ObservableCollection<string> EntryResponseList { get; set; }

		public bool IsEditingLifecycle
		{
			get { return isEditingLifecycle; }
			set
			{
				if (isEditingLifecycle != value)
				{
					isEditingLifecycle = value;
					NotifyOfPropertyChange(() => IsEditingLifecycle);
				}
			}
		}

		public string LifeCycleDisplayName
		{
			get
			{
				// The selector is indexed by this view model, so each frame keeps its own selected
				// lifecycle inside a selector shared with other frames.
				if (SelectedLifecycle != null)
				{
					return SelectedLifecycle.DisplayName;
				}
				return "NotSet!!!"; // There is always a lifecycle selected
			}
		}

		public LifeCycleSelector LifeCycleSelector
		{
			get;
			private set;
		}

		/// <summary>
		/// Getter returns null without a selector. The setter indexes LifeCycleSelector directly,
		/// so it needs a selector; the constructor only sets it when one is passed.
		/// </summary>
		public ISelectable<int> SelectedLifecycle
		{
			get
			{
				if (LifeCycleSelector == null)
				{
					return null;
				}
				return LifeCycleSelector[this];
			}
			set
			{
				if (LifeCycleSelector[this] == value)
				{
					return;
				}
				// During construction SelectedLifecycle is set before Frame, so frame is still
				// null here and the confirmation search is skipped.
				if (frame != null)
				{
					int index = -1;
					int lcIndex = 0;
					// Finds the position of the lifecycle whose frame list holds a frame with this
					// StorageId. For example, if the frame sits in the third lifecycle, index
					// becomes 2 and both loops stop.
					foreach (EventViewType lifecycle in scenario.ScenarioFile.EventViews.EventViewCol)
					{
						if (lifecycle.Frames != null)
						{
							foreach (ExecutionElementType fr in lifecycle.Frames.ExecutionElementCol)
							{
								if (fr.StorageId == frame.StorageId)
								{
									index = lcIndex;
									break;
								}
							}
						}
						if (index >= 0)
						{
							break;
						}
						lcIndex++;
					}
					// Moving the only frame out of a lifecycle leaves it empty, so the user must
					// confirm with OK; Cancel leaves the selection unchanged.
					if (index != -1 && scenario.ScenarioFile.EventViews.EventViewCol[index].Frames.ExecutionElementCol.Count == 1)
					{
						if (Globals.MessageBox(Resources.Application.FramesViewModel_PressOkToRemoveLifecycle, DisplayName, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
						{
							return;
						}
					}
				}
				LifeCycleSelector[this] = value;
				if (value != null)
				{
					UpdateLifecycle(value.Value);
				}
				NotifyOfPropertyChange(() => SelectedLifecycle);
			}
		}

		/// <summary>
		/// Collects the events referenced by every condition of the frame and publishes them with
		/// the new lifecycle index as a ConditionChanged message. The marshal delegate invokes each
		/// handler directly. Nothing is published while the frame or its conditions are null.
		/// </summary>
		void UpdateLifecycle(int lifecycle)
		{
			List<AnyViewItemType> eventViewItems = new List<AnyViewItemType>();

			if (frame == null || frame.Conditions == null)
			{
				return;
			}

			foreach (AnyConditionType condition in Frame.Conditions.ConditionCol)
			{
				eventViewItems.AddRange(new List<AnyViewItemType>(ConditionFacade.GetEventsInCondition(condition)));
			}

			Globals.EventAggregator.PublishAsync(new ConditionChanged(eventViewItems, lifecycle), f => f.Invoke(), default(System.Threading.CancellationToken));
		}



		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				if (isSelected == value)
				{
					return;
				}
				isSelected = value;
				NotifyOfPropertyChange(() => IsSelected);
			}
		}

		#endregion
		#endregion



		/// <summary>
		/// The optional selector and lifecycle are applied before Frame, so the Wrap run by the
		/// Frame setter builds conditions with the lifecycle value.
		/// </summary>
		public FrameViewModel(Scenario scenario, ExecutionElementType frame,
			bool isInitialState = false, LifeCycleSelector lifeCycleSelector = null, ISelectable<int> selectedLifecycle = null)
		{
			EntryResponseList = new ObservableCollection<string>();

			this.scenario = scenario;
			IsInitialState = isInitialState;

			if (lifeCycleSelector != null)
			{
				LifeCycleSelector = lifeCycleSelector;
				SelectedLifecycle = selectedLifecycle;
			}

			Frame = frame;

			// Fills EntryResponseList and raises change notices for the derived properties once
			// the child view models exist.
			NotifyEditUpdates();
		}

		public System.Windows.Point Location
		{
			get
			{
				return frame.Location;
			}
			set
			{
				if (frame.Location == value)
				{
					return;
				}
				frame.Location = value;
				NotifyOfPropertyChange(() => Location);
			}
		}

		public ResponseLocationEnum ResponseLocation
		{
			get { return responseLocation; }
			set
			{
				if (responseLocation == value)
				{
					return;
				}
				responseLocation = value;
				NotifyOfPropertyChange(() => ResponseLocation);
			}
		}
		/// <summary>
		/// Returns the group on the side picked by ResponseLocation, or null when there is no frame
		/// or that side is empty.
		/// </summary>
		public ResponseGroupType ResponseGroup
		{
			get
			{
				if (frame != null)
				{
					if (responseLocation == ResponseLocationEnum.Entry)
					{
						return frame.EntryResponse;
					}
					else
					{
						return frame.ExitResponse;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Keeps a single response group on the chosen side. If that side is empty it takes the
		/// other side's group, or a new one if both are empty, and the other side is then cleared.
		/// For example, with location Exit, EntryResponse set and ExitResponse null, the entry
		/// group moves to ExitResponse and EntryResponse becomes null.
		/// </summary>
		protected virtual void Wrap()
		{
			ResponseGroupType group;

			if (responseLocation == ResponseLocationEnum.Entry)
			{
				if (frame.EntryResponse == null)
				{
					if (frame.ExitResponse != null)
					{
						frame.EntryResponse = frame.ExitResponse;
					}
					else
					{
						frame.EntryResponse = new ResponseGroupType();
					}
				}
				frame.ExitResponse = null;
				group = frame.EntryResponse;
			}
			else
			{
				if (frame.ExitResponse == null)
				{
					if (frame.EntryResponse != null)
					{
						frame.ExitResponse = frame.EntryResponse;
					}
					else
					{
						frame.ExitResponse = new ResponseGroupType();
					}
				}
				frame.EntryResponse = null;
				group = frame.ExitResponse;
			}

			// Child view models edit group.Responses directly, so it must exist before they are
			// built.
			if (group.Responses == null)
			{
				group.Responses = new ResponsesType();
			}

			// Each call replaces every child view model, so references taken before a rewrap point
			// at the old objects.
			SingleValueResponses = new SingleValueResponses(scenario.Platform, scenario.ManikinName, group.Responses);
			vitalSignContainer = VitalSignFactory.CreateContainer(SingleValueResponses, scenario.Platform, scenario.ManikinName);

			additionalSymptomsViewModel = new AdditionalSymptomsViewModel(scenario, group.Responses);
			trendsHandlersViewModel = new TrendsHandlersViewModel(scenario, group.Responses, showHandler);
			nonMedicalResponsesViewModel = new NonMedicalResponsesViewModel(scenario, group.Responses);
			WrapConditions();

			NotifyOfPropertyChange(() => Frame);
			NotifyOfPropertyChange(() => Title);
		}

		/// <summary>
		/// The source is cast with as, so it must be a FrameViewModel. ResponseLocation is copied
		/// before Wrap so the group is moved to the source's side. UpdateCtgResponses runs last
		/// because Wrap rebuilds the additional-symptom list it patches.
		/// </summary>
		public virtual void CopyFrom(IEditViewable _source, bool nowrap = false)
		{
			FrameViewModel source = _source as FrameViewModel;
			Tools.CopyProperties(source.frame, frame);
			IsInitialState = source.IsInitialState;
			ResponseLocation = source.ResponseLocation;
			if (!nowrap)
			{
				Wrap(); // (re) wrap after copying
			}

			UpdateCtgResponses(source, this);
		}

		// Need some special handling of CtgResponse.IsScenarioCtgPreset, as it should not be copied, as it indicates 
		// a specific response
		// I did tried e.g. to update ctg response in CopyProperties, but ended up that this gave other problems 
		// return items being different: (e.g. ExtensionSections).
		// As the value is somewhat special, it is given special handling
		private void UpdateCtgResponses(FrameViewModel from, FrameViewModel to)
		{
			int nrResp = to.AdditionalSymptomsViewModel.ResponseList.Count;
			if (nrResp > 0 && from.AdditionalSymptomsViewModel.ResponseList.Count == nrResp)
			{
				for (int i = 0; i < nrResp; i++)
				{
					CtgResponse fromCtg = from.AdditionalSymptomsViewModel.ResponseList[i] as CtgResponse;
					CtgResponse toCtg = to.AdditionalSymptomsViewModel.ResponseList[i] as CtgResponse;
					if (fromCtg != null && toCtg != null)
					{
						if (toCtg.IsScenarioCtgPreset != fromCtg.IsScenarioCtgPreset)
						{
							toCtg.IsScenarioCtgPreset = fromCtg.IsScenarioCtgPreset;
						}
					}
				}

			}
		}

		/// <summary>
		/// Resets the element to an empty initial state: no conditions, empty name and description,
		/// and no responses. Wrap then creates a fresh empty group on the current side, because
		/// both sides are null.
		/// </summary>
		public void Clear()
		{
			if (Frame == null)
			{
				Frame = new ExecutionElementType();
			}
			if (Frame.Conditions == null)
			{
				Frame.Conditions = new ConditionsType();
			}
			Frame.Conditions.ConditionCol.Clear();
			Frame.Description = Localization.CreateDefaultTranslatableStringType("");
			Frame.DisplayName = Localization.CreateDefaultTranslatableStringType("");
			Frame.EntryResponse = null;
			Frame.ExitResponse = null;
			IsInitialState = true;

			Wrap();
		}

		/// <summary>
		/// Clones the element data and registers the copy with the same selector and lifecycle. The
		/// preset flags are copied afterwards because the constructor builds new response objects.
		/// </summary>
		public virtual IEditViewable Clone()
		{
			FrameViewModel frameVM = new FrameViewModel(scenario, (ExecutionElementType)Frame.Clone(), IsInitialState, LifeCycleSelector, SelectedLifecycle);
			UpdateCtgResponses(this, frameVM);
			return frameVM;
		}

		/// <summary>
		/// Unregisters from the lifecycle selector, drops the weak lifecycle link, and detaches the
		/// non-medical responses and every condition view model.
		/// </summary>
		public virtual void Detach()
		{
			if (LifeCycleSelector != null)
			{
				LifeCycleSelector.Remove(this);
			}
			_lifeCycle = null;
			nonMedicalResponsesViewModel.Detach();
			conditions.Apply(delegate (ConditionViewModel x)
			{
				x.Detach();
			});
		}

		#region Data

		/// <summary>
		/// The setter always runs Wrap, which reads the element's fields, so it needs a non-null
		/// value. Assigning the same instance again still rebuilds all child view models.
		/// </summary>
		public ExecutionElementType Frame
		{
			get { return frame; }
			set
			{
				frame = value;
				Wrap();
			}
		}

		public uint Id { get { return Frame.StorageId; } }

		/// <summary>
		/// Shows the initial-state suffix unless the name already equals the translation of Initial
		/// state in the scenario's default language, so that name is not shown twice.
		/// </summary>
		public string Title
		{
			get
			{
				if (IsInitialState && frame.DisplayName.PrimitiveValue != Translator.TranslatePresentation("Initial state", new System.Globalization.CultureInfo(scenario.ScenarioInfo.DefaultLanguage)))
				{
					return frame.DisplayName.PrimitiveValue + " [Initial state]";
				}
				return frame.DisplayName.PrimitiveValue;
			}
		}
		public ObservableCollection<ConditionViewModel> Conditions
		{
			get { return conditions; }
		}

		/// <summary>
		/// Rebuilds the condition view models from the element. Conditions whose ConditionType() is
		/// null are skipped. The lifecycle passed is the selected one, or -1 when there is no
		/// selector.
		/// </summary>
		private void WrapConditions()
		{
			conditions.Clear();
			if (frame.Conditions == null)
			{
				return;
			}
			foreach (AnyConditionType condition in frame.Conditions.ConditionCol)
			{
				IConditionType simpleCondition = condition.ConditionType();
				if (simpleCondition != null)
				{
					uint toFrameId = simpleCondition.NextExecutionElementStorageId;
					ConditionViewModel cond = new ConditionViewModel(scenario, this,
						LifeCycleSelector != null ? SelectedLifecycle.Value : -1, condition, toFrameId,
						true, true, false);
					conditions.Add(cond);
				}
			}
		}

		/// <summary>
		/// Runs DataAnnotations validation with all properties checked on the element object
		/// itself; validation errors are discarded and only the result is returned.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return Validator.TryValidateObject(frame, new ValidationContext(frame, null, null), null, true);
			}
		}

		public bool IsEditable
		{
			get { return true; }
		}

		public SingleValueResponses SingleValueResponses
		{
			get
			{
				return singleValueResponses;
			}
			set
			{
				if (singleValueResponses != value)
				{
					singleValueResponses = value;
					NotifyOfPropertyChange(() => SingleValueResponses);
				}
			}
		}

		#endregion

		#region Iedit

		public string EditText
		{
			get { return Resources.Application.Text_Frame; }
		}
		#endregion
		#region Iedit

		public DesignerLayout DesignerLayout
		{
			get
			{
				return scenario.DesignerLayout;
			}
		}

		bool isEditing = false;
		public bool IsEditing
		{
			get { return isEditing; }
		}

		/// <summary>
		/// isEditing blocks a second dialog for the same frame until Edit_Closed resets it; the
		/// dialog is modal through the window manager.
		/// </summary>
		public void Edit()
		{
			if (isEditing)
			{
				return;
			}
			isEditing = true;
			Globals.UIState.SetWaitState();
			EditDialogViewModel vm = new EditDialogViewModel(this, true);
			vm.Closed = new ClosedEventHandler(Edit_Closed);
			Globals.WindowManager.ShowDialog(vm, null);
		}

		/// <summary>
		/// The item id is not used; it opens the same dialog as the plain overload.
		/// </summary>
		public virtual void Edit(string _itemId)
		{
			this.Edit();
		}

		/// <summary>
		/// Held as a WeakReference, so this frame does not keep the lifecycle view model alive;
		/// Edit_Closed only uses it if its target is still there.
		/// </summary>
		WeakReference _lifeCycle;
		internal void Edit(WeakReference lifeCycle)
		{
			this._lifeCycle = lifeCycle;
			Edit();
		}
		#endregion

		/// <summary>
		/// Rebuilds the short summary lines shown for the frame: one line when pending delays are
		/// removed and one when the trend response stops all others. The list is left empty when
		/// there is no response group. Every property derived from the response data is then raised
		/// again, because the dialog may have changed any of them.
		/// </summary>
		public void NotifyEditUpdates()
		{
			ResponseGroupType responseGroup = ResponseGroup;
			if (responseGroup != null && responseGroup.Responses != null)
			{
				EntryResponseList.Clear();
				if (Frame.RemovePendingDelays)
				{
					EntryResponseList.Add(Resources.Application.RemovePengingDelays_Description);
				}
				if (responseGroup.Responses.TrendResponse != null && responseGroup.Responses.TrendResponse.IsValidStopAllOther && responseGroup.Responses.TrendResponse.StopAllOther)
				{
					EntryResponseList.Add(Resources.Application.TrendStopResponse_Description);
				}
			}
			else
			{
				EntryResponseList.Clear();
			}

			NotifyOfPropertyChange(() => SortedResponseList);
			NotifyOfPropertyChange(() => HasAdditionalSymptoms);
			NotifyOfPropertyChange(() => HasSimulatedSymptoms);
			NotifyOfPropertyChange(() => AdditionalSymptomsViewModel);
			NotifyOfPropertyChange(() => VitalSignContainer);
			NotifyOfPropertyChange(() => TrendsHandlersViewModel);
			NotifyOfPropertyChange(() => NonMedicalResponsesViewModel);
			NotifyOfPropertyChange(() => TransitionEnabled);
			NotifyOfPropertyChange(() => SetAllOtherParamsToDefault);
			NotifyOfPropertyChange(() => AutomaticShockConversion);
			NotifyOfPropertyChange(() => TrendDuration);
			NotifyOfPropertyChange(() => TrendCurve);
			NotifyOfPropertyChange(() => DefaultShockThreshold);

			if (VitalSignContainer != null)
			{
				VitalSignContainer.NotifyChanged();
			}
		}

		/// <summary>
		/// On OK, the lifecycle adds any events now referenced and linked responses are updated; a
		/// notice is shown if a lung sound was adjusted. isEditing is reset on both OK and Cancel.
		/// </summary>
		void Edit_Closed(object sender, bool canceled)
		{
			if (!canceled)
			{
				if (_lifeCycle != null && _lifeCycle.Target != null)
				{
					LifeCycleViewModel lifeCycle = _lifeCycle.Target as LifeCycleViewModel;
					if (lifeCycle != null)
					{
						lifeCycle.AddMissingEvents();
					}
				}

				if (AdditionalSymptomsViewModel.UpdateLinkedResponses())
				{
					Globals.MessageBox(Localization.TranslatePresentation("LungsoundHasBeenAdjusted"), MessageBoxButton.OK);
				}

				NotifyEditUpdates();
			}
			isEditing = false;
		}

		/// <summary>
		/// Adds a new event condition whose target is the other frame's StorageId inside one undo
		/// batch, so undo removes it as one step. SelectedLifecycle must be set, because its Value
		/// is read.
		/// </summary>
		public void AddConnectionTo(FrameViewModel toItem)
		{
			using (UndoManager.CreateBatch("AddConnection"))
			{
				AnyConditionType anyCondition = new AnyConditionType();
				anyCondition.EventCondition = new SimpleConditionType { IdToTest = "" };
				if (Frame.Conditions == null)
				{
					Frame.Conditions = new ConditionsType();
				}
				IConditionType con = anyCondition.ConditionType();
				con.NextExecutionElementStorageId = toItem.Id;
				frame.Conditions.ConditionCol.Add(anyCondition);

				Conditions.Add(new ConditionViewModel(scenario, this, SelectedLifecycle.Value, anyCondition, toItem.Id, true, true, false));
			}
		}

		public void RemoveAllConnectionsTo(uint id)
		{
			if (Frame.Conditions == null)
			{
				return;
			}
			List<int> rem = new List<int>();
			int index = 0;
			// index counts every entry, so it is the ConditionCol position that RemoveAt takes.
			foreach (AnyConditionType condition in Frame.Conditions.ConditionCol)
			{
				IConditionType con = condition.ConditionType();
				if (con != null)
				{
					if (con.NextExecutionElementStorageId == id)
					{
						rem.Add(index);
					}
				}
				index++;
			}

			// Removes from the highest position down so earlier positions stay valid; matches at 1
			// and 3 are removed as 3, then 1.
			rem.Reverse();
			foreach (int i in rem)
			{
				Frame.Conditions.ConditionCol.RemoveAt(i);
			}

			// An empty condition collection is replaced by null, the same form RemoveConnection
			// and WrapConditions use for no conditions.
			if (Frame.Conditions.ConditionCol.Count == 0)
			{
				Frame.Conditions = null;
			}

			WrapConditions();
		}

		/// <summary>
		/// Drops all outgoing conditions from both the element and the view list.
		/// </summary>
		public void RemoveFrame()
		{
			frame.Conditions = null;
			conditions.Clear();
		}
		/// <summary>
		/// Removes the condition from the data and the view inside one undo batch, then notifies
		/// the condition view model of its removal. frame.Conditions must be non-null here.
		/// </summary>
		public void RemoveConnection(ConditionViewModel conditionViewModel)
		{
			using (UndoManager.CreateBatch("RemoveConnection"))
			{
				frame.Conditions.ConditionCol.Remove(conditionViewModel.GetRootCondition());
				if (frame.Conditions.ConditionCol.Count <= 0)
				{
					frame.Conditions = null;
				}
				Conditions.Remove(conditionViewModel);
				conditionViewModel.WasRemoved();
			}
		}

		public bool RemovePendingDelays
		{
			get
			{
				return Frame.RemovePendingDelays;
			}
			set
			{
				if (Frame.RemovePendingDelays == value)
				{
					return;
				}
				Frame.RemovePendingDelays = value;
				NotifyOfPropertyChange(() => RemovePendingDelays);
			}
		}

		/// <summary>
		/// Same test as UseShockConversion: any positive shock count counts as enabled.
		/// </summary>
		public bool AutomaticShockConversion
		{
			get
			{
				return DefaultNrShocks > 0;
			}
		}

		public bool SetAllOtherParamsToDefault
		{
			get
			{
				var responseGroup = ResponseGroup;
				if (responseGroup == null || responseGroup.Responses == null)
				{
					return false;
				}
				return responseGroup.Responses.IsValidSetAllOtherParamsToDefault && responseGroup.Responses.SetAllOtherParamsToDefault;
			}
			// Needs a non-null ResponseGroup. True is stored as a value; false clears the valid
			// flag instead, so false is stored as absent, as AdjustHiddenDefaultXMLEntries also
			// does.
			set
			{
				var responseGroup = ResponseGroup;

				if (responseGroup.Responses.IsValidSetAllOtherParamsToDefault && responseGroup.Responses.SetAllOtherParamsToDefault == value)
				{
					return;
				}
				if (value)
				{
					responseGroup.Responses.SetAllOtherParamsToDefault = value;
				}
				else
				{
					responseGroup.Responses.IsValidSetAllOtherParamsToDefault = false;
				}
				NotifyOfPropertyChange(() => SetAllOtherParamsToDefault);
			}
		}

		public bool StopAllRunningTrends
		{
			get
			{
				var responseGroup = ResponseGroup;
				if (responseGroup == null
					|| responseGroup.Responses == null
					|| responseGroup.Responses.TrendResponse == null)
				{
					return false;
				}
				return responseGroup.Responses.TrendResponse.IsValidStopAllOther && responseGroup.Responses.TrendResponse.StopAllOther;
			}
			// Creates a TrendResponse on demand, so setting false on a group without one still
			// adds an empty trend response. Needs a non-null ResponseGroup.
			set
			{
				var responseGroup = ResponseGroup;
				if (responseGroup.Responses.TrendResponse == null)
				{
					responseGroup.Responses.TrendResponse = new TrendResponseType();
				}
				if (responseGroup.Responses.TrendResponse.IsValidStopAllOther && responseGroup.Responses.TrendResponse.StopAllOther == value)
				{
					return;
				}
				responseGroup.Responses.TrendResponse.StopAllOther = value;
				NotifyOfPropertyChange(() => StopAllRunningTrends);
			}
		}

		/// <summary>
		/// A transition exists only when the group has a trend with a non-zero duration, matching
		/// how TrendDuration removes the trend at zero.
		/// </summary>
		public bool TransitionEnabled
		{
			get
			{
				ResponseGroupType responseGroup = ResponseGroup;
				return responseGroup != null && responseGroup.Trend != null && responseGroup.Trend.Duration_Seconds != 0;
			}
		}

		public bool UseShockConversion
		{
			get
			{
				return DefaultNrShocks > 0;
			}
			// Enabling sets one shock. If no usable threshold is stored, the manikin's default is
			// used, and an empty or zero default clears the flag so the getter falls back to 25.
			set
			{
				DefaultNrShocks = value ? 1 : 0;
				if (value && (!frame.IsValidDefaultShockThreshold_Joule || frame.DefaultShockThreshold_Joule == 0))
				{
					DefaultShockThreshold = Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel.get().GetDefaultValue(AllResponsesEnum.DefaultShockThreshold_Joule, scenario.ManikinName);
					if (string.IsNullOrEmpty(DefaultShockThreshold) || DefaultShockThreshold == "0")
					{
						frame.IsValidDefaultShockThreshold_Joule = false;
					}
				}
				NotifyOfPropertyChange(() => UseShockConversion);
			}
		}

		/// <summary>
		/// Zero means no automatic conversion: setting 0 clears the valid flag instead of storing
		/// 0, so the getter returns 0 from the flag test.
		/// </summary>
		public int DefaultNrShocks
		{
			get
			{
				if (frame == null || !frame.IsValidDefaultNrShocksToEnterState)
				{
					return 0;
				}
				return frame.DefaultNrShocksToEnterState;
			}
			set
			{
				if (frame != null)
				{
					if (value == 0)
					{
						frame.IsValidDefaultNrShocksToEnterState = false;
					}
					else
					{
						frame.DefaultNrShocksToEnterState = value;
					}
					NotifyOfPropertyChange(() => DefaultNrShocks);
				}
				NotifyOfPropertyChange(() => AutomaticShockConversion);
			}
		}

		/// <summary>
		/// Exposed as a string for the choice list; 25 is returned while no valid threshold is
		/// stored. The setter ignores empty text, and int.Parse throws on non-numeric text.
		/// </summary>
		public string DefaultShockThreshold
		{
			get
			{
				if (frame == null || !frame.IsValidDefaultShockThreshold_Joule)
				{
					return "25";
				}
				return frame.DefaultShockThreshold_Joule.ToString();
			}
			set
			{
				if (frame != null && !string.IsNullOrEmpty(value))
				{
					frame.DefaultShockThreshold_Joule = int.Parse(value);
					NotifyOfPropertyChange(() => DefaultShockThreshold);
				}
			}
		}

		/// <summary>
		/// Asks the manikin capabilities for threshold choices on each read. With none, it offers
		/// only 25 and clears the stored threshold so DefaultShockThreshold returns that same 25.
		/// </summary>
		public List<string> ShockThresholdItems
		{
			get
			{
				List<string> items = Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel.get().GetChoices(AllResponsesEnum.DefaultShockThreshold_Joule, scenario.ManikinName, null);
				if (items == null || items.Count == 0)
				{
					items = new List<string> { "25" };
					frame.IsValidDefaultShockThreshold_Joule = false;
				}
				return items;
			}
		}

		public uint TrendDuration
		{
			get
			{
				ResponseGroupType responseGroup = ResponseGroup;
				if (responseGroup == null || responseGroup.Trend == null)
				{
					return 0;
				}
				return responseGroup.Trend.Duration_Seconds;
			}
			set
			{
				// Do not use EnsureResponseGroupType here - we do not want to create an empty response
				var responseGroup = ResponseGroup;
				// Zero removes the whole trend, so TrendCurve falls back to Exponential and is
				// raised too. A non-zero value creates an instant trend when needed and needs a
				// non-null ResponseGroup.
				if (value == 0)
				{
					if (responseGroup != null)
					{
						responseGroup.Trend = null;
					}
					NotifyOfPropertyChange(() => TrendCurve);
				}
				else
				{
					if (responseGroup.Trend == null)
					{
						responseGroup.Trend = new InstantTrendType();
					}
					responseGroup.Trend.Duration_Seconds = value;
				}
				NotifyOfPropertyChange(() => TrendDuration);
				NotifyOfPropertyChange(() => TransitionEnabled);
			}
		}

		/// <summary>
		/// Exponential is reported when there is no trend. Setting a curve creates the trend if
		/// missing; with duration 0, TransitionEnabled stays false.
		/// </summary>
		public TrendCurveEnum TrendCurve
		{
			get
			{
				var responseGroup = ResponseGroup;
				if (responseGroup == null || responseGroup.Trend == null)
				{
					return TrendCurveEnum.Exponential;
				}
				return responseGroup.Trend.CurveType;
			}
			set
			{
				var responseGroup = ResponseGroup;
				if (responseGroup.Trend == null)
				{
					responseGroup.Trend = new InstantTrendType();
				}
				responseGroup.Trend.CurveType = value;
				NotifyOfPropertyChange(() => TrendCurve);
			}
		}

		public List<TrendCurveEnum> TrendCurveItems
		{
			get
			{
				return Tools.GetNames<TrendCurveEnum>();
			}
		}

		internal void SetSeleted(bool isSelected)
		{
			this.IsSelected = isSelected;
		}

		/// <summary>
		/// Valid and false becomes not valid; valid and true, or not valid, are left as they are,
		/// so the getter reads false in both false cases.
		/// </summary>
		public static void AdjustHiddenDefaultXMLEntries(ResponsesType responses)
		{
			// This property is true by default in schema - fix this due to handling in the UI
			if (responses.IsValidSetAllOtherParamsToDefault && !responses.SetAllOtherParamsToDefault)
			{
				responses.IsValidSetAllOtherParamsToDefault = false;
			}
		}
	}
}
