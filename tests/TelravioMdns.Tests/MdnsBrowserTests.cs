/*
 * Runs the MdnsPeer.exe helper under mono inside network namespaces made by NetworkNamespacePair
 * and checks what it prints. The peer writes status lines such as "published" or "added ..." to
 * standard output and diagnostics to standard error, and an empty line on its standard input makes
 * a publisher withdraw its service. ReadLineWithin keeps a test from blocking forever on a peer
 * that prints nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Examples;
using Xunit;

namespace TelravioMdns.Tests
{
    public class MdnsBrowserTests
    {
        private static string ReadLineWithin(Process process, int seconds)
        {
            // The read task is left running on timeout; null then stands for no line within the
            // limit, and the following assertion fails on it.
            var line = process.StandardOutput.ReadLineAsync();
            return line.Wait(TimeSpan.FromSeconds(seconds)) ? line.Result : null;
        }

        [Fact]
        public void FallbackEndpointIsCreatedOnceWhenNoInterfaceHasAnAddress()
        {
            var peer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MdnsPeer.exe");
            using (var pair = new NetworkNamespacePair("tmdnf"))
            {
                // Flushing all addresses and disabling IPv6 leaves interface tmdnfa in the first
                // namespace with no address at all, the case in which the peer falls back.
                Process.Start("ip", $"-n {pair.First} addr flush dev tmdnfa").WaitForExit();
                Process.Start("ip", $"netns exec {pair.First} sysctl -qw net.ipv6.conf.tmdnfa.disable_ipv6=1").WaitForExit();
                var info = new ProcessStartInfo("ip", $"netns exec {pair.First} mono \"{peer}\" publish _ctgserver._tcp inst1 5021")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                using (var publisher = Process.Start(info))
                {
                    // Standard error is drained asynchronously from the start so the peer cannot
                    // stall on a full pipe; the whole log is available once the process has
                    // exited.
                    var log = publisher.StandardError.ReadToEndAsync();
                    Assert.Equal("published", ReadLineWithin(publisher, 30));
                    // The publisher keeps running for five seconds, so a fallback made again on
                    // later sends would show up as a second log line and fail the single-match
                    // check.
                    Thread.Sleep(5000);
                    publisher.StandardInput.WriteLine();
                    if (!publisher.WaitForExit(20000)) publisher.Kill();
                    Assert.Single(Regex.Matches(log.Result, "falling back to an unfiltered endpoint"));
                }
            }
        }

        [Fact]
        public void BrowserSeesPublishedServiceAppearAndGo()
        {
            var peer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MdnsPeer.exe");
            using (var pair = new NetworkNamespacePair("tmdns"))
            {
                // Browser and publisher run in different namespaces, so the announcement must
                // cross from one to the other.
                var browser = pair.StartMono(pair.Second, peer, "browse _ctgserver._tcp");
                var publisher = pair.StartMono(pair.First, peer, "publish _ctgserver._tcp inst1 5021 ver=7");
                try
                {
                    Assert.Equal("published", ReadLineWithin(publisher, 30));
                    Assert.Equal("added inst1._ctgserver._tcp.local 5021 ver=7", ReadLineWithin(browser, 30));

                    publisher.StandardInput.WriteLine();
                    Assert.Equal("unpublished", ReadLineWithin(publisher, 30));
                    string line;
                    // Lines starting with "changed" may arrive before the removal and are skipped;
                    // a timeout ends the loop with null and fails the assertion.
                    do { line = ReadLineWithin(browser, 30); } while (line != null && line.StartsWith("changed"));
                    Assert.Equal("removed inst1._ctgserver._tcp.local", line);
                }
                finally
                {
                    foreach (var p in new[] { browser, publisher })
                    {
                        // Closing standard input asks each peer to stop; one still running after
                        // ten seconds is killed, and errors from processes that already ended are
                        // ignored.
                        try { p.StandardInput.Close(); if (!p.WaitForExit(10000)) p.Kill(); } catch { }
                    }
                }
            }
        }
    }
}
