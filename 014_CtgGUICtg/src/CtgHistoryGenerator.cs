/*
 * Regenerates the FHR and UA history curves shown in a CtgGraph_VM from CTG patterns and response
 * parameters. The constructor mirrors server parameters and subscribes to two of them. When the
 * history length changes, or when centiSeconds is 0 on an update, ctgHistoryLength_Minutes_Changed
 * collects either pattern XML strings or individual parameter values from the server.
 * UpdateHistoryPreview collects the same kind of input from a CtgLibraryViewModel instead. Both
 * paths pass a pattern list and a name-to-string value map to CreateHistoryData, which fills a
 * CtgPreviewData, copies its samples into the display's buffers and aligns the display clock with
 * Tick.
 */
using System;
using System.Collections.Generic;
using CtgStreaming;
using Zalrevel.ScenarioFileLib;
using NetClientLib;
using NetDataLib;
using NetParamLibCS;

namespace CtgGUI.Ctg
{
    /// <summary>
    /// This class listens to updates from the simulator
    /// and show how it would result in curves.
    /// </summary>
    public sealed class CtgHistoryGenerator : IDisposable
    {
        /// <summary>
        /// This generator is created once and reused for every rebuild; CreateHistoryData reads its
        /// FHR and UA buffers after each CreateData call.
        /// </summary>
        private readonly CtgPreviewData data;
        private readonly CtgGraph_VM display;

        /// <summary>
        /// The four dictionaries map the keys passed in the value map to mirrored server
        /// parameters. The keys are distinct across all of them, so AddParam can put several groups
        /// into one map without a duplicate-key exception.
        /// </summary>
        private Dictionary<string, ParameterDoc> baselineParams;
        private Dictionary<string, ParameterDoc> fhrParams;
        private Dictionary<string, ParameterDoc> bvParams;
        private Dictionary<string, ParameterDoc> uaParams;
        private ParameterDocValue<int> ctgHistoryLength_Minutes;
        private ParameterDocValue<string> combinedPattern;
        private ParameterDocValue<string> fhrPattern;
        private ParameterDocValue<string> bvPattern;
        private ParameterDocValue<string> uaPattern;
        ParameterVariableInteger centiSeconds;
        /// <summary>
        /// Because the field is static, the list name is resolved once, when the type is
        /// initialized, and shared by all instances.
        /// </summary>
        private static string ParameterListName = Common.Get().GetApplicationParameterListName("CL");

        public CtgHistoryGenerator(CtgGraph_VM display)
        {
            data = new CtgPreviewData();
            this.display = display;

            SetupParameters();
        }

        /// <summary>
        /// Setup parameters for preview of history curves.
        /// </summary>
        private void SetupParameters()
        {
            var maker = ParameterMaker.sGet();

            // The as-casts leave a field null if the mirror has another type. Listeners are
            // attached only to non-null results, and Dispose uses null-conditional calls to match.
            centiSeconds = maker.createServerMirrorParameter(ParameterListName, "centiSeconds", ParameterType.Variable) as ParameterVariableInteger;
            if(centiSeconds != null)
                centiSeconds.AddValueListener(CentiSecondsChanged);

            ctgHistoryLength_Minutes = maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.Config.CtgHistory_Minutes", ParameterType.Control) as ParameterDocValue<int>;
            if (ctgHistoryLength_Minutes != null)
                ctgHistoryLength_Minutes.AddValueListener(ctgHistoryLength_Minutes_Changed);

            combinedPattern = maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Control.CTG.Combined.Pattern", ParameterType.Control) as ParameterDocValue<string>;
            fhrPattern = maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Control.CTG.FHR.Pattern", ParameterType.Control) as ParameterDocValue<string>;
            bvPattern = maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Control.CTG.BV.Pattern", ParameterType.Control) as ParameterDocValue<string>;
            uaPattern = maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Control.CTG.UA.Pattern", ParameterType.Control) as ParameterDocValue<string>;

            // These entries use direct casts, so a non-null mirror of an unexpected type throws
            // InvalidCastException here instead of yielding null. The generic type of each entry
            // decides how AddParam formats its value.
            fhrParams = new Dictionary<string, ParameterDoc>();
            fhrParams.Add("FhrOffset", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.FHR.Offset", ParameterType.Control));
            fhrParams.Add("FhrAcc", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.FHR.Acceleration", ParameterType.Control));
            fhrParams.Add("FhrEarlyDecel", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.FHR.EarlyDeceleration", ParameterType.Control));
            fhrParams.Add("FhrLateDecel", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.FHR.LateDeceleration", ParameterType.Control));
            fhrParams.Add("FhrVariableDecel", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.FHR.VariableDeceleration", ParameterType.Control));
            fhrParams.Add("FhrSynchedDecel", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.FHR.SynchedDeceleration", ParameterType.Control));
            fhrParams.Add("FhrSinusoid", (ParameterDocValue<bool>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.FHR.Sinusoid", ParameterType.Control));

            bvParams = new Dictionary<string, ParameterDoc>();
            bvParams.Add("LTVGain", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.BV.LTVGain", ParameterType.Control));
            bvParams.Add("LTVFreq", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.BV.LTVFreq", ParameterType.Control));
            bvParams.Add("STVGain", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.BV.STVGain", ParameterType.Control));

            uaParams = new Dictionary<string, ParameterDoc>();
            uaParams.Add("UaOffset", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.UA.Offset", ParameterType.Control));
            uaParams.Add("UaInterval", (ParameterDocValue<int>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.UA.Interval", ParameterType.Control));
            uaParams.Add("UaDuration", (ParameterDocValue<int>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.UA.Duration", ParameterType.Control));
            uaParams.Add("UaHeight", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.UA.ContractionHeight", ParameterType.Control));

            baselineParams = new Dictionary<string, ParameterDoc>();
            baselineParams.Add("FhrBaseline", (ParameterDocValue<int>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.FHR.Baseline", ParameterType.Control));
            baselineParams.Add("UaBaseline", (ParameterDocValue<double>)maker.createServerMirrorParameter(ParameterListName, "Zalrevel.Response.CTG.UA.Baseline", ParameterType.Control));

            // Builds the first history right away from the current mirror values. This call must
            // come last because the handler reads every dictionary and pattern field set above.
            ctgHistoryLength_Minutes_Changed(null, null);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Detaches the only two handlers added in SetupParameters.
            centiSeconds?.RemoveValueListener(CentiSecondsChanged);
            ctgHistoryLength_Minutes?.RemoveValueListener(ctgHistoryLength_Minutes_Changed);
        }

        #endregion

        private void CentiSecondsChanged(object sender, EventArgs args)
        {
            // Every centiSeconds update arrives here, but the history is rebuilt only when the
            // value is 0; all other values are ignored.
            if (centiSeconds.paramValue == 0)
            {
                ctgHistoryLength_Minutes_Changed(null, null);
            }
        }

        /// <summary>
        /// Called when the user changes the history data. To update history on the fly.
        /// </summary>
        /// <param name="minutesOfPreviewHistory">Minutes of history from preview window.</param>
        /// <param name="ctgLibrary">Currently selected patterns</param>
        public void UpdateHistoryPreview(int minutesOfPreviewHistory, CtgLibraryViewModel ctgLibrary)
        {
            var defaultPreset = new CtgLibraryPattern()
            {
                Id = "Custom",
                Data = "",
                Source = ""
            };

            var patterns = new List<string>();
            var kv = new Dictionary<string, string>();

            // In combined mode only the combined preset's XML is used and kv stays empty, so
            // CreateHistoryData finds no UaInterval and skips the interval rounding.
            if (ctgLibrary.IsCombined)
            {
                patterns.Add(ctgLibrary.SelectedCombinedPreset?.Data);
            }
            else
            {
                // A null preset adds a null entry, which CreateHistoryData skips as empty.
                if (ctgLibrary.SelectedFhrPreset != defaultPreset) patterns.Add(ctgLibrary.SelectedFhrPreset?.Data);
                if (ctgLibrary.SelectedBvPreset != defaultPreset) patterns.Add(ctgLibrary.SelectedBvPreset?.Data);
                if (ctgLibrary.SelectedUaPreset != defaultPreset) patterns.Add(ctgLibrary.SelectedUaPreset?.Data);

                // These values come from the editor's view models rather than the server. UaParams
                // positions 1, 2 and 3 must hold CtgInt_VM, CtgInt_VM and CtgDouble_VM; otherwise
                // the as-cast gives null and reading Value throws NullReferenceException.
                kv.Add("FhrBaseline", ctgLibrary.FhrBaseline.Value.ToString());
                kv.Add("UaBaseline", ctgLibrary.UaTonus.Value.ToString());
                kv.Add("UaInterval", (ctgLibrary.UaParams[1] as CtgInt_VM).Value.ToString());
                kv.Add("UaDuration", (ctgLibrary.UaParams[2] as CtgInt_VM).Value.ToString());
                kv.Add("UaHeight", (ctgLibrary.UaParams[3] as CtgDouble_VM).Value.ToString());
            }

            CreateHistoryData(minutesOfPreviewHistory, patterns, kv);
        }

        /// <summary>
        /// Tries to update history.
        /// </summary>
        public void UpdateHistory()
        {
            // Goes through the same centiSeconds check, so nothing is rebuilt unless that
            // parameter is currently 0.
            CentiSecondsChanged(null, null);
        }

        void ctgHistoryLength_Minutes_Changed(object sender, EventArgs e)
        {
            if (centiSeconds.paramValue == 0)
            {
                var patterns = new List<string>();
                var kv = new Dictionary<string, string>();

                // A non-empty combined pattern replaces everything else, and no baseline or
                // individual parameters are added. Otherwise the baseline values are always added,
                // and FHR, BV and UA each contribute either their pattern XML or their separate
                // parameter values, never both.
                if (!string.IsNullOrEmpty(combinedPattern.paramValue))
                {
                    patterns.Add(combinedPattern.paramValue);
                }
                else
                {
                    foreach (var k in baselineParams) AddParam(k, kv);

                    if (!string.IsNullOrEmpty(fhrPattern.paramValue))
                    {
                        patterns.Add(fhrPattern.paramValue);
                    }
                    else
                    {
                        foreach (var k in fhrParams) AddParam(k, kv);
                    }

                    if (!string.IsNullOrEmpty(bvPattern.paramValue))
                    {
                        patterns.Add(bvPattern.paramValue);
                    }
                    else
                    {
                        foreach (var k in bvParams) AddParam(k, kv);
                    }

                    if (!string.IsNullOrEmpty(uaPattern.paramValue))
                    {
                        patterns.Add(uaPattern.paramValue);
                    }
                    else
                    {
                        foreach (var k in uaParams) AddParam(k, kv);
                    }
                }

                // This path uses the server's configured history length; the preview path passes
                // its own minute count.
                CreateHistoryData(ctgHistoryLength_Minutes.paramValue, patterns, kv);
            }
        }

        private void CreateHistoryData(int historyMinutes, List<string> patterns, Dictionary<string, string> pv)
        {
            // uaInterval stays 0 when the key is absent or its text does not parse, which turns
            // off the rounding below.
            int uaInterval = 0;
            if (pv.ContainsKey("UaInterval"))
            {
                int.TryParse(pv["UaInterval"], out uaInterval);
            }

            // Returning here leaves the display buffers untouched. Past this check both buffers
            // are cleared, so a historyMinutes of zero or less empties the curves without calling
            // Tick.
            if (display.CtgData == null)
                return;

            var fhrbuffer = display.CtgData.GetBuffer("FHR");
            var uabuffer = display.CtgData.GetBuffer("UA");

            fhrbuffer.ClearData();
            uabuffer.ClearData();

            if (historyMinutes > 0)
            {
                // patternRepeats becomes the largest phase count among the patterns that parse and
                // is never below 1. A pattern that fails to parse is logged and skipped here but
                // stays in the list passed to CreateData.
                int patternRepeats = 1;
                foreach (string pattern in patterns)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(pattern))
                            continue;
                        var pat = new CtgPatternType();
                        pat.FromXml(pattern);

                        patternRepeats = Math.Max(patternRepeats, pat.PhaseCol.Count);
                    }
                    catch (Exception ex)
                    {
                        Log.Info($"Failed to load EFM pattern: {pattern}, {ex}");
                    }
                }

                // Despite its name, ms holds seconds at this point: historyMinutes times 60.
                int ms = historyMinutes * 60;

                // With a single-phase pattern and a known UA interval, the span is rounded up to a
                // whole number of intervals. For example, 10 minutes gives 600; with an interval
                // of 180 that is 180 * 3 = 540, plus 180 because 600 % 180 is 60, giving 720.
                if (uaInterval > 0 && patternRepeats == 1)
                {
                    int intervals = uaInterval * (ms / uaInterval);
                    if (ms % uaInterval != 0)
                        intervals += uaInterval;

                    ms = intervals;
                }

                // The value is converted to milliseconds and then replaced by the length that
                // CreateData returns, which the alignment below uses.
                ms *= 1000;
                ms = data.CreateData(patterns, pv, ms, patternRepeats);

                fhrbuffer.AddHistoryData(data.GetBuffer("FHR").Samples);
                uabuffer.AddHistoryData(data.GetBuffer("UA").Samples);

                // The ms is not synchronized, this to synchronize better. This way the curve
                // will start after maximum 1 second has passed. If you use the server normally,
                // I mean with the simulator, the update comes every time the fhr time is full
                // minutes: 05:00.00 etc.
                int decimals = ms % 1000;
                // A returned length of 612345 leaves a remainder of 345, so Tick receives -345; an
                // exact multiple of 1000 gives 0.
                var offsetTime = decimals == 0 ? 0 : -decimals;

                display.Tick(offsetTime);
            }

        }

        /// <summary>
        /// Adds the mirror's current value as a ToString result under the dictionary key. Only
        /// double, int and bool parameters are handled and any other type throws; a key already
        /// present in pv makes Dictionary.Add throw.
        /// </summary>
        private void AddParam(KeyValuePair<string, ParameterDoc> kv, Dictionary<string, string> pv)
        {
            if (kv.Value is ParameterDocValue<double>)
            {
                pv.Add(kv.Key, ((ParameterDocValue<double>) kv.Value).paramValue.ToString());
            }
            else if (kv.Value is ParameterDocValue<int>)
            {
                pv.Add(kv.Key, ((ParameterDocValue<int>) kv.Value).paramValue.ToString());
            }
            else if (kv.Value is ParameterDocValue<bool>)
            {
                pv.Add(kv.Key, ((ParameterDocValue<bool>) kv.Value).paramValue.ToString());
            }
            else
            {
                throw new Exception("Not supported, program correctly!");
            }
        }
    }

}
