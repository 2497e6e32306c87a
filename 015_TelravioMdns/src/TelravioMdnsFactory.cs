/*
 * Creates browsers and publishers backed by the Makaretu-based implementations, builds mDNS
 * instance names of the form host;code;pid, and finds the network interfaces that can publish. An
 * interface can publish when it is up and has unicast addresses that the Makaretu MulticastService
 * also reports. PublishableInterface pairs such an interface with those matching addresses. Its
 * ordinal-sorted signature lets a caller compare two scans and spot address changes. The host-name
 * helpers resolve "localhost" through DNS, and GetLocalHostLabel keeps only the first label of
 * that name.
 */
using Telravio.Mdns.Makaretu;
using Makaretu.Dns;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Telravio.Mdns
{
    /// <summary>
    /// Network interface together with the unicast IP addresses it publishes on.
    /// </summary>
    public sealed class PublishableInterface
    {
        public NetworkInterface NetworkInterface { get; }
        public List<IPAddress> Addresses { get; }

        /// <summary>
        /// The list reference is stored as given, so AddressSignature reflects any later changes
        /// the caller makes to that list.
        /// </summary>
        public PublishableInterface(NetworkInterface networkInterface, List<IPAddress> addresses)
        {
            NetworkInterface = networkInterface;
            Addresses = addresses;
        }

        /// <summary>Stable identifier of the underlying NIC.</summary>
        public string Id => NetworkInterface.Id;

        /// <summary>Sorted IP set, used to detect address changes.</summary>
        public string AddressSignature
        {
            get
            {
                var sorted = Addresses.Select(a => a.ToString()).ToList();
                sorted.Sort(StringComparer.Ordinal);
                return string.Join(",", sorted.ToArray());
            }
        }
    }

    public static class TelravioMdnsFactory
    {
        public static ITelravioMdnsBrowser CreateBrowser()
        {
            return new MakaretuMdnsBrowser();
        }

        /// <summary>
        /// The publisher constructor takes the instance name first, so the two strings are passed
        /// in the opposite order to this method's parameters.
        /// </summary>
        public static ITelravioMdnsPublisher CreatePublisher(string serviceType, string instanceName, int port = 80, IDictionary<string, string> txtRecords = null)
        {
            return new MakaretuMdnsPublisher(instanceName, serviceType, port, txtRecords);
        }

        /// <summary>
        /// Builds an instance name: <c>{host};{processCode};{pid}</c>.
        /// </summary>
        public static string BuildInstanceName(string processCode = null)
        {
            string hostName = GetLocalHostName();
            Process currentProcess = Process.GetCurrentProcess();

            // The process name is mapped only when no code is supplied. Three exact names get
            // fixed two-letter codes, names with the simulator update service prefix get "US", and
            // any other name is used unchanged.
            if (processCode == null)
            {
                switch (currentProcess.ProcessName)
                {
                    case "VoiceConferenceApplication" : processCode = "VC"; break;
                    case "ri_app"                     : processCode = "SE"; break;
                    case "CtgServer"                  : processCode = "CT"; break;
                    default:
                        processCode = currentProcess.ProcessName.StartsWith("TELRAVIOSimulatorUpdateService")
                            ? "US"
                            : currentProcess.ProcessName;
                        break;
                }
            }

            // For example, process "ri_app" with pid 4242 on host "lab1" gives "lab1;SE;4242".
            // TelravioMdnsService.HostNameWithoutDomain cuts at the first ';' to get the host
            // back.
            return $"{hostName};{processCode};{currentProcess.Id}";
        }

        public static string GetLocalHostName()
        {
            // The name comes from resolving "localhost" through the system resolver, so it may be
            // fully qualified and contain dots.
            return Dns.GetHostEntry("localhost").HostName;
        }

        /// <summary>
        /// First label of the local host name.
        /// </summary>
        public static string GetLocalHostLabel()
        {
            var hostName = GetLocalHostName();
            // Because the test is dot > 0, a name with no dot or one starting with '.' is returned
            // whole; "pc1.lab.local" gives "pc1".
            int dot = hostName.IndexOf('.');
            return dot > 0 ? hostName.Substring(0, dot) : hostName;
        }

        /// <summary>
        /// Operationally-Up NICs that have at least one unicast IP also configured on the
        /// mDNS multicast service.
        /// </summary>
        public static List<PublishableInterface> GetPublishableInterfaces()
        {
            // The set uses IPAddress equality, so each unicast address below is matched by value
            // against the multicast service's addresses.
            var multicastIPs = new HashSet<IPAddress>(MulticastService.GetIPAddresses());
            var result = new List<PublishableInterface>();

            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }

                var candidates = new List<IPAddress>();
                // Reading IP properties can fail for some adapters; such an interface is skipped
                // instead of aborting the whole scan.
                try
                {
                    foreach (var unicast in nic.GetIPProperties().UnicastAddresses)
                    {
                        if (multicastIPs.Contains(unicast.Address))
                        {
                            candidates.Add(unicast.Address);
                        }
                    }
                }
                catch
                {
                    continue;
                }

                // Interfaces with no matching address are left out, so every returned entry has at
                // least one address.
                if (candidates.Count == 0)
                {
                    continue;
                }

                result.Add(new PublishableInterface(nic, candidates));
            }

            return result;
        }
    }
}
