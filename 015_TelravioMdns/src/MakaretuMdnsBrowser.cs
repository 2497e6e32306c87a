/*
 * Browses DNS-SD services over mDNS. Start normalises the service types, creates one
 * MulticastService, subscribes to its answers and sends PTR queries. ApplyAnswer folds each answer
 * message into _entries under the lock in a fixed order: PTR, then SRV, TXT and address records.
 * It collects added, changed and removed services and raises them only after the lock is released.
 * A one-second timer expires SRV records and addresses and re-sends the queries every 30 seconds.
 * Stop swaps _mdns to null, and every handler treats that as the sign to do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Makaretu.Dns;

namespace Telravio.Mdns.Makaretu
{
    /// <summary>
    /// Browses for service instances of the given types on every interface of one multicast
    /// service. A service is reported as added once its SRV record (host and port) is known,
    /// changed when its host, port, TXT records or address set change, and removed on a goodbye
    /// (TTL 0) or when its SRV record expires. All state is guarded by _lock; events are raised
    /// outside it.
    /// </summary>
    internal sealed class MakaretuMdnsBrowser : ITelravioMdnsBrowser
    {
        public event EventHandler<TelravioMdnsServiceEventArgs> ServiceAdded;
        public event EventHandler<TelravioMdnsServiceEventArgs> ServiceChanged;
        /// <summary>
        /// Carries only the full instance name, because the entry is already gone when this is
        /// raised.
        /// </summary>
        public event EventHandler<string> ServiceRemoved;
        public event Action<string> LogEvent;

        private const int SweepIntervalMs = 1000;
        /// <summary>
        /// Checked only on each sweep, so the real gap between query rounds can reach about 31
        /// seconds.
        /// </summary>
        private const int RequeryIntervalMs = 30000;

        private readonly object _lock = new object();
        /// <summary>
        /// Keyed by instance full name, the PTR target. An entry exists from its first PTR, but it
        /// counts as a service only once Announced is set.
        /// </summary>
        private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);
        private readonly List<DomainName> _serviceTypes = new List<DomainName>();
        private MulticastService _mdns;
        private Timer _timer;
        /// <summary>
        /// Set by every SendQueries call, whether it comes from Start, interface discovery or the
        /// sweep.
        /// </summary>
        private DateTime _lastQueryUtc;

        public IReadOnlyDictionary<string, TelravioMdnsService> Services
        {
            get
            {
                lock (_lock)
                {
                    // Builds a new dictionary on every call and lists only announced entries.
                    // Instances still waiting for their SRV record are left out.
                    return _entries.Values.Where(e => e.Announced)
                        .ToDictionary(e => e.Service.FullName, e => new TelravioMdnsService(e.Service), StringComparer.OrdinalIgnoreCase);
                }
            }
        }

        public void Start(IEnumerable<string> serviceTypes)
        {
            lock (_lock)
            {
                // A second Start returns here before the queries are sent, and its service types
                // are ignored.
                if (_mdns != null) return;

                _serviceTypes.Clear();
                foreach (var type in serviceTypes)
                {
                    var name = type.TrimEnd('.');
                    // For example, "_http._tcp." becomes "_http._tcp.local". A name that already
                    // ends in ".LOCAL" is kept as it is, because the suffix test ignores case.
                    _serviceTypes.Add(new DomainName(name.EndsWith(".local", StringComparison.OrdinalIgnoreCase) ? name : name + ".local"));
                }

                _mdns = new MulticastService();
                _mdns.AnswerReceived += OnAnswerReceived;
                _mdns.NetworkInterfaceDiscovered += OnNetworkInterfaceDiscovered;
                _mdns.Start();
                // The first sweep runs one second after Start.
                _timer = new Timer(OnSweep, null, SweepIntervalMs, SweepIntervalMs);
                Log("Browsing for " + string.Join(", ", _serviceTypes.Select(t => t.ToString()).ToArray()));
            }

            // Sent after the lock is released; SendQueries takes the lock only to read the service
            // and type list.
            SendQueries();
        }

        public void Stop()
        {
            MulticastService mdns;
            lock (_lock)
            {
                mdns = _mdns;
                if (mdns == null) return;
                _mdns = null;
                _timer.Dispose();
                _timer = null;
                // Known services are dropped without ServiceRemoved events, so subscribers get no
                // removal for them.
                _entries.Clear();
            }

            try
            {
                // Handlers are unhooked before Stop, so late answers are not delivered. Any
                // failure is only logged, and "Stopped browsing" is still written.
                mdns.AnswerReceived -= OnAnswerReceived;
                mdns.NetworkInterfaceDiscovered -= OnNetworkInterfaceDiscovered;
                mdns.Stop();
                mdns.Dispose();
            }
            catch (Exception ex)
            {
                Log("Stop failed: " + ex.Message);
            }
            Log("Stopped browsing");
        }

        public void Dispose()
        {
            // Repeated calls are harmless, because Stop returns at once when _mdns is already
            // null.
            Stop();
        }

        private void OnNetworkInterfaceDiscovered(object sender, NetworkInterfaceEventArgs e)
        {
            // A newly found interface gets a fresh PTR query round for every service type.
            SendQueries();
        }

        private void SendQueries()
        {
            MulticastService mdns;
            DomainName[] types;
            lock (_lock)
            {
                mdns = _mdns;
                types = _serviceTypes.ToArray();
                _lastQueryUtc = DateTime.UtcNow;
            }
            // State is copied under the lock and sent outside it. _lastQueryUtc still moves
            // forward when stopped.
            if (mdns == null) return;

            foreach (var type in types)
            {
                // Each type is queried on its own, so one failing send does not stop the others.
                try { mdns.SendQuery(type, DnsClass.IN, DnsType.PTR); }
                catch (Exception ex) { Log("Query failed: " + ex.Message); }
            }
        }

        private void OnAnswerReceived(object sender, MessageEventArgs e)
        {
            try
            {
                // Any exception from one message is logged and the message is dropped. Changes
                // already made to entries before the exception stay in place, but no events are
                // raised for them.
                ApplyAnswer(e.Message);
            }
            catch (Exception ex)
            {
                Log("Could not apply an answer: " + ex.Message);
            }
        }

        private void ApplyAnswer(Message message)
        {
            var added = new List<TelravioMdnsService>();
            var changed = new List<TelravioMdnsService>();
            var removed = new List<string>();
            var now = DateTime.UtcNow;
            // Answers and additional records are treated alike, so a service is learned from
            // whichever section carries it.
            var records = message.Answers.Concat(message.AdditionalRecords).ToList();

            lock (_lock)
            {
                // Answers that arrive after Stop are ignored.
                if (_mdns == null) return;
                // Maps each entry seen in this message to its state before the message, to decide
                // later whether it is added or changed.
                var touched = new Dictionary<Entry, Snapshot>();

                foreach (var ptr in records.OfType<PTRRecord>())
                {
                    // Only PTR records whose owner name equals a browsed type count, using
                    // DomainName equality.
                    if (!_serviceTypes.Any(t => t == ptr.Name)) continue;
                    var key = ptr.DomainName.ToString();
                    if (ptr.TTL == TimeSpan.Zero)
                    {
                        // A PTR goodbye removes the entry. Its SRV, TXT and address records in the
                        // same message are then skipped, because those loops need an existing
                        // entry.
                        RemoveEntry(key, removed);
                        continue;
                    }
                    if (!_entries.TryGetValue(key, out var entry))
                    {
                        entry = new Entry { Service = new TelravioMdnsService { FullName = key } };
                        _entries.Add(key, entry);
                    }
                    Touch(touched, entry);
                }

                // This runs after the PTR loop, so an SRV record for an instance first named in
                // the same message finds its entry. An SRV record for an unknown instance is
                // ignored.
                foreach (var srv in records.OfType<SRVRecord>())
                {
                    var key = srv.Name.ToString();
                    if (!_entries.TryGetValue(key, out var entry)) continue;
                    if (srv.TTL == TimeSpan.Zero)
                    {
                        RemoveEntry(key, removed);
                        continue;
                    }
                    Touch(touched, entry);
                    entry.Service.HostName = srv.Target.ToString();
                    entry.Service.Port = srv.Port;
                    // For example, a TTL of 120 s sets expiry to now plus 120 s. The sweep removes
                    // the entry then, unless a newer SRV record pushes the time back.
                    entry.SrvExpiresAt = now + srv.TTL;
                }

                foreach (var txt in records.OfType<TXTRecord>())
                {
                    // TXT goodbyes are ignored, so the last TXT values stay until new ones arrive.
                    if (!_entries.TryGetValue(txt.Name.ToString(), out var entry) || txt.TTL == TimeSpan.Zero) continue;
                    Touch(touched, entry);
                    var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (var s in txt.Strings)
                    {
                        // The first '=' separates key from value; a string without one is a key
                        // with an empty value.
                        int eq = s.IndexOf('=');
                        // A string such as "=x" has no key and is skipped. When a key repeats, the
                        // later string wins, comparing keys without case.
                        if (eq == 0) continue;
                        values[eq < 0 ? s : s.Substring(0, eq)] = eq < 0 ? string.Empty : s.Substring(eq + 1);
                    }
                    // Replaces the whole TXT set, so keys missing from the new record disappear.
                    entry.Service.TxtRecords = values;
                }

                foreach (var address in records.OfType<AddressRecord>())
                {
                    // Address goodbyes are ignored; addresses are removed only when they age out
                    // in the sweep.
                    if (address.TTL == TimeSpan.Zero) continue;
                    // Every instance on that host receives the address, so several services on one
                    // machine share a single A or AAAA record.
                    foreach (var entry in _entries.Values.Where(x => x.Service.HostName != null && address.Name == new DomainName(x.Service.HostName)))
                    {
                        Touch(touched, entry);
                        entry.Service.AddOrUpdateAddress(CreateAddress(address.Address, address.TTL));
                    }
                }

                foreach (var pair in touched)
                {
                    var entry = pair.Key;
                    // Skips entries removed by a later goodbye in the same message.
                    if (!_entries.ContainsKey(entry.Service.FullName)) continue;
                    if (!entry.Announced)
                    {
                        // An entry with no host yet is not announced; it waits for a later SRV
                        // record.
                        if (entry.Service.HostName == null) continue;
                        entry.Announced = true;
                        // An entry announced in this message is not reported as changed as well.
                        added.Add(new TelravioMdnsService(entry.Service));
                    }
                    else if (!pair.Value.Matches(entry.Service))
                    {
                        changed.Add(new TelravioMdnsService(entry.Service));
                    }
                }

                // Instances whose SRV, TXT or address records did not come along are asked for
                // directly.
                foreach (var entry in touched.Keys.Where(x => x.Service.HostName == null || x.Service.Addresses.Count == 0).ToList())
                {
                    // Entries without a host get SRV and TXT queries. Entries with a host but no
                    // addresses get an A query for that host.
                    RequestMissing(entry);
                }
            }

            // Events are raised outside the lock in this order: added, then changed, then removed.
            Raise(added, changed, removed);
        }

        /// <summary>
        /// Called only from ApplyAnswer, under _lock and after _mdns was checked to be non-null.
        /// </summary>
        private void RequestMissing(Entry entry)
        {
            try
            {
                if (entry.Service.HostName == null)
                {
                    _mdns.SendQuery(entry.Service.FullName, DnsClass.IN, DnsType.SRV);
                    _mdns.SendQuery(entry.Service.FullName, DnsClass.IN, DnsType.TXT);
                }
                else
                {
                    _mdns.SendQuery(entry.Service.HostName, DnsClass.IN, DnsType.A);
                }
            }
            catch (Exception ex)
            {
                Log("Query failed: " + ex.Message);
            }
        }

        private void OnSweep(object state)
        {
            var changed = new List<TelravioMdnsService>();
            var removed = new List<string>();
            bool requery;
            var now = DateTime.UtcNow;

            lock (_lock)
            {
                if (_mdns == null) return;
                foreach (var entry in _entries.Values.ToList())
                {
                    // Entries that never got an SRV record have no host and never expire here.
                    // They leave only on a PTR goodbye or Stop.
                    if (entry.Service.HostName != null && entry.SrvExpiresAt <= now)
                    {
                        Log($"'{entry.Service.FullName}' expired");
                        RemoveEntry(entry.Service.FullName, removed);
                    }
                    else if (entry.Service.RemoveExpiredAddresses(now) && entry.Announced)
                    {
                        changed.Add(new TelravioMdnsService(entry.Service));
                    }
                }
                requery = (now - _lastQueryUtc).TotalMilliseconds >= RequeryIntervalMs;
            }

            // A sweep never adds services.
            Raise(new List<TelravioMdnsService>(), changed, removed);
            if (requery) SendQueries();
        }

        /// <summary>Must be called under _lock.</summary>
        private void RemoveEntry(string key, List<string> removed)
        {
            // An unknown key is ignored, so duplicate goodbyes are harmless.
            if (!_entries.TryGetValue(key, out var entry)) return;
            _entries.Remove(key);
            // An instance never reported as added is dropped silently.
            if (entry.Announced) removed.Add(entry.Service.FullName);
        }

        private static void Touch(Dictionary<Entry, Snapshot> touched, Entry entry)
        {
            // The first touch wins, so the snapshot shows the state from before this message.
            if (!touched.ContainsKey(entry)) touched.Add(entry, new Snapshot(entry.Service));
        }

        /// <summary>
        /// The local interface on whose subnet the address lies; an address on no local subnet is
        /// flagged as having no local adapter.
        /// </summary>
        private static TelravioMdnsAddress CreateAddress(IPAddress address, TimeSpan ttl)
        {
            try
            {
                foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // The scan takes interfaces and their addresses in enumeration order and
                    // returns the first match. The index stays -1 if the interface's properties
                    // cannot be read.
                    if (nic.OperationalStatus != OperationalStatus.Up) continue;
                    var properties = nic.GetIPProperties();
                    foreach (var unicast in properties.UnicastAddresses)
                    {
                        if (!SameSubnet(address, unicast)) continue;
                        int index = -1;
                        try
                        {
                            index = address.AddressFamily == AddressFamily.InterNetwork
                                ? properties.GetIPv4Properties().Index
                                : properties.GetIPv6Properties().Index;
                        }
                        catch { }
                        return new TelravioMdnsAddress(address, nic, index, ttl);
                    }
                }
            }
            catch { }

            return new TelravioMdnsAddress(address, null, -1, ttl, hasNoLocalAdapter: true);
        }

        private static bool SameSubnet(IPAddress address, UnicastIPAddressInformation unicast)
        {
            var local = unicast.Address;
            if (local.AddressFamily != address.AddressFamily) return false;
            if (address.Equals(local)) return true;

            byte[] a = address.GetAddressBytes();
            byte[] b = local.GetAddressBytes();
            int prefix;
            if (address.AddressFamily == AddressFamily.InterNetwork)
            {
                var mask = unicast.IPv4Mask;
                prefix = mask == null ? 24 : mask.GetAddressBytes().Sum(m => Convert.ToString(m, 2).Count(c => c == '1'));
            }
            else
            {
                // Link-local IPv6 addresses all share fe80::/64.
                prefix = 64;
            }

            for (int bit = 0; bit < prefix; bit++)
            {
                int mask = 0x80 >> (bit % 8);
                if ((a[bit / 8] & mask) != (b[bit / 8] & mask)) return false;
            }
            return true;
        }

        private void Raise(List<TelravioMdnsService> added, List<TelravioMdnsService> changed, List<string> removed)
        {
            foreach (var service in added)
            {
                Log($"Added '{service.FullName}' at {service.HostName}:{service.Port}");
                // Each handler call is wrapped, so a failing subscriber is logged and the
                // remaining events still go out.
                try { ServiceAdded?.Invoke(this, new TelravioMdnsServiceEventArgs(service.FullName, service)); }
                catch (Exception ex) { Log("ServiceAdded handler failed: " + ex.Message); }
            }
            foreach (var service in changed)
            {
                Log($"Changed '{service.FullName}'");
                try { ServiceChanged?.Invoke(this, new TelravioMdnsServiceEventArgs(service.FullName, service)); }
                catch (Exception ex) { Log("ServiceChanged handler failed: " + ex.Message); }
            }
            foreach (var name in removed)
            {
                Log($"Removed '{name}'");
                try { ServiceRemoved?.Invoke(this, name); }
                catch (Exception ex) { Log("ServiceRemoved handler failed: " + ex.Message); }
            }
        }

        private void Log(string message)
        {
            // Reading the delegate into a local keeps an unsubscribe on another thread from
            // nulling it between the check and the call. Handler exceptions are swallowed.
            var handler = LogEvent;
            if (handler == null) return;
            try { handler("[Telravio.Mdns.Browser] " + message); } catch { }
        }

        private sealed class Entry
        {
            public TelravioMdnsService Service;
            /// <summary>
            /// Keeps its default value until an SRV record arrives; the sweep reads it only once a
            /// host name is known.
            /// </summary>
            public DateTime SrvExpiresAt;
            /// <summary>
            /// Set once, when the entry is first reported as added. It decides whether removal and
            /// address expiry raise events.
            /// </summary>
            public bool Announced;
        }

        /// <summary>What a service looked like before a message was applied.</summary>
        private sealed class Snapshot
        {
            private readonly string _hostName;
            private readonly int _port;
            private readonly Dictionary<string, string> _txt;
            /// <summary>
            /// Addresses are compared as one joined text, so the same set in a different order
            /// counts as a change.
            /// </summary>
            private readonly string _addresses;

            public Snapshot(TelravioMdnsService service)
            {
                _hostName = service.HostName;
                _port = service.Port;
                // The copy keeps the values as they were, whatever later happens to the service's
                // own dictionary.
                _txt = new Dictionary<string, string>(service.TxtRecords, StringComparer.OrdinalIgnoreCase);
                _addresses = DescribeAddresses(service);
            }

            public bool Matches(TelravioMdnsService service)
            {
                return _hostName == service.HostName && _port == service.Port
                    && TelravioMdnsService.TxtDictionaryEqual(_txt, service.TxtRecords)
                    && _addresses == DescribeAddresses(service);
            }

            private static string DescribeAddresses(TelravioMdnsService service)
            {
                return string.Join(",", service.Addresses.Select(a => a.ToString()).ToArray());
            }
        }
    }
}
