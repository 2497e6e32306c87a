/*
 * Dispatches on args[0] to one example's Run, passing the whole array, so each example finds its
 * own code at args[0] and its options from args[1] on; Run's result is the exit code.
 */
using System;

namespace Examples
{
    /// <summary>
    /// One example per library part, chosen by the first argument: Examples.exe PART [args].
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // With no arguments the empty string falls through to the usage text and exit code 1.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "010": return UpdaterExample.Run(args);
                case "018": return LannoroExample.Run(args);
                case "005": return ScenarioCloudExample.Run(args);
                case "014": return CtgEditorExample.Run(args);
                case "015": return MdnsExample.Run(args);
                case "020": return CtgStreamingExample.Run(args);
                default:
                    Console.WriteLine("Usage: Examples.exe PART   (PART: 005, 010, 014, 015, 018, 020)");
                    return 1;
            }
        }
    }
}
