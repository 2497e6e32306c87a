/*
 * Contract for discovering mDNS services of the given types: Start begins browsing, Stop ends it,
 * found services are exposed by string key, and additions, changes, removals and log lines arrive
 * as events.
 */
using System;
using System.Collections.Generic;

namespace Telravio.Mdns
{
    public interface ITelravioMdnsBrowser : IDisposable
    {
        event EventHandler<TelravioMdnsServiceEventArgs> ServiceAdded;
        event EventHandler<TelravioMdnsServiceEventArgs> ServiceChanged;
        event EventHandler<string> ServiceRemoved;
        event Action<string> LogEvent;

        IReadOnlyDictionary<string, TelravioMdnsService> Services { get; }

        void Start(IEnumerable<string> serviceTypes);
        void Stop();
    }
}
