using System;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner
{
    /// <summary>
    /// Conversions of a drug dose between the units the drug sliders show. The stored dose is in
    /// the dose unit of the concentration (e.g. mg), per kg of patient when isRelativePatientWeight;
    /// the slider units are the dose (MgMl), the volume (ML, MlMin: dose / concentration), the
    /// dose per kg (KgMin) and the volume per kg (MlKgMin).
    /// </summary>
    public static class DrugHelper
    {
        /// <summary>The stored dose shown in the given unit.</summary>
        public static double ConvertFromConcentration(DoseAdjustEnum unit, bool isRelativePatientWeight, double patientWeight, double concentration, double dose)
        {
            double absolute = isRelativePatientWeight ? dose * patientWeight : dose;
            switch (unit)
            {
                case DoseAdjustEnum.MgMl:
                    return absolute;
                case DoseAdjustEnum.ML:
                case DoseAdjustEnum.MlMin:
                    return absolute / DeNaNify(concentration);
                case DoseAdjustEnum.KgMin:
                    return absolute / patientWeight;
                case DoseAdjustEnum.MlKgMin:
                    return absolute / DeNaNify(concentration) / patientWeight;
                default:
                    return dose;
            }
        }

        /// <summary>A value in the given unit as the stored dose: the inverse of ConvertFromConcentration.</summary>
        public static double ConvertToConcentration(DoseAdjustEnum unit, bool isRelativePatientWeight, double patientWeight, double concentration, double value)
        {
            double absolute;
            switch (unit)
            {
                case DoseAdjustEnum.MgMl:
                    absolute = value;
                    break;
                case DoseAdjustEnum.ML:
                case DoseAdjustEnum.MlMin:
                    absolute = value * DeNaNify(concentration);
                    break;
                case DoseAdjustEnum.KgMin:
                    absolute = value * patientWeight;
                    break;
                case DoseAdjustEnum.MlKgMin:
                    absolute = value * DeNaNify(concentration) * patientWeight;
                    break;
                default:
                    return value;
            }
            return isRelativePatientWeight ? absolute / patientWeight : absolute;
        }

        /// <summary>NaN (an unset concentration) counts as 0.</summary>
        public static double DeNaNify(double value)
        {
            return double.IsNaN(value) ? 0 : value;
        }

        /// <summary>The step of a concentration editor: one unit of the digit below the leading one (2.5 gives 0.1).</summary>
        public static double getDefaultIncrement(double concentration)
        {
            if (double.IsNaN(concentration) || concentration <= 0)
                return 0.1;
            return Math.Pow(10, Math.Floor(Math.Log10(concentration)) - 1);
        }

        /// <summary>The decimals that getDefaultIncrement needs.</summary>
        public static int getDefaultDecimalPlaces(double concentration)
        {
            return Math.Max(0, -(int)Math.Round(Math.Log10(getDefaultIncrement(concentration))));
        }
    }
}
