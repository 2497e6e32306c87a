/*
 * Declares the enumerations that scenario files use and gives each one a from-text and a to-text
 * wrapper. Every wrapper hands its work to the generic FromString<T> or ToString<T> imported from
 * EnumXmlText, so how text is matched, and what happens on bad input, is decided there and not
 * here. Unless a member has an explicit value, its number comes from its position in the list.
 * That number matters wherever other code casts or stores values as integers, as in MediaSizeEnum
 * and VariableTypeEnum. EnumerationsExtensions offers the to-text conversion again, as extension
 * methods, for eighteen of these enums, and each of those calls back into Enumerations. Neither
 * class declares a field.
 */
using System;
using LiquidTechnologies.Runtime;
using static Zalrevel.DrugFileLib.EnumXmlText;

namespace Zalrevel.ScenarioFileLib
{
	/// <summary>
	/// The enumerations of the scenario schema and of the programs that read scenarios. The XML
	/// text of a value is its name; XxxFromString and XxxToString convert between the two and
	/// are named by the member attributes of the generated classes.
	/// </summary>
	public static class Enumerations
	{
		/// <summary>
		/// Numbers come from order, so YEAR is 0 and MINUTE is 5. An enum's default value is 0, so
		/// a field of this type that is never assigned reads as YEAR. The mixed casing (YEAR,
		/// Months, DAY) is part of the member names and must stay exactly as written.
		/// </summary>
		public enum AgeUnitEnum
		{
			YEAR,
			Months,
			Weeks,
			DAY,
			HOUR,
			MINUTE,
		}

		/// <summary>Reads the XML text of a AgeUnitEnum; an unknown text is an error.</summary>
		public static AgeUnitEnum AgeUnitEnumFromString(string value)
		{
			// Every FromString wrapper in this class is this one line. The type argument names the
			// enum to read, because the string argument cannot supply it. None of the wrappers
			// checks the input itself; null, empty or unmatched text is handled by the imported
			// FromString.
			return FromString<AgeUnitEnum>(value);
		}

		public static string AgeUnitEnumToString(AgeUnitEnum value)
		{
			// The explicit type argument is what routes this call to the imported generic
			// ToString. Without it, the simple name ToString would bind to object.ToString, which
			// takes no argument, and the call would not compile. The same holds for every
			// XxxToString in this class.
			return ToString<AgeUnitEnum>(value);
		}

		/// <summary>
		/// AGT is 0 and UNSET is 1, so a field of this type that was never set reads as AGT, not
		/// UNSET. Code that needs an explicit unset state has to assign UNSET itself.
		/// </summary>
		public enum AnestethicLabelEnum
		{
			AGT,
			UNSET,
		}

		/// <summary>Reads the XML text of a AnestethicLabelEnum; an unknown text is an error.</summary>
		public static AnestethicLabelEnum AnestethicLabelEnumFromString(string value)
		{
			return FromString<AnestethicLabelEnum>(value);
		}

		public static string AnestethicLabelEnumToString(AnestethicLabelEnum value)
		{
			return ToString<AnestethicLabelEnum>(value);
		}

		/// <summary>
		/// EXTERNAL is 0, so it is the value a new or unassigned field of this type holds.
		/// </summary>
		public enum AntennaEnum
		{
			EXTERNAL,
			INTERNAL,
		}

		/// <summary>Reads the XML text of a AntennaEnum; an unknown text is an error.</summary>
		public static AntennaEnum AntennaEnumFromString(string value)
		{
			return FromString<AntennaEnum>(value);
		}

		public static string AntennaEnumToString(AntennaEnum value)
		{
			return ToString<AntennaEnum>(value);
		}

		/// <summary>
		/// CHECKBOX is 0 and is therefore the default; ALL_SELECTED is 1 and ONE_SELECTED is 2.
		/// </summary>
		public enum CompositeTypeEnum
		{
			CHECKBOX,
			ALL_SELECTED,
			ONE_SELECTED,
		}

		/// <summary>Reads the XML text of a CompositeTypeEnum; an unknown text is an error.</summary>
		public static CompositeTypeEnum CompositeTypeEnumFromString(string value)
		{
			return FromString<CompositeTypeEnum>(value);
		}

		public static string CompositeTypeEnumToString(CompositeTypeEnum value)
		{
			return ToString<CompositeTypeEnum>(value);
		}

		/// <summary>
		/// GREATER is 2 here but 1 in TimeoutOperatorEnum, and GREATER_EQUAL is 4 here but 2 there.
		/// Casting one operator enum to the other by number does not keep the member name; only
		/// going through the name does.
		/// </summary>
		public enum ConditionOperatorEnum
		{
			EQUAL,
			LESS,
			GREATER,
			LessEqual,
			GREATER_EQUAL,
			IsAnyValue,
			NOT_EQUAL,
		}

		/// <summary>Reads the XML text of a ConditionOperatorEnum; an unknown text is an error.</summary>
		public static ConditionOperatorEnum ConditionOperatorEnumFromString(string value)
		{
			return FromString<ConditionOperatorEnum>(value);
		}

		public static string ConditionOperatorEnumToString(ConditionOperatorEnum value)
		{
			return ToString<ConditionOperatorEnum>(value);
		}

		/// <summary>
		/// NOT_APPLICABLE is 0, so an unassigned value reads as not applicable rather than
		/// Undefined, which is 4.
		/// </summary>
		public enum CorrectnessEnum
		{
			NOT_APPLICABLE,
			Neutral,
			Correct,
			Incorrect,
			Undefined,
		}

		/// <summary>Reads the XML text of a CorrectnessEnum; an unknown text is an error.</summary>
		public static CorrectnessEnum CorrectnessEnumFromString(string value)
		{
			return FromString<CorrectnessEnum>(value);
		}

		public static string CorrectnessEnumToString(CorrectnessEnum value)
		{
			return ToString<CorrectnessEnum>(value);
		}

		/// <summary>
		/// FHR is 0 and is the default; Tachysystole, the last member, is 7.
		/// </summary>
		public enum CtgPatternEnum
		{
			FHR,
			Const,
			SmoothRiseFall,
			SmoothPeak,
			Accel,
			Decel,
			Sinusoidal,
			Tachysystole,
		}

		/// <summary>Reads the XML text of a CtgPatternEnum; an unknown text is an error.</summary>
		public static CtgPatternEnum CtgPatternEnumFromString(string value)
		{
			return FromString<CtgPatternEnum>(value);
		}

		public static string CtgPatternEnumToString(CtgPatternEnum value)
		{
			return ToString<CtgPatternEnum>(value);
		}

		/// <summary>
		/// Weight is 0 and None is 2, so an unassigned field of this type means Weight, not None.
		/// The trailing unit-like members, MlMin through ML, are 8 to 12.
		/// </summary>
		public enum DoseAdjustEnum
		{
			Weight,
			WeightIchFactor,
			None,
			Ich,
			DOSE,
			RATE,
			CONCENTRATION,
			STRENGTH,
			MlMin,
			MlKgMin,
			KgMin,
			MgMl,
			ML,
		}

		/// <summary>Reads the XML text of a DoseAdjustEnum; an unknown text is an error.</summary>
		public static DoseAdjustEnum DoseAdjustEnumFromString(string value)
		{
			return FromString<DoseAdjustEnum>(value);
		}

		public static string DoseAdjustEnumToString(DoseAdjustEnum value)
		{
			return ToString<DoseAdjustEnum>(value);
		}

		/// <summary>
		/// LOG_ONLY is 0 and therefore the default; Any is 2.
		/// </summary>
		public enum FeedbackEnum
		{
			LOG_ONLY,
			Neutral,
			Any,
		}

		/// <summary>Reads the XML text of a FeedbackEnum; an unknown text is an error.</summary>
		public static FeedbackEnum FeedbackEnumFromString(string value)
		{
			return FromString<FeedbackEnum>(value);
		}

		public static string FeedbackEnumToString(FeedbackEnum value)
		{
			return ToString<FeedbackEnum>(value);
		}

		/// <summary>
		/// CM is 0, so heights default to CM unless Inches (1) is set.
		/// </summary>
		public enum HeightUnitEnum
		{
			CM,
			Inches,
		}

		/// <summary>Reads the XML text of a HeightUnitEnum; an unknown text is an error.</summary>
		public static HeightUnitEnum HeightUnitEnumFromString(string value)
		{
			return FromString<HeightUnitEnum>(value);
		}

		public static string HeightUnitEnumToString(HeightUnitEnum value)
		{
			return ToString<HeightUnitEnum>(value);
		}

		public enum MediaSizeEnum
		{
			// In the order of 013's MediaViewEnum, which converts to and from these by number.
			HIDDEN,
			/// <summary>
			/// With implicit numbering, HIDDEN is 0, CONTROLS_ONLY 1, NORMAL 2, FIT_SCREEN 3 and
			/// FULL_SCREEN 4. Inserting or moving a member changes the number each later member
			/// carries through that numeric conversion.
			/// </summary>
			CONTROLS_ONLY,
			NORMAL,
			FIT_SCREEN,
			FULL_SCREEN,
		}

		/// <summary>Reads the XML text of a MediaSizeEnum; an unknown text is an error.</summary>
		public static MediaSizeEnum MediaSizeEnumFromString(string value)
		{
			return FromString<MediaSizeEnum>(value);
		}

		public static string MediaSizeEnumToString(MediaSizeEnum value)
		{
			return ToString<MediaSizeEnum>(value);
		}

		/// <summary>
		/// MEDIA (2), OTHER (5) and OtherMedia (6) are three distinct members with their own
		/// numbers. A test against one of them does not match the others.
		/// </summary>
		public enum MediaTypeEnum
		{
			LAB,
			RADIOLOGY,
			MEDIA,
			Video,
			Techmed,
			OTHER,
			OtherMedia,
			Image,
			Web,
		}

		/// <summary>Reads the XML text of a MediaTypeEnum; an unknown text is an error.</summary>
		public static MediaTypeEnum MediaTypeEnumFromString(string value)
		{
			return FromString<MediaTypeEnum>(value);
		}

		public static string MediaTypeEnumToString(MediaTypeEnum value)
		{
			return ToString<MediaTypeEnum>(value);
		}

		/// <summary>
		/// ON is 0 and OFF is 1, so a field of this type that was never set reads as ON.
		/// </summary>
		public enum OnOffEnum
		{
			ON,
			OFF,
		}

		/// <summary>Reads the XML text of a OnOffEnum; an unknown text is an error.</summary>
		public static OnOffEnum OnOffEnumFromString(string value)
		{
			return FromString<OnOffEnum>(value);
		}

		public static string OnOffEnumToString(OnOffEnum value)
		{
			return ToString<OnOffEnum>(value);
		}

		/// <summary>
		/// START is 1 here but 0 in TimerStatusEnum. Each enum is its own scope, so the same member
		/// name in two enums is two unrelated values, written with their type, as in
		/// ScenarioControlEnum.START.
		/// </summary>
		public enum ScenarioControlEnum
		{
			PAUSE,
			START,
			END,
			FAST_FORWARD,
		}

		/// <summary>Reads the XML text of a ScenarioControlEnum; an unknown text is an error.</summary>
		public static ScenarioControlEnum ScenarioControlEnumFromString(string value)
		{
			return FromString<ScenarioControlEnum>(value);
		}

		public static string ScenarioControlEnumToString(ScenarioControlEnum value)
		{
			return ToString<ScenarioControlEnum>(value);
		}

		/// <summary>
		/// SET_ABSOLUTE is 0 and is the default; PresetDefaults, the last member, is 9.
		/// </summary>
		public enum SetTypeEnum
		{
			SET_ABSOLUTE,
			SET_ADD,
			SET_SUB,
			Multiply,
			Divide,
			SetTimer,
			ToggleState,
			Fixed,
			Remove,
			PresetDefaults,
		}

		/// <summary>Reads the XML text of a SetTypeEnum; an unknown text is an error.</summary>
		public static SetTypeEnum SetTypeEnumFromString(string value)
		{
			return FromString<SetTypeEnum>(value);
		}

		public static string SetTypeEnumToString(SetTypeEnum value)
		{
			return ToString<SetTypeEnum>(value);
		}

		/// <summary>
		/// MALE is 0, FEMALE 1 and UNSPECIFIED 2, so a field that was never set reads as MALE, not
		/// UNSPECIFIED.
		/// </summary>
		public enum SexEnum
		{
			MALE,
			FEMALE,
			UNSPECIFIED,
		}

		/// <summary>Reads the XML text of a SexEnum; an unknown text is an error.</summary>
		public static SexEnum SexEnumFromString(string value)
		{
			return FromString<SexEnum>(value);
		}

		public static string SexEnumToString(SexEnum value)
		{
			return ToString<SexEnum>(value);
		}

		/// <summary>
		/// NONE is 0 and is the default. Counting on from there, Duration is 17, RELATIVE_TIMER 18,
		/// Phase1 to Phase4 are 20 to 23, and Expired is 24. Adding members at the end keeps these
		/// numbers; inserting one earlier moves every later member up by one.
		/// </summary>
		public enum TimeoutEnum
		{
			NONE,
			ActionWaitWhenElapsed,
			NotInLoop,
			Start,
			PatientTimeTimeoutType,
			RELATIVE_EXECUTION_ELEMENT,
			RELATIVE_VIEW,
			RELATIVE_HANDLER,
			RELATIVE_SCENARIO,
			TimerSimulationSeconds,
			TrendPredictionFixedTime,
			TrendPredictionInterpolation,
			TrendPredictionSeconds,
			MinimumTimesStimulated,
			MinimumTimesTriggered,
			MinimumUpTime,
			MinimumDownTime,
			Duration,
			RELATIVE_TIMER,
			TotalTime,
			Phase1,
			Phase2,
			Phase3,
			Phase4,
			Expired,
		}

		/// <summary>Reads the XML text of a TimeoutEnum; an unknown text is an error.</summary>
		public static TimeoutEnum TimeoutEnumFromString(string value)
		{
			return FromString<TimeoutEnum>(value);
		}

		public static string TimeoutEnumToString(TimeoutEnum value)
		{
			return ToString<TimeoutEnum>(value);
		}

		/// <summary>
		/// LESS_EQUAL is 0 and therefore the default; DROPS_BELOW_VALUE, the last member, is 8.
		/// </summary>
		public enum TimeoutOperatorEnum
		{
			LESS_EQUAL,
			GREATER,
			GREATER_EQUAL,
			TIME_EXPIRED,
			TIME_EXPIRED_BY_SECONDS,
			MinThan,
			Equal,
			EXCEEDS_VALUE,
			DROPS_BELOW_VALUE,
		}

		/// <summary>Reads the XML text of a TimeoutOperatorEnum; an unknown text is an error.</summary>
		public static TimeoutOperatorEnum TimeoutOperatorEnumFromString(string value)
		{
			return FromString<TimeoutOperatorEnum>(value);
		}

		public static string TimeoutOperatorEnumToString(TimeoutOperatorEnum value)
		{
			return ToString<TimeoutOperatorEnum>(value);
		}

		/// <summary>
		/// START is 0 here, so an unassigned TimerStatusEnum reads as START rather than Idle (1) or
		/// NoChange (2).
		/// </summary>
		public enum TimerStatusEnum
		{
			START,
			Idle,
			NoChange,
		}

		/// <summary>Reads the XML text of a TimerStatusEnum; an unknown text is an error.</summary>
		public static TimerStatusEnum TimerStatusEnumFromString(string value)
		{
			return FromString<TimerStatusEnum>(value);
		}

		public static string TimerStatusEnumToString(TimerStatusEnum value)
		{
			return ToString<TimerStatusEnum>(value);
		}

		/// <summary>
		/// NONE is 0 and is the default. The lowercase any is an ordinary member with the value 3,
		/// and its casing is part of its name.
		/// </summary>
		public enum TransitionEnum
		{
			NONE,
			Timeout,
			AFTER,
			any,
		}

		/// <summary>Reads the XML text of a TransitionEnum; an unknown text is an error.</summary>
		public static TransitionEnum TransitionEnumFromString(string value)
		{
			return FromString<TransitionEnum>(value);
		}

		public static string TransitionEnumToString(TransitionEnum value)
		{
			return ToString<TransitionEnum>(value);
		}

		/// <summary>
		/// LINEAR is 0, so curves default to linear unless Exponential (1) is set.
		/// </summary>
		public enum TrendCurveEnum
		{
			LINEAR,
			Exponential,
		}

		/// <summary>Reads the XML text of a TrendCurveEnum; an unknown text is an error.</summary>
		public static TrendCurveEnum TrendCurveEnumFromString(string value)
		{
			return FromString<TrendCurveEnum>(value);
		}

		public static string TrendCurveEnumToString(TrendCurveEnum value)
		{
			return ToString<TrendCurveEnum>(value);
		}

		/// <summary>
		/// WHEN_TRUE is 0 and is the default, while NONE is 6 and NEVER is 7. An unassigned field
		/// therefore means WHEN_TRUE, not NONE.
		/// </summary>
		public enum TrueWhenEnum
		{
			WHEN_TRUE,
			AfterTimeout,
			AfterRevokeOrTimeout,
			BeforeDelayElapses,
			WhileFalse,
			ExactlyOnce,
			NONE,
			NEVER,
			ONE,
			DURING,
			BEFORE,
		}

		/// <summary>Reads the XML text of a TrueWhenEnum; an unknown text is an error.</summary>
		public static TrueWhenEnum TrueWhenEnumFromString(string value)
		{
			return FromString<TrueWhenEnum>(value);
		}

		public static string TrueWhenEnumToString(TrueWhenEnum value)
		{
			return ToString<TrueWhenEnum>(value);
		}

		/// <summary>
		/// __NULL is an ordinary member with the value 1, not the C# null. An enum is a value type,
		/// so a field of this type is never null and defaults to USE_LEGACY (0).
		/// </summary>
		public enum UsageEnum
		{
			USE_LEGACY,
			__NULL,
			Yes,
			No,
			Default,
			NOT_USED,
		}

		/// <summary>Reads the XML text of a UsageEnum; an unknown text is an error.</summary>
		public static UsageEnum UsageEnumFromString(string value)
		{
			return FromString<UsageEnum>(value);
		}

		public static string UsageEnumToString(UsageEnum value)
		{
			return ToString<UsageEnum>(value);
		}

		/// <summary>
		/// int, double, bool, enum and string are C# keywords and cannot be bare member names, so
		/// those five members carry a trailing underscore.
		/// </summary>
		public enum VariableTypeEnum
		{
			// 013 casts UserDefinedVariableTypeEnum and TimerTypeEnum to these values.
			int_ = 0,
			double_ = 1,
			bool_ = 2,
			enum_ = 3,
			string_ = 4,
			TIMER_UP = 5,
			TIMER_DOWN = 6,
			DYNAMIC = 7,
			/// <summary>
			/// Explicit values stop at DYNAMIC = 7, so numbering continues by position from here:
			/// PERSISTENT is 8, AnalogValue 9, Null 11 and FixTimer 27. Inserting a member above
			/// this line, or giving one an explicit value, shifts every implicit value after it and
			/// breaks the numeric casts noted above.
			/// </summary>
			PERSISTENT,
			AnalogValue,
			TIME,
			Null,
			Binary,
			TextFile,
			CSVFile,
			Number,
			Seconds,
			Language,
			Decimal,
			Expression,
			Date,
			Duration,
			Path,
			Object,
			List,
			DateAndTime,
			Array,
			FixTimer,
		}

		/// <summary>Reads the XML text of a VariableTypeEnum; an unknown text is an error.</summary>
		public static VariableTypeEnum VariableTypeEnumFromString(string value)
		{
			return FromString<VariableTypeEnum>(value);
		}

		public static string VariableTypeEnumToString(VariableTypeEnum value)
		{
			return ToString<VariableTypeEnum>(value);
		}

		/// <summary>
		/// KG is 0 and is the default; Pounds is 1.
		/// </summary>
		public enum WeightUnitEnum
		{
			KG,
			Pounds,
		}

		/// <summary>Reads the XML text of a WeightUnitEnum; an unknown text is an error.</summary>
		public static WeightUnitEnum WeightUnitEnumFromString(string value)
		{
			return FromString<WeightUnitEnum>(value);
		}

		public static string WeightUnitEnumToString(WeightUnitEnum value)
		{
			return ToString<WeightUnitEnum>(value);
		}

		/// <summary>
		/// YES is 0 and is the default, __NULL is 1, No is 2 and Maybe is 3. __NULL is an ordinary
		/// member, as in UsageEnum, and shares its number there only by position; the two are
		/// separate types.
		/// </summary>
		public enum YesNoMaybeEnum
		{
			YES,
			__NULL,
			No,
			Maybe,
		}

		/// <summary>Reads the XML text of a YesNoMaybeEnum; an unknown text is an error.</summary>
		public static YesNoMaybeEnum YesNoMaybeEnumFromString(string value)
		{
			return FromString<YesNoMaybeEnum>(value);
		}

		public static string YesNoMaybeEnumToString(YesNoMaybeEnum value)
		{
			return ToString<YesNoMaybeEnum>(value);
		}

		/// <summary>
		/// Right_Smart_PID01 is 0 and is the default. Many names differ only in case or suffix,
		/// such as SpO2, SPO2, SpO2_percent, SpO2_Percent, VocalSound and Vocalsound, or INAGT and
		/// InAGT. Each of these is a separate member with its own number, so a comparison against
		/// one spelling never matches another. Appending members at the end keeps existing numbers;
		/// inserting one in the middle shifts all later ones.
		/// </summary>
		public enum AllResponsesEnum
		{
			Right_Smart_PID01,
			Left_Smart_PID01,
			Smart_Eyelid_Status_SID138,
			Smart_Blink_Rate_SID139,
			Smart_Pupil_Response_SID140,
			Sound_AuscultationSoundPresetHeart,
			Sound_AuscultationSoundPresetLeftLung,
			Sound_AuscultationSoundPresetRightLung,
			Sound_AuscultationSoundPresetBowel,
			SeizureType,
			SeizureInfo,
			Fontanelle,
			SatLowerBound,
			SatUpperBound,
			PartialPressureEtCO2LowerBound,
			PartialPressureEtCO2UpperBound,
			BodyTemperatureLowerBound,
			BodyTemperatureUpperBound,
			SystolicNonInvasiveBPLowerBound,
			SystolicNonInvasiveBPUpperBound,
			DiastolicNonInvasiveBPLowerBound,
			DiastolicNonInvasiveBPUpperBound,
			HeartRateLowerBound,
			HeartRateUpperBound,
			BreathingRateLowerBound,
			BreathingRateUpperBound,
			CrdLowerBound,
			CrdUpperBound,
			CvpLowerBound,
			CvpUpperBound,
			PAPSysLowerBound,
			PAPSysUpperBound,
			PAPDiaLowerBound,
			PAPDiaUpperBound,
			PAWPLowerBound,
			PAWPUpperBound,
			AbsroptionO2LowerBound,
			AbsroptionO2UpperBound,
			AbsorptionN2OLowerBound,
			AbsorptionN2OUpperBound,
			AbsorptionAATLowerBound,
			AbsorptionAATUpperBound,
			PHLowerBound,
			PHUpperBound,
			ICPLowerBound,
			ICPUpperBound,
			TOFLowerBound,
			TOFUpperBound,
			TOFPercentLowerBound,
			TOFPercentUpperBound,
			PTCLowerBound,
			PTCUpperBound,
			FHRLowerBound,
			FHRUpperBound,
			ContractionDurationLowerBound,
			ContractionDurationUpperBound,
			ContractionIntervalLowerBound,
			ContractionIntervalUpperBound,
			LTVGainLowerBound,
			LTVGainUpperBound,
			LTVFrequencyLowerBound,
			LTVFrequencyUpperBound,
			SysBloodPressure,
			DiaBloodPressure,
			VolumeLevel,
			AuscultationGap,
			MonitorFlatline,
			PulseTypeAlssim,
			PulseTypeVS,
			CtgFhrReplacementPatternId,
			CtgBvReplacementPatternId,
			CtgUaReplacementPatternId,
			CtgFhrBaselineId,
			SetUrineFlow,
			SimMan_Carotid_Pulse,
			SimBaby_Simple_Absent_Pulse,
			SimMan_Left_Radial_Pulse,
			SimMan_3G_Left_Radial_Abnormal_Pulse,
			SimMan_Left_Pedal_Pulse,
			SimMan_Right_Pedal_Pulse,
			SimMan_Right_Radial_Pulse,
			SimMan_3G_Right_Radial_Abnormal_Pulse,
			Chest_rise,
			MuscleToneLeftArmResponse,
			TorsoMotionMasterResponse,
			AUSCULTATION_LUNG_SOUND_L,
			AUSCULTATION_LUNG_SOUND_R,
			AUSCULTATION_HEART_SOUND,
			AUSCULTATION_BOWEL_SOUND,
			AUSCULTATION_LUNG_VOLUME_L,
			AUSCULTATION_LUNG_VOLUME_R,
			AUSCULTATION_HEART_VOLUME,
			AUSCULTATION_BOWEL_VOLUME,
			OverrideDefibEnergyThreshold,
			SetUterusBleed,
			SetUterusBleedPercent,
			SpO2InPercent,
			CO2PartialPressureInMmHg,
			BloodTemperatureInDegreeCelcius,
			PeripheralTemperatureInDegreeCelcius,
			CardiacOutputInLitersPerMinute,
			CentralVenousPressureInMmHg,
			O2ConcentrationInspiredInPercent,
			O2ConcentrationExpiredInPercent,
			N2OConcentrationInspiredInPercent,
			N2OConcentrationExpiredInPercent,
			AnestheticAgentConcentrationInspiredInPercent,
			AnestheticAgentConcentrationExpiredInPercent,
			TOFCount,
			TOFRatioInPercent,
			PAP_SystolicInMmHg,
			WP_InMmHg,
			PAP_DiastolicInMmHg,
			EtCO2Flatline,
			PAP_Flatline,
			CVP_Flatline,
			Expiration,
			Inspiration,
			CyanosisRestPositionThreshold,
			ICP_InTenthsMmHg,
			pHInHundreds,
			PTC_InPercent,
			emdPea,
			basicRhythm,
			extraSystole,
			baseRateSetting,
			amplitudeSeverity,
			extraSystoleProbability,
			artifactMuscle,
			artifactRadiation50_60Hz,
			BreathsPerMinute,
			Capnography,
			BreathingPattern,
			ChestRise,
			bloodonoff_lower,
			bloodonoff_upper,
			BloodModeLower,
			BloodModeUpper,
			BloodStrengthLower,
			BloodStrengthUpper,
			RespirationRate_BPM,
			SpO2_percent,
			HeartRate_BPM,
			SystemicArterialSystolic_mmHg,
			SystemicArterialDiastolic_mmHg,
			PulmonaryArterySystolic_mmHg,
			PulmonaryArteryDiastolic_mmHg,
			PulmonaryCapillaryWedge_mmHg,
			ManikinTemperature_C,
			PatientTemperature_C,
			CO2_percent,
			VenousBloodO2ContentEstimate_percent,
			CVP_mmHg,
			FIO2_percent,
			ETO2_percent,
			FIN2O_percent,
			ETN2O_percent,
			FIAnesthetic_percent,
			ETAnesthetic_percent,
			TOF_percent,
			TOF4FR_percent,
			ICP_mmHg,
			BloodPH,
			PTC,
			FBAO_mmHg,
			MKeywordStateRTLabor,
			MKeywordTocoUterusTonePercentage,
			Airway_trismus,
			Airway_tongueEdema,
			Airway_pharyngeal,
			Airway_laryngospasm,
			Airway_capillaryRefillMax,
			Airway_rightLungResistance,
			Airway_leftLungResistance,
			Airway_stomach,
			Airway_rightPneumothorax,
			Airway_leftPneumothorax,
			Airway_lungCompliance,
			Airway_airwayBlock,
			Circulation_spo2,
			Airway_airwayClosed,
			Airway_in_bag_mask_mode,
			SetPaceCaptureEnable,
			SetPaceCaptureLimit,
			Convulsion,
			ZalrevelResponseCTGShow,
			ZalrevelResponseCTGHide,
			ZalrevelResponseCTGMoveToFront,
			ZalrevelResponseCTGMoveToBack,
			VocalSoundResponse,
			INAGT,
			ETAGT,
			Rhythm,
			ArtifactCauseIrregularity,
			VISUALIZATION_ECG,
			HR,
			TEMPERATURE,
			RESP_RATE,
			ABCDE,
			GAZE,
			SBP,
			SPO2,
			BRAIN_RESPONSE,
			A6004_TELRAVIO_FHRMonitor_CTGHistoryLength_s,
			ADVANCED_STOMACH_DISTENTION,
			STOMACH_DISTENTION_ADVANCED_PRESENCE,
			INTERCOSTAL,
			XIPHOID,
			SUPRASTERNAL,
			EXIPHOID_PRESENCE,
			SUPRASTERNAL_PRESENCE,
			DEPRECATED_RETRACTION,
			PSA2NDARY_CYANOSIS,
			SYMPTOM_CYANOSIS,
			ARBITRARY,
			PAUSE,
			ADVANCED_BIRTHING_POSITION,
			ADVANCED_FETAL_POSITION,
			FETAL_POSITION,
			Vocalsound,
			ZalrevelResponseVitalSignsOverride,
			CORE_IsLeftLegBleeding,
			BleedingLegLeft,
			CORE_IsHeadBleeding,
			BleedingHead,
			RightHemothorax,
			LeftHemothorax,
			CORE_RightAnteriorBreathSoundPlayback,
			CORE_RightLateralBreathSoundPlayback,
			CORE_LeftAnteriorBreathSoundPlayback,
			CORE_LeftLateralBreathSoundPlayback,
			CORE_RightPosteriorBreathSoundPlayback,
			CORE_RightPosteriorApexBreathSoundPlayback,
			CORE_LeftPosteriorBreathSoundPlayback,
			CORE_LeftPosteriorApexBreathSoundPlayback,
			CORE_RightMidAxillaryBreathSoundPlayback,
			CORE_LeftMidAxillaryBreathSoundPlayback,
			CORE_TracheaBreathSoundPlayback,
			BasicHeartRate,
			OutputIntensity,
			BasicRhythmType,
			CORE_OverwriteHeartArrhythmia,
			BasicPulse,
			SmartCompressionEnabled,
			GasPercentageVolume,
			CYANOSIS,
			CTGHISTORYLENGTHMINUTES,
			CTG_BV_Pattern_e,
			CTG_Combined_Pattern_e,
			CTG_FHR_Pattern_e,
			CTG_UA_Pattern_e,
			ZalrevelResponseCTGRiseDuration,
			ZalrevelResponseCTGDecelerationDepth,
			ZalrevelResponseCTGVariableDecelerationLowestValue,
			ZalrevelResponseCTGFallingDuration,
			ZalrevelResponseCTGHeartRateState,
			ZalrevelResponseCTGUterineActivityState,
			ZalrevelResponseCTGUterineFrequencyMode,
			ZalrevelResponseCTGVariableDecelerationShapeMode,
			ZalrevelResponseSoundOfContraction,
			CVP,
			FLATLINE_CVP,
			RR,
			Features_Simulate_Bowel_Sounds,
			Features_Simulate_Heart_Sounds_Case2,
			Features_Simulate_Lung_Sounds_Middle,
			SoundPresets,
			PupilsSoundPresets,
			StandardizedPatientSoundPresets,
			PretermSoundPresets,
			InAGT,
			ZalrevelResponse_Stage1Time,
			ZalrevelResponse_CtgPresetSpecial,
			ZalrevelResponseSimulation_StateMode,
			ZalrevelResponse_Presentation,
			ZalrevelResponse_CtgPatternEcg,
			ZalrevelResponse_CtgPatternFhrBaseline,
			ZalrevelResponse_CtgPatternUaBaseline,
			TrendPrintCtgStripfile,
			fPAPDIA,
			DefaultShockThreshold_Joule,
			ZalrevelResponseBasicRhythm,
			ZalrevelResponseVitalSigns,
			ZalrevelResponseAuscultationLungs,
			ZalrevelResponseAuscultationHeart,
			ZalrevelResponseAuscultationBowels,
			ZalrevelResponseAuscultationEsophageal,
			ZalrevelResponseAuscultationLungsLeft,
			ZalrevelResponseAuscultationLungsCenterLeft,
			ZalrevelResponseAuscultationLungsCenterRight,
			ZalrevelResponseAuscultationLungsRight,
			ZalrevelResponseAuscultationLungsLowerLeft,
			ZalrevelResponseAuscultationLungsLowerCenterLeft,
			ZalrevelResponseAuscultationLungsLowerCenterRight,
			ZalrevelResponseAuscultationLungsLowerRight,
			ZalrevelResponseAuscultationHeartMitral,
			ZalrevelResponseAuscultationHeartApex,
			ZalrevelResponseAuscultationHeartTricuspid,
			ZalrevelResponseAuscultationHeartAortic,
			ZalrevelResponseAuscultationHeartPulmonary,
			ZalrevelResponseAuscultationBowelsLeft,
			ZalrevelResponseAuscultationBowelsRight,
			ZalrevelResponseBloodPressureSoundsPresetName,
			ZalrevelResponseHeartSoundPresetName,
			ZalrevelResponseLungSoundPresetName,
			ZalrevelResponseRhythmSoundPresetName,
			NibpDiastole,
			NibpSystole,
			CapnometerMeasured,
			ICP,
			FetalPresentation,
			FetalPosition,
			FETAL_PRESENTATION_301,
			FETAL_POSITION_302,
			fPH,
			TOFPCT,
			ZalrevelResponseTimingEventStart,
			DelayerEnableProlongedDecel,
			TREND_SpO2_MIN,
			TREND_SpO2_MAX,
			TREND_EtCO2_MIN,
			TREND_EtCO2_MAX,
			TREND_TBlood_MIN,
			TREND_TBlood_MAX,
			TREND_TPeri_MIN,
			TREND_TPeri_MAX,
			TREND_BPSys_MIN,
			TREND_BPSys_MAX,
			TREND_BPDia_MIN,
			TREND_BPDia_MAX,
			TREND_HeartRate_MIN,
			TREND_HeartRate_MAX,
			TREND_RespirationRate_MIN,
			TREND_RespirationRate_MAX,
			TREND_COutput_MIN,
			TREND_COutput_MAX,
			TREND_PAPSys_MIN,
			TREND_PAPSys_MAX,
			TREND_PAPDia_MIN,
			TREND_PAPDia_MAX,
			TREND_BldpH_MIN,
			TREND_BldpH_MAX,
			TREND_ICP_MIN,
			TREND_ICP_MAX,
			TREND_TOFNMChange_MIN,
			TREND_TOFNMChange_MAX,
			TREND_TOFNMCount_MIN,
			TREND_TOFNMCount_MAX,
			TREND_WP_MIN,
			TREND_WP_MAX,
			TREND_InEtO2_MIN,
			TREND_InEtO2_MAX,
			TREND_InEtN2O_MIN,
			TREND_InEtN2O_MAX,
			TREND_InEtAGT_MIN,
			TREND_InEtAGT_MAX,
			TREND_CVPMmHg_MIN,
			TREND_CVPMmHg_MAX,
			TREND_FHRBaseline_MIN,
			TREND_FHRBaseline_MAX,
			TREND_LTVGain_MIN,
			TREND_LTVGain_MAX,
			TREND_LTVFreq_MIN,
			TREND_LTVFreq_MAX,
			TREND_STVGain_MIN,
			TREND_STVGain_MAX,
			TREND_UAInterval_MIN,
			TREND_UAInterval_MAX,
			TREND_UADuration_MIN,
			TREND_UADuration_MAX,
			TOFC,
			fPAPSYS,
			fPAPMEAN,
			TCE,
			HEART_NOISE,
			LUNG_NOISE,
			BOWEL_NOISE,
			SPEECH,
			CO,
			/// <summary>
			/// This Any belongs to AllResponsesEnum only. FeedbackEnum has its own Any, and no
			/// conversion links the two.
			/// </summary>
			Any,
			InN2O,
			ZalrevelResponseEcgBasicRhythm,
			ZalrevelResponseEcgExtraSystole,
			ZalrevelResponseEcgExtraSystoleFrequency,
			ZalrevelResponseEcgMuscularArtefact,
			ZalrevelResponseEcgElectricalArtefact,
			ZalrevelResponseEcgPEA,
			ZalrevelResponseEcgSeverity,
			CurrentHr,
			BasicRhythm,
			HR_Severity,
			VocalSound,
			SpO2,
			ZalrevelResponseSimulation_CardiacRhythm_BPM,
			InO2,
			TBlood,
			ETN2O,
			ETCO2,
			fETCO2,
			etco2_slope_down,
			etco2_slope_up,
			ETO2,
			TPeri,
			BPNOTAPPLICABLEAPPEARANCE_GETRIDOFUPPERARMCUFF,
			BPNOTAPPLICABLEAPPEARANCE_GETRIDOFFOREARMCUFF,
			CVPRATE_SETUPPERBOUNDARY,
			VSCVPRATE_ENABLEHEMODYNAMIC,
			SYSTOLIC_VALUE,
			DIASTOLIC_VALUE,
			FLATLINE_ARTERIAL,
			KOROTKOFF_VOLUME,
			AUSCULTATION_GAP,
			ZalrevelResponsePCV_250_250_450_450_TACHYSYSTOLE_FACCEL,
			UABaseline,
			ZalrevelResponsePCV_250_120_120_250_BRADYCARDIA_VARIABLE,
			ZalrevelResponsePCV_250_250_450_450_SACCEL,
			ZalrevelResponsePCV_250_500_100_250_SINUSOIDAL,
			FHRBaseline,
			TitanisierenDesBabysGradAid,
			CyanosePlug,
			Cyanosis,
			UAContractionFrequency,
			FHRVariability,
			FHRAccelerations,
			FHRDecelerations,
			FHRChanges,
			TempoBaby,
			TempoInkubationEhemals,
			SymptomSharedCodingCatheterReinigung,
			UAContractionIntensity,
			CO2,
			TemperatureBody,
			TemperatureEndTidalGas,
			ICPLevel,
			TransthoracicResistance_Ohm,
			AsystoleSeverity_Percent,
			BasicRhythm_Id,
			BasicHR_BPM,
			ExtraSystoleType,
			ExtraSystoleProbability,
			BowelSounds_Id,
			BPSystolic_mmHg,
			HeartSounds_Id,
			EyesBlinkRate_Id,
			Fontanelle_Id,
			BowelSoundsVolume_Percent,
			HeartSoundsVolume_Percent,
			PneomothoraxLeft_Id,
			EyeLidStatus_Id,
			BreathingPattern_Id,
			BowelSoundLeftLower_Id,
			BowelSoundLeftUpper_Id,
			LungSoundsLeftVolume_Percent,
			LungSoundsLeftAnteriorVolume_Percent,
			LungSoundLeft_Id,
			CapillaryRefillTime_Sec,
			OpeningBreathsCount,
			BowelSoundsVolumeLeftLower_Percent,
			BowelSoundsVolumeLeftUpper_Percent,
			BowelSoundRightLower_Id,
			BowelSoundRightUpper_Id,
			EtCO2Down_Mmhg,
			LungSoundsRightVolume_Percent,
			LungSoundsRightAnteriorVolume_Percent,
			LungSoundRight_Id,
			EyeLightSensitivity_Id,
			BowelSoundsVolumeRightLower_Percent,
			BowelSoundsVolumeRightUpper_Percent,
			LungSoundLeftAnteriorUpper_Id,
			LungSoundLeftAnteriorLower_Id,
			SpontaneousBreathingRate_BPM,
			BPDiastolic_mmHg,
			ACArtifacts,
			TongueLocationTongueEdemaSeverity_Percent,
			ConvulsionHead_Id,
			SpO2_Percent,
			Temp_C,
			Cyanosis_Percent,
			Temp_C_Extremities,
			PalpableBPRightArm_Id,
			PalpableBPRightLeg_Id,
			PalpableBPLeftHand_Id,
			PalpableBPLeftFoot_Id,
			HeadLimp,
			LungCompliance_percent,
			PharyngealObstruction_Id,
			MuscularArtifacts,
			StomachDistension_Id,
			PneomothoraxRight_Id,
			EyesPupilLeft_Id,
			LungSoundRightPosterior_Id,
			CapillaryRefillTimePeri_Sec,
			KorotkoffGap_mm,
			PalpableBPLeft_Id,
			Laryngospasm_Percent,
			ExternalPacingResponse,
			TongueLocationPartiallyObstructedAndTongueFallback_Id,
			LungSoundsRight_Id,
			LungSoundsRightAnterior_Id,
			ExternalPacingThreshold_Mv,
			KorotkoffVolume_Percent,
			AirwayBlockageLeft_Percent,
			AirwayBlockageRight_Percent,
			TonicPhase_Id,
			CapillaryRefill_Id,
			MuscleTone,
			LungSoundsLeft_Id,
			LungSoundsLeftAnterior_Id,
			EnlargedLiver_Id,
			PalpableBPLeftArm_Id,
			PalpableBPLeftLeg_Id,
			PalpableBPRightHand_Id,
			PalpableBPRightFoot_Id,
			ExhaledCO2_Id,
			ChestRise_Id,
			LungSoundVolumeLeftPosterior_Id,
			LungSoundRightPosteriorUpper_Id,
			LungSoundRightPosteriorLower_Id,
			LungSoundVolumeLeftAnteriorUpper_Id,
			LungSoundVolumeLeftAnteriorLower_Id,
			LungSoundLeftPosteriorUpper_Id,
			LungSoundLeftPosteriorLower_Id,
			LungSoundRightAnteriorUpper_Id,
			LungSoundRightAnteriorLower_Id,
			LungSoundVolumeLeftPosteriorUpper_Id,
			LungSoundVolumeLeftPosteriorLower_Id,
			LungSoundVolumeRightAnteriorUpper_Id,
			LungSoundVolumeRightAnteriorLower_Id,
			LungSoundVolumeRightPosteriorUpper_Id,
			LungSoundVolumeRightPosteriorLower_Id,
			EtCO2_Mmhg,
			Pea_Id,
			LungSoundVolumeRightPosterior_Id,
			LungSoundLeftPosterior_Id,
			EyesPupilRight_Id,
			ConvulsionFullBody_Id,
		}

		/// <summary>Reads the XML text of a AllResponsesEnum; an unknown text is an error.</summary>
		public static AllResponsesEnum AllResponsesEnumFromString(string value)
		{
			// AllResponsesEnum also has an extension-form ToString in EnumerationsExtensions;
			// reading text back is only available through this static method.
			return FromString<AllResponsesEnum>(value);
		}

		public static string AllResponsesEnumToString(AllResponsesEnum value)
		{
			return ToString<AllResponsesEnum>(value);
		}

		/// <summary>
		/// sinus is 0 and is the default. Names repeat later in other casing, and each spelling is
		/// a distinct member.
		/// </summary>
		public enum BasicRhythmEnum
		{
			sinus,
			svt,
			aFlutter,
			aFib,
			ectopicAtrial,
			asystoleIdeoventricular,
			vt,
			asystole,
			avBlock1,
			avBlock2I,
			avBlock2II,
			avBlock3,
			pacerVVI,
			torsadeDePoint,
			vf,
			sinusIschaemia,
			sinusAMIAnterior,
			sinusLBBB,
			sinusRBBB,
			/// <summary>
			/// From here on, earlier names return in different casing. Sinus is 19 against sinus at
			/// 0, SVT is 38 against svt at 1, and VF is 47 against vf at 14. A switch or comparison
			/// that lists one spelling does not match the other.
			/// </summary>
			Sinus,
			SinusIschaemia,
			SinusPostIschaemia,
			SinusAMIInferior,
			SinusAMIAnterior,
			SinusAMIAnteriorLate,
			SinusLBBB,
			SinusRBBB,
			SinusHypertrophia,
			Hyperkalemia,
			SinusWPW,
			SinusRightHypertrophia,
			SinusRightHypertrophiaStressed,
			SinusProlongedQT,
			AVBlock1,
			AVBlock2I,
			AVBlock2II,
			AVBlock3,
			VentricularStandstill,
			SVT,
			WanderingPacemaker,
			AFlutter,
			AFib,
			JunctionalRhythm,
			AsystoleIdioventricular,
			VT,
			VT2,
			TorsadeDePoint,
			VF,
			Asystole,
			PacerVVI,
			PacerDDD,
			PacerVVIMalefunction,
			NSR,
			NormalSinusRhythmInSinus,
			E_Sinus,
			/// <summary>
			/// _UNINITIALIZED is an ordinary member with the value 55, not 0. A BasicRhythmEnum
			/// field that was never assigned therefore reads as sinus, not _UNINITIALIZED.
			/// </summary>
			_UNINITIALIZED,
			SinusRhythm60,
			SinusRhythm,
			SinusWithIschemia,
			SinusPostIschemia,
			SinusWithInferiorSTElevation,
			AnteriorMI,
			AnteriorMILate,
			SinusWithLeftBBB_V1,
			SinusWithRightBBB_V1,
			SinusLeftAxisDeviation,
			WPW,
			SinusRightAxisDeviation,
			SinusRightAxisDeviationStressed,
			LongQT,
			FirstDegAV,
			SecondDegAVType1,
			SecondDegAVType2,
			ThirdDegAV,
			Standstill,
			SupraventricularTachycardia,
			MultiformAtrial,
			AtrialFlutter,
			AtrialFibrilation,
			Junctional,
			Idioventricular,
			VentricularTachycardia,
			MonomorphicVentricularTachycardia,
			Torsade,
			VentricularFibrilation,
			Pacer,
			PacerLOC,
			AV2Type1,
			AV2Type2,
			AV1,
			AV3,
			MVT,
			InfarctionAMI,
			Ischemia,
			LBBB,
			RBBB,
			Hyperkalemic,
			AtrialTachycardia,
			AtrialFib,
			JuncRhythm,
			TDePointes,
			Pacemaker,
		}

		/// <summary>Reads the XML text of a BasicRhythmEnum; an unknown text is an error.</summary>
		public static BasicRhythmEnum BasicRhythmEnumFromString(string value)
		{
			return FromString<BasicRhythmEnum>(value);
		}

		public static string BasicRhythmEnumToString(BasicRhythmEnum value)
		{
			return ToString<BasicRhythmEnum>(value);
		}

		/// <summary>
		/// NONE is 0 and is the default. None is 45, NORMAL is 6 against Normal at 17, and
		/// HYPERACTIVE is 8 against Hyperactive at 29. Each pair is two separate members.
		/// </summary>
		public enum BowelSoundEnum
		{
			NONE,
			NORMAL_20YR,
			NO_CHANGE,
			IBS,
			DIARRHEA,
			CROHNSDISEASE,
			NORMAL,
			UC,
			HYPERACTIVE,
			HYPOACTIVE,
			HYPOACTIVE_POSTOP,
			HYPOACTIVE_PREOP,
			BORBORYGMUS,
			HYPOACTIVE_CODEINE,
			HYPERACTIVE_16YR,
			NONE_CHOICE,
			Baseline,
			Normal,
			NormalAbsent,
			Ileus,
			InfStenosis,
			SBOhighGradeStenosis,
			SBOclinicallyRelevant,
			SBOsevere,
			NormalBowel20yearold,
			NormalBowel60yearold,
			Borborygmus,
			CrohnsDisease,
			Diarrhea,
			Hyperactive,
			Hyperactivebowel16YearOld,
			Hypoactive,
			HypoactiveBowelCodeine,
			HypoactiveBowelPostop,
			HypoactiveBowelPreop,
			IrritableBowelSyndrome,
			UlcerativeColitis,
			Hypoactive50Sec,
			FetalNormal140BPM,
			FetalTachy200BPM,
			FetalBrady100BPM,
			NoSound,
			Borborygmic,
			Hyper,
			Hypo,
			None,
			FetalNormal,
			TachyCardia,
			Bradycardia,
		}

		/// <summary>Reads the XML text of a BowelSoundEnum; an unknown text is an error.</summary>
		public static BowelSoundEnum BowelSoundEnumFromString(string value)
		{
			return FromString<BowelSoundEnum>(value);
		}

		public static string BowelSoundEnumToString(BowelSoundEnum value)
		{
			return ToString<BowelSoundEnum>(value);
		}

		/// <summary>
		/// Normal is 0, so an unassigned breathing pattern reads as Normal.
		/// </summary>
		public enum BreathingPatternEnum
		{
			Normal,
			Retraction,
			SeeSaw,
		}

		/// <summary>Reads the XML text of a BreathingPatternEnum; an unknown text is an error.</summary>
		public static BreathingPatternEnum BreathingPatternEnumFromString(string value)
		{
			return FromString<BreathingPatternEnum>(value);
		}

		public static string BreathingPatternEnumToString(BreathingPatternEnum value)
		{
			return ToString<BreathingPatternEnum>(value);
		}

		/// <summary>
		/// Off and OFF are separate members, 6 and 7, because C# names are case-sensitive. Code
		/// testing for an off state must check both of them; Up is 0 and is the default.
		/// </summary>
		public enum ChestRiseEnum
		{
			Up,
			Down,
			Shallow,
			Normal,
			Deep,
			Irregular,
			Off,
			OFF,
			Minimal,
			Exaggerated,
			Asymmetric,
		}

		/// <summary>Reads the XML text of a ChestRiseEnum; an unknown text is an error.</summary>
		public static ChestRiseEnum ChestRiseEnumFromString(string value)
		{
			return FromString<ChestRiseEnum>(value);
		}

		public static string ChestRiseEnumToString(ChestRiseEnum value)
		{
			return ToString<ChestRiseEnum>(value);
		}

		/// <summary>
		/// Severe is 0, so an unassigned ConvulsionTypeEnum reads as Severe, not None (1) or OFF
		/// (5).
		/// </summary>
		public enum ConvulsionTypeEnum
		{
			Severe,
			None,
			TonicClonic,
			ClonicOnly,
			Continuous,
			OFF,
			Clonic,
		}

		/// <summary>Reads the XML text of a ConvulsionTypeEnum; an unknown text is an error.</summary>
		public static ConvulsionTypeEnum ConvulsionTypeEnumFromString(string value)
		{
			return FromString<ConvulsionTypeEnum>(value);
		}

		public static string ConvulsionTypeEnumToString(ConvulsionTypeEnum value)
		{
			return ToString<ConvulsionTypeEnum>(value);
		}

		/// <summary>
		/// ves is 0 and is the default. sves is 2 while SVES is 7, None is 3 and OFF is 13, so the
		/// off-like states are spread over several members.
		/// </summary>
		public enum ExtraSystoleEnum
		{
			ves,
			vesCouplets,
			sves,
			None,
			UnifocalPVC,
			CoupledPVC,
			PVCRonT,
			SVES,
			Isolated,
			Bigemini,
			Trigemini,
			Couplet,
			MultiformUnifocal,
			OFF,
			Single,
			Quadrigemini,
		}

		/// <summary>Reads the XML text of a ExtraSystoleEnum; an unknown text is an error.</summary>
		public static ExtraSystoleEnum ExtraSystoleEnumFromString(string value)
		{
			return FromString<ExtraSystoleEnum>(value);
		}

		public static string ExtraSystoleEnumToString(ExtraSystoleEnum value)
		{
			return ToString<ExtraSystoleEnum>(value);
		}

		/// <summary>
		/// NONE is 0 and is the default, None is 18, NORMAL is 6 and Normal is 19. Each case
		/// variant is its own member with its own number.
		/// </summary>
		public enum HeartSoundEnum
		{
			NONE,
			NO_CHANGE,
			DIASTOLIC_MUR,
			CONTINUOUS_MUR,
			SYSTOLIC_MUR,
			GALLOP,
			NORMAL,
			EARLY_SYSTOLIC_MUR,
			OS70,
			FRICTIONRUB,
			AUSTINFLINT,
			AORTICSTENOSIS,
			MITRALVALVEPROLAPSE,
			HOLOSYSTOLOC_MUR,
			PEDIATRIC_CONTINUOUS_MUR,
			PEDIATRIC_GALLOP,
			PEDIATRIC_EARLY_SYSTOLIC_MUR,
			NONE_CHOICE,
			None,
			Normal,
			S3,
			S4,
			Friction,
			MurmurHolosytolic,
			MurmurSystolicCrescendoDecrescendo,
			MurmurSystolicDiamond,
			MurmurDiastolicDecrescendo,
			MurmurContinous,
			Click,
			Rub,
			MammaryMurmurMoy,
			AorticStenosis,
			AustinFlintMurmur,
			FrictionRub,
			MitralValveProlapse,
			SystolicMurmur,
			DiastolicMurmur,
			StillsMurmur,
			VentricularSeptalDefect,
			AtrialSeptalDefect,
			PulmonaryStenosis,
			HolosystolicMurmur,
			EarlySystolicMurmur,
			Gallop,
			ContinuousMurmur,
			NoSound,
			Aufur,
			Mvp,
			Systolic,
			Diastolic,
			OpenSnap70,
			Holosystolic,
			EarlySystolicMurmer,
			Stills,
			CMURMUR,
		}

		/// <summary>Reads the XML text of a HeartSoundEnum; an unknown text is an error.</summary>
		public static HeartSoundEnum HeartSoundEnumFromString(string value)
		{
			return FromString<HeartSoundEnum>(value);
		}

		public static string HeartSoundEnumToString(HeartSoundEnum value)
		{
			return ToString<HeartSoundEnum>(value);
		}

		/// <summary>
		/// NONE is 0 and is the default; NORMAL is 1 and Normal is 12. No member here is spelled
		/// None.
		/// </summary>
		public enum LungSoundEnum
		{
			NONE,
			NORMAL,
			WHEEZ,
			PLRRB,
			FINCRCKLS,
			PNEU,
			PLEUR,
			GURRC,
			STRID,
			RHONC,
			NONE_CHOICE,
			Baseline,
			Normal,
			NormalAbsent,
			CoarseRonchi,
			Wheezing,
			Stridor,
			FineCrackles,
			MediumCrackles,
			CoarseCrackles,
			NormalStridor,
			NormalClear,
			Crackles,
			PleuralRub,
			Pneumonia,
			GurglingRhonchi,
			Rhonchi,
			Wheezes,
			Pleural,
		}

		/// <summary>Reads the XML text of a LungSoundEnum; an unknown text is an error.</summary>
		public static LungSoundEnum LungSoundEnumFromString(string value)
		{
			return FromString<LungSoundEnum>(value);
		}

		public static string LungSoundEnumToString(LungSoundEnum value)
		{
			return ToString<LungSoundEnum>(value);
		}

		/// <summary>
		/// INFANTILE is 0, so a field of this type that was never set reads as INFANTILE. Absent is
		/// 5 and OFF is 7.
		/// </summary>
		public enum PulseEnum
		{
			INFANTILE,
			CHILD,
			ADULT,
			Normal,
			Weak,
			Absent,
			Strong,
			OFF,
			Medium,
			Peripheral,
		}

		/// <summary>Reads the XML text of a PulseEnum; an unknown text is an error.</summary>
		public static PulseEnum PulseEnumFromString(string value)
		{
			return FromString<PulseEnum>(value);
		}

		public static string PulseEnumToString(PulseEnum value)
		{
			return ToString<PulseEnum>(value);
		}

		/// <summary>
		/// The first three names match FetalPositionEnum at the same positions 0 to 2, but this is
		/// a separate type. From position 3 the lists differ (sinciput here, Other there), so a
		/// numeric cast between the two maps sinciput to Other.
		/// </summary>
		public enum BirthingPositionEnum
		{
			Occipital_anterior,
			Occipital_posterior,
			Occipital_anterior_to_Occipital_posterior,
			sinciput,
			breech,
		}

		/// <summary>Reads the XML text of a BirthingPositionEnum; an unknown text is an error.</summary>
		public static BirthingPositionEnum BirthingPositionEnumFromString(string value)
		{
			return FromString<BirthingPositionEnum>(value);
		}

		public static string BirthingPositionEnumToString(BirthingPositionEnum value)
		{
			return ToString<BirthingPositionEnum>(value);
		}

		/// <summary>
		/// StartedBleeding is 0, so a value that was never set reads as started, not NoBleeding
		/// (1).
		/// </summary>
		public enum BleedingConfigurationEnum
		{
			StartedBleeding,
			NoBleeding,
		}

		/// <summary>Reads the XML text of a BleedingConfigurationEnum; an unknown text is an error.</summary>
		public static BleedingConfigurationEnum BleedingConfigurationEnumFromString(string value)
		{
			return FromString<BleedingConfigurationEnum>(value);
		}

		public static string BleedingConfigurationEnumToString(BleedingConfigurationEnum value)
		{
			return ToString<BleedingConfigurationEnum>(value);
		}

		/// <summary>
		/// Fill is 0 and is the default; Hold is 1 and Empty is 2.
		/// </summary>
		public enum BoggyUterusEnum
		{
			Fill,
			Hold,
			Empty,
		}

		/// <summary>Reads the XML text of a BoggyUterusEnum; an unknown text is an error.</summary>
		public static BoggyUterusEnum BoggyUterusEnumFromString(string value)
		{
			return FromString<BoggyUterusEnum>(value);
		}

		public static string BoggyUterusEnumToString(BoggyUterusEnum value)
		{
			return ToString<BoggyUterusEnum>(value);
		}

		/// <summary>
		/// This enum declares no members. Any value of it, including the default 0, has no member
		/// name.
		/// </summary>
		public enum CheckAllResponsesEnum
		{
		}

		/// <summary>Reads the XML text of a CheckAllResponsesEnum; an unknown text is an error.</summary>
		public static CheckAllResponsesEnum CheckAllResponsesEnumFromString(string value)
		{
			return FromString<CheckAllResponsesEnum>(value);
		}

		public static string CheckAllResponsesEnumToString(CheckAllResponsesEnum value)
		{
			return ToString<CheckAllResponsesEnum>(value);
		}

		/// <summary>
		/// Like CheckAllResponsesEnum, this enum has no members, so no value of this type carries a
		/// name.
		/// </summary>
		public enum ExpirationEnum
		{
		}

		/// <summary>Reads the XML text of a ExpirationEnum; an unknown text is an error.</summary>
		public static ExpirationEnum ExpirationEnumFromString(string value)
		{
			return FromString<ExpirationEnum>(value);
		}

		public static string ExpirationEnumToString(ExpirationEnum value)
		{
			return ToString<ExpirationEnum>(value);
		}

		/// <summary>
		/// Off is 0 and is the default; Rapid, the last member, is 7.
		/// </summary>
		public enum EyeBlinkRateEnum
		{
			Off,
			Rare,
			Normal,
			Frequent,
			One_Left,
			One_Right,
			One_Both,
			Rapid,
		}

		/// <summary>Reads the XML text of a EyeBlinkRateEnum; an unknown text is an error.</summary>
		public static EyeBlinkRateEnum EyeBlinkRateEnumFromString(string value)
		{
			return FromString<EyeBlinkRateEnum>(value);
		}

		public static string EyeBlinkRateEnumToString(EyeBlinkRateEnum value)
		{
			return ToString<EyeBlinkRateEnum>(value);
		}

		/// <summary>
		/// None is 0 and is the default, Normal is 1, and the two one-sided members are 3 and 4.
		/// </summary>
		public enum EyeLightSensitivityEnum
		{
			None,
			Normal,
			Slow,
			Right_Normal_Left_None,
			Right_None_Left_Normal,
		}

		/// <summary>Reads the XML text of a EyeLightSensitivityEnum; an unknown text is an error.</summary>
		public static EyeLightSensitivityEnum EyeLightSensitivityEnumFromString(string value)
		{
			return FromString<EyeLightSensitivityEnum>(value);
		}

		public static string EyeLightSensitivityEnumToString(EyeLightSensitivityEnum value)
		{
			return ToString<EyeLightSensitivityEnum>(value);
		}

		/// <summary>
		/// Small is 0, so an unassigned pupil size reads as Small, not Normal (1).
		/// </summary>
		public enum EyePupilSizeEnum
		{
			Small,
			Normal,
			Large,
		}

		/// <summary>Reads the XML text of a EyePupilSizeEnum; an unknown text is an error.</summary>
		public static EyePupilSizeEnum EyePupilSizeEnumFromString(string value)
		{
			return FromString<EyePupilSizeEnum>(value);
		}

		public static string EyePupilSizeEnumToString(EyePupilSizeEnum value)
		{
			return ToString<EyePupilSizeEnum>(value);
		}

		/// <summary>
		/// Closed is 0 and is the default; Half_Open is 1 and Open is 2.
		/// </summary>
		public enum EyelidStatusEnum
		{
			Closed,
			Half_Open,
			Open,
			LClosed,
			RClosed,
		}

		/// <summary>Reads the XML text of a EyelidStatusEnum; an unknown text is an error.</summary>
		public static EyelidStatusEnum EyelidStatusEnumFromString(string value)
		{
			return FromString<EyelidStatusEnum>(value);
		}

		public static string EyelidStatusEnumToString(EyelidStatusEnum value)
		{
			return ToString<EyelidStatusEnum>(value);
		}

		/// <summary>
		/// Occipital_anterior is 0 and is the default, while NotSet is 5. A field that was never
		/// set therefore does not read as NotSet.
		/// </summary>
		public enum FetalPositionEnum
		{
			Occipital_anterior,
			Occipital_posterior,
			Occipital_anterior_to_Occipital_posterior,
			Other,
			LOA,
			NotSet,
			LeftAnteriorDorsal,
		}

		/// <summary>Reads the XML text of a FetalPositionEnum; an unknown text is an error.</summary>
		public static FetalPositionEnum FetalPositionEnumFromString(string value)
		{
			return FromString<FetalPositionEnum>(value);
		}

		public static string FetalPositionEnumToString(FetalPositionEnum value)
		{
			return ToString<FetalPositionEnum>(value);
		}

		/// <summary>
		/// vertex is 0 and is the default. breech is 3 and Breech is 4, two separate members, and
		/// NotSet is 6.
		/// </summary>
		public enum FetalPresentationEnum
		{
			vertex,
			vertex_posterior,
			face,
			breech,
			Breech,
			Other,
			NotSet,
		}

		/// <summary>Reads the XML text of a FetalPresentationEnum; an unknown text is an error.</summary>
		public static FetalPresentationEnum FetalPresentationEnumFromString(string value)
		{
			return FromString<FetalPresentationEnum>(value);
		}

		public static string FetalPresentationEnumToString(FetalPresentationEnum value)
		{
			return ToString<FetalPresentationEnum>(value);
		}

		/// <summary>
		/// No members are declared here, so every value of this type is nameless.
		/// </summary>
		public enum InspirationEnum
		{
		}

		/// <summary>Reads the XML text of a InspirationEnum; an unknown text is an error.</summary>
		public static InspirationEnum InspirationEnumFromString(string value)
		{
			return FromString<InspirationEnum>(value);
		}

		public static string InspirationEnumToString(InspirationEnum value)
		{
			return ToString<InspirationEnum>(value);
		}

		/// <summary>
		/// MuscleToneType_Off is 0 and is the default. Normal is 5, and the prefixed and plain
		/// names are separate members.
		/// </summary>
		public enum MuscleToneTypeEnum
		{
			MuscleToneType_Off,
			MuscleToneType_Low,
			MuscleToneType_Medium,
			MuscleToneType_High,
			Flaccid,
			Normal,
			Rigid,
			LeftLateral,
			RightLateral,
			Spastic,
		}

		/// <summary>Reads the XML text of a MuscleToneTypeEnum; an unknown text is an error.</summary>
		public static MuscleToneTypeEnum MuscleToneTypeEnumFromString(string value)
		{
			return FromString<MuscleToneTypeEnum>(value);
		}

		public static string MuscleToneTypeEnumToString(MuscleToneTypeEnum value)
		{
			return ToString<MuscleToneTypeEnum>(value);
		}

		/// <summary>
		/// BILATERAL is 0, so an unassigned value reads as BILATERAL, not NONE (1) or OFF (3).
		/// </summary>
		public enum PneumothoraxEnum
		{
			BILATERAL,
			NONE,
			Full,
			OFF,
		}

		/// <summary>Reads the XML text of a PneumothoraxEnum; an unknown text is an error.</summary>
		public static PneumothoraxEnum PneumothoraxEnumFromString(string value)
		{
			return FromString<PneumothoraxEnum>(value);
		}

		public static string PneumothoraxEnumToString(PneumothoraxEnum value)
		{
			return ToString<PneumothoraxEnum>(value);
		}

		/// <summary>
		/// The single member DISABLED is 0. Every default value is DISABLED, and any other number
		/// has no name.
		/// </summary>
		public enum RetractionSeverityEnum
		{
			DISABLED,
		}

		/// <summary>Reads the XML text of a RetractionSeverityEnum; an unknown text is an error.</summary>
		public static RetractionSeverityEnum RetractionSeverityEnumFromString(string value)
		{
			return FromString<RetractionSeverityEnum>(value);
		}

		public static string RetractionSeverityEnumToString(RetractionSeverityEnum value)
		{
			return ToString<RetractionSeverityEnum>(value);
		}

		/// <summary>
		/// BehaviorChest is 0 and is the default; PathologyPulmonaryRightDilation, the last member,
		/// is 6.
		/// </summary>
		public enum SingleValueResponsesEnum
		{
			BehaviorChest,
			AdvanceS1_5_ChestComprssion,
			ChestRightPupilResponsive,
			AdvanceS1_5_PathologyRightPupilDilation,
			PathologyPulmonaryLeftDilation,
			AdvanceS1_5_PathologyLeftPupilDilation,
			PathologyPulmonaryRightDilation,
		}

		/// <summary>Reads the XML text of a SingleValueResponsesEnum; an unknown text is an error.</summary>
		public static SingleValueResponsesEnum SingleValueResponsesEnumFromString(string value)
		{
			return FromString<SingleValueResponsesEnum>(value);
		}

		public static string SingleValueResponsesEnumToString(SingleValueResponsesEnum value)
		{
			return ToString<SingleValueResponsesEnum>(value);
		}

		/// <summary>
		/// NO is 0 and is the default, OFF is 3 and Normal is 4.
		/// </summary>
		public enum StomachDistentionEnum
		{
			NO,
			PARTLY,
			FORCED,
			OFF,
			Normal,
			Distended,
		}

		/// <summary>Reads the XML text of a StomachDistentionEnum; an unknown text is an error.</summary>
		public static StomachDistentionEnum StomachDistentionEnumFromString(string value)
		{
			return FromString<StomachDistentionEnum>(value);
		}

		public static string StomachDistentionEnumToString(StomachDistentionEnum value)
		{
			return ToString<StomachDistentionEnum>(value);
		}

		/// <summary>
		/// The only member, STOP, is 0, so every default value is STOP.
		/// </summary>
		public enum TimerBehaviorEnum
		{
			STOP,
		}

		/// <summary>Reads the XML text of a TimerBehaviorEnum; an unknown text is an error.</summary>
		public static TimerBehaviorEnum TimerBehaviorEnumFromString(string value)
		{
			return FromString<TimerBehaviorEnum>(value);
		}

		public static string TimerBehaviorEnumToString(TimerBehaviorEnum value)
		{
			return ToString<TimerBehaviorEnum>(value);
		}

		/// <summary>
		/// Normal is 0 and None is 1, so a field that was never set reads as Normal.
		/// </summary>
		public enum UrineFlowEnum
		{
			Normal,
			None,
		}

		/// <summary>Reads the XML text of a UrineFlowEnum; an unknown text is an error.</summary>
		public static UrineFlowEnum UrineFlowEnumFromString(string value)
		{
			return FromString<UrineFlowEnum>(value);
		}

		public static string UrineFlowEnumToString(UrineFlowEnum value)
		{
			return ToString<UrineFlowEnum>(value);
		}
	}

	/// <summary>
	/// The XxxToString conversions in extension form (value.XxxToString()). They are kept out of
	/// Enumerations because a class imported with "using static" offers its extension methods
	/// only in extension form, while the plain calls XxxToString(value) need the static ones.
	/// </summary>
	public static class EnumerationsExtensions
	{
		/// <summary>
		/// The Enumerations qualifier is required here. Inside this class, an unqualified
		/// AllResponsesEnumToString(value) would bind to this same extension method, called as an
		/// ordinary static method, and would recurse without end.
		/// </summary>
		public static string AllResponsesEnumToString(this Enumerations.AllResponsesEnum value)
		{
			return Enumerations.AllResponsesEnumToString(value);
		}

		/// <summary>
		/// Every method below has this same shape. It shares its name and parameter type with the
		/// static conversion and returns its result, so value.XxxToString() and
		/// Enumerations.XxxToString(value) give the same text.
		/// </summary>
		public static string BasicRhythmEnumToString(this Enumerations.BasicRhythmEnum value)
		{
			return Enumerations.BasicRhythmEnumToString(value);
		}

		public static string BowelSoundEnumToString(this Enumerations.BowelSoundEnum value)
		{
			return Enumerations.BowelSoundEnumToString(value);
		}

		public static string ChestRiseEnumToString(this Enumerations.ChestRiseEnum value)
		{
			return Enumerations.ChestRiseEnumToString(value);
		}

		public static string ConvulsionTypeEnumToString(this Enumerations.ConvulsionTypeEnum value)
		{
			return Enumerations.ConvulsionTypeEnumToString(value);
		}

		public static string ExtraSystoleEnumToString(this Enumerations.ExtraSystoleEnum value)
		{
			return Enumerations.ExtraSystoleEnumToString(value);
		}

		public static string HeartSoundEnumToString(this Enumerations.HeartSoundEnum value)
		{
			return Enumerations.HeartSoundEnumToString(value);
		}

		public static string LungSoundEnumToString(this Enumerations.LungSoundEnum value)
		{
			return Enumerations.LungSoundEnumToString(value);
		}

		public static string MuscleToneTypeEnumToString(this Enumerations.MuscleToneTypeEnum value)
		{
			return Enumerations.MuscleToneTypeEnumToString(value);
		}

		public static string PneumothoraxEnumToString(this Enumerations.PneumothoraxEnum value)
		{
			return Enumerations.PneumothoraxEnumToString(value);
		}

		public static string PulseEnumToString(this Enumerations.PulseEnum value)
		{
			return Enumerations.PulseEnumToString(value);
		}

		/// <summary>
		/// SexEnum is passed by value like every enum, so calling the extension never changes the
		/// caller's variable.
		/// </summary>
		public static string SexEnumToString(this Enumerations.SexEnum value)
		{
			return Enumerations.SexEnumToString(value);
		}

		public static string StomachDistentionEnumToString(this Enumerations.StomachDistentionEnum value)
		{
			return Enumerations.StomachDistentionEnumToString(value);
		}
		/// <summary>
		/// BreathingPatternEnum and the four eye enums after it follow the same pattern. Removing
		/// the Enumerations qualifier from any of them would make the method call itself.
		/// </summary>
		public static string BreathingPatternEnumToString(this Enumerations.BreathingPatternEnum value)
		{
			return Enumerations.BreathingPatternEnumToString(value);
		}

		public static string EyeBlinkRateEnumToString(this Enumerations.EyeBlinkRateEnum value)
		{
			return Enumerations.EyeBlinkRateEnumToString(value);
		}

		public static string EyeLightSensitivityEnumToString(this Enumerations.EyeLightSensitivityEnum value)
		{
			return Enumerations.EyeLightSensitivityEnumToString(value);
		}

		public static string EyePupilSizeEnumToString(this Enumerations.EyePupilSizeEnum value)
		{
			return Enumerations.EyePupilSizeEnumToString(value);
		}

		public static string EyelidStatusEnumToString(this Enumerations.EyelidStatusEnum value)
		{
			// Only the eighteen enums listed in this class have the extension form. AgeUnitEnum,
			// TimeoutEnum and the rest can be converted to text only with the static Enumerations
			// call.
			return Enumerations.EyelidStatusEnumToString(value);
		}
	}
}
