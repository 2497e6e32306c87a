// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime (conversions between XML
// text and the value types of the generated classes). Written from its callers in 002/006/008.
using System;
using System.Globalization;

namespace LiquidTechnologies.Runtime
{
    public static class Conversions
    {
        /// <summary>XML Schema primitive type of a value. The aliases are the spellings the generated files use.</summary>
        public enum ConversionType
        {
            U1 = 3,
            U8 = U1,
            I4 = 5,
            Int = I4, Integer = I4, type_int = I4, type_i4 = I4, E_I4 = I4, INT32 = I4, Int32Type = I4, eXmlInt = I4, i4 = I4,
            BigInt = 6,
            type_integer = BigInt,
            UI4 = 9,
            ui4 = UI4, type_ui4 = UI4, UnsignedInt = UI4, xsd_unsignedInt = UI4, UInt32 = UI4, T_UnsignedInt = UI4,
            Ui1_Ui2_Ui4_Integer_NonNegativeInt = UI4, type_unsignedInt = UI4, eXmlUnsignedInt = UI4, eUnsignedInt = UI4,
            XML_TYPE_UNSIGNED_INT = UI4, XMLUnsignedInt = UI4, UnsignedLong = UI4, Unsigned = UI4, UIntType = UI4,
            UInt4 = UI4, UInt32Type = UI4, UINT_TYPE = UI4, UINT32 = UI4, ConvertUInt32 = UI4, u4 = UI4,
            XmlUnsignedInt = UI4, E_UI4 = UI4,
            Decimal = 10,
            R8 = 12,
            Double = R8, dbl = R8, XML_TYPE_DOUBLE = R8, type_double = R8, type_r8 = R8,
            String = 23,
            type_string = String, STRING = String, StringType = String, eXmlString = String, STRING_TYPE = String,
            XML_TYPE_STRING = String, XMLText = String, xs_string = String, xsd_string = String, escapedString = String,
            ConvertString = String, eString = String, E_String = String, Identity = String,
            Boolean = 24,
            type_boolean = Boolean, BOOLEAN = Boolean, Bool = Boolean, XmlBoolean = Boolean, BooleanType = Boolean,
            BOOL_TYPE = Boolean, XMLBoolean = Boolean, xs_boolean = Boolean, eXmlBoolean = Boolean,
            XML_TYPE_BOOLEAN = Boolean, E_Boolean = Boolean, _bool = Boolean, ConvertBoolean = Boolean, @bool = Boolean,
            Token = 25,
            StringToken = Token,
            Name = 26,
            NameString = Name, XmlName = Name,
            Id = 27,
            T_Id = Id,
        }

        static string Prepare(string value, WhitespaceUtils.WhitespaceRule rule)
        {
            if (value == null)
                throw new LtValidationException("A value is missing.");
            // Non-string types are always read with their whitespace collapsed.
            return WhitespaceUtils.Collapse(value);
        }

        static LtValidationException Bad(string value, string type)
        {
            return new LtValidationException(string.Format("The value '{0}' is not a valid {1}.", value, type));
        }

        public static bool booleanFromString(string value, WhitespaceUtils.WhitespaceRule rule)
        {
            string v = Prepare(value, rule);
            if (v == "true" || v == "1") return true;
            if (v == "false" || v == "0") return false;
            throw Bad(value, "boolean");
        }

        public static string booleanToString(bool value)
        {
            return value ? "true" : "false";
        }

        public static uint ui4FromString(string value, WhitespaceUtils.WhitespaceRule rule)
        {
            uint r;
            if (!uint.TryParse(Prepare(value, rule), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r))
                throw Bad(value, "unsignedInt");
            return r;
        }

        public static int i4FromString(string value, WhitespaceUtils.WhitespaceRule rule)
        {
            int r;
            if (!int.TryParse(Prepare(value, rule), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r))
                throw Bad(value, "int");
            return r;
        }

        public static string i4ToString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static byte ui1FromString(string value, WhitespaceUtils.WhitespaceRule rule)
        {
            byte r;
            if (!byte.TryParse(Prepare(value, rule), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r))
                throw Bad(value, "unsignedByte");
            return r;
        }

        public static double r8FromString(string value, WhitespaceUtils.WhitespaceRule rule)
        {
            string v = Prepare(value, rule);
            switch (v)
            {
                case "INF": return double.PositiveInfinity;
                case "-INF": return double.NegativeInfinity;
                case "NaN": return double.NaN;
            }
            double r;
            if (!double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out r))
                throw Bad(value, "double");
            return r;
        }

        public static string r8ToString(double value)
        {
            if (double.IsPositiveInfinity(value)) return "INF";
            if (double.IsNegativeInfinity(value)) return "-INF";
            if (double.IsNaN(value)) return "NaN";
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static BigInteger integerFromString(string value, WhitespaceUtils.WhitespaceRule rule)
        {
            string v = Prepare(value, rule);
            System.Numerics.BigInteger r;
            if (!System.Numerics.BigInteger.TryParse(v, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r))
                throw Bad(value, "integer");
            return new BigInteger(r);
        }

        public static decimal decimalFromString(string value, WhitespaceUtils.WhitespaceRule rule)
        {
            decimal r;
            if (!decimal.TryParse(Prepare(value, rule), NumberStyles.Number, CultureInfo.InvariantCulture, out r))
                throw Bad(value, "decimal");
            return r;
        }

        /// <summary>Reads XML text into a value of the given CLR type (the type of the generated property).</summary>
        public static object FromString(string value, Type type, ConversionType conversion, WhitespaceUtils.WhitespaceRule rule)
        {
            if (type == typeof(string))
            {
                if (conversion == ConversionType.Token || conversion == ConversionType.Name || conversion == ConversionType.Id)
                    rule = WhitespaceUtils.WhitespaceRule.Collapse;
                return WhitespaceUtils.Apply(value ?? "", rule);
            }
            if (type == typeof(bool)) return booleanFromString(value, rule);
            if (type == typeof(uint)) return ui4FromString(value, rule);
            if (type == typeof(int)) return i4FromString(value, rule);
            if (type == typeof(byte)) return ui1FromString(value, rule);
            if (type == typeof(double)) return r8FromString(value, rule);
            if (type == typeof(decimal)) return decimalFromString(value, rule);
            if (type == typeof(BigInteger))
            {
                if (conversion == ConversionType.Decimal)
                    return new BigInteger(new System.Numerics.BigInteger(decimal.Truncate(decimalFromString(value, rule))));
                return integerFromString(value, rule);
            }
            if (type == typeof(long))
            {
                long r;
                if (!long.TryParse(Prepare(value, rule), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r)) throw Bad(value, "long");
                return r;
            }
            if (type == typeof(ulong))
            {
                ulong r;
                if (!ulong.TryParse(Prepare(value, rule), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out r)) throw Bad(value, "unsignedLong");
                return r;
            }
            if (type == typeof(float)) return (float)r8FromString(value, rule);
            if (type == typeof(DateTime))
                return System.Xml.XmlConvert.ToDateTime(Prepare(value, rule), System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
            throw new LtException("No conversion from XML text to " + type.FullName + ".");
        }

        /// <summary>Writes a value of a generated property as XML text.</summary>
        public static string ToString(object value, ConversionType conversion)
        {
            if (value == null) return "";
            if (value is string) return (string)value;
            if (value is bool) return booleanToString((bool)value);
            if (value is double) return r8ToString((double)value);
            if (value is float) return r8ToString((float)value);
            if (value is decimal) return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            if (value is DateTime) return System.Xml.XmlConvert.ToString((DateTime)value, System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
            if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }
}

namespace LiquidTechnologies.Runtime
{
    /// <summary>Date and time helpers of the runtime; the generated files only name the class (alias fd).</summary>
    public static class DateTimeUtils
    {
    }

    /// <summary>Hooks for externally defined types; the generated files only name the class (alias fe).</summary>
    public static class External
    {
    }
}
