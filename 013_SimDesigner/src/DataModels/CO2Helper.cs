/*
 * Converts CO2 values between storage and the unit chosen for display, and gives the range,
 * default, step and decimal places for editing in that unit. Every member reads the one static
 * PresentationUnit, so changing it changes the result of every later call. Storage uses the mmHg
 * scale: mmHg values pass through unchanged, and 150 maps to the Percent and kPa maxima of 21 and
 * 20. Display values go through storageToPresentation, and edited values come back through
 * presentationToStorage.
 */
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.DataModels
{
    public class CO2Helper
    {
        /// <summary>
        /// The public field and the PresentationUnit property hold the same shared state, and both
        /// start at mmHg.
        /// </summary>
        public static CO2Unit presentationUnit = CO2Unit.mmHg;
        public static CO2Unit PresentationUnit
        {
            get { return presentationUnit; }
            set { presentationUnit = value; }
        }

        public static string CO2UnitText
        {
            get
            {
                return PresentationUnit.TranslateEnum();
            }
        }

        /// <summary>
        /// Text that decimal.TryParse rejects under the current culture is returned unchanged. For
        /// example, "75" with Percent gives 75 * 21 / 150 = 10.5, returned as "10.5".
        /// </summary>
        public static string storageToPresentation(string storageValue)
        {
            decimal value;
            if (decimal.TryParse(storageValue, out value))
            {
                return storageToPresentation(value).ToString();
            }
            return storageValue;
        }

        public static decimal storageToPresentation(decimal storageValue)
        {
            switch (PresentationUnit)
            {
                case CO2Unit.Percent:
                    // Example: a stored 34 gives 34 * 21 / 150 = 4.76, which rounds to 4.8 and
                    // matches the Percent DefaultValue.
                    decimal resultPercent = storageValue * 21m / 150m;
                    return decimal.Round(resultPercent, 1);
                case CO2Unit.kPa:
                    // Example: 34 * 20 / 150 = 4.533…, which rounds to 4.5. decimal.Round with no
                    // mode rounds midpoints to the even digit.
                    decimal resultKpa = storageValue * 20m / 150m;
                    return decimal.Round(resultKpa, 1);
                case CO2Unit.mmHg:
                    return decimal.Round(storageValue, 0);
            }
            // A unit outside the three cases returns the stored value unchanged.
            return storageValue;
        }

        /// <summary>
        /// The inverse is not rounded, so a round trip can drift. For example, 4.8 Percent stores
        /// as 4.8 * 150 / 21 = 34.2857…, not 34.
        /// </summary>
        public static decimal presentationToStorage(decimal presentationValue)
        {
            switch (PresentationUnit)
            {
                case CO2Unit.Percent:
                    return presentationValue * 150m / 21m;
                case CO2Unit.kPa:
                    return presentationValue * 150m / 20m;
                case CO2Unit.mmHg:
                    return presentationValue;
            }
            return presentationValue;
        }


        /// <summary>
        /// Each maximum is the stored value 150 expressed in the current unit.
        /// </summary>
        public static decimal Maximum
        {
            get
            {
                switch (PresentationUnit)
                {
                    case CO2Unit.Percent:
                        return 21;
                    case CO2Unit.kPa:
                        return 20;
                    default:
                        return 150;
                }
            }
        }

        public static decimal Minimum
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Each default is the stored value 34 passed through storageToPresentation for that unit.
        /// </summary>
        public static decimal DefaultValue
        {
            get
            {
                switch (PresentationUnit)
                {
                    case CO2Unit.Percent:
                        return 4.8m;
                    case CO2Unit.kPa:
                        return 4.5m;
                    default:  // mmHg
                        return 34;
                }
            }
        }

        /// <summary>
        /// Step matches the precision of DecimalPlaces and the rounding in storageToPresentation.
        /// </summary>
        public static decimal Step
        {
            get
            {
                switch (PresentationUnit)
                {
                    case CO2Unit.Percent:
                    case CO2Unit.kPa:
                        return 0.1m;
                    default: // mmHg
                        return 1m;
                }
            }
        }

        public static int DecimalPlaces
        {
            get
            {
                switch (PresentationUnit)
                {
                    case CO2Unit.Percent:
                    case CO2Unit.kPa:
                        return 1;
                    default: // mmHg
                        return 0;
                }
            }
        }
    }
}
