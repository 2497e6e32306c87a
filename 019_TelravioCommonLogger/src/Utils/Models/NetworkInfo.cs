/*
 * Describes one network adapter together with its non-loopback IPv4 addresses.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Telravio.Common.Logger.Utils.Models
{
    public class NetworkInfo
    {
        /// <summary>
        /// Holds the runtime class name of the adapter object, not its NetworkInterfaceType.
        /// </summary>
        public string Type { set; get; }

        public string Name { set; get; }
        public string Description { set; get; }
        public IList<string> IpAddresses { set; get; }

    }
}
