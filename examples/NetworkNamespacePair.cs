using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace Examples
{
    /// <summary>
    /// Two network namespaces joined by a veth pair with link-local addresses 169.254.10.1 and
    /// 169.254.10.2 and a multicast route over the pair, so multicast between them never reaches
    /// the machine's real interfaces. Inside each namespace the host name resolves to that
    /// namespace's address (through /etc/netns/NAME/hosts, which `ip netns exec` puts in place of
    /// /etc/hosts). Removed again on Dispose. Needs root.
    /// </summary>
    public sealed class NetworkNamespacePair : IDisposable
    {
        public string First { get; }
        public string Second { get; }

        public NetworkNamespacePair(string prefix)
        {
            First = prefix + "1";
            Second = prefix + "2";
            Dispose();
            Ip($"netns add {First}");
            Ip($"netns add {Second}");
            Ip($"link add {prefix}a netns {First} type veth peer name {prefix}b netns {Second}");
            Ip($"-n {First} addr add 169.254.10.1/24 dev {prefix}a");
            Ip($"-n {Second} addr add 169.254.10.2/24 dev {prefix}b");
            foreach (var (ns, dev, address) in new[] { (First, prefix + "a", "169.254.10.1"), (Second, prefix + "b", "169.254.10.2") })
            {
                Directory.CreateDirectory("/etc/netns/" + ns);
                File.WriteAllText($"/etc/netns/{ns}/hosts", $"127.0.0.1 localhost\n{address} {Dns.GetHostName()}\n");
                Ip($"-n {ns} link set {dev} up");
                Ip($"-n {ns} link set lo up");
                // Without a multicast route an IPv4 group send finds no way out of the namespace.
                Ip($"-n {ns} route add 224.0.0.0/4 dev {dev}");
            }
        }

        /// <summary>Starts <c>mono exe args</c> inside the given namespace, with stdin/stdout piped.</summary>
        public Process StartMono(string ns, string exe, string args)
        {
            var info = new ProcessStartInfo("ip", $"netns exec {ns} mono \"{exe}\" {args}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            return Process.Start(info);
        }

        public void Dispose()
        {
            // Deleting a namespace deletes the veth pair with it.
            Run("ip", $"netns delete {First}");
            Run("ip", $"netns delete {Second}");
            foreach (var ns in new[] { First, Second })
            {
                if (Directory.Exists("/etc/netns/" + ns)) Directory.Delete("/etc/netns/" + ns, true);
            }
        }

        private static void Ip(string args)
        {
            if (Run("ip", args) != 0) throw new InvalidOperationException("ip " + args + " failed");
        }

        private static int Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardError = true }))
            {
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
