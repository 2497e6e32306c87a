/*
 * The same executable runs in three roles chosen by args[1]: orchestrator, "publish" and "browse".
 * The orchestrator starts the browser before the publisher, so it is listening when the first
 * announcement goes out. It relays each child's output on its own thread with a name prefix. It
 * ends the browser by closing its standard input, which the browser's Console.In.ReadToEnd waits
 * for. The publisher's steps are 3 s apart, so it runs for about 6 s.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Telravio.Mdns;

namespace Examples
{
    /// <summary>
    /// 015 Telravio.Mdns: publishes "_ctgserver._tcp" with the TXT record ver=1 in one network
    /// namespace and browses for it in another (both made here and removed after, so no multicast
    /// leaves the machine); changes the TXT record, then unpublishes. The browser prints what it
    /// sees: added, changed, removed. Needs root.
    /// </summary>
    static class MdnsExample
    {
        public static int Run(string[] args)
        {
            if (args.Length > 1 && args[1] == "publish") return Publish();
            if (args.Length > 1 && args[1] == "browse") return Browse();

            string exe = typeof(MdnsExample).Assembly.Location;
            using (var pair = new NetworkNamespacePair("exmdns"))
            {
                // Started before the publisher so the first announcement can be seen.
                Process browser = pair.StartMono(pair.Second, exe, "015 browse");
                Process publisher = pair.StartMono(pair.First, exe, "015 publish");
                // These threads end by themselves when the child's output closes.
                new Thread(() => Relay("publisher", publisher)).Start();
                new Thread(() => Relay("browser", browser)).Start();
                // Waits up to 30 s, well beyond the publisher's roughly 6 s of sleeps.
                publisher.WaitForExit(30000);
                // A 2 s pause so the browser can report the removal before its input is closed.
                Thread.Sleep(2000);
                browser.StandardInput.Close();
                browser.WaitForExit(10000);
            }
            return 0;
        }

        private static void Relay(string name, Process process)
        {
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null) Console.WriteLine($"[{name}] {line}");
        }

        private static int Publish()
        {
            var txt = new Dictionary<string, string> { ["ver"] = "1" };
            // Advertised on port 5500 with an instance name built from "CT".
            using (var publisher = TelravioMdnsFactory.CreatePublisher("_ctgserver._tcp", TelravioMdnsFactory.BuildInstanceName("CT"), 5500, txt))
            {
                publisher.Publish();
                Console.WriteLine("published, txt ver=1");
                Thread.Sleep(3000);
                // Changed after Publish, so the browser sees it as a change rather than a new
                // service.
                publisher.SetRecord("ver", "2");
                Console.WriteLine("txt ver=2");
                Thread.Sleep(3000);
                publisher.Unpublish();
                Console.WriteLine("unpublished");
            }
            return 0;
        }

        private static int Browse()
        {
            using (var browser = TelravioMdnsFactory.CreateBrowser())
            {
                // All three handlers are attached before Start, so no event from the first scan is
                // lost.
                browser.ServiceAdded += (s, e) => Console.WriteLine($"added {e.ServiceName} at {e.Service.HostName}:{e.Service.Port} {string.Join(",", e.Service.Addresses)} ver={e.Service.GetTxtValue("ver")}");
                browser.ServiceChanged += (s, e) => Console.WriteLine($"changed {e.ServiceName} ver={e.Service.GetTxtValue("ver")}");
                browser.ServiceRemoved += (s, name) => Console.WriteLine($"removed {name}");
                browser.Start(new[] { "_ctgserver._tcp" });
                Console.WriteLine("browsing _ctgserver._tcp");
                // Blocks until the orchestrator closes this process's standard input.
                Console.In.ReadToEnd();
            }
            return 0;
        }
    }
}
