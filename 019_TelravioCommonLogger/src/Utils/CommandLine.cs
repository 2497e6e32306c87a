/*
 * Exposes the process's command-line arguments both as the array from
 * Environment.GetCommandLineArgs and as one space-joined string.
 */
using System;

namespace Telravio.Common.Logger.Utils
{
    public class CommandLine : ICommandLine
    {
        public string Cmd => string.Join(" ", GetCommandLineArgs());

        public string[] GetCommandLineArgs()
        {
            return Environment.GetCommandLineArgs();
        }
    }
}
