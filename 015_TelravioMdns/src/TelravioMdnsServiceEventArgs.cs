/*
 * Carries a service name and the matching TelravioMdnsService to event handlers; both are set once
 * in the constructor.
 */
using System;

namespace Telravio.Mdns
{
    public class TelravioMdnsServiceEventArgs : EventArgs
    {
        public string ServiceName { get; }
        public TelravioMdnsService Service { get; }

        public TelravioMdnsServiceEventArgs(string serviceName, TelravioMdnsService service)
        {
            ServiceName = serviceName;
            Service = service;
        }
    }
}
