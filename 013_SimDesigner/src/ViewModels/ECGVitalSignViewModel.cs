/*
 * Edits the ECG part of a scenario's vital signs by wrapping single-value responses from the
 * shared response set: basic rhythm, extrasystole and its frequency, muscular and electrical
 * artefacts, pea, severity, and the CurrentHr response in hr. The basic rhythm drives the rest.
 * Setting it clears the dependent responses, rebuilds the severity labels and range in
 * updateSeverity, narrows the extrasystole choices, and then presets or clamps hr in
 * adjustHeartRate using ranges from the manikin capabilities model. The rhythm's delay is the
 * master delay: setters copy it onto each response they write, and the minute and second
 * properties split it and push it to the others.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ManikinCapabilitiesHelper;
using ZalrevelResponseEcgBasicRhythm = Zalrevel.ScenarioFileLib.Enumerations.BasicRhythmEnum;

namespace SimDesigner.ViewModels
{
	/// <summary>
	/// Models the ECG vital sign.
	/// </summary>
	public class ECGVitalSignViewModel : VitalSignBaseViewModel
	{
		#region Fields - Manikin properties

		private SimDesigner.DataModels.SingleValueResponse rhythm = null;
		private SimDesigner.DataModels.SingleValueResponse systole = null;
		private SimDesigner.DataModels.SingleValueResponse muscularArtefact = null;
		private SimDesigner.DataModels.SingleValueResponse electricalArtefact = null;
		private SimDesigner.DataModels.SingleValueResponse pea = null;
		private SimDesigner.DataModels.SingleValueResponse systoleFrequency = null;
		/// <summary>
		/// Fallback extrasystole frequency, used when systoleFrequency is null or its default value
		/// comes back null.
		/// </summary>
		private readonly double systoleFrequencyDefault = 25;
		private SimDesigner.DataModels.SingleValueResponse severity = null;
		private SimDesigner.DataModels.SingleValueResponse hr = null;
		private SimDesigner.DataModels.SingleValueResponseDelay delay = null;
		/// <summary>
		/// Working heart-rate value. The constructor seeds it from hr, and only the
		/// severity-specific branches of adjustHeartRate overwrite it. It is clamped into the
		/// rhythm's range before it is written back to hr.
		/// </summary>
		private double heartRate;
		/// <summary>
		/// Becomes true once the atrial flutter or either second-degree AV branch of
		/// adjustHeartRate runs. Nothing in this class resets it, so from then on adjustHeartRate
		/// writes hr even if hr was never set.
		/// </summary>
		private bool setDefaultHR;

		#endregion

		#region Constructor

		/// <summary>
		/// Each response is built over the shared signs and registered with the base class, except
		/// hr. hr is only read and written by adjustHeartRate, so it stays out of the base class's
		/// registered set.
		/// </summary>
		public ECGVitalSignViewModel(SimDesigner.DataModels.SingleValueResponses signs)
			: base("ECG", signs)
		{
			rhythm = new SimDesigner.DataModels.SingleValueResponse(signs, AllResponsesEnum.ZalrevelResponseEcgBasicRhythm);
			Register(rhythm);
			// The delay object wraps the rhythm response, so the rhythm's delay acts as the master
			// delay for the whole ECG sign.
			delay = new SimDesigner.DataModels.SingleValueResponseDelay(rhythm);

			systole = new SimDesigner.DataModels.SingleValueResponse(signs, AllResponsesEnum.ZalrevelResponseEcgExtraSystole, true);
			Register(systole);

			systoleFrequency = new SimDesigner.DataModels.SingleValueResponse(signs, AllResponsesEnum.ZalrevelResponseEcgExtraSystoleFrequency, true);
			Register(systoleFrequency);

			muscularArtefact = new SimDesigner.DataModels.SingleValueResponse(signs, AllResponsesEnum.ZalrevelResponseEcgMuscularArtefact);
			Register(muscularArtefact);

			electricalArtefact = new SimDesigner.DataModels.SingleValueResponse(signs, AllResponsesEnum.ZalrevelResponseEcgElectricalArtefact);
			Register(electricalArtefact);

			pea = new SimDesigner.DataModels.SingleValueResponse(signs, AllResponsesEnum.ZalrevelResponseEcgPEA, true);
			Register(pea);

			severity = new SimDesigner.DataModels.SingleValueResponse(signs, AllResponsesEnum.ZalrevelResponseEcgSeverity, true);
			Register(severity);

			hr = new SimDesigner.DataModels.SingleValueResponse(signs, AllResponsesEnum.CurrentHr, true);

			// heartRate has to be seeded before updateSeverity runs, because later adjustHeartRate
			// calls clamp this value instead of reading hr again.
			heartRate = hr.DoubleValue;
			updateSeverity();
			// The artefact responses take the rhythm's current delay here; the other responses
			// pick it up when their setters write them.
			muscularArtefact.Delay_Seconds = rhythm.Delay_Seconds;
			electricalArtefact.Delay_Seconds = rhythm.Delay_Seconds;
			// Ties the delay of the six dependent responses to the rhythm's delay object, so a
			// delay edit through Delay reaches all of them.
			delay.SynchronizeWith(new DataModels.SingleValueResponse[] { systole, systoleFrequency, muscularArtefact, electricalArtefact, pea, severity });
			// Handlers are attached last, so nothing fires against a half-built view model.
			OnValuesCreated += ECGVitalSignViewModel_OnValuesCreated;
			Signs.OnResponsesChanged += Signs_OnResponsesChanged;
		}

		#endregion

		#region Public properties

		public DataModels.SingleValueResponseDelay Delay {
			get {
				return delay;
			}
		}
		public bool TransitionEnabled
		{
			get { return false; }
		}
		/// <summary>
		/// Besides the base notifications, this raises change events for every derived display
		/// property, so bound views re-read the icon, titles and PEA state after an external
		/// change.
		/// </summary>
		public override void Changed()
		{
			base.Changed();
			NotifyOfPropertyChange(() => Delay);
			NotifyOfPropertyChange(() => IsPEA);
			NotifyOfPropertyChange(() => Signs);
			NotifyOfPropertyChange(() => IsSet);
			NotifyOfPropertyChange(() => ShortTitleText);
			NotifyOfPropertyChange(() => LongTitleText);
			NotifyOfPropertyChange(() => ValueText);
			NotifyOfPropertyChange(() => HasECGIcon);
			NotifyOfPropertyChange(() => ECGIcon);
		}

		/// <summary>
		/// When the shared response set is replaced, the rhythm response and its delay wrapper are
		/// rebuilt over the current Signs and re-linked to the same six dependent responses. Only
		/// Delay is announced.
		/// </summary>
		void Signs_OnResponsesChanged(object sender, System.EventArgs e)
		{
			rhythm = new SimDesigner.DataModels.SingleValueResponse(Signs, AllResponsesEnum.ZalrevelResponseEcgBasicRhythm);
			delay = new SimDesigner.DataModels.SingleValueResponseDelay(rhythm);
			delay.SynchronizeWith(new DataModels.SingleValueResponse[] { systole, systoleFrequency, muscularArtefact, electricalArtefact, pea, severity });

			NotifyOfPropertyChange(() => Delay);
		}

		/// <summary>
		/// Runs once the base class reports its values were created, so hr gets its rhythm-specific
		/// range and preset.
		/// </summary>
		void ECGVitalSignViewModel_OnValuesCreated(object sender, EventArgs e)
		{
			adjustHeartRate();
		}

		public string SelectedBasicRhythm
		{
			get { return rhythm.Value; }
			// Order matters here. The rhythm is written first so that updateSeverity and
			// SafeGetRhythm see the new value. All dependents are cleared or set to "false". The
			// severity range is rebuilt before Severity is reset to its default. adjustHeartRate
			// runs last, so it reads the new severity. When a severity range exists, the Severity
			// setter has already called adjustHeartRate once.
			set
			{
				rhythm.Value = value;
				systole.Remove();
				ExtrasystoleFrequency = double.NaN;
				muscularArtefact.Value = false.ToString().ToLower();
				electricalArtefact.Value = false.ToString().ToLower();
				pea.Remove();
				NotifyOfPropertyChange(() => HasECGIcon);
				NotifyOfPropertyChange(() => ECGIcon);
				NotifyOfPropertyChange(() => Extrasystole);
				NotifyOfPropertyChange(() => SelectedExtrasystole);
				NotifyOfPropertyChange(() => IsSystoleFrequencyAllowed);
				updateSeverity();
				if (SeverityRange != null)
				{
					Severity = SeverityRange.Default;
				}
				NotifyOfPropertyChange(() => HasPEAChoice);
				NotifyOfPropertyChange(() => Pea);
				NotifyOfPropertyChange(() => SeverityHeader);
				NotifyOfPropertyChange(() => SeverityLow);
				NotifyOfPropertyChange(() => SeverityMid);
				NotifyOfPropertyChange(() => SeverityHigh);
				NotifyOfPropertyChange(() => SeverityRange);
				NotifyOfPropertyChange(() => HasSeverity);
				adjustHeartRate();
			}
		}


		public List<EnumReponseItem> BasicRhythm
		{
			get { return rhythm.Items; }
		}

		public string SelectedExtrasystole
		{
			get { return systole.Value; }
			set
			{
				if (value == null)
				{
					systole.Remove();
				}
				else
				{
					systole.Value = value;
					systole.Delay_Seconds = rhythm.Delay_Seconds;
				}
				NotifyOfPropertyChange(() => SelectedExtrasystole);
				NotifyOfPropertyChange(() => IsSystoleFrequencyAllowed);
				NotifyOfPropertyChange(() => HasSystoleFrequency);
			}
		}

		/// <summary>
		/// Returns an empty list while no rhythm is set. Otherwise it filters the extrasystole
		/// items by rhythm group. For example, SecondDegAVType1 keeps Isolated, Bigemini, Trigemini
		/// and Couplet but not MultiformUnifocal, while VentricularFibrilation keeps only Isolated.
		/// </summary>
		public List<EnumReponseItem> Extrasystole
		{
			get
			{
				if (!rhythm.IsSet)
				{
					return new List<EnumReponseItem>();
				}

				bool allowSupraventricular;
				bool allowMuliformUnifocal;

				// SafeGetRhythm treats an unparseable rhythm value as sinus rhythm, so such a
				// value gets the most permissive choice set.
				switch (SafeGetRhythm())
				{
					case ZalrevelResponseEcgBasicRhythm.SinusRhythm60:
					case ZalrevelResponseEcgBasicRhythm.SinusRhythm:
					case ZalrevelResponseEcgBasicRhythm.SinusWithIschemia:
					case ZalrevelResponseEcgBasicRhythm.SinusPostIschemia:
					case ZalrevelResponseEcgBasicRhythm.SinusWithInferiorSTElevation:
					case ZalrevelResponseEcgBasicRhythm.AnteriorMI:
					case ZalrevelResponseEcgBasicRhythm.AnteriorMILate:
					case ZalrevelResponseEcgBasicRhythm.SinusWithLeftBBB_V1:
					case ZalrevelResponseEcgBasicRhythm.SinusWithRightBBB_V1:
					case ZalrevelResponseEcgBasicRhythm.SinusLeftAxisDeviation:
					case ZalrevelResponseEcgBasicRhythm.Hyperkalemia:
					case ZalrevelResponseEcgBasicRhythm.WPW:
					case ZalrevelResponseEcgBasicRhythm.SinusRightAxisDeviation:
					case ZalrevelResponseEcgBasicRhythm.SinusRightAxisDeviationStressed:
					case ZalrevelResponseEcgBasicRhythm.LongQT:
					case ZalrevelResponseEcgBasicRhythm.FirstDegAV:
						allowSupraventricular = true;
						allowMuliformUnifocal = true;
						break;
					case ZalrevelResponseEcgBasicRhythm.SecondDegAVType1:
					case ZalrevelResponseEcgBasicRhythm.SecondDegAVType2:
						allowSupraventricular = true;
						allowMuliformUnifocal = false;
						break;
					default:
						allowSupraventricular = false;
						allowMuliformUnifocal = false;
						break;
				}

				List<EnumReponseItem> allowedExtrasystoleValues = new List<EnumReponseItem>();

				foreach (EnumReponseItem item in systole.Items)
				{
					switch ((Zalrevel.ScenarioFileLib.Enumerations.ExtraSystoleEnum)ExtraSystoleEnumFromString(item.Value))
					{
						case Zalrevel.ScenarioFileLib.Enumerations.ExtraSystoleEnum.Isolated:
							allowedExtrasystoleValues.Add(item);
							break;
						case Zalrevel.ScenarioFileLib.Enumerations.ExtraSystoleEnum.Bigemini:
						case Zalrevel.ScenarioFileLib.Enumerations.ExtraSystoleEnum.Trigemini:
						case Zalrevel.ScenarioFileLib.Enumerations.ExtraSystoleEnum.Couplet:
							if (allowSupraventricular)
							{
								allowedExtrasystoleValues.Add(item);
							}
							break;
						case Zalrevel.ScenarioFileLib.Enumerations.ExtraSystoleEnum.MultiformUnifocal:
							if (allowMuliformUnifocal)
							{
								allowedExtrasystoleValues.Add(item);
							}
							break;
						// Extrasystole items not named in this switch are never offered.
						default:
							break;
					}
				}
				return allowedExtrasystoleValues;
			}
		}
		public bool IsSystoleFrequencyAllowed
		{
			get
			{
				// A frequency applies only to patterned extrasystoles: it is false both when no
				// extrasystole is set and when Isolated is chosen.
				return systole.IsSet && SelectedExtrasystole != ExtraSystoleEnum.Isolated.ToCustomString();
			}
		}
		public bool HasSystoleFrequency
		{
			get { return systoleFrequency.IsSet; }
			// Turning the frequency on writes the response's default through
			// ExtrasystoleFrequency. Turning it off writes NaN, which removes the response.
			// Writing the state it already has does nothing.
			set
			{
				if (value && !systoleFrequency.IsSet)
				{
					ExtrasystoleFrequency = systoleFrequency?.DefaultValue ?? systoleFrequencyDefault;
				}
				else if (!value && systoleFrequency.IsSet)
				{
					ExtrasystoleFrequency = double.NaN;
				}
			}
		}
		public double ExtrasystoleFrequency
		{
			// When the frequency is unset, the getter returns the response default and, as a side
			// effect, builds the cached range from the response's min, max and default with zero
			// decimals. The range properties below report that cache.
			get
			{
				if (systoleFrequency.IsSet)
				{
					return systoleFrequency.DoubleValue;
				}
				else if (systoleFrequency == null)
				{
					return systoleFrequencyDefault;
				}
				else
				{
					if (extrasystoleFrequencyRange==null
						|| (extrasystoleFrequencyRange.Default != systoleFrequency.DefaultValue
						&& extrasystoleFrequencyRange.Min != systoleFrequency.Range.Min
						&& extrasystoleFrequencyRange.Max != systoleFrequency.Range.Max))
					{
						extrasystoleFrequencyRange = new DataModels.Range(systoleFrequency.Range.Min, systoleFrequency.Range.Max, systoleFrequency.DefaultValue, 0);
					}
					return systoleFrequency.DefaultValue;
				}
			}
			set
			{
				// NaN is the sentinel for removing the response. Any other value is rounded to a
				// whole number, for example 24.6 becomes 25, and takes the rhythm's delay.
				if (double.IsNaN(value))
				{
					systoleFrequency.Remove();
				}
				else
				{
					systoleFrequency.DoubleValue = Math.Round(value);
					systoleFrequency.Delay_Seconds = rhythm.Delay_Seconds;
				}
				NotifyOfPropertyChange(() => ExtrasystoleFrequency);
				NotifyOfPropertyChange(() => ExtrasystoleFrequencyRange);
				NotifyOfPropertyChange(() => ExtrasystoleFrequencyRangeMin);
				NotifyOfPropertyChange(() => ExtrasystoleFrequencyRangeMax);
				NotifyOfPropertyChange(() => HasSystoleFrequency);
			}
		}
		/// <summary>
		/// Cache filled only by the ExtrasystoleFrequency getter; it stays null until that getter
		/// has run while the frequency is unset.
		/// </summary>
		private DataModels.Range extrasystoleFrequencyRange = null;
		public DataModels.Range ExtrasystoleFrequencyRange
		{
			get
			{
				return extrasystoleFrequencyRange;
			}
		}
		/// <summary>
		/// Falls back to 10 and 100 as the slider bounds until the cached range exists.
		/// </summary>
		public double ExtrasystoleFrequencyRangeMin
		{
			get
			{
				if (extrasystoleFrequencyRange == null)
				{
					return 10;
				}
				return extrasystoleFrequencyRange.Min;
			}
		}
		public double ExtrasystoleFrequencyRangeMax
		{
			get
			{
				if (extrasystoleFrequencyRange == null)
				{
					return 100;
				}
				return extrasystoleFrequencyRange.Max;
			}
		}
		public string MuscularArtefact
		{
			get { return muscularArtefact.Value; }
			// Muscular and electrical artefacts exclude each other. Setting one to "true" writes
			// the false form to the other, and that nested call does not recurse back because its
			// value is not "true".
			set
			{
				muscularArtefact.Value = value;
				if (value.ToString().ToLower() == "true")
				{
					ElectricalArtefact = Tools.ToUnifiedFormat(false);
				}
				NotifyOfPropertyChange(() => MuscularArtefact);
			}
		}
		public string ElectricalArtefact
		{
			get { return electricalArtefact.Value; }
			set
			{
				electricalArtefact.Value = value;
				if (value.ToString().ToLower() == "true")
				{
					MuscularArtefact = Tools.ToUnifiedFormat(false);
				}
				NotifyOfPropertyChange(() => ElectricalArtefact);
			}
		}
		public string Pea
		{
			get { return pea.Value; }
			set
			{
				// Stored exactly as given; IsPEA counts only the literal lowercase "true".
				pea.Value = value;
				pea.Delay_Seconds = rhythm.Delay_Seconds;
				NotifyOfPropertyChange(() => Pea);
				NotifyOfPropertyChange(() => IsPEA);
			}
		}

		public double Severity
		{
			// An unset severity shows the range default, or 0 when the current rhythm has no
			// severity range.
			get 
			{
				if (severity.IsSet)
				{
					return severity.DoubleValue;
				}
				if (SeverityRange != null)
				{
					return SeverityRange.Default;
				}
				return 0;
			}
			set
			{
				// Out-of-range input is pinned to the bound; in-range input is rounded. For
				// example, with a range of 1 to 3, an input of 4 stores 3 and an input of 2.4
				// stores 2. Without a range the value is only rounded.
				if (SeverityRange != null)
				{
					if (value < SeverityRange.Min)
					{
						severity.DoubleValue = SeverityRange.Min;
					}
					else if (value > SeverityRange.Max)
					{
						severity.DoubleValue = SeverityRange.Max;
					}
					else
					{
						severity.DoubleValue = Math.Round(value);
					}
				}
				else
				{
					severity.DoubleValue = Math.Round(value);
				}
				severity.Delay_Seconds = rhythm.Delay_Seconds;
				NotifyOfPropertyChange(() => Severity);
				// Severity changes the preset heart rate for several rhythms, so hr is recomputed
				// after every write.
				adjustHeartRate();
			}
		}

		public override bool IsPEA
		{
			get { return pea.Value == "true"; }
		}

		public override bool HasECGIcon
		{
			get { return !string.IsNullOrEmpty(ECGIcon); }
		}

		/// <summary>
		/// Maps the parsed rhythm to an icon resource name. An unset rhythm or an unmapped value
		/// yields "", which makes HasECGIcon false. VentricularTachycardia and
		/// MonomorphicVentricularTachycardia share one icon.
		/// </summary>
		public override string ECGIcon
		{
			get
			{
				if (!rhythm.IsSet)
				{
					return "";
				}
				string icon = "";
				switch (SafeGetRhythm())
				{
					case ZalrevelResponseEcgBasicRhythm.SinusRhythm:
						icon = "ECG01_Sinus_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.SinusRhythm60:
						icon = "ECG28_Sinus_60";
						break;
					case ZalrevelResponseEcgBasicRhythm.SinusWithIschemia:
						icon = "ECG25_Sinus_with_Ischemia";
						break;
					case ZalrevelResponseEcgBasicRhythm.SinusPostIschemia:
						icon = "ECG32_Sinus_with_PostIschemia";
						break;
					case ZalrevelResponseEcgBasicRhythm.SinusWithInferiorSTElevation:
						icon = "ECG26_Sinus_with_inferior_AMI_ST_elevation";
						break;
					case ZalrevelResponseEcgBasicRhythm.AnteriorMI:
						icon = "ECG05_AMI_Ant";
						break;
					case ZalrevelResponseEcgBasicRhythm.AnteriorMILate:
						icon = "ECG31_AMI_AntLate";
						break;
					case  ZalrevelResponseEcgBasicRhythm.SinusWithLeftBBB_V1:
						icon = "ECG24_Sinus_w_LBBB_V1";
						break;
					case ZalrevelResponseEcgBasicRhythm.SinusWithRightBBB_V1:
						icon = "ECG23_Sinus_w_RBBB_V1";
						break;
					case ZalrevelResponseEcgBasicRhythm.SinusLeftAxisDeviation:
						icon = "ECG33_Sinus_Hypertrophia";
						break;
					case ZalrevelResponseEcgBasicRhythm.Hyperkalemia:
						icon = "ECG03_Hyperkal";
						break;
					case ZalrevelResponseEcgBasicRhythm.WPW:
						icon = "ECG02_WPW";
						break;
					case ZalrevelResponseEcgBasicRhythm.SinusRightAxisDeviation:
						icon = "ECG34_Sinus_Right_Hypertrophia";
						break;
					case ZalrevelResponseEcgBasicRhythm.SinusRightAxisDeviationStressed:
						icon = "ECG35_Sinus_Right_Hypertrophia_Stressed";
						break;
					case ZalrevelResponseEcgBasicRhythm.LongQT:
						icon = "ECG04_Long_QT_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.FirstDegAV:
						icon = "ECG09_1st_deg_AVB_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.SecondDegAVType1:
						icon = "ECG10_2nd_deg_AVB_I_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.SecondDegAVType2:
						icon = "ECG11_2nd_deg_AVB_II_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.ThirdDegAV:
						icon = "ECG12_3nd_deg_AVB_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.Standstill:
						icon = "ECG18_Standstill";
						break;
					case ZalrevelResponseEcgBasicRhythm.SupraventricularTachycardia:
						icon = "ECG22_SVT_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.MultiformAtrial:
						icon = "ECG21_MAT_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.AtrialFlutter:
						icon = "ECG08_AFlutt_D";
						break;
					case ZalrevelResponseEcgBasicRhythm.AtrialFibrilation:
						icon = "ECG07_AFib_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.Junctional:
						icon = "ECG06_Junct_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.Idioventricular:
						icon = "ECG13_Idiov_A";
						break;
					case ZalrevelResponseEcgBasicRhythm.VentricularTachycardia:
						icon = "ECG14_VT";
						break;
					case ZalrevelResponseEcgBasicRhythm.MonomorphicVentricularTachycardia:
						icon = "ECG14_VT";
						break;
					case ZalrevelResponseEcgBasicRhythm.Torsade:
						icon = "ECG16_Torsade";
						break;
					case ZalrevelResponseEcgBasicRhythm.VentricularFibrilation:
						icon = "ECG17_VF";
						break;
					case ZalrevelResponseEcgBasicRhythm.Asystole:
						icon = "ECG27_Asystole";
						break;
					case ZalrevelResponseEcgBasicRhythm.Pacer:
						icon = "ECG20_Pacem";
						break;
					case ZalrevelResponseEcgBasicRhythm.PacerDDD:
						icon = "ECG29_Pacer_DDD";
						break;
					case ZalrevelResponseEcgBasicRhythm.PacerLOC:
						icon = "ECG30_Pacer_LOC";
						break;
					default:
						icon = "";
						break;
				}
				return icon;
			}
		}

		#endregion

		#region Private properties

		/// <summary>
		/// Picks the allowed range for hr from the rhythm and sometimes presets heartRate from
		/// severity. For atrial flutter, severities 1, 2 and 3 give 75, 100 and 150 inside a fixed
		/// 75–150 range. Asystole below severity 3 gets a 0–0 range, so any write pins hr to 0.
		/// Other rhythms ask the capabilities model for a range, passing the rhythm through
		/// GetDependencyValue.
		/// </summary>
		private void adjustHeartRate()
		{
			DataModels.Range newHrRange;
			if (rhythm.Value == ZalrevelResponseEcgBasicRhythm.Asystole.ToCustomString())
			{
				// At severity 3, asystole takes the capabilities range looked up with asystole
				// forced as the dependency and adopts that range's default as heartRate.
				if (severity.DoubleValue == 3)
				{
					DataModels.Range range = new DataModels.Range(DataModels.SimDesignerManikinCapabilitiesModel.get().GetRange(AllResponsesEnum.CurrentHr, Signs.Platform, Signs.ManikinName,
						delegate(AllResponsesEnum dependentId)
						{
							return ZalrevelResponseEcgBasicRhythm.Asystole.ToCustomString();
						}));
					newHrRange = new DataModels.Range(range.Min, range.Max, range.Default, range.Decimals);
					heartRate = range.Default;
				}
				else
				{
					newHrRange = new DataModels.Range(0, 0, 0, 0);
				}
			}
			else if (rhythm.Value == ZalrevelResponseEcgBasicRhythm.AtrialFlutter.ToCustomString())
			{
				newHrRange = new DataModels.Range(75, 150, 75, 0);
				if (severity.DoubleValue == 3)
				{
					heartRate = 150;
				}
				else if (severity.DoubleValue == 2)
				{
					heartRate = 100;
				}
				else if (severity.DoubleValue == 1)
				{
					heartRate = 75;
				}
				setDefaultHR = true;
			}
			else if (rhythm.Value == ZalrevelResponseEcgBasicRhythm.SecondDegAVType1.ToCustomString())
			{
				newHrRange = new DataModels.Range(DataModels.SimDesignerManikinCapabilitiesModel.get()
					.GetRange(AllResponsesEnum.CurrentHr, Signs.Platform, Signs.ManikinName,
					               delegate(AllResponsesEnum dependentId) { return GetDependencyValue(dependentId); }));
				if (severity.DoubleValue == 3)
				{
					heartRate = 65;
				}
				else if (severity.DoubleValue == 2)
				{
					heartRate = 60;
				}
				else if (severity.DoubleValue == 1)
				{
					heartRate = 50;
				}
				setDefaultHR = true;
			}
			else if (rhythm.Value == ZalrevelResponseEcgBasicRhythm.SecondDegAVType2.ToCustomString())
			{
				newHrRange = new DataModels.Range(DataModels.SimDesignerManikinCapabilitiesModel.get()
					.GetRange(AllResponsesEnum.CurrentHr, Signs.Platform, Signs.ManikinName,
					               delegate(AllResponsesEnum dependentId) { return GetDependencyValue(dependentId); }));
				if (severity.DoubleValue == 3)
				{
					heartRate = 60;
				}
				else if (severity.DoubleValue == 2)
				{
					heartRate = 55;
				}
				else if (severity.DoubleValue == 1)
				{
					heartRate = 40;
				}
				setDefaultHR = true;
			}
			else
			{
				newHrRange = new DataModels.Range(DataModels.SimDesignerManikinCapabilitiesModel.get()
					.GetRange(AllResponsesEnum.CurrentHr, Signs.Platform, Signs.ManikinName,
					   delegate(AllResponsesEnum dependentId) { return GetDependencyValue(dependentId); }));

			}
			// hr is written only if it is already set or a preset branch has run. The value is
			// clamped into the range; for example, with a range of 30 to 160, a heartRate of 180
			// is written as 160.
			if (hr.IsSet || setDefaultHR)
			{
				if (heartRate < newHrRange.Min)
				{
					hr.DoubleValue = newHrRange.Min;
				}
				else if (heartRate > newHrRange.Max)
				{
					hr.DoubleValue = newHrRange.Max;
				}
				else
				{
					hr.DoubleValue = heartRate;
				}
			}
		}

		/// <summary>
		/// Callback for capability range lookups. The CurrentHr range here depends only on the
		/// basic rhythm, so any other dependent id throws.
		/// </summary>
		private string GetDependencyValue(AllResponsesEnum dependentId)
		{
			if (dependentId != AllResponsesEnum.ZalrevelResponseEcgBasicRhythm)
			{
				throw new Exception("ECGVitalSignViewModel.GetDependencyValue() called with another dependent id than ZalrevelResponseEcgBasicRhythm");
			}
			return rhythm.Value;
		}

		/// <summary>
		/// Never throws: a null or unparseable rhythm string falls back to sinus rhythm, which the
		/// icon and extrasystole switches rely on.
		/// </summary>
		private ZalrevelResponseEcgBasicRhythm SafeGetRhythm()
		{
			if (SelectedBasicRhythm == null)
			{
				return ZalrevelResponseEcgBasicRhythm.SinusRhythm;
			}
			try
			{
				return (ZalrevelResponseEcgBasicRhythm)BasicRhythmEnumFromString(SelectedBasicRhythm);
			}
			catch (Exception)
			{
				return ZalrevelResponseEcgBasicRhythm.SinusRhythm;
			}
		}
		/// <summary>
		/// Rebuilds the severity UI for the current rhythm. It clears all labels first and drops
		/// pea for rhythms that cannot offer it. It then fetches the severity range from the
		/// capabilities model with this rhythm as the dependency and fills in the header and low,
		/// mid and high labels. Any rhythm without severity loses both the range and the stored
		/// severity.
		/// </summary>
		private void updateSeverity()
		{
			ZalrevelResponseEcgBasicRhythm ecgType = SafeGetRhythm();
			SeverityHeader = "";
			SeverityLow = "";
			SeverityMid = "";
			SeverityHigh = "";
			if (ecgType == ZalrevelResponseEcgBasicRhythm.VentricularFibrilation
				||ecgType == ZalrevelResponseEcgBasicRhythm.Asystole
				||ecgType == ZalrevelResponseEcgBasicRhythm.Standstill
				)
			{
				HasPEAChoice = false;
				pea.Remove();
			}
			else
			{
				HasPEAChoice = true;
			}
			DataModels.Range severityRange = new DataModels.Range(DataModels.SimDesignerManikinCapabilitiesModel.get().GetRange(AllResponsesEnum.ZalrevelResponseEcgSeverity, Signs.Platform, Signs.ManikinName,
					   delegate(AllResponsesEnum dependentId) { return ecgType.ToCustomString(); }));
			// A fresh Range is built and Increment is copied explicitly, so the view model holds
			// its own copy of the capabilities range.
			SeverityRange = new DataModels.Range(severityRange.Min, severityRange.Max, severityRange.Default, severityRange.Decimals)
			{
				Increment = severityRange.Increment
			};

			if (ecgType == ZalrevelResponseEcgBasicRhythm.Hyperkalemia)
			{
				HasSeverity = true;
				SeverityHeader = Localization.Translate("Severity");
			}
			else if (ecgType == ZalrevelResponseEcgBasicRhythm.Asystole)
			{
				HasSeverity = true;
				SeverityLow = SimDesigner.Resources.Application.ECGVitalSignViewModel_Asystole;
				SeverityMid = SimDesigner.Resources.Application.ECGVitalSignViewModel_P_waves;
				SeverityHigh = SimDesigner.Resources.Application.ECGVitalSignViewModel_Agonal;
			}
			else if (ecgType == ZalrevelResponseEcgBasicRhythm.AtrialFlutter)
			{
				HasSeverity = true;
				SeverityHeader = Localization.Translate("heartrateConduction");
				SeverityLow = "75/4:1";
				SeverityMid = "100/3:1";
				SeverityHigh = "150/2:1";
			}
			else if (ecgType == ZalrevelResponseEcgBasicRhythm.SecondDegAVType1)
			{
				HasSeverity = true;
				SeverityHeader = Localization.Translate("heartrateConduction");
				SeverityLow = "50/3:2";
				SeverityMid = "60/4:3";
				SeverityHigh = "65/5:4";
			}
			else if (ecgType == ZalrevelResponseEcgBasicRhythm.SecondDegAVType2)
			{
				HasSeverity = true;
				SeverityHeader = Localization.Translate("heartrateConduction");
				SeverityLow = "40/2:1";
				SeverityMid = "55/3:2";
				SeverityHigh = "60/4:3";
			}
			else if (ecgType == ZalrevelResponseEcgBasicRhythm.AnteriorMI || ecgType == ZalrevelResponseEcgBasicRhythm.SinusWithInferiorSTElevation)
			{
				HasSeverity = true;
				SeverityHeader = Localization.Translate("STElevation");
			}
			else if (ecgType == ZalrevelResponseEcgBasicRhythm.VentricularFibrilation)
			{
				HasSeverity = true;
				SeverityHeader = Localization.Translate("Amplitude");
				SeverityLow = "0.1 mV";
				SeverityMid = "";
				SeverityHigh = "1.0 mV";
			}
			else
			{
				HasSeverity = false;
				SeverityRange = null;
				severity.Remove();
			}
		}
		/// <summary>
		/// Copies the rhythm's delay onto the six dependent responses; hr is not included.
		/// </summary>
		private void updateDelay_Seconds()
		{
			systole.Delay_Seconds = systoleFrequency.Delay_Seconds = severity.Delay_Seconds = muscularArtefact.Delay_Seconds
				= electricalArtefact.Delay_Seconds = pea.Delay_Seconds = rhythm.Delay_Seconds;
		}
		#endregion

		#region UI custom properties

		/// <summary>
		/// When true the user should be able to choose PEA
		/// </summary>
		public bool HasPEAChoice { get; private set; }

		public bool HasSeverity { get; private set; }
		public SimDesigner.DataModels.Range SeverityRange { get; private set; }
		public string SeverityHeader { get; private set; }
		public string SeverityLow { get; private set; }
		public string SeverityMid { get; private set; }
		public string SeverityHigh { get; private set; }
		/// <summary>
		/// The rhythm delay is split into minutes and seconds. For example, 125 s reads as 2
		/// minutes and 5 seconds. Setting seconds to 30 gives 60 * 2 + 30 = 150. Setting minutes to
		/// 3 from 125 gives 5 + 180 = 185. A seconds value over 59 carries into the minutes, so 75
		/// from 125 gives 195.
		/// </summary>
		public uint Delay_Seconds
		{
			get
			{
				return rhythm.Delay_Seconds % 60;
			}
			set
			{
				rhythm.Delay_Seconds = 60 * (rhythm.Delay_Seconds / 60) + value;
				updateDelay_Seconds();
			}
		}
		public uint Delay_Minutes
		{
			get
			{
				return rhythm.Delay_Seconds / 60;
			}
			set
			{
				rhythm.Delay_Seconds = (rhythm.Delay_Seconds % 60) + 60 * value;
				updateDelay_Seconds();
			}
		}


		public override string ShortTitleText
		{
			get
			{
				// A set rhythm is shown by its translated name, with the translated "ECG" title as
				// a fallback when no name comes back.
				if (rhythm.IsSet)
				{
					string name = Localization.TranslateEnum((Enum)Enum.Parse(typeof(Zalrevel.ScenarioFileLib.Enumerations.BasicRhythmEnum), SelectedBasicRhythm), true);
					if (!String.IsNullOrEmpty(name))
					{
						return name;
					}
					return Localization.Translate("ECG");
				}
				else
				{
					return base.ShortTitleText;
				}
			}
		}

		public override string ValueText
		{
			// ECG has no numeric value to show; the rhythm appears through the title and the icon
			// instead.
			get { return ""; }
		}

		#endregion
		/// <summary>
		/// Builds a new view model over a clone of the response set. Because the constructor
		/// re-derives everything from that data, state such as heartRate and setDefaultHR starts
		/// over in the copy.
		/// </summary>
		public override VitalSignBaseViewModel Clone()
		{
			return new ECGVitalSignViewModel(Signs.Clone());
		}
	}
}
