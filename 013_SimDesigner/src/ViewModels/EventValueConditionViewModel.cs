/*
 * Edits one scenario condition on an event that carries a value, letting the designer test whether
 * the event occurred, how often it occurred, or what value it has, and turns that choice back into
 * a scenario condition object. The constructor sorts the event by its runtime type and reads
 * whichever of four condition kinds the AnyConditionType holds. It then decodes the stored string
 * into a ValueChoice, an operator and, for strings in braces, a referenced response, event or user
 * variable. After that, UI bindings change StringValue, TestOperator and the shared condition
 * object, and the property setters call into each other and raise change notifications.
 * GetAnyCondition writes these values into the held AnyConditionType and, when the test mode needs
 * a different condition kind, builds a new one that copies the shared timing fields.
 */
using Caliburn.Micro;
using FeatureServices.Services;
using Zalrevel.ManikinCapabilitiesHelper;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// Works with the inherited TestOperator, IsNthTime, Container, AnyCondition and IdToTest,
	/// reading and writing them alongside its own state.
	/// </summary>
	public class EventValueConditionViewModel : SimpleConditionViewModel
	{
		/// <summary>
		/// Sentinel stored in StringValue when the value is worked out during the simulation rather
		/// than fixed at design time. GetChoice passes it through unchanged, and FullDescription
		/// gives it its own wording instead of showing it.
		/// </summary>
		private const string EvalLaterMark = "❌";

		/// <summary>
		/// The condition object being edited in place, which is whichever of the four kinds the
		/// constructor found. IsTrueForXSeconds and MustBeTrueFor_Seconds read and write it
		/// directly, and GetAnyCondition copies its shared timing fields into any new condition it
		/// builds.
		/// </summary>
		private ISimpleConditionType condition = null;

		private ViewItem viewItem;
		private TestOnEnum testOn;

		/// <summary>
		/// Event name with its prefix removed, shown by ConditionTypeName for unset events. It
		/// stays null for every other event.
		/// </summary>
		private string eventNameToUnset;

		/// <summary>
		/// Mirrors whether stringValue equals the marker.
		/// </summary>
		private bool isEvalLater = false;
		/// <summary>
		/// Value restored when IsEvalLater is switched off. It starts as the enum value flagged for
		/// preselection, if there is one.
		/// </summary>
		private string savedStringValue;

		/// <summary>
		/// Enum values of the event in library order, filled once by the constructor. It stays
		/// empty for events that are not enums.
		/// </summary>
		private List<string> choices = new List<string>();
		private string stringValue = "";
		private ValueChoiceEnum valueChoice;

		/// <summary>
		/// Unset events show a formatted text naming the event to unset. Every other event shows
		/// the condition name followed by the translated value event kind in parentheses.
		/// </summary>
		public override string ConditionTypeName
		{
			get
			{
				if (IsUnsetEvent)
				{
					return string.Format(Resources.Application.EventValueConditionViewModel_UnsetEventDescription_1, eventNameToUnset);
				}
				return Resources.Application.ConditionName_ValueEventCondition + " (" + Localization.TranslateEnum(ValueEvent, false) + ")";
			}
		}

		public ValueEventEnum ValueEvent { get; private set; }

		public string AnyValueText
		{
			get
			{
				// Boolean events get their own wording for the any-value and no-value options.
				return ValueEvent == ValueEventEnum.Boolean ? Resources.Application.EventValueConditionViewModel_AnyValue_BoolEvent : Resources.Application.EventValueConditionViewModel_AnyValue;
			}
		}

		public string NoValueText
		{
			get
			{
				return ValueEvent == ValueEventEnum.Boolean ? Resources.Application.EventValueConditionViewModel_NoValue_BoolEvent : Resources.Application.EventValueConditionViewModel_NoValue;
			}
		}

		public override string FullDescription
		{
			get
			{
				// A blank or whitespace StringValue is shown as the localized empty-string text
				// rather than as nothing.
				var value = string.IsNullOrWhiteSpace(StringValue) ? Resources.Application.EventValueConditionViewModel_TheEmptyString : StringValue;
				var result = new List<string>();
				// The value parts appear only when the event value is tested. For occurrence and
				// count tests, the result holds at most the base description.
				if (this.TestOn == TestOnEnum.EventValue)
				{
					if (this.ValueChoice == ValueChoiceEnum.AnyValue)
					{
						result.Add(Resources.Application.EventValueConditionViewModel_IsOngoing);
					}
					else if (this.ValueChoice == ValueChoiceEnum.NoValue)
					{
						result.Add(Resources.Application.EventValueConditionViewModel_IsNotOngoing);
					}
					else if (this.ValueChoice == ValueChoiceEnum.SpecifiedValue)
					{
						// The marker text itself is never shown. Only EQUAL gets the eval-later
						// wording, and any other operator gets the negated wording.
						if (StringValue == EvalLaterMark)
						{
							if (this.TestOperator == ConditionOperatorEnum.EQUAL)
							{
								result.Add(Resources.Application.EventValueConditionViewModel_TheEvalLaterString);
							}
							else
							{
								result.Add(Resources.Application.EventValueConditionViewModel_TheNotEvalLaterString);
							}
						}
						else
						{
							// Enum events show the translated enum entry for IdToTest and the
							// value, with contains or does-not-contain wording. Strings quote the
							// raw value with equals or not-equals. Numbers and booleans use the
							// full operator, so an integer event with EQUAL and value 5 reads as
							// the value text, the translated EQUAL, then 5.
							if (ValueEvent == ValueEventEnum.EnumMultiple || ValueEvent == ValueEventEnum.EnumSingle)
							{
								result.Add(string.Format("{0} {1} '{2}'", Resources.Application.EventValueConditionViewModel_Value, Localization.TranslateEnum(ContainsOrNot, false), Localization.TranslateEventEnum(IdToTest, value, false)));
							}
							else if (ValueEvent == ValueEventEnum.String)
							{
								result.Add(string.Format("{0} {1} '{2}'", Resources.Application.EventValueConditionViewModel_Value, Localization.TranslateEnum(EqualsOrNot, false), value));
							}
							else
							{
								result.Add(string.Format("{0} {1} {2}", Resources.Application.EventValueConditionViewModel_Value, Localization.TranslateEnum(this.TestOperator, false), value));
							}
						}
					}
					else if (this.ValueChoice == ValueChoiceEnum.UserDefinedVariable)
					{
						// The value here is the variable name in braces, exactly as stored in
						// StringValue.
						result.Add(string.Format("{0} {1} {2}", Resources.Application.EventValueConditionViewModel_Value, Localization.TranslateEnum(this.TestOperator, false), value));
					}
					else if (this.ValueChoice == ValueChoiceEnum.Response)
					{
						// Shows the chosen response's display name in braces rather than the
						// stored id string.
						var paramString = ParamValueToCompare == null ? Resources.Application.EventValueConditionViewModel_TheEmptyString : ParamValueToCompare.DisplayName;
						paramString = "{" + paramString + "}";
						result.Add(string.Format("{0} {1} {2}", Resources.Application.EventValueConditionViewModel_Value, Localization.TranslateEnum(this.TestOperator, false), paramString));
					}
					else if (this.ValueChoice == ValueChoiceEnum.Event)
					{
						// Shows the referenced event's name in braces, or the empty-string text
						// when no event is selected.
						var paramString = EventToCompare == null ? Resources.Application.EventValueConditionViewModel_TheEmptyString : EventToCompare.Name;
						paramString = "{" + paramString + "}";
						result.Add(string.Format("{0} {1} {2}", Resources.Application.EventValueConditionViewModel_Value, Localization.TranslateEnum(this.TestOperator, false),paramString));
					}
					else if (this.ValueChoice == ValueChoiceEnum.TestOnCount)
					{
						// The count is compared with the same TestOperator, shown through
						// Comparison.
						result.Add(string.Format(Resources.Application.EventValueConditionViewModel_RegisteredWith_1_2_Values, Localization.TranslateEnum(Comparison, false), value));
					}

					// Added after the value part and only inside the EventValue branch, so
					// occurrence and count tests never mention a duration.
					if (IsTrueForXSeconds)
					{
						result.Add(string.Format(Resources.Application.EventValueConditionViewModel_IsTrueFor_1_InThisState, Tools.SecondsToMinutes(MustBeTrueFor_Seconds, true)));
					}
				}

				// The base description always comes last and is skipped when blank, and all parts
				// are joined with semicolons.
				var additional = base.FullDescription;
				if (!string.IsNullOrWhiteSpace(additional))
				{
					result.Add(additional);
				}

				return string.Join(";", result.ToArray());
			}
		}

		/// <summary>
		/// Maps the event's runtime type to ValueEventEnum, and enum events split on AllowMultiple.
		/// Null and unrecognised types throw, so construction fails for an event type this method
		/// does not list.
		/// </summary>
		private static ValueEventEnum ConvertValueEvent(IValueEventType valueEvent)
		{
			if (valueEvent == null)
			{
				throw new Exception("ConvertValueEvent must get an IValueEventType which is not null");
			}
			if (valueEvent is BoolEventType)
			{
				return ValueEventEnum.Boolean;
			}
			if (valueEvent is IntEventType)
			{
				return ValueEventEnum.Integer;
			}
			if (valueEvent is DoubleEventType)
			{
				return ValueEventEnum.Double;
			}
			if (valueEvent is EnumEventType enumEvent)
			{
				return enumEvent.AllowMultiple ? ValueEventEnum.EnumMultiple : ValueEventEnum.EnumSingle;
			}
			if (valueEvent is StringEventType)
			{
				return ValueEventEnum.String;
			}
			throw new Exception("EventValueConditionViewModel did not parse all ValueEventEnum's");
		}

		public bool IsUnsetEvent { get; private set; }

		/// <summary>
		/// Changing the mode resets ValueChoice to AnyValue, whose setter clears StringValue, sets
		/// NOT_EQUAL and clears IsNthTime. Count then sets IsNthTime back to true, so these two
		/// steps must stay in this order.
		/// </summary>
		public TestOnEnum TestOn
		{
			get { return testOn; }
			set
			{
				if (testOn == value)
				{
					return;
				}

				testOn = value;

				ValueChoice = ValueChoiceEnum.AnyValue; // Just reset it, will be OK later

				if (testOn == TestOnEnum.Count)
				{
					IsNthTime = true;
				}

				NotifyOfPropertyChange(() => TestOn);
			}
		}

		public List<string> Choices
		{
			get { return choices; }
		}

		public int ChoicesCount
		{
			get { return choices.Count; }
		}

		/// <summary>
		/// Normalises a stored enum value. The marker passes through even when there are no
		/// choices, an empty list gives null, a known choice is kept, and a missing or unknown
		/// value falls back to the first choice. For example, choices A and B with value C give A.
		/// </summary>
		private static string GetChoice(List<string> choices, string choice)
		{
			if (choice == EvalLaterMark)
				return choice;

			if (choices.Count == 0)
				return null;

			if (!string.IsNullOrEmpty(choice))
			{
				var index = choices.IndexOf(choice);
				if (index != -1)
				{
					return choices[index];
				}
			}
			return choices.First();
		}

		/// <summary>
		/// Order matters here. ValueEvent must be set before the response items are filtered by it,
		/// and choices must be filled before GetChoice runs. The field assignments below bypass the
		/// property setters so that loading does not trigger their resets.
		/// </summary>
		public EventValueConditionViewModel(ConditionColumn container, AnyConditionType anyCondition, ViewItem viewItem) :
			base(container, anyCondition)
		{
			this.viewItem = viewItem;
			IValueEventType valueEvent = viewItem.ValueEvent;
			ValueEvent = ConvertValueEvent(valueEvent);
			
			// Check if this is an unset event
			if (valueEvent.UnsetEvent != null && valueEvent.UnsetEvent.ShowMainEvent == false)
			{
				// This is an unset event
				IsUnsetEvent = true;

				// For unset events, the event's own id is looked up through FindEventName, and the
				// result has its prefix removed for display.
				string unsetEventId = valueEvent.Id;
				string eventId = FindEventName(unsetEventId);

				eventNameToUnset = IdPrefix.RemovePrefix(eventId);
				NotifyOfPropertyChange(() => ConditionTypeName);
			}
			else
			{
				IsUnsetEvent = false;
			}

			// Builds the response list and preselects the first matching response, whose setter
			// writes StringValue. The stringValue assignment further down must come after this
			// call so that it overwrites that value.
			SetupParamValueItems();
			UpdateParamValueItems();

			// Find enum choices
			if (viewItem.ValueEvent is EnumEventType enumType)
			{
				// When several values are flagged for preselection, the last one wins.
				foreach (var e in enumType.EnumValueCol)
				{
					choices.Add(e.PrimitiveValue);
					if (e.IsValidPreselectInView && e.PreselectInView)
					{
						savedStringValue = e.PrimitiveValue;
					}
				}
				// An enum event with no values throws, so construction never continues with an
				// empty choice list for an enum.
				if (choices.Count == 0)
				{
					throw new Exception(string.Format("There were no enum values for event id = '{0}' in the event library", enumType.Id));
				}
			}

			// Defaults for plain and count conditions, where the inherited IsNthTime decides
			// between Count and Occurrence.
			valueChoice = ValueChoiceEnum.AnyValue;
			testOn = IsNthTime ? TestOnEnum.Count : TestOnEnum.Occurrence;
			stringValue = "";
			if (anyCondition.EventCondition != null)
			{
				this.condition = anyCondition.EventCondition;
				// Setting this to false sets MustBeTrueFor_Seconds on the condition just stored to
				// 0. It needs condition to be assigned first, because the setter reads it.
				IsTrueForXSeconds = false;
			}
			else if (anyCondition.EventCountCondition != null)
			{
				this.condition = anyCondition.EventCountCondition;
				IsTrueForXSeconds = false;
			}
			else if (anyCondition.EventValueCondition != null)
			{
				// An empty value with EQUAL means NoValue. An empty value with any other operator
				// means AnyValue, and the operator is changed to NOT_EQUAL.
				this.TestOperator = anyCondition.EventValueCondition.TestOperator;
				this.condition = anyCondition.EventValueCondition;

				this.testOn = TestOnEnum.EventValue;
				this.stringValue = anyCondition.EventValueCondition.StringValue;
				if (string.IsNullOrEmpty(stringValue))
				{
					if (this.TestOperator == ConditionOperatorEnum.EQUAL)
					{
						this.valueChoice = ValueChoiceEnum.NoValue;
					}
					else
					{
						this.valueChoice = ValueChoiceEnum.AnyValue;
						this.TestOperator = ConditionOperatorEnum.NOT_EQUAL;
					}
				}
				else if (stringValue.StartsWith("{") && stringValue.EndsWith("}"))
				{
					// Strips the braces and sorts by prefix: Zalrevel.Response selects a response,
					// Zalrevel.Event or Custom.Event selects an event, and anything else selects a
					// user variable. For example, {Pulse} with no known prefix becomes
					// UserDefinedVariable looking for a variable named Pulse.
					var val = stringValue.Substring(1, stringValue.Length - 2);
					if (val.StartsWith("Zalrevel.Response"))
					{
						this.valueChoice = ValueChoiceEnum.Response;

						// Searches the full, unfiltered response list using the same id-to-string
						// conversion that ParamValueToCompare writes, and the last match wins.
						// With no match, the response preselected earlier stays selected while
						// stringValue keeps the stored text.
						foreach (var para in vitalSignsAndAdditionalSymptoms)
						{
							if (Enumerations.AllResponsesEnumToString(para.Id) == val)
							{
								ParamValueToCompare = para;
							}
						}
					}
					else if (val.StartsWith("Zalrevel.Event") || val.StartsWith("Custom.Event"))
					{
						this.valueChoice = ValueChoiceEnum.Event;

						// Searches all scenario events, not only those of a matching type. With no
						// match, EventToCompare stays null.
						foreach(var eve in ScenarioEventItems)
						{
							if (eve.EventId == val)
							{
								EventToCompare = eve;
							}
						}
					}
					else
					{
						this.valueChoice = ValueChoiceEnum.UserDefinedVariable;

						// VariableItems leaves out Decimal and Duration variables, so such a name
						// finds no match and VariableToCompare stays null.
						foreach (var uv in VariableItems)
						{
							if (uv.Name == val)
							{
								VariableToCompare = uv;
							}
						}
					}
				}
				else
				{
					this.valueChoice = ValueChoiceEnum.SpecifiedValue;

					// Only single-choice enums are normalised to a known choice here. Multi-choice
					// enums and other types keep the stored string as it is.
					if (ValueEvent == ValueEventEnum.EnumSingle)
					{
						stringValue = GetChoice(this.choices, this.stringValue);
					}
				}
			}
			else if (anyCondition.EventValueSetCondition != null)
			{
				// Uses the same empty-value rule as above. A non-empty value with TestIfContains
				// set is a contained value checked through GetChoice; otherwise the stored string
				// is a count of values.
				this.TestOperator = anyCondition.EventValueSetCondition.TestOperator;
				this.condition = anyCondition.EventValueSetCondition;
				this.testOn = TestOnEnum.EventValue;
				this.stringValue = anyCondition.EventValueSetCondition.StringValue;
				if (string.IsNullOrEmpty(this.stringValue))
				{
					if (this.TestOperator == ConditionOperatorEnum.EQUAL)
					{
						this.valueChoice = ValueChoiceEnum.NoValue;
					}
					else
					{
						this.valueChoice = ValueChoiceEnum.AnyValue;
						this.TestOperator = ConditionOperatorEnum.NOT_EQUAL;
					}
				}
				else
				{
					if (anyCondition.EventValueSetCondition.TestIfContains)
					{
						this.valueChoice = ValueChoiceEnum.SpecifiedValue;
						this.stringValue = GetChoice(this.choices, this.stringValue);
					}
					else
					{
						this.valueChoice = ValueChoiceEnum.TestOnCount;
					}
				}
			}
			else
			{
				throw new ArgumentException("ValueEventCondition must have either an EventCondition, EventCountCondition, EventValueCondition, or an EventValueSetCondition as argument");
			}

			// Automatically set IsEvalLater according to stringValue
			this.isEvalLater = this.stringValue == EvalLaterMark;

			// Takes range, step and decimal places from the view item's double or integer event
			// definition, or uses fixed defaults.
			UpdateNumericRange();

			// Is only needed during initialization
			vitalSignsAndAdditionalSymptoms = null;
		}

		public string StringValue
		{
			get { return stringValue; }
			set
			{
				if (stringValue == value)
				{
					return;
				}

				// Null is stored as the empty string, and an unchanged value returns early without
				// any notification.
				if (value == null)
				{
					stringValue = "";
				}
				else
				{
					stringValue = value;
				}

				// Keeps IsEvalLater in step with the marker. The field is set directly so that
				// the saved value is not written back over the new one.
				if (isEvalLater != (stringValue == EvalLaterMark))
				{
					isEvalLater = stringValue == EvalLaterMark;
					NotifyOfPropertyChange(() => IsEvalLater);
				}

				NotifyOfPropertyChange(() => StringValue);
			}
		}

		/// <summary>
		/// True for every choice except TestOnCount. This matches the constructor, which reads a
		/// false TestIfContains back as a count.
		/// </summary>
		private bool TestIfContains
		{
			get { return ValueChoice != ValueChoiceEnum.TestOnCount; }
		}

		/// <summary>
		/// Runs the base write first, then copies the value and operator into whichever value
		/// condition kinds the held AnyConditionType already has. GetAnyCondition calls it first,
		/// so the held condition is current even when a new one is returned.
		/// </summary>
		private void FlushToAnyCondition()
		{
			base.FlushToAnyCondition();

			if (AnyCondition.EventValueSetCondition != null)
			{
				AnyCondition.EventValueSetCondition.StringValue = stringValue;
				AnyCondition.EventValueSetCondition.TestOperator = TestOperator;
				AnyCondition.EventValueSetCondition.TestIfContains = TestIfContains;
			}

			if (AnyCondition.EventValueCondition != null)
			{
				AnyCondition.EventValueCondition.StringValue = stringValue;
				AnyCondition.EventValueCondition.TestOperator = TestOperator;
			}
		}

		/// <summary>
		/// Returns a new AnyConditionType only when the test mode needs a condition kind the held
		/// one lacks. Multi-choice enums need a set condition, other value tests need a
		/// single-value one, and occurrence tests need a plain event condition. For example, a
		/// plain EventCondition switched to EventValue on an integer event gives a new
		/// SingleValueConditionType that keeps the timeout and timer fields.
		/// </summary>
		public override AnyConditionType GetAnyCondition()
		{
			FlushToAnyCondition();

			if (this.testOn == TestOnEnum.EventValue)
			{
				if (ValueEvent == ValueEventEnum.EnumMultiple)
				{
					if (AnyCondition.EventValueSetCondition == null)
					{
						return new AnyConditionType
						{
							EventValueSetCondition = new ValueSetConditionType
							{
								NextExecutionElementStorageId = Container.NextId,
								TrueWhen = this.condition.TrueWhen,
								Timeout_Seconds = this.condition.Timeout_Seconds,
								IdToTest = this.condition.IdToTest,
								TypeOfTimeout = this.condition.TypeOfTimeout,
								TimerId = this.condition.TimerId,
								MustBeTrueFor_Seconds = this.condition.MustBeTrueFor_Seconds,
								StringValue = stringValue,
								TestOperator = TestOperator,
								TestIfContains = this.TestIfContains,
							}
						};
					}
				}
				else
				{
					if (AnyCondition.EventValueCondition == null)
					{
						return new AnyConditionType
						{
							EventValueCondition = new SingleValueConditionType
							{
								NextExecutionElementStorageId =
									Container
										.NextId, // Needed, because container then knows what the next condition is and it can be replaced
								TrueWhen = this.condition.TrueWhen,
								Timeout_Seconds = this.condition.Timeout_Seconds,
								IdToTest = this.condition.IdToTest,
								TypeOfTimeout = this.condition.TypeOfTimeout,
								TimerId = this.condition.TimerId,
								MustBeTrueFor_Seconds = this.condition.MustBeTrueFor_Seconds,
								StringValue = stringValue,
								TestOperator = TestOperator,
							}
						};
					}
				}
			}
			else if (this.testOn == TestOnEnum.Occurrence ||
				this.testOn == TestOnEnum.Count)
			{
				// Count tests, and occurrence tests with IsNthTime set, fall through to the base
				// result.
				if (!IsNthTime &&
					AnyCondition.EventCondition == null)
				{
					return new AnyConditionType
					{
						EventCondition = new SimpleConditionType
						{
							NextExecutionElementStorageId = Container.NextId,
							TrueWhen = this.condition.TrueWhen,
							Timeout_Seconds = this.condition.Timeout_Seconds,
							IdToTest = this.condition.IdToTest,
							TypeOfTimeout = this.condition.TypeOfTimeout,
							TimerId = this.condition.TimerId,
							MustBeTrueFor_Seconds = this.condition.MustBeTrueFor_Seconds
						}
					};
				}
			}
			return base.GetAnyCondition();
		}

		/// <summary>
		/// Switching on saves the current value and stores the marker, and switching off restores
		/// the saved value. Because isEvalLater is already updated, the StringValue setter neither
		/// notifies again nor overwrites the saved value. For example, value 5 becomes the marker
		/// when switched on and returns to 5 when switched off.
		/// </summary>
		public bool IsEvalLater
		{
			get { return isEvalLater; }
			set
			{
				if (isEvalLater == value)
				{
					return;
				}

				isEvalLater = value;
				if (isEvalLater)
				{
					this.savedStringValue = this.StringValue;
					StringValue = EvalLaterMark; // Magic value used to denote that value is calculated during simulation and not before
				}
				else
				{
					StringValue = this.savedStringValue;
				}
				NotifyOfPropertyChange(() => IsEvalLater);
			}
		}

		/// <summary>
		/// There is no equality guard, so setting the same choice again reapplies its defaults.
		/// Each choice resets the value and operator to a starting state, while TestOnCount keeps
		/// IsNthTime and the operator and sets the count to 1.
		/// </summary>
		public ValueChoiceEnum ValueChoice
		{
			get { return valueChoice; }
			set
			{
				valueChoice = value;

				NotifyOfPropertyChange(() => ValueChoice);

				switch (valueChoice)
				{
					case ValueChoiceEnum.NoValue:
						IsNthTime = false;
						StringValue = "";
						TestOperator = ConditionOperatorEnum.EQUAL;
						break;

					case ValueChoiceEnum.AnyValue:
						IsNthTime = false;
						StringValue = "";
						TestOperator = ConditionOperatorEnum.NOT_EQUAL;
						break;

					case ValueChoiceEnum.SpecifiedValue:
						IsNthTime = false;
						if (ValueEvent == ValueEventEnum.EnumMultiple ||
							ValueEvent == ValueEventEnum.EnumSingle)
						{
							// Enums start at their first choice. Doubles and integers start at the
							// preselected default, but take MinValue when the default is not above
							// it, so a minimum of 10 with default 0 gives 10.
							this.StringValue = choices.Count > 0 ? choices.First() : "";
						}
						else if (ValueEvent == ValueEventEnum.Double || ValueEvent == ValueEventEnum.Integer)
						{
							this.NumericValue = DefaultNumericValue > MinValue ? DefaultNumericValue : MinValue;
						}
						TestOperator = ConditionOperatorEnum.EQUAL;
						break;

					case ValueChoiceEnum.TestOnCount:
						// NumericValue writes StringValue through Tools.ToUnifiedFormat, so the
						// count is stored as text.
						this.NumericValue = 1;
						break;

					case ValueChoiceEnum.UserDefinedVariable:
						IsNthTime = false;
						StringValue = "";
						TestOperator = ConditionOperatorEnum.EQUAL;
						break;

					case ValueChoiceEnum.Response:
						IsNthTime = false;
						StringValue = "";
						TestOperator = ConditionOperatorEnum.EQUAL;
						break;

					case ValueChoiceEnum.Event:
						IsNthTime = false;
						StringValue = "";
						TestOperator = ConditionOperatorEnum.EQUAL;
						break;
				}
				// The operator views and the range both depend on ValueChoice, so they are
				// refreshed after every change.
				NotifyOfPropertyChange(() => Comparison);
				NotifyOfPropertyChange(() => EqualsOrNot);
				NotifyOfPropertyChange(() => ContainsOrNot);

				NotifyOfPropertyChange(() => MinValue);
				NotifyOfPropertyChange(() => MaxValue);
			}
		}

		public int Minimum
		{
			// The Spinner control attaches its own converter and checks the min-max values via the DataContext
			// We need a dummy Minimum property with a public setter to let the Spinner do this successfully.
			get { return 1; }
			set { }
		}

		/// <summary>
		/// Stored only as MustBeTrueFor_Seconds on the condition, where zero means off. Switching
		/// on from zero sets 1 second, switching off sets 0, and the property notifies even when
		/// nothing changed.
		/// </summary>
		public bool IsTrueForXSeconds
		{
			get
			{
				return condition.MustBeTrueFor_Seconds != 0u;
			}
			set
			{
				if (value)
				{
					if (condition.MustBeTrueFor_Seconds <= 0)
					{
						condition.MustBeTrueFor_Seconds = 1;
						NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
					}
				}
				else
				{
					if (condition.MustBeTrueFor_Seconds > 0)
					{
						condition.MustBeTrueFor_Seconds = 0;
						NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
					}
				}
				NotifyOfPropertyChange(() => IsTrueForXSeconds);
			}
		}

		public uint MustBeTrueFor_Seconds
		{
			get
			{
				return condition.MustBeTrueFor_Seconds;
			}
			set
			{
				if (condition.MustBeTrueFor_Seconds == value)
				{
					return;
				}
				// Rejects 0 with a ValidationException because zero means the duration is off,
				// which is set through IsTrueForXSeconds instead. Setting 0 when it is already 0
				// returns quietly at the equality check.
				if (value < 1)
				{
					throw new ValidationException(Resources.Application.Validation_ValueMustBeOneOrLarger);
				}
				condition.MustBeTrueFor_Seconds = value;
				NotifyOfPropertyChange(() => MustBeTrueFor_Seconds);
				NotifyOfPropertyChange(() => IsTrueForXSeconds);
			}
		}

		public EqualsOrNotEnum EqualsOrNot
		{
			get
			{
				// Only EQUAL reads as Equals. Any other operator, including one picked through
				// Comparison, reads as NotEquals.
				return TestOperator == ConditionOperatorEnum.EQUAL ? EqualsOrNotEnum.Equals : EqualsOrNotEnum.NotEquals;
			}
			set
			{
				// Equals and Contains both map to ConditionOperatorEnum.EQUAL, and every other
				// choice maps to NotEquals.
				TestOperator = (value == EqualsOrNotEnum.Equals) ? ConditionOperatorEnum.EQUAL : ConditionOperatorEnum.NOT_EQUAL;
				NotifyOfPropertyChange(() => EqualsOrNot);
				NotifyOfPropertyChange(() => Comparison);
				NotifyOfPropertyChange(() => ContainsOrNot);
			}
		}

		public List<EqualsOrNotEnum> EqualsOrNotItems
		{
			get { return Tools.GetNames<EqualsOrNotEnum>(); }
		}

		public ContainsOrNotEnum ContainsOrNot
		{
			get
			{
				// Maps to TestOperator the same way EqualsOrNot does, so all three operator views
				// always show one shared TestOperator.
				return TestOperator == ConditionOperatorEnum.EQUAL ? ContainsOrNotEnum.Contains : ContainsOrNotEnum.DoesNotContain;
			}
			set
			{
				TestOperator = (value == ContainsOrNotEnum.Contains) ? ConditionOperatorEnum.EQUAL : ConditionOperatorEnum.NOT_EQUAL;
				NotifyOfPropertyChange(() => ContainsOrNot);
				NotifyOfPropertyChange(() => Comparison);
				NotifyOfPropertyChange(() => EqualsOrNot);
			}
		}

		public List<ContainsOrNotEnum> ContainsOrNotItems
		{
			get { return Tools.GetNames<ContainsOrNotEnum>(); }
		}

		public ConditionOperatorEnum Comparison
		{
			// Gives direct access to the full TestOperator. Setting it notifies the two derived
			// views, which collapse it to equal or not equal.
			get { return TestOperator; }
			set
			{
				if (TestOperator == value)
				{
					return;
				}
				TestOperator = value;
				NotifyOfPropertyChange(() => Comparison);
				NotifyOfPropertyChange(() => EqualsOrNot);
				NotifyOfPropertyChange(() => ContainsOrNot);
			}
		}

		public List<ConditionOperatorEnum> ComparisonItems
		{
			get { return Tools.GetNames<ConditionOperatorEnum>(); }
		}

		private double _maxValue;

		public double MaxValue
		{
			get 
			{
				// Counting the values of a multi-choice enum is limited to the number of choices,
				// so four choices give a range of 1 to 4. Otherwise the range from
				// UpdateNumericRange applies.
				if (ValueEvent == ValueEventEnum.EnumMultiple && ValueChoice == ValueChoiceEnum.TestOnCount)
				{
					return ChoicesCount;
				}
				return _maxValue; 
			}
			private set { _maxValue = value; }
		}
		private double _minValue;

		public double MinValue
		{
			get
			{
				if (ValueEvent == ValueEventEnum.EnumMultiple && ValueChoice == ValueChoiceEnum.TestOnCount)
				{
					return 1;
				}
				return _minValue;
			}
			private set { _minValue = value; }
		}

		public double StepSize { get; private set; }

		public double DefaultNumericValue { get; private set; }

		public int DecimalPlaces { get; private set; }
        
		public string FormatString { get { return string.Format("F{0}", DecimalPlaces); } }
        
		/// <summary>
		/// Gives the decimals needed to show one step as the ceiling of minus log10. For example,
		/// 0.25 gives about 0.60 and so 1 decimal, and 0.01 gives 2. Steps of zero or below, or of
		/// 1 or more, need none.
		/// </summary>
		private static int DecimalPlacesFromStepSize(double stepSize)
		{
			// Check if a normal <=1 stepSize
			if (stepSize <= 0 || stepSize >= 1)
			{
				return 0;
			}

			return (int)System.Math.Ceiling(-System.Math.Log10(stepSize));
		}
		
		public double NumericValue
		{
			get
			{
				// Only numeric events and multi-choice enum counts parse StringValue; every other
				// case reads 0. NumericValue and StringValue share one stored text value.
				if (ValueEvent == ValueEventEnum.Double ||
					ValueEvent == ValueEventEnum.Integer ||
					(ValueEvent == ValueEventEnum.EnumMultiple && ValueChoice == ValueChoiceEnum.TestOnCount))
				{
					return Tools.FromUnifiedFormat(StringValue, 0d);
				}
				return 0;
			}
			set
			{
				StringValue = Tools.ToUnifiedFormat(value);
				NotifyOfPropertyChange(() => NumericValue);
			}
		}

		/// <summary>
		/// Double events get a step of 0.001 when none is positive, and show one decimal more than
		/// the step needs, so a step of 0.01 gives 3 decimals. Integer steps of 1 or less become 1.
		/// Events of neither kind get a range of 0 to 1 in steps of 0.1.
		/// </summary>
		private void UpdateNumericRange()
		{
			if (viewItem.AnyViewItem.DoubleEvent != null)
			{
				// Double type
				var doubleEvent = viewItem.AnyViewItem.DoubleEvent;
				MaxValue = doubleEvent.MaxValue;
				MinValue = doubleEvent.MinValue;
				StepSize = doubleEvent.StepSize;
				if (StepSize <= 0)
				{
					StepSize = 0.001;
				}
				if (doubleEvent.IsValidPreselectedValue)
				{
					DefaultNumericValue = doubleEvent.PreselectedValue;
				}
				else
				{
					DefaultNumericValue = 0;
				}

				DecimalPlaces = DecimalPlacesFromStepSize(StepSize) + 1; // Extra decimal is shown on selected numbers
			}
			else if (viewItem.AnyViewItem.IntEvent != null)
			{
				// Integer type
				var intEvent = viewItem.AnyViewItem.IntEvent;
				MaxValue = intEvent.MaxValue;
				MinValue = intEvent.MinValue;
				StepSize = intEvent.StepSize;
				if (StepSize <= 1)
				{
					StepSize = 1;
				}
				if (intEvent.IsValidPreselectedValue)
				{
					DefaultNumericValue = intEvent.PreselectedValue;
				}
				else
				{
					DefaultNumericValue = 0;
				}

				DecimalPlaces = 0;
			}
			else
			{
				MaxValue = 1;
				MinValue = 0;
				StepSize = 0.1;
				DecimalPlaces = 1;
				DefaultNumericValue = 0;
			}
		}



		/// <summary>
		/// Lazily built caches. An empty list counts as not built, so it is rebuilt on every access
		/// while the scenario has no matching variables.
		/// </summary>
		private List<UserDefinedVariable> variableItems;
		private List<UserDefinedVariable> intVariableItems;
		private List<UserDefinedVariable> doubleVariableItems;
		private List<UserDefinedVariable> boolVariableItems;
		private List<UserDefinedVariable> stringVariableItems;

		public List<UserDefinedVariable> VariableItems
		{
			get
			{
				// Wraps each scenario variable except Decimal and Duration ones, and the typed
				// lists below filter this list.
				if (variableItems == null || variableItems.Count == 0)
				{
					variableItems = new List<UserDefinedVariable>();
					if (Container.Scenario.UserDefinedVariables != null)
					{
						foreach (var variableDefinition in Container.Scenario.UserDefinedVariables)
						{
							// Exclude Duration and Decimal
							if (variableDefinition.Type != VariableTypeEnum.Decimal && 
								variableDefinition.Type != VariableTypeEnum.Duration)
							{
								variableItems.Add(new UserDefinedVariable(variableDefinition));
							}
						}
					}
				}
				return variableItems;
			}
		}

		public List<UserDefinedVariable> IntVariableItems
		{
			get
			{
				if (intVariableItems == null || intVariableItems.Count == 0)
				{
					intVariableItems = new List<UserDefinedVariable>();
					foreach (var item in VariableItems)
					{
						if (item.Type == VariableTypeEnum.int_)
						{
							intVariableItems.Add(item);
						}
					}
				}
				return intVariableItems;
			}
		}

		public List<UserDefinedVariable> DoubleVariableItems
		{
			get
			{
				if (doubleVariableItems == null || doubleVariableItems.Count == 0)
				{
					doubleVariableItems = new List<UserDefinedVariable>();
					foreach (var item in VariableItems)
					{
						if (item.Type == VariableTypeEnum.double_)
						{
							doubleVariableItems.Add(item);
						}
					}
				}
				return doubleVariableItems;
			}
		}

		public List<UserDefinedVariable> BoolVariableItems
		{
			get
			{
				if (boolVariableItems == null || boolVariableItems.Count == 0)
				{
					boolVariableItems = new List<UserDefinedVariable>();
					foreach (var item in VariableItems)
					{
						if (item.Type == VariableTypeEnum.bool_)
						{
							boolVariableItems.Add(item);
						}
					}
				}
				return boolVariableItems;
			}
		}

		public List<UserDefinedVariable> StringVariableItems
		{
			get
			{
				if (stringVariableItems == null || stringVariableItems.Count == 0)
				{
					stringVariableItems = new List<UserDefinedVariable>();
					foreach (var item in VariableItems)
					{
						if (item.Type == VariableTypeEnum.string_)
						{
							stringVariableItems.Add(item);
						}
					}
				}
				return stringVariableItems;
			}
		}

		public List<UserDefinedVariable> CurrentEventTypeVariableItems
		{
			get
			{
				// String variables serve both string and single-choice enum events. Multi-choice
				// enum events get null.
				if (ValueEvent == ValueEventEnum.Double)
				{
					return DoubleVariableItems;
				}
				else if (ValueEvent == ValueEventEnum.Integer)
				{
					return IntVariableItems;
				}
				else if (ValueEvent == ValueEventEnum.Boolean)
				{
					return BoolVariableItems;
				}
				else if (ValueEvent == ValueEventEnum.String)
				{
					return StringVariableItems;
				}
				else if (ValueEvent == ValueEventEnum.EnumSingle)
				{
					return StringVariableItems;
				}
				return null;
			}
		}

		private UserDefinedVariable variableToCompare;

		public UserDefinedVariable VariableToCompare
		{
			get { return variableToCompare; }
			set
			{
				// Null is ignored, so the selection cannot be cleared here. Choosing a variable
				// stores its name in braces, which the constructor decodes back into this
				// selection.
				if (variableToCompare == value || value == null)
				{
					return;
				}

				variableToCompare = value;
				StringValue = "{" + variableToCompare.Name + "}";

				NotifyOfPropertyChange(() => VariableToCompare);
			}
		}

		List<AdditionalSymptomResponseBase> vitalSignsAndAdditionalSymptoms;

		/// <summary>
		/// Builds the combined, sorted list of manikin and non-manikin responses once. The
		/// constructor sets it back to null when it finishes, so a later call to
		/// UpdateParamValueItems rebuilds it.
		/// </summary>
		void SetupParamValueItems()
		{
			if (vitalSignsAndAdditionalSymptoms == null)
			{
				ResponseFactory.GetParamValueList(Container.Scenario, out var manikinParamList, out var nonManikinParamList);
				vitalSignsAndAdditionalSymptoms = new List<AdditionalSymptomResponseBase>();
				vitalSignsAndAdditionalSymptoms.AddRange(manikinParamList);
				vitalSignsAndAdditionalSymptoms.AddRange(nonManikinParamList);
				vitalSignsAndAdditionalSymptoms.Sort();
			}
		}

		/// <summary>
		/// Keeps responses whose manikin data type matches the event's value kind. Numeric types go
		/// with integer and double events, Bool with boolean events, and String with string and
		/// single-choice enum events; all other types are dropped.
		/// </summary>
		void UpdateParamValueItems()
		{
			paramValueItems.Clear();

			if (vitalSignsAndAdditionalSymptoms == null)
			{
				SetupParamValueItems();
			}

			foreach (var item in vitalSignsAndAdditionalSymptoms)
			{
				var manikinParamCode = SimDesignerManikinCapabilitiesModel.get().GetDataType(item.Id, ManikinNameEnum.Unknown, out var allowedOnSimStart, out var allowedDuringSim);
				bool doItBeAdded = false;
				if (Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel.IsNumericDataType(manikinParamCode)) // int or double
				{
					if (ValueEvent == ValueEventEnum.Double || ValueEvent == ValueEventEnum.Integer)
					{
						doItBeAdded = true;
					}
				}
				else if (manikinParamCode == Zalrevel.ManikinCapabilitiesHelper.ManikinCapabilitiesModel.StandardDataTypes.Bool.ToString())
				{
					if (ValueEvent == ValueEventEnum.Boolean)
					{
						doItBeAdded = true;
					}
				}
				else if (manikinParamCode == "String")
				{
					if (ValueEvent == ValueEventEnum.String || ValueEvent == ValueEventEnum.EnumSingle)
					{
						doItBeAdded = true;
					}
				}

				if (doItBeAdded)
				{
					paramValueItems.Add(item);
				}
			}

			NotifyOfPropertyChange(() => ParamValueItems);
			// Preselects the first match only when nothing is selected yet. This goes through the
			// setter and so rewrites StringValue.
			if (ParamValueToCompare == null && paramValueItems.Count > 0)
			{
				ParamValueToCompare = paramValueItems[0];
			}
		}


		private ObservableCollection<AdditionalSymptomResponseBase> paramValueItems = new ObservableCollection<AdditionalSymptomResponseBase>();

		public ObservableCollection<AdditionalSymptomResponseBase> ParamValueItems
		{
			get
			{
				return paramValueItems;
			}
		}

		AdditionalSymptomResponseBase paramValueToCompare;

		public AdditionalSymptomResponseBase ParamValueToCompare
		{
			get { return paramValueToCompare; }
			set
			{
				// Null and unchanged values are ignored. A new response stores its id string in
				// braces, the same form the constructor matches to restore the selection.
				if (paramValueToCompare == value || value == null)
				{
					return;
				}
				paramValueToCompare = value;
				StringValue = "{" + Enumerations.AllResponsesEnumToString(paramValueToCompare.Id) + "}";

				NotifyOfPropertyChange(() => ParamValueToCompare);
			}
		}

		private ObservableCollection<CategoryItem> currentScenarioEventItems = null;

		/// <summary>
		/// Cached list of scenario events whose value kind matches this event, with integer and
		/// double treated as interchangeable and events without a value skipped. As with the
		/// variable caches, an empty result is worked out again on each access.
		/// </summary>
		public ObservableCollection<CategoryItem> CurrentScenarioEventItems
		{
			get
			{
				if (currentScenarioEventItems == null || currentScenarioEventItems.Count == 0)
				{
					currentScenarioEventItems = new ObservableCollection<CategoryItem>();

					foreach (var e in ScenarioEventItems)
					{
						var valueEvent = e.AnyViewItem.ValueEvent();
						if (valueEvent != null)
						{
							var eventValueEnum = ConvertValueEvent(valueEvent);
							if (eventValueEnum == ValueEvent)
							{
								currentScenarioEventItems.Add(e);
							}
							else
							{
								// Allow int<=>double comparison
								if ((eventValueEnum == ValueEventEnum.Double && ValueEvent == ValueEventEnum.Integer) ||
									(eventValueEnum == ValueEventEnum.Integer && ValueEvent == ValueEventEnum.Double))
								{
									currentScenarioEventItems.Add(e);
								}
							}
						}
					}
				}
				return currentScenarioEventItems;
			}
		}

		public ObservableCollection<CategoryItem> ScenarioEventItems
		{
			// Reads the global event library on every access rather than keeping a copy.
			get { return Globals.EventLibraryViewModel.ScenarioEventsAll; }
		}

		CategoryItem eventToCompare;

		public CategoryItem EventToCompare
		{
			get { return eventToCompare; }
			set
			{
				// Stores the event id in braces. The constructor recognises it again only when the
				// id starts with one of the two event prefixes it checks.
				if (eventToCompare == value || value == null)
				{
					return;
				}
				eventToCompare = value;
				StringValue = "{" + eventToCompare.EventId + "}";

				NotifyOfPropertyChange(() => EventToCompare);
			}
		}
	}
}
