/*
 * Keeps one process-wide CO2 display unit and converts CO2 values between the stored scale and
 * that unit for the UI. setPresentationUnit changes the shared static unit and its label text.
 * storageToPresentation, presentationToStorage and the Maximum, Minimum, DefaultValue, Step and
 * DecimalPlaces getters all read that same field, so any value taken from them must be read again
 * after the unit changes. The stored scale equals the mmHg display, and its 150 ceiling maps to 21
 * percent or 20 kPa.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
    public class CO2Helper
    {
        /// <summary>
        /// Units a CO2 value can be shown in; stored values have no member of their own and match
        /// UNIT_MMHG.
        /// </summary>
        public enum CO2UNITS
        {
            UNIT_PERCENT,
            UNIT_MMHG,
            UNIT_KPA
        }

        /// <summary>
        /// Selected presentation unit for CO2 
        /// </summary>
        public static CO2UNITS CO2PresentationUnit = CO2UNITS.UNIT_MMHG;

        /// <summary>
        /// The label starts as the translated mmHg text to match the default unit above, and
        /// setPresentationUnit replaces it together with the unit.
        /// </summary>
        public static string CO2UnitText = Params.resTranslate("mmHgText");

        /// <summary>
        /// Set the presentation unit. Note: numericUpDownCO2.Maximum etc. is dependent on presentation unit.
        /// </summary>
        public static void setPresentationUnit(string unitString)
        {
            // Matching is exact and case-sensitive; any other string leaves both the unit and its
            // label unchanged.
            if (unitString == "%")
            {
                CO2PresentationUnit = CO2UNITS.UNIT_PERCENT;
                CO2UnitText = "%";
            }
            else if (unitString == "mmHg")
            {
                CO2PresentationUnit = CO2UNITS.UNIT_MMHG;
                CO2UnitText = Params.resTranslate("mmHgText");
            }
            else if (unitString == "kPa")
            {
                CO2PresentationUnit = CO2UNITS.UNIT_KPA;
                CO2UnitText = Params.resTranslate("kPaText");
            }
        }

        /// <summary>
        /// Convert between "internal" storage unit and the presentation unit in the UI
        /// </summary>
        public static decimal storageToPresentation(decimal storageValue)
        {
            // Scales linearly so that a stored 150 becomes 21 % or 20 kPa, rounded to one decimal;
            // stored 34 gives 34*21/150 = 4.76, shown as 4.8 %, or 34*20/150 = 4.53, shown as 4.5
            // kPa, while mmHg returns the value untouched.
            switch (CO2PresentationUnit)
            {
                case CO2UNITS.UNIT_PERCENT:
                    return decimal.Round(storageValue * 21 / 150.0m, 1);
                case CO2UNITS.UNIT_KPA:
                    return decimal.Round(storageValue * 20 / 150.0m, 1);
                default:
                    return storageValue;
            }
        }

        /// <summary>
        /// Inverse of storageToPresentation, rounded to a whole stored value, so the round trip can
        /// shift values: 4.8 % gives 4.8*150/21 = 34.29, stored as 34, and 4.5 kPa gives 33.75,
        /// stored as 34; decimal.Round with no mode rounds midpoints to even.
        /// </summary>
        public static decimal presentationToStorage(decimal presentationValue)
        {
            switch (CO2PresentationUnit)
            {
                case CO2UNITS.UNIT_PERCENT:
                    return decimal.Round((presentationValue * 150.0m) / 21, 0);
                case CO2UNITS.UNIT_KPA:
                    return decimal.Round((presentationValue * 150.0m) / 20, 0);
                default:
                    return presentationValue;
            }
        }

        /// <summary>
        /// Maximum in current presentation unit
        /// </summary>
        public static decimal Maximum
        {
            // Each limit is the same stored ceiling of 150 expressed in the current unit, so a
            // control bounded by it converts back to at most 150.
            get
            {
                switch (CO2PresentationUnit)
                {
                    case CO2UNITS.UNIT_PERCENT:
                        return 21;
                    case CO2UNITS.UNIT_KPA:
                        return 20;
                    default:
                        return 150;
                }
            }
        }

        /// <summary>
        /// Minimum in current presentation unit
        /// </summary>
        public static decimal Minimum
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Default in current presentation unit
        /// </summary>
        public static decimal DefaultValue
        {
            get
            {
                // Each default is stored 34 converted into the current unit, so
                // presentationToStorage turns any of them back into 34.
                switch (CO2PresentationUnit)
                {
                    case CO2UNITS.UNIT_PERCENT:
                        return 4.8m;
                    case CO2UNITS.UNIT_KPA:
                        return 4.5m;
                    default:
                        return 34.0m;
                }
            }
        }

        /// <summary>
        /// Step (up/down arrows) in current presentation unit
        /// </summary>
        public static decimal Step 
        {
            get
            {
                // The units shown with one decimal step by 0.1 and mmHg steps by whole numbers,
                // matching the rounding in storageToPresentation.
                switch (CO2PresentationUnit)
                {
                    case CO2UNITS.UNIT_PERCENT:
                        return 0.1m;
                    case CO2UNITS.UNIT_KPA:
                        return 0.1m;
                    default:
                        return 1;
                }
            }
        }

        /// <summary>
        /// Decimal places in current presentation unit
        /// </summary>
        public static int DecimalPlaces
        {
            get
            {
                // Must agree with Step and with the rounding in storageToPresentation, or a
                // control would show digits the conversion never produces.
                switch (CO2PresentationUnit)
                {
                    case CO2UNITS.UNIT_PERCENT:
                        return 1;
                    case CO2UNITS.UNIT_KPA:
                        return 1;
                    default:
                        return 0;
                }
            }
            
        }
    }
}
