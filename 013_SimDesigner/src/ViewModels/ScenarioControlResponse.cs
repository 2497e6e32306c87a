/*
 * Edits a scenario control response: the new scenario state, whether ending goes straight to
 * debrief, and a fast-forward duration. Each property reads and writes the wrapped
 * ScenarioControlResponseType directly and notifies bindings. DisplayName and ValueText are
 * derived from the state, so only END can show the debrief wording and only FAST_FORWARD shows a
 * duration.
 */
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using static SimDesigner.Resources.Application;

namespace SimDesigner.ViewModels
{
	public class ScenarioControlResponse : ResponseBase
	{
		ScenarioControlResponseType response = null;

		/// <summary>
		/// Duration value that ValueText and IsDurationInfinite treat as infinite.
		/// </summary>
		private const uint INFINITE_DURATION = 65635;
		public const uint DEFAULT_DURATION = 60;

		public ScenarioControlResponseType Response
		{
			get { return response; }
		}

		public ScenarioControlResponse(ScenarioControlResponseType response, DeleteResponseDelegate delete, BrowseResponseDelegate browse) : base(response, delete, browse)
		{
			this.response = response;
		}

		/// <summary>
		/// Gets or sets the enum state inside the ScenarioControlResponse. 
		/// </summary>
		public ScenarioControlEnum State
		{
			get
			{
				return response.NewState;
			}
			// Any state other than END clears the debrief flag's validity, so DirectlyToDebrief
			// reads false even after returning to END, until it is set again.
			set
			{
				response.NewState = value;

				if (value != ScenarioControlEnum.END)
				{
					response.IsValidDirectlyToDebriefAtEnd = false;
				}
				
				NotifyOfPropertyChange(() => State);
			}
		}

		/// <summary>
		/// True only when the state is END and the debrief flag is both valid and set. Setting true
		/// stores the flag, while setting false clears its validity and leaves the stored value
		/// alone.
		/// </summary>
		public bool DirectlyToDebrief
		{
			get
			{
				return response.NewState == ScenarioControlEnum.END && response.IsValidDirectlyToDebriefAtEnd && response.DirectlyToDebriefAtEnd;
			}
			set
			{
				if (value)
				{
					response.DirectlyToDebriefAtEnd = value;
				}
				else
				{
					response.IsValidDirectlyToDebriefAtEnd = false;
				}

				NotifyOfPropertyChange(() => DirectlyToDebrief);
			}
		}

		/// <summary>
		/// Matches by reference, so only the very record this model wraps counts as equal.
		/// </summary>
		public override bool EqualsResponse(IResponseType other)
		{
			return other == response;
		}

		public override string ValueText
		{
			get
			{
				// Only fast forward shows text: the duration label, followed by the infinite
				// wording or the minutes form of the stored seconds when a duration is set.
				if (State == ScenarioControlEnum.FAST_FORWARD)
				{
					string text = ScenarioControlResponse_Duration;
					if (response.IsValidDuration_Seconds)
					{
						text += ": " + (response.Duration_Seconds == INFINITE_DURATION ? ScenarioControlResponse_InfiniteDuration : Tools.SecondsToMinutes(response.Duration_Seconds, true));
					}

					return text;
				}
				else
				{
					return "";
				}
			}
		}

		public override string DisplayName
		{
			get
			{
				switch (State)
				{
					case ScenarioControlEnum.START:
						return Localization.PatchScenarioToTheme(ScenarioControlResponse_StartScenario);
					case ScenarioControlEnum.END:

						if (DirectlyToDebrief)
						{
							return Localization.PatchScenarioToTheme(ScenarioControlResponse_EndScenarioAndDebrief);
						}
						
						return Localization.PatchScenarioToTheme(ScenarioControlResponse_EndScenario);
					case ScenarioControlEnum.PAUSE:
						return Localization.PatchScenarioToTheme(ScenarioControlResponse_PauseScenario);
					case ScenarioControlEnum.FAST_FORWARD:
						return Localization.PatchScenarioToTheme(ScenarioControlResponse_FastForwardScenario);
					default:
						return "";
				}
			}
		}

		public bool HasDuration
		{
			get
			{
				return State == ScenarioControlEnum.FAST_FORWARD;
			}
		}

		public uint Duration
		{
			get
			{
				if (!response.IsValidDuration_Seconds)
				{
					return 0;
				}
				return response.Duration_Seconds;
			}
			// Skips only when a duration is already set and equal, so writing 0 to an unset field
			// still stores it.
			set
			{
				if (response.IsValidDuration_Seconds && value == response.Duration_Seconds)
				{
					return;
				}

				response.Duration_Seconds = value;
				NotifyOfPropertyChange(() => Duration);
			}
		}

		public bool IsDurationInfinite
		{
			get
			{
				return response.IsValidDuration_Seconds && response.Duration_Seconds == INFINITE_DURATION;
			}
			// Does nothing when the stored duration already matches the request. Otherwise true
			// stores the infinite marker and false stores DEFAULT_DURATION, so turning infinite
			// off gives 60 seconds, and Duration is notified too.
			set
			{
				if (value && response.IsValidDuration_Seconds && response.Duration_Seconds == INFINITE_DURATION ||
				    !value && (!response.IsValidDuration_Seconds || response.Duration_Seconds != INFINITE_DURATION))
				{
					return;
				}

				response.Duration_Seconds = value ? INFINITE_DURATION : DEFAULT_DURATION;
				NotifyOfPropertyChange(() => IsDurationInfinite);
				NotifyOfPropertyChange(() => Duration);
			}
		}
	}
}
