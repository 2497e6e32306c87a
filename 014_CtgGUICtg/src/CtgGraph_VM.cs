using System.Collections.Generic;
using CtgStreaming;

namespace CtgGUI.Ctg
{
    /// <summary>
    /// The CTG graph: the FHR and UA buffers it shows and the stretch of them in view, which ends
    /// at the display time set by <see cref="Tick"/>.
    /// </summary>
    public class CtgGraph_VM : CtgBase_VM
    {
        private CtgPreviewData _ctgData = new CtgPreviewData();
        private int _time;

        /// <summary>Length of the visible stretch, in milliseconds.</summary>
        public int WindowMs { get; set; } = 10 * 60 * 1000;

        /// <summary>Distance between the points shown, in milliseconds.</summary>
        public int PointPeriodMs { get; set; } = 1000;

        public CtgPreviewData CtgData
        {
            get { return _ctgData; }
            set { _ctgData = value; NotifyPropertyChanged(() => CtgData); }
        }

        public int Time
        {
            get { return _time; }
        }

        public List<double> FhrPoints { get; private set; } = new List<double>();

        public List<double> UaPoints { get; private set; } = new List<double>();

        /// <summary>
        /// Moves the display to <paramref name="time"/> (ms) and takes the points in view from the
        /// buffers. Points without data hold double.MaxValue.
        /// </summary>
        public void Tick(int time)
        {
            _time = time;
            if (CtgData != null)
            {
                FhrPoints = CtgData.GetBuffer("FHR").GetSamplesArray(time - WindowMs, time, PointPeriodMs);
                UaPoints = CtgData.GetBuffer("UA").GetSamplesArray(time - WindowMs, time, PointPeriodMs);
            }
            NotifyPropertyChanged(() => Time);
            NotifyPropertyChanged(() => FhrPoints);
            NotifyPropertyChanged(() => UaPoints);
        }
    }
}
