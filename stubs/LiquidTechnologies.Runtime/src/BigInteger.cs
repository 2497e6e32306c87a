// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime: the arbitrary-size
// xs:integer value of the generated classes, kept on System.Numerics.BigInteger.
using System;

namespace LiquidTechnologies.Runtime
{
    public struct BigInteger : IEquatable<BigInteger>, IFormattable
    {
        readonly System.Numerics.BigInteger _value;

        public BigInteger(System.Numerics.BigInteger value) { _value = value; }
        public BigInteger(long value) { _value = value; }

        public static implicit operator BigInteger(int value) { return new BigInteger(value); }
        public static explicit operator int(BigInteger value) { return (int)value._value; }

        public bool Equals(BigInteger other) { return _value == other._value; }
        public override bool Equals(object obj) { return obj is BigInteger && Equals((BigInteger)obj); }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public string ToString(string format, IFormatProvider provider) { return _value.ToString(format, provider); }
    }
}
