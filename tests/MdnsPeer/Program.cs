/*
 * Runs as a child process of the mDNS tests. Only the status lines go to stdout, and the library's
 * LogEvent output goes to stderr, so a harness that reads stdout sees one line for each step or
 * service change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telravio.Mdns;

// Test peer run inside a network namespace: "publish <type> <instance> <port> [key=value...]"
// publishes until a line arrives on stdin; "browse <type>" prints added/changed/removed lines
// until stdin closes.
internal static class Program
{
    private static void Main(string[] args)
    {
        // args[0] is read without a length check, so at least one argument is required; any first
        // word other than "publish" browses.
        if (args[0] == "publish")
        {
            // Each argument after the port is split at '=', and only the first two parts are kept.
            // A repeated key makes ToDictionary throw.
            var txt = args.Skip(4).Select(a => a.Split('=')).ToDictionary(p => p[0], p => p[1]);
            using (var publisher = TelravioMdnsFactory.CreatePublisher(args[1], args[2], int.Parse(args[3]), txt))
            {
                publisher.LogEvent += Console.Error.WriteLine;
                publisher.Publish();
                Console.WriteLine("published");
                // Waits for a line. ReadLine also returns at end of input, so closing stdin
                // unpublishes too.
                Console.ReadLine();
                publisher.Unpublish();
                Console.WriteLine("unpublished");
            }
            return;
        }

        using (var browser = TelravioMdnsFactory.CreateBrowser())
        {
            browser.ServiceAdded += (s, e) => Console.WriteLine($"added {e.ServiceName} {e.Service.Port} ver={e.Service.GetTxtValue("ver")}");
            browser.ServiceChanged += (s, e) => Console.WriteLine($"changed {e.ServiceName} ver={e.Service.GetTxtValue("ver")}");
            browser.ServiceRemoved += (s, name) => Console.WriteLine($"removed {name}");
            browser.LogEvent += Console.Error.WriteLine;
            // Browses only the single service type given as the second argument.
            browser.Start(new[] { args[1] });
            // When a line arrives or stdin closes, the browser is disposed and the program exits.
            Console.ReadLine();
        }
    }
}
