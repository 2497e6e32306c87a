/*
 * Backs the dialog for creating or editing one user defined variable, writing every edit straight
 * into the wrapped VariableDefinitionType and raising change notifications for the properties that
 * depend on it. The first constructor starts a fresh integer variable; the second wraps a given
 * definition, remembers its name and, for enum variables, fills an editable list of allowed
 * values, marking the one equal to the initial value as the default. Each EnumValue gets
 * EnumValueSelectedChanged as its callback, which keeps the default exclusive and copies it into
 * InitialValue. Ok validates through CheckVariable, rebuilds the allowed values for enums, clears
 * the canceled flag and closes. OnDeactivateAsync then raises Closed with that flag, so callers
 * read the outcome in their Closed handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using SimDesigner.Resources;
using Application = SimDesigner.Resources.Application;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Dialog for adding or updating user defined variables
    /// </summary>
    public class UserDefinedVariableDialogViewModel : ViewModelBase
	{
		#region members
     
		/// <summary>
		/// Only used for the duplicate-name check in CheckVariable; when null that check is
		/// skipped.
		/// </summary>
		private readonly VariableDefinitionsType variables;
		/// <summary>
		/// Name at construction time, null for a new variable; it lets an edited variable keep its
		/// own name without matching itself in the collection during the duplicate check.
		/// </summary>
		private string orgName;
		private VariableDefinitionType variable;
		private ObservableCollection<EnumValue> enumValueItems = new ObservableCollection<EnumValue>();
		private EnumValue selectedEnumValue;
		/// <summary>
		/// Starts true so that any close other than a successful Ok reports the dialog as canceled.
		/// </summary>
		private bool canceled = true;

		#endregion

        #region construction and destruction

  		/// <summary>
		/// Constructor
		/// </summary>
		public UserDefinedVariableDialogViewModel(VariableDefinitionsType _variables)
		{
			variables = _variables;
			// A new variable defaults to an int with initial value "0" and an empty translatable
			// name.
			variable = new VariableDefinitionType
				{
					Name = Localization.CreateDefaultTranslatableStringType(""),
					Type = VariableTypeEnum.int_,
					InitialValue = "0",
				};
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public UserDefinedVariableDialogViewModel(VariableDefinitionsType _variables, VariableDefinitionType variable, bool editing = false)
		{
			variables = _variables;
			this.variable = variable;
		    // A definition without a Name gives a null orgName, which CheckVariable treats like a
		    // new variable and always checks for duplicates.
		    orgName = variable.Name?.PrimitiveValue;

            if (this.variable.Type == VariableTypeEnum.enum_)
			{
				// AllowedValues is read without a null check, so enum definitions passed here must
				// carry it.
				foreach (var item in this.variable.AllowedValues.AllowedValueCol)
				{
					// Only the value that equals InitialValue starts selected, so the current
					// default is shown ticked.
					enumValueItems.Add(new EnumValue(item, item == this.variable.InitialValue, false, EnumValueSelectedChanged));
				}
			}

			// Editing only changes the window title here; otherwise DisplayName stays as set
			// elsewhere.
			Editing = editing;
			if (Editing)
			{
             	DisplayName = Application.WindowTitle_UserDefinedVariableDialogViewModelEdit;
			}
		}

		#endregion

		#region properties

		/// <summary>
		/// The UDV
		/// </summary>
		public VariableDefinitionType Variable
		{
			get { return variable; }
		}

		/// <summary>
		/// Is the variable being added or edited
		/// </summary>
		public bool Editing { get; set; }

		/// <summary>
		/// Check if variable is valid
		/// </summary>
		/// <returns></returns>
		private bool CheckVariable()
		{
			// Checks run in order (empty name, duplicate name, enum default) and stop at the first
			// failure, so the user sees one message at a time.
			if (string.IsNullOrWhiteSpace(Name))
			{
				Globals.MessageBox(Application.UserDefinedVariableDialogViewModel_VariableNameCannotBeEmpty, DisplayName, MessageBoxButton.OK);
				return false;
			}

			if (variables != null)
			{
				// The comparison is case-sensitive, so "HR" and "hr" are treated as different
				// names.
				if (orgName == null || Name != orgName)
				{
					foreach (var item in variables.VariableDefinitionCol)
					{
						if (item.Name.PrimitiveValue == Name)
						{
							Globals.MessageBox(Application.UserDefinedVariableDialogViewModel_VariableAlreadyExists, DisplayName, MessageBoxButton.OK);
							return false;
						}
					}
				}
			}

			// An enum needs one value marked as default; values present but none ticked is
			// rejected.
			if (variable.Type == VariableTypeEnum.enum_)
			{
				var found = false;
				foreach (var item in enumValueItems)
				{
					if (item.IsSelected)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					Globals.MessageBox(Application.UserDefinedVariableDialogViewModel_EnumMustHaveValues, DisplayName, MessageBoxButton.OK);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The name of the variable
		/// </summary>
		public string Name
		{
			get
			{
				return variable.Name?.PrimitiveValue;
			}
			set
			{
				// The getter tolerates a null Name but the setter does not, so Name must exist
				// before assigning.
				if (variable.Name.PrimitiveValue == value) return;
				variable.Name.PrimitiveValue = value;
				NotifyOfPropertyChange(() => Name);
			}
		}

		/// <summary>
		/// The wrapped variable type
		/// </summary>
		public UserDefinedVariableTypeEnum VariableType
		{
			// The casts rely on the two enum types sharing numeric values for matching members.
			get { return (UserDefinedVariableTypeEnum)variable.Type; }
			set
			{
				if (variable.Type == (VariableTypeEnum)value) return;
				variable.Type = (VariableTypeEnum)value;

				if (value == UserDefinedVariableTypeEnum.Boolean)
				{
					// false.ToString() gives "False"; lowering it to "false" matches what
					// DefaultBoolValue writes and parses.
					variable.InitialValue = false.ToString().ToLower();
				}
				else if (value == UserDefinedVariableTypeEnum.Double || value == UserDefinedVariableTypeEnum.Integer)
				{
					variable.InitialValue = "0";
				}
				else
				{
					// Enum and any other type start with an empty initial value until a default is
					// chosen.
					variable.InitialValue = "";
				}

				if (variable.Type != VariableTypeEnum.enum_)
				{
					// Leaving enum drops the allowed values; switching to enum leaves them for Ok
					// to rebuild from the list.
					variable.AllowedValues = null;
				}

				// Every default-value view and the logging flags derive from Type and
				// InitialValue, so all are refreshed.
				NotifyOfPropertyChange(() => DefaultValue);
				NotifyOfPropertyChange(() => DefaultDoubleValue);
				NotifyOfPropertyChange(() => DefaultIntegerValue);
				NotifyOfPropertyChange(() => DefaultBoolValue);
				NotifyOfPropertyChange(() => VariableType);
				NotifyOfPropertyChange(() => HasSignificantChangeForLogging);
				NotifyOfPropertyChange(() => ShowSignificantChangeForLogging);
				NotifyOfPropertyChange(() => ShowEnumValues);
            }
		}

		/// <summary>
		/// List of the available variable types
		/// </summary>
		public List<UserDefinedVariableTypeEnum> VariableTypeItems
		{
			get
			{
				var items = Tools.GetNames<UserDefinedVariableTypeEnum>();
               	// Dynamic is taken out of the offered types so it cannot be chosen in this dialog.
               	items.Remove(UserDefinedVariableTypeEnum.Dynamic);
                return items;
            }
		}

		/// <summary>
		/// Show allowed values?
		/// </summary>
		public bool ShowEnumValues
		{
			get { return VariableType == UserDefinedVariableTypeEnum.Enum; }
		}

        /// <summary>
        /// List of the enum values
        /// </summary>
        public ObservableCollection<EnumValue> EnumValueItems
		{
			get { return enumValueItems; }
		}

		/// <summary>
		/// Remove all empty enum values
		/// </summary>
		private void RemoveAnyEmpty()
		{
			// Empty rows are gathered first and removed afterwards, because removing while
			// enumerating an ObservableCollection throws.
			var empty = new List<EnumValue>();
			foreach (var item in enumValueItems)
			{
				if (string.IsNullOrWhiteSpace(item.Value)) empty.Add(item);
			}
			foreach (var item in empty)
			{
				enumValueItems.Remove(item);
			}
		}

        /// <summary>
        /// The selected enum value
        /// </summary>
        public EnumValue SelectedEnumValue
		{
			get { return selectedEnumValue; }
			set
			{
				if (selectedEnumValue == value) return;
				// Moving the selection prunes blank rows left behind, such as an added row that
				// was never filled in.
				RemoveAnyEmpty();
				selectedEnumValue = value;
				NotifyOfPropertyChange(() => SelectedEnumValue);
			}
		}

		/// <summary>
		/// Add an enum value to the list
		/// </summary>
		public void AddEnumValue()
		{
			enumValueItems.Add(new EnumValue("", false, false, EnumValueSelectedChanged));
			// The field is set directly, bypassing the setter, so the new blank row is not pruned
			// at once by RemoveAnyEmpty.
			selectedEnumValue = enumValueItems[enumValueItems.Count - 1];
			NotifyOfPropertyChange(() => SelectedEnumValue);
		}

		/// <summary>
		/// Callback when the enum value is selected for default
		/// </summary>
		/// <param name="e"></param>
		private void EnumValueSelectedChanged(EnumValue e)
		{
			// Every other row is unticked, so at most one default remains; its value then becomes
			// InitialValue.
			foreach (var item in EnumValueItems)
			{
				if (item != e)
				{
					item.IsSelected = false;
				}
			}
			DefaultValue = e.Value;
        }

        /// <summary>
        /// Handle the enter press in the filter field
        /// </summary>
        /// <param name="eventargs"></param>
        public void HandleKeyInFilter(KeyEventArgs eventargs)
		{
			// Return on a new row commits it and opens another blank row for quick entry; on an
			// existing row it just commits and deselects.
			if (eventargs.Key == Key.Return && SelectedEnumValue != null)
			{
				if (!SelectedEnumValue.IsInitialized)
				{
					DeselectEnumValue();
					AddEnumValue();
				}
				else
				{
					DeselectEnumValue();
				}
            }
		}

		/// <summary>
		/// De select a enum value
		/// </summary>
		public void DeselectEnumValue()
		{
			if (SelectedEnumValue != null)
			{
				// Marking the row initialized makes a later Return on it only deselect; the setter
				// below runs RemoveAnyEmpty a second time.
				SelectedEnumValue.IsInitialized = true;
			}
			RemoveAnyEmpty();
			SelectedEnumValue = null;
		}

      	/// <summary>
		/// Remove an enum value from the list
		/// </summary>
		/// <param name="enumValue"></param>
		public void DeleteEnumValue(EnumValue enumValue)
		{
			enumValueItems.Remove(enumValue);
			if (selectedEnumValue == enumValue)
			{
				selectedEnumValue = null;
			}
		}

		/// <summary>
		/// Move selected enum value up
		/// </summary>
		/// <param name="enumValue"></param>
		public void MoveUp(EnumValue enumValue)
		{

			var index = enumValueItems.IndexOf(enumValue);
			// Index 0 (already first) and -1 (not in the list) do nothing; index 2 is removed and
			// reinserted at 1.
			if (index <= 0) return;
			enumValueItems.RemoveAt(index);
			enumValueItems.Insert(index - 1, enumValue);
			// Reselecting through the setter keeps the moved row highlighted and also prunes blank
			// rows.
			SelectedEnumValue = enumValue;
		}

		/// <summary>
		/// Move selected enum value down
		/// </summary>
		/// <param name="enumValue"></param>
		public void MoveDown(EnumValue enumValue)
		{
			var index = enumValueItems.IndexOf(enumValue);
			if (index < 0) return;
			// The last row cannot move down; with 3 rows, index 2 returns here.
			if (index == enumValueItems.Count - 1) return;
			enumValueItems.RemoveAt(index);
			enumValueItems.Insert(index + 1, enumValue);
			SelectedEnumValue = enumValue;
		}

		/// <summary>
		/// Initial value for the variable
		/// </summary>
		public string DefaultValue
		{
			get
			{
				// An unset initial value reads as null; the setter skips only when a set value
				// already equals the new one.
				if (!variable.IsValidInitialValue) return null;
				return variable.InitialValue;
			}
			set
			{
				if (variable.IsValidInitialValue && variable.InitialValue == value) return;
				variable.InitialValue = value;
				NotifyOfPropertyChange(() => DefaultValue);
			}
		}

            /// <summary>
            /// Initial value for the variable
            /// </summary>
            public bool DefaultBoolValue
            {
                get
                {
                    var defaultValue = false;
                    // Non-boolean types read false, so a hidden checkbox shows a neutral value.
                    if (VariableType != UserDefinedVariableTypeEnum.Boolean) return false;
                    if (variable.IsValidInitialValue)
                    {
                        // Boolean.TryParse ignores case and leaves false on failure, so "TRUE"
                        // reads true and "yes" reads false.
                        Boolean.TryParse(variable.InitialValue, out defaultValue);
                    }
                    return (defaultValue);
                }
                set
                {
                    variable.InitialValue = value.ToString().ToLower();
                    NotifyOfPropertyChange(() => DefaultBoolValue);
                }
            }

            /// <summary>
            /// Initial value for the variable
            /// </summary>
            public int DefaultIntegerValue
            {
                get
                {
                    if (VariableType != UserDefinedVariableTypeEnum.Integer) return 0;
                    var defaultValue = 0;
                    if (variable.IsValidInitialValue)
                    {
                        // An unparsable or unset value reads as 0.
                        int.TryParse(variable.InitialValue, out defaultValue);
            }
                    return (defaultValue);
        }
                set
                {
                    variable.InitialValue = value.ToString();
                    NotifyOfPropertyChange(() => DefaultIntegerValue);
                }
            }

            /// <summary>
            /// Initial value for the variable
            /// </summary>
            public double DefaultDoubleValue
            {
                get
                {
					if (VariableType != UserDefinedVariableTypeEnum.Double) return 0;
					var defaultValue = 0.0;
                    if (variable.IsValidInitialValue)
                    {
                        // A failed parse is reset to 0.0 explicitly.
                        if (!Tools.TryParseDouble(variable.InitialValue, out defaultValue)) defaultValue = 0.0;
                    }
                    return (defaultValue);
                }
                set
                {
                    variable.InitialValue = Tools.ToUnifiedFormat(value);
                    NotifyOfPropertyChange(() => DefaultDoubleValue);
                }
            }
      	
		/// <summary>
		/// Signal significant change for logging
		/// </summary>
		public bool HasSignificantChangeForLogging
        {
            get
            {
                // An unset threshold counts as logging enabled.
                if (!variable.IsValidSignificantChangeForLogging) return true;
                return variable.SignificantChangeForLogging >= 0;
            }
            set
            {
				// Off is stored as -1 and on as 0; a 0 is then marked invalid, so on is held as an
				// absent value. Example: set true gives 0, the field becomes unset, and the getter
				// returns true.
				if (!value)
				{
					variable.SignificantChangeForLogging = -1;
				}
				else
				{
					variable.SignificantChangeForLogging = 0;
				}
				if (variable.IsValidSignificantChangeForLogging &&
					variable.SignificantChangeForLogging == 0)
				{
					variable.IsValidSignificantChangeForLogging = false;
				}
				NotifyOfPropertyChange(() => HasSignificantChangeForLogging);
				NotifyOfPropertyChange(() => ShowSignificantChangeForLogging);

			}
        }
      
		/// <summary>
		/// Show the significant change for logging field
		/// </summary>
		public bool ShowSignificantChangeForLogging
		{
			// The threshold field is only offered for Double and Integer variables with logging
			// enabled.
			get { return HasSignificantChangeForLogging && (VariableType == UserDefinedVariableTypeEnum.Double || VariableType == UserDefinedVariableTypeEnum.Integer); }
		}

		/// <summary>
		/// Significant change for logging
		/// </summary>
		public double SignificantChangeForLogging
        {
            get
            {
                const double significantChangeForLogging = 0;
				// Non-numeric types and an unset threshold both read as 0.
				if (VariableType != UserDefinedVariableTypeEnum.Double && VariableType != UserDefinedVariableTypeEnum.Integer) return significantChangeForLogging;

				if (!variable.IsValidSignificantChangeForLogging) return significantChangeForLogging;
				var sc = 0.0;
				if (variable.IsValidSignificantChangeForLogging)
				{
					sc = variable.SignificantChangeForLogging;
				}

				return sc;

            }
            set
            {
                variable.SignificantChangeForLogging = value;
				// Storing 0 clears the field, the same convention the
				// HasSignificantChangeForLogging setter uses.
				if (variable.IsValidSignificantChangeForLogging &&
				    variable.SignificantChangeForLogging == 0)
				{
					variable.IsValidSignificantChangeForLogging = false;
				}
				NotifyOfPropertyChange(() => SignificantChangeForLogging);
            }
        }
     
		/// <summary>
		/// Was dialog canceled?
		/// </summary>
		public bool Canceled
		{
			get { return canceled; }
		}
    
		#endregion

		#region events

		/// <summary>
		/// OK button
		/// </summary>
		public void Ok()
		{
			// Invalid input leaves the dialog open with the message already shown.
			if (!CheckVariable()) return;

			if (variable.Type == VariableTypeEnum.enum_)
			{
				// Allowed values are rebuilt in list order, and InitialValue is taken from the
				// ticked row.
				variable.AllowedValues = new AllowedValuesType();
				foreach (var item in enumValueItems)
				{
					variable.AllowedValues.AllowedValueCol.Add(item.Value);
					if (item.IsSelected)
					{
						variable.InitialValue = item.Value;
					}
				}
			}
			canceled = false;
			// Closed is raised later from OnDeactivateAsync, after canceled has been cleared here.
			TryCloseAsync();
		}

		/// <summary>
		/// Cancel button
		/// </summary>
		public void Cancel()
        {
            TryCloseAsync();
		}
   
		/// <summary>
		/// The dialog is about to lose activation
		/// </summary>
		/// <param name="close"></param>
		/// <returns></returns>
		protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
		{
			// Closed fires only on a real close, not on mere deactivation, and carries the
			// canceled flag.
			if (close && Closed != null)
			{
				Closed(this, Canceled);
			}
			return base.OnDeactivateAsync(close, cancellationToken);
		}

        /// <summary>
        /// Reset the dialog for a new variable
        /// </summary>
        public void CreateNewVariable()
        {
            // The Name setter needs variable.Name to exist. Clearing orgName re-enables the
            // duplicate check, while type and values are left as they were.
            this.Name = "";
            this.orgName = null;
            this.Editing = false;
        }

		#endregion

		#region ClosedEvent

		/// <summary>
		/// Closing event. Carries the canceled flag
		/// </summary>
		public event ClosedEventHandler Closed;

		#endregion
	}
}
