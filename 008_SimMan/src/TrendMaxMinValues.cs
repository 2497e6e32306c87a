namespace SimMan
{
    /// <summary>
    /// These class is used to keep track of Absolute Max Min value for Trends and Curves.
    /// These values are calculated on the basis of Actionlist defined SetMax Min values, 
    /// also by unknown CalibrationChanges.
    /// This class contains default Max or Min value for Trends and Curves.
    /// </summary>
    public class TrendMaxMinValues
    {
        /// <summary>
        /// Fields left without an initializer start at 0, so every minimum except TempMin is 0 and
        /// each pair spans 0 up to its listed maximum.
        /// </summary>
        public double SpO2Max = 100, SpO2Min;
        public double CO2Max = 150, CO2Min;
        public double TempMax = 45, TempMin = 20;
        public double BPMax = 300, BPMin;
        public double HRMax = 300, HRMin;
        public double BRMax = 60, BRMin;
    }
}
