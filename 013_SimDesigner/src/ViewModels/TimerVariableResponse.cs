/*
 * Wraps one timer-variable response from the scenario file so an editor can choose a variable,
 * start or stop it, and set, add or subtract a number of seconds. The constructor links the
 * response to a matching entry of VariableItems by name, or falls back to the first entry. The
 * RunningStatus and SetType setters react to each other when either action is cleared. Each
 * property writes straight into the wrapped response and raises change notices so ValueText and
 * the other bound values update. Opening the full editor goes through the edit delegate passed in
 * by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// View model for a timer-variable response: picks a user-defined Float, Time or timer variable,
	/// optionally starts/stops it, and sets, adds or subtracts a number of seconds.
	/// </summary>
	public class TimerVariableResponse : ResponseBase
	{
		#region Fields
		/// <summary>
		/// The scenario-file object that is edited in place; every property below reads from and
		/// writes to it.
		/// </summary>
		TimerVariableResponseType response;
		List<VariableDefinitionType> userDefinedVariables;
		public delegate void EditTimerVariableDelegate( IResponseBase response );
		EditTimerVariableDelegate editTimerVariable;
		/// <summary>
		/// The chosen entry from VariableItems, or null when no variable of a usable type exists.
		/// </summary>
		UserDefinedVariable variable = null;
		List<UserDefinedVariable> variableItems;
		#endregion // Fields
		#region Properties
		public TimerVariableResponseType Response { get { return response; } }
		#endregion // Properties

		#region Constructors
		/// <summary>
		/// The edit delegate may be null, and EditTimerVariableResponse then does nothing.
		/// </summary>
		public	TimerVariableResponse(TimerVariableResponseType response, List<VariableDefinitionType> userDefinedVariables, DeleteResponseDelegate delete, BrowseResponseDelegate browse, EditTimerVariableDelegate edit) :
			base( response, delete, browse )
		{
			this.response = response;
			this.userDefinedVariables = userDefinedVariables;
			this.editTimerVariable = edit;

			// A response with no seconds value is treated as having no set action, the same change
			// AdjustHiddenDefaultXMLEntries makes.
			if( !this.response.IsValidNewSecondsValue )
			{
				this.response.IsValidSetType = false;
			}

			// Links the response to a variable by exact name match on Id; the first match wins.
			foreach (UserDefinedVariable item in VariableItems)
			{
				if (item.Name == response.Id)
				{
					variable = item;
					break;
				}
			}
			if (this.variable == null)
			{
				//
				//Instead of throwing an exception, pop a message box and use the default
				//value.
				//
				if( VariableItems.Count == 0 )
				{
					string responseName = "uknown";
					if (response != null)
					{
						responseName = response.Id;
					}
					Globals.MessageBox("A timer variable, " + responseName + ", was used but never defined. Please specify it in the scenario", MessageBoxButton.OK);
				}
				else
				{
					// With no match but a non-empty list, the first variable is used and its name
					// is written back to the response Id.
					variable = VariableItems.First();
					this.response.Id = variable.Name;
				}
			}
		}
		#endregion // Constructors

		#region Methods
		public void EditTimerVariableResponse()
		{
			if( editTimerVariable != null )
				editTimerVariable( this );
		}
		#endregion // Methods

		#region IEditing Methods
		public bool IsEditingChoiceA { get; set; }
		public bool IsEditingChoiceB { get; set; }
		public bool IsEditingVariable { get; set; }
		/// <summary>
		/// Reports editing while any of the three sub-editors is open; writes through the setter
		/// are ignored.
		/// </summary>
		public override bool IsEditing
		{
			get { return IsEditingChoiceA || IsEditingChoiceB || IsEditingVariable; }
			set { }
		}
		#endregion // Methods

		#region Overrides
		public override bool EqualsResponse( IResponseType other )
		{
			// Reference comparison against the wrapped response, so only that same object matches.
			return other == response;
		}
		#endregion // Overrides

		#region Static Methods
		public static void AdjustHiddenDefaultXMLEntries( TimerVariableResponseType res )
		{
			if( !res.IsValidNewSecondsValue )
			{
				res.IsValidSetType = false;
			}
		}
		#endregion // Static Methods

		#region Properties
		/// <summary>
		/// Builds, for example, "T1: &lt;Start&gt;, &lt;Add&gt; -1:30"-style text: Id "T1", status
		/// START, set type Add and NewSecondsValue -90 give both translated actions, then
		/// SecondsToMinutes(90) with a leading minus.
		/// </summary>
		public override string ValueText
		{
			get
			{
				List<string> actions = new List<string>();
				if (RunningStatus != TimerStatusEnum.NoChange)
				{ 
					actions.Add(Localization.TranslateEnum(RunningStatus));
				}
				if (SetType != TimerOperationEnum.Unchanged)
				{
					actions.Add( Localization.TranslateEnum( SetType ) );
				}
				string text = response.Id + ": " + string.Join(", ", actions.ToArray());

				if (response.IsValidNewSecondsValue)
				{
					// SecondsToMinutes takes an unsigned value, so the magnitude is formatted and
					// the sign is added back by hand.
					string temp = Tools.SecondsToMinutes( (uint)Math.Abs( response.NewSecondsValue ), true );
					if( response.NewSecondsValue < 0 )
						temp = "-" + temp;
					text += " " + temp;
				}

				return text;
			}
		}
		public override string DisplayName { get { return SimDesigner.Resources.Application.TimerVariableResponse_Timer; } }
		public UserDefinedVariable Variable
		{
			get { return variable; }
			// Picking a different variable resets the response: seconds come from the variable's
			// InitialValue, or 60 when it does not parse as a double, status becomes NoChange and
			// the action becomes an absolute set.
			set
			{
				if (variable == value)
					return;

				variable = value;
				if (variable == null)
					return;

				if (variable.Name != response.Id)
					response.Id = variable.Name;

				double seconds;
				if( Tools.TryParseDouble( variable.InitialValue, out seconds ) )
					response.NewSecondsValue = seconds;
				else
					response.NewSecondsValue = 60;

				// These fields are written directly, so the coupling in the RunningStatus and
				// SetType setters does not run here.
				response.RunningStatus = TimerStatusEnum.NoChange;
				response.SetType = SetTypeEnum.SET_ABSOLUTE;

				NotifyOfPropertyChange( () => SetType );
				NotifyOfPropertyChange(() => HasSetType);
				NotifyOfPropertyChange(() => RunningStatus);
				NotifyOfPropertyChange(() => Value);
				NotifyOfPropertyChange(() => DisplayName);
				NotifyOfPropertyChange(() => ValueText);
				NotifyOfPropertyChange(() => Variable);
			}
		}
		public TimerStatusEnum RunningStatus
		{
			get { return response.RunningStatus; }
			set
			{
				if( response.RunningStatus == value )
					return;
				response.RunningStatus = value;
				// Clearing the running status while no set action is active switches the set
				// action to Set, so the response still does something.
				if ((response.RunningStatus == TimerStatusEnum.NoChange) && (!response.IsValidSetType))
				{
					SetType = TimerOperationEnum.Set;
				}
				NotifyOfPropertyChange(() => RunningStatus);
				NotifyOfPropertyChange(() => ValueText);
			}
		}
		public List<TimerStatusEnum> RunningStatusItems { get { return Tools.GetNames<TimerStatusEnum>(); } }
		public TimerOperationEnum SetType
		{
			get
			{
				// An invalid set type shows as Unchanged no matter what SetType holds; an unknown
				// SetTypeEnum value throws.
				if( ! response.IsValidSetType )
					return TimerOperationEnum.Unchanged;
				if( response.SetType == SetTypeEnum.SET_ABSOLUTE )
					return TimerOperationEnum.Set;
				if( response.SetType == SetTypeEnum.SET_ADD)
					return TimerOperationEnum.Add;
				if (response.SetType == SetTypeEnum.SET_SUB)
					return TimerOperationEnum.Subtract;

				throw new Exception("TimerVariableResponse.SetType must be Set,Add, or Subtract");
			}
			set
			{
				// Unchanged clears both the set type and the seconds value, so Value then reads 0
				// and ValueText drops the time.
				if( value == TimerOperationEnum.Unchanged )
				{
					response.IsValidSetType = false;
					response.IsValidNewSecondsValue = false;
				}
				else
				{
					// The cast works by numeric value, so Set, Add and Subtract must share numbers
					// with SET_ABSOLUTE, SET_ADD and SET_SUB.
					response.SetType = (SetTypeEnum)value;

					if( ! response.IsValidNewSecondsValue )
					{
						// A missing seconds value is given 60 seconds so the chosen operation has
						// something to apply.
						response.NewSecondsValue = 60;
						NotifyOfPropertyChange( () => Value );
					}
				}
				// Removing the set action while the status is NoChange turns the status to START;
				// this goes through the RunningStatus setter so its notices fire.
				if (( response.RunningStatus == TimerStatusEnum.NoChange) && (!response.IsValidSetType))
				{
					RunningStatus = TimerStatusEnum.START;
				}

				NotifyOfPropertyChange( () => SetType );
				NotifyOfPropertyChange(() => HasSetType);
				NotifyOfPropertyChange( () => ValueText );
			}
		}
		public bool HasSetType { get { return SetType != TimerOperationEnum.Unchanged; } }
		public List<TimerOperationEnum> SetTypeItems { get { return Tools.GetNames<TimerOperationEnum>(); } }
		public double Value
		{
			get
			{
				// Reads 0 while no seconds value is stored, even if NewSecondsValue holds an old
				// number.
				if( ! response.IsValidNewSecondsValue )
					return 0;
                    return response.NewSecondsValue;
			}
			set
			{
				// An equal value skips the write only when it is already valid, so writing the
				// same number to an invalid value still stores it.
				if( response.IsValidNewSecondsValue && value == response.NewSecondsValue )
					return;

				response.NewSecondsValue = value;
				NotifyOfPropertyChange( () => Value );
				NotifyOfPropertyChange( () => ValueText );
			}
		}
		public List<UserDefinedVariable> VariableItems
		{
			get
			{
				// Built once and cached; only Float, Time, Timer and FixTimer variables can hold a
				// timer value, and a null source list gives an empty list.
				if (variableItems == null)
				{
					variableItems = new List<UserDefinedVariable>();
					if (userDefinedVariables != null)
					{
						foreach (var item in userDefinedVariables)
						{
							// Only double_, TIME, TIMER_UP and FixTimer variables are offered;
							// other types are left out.
							if ((item.Type == VariableTypeEnum.double_) || (item.Type == VariableTypeEnum.TIME) || (item.Type == VariableTypeEnum.TIMER_UP) || (item.Type == VariableTypeEnum.FixTimer))
							{
								variableItems.Add(new UserDefinedVariable(item));
							}
						}
					}
				}
				return variableItems;
			}
		}
		#endregion // Properties

		#region Commands
		/// <summary>
		/// A new command object is created on each read of the property.
		/// </summary>
		public ICommand EditCommand { get { return new DelegateCommand( (o) => { EditTimerVariableResponse(); } ); } }
		#endregion // Commands
	}
}
