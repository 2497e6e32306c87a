using System;
using System.Diagnostics;
using TELRAVIO.ScenarioCloud;

namespace Examples
{
    /// <summary>
    /// 005 ScenarioCloud client: builds the API client and asks it for the organisations, with
    /// its log on the console. The base path, the endpoint paths and the setting names come from
    /// the hidden string table App.Text.StringTable, whose text is not in these sources, so the
    /// call ends in the client's own error handling (logged error, no result).
    /// </summary>
    static class ScenarioCloudExample
    {
        public static int Run(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            var api = new API();
            Console.WriteLine($"Base path: \"{api.BasePath}\"");
            var organisations = api.GetCollectionsSimplified().Result;
            Console.WriteLine($"Organisations: {(organisations == null ? "none" : "read")}, status {api.ApiException.StatusCode}");
            return 0;
        }
    }
}
