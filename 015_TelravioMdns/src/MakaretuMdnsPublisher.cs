/*
 * Advertises one DNS-SD service instance over mDNS with Makaretu.Dns, using one multicast endpoint
 * per publishable network interface, or one unfiltered fallback endpoint. Publish builds the
 * endpoints through SyncEndpoints. TXT edits, network events and publishing itself all go through
 * ScheduleAnnounce, which arms a one-shot debounce timer. Under _lock, OnAnnounceTimer
 * resynchronises endpoints when they are marked dirty and rewrites each profile's TXT record and
 * catalog entry. It then announces on every endpoint in parallel outside the lock. The
 * _announceRunning, _announceQueued and _announceIdle state keeps rounds from overlapping and lets
 * Unpublish wait for a running round before it disposes endpoints with a goodbye.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Makaretu.Dns;
using Makaretu.Dns.Resolving;

namespace Telravio.Mdns
{
    internal sealed class MakaretuMdnsPublisher : ITelravioMdnsPublisher
    {
        public event Action<bool> PublishReply;
        public event Action<string> LogEvent;

        /// <summary>
        /// Written only under _lock in Publish and Unpublish; SetPort reads it without the lock.
        /// </summary>
        public bool IsPublished { get; private set; }

        /// <summary>
        /// Guards _endpoints, _txt, the dirty flag and all announce state. Log is often called
        /// while it is held, so LogEvent handlers can run under this lock.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// One entry per published interface, or a single fallback whose InterfaceId is null.
        /// </summary>
        private readonly List<Endpoint> _endpoints = new List<Endpoint>();
        /// <summary>
        /// Keys are case-insensitive. Setting "NAME" after "name" replaces the value, but the
        /// stored key stays "name".
        /// </summary>
        private readonly Dictionary<string, string> _txt =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly string _instanceName;
        private readonly string _serviceType;
        /// <summary>
        /// Not readonly because SetPort replaces it. It is read only when an endpoint's profile is
        /// created.
        /// </summary>
        private int _port;
        // Interface enumeration is only redone when an address or interface change
        // marks it dirty, not after every TXT change.
        private bool _interfacesDirty = true;

        /// <summary>
        /// Each ScheduleAnnounce re-arms the timer, so events at 0, 100 and 200 ms collapse into
        /// one round at about 450 ms.
        /// </summary>
        private const int AnnounceDebounceMs = 250;
        /// <summary>
        /// Upper bound for Unpublish's wait on a running round. A round itself lasts at least one
        /// second because of the pause in AnnounceEndpoint.
        /// </summary>
        private const int AnnounceDrainTimeoutMs = 3000;

        // How long to let announcement datagrams reach the wire before the goodbye leaves
        // an interface.
        private const int AnnounceSettleMs = 500;

        private readonly Timer _announceTimer;
        /// <summary>
        /// Set whenever no round is running. It starts set, so Unpublish does not wait if no round
        /// has ever run.
        /// </summary>
        private readonly ManualResetEventSlim _announceIdle = new ManualResetEventSlim(true);
        /// <summary>
        /// Only the latest reason survives a burst, and it is used only in log text.
        /// </summary>
        private string _pendingReason;
        private bool _announceRunning;
        private bool _announceQueued;
        /// <summary>
        /// MinValue means no round has completed yet, and WaitForTheLastAnnouncementToLand then
        /// returns immediately.
        /// </summary>
        private DateTime _lastAnnounceCompletedUtc = DateTime.MinValue;

        public MakaretuMdnsPublisher(
            string instanceName,
            string serviceType,
            int port = 80,
            IDictionary<string, string> txtRecords = null)
        {
            _instanceName = instanceName ?? throw new ArgumentNullException(nameof(instanceName));
            _serviceType = serviceType ?? throw new ArgumentNullException(nameof(serviceType));
            _port = port;

            // Entries are copied into _txt. Keys that differ only by case collapse into one, and
            // the last one enumerated wins.
            if (txtRecords != null)
            {
                foreach (var kv in txtRecords)
                    _txt[kv.Key] = kv.Value;
            }

            // Created disarmed. Only ScheduleAnnounce or the end of a queued round arms it.
            _announceTimer = new Timer(OnAnnounceTimer, null, Timeout.Infinite, Timeout.Infinite);
        }

        public void Publish()
        {
            lock (_lock)
            {
                // A second Publish is a no-op and raises no PublishReply.
                if (IsPublished) return;
                IsPublished = true;
                // Forces a fresh interface enumeration after a previous Unpublish, which empties
                // _endpoints but may leave the flag cleared.
                _interfacesDirty = true;
                SyncEndpoints("initial publish");
                NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;
            }

            // The first announcement is sent by the timer about 250 ms later, not on this thread.
            ScheduleAnnounce("initial publish");
            // Reports true however many endpoints SyncEndpoints created; exceptions from the
            // handler are swallowed.
            try { PublishReply?.Invoke(true); } catch { }
        }

        public void Unpublish()
        {
            lock (_lock)
            {
                if (!IsPublished) return;
                IsPublished = false;
                // Stops any armed timer and discards the pending work. A round finishing later
                // checks IsPublished and does not re-arm.
                _announceTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _pendingReason = null;
                _announceQueued = false;
            }

            // The timer has been cleared, so what can be pending is a round already in
            // flight. Withdrawing the endpoint from under it only turns its last,
            // possibly successful, announcement into a logged failure.
            if (!_announceIdle.Wait(AnnounceDrainTimeoutMs))
                Log("An announcement was still running when the goodbye was sent");

            // Runs after the drain, so _lastAnnounceCompletedUtc reflects the round that just
            // ended.
            WaitForTheLastAnnouncementToLand();

            // Detached before disposal, so an address change arriving now cannot schedule a round
            // against endpoints being torn down.
            try { NetworkChange.NetworkAddressChanged -= OnNetworkAddressChanged; } catch { }

            lock (_lock)
            {
                // Each endpoint unadvertises, which sends the goodbye, before it is stopped and
                // disposed.
                foreach (var endpoint in _endpoints)
                    DisposeEndpoint(endpoint, sayGoodbye: true);
                _endpoints.Clear();
                Log($"Unpublished '{_instanceName}' (goodbye sent)");
            }
        }

        /// <summary>
        /// Callers must hold _lock; both callers, Publish and OnAnnounceTimer, do. Nothing happens
        /// unless _interfacesDirty is set. Otherwise it reconciles _endpoints with the current
        /// candidates by removing stale endpoints, adding endpoints for new interfaces, and
        /// managing the fallback.
        /// </summary>
        private void SyncEndpoints(string reason)
        {
            if (!_interfacesDirty) return;
            _interfacesDirty = false;

            List<PublishableInterface> candidates;
            try
            {
                candidates = TelravioMdnsFactory.GetPublishableInterfaces();
            }
            catch (Exception ex)
            {
                // Keep the dirty flag so the next announcement tries again.
                _interfacesDirty = true;
                Log("Could not enumerate interfaces: " + ex.Message);
                return;
            }

            var changed = false;

            // Iterates backwards so that RemoveAt does not shift entries that are still to be
            // visited.
            for (var i = _endpoints.Count - 1; i >= 0; i--)
            {
                var endpoint = _endpoints[i];
                var match = candidates.FirstOrDefault(c => c.Id == endpoint.InterfaceId);

                // The fallback, with a null InterfaceId, is handled after this loop. An interface
                // whose address signature changed fails this test and is removed here. The add
                // loop below then recreates it, because its Id is no longer in _endpoints.
                if (endpoint.InterfaceId == null ||
                    (match != null && match.AddressSignature == endpoint.AddressSignature))
                    continue;

                Log($"Withdrawing endpoint on {endpoint.InterfaceName} " +
                    $"({(match == null ? "interface gone" : "addresses changed")})");
                // No goodbye is sent: the interface is gone, or its endpoint is being replaced
                // within this pass.
                DisposeEndpoint(endpoint, sayGoodbye: false);
                _endpoints.RemoveAt(i);
                changed = true;
            }

            // If CreateEndpoint returns null, that candidate is retried only on the next sync in
            // which the interfaces are marked dirty.
            foreach (var candidate in candidates)
            {
                if (_endpoints.Any(e => e.InterfaceId == candidate.Id))
                    continue;

                var endpoint = CreateEndpoint(candidate);
                if (endpoint == null) continue;
                _endpoints.Add(endpoint);
                changed = true;
            }

            var unfiltered = _endpoints.FirstOrDefault(e => e.InterfaceId == null);
            // A count above one means at least one interface endpoint now exists alongside the
            // fallback.
            if (unfiltered != null && _endpoints.Count > 1)
            {
                Log("Withdrawing the unfiltered fallback endpoint");
                DisposeEndpoint(unfiltered, sayGoodbye: false);
                _endpoints.Remove(unfiltered);
                changed = true;
            }

            if (_endpoints.Count == 0)
            {
                // Every candidate failed to publish. An unfiltered endpoint is better than
                // no service at all.
                Log("No interface yielded a publishable address; falling back to an unfiltered endpoint");
                // A null target publishes on every interface with all host addresses. Its
                // InterfaceId is null, so it is kept until an interface endpoint is published.
                var fallback = CreateEndpoint(null);
                if (fallback != null)
                {
                    _endpoints.Add(fallback);
                    changed = true;
                }
            }

            // The summary is logged only when the endpoint set actually changed.
            if (!changed) return;

            Log($"Published '{_instanceName}' type={_serviceType} port={_port} " +
                $"on {_endpoints.Count} interface(s) ({reason}) txt=[{DescribeTxt(_txt)}]");
        }

        /// <summary>
        /// Returns null instead of throwing, so one bad interface never blocks the others. On an
        /// exception the multicast service is stopped and disposed.
        /// </summary>
        private Endpoint CreateEndpoint(PublishableInterface target)
        {
            var name = target == null ? "<all interfaces>" : target.NetworkInterface.Name;
            MulticastService mdns = null;
            try
            {
                // The fallback advertises every host address, while an interface endpoint
                // advertises only its own addresses.
                var addresses = target == null
                    ? MulticastService.GetIPAddresses().ToList()
                    : target.Addresses;

                var id = target?.Id;
                // The filter limits the multicast service to the single NIC whose Id matches the
                // target.
                mdns = id == null
                    ? new MulticastService()
                    : new MulticastService(nics => nics.Where(n => n.Id == id));

                var endpoint = new Endpoint
                {
                    InterfaceId = id,
                    InterfaceName = name,
                    AddressSignature = target == null ? string.Empty : target.AddressSignature,
                    Mdns = mdns,
                    Sd = new ServiceDiscovery(mdns),
                    Profile = new ServiceProfile(_instanceName, _serviceType, (ushort)_port, addresses)
                };

                // Retargeting rewrites the SRV and address records; ApplyTxtToProfile then
                // replaces the TXT record. Both run before Advertise.
                RetargetProfileToLocalHost(endpoint.Profile);
                ApplyTxtToProfile(endpoint.Profile);

                // Any interface report from this service marks the interfaces dirty and schedules
                // a round.
                mdns.NetworkInterfaceDiscovered += OnNetworkInterfaceDiscovered;
                mdns.Start();
                // The repeated announcements are sent by AnnounceEndpoint during timer rounds.
                endpoint.Sd.Advertise(endpoint.Profile);

                Log($"Endpoint on {name} announcing " +
                    $"{string.Join(", ", addresses.Select(a => a.ToString()).ToArray())}");
                return endpoint;
            }
            catch (Exception ex)
            {
                Log($"Could not publish on {name}: {ex.Message}");
                if (mdns != null)
                {
                    try { mdns.NetworkInterfaceDiscovered -= OnNetworkInterfaceDiscovered; } catch { }
                    try
                    {
                        mdns.Stop();
                        mdns.Dispose();
                    }
                    catch { }
                }
                return null;
            }
        }

        /// <summary>
        /// Every step has its own try, so a failing unadvertise or stop does not skip the remaining
        /// cleanup. The handler is removed first so that a service being stopped cannot schedule
        /// another round.
        /// </summary>
        private void DisposeEndpoint(Endpoint endpoint, bool sayGoodbye)
        {
            try { endpoint.Mdns.NetworkInterfaceDiscovered -= OnNetworkInterfaceDiscovered; }
            catch { }

            if (sayGoodbye)
            {
                try { endpoint.Sd.Unadvertise(endpoint.Profile); }
                catch (Exception ex) { Log("Unadvertise failed: " + ex.Message); }
            }

            try { endpoint.Sd.Dispose(); } catch { }
            try
            {
                endpoint.Mdns.Stop();
                endpoint.Mdns.Dispose();
            }
            catch { }

            endpoint.Profile = null;
        }

        /// <summary>
        /// Raised by NetworkChange. It only marks the interfaces dirty, and the resync happens in
        /// the next timer round.
        /// </summary>
        private void OnNetworkAddressChanged(object sender, EventArgs e)
        {
            lock (_lock) { _interfacesDirty = true; }
            ScheduleAnnounce("network address change");
        }

        // The goodbye for an interface leaves the instant the endpoint is disposed, so
        // the last announcement gets time to go out first.
        private void WaitForTheLastAnnouncementToLand()
        {
            DateTime completed;
            // The timestamp is snapshotted under the lock because the timer thread writes it.
            lock (_lock) { completed = _lastAnnounceCompletedUtc; }
            if (completed == DateTime.MinValue) return;

            // A round completed at T gives a 300 ms sleep when it is now T+200 ms, and no sleep at
            // T+600 ms.
            var remaining = completed.AddMilliseconds(AnnounceSettleMs) - DateTime.UtcNow;
            if (remaining <= TimeSpan.Zero) return;

            Thread.Sleep(remaining);
        }

        /// <summary>
        /// If the key is unset and value is null, nothing changes. Otherwise a null value is stored
        /// and later written as "key=".
        /// </summary>
        public void SetRecord(string key, string value)
        {
            var changed = false;
            lock (_lock)
            {
                _txt.TryGetValue(key, out var current);
                if (current != value)
                {
                    _txt[key] = value;
                    changed = true;
                    Log($"TXT {key}: '{current ?? "<unset>"}' -> '{value}'");
                }
            }

            // The announcement is scheduled outside the lock, and ScheduleAnnounce takes _lock
            // itself.
            if (changed) ScheduleAnnounce("TXT " + key);
        }

        /// <summary>
        /// Every changed key is applied before a single announcement is scheduled, and the reason
        /// lists those keys.
        /// </summary>
        public void SetRecords(IDictionary<string, string> records)
        {
            var changedKeys = new List<string>();
            lock (_lock)
            {
                foreach (var kv in records)
                {
                    _txt.TryGetValue(kv.Key, out var current);
                    if (current != kv.Value)
                    {
                        _txt[kv.Key] = kv.Value;
                        changedKeys.Add(kv.Key);
                        Log($"TXT {kv.Key}: '{current ?? "<unset>"}' -> '{kv.Value}'");
                    }
                }
            }

            if (changedKeys.Count > 0)
                ScheduleAnnounce("TXT " + string.Join(",", changedKeys.ToArray()));
        }

        public void DeleteRecord(string key)
        {
            bool changed;
            lock (_lock)
            {
                // Remove returns false for an absent key, so deleting a missing record schedules
                // nothing.
                changed = _txt.Remove(key);
                if (changed) Log($"TXT {key}: removed");
            }
            if (changed) ScheduleAnnounce("TXT remove " + key);
        }

        public string GetRecord(string key)
        {
            lock (_lock)
                return _txt.TryGetValue(key, out var value) ? value : string.Empty;
        }

        public void ClearRecords()
        {
            bool changed;
            lock (_lock)
            {
                // Clearing an already empty set is a no-op and is not announced.
                changed = _txt.Count > 0;
                if (changed)
                {
                    _txt.Clear();
                    Log("TXT: all records cleared");
                }
            }
            if (changed) ScheduleAnnounce("TXT cleared");
        }

        // Changing the port means rebuilding the service, so a published service is
        // unpublished and published again.
        public void SetPort(int port)
        {
            // Compared without _lock; an unchanged port does nothing.
            if (port == _port) return;

            var wasPublished = IsPublished;
            // Unpublish drains any running round and sends goodbyes. Publish then rebuilds every
            // endpoint with the new port. When unpublished, the new port applies at the next
            // Publish.
            if (wasPublished) Unpublish();
            _port = port;
            if (wasPublished) Publish();
        }

        private void OnNetworkInterfaceDiscovered(object sender, NetworkInterfaceEventArgs e)
        {
            var count = 0;
            try
            {
                // The count is used only for the log text. If enumerating the interfaces fails,
                // the error is swallowed and the count stays 0.
                count = e.NetworkInterfaces == null
                    ? 0
                    : e.NetworkInterfaces.Count();
            }
            catch { }

            lock (_lock) { _interfacesDirty = true; }
            ScheduleAnnounce($"network interface change ({count} interface(s))");
        }

        // Debounced because a single change usually produces a burst of events.

        private void ScheduleAnnounce(string reason)
        {
            // Once the service is unpublished or disposed, requests are dropped. While a round
            // runs, the request is only queued, and the finishing round re-arms the timer.
            lock (_lock)
            {
                if (!IsPublished || _disposed) return;
                _pendingReason = reason;

                // Never re-arm the timer while a round is in flight, or the next round
                // would be announced from a second thread while the first is still
                // about to run.
                if (_announceRunning)
                {
                    _announceQueued = true;
                    return;
                }

                // Change resets the due time, so every new request during the debounce window
                // postpones the round.
                _announceTimer.Change(AnnounceDebounceMs, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. The guard below guards against a timer callback that
        /// arrives while a round is still in flight.
        /// </summary>
        private void OnAnnounceTimer(object state)
        {
            string reason;
            string txtDescription;
            List<Endpoint> endpoints;

            lock (_lock)
            {
                if (!IsPublished || _disposed) return;

                if (_announceRunning)
                {
                    _announceQueued = true;
                    return;
                }

                _announceRunning = true;
                // Reset happens while _lock is still held, so Unpublish can never see an idle
                // state while this round is about to announce.
                _announceIdle.Reset();
                _announceQueued = false;
                // Clearing the queued flag here means that only requests made after this snapshot
                // trigger another round.
                reason = _pendingReason ?? "unspecified";
                _pendingReason = null;

                // Endpoints and profiles are brought up to date under the lock, before the
                // snapshot is taken.
                SyncEndpoints(reason);
                foreach (var endpoint in _endpoints)
                {
                    ApplyTxtToProfile(endpoint.Profile);
                    RefreshCatalogEntry(endpoint);
                }

                // A copy, so the announcements can run outside the lock without iterating the live
                // list.
                endpoints = new List<Endpoint>(_endpoints);
                txtDescription = DescribeTxt(_txt);
            }

            try
            {
                // One task per endpoint. Each task takes at least one second, so a round lasts as
                // long as its slowest endpoint.
                var rounds = endpoints
                    .Select(endpoint => Task.Run(() => AnnounceEndpoint(endpoint, reason, txtDescription)))
                    .ToArray();
                Task.WaitAll(rounds);
            }
            finally
            {
                // In a finally block, so the running flag and the idle event are reset even if
                // waiting on the tasks throws.
                lock (_lock)
                {
                    _announceRunning = false;
                    _announceIdle.Set();
                    _lastAnnounceCompletedUtc = DateTime.UtcNow;

                    // A change arrived mid-round. Run once more rather than letting the
                    // announced data trail reality.
                    if (_announceQueued && IsPublished && !_disposed)
                    {
                        _announceQueued = false;
                        _announceTimer.Change(AnnounceDebounceMs, Timeout.Infinite);
                    }
                }
            }
        }

        /// <summary>
        /// Runs without _lock. If Unpublish gives up waiting after its timeout, the endpoint can be
        /// disposed mid-send, and the ObjectDisposedException catch absorbs that.
        /// </summary>
        private void AnnounceEndpoint(Endpoint endpoint, string reason, string txtDescription)
        {
            try
            {
                // Announces twice per round, one second apart.
                endpoint.Sd.Announce(endpoint.Profile);
                Thread.Sleep(1000);
                endpoint.Sd.Announce(endpoint.Profile);

                Log($"Announced '{_instanceName}' on {endpoint.InterfaceName} " +
                    $"({reason}) txt=[{txtDescription}]");
            }
            catch (ObjectDisposedException)
            {
                // Disposed between the snapshot and the send; there is nothing to repair.
            }
            catch (Exception ex)
            {
                Log("Announce failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Every endpoint advertises the same host name, the local host label plus ".local". The
        /// SRV target and all address record names are rewritten to match it.
        /// </summary>
        private static void RetargetProfileToLocalHost(ServiceProfile profile)
        {
            var target = new DomainName(TelravioMdnsFactory.GetLocalHostLabel() + ".local");

            profile.HostName = target;
            foreach (var rr in profile.Resources)
            {
                if (rr is SRVRecord srv)
                    srv.Target = target;
                else if (rr is AddressRecord)
                    rr.Name = target;
            }
        }

        /// <summary>
        /// Reads _txt, so it runs only under _lock, either through CreateEndpoint inside
        /// SyncEndpoints or in OnAnnounceTimer.
        /// </summary>
        private void ApplyTxtToProfile(ServiceProfile profile)
        {
            // Replaced outright rather than patched in place.
            profile.Resources.RemoveAll(r => r is TXTRecord);

            var record = new TXTRecord
            {
                Name = profile.FullyQualifiedName,
                TTL = ResourceRecord.DefaultHostTTL
            };

            foreach (var kv in _txt)
            {
                // The first '=' separates key from value, so a key containing one could not be
                // read back intact.
                if (kv.Key.IndexOf('=') >= 0)
                {
                    Log("Skipping TXT key containing '=': " + kv.Key);
                    continue;
                }

                // Always written as key=value, so an empty value keeps the key visible.
                record.Strings.Add(kv.Key + "=" + kv.Value);
            }

            profile.Resources.Add(record);
        }

        /// <summary>
        /// Drops the catalog node at the instance's fully qualified name, then re-adds every
        /// profile record as authoritative. Queries are therefore answered with the updated TXT
        /// record. Failures are logged and do not stop the round.
        /// </summary>
        private void RefreshCatalogEntry(Endpoint endpoint)
        {
            try
            {
                var catalog = endpoint.Sd.NameServer.Catalog;
                catalog.TryRemove(endpoint.Profile.FullyQualifiedName, out _);
                foreach (var rr in endpoint.Profile.Resources)
                    catalog.Add(rr, authoritative: true);
            }
            catch (Exception ex)
            {
                Log("Catalog refresh failed: " + ex.Message);
            }
        }

        private static string DescribeTxt(Dictionary<string, string> txt)
        {
            // Used only for logs; the entries a=1 and b="" give "a=1, b=".
            return string.Join(", ", txt.Select(kv => kv.Key + "=" + kv.Value).ToArray());
        }

        private void Log(string message)
        {
            var handler = LogEvent;
            if (handler == null) return;
            // The handler is copied first, and its exceptions are swallowed, so logging never
            // breaks the caller.
            try { handler("[Telravio.Mdns.Publisher] " + message); } catch { }
        }

        /// <summary>
        /// A mutable holder. A null InterfaceId marks the fallback, and SyncEndpoints compares
        /// AddressSignature to detect address changes.
        /// </summary>
        private sealed class Endpoint
        {
            public string InterfaceId;
            public string InterfaceName;
            public string AddressSignature;
            public MulticastService Mdns;
            public ServiceDiscovery Sd;
            public ServiceProfile Profile;
        }

        /// <summary>
        /// Once set, ScheduleAnnounce and the timer callback no longer start or queue rounds.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// A second call returns at once. Unpublish runs first so that goodbyes are sent and any
        /// running round is drained before the timer is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            Unpublish();
            _announceTimer.Dispose();
        }
    }
}
