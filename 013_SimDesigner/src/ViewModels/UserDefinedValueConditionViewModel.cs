/*
 * A view model for a condition that compares one of the scenario's user-defined variables with a
 * value, stored in the base class's SingleValueCondition. The variable list is built lazily from
 * Container.Scenario.UserDefinedVariables and wrapped in UserDefinedVariable objects.
 * SetupVariable picks the variable named by IdToTest, or else the first one, and seeds the value
 * from its initial value. Setting Variable writes the name back to IdToTest, limits operator and
 * value for choice variables, and refreshes the type flags the view binds to. The StringValue
 * setter checks input against the variable type before storing it.
 */
using Caliburn.Micro;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace SimDesigner.ViewModels {
	public class UserDefinedValueConditionViewModel:SingleValueConditionViewModel {
		public UserDefinedValueConditionViewModel(ConditionColumn container,AnyConditionType anyCondition):base(container,anyCondition) {
			SetupVariable();
		}

		public ICommand CheckVariables {
			get {
				// Each read of the property builds a fresh DelegateCommand.
				return new DelegateCommand(o => {
					DoCheckVariables();
				});
			}
		}

		/// <summary>
		/// With no variables, this opens the variable dialog and reruns SetupVariable only if the
		/// dialog was not cancelled. VariableItems rescans the scenario on that call because an
		/// empty list is always rebuilt.
		/// </summary>
		public void DoCheckVariables() {
			if(VariableItems.Count==0) {
				ClosedEventHandler dialogClosed=(sender,canceled) => {
					if(!canceled) {
						SetupVariable();
					}
				};
				ResourcesDialogViewModel.UserDefinedVariableDialog(Globals.Shell.GetScenario(),dialogClosed);
			} else {
				SetupVariable();
			}
		}
		private void						SetupVariable() {
			if(VariableItems==null) {
				return;
			}
			// With no stored name, the Variable setter is used, so the first variable's name is
			// written into IdToTest.
			if(string.IsNullOrEmpty(SingleValueCondition.IdToTest)) {
				if(VariableItems.Count>0) {
					Variable=VariableItems.First();
				}
			} else {
				foreach(UserDefinedVariable variable in VariableItems) {
					if(variable.Name==SingleValueCondition.IdToTest) {
						// The backing field is set directly, so a matching variable keeps the
						// stored value and operator instead of having them overwritten by the
						// setter's side effects.
						this.variable=variable;
						break;
					}
				}
				if(this.variable==null && VariableItems.Count>0) {
					Variable=VariableItems.First();
				}
			}
			if(StringValue.Length==0 && Variable!=null && Variable.InitialValue!=null) {
				StringValue=Variable.InitialValue;
			}
		}

		private UserDefinedVariable			variable;
		public UserDefinedVariable			Variable {
			get {
				return variable;
			}
			set {
				if(this.variable==value) {
					return;
				}
				this.variable=value;
				if(variable.Name!=SingleValueCondition.IdToTest) {
					SingleValueCondition.IdToTest=variable.Name;
				}
				NotifyOfPropertyChange(() => ChoiceItems);
				// Any change of variable replaces the value with the new variable's initial value,
				// when one is valid.
				if(variable.InitialValue!=null) {
					StringValue=variable.InitialValue;
				}
				// Choice variables allow only EQUAL and NOT_EQUAL. A value outside the list falls
				// back to the first entry; for example, allowed values low and high with value 5
				// give low. Index 0 exists because HasAllowedValues requires a non-empty
				// collection.
				if(variable.HasAllowedValues) {
					if(TestOperator!=ConditionOperatorEnum.EQUAL && TestOperator!=ConditionOperatorEnum.NOT_EQUAL) {
						TestOperator=ConditionOperatorEnum.EQUAL;
					}
					if(!variable.AllowedValues.Contains(StringValue)) {
						StringValue=variable.AllowedValues[0];
					}
				}
				// These derived properties all read the variable field, so each one is
				// re-notified.
				NotifyOfPropertyChange(() => VariableItems);
				NotifyOfPropertyChange(() => Variable);
				NotifyOfPropertyChange(() => VariableTypeText);
				NotifyOfPropertyChange(() => IsNumericType);
				NotifyOfPropertyChange(() => IsChoiceType);
				NotifyOfPropertyChange(() => IsStringType);
				NotifyOfPropertyChange(() => IsBoolType);
				NotifyOfPropertyChange(() => IsBoolTrue);
				NotifyOfPropertyChange(() => IsBoolFalse);
				NotifyOfPropertyChange(() => FullDescription);
			}
		}

		/// <summary>
		/// The three typed flags return false whenever allowed values exist, so a choice variable
		/// reports only IsChoiceType.
		/// </summary>
		public bool							IsStringType {
			get {
				if(variable==null) {
					return false;
				}
				if(variable.HasAllowedValues) {
					return false;
				}
				return variable.Type==VariableTypeEnum.string_ || variable.Type==VariableTypeEnum.Language;
			}
		}
		public bool							IsChoiceType {
			get {
				if(variable==null) {
					return false;
				}
				return variable.HasAllowedValues;
			}
		}
		public List<string>					ChoiceItems {
			get {
				if(variable==null) {
					return new List<string>();
				}
				return variable.AllowedValues;
			}
		}
		public bool							IsBoolType {
			get {
				if(variable==null) {
					return false;
				}
				if(variable.HasAllowedValues) {
					return false;
				}
				return variable.Type==VariableTypeEnum.bool_;
			}
		}
		public bool							IsNumericType {
			get {
				if(variable==null) {
					return false;
				}
				if(variable.HasAllowedValues) {
					return false;
				}
				// Expression and Date also count as numeric. Every numeric type except int_ is
				// parsed as a double in the StringValue setter.
				return variable.Type==VariableTypeEnum.int_ || variable.Type==VariableTypeEnum.Decimal ||
					variable.Type==VariableTypeEnum.Expression || variable.Type==VariableTypeEnum.Date;
			}
		}
		/// <summary>
		/// Boolean.TryParse ignores case and yields false on failure, so any unparsable text reads
		/// as false. Both bool flags are false while no variable is selected.
		/// </summary>
		public bool							IsBoolTrue {
			get {
				if(variable==null) {
					return false;
				}
				bool value=false;
				Boolean.TryParse(StringValue,out value);
				return value;
			}
			set {
				StringValue=value.ToString().ToLower();
			}
		}
		public bool							IsBoolFalse {
			get {
				if(variable==null) {
					return false;
				}
				return !IsBoolTrue;
			}
			set {
				StringValue=(!value).ToString().ToLower();
			}
		}
		public List<ConditionOperatorEnum>	TestOperatorChoiceItems {
			get {
				return new List<ConditionOperatorEnum> { ConditionOperatorEnum.EQUAL,ConditionOperatorEnum.NOT_EQUAL };
			}
		}
		
		public string						StringValue {
			get {
				// Decimal values are shown after re-formatting the parsed double with
				// double.ToString(). Other types return the stored text unchanged.
				if(variable!=null && variable.Type==VariableTypeEnum.Decimal && Tools.TryParseDouble(SingleValueCondition.StringValue,out double value)) {
					return value.ToString();
				}
				return SingleValueCondition.StringValue;
			}
			set {
				// Assigning the current value skips validation and notification.
				if(SingleValueCondition.StringValue!=value) {
					// IsStringType is false when no variable is selected, so an empty value is
					// rejected in that case as well.
					if(!IsStringType && string.IsNullOrEmpty(value)) {
						throw new ValidationException(Application.Validation_ValueMustNotBeEmpty);
					}
					// Any '{' sends the value to the bracket check instead of the type check, so
					// text such as {x}+1 is accepted for an int variable.
					if(value.Count(c => c=='{')>0) {
						//Validity check of string when expression with brackets
						if(!IsValidExpressionString(value)) {
							throw new ValidationException(Application.Validation_InvalidExpression);
						}
					} else if(IsNumericType) {
						if(variable.Type==VariableTypeEnum.int_) {
							if(!Int32.TryParse(value,out int ivalue)) {
								throw new ValidationException(Application.Validation_ValueMustBeIntegerValue);
							}
						} else {
							//Recorder may convert 0.5 into ',5', hence the replacement here.
							if(value.Contains(",") && !value.Contains("(") && !value.Contains(")")) {
								// The comma is replaced only when there are no parentheses; for
								// example, ,5 becomes .5. The stored text is the replaced one.
								value=value.Replace(',','.');
							}
							if(!Tools.TryParseDouble(value,out double dvalue)) {
								throw new ValidationException(Application.Validation_ValueMustBeNumericValue);
							}
						}
					}
					SingleValueCondition.StringValue=value;
					NotifyOfPropertyChange(() => StringValue);
				}
			}
		}

		/// <summary>
		/// Each bracket kind is counted on its own. Closing more than have been opened fails at
		/// once, and all counts must be zero at the end. Kinds are not matched against each other,
		/// so ({)} returns true.
		/// </summary>
		private bool IsValidExpressionString(string expression) {
			int curlyCount=0;
			int parenthesesCount=0;
			int bracketCount=0;
			foreach(char c in expression) {
				switch(c) {
					case '(':
						parenthesesCount++;
						break;
					case ')':
						if(--parenthesesCount<0) {
							return false; // unbalanced parentheses
						}
						break;
					case '{':
						curlyCount++;
						break;
					case '}':
						if(--curlyCount<0) {
							return false; // unbalanced braces
						}
						break;
					case '[':
						bracketCount++;
						break;
					case ']':
						if(--bracketCount<0) {
							return false; // unbalanced brackets
						}
						break;
				}
			}
			return parenthesesCount==0 && curlyCount==0 && bracketCount==0; // check that they all balance out
		}

		public string				VariableTypeText {
			get {
				if(variable != null) {
					return Localization.TranslateEnum(variable.Type);
				} else {
					return "-";
				}
			}
		}

		private List<UserDefinedVariable> variableItems;
		public List<UserDefinedVariable>	VariableItems {
			get {
				// A null or empty cache is rebuilt on every read, so variables added later are
				// picked up. Expression and Date definitions are left out of the list.
				if(variableItems==null || variableItems.Count==0) {
					variableItems=new List<UserDefinedVariable>();
					if(Container.Scenario.UserDefinedVariables!=null) {
						foreach(VariableDefinitionType variable in Container.Scenario.UserDefinedVariables) {
							if(variable.Type!=VariableTypeEnum.Expression && variable.Type!=VariableTypeEnum.Date) {
								variableItems.Add(new UserDefinedVariable(variable));
							}
						}
					}
				}
				return variableItems;
			}
		}

		/// <summary>
		/// Always reads 1, matching the lower bound that MustBeTrueFor_Seconds enforces.
		/// Assignments are discarded.
		/// </summary>
		public int							Minimum {
			get {
				return 1;
			}
			set {

			}
		}
		/// <summary>
		/// A duration of zero means the option is off. Turning it on sets one second only if the
		/// duration is zero, and turning it off resets the duration to zero.
		/// </summary>
		public bool							IsTrueForXSeconds {
			get {
				return SingleValueCondition.MustBeTrueFor_Seconds!=0;
			}
			set {
				if(value) {
					if(SingleValueCondition.MustBeTrueFor_Seconds<=0) {
						SingleValueCondition.MustBeTrueFor_Seconds=1;
						NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
					}
				} else {
					if(SingleValueCondition.MustBeTrueFor_Seconds>0) {
						SingleValueCondition.MustBeTrueFor_Seconds=0;
						NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
					}
				}
				NotifyOfPropertyChange(() => IsTrueForXSeconds);
			}
		}
		public uint							MustBeTrueFor_Seconds {
			get {
				return SingleValueCondition.MustBeTrueFor_Seconds;
			}
			set {
				if(SingleValueCondition.MustBeTrueFor_Seconds==value) {
					return;
				}
				// Zero cannot be set through this property. Switching the duration off goes
				// through IsTrueForXSeconds.
				if(value<1) {
					throw new ValidationException(Application.Validation_ValueMustBeOneOrLarger);
				}
				SingleValueCondition.MustBeTrueFor_Seconds=value;
				NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
				NotifyOfPropertyChange(() => IsTrueForXSeconds);
			}
		}

		public override string				DefaultDescription {
			get {
				// The event id is the special-event prefix joined with the enum member's name.
				return Localization.TranslateEventId(IdPrefix.ZalrevelEventSpecial+SpecialEventId.TestUserDefinedVariable.ToString());
			}
		}
		/// <summary>
		/// The description is built as variable, operator and value, then the base description
		/// after "; " if it is not blank, then the duration clause when that option is on.
		/// </summary>
		public override string FullDescription {
			get {
				if(variable==null) {
					return "Variable not set";
				}
				string result=String.Format(Application.UserDefinedValueConditionViewModel_Variable_1_is_2_3,
					variable.Name,Localization.TranslateEnum(TestOperator),StringValue);
				string presult=base.FullDescription;
				if(!string.IsNullOrWhiteSpace(presult)) {
					result+="; "+presult;
				}
				if(IsTrueForXSeconds) {
					result+="; "+String.Format(Application.EventValueConditionViewModel_IsTrueFor_1_InThisState,
						Tools.SecondsToMinutes(MustBeTrueFor_Seconds,true));
				}
				return result;
			}
		}
	}

	/// <summary>
	/// Wraps a VariableDefinitionType and exposes its name, type, checked initial value and allowed
	/// values.
	/// </summary>
	public class UserDefinedVariable:PropertyChangedBase {
		public UserDefinedVariable(VariableDefinitionType var) {
			this.var=var;
		}

		private VariableDefinitionType var;
		public override string ToString() {
			return var.Name.PrimitiveValue;
		}
		public string InitialValue {
			get {
				// Returns null for an invalid initial value, so callers skip seeding the
				// condition's value.
				if(!var.IsValidInitialValue) {
					return null;
				}
				return var.InitialValue;
			}
		}
		public VariableTypeEnum Type {
			get {
				return var.Type;
			}
		}
		public bool HasAllowedValues {
			get {
				// A null collection and an empty collection both mean the variable has no choices.
				return var.AllowedValues!=null && var.AllowedValues.AllowedValueCol.Count>0;
			}
		}
		/// <summary>
		/// Returns a new copy on each call, so changing the list does not change the definition.
		/// </summary>
		public List<string> AllowedValues {
			get {
				List<string> result=new List<string>();
				if(var.AllowedValues==null) {
					return result;
				}
				foreach(string val in var.AllowedValues.AllowedValueCol) {
					result.Add(val);
				}
				return result;
			}
		}
		public string Name {
			get {
				return var.Name.PrimitiveValue;
			}
		}
		public VariableDefinitionType GetWrappedVariable() {
			return var;
		}
	}
}
