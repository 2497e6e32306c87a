/*
 * Runs one pass of the CTG editor demonstration. A one-phase preset is built in memory, written to
 * a temporary XML file and read back through the editor config. Two value view models are then
 * built with out-of-range values. Last, a history generator is attached to a graph view model
 * while the parameters are served in process. The objects returned by ServeParameter are kept for
 * the clock, the history length and the FHR baseline so they can be changed inside the generator's
 * using block. Print reads the FHR and UA buffers and the visible FHR points after each step.
 */
using System;
using System.IO;
using System.Linq;
using CtgGUI.Ctg;
using NetClientLib;
using NetParamLibCS;
using Zalrevel.ScenarioFileLib;

namespace Examples
{
    /// <summary>
    /// 014 CtgGUI.Ctg: writes a CTG preset file and reads it back through CtgEditorConfig; shows
    /// CtgInt_VM/CtgDouble_VM clamping; then serves the simulator parameters from the in-process
    /// parameter-server stand-in and lets CtgHistoryGenerator build the FHR and UA history, which it
    /// regenerates on a change only while the clock parameter is at 0.
    /// </summary>
    static class CtgEditorExample
    {
        public static int Run(string[] args)
        {
            // A fixed name in the temp folder; the file is deleted only after it has been read
            // back, so an exception before that leaves it behind.
            string file = Path.Combine(Path.GetTempPath(), "CtgPresets-example.xml");
            // The object graph nests pattern, phase list and parameter list; each level is filled
            // before being added to its parent.
            var patterns = new CtgPatterns();
            var pattern = new CtgPatternType { Id = "Late decelerations" };
            var phase = new CtgPhase { MinDuration = 60, MaxDuration = 120 };
            phase.ParamCol.Add(new CtgParam { Id = "FhrLateDecel", PrimitiveValue = "20" });
            pattern.PhaseCol.Add(phase);
            patterns.PatternCol.Add(pattern);
            // Whatever ToXml produces is the whole file content, overwriting any earlier file of
            // that name.
            File.WriteAllText(file, patterns.ToXml());

            // The config only gets the file path; the XML reaches FromXml through its
            // LocalPatterns.
            var config = new CtgEditorConfig { LocalPresetFile = file };
            var read = new CtgPatterns();
            read.FromXml(config.LocalPatterns);
            // PatternCol[0] needs the read-back list to hold at least one pattern.
            Console.WriteLine($"Preset file {file}: {read.PatternCol.Count} pattern '{read.PatternCol[0].Id}', folder {config.GetLocalPatternFolder()}");
            File.Delete(file);

            // The printed text treats these arguments as a value of 250 with a range of 60..200;
            // the line after shows what Value became.
            var rate = new CtgInt_VM("FhrBaseline", 250, 60, 200);
            Console.WriteLine($"CtgInt_VM 60..200 set to 250 -> {rate.Value}, step {rate.Step}");
            var height = new CtgDouble_VM("UaHeight", -5, 0, 100);
            Console.WriteLine($"CtgDouble_VM 0..100 set to -5 -> {height.Value}, step {height.Step}");

            var server = ParameterMaker.sGet();
            // The clock counts centiseconds, so the 6000 set later is 60 s.
            var clock = server.ServeParameter("centiSeconds", ParameterType.Variable, 0);
            var minutes = server.ServeParameter("Zalrevel.Response.Config.CtgHistory_Minutes", ParameterType.Control, 10);
            // The four channel pattern parameters are served as empty strings.
            foreach (var channel in new[] { "Combined", "FHR", "BV", "UA" })
                server.ServeParameter($"Zalrevel.Control.CTG.{channel}.Pattern", ParameterType.Control, "");
            // Each initial value's type differs by parameter: these seven are doubles, the UA
            // interval, duration and FHR baseline are ints, and Sinusoid is a bool.
            foreach (var name in new[] { "FHR.Offset", "FHR.Acceleration", "FHR.EarlyDeceleration", "FHR.LateDeceleration", "FHR.VariableDeceleration", "FHR.SynchedDeceleration", "UA.Offset" })
                server.ServeParameter("Zalrevel.Response.CTG." + name, ParameterType.Control, 0.0);
            server.ServeParameter("Zalrevel.Response.CTG.FHR.Sinusoid", ParameterType.Control, false);
            server.ServeParameter("Zalrevel.Response.CTG.BV.LTVGain", ParameterType.Control, 5.0);
            server.ServeParameter("Zalrevel.Response.CTG.BV.LTVFreq", ParameterType.Control, 3.0);
            server.ServeParameter("Zalrevel.Response.CTG.BV.STVGain", ParameterType.Control, 1.0);
            server.ServeParameter("Zalrevel.Response.CTG.UA.Interval", ParameterType.Control, 180);
            server.ServeParameter("Zalrevel.Response.CTG.UA.Duration", ParameterType.Control, 60);
            server.ServeParameter("Zalrevel.Response.CTG.UA.ContractionHeight", ParameterType.Control, 50.0);
            server.ServeParameter("Zalrevel.Response.CTG.UA.Baseline", ParameterType.Control, 10.0);
            // Kept so the baseline can be changed later while the generator runs.
            var baseline = server.ServeParameter("Zalrevel.Response.CTG.FHR.Baseline", ParameterType.Control, 140);

            var display = new CtgGraph_VM();
            // Disposed at the end of the block, after the last Print.
            using (new CtgHistoryGenerator(display))
            {
                Print("History at clock 0, 10 min, FHR baseline 140", display);
                // All three changes below happen while the clock is away from 0.
                clock.paramValue = 6000;
                baseline.paramValue = 120;
                minutes.paramValue = 5;
                Print("Clock at 60 s, baseline 120, 5 min: unchanged", display);
                // Returning the clock to 0 comes after the baseline and minutes changes, so the
                // last Print reflects the 120 baseline and 5 minutes.
                clock.paramValue = 0;
                Print("Clock back at 0: regenerated", display);
            }
            return 0;
        }

        private static void Print(string title, CtgGraph_VM display)
        {
            var fhr = display.CtgData.GetBuffer("FHR");
            var ua = display.CtgData.GetBuffer("UA");
            // Points equal to double.MaxValue are dropped before Min and Max, which need at least
            // one point left.
            var visible = display.FhrPoints.Where(p => p != double.MaxValue).ToList();
            // Seconds of history are the sample count times the sample period in ms, divided by
            // 1000; for example 2400 samples at 250 ms give 600 s.
            Console.WriteLine($"{title}: {fhr.Samples.Count * CtgStreaming.CtgPreviewData.SamplePeriodMs / 1000} s of history from {fhr.GetBufferStartTime()} ms; " +
                $"FHR shown {visible.Min():0}..{visible.Max():0} bpm, UA {ua.Samples.Min():0}..{ua.Samples.Max():0}");
        }
    }
}
