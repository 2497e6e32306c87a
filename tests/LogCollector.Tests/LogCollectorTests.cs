/*
 * Starts the built LogCollector.exe as a child process. XDG_CONFIG_HOME points at a temporary
 * folder, so the program's app data folder holds the log that the test wrote. The test then opens
 * the zip it produced, checks the renamed log entry and the VERSIONS folder, and checks that an
 * invalid -show value fails without creating its output folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

public class LogCollectorTests
{
    /// <summary>Runs LogCollector.exe (under mono when the tests do) with its app data folder in configHome.</summary>
    private static int Run(string configHome, params string[] args)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCollector.exe");
        // The Mono.Runtime type exists only under Mono. In that case the exe path becomes the
        // first argument to mono instead of being started directly.
        bool mono = Type.GetType("Mono.Runtime") != null;
        var info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? exe + " " : "") + string.Join(" ", args))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        info.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
        using (var process = Process.Start(info))
        {
            // Both redirected streams are read to the end before WaitForExit, so the child is not
            // left writing into a pipe that nobody reads.
            process.StandardOutput.ReadToEnd();
            process.StandardError.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode;
        }
    }

    [Fact]
    public void CollectsLogsIntoTheGivenZip()
    {
        string dir = Path.Combine(Path.GetTempPath(), "LogCollectorTests" + Guid.NewGuid().ToString("N"));
        string logs = Path.Combine(dir, "config", "Zalrevel Network Configuration", "Logs");
        Directory.CreateDirectory(logs);
        File.WriteAllText(Path.Combine(logs, "net.log"), "line");
        try
        {
            Assert.Equal(0, Run(Path.Combine(dir, "config"), "-folder:" + Path.Combine(dir, "out"), "-file:r.zip", "-show:false"));
            using (var zip = ZipFile.OpenRead(Path.Combine(dir, "out", "r.zip")))
            {
                // Backslashes are turned into slashes so the entry names compare the same
                // whichever separator the zip used.
                Assert.Contains("APPLICATIONS/3GClient_net.log", zip.Entries.Select(e => e.FullName.Replace('\\', '/')));
                Assert.Contains("VERSIONS/", zip.Entries.Select(e => e.FullName.Replace('\\', '/')));
            }

            // "maybe" is not accepted for -show. The run must exit non-zero and leave no output
            // folder behind.
            Assert.NotEqual(0, Run(Path.Combine(dir, "config"), "-folder:" + Path.Combine(dir, "bad"), "-show:maybe"));
            Assert.False(Directory.Exists(Path.Combine(dir, "bad")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
