using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CtgStreaming;

// Test peer run inside a network namespace. "send <group> <port>" streams "ctg N" messages until
// stdin closes; "receive <group> <port> <count> [wait ms]" prints the first count messages it gets,
// reading only after the wait.
// "dispose <group> <port>" disposes a sender, waits for stdin to close, then says whether a UDP
// socket of this namespace is still bound to the port.
// "--config FILE ..." runs the rest in an application domain whose app settings come from FILE
// (e.g. useTcpForEFM).
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args[0] == "--config")
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = args[1] };
            return AppDomain.CreateDomain("peer", null, setup).ExecuteAssembly(typeof(Program).Assembly.Location, args.Skip(2).ToArray());
        }

        int port = int.Parse(args[2]);
        if (args[0] == "dispose")
        {
            new CtgStreamingBase(args[1], port, false, null).Dispose();
            Console.WriteLine("disposed");
            Console.In.ReadToEnd();
            Thread.Sleep(2000);
            Console.WriteLine(File.ReadAllText("/proc/net/udp").Contains($":{port:X4} ") ? "port in use" : "port free");
            return 0;
        }
        if (args[0] == "send")
        {
            using (var sender = new CtgStreamingBase(args[1], port, false, null))
            {
                var stop = false;
                new Thread(() => { Console.In.ReadToEnd(); stop = true; }) { IsBackground = true }.Start();
                for (int i = 0; !stop; i++)
                {
                    sender.Send(Encoding.ASCII.GetBytes("ctg " + i));
                    Thread.Sleep(100);
                }
            }
            return 0;
        }

        using (var receiver = new CtgStreamingBase(args[1], port, true, null))
        {
            if (args.Length > 4) Thread.Sleep(int.Parse(args[4]));
            for (int got = 0, tries = 0; got < int.Parse(args[3]) && tries < 300; tries++)
            {
                var message = receiver.Receive();
                if (message == null) continue;
                Console.WriteLine(Encoding.ASCII.GetString(message));
                got++;
            }
        }
        return 0;
    }
}
