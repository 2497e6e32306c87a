/*
 * Builds the editable response view models for a scenario and holds the base behaviour they share.
 * CreateResponse asks the manikin capability model for a response id's data type and picks a
 * subclass from it. GetParamValueList runs every response id through the parameter, feature and
 * theme filters, then sorts the created models into vital signs or additional symptoms using the
 * prefix groups. ResponseBase wraps an IResponseType, exposes its delay to bindings and forwards
 * delete and browse requests to optional delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using SimDesigner.DataModels;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ManikinCapabilitiesLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// Response model with nothing to display or compare; ValueText is empty and neither numeric
	/// nor string comparison is offered.
	/// </summary>
	public class NoValueResponse : AdditionalSymptomResponseBase
	{
		public NoValueResponse(ManikinNameEnum manikinName, string displayName, SingleValueResponseType responseData, DeleteResponseDelegate delete) : base(manikinName, responseData, displayName, delete)
		{
		
		}

		public override string ValueText
		{
			get { return ""; }
		}

		public override bool HasNumericComparison
		{
			get { return false; }
		}

		public override bool HasStringComparison
		{
			get { return false; }
		}
	}

	/// <summary>
	/// Base for response view models that holds the underlying IResponseType and the optional
	/// delete and browse callbacks. Subclasses supply the display name, the value text and the
	/// identity test, and trends stay off unless a subclass overrides CanSetTrend.
	/// </summary>
	public abstract class ResponseBase : PropertyChangedBase, IResponseBase
	{
		/// <summary>
		/// Record whose Delay_Seconds the delay properties read and write; when it is null the
		/// getters report no delay.
		/// </summary>
		private IResponseType response;
		/// <summary>
		/// Each callback receives this instance and may be null, in which case DeleteResponse or
		/// Browse does nothing.
		/// </summary>
		private DeleteResponseDelegate delete;
		private BrowseResponseDelegate browse;

		public abstract string ValueText { get; }
		
		public abstract string DisplayName { get; }
		
		public abstract bool EqualsResponse(IResponseType responseType);
		
		public ResponseBase(IResponseType response, DeleteResponseDelegate delete, BrowseResponseDelegate browse = null)
		{
			this.response = response;
			this.delete = delete;
			this.browse = browse;
		}

		public virtual bool CanSetTrend
		{
			get { return false; }
		}

		public virtual bool IsTrend { get; set; }

		public virtual uint TrendDuration { get; set; }

		public virtual TrendCurveEnum TrendCurve { get; set; }

		/// <summary>
		/// Builds a new list of every TrendCurveEnum value on each read.
		/// </summary>
		public List<TrendCurveEnum> TrendCurveItems
		{
			get
			{
				return Tools.GetNames<TrendCurveEnum>();
			}
		}

		public virtual bool CanSetDelay
		{
			get { return true; }
		}

		/// <summary>
		/// A delay exists exactly when Delay_Seconds is non-zero. Setting true stores a default of
		/// 60 and setting false stores 0, both through Delay_Seconds so that notifications fire.
		/// Setting the state it already has does nothing, so an existing delay of 90 seconds
		/// survives a repeated true.
		/// </summary>
		public bool HasDelay
		{
			get
			{
				if (response == null)
				{
					return false;
				}

				return response.Delay_Seconds != 0;
			}
			set
			{
				if (HasDelay == value)
				{
					return;
				}

				if (value)
				{
					Delay_Seconds = 60;
				}
				else
				{
					Delay_Seconds = 0;
				}
			}
		}

		/// <summary>
		/// Reads 0 when there is no underlying response. On a real change it also notifies HasDelay
		/// and ValueText, because both are derived from the delay.
		/// </summary>
		public uint Delay_Seconds
		{
			get
			{
				if (response == null)
				{
					return 0;
				}

				return response.Delay_Seconds;
			}
			set
			{
				if (response.Delay_Seconds == value)
				{
					return;
				}

				response.Delay_Seconds = value;
				NotifyOfPropertyChange(() => Delay_Seconds);
				NotifyOfPropertyChange(() => HasDelay);
				NotifyOfPropertyChange(() => ValueText);
			}
		}

		public virtual void DeleteResponse()
		{
			if (delete != null)
			{
				delete(this);
			}
		}

		void Browse()
		{
			if (browse != null)
			{
				browse(this);
			}
		}

		/// <summary>
		/// Creates a fresh command on each read; executing it calls the browse callback if one was
		/// given.
		/// </summary>
		public System.Windows.Input.ICommand BrowseCommand
		{
			get
			{
				return new DelegateCommand(o => Browse());
			}
		}

		public virtual bool IsEditing
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public virtual string Unit
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
	}

	public static class ResponseFactory
	{
		/// <summary>
		/// Response id that GetParamValueList leaves out when the shell runs in theme mode.
		/// </summary>
		private const AllResponsesEnum ThemeHiddenResponse = (AllResponsesEnum)231;

		/// <summary>
		/// Detects trend-limit responses by checking whether the enum name contains the localized
		/// TrendMin or TrendMax text.
		/// </summary>
		public static bool IsTrendMinMaxResponse(AllResponsesEnum response)
		{
			string name = response.ToString();
			return name.Contains(Localization.TrendMin) || name.Contains(Localization.TrendMax);
		}
		
		/// <summary>
		/// Names starting with ZalrevelResponseCTG count only for the four listed CTG parameters;
		/// any other id counts unless it is a trend min or max response.
		/// </summary>
		public static bool IsParamValue(AllResponsesEnum response)
		{
			if (response.ToString().StartsWith("ZalrevelResponseCTG"))
			{
				return 
					response == AllResponsesEnum.ZalrevelResponseCTGRiseDuration ||
					response == AllResponsesEnum.ZalrevelResponseCTGDecelerationDepth ||
					response == AllResponsesEnum.ZalrevelResponseCTGVariableDecelerationLowestValue ||
					response == AllResponsesEnum.ZalrevelResponseCTGFallingDuration;
			}
			
			return !IsTrendMinMaxResponse(response);
		}
		
		public static bool IsPulseResponse(AllResponsesEnum response)
		{
			return response.ToString().Contains(Pulses);
		}

		/// <summary>
		/// Keeps each id that passes IsParamValue, is a feature of the scenario's platform and
		/// manikin, and is not an action response. Models are built without a delete callback, and
		/// ids whose type the manikin lacks come back null and are dropped. A model whose name
		/// matches a symptom group goes to additionalSymptoms and any other goes to vitalSigns;
		/// both lists are new on each call.
		/// </summary>
		public static void GetParamValueList(Scenario scenario, out List<AdditionalSymptomResponseBase> vitalSigns, out List<AdditionalSymptomResponseBase> additionalSymptoms)
		{
			vitalSigns = new List<AdditionalSymptomResponseBase>();
			additionalSymptoms = new List<AdditionalSymptomResponseBase>();

			foreach (AllResponsesEnum responseId in Tools.GetNames<AllResponsesEnum>())
			{
				if (!IsParamValue(responseId) ||
				    !Globals.ManikinCapabilities.HasFeature(responseId, scenario.Platform, scenario.ManikinName) ||
				    Globals.ManikinCapabilities.IsActionResponse(responseId))
				{
					continue;
				}

				if (Globals.HasShell && Globals.Shell.IsTheme && responseId == ThemeHiddenResponse)
				{
					continue;
				}

				SingleValueResponseType responseData = new SingleValueResponseType { Id = Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(responseId) };
				AdditionalSymptomResponseBase resp = CreateResponse(scenario, responseData, null, false);
				if (resp == null)
				{
					continue;
				}

				if (IsAdditionalSymptomResponse(responseId))
				{
					additionalSymptoms.Add(resp);
				}
				else
				{
					vitalSigns.Add(resp);
				}
			}
		}

		/// <summary>
		/// Groups of response-name prefixes, tested with StartsWith against the enum name. Order
		/// matters because the first match wins, and "ZalrevelResponsePregnant" appears in two
		/// groups.
		/// </summary>
		public static readonly List<KeyValuePair<string, string[]>> AdditionalSymptomsGroups = new List<KeyValuePair<string, string[]>>
		{
			new KeyValuePair<string, string[]>("Airway", new string[]
			{
				"ZalrevelResponseAirway"
			}),
			new KeyValuePair<string, string[]>("Breathing", new string[]
			{
				"ZalrevelResponseRespirationChestRise",
				"ZalrevelResponseRespirationBreathingPattern",
				"ZalrevelResponseRespirationCO2Exhalation",
				"ZalrevelResponseRetractionSeverity"
			}),
			new KeyValuePair<string, string[]>("Auscultation", new string[]
			{
				"ZalrevelResponseAuscultation",
			}),
			new KeyValuePair<string, string[]>("Bleeding", new string[]
			{
				"ZalrevelResponseBleeding",
				"ZalrevelResponsePregnantUterusMassageResponse",
				"ZalrevelResponsePregnantUterusTone"
			}),
			new KeyValuePair<string, string[]>("Convulsions", new string[]
			{
				"ZalrevelResponseConvulsions",
				"ZalrevelResponseSeizure"
			}),
			new KeyValuePair<string, string[]>("MuscleTone", new string[]
			{
				"ZalrevelResponseMuscleToneType",
				"ZalrevelResponseHead"
			}),
			new KeyValuePair<string, string[]>("Pacing", new string[]
			{
				"ZalrevelResponsePacing",
				"ZalrevelResponseShock"
			}),
			new KeyValuePair<string, string[]>("Pulses", new string[]
			{
				"ZalrevelResponsePulses"
			}),
			new KeyValuePair<string, string[]>("Secretions", new string[]
			{
				"ZalrevelResponseSecretions"
			}),
			new KeyValuePair<string, string[]>("Eyes", new string[]
			{
				"ZalrevelResponseEyes"
			}),
			new KeyValuePair<string, string[]>("Obstetrics", new string[]
			{
				"ZalrevelResponsePregnant",
			}),
			new KeyValuePair<string, string[]>("Automatic Delivery", new string[]
			{
				"ZalrevelResponsePregnant"
			}),
			new KeyValuePair<string, string[]>("EFM", new string[]
			{
				"ZalrevelResponseCTG"
			}),
			new KeyValuePair<string, string[]>("QCPR", new string[]
			{
				"ZalrevelResponseQCPR"
			}),
			new KeyValuePair<string, string[]>("Other", new string[]
			{
				"ZalrevelResponseFontanelle",
				"ZalrevelResponsePatientTime",
				"ZalrevelResponseTorsoMotion",
				"ZalrevelResponseLiver",
				"ZalrevelResponseCapillaryRefillTime",
				"ZalrevelResponseSimulation",
				"ZalrevelResponseRetraction"
			}),
		};

		public static readonly string Pulses = "Pulses";

		/// <summary>
		/// Names containing the trend min or max text are never symptoms. Any other name that
		/// starts with a prefix from any group is one; for example, a name starting with
		/// ZalrevelResponsePregnantUterusTone matches the Bleeding group and returns true there.
		/// </summary>
		public static bool IsAdditionalSymptomResponse(AllResponsesEnum response)
		{
			string name = response.ToString();

			if (name.Contains(Localization.TrendMin) || name.Contains(Localization.TrendMax))
			{
				return false;
			}

			foreach (KeyValuePair<string, string[]> item in AdditionalSymptomsGroups)
			{
				foreach (string prefix in item.Value)
				{
					if (name.StartsWith(prefix))
					{
						//Hide QCPR Bools here.
						if (item.Key.ToLower() == "qcpr")
						{
							return true;
						}

						//Hide ADV Bools here.
						if (item.Key.ToLower() == "automatic delivery")
						{
							return true;
						}
						
						return true;
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// Takes the first event frame with StorageId 1 whose entry response has single value
		/// responses, and returns a new collection of clones of the entries that are not additional
		/// symptoms. The search stops at that frame, so if all of its entries are symptoms the
		/// result is null. The result is also null when there are no event views or no such frame.
		/// </summary>
		public static SingleValueResponsesType GetInitialVitalSigns(ScenarioFile scenarioFile)
		{
			if (scenarioFile.EventViews == null)
			{
				return null;
			}
			
			foreach (EventViewType evt in scenarioFile.EventViews.EventViewCol)
			{
				if (evt.Frames == null)
				{
					continue;
				}

				foreach (ExecutionElementType frame in evt.Frames.ExecutionElementCol)
				{
					if (frame.StorageId == 1 && frame.EntryResponse != null && frame.EntryResponse.Responses != null && frame.EntryResponse.Responses.SingleValueResponses != null)
					{
						SingleValueResponsesType origin = frame.EntryResponse.Responses.SingleValueResponses;
						SingleValueResponsesType newVersion = new SingleValueResponsesType();
						foreach (SingleValueResponseType single in origin.SingleValueResponseCol)
						{
							if (!IsAdditionalSymptomResponse(single.IdEnum()))
							{
								newVersion.SingleValueResponseCol.Add((SingleValueResponseType)single.Clone());
							}
						}
						
						if (newVersion.SingleValueResponseCol.Count == 0)
						{
							return null;
						}

						return newVersion;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gives a single empty choice, so a StringResponse built from it has an item at index 0 to
		/// default to.
		/// </summary>
		public static List<string> GetFallbackStringChoices()
		{
			return new List<string> {""};
		}

		/// <summary>
		/// Keeps the presets whose part falls into the requested group, as pairs of display name
		/// and stored name. If none match, one empty item is added so the list is never empty, and
		/// SoundPresetResponse relies on that when it defaults to the first item.
		/// </summary>
		public static List<EnumReponseItem> GetSoundPresetItems(List<SoundPreset> soundPresets, Legacy.SoundPresetEnum part)
		{
			List<EnumReponseItem> items = new List<EnumReponseItem>();
			foreach (SoundPreset presetName in soundPresets)
			{
				if (Legacy.SoundPresetParts.Group(presetName.Part) == part)
				{
					items.Add(new EnumReponseItem(presetName.DisplayName, presetName.Name));
				}
			}

			if (items.Count == 0)
			{
				items.Add(new EnumReponseItem("", ""));
			}

			return items;
		}
		
		/// <summary>
		/// A null data type means the id is not available for this manikin and yields null, while a
		/// type not handled below throws. An id with a when-comparison becomes an EnumResponse
		/// whatever its stored type, as does any type string ending in the Enum member's name.
		/// </summary>
		public static AdditionalSymptomResponseBase CreateResponse(Scenario scenario, SingleValueResponseType responseData, DeleteResponseDelegate delete = null, bool createFromUI = false)
		{
			AllResponsesEnum testId = responseData.IdEnum();
			AdditionalSymptomResponseBase resp = null;
			string displayName = Localization.TranslateResponse(testId);

			bool hasWhenComparison;
			bool hasStringComparison;
			string type = SimDesignerManikinCapabilitiesModel.Instance.GetDataType(testId, scenario.ManikinName, out hasWhenComparison, out hasStringComparison);
			if (type == null)
			{
				return null;
			}
			if (hasWhenComparison || type.EndsWith(SingleValueResponseDataType.Enum.ToString()))
			{
				resp = new EnumResponse(scenario.Platform, scenario.ManikinName, displayName, responseData, delete);
			}
			else if (type == SingleValueResponseDataType.Bool.ToString())
			{
				resp = new BoolResponse(scenario.ManikinName, displayName, responseData, delete, createFromUI);
			}
			else if (type == SingleValueResponseDataType.Integer.ToString())
			{
				resp = new IntegerResponse(scenario.Platform, scenario.ManikinName, displayName, responseData, delete);
			}
			else if (type == SingleValueResponseDataType.Double.ToString())
			{
				resp = new DoubleResponse(scenario.Platform, scenario.ManikinName, displayName, responseData, delete);
			}
			else if (type == SingleValueResponseDataType.Action.ToString())
			{
				resp = new ActionResponse(scenario.ManikinName, displayName, responseData, delete);
			}
			else if (type == SingleValueResponseDataType.String.ToString())
			{
				// Four CTG state and mode ids get CtgResponse, and the sound of contraction gets
				// its vocal-file picker. Ids whose numeric value is also defined in
				// Legacy.SoundPresetEnum get the preset list for that value, and every other id
				// gets a plain string model with one empty choice.
				if (
					testId == AllResponsesEnum.ZalrevelResponseCTGHeartRateState ||
					testId == AllResponsesEnum.ZalrevelResponseCTGUterineActivityState ||
					testId == AllResponsesEnum.ZalrevelResponseCTGUterineFrequencyMode ||
					testId == AllResponsesEnum.ZalrevelResponseCTGVariableDecelerationShapeMode)
				{
					resp = new CtgResponse(scenario.ManikinName, displayName, responseData, scenario, testId, delete);
				}
				else if (testId == AllResponsesEnum.ZalrevelResponseSoundOfContraction)
				{
					resp = new SoundForContractionResponse(scenario, displayName, responseData, delete);
				}
				else if (Enum.IsDefined(typeof(Legacy.SoundPresetEnum), (int) testId))
				{
					resp = new SoundPresetResponse(scenario.ManikinName, displayName, responseData, GetSoundPresetItems(scenario.SoundPresets, (Legacy.SoundPresetEnum) testId), delete);
				}
				else
				{
					resp = new StringResponse(scenario.ManikinName, displayName, responseData, GetFallbackStringChoices(), delete);
				}
			}
			else
			{
				throw new Exception($"Type of response not known: {responseData.Id}");
			}

			return resp;
		}
	}
}
