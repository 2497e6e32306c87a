using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zalrevel.DrugFileLib;
using AdminTypeEnum = Zalrevel.DrugFileLib.Enumerations.AdminTypeEnum;
using DrugCategoryEnum = Zalrevel.DrugFileLib.Enumerations.DrugCategoryEnum;
using DrugFileEnum = Zalrevel.DrugFileLib.Enumerations.DrugEnum;
using UnitEnum = Zalrevel.DrugFileLib.Enumerations.UnitEnum;
using UnitPrefixEnum = Zalrevel.DrugFileLib.Enumerations.UnitPrefixEnum;

// The drug library as SimDesigner (013) uses it: drugs and their concentrations (one per route)
// read straight from the drug definition file (Zalrevel.DrugFileLib), with the routes, units and
// categories of that file, and the dose/amount conversions of the drug event editors.
namespace DrugLib
{
	public partial class UnitElement
	{
		/// <summary>A unit element given by the drug file's unit and prefix.</summary>
		public UnitElement(UnitEnum unit, UnitPrefixEnum prefix, int exponent)
			: this(DrugFileUnits.Element(unit.ToString(), prefix.ToString(), exponent))
		{
		}
	}

	public partial class DrugAdminInfo
	{
		private static UnitValue patientWeight = new UnitValue(75.0, Unit.kgPt);

		/// <summary>
		/// The weight that doses given per kg of patient are multiplied with (75 kg until set).
		/// </summary>
		public static void setPatientWeight(UnitValue weight)
		{
			if (weight != null)
				patientWeight = new UnitValue(weight);
		}

		public static UnitValue getPatientWeight()
		{
			return new UnitValue(patientWeight);
		}
	}

	public static class UnitExtensions
	{
		/// <summary>The unit's name, e.g. "mg/kg/min".</summary>
		public static string toString(this Unit unit)
		{
			return unit == null ? "" : unit.ToString();
		}
	}

	/// <summary>Units of the drug file in the library's unit algebra.</summary>
	internal static class DrugFileUnits
	{
		/// <summary>A unit element by its drug file names; an unknown unit is an error.</summary>
		public static UnitElement Element(string unitName, string prefixName, int exponent)
		{
			UnitElement element = DrugListAdminService.toElement(unitName, prefixName, exponent);
			if (element == null)
				throw new ArgumentException("Unknown drug file unit " + unitName);
			return element;
		}

		/// <summary>The value of the drug file; a missing value is 0 (no unit).</summary>
		public static UnitValue Value(UnitValueType source)
		{
			if (source == null)
				return new UnitValue(0, new Unit());
			UnitValue value;
			if (!DrugListAdminService.toUnitValue(source, out value))
				throw new ArgumentException("Unknown drug file unit in a value");
			return value;
		}
	}

	/// <summary>A drug of the drug file with its concentrations, one per route.</summary>
	public class Drug
	{
		private readonly DrugInfoType info;
		private readonly List<Concentration> concentrations = new List<Concentration>();

		public Drug(DrugInfoType info)
		{
			this.info = info;
		}

		internal void addConcentration(Concentration concentration)
		{
			concentrations.Add(concentration);
		}

		public DrugFileEnum getId() => info.DrugId;

		public string getName() => info.DisplayName ?? info.DrugId.ToString();

		public DrugCategoryEnum getCategory() => info.Category;

		/// <summary>The first concentration of the file is the default one; null when the drug has none.</summary>
		public Concentration getDefaultConcentration() => concentrations.FirstOrDefault();

		public List<Concentration> getConcentrations() => concentrations;

		/// <summary>The routes the drug can be given by, one per concentration.</summary>
		public List<AdminTypeEnum> getAdminRoutes() => concentrations.Select(c => c.getRoute()).ToList();

		/// <summary>The molar mass (g/mol); NaN when the file gives none.</summary>
		public UnitValue getGramPrMol()
		{
			if (info.GramPrMol != null)
				return DrugFileUnits.Value(info.GramPrMol);
			Unit gPerMol = new Unit(new UnitElement(UnitTypeEnum.Mass, UnitPrefix.PREFIX_NONE, 1));
			gPerMol.addElement(new UnitElement(UnitTypeEnum.Mass, UnitPrefix.MOLI, -1));
			return new UnitValue(double.NaN, gPerMol);
		}

		public override string ToString() => getName();
	}

	/// <summary>The drugs of the drug file (DrugListAdminService.DrugFilePath), read once.</summary>
	public class DrugList
	{
		private static DrugList instance;
		private readonly List<Drug> drugs = new List<Drug>();

		public static DrugList get()
		{
			if (instance == null)
				instance = new DrugList(DrugListAdminService.DrugFilePath);
			return instance;
		}

		/// <summary>Reads the drug file; a missing or unreadable file gives an empty list.</summary>
		public DrugList(string drugFilePath)
		{
			if (!File.Exists(drugFilePath))
				return;
			var file = new Zalrevel.DrugFileLib.DrugLib();
			try
			{
				file.FromXmlFile(drugFilePath);
			}
			catch (Exception)
			{
				return;
			}
			var byId = new Dictionary<DrugFileEnum, Drug>();
			if (file.DrugInfos != null)
			{
				foreach (DrugInfoType d in file.DrugInfos.DrugInfoCol)
				{
					var drug = new Drug(d);
					byId[d.DrugId] = drug;
					drugs.Add(drug);
				}
			}
			if (file.DrugAdminInfos != null)
			{
				foreach (DrugAdminInfoType a in file.DrugAdminInfos.DrugAdminInfoCol)
				{
					Drug drug;
					if (byId.TryGetValue(a.DrugId, out drug))
						drug.addConcentration(new Concentration(a, drug));
				}
			}
		}

		public List<Drug> getDrugs() => drugs;

		/// <summary>The categories that hold drugs, in file order, with their names.</summary>
		public Dictionary<DrugCategoryEnum, string> getCategoryNames()
		{
			var names = new Dictionary<DrugCategoryEnum, string>();
			foreach (var drug in drugs)
				if (!names.ContainsKey(drug.getCategory()))
					names[drug.getCategory()] = drug.getCategory().ToString();
			return names;
		}

		public List<Drug> getDrugsByCategory(DrugCategoryEnum category) => drugs.Where(d => d.getCategory() == category).ToList();

		/// <summary>The drug of an enum name such as "MORPHINE"; null when there is none.</summary>
		public Drug getDrugFromDrugEnumString(string drugEnumName) => drugs.FirstOrDefault(d => d.getId().ToString() == drugEnumName);
	}

	/// <summary>
	/// One way a drug is given (an admin entry of the drug file): route, concentration, default
	/// and maximum dose, and the conversion between the dose and the amount given. A dose is
	/// fixed (one dose is one unit of amount) when the file gives no concentration or for the
	/// intravenous, intraosseous and inhalation routes.
	/// </summary>
	public class Concentration
	{
		private readonly DrugAdminInfoType info;
		private readonly Drug drug;
		private bool inited;
		private UnitValue defaultValue;
		private UnitValue maxValue;
		private UnitValue concentrationValue;
		private UnitValue defaultAmount;
		private bool hasFixedDose;
		private bool defaultAdjustDividend;
		private bool defaultValueIsRelativeWeight;
		private int doseDecimals;
		private int amountDecimals;
		private double doseIncrement;
		private double amountIncrement;
		private bool convertedVolumeToWeight;

		public Concentration(DrugAdminInfoType info, Drug drug)
		{
			this.info = info;
			this.drug = drug;
		}

		private void init()
		{
			if (inited)
				return;
			inited = true;
			defaultValue = DrugFileUnits.Value(info.DefaultValue);
			maxValue = info.MaxValue != null ? DrugFileUnits.Value(info.MaxValue) : new UnitValue(defaultValue);
			var fileConcentration = DrugFileUnits.Value(info.Concentration);
			doseDecimals = (int)info.DisplayDecimals;
			defaultAdjustDividend = true;
			defaultValueIsRelativeWeight = defaultValue.unit.unitIsPrPt();
			var route = getRoute();
			hasFixedDose = fileConcentration.value == 0.0 ||
				route == AdminTypeEnum.IV || route == AdminTypeEnum.IV ||
				route == AdminTypeEnum.IO || route == AdminTypeEnum.IO ||
				route == AdminTypeEnum.INHALATION_LOCATION || route == AdminTypeEnum.INHALATION_MANUAL ||
				route == AdminTypeEnum.INHALATION_TIMER;

			if (hasFixedDose)
			{
				defaultAmount = new UnitValue(1.0, new Unit());
				concentrationValue = defaultValue;
				doseIncrement = concentrationValue.value;
				amountIncrement = 1;
				amountDecimals = 0;
				defaultAdjustDividend = false;
				return;
			}

			concentrationValue = fileConcentration;
			if (concentrationValue.unit.unitIsPrPt())
				concentrationValue = concentrationValue.mul(DrugAdminInfo.getPatientWeight());

			if (defaultValue.unit.unitIsVolume())
			{
				defaultAdjustDividend = false;
				updateDoseIncrement();
				defaultValue = defaultValue.mul(concentrationValue);
				maxValue = maxValue.mul(concentrationValue);
			}

			// The dose is expressed in the unit of the concentration's dividend, keeping its rate
			// and per-patient parts.
			Unit dividend = concentrationValue.unit.dividend();
			Unit doseUnit = defaultValue.unit;
			Unit normal = new Unit();
			if (doseUnit.unitIsRate())
			{
				normal = normal.div(doseUnit.divisor());
				doseUnit = doseUnit.dividend();
			}
			if (defaultValueIsRelativeWeight)
			{
				normal = normal.unitIsRate() ? doseUnit.divisor().div(normal).inverted() : normal.div(doseUnit.divisor());
				doseUnit = doseUnit.dividend();
			}
			if (!dividend.isSame(doseUnit) && dividend.compatibleWith(doseUnit))
			{
				double old = defaultValue.value;
				Unit target = new Unit(dividend).mul(normal);
				defaultValue = defaultValue.convertTo(target);
				maxValue = maxValue.convertTo(target);
				if (defaultValue.value > 0)
					doseDecimals += Convert.ToInt32(Math.Log10(old / defaultValue.value));
			}

			defaultAmount = defaultValue.div(concentrationValue);
			updateDoseIncrement();
			if (doseDecimals < 0)
				doseDecimals = 0;
			amountIncrement = getAmountFromDose(doseIncrement);
			amountDecimals = amountIncrement > 0 ? Math.Max(0, -Convert.ToInt32(Math.Log10(amountIncrement))) : 0;
		}

		private void updateDoseIncrement()
		{
			if (doseDecimals != 0)
			{
				doseIncrement = Math.Pow(10.0, -doseDecimals);
			}
			else
			{
				int exponent = defaultValue.value > 0.0 ? Convert.ToInt32(Math.Log10(defaultValue.value)) : 1;
				doseIncrement = Math.Pow(10.0, exponent - 1);
			}
		}

		public Drug getDrug() => drug;

		public AdminTypeEnum getRoute() => info.AdminType;

		public string getRF_ID() => info.DrugRFID ?? "";

		public bool getHasFixedDose() { init(); return hasFixedDose; }

		public bool getDefaultAdjustDividend() { init(); return defaultAdjustDividend; }

		public bool getDefaultValueIsRelativeWeight() { init(); return defaultValueIsRelativeWeight; }

		/// <summary>The concentration, e.g. 1 for 1 mg/ml.</summary>
		public double getValue() { init(); return concentrationValue.value; }

		public double getDefaultDose() { init(); return defaultValue.value; }

		public double getMaxDose() { init(); return maxValue.value; }

		public double getMaxAmount() { init(); return getAmountFromDose(maxValue.value); }

		public double getDoseIncrement() { init(); return doseIncrement; }

		public double getAmountIncrement() { init(); return amountIncrement; }

		public int getDoseDecimals() { init(); return doseDecimals; }

		public int getAmountDecimals() { init(); return amountDecimals; }

		/// <summary>The unit of the dose (and of a dose rate), e.g. mg/min.</summary>
		public Unit getRateUnit() { init(); return defaultValue.unit; }

		public string getDoseUnitName() { init(); return "" + defaultValue.unit; }

		/// <summary>The unit of the amount given, e.g. ml.</summary>
		public string getAmountUnit() { init(); return hasFixedDose ? "" : "" + defaultAmount.unit; }

		/// <summary>The time unit of a dose rate (e.g. "min"); "" for a dose that is no rate.</summary>
		public string getRateTimeUnitName()
		{
			init();
			if (!defaultValue.unit.unitIsRate())
				return "";
			foreach (UnitElement e in defaultValue.unit.divisor().elements)
				if (e.type == UnitTypeEnum.UNIT_TIME)
					return new Unit(new UnitElement(e.type, e.prefix, 1)).ToString();
			return "";
		}

		public string getConcentrationUnitDividend() { init(); return concentrationValue.unit.dividend().ToString(); }

		public string getConcentrationUnitDivisor() { init(); return concentrationValue.unit.divisor().ToString(); }

		public Unit getUnitFromString(string unitName) => Unit.Parse(unitName);

		public bool doseIsVolume() { init(); return defaultValue.unit.unitIsVolume(); }

		/// <summary>Turns a dose given as a volume into the weight of drug it holds.</summary>
		public void convertVolumeToWeight()
		{
			init();
			if (convertedVolumeToWeight || !defaultValue.unit.unitIsVolume())
				return;
			UnitValue weight = defaultValue.mul(concentrationValue);
			double factor = defaultValue.value != 0 ? weight.value / defaultValue.value : 1;
			defaultValue = weight;
			maxValue = maxValue.mul(concentrationValue);
			doseIncrement *= factor;
			convertedVolumeToWeight = true;
		}

		public double getDoseFromAmount(double amount)
		{
			init();
			if (hasFixedDose)
				return concentrationValue.value * amount;
			return new UnitValue(amount, defaultAmount.unit).mul(concentrationValue).convertTo(defaultValue.unit).value;
		}

		public double getAmountFromDose(double dose)
		{
			init();
			if (concentrationValue.value <= 0.0)
				return dose;
			if (hasFixedDose)
				return dose / concentrationValue.value;
			return new UnitValue(dose, defaultValue.unit).div(concentrationValue).convertTo(defaultAmount.unit).value;
		}

		/// <summary>
		/// A dose rate as gram of drug per kg of patient per second: volumes are multiplied with
		/// the concentration, mol with the molar mass, and an absolute dose is divided by the
		/// patient weight.
		/// </summary>
		public UnitValue convertToGramPerKgPerSecond(UnitValue rate)
		{
			init();
			UnitValue v = rate;
			if (v.unit.unitIsVolume())
				v = v.mul(concentrationValue);
			if (v.unit.unitIsMol())
				v = v.mul(drug.getGramPrMol());
			if (!v.unit.unitIsPrPt())
				v = v.div(DrugAdminInfo.getPatientWeight());
			return v.getAsIsoValue();
		}

		/// <summary>The inverse of convertToGramPerKgPerSecond, in the given unit.</summary>
		public UnitValue convertFromGramPerKgPerSecond(double value, Unit unit)
		{
			init();
			Unit gramPerKgPerSecond = new Unit(new UnitElement(UnitTypeEnum.Mass, UnitPrefix.PREFIX_NONE, 1));
			gramPerKgPerSecond.addElement(new UnitElement(UnitTypeEnum.PATIENT, UnitPrefix.UNIT, -1));
			gramPerKgPerSecond.addElement(new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.PREFIX_NONE, -1));
			UnitValue v = new UnitValue(value, gramPerKgPerSecond);
			if (!unit.unitIsPrPt())
				v = v.mul(DrugAdminInfo.getPatientWeight());
			if (unit.unitIsMol())
				v = v.div(drug.getGramPrMol());
			if (unit.unitIsVolume())
				v = v.div(concentrationValue);
			return v.convertTo(unit);
		}

		public override string ToString()
		{
			init();
			return concentrationValue.ToString();
		}
	}
}
