/*
 * Tests the CTG streaming code at three levels: CurveBuffer sampling and gap filling, preview
 * curves built from pattern XML and parameter values, and end-to-end streaming between CtgPeer
 * processes started under Mono in a pair of network namespaces. The stream tests drive each peer
 * through its command line and stdin: closing stdin stops a sender, and a receiver's printed lines
 * are what gets checked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CtgStreaming;
using Examples;
using Xunit;
using Zalrevel.ScenarioFileLib;

namespace CtgStreaming.Tests
{
    public class CurveBufferTests
    {
        [Fact]
        public void ShortGapRepeatsTheNextValueAndSamplesInterpolate()
        {
            var buffer = new CurveBuffer(0, 250);
            // With samples 250 ms apart, these land at 1000 and 1250; the second call then fills
            // 1500 and 1750 with the next value 30 before 30 itself at 2000.
            buffer.AddData(1000, new[] { 10.0, 20.0 });
            buffer.AddData(2000, new[] { 30.0 });

            Assert.Equal(new[] { 10.0, 20.0, 30.0, 30.0, 30.0 }, buffer.Samples);
            // Linear interpolation between 10 at 1000 and 20 at 1250: 10 + 10 * 100 / 250 = 14.
            Assert.Equal(14.0, buffer.GetSample(1100));
            // Times before the first sample or after the last give the double.MaxValue marker.
            Assert.Equal(double.MaxValue, buffer.GetSample(900));
            Assert.Equal(double.MaxValue, buffer.GetSample(2100));
        }

        [Fact]
        public void LongGapIsFilledWithMissingMarkersInWholeBlocks()
        {
            var buffer = new CurveBuffer(0, 250);
            buffer.AddData(1000, new[] { 10.0 });
            // A gap of 100 sample intervals, well beyond the repeated-value case above.
            buffer.AddData(1000 + 100 * 250, new[] { 50.0 });

            // Blocks of 200 marker samples until the input time is passed; the overshoot swallows
            // the input.
            Assert.Equal(201, buffer.Samples.Count);
            Assert.True(buffer.Samples.Skip(1).All(s => s == double.MaxValue));
        }
    }

    public class CtgPreviewDataTests
    {
        private static string Pattern(params int[] baselines)
        {
            var pattern = new CtgPatternType();
            foreach (int baseline in baselines)
            {
                var phase = new CtgPhase { MinDuration = 60, MaxDuration = 60 };
                phase.ParamCol.Add(new CtgParam { Id = "FhrBaseline", PrimitiveValue = baseline.ToString() });
                pattern.PhaseCol.Add(phase);
            }
            // Each phase lasts exactly 60 s and sets only its FHR baseline.
            return pattern.ToXml();
        }

        [Fact]
        public void EachPhaseGetsItsShareOfTheHistory()
        {
            var data = new CtgPreviewData();
            var values = new Dictionary<string, string> { ["LTVGain"] = "0", ["STVGain"] = "0", ["UaInterval"] = "60", ["UaDuration"] = "30", ["UaHeight"] = "40" };

            // The returned 120000 ms matches the 480 samples at 250 ms each, so the first 240
            // samples fall in the 120 phase and the rest in the 160 phase.
            int ms = data.CreateData(new List<string> { Pattern(120, 160) }, values, 120100, 2);

            var fhr = data.GetBuffer("FHR").Samples;
            var ua = data.GetBuffer("UA").Samples;
            Assert.Equal(120000, ms);
            Assert.Equal(480, fhr.Count);
            Assert.Equal(120, fhr[100], 6);
            Assert.Equal(160, fhr[300], 6);
            // The contraction peaks half way through its 30 s at baseline 10 + height 40.
            Assert.Equal(50, ua[60], 6);
            // Sample 200 is 50 s in, after the 30 s contraction has ended.
            Assert.Equal(10, ua[200], 6);
        }
    }

    public class StreamTests
    {
        private static readonly string Peer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CtgPeer.exe");

        /// <summary>
        /// receiverArgs comes before the verb so that a --config prefix can be passed, and wait
        /// carries its own leading space.
        /// </summary>
        private static List<string> Stream(NetworkNamespacePair pair, string receiverNamespace, string receiverArgs, int receiverPort, string wait = "")
        {
            var sender = pair.StartMono(pair.First, Peer, "send 239.255.10.10 5600");
            var receiver = pair.StartMono(receiverNamespace, Peer, receiverArgs + " receive 239.255.10.10 " + receiverPort + " 3" + wait);
            try
            {
                // A receiver that never gets its three messages still stops after 300 tries, so
                // the 60 s limit only catches a hung process.
                Assert.True(receiver.WaitForExit(60000));
                return receiver.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            finally
            {
                // Closing stdin ends the sender's loop; it is killed only if that fails.
                sender.StandardInput.Close();
                if (!sender.WaitForExit(10000)) sender.Kill();
                if (!receiver.HasExited) receiver.Kill();
            }
        }

        [Fact]
        public void ReceiverGetsTheMulticastStreamFromAnotherHost()
        {
            using (var pair = new NetworkNamespacePair("tctgu"))
            {
                var lines = Stream(pair, pair.Second, "", 5600);
                Assert.Equal(3, lines.Count);
                Assert.All(lines, l => Assert.StartsWith("ctg ", l));
            }
        }

        [Fact]
        public void DisposedSenderOpensNoSocketsWhenTheAddressChanges()
        {
            using (var pair = new NetworkNamespacePair("tctgd"))
            {
                var peer = pair.StartMono(pair.First, Peer, "dispose 239.255.10.10 5600");
                // The first line confirms Dispose ran before the address change below.
                Assert.Equal("disposed", peer.StandardOutput.ReadLine());
                // An address in a new subnet, as after a DHCP renewal, raises NetworkAddressChanged.
                Process.Start("ip", $"-n {pair.First} addr add 10.77.0.1/24 dev tctgda").WaitForExit();
                peer.StandardInput.Close();
                Assert.True(peer.WaitForExit(30000));
                // The peer prints this only after stdin closes and a 2 s pause, by searching
                // /proc/net/udp for the port in hex.
                Assert.Equal("port free", peer.StandardOutput.ReadLine());
            }
        }

        [Fact]
        public void TcpReceiverConnectsToTheConfiguredServerAddress()
        {
            var config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings><add key=\"useTcpForEFM\" value=\"true\" /><add key=\"efmServerAddress\" value=\"127.0.0.1\" /></appSettings></configuration>");
            try
            {
                using (var pair = new NetworkNamespacePair("tctgt"))
                {
                    // The receiver listens on another multicast port, so only TCP can reach it. It reads
                    // only after a second, when about ten messages wait in the socket.
                    var lines = Stream(pair, pair.First, $"--config \"{config}\"", 5601, " 1000");
                    Assert.Equal(3, lines.Count);
                    // Matching the whole line checks that no two messages were joined or cut.
                    Assert.All(lines, l => Assert.Matches("^ctg [0-9]+$", l));
                }
            }
            finally
            {
                File.Delete(config);
            }
        }
    }
}
