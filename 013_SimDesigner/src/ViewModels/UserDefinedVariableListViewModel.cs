/*
 * Shows the scenario's user defined variables, except Path and string ones, in a filtered list
 * that Wrap rebuilds from the scenario whenever its UserDefinedVariablesChanged event fires. Edit
 * opens the variable dialog on a clone and, if confirmed, copies the clone back onto the original
 * inside one undo batch, renaming monitor references first. Remove checks several usage sources
 * before deleting: some block removal outright, while assessment usage only asks for confirmation.
 * Add and EditPMView hand off to other dialogs, and the latter replaces the monitor parameter list
 * with the dialog's result.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Media3D;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using Application = SimDesigner.Resources.Application;
using File = System.IO.File;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Lists user defined variables
    /// </summary>
    public class UserDefinedVariableListViewModel : ViewModelBase, IEditViewable, IEditable
    {
        #region memnbers

        private readonly Scenario scenario;
        /// <summary>
        /// Wrap clears and refills this same instance, so the CollectionChanged handler attached in
        /// the constructor stays connected.
        /// </summary>
        private ObservableCollection<VariableDefinitionType> variables = new ObservableCollection<VariableDefinitionType>();

        #endregion
        
        #region construction and destruction

        /// <summary>
      	/// Constructor
		/// </summary>
      	public UserDefinedVariableListViewModel(Scenario scenario)
        {
            this.scenario = scenario;
   			this.scenario.UserDefinedVariablesChanged += Scenario_UserDefinedVariablesChanged;

			IsEditable = false;
			Globals.EventAggregator.SubscribeOnPublishedThread(this);
			// The first fill happens before the handler is attached; later Clear and Add calls in
			// Wrap each refresh IsListEmpty.
			Wrap();
			Variables.CollectionChanged += (o, t) =>
			{
				NotifyOfPropertyChange(() => IsListEmpty);
			};

		}



		/// <summary>
		/// Ok button is always enbled
		/// </summary>
		public bool IsOkEnabled
        {
            get { return true; }
        }
    

		/// <summary>
		/// Somebody has changed the UDVs.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Scenario_UserDefinedVariablesChanged(object sender, Scenario.VariableDefinitionTypeEventArgs e)
		{
			// Items are rebuilt in place, so Variables is re-announced for bindings to pick up the
			// new contents.
			Wrap();
			NotifyOfPropertyChange(() => Variables);
		}

		/// <summary>
		/// Wrap internal structure
		/// </summary>
		private void Wrap()
        {
            variables.Clear();
            foreach (var item in scenario.UserDefinedVariables)
            {
                // Path and string variables are left out of this list.
                if (item.Type != VariableTypeEnum.Path && 
                    item.Type != VariableTypeEnum.string_)
                {
	                variables.Add(item);
                }
            }
		}

		/// <summary>
		/// Copy the content
		/// </summary>
		/// <param name="source"></param>
		/// <param name="nowrap"></param>
		public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
       	/// Clear to default
		/// </summary>
        public void Clear()
        {
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Create a copy
		/// </summary>
		/// <returns></returns>
		public IEditViewable Clone()
        {
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Detach
		/// </summary>
		public virtual void Detach()
		{
			
			Globals.EventAggregator.Unsubscribe(this);

		}

		/// <summary>
		/// The list is always valid
		/// </summary>
		public bool IsValid
        {
            get { return true; }
        }

		/// <summary>
		/// Am I editable
		/// </summary>
		public bool IsEditable { get; set; }

        /// <summary>
		/// List of UDVs
		/// </summary>
        public ObservableCollection<VariableDefinitionType> Variables
        {
			get
			{
				// Each read also refreshes the two flags that depend on the item count.
				NotifyOfPropertyChange(() => IsListEmpty);
				NotifyOfPropertyChange(() => ShowEditMonitor);
                return variables;
			}
        }

		public bool IsListEmpty
		{
			get { return variables.Count <= 0; }
		}

		public bool ShowEditMonitor
		{
			get { return variables.Count > 0; }
		}


		#endregion

		#region event callbacks

		/// <summary>
		/// Edit button
		/// </summary>
		/// <param name="o"></param>
		public void Edit(object o)
        {
            if (o != null && o is VariableDefinitionType)
            {
                var v = o as VariableDefinitionType;
                // Editing a clone means Cancel leaves the original untouched. The dialog gets the
                // scenario file's full collection, so its duplicate check also sees variables
                // filtered out here.
                var clone = (VariableDefinitionType)v.Clone();
				var vm = new UserDefinedVariableDialogViewModel(scenario.ScenarioFile.UserDefinedVariables, clone, true);
				vm.Closed += (sender, canceled) =>
				{
					if (!canceled)
					{
						using (UndoManager.CreateBatch("UpdateUdv"))
						{
							// Monitor definitions are renamed before the copy, and both happen in
							// one undo batch, so a single undo reverts the rename and the edit
							// together.
							if (v.Name.PrimitiveValue != clone.Name.PrimitiveValue)
							{
								scenario.RenameUdvUsedInMonitorDefinitons(v.Name.PrimitiveValue, clone.Name.PrimitiveValue);
							}
							// The clone's values are copied onto the original object, so existing
							// references to it see the change.
							Tools.CopyProperties(clone, v);
						}
					}
				};
				Globals.WindowManager.ShowDialog(vm);
            }
        }

		/// <summary>
		/// Remove button
		/// </summary>
		/// <param name="o"></param>
		public void Remove(object o)
        {
            if (o != null && o is VariableDefinitionType)
            {
	            var v = o as VariableDefinitionType;
                var found = false;

                //  Is this UDV used on the PM?
                foreach (var item in scenario.UserDefinedVariablesInUse)
                {
                    // This match ignores case, e.g. "HR" in use blocks removing "hr".
                    if (item.ToLowerInvariant() == v.Name.PrimitiveValue.ToLowerInvariant())
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    //  Search in assessment
                    var pattern = "\"" + v.Name.PrimitiveValue + "\"";
                    found = scenario.StringFoundInAssessment(pattern);
                    if (!found)
                    {
                        //  Search in assessment
                        pattern = "{" + v.Name.PrimitiveValue + "}";
                        found = scenario.StringFoundInAssessment(pattern);
                    }

                    if (found)
                    {
                        if (Globals.MessageBox(Application.UserDefinedVariableDialogViewModel_TheUserDefinedVariableIsInUseInAssessment, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            return;
                        found = false;
                    }
                }
                
                // Only a match in UserDefinedVariablesInUse reaches this block and stops removal.
                if (found)
                {
                    //  In use, cannot remove
                    Globals.MessageBox(Application.UserDefinedVariableDialogViewModel_TheUserDefinedVariableIsInUseCannotRemove, MessageBoxButton.OK);
                    return;
                }

                // Use in monitor definitions also blocks removal, after the other checks have
                // passed.
                if (scenario.UdvUsedInMonitorDefinitons(v.Name.PrimitiveValue))
                {
                    Globals.MessageBox(Application.UserDefinedVariableDialogViewModel_TheUserDefinedVariableIsInUseOnPMCannotRemove, MessageBoxButton.OK);
                    return;
                }

                scenario.DeleteUserDefinedVariable(v);
		        // The local list is updated directly as well as through the scenario.
		        Variables.Remove(o as VariableDefinitionType);
            }
		}

		/// <summary>
		/// Add button
		/// </summary>
		public void Add()
        {
            ResourcesDialogViewModel.UserDefinedVariableDialog(Globals.Shell.GetScenario());

		}
     
  		/// <summary>
		/// Edit monitor view
		/// </summary>
		public void EditPMView()
		{
			var vm = new UDV_OnPMDialogViewModel(scenario.MonitorParameters, scenario.ScenarioFile.UserDefinedVariables, "");
			vm.Closed += (sender, canceled) =>
			{
				if (!canceled)
				{
					using (UndoManager.CreateBatch("UpdateMonitorDefs"))
					{
						// The monitor parameter list is replaced as a whole with the dialog's
						// items in their order, inside one undo batch; the shell's current
						// scenario is used here.
						Globals.Shell.GetScenario().MonitorParameters.MonitorParameterCol.Clear();
						foreach (var item in vm.UdvOnPMItems)
						{
							Globals.Shell.GetScenario().MonitorParameters.MonitorParameterCol.Add(item.MonitorParameter);
						}
					}
				}
			};
			Globals.WindowManager.ShowDialog(vm);
		}

		#endregion





	}
}
