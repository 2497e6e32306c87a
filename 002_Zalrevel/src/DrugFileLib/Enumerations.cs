using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using LiquidTechnologies.Runtime;
using static Zalrevel.DrugFileLib.EnumXmlText;

namespace Zalrevel.DrugFileLib 
{
	/// <summary>
	/// The enumerations of the drug file schema. The XML text of a value is its name;
	/// XxxFromString and XxxToString convert between the two and are named by the member
	/// attributes of the generated classes.
	/// </summary>
	public static class Enumerations
	{
		public enum ActionEnum
		{
			MAGICALGROUPSTART,
		}

		/// <summary>Reads the XML text of a ActionEnum; an unknown text is an error.</summary>
		public static ActionEnum ActionEnumFromString(string value)
		{
			return FromString<ActionEnum>(value);
		}

		public static string ActionEnumToString(ActionEnum value)
		{
			return ToString<ActionEnum>(value);
		}

		public enum AdminTypeEnum
		{
			BOLUS,
			AdminType_IVInfusion,
			AdminType_OralInfusion,
			UDEF_RT,
			RFID,
			ROFL_GAS,
			IndexDuration,
			IndexDuration_RT,
			NASAL_CANNULA,
			NON_REBREATH_MASK,
			NASAL_CANNULA_RT,
			INHALATION_LOCATION,
			MDI_TIMER,
			MDI_manual,
			INHALATION_MANUAL,
			INHALATION_TIMER,
			EndTidal_Capnometry_Detector,
			BAG_VALVE_MASK,
			ANY_ROUTE,
			IV,
			IVBolus,
			IO,
			Undefined,
		}

		/// <summary>Reads the XML text of a AdminTypeEnum; an unknown text is an error.</summary>
		public static AdminTypeEnum AdminTypeEnumFromString(string value)
		{
			return FromString<AdminTypeEnum>(value);
		}

		public static string AdminTypeEnumToString(AdminTypeEnum value)
		{
			return ToString<AdminTypeEnum>(value);
		}

		public enum AdminUnitTypeEnum
		{
			UNITS_BOLUS,
		}

		/// <summary>Reads the XML text of a AdminUnitTypeEnum; an unknown text is an error.</summary>
		public static AdminUnitTypeEnum AdminUnitTypeEnumFromString(string value)
		{
			return FromString<AdminUnitTypeEnum>(value);
		}

		public static string AdminUnitTypeEnumToString(AdminUnitTypeEnum value)
		{
			return ToString<AdminUnitTypeEnum>(value);
		}

		public enum DrugCategoryEnum
		{
			UNINITIALIZED,
		}

		/// <summary>Reads the XML text of a DrugCategoryEnum; an unknown text is an error.</summary>
		public static DrugCategoryEnum DrugCategoryEnumFromString(string value)
		{
			return FromString<DrugCategoryEnum>(value);
		}

		public static string DrugCategoryEnumToString(DrugCategoryEnum value)
		{
			return ToString<DrugCategoryEnum>(value);
		}

		public enum DrugEnum
		{
			ACETYLSALICYLIC,
			MORPHINE,
			EPINEPHRINE_EASYTRACH,
		}

		/// <summary>Reads the XML text of a DrugEnum; an unknown text is an error.</summary>
		public static DrugEnum DrugEnumFromString(string value)
		{
			return FromString<DrugEnum>(value);
		}

		public static string DrugEnumToString(DrugEnum value)
		{
			return ToString<DrugEnum>(value);
		}

		public enum DrugLocationEnum
		{
			ALL,
		}

		/// <summary>Reads the XML text of a DrugLocationEnum; an unknown text is an error.</summary>
		public static DrugLocationEnum DrugLocationEnumFromString(string value)
		{
			return FromString<DrugLocationEnum>(value);
		}

		public static string DrugLocationEnumToString(DrugLocationEnum value)
		{
			return ToString<DrugLocationEnum>(value);
		}

		public enum EditionTypeEnum
		{
			NONE,
		}

		/// <summary>Reads the XML text of a EditionTypeEnum; an unknown text is an error.</summary>
		public static EditionTypeEnum EditionTypeEnumFromString(string value)
		{
			return FromString<EditionTypeEnum>(value);
		}

		public static string EditionTypeEnumToString(EditionTypeEnum value)
		{
			return ToString<EditionTypeEnum>(value);
		}

		// PICT_NONE, then the pictures of DrugLib's FocusPictureType that a drug entry can name (DrugLib maps them by name).
		public enum FocusPictureTypeEnum
		{
			PICT_NONE,
			BOLUS_INJECTION,
			INTRAVENOUS,
			INTRAVENOUS_DRIP,
			INTRAVENOUS_DRIP_SYRINGE,
			SYRINGE_WITH_DROPS,
			DROPS,
			TABLET,
			VIAL,
			INHALATION,
			IVBolus,
			IMuscular,
			IVDrip,
			Nebulized,
			Oral,
			Rectal,
			Subcutaneous,
			Tracheal,
			Spray,
			Inhaler,
			Gastric,
			Drink,
			DrinkCut,
			AutoInjector,
			AutoInjectorUp,
			AutoInjectorDown,
			AutoInjectorTop,
			AutoInjectorBottom,
			IMuscularUp,
			DermalPatch,
			DermalPaste,
		}

		/// <summary>Reads the XML text of a FocusPictureTypeEnum; an unknown text is an error.</summary>
		public static FocusPictureTypeEnum FocusPictureTypeEnumFromString(string value)
		{
			return FromString<FocusPictureTypeEnum>(value);
		}

		public static string FocusPictureTypeEnumToString(FocusPictureTypeEnum value)
		{
			return ToString<FocusPictureTypeEnum>(value);
		}

		public enum TemperatureTypeEnum
		{
			Temp_C,
		}

		/// <summary>Reads the XML text of a TemperatureTypeEnum; an unknown text is an error.</summary>
		public static TemperatureTypeEnum TemperatureTypeEnumFromString(string value)
		{
			return FromString<TemperatureTypeEnum>(value);
		}

		public static string TemperatureTypeEnumToString(TemperatureTypeEnum value)
		{
			return ToString<TemperatureTypeEnum>(value);
		}

		public enum UnitEnum
		{
			UNIT_G,
			kg,
		}

		/// <summary>Reads the XML text of a UnitEnum; an unknown text is an error.</summary>
		public static UnitEnum UnitEnumFromString(string value)
		{
			return FromString<UnitEnum>(value);
		}

		public static string UnitEnumToString(UnitEnum value)
		{
			return ToString<UnitEnum>(value);
		}

		public enum UnitPrefixEnum
		{
			NANO,
			MILLI,
			kilo,
		}

		/// <summary>Reads the XML text of a UnitPrefixEnum; an unknown text is an error.</summary>
		public static UnitPrefixEnum UnitPrefixEnumFromString(string value)
		{
			return FromString<UnitPrefixEnum>(value);
		}

		public static string UnitPrefixEnumToString(UnitPrefixEnum value)
		{
			return ToString<UnitPrefixEnum>(value);
		}
	}

	/// <summary>
	/// The XML text of an enum value is its name. Shared by the Enumerations of the drug file and
	/// of the scenario file (006).
	/// </summary>
	public static class EnumXmlText
	{
		public static T FromString<T>(string value) where T : struct
		{
			if (value != null)
				foreach (string name in Enum.GetNames(typeof(T)))
					if (name == value)
						return (T)Enum.Parse(typeof(T), name);
			throw new LtValidationException(string.Format("'{0}' is not a valid value for {1}.", value, typeof(T).Name));
		}

		public static string ToString<T>(T value) where T : struct
		{
			string name;
			if (FirstNames<T>.Map.TryGetValue(value, out name))
				return name;
			throw new LtValidationException(string.Format("{0} is not a valid value of {1}.", value, typeof(T).Name));
		}

		// Several names may share a value; the one declared first is the XML text
		// (Enum.GetName leaves the choice among them open).
		static class FirstNames<T> where T : struct
		{
			internal static readonly System.Collections.Generic.Dictionary<T, string> Map = Build();

			static System.Collections.Generic.Dictionary<T, string> Build()
			{
				var map = new System.Collections.Generic.Dictionary<T, string>();
				foreach (System.Reflection.FieldInfo field in typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					T value = (T)field.GetValue(null);
					if (!map.ContainsKey(value))
						map.Add(value, field.Name);
				}
				return map;
			}
		}
	}
}
