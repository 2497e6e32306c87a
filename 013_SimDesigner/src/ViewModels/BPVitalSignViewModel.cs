/*
 * Edits a blood-pressure vital sign made of five single-value responses: systolic, diastolic,
 * flatline, Korotkoff volume and auscultation gap, each registered with the base view model. A
 * delay object wraps the systolic response and is kept in step with the other four. Change
 * handlers on systolic and diastolic keep two absolute values at least 10 apart and copy
 * systolic's trend settings onto diastolic. A NaN Korotkoff volume means no change, and the
 * display text adds a mean arterial pressure when both values are absolute.
 */
using System;
using System.ComponentModel;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.DataModels;

namespace SimDesigner.ViewModels
{
    public class BPVitalSignViewModel : VitalSignBaseViewModel
    {
        private readonly SingleValueResponse sys;
        private readonly SingleValueResponse dia;
        private readonly SingleValueResponse flat;
        private readonly SingleValueResponse korot;
        private readonly SingleValueResponse gap;
        private readonly SingleValueResponseDelay delay;
        /// <summary>
        /// Minimum gap that the two change handlers keep between absolute systolic and diastolic
        /// values.
        /// </summary>
        private const Double SystolicOverDiastolicMax = 10;

        public BPVitalSignViewModel(SingleValueResponses signs, bool korotkoffEnabled, bool gapEnabled) : base("BP", signs)
        {
            sys = new SingleValueResponse(signs, AllResponsesEnum.SYSTOLIC_VALUE);
            Register(sys);
            // The delay is built on the systolic response, so sys must exist first; it is
            // synchronized with the others only after all of them are created.
            delay = new SingleValueResponseDelay(sys);
            dia = new SingleValueResponse(signs, AllResponsesEnum.DIASTOLIC_VALUE);
            Register(dia);
            flat = new SingleValueResponse(signs, AllResponsesEnum.FLATLINE_ARTERIAL, true);
            Register(flat);
            korot = new SingleValueResponse(signs, AllResponsesEnum.KOROTKOFF_VOLUME, true);
            Register(korot);
            gap = new SingleValueResponse(signs, AllResponsesEnum.AUSCULTATION_GAP, true);
            Register(gap);

            delay.SynchronizeWith(dia, flat, korot, gap);

            sys.PropertyChanged += sys_PropertyChanged;
            dia.PropertyChanged += dia_PropertyChanged;

            IsGapEnabled = gapEnabled;
            IsKorotkoffEnabled = korotkoffEnabled;
        }

        /// <summary>
        /// True when systolic or diastolic reports a change, a flatline value is set, a Korotkoff
        /// volume is stored (not NaN), or an auscultation gap is present.
        /// </summary>
        public override bool HasChanges => sys.VitalSignChange || dia.VitalSignChange || FlatlineResponse.Value != null || !KorotkoffVolumeNoChange || AuscultationGap != null;

        /// <summary>
        /// Raises systolic when diastolic comes within 10 of it, e.g. sys 100, dia 95 gives 95 &gt;
        /// max(90, 0), so sys becomes 105. The Max with 0 matters below 10: sys 5, dia 3 sets sys
        /// to 13.
        /// </summary>
        private void dia_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(!dia.IsSet || !sys.IsSet)
            {
                return;
            }
            if (dia.IsMultiplyType || sys.IsMultiplyType) return;
            if (sys.SetType == SetTypeEnum.SET_ABSOLUTE && dia.SetType == SetTypeEnum.SET_ABSOLUTE)
            {
                if(dia.DoubleValue > Math.Max(sys.DoubleValue - SystolicOverDiastolicMax, 0))
                {
                    sys.DoubleValue = dia.DoubleValue + SystolicOverDiastolicMax;
                }
            }
        }

        /// <summary>
        /// Lowers diastolic when systolic drops within 10 of it, never below 0: sys 80, dia 75
        /// gives 80 &lt; 85, so dia becomes 70; sys 5 gives dia 0.
        /// </summary>
        private void sys_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!dia.IsSet || !sys.IsSet)
            {
                return;
            }
            if (dia.IsMultiplyType || sys.IsMultiplyType) return;
            if (sys.SetType == SetTypeEnum.SET_ABSOLUTE && dia.SetType == SetTypeEnum.SET_ABSOLUTE)
            {
                if(sys.DoubleValue < dia.DoubleValue + SystolicOverDiastolicMax)
                {
                    dia.DoubleValue = Math.Max(sys.DoubleValue - SystolicOverDiastolicMax, 0);
                }
            }
            // Diastolic follows systolic's trend curve and duration, but only when none of the
            // early returns above fired.
            dia.TrendCurve = sys.TrendCurve;
            dia.TrendDuration = sys.TrendDuration;
        }

        public SingleValueResponseDelay Delay => delay;

        public bool TransitionEnabled => SystolicResponse.IsTrend;

        public override void Changed()
        {
            // Systolic and the delay are closed before the base change runs; Delay and
            // TransitionEnabled are announced afterwards because both depend on systolic.
            SystolicResponse.Closing();
            Delay.Closing();

            base.Changed();
            NotifyOfPropertyChange(() => Delay);
            NotifyOfPropertyChange(() => TransitionEnabled );
        }

        public SingleValueResponse SystolicResponse => sys;
        public SingleValueResponse DiastolicResponse => dia;
        public SingleValueResponse FlatlineResponse => flat;

        /// <summary>
        /// While unset (NaN) the getter returns the response's default so bound controls always get
        /// a number; the setter rounds to a whole number (3.6 becomes 4), keeps NaN as NaN, and
        /// announces the text and no-change properties too.
        /// </summary>
        public double KorotkoffVolume
        {
            get
            {
                if (Double.IsNaN(korot.DoubleValue))
                {
                    return korot.DefaultValue;
                }
                return korot.DoubleValue;
            }
            set
            {
                if (!Double.IsNaN(value))
                {
                    korot.DoubleValue = Math.Round(value);
                }
                else
                {
                    korot.DoubleValue = Double.NaN;
                }
                NotifyOfPropertyChange(() => KorotkoffVolume);
                NotifyOfPropertyChange(() => KorotkoffVolumeText);
                NotifyOfPropertyChange(() => KorotkoffVolumeNoChange);
            }
        }

        public Range KorotkoffVolumeRange => korot.Range;

        public String KorotkoffVolumeText
        {
            get
            {
                if (Double.IsNaN(korot.DoubleValue))
                {
                    return "---";
                }
                return "" + korot.DoubleValue;
            }
        }

        public bool KorotkoffVolumeNoChange
        {
            get
            {
                return Double.IsNaN(korot.DoubleValue);
            }
            // True clears the volume to NaN; false restores the default only when nothing is
            // stored, leaving an existing volume untouched.
            set
            {
                if (value)
                {
                    KorotkoffVolume = Double.NaN;
                }
                else
                {
                    if (Double.IsNaN(korot.DoubleValue))
                    {
                        KorotkoffVolume = korot.DefaultValue;
                    }
                }
            }
        }

        public bool IsGapEnabled { get; set; }

        public bool IsKorotkoffEnabled { get; set; }

        public String AuscultationGap
        {
            get
            {
                return gap.Value;
            }
            set
            {
                gap.Value = value;
                NotifyOfPropertyChange(() => AuscultationGap);
            }
        }

        public override string ValueText
        {
            get
            {
                if (sys.SetType == SetTypeEnum.SET_ABSOLUTE && dia.SetType == SetTypeEnum.SET_ABSOLUTE)
                {
                    // Mean arterial pressure is diastolic plus a third of the difference: 120/80
                    // gives 80 + 40/3 = 93.3, shown as 120/80 with (93) on the next line. A NaN
                    // MAP shows systolic's NaN text if systolic is NaN, else diastolic's.
                    var map = (sys.DoubleValue - dia.DoubleValue) / 3 + dia.DoubleValue;
                    return $"{(Double.IsNaN(sys.DoubleValue) ? sys.NaN_Or_Expr : Math.Round(sys.DoubleValue).ToString())}/{(Double.IsNaN(dia.DoubleValue) ? dia.NaN_Or_Expr : Math.Round(dia.DoubleValue).ToString())}\n({(Double.IsNaN(map) ? Double.IsNaN(sys.DoubleValue) ? sys.NaN_Or_Expr : dia.NaN_Or_Expr : Math.Round(map).ToString())})";
                }
                return $"{sys.ValueText}\n{dia.ValueText}";
            }
        }

        public override VitalSignBaseViewModel Clone()
        {
            return new BPVitalSignViewModel(Signs.Clone(), IsKorotkoffEnabled, IsGapEnabled);
        }
    }
}
