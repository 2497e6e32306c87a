/*
 * One executable plays several roles chosen by args[1]. With no role it orchestrates: it starts
 * itself under mono as sender and receiver inside a namespace pair and echoes the receiver's
 * output. "send" and "receive PORT" are the child roles, and "--config FILE" re-enters this
 * program in a new AppDomain whose configuration file is FILE. The sender runs until its standard
 * input closes, while the receiver stops on its own. The orchestrator therefore waits for the
 * receiver first and then closes the sender's input. A CurveBuffer demonstration follows the
 * network part.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CtgStreaming;

namespace Examples
{
    /// <summary>
    /// 020 CtgStreaming: a CTG stream sender and receiver. First over UDP multicast, the sender
    /// in one network namespace and the receiver in another (both made here and removed after, so
    /// nothing leaves the machine); then over TCP, the receiver started with
    /// data/020/tcp-receiver.config (useTcpForEFM, efmServerAddress 127.0.0.1) next to the sender.
    /// Last, a CurveBuffer filling a gap in its input. Needs root.
    /// </summary>
    static class CtgStreamingExample
    {
        private const string Group = "239.255.10.10";
        private const int Port = 5600;

        public static int Run(string[] args)
        {
            // The "--config" form needs the file at args[2]; the rest from args[3] is passed on
            // after "020", so "020 --config F receive 5601" runs "020 receive 5601" in the new
            // domain.
            if (args.Length > 2 && args[1] == "--config")
            {
                var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = args[2] };
                // ExecuteAssembly runs this assembly's entry point inside the new domain, where
                // the configuration file applies, and its result becomes this call's result.
                return AppDomain.CreateDomain("receiver", null, setup).ExecuteAssembly(typeof(Program).Assembly.Location, new[] { "020" }.Concat(args.Skip(3)).ToArray());
            }
            if (args.Length > 1 && args[1] == "send") return Send();
            // The port comes from args[2]; int.Parse throws if it is missing or not a number.
            if (args.Length > 1 && args[1] == "receive") return Receive(int.Parse(args[2]));

            string exe = typeof(Program).Assembly.Location;
            string tcpConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "020", "tcp-receiver.config");
            // Disposing the pair removes both namespaces after the two runs.
            using (var pair = new NetworkNamespacePair("exctg"))
            {
                Console.WriteLine("UDP multicast " + Group + ":" + Port + ", sender in " + pair.First + ", receiver in " + pair.Second);
                // Sender in the first namespace, receiver in the second: the UDP messages must
                // cross the veth link.
                Stream(pair, pair.Second, exe, "020 receive " + Port);
                // The receiver listens on another multicast port, so what it gets came over TCP.
                Console.WriteLine("TCP, sender and receiver in " + pair.First + ", receiver settings " + tcpConfig);
                // Both processes share the first namespace; the receiver listens on 5601 while the
                // sender multicasts to 5600.
                Stream(pair, pair.First, exe, $"020 --config \"{tcpConfig}\" receive {Port + 1}");
            }

            Console.WriteLine("CurveBuffer, 250 ms samples from t=1000 ms:");
            var buffer = new CurveBuffer(0, 250);
            // With 250 ms samples, 140 and 142 stand for 1000 and 1250 ms, so data at 2000 ms
            // leaves 1500 and 1750 ms between them.
            buffer.AddData(1000, new[] { 140.0, 142.0 });
            Console.WriteLine("  after 140,142 at 1000:  " + string.Join(", ", buffer.Samples));
            buffer.AddData(2000, new[] { 150.0, 151.0 });
            Console.WriteLine("  after 150,151 at 2000:  " + string.Join(", ", buffer.Samples) + "   (gap filled with the next value)");
            // 1100 ms lies between 140 at 1000 and 142 at 1250; a linear interpolation would give
            // 140 + 2 × 100/250 = 140.8.
            Console.WriteLine("  sample at 1100 ms: " + buffer.GetSample(1100) + "   (interpolated)");
            return 0;
        }

        private static void Stream(NetworkNamespacePair pair, string receiverNamespace, string exe, string receiverArgs)
        {
            // The sender starts first and keeps running until its standard input is closed below.
            Process sender = pair.StartMono(pair.First, exe, "020 send");
            Process receiver = pair.StartMono(receiverNamespace, exe, receiverArgs);
            string line;
            while ((line = receiver.StandardOutput.ReadLine()) != null) Console.WriteLine("  " + line);
            receiver.WaitForExit();
            // Closing the sender's input ends the ReadToEnd in its watcher thread, which sets stop
            // and ends the send loop.
            sender.StandardInput.Close();
            sender.WaitForExit();
        }

        private static int Send()
        {
            using (var sender = new CtgStreamingBase(Group, Port, false, null))
            {
                var stop = false;
                // A background thread, so it does not keep the process alive after Send returns.
                new Thread(() => { Console.In.ReadToEnd(); stop = true; }) { IsBackground = true }.Start();
                for (int i = 0; !stop; i++)
                {
                    // For i = 3 the message is "t=750 FHR=143 UA=10"; FHR cycles 140..144 and UA
                    // 10..12.
                    sender.Send(Encoding.ASCII.GetBytes($"t={i * 250} FHR={140 + i % 5} UA={10 + i % 3}"));
                    Thread.Sleep(250);
                }
            }
            return 0;
        }

        private static int Receive(int port)
        {
            using (var receiver = new CtgStreamingBase(Group, port, true, null))
            {
                // Bounded two ways: four messages received or 60 Receive calls, whichever comes
                // first; calls that return null count only as tries.
                for (int got = 0, tries = 0; got < 4 && tries < 60; tries++)
                {
                    byte[] message = receiver.Receive();
                    if (message == null) continue;
                    Console.WriteLine("received: " + Encoding.ASCII.GetString(message));
                    got++;
                }
            }
            return 0;
        }
    }
}
