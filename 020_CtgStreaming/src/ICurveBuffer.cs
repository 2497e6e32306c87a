using System.Collections.Generic;

namespace CtgStreaming
{
    /// <summary>
    /// A curve sampled at a fixed period from a start time, as the CTG display reads it.
    /// </summary>
    public abstract class ICurveBuffer
    {
        /// <summary>Samples for the times from, from+dt, ... before to.</summary>
        public abstract List<double> GetSamplesArray(int from, int to, int dt);

        public abstract int GetBufferStartTime();
    }
}
