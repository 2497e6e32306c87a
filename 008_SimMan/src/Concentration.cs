using System;
using System.Threading;
using DrugLib;
using SapsCommonResources;

namespace SimMan {
	/// <summary>
	/// Dose/amount conversion for one admin info entry. Most fields are derived lazily in init.
	/// getMaxDose, getRateUnit, convertToUnit and the volume/weight conversions do not call init,
	/// so a getter that does must have run first.
	/// </summary>
	public class Concentration {
		private int indexKey;
		private string RF_ID = "";
		private UnitValue defaultValue;

		private UnitValue maxValue; // Max dose user can specify
		private UnitValue concentrationValue;
		private UnitValue defaultAmount;

		private AdminType route;
		private FocusPictureType routePicture;

		private int amountDecimals; // Number of decimals for amount-field
		private int doseDecimals; // Number of decimals for dose-field. Also used to calc. the nearest nonzero dose increment ("stepvalue") that can be selected for dose

		private double amountIncrement; // Nearest nonzero amount increment possible with current no. of decimals
		private double doseIncrement; // Nearest nonzero dose increment possible with current no. of decimals

		private Drug drug;
		private bool hasFixedDose;
		private bool multiplyDefValWithConcentration;
		private bool inited; // If the concentration needs to be initialized when it's needed
		private bool defaultAdjustDividend; // When converting defaultValue to Amount, should we divide with the dividend?
		private bool defaultValueIsRelativeWeight;
		// State needed for converting to/from weight/vol
		private bool convertedVolumeToWeight = false;
		private DrugAdminInfo dInfo;
		private UnitValue originalDefaultValue;
		private double originalDoseIncrement;

		/// <summary>
		/// Only stores the entry. init later changes this same entry through fixAdminInfo.
		/// </summary>
		public Concentration(DrugAdminInfo dInfo_) {
			inited = false;
			dInfo = dInfo_;
		}

		public string getDisplayName() {
			return dInfo.drugDisplayName;
		}

		public bool getDefaultAdjustDividend() {
			return defaultAdjustDividend;
		}

		public bool getDefaultValueIsRelativeWeight() {
			return defaultValueIsRelativeWeight;
		}

		/// <summary>
		/// Runs once. inited is set first so nested getter calls return at once. fixAdminInfo must
		/// run before picture and decimals are read.
		/// </summary>
		private void init() {
			if ( inited ) {
				return;
			}
			inited = true;

			fixAdminInfo(dInfo);

			indexKey = dInfo.indexKey;

			doseDecimals = dInfo.displayDecimals;
			defaultValue = dInfo.defaultValue;
			maxValue = dInfo.maxValue;
			route = dInfo.adminType;
			routePicture = dInfo.picture;
			RF_ID = dInfo.RFID;

			defaultAdjustDividend = true; // Adjust amounts with the dividend

			defaultValueIsRelativeWeight = defaultValue.unit.unitIsPrPt();


			// Fixed dose: the amount counts whole doses, and one dose equals the default value.
			hasFixedDose = ( dInfo.concentrationValue.value == 0.0 || // Or if concentration isn't specified,
				route == AdminType.INTRAVENOUS || // Or certain routes,
				route == AdminType.ORAL_GASTRIC_SUPP_RES ||
				route == AdminType.INHALATION ||
				route == AdminType.INTRAOSSEOUS ||
				routePicture == FocusPictureType.VIAL // Use rule based on admin type.
				); // By default not dose.

			if ( hasFixedDose ) {
				defaultAmount = new UnitValue(1.0, new Unit());
				concentrationValue = defaultValue;
				doseIncrement = concentrationValue.value;
				amountIncrement = 1;
				amountDecimals = 0;
				defaultAdjustDividend = false;
				if ( doseDecimals == 0 ) {
					// Takes the decimals from the default value's text, e.g. 2.5 gives "2.5", so 1
					// decimal. Only 1 to 3 digits are kept. The current-culture separator is used
					// because double.ToString formats with the current culture.
					string strDefaultValue = defaultValue.value.ToString();
					int theIndex = strDefaultValue.LastIndexOf(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
					if ( theIndex > 0 ) {
						int nDecimalDigits = strDefaultValue.Length - theIndex - 1;
						if ( nDecimalDigits > 0 && nDecimalDigits < 4 ) {
							doseDecimals = nDecimalDigits;
						}
					}
				} // End if doeDecimals == 0
			} // End if hasFixedDose
			else { // Has flexible dose (amount converted from defaultValue)
				concentrationValue = dInfo.concentrationValue;

				if ( concentrationValue.unit.unitIsPrPt() ) { // Concentration relative to patient weight
					// A per-patient concentration is scaled by a fixed 75 patient units, which
					// turns it into an absolute concentration.
					UnitValue correction = new UnitValue(75.0, new Unit(new UnitElement(UnitTypeEnum.PATIENT, UnitPrefix.UNIT, 1)));
					concentrationValue = concentrationValue.mul(correction);
				}

				//defaultValue unit must match concentration unit
				if ( defaultValue.unit.unitIsVolume() ) {
					defaultAdjustDividend = false;
					updateDoseIncrement();
					UnitValue incrementUV = new UnitValue(doseIncrement, defaultValue.unit);
					// Volume defaults become weight. Example: a 0.01 ml step at 10 mg/ml gives
					// 0.1, log10 is -1, so 1 decimal.
					amountIncrement = incrementUV.mul(concentrationValue).value;
					doseDecimals = 0;

					if ( amountIncrement > 0 ) {
						doseDecimals = -Convert.ToInt32(Math.Log10(amountIncrement));
					}
					defaultValue = defaultValue.mul(concentrationValue);
					maxValue = maxValue.mul(concentrationValue);
				}

				#region Normalize unit of defaultValue to concentration unit
				Unit concentrationDividend = concentrationValue.unit.dividend();
				Unit defaultValueUnit = defaultValue.unit;
				Unit normalUnit = new Unit(); // Empty unit ("one")

				if ( defaultValueUnit.unitIsRate() ) { // X/[rT]
					normalUnit = normalUnit.div(defaultValueUnit.divisor());
					defaultValueUnit = defaultValueUnit.dividend();
				}
				if ( defaultValueIsRelativeWeight ) { // [mT]X, ignore present rate
					// Translate the rate to absolute (T) by multiplying or dividing by the divisor.
					// We want to perform [mT]X -> X by multiplying with [T], but if the present rate is R_p rather than R (we want a rate of R), then there is a mismatch (why? because [T]R_p/R -> cancel() -> [T]R_p*R/R -> [T] = [s]),
					// so therefore we need to divide by R/R_p.
					// Observe that we perform the operations on normalUnit, since that is the one that will be converted into an actual value
					if ( normalUnit.unitIsRate() ) {
						normalUnit = defaultValueUnit.divisor().div(normalUnit).inverted();
					}
					else {
						normalUnit = normalUnit.div(defaultValueUnit.divisor());
					}					
					defaultValueUnit = defaultValueUnit.dividend();
				}

				// Converts only when the units differ but are compatible, e.g. g against mg.
				// Example: 0.5 g becomes 500 mg, the ratio 0.001 gives log10 -3, so 3 decimals
				// fewer; negative results are clamped below.
				if ( !concentrationDividend.isSame(defaultValueUnit) && concentrationDividend.compatibleWith(defaultValueUnit) ) {
					double oldDefaultValue = defaultValue.value;
					Unit newUnit = new Unit(concentrationDividend);
					newUnit = newUnit.mul(normalUnit);
					defaultValue = defaultValue.convertTo(newUnit);
					maxValue = maxValue.convertTo(newUnit);
					if ( oldDefaultValue != 0.0 && defaultValue.value != 0.0 ) {
						doseDecimals = doseDecimals + Convert.ToInt32(Math.Log10(oldDefaultValue / defaultValue.value)); // Conserve the numbers of decimals used to display the defaultValue
					}
				}
				#endregion
				// Always false, so the multiply branches here and in the conversions never run,
				// and amount = dose / concentration.
				multiplyDefValWithConcentration = false;
				if ( multiplyDefValWithConcentration ) {
					defaultAmount = defaultValue.mul(concentrationValue);
				}
				else {
					defaultAmount = defaultValue.div(concentrationValue);
				}

				// Must come after normalization so the step matches the final dose unit.
				updateDoseIncrement();

				if ( doseDecimals < 0 ) {
					doseDecimals = 0; // These minus decimals result in values larger than 10, but this is not meaningful in such cases (because the user shouldn't choose those values anyway)
				}

				// Example: a 0.1 mg dose step at 2 mg/ml gives 0.05 ml, log10 is -1.30, which
				// rounds to -1, so 1 amount decimal.
				amountIncrement = getAmountFromDose(doseIncrement);
				amountDecimals = 0;

				if ( amountIncrement > 0 ) {
					amountDecimals = -Convert.ToInt32(Math.Log10(amountIncrement));
				}
				if ( amountDecimals < 0 ) {
					amountDecimals = 0;
				}
			} // end if not hasFixedDose	
		}
		/// <summary>
		/// With decimals set, the step is 10^-decimals (2 gives 0.01). Otherwise it is one order
		/// below the rounded magnitude: 250 gives log10 2.40, rounded to 2, so a step of 10. A
		/// default of zero or less gives a step of 1.
		/// </summary>
		private void updateDoseIncrement() {
			if ( doseDecimals != 0 ) {
				doseIncrement = Math.Pow(10.0, -doseDecimals);
			}
			else {
				int exponent = 1;
				if ( defaultValue.value > 0.0 ) {
					exponent = Convert.ToInt32(Math.Log10(defaultValue.value));
				}
				doseIncrement = Math.Pow(10.0, exponent-1);
			}
		}

		public void setDrug(Drug drug_) {
			drug = drug_;
		}

		public Drug getDrug() {
			return drug;
		}

		public AdminType getRoute() {
			init();
			return route;
		}

		public int getIndexKey() {
			init();
			return indexKey;
		}

		public double getValue() { // In mg/ml ...
			init();
			return concentrationValue.value; // ... as seen in SystemState.drugConcentration=1 (mg/ml)
		}

		public double getDefaultAmount() {
			init();
			return defaultAmount.value;
		}

		public double getDefaultDose() {
			init();
			return defaultValue.value;
		}
		
		public double getMaxAmount() {
			init();
			return getAmountFromDose(maxValue.value);
		}

		public double getMaxDose() {
			return maxValue.value;
		}

		public Unit getRateUnit() { 
			return defaultValue.unit;
		}

		public void convertToUnit(Unit unit) {
			defaultValue = defaultValue.convertTo(unit);
		}

		/// <summary>
		/// A DROPS picture always reports a dose of 1. With a fixed dose, the dose is the default
		/// value times the number of doses.
		/// </summary>
		public double getDoseFromAmount(double amount) {
			init();
			if ( routePicture == FocusPictureType.DROPS ) {
				return 1;
			}
			if(hasFixedDose) {				
				return concentrationValue.value * amount;
			}
			else {
				UnitValue amountUnitValue = new UnitValue(amount, defaultAmount.unit);
				if(multiplyDefValWithConcentration) {
					return amountUnitValue.div(concentrationValue).convertTo(defaultValue.unit).value;
				}
				else {
					return amountUnitValue.mul(concentrationValue).convertTo(defaultValue.unit).value;
				}
			}
		}

		/// <summary>
		/// A zero concentration returns the dose unchanged instead of dividing. With a fixed dose,
		/// the result is a number of doses.
		/// </summary>
		public double getAmountFromDose(double dose) {
			init();
			if ( concentrationValue.value > 0.0 ) {
				if ( hasFixedDose ) {
					return dose/ concentrationValue.value;
				}
				else {
					UnitValue doseUnitValue = new UnitValue(dose, defaultValue.unit);
					if(multiplyDefValWithConcentration) {
						return doseUnitValue.mul(concentrationValue).convertTo(defaultAmount.unit).value;
					}
					else {
						return doseUnitValue.div(concentrationValue).convertTo(defaultAmount.unit).value;
					}
				}
			}
			else {
				return dose;
			}
		}

		/// <summary>
		/// Convert e.g [ml/s] to [mg/s]
		/// </summary>
		public UnitValue GetWeightRateFromVolRate(UnitValue volRate) {
			init();
			return volRate.mul(concentrationValue);
		}

		/// <summary>
		/// Convert e.g [mg/s] to [ml/s]
		/// </summary>
		public UnitValue GetVolRateFromWeightRate(UnitValue weightRate) {
			init();
			return weightRate.div(concentrationValue);
		}

		public FocusPictureType getRoutePicture() {
			init();
			return routePicture;
		}

		public string getRF_ID() {
			init();
			return RF_ID;
		}

		override public string ToString() {
			init();
			// Decimals come from magnitude. Example: 0.05 gives -1.30 - 0.5 = -1.80, rounded to
			// -2, so 2 decimals. Values of about 3.2 and above give 0 decimals.
			int decimalsToUse = Convert.ToInt32(Math.Log10(concentrationValue.value) - 0.5); // Wierd, but OK...
			if ( decimalsToUse < 0 ) {
				decimalsToUse = (-1) * decimalsToUse; // and wierd, but OK ...
			}
			else {
				decimalsToUse = 0;
			}

			return concentrationValue.ToString(decimalsToUse);
		}

		public string getConcentrationUnitDividend() {
			init();
			return concentrationValue.unit.dividend().ToString();
		}
		
		public string getConcentrationUnitDivisor() {
			init();
			return concentrationValue.unit.divisor().ToString();
		}

		public string getConcentrationUnitName() {
			init();
			return "" + concentrationValue.unit;
		}

		public string getDoseUnitName() {
			init();
			return "" + defaultValue.unit;
		}


		/// <summary>
		/// Drops the last unit element, e.g. the time divisor of a rate. Fewer than two elements
		/// gives an empty string.
		/// </summary>
		public string getCapTotalUnitName() {
			init();
			if ( defaultValue.unit.elements.GetLength(0) < 2 ) {
				return "";
			}
			Unit capTotalUnit = new Unit(defaultValue.unit.elements[0]);
			for ( int i = 1; i < defaultValue.unit.elements.GetLength(0)-1; i++ ) {
				capTotalUnit.addElement(defaultValue.unit.elements[i]);
			}
			return "" + capTotalUnit;
		}

		/// <summary>
		/// Fixed-dose amounts are dose counts, never volumes.
		/// </summary>
		public bool amountIsVolume() {
			init();
			if ( hasFixedDose ) {
				return false;
			}
			return defaultAmount.unit.unitIsVolume();
		}

		public bool doseIsVolume() {
			init();
			return defaultValue.unit.unitIsVolume();
		}

		/// <summary>
		/// Convert from volume to weight. Leave the state
		/// otherwise untouched (apart from the conversion factor).
		/// </summary>
		public void convertVolumeToWeight() {
			// Originals are saved only on the first conversion, so a restore always returns to the
			// pre-conversion state. Each further call still multiplies by the concentration again.
			if ( !convertedVolumeToWeight ) {
				originalDefaultValue = defaultValue;
				originalDoseIncrement = doseIncrement;
			}
			UnitValue unitV = new UnitValue(defaultValue.value, defaultValue.unit);
			unitV = unitV.mul(concentrationValue);

			double newfactor = unitV.value / defaultValue.value;

			defaultValue = unitV;
			doseIncrement = doseIncrement * newfactor;
			convertedVolumeToWeight = true;		
		}

		/// <summary>
		/// Restore a weight value back to a volume value.
		/// </summary>
		public void convertWeightToVolume() {
			// Restores the values saved by the first convertVolumeToWeight since the last restore.
			defaultValue = originalDefaultValue;
			doseIncrement = originalDoseIncrement;
			convertedVolumeToWeight = false;
		}

		public bool getHaveConvertedVolumeToWeight() {
			return convertedVolumeToWeight;
		}

		public bool doseIsWeight() {
			init();
			return defaultValue.unit.unitIsWeight();
		}

		public bool doseIsUnit() {
			init();
			return defaultValue.unit.unitIsUnit();
		}

		public bool doseIsMol() {
			init();
			return defaultValue.unit.unitIsMol();
		}

		public string getAmountUnitName() {
			init();
			if ( hasFixedDose ) {
				return Translator.drugStringTranslate("Doses");
			}

			return "" + defaultAmount.unit;
		}


		public double getAmountIncrement() {
			init();
			return amountIncrement;
		}

		public double getDoseIncrement() {
			init();
			return doseIncrement;
		}

		public int getDoseDecimals() {
			init();
			return doseDecimals;
		}

		public int getAmountDecimals() {
			init();
			return amountDecimals;
		}

		public string[] getDrugUnits() {
			return DrugListAdminService.sGet().getDrugUnitEnumeration(dInfo.unitType);
		}

		public string[] getConcentrationUnits() {
			return DrugListAdminService.sGet().getDrugConcentrationUnitEnumeration(dInfo.unitType);
		}

		public Unit getUnitFromString(string unitName) {
			return DrugListAdminService.sGet().getUnitFromString(unitName);
		}

		/// <summary>
		/// Order matters: volume to weight, then mol to grams, then per-patient to absolute using
		/// the given weight, then to ISO units.
		/// </summary>
		public UnitValue normalizeUnit(UnitValue unitValue, double patientWeight) {
			UnitValue ret = unitValue;
			if ( ret.unit.unitIsVolume() ) {
				ret = ret.mul(concentrationValue);
			}
			if ( ret.unit.unitIsMol() ) {
				ret = ret.mul(DrugListAdminService.sGet().getGramPrMol(drug.getId()));
			}
			if ( ret.unit.unitIsPrPt() ) {
				ret = ret.mul(new UnitValue(patientWeight, new Unit(new UnitElement(UnitTypeEnum.PATIENT, UnitPrefix.UNIT, 1))));
			}
			return ret.getAsIsoValue();
		}

		private FocusPictureType mapPicture(FocusPictureType picture) {
			switch ( picture ) {
				case FocusPictureType.INTRAVENOUS_DRIP: {
					return FocusPictureType.INTRAVENOUS;
				}
				case FocusPictureType.INTRAVENOUS_DRIP_SYRINGE: {
					return FocusPictureType.SYRINGE_WITH_DROPS;
				}
				case FocusPictureType.UNKNOWN_NOT_IN_DRUGLIB_16:
				case FocusPictureType.UNKNOWN_NOT_IN_DRUGLIB_17:
				case FocusPictureType.UNKNOWN_NOT_IN_DRUGLIB_18:
				case FocusPictureType.UNKNOWN_NOT_IN_DRUGLIB_19: {
					return FocusPictureType.BOLUS_INJECTION;
				}
				default:
					break;
			}
			return picture;
		}

		private void fixAdminInfo(DrugAdminInfo dInfo) {
			// Changes the entry in place. An INVALID picture falls back to TABLET and is logged.
			dInfo.picture = mapPicture(dInfo.picture);

			if ( dInfo.picture == FocusPictureType.INVALID ) {
				dInfo.picture = FocusPictureType.TABLET;
				Console.WriteLine("Picture missing for drug {0}", dInfo.drugId);
			}

			// With no concentration on a fixed-dose route, the decimals are cleared so that init
			// takes them from the default value's text.
			if ( dInfo.displayDecimals > 0 && dInfo.concentrationValue.value == 0.0 ) {
				if ( (dInfo.adminType == AdminType.INHALATION && dInfo.picture == FocusPictureType.INHALATION) ||
					(dInfo.adminType == AdminType.INTRAVENOUS || dInfo.adminType == AdminType.ORAL_GASTRIC_SUPP_RES || dInfo.adminType == AdminType.INTRAOSSEOUS || dInfo.picture == FocusPictureType.VIAL) ) {
					dInfo.displayDecimals = 0;
				}
			}
		}
	}
}
