/*
 * Keeps one curve as samples spaced samplePeriod apart, starting at bufferStartTime; a start of 0
 * means empty, and the next AddData or Reinit sets it. AddData places each incoming block by its
 * first sample time. Samples already held are skipped, a short gap is filled with copies of the
 * block's first sample, and a gap of more than 50 samples is filled with square-wave values.
 * GetSample reads any time by linear interpolation between neighbouring samples and returns
 * double.MaxValue outside the data; GetSamplesArray samples it at a given step.
 */
using System.Collections.Generic;
using System.Linq;

namespace CtgStreaming
{
    public class CurveBuffer : ICurveBuffer
    {
        int samplePeriod;
        int bufferStartTime;
        List<double> sampleData;

        // state when input buffer is empty
        double squareLow, squareHigh;
        int squareHalfPeriod;

        public CurveBuffer(int timestamp, int dt)
        {
            // Both levels start at double.MaxValue, the same value GetSample returns for missing
            // data.
            squareLow = double.MaxValue;
            squareHigh = double.MaxValue;
            // One square cycle therefore adds 200 samples.
            squareHalfPeriod = 100;

            samplePeriod = dt;
            bufferStartTime = timestamp;
            sampleData = new List<double>();
        }

        /// <summary>
        /// Does nothing once the buffer has a start time, so the period and start stay fixed while
        /// data is held.
        /// </summary>
        public void Reinit(int timestamp, int dt)
        {
            // if bufferStartTime is 0 then create new buffer at relevant time
            if (timestamp > 0 && bufferStartTime == 0)
            {
                samplePeriod = dt;
                bufferStartTime = timestamp;
            }
        }
        public void EnsureCapacity(int capacity)
        {
            // Only ever grows the list's capacity.
            if (capacity > sampleData.Capacity) sampleData.Capacity = capacity;
        }

        public void AddHistoryData(List<double> samples)
        {
            if (samples == null) return;

            // if bufferStartTime is 0 then copy new samples inside buffer, and move buffer start time before them
            if (bufferStartTime == 0)
            {
                // The start moves back by the history's span. For example, 30 samples at period
                // 250 give -7500, so the history fills the times just before 0.
                bufferStartTime -= samples.Count * samplePeriod;
                if (sampleData.Count == 0)
                {
                    sampleData = new List<double>(samples);
                }
                else
                {
                    sampleData.InsertRange(0, samples);
                }
            }
        }

        void AddNewData(int nextIndex, int inputIndex, double[] samples, int sampleCnt)
        {
            // dropped counts the block's leading samples that the buffer already holds. With 105
            // stored, an 8-sample block at index 100 skips 5 and appends 3, and a block that is
            // wholly covered adds nothing.
            int dropped = nextIndex - inputIndex;
            if(dropped >= sampleCnt)
            {
                return;
            }
            if(dropped!=0)
            {
                System.Console.WriteLine("Dropping input. " + dropped.ToString() + " samples");
            }

            for(int i=dropped; i< sampleCnt; i++)
            {
                AddSample(samples[i]);
            }
        }
        public void AddData(int firstSampleTime, double[] samples)
        {
            int sampleCnt = samples.Length;
            // if buffer is empty then init buffer at appropriate time
            if (bufferStartTime == 0)
            {
                bufferStartTime = firstSampleTime;
            }

            int nextIndex = sampleData.Count;
            // Integer division, so a time between two slots maps to the earlier slot.
            int inputIndex = (firstSampleTime - bufferStartTime) / samplePeriod;
            if (inputIndex > nextIndex + 50) // buffer underrun (47 + factor of paranoia)
            {
                System.Console.WriteLine("Dropped data");
                do
                {
                    for (int i = 0; i < squareHalfPeriod; i++) sampleData.Add(squareLow);
                    for (int i = 0; i < squareHalfPeriod; i++) sampleData.Add(squareHigh);
                }
                while (sampleData.Count < inputIndex);
                AddNewData(sampleData.Count, inputIndex, samples, sampleCnt);
            }
            else if(inputIndex > nextIndex)         // buffer underrun due to thread starvation
            {
                System.Console.WriteLine("Dropped data");
                do
                {
                    sampleData.Add(samples[0]);
                }
                while (sampleData.Count < inputIndex);
                AddNewData(sampleData.Count, inputIndex, samples, sampleCnt);
            }
            else AddNewData(nextIndex, inputIndex, samples, sampleCnt);
        }

        public void AddSample(double sample)
        {
            sampleData.Add(sample);
        }

        public void DropDataBefore(int time)
        {
            // time is an offset from the current start, not an absolute time: 1000 at period 250
            // removes four samples and moves the start by 1000. Asking for more samples than are
            // held makes RemoveRange throw.
            int dropped = time / samplePeriod;
            sampleData.RemoveRange(0, dropped);
            bufferStartTime += dropped * samplePeriod;
        }

        public void ClearData()
        {
            bufferStartTime = 0; // reinit on next input
            sampleData.Clear();
        }

        public double GetSample(int time)
        {
            time -= bufferStartTime;
            if (time < 0) return double.MaxValue;

            int rem = time % samplePeriod;
            int bufInd = time / samplePeriod;
            if (rem == 0)
            {
                if (bufInd >= sampleData.Count) return double.MaxValue;
                return sampleData[bufInd];
            }

            if (bufInd+1 >= sampleData.Count) return double.MaxValue;
            var start = sampleData[bufInd];
            var stop = sampleData[bufInd + 1];
            // Example: start 1000, period 250 and time 1600 give offset 600, index 2 and rem 100,
            // so the result is s2 + (s3 - s2) * 0.4.
            return start + (stop - start) * rem / samplePeriod;
        }

        public override List<double> GetSamplesArray(int from, int to, int dt)
        {
            List<double> outSamples = new List<double>();
            // Only the lower bound is clamped, so times beyond the data come back as
            // double.MaxValue entries.
            if (from < bufferStartTime)
                from = bufferStartTime;
            for (int i = from; i < to; i += dt)
                outSamples.Add(GetSample(i));
            return outSamples;
        }

        public override int GetBufferStartTime()
        {
            return bufferStartTime;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see the buffer's contents and can
        /// change them.
        /// </summary>
        public List<double> Samples{ get { return sampleData; } }

    }
}
