using System;
using System.Globalization;

using UtilLib;

namespace UtilLib
{
    public class Util
    {
		/// <summary>
		/// Short alias for Translator.getTranslation.
		/// </summary>
		public static string _(string str)
		{
			return Translator.getTranslation(str);
		}

		/// <summary>
		/// Formats a value with a fixed number of decimals chosen to reach about significantDigits
		/// digits, always with the invariant culture. A count of zero or less triggers the assert
		/// and returns an empty string.
		/// </summary>
		public static string normalizedString(double value, int significantDigits)
		{
			string retVal = "";

			if (significantDigits <= 0)
			{
				Custom_Assert.ASSERT(false);
			}
			else
			{
				// -- Determine the maximum amount of significant digits there
				//    should be after decimal point.
				bool decimalPointFound = false;
				int decimalDigitsToUse = significantDigits;

				// Position of the leading digit: 1 for 1..9.99, 3 for 100..999, -1 for 0.1..0.99,
				// -3 for 0.001..0.0099.
				int startingDigitPos = firstDigitPos(Math.Abs(value));
				// Counts digits in the invariant text form, so the separator is always '.'.
				int significantDigitsFound = countSignificantDigits(Math.Abs(value).ToString(CultureInfo.InvariantCulture), ref decimalPointFound);

				// If we have the exact amount of significant digits that we need. no further
				// modification needs to be done
				if (significantDigitsFound == significantDigits)
				{
					// the first digit is > 0 (like 123.444 or 0.00123444)
					if (startingDigitPos > 0)
						decimalDigitsToUse = significantDigits - startingDigitPos;
					else if (startingDigitPos < 0)
						decimalDigitsToUse = significantDigits + Math.Abs(startingDigitPos + 1);
				}
					// There is a decimal point in the number we are trying to fit
					// into a display space of 'significantDigits'
					// Here we want to round the number down to avoid it being
					// longer than the given amount of 'significantDigits'
					// 0.00125444 -> 0.001254                
				else if (decimalPointFound)
				{
					// Example: 0.00125444 with 4 digits has startingDigitPos -3, giving 4 + 2 = 6
					// decimals, printed as 0.001254.
					if (startingDigitPos >= 0)
						decimalDigitsToUse = Math.Max(0, significantDigits - startingDigitPos);
					else
						decimalDigitsToUse = significantDigits + Math.Abs(startingDigitPos + 1);
				}
					// The given number is under the significantDigits number, this means
					// that we can add all the digits before the decimal point together
					// with the maxDecimalDigits count and get the correct result.
					// 0.0012 -> 0.001200
				else
				{
					// Example: 0.0012 has 2 significant digits; with 4 wanted this gives 2
					// decimals.
					decimalDigitsToUse = Math.Max(0, significantDigits - significantDigitsFound);
				}

				// "F" format rounds to decimalDigitsToUse decimals.
				retVal = value.ToString(String.Format("F{0}", decimalDigitsToUse), NumberFormatInfo.InvariantInfo);
			}

			return retVal;
		}

		// Returns the amount of significant digits in a given number
		// decimalPointFound will be set to true is there was a decimal point in the 's' string
		public static int countSignificantDigits(string s, ref bool decimalPointFound)
		{
			decimalPointFound = false;
			bool startCount = false;
			int significantDigitsCount = 0;

			foreach (char c in s)
			{
				if (c == '.')
				{
					decimalPointFound = true;
					continue;
				}

				// only start counting zeros after a character has been found
				// that is > 0
				if (c != '0')
					startCount = true;

				if (startCount)
					significantDigitsCount++;
			}

			return significantDigitsCount;
		}

		public static int firstDigitPos(double value)
		{
			// Zero has no leading digit and is reported as position 0.
			if (value == 0)
				return 0;

			// Powers of ten from 1e10 down to 1e-11, checked from largest to smallest.
			double[] divisors = new double[22] {10000000000,1000000000,100000000,10000000,
                                              1000000,100000,10000,1000,100,10,1,
                                              0.1,0.01,0.001,0.0001,0.00001,0.000001,0.0000001,0.00000001,0.000000001,0.0000000001,0.00000000001};

			for (int i = 0; i < 22; i++)
			{
				// The first divisor not exceeding the value sets the position. Example: 250 meets
				// 100 at i = 8, returning 3; 0.05 meets 0.01 at i = 12, returning -2. Position 0
				// is skipped, so 1 is followed by -1.
				if (value >= divisors[i])
				{
					if (11 - i > 0)
						return (11 - i);
					else
						return (10 - i);
				}
			}

			// Returned for values below 1e-11, including every negative value.
			return -12;
		}

		/// <summary>
		/// Appends name to a comma-separated list. An empty or null source becomes name with no
		/// leading separator. Example: "a" and "b" give "a, b".
		/// </summary>
		public static void niceConcat(ref string source, string name)
		{
			if (string.IsNullOrEmpty(source))
			{
				source = name;
				return;
			}

			source = source + ", ";
			source = source + name;
		}
	} // class Util
}
