/*
 * Builds, once per scenario, a fixed table of trend minimum/maximum editors keyed by short
 * vital-sign ids such as "HR" or "etCO2". The constructor wraps the scenario's responses in a
 * SingleValueResponses collection, and each TrendMaxMinResponse reads and writes that shared
 * collection. Display units for CO2, temperature and ICP are chosen from the application settings
 * while the table is built. Callers look entries up through the indexer.
 */
using System.Collections.Generic;

using Caliburn.Micro;

using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;

namespace SimDesigner.ViewModels
{
	public class TrendMaxMinContainer
	{
		#region Fields

		/// <summary>
		/// Keys are the short ids passed to Add and must be unique, since Dictionary.Add throws on
		/// a repeated key.
		/// </summary>
		Dictionary<string, TrendMaxMinResponse> responsesDict = new Dictionary<string, TrendMaxMinResponse>();
		/// <summary>
		/// One collection is shared by all entries, so every min/max pair edits the same underlying
		/// responses.
		/// </summary>
		SingleValueResponses responses;
		readonly Scenario scenario;

		#endregion // Fields

		#region Constructors

		/// <summary>
		/// Settings are read only here, through Wrap, so a later unit change does not affect an
		/// existing container.
		/// </summary>
		public TrendMaxMinContainer(Scenario scenario, ResponsesType responsesData)
		{
			this.scenario = scenario;
			this.responses = new SimDesigner.DataModels.SingleValueResponses(scenario.Platform, scenario.ManikinName, responsesData);

			Wrap();
		}

		void Add(string id, AllResponsesEnum minEnum, AllResponsesEnum maxEnum, string unitName = null, Tools.UnitConverterDelegate storageToUnit = null, Tools.UnitConverterDelegate unitToStorage = null)
		{
			// Each entry gets the scenario's platform and manikin so its value ranges match that
			// device.
			var response = new TrendMaxMinResponse(scenario.Platform, scenario.ManikinName, id, responses, minEnum, maxEnum, unitName, storageToUnit, unitToStorage);
			responsesDict.Add(id, response);
		}
		void Wrap()
		{
			// Clearing first means a repeated Wrap rebuilds the table instead of throwing on
			// duplicate keys.
			responsesDict.Clear();

			Add("SpO2", AllResponsesEnum.TREND_SpO2_MIN, AllResponsesEnum.TREND_SpO2_MAX);
			// etCO2 always gets the capnometer converters; only the unit label is left out when
			// the unit is mmHg, so the converters must return mmHg values unchanged.
			Add("etCO2", AllResponsesEnum.TREND_EtCO2_MIN, AllResponsesEnum.TREND_EtCO2_MAX, Globals.SettingsManager.Settings.CapnometerUnit == CO2Unit.mmHg ? null : Localization.TranslateEnum( Globals.SettingsManager.Settings.CapnometerUnit ), Tools.CapnometerStorageToUnitValue, Tools.CapnometerUnitValueToStorage);
			// For Celsius the label and both converters are null, so values are shown as stored;
			// otherwise CelsiusToFahrenheit converts for display and FahrenheitToCelsius converts
			// back.
			Add("Tblood", AllResponsesEnum.TREND_TBlood_MIN, AllResponsesEnum.TREND_TBlood_MAX, Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Celsius ? null : Localization.TranslateEnum( Globals.SettingsManager.Settings.TemperatureUnit ), Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Celsius ? null : new Tools.UnitConverterDelegate(Tools.CelsiusToFahrenheit), Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Celsius ? null : new Tools.UnitConverterDelegate(Tools.FahrenheitToCelsius));
			Add("Tperi", AllResponsesEnum.TREND_TPeri_MIN, AllResponsesEnum.TREND_TPeri_MAX, Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Celsius ? null : Localization.TranslateEnum( Globals.SettingsManager.Settings.TemperatureUnit ), Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Celsius ? null : new Tools.UnitConverterDelegate(Tools.CelsiusToFahrenheit), Globals.SettingsManager.Settings.TemperatureUnit == TemperatureUnitEnum.Celsius ? null : new Tools.UnitConverterDelegate(Tools.FahrenheitToCelsius));
			Add("BPSys", AllResponsesEnum.TREND_BPSys_MIN, AllResponsesEnum.TREND_BPSys_MAX);
			Add("BPDia", AllResponsesEnum.TREND_BPDia_MIN, AllResponsesEnum.TREND_BPDia_MAX);
			Add("HR", AllResponsesEnum.TREND_HeartRate_MIN, AllResponsesEnum.TREND_HeartRate_MAX);
			Add("RR", AllResponsesEnum.TREND_RespirationRate_MIN, AllResponsesEnum.TREND_RespirationRate_MAX);
			Add("CO", AllResponsesEnum.TREND_COutput_MIN, AllResponsesEnum.TREND_COutput_MAX);
			Add("PAPSys", AllResponsesEnum.TREND_PAPSys_MIN, AllResponsesEnum.TREND_PAPSys_MAX);
			Add("PAPDia", AllResponsesEnum.TREND_PAPDia_MIN, AllResponsesEnum.TREND_PAPDia_MAX);
			Add("pH", AllResponsesEnum.TREND_BldpH_MIN, AllResponsesEnum.TREND_BldpH_MAX);
			// For the mmHg setting no conversion is done; otherwise values are shown through
			// ICP_mmHg_To_cmH2O and converted back with ICP_cmH2O_To_mmHg.
			Add("ICP", AllResponsesEnum.TREND_ICP_MIN, AllResponsesEnum.TREND_ICP_MAX, Globals.SettingsManager.Settings.ICPUnit == ICPUnitEnum.mmHg ? null : Localization.TranslateEnum(Globals.SettingsManager.Settings.ICPUnit), Globals.SettingsManager.Settings.ICPUnit == ICPUnitEnum.mmHg ? null : new Tools.UnitConverterDelegate(Tools.ICP_mmHg_To_cmH2O), Globals.SettingsManager.Settings.ICPUnit == ICPUnitEnum.mmHg ? null : new Tools.UnitConverterDelegate(Tools.ICP_cmH2O_To_mmHg));
			Add("TOF", AllResponsesEnum.TREND_TOFNMChange_MIN, AllResponsesEnum.TREND_TOFNMChange_MAX);
			Add("PTC", AllResponsesEnum.TREND_TOFNMCount_MIN, AllResponsesEnum.TREND_TOFNMCount_MAX);
			Add("WP", AllResponsesEnum.TREND_WP_MIN, AllResponsesEnum.TREND_WP_MAX);
			Add("inO2etO2", AllResponsesEnum.TREND_InEtO2_MIN, AllResponsesEnum.TREND_InEtO2_MAX);
			Add("inN2OetN2O", AllResponsesEnum.TREND_InEtN2O_MIN, AllResponsesEnum.TREND_InEtN2O_MAX);
			Add("inAGTetAGT", AllResponsesEnum.TREND_InEtAGT_MIN, AllResponsesEnum.TREND_InEtAGT_MAX);
			Add("CVP", AllResponsesEnum.TREND_CVPMmHg_MIN, AllResponsesEnum.TREND_CVPMmHg_MAX);
			Add("FHRBaseline", AllResponsesEnum.TREND_FHRBaseline_MIN, AllResponsesEnum.TREND_FHRBaseline_MAX);
			Add("LTVGain", AllResponsesEnum.TREND_LTVGain_MIN, AllResponsesEnum.TREND_LTVGain_MAX);
			Add("LTVFreq", AllResponsesEnum.TREND_LTVFreq_MIN, AllResponsesEnum.TREND_LTVFreq_MAX);
			Add("STVGain", AllResponsesEnum.TREND_STVGain_MIN, AllResponsesEnum.TREND_STVGain_MAX);
			Add("UAInterval", AllResponsesEnum.TREND_UAInterval_MIN, AllResponsesEnum.TREND_UAInterval_MAX);
			Add("UADuration", AllResponsesEnum.TREND_UADuration_MIN, AllResponsesEnum.TREND_UADuration_MAX);
		}
		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Returns null for an id not in the table; a null id throws, as Dictionary.TryGetValue
		/// does.
		/// </summary>
		public TrendMaxMinResponse this[string id]
		{
			get
			{
				TrendMaxMinResponse response;
				if (!responsesDict.TryGetValue(id, out response))
				{
					return null;
				}
				return response;
			}
		}
		#endregion // Properties
	}
}
