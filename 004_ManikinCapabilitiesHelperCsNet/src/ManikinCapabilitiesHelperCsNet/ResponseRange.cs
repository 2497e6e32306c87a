namespace ManikinCapabilitiesHelperCsNet
{
    /// <summary>
    /// <c>ResponseRange</c> defines the min, max, default value and decimals of a monitor response.
    /// </summary>
    public class ResponseRange
    {
        /// <summary>
        /// The minimum value the response can show
        /// </summary>
        public double Min { get; set; }

        /// <summary>
        /// The maximum value the response can show
        /// </summary>
        public double Max { get; set; }

        /// <summary>
        /// The value the response is initialized to
        /// </summary>
        public double Default { get; set; }

        /// <summary>
        /// The number of decimals of a double value
        /// </summary>
        public int Decimals { get; set; }

        /// <summary>
        /// Basic constructor
        /// </summary>
        public ResponseRange()
        { }

        /// <summary>
        /// Constructor that sets all the values of the instance
        /// </summary>
        /// <param name="min">The minimum value the response can show</param>
        /// <param name="max">The maximum value the response can show</param>
        /// <param name="def">The value the response is initialized to</param>
        /// <param name="decimals">The number of decimals of a double value show</param>
        public ResponseRange(double min, double max, double def, int decimals)
        {
            // Values are stored as given; nothing checks that Min <= Default <= Max or that
            // Decimals is non-negative.
            this.Min = min;
            this.Max = max;
            this.Default = def;
            this.Decimals = decimals;
        }
    }
}
