using System;
using System.Collections.Generic;
using System.Globalization;
using Zalrevel.ScenarioFileLib;

namespace CtgStreaming
{
    /// <summary>
    /// Generates a stretch of CTG curves offline, for previews and history: the fetal heart rate
    /// ("FHR", beats per minute) and the uterine activity ("UA"), one sample every
    /// <see cref="SamplePeriodMs"/>. The curves follow the parameters given as key/value pairs,
    /// overridden by the parameters of the current phase of each pattern.
    /// </summary>
    public class CtgPreviewData
    {
        public const int SamplePeriodMs = 250;

        /// <summary>Delay of a late deceleration after its contraction, in seconds.</summary>
        private const double LateDecelDelay = 30;

        /// <summary>Starting values for parameters that neither key/value pairs nor patterns set.</summary>
        private static readonly Dictionary<string, double> Defaults = new Dictionary<string, double>
        {
            ["FhrBaseline"] = 140, ["FhrOffset"] = 0, ["FhrSinusoid"] = 0, ["FhrAcc"] = 0,
            ["FhrEarlyDecel"] = 0, ["FhrLateDecel"] = 0, ["FhrVariableDecel"] = 0, ["FhrSynchedDecel"] = 0,
            ["FhrCustomDecel"] = 0, ["FhrCustomDecelDepth"] = 30, ["FhrCustomDecelPreTime"] = 0,
            ["FhrCustomDecelDecTime"] = 15, ["FhrCustomDecelDuration"] = 15, ["FhrCustomDecelAccTime"] = 15,
            ["LTVGain"] = 5, ["LTVFreq"] = 3, ["STVGain"] = 1,
            ["UaBaseline"] = 10, ["UaOffset"] = 0, ["UaInterval"] = 180, ["UaDuration"] = 60, ["UaHeight"] = 50,
        };

        private readonly Dictionary<string, CurveBuffer> buffers = new Dictionary<string, CurveBuffer>
        {
            ["FHR"] = new CurveBuffer(0, SamplePeriodMs),
            ["UA"] = new CurveBuffer(0, SamplePeriodMs),
        };

        public CurveBuffer GetBuffer(string name)
        {
            return buffers[name];
        }

        /// <summary>
        /// Replaces the buffers' content with <paramref name="lengthMs"/> of generated curves. The
        /// length is split into <paramref name="patternRepeats"/> equal parts; part k plays phase k
        /// (wrapping) of every pattern, so each phase shows in the preview.
        /// </summary>
        /// <returns>The length generated, in milliseconds: whole samples only.</returns>
        public int CreateData(List<string> patterns, Dictionary<string, string> keyValues, int lengthMs, int patternRepeats)
        {
            var values = new Dictionary<string, double>(Defaults);
            foreach (var kv in keyValues)
            {
                if (TryParse(kv.Value, out double value)) values[kv.Key] = value;
            }

            var generators = new List<CtgGenerationPattern>();
            foreach (string xml in patterns)
            {
                if (string.IsNullOrEmpty(xml)) continue;
                var generator = new CtgGenerationPattern(xml);
                Apply(generator.Init(0), values);
                generators.Add(generator);
            }

            int samples = Math.Max(0, lengthMs) / SamplePeriodMs;
            int parts = Math.Max(1, patternRepeats);
            int samplesPerPart = Math.Max(1, (samples + parts - 1) / parts);
            var random = new Random(0);
            double contractionPhase = 0;

            foreach (var buffer in buffers.Values) buffer.ClearData();
            var fhr = buffers["FHR"];
            var ua = buffers["UA"];
            fhr.EnsureCapacity(samples);
            ua.EnsureCapacity(samples);

            for (int i = 0; i < samples; i++)
            {
                int timeMs = i * SamplePeriodMs;
                if (i > 0 && i % samplesPerPart == 0)
                {
                    foreach (var generator in generators)
                    {
                        generator.Step = i / samplesPerPart;
                        Apply(generator.Tick(timeMs), values);
                    }
                }

                double t = timeMs / 1000.0;
                double interval = Math.Max(1, values["UaInterval"]);
                contractionPhase = t % interval;
                double contraction = Contraction(contractionPhase, values["UaDuration"]);
                double lateContraction = Contraction(((t - LateDecelDelay) % interval + interval) % interval, values["UaDuration"]);

                ua.AddSample(values["UaBaseline"] + values["UaOffset"] + values["UaHeight"] * contraction);

                double rate = values["FhrBaseline"] + values["FhrOffset"];
                if (values["FhrSinusoid"] != 0)
                {
                    // A sinusoidal trace: smooth, regular, about three cycles a minute.
                    rate += 10 * Math.Sin(2 * Math.PI * 3 * t / 60);
                }
                else
                {
                    rate += values["LTVGain"] * Math.Sin(2 * Math.PI * values["LTVFreq"] * t / 60)
                        + values["STVGain"] * (random.NextDouble() * 2 - 1);
                }
                rate += values["FhrAcc"] * contraction;
                rate -= values["FhrEarlyDecel"] * contraction;
                rate -= values["FhrSynchedDecel"] * contraction * contraction;
                rate -= values["FhrLateDecel"] * lateContraction;
                rate -= values["FhrVariableDecel"] * VShape(contractionPhase, values["UaDuration"]);
                if (values["FhrCustomDecel"] != 0)
                {
                    rate -= values["FhrCustomDecelDepth"] * Trapezoid(contractionPhase - values["FhrCustomDecelPreTime"],
                        values["FhrCustomDecelDecTime"], values["FhrCustomDecelDuration"], values["FhrCustomDecelAccTime"]);
                }
                fhr.AddSample(rate);
            }

            return samples * SamplePeriodMs;
        }

        /// <summary>Bell-shaped contraction, 0 outside it and 1 at its peak.</summary>
        private static double Contraction(double secondsIntoInterval, double duration)
        {
            if (duration <= 0 || secondsIntoInterval >= duration) return 0;
            double s = Math.Sin(Math.PI * secondsIntoInterval / duration);
            return s * s;
        }

        /// <summary>Sharp drop and recovery centred on the contraction peak.</summary>
        private static double VShape(double secondsIntoInterval, double duration)
        {
            if (duration <= 0) return 0;
            return Math.Max(0, 1 - Math.Abs(secondsIntoInterval - duration / 2) / (duration / 4));
        }

        /// <summary>Falls over fall seconds, holds for hold seconds, recovers over rise seconds.</summary>
        private static double Trapezoid(double seconds, double fall, double hold, double rise)
        {
            if (seconds < 0) return 0;
            if (seconds < fall) return seconds / fall;
            if (seconds < fall + hold) return 1;
            if (seconds < fall + hold + rise) return 1 - (seconds - fall - hold) / rise;
            return 0;
        }

        private static void Apply(CtgPhase phase, Dictionary<string, double> values)
        {
            if (phase == null) return;
            foreach (CtgParam parameter in phase.ParamCol)
            {
                if (TryParse(parameter.PrimitiveValue, out double value)) values[parameter.Id] = value;
            }
        }

        /// <summary>
        /// Numbers in the current or the invariant culture; "True"/"False" as 1/0.
        /// </summary>
        private static bool TryParse(string text, out double value)
        {
            if (bool.TryParse(text, out bool flag))
            {
                value = flag ? 1 : 0;
                return true;
            }
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
