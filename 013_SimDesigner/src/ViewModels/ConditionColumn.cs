/*
 * One AND group of conditions inside a ConditionRow. It keeps an ordered, observable list of
 * condition view models, builds each from an AnyConditionType in CreateCondition, and folds the
 * list back into a left-nested chain of AndConditionType in GetAnyCondition. Replace, Remove and
 * AddRange change the list and then call LocationChanged so each term's IsFirst is refreshed;
 * removing the last term also drops the column from its row. Container access goes through the
 * row, and event browsing for a term is handed to the row's SetCondition. Replacing with a
 * user-defined-value condition while the scenario has no user variables first opens a dialog and
 * retries only if it is not cancelled.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using static Zalrevel.DrugFileLib.Enumerations;
using System.Windows.Input;
using SimDesigner.DataModels;
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
//---------------------------------------------------------------------
	public class ConditionColumn : Caliburn.Micro.PropertyChangedBase
	{
		//-------------------------------------------------------------
		ConditionRow row;
		//-------------------------------------------------------------
		public IConditionContainer Container
		{
			// The container is always resolved through the row, so the row must be set.
			get { return row.Container; }
		}
		//-------------------------------------------------------------
		private ObservableCollection<ConditionBaseViewModel> conditions = new ObservableCollection<ConditionBaseViewModel>();
		//-------------------------------------------------------------
		public ConditionColumn(ConditionRow row)
		{
			this.row = row;
		}
		//-------------------------------------------------------------
		public bool IsFirst
		{
			get { return row.IsFirstChild(this); }
		}
		//-------------------------------------------------------------
		public ObservableCollection<ConditionBaseViewModel> Conditions
		{
			get { return conditions; }
		}
		//-------------------------------------------------------------
		public bool IsAdvancedCondition
		{
			// Example: two terms outside a frame give true; a single term, or terms whose first is
			// within a frame, give false.
			get { return ((conditions.Count > 1) && (!conditions[0].IsWithinFrame)); }
		}
		//-------------------------------------------------------------
		public string FullDescription 
		{
			get 
			{
				List<string> s = new List<string>();
				foreach (ConditionBaseViewModel c in conditions)
					s.Add(c.NameWithFullDescription);
				
				// Terms are joined with the localized AND word padded by spaces, e.g. "A (x) AND
				// B" for two terms; an empty column gives an empty string.
				return String.Join(" " + Resources.Application.ConditionColumn_AND + " ", s);
			}
		}
		//-------------------------------------------------------------
		public string DefaultDescription
		{
			get
			{
				List<string> s = new List<string>();
				foreach (ConditionBaseViewModel c in conditions)
					s.Add(c.DefaultDescription);
				
				// Same join as FullDescription, but with default descriptions only.
				return String.Join(" " + Resources.Application.ConditionColumn_AND + " ", s);
			}
		}


		//-------------------------------------------------------------
		public bool IsFirstChild(ConditionBaseViewModel condition)
		{
			// Guards the index 0 access on an empty list.
			if (conditions.Count == 0) return false;
			
			return (conditions[0] == condition);
		}
		//-------------------------------------------------------------
		public bool CanChangeConditionType
		{
			
			get { return Container.CanChangeConditionType; }
		}
		//-------------------------------------------------------------
		public void Remove(ConditionBaseViewModel condition)
		{
			// Order: the list is updated, positions are refreshed, an empty column is dropped from
			// the row, then the container is told of the change once.
			conditions.Remove(condition);
			LocationChanged();
			
			if (conditions.Count == 0)
			{
				// An empty column cannot produce an AnyConditionType (GetAnyCondition throws), so
				// it leaves the row.
				row.Remove(this);
			}
			Container.OnChanged();
		}
		//-------------------------------------------------------------
		public void Replace(ConditionBaseViewModel viewModel, int index)
		{
			// A negative index appends; otherwise the slot is overwritten, so index must be below
			// Count. Replace(current, condition) passes IndexOf(current), so a current that is not
			// in the list (-1) is appended.
			if (index < 0)
				conditions.Add(viewModel);
			else
				conditions[index] = viewModel;

			LocationChanged();
		}
		//-------------------------------------------------------------
		private bool CheckForEmptyUserDefinedVariable(AnyConditionType condition, Action callbackIfUserDefinedVariableIsCreated)
		//-------------------------------------------------------------
		{
			// Only user-defined-value conditions need an existing variable; every other kind
			// proceeds at once.
			if(condition.UserDefinedValueCondition == null)
				return false;

			// A null list and an empty list both count as empty.
			var isEmpty = Container.Scenario.UserDefinedVariables == null || Container.Scenario.UserDefinedVariables.Count <= 0;
			if(!isEmpty)
				return false;

			var userDefinedVariableDialogViewModel = new UserDefinedVariableDialogViewModel(Container.Scenario.ScenarioFile.UserDefinedVariables);
			// Runs when the dialog closes; on cancel nothing happens and the pending replacement
			// is dropped.
			userDefinedVariableDialogViewModel.Closed += (sender, canceled) =>
				{
                    if (!canceled)
					{
						// this command indirectly sets the PostExecutionConditions in the Scenario model.
						Container.Scenario.AddUserDefinedVariable(userDefinedVariableDialogViewModel.Variable);
						// PostExecutionConditions contains variables registered within the lifecycle of Init, Pain,
						// Handler, etc. Because we take this opportunity to add a userdefinedvariable (clicking on
						// "+" isn't necessary) within the Handler lifecycle, we must explicitly update the shell's 
						// scenarios userDefinedVariables too - otherwise this variable is 'forgotten' when control
						// is handed back to the collapsible.
						if(Container.Scenario != Globals.Shell.GetScenario())
							Globals.Shell.GetScenario().AddUserDefinedVariable(userDefinedVariableDialogViewModel.Variable);

						// Retries the original Replace with the same arguments, now that a
						// variable has been added.
						callbackIfUserDefinedVariableIsCreated.Invoke();
					}
				};
			// The dialog edits the scenario file's variable list; the callback above does the
			// rest.
			Globals.WindowManager.ShowDialog(userDefinedVariableDialogViewModel);

			// True makes Replace return at once; any replacement happens later in the callback.
			return true;
		}
		//-------------------------------------------------------------
		public void Replace(ConditionBaseViewModel current, AnyConditionType condition, bool updateConditionProperties = true)
		//-------------------------------------------------------------
		{
			// fire and forget pattern
			if(CheckForEmptyUserDefinedVariable(condition,() => Replace(current,condition,updateConditionProperties)))
				return;
			

			// Create a new condition from the AnyConditionType
			ConditionBaseViewModel conditionVM = CreateCondition(condition);

			// Settings are carried over only when both old and new view models are simple
			// conditions; passing false for updateConditionProperties skips this.
			if (updateConditionProperties && conditionVM is SimpleConditionViewModel && current is SimpleConditionViewModel)
			{
				// Update the new condition with the CONSTANTS from the original
				(conditionVM as SimpleConditionViewModel).IsNthTime		= (current as SimpleConditionViewModel).IsNthTime;
				(conditionVM as SimpleConditionViewModel).IsTimeLimit		= (current as SimpleConditionViewModel).IsTimeLimit;
				(conditionVM as SimpleConditionViewModel).Limit			= (current as SimpleConditionViewModel).Limit;
				(conditionVM as SimpleConditionViewModel).TestOperator		= (current as SimpleConditionViewModel).TestOperator;
				(conditionVM as SimpleConditionViewModel).TrueWhen			= (current as SimpleConditionViewModel).TrueWhen;
				
				// don't use EqualsTo to compare selected 'timeout' values
				// after the add this screen is closed, and converted to text after saveDataModelValues
				// only the 'mark' approach works.... yeah,
				(conditionVM as SimpleConditionViewModel).Timeout_Seconds = (current as SimpleConditionViewModel).Timeout_Seconds;
				// The timeout is matched by TypeOfTimeout against the new view model's own
				// TimeoutItems, so the selected item is one from its list; with no match, its own
				// Timeout stays.
				foreach(TimeoutChoice tc in (conditionVM as SimpleConditionViewModel).TimeoutItems)
				{
					if(tc.TypeOfTimeout == (current as SimpleConditionViewModel).Timeout.TypeOfTimeout)
					{
						(conditionVM as SimpleConditionViewModel).Timeout = tc;
						break;
					}
				}
			}

			// Replace it in place in the current column structure
			Replace(conditionVM, Conditions.IndexOf(current));
		}
		//-------------------------------------------------------------
		public void EventEntered(ConditionBaseViewModel current, EventId id)
		//-------------------------------------------------------------
		{
			// This case is value conditions - just replace for a new condition of same type but new ID
			try
			{
				// Replace condition with new condition based on new id
				var condition = SimDesigner.DataModels.ConditionFacade.CreateAnyCondition(id.Id, Container.NextId);

    			// Replace it in place in the current column structure
				Replace(current, condition);
			}
			catch (ApplicationException e)
			{
				// Application exceptions from building or replacing the condition are reported
				// instead of propagated.
				Tools.ReportApplicationException(e);
			}
		}
		//-------------------------------------------------------------
		private void AddAND()
		//-------------------------------------------------------------
		{
			// The row opens the event library and, once an event is picked, appends it to this
			// column at index -1.
			row.AddAND(this);
		}
		//-------------------------------------------------------------
		public ICommand AddANDCommand
		{
			get
			{
				// A new command is created on each read.
				return new DelegateCommand(a => AddAND());
			}
		}


		//-------------------------------------------------------------
		public void AddRange(ConditionColumn container)
		{
			// Terms are moved by reference; each keeps the column it was constructed with, so its
			// Container, IsFirst and Remove still go through that column.
			foreach (ConditionBaseViewModel c in container.Conditions)
			{	
				conditions.Add(c);
			}
			LocationChanged();
		}
		//-------------------------------------------------------------
		public void LocationChanged()
		{
			// Refreshes each term's IsFirst, then this column's own IsFirst within the row.
			foreach (ConditionBaseViewModel c in conditions)
				c.LocationChanged();

			NotifyOfPropertyChange(() => IsFirst);
		}
		//-------------------------------------------------------------
		public ValidationScope ValidationScope { get { return row.Container.ValidationScope; } }
		//-------------------------------------------------------------
		public void BrowseEventLibrary(ConditionBaseViewModel condition)
		//-------------------------------------------------------------
		{
			Container.BrowseEventLibrary(
				delegate(AnyViewItemType ev)
				{
					// The index is looked up when the event is picked; the row replaces the term
					// at that index, replaces the first term when the index is out of range, or
					// appends when it is -1.
					row.SetCondition(this, Conditions.IndexOf(condition), ev, Container.NextId, Container.IsAdvancedCondition);
				});
		}
		//-------------------------------------------------------------
		public AnyConditionType GetAnyCondition(uint nextId)
		//-------------------------------------------------------------
		{
			if (conditions.Count == 0)
			{
				// An empty column has no AND expression to build.
				throw new Exception("Must have at least one condition in this ConditionColumn");
			}

            AnyConditionType leftTerm = null;
			foreach (ConditionBaseViewModel c in conditions)
			{
				// we have to iterate in left to right order
  
				if (leftTerm == null)
					leftTerm = c.GetAnyCondition();
				else
				{
					// Example: terms A, B, C give And(And(A, B), C), each And node with Transition
					// NONE and the given nextId.
					AndConditionType and = new AndConditionType();

					and.Transition = TransitionEnum.NONE;
					and.NextExecutionElementStorageId = nextId;

					and.LeftTerm = leftTerm;
					and.RightTerm = c.GetAnyCondition();

					leftTerm = new AnyConditionType{ AndCondition = and};
				}
			}
			
			// A single term comes back as it is, with no And wrapper.
			return leftTerm;
		}
		//-------------------------------------------------------------
		ViewItem GetScenarioOrLibraryEvent(string eventId)
		//-------------------------------------------------------------
		{
			// A scenario event takes precedence over a library event with the same id.
			ViewItem vi = Container.Scenario.GetEvent(eventId);
			if (vi != null)
				return vi;

			// not found in local list - it may be a library event
			return Globals.EventLibrary[eventId];
		}
		//-------------------------------------------------------------
		public ConditionBaseViewModel CreateCondition(AnyConditionType condition)
		//-------------------------------------------------------------
		{
			string chosenType =  condition.ChoiceSelectedElement;

			// The first non-null choice in the order below picks the view model; an empty choice
			// name returns null.
			if(string.Compare("",chosenType) == 0 ) return null;

			if (condition.TimeoutCondition != null)
			{
				return new TimeoutConditionViewModel(this, condition);
			}
			else if (condition.AndCondition != null)
			{
				// ConditionRow splits And and Or nodes before calling this, so only leaf
				// conditions are expected.
				throw new NotImplementedException();
			}
			else if (condition.OrCondition != null)
			{
				throw new NotImplementedException();
			}
			else if (condition.EventCondition != null)
			{
				// A null or empty IdToTest skips the lookup and falls through to
				// NormalConditionViewModel.
				if(condition.EventCondition.IdToTest != null && condition.EventCondition.IdToTest != "")
				{
					ViewItem vi = GetScenarioOrLibraryEvent(condition.EventCondition.IdToTest);
					if (vi != null && vi.ValueEvent != null)
						return new EventValueConditionViewModel(this, condition, vi);
					//-------------|
					// This is a special case for Drug InfusionStopEvent
					// This is something entirely different than the normal drug event
					if (vi != null && IdPrefix.IsDrugInfusionStopEvent(condition.EventCondition.IdToTest))
					{
						// A drug infusion-stop event becomes a new DrugInfusionCondition with
						// route Undefined and WhenStarted false, and its view model is preset to
						// Stops; the original EventCondition object is not kept.
						AnyConditionType ignoreInfusionConditionType = new AnyConditionType();
						ignoreInfusionConditionType.DrugInfusionCondition = new DrugInfusionConditionType()
						{
							IdToTest 		 = condition.EventCondition.IdToTest
							, RouteEnumId 	 = AdminTypeEnum.Undefined.ToString()
							, WhenStarted 	 = false
						};
						return new DrugInfusionConditionViewModel(this, ignoreInfusionConditionType)
						{
							InfusionChoice 	 = InfusionChoiceEnum.Stops
							, RouteEnumId 	 = AdminTypeEnum.Undefined
						};
					}
					
				}

				// Fallback for events with no value data and for ids found in neither the scenario
				// nor the library.
				return new NormalConditionViewModel(this, condition);
			}
			else if(condition.EventCountCondition != null)
			{
				// OBS: Can find events from strangest things, when designer is switching scenario
				// A suggestion was to see if valuecondition is null, but then we got other crashes... (set valued condition with countcondition ?)
				// therefore we check the event type to be sure on what values we have to show and/or access
				ViewItem vi = GetScenarioOrLibraryEvent(condition.EventCountCondition.IdToTest);
				// Checked in order: value event, drug event, composite item; anything else, or no
				// event found, gets NormalConditionViewModel.
				if (vi != null)
				{
					if (vi.ValueEvent != null)
						return new EventValueConditionViewModel(this, condition, vi);

					if (vi.Type == ViewItem.ViewItemType.DrugEvent)
						return new DrugAmountConditionViewModel(this, condition);

					if (vi.Type == ViewItem.ViewItemType.CompositeViewItem)
						return new CompositeEventConditionViewModel(this, condition, vi);
				}

				return new NormalConditionViewModel(this, condition);
			}
			else if(condition.EventValueCondition != null)
			{
				// Value conditions need a known value event; otherwise the normal editor is used.
				ViewItem vi = GetScenarioOrLibraryEvent(condition.EventValueCondition.IdToTest);
				if (vi != null && vi.ValueEvent != null)
	        		return new EventValueConditionViewModel(this, condition, vi);
				else
					return new NormalConditionViewModel(this, condition);
			}
			else if(condition.EventValueSetCondition != null)
			{
				// Same rule as for value conditions, applied to value-set conditions.
				ViewItem vi = GetScenarioOrLibraryEvent(condition.EventValueSetCondition.IdToTest);
				if (vi != null && vi.ValueEvent != null)
	        		return new EventValueConditionViewModel(this, condition, vi);
				else
					return new NormalConditionViewModel(this, condition);
			}
			else if (condition.ParamValueCondition != null)
			{
				return new ParamValueConditionViewModel(this, condition);
			}
	        else if (condition.ExpressionCondition != null)
			{
				return new ExpressionConditionViewModel(this, condition);
			}
	        else if (condition.UserDefinedValueCondition != null)
			{
				return new UserDefinedValueConditionViewModel(this, condition);
			}
			else if (condition.CompositeEventCondition != null)
			{
				// Only a found event carrying composite data gets the composite editor.
				ViewItem vi = GetScenarioOrLibraryEvent(condition.CompositeEventCondition.IdToTest);
				if (vi != null && vi.CompositeEvent != null)
					return new CompositeEventConditionViewModel(this, condition, vi);
				else
					return new NormalConditionViewModel(this, condition);
        	}
			else if (condition.DrugAmountCondition != null)
			{
				return new DrugAmountConditionViewModel(this, condition);
			}
			else if (condition.DrugInfusionCondition != null)
			{
				return new DrugInfusionConditionViewModel(this, condition);
			}
			// A condition that names a choice but has none of the recognised members set is
			// rejected.
			throw new NotImplementedException();
		}
		//-------------------------------------------------------------
		public virtual void Detach()
        //-------------------------------------------------------------
        {
			// Detaches every term, which unsubscribes each one from the event aggregator.
			conditions.Apply(x => x.Detach());
		}
		//-------------------------------------------------------------
	}
	//---------------------------------------------------------------------
}
