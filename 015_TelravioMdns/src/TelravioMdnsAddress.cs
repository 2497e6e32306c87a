using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Telravio.Mdns
{
    /// <summary>
    /// IP address for a mDNS service. May have multiple addresses from different interfaces.
    /// The list is maintained in order of the ability to reach the service from this computer.
    /// </summary>
    public class TelravioMdnsAddress : IComparable<TelravioMdnsAddress>
    {
        // Lower rank means better to connect.
        private const int RankLoopback = 0;
        private const int RankWired = 1;
        private const int RankWireless = 2;
        private const int RankNoLocalAdapter = 3;

        public static readonly TimeSpan DefaultTimeToLive = TimeSpan.FromMinutes(2);

        public IPAddress IPAddress { get; }
        public int InterfaceIndex { get; }
        public NetworkInterface NetworkInterface { get; }
        public bool HasNoLocalAdapter { get; }

        /// <summary>
        /// Wall-clock time when the address was most recently observed via mDNS.
        /// </summary>
        public DateTime LastObserved { get; set; }

        /// <summary>
        /// TTL as advertised on the mDNS record. Defaults to <see cref="DefaultTimeToLive"/>
        /// when not provided or non-positive.
        /// </summary>
        public TimeSpan TimeToLive { get; }

        /// <summary>
        /// Wall-clock time at which this address should be treated as no longer
        /// reachable, computed from <see cref="LastObserved"/> and <see cref="TimeToLive"/>.
        /// </summary>
        public DateTime ExpiresAt => LastObserved + TimeToLive;

        public TelravioMdnsAddress(IPAddress ipAddress, NetworkInterface networkInterface, int interfaceIndex, TimeSpan? timeToLive = null, bool hasNoLocalAdapter = false)
        {
            IPAddress = ipAddress;
            NetworkInterface = networkInterface;
            InterfaceIndex = interfaceIndex;
            HasNoLocalAdapter = hasNoLocalAdapter;
            // UTC is used so that ExpiresAt can be compared against the utcNow passed to
            // RemoveExpiredAddresses.
            LastObserved = DateTime.UtcNow;
            // A zero or negative TTL falls back to the two-minute default, so ExpiresAt is always
            // later than LastObserved.
            TimeToLive = (timeToLive.HasValue && timeToLive.Value > TimeSpan.Zero)
                ? timeToLive.Value
                : DefaultTimeToLive;
        }

        public override string ToString()
        {
            return IPAddress.ToString();
        }

        /// <summary>
        /// Addresses sort by reachability rank first (loopback 0, wired 1, wireless 2, no local
        /// adapter 3), then by raw address bytes so the order is total and stable.
        /// </summary>
        public int CompareTo(TelravioMdnsAddress other)
        {
            // A null other sorts after this instance, so non-null addresses always come first.
            if (other == null)
            {
                return -1;
            }

            int rank = ReachabilityRank();
            int otherRank = other.ReachabilityRank();

            if (rank != otherRank)
            {
                return rank.CompareTo(otherRank);
            }

            return CompareAddressBytes(IPAddress, other.IPAddress);
        }

        private int ReachabilityRank()
        {
            // Compared as text against the IPv4 loopback only, so an IPv6 loopback address falls
            // through to the adapter checks below.
            if (IPAddress.ToString() == IPAddress.Loopback.ToString())
            {
                return RankLoopback;
            }

            // Checked before the adapter type, so an address flagged as having no local adapter
            // ranks last even when a network interface is set.
            if (HasNoLocalAdapter)
            {
                return RankNoLocalAdapter;
            }

            // A null network interface is treated as wired.
            if (NetworkInterface != null &&
                NetworkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
            {
                return RankWireless;
            }

            return RankWired;
        }

        private static int CompareAddressBytes(IPAddress left, IPAddress right)
        {
            byte[] a = left.GetAddressBytes();
            byte[] b = right.GetAddressBytes();

            // Shorter addresses sort first, so every IPv4 address (4 bytes) comes before any IPv6
            // address (16 bytes).
            if (a.Length != b.Length)
            {
                return a.Length.CompareTo(b.Length);
            }

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }

            return 0;
        }
    }
}
