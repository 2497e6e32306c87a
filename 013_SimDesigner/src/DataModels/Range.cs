using ManikinCapabilitiesHelperCsNet;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// The allowed values of a numeric response: minimum, maximum, default, the number of decimals
    /// shown and the step of a spin control (by default one unit of the last decimal).
    /// </summary>
    public class Range
    {
        public Range(double min, double max, double @default, int decimals)
        {
            Min = min;
            Max = max;
            Default = @default;
            Decimals = decimals;
            Increment = System.Math.Pow(10, -decimals);
        }

        /// <summary>A range with no decimals that carries how the response is supported.</summary>
        public Range(double min, double max, double @default, SupportEnum support)
            : this(min, max, @default, 0)
        {
            Support = support;
        }

        public Range(ResponseRange range)
            : this(range.Min, range.Max, range.Default, range.Decimals)
        {
        }

        public Range(Range range)
            : this(range.Min, range.Max, range.Default, range.Decimals)
        {
            Increment = range.Increment;
            Support = range.Support;
        }

        public double Min { get; set; }
        public double Max { get; set; }
        public double Default { get; set; }
        public int Decimals { get; set; }
        public double Increment { get; set; }
        public SupportEnum Support { get; set; } = SupportEnum.Supported;
    }
}
