/*
 * Tests the CTG editor and display types. CtgEditorConfig must read the preset file, or an empty
 * pattern list when it is missing. The number view models must clamp into their bounds and pick
 * their step. CtgHistoryGenerator must fill the graph from served parameters. The last test serves
 * its parameters through ParameterMaker's shared server, then changes the clock, baseline and
 * history length. It checks that history is rebuilt only while the clock reads 0.
 */
using System;
using System.IO;
using System.Linq;
using CtgGUI.Ctg;
using NetClientLib;
using NetParamLibCS;
using Xunit;
using Zalrevel.ScenarioFileLib;

namespace CtgGUICtg.Tests
{
    public class CtgGUICtgTests
    {
        [Fact]
        public void EditorConfigReadsThePresetFileOrAnEmptyPatternList()
        {
            // A new GUID-named path, so the file does not exist yet. For a missing file,
            // LocalPatterns must parse into no patterns.
            var file = Path.Combine(Path.GetTempPath(), "h7-presets-" + Guid.NewGuid() + ".xml");
            var config = new CtgEditorConfig { LocalPresetFile = file };
            var empty = new CtgPatterns();
            empty.FromXml(config.LocalPatterns);
            Assert.Empty(empty.PatternCol);

            var patterns = new CtgPatterns();
            patterns.PatternCol.Add(new CtgPatternType { Id = "Late" });
            patterns.PatternCol[0].PhaseCol.Add(new CtgPhase { MinDuration = 60, MaxDuration = 120 });
            patterns.PatternCol[0].PhaseCol[0].ParamCol.Add(new CtgParam { Id = "FhrLateDecel", PrimitiveValue = "20" });
            File.WriteAllText(file, patterns.ToXml());
            try
            {
                // Cleared so that the next read loads the file just written (Id "Late") instead of
                // giving the empty value read before.
                config.LocalPatterns = null;
                var read = new CtgPatterns();
                read.FromXml(config.LocalPatterns);
                Assert.Equal("Late", read.PatternCol[0].Id);
                // The pattern folder must be the folder of LocalPresetFile.
                Assert.Equal(file, Path.Combine(config.GetLocalPatternFolder(), Path.GetFileName(file)));
                Assert.Throws<ArgumentException>(() => new CtgEditorConfig { LocalPresetFile = "" }.LocalPatterns);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void NumberViewModelsClampOnSetAndPickTheirStep()
        {
            // Arguments are name, start, minimum, maximum. Start 250 clamps to 200, and setting 10
            // clamps up to 60. The int model is expected to step by 5.
            var rate = new CtgInt_VM("FhrBaseline", 250, 60, 200);
            Assert.Equal(200, rate.Value);
            Assert.Equal(5, rate.Step);
            rate.Value = 10;
            Assert.Equal(60, rate.Value);

            // Start -1 clamps to the minimum 0, and the double model is expected to step by 0.01.
            var gain = new CtgDouble_VM("STVGain", -1, 0, 1);
            Assert.Equal(0, gain.Value);
            Assert.Equal(0.01, gain.Step);
            gain.UpdateIsSelected(0);
            Assert.False(gain.IsSelected);
        }

        [Fact]
        public void ZeroStartValueIsClampedIntoBoundsAboveZero()
        {
            // A start of 0 is clamped like any other value below a positive minimum: 0 gives 5 and
            // 0 gives 60.
            Assert.Equal(5, new CtgDouble_VM("UaTonus", 0, 5, 10).Value);
            Assert.Equal(60, new CtgInt_VM("FhrBaseline", 0, 60, 200).Value);
        }

        [Fact]
        public void HistoryIsRegeneratedOnlyWhileTheClockIsAtZero()
        {
            var server = ParameterMaker.sGet();
            var clock = server.ServeParameter("centiSeconds", ParameterType.Variable, 0);
            var minutes = server.ServeParameter("Zalrevel.Response.Config.CtgHistory_Minutes", ParameterType.Control, 10);
            foreach (var channel in new[] { "Combined", "FHR", "BV", "UA" })
                server.ServeParameter($"Zalrevel.Control.CTG.{channel}.Pattern", ParameterType.Control, "");
            foreach (var name in new[] { "FHR.Offset", "FHR.Acceleration", "FHR.EarlyDeceleration", "FHR.LateDeceleration", "FHR.VariableDeceleration",
                "FHR.SynchedDeceleration", "BV.LTVGain", "BV.LTVFreq", "BV.STVGain", "UA.Offset", "UA.ContractionHeight", "UA.Baseline" })
                server.ServeParameter("Zalrevel.Response.CTG." + name, ParameterType.Control, name == "UA.ContractionHeight" ? 50.0 : 0.0);
            server.ServeParameter("Zalrevel.Response.CTG.FHR.Sinusoid", ParameterType.Control, false);
            server.ServeParameter("Zalrevel.Response.CTG.UA.Interval", ParameterType.Control, 180);
            server.ServeParameter("Zalrevel.Response.CTG.UA.Duration", ParameterType.Control, 60);
            var baseline = server.ServeParameter("Zalrevel.Response.CTG.FHR.Baseline", ParameterType.Control, 130);

            var display = new CtgGraph_VM();
            // Disposed at the end of the block. Each paramValue change below is expected to take
            // effect at once, since the asserts follow directly.
            using (new CtgHistoryGenerator(display))
            {
                // 10 minutes rounded up to whole 180 s contraction intervals: 720 s.
                Assert.Equal(720 * 4, display.CtgData.GetBuffer("FHR").Samples.Count);
                Assert.All(display.FhrPoints, p => Assert.Equal(130, p, 6));
                Assert.Equal(50, display.UaPoints.Max(), 1);

                // With the clock at 100, the new baseline and length must not rebuild history, so
                // the count stays 2880.
                clock.paramValue = 100;
                baseline.paramValue = 150;
                minutes.paramValue = 20;
                Assert.Equal(720 * 4, display.CtgData.GetBuffer("FHR").Samples.Count);

                // Back at 0, history is rebuilt. 20 minutes is 1200 s, which rounds up to 7
                // intervals of 180 s, giving 1260 s. At 1260 × 4 = 5040 samples, every point sits
                // at the new baseline of 150.
                clock.paramValue = 0;
                Assert.Equal(1260 * 4, display.CtgData.GetBuffer("FHR").Samples.Count);
                Assert.All(display.FhrPoints, p => Assert.Equal(150, p, 6));
            }
        }
    }
}
