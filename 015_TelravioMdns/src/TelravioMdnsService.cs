/*
 * Holds one discovered service: its name, host, port, case-insensitive TXT records and its
 * addresses. New addresses are sorted in by TelravioMdnsAddress.CompareTo, which ranks loopback
 * first, then wired, then wireless, then no local adapter, and breaks ties by address bytes.
 * AddOrUpdateAddress and RemoveExpiredAddresses change the list, while callers only get a
 * read-only view of it. The copy constructor makes a new TXT dictionary but shares the same
 * address objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telravio.Mdns
{
    public class TelravioMdnsService
    {
        private readonly List<TelravioMdnsAddress> _addresses = new List<TelravioMdnsAddress>();

        public string FullName { get; set; }
        public string HostName { get; set; }
        public int Port { get; set; }
        /// <summary>
        /// The keys ignore case, so GetTxtValue("Version") also finds a record stored as "version".
        /// </summary>
        public Dictionary<string, string> TxtRecords { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public IReadOnlyList<TelravioMdnsAddress> Addresses => _addresses;

        /// <summary>
        /// Hostname cut at the first '.' or ';', for easier comparisons.
        /// </summary>
        public string HostNameWithoutDomain
        {
            get
            {
                if (HostName == null) return null;

                // The cut happens at whichever of the first '.' or ';' comes earlier;
                // "pc1.lab;VC;42" gives "pc1". A separator at index 0 is ignored.
                int end = HostName.Length;
                int dot = HostName.IndexOf('.');
                if (dot > 0 && dot < end) end = dot;
                int semicolon = HostName.IndexOf(';');
                if (semicolon > 0 && semicolon < end) end = semicolon;

                return end < HostName.Length ? HostName.Substring(0, end) : HostName;
            }
        }

        public TelravioMdnsService() { }

        /// <summary>
        /// A null source leaves a default, empty service. TxtRecords gets a fresh dictionary, but
        /// the address entries are the same instances as in the source.
        /// </summary>
        public TelravioMdnsService(TelravioMdnsService other)
        {
            if (other == null) return;

            FullName = other.FullName;
            HostName = other.HostName;
            Port = other.Port;
            TxtRecords = new Dictionary<string, string>(other.TxtRecords, StringComparer.OrdinalIgnoreCase);
            _addresses.AddRange(other._addresses);
        }

        public void AddOrUpdateAddress(TelravioMdnsAddress address)
        {
            for (int i = 0; i < _addresses.Count; i++)
            {
                // Addresses are matched only by IP. A match replaces the entry in its current
                // slot, taking on the new observation time and TTL.
                if (_addresses[i].IPAddress.Equals(address.IPAddress))
                {
                    _addresses[i] = address;
                    return;
                }
            }

            // New addresses are appended and then the whole list is re-sorted by reachability
            // rank.
            _addresses.Add(address);
            _addresses.Sort();
        }

        /// <summary>
        /// Drops addresses whose <see cref="TelravioMdnsAddress.ExpiresAt"/> is in the past.
        /// </summary>
        /// <returns>True if at least one address was removed; false otherwise.</returns>
        public bool RemoveExpiredAddresses(DateTime utcNow)
        {
            if (_addresses.Count <= 1)
            {
                // Single-address services are left alone: there's nothing to fall back to.
                return false;
            }

            // The comparison is strict, so an address expires at exactly ExpiresAt. Observed at
            // 10:00:00 with the default two-minute TTL, it is dropped when utcNow is 10:02:00.
            var live = _addresses.Where(a => a.ExpiresAt > utcNow).ToList();
            if (live.Count == _addresses.Count)
            {
                return false;
            }

            // This keeps a service with two or more addresses from ever becoming empty here, and
            // the method still returns true in this case.
            if (live.Count == 0)
            {
                // Nothing fresh left — keep the most recently observed one.
                live.Add(_addresses.OrderByDescending(a => a.LastObserved).First());
            }

            _addresses.Clear();
            _addresses.AddRange(live);
            _addresses.Sort();
            return true;
        }

        public string GetTxtValue(string key)
        {
            // A missing key yields an empty string, never null.
            return TxtRecords.TryGetValue(key, out var value) ? value : string.Empty;
        }

        /// <summary>
        /// Two nulls count as equal. Key lookup uses b's comparer, while values are compared with
        /// string == and so are case-sensitive.
        /// </summary>
        public static bool TxtDictionaryEqual(Dictionary<string, string> a, Dictionary<string, string> b)
        {
            if (a == null && b == null) return true;
            if (a == null || b == null) return false;
            if (a.Count != b.Count) return false;

            foreach (var kvp in a)
            {
                if (!b.TryGetValue(kvp.Key, out var bv) || kvp.Value != bv)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
