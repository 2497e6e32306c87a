/*
 * Models a condition as an OR of AND groups: each ConditionColumn is one AND group, and the row
 * keeps the columns in order. SetRootCondition parses an AnyConditionType tree into columns and
 * throws on any Or found beneath an And; GetAnyCondition folds the columns back into a left-nested
 * Or chain. New terms come through the container's event-library browser, whose callback calls
 * SetCondition to create or replace a term in a column. The descriptions join column texts with
 * the localized OR word and parenthesize columns holding more than one term.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using Caliburn.Micro;

namespace SimDesigner.ViewModels
{
	//-------------------------------------------------------------
	public class ConditionRow : PropertyChangedBase
	{
		//-------------------------------------------------------------
		private IConditionContainer container;
		//-------------------------------------------------------------
		public IConditionContainer Container
		{
			get { return container; }
		}
		//-------------------------------------------------------------
		private ObservableCollection<ConditionColumn> columns = new ObservableCollection<ConditionColumn>();
		//-------------------------------------------------------------
		public ConditionRow(IConditionContainer container)
		{
			this.container = container;
		}
		//-------------------------------------------------------------
		public string FullDescription
		{
			get
			{
				// A single column is returned without parentheses.
				if (columns.Count == 1)
					return columns[0].FullDescription;

				List<string> s = new List<string>();
				foreach (ConditionColumn c in columns)
				{
					string sc = c.FullDescription;
					// Example: columns [A, B] and [C] give "(A AND B) OR C".
					if (c.Conditions.Count > 1)
						sc = "(" + sc + ")";
					s.Add(sc);
				}
				return string.Join(" " + Resources.Application.ConditionRow_OR + " ", s);
			}
		}
		//-------------------------------------------------------------
		public string DefaultDescription
		{
			get
			{
				if (columns.Count == 1)
					return columns[0].DefaultDescription;

				List<string> s = new List<string>();
				foreach (ConditionColumn c in columns)
				{
					string sc = c.DefaultDescription;
					// Same parenthesizing rule as FullDescription, using default texts.
					if (c.Conditions.Count > 1)
						sc = "(" + sc + ")";
					s.Add(sc);
				}
				return string.Join(" " + Resources.Application.ConditionRow_OR + " ", s);
			}
		}
		//-------------------------------------------------------------
		public ObservableCollection<ConditionColumn> Columns
		{
			get 
			{ 
				return columns; 
			}
		}
		//-------------------------------------------------------------
		private void Recurse_AddNotOrConditions(ConditionColumn column, AnyConditionType c)
		{
			// Inside an And an Or would break the OR-of-ANDs shape the columns can show, so it is
			// rejected.
			if (c.OrCondition != null)
			{
				throw new System.Exception
					("Cannot evaluate condition expressions on a form different from (A1 and A2 and ...) or (B1 and B2 and ...) or ...");
			}
			else if (c.AndCondition != null)
			{
				// Left before right keeps the leaves in their original order within the column.
				Recurse_AddNotOrConditions(column, c.AndCondition.LeftTerm);
				Recurse_AddNotOrConditions(column, c.AndCondition.RightTerm);
			}
			else
			{
				// it must have been one of the leaf conditions (Event, Param, TIme)
				ConditionBaseViewModel cond = column.CreateCondition(c);
				// Each leaf is appended to the single column built for the enclosing And.
				column.Conditions.Add(cond);
			}
		}
		//-------------------------------------------------------------
		private void Recurse_AddAnyCondition(ObservableCollection<ConditionColumn> columns, AnyConditionType c)
		{
			if (c.OrCondition != null)
			{
				// Each side of an Or produces its own columns, left first, so nested Or chains
				// flatten into one list.
				Recurse_AddAnyCondition(columns, c.OrCondition.LeftTerm);
				Recurse_AddAnyCondition(columns, c.OrCondition.RightTerm);
			}
			else if (c.AndCondition != null)
			{
				// A whole And subtree becomes one column holding all its leaves.
				ConditionColumn column = new ConditionColumn(this);
				Recurse_AddNotOrConditions(column, c.AndCondition.LeftTerm);
				Recurse_AddNotOrConditions(column, c.AndCondition.RightTerm);
				columns.Add(column);
			}
			else
			{
				// it must have been one of the leaf conditions (Event, Param, TIme)
				ConditionColumn column = new ConditionColumn(this);
				// A bare leaf becomes a column with one term.
				ConditionBaseViewModel cond = column.CreateCondition(c);
				column.Conditions.Add(cond);
				columns.Add(column);
			}
		}
		//-------------------------------------------------------------
		public bool IsFirstChild(ConditionColumn container)
		{
			// Guards the index 0 access on an empty row.
			if (columns.Count == 0) return false;

			return (container == columns[0]);
		}
		//-------------------------------------------------------------
		public bool CanChangeConditionType
		{
			get { return Container.CanChangeConditionType;}
		}
		//-------------------------------------------------------------
		private void LocationChanged()
		{
			foreach (ConditionColumn c in columns)
				c.LocationChanged();
		}
		//-------------------------------------------------------------
		public void Remove(ConditionColumn column)
		{
			// Positions are refreshed for the remaining columns.
			Columns.Remove(column);
			LocationChanged();
		}
		//-------------------------------------------------------------
		public void AddAND(ConditionColumn column)
		//-------------------------------------------------------------
		{
			Container.BrowseEventLibrary(
				delegate(AnyViewItemType ev)
				{
					// Index -1 makes SetCondition append the picked event to the given column.
					SetCondition(column, -1, ev, Container.NextId, Container.IsAdvancedCondition);
				});
		}
		//-------------------------------------------------------------
		private void AddOR()
		//-------------------------------------------------------------
		{
			Container.BrowseEventLibrary(
				delegate(AnyViewItemType ev)
				{
					ConditionColumn or = new ConditionColumn(this);
					// The new column is filled before it is added to Columns.
					SetCondition(or, -1, ev, Container.NextId, Container.IsAdvancedCondition);
					Columns.Add(or);
				});
		}
		//-------------------------------------------------------------
		public ICommand AddORCommand
		{
			get
			{
				return new DelegateCommand(a => AddOR());
			}
		}
		//-------------------------------------------------------------
		public AnyConditionType GetAnyCondition(uint nextId)
		{
			// An empty row, or an empty first column, gives a placeholder EventCondition with an
			// empty IdToTest rather than null.
			if (columns.Count == 0 ||columns[0].Conditions.Count == 0)
			{
				return new AnyConditionType
                {
                    EventCondition = new SimpleConditionType {IdToTest = "", NextExecutionElementStorageId = nextId }
                };
			}

            AnyConditionType leftTerm = null;
			foreach (ConditionColumn c in columns)
			{
				if (leftTerm == null)
					leftTerm = c.GetAnyCondition(nextId);
				else
				{
					// Example: columns C1, C2, C3 give Or(Or(C1, C2), C3); the same nextId goes
					// into every Or node and into each column's And nodes.
					OrConditionType or = new OrConditionType();

					or.Transition = TransitionEnum.NONE;
					or.NextExecutionElementStorageId = nextId;

					or.LeftTerm = leftTerm;
					or.RightTerm = c.GetAnyCondition(nextId);

					leftTerm = new AnyConditionType { OrCondition = or };
				}
			}
			
			return leftTerm;			
		}
		//-------------------------------------------------------------
		public void SetCondition(ConditionColumn column, int index, AnyViewItemType viewItem, uint nextId, bool isAdvancedCondition = false)
		//-------------------------------------------------------------
		{
			// The facade builds the condition from the picked view item, using the container's
			// advanced flag.
			AnyConditionType condition = ConditionFacade.CreateAnyCondition(viewItem, nextId, isAdvancedCondition);

			// Negative index appends, an index within range replaces that term, and any larger
			// index replaces the first term.
			if (index < 0)
			{
				// add (as performed by AddAnd()/AddOr() method)
				ConditionBaseViewModel cond = column.CreateCondition(condition);
				column.Replace(cond, index);
			}
			else if (index < column.Conditions.Count)
			{
				// replace (as performed by EventEntered() method)
				column.Replace(column.Conditions[index], condition);
			}
			else
			{
				// replace in first condition (as performed by AddEvent/AddValue() methods)
				column.Replace(column.Conditions[0], condition);
			}
		}
		//-------------------------------------------------------------
		public void SetRootCondition(Zalrevel.ScenarioFileLib.AnyConditionType a)
		//-------------------------------------------------------------
		{
			// The existing columns are cleared before the tree is rebuilt, and the change is
			// announced on Columns afterwards.
			columns.Clear();
			Recurse_AddAnyCondition(columns, a);
			NotifyOfPropertyChange(() => Columns);
		}

		//-------------------------------------------------------------
        public virtual void Detach()
		{
			// Detaches each column, which detaches all of its terms.
			Columns.Apply(x => x.Detach());
		}
	}
}
