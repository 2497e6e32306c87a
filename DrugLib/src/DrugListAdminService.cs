using System;
using System.Collections.Generic;
using System.IO;
using Zalrevel.DrugFileLib;
using FileUnit = Zalrevel.DrugFileLib.Unit;

namespace DrugLib
{
	/// <summary>
	/// The drug library as the programs use it, read once from the drug file (DrugFilePath,
	/// "DrugLib.xml" beside the program unless set) through the drug file classes. Entries whose
	/// drug, route, picture or unit this library does not know are left out.
	/// </summary>
	public class DrugListAdminService
	{
		private static DrugListAdminService instance;
		private static string drugFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DrugLib.xml");

		private DrugAdminInfo[] adminInfos;
		private readonly Dictionary<DrugEnum, UnitValue> gramPrMol = new Dictionary<DrugEnum, UnitValue>();

		/// <summary>
		/// The drug file; setting it drops what was read.
		/// </summary>
		public static string DrugFilePath
		{
			get { return drugFilePath; }
			set
			{
				drugFilePath = value;
				instance = null;
			}
		}

		public static DrugListAdminService sGet()
		{
			if (instance == null)
			{
				instance = new DrugListAdminService();
			}
			return instance;
		}

		private DrugListAdminService()
		{
		}

		/// <summary>
		/// All admin entries of the drug file; null when the file is missing or cannot be read.
		/// </summary>
		public DrugAdminInfo[] getDrugAdminInfo()
		{
			if (adminInfos == null && File.Exists(drugFilePath))
			{
				load();
			}
			return adminInfos;
		}

		/// <summary>
		/// The dose units used by the entries of the given unit type, in file order.
		/// </summary>
		public string[] getDrugUnitEnumeration(AdminUnitType unitType)
		{
			List<string> units = new List<string>();
			foreach (DrugAdminInfo info in getDrugAdminInfo() ?? new DrugAdminInfo[0])
			{
				if (info.unitType == unitType)
				{
					addUnit(units, info.defaultValue.unit);
					addUnit(units, info.maxValue.unit);
				}
			}
			return units.ToArray();
		}

		/// <summary>
		/// The concentration units used by the entries of the given unit type, in file order.
		/// </summary>
		public string[] getDrugConcentrationUnitEnumeration(AdminUnitType unitType)
		{
			List<string> units = new List<string>();
			foreach (DrugAdminInfo info in getDrugAdminInfo() ?? new DrugAdminInfo[0])
			{
				if (info.unitType == unitType && info.concentrationValue.value != 0)
				{
					addUnit(units, info.concentrationValue.unit);
				}
			}
			return units.ToArray();
		}

		private static void addUnit(List<string> units, Unit unit)
		{
			string name = unit.ToString();
			if (name.Length > 0 && !units.Contains(name))
			{
				units.Add(name);
			}
		}

		/// <summary>
		/// Reads a unit name such as "mg/kg/min"; null when it is not one.
		/// </summary>
		public Unit getUnitFromString(string unitName)
		{
			return Unit.Parse(unitName);
		}

		/// <summary>
		/// The drug's molar mass in g/mol; NaN g/mol when the drug file gives none.
		/// </summary>
		public UnitValue getGramPrMol(DrugEnum drug)
		{
			getDrugAdminInfo();
			UnitValue value;
			if (gramPrMol.TryGetValue(drug, out value))
			{
				return new UnitValue(value);
			}
			Unit gPerMol = new Unit(new UnitElement(UnitTypeEnum.Mass, UnitPrefix.PREFIX_NONE, 1));
			gPerMol.addElement(new UnitElement(UnitTypeEnum.Mass, UnitPrefix.MOLI, -1));
			return new UnitValue(double.NaN, gPerMol);
		}

		private void load()
		{
			Zalrevel.DrugFileLib.DrugLib file = new Zalrevel.DrugFileLib.DrugLib();
			try
			{
				file.FromXmlFile(drugFilePath);
			}
			catch (Exception)
			{
				return;
			}

			Dictionary<DrugEnum, DrugInfoType> drugs = new Dictionary<DrugEnum, DrugInfoType>();
			if (file.DrugInfos != null)
			{
				foreach (DrugInfoType d in file.DrugInfos.DrugInfoCol)
				{
					DrugEnum id;
					if (byName(d.DrugId.ToString(), out id))
					{
						drugs[id] = d;
						UnitValue g;
						if (d.GramPrMol != null && toUnitValue(d.GramPrMol, out g))
						{
							gramPrMol[id] = g;
						}
					}
				}
			}

			List<DrugAdminInfo> infos = new List<DrugAdminInfo>();
			if (file.DrugAdminInfos != null)
			{
				int index = 0;
				foreach (DrugAdminInfoType a in file.DrugAdminInfos.DrugAdminInfoCol)
				{
					index++;
					DrugAdminInfo info = new DrugAdminInfo();
					info.indexKey = index;
					if (!byName(a.DrugId.ToString(), out info.drugId) ||
						!byName(Enumerations.AdminTypeEnumToString(a.AdminType), out info.adminType) ||
						!byName(a.UnitType.ToString(), out info.unitType) ||
						!byName(a.FocusPicture.ToString(), out info.picture) ||
						!toUnitValue(a.DefaultValue, out info.defaultValue))
					{
						continue;
					}
					info.maxValue = new UnitValue(info.defaultValue);
					if (a.MaxValue != null && !toUnitValue(a.MaxValue, out info.maxValue))
					{
						continue;
					}
					if (a.Concentration != null && !toUnitValue(a.Concentration, out info.concentrationValue))
					{
						continue;
					}
					info.displayDecimals = (int)a.DisplayDecimals;
					info.RFID = a.DrugRFID ?? "";
					DrugInfoType drug;
					if (drugs.TryGetValue(info.drugId, out drug))
					{
						info.drugDisplayName = drug.DisplayName ?? info.drugId.ToString();
						byName(drug.Category.ToString(), out info.categoryId);
					}
					else
					{
						info.drugDisplayName = info.drugId.ToString();
					}
					infos.Add(info);
				}
			}
			adminInfos = infos.ToArray();
		}

		private static bool byName<T>(string name, out T value) where T : struct
		{
			return Enum.TryParse(name, out value) && Enum.IsDefined(typeof(T), value);
		}

		internal static bool toUnitValue(UnitValueType source, out UnitValue result)
		{
			result = null;
			if (source == null)
			{
				return false;
			}
			Unit unit = new Unit();
			if (source.Unit != null)
			{
				foreach (UnitElementType e in source.Unit.UnitElementCol)
				{
					UnitElement element = toElement(e.UnitType.ToString(), e.Prefix.ToString(), (int)e.Exponent);
					if (element == null)
					{
						return false;
					}
					unit.addElement(element);
				}
			}
			result = new UnitValue(source.Value, unit);
			return true;
		}

		/// <summary>
		/// A drug file unit element by its names: the unit (g, l, s, min, h, kg of patient, U, mol,
		/// with or without "UNIT_") and the prefix (nano, micro, milli, centi, deci, kilo).
		/// </summary>
		internal static UnitElement toElement(string unitName, string prefixName, int exponent)
		{
			string u = unitName.ToUpperInvariant();
			if (u.StartsWith("UNIT_"))
			{
				u = u.Substring(5);
			}
			UnitPrefix prefix;
			switch (prefixName.ToUpperInvariant())
			{
				case "NANO": prefix = UnitPrefix.NANO; break;
				case "MICRO": prefix = UnitPrefix.MICRO; break;
				case "MILLI": prefix = UnitPrefix.MILLI; break;
				case "CENTI": prefix = UnitPrefix.CENTI; break;
				case "DECI": prefix = UnitPrefix.DECI; break;
				case "KILO": prefix = UnitPrefix.KILO; break;
				default: prefix = UnitPrefix.PREFIX_NONE; break;
			}
			switch (u)
			{
				case "G": return new UnitElement(UnitTypeEnum.Mass, prefix, exponent);
				case "L": return new UnitElement(UnitTypeEnum.Volume, prefix, exponent);
				case "U":
				case "IU": return new UnitElement(UnitTypeEnum.UNITS, prefix, exponent);
				case "MOL": return new UnitElement(UnitTypeEnum.Mass, UnitPrefix.MOLI, exponent);
				case "S": return new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.PREFIX_NONE, exponent);
				case "MIN": return new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.MINUTE, exponent);
				case "H":
				case "HR": return new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.HOUR, exponent);
				case "KG":
				case "KGPT":
				case "PT": return new UnitElement(UnitTypeEnum.PATIENT, UnitPrefix.UNIT, exponent);
				default: return null;
			}
		}
	}
}
