/*
 * Wraps one single-value response that assigns a value to a user-defined variable and exposes it
 * to the view as bindable properties. The constructor matches the response's Id against
 * VariableItems, a lazily built list of the scenario's variables, and falls back to the first
 * entry when no name matches. Type flags derived from the chosen variable decide which editor
 * applies. The NewValue setter checks input against that type and the current SetType before
 * writing it into the response. A static table shared by all instances remembers the last
 * operation and value per variable type, and the constructor can seed a new response from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.ViewModels
{
    public class UserDefinedVariableResponse : ResponseBase
    {
        /// <summary>
        /// Callback that receives the whole response so the owner can open an editor for its
        /// variable; EditUserDefinedVariable skips it when none was supplied.
        /// </summary>
        public delegate void EditUserDefinedVariableDelegate(IResponseBase response);
        
        private Zalrevel.ScenarioFileLib.SingleValueResponseType response;
        public SingleValueResponseType Response
        {
            get { return this.response; }
        }


        /// <summary>
        /// Raw definitions from the scenario; they are read only once, when VariableItems is first
        /// built.
        /// </summary>
        private List<VariableDefinitionType> userDefinedVariables;
        private EditUserDefinedVariableDelegate editUserDefinedVariable;
        public UserDefinedVariableResponse(
            SingleValueResponseType response,
            List<VariableDefinitionType> userDefinedVariables,
            DeleteResponseDelegate delete, 
            BrowseResponseDelegate browse, 
            EditUserDefinedVariableDelegate edit,
            bool setDefaulValues = false)
            : base(response, delete, browse)
        {
            this.response = response;
            this.userDefinedVariables = userDefinedVariables;
            this.editUserDefinedVariable = edit;
            // Reading VariableItems builds and caches the wrapper list here; the first wrapper
            // whose Name equals the response Id becomes the bound variable.
            foreach (UserDefinedVariable variable in this.VariableItems)
            {
                if (variable.Name == response.Id)
                {
                    this.variable = variable;
                    break;
                }
            }
            // No name matched. If variables exist, the first one is chosen and the response Id is
            // rewritten to its name, e.g. Id "speed" with definitions [rate, volume] becomes
            // "rate".
            if (this.variable == null)
            {
                // With nothing to choose from, the user is told and construction stops with
                // variable still null, so every type flag reports false and ChoiceItems is empty.
                if (this.VariableItems.Count == 0)
                {

                    String name = "uknown"; 
                    if(response != null)
                    {
                        name = response.Id;
                    }
                    Globals.MessageBox("A user defined variable, " + name + ", was used but never defined. Please specify it in the scenario",MessageBoxButton.OK);
                   
                    return;
                }
                this.variable = this.VariableItems.First();
                this.response.Id = this.variable.Name;
            }
            // Seeding from the shared table sets SetType first, so its zero-to-one replacement
            // runs before the remembered value overwrites NewValue. Both go through the validating
            // setters and may throw.
            if(setDefaulValues == true)
            {
                if(lastOperationValue.ContainsKey(this.variable.Type))
                {
                    var lastValue = new TypeValuePair();
                    lastOperationValue.TryGetValue(this.variable.Type, out lastValue);
                    this.SetType = lastValue.Type;
                    this.NewValue = lastValue.Value;
                    // A remembered operation may not suit this variable's type, so it is replaced
                    // by the type's default operation.
                    if(DataModelHelpers.IsValidOperationByType(this.variable.Type, this.SetType) == false)
                    {
                        var newSetType = DataModelHelpers.GetDefaultOperationByType(this.variable.Type);
                        if(this.SetType != newSetType )
                        {
                            this.SetType = newSetType;
                        }
                    }
                }
            }
        }

        

        public void EditUserDefinedVariable()
        {
            if (this.editUserDefinedVariable != null)
            {
                this.editUserDefinedVariable(this);
            }
        }
        public bool IsEditingChoice { get; set; }
        public bool IsEditingVariable { get; set; }

        /// <summary>
        /// Editing counts as on while either the choice editor or the variable editor is open.
        /// Assignments are ignored because the state lives in those two flags.
        /// </summary>
        public override bool IsEditing
        {
            get { return (this.IsEditingChoice || this.IsEditingVariable); }
            set
            {
            }
        }

        private readonly ValidationScope validationScope = new ValidationScope();
        public ValidationScope ValidationScope
        {
            get { return this.validationScope; }
        }
        
        /// <summary>
        /// Runs every rule in the scope before asking for the result, so each read validates again.
        /// </summary>
        public bool IsValid
        {
            get
            {
                this.ValidationScope.ValidateScope();
                bool isValid = this.ValidationScope.IsValid();
                if (isValid)
                {
                    return isValid;
                }
                return isValid;
            }
        }


        /// <summary>
        /// Reference equality: true only for the exact response object this view model wraps.
        /// </summary>
        public override bool EqualsResponse(IResponseType other)
        {
            return other == this.response;
        }

        public SetTypeEnum SetType
        {
            get { return this.response.SetType; }
            // Changing the operation replaces a zero value with "1", which the NewValue setter
            // accepts even under Divide. ValueText is refreshed because it shows the operation.
            set
            {
                if (this.response.SetType == value)
                {
                    return;
                }
                this.response.SetType = value;

                if (Tools.IsStringValueZero(this.NewValue))
                {
                    this.NewValue = "1";
                }
                base.NotifyOfPropertyChange(() => SetType);
                NotifyOfPropertyChange(() => ValueText);
            }
        }
        /// <summary>
        /// Shared by every instance. It maps a variable type to the operation and value last
        /// written through NewValue, so a new response for a variable of the same type can start
        /// from them.
        /// </summary>
        static Dictionary<Zalrevel.ScenarioFileLib.Enumerations.VariableTypeEnum, TypeValuePair> lastOperationValue = new Dictionary<Zalrevel.ScenarioFileLib.Enumerations.VariableTypeEnum, TypeValuePair>();

        public List<SetTypeEnum> SetTypeItems
        {
            get
            {
                return Tools.GetNames<SetTypeEnum>(); 
            }
        }

        /// <summary>
        /// Reduced operation list that holds only absolute set and toggle.
        /// </summary>
        public List<SetTypeEnum> SetTypeItems_String
        {
            get
            {
                return new List<SetTypeEnum>
                {
                    SetTypeEnum.SET_ABSOLUTE,
                    SetTypeEnum.ToggleState
                };
            }
        }

        /// <summary>
        /// Builds "Id: value" for absolute sets and "Id: operation value" otherwise. Booleans show
        /// a translated TRUE or FALSE. Numeric text is reparsed and shown in the double's own
        /// ToString form, e.g. "2.50" as 2.5 under a culture that uses a decimal point.
        /// </summary>
        public override string ValueText
        {
            get
            {
                var name = this.response.Id;
                var value = this.response.NewValue;
                if (this.IsBoolType)
                {
                    value = Localization.Translate("Response_" + this.IsBoolTrue.ToString().ToUpper());
                }
                else
                {
                    double doubleValue;
                    if (this.IsNumericType && Tools.TryParseDouble(value, out doubleValue))
                    {
                        value = doubleValue.ToString();
                    }
                }

                if (this.SetType != SetTypeEnum.SET_ABSOLUTE)
                {
                    return name + ": " +  Localization.TranslateEnum(this.SetType)+ " " + value;
                }

                return name + ": " + value;
            }
        }

        public override string DisplayName
        {
            get
            {
                return Resources.Application.UserDefinedVariableResponse_Variable;
            }
        }

        /// <summary>
        /// Only int and double variables without allowed values can change over time.
        /// </summary>
        public override bool CanSetTrend
        {
            get { return this.IsNumericType; }
        }
        
        /// <summary>
        /// Keeps IsTrend on while the user is enabling a transition, even before a duration above
        /// zero is stored.
        /// </summary>
        private bool isEditingTransition;
        private bool IsEditingTransition
        {
            get { return this.isEditingTransition; }
            set
            {
                if (this.isEditingTransition == value)
                {
                    return;
                }
                this.isEditingTransition = value;
            }
        } 

        /// <summary>
        /// Reports a transition when the stored duration is above zero or the editing flag is set.
        /// Enabling it stores a 60-second default, and disabling it stores 0.
        /// </summary>
        public override bool IsTrend
        {
            get { return (this.response != null && (this.response.SetDuration_Seconds > 0 || this.IsEditingTransition)); }
            set
            {
                if (this.response == null)
                {
                    return;
                }
                this.IsEditingTransition = value;

                if (value)
                {
                    this.TrendDuration = 60;
                    return;
                }
                this.TrendDuration = 0;    
            }
        }

        /// <summary>
        /// How long time, transitioning between old and new value, should take
        /// </summary>
        public override UInt32 TrendDuration
        {
            get
            {
                if (this.response == null)
                {
                    return 0;
                }
                return this.response.SetDuration_Seconds;
            }
            // Notifies even when the value is unchanged, and also refreshes IsTrend, which depends
            // on the duration.
            set
            {
                if (this.response != null && this.response.SetDuration_Seconds != value)
                {
                    this.response.SetDuration_Seconds = value;
                }
                base.NotifyOfPropertyChange(() => TrendDuration);
                base.NotifyOfPropertyChange(() => IsTrend);

            }
        }

        public override TrendCurveEnum TrendCurve
        {
            get
            {
                if (this.response == null)
                {
                    return TrendCurveEnum.LINEAR;
                }
                return this.response.SetDurationCurveType;
            }
            // Without a response, reads fall back to LINEAR and writes only raise the
            // notification.
            set
            {
                if (this.response != null  && this.response.SetDurationCurveType != value)
                {
                    this.response.SetDurationCurveType = value;
                }
                NotifyOfPropertyChange(() => TrendCurve);
            }
        }

        private UserDefinedVariable variable;
        public UserDefinedVariable Variable
        {
            get { return this.variable; }
            // Selecting another variable rewrites the response Id to its name and then reloads the
            // value. It takes the variable's InitialValue if it has one, and the first allowed
            // value when the current value is not in the allowed list.
            set
            {
                if (this.variable == value)
                {
                    return;
                }
                this.variable = value;

                if (this.variable.Name != this.response.Id)
                {
                    this.response.Id = this.variable.Name;
                }

                // Every type flag and CanSetTrend is derived from the variable, so all of them are
                // refreshed.
                this.NotifyOfPropertyChange(() => this.IsNumericType);
                this.NotifyOfPropertyChange(() => this.IsChoiceType);
                this.NotifyOfPropertyChange(() => this.IsStringType);
                this.NotifyOfPropertyChange(() => this.IsBoolType);
                this.NotifyOfPropertyChange(() => this.IsBoolTrue);
                this.NotifyOfPropertyChange(() => this.IsBoolFalse);
                this.NotifyOfPropertyChange(() => this.CanSetTrend);

                this.NotifyOfPropertyChange(() => ChoiceItems);
                // Both assignments go through the validating NewValue setter, so they can throw,
                // and they update the shared per-type table.
                if (this.variable.InitialValue != null)
                {
                    this.NewValue = this.variable.InitialValue;
                }
                if(this.variable.HasAllowedValues && this.variable.AllowedValues.Contains(this.NewValue) == false)
                {
                    this.NewValue = this.variable.AllowedValues[0];
                }
                
                this.NotifyOfPropertyChange(() => DisplayName);
                this.NotifyOfPropertyChange(() => ValueText);
                this.NotifyOfPropertyChange(() => Variable);

            }
        }

        /// <summary>
        /// A variable with allowed values is treated only as a choice, so this flag and the bool
        /// and numeric flags are false for it.
        /// </summary>
        public bool IsStringType
        {
            get
            {
                if(this.variable == null)
                {
                    return false; 
                }
                if (this.variable.HasAllowedValues == true)
                {
                    return false;
                }
                return ( this.Variable.Type == VariableTypeEnum.string_ || this.Variable.Type == VariableTypeEnum.Object );
            }
        }

        public bool IsChoiceType
        {
            get
            {
                if (this.variable == null)
                {
                    return false;
                }
                return this.variable.HasAllowedValues;
            }
        }

        public List<string> ChoiceItems
        {
            get
            {
                if (this.variable == null)
                {
                    return new List<string>();
                }
                return this.variable.AllowedValues;
            }
        }

        public bool IsBoolType
        {
            get
            {
                if (this.variable == null)
                {
                    return false;
                }
                if (this.variable.HasAllowedValues == true)
                {
                    return false;
                }
              return this.variable.Type == VariableTypeEnum.bool_;  
            }
        }

        public bool IsNumericType
        {
            get
            {
                if (this.variable == null)
                {
                    return false;
                }
                if (this.variable.HasAllowedValues == true)
                {
                    return false;
                }
                return ( this.variable.Type == VariableTypeEnum.int_ || this.variable.Type == VariableTypeEnum.double_ );
            }
        }

        /// <summary>
        /// A stored "True" or "False" is lowered through the NewValue setter, so reading this
        /// property can change the response and raise notifications. Any text that bool.TryParse
        /// rejects reads as false.
        /// </summary>
        public bool IsBoolTrue
        {
            get
            {
                if (this.variable == null)
                {
                    return false;
                }
                bool res = false;
                if(this.NewValue == "True" || this.NewValue == "False")
                {
                    NewValue = NewValue.ToLowerInvariant(); 
                }
                bool.TryParse(this.NewValue, out res);
                return res;
            }
            set
            {
                this.NewValue = value.ToString().ToLowerInvariant();
            }
        }
        /// <summary>
        /// Plain negation of IsBoolTrue, except that without a variable both flags report false.
        /// </summary>
        public bool IsBoolFalse
        {
            get
            {
                if (this.variable == null)
                {
                    return false;
                }
                return !this.IsBoolTrue;
            }
            set
            {
                this.NewValue = (!value).ToString().ToLowerInvariant();
            }
        }

        /// <summary>
        /// Checks only that parentheses, braces and square brackets each balance on their own. A
        /// count that drops below zero fails at once, and all three counts must end at zero.
        /// Because the kinds are tracked separately, "({)}" passes while "a)" fails on its first
        /// closing parenthesis.
        /// </summary>
        private bool IsValidExpressionString(string expression)
        {
            int count_1 = 0;
            int count_2 = 0;
            int count_3 = 0;

            foreach (char c in expression)
            {
                if (c == '(')
                {
                    count_1++;
                }
                else if (c == ')')
                {
                    count_1--;
                    if (count_1 < 0)
                    {
                        return false; 
                    }
                }
                else if (c == '{')
                {
                    count_2++;
                }
                else if (c == '}')
                {
                    count_2--;
                    if (count_2 < 0)
                    {
                        return false;
                    }
                }
                else if (c == '[')
                {
                    count_3++;
                }
                else if (c == ']')
                {
                    count_3--;
                    if (count_3 < 0)
                    {
                        return false;
                    }
                }
            }
            return count_1 == 0 && count_2 == 0  && count_3 == 0;
        }
        
        public string NewValue
        {
            get
            {
                return this.response.NewValue;
            }
            // Validation order: non-string types reject empty input. Any value containing '{' is
            // treated as an expression and only bracket-checked. Otherwise numeric types must
            // parse, and zero is refused under Divide. Every failure throws ValidationException
            // before anything is stored.
            set
            {
                if (this.response.NewValue == value)
                {
                    return;
                }

                if ((this.IsStringType == false) && String.IsNullOrEmpty(value) == true)
                {
                    throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.Application.Validation_ValueMustNotBeEmpty);
                }

                if (value.Count(c => c == '{') > 0) // expression
                {
                    if(this.IsValidExpressionString(value) == false)
                    {
                        throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.Application.Validation_InvalidExpression);
                    }
                }
                else if (this.IsNumericType == true)
                {
                    bool valueIsZero = false;
                    if (this.variable.Type == VariableTypeEnum.int_)
                    {
                        int val;
                        if (Int32.TryParse(value, out val) == false)
                        {
                            throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.Application.Validation_ValueMustBeIntegerValue);
                        }
                        valueIsZero = (val == 0);
                    }
                    else
                    {
                        // Commas become decimal points only when no parentheses appear, so "2,5"
                        // parses as 2.5 while "max(1,2)" is left as it is.
                        if(value.Contains(",") == true  && value.Contains("(") == false && value.Contains(")") == false ) // if this is real "," then convert it 
                        {
                            value = value.Replace(',', '.');
                        }
                        double val;
                        if (Tools.TryParseDouble(value, out val) == false)
                        {
                            throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.Application.Validation_ValueMustBeNumericValue);
                        }
                        valueIsZero = (val == 0);
                    }
                    if (this.SetType == SetTypeEnum.Divide && valueIsZero == true)
                    {
                        throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.Application.Validation_ValueMustNotBeZero);
                    }
                }


                this.response.NewValue = value;
                
                // After storing, an operation that no longer fits the variable type is replaced by
                // the type's default. That SetType assignment can in turn rewrite a zero value to
                // "1".
                if(DataModelHelpers.IsValidOperationByType(this.variable.Type, this.SetType) == false)
                {
                    var newSetType = DataModelHelpers.GetDefaultOperationByType(this.variable.Type);
                    if(this.SetType != newSetType )
                    {
                        this.SetType = newSetType;
                    }
                }

                this.NotifyOfPropertyChange(() => NewValue);
                this.NotifyOfPropertyChange(() => ValueText);
                // Records the final operation and value for this variable type, replacing any
                // earlier entry.
                if (lastOperationValue.ContainsKey(this.variable.Type))
                {
                    lastOperationValue.Remove(this.variable.Type);
                }
                var pair = new TypeValuePair();
                pair.Type = this.SetType;
                pair.Value = this.NewValue;
                lastOperationValue.Add(this.variable.Type, pair);
            }
        }
        private List<UserDefinedVariable> variableItems;
        /// <summary>
        /// Built on first read and then cached. Object and Array definitions are skipped, and a
        /// null definition list yields an empty list that stays empty.
        /// </summary>
        public List<UserDefinedVariable> VariableItems
        {
            get
            {
                if (this.variableItems == null)
                {
                    this.variableItems = new List<UserDefinedVariable>();
                    if (userDefinedVariables != null)
                    {
                        foreach (VariableDefinitionType varaible in userDefinedVariables)
                        {
                            if (varaible.Type != VariableTypeEnum.Object && varaible.Type != VariableTypeEnum.Array)
                            {
                                this.variableItems.Add(new UserDefinedVariable(varaible));
                            }
                        }
                    }
                }
                return this.variableItems;
            }
        }
        /// <summary>
        /// A new command is created on each read; it calls the edit callback with this response.
        /// </summary>
        public ICommand EditCommand
        {
            get { return new DelegateCommand(o => this.EditUserDefinedVariable()); }
        }

    }
}
