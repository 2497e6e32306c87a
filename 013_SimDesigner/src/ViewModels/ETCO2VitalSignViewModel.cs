/*
 * Extends the flatline vital sign for ETCO2 with two waveform slope responses: etco2_slope_down
 * sits behind Expiration and etco2_slope_up behind Inspiration. Each slope can be edited as a raw
 * double or as a 0 to 2 step that slopeConvert and slopeReverse map to and from that double, and
 * the two steps together pick the slope image. The setters keep the pair together, and ValueText
 * formats the primary value for the capnometer unit with a prefix chosen by the set type.
 */
using System;
using SimDesigner.DataModels;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimDesigner.ViewModels
{
    public class ETCO2VitalSignViewModel : FlatlineVitalSignViewModel
    {
        /// <summary>
        /// A NaN DoubleValue in either slope means that slope is unchanged; WaveformSlopeChange
        /// reads exactly this.
        /// </summary>
        private SingleValueResponse expiration;
        private SingleValueResponse inspiration;

        public ETCO2VitalSignViewModel(SingleValueResponses signs) : base("ETCO2", AllResponsesEnum.ETCO2, AllResponsesEnum.fETCO2, signs)
        {
            // The base constructor has already created Delay and the flatline response by now, so
            // Delay is ready for SynchronizeWith; each slope is registered and synced the same way
            // as the flatline.
            expiration = new SingleValueResponse(signs, AllResponsesEnum.etco2_slope_down, true);
            Register(expiration);
            Delay.SynchronizeWith(expiration);

            inspiration = new SingleValueResponse(signs, AllResponsesEnum.etco2_slope_up, true);
            Register(inspiration);
            Delay.SynchronizeWith(inspiration);
        }

        public override bool HasChanges
        {
            // Adds the slope pair to the primary and flatline checks that the base class makes.
            get { return WaveformSlopeChange || PrimaryResponse.VitalSignChange || FlatlineResponse.Value != null; }
        }

        public bool WaveformSlopeChange
        {
            get { return !double.IsNaN(expiration.DoubleValue) || !double.IsNaN(inspiration.DoubleValue); }
            // Turning this on fills only one slope, because the Expiration setter itself fills a
            // NaN Inspiration. Turning it off clears only slopes that are set, and assigning NaN
            // never triggers the pair fill.
            set
            {
                if (value)
                {
                    if (double.IsNaN(expiration.DoubleValue)) { Expiration = expiration.DefaultValue; }
                    else if (double.IsNaN(inspiration.DoubleValue)) { Inspiration = inspiration.DefaultValue; }
                }
                else
                {
                    if (expiration.IsSet) { Expiration = double.NaN; }
                    if (inspiration.IsSet) { Inspiration = double.NaN; }
                }
                NotifyOfPropertyChange(() => WaveformSlopeChange);
            }
        }

        /// <summary>
        /// With ExpirationEnum 1 and InspirationEnum 2 the name ends in CO2Slope12.png, so the
        /// image depends on both steps.
        /// </summary>
        public string WaveformSlope { get { return string.Format("SimDesigner.Resources.Images.WaveformSlopes.CO2Slope{0}{1}.png", ExpirationEnum, InspirationEnum); } }

        /// <summary>
        /// NaN or a value up to 5 gives step 0, a value above 5 up to 52 gives 1, and a value above
        /// 52 gives 2; for example, 30 gives 1.
        /// </summary>
        private int slopeConvert(double ptc)
        {
            if (double.IsNaN(ptc) || ptc <= 5) { return 0; }
            else if (ptc <= 52) { return 1; }
            else { return 2; }
        }

        /// <summary>
        /// Step 0 gives 4, step 1 gives 50 and any other step gives 100. Each of these maps back to
        /// its own step through slopeConvert.
        /// </summary>
        private double slopeReverse(int slope)
        {
            if (slope == 0) { return 4; }
            else if (slope == 1) { return 50; }
            else { return 100; }
        }

        public int ExpirationEnum
        {
            get { return slopeConvert(Expiration); }
            set { Expiration = slopeReverse(value); }
        }

        public Range ExpirationEnumRange { get { return new Range(0, 2, 0, 0); } }

        public double Expiration
        {
            // An unset slope reads as its default, so the step and the image show the default
            // shape instead of NaN.
            get
            {
                if (expiration.IsSet) { return expiration.DoubleValue; }
                else { return expiration.DefaultValue; }
            }
            set
            {
                // The value is stored before the pair check. When the check fills Inspiration, the
                // Inspiration setter then finds expiration already set and does not call back
                // here.
                expiration.DoubleValue = value;
                if (!double.IsNaN(value) && double.IsNaN(inspiration.DoubleValue)) { Inspiration = inspiration.DefaultValue; }
                // The step, the on/off flag and the image name are all derived from this value, so
                // each one is notified.
                NotifyOfPropertyChange(() => Expiration);
                NotifyOfPropertyChange(() => ExpirationEnum);
                NotifyOfPropertyChange(() => WaveformSlopeChange);
                NotifyOfPropertyChange(() => WaveformSlope);
            }
        }

        public int InspirationEnum
        {
            get { return slopeConvert(Inspiration); }
            set { Inspiration = slopeReverse(value); }
        }

        public Range InspirationEnumRange { get { return new Range(0, 2, 0, 0); } }

        public double Inspiration
        {
            get
            {
                if (inspiration.IsSet) { return inspiration.DoubleValue; }
                else { return inspiration.DefaultValue; }
            }
            set
            {
                inspiration.DoubleValue = value;
                if (!double.IsNaN(value) && double.IsNaN(expiration.DoubleValue)) { Expiration = expiration.DefaultValue; }
                NotifyOfPropertyChange(() => Inspiration);
                NotifyOfPropertyChange(() => InspirationEnum);
                NotifyOfPropertyChange(() => WaveformSlopeChange);
                NotifyOfPropertyChange(() => WaveformSlope);
            }
        }

        public override string ValueText
        {
            get
            {
                if (double.IsNaN(PrimaryResponse.DoubleValue))
                {
                    return PrimaryResponse.NaN_Or_Expr;
                }
                else
                {
                    var value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                    // For any unit other than mmHg, the stored value goes through
                    // CO2Helper.storageToPresentation and is not rounded afterwards.
                    if (Globals.SettingsManager.Settings.CapnometerUnit != CO2Unit.mmHg)
                    {
                        value = (double)CO2Helper.storageToPresentation((decimal)PrimaryResponse.DoubleValue);
                    }
                    if (PrimaryResponse.SetType == SetTypeEnum.Fixed)
                    {
                        value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                        return string.Format("*{0}", value);
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.Multiply)
                    {
                        value = Math.Round(PrimaryResponse.DoubleValue, PrimaryResponse.Range.Decimals);
                        return string.Format("/{0}", value);
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.SET_ADD)
                    {
                        // Add keeps the sign, so a stored 5 reads "+5" and a stored -5 reads
                        // "-5".
                        if (value >= 0) { return string.Format("+{0}", value); }
                        else { return string.Format("-{0}", -value); }
                    }
                    else if (PrimaryResponse.SetType == SetTypeEnum.Remove)
                    {
                        // Remove uses the same signed format as Add, so a stored -3 reads "-3".
                        if (value >= 0) { return string.Format("+{0}", value); }
                        else { return string.Format("-{0}", -value); }
                    }
                    else { return string.Format("{0}", value); }
                }
            }
        }

        public override VitalSignBaseViewModel Clone()
        {
            return new ETCO2VitalSignViewModel(this.Signs.Clone());
        }
    }
}
