namespace DrugLib
{
	/// <summary>
	/// Route a drug dose is given by. The upper-case names are the drug library's own; the
	/// mixed-case names are the routes of the unified scenario format (IV, IVmicro, IVBolus ...),
	/// which the converter maps drug library routes onto.
	/// </summary>
	public enum AdminType
	{
		NOROUTE,
		NOADMIN,
		INTRAVENOUS,
		IVBOL,
		IVDRIP,
		INTRAOSSEOUS,
		IMUSC,
		SUBCUT,
		ORAL,
		ORAL_GASTRIC_SUPP_RES,
		GASTRIC,
		RECTAL,
		INHALATION,
		NEBULIZED,
		SPRAY,
		TRACHEAL,
		TOPICAL,
		AUTOJET,
		SOLUTIONS,
		IV,
		IVmicro,
		IVBolus,
		IM,
		SC,
		Intratracheal,
		Gas,
		Nebulizer,
		AutoInjector
	}

	/// <summary>
	/// The picture shown for a route. Values 16 to 19 are reserved by the drug library and have
	/// no picture here.
	/// </summary>
	public enum FocusPictureType
	{
		INVALID = -1,
		BOLUS_INJECTION = 0,
		INTRAVENOUS = 1,
		INTRAVENOUS_DRIP = 2,
		INTRAVENOUS_DRIP_SYRINGE = 3,
		SYRINGE_WITH_DROPS = 4,
		DROPS = 5,
		TABLET = 6,
		VIAL = 7,
		INHALATION = 8,
		IVBolus = 9,
		IMuscular = 10,
		IVDrip = 11,
		Nebulized = 12,
		Oral = 13,
		Rectal = 14,
		Subcutaneous = 15,
		UNKNOWN_NOT_IN_DRUGLIB_16 = 16,
		UNKNOWN_NOT_IN_DRUGLIB_17 = 17,
		UNKNOWN_NOT_IN_DRUGLIB_18 = 18,
		UNKNOWN_NOT_IN_DRUGLIB_19 = 19,
		Tracheal = 20,
		Spray = 21,
		Inhaler = 22,
		Gastric = 23,
		Drink = 24,
		DrinkCut = 25,
		AutoInjector = 26,
		AutoInjectorUp = 27,
		AutoInjectorDown = 28,
		AutoInjectorTop = 29,
		AutoInjectorBottom = 30,
		IMuscularUp = 31,
		DermalPatch = 32,
		DermalPaste = 33
	}

	/// <summary>
	/// Drug groups; DUMMY_END_DRUGCATEGORY ends the list and is no group.
	/// </summary>
	public enum DrugCategory
	{
		UNINITIALIZED,
		DUMMY_END_DRUGCATEGORY
	}

	/// <summary>
	/// The drugs of the drug library, by the names the drug file and scenarios use.
	/// </summary>
	public enum DrugEnum
	{
		ACETYLSALICYLIC,
		MORPHINE,
		EPINEPHRINE_EASYTRACH
	}

	/// <summary>
	/// Which units a drug entry's dose may be given in (see DrugListAdminService).
	/// </summary>
	public enum AdminUnitType
	{
		UNITS_BOLUS
	}

	/// <summary>
	/// Kinds of quantity a unit element measures. PATIENT is the patient's weight in kg (doses
	/// "per kg"); Mass with the prefix MOLI is an amount in mol.
	/// </summary>
	public enum UnitTypeEnum
	{
		Mass,
		Volume,
		UNIT_TIME,
		PATIENT,
		UNITS
	}

	/// <summary>
	/// Prefix of a unit element. PREFIX_NONE and UNIT are the plain unit; MINUTE, HOUR and DAY
	/// scale time; MOLI turns Mass into mol.
	/// </summary>
	public enum UnitPrefix
	{
		PREFIX_NONE,
		UNIT,
		NANO,
		MICRO,
		MILLI,
		CENTI,
		DECI,
		KILO,
		MINUTE,
		HOUR,
		DAY,
		MOLI
	}
}
