namespace SimDesigner.ViewModels
{
using System.Collections.Generic;
    using System.Threading.Tasks;
    using Zalrevel.ScenarioFileLib;
	using static Zalrevel.ScenarioFileLib.Enumerations;
	using SimDesigner.Resources;

	/// <summary>
	/// ViewModel for the timer dialog.
	/// </summary>
	public class TimerDialogViewModel : ViewModelBase
	{
		/// <summary>
		/// Used to determine if a variable with the name provided already exists. This  
		/// is a direct reference to the scenario file. 
		/// </summary>
		private readonly VariableDefinitionsType variables;

		/// <summary>
		/// Used to store the original variable name in case user proivides a new name when 
		/// editing an existing timer. 
		/// </summary>
		private string orgName;

		/// <summary>
		/// Timer variable definition
		/// </summary>
		private VariableDefinitionType variable;

        /// <summary>
        /// The dialog counts as canceled unless Ok passes validation, so closing the window by
        /// other means reports canceled.
        /// </summary>
        private bool canceled = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="TimerDialogViewModel"/> class.
		/// </summary>
		/// <param name="variables">Access to UserDefinedVariables</param>
		public TimerDialogViewModel(VariableDefinitionsType variables)
		{
			this.variables = variables;


			// A new timer starts with an empty name and an initial value of 10.
			this.variable = new VariableDefinitionType()
			{
				Name = Localization.CreateDefaultTranslatableStringType(""),
				Type = VariableTypeEnum.TIMER_UP,
				InitialValue = "10"
			};
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TimerDialogViewModel"/> class.
		/// </summary>
		/// <param name="_variables">Access to UserDefinedVariables</param>
		/// <param name="variable">Timer</param>
		public TimerDialogViewModel(VariableDefinitionsType _variables, VariableDefinitionType variable, bool editing = false)
		{
			this.variables = _variables;
			this.variable = variable;
			// The original name is kept so that saving an edit under its own name does not count
			// as a duplicate.
			orgName = variable.Name != null ? variable.Name.PrimitiveValue : null;
            this.Editing = editing;
            if(this.Editing)
            {
                this.DisplayName = Resources.Application.WindowTitle_TimerDialogViewModelEdit;
            }
        }

		/// <summary>
		/// Gets the variable.
		/// </summary>
        public VariableDefinitionType Variable
        {
            get { return this.variable; }
        }

        /// <summary>
        /// Check if we are editing an already existing variable. 
        /// </summary>
        public bool Editing { get; set; }

		/// <summary>
		/// Determines whether the specified value is valid integer number.
		/// </summary>
		/// <param name="value">The input string</param>
		/// <returns>True if valid integer number, false otherwise</returns>
		static bool IsValid(string value)
		{
			int isInt;
			return int.TryParse(value, out isInt);
		}

		/// <summary>
		/// Check variable so that it has a name and does not already exist.
		/// </summary>
		/// <returns>True if varible is okay, false otherwise</returns>
		bool CheckVariable()
		{
			if (string.IsNullOrWhiteSpace(Name))
			{
				Globals.MessageBox(Application.TimerDialogViewModel_TimerNameCannotBeEmpty, this.DisplayName, System.Windows.MessageBoxButton.OK);
				return false;
			}

			if (variables != null)
			{
				// The duplicate check is skipped only when an existing timer keeps its name. The
				// comparison is case-sensitive, while TimerListViewModel matches names without
				// case.
				if (orgName == null || Name != orgName)
				{
					foreach (VariableDefinitionType v in variables.VariableDefinitionCol)
					{
						if (v.Name.PrimitiveValue == Name)
						{
							Globals.MessageBox(Application.TimerDialogViewModel_TimerAlreadyExists, this.DisplayName, System.Windows.MessageBoxButton.OK);
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Gets or sets  name of variable.
		/// </summary>
        public string Name
		{
			get
			{
                if (this.variable.Name != null)
                {
                    return this.variable.Name.PrimitiveValue;
                }
                return null;
            }
            set
			{
                // This assumes variable.Name is not null, while the getter allows a null name.
                if (this.variable.Name.PrimitiveValue == value)
				{
					return;
				}

                this.variable.Name.PrimitiveValue = value;
				NotifyOfPropertyChange(() => Name);
			}
		}

		/// <summary>
		/// Gets or sets the  type of the timer variable
		/// </summary>
		public TimerTypeEnum TimerType
		{
			get { 
                return (TimerTypeEnum)this.variable.Type; 
            }
            set
			{
                if (this.variable.Type == (VariableTypeEnum)value)
				{
					return;
				}

                this.variable.Type = (VariableTypeEnum)value;
                NotifyOfPropertyChange(() => TimerType);
			}
		}

		/// <summary>
		/// Gets the names from the enum.
		/// </summary>
		/// <value>The names.</value>
		public List<TimerTypeEnum> TimerTypeItems
		{
			get
			{
				return Tools.GetNames<TimerTypeEnum>();
			}
		}

		/// <summary>
		/// Gets or sets the time.
		/// </summary>
        public int Time
        {
            get
			{
                // An invalid stored value reads as 0, and so does a value that fails to parse.
                if (this.variable.IsValidInitialValue)
				{
					int time = 0;
					Tools.TryParseInt(this.variable.InitialValue, out time);

					return time;
				}
                return 0;
            }
            set
			{
				string val = value.ToString();

                // Writing the same number over an invalid stored value still replaces it and
                // raises the change.
                if (this.variable.IsValidInitialValue && this.variable.InitialValue == val)
				{
					return;
				}

                this.variable.InitialValue = val;
				NotifyOfPropertyChange(() => Time);
			}
		}

        /// <summary>
        /// Check user pressed OK button.
        /// </summary>
        public bool Canceled
        {
            get { return canceled; }
        }

		/// <summary>
		/// Called when user presses OK button.
		/// </summary>
		public void Ok()
		{
			if (!CheckVariable())
			{
				return;
			}
            canceled = false;
            _ = TryCloseAsync();
		}

		/// <summary>
		/// Called when user presses Cancel button.
		/// </summary>
		public void Cancel()
		{
            _ = TryCloseAsync();
		}

		/// <summary>
		/// Dialog closed event and handler.
		/// </summary>
        public event ClosedEventHandler Closed;

		/// <summary>
		/// Called when dialog is being closed.
		/// </summary>
		/// <param name="close">if set to <c>true</c> the dialog is closing and the Closed event is sent with the cancelled flag.</param>
		/// <returns></returns>
		protected override Task OnDeactivateAsync(bool close, System.Threading.CancellationToken cancellationToken)
        {
            if (close)
            {
                if (Closed != null)
                {
                    // Closed fires only on a real close, with the Canceled flag telling OK from
                    // cancel.
                    Closed(this, this.Canceled);
                }
            }

            return base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <summary>
        /// Change to create new timer
        /// </summary>
        public void CreateNewTimer()
        {
            // This clears the name and leaves edit mode. orgName is kept, so a name different from
            // it is checked against existing timers.
            this.Name = "";
            this.Editing = false;
        }
    }
}
