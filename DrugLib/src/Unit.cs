using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DrugLib
{
	/// <summary>
	/// One factor of a unit: a kind of quantity with a prefix, raised to an exponent (mg is
	/// Mass/MILLI/1, "per minute" is UNIT_TIME/MINUTE/-1).
	/// </summary>
	public partial class UnitElement
	{
		public UnitTypeEnum type;
		public UnitPrefix prefix;
		public int exponent;

		public UnitElement(UnitTypeEnum type_, UnitPrefix prefix_, int exponent_)
		{
			type = type_;
			prefix = prefix_;
			exponent = exponent_;
		}

		public UnitElement(UnitElement other) : this(other.type, other.prefix, other.exponent)
		{
		}

		/// <summary>
		/// Elements of one dimension can be converted into each other (mg and g; not mg and mol).
		/// </summary>
		internal string Dimension
		{
			get { return prefix == UnitPrefix.MOLI ? "mol" : type.ToString(); }
		}

		/// <summary>
		/// Size of one of this element (exponent 1) in the dimension's base unit (g, l, s, kg of
		/// patient, units, mol).
		/// </summary>
		internal double Scale
		{
			get
			{
				switch (prefix)
				{
					case UnitPrefix.NANO: return 1e-9;
					case UnitPrefix.MICRO: return 1e-6;
					case UnitPrefix.MILLI: return 1e-3;
					case UnitPrefix.CENTI: return 1e-2;
					case UnitPrefix.DECI: return 1e-1;
					case UnitPrefix.KILO: return 1e3;
					case UnitPrefix.MINUTE: return 60;
					case UnitPrefix.HOUR: return 3600;
					case UnitPrefix.DAY: return 86400;
					default: return 1;
				}
			}
		}

		internal string Symbol
		{
			get
			{
				if (type == UnitTypeEnum.UNIT_TIME)
				{
					switch (prefix)
					{
						case UnitPrefix.MINUTE: return "min";
						case UnitPrefix.HOUR: return "h";
						case UnitPrefix.DAY: return "d";
						default: return "s";
					}
				}
				if (type == UnitTypeEnum.PATIENT)
				{
					return "kg";
				}
				if (prefix == UnitPrefix.MOLI)
				{
					return "mol";
				}
				string p;
				switch (prefix)
				{
					case UnitPrefix.NANO: p = "n"; break;
					case UnitPrefix.MICRO: p = "mc"; break;
					case UnitPrefix.MILLI: p = "m"; break;
					case UnitPrefix.CENTI: p = "c"; break;
					case UnitPrefix.DECI: p = "d"; break;
					case UnitPrefix.KILO: p = "k"; break;
					default: p = ""; break;
				}
				switch (type)
				{
					case UnitTypeEnum.Mass: return p + "g";
					case UnitTypeEnum.Volume: return p + "l";
					default: return p + "U";
				}
			}
		}

		public override bool Equals(object obj)
		{
			UnitElement e = obj as UnitElement;
			return e != null && e.type == type && e.prefix == prefix && e.exponent == exponent;
		}

		public override int GetHashCode()
		{
			return ((int)type * 31 + (int)prefix) * 31 + exponent;
		}
	}

	/// <summary>
	/// A unit as a product of elements, for instance mg/kg/min = mg^1 kgPt^-1 min^-1. The empty
	/// unit is "one" (a plain count). Units of the same dimensions but other prefixes are
	/// compatible; UnitValue converts between them.
	/// </summary>
	public class Unit
	{
		private readonly List<UnitElement> list = new List<UnitElement>();

		/// <summary>kg of patient weight.</summary>
		public static Unit kgPt
		{
			get { return new Unit(new UnitElement(UnitTypeEnum.PATIENT, UnitPrefix.UNIT, 1)); }
		}

		public Unit()
		{
		}

		public Unit(UnitElement element)
		{
			addElement(element);
		}

		public Unit(Unit other)
		{
			foreach (UnitElement e in other.list)
			{
				list.Add(new UnitElement(e));
			}
		}

		public UnitElement[] elements
		{
			get { return list.ToArray(); }
		}

		/// <summary>
		/// Multiplies an element in: joins an element of the same kind and prefix, dropping it when
		/// its exponent becomes 0.
		/// </summary>
		public void addElement(UnitElement element)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].type == element.type && list[i].prefix == element.prefix)
				{
					list[i] = new UnitElement(element.type, element.prefix, list[i].exponent + element.exponent);
					if (list[i].exponent == 0)
					{
						list.RemoveAt(i);
					}
					return;
				}
			}
			if (element.exponent != 0)
			{
				list.Add(new UnitElement(element));
			}
		}

		public Unit mul(Unit other)
		{
			Unit result = new Unit(this);
			foreach (UnitElement e in other.list)
			{
				result.addElement(e);
			}
			return result;
		}

		public Unit div(Unit other)
		{
			return mul(other.inverted());
		}

		public Unit inverted()
		{
			Unit result = new Unit();
			foreach (UnitElement e in list)
			{
				result.list.Add(new UnitElement(e.type, e.prefix, -e.exponent));
			}
			return result;
		}

		/// <summary>
		/// The part with positive exponents (mg of mg/kg/min).
		/// </summary>
		public Unit dividend()
		{
			Unit result = new Unit();
			foreach (UnitElement e in list)
			{
				if (e.exponent > 0)
				{
					result.list.Add(new UnitElement(e));
				}
			}
			return result;
		}

		/// <summary>
		/// The part with negative exponents, made positive (kg*min of mg/kg/min).
		/// </summary>
		public Unit divisor()
		{
			Unit result = new Unit();
			foreach (UnitElement e in list)
			{
				if (e.exponent < 0)
				{
					result.list.Add(new UnitElement(e.type, e.prefix, -e.exponent));
				}
			}
			return result;
		}

		/// <summary>
		/// Exponent sum per dimension, prefixes ignored.
		/// </summary>
		internal SortedDictionary<string, int> Dimensions()
		{
			SortedDictionary<string, int> d = new SortedDictionary<string, int>();
			foreach (UnitElement e in list)
			{
				int v;
				d.TryGetValue(e.Dimension, out v);
				d[e.Dimension] = v + e.exponent;
			}
			List<string> zero = new List<string>();
			foreach (KeyValuePair<string, int> kv in d)
			{
				if (kv.Value == 0) zero.Add(kv.Key);
			}
			foreach (string k in zero)
			{
				d.Remove(k);
			}
			return d;
		}

		/// <summary>
		/// Factor from this unit to the base units of its dimensions.
		/// </summary>
		internal double Scale()
		{
			double s = 1;
			foreach (UnitElement e in list)
			{
				s *= Math.Pow(e.Scale, e.exponent);
			}
			return s;
		}

		public bool compatibleWith(Unit other)
		{
			SortedDictionary<string, int> a = Dimensions();
			SortedDictionary<string, int> b = other.Dimensions();
			if (a.Count != b.Count)
			{
				return false;
			}
			foreach (KeyValuePair<string, int> kv in a)
			{
				int v;
				if (!b.TryGetValue(kv.Key, out v) || v != kv.Value)
				{
					return false;
				}
			}
			return true;
		}

		public bool isSame(Unit other)
		{
			if (other == null || other.list.Count != list.Count)
			{
				return false;
			}
			foreach (UnitElement e in list)
			{
				if (!other.list.Contains(e))
				{
					return false;
				}
			}
			return true;
		}

		private bool dividendIs(Predicate<UnitElement> test)
		{
			Unit d = dividend();
			if (d.list.Count != 1)
			{
				return false;
			}
			return test(d.list[0]);
		}

		/// <summary>Something per time.</summary>
		public bool unitIsRate()
		{
			return list.Exists(e => e.type == UnitTypeEnum.UNIT_TIME && e.exponent < 0);
		}

		/// <summary>Something per kg of patient weight.</summary>
		public bool unitIsPrPt()
		{
			return list.Exists(e => e.type == UnitTypeEnum.PATIENT && e.exponent < 0);
		}

		public bool unitIsVolume()
		{
			return dividendIs(e => e.type == UnitTypeEnum.Volume);
		}

		public bool unitIsWeight()
		{
			return dividendIs(e => e.type == UnitTypeEnum.Mass && e.prefix != UnitPrefix.MOLI);
		}

		public bool unitIsMol()
		{
			return dividendIs(e => e.prefix == UnitPrefix.MOLI);
		}

		public bool unitIsUnit()
		{
			return dividendIs(e => e.type == UnitTypeEnum.UNITS);
		}

		/// <summary>
		/// Writes the unit as in "mg/kg/min" or "ml/h"; the empty unit is "".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			foreach (UnitElement e in list)
			{
				if (e.exponent > 0)
				{
					if (sb.Length > 0) sb.Append('*');
					sb.Append(e.Symbol);
					if (e.exponent > 1) sb.Append(e.exponent.ToString(CultureInfo.InvariantCulture));
				}
			}
			foreach (UnitElement e in list)
			{
				if (e.exponent < 0)
				{
					sb.Append('/');
					sb.Append(e.Symbol);
					if (e.exponent < -1) sb.Append((-e.exponent).ToString(CultureInfo.InvariantCulture));
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reads a unit written as ToString writes it ("mg/kg/min", "mcg/kg/h", "ml", "mmol");
		/// null when a part is not a known unit.
		/// </summary>
		public static Unit Parse(string text)
		{
			Unit result = new Unit();
			if (string.IsNullOrEmpty(text))
			{
				return result;
			}
			string[] parts = text.Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				foreach (string factor in parts[i].Split('*'))
				{
					string f = factor.Trim();
					if (f.Length == 0)
					{
						continue;
					}
					int exponent = 1;
					int digits = f.Length;
					while (digits > 0 && char.IsDigit(f[digits - 1])) digits--;
					if (digits < f.Length)
					{
						exponent = int.Parse(f.Substring(digits), CultureInfo.InvariantCulture);
						f = f.Substring(0, digits);
					}
					UnitElement e = parseSymbol(f, i == 0 ? exponent : -exponent);
					if (e == null)
					{
						return null;
					}
					result.addElement(e);
				}
			}
			return result;
		}

		private static UnitElement parseSymbol(string s, int exponent)
		{
			switch (s)
			{
				case "s": return new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.PREFIX_NONE, exponent);
				case "min": return new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.MINUTE, exponent);
				case "h":
				case "hr": return new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.HOUR, exponent);
				case "d": return new UnitElement(UnitTypeEnum.UNIT_TIME, UnitPrefix.DAY, exponent);
				case "kg":
					// "kg" after the slash is per kg of patient weight; before it, a mass.
					return exponent < 0 ? new UnitElement(UnitTypeEnum.PATIENT, UnitPrefix.UNIT, exponent) : new UnitElement(UnitTypeEnum.Mass, UnitPrefix.KILO, exponent);
				case "mol": return new UnitElement(UnitTypeEnum.Mass, UnitPrefix.MOLI, exponent);
			}
			string[] prefixes = { "mc", "n", "m", "c", "d", "k", "" };
			UnitPrefix[] values = { UnitPrefix.MICRO, UnitPrefix.NANO, UnitPrefix.MILLI, UnitPrefix.CENTI, UnitPrefix.DECI, UnitPrefix.KILO, UnitPrefix.PREFIX_NONE };
			for (int i = 0; i < prefixes.Length; i++)
			{
				if (!s.StartsWith(prefixes[i], StringComparison.Ordinal))
				{
					continue;
				}
				string rest = s.Substring(prefixes[i].Length);
				if (rest == "g") return new UnitElement(UnitTypeEnum.Mass, values[i], exponent);
				if (rest == "l" || rest == "L") return new UnitElement(UnitTypeEnum.Volume, values[i], exponent);
				if (rest == "U" || rest == "IU") return new UnitElement(UnitTypeEnum.UNITS, values[i], exponent);
				if (rest == "mol" && values[i] != UnitPrefix.PREFIX_NONE)
				{
					// mmol and the like: mol with a scale is kept as mol; the scale is lost.
					return null;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// A number with a unit. mul and div multiply the numbers and the units; a dimension that
	/// then stands with two prefixes (mg * g^-1) is brought to one, so it cancels.
	/// </summary>
	public class UnitValue
	{
		public double value;
		public Unit unit;

		public UnitValue(double value_, Unit unit_)
		{
			value = value_;
			unit = unit_ ?? new Unit();
		}

		public UnitValue(UnitValue other) : this(other.value, new Unit(other.unit))
		{
		}

		public UnitValue mul(UnitValue other)
		{
			return simplify(value * other.value, unit.mul(other.unit));
		}

		public UnitValue div(UnitValue other)
		{
			return simplify(value / other.value, unit.div(other.unit));
		}

		/// <summary>
		/// The same quantity in another, compatible unit (2 g to mg gives 2000 mg).
		/// </summary>
		public UnitValue convertTo(Unit target)
		{
			if (!unit.compatibleWith(target))
			{
				throw new ArgumentException("Unit " + unit + " cannot be converted to " + target);
			}
			return new UnitValue(value * unit.Scale() / target.Scale(), new Unit(target));
		}

		private static UnitValue simplify(double v, Unit u)
		{
			// Bring every dimension to the prefix of its first element.
			Dictionary<string, UnitElement> first = new Dictionary<string, UnitElement>();
			Unit result = new Unit();
			foreach (UnitElement e in u.elements)
			{
				UnitElement f;
				if (first.TryGetValue(e.Dimension, out f) && f.prefix != e.prefix)
				{
					v *= Math.Pow(e.Scale / f.Scale, e.exponent);
					result.addElement(new UnitElement(f.type, f.prefix, e.exponent));
				}
				else
				{
					if (!first.ContainsKey(e.Dimension))
					{
						first[e.Dimension] = e;
					}
					result.addElement(e);
				}
			}
			return new UnitValue(v, result);
		}

		/// <summary>
		/// The same quantity in the base units (g, l, s, kg of patient, units, mol).
		/// </summary>
		public UnitValue getAsIsoValue()
		{
			Unit iso = new Unit();
			foreach (UnitElement e in unit.elements)
			{
				UnitPrefix basePrefix = e.prefix == UnitPrefix.MOLI ? UnitPrefix.MOLI :
					e.type == UnitTypeEnum.PATIENT ? UnitPrefix.UNIT : UnitPrefix.PREFIX_NONE;
				iso.addElement(new UnitElement(e.type, basePrefix, e.exponent));
			}
			return convertTo(iso);
		}

		public override string ToString()
		{
			string u = unit.ToString();
			return u.Length == 0 ? value.ToString() : value.ToString() + " " + u;
		}

		/// <summary>
		/// As ToString, with the value rounded to the given number of decimals.
		/// </summary>
		public string ToString(int decimals)
		{
			string v = value.ToString("F" + Math.Max(0, decimals));
			string u = unit.ToString();
			return u.Length == 0 ? v : v + " " + u;
		}
	}
}
